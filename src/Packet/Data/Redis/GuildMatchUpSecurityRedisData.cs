/*
 * Match-up data holding a guild serial, a daily calculation sequence, a private season honor
 * value, a start time and an opponent summary.
 */
using System;

using Packet;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data.Redis
{
    public class GuildMatchUpSecurityRedisData
    {
        public Int64 GuildSN { get; set; }
        public Int32 DailyCalculateSequence { get; set; }
        public Int32 PrivateSeasonHonor { get; set; }
        public DateTime GuildMatchUpStartDateTime{ get; set; }

        public GuildMatchUpOpponentSummaryData OpponentSummaryData { get; set; }


        public GuildMatchUpSecurityRedisData()
        {
            // The opponent summary must exist before Initialize runs, because Initialize resets it
            // in place.
            OpponentSummaryData = new GuildMatchUpOpponentSummaryData();

            Initialize();
        }

        public void Initialize()
        {
            GuildSN = 0;
            DailyCalculateSequence = 0;
            PrivateSeasonHonor = 0;
            GuildMatchUpStartDateTime = DateTime.MinValue;
            // Resetting keeps the same summary object, so other references to it stay valid.
            OpponentSummaryData.Initialize();
        }
    }
}
