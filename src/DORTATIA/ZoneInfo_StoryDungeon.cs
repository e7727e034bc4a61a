/*
 * Parses each CSV row of the story dungeon zone table into one record keyed by its zone index, and
 * reports how many zones have been loaded.
 */
namespace DORTATIA
{
    public class ZoneInfo_StoryDungeon : CSVLoader<ZoneInfoData_StoryDungeon>
    {
        public ZoneInfo_StoryDungeon() : base("ZoneInfo_StoryDungeon", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int index = 0;

            ZoneInfoData_StoryDungeon storyDungeonInfo = new ZoneInfoData_StoryDungeon();
            // Columns are read in a fixed order: zone index, description, then four stage indices.
            // int.Parse throws on a non-numeric cell.
            storyDungeonInfo.Zone_Index = int.Parse(_stat[index++]);
            storyDungeonInfo.Des = _stat[index++];
            storyDungeonInfo.StageIndex[0] = int.Parse(_stat[index++]);
            storyDungeonInfo.StageIndex[1] = int.Parse(_stat[index++]);
            storyDungeonInfo.StageIndex[2] = int.Parse(_stat[index++]);
            storyDungeonInfo.StageIndex[3] = int.Parse(_stat[index++]);

            _dictionary.Add(storyDungeonInfo.Zone_Index, storyDungeonInfo);
        }

        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
