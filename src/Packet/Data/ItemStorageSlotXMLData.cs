/*
 * One storage slot change, made of an update type, a slot id and the item held in that slot.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ItemStorageSlotXMLData
    {
        public DataType.eSlotUpdateType SlotUpdateType { get; set; }
        public Int32 ItemStorageSlotId { get; set; }
        public ItemXMLData ItemXMLData { get; set; }


        public ItemStorageSlotXMLData()
        {
            // The item must exist before Initialize runs, because Initialize resets it in place.
            ItemXMLData = new ItemXMLData();

            Initialize();
        }

        public void Initialize()
        {
            // The update type resets to eSlotUpdateType.Max and the slot id to -1.
            SlotUpdateType = DataType.eSlotUpdateType.Max;
            ItemStorageSlotId = -1;
            ItemXMLData.Initialize();
        }
    }
}
