/*
 * Delivers a chat message together with the sender's account serial number, nickname, level,
 * costume index and grade, plus a guild drop-out reason. It derives from JSONPacketBase rather
 * than the result base and has no ResultCode property or Is checks. It only names its packet id
 * and round-trips through JsonFx.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTSayNotifyResult : JSONPacketBase
    {
        #region Inner Class

        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            CANNOT_LOAD_GAME_DATA = 2,
            INVALID_AUTH_KEY = 3,
            UNKNOWN = 4,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 5,
            INVALID_RESEND_RESULT_PACKET_ID = 6,
            INVALID_PACKET_SEQUENCE_NO = 7,
            MAX = 8,
        }

        #endregion Inner Class

        #region Method

        /// <summary>
        /// Numbers start at 0, strings at "" and each enum at its Max member, so fields the sender
        /// leaves unset go out as those values.
        /// </summary>
        public PKTSayNotifyResult() : base()
        {
            AccountSN = 0;
            NickName = string.Empty;
            CharacterLevel = 0;
            CostumeIndex = 0;
            ChatMessageType = eChatMessageType.Max;
            Message = string.Empty;
            CharacterGrade = eCharacterGrade.Max;
            GuildDropOutReason = eGuildDropOutReason.Max;
        }
        #endregion Method

        #region Property

        public long AccountSN { get; set; }

        public string NickName { get; set; }

        public int CharacterLevel { get; set; }

        public int CostumeIndex { get; set; }

        public eChatMessageType ChatMessageType { get; set; }

        public string Message { get; set; }

        public eCharacterGrade CharacterGrade { get; set; }

        public eGuildDropOutReason GuildDropOutReason { get; set; }

        #endregion Property

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSayNotifyResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Builds a new PKTSayNotifyResult from the JSON text.
            return JsonReader.Deserialize<PKTSayNotifyResult>(data);
        }

        #endregion Override Method
    }
}
