/*
 * Chat login request carrying the nickname, character level, costume index and character grade,
 * serialized to JSON by Marshal and parsed into a new instance by Unmarshal.
 */
namespace Packet
{
    public class PKTChatLogin : Base.JSONWebPacketBase
    {
        public PKTChatLogin() { 
            NickName = string.Empty;
            CharacterLevel = 0;
            CostumeIndex = 0;
            // The grade starts at Max rather than the enum's first member, while level and costume
            // index start at 0, until the sender fills them in.
            CharacterGrade = DataType.eCharacterGrade.Max;
        }

        public string NickName { get; set; }
        public int CharacterLevel { get; set; }
        public int CostumeIndex { get; set; }
        public DataType.eCharacterGrade CharacterGrade { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTChatLogin; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatLogin>(data); }
    }
}
