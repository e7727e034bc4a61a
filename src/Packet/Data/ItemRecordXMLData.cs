/*
 * Records one item index, which Initialize resets to zero when the constructor calls it.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ItemRecordXMLData
    {
        public Int32 ItemIndex { get; set; }


        public ItemRecordXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            ItemIndex = 0;
        }
    }
}
