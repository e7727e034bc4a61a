/*
 * A plain List of MissionXMLData with no added members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Packet.Define;

namespace Packet.Data
{
    public class MissionXMLDataList : List<MissionXMLData>
    {
        
    }
}
