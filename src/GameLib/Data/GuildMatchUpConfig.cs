/*
 * Wraps a GuildMatchUpConfigStruct in an object whose properties can be set only inside the class,
 * so each instance keeps the values it was built with. The constructor is the only entry point and
 * copies every field one for one, with no checks or conversions.
 */
using System;

namespace GameLib.Data
{
    public class GuildMatchUpConfig
    {
        /// <summary>
        /// Taking the struct by ref means it is not copied for the call, and the constructor only
        /// reads from it.
        /// </summary>
        public GuildMatchUpConfig(ref GuildMatchUpConfigStruct rhs)
        {
            SeasonInfoMakingDateTime = rhs.SeasonInfoMakingDateTime;
            ReservedStartDateTime = rhs.ReservedStartDateTime;
            SeasonCycle = rhs.SeasonCycle;
            MatchingLowsetMemberCount = rhs.MatchingLowsetMemberCount;
            SettingConstraint = rhs.SettingConstraint;
            EnableUnearnedWin = rhs.EnableUnearnedWin;
            DailySettingStartDateTime = rhs.DailySettingStartDateTime;
            DailySettingEndDateTime = rhs.DailySettingEndDateTime;
            DailyPlayStartDateTime = rhs.DailyPlayStartDateTime;
            DailyPlayEndDateTime = rhs.DailyPlayEndDateTime;
            CalculateStartDateTime = rhs.CalculateStartDateTime;
            CalculateEndDateTime = rhs.CalculateEndDateTime;
        }

        public DateTime SeasonInfoMakingDateTime { get; private set; }
        public DateTime ReservedStartDateTime { get; private set; }
        public int SeasonCycle { get; private set; }
        public int MatchingLowsetMemberCount { get; private set; }
        public bool SettingConstraint { get; private set; }
        public bool EnableUnearnedWin { get; private set; }
        /// <summary>
        /// The four daily values and the two calculate values are kept as raw strings exactly as
        /// supplied; nothing here parses or validates them, unlike the two DateTime values above.
        /// </summary>
        public string DailySettingStartDateTime { get; private set; }
        public string DailySettingEndDateTime { get; private set; }
        public string DailyPlayStartDateTime { get; private set; }
        public string DailyPlayEndDateTime { get; private set; }
        public string CalculateStartDateTime { get; private set; }
        public string CalculateEndDateTime { get; private set; }
    }
}
