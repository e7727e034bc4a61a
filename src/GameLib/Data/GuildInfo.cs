/*
 * Holds guild-wide settings copied from a GuildInfoParam: member cap, rejoin time, creation price,
 * attendance reset time, point award arrays, a contribution ratio, default guild skills and the
 * default buff level.
 */
namespace GameLib.Data
{
    public class GuildInfo
    {
        public GuildInfo(GuildInfoParam guildInfoParam)
        {
            Max_Count = guildInfoParam.MaxCount;
            ReJoin_Time = guildInfoParam.ReJoinTime;
            Create_Price = guildInfoParam.CreatePrice;
            Attendance_ResetTime = guildInfoParam.AttendanceResetTime;
            // The three arrays are shared with the param, not copied; changing an element through
            // either object changes it for both.
            AddGuildPoints = guildInfoParam.AddGuildPoints;
            AddContributePoints = guildInfoParam.AddContributePoints;
            AddContributePoint_Ratio = guildInfoParam.AddContributePoint_Ratio;
            Def_GuildSkills = guildInfoParam.DefGuildSkills;
            Def_GuildBuff_Level = guildInfoParam.DefGuildBuffLevel;
        }

        public int Max_Count { get; private set; }
        public int ReJoin_Time { get; private set; }
        public int Create_Price { get; private set; }
        public int Attendance_ResetTime { get; private set; }
        public int[] AddGuildPoints { get; private set; }
        public float AddContributePoint_Ratio { get; private set; }
        public int[] AddContributePoints { get; private set; }
        public int[] Def_GuildSkills { get; private set; }
        public int Def_GuildBuff_Level { get; private set; }
    }
}
