/*
 * Pairs a guild serial with an account serial and a request time. Initialize, which the
 * constructor calls, zeroes both serials and sets the time to DateTime.MinValue.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildJoinXMLData
    {
        public Int64 Guild_SN { get; set; }
        public Int64 Account_SN { get; set; }
        public DateTime RequestDateTime { get; set; }


        public GuildJoinXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            Guild_SN = 0;
            Account_SN = 0;
            RequestDateTime = DateTime.MinValue;
        }
    }
}
