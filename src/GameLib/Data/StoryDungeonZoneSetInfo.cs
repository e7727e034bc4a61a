/*
 * Holds one story dungeon zone row: the zone index, a description and one stage index for each of
 * four difficulties (easy, normal, hard and very hard). All values are fixed at construction,
 * since the setters are private.
 */
namespace GameLib.Data
{
    public class StoryDungeonZoneSetInfo
    {
        public StoryDungeonZoneSetInfo(int zoneIndex, string des, int easyStageIndex, int normalStageIndex, int hardStageIndex, int veryHardStageIndex)
        {
            this.Zone_Index = zoneIndex;
            this.Des = des;

            this.Easy_Stage_Index = easyStageIndex;
            this.Normal_Stage_Index = normalStageIndex;
            this.Hard_Stage_Index = hardStageIndex;
            this.VeryHard_Stage_Index = veryHardStageIndex;
        }

        public int Zone_Index { get; private set; }
        public string Des { get; private set; }
        public int Easy_Stage_Index { get; private set; }
        public int Normal_Stage_Index { get; private set; }
        public int Hard_Stage_Index { get; private set; }
        public int VeryHard_Stage_Index { get; private set; }
    }
}
