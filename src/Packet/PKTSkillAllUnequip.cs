/*
 * Request to unequip skills for one character, naming a skill use type and a storage slot id, with
 * JSON conversion through Marshal and Unmarshal.
 */
using Packet.Base;
using JsonFx.Json;

namespace Packet
{
    public class PKTSkillAllUnequip : JSONWebPacketBase
    {
        public PKTSkillAllUnequip()
        {
            CharacterSN = 0;
            // SkillUseType starts at Max and the slot id at 0 until the caller sets them.
            SkillUseType = DataType.eSkillUseType.Max;
            UnequipSkillStorageSlotId = 0;
        }

        public long CharacterSN { get; set; }
        public DataType.eSkillUseType SkillUseType { get; set; }
        public int UnequipSkillStorageSlotId { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillAllUnequip;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTSkillAllUnequip>(data);
        }
    }
}
