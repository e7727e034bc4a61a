/*
 * A plain list of GuildData with no members of its own.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildDataList : List<GuildData>
    {
    }
}
