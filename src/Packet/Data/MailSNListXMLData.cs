/*
 * A plain List of MailSNXMLData with no added members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class MailSNListXMLData : List<MailSNXMLData>
    {
        
    }
}
