/*
 * Wraps a single account id string, which starts empty rather than null.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class AccountIdXMLData
    {
        public string AccountId { get; set; }


        public AccountIdXMLData()
        {
            AccountId = String.Empty;
        }
    }
}
