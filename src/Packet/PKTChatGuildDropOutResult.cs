namespace Packet
{
    /// <summary>
    /// Holds a guild drop-out outcome as an integer in the inherited PacketResultCode, exposed
    /// through ResultCode. Restart and force-close checks split the failure codes: sequence, resend
    /// and validation data errors restart, and both auth key errors force a close. The
    /// SetResultCodeTo overrides translate named common failures into members of this enum.
    /// </summary>
    public class PKTChatGuildDropOutResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// Gives the base constructor MAX, which is 12 here.
        /// </summary>
        public PKTChatGuildDropOutResult() : base((int)eResultCode.MAX) { }

        public eResultCode ResultCode
        {
            // Maps the stored integer back to the enum, passing MAX as the default; a stored 9
            // reads as INVALID_PACKET_SEQUENCE_NO.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        
        public override ePacketId GetPacketId() { return ePacketId.PKTChatGuildDropOutResult; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatGuildDropOutResult>(data); }

        public override bool IsRestart() { if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA) return true; return false; }
        /// <summary>
        /// An expired auth key update time closes the connection here rather than being treated as
        /// a restart.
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
        /// Values follow position: SUCCEED 0, CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA 7,
        /// INVALID_RESEND_RESULT_PACKET_ID 8, INVALID_PACKET_SEQUENCE_NO 9, SYSTEM_ERROR 11, MAX
        /// 12; reordering shifts every later integer.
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
