/*
 * Maps a zone to a reset group, floor and the floor's stage index, with a description;
 * construction runs Initialize, giving zeros and an empty string.
 */
namespace GameLib.Data
{
    public class HonorTowerZoneSetInfo
    {
        public HonorTowerZoneSetInfo()
        {
            Initialize();
        }

        public int Zone_Index { get; set; }
        public int Reset_Group { get; set; }
        public int Floor_Index { get; set; }
        public int Floor_Stage_Index { get; set; }
        public string Des { get; set; }

        public void Initialize()
        {
            Zone_Index = 0;
            Reset_Group = 0;
            Floor_Index = 0;
            Floor_Stage_Index = 0;
            Des = string.Empty;
        }
    }
}
