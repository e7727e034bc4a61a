/*
 * Guild match-up season settings: two DateTimes, counts, two switches, and six daily or
 * calculation times kept as strings.
 */
using System;

namespace GameLib.Data
{
    public struct GuildMatchUpConfigStruct
    {
        public DateTime SeasonInfoMakingDateTime;
        public DateTime ReservedStartDateTime;
        public int SeasonCycle;
        public int MatchingLowsetMemberCount;
        public bool SettingConstraint;
        public bool EnableUnearnedWin;
        /// <summary>
        /// Text, not DateTime; null in a default instance.
        /// </summary>
        public string DailySettingStartDateTime;
        public string DailySettingEndDateTime;
        public string DailyPlayStartDateTime;
        public string DailyPlayEndDateTime;
        public string CalculateStartDateTime;
        public string CalculateEndDateTime;
    }
}
