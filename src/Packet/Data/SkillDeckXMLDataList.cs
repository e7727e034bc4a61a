/*
 * A plain List of SkillDeckXMLData with no added members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class SkillDeckXMLDataList : List<SkillDeckXMLData>
    {

    }
}
