using System;
using System.Collections.Generic;

namespace Packet.Data
{
    /// <summary>
    /// Equipped storage slot per deck slot. Maps start empty, and Initialize clears them in place.
    /// </summary>
    public class EquipSnapshotData
    {
        public EquipSnapshotData()
        {
            EquipSkillIndexList = new Dictionary<int, int>();
            EquipItemIndexList = new Dictionary<int, int>();
        }

        /// <summary>
        /// Key : Deck-Slot Index | Value : 해당 스킬 착용중인 stroageSlotId
        /// </summary>
        public Dictionary<int, int> EquipSkillIndexList { get; set; }

        /// <summary>
        /// Key : Deck-Slot Index | Value : 해당 아이템 착용중인 stroageSlotId
        /// </summary>
        public Dictionary<int, int> EquipItemIndexList { get; set; }

        public void Initialize()
        {
            EquipSkillIndexList.Clear();
            EquipItemIndexList.Clear();
        }
    }
}
