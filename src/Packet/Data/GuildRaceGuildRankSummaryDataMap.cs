/*
 * Dictionary of rank summaries keyed by string; Initialize removes all entries.
 */
using System;
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildRaceGuildRankSummaryDataMap : Dictionary<String, GuildRaceGuildRankSummaryData>
    {
        public GuildRaceGuildRankSummaryDataMap() { Initialize(); }

        public void Initialize()
        {
            Clear();
        }
    }
}
