/*
 * Carries one Int64 account serial number, set to zero on construction.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class AccountSNXMLData
    {
        public Int64 Account_SN { get; set; }


        public AccountSNXMLData()
        {
            Account_SN = 0;
        }
    }
}
