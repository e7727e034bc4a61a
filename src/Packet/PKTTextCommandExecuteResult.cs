/*
 * Result packet for a text-command execution request, with no payload beyond the integer result
 * code from the base class. ResultCode exposes that integer as the enum below. The Is* overrides
 * group codes into restart, forced-close and auth-key checks, and the setters write the common
 * failure codes.
 */
namespace Packet
{
    using Packet.Base;

    public class PKTTextCommandExecuteResult : JSONResultPacketBase
    {
        /// <summary>
        /// Passes MAX, 14 here, to the base constructor as the starting integer code.
        /// </summary>
        public PKTTextCommandExecuteResult()
            : base((int)eResultCode.MAX)
        {

        }

        /// <summary>
        /// FAILURE is 11 and comes after the validation codes, so EXPIRED_AUTH_KEY_UPDATE_TIME is
        /// 12 here but 10 in PKTPushAlarmChangeResult. A raw integer only makes sense with the enum
        /// of its own packet.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,
            NOT_DEFINED_DB_RESULT_CODE = 6,
            UNKNOWN = 7,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 8,
            INVALID_RESEND_RESULT_PACKET_ID = 9,
            INVALID_PACKET_SEQUENCE_NO = 10,
            FAILURE = 11,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 12,
            SYSTEM_ERROR = 13,
            MAX = 14,
        }

        /// <summary>
        /// The getter converts PacketResultCode through ParseEnum, passing MAX as its second
        /// argument. The setter stores the enum's integer value.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); } set { PacketResultCode = (int)value; } }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTTextCommandExecuteResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTTextCommandExecuteResult>(data);
        }

        //Custom Method
        public override bool IsRestart()
        {
            // Returns true for codes 8, 9, 10 and 12. FAILURE, 11, sits between them and returns
            // false.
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
            // True only for INVALID_AUTH_KEY, value 2.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// True only for code 12, which IsRestart also reports as true.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }

            return true;
        }
        
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            // Stores 12.
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        public override void SetResultCodeToUnknown()
        {
            // Stores 7.
            ResultCode = eResultCode.UNKNOWN;
        }
        
        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            // Stores 9.
            ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            // Stores 13, the last code before MAX.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
