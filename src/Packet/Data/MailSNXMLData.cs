/*
 * Carries one Int64 mail serial number, which is zero after construction.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class MailSNXMLData
    {
        public Int64 MailSN { get; set; }


        public MailSNXMLData()
        {
            MailSN = 0;
        }
    }
}
