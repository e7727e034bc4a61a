/*
 * Result packet for the skill record load, holding a result code, TotalIndex, LastIndex and a
 * SkillRecordDataMap. The map is created empty, so a fresh result does not hold null there. The
 * code is an integer in the base class, exposed as the typed ResultCode. The Set* overrides write
 * it, and the Is* overrides sort it into restart and force-close cases.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using VELDANIA;
    using Packet.Base;

    public class PKTSkillRecordDataLoadResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Implicit values are SUCCEED 0, INVALID_AUTH_KEY 2, INVALID_LAST_INDEX 7,
        /// EXPIRED_AUTH_KEY_UPDATE_TIME 12, SYSTEM_ERROR 13 and MAX 14. INVALID_AUTH_KEY is 2 here
        /// but 3 in the record-reward result, so an integer code only has meaning together with its
        /// packet type.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,
            NOT_DEFINED_DB_RESULT_CODE,
            INVALID_LAST_INDEX,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,
            MAX,
        }

        /// <summary>
        /// Passes MAX's integer, 14, to the base; both index fields start at 0.
        /// </summary>
        public PKTSkillRecordDataLoadResult() : base((int)(eResultCode.MAX))
        {
            TotalIndex = 0;
            LastIndex = 0;
            SkillRecordDataMap = new SkillRecordDataMap();
        }

        public eResultCode ResultCode
        {
            // Maps the stored integer back to the enum, with MAX as the default; a stored 7 reads
            // as INVALID_LAST_INDEX.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public int TotalIndex { get; set; }
        public int LastIndex { get; set; }
        public SkillRecordDataMap SkillRecordDataMap { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillRecordDataLoadResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTSkillRecordDataLoadResult>(data);
        }


        public override bool IsRestart()
        {
            // Four codes restart: sequence number, resend id, validation-store update and expired
            // auth key update time.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY forces a close, so this matches IsInvalidAuthKey for this
            // packet.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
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
            // Stores 11 through the ResultCode setter.
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            // Stores 13, not the 11 that SYSTEM_ERROR has in the record-reward and reset-group
            // tower results.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
