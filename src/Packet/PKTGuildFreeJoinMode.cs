/*
 * Request packet carrying a single free-join flag under the PKTGuildFreeJoinMode id. It is written
 * to JSON with JsonFx and read back into a new instance.
 */
using Packet.Base;
using JsonFx.Json;
using VELDANIA;

namespace Packet
{
    public class PKTGuildFreeJoinMode : JSONWebPacketBase
    {
        public bool FreeJoin { get; set; }

        public PKTGuildFreeJoinMode()
        {
            // The flag is false unless the sender sets it.
            FreeJoin = false;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildFreeJoinMode;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildFreeJoinMode>(data);
        }
    }
}
