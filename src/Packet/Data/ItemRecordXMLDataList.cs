/*
 * List of ItemRecordXMLData whose Initialize clears it. The constructor calls Initialize, so every
 * new list starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ItemRecordXMLDataList : List<ItemRecordXMLData>
    {


        public ItemRecordXMLDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            this.Clear();
        }
    }
}
