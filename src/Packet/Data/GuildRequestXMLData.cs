/*
 * Holds a guild serial as a string, unlike the Int64 serials in the other guild types, plus a
 * request time. Initialize, which the constructor calls, sets the string empty.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildRequestXMLData
    {
        public string Guild_SN { get; set; }
        public DateTime RequestDateTime { get; set; }


        public GuildRequestXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            Guild_SN = String.Empty;
            RequestDateTime = DateTime.MinValue;
        }
    }
}
