/*
 * A plain list of GuildMemberSummaryData with no members of its own.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildMemberSummaryDataList : List<GuildMemberSummaryData>
    {
    }
}
