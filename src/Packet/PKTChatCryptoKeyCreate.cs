/*
 * Request packet with no payload fields of its own; Marshal writes its public properties as JSON
 * and Unmarshal returns a new instance parsed from JSON text.
 */
namespace Packet
{
    public class PKTChatCryptoKeyCreate : Base.JSONWebPacketBase
    {
        public PKTChatCryptoKeyCreate()
        {
        }
        
        public override ePacketId GetPacketId() { return ePacketId.PKTChatCryptoKeyCreate; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatCryptoKeyCreate>(data); }
    }
}
