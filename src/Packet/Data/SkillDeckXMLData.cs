/*
 * One skill deck slot: deck id, skill type, deck slot id, skill storage slot id, and enabled and
 * force-open flags. It has no Initialize method, so the constructor sets the defaults directly.
 */
using System;
using System.Xml.Serialization;

using Packet.DataType;

namespace Packet.Data
{
    public class SkillDeckXMLData
    {
        public sbyte DeckId { get; set; }
        public sbyte SkillType { get; set; }
        public sbyte DeckSlotId { get; set; }
        public int SkillStorage_SlotId { get; set; }
        public sbyte IsEnabled { get; set; }
        public sbyte ForceOpen { get; set; }


        public SkillDeckXMLData()
        {
            DeckId = -1;
            // Convert.ToSByte throws OverflowException if the value of eSkillUseType.Max is above
            // 127.
            SkillType = Convert.ToSByte(eSkillUseType.Max);
            DeckSlotId = -1;
            SkillStorage_SlotId = -1;
            IsEnabled = 0;
            ForceOpen = 0;
        }
    }
}
