/*
 * Dictionary of GuildSummaryData keyed by string, emptied by Initialize.
 */
using System;
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildSummaryDataMap : Dictionary<String, GuildSummaryData>
    {
        public GuildSummaryDataMap() { Initialize(); }
        public void Initialize()
        {
            Clear();
        }
    }
}
