/*
 * A plain List of GuildBuffXMLData entries with no members of its own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildBuffXMLDataList : List<GuildBuffXMLData>
    {
        
    }
}
