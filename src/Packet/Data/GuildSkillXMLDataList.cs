/*
 * A plain List of GuildSkillXMLData with no added members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildSkillXMLDataList : List<GuildSkillXMLData>
    {

    }
}
