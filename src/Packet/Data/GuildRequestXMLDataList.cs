/*
 * A plain List of GuildRequestXMLData entries with no members of its own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildRequestXMLDataList : List<GuildRequestXMLData>
    {
        
    }
}
