/*
 * A plain List of AccountSNXMLData entries with no added members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class AccountSNListXMLData : List<AccountSNXMLData>
    {
        
    }
}
