/*
 * Answers a skill record list request with a result code and a SkillRecordDataMap, serialized as
 * JSON with JsonFx. ResultCode is a typed wrapper around the base class's integer
 * PacketResultCode. The Is* overrides classify that integer for restart and forced-close handling.
 * The SetResultCodeTo* overrides write this packet's own numbers for shared failures.
 */
namespace Packet
{
    using VELDANIA;
    using Packet.Base;
    using Packet.Data;
    using JsonFx.Json;

    public class PKTSkillRecordListLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// The integer values are what PacketResultCode holds, so they must not shift. This enum
        /// has only protocol and storage codes, ending with SYSTEM_ERROR at 12 and MAX at 13.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED                                     = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA            = 1,
            INVALID_AUTH_KEY                            = 2,
            DATABASE_ERROR                              = 3,
            CANNOT_LOAD_GAME_DATA                       = 4,
            ACCOUNT_DATA_SAVE_FAILURE                   = 5,
            NOT_DEFINED_DB_RESULT_CODE                  = 6,
            UNKNOWN                                     = 7,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA  = 8,
            INVALID_RESEND_RESULT_PACKET_ID             = 9,
            INVALID_PACKET_SEQUENCE_NO                  = 10,
            EXPIRED_AUTH_KEY_UPDATE_TIME                = 11,
            SYSTEM_ERROR                                = 12,
            MAX                                         = 13
        };

        public eResultCode ResultCode
        {
            // Goes through EnumUtility.ParseEnum with MAX as the second argument; setting
            // SYSTEM_ERROR stores 12.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// Passes 13 to the base and starts with an empty SkillRecordDataMap, so the map is
        /// non-null right after construction.
        /// </summary>
        public PKTSkillRecordListLoadResult() : base((int)eResultCode.MAX) 
        { 
            SkillRecordDataMap = new SkillRecordDataMap();
        }
        public SkillRecordDataMap SkillRecordDataMap { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillRecordListLoadResult; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        /// <summary>
        /// Returns a new packet from the JSON text and leaves this one unchanged.
        /// </summary>
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillRecordListLoadResult>(data); }

        /// <summary>
        /// True for codes 10, 9, 8 and 11. ACCOUNT_DATA_SAVE_FAILURE (5) and DATABASE_ERROR (3)
        /// return false.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true;
            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY (2) forces a close.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY) return true;
            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY) return false;
            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return false;
            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        /// <summary>
        /// Stores 11, which makes IsRestart and IsExpiredAuthKeyUpdateTime true.
        /// </summary>
        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        public override void SetResultCodeToUnknown()
        {
            ResultCode = eResultCode.UNKNOWN;
        }

        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    } /* end of class PKTSkillRecordListLoadResult */

} /* end of namespace Packet */
