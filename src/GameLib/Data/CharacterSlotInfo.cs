/*
 * Holds one slot-opening rule as a read-only record: the level it belongs to, an open type with
 * its value, an open target, a count and a description, all set once by the constructor.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class CharacterSlotInfo
    {
        public CharacterSlotInfo(
            int level,
            eOpenSlotType openSlotType,
            int openSlotValue,
            eOpenSlotTarget openSlotTarget,
            int openSlotCount,
            string des)
        {
            Level = level;
            OpenSlot_Type = openSlotType;
            OpenSlot_Value = openSlotValue;
            OpenSlot_Target = openSlotTarget;
            OpenSlot_Count = openSlotCount;
            Des = des;
        }

        public int Level { get; private set; }
        public eOpenSlotType OpenSlot_Type { get; private set; }
        public int OpenSlot_Value { get; private set; }
        public eOpenSlotTarget OpenSlot_Target { get; private set; }
        public int OpenSlot_Count { get; private set; }
        public string Des { get; private set; }
    }
}
