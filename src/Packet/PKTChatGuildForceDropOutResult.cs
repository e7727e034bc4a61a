namespace Packet
{
    /// <summary>
    /// Stores a forced drop-out outcome as an integer in the inherited PacketResultCode behind the
    /// typed ResultCode property. Restart covers sequence number, resend id and validation data
    /// failures; force close covers an invalid or an expired auth key. The SetResultCodeTo
    /// overrides write named common failures as this enum's members, which are numbered by
    /// position.
    /// </summary>
    public class PKTChatGuildForceDropOutResult : Base.JSONResultPacketBase
    {
        public PKTChatGuildForceDropOutResult() : base((int)eResultCode.MAX) { }

        public eResultCode ResultCode
        {
            // Reads the stored integer as the enum, with MAX as the default argument; a stored 0
            // reads as SUCCEED.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        
        public override ePacketId GetPacketId() { return ePacketId.PKTChatGuildForceDropOutResult; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatGuildForceDropOutResult>(data); }

        /// <summary>
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is not in this set, so IsRestart and IsForceClose never
        /// both return true for one code.
        /// </summary>
        public override bool IsRestart() { if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA) return true; return false; }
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
        /// Positional values: SUCCEED 0, INVALID_AUTH_KEY 3, DATABASE_ERROR 4,
        /// EXPIRED_AUTH_KEY_UPDATE_TIME 10, MAX 12, the same layout as the other guild result enums
        /// but kept as a separate copy.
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
