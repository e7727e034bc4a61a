/*
 * Request packet for loading skill record data, carrying a LastIndex that starts at 0. The
 * matching result carries its own LastIndex along with TotalIndex, and its enum includes
 * INVALID_LAST_INDEX. JsonFx handles both directions.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using VELDANIA;
    using Packet.Base;

    public class PKTSkillRecordDataLoad : Packet.Base.JSONWebPacketBase
    {
        public PKTSkillRecordDataLoad() : base()
        {
            LastIndex = 0;
        }

        public int LastIndex { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillRecordDataLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTSkillRecordDataLoad>(data);
        }
    }
}
