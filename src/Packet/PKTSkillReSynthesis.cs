/*
 * Requests a skill re-synthesis for the skill in one storage slot, sent as JSON with JsonFx. The
 * slot id starts at zero.
 */
namespace Packet
{
    using Packet.Base;
    using JsonFx.Json;

    public class PKTSkillReSynthesis : JSONWebPacketBase
    {
        public PKTSkillReSynthesis()
        {
            SourceSkillStorageSlotId    = 0;
        }

        public int SourceSkillStorageSlotId { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillReSynthesis; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        /// <summary>
        /// Returns a fresh deserialized packet; this instance is not filled.
        /// </summary>
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillReSynthesis>(data); }
    } /* end of class PKTSkillReSynthesis */

} /* end of namespace Packet */
