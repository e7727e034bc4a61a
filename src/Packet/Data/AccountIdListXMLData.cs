/*
 * A plain List of AccountIdXMLData entries with no members of its own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class AccountIdListXMLData : List<AccountIdXMLData>
    {
        
    }
}
