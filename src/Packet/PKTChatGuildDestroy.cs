/*
 * Guild destroy request whose one payload field is GuildName; Marshal serializes the public
 * properties to JSON and Unmarshal returns a new instance parsed from JSON.
 */
namespace Packet
{
    /// <summary>
    /// 길드 파괴
    /// </summary>
    public class PKTChatGuildDestroy : Base.JSONWebPacketBase
    {
        public PKTChatGuildDestroy() {
            // Starts as an empty string, not null, so reading GuildName on a new packet never
            // yields null.
            GuildName = string.Empty;
        }

        public string GuildName { get; set; }      

        public override ePacketId GetPacketId() { return ePacketId.PKTChatGuildDestroy; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatGuildDestroy>(data); }
    }
}
