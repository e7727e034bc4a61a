/*
 * A plain List of GuildHistoryXMLData with no added members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildHistoryXMLDataList : List<GuildHistoryXMLData>
    {
        
    }
}
