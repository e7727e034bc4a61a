/*
 * Maps a zone to a floor and that floor's stage index, with a description; construction and
 * Initialize both leave zeros and an empty string.
 */
namespace GameLib.Data
{
    public class ExamTowerZoneSetInfo
    {
        public ExamTowerZoneSetInfo()
        {
            Initialize();
        }

        public int Zone_Index { get; set; }
        public int Floor_Index { get; set; }
        public int Floor_Stage_Index { get; set; }
        public string Des { get; set; }

        public void Initialize()
        {
            Zone_Index = 0;
            Floor_Index = 0;
            Floor_Stage_Index = 0;
            Des = string.Empty;
        }
    }
}
