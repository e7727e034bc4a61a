namespace Packet
{
    /// <summary>
    /// Reports a nickname change outcome as an integer in the inherited PacketResultCode, reached
    /// through the typed ResultCode property. Besides the shared codes, its enum holds nickname
    /// checks such as length, sameness, profanity and duplicates. Restart covers sequence, resend,
    /// validation data and expired auth key failures, and only an invalid auth key forces a close.
    /// The SetResultCodeTo overrides map named common failures onto this enum.
    /// </summary>
    public class PKTNickNameUpdateResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// Passes MAX, 20 here, to the base constructor.
        /// </summary>
        public PKTNickNameUpdateResult() : base((int)eResultCode.MAX) { }

        public eResultCode ResultCode
        {
            // Converts the stored integer to the enum with MAX as the default argument; a stored
            // 11 reads as ALREAD_EXIST_NICK_NAME.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public override ePacketId GetPacketId() { return ePacketId.PKTNickNameUpdateResult; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTNickNameUpdateResult>(data); }

        /// <summary>
        /// An expired auth key update time counts as a restart, so for that code IsRestart and
        /// IsExpiredAuthKeyUpdateTime both return true.
        /// </summary>
        public override bool IsRestart() { if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true; return false; }
        /// <summary>
        /// Matches IsInvalidAuthKey exactly, since INVALID_AUTH_KEY is the only force-close code
        /// here.
        /// </summary>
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
        /// Positional values: SUCCEED 0, INVALID_AUTH_KEY 2, NICK_NAME_LENGTH_IS_TOO_SHORT 6,
        /// NICK_NAME_IS_PROFANITY 10, NOT_DEFINED_DB_RESULT_CODE 13, EXPIRED_AUTH_KEY_UPDATE_TIME
        /// 18, SYSTEM_ERROR 19, MAX 20.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,

            /// <summary>
            /// The nickname codes from here to CANNOT_UPDATE_NICK_NAME sit in the middle of the
            /// enum, so adding one shifts every later shared code, including those the
            /// SetResultCodeTo overrides write.
            /// </summary>
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,
            NICK_NAME_LENGTH_IS_TOO_SHORT,
            NICK_NAME_LENGTH_IS_OVER,
            NICK_NAME_IS_SAME,
            NICK_NAME_IS_SPECIAL_WORD,
            NICK_NAME_IS_PROFANITY,
            ALREAD_EXIST_NICK_NAME,
            CANNOT_UPDATE_NICK_NAME,

            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,

            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,

            EXPIRED_AUTH_KEY_UPDATE_TIME,

            SYSTEM_ERROR,
            MAX,
        }
    }
}
