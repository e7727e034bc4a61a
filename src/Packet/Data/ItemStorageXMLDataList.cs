/*
 * A plain List of ItemStorageXMLData entries with no members of its own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ItemStorageXMLDataList : List<ItemStorageXMLData>
    {
        
    }
}
