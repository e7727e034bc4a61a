/*
 * A plain List of CharacterTalentXMLData with no added members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class CharacterTalentXMLDataList : List<CharacterTalentXMLData>
    {
        
    }
}
