/*
 * Loads daily mission rows keyed by mission index. As each row is read, it also registers a
 * mission entry with the DataManager singleton when that row applies today. Every row is stored,
 * so GetMaxCount counts all daily missions, not just the registered ones.
 */
using System.Collections.Generic;
using System;

namespace DORTATIA
{
    public class MissionInfo_DailyData
    {
        public eMissionDaily DayType;
        public int MissionIndex;
        public int QuestIndex;
        public string Des;
    }

    public class MissionInfo_Daily : CSVLoader<MissionInfo_DailyData>
    {
        public MissionInfo_Daily()
            : base("MissionInfo_Daily", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int idx = 0;

            MissionInfo_DailyData TempData = new MissionInfo_DailyData();

            TempData.DayType = Util.ParseEnum<eMissionDaily>(_stat[idx++], false, true);
            TempData.MissionIndex = int.Parse(_stat[idx++]);
            TempData.QuestIndex = int.Parse(_stat[idx++]);
            TempData.Des = (string)_stat[idx++];

            _dictionary.Add(TempData.MissionIndex, TempData);

            MakeMissionDailyTableData(TempData);
        }

        /// <summary>
        /// The day test runs once per row at load time, using DateTime.Now. DayOfWeek numbers
        /// Sunday as 0 through Saturday as 6. On a Monday (1), a row whose DayType casts to 1 is
        /// registered, as is any EveryDay row; rows for other days are stored but not registered.
        /// </summary>
        private void MakeMissionDailyTableData(MissionInfo_DailyData table_)
        {
            // EveryDay이거나 현재 요일과 일치하는 경우에만 List 데이터로 만듦
            if (table_.DayType == eMissionDaily.EveryDay || (int)table_.DayType == (int)DateTime.Now.DayOfWeek)
            {
                cMissionData data = new cMissionData();
                data.SetUp(Packet.DataType.eMissionType.Daily, table_.MissionIndex);

                MonoSingleton<DataManager, DontDestroyable>.inst.AddMissionData(data);
            }
        }

        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
