namespace Packet
{
    /// <summary>
    /// Carries the outcome of a crypto key create request as an integer in the inherited
    /// PacketResultCode, read and written through the typed ResultCode property. The Is checks sort
    /// that code into restart and force-close groups. The SetResultCodeTo overrides map each named
    /// common failure onto this packet's own enum member. The enum is numbered by position, so the
    /// same name can stand for a different integer in another result packet, and only this class's
    /// enum decodes its codes.
    /// </summary>
    public class PKTChatCryptoKeyCreateResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// Passes MAX, which equals 12 here, the number of members before it, to the base
        /// constructor.
        /// </summary>
        public PKTChatCryptoKeyCreateResult() : base((int)eResultCode.MAX) { }

        public eResultCode ResultCode
        {
            // Turns the stored integer back into the enum, with MAX given as the default argument;
            // for example a stored 3 reads back as INVALID_AUTH_KEY.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public override ePacketId GetPacketId() { return ePacketId.PKTChatCryptoKeyCreateResult; }
        public override string Marshal() { return JsonFx.Json.JsonWriter.Serialize(this); }
        public override Base.IPacket Unmarshal(string data) { return JsonFx.Json.JsonReader.Deserialize<PKTChatCryptoKeyCreateResult>(data); }

        /// <summary>
        /// Here an expired auth key update time counts as a restart, unlike the guild result
        /// packets, where the same code forces a close.
        /// </summary>
        public override bool IsRestart() { if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true; return false; }
        /// <summary>
        /// Returns the same answer as IsInvalidAuthKey, because INVALID_AUTH_KEY is the only code
        /// that forces a close in this packet.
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
        /// Members take implicit values by position: SUCCEED 0, INVALID_AUTH_KEY 3,
        /// EXPIRED_AUTH_KEY_UPDATE_TIME 10, SYSTEM_ERROR 11, MAX 12, so inserting or reordering
        /// members changes the integers that PacketResultCode holds.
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
