/*
 * One item deck slot entry: deck id, slot type, item storage slot id, and enabled and force-open
 * flags. Initialize, which the constructor calls, sets the deck and storage slot ids to -1, the
 * type to eItemDeckSlotType.Max and both flags to zero.
 */
using System;
using System.Xml.Serialization;

using Packet.DataType;

namespace Packet.Data
{
    public class ItemDeckXMLData
    {
        public sbyte DeckId { get; set; }
        public sbyte ItemType { get; set; }
        public int ItemStorage_SlotId { get; set; }
        public sbyte IsEnabled { get; set; }
        public sbyte ForceOpen { get; set; }


        public ItemDeckXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            DeckId = -1;
            ItemType = Convert.ToSByte(eItemDeckSlotType.Max);
            ItemStorage_SlotId = -1;
            IsEnabled = 0;
            ForceOpen = 0;
        }
    }
}
