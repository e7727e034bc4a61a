/*
 * Parses guild attendance reward rows and keeps each record twice: in _list in row order, and in
 * _dictionary keyed by TotalCount.
 */
using System.Collections.Generic;

namespace DORTATIA
{
	public class Txt_Guild_AttendanceRewardInfoData
	{
		public int TotalCount;
		public string RewardIcon;
		public string RewardDes;
		public string Des;
	}

	public class Txt_GuildInfo_AttendanceReward : CSVLoader<Txt_Guild_AttendanceRewardInfoData> 
	{
		public Txt_GuildInfo_AttendanceReward() : base("Txt_GuildInfo_AttendanceReward", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] columns_)
		{
			int index = 0;

			Txt_Guild_AttendanceRewardInfoData attendanceReward = new Txt_Guild_AttendanceRewardInfoData();

			attendanceReward.TotalCount = ParseInt(columns_[index++]);
			attendanceReward.RewardIcon = ParseString(columns_[index++]);
			attendanceReward.RewardDes = ParseString(columns_[index++], true);
			attendanceReward.Des = columns_[index++];            

            // The list is filled first, so a repeated TotalCount leaves the row in _list even
            // though the following Dictionary.Add throws.
            _list.Add(attendanceReward);
            _dictionary.Add(attendanceReward.TotalCount, attendanceReward);
		}

        public Dictionary<int, Txt_Guild_AttendanceRewardInfoData>.Enumerator GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }

        /// <summary>
        /// Returns the loader's own list rather than a copy, so changes made by callers show up in
        /// later calls.
        /// </summary>
        public List<Txt_Guild_AttendanceRewardInfoData> GetTxtGuildAttendanceList()
        {
            return _list;
        }
	}
}
