/*
 * A plain list of GuildMatchUpHistoryMessage with no members of its own.
 */
using Packet.Data;
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildMatchUpHistoryMessageList : List<GuildMatchUpHistoryMessage>
    {
    }
}
