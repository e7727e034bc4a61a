/*
 * Guild drop-out request with no payload fields of its own, serialized to JSON by Marshal and
 * rebuilt as a new instance by Unmarshal.
 */
namespace Packet
{
    public class PKTChatGuildDropOut : Base.JSONWebPacketBase
    {
        public PKTChatGuildDropOut() {
        }
        
        public override ePacketId GetPacketId() { return ePacketId.PKTChatGuildDropOut; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatGuildDropOut>(data); }
    }
}
