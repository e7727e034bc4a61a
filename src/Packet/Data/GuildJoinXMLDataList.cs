/*
 * A plain List of GuildJoinXMLData entries with no members of its own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildJoinXMLDataList : List<GuildJoinXMLData>
    {
        
    }
}
