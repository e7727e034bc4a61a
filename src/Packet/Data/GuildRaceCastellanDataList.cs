/*
 * A plain list of GuildRaceCastellanData with no members of its own.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildRaceCastellanDataList : List<GuildRaceCastellanData>
    {
    }
}
