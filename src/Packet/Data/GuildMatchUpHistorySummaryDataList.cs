/*
 * A plain list of GuildMatchUpHistorySummaryData with no members of its own.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildMatchUpHistorySummaryDataList : List<GuildMatchUpHistorySummaryData>
    {
    }
}
