namespace Packet
{
    /// <summary>
    /// 길드 파괴
    /// </summary>
    public class PKTChatGuildDestroyResult : Base.JSONResultPacketBase
    {
        public PKTChatGuildDestroyResult() : base((int)eResultCode.MAX) { }

        public eResultCode ResultCode
        {
            // Converts the stored integer back to the enum with MAX as the default argument; a
            // stored 10 reads as EXPIRED_AUTH_KEY_UPDATE_TIME.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public override ePacketId GetPacketId() { return ePacketId.PKTChatGuildDestroyResult; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatGuildDestroyResult>(data); }

        /// <summary>
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is left out of the restart group here, so it is reported by
        /// IsForceClose instead.
        /// </summary>
        public override bool IsRestart() { if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA) return true; return false; }
        /// <summary>
        /// Both auth key failures force a close, so for INVALID_AUTH_KEY this and IsInvalidAuthKey
        /// are true together.
        /// </summary>
        public override bool IsForceClose() { if (ResultCode == eResultCode.INVALID_AUTH_KEY || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true; return false; }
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
        /// Positional values match PKTChatCryptoKeyCreateResult member for member: SUCCEED 0,
        /// INVALID_AUTH_KEY 3, EXPIRED_AUTH_KEY_UPDATE_TIME 10, MAX 12, but each packet keeps its
        /// own copy, so a change here must be made in its own right.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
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
