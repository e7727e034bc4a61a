/*
 * A chat message relay packet that bundles the target chat room and guild names with the message
 * kind and text and the sender's nickname, level, costume index, account serial number and grade.
 * The sender fields are the same ones PKTSayNotifyResult carries. It converts itself to and from
 * JSON through JsonFx and reports its own packet id.
 */
using System;
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTSayRelay : JSONWebPacketBase
    {
        #region Method

        public PKTSayRelay() : base()
        {
            // All strings start empty, numbers at 0, and the message kind and grade at their Max
            // members. A relay built without filling a field therefore carries those values rather
            // than null.
            ChatRoomName = string.Empty;
            GuildName = string.Empty;
            ChatMessageType = eChatMessageType.Max;
            Message = string.Empty;
            NickName = string.Empty;
            CharacterLevel = 0;
            CostumeIndex = 0;
            // The constructor sets AccountSN, but no AccountSN property is declared in this class.
            AccountSN = 0;
            CharacterGrade = eCharacterGrade.Max;
        }

        #endregion Method

        #region Property

        public string ChatRoomName { get; set; }

        public string GuildName { get; set; }

        public eChatMessageType ChatMessageType { get; set; }

        public String Message { get; set; }

        public string NickName { get; set; }

        public int CharacterLevel { get; set; }

        public int CostumeIndex { get; set; }

        public eCharacterGrade CharacterGrade { get; set; }

        #endregion Property

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSayRelay;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new PKTSayRelay read from the JSON text; the current instance is not
            // filled in.
            return JsonReader.Deserialize<PKTSayRelay>(data);
        }

        #endregion Override Method
    }
}
