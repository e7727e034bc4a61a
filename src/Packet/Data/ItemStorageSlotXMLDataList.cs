/*
 * List of ItemStorageSlotXMLData whose Initialize empties it. The constructor calls Initialize, so
 * every new list starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ItemStorageSlotXMLDataList : List<ItemStorageSlotXMLData>
    {


        public ItemStorageSlotXMLDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            this.Clear();
        }
    }
}
