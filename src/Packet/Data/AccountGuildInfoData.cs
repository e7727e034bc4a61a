/*
 * Holds an account's guild serial and five guild-related timestamps. Initialize, which the
 * constructor calls, sets the serial to 0 and every timestamp to DateTime.MinValue.
 */
namespace Packet.Data
{
    using System;

    public class AccountGuildInfoData
    {
        public AccountGuildInfoData()
        {
            Initialize();
        }

        public long Guild_SN { get; set; }
        public DateTime GuildDropOutDateTime { get; set; }
        public DateTime GuildDestroyDateTime { get; set; }
        public DateTime GuildAttendanceDateTime { get; set; }
        public DateTime GuildAttendanceRewardDateTime { get; set; }
        public DateTime GuildRaceRewardDateTime { get; set; }

        public void Initialize()
        {
            Guild_SN = 0;
            // DateTime.MinValue is the same value as new DateTime() and default(DateTime), so a
            // reset date compares equal to an unassigned one.
            GuildDropOutDateTime = DateTime.MinValue;
            GuildDestroyDateTime = DateTime.MinValue;
            GuildAttendanceDateTime = DateTime.MinValue;
            GuildAttendanceRewardDateTime = DateTime.MinValue;
            GuildRaceRewardDateTime = DateTime.MinValue;
        }
    }
}
