/*
 * A plain List of MailXMLData entries with no members of its own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Packet.DataType;

namespace Packet.Data
{
    public class MailXMLDataList : List<MailXMLData>
    {
        
    }
}
