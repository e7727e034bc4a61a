/*
 * Defines the daily reward check request, which has no fields of its own, and its result, which
 * returns an attendance day count and a reward type along with a result code. Both write their
 * public properties to JSON with JsonFx and read them back into new instances. The result's
 * predicates sort its code into restart, forced-close and auth-key cases. Its SetResultCodeTo
 * overrides map outcomes shared across packets onto this packet's own enum.
 */
using VELDANIA;


using Packet.Base;

namespace Packet
{
    public class PKTDailyRewardCheck : JSONWebPacketBase
    {
        public PKTDailyRewardCheck()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTDailyRewardCheck;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Deserialize returns a new object and leaves this instance unchanged, so callers must use
        /// the return value.
        /// </summary>
        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTDailyRewardCheck>(data);
        }
    }

    public class PKTDailyRewardCheckResult : JSONResultPacketBase
    {
        /// <summary>
        /// Members are numbered in order from SUCCEED = 0, so MAX is 20 and INVALID_AUTH_KEY is 2;
        /// other packets' enums give the same names different numbers.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,

            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,

            ACCOUNT_DATA_SAVE_FAILURE,
            NOT_DEFINED_DB_RESULT_CODE,

            UNKNOWN,

            // DailyRewardCheck용
            INACTIVE_EVENT,
            MAILBOX_FULL,

            // SetDailyReward용
            RECEIVED_TODAY,
            COMPLETE_ALL,
            CANNOT_FIND_MAIL_DATA_TO_REDIS,
            FAILED_REWARD_DATABASE,

            CONFIG_FILE_ACQUISITION_FAILURE,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,

            MAX
        }

        /// <summary>
        /// Passes 20, the count of codes, to the base; DailyRewardType starts at its enum's Max
        /// member.
        /// </summary>
        public PKTDailyRewardCheckResult()
            : base((int)eResultCode.MAX)
        {
            AttendanceDayCount = 0;
            DailyRewardType = DataType.eDailyRewardType.Max;
        }

        public eResultCode ResultCode
        {
            // The value is kept as the int PacketResultCode; the getter converts it through
            // EnumUtility.ParseEnum with MAX as the second argument, and the setter writes the
            // cast int back.
            get { return EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public byte AttendanceDayCount { get; set; }
        public DataType.eDailyRewardType DailyRewardType { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTDailyRewardCheckResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTDailyRewardCheckResult>(data);
        }

        /// <summary>
        /// Four codes ask for a restart; EXPIRED_AUTH_KEY_UPDATE_TIME also makes
        /// IsExpiredAuthKeyUpdateTime true, so one code can pass two checks.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This is the same test as IsInvalidAuthKey, so INVALID_AUTH_KEY both forces a close and
        /// reports a bad key.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// These overrides only assign the matching code, and each call overwrites any code set
        /// before it.
        /// </summary>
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
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
