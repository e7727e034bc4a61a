/*
 * Records whether one deck slot is open, keyed by slot type, target, deck id and slot id.
 * Initialize sets both ids to -1, which lies outside the non-negative DeckId values that
 * CharacterData assigns. DeckOpenDataList is a list emptied on construction and by Initialize.
 */
using System.Collections.Generic;
using Packet.DataType;

namespace Packet.Data
{
    public class DeckOpenData
    {
        public DeckOpenData()
        {
            Initialize();
        }

        public eOpenSlotType OpenSlotType { get; set; }
        public eOpenSlotTarget OpenTarget { get; set; }
        public int DeckId { get; set; }
        public int DeckSlotId { get; set; }
        public bool IsOpen { get; set; }

        public void Initialize()
        {
            OpenSlotType = eOpenSlotType.Max;
            OpenTarget = eOpenSlotTarget.Max;
            DeckId = -1;
            DeckSlotId = -1;
            IsOpen = false;
        }
    }

    public class DeckOpenDataList : List<DeckOpenData>
    {
        public DeckOpenDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            Clear();
        }
    }
}
