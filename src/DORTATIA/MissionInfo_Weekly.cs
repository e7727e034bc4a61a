/*
 * Loads weekly mission rows, each a weekly type, mission index, quest index and description, and
 * stores them keyed by mission index. Unlike the other mission loaders, SetData only stores the
 * row and registers nothing with the DataManager.
 */
namespace DORTATIA
{
    public class MissionInfo_WeeklyData
    {
        public eMissionWeekly WeeklyType;
        public int MissionIndex;
        public int QuestIndex;
        public string Des;
    }

    public class MissionInfo_Weekly : CSVLoader<MissionInfo_WeeklyData>
    {
        private eMissionWeekly _weeklyType = eMissionWeekly.Max;

        public MissionInfo_Weekly()
            : base("MissionInfo_Weekly", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int idx = 0;

            MissionInfo_WeeklyData TempData = new MissionInfo_WeeklyData();

            TempData.WeeklyType = Util.ParseEnum<eMissionWeekly>(columns_[idx++], false, true);
            TempData.MissionIndex = int.Parse(columns_[idx++]);
            TempData.QuestIndex = int.Parse(columns_[idx++]);
            TempData.Des = (string)columns_[idx++];

            _dictionary.Add(TempData.MissionIndex, TempData);
        }

        /// <summary>
        /// Counts every stored row, whatever its WeeklyType.
        /// </summary>
        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
