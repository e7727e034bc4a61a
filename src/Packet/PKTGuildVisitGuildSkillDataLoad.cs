/*
 * Request packet with Guild_SN and LastIndex, turned into JSON and back with JsonFx; Marshal
 * writes the instance's public properties, and both fields start at zero unless the caller sets
 * them.
 */
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTGuildVisitGuildSkillDataLoad : JSONWebPacketBase
    {
        public PKTGuildVisitGuildSkillDataLoad()
        {
            Guild_SN = 0L;
            LastIndex = 0;
        }

        // JSONWebPacketBase에서 상속
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildVisitGuildSkillDataLoad;
        }

        // JSONWebPacketBase에서 상속
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        // JSONWebPacketBase에서 상속
        public override IPacket Unmarshal(string data)
        {
            // The result is a separate instance; this one is left unchanged.
            return JsonReader.Deserialize<PKTGuildVisitGuildSkillDataLoad>(data);
        }

        public long Guild_SN { get; set; }
        public int LastIndex { get; set; }
    }
}
