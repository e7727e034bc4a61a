/*
 * An item deck identified by DeckType and DeckId, with its slots held in an ItemDeckSlotData.
 */
using System;

using Packet.DataType;

namespace Packet.Data
{
    public class ItemDeckData
    {
        public ItemDeckData()
        {
            SlotData = new ItemDeckSlotData();
            Initialize();
        }

        public eDeckType DeckType { get; set; }
        public Int32 DeckId { get; set; }
        public ItemDeckSlotData SlotData { get; set; }

        public void Initialize()
        {
            SlotData.Initialize();
        }

        /// <summary>
        /// Copies the identifiers and rebuilds the slots from rhs.
        /// </summary>
        public void Initialize(ItemDeckData rhs)
        {
            DeckType = rhs.DeckType;
            DeckId = rhs.DeckId;
            SlotData.Initialize(rhs.SlotData);
        }

        /// <summary>
        /// True when no slot points at a storage slot, as decided by ItemDeckSlotData.IsEmpty.
        /// </summary>
        public Boolean IsEmpty()
        {
            return SlotData.IsEmpty();
        }

    }

}
