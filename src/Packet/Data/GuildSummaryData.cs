/*
 * Ranking row for a guild: 64-bit rank and score, emblem, name, key, level and master name.
 * Initialize puts numbers at 0 and strings at empty, and GuildRaceGuildRankSummaryData keeps a
 * list of these rows.
 */
using System;

namespace Packet.Data
{
    public class GuildSummaryData
    {
        public GuildSummaryData() { Initialize(); }

        public Int64 Rank { get; set; }
        public Int64 Score { get; set; }
        public Int32 Emblem { get; set; }
        public String GuildName { get; set; }
        public Int64 Guild_SN { get; set; }
        public Int32 Level { get; set; }
        public String GuildMasterName { get; set; }

        public void Initialize()
        {
            Rank = 0;
            Score = 0;
            Emblem = 0;
            GuildName = String.Empty;
            Guild_SN = 0;
            Level = 0;
            GuildMasterName = String.Empty;
        }
    }
}
