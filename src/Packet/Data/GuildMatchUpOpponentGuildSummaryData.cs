/*
 * Guild-level view of a match-up opponent: guild key, ranking, emblem, score, guild name and
 * master nickname. Initialize resets all six to 0 or empty.
 */
using System;

namespace Packet.Data
{
    public class GuildMatchUpOpponentGuildSummaryData
    {
        public GuildMatchUpOpponentGuildSummaryData() { Initialize(); }

        public Int64 GuildSN { get; set; }
        public Int32 Ranking { get; set; }
        public Int32 Emblem { get; set; }
        public Int32 Score { get; set; }
        public String GuildName { get; set; }
        public String MasterNickname { get; set; }

        public void Initialize()
        {
            GuildSN = 0L;
            Ranking = 0;
            Emblem = 0;
            Score = 0;
            GuildName = string.Empty;
            MasterNickname = string.Empty;
        }
    }
}
