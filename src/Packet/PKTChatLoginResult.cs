/*
 * Returns a chat login outcome: a chat room name plus an integer result in the inherited
 * PacketResultCode, read through ResultCode. Restart covers sequence, resend, validation data and
 * expired auth key failures, and only an invalid auth key forces a close. The SetResultCodeTo
 * overrides map common failures onto this enum, whose layout differs from the other result
 * packets.
 */
namespace Packet
{
    public class PKTChatLoginResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// ChatRoomName starts empty, not null, and MAX, 13 here, goes to the base constructor.
        /// </summary>
        public PKTChatLoginResult() : base((int)eResultCode.MAX) { ChatRoomName = string.Empty; }

        public string ChatRoomName { get; set; }

        public eResultCode ResultCode
        {
            // Converts the stored integer back with MAX as the default argument; a stored 4 reads
            // as INVALID_AUTH_KEY here, though 4 is DATABASE_ERROR in the guild result enums.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public override ePacketId GetPacketId() { return ePacketId.PKTChatLoginResult; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatLoginResult>(data); }

        /// <summary>
        /// An expired auth key update time asks for a restart here, as in the crypto key and
        /// nickname results, not a forced close.
        /// </summary>
        public override bool IsRestart() { if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true; return false; }
        public override bool IsForceClose() { if (ResultCode == eResultCode.INVALID_AUTH_KEY) return true; return false; }
        public override bool IsInvalidAuthKey() { if (ResultCode == eResultCode.INVALID_AUTH_KEY) return true; return false; }
        public override bool IsExpiredAuthKeyUpdateTime() { if (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true; return false; }

        public override void SetResultCodeToCannotFindGameDBDistributionData() { ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA; }
        public override void SetResultCodeToExpiredAuthKeyUpdateTime() { ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME; }
        public override void SetResultCodeToInvalidAuthKey() { ResultCode = eResultCode.INVALID_AUTH_KEY; }
        public override void SetResultCodeToUnknown() { ResultCode = eResultCode.UNKNOWN; }
        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData() { ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA; }
        public override void SetResultCodeToInvalidResendResultPacketId() { ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID; }
        public override void SetResultCodeToInvalidPacketSequenceNo() { ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO; }
        public override void SetSystemError() { ResultCode = eResultCode.SYSTEM_ERROR; }

        /// <summary>
        /// SUCCEED is pinned to 0 and the rest count up: INVALID_AUTH_KEY 4, UNKNOWN 5,
        /// SERVER_ERROR 10, EXPIRED_AUTH_KEY_UPDATE_TIME 11, SYSTEM_ERROR 12, MAX 13.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            TOO_SHORT_ACCOUNT_ID,

            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            CANNOT_LOAD_GAME_DATA,

            INVALID_AUTH_KEY,
            UNKNOWN,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,

            INVALID_RESEND_RESULT_PACKET_ID,

            INVALID_PACKET_SEQUENCE_NO,

            /// <summary>
            /// These two login codes sit between shared codes, so adding one here pushes
            /// EXPIRED_AUTH_KEY_UPDATE_TIME and every later value up by one.
            /// </summary>
            CANNOT_ADD_PEER_TO_PEER_REGISTRY,
            SERVER_ERROR,

            EXPIRED_AUTH_KEY_UPDATE_TIME,

            SYSTEM_ERROR,
            MAX,
        }
    }
}
