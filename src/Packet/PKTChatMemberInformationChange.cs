/*
 * Carries a chat member's new nickname, character level, costume index and character grade as a
 * JSON web packet. Marshal writes the instance to JSON through JsonFx, Unmarshal builds a new
 * instance from a JSON string, and GetPacketId tags it with its own packet id.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTChatMemberInformationChange : JSONWebPacketBase
    {
        #region Method

        public PKTChatMemberInformationChange() : base()
        {
            NickName = string.Empty;
            CharacterLevel = 0;
            CostumeIndex = 0;
            // Grade starts at its Max member rather than a real grade, so an instance sent without
            // setting it carries Max.
            CharacterGrade = eCharacterGrade.Max;
        }

        #endregion Method

        #region Property

        public string NickName { get; set; }

        public int CharacterLevel { get; set; }

        public int CostumeIndex { get; set; }

        public eCharacterGrade CharacterGrade { get; set; }

        #endregion Property

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTChatMemberInformationChange;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a newly deserialized object; the instance this is called on is left as it
            // was.
            return JsonReader.Deserialize<PKTChatMemberInformationChange>(data);
        }

        #endregion Override Method
    }
}
