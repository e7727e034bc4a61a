/*
 * A plain list of GuildListData rows with no members of its own.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildListDataList : List<GuildListData>
    {
    }
}
