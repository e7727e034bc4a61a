/*
 * A list of GuildMatchUpOpponentSummaryData that Initialize empties for reuse.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildMatchUpOpponentSummaryDataList : List<GuildMatchUpOpponentSummaryData> 
    {
        public GuildMatchUpOpponentSummaryDataList() { Initialize();}

        public void Initialize()
        {
            Clear();
        }
    }
}
