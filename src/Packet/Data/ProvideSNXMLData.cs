/*
 * Holds one int serial, SN, which is set to zero when the object is constructed.
 */
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ProvideSNXMLData
    {
        public int SN { get; set; }


        public ProvideSNXMLData()
        {
            SN = 0;
        }
    }
}
