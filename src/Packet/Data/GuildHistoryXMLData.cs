/*
 * One guild history entry recording an account serial, text content, a registration time and an
 * entry type. The constructor calls Initialize, so the content starts empty rather than null.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildHistoryXMLData
    {
        public Int64 Account_SN { get; set; }
        public string Content { get; set; }
        public DateTime RegDateTime { get; set; }
        public sbyte HistoryType { get; set; }


        public GuildHistoryXMLData()
        {
            Initialize();
        }
		
		public void Initialize()
        {
            Account_SN = 0;      
            Content = String.Empty;
            RegDateTime = DateTime.MinValue;
            HistoryType = 0;
        }
    }
}
