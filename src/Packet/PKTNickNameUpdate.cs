/*
 * Nickname change request whose one payload field is NickName, set to an empty string on creation;
 * Marshal writes JSON and Unmarshal returns a new parsed instance.
 */
namespace Packet
{
    public class PKTNickNameUpdate : Base.JSONWebPacketBase
    {
        public PKTNickNameUpdate() { NickName = string.Empty; }

        public string NickName { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTNickNameUpdate; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTNickNameUpdate>(data); }
    }
}
