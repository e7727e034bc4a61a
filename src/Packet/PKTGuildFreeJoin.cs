/*
 * Request packet carrying one guild serial number under the PKTGuildFreeJoin id. It is written to
 * JSON with JsonFx and read back into a new instance.
 */
using Packet.Base;
using JsonFx.Json;
using VELDANIA;

namespace Packet
{
    public class PKTGuildFreeJoin : JSONWebPacketBase
    {
        public long GuildSN { get; set; }

        public PKTGuildFreeJoin()
        {
            GuildSN = 0;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildFreeJoin;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            // Returns a new packet; this instance is left unchanged.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildFreeJoin>(data);
        }
    }
}
