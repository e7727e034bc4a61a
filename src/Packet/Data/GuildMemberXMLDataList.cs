/*
 * A plain List of GuildMemberXMLData with no added members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildMemberXMLDataList : List<GuildMemberXMLData>
    {
        
    }
}
