/*
 * List of ItemDeckXMLData whose empty constructor adds nothing to List's own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ItemDeckXMLDataList : List<ItemDeckXMLData>
    {


        public ItemDeckXMLDataList()
        {
        }
    }
}
