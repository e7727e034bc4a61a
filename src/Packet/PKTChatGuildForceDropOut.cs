/*
 * Request to force one account out of a guild, naming the guild in GuildName and the target in
 * ForceDropOutAccontSN, serialized to JSON by Marshal and parsed anew by Unmarshal.
 */
namespace Packet
{
    /// <summary>
    /// 길드 탈퇴 전용
    /// </summary>
    public class PKTChatGuildForceDropOut : Base.JSONWebPacketBase
    {
        public PKTChatGuildForceDropOut() {
            GuildName = string.Empty;
            // The target starts at -1, not 0, until the sender sets a real account.
            ForceDropOutAccontSN = -1;
        }

        public string GuildName { get; set; }
        public long ForceDropOutAccontSN { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTChatGuildForceDropOut; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatGuildForceDropOut>(data); }
    }
}
