/*
 * Requests a skill evolution. It carries the source and material storage slot ids, the chosen
 * skill deck id and the character serial number, all zero until set, and is serialized to JSON
 * with JsonFx.
 */
namespace Packet
{
    using Packet.Base;
    using JsonFx.Json;

    public class PKTSkillEvolution : JSONWebPacketBase
    {
        public PKTSkillEvolution()
        {
            SourceSkillStorageSlotId =     0;
            MaterialSkillStorageSlotId = 0;
            SelectSkillDeckId = 0;
            CharacterSN = 0;
        }

        public int  SourceSkillStorageSlotId { get; set; }
        public int  MaterialSkillStorageSlotId { get; set; }
        public int SelectSkillDeckId { get; set; }
        public long CharacterSN { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillEvolution; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        /// <summary>
        /// Returns a new packet parsed from the text rather than filling this one.
        /// </summary>
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillEvolution>(data); }
    } /* end of class PKTSkillEvolution */

} /* end of namespace Packet */
