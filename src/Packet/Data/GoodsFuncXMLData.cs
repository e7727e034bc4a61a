/*
 * One goods function record with a serial, a function code, a mail index, and expiry and mail send
 * times.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GoodsFuncXMLData
    {
        public Int64 FuncSN { get; set; }
        public sbyte GoodsFunc { get; set; }
        public int MailIndex { get; set; }
        public DateTime ExpireDateTime { get; set; }
        public DateTime MailSendDateTime { get; set; }


        public GoodsFuncXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            FuncSN = 0;
            // The function code resets to -1, while the other numbers reset to 0.
            GoodsFunc = -1;
            MailIndex = 0;
            ExpireDateTime = DateTime.MinValue;
            MailSendDateTime = DateTime.MinValue;
        }
    }
}
