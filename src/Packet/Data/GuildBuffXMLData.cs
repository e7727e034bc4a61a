/*
 * One guild buff made of a type, a value, a selection and a start time. Initialize, which the
 * constructor calls, sets the three numbers to zero and the start time to DateTime.MinValue.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildBuffXMLData
    {
        public sbyte BuffType { get; set; }
        public Int16 BuffValue { get; set; }
        public sbyte BuffSelect { get; set; }
        public DateTime StartDateTime { get; set; }


        public GuildBuffXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            BuffType = 0;
            BuffValue = 0;
            BuffSelect = 0;
            StartDateTime = DateTime.MinValue;
        }
    }
}
