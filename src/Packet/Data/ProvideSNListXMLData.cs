/*
 * A plain List of ProvideSNXMLData entries with no members of its own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ProvideSNListXMLData : List<ProvideSNXMLData>
    {
        
    }
}
