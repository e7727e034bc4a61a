/*
 * Requests the skill record list. It declares no fields of its own, so the packet id it reports is
 * what identifies the request, and it is serialized with JsonFx.
 */
namespace Packet
{
    using Packet.Base;
    using JsonFx.Json;

    public class PKTSkillRecordListLoad : JSONWebPacketBase
    {
        public PKTSkillRecordListLoad()
        {

        }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillRecordListLoad; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillRecordListLoad>(data); }
    } /* end of class PKTSkillRecordListLoad*/

} /* end of namespace Packet */
