/*
 * Holds an account's guild serial number and the times it left a guild, its guild was disbanded,
 * it attended, and it received attendance and race rewards. The constructor calls Initialize, so a
 * new object and a reset one share the same defaults.
 */
using System;
using System.Xml.Serialization;

using Packet.DataType;

namespace Packet.Data
{
    public class AccountGuildInfoXMLData
    {
        public Int64 Guild_SN { get; set; }

        public DateTime GuildDropOutDateTime { get; set; }
        public DateTime GuildDestroyDateTime { get; set; }

        public DateTime GuildAttendanceDateTime { get; set; }
        public DateTime GuildAttendanceRewardDateTime { get; set; }

        public DateTime GuildRaceRewardDateTime { get; set; }


        public AccountGuildInfoXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            // Every field resets to zero or DateTime.MinValue.
            Guild_SN = 0;
            GuildDropOutDateTime = DateTime.MinValue;
            GuildDestroyDateTime = DateTime.MinValue;
            GuildAttendanceDateTime = DateTime.MinValue;
            GuildAttendanceRewardDateTime = DateTime.MinValue;
            GuildRaceRewardDateTime = DateTime.MinValue;
        }
    }
}
