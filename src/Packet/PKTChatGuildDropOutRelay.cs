/*
 * Drop-out relay packet carrying a guild name, a nickname and a drop-out reason, serialized to
 * JSON by Marshal and parsed into a new instance by Unmarshal.
 */
namespace Packet
{
    public class PKTChatGuildDropOutRelay : Base.JSONWebPacketBase
    {
        public PKTChatGuildDropOutRelay() {
            GuildName = string.Empty;
            NickName = string.Empty;

            // AccountSN is not declared in this class, so this line sets an inherited member to 0.
            AccountSN = 0;
            // The reason starts at Max, not the enum's first member, until a sender assigns a real
            // reason.
            GuildDropOutReason = DataType.eGuildDropOutReason.Max;
        }

        public string GuildName { get; set; }
        public string NickName { get; set; }

        public DataType.eGuildDropOutReason GuildDropOutReason { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTChatGuildDropOutRelay; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatGuildDropOutRelay>(data); }
    }
}
