/*
 * Maps each item deck slot to a DeckSlotData that records which storage slot it uses, with -1
 * meaning none. Each key is the slot type's number as a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Packet.DataType;

namespace Packet.Data
{
    public class ItemDeckSlotData
    {
        public ItemDeckSlotData()
        {
            Slot = new Dictionary<string, DeckSlotData>();

            // Adds one slot per eItemDeckSlotType member except Max; a member whose value is 2
            // gets the key "2".
            foreach (eItemDeckSlotType type in Enum.GetValues(typeof(eItemDeckSlotType)))
            {
                if (type == eItemDeckSlotType.Max)
                    continue;
                Slot.Add(Convert.ToString((int)type), new DeckSlotData());
            }

            Initialize();
        }

        public Dictionary<String, DeckSlotData> Slot { get; set; }            //SlotId , Slot Data


        public void Initialize()
        {
            foreach ( var storageData in Slot )
            {
                storageData.Value.Initialize();
            }
        }

        /// <summary>
        /// Replaces the key set with the source's, so the slots follow rhs rather than the enum;
        /// each entry is a new DeckSlotData built from the source entry.
        /// </summary>
        public void Initialize(ItemDeckSlotData rhs)
        {
            Slot.Clear();
            foreach (var item in rhs.Slot)
            {
                Slot.Add(item.Key, new DeckSlotData(item.Value) );
            }
        }

        public void ClearStorageSlotId()
        {
            foreach (var item in Slot )
            {
                item.Value.StorageSlotId = -1;
            }
        }

        /// <summary>
        /// Returns true for an empty dictionary too, and a single slot with a StorageSlotId other
        /// than -1 makes it false.
        /// </summary>
        public Boolean IsEmpty()
        {
            foreach ( var item in Slot )
            {
                if (item.Value.StorageSlotId != -1)
                    return false;
            }

            return true;
        }
    }
}
