/*
 * Stores a guild's profile: name, level, emblem, rank, points, open-join flag, attendance counts
 * with their reset time, notice, introduction, buff level and member count. The constructor runs
 * Initialize, so a new profile starts with empty strings, FreeJoin false and the reset time at
 * DateTime.MinValue.
 */
using System;

namespace Packet.Data
{
    public class GuildInfoData
    {
        public GuildInfoData() { Initialize(); }
        public String GuildName { set; get; }
        public Int32 Level { set; get; }
        public Int32 Emblem { set; get; }
        public Int32 Rank { set; get; }
        public Int32 GuildPoint { set; get; }

        public Boolean FreeJoin { set; get; }
        public Int32 YesterdayAttendanceCount { set; get; }
        public Int32 TodayAttendanceCount { set; get; }
        public DateTime AttendanceResetDateTime { set; get; }
        public String Notice { set; get; }
        public String Introduction { set; get; }
        public int GuildBuffLevel { get; set; }
        public int GuildMemberCount { get; set; }

        public void Initialize()
        {
            GuildName = string.Empty;
            // Level starts at 1 rather than 0, unlike GuildListData, whose Level defaults to 0.
            Level = 1;
            Emblem = 0;
            Rank = 0;
            GuildPoint = 0;
            FreeJoin = false;
            YesterdayAttendanceCount = 0;
            TodayAttendanceCount = 0;
            AttendanceResetDateTime = DateTime.MinValue;
            Notice = String.Empty;
            Introduction = String.Empty;
            GuildBuffLevel = 0;
        }
    }
}
