/*
 * Wraps one Int64 guild serial, which Initialize resets to zero during construction.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildSNXMLData
    {
        public Int64 GuildSN { get; set; }


        public GuildSNXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            GuildSN = 0;
        }
    }
}
