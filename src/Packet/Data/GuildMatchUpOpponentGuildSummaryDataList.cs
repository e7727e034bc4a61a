/*
 * A list of opponent guild summaries; the constructor and Initialize both leave it empty.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildMatchUpOpponentGuildSummaryDataList : List<GuildMatchUpOpponentGuildSummaryData>
    {
        public GuildMatchUpOpponentGuildSummaryDataList() { Initialize(); }

        public void Initialize()
        {
            Clear();
        }
    }
}
