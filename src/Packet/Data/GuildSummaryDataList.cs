/*
 * A list of GuildSummaryData; Initialize, which the constructor also runs, empties it.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildSummaryDataList : List<GuildSummaryData>
    {
        public GuildSummaryDataList() { Initialize(); }

        public void Initialize()
        {
            Clear();
        }
    }
}
