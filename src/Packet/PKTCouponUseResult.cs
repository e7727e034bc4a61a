/*
 * Response to a coupon-use request. The result code is kept as an integer in the base
 * PacketResultCode and is exposed here as the typed ResultCode enum. The Is* methods sort the
 * current code into groups for the caller: codes that need a restart, a forced close, or an
 * auth-key check. The SetResultCodeTo* and SetSystemError overrides let shared code set common
 * failures without knowing this class's enum. ErrorMessage starts empty.
 */
namespace Packet
{
    using Packet.Base;

    public class PKTCouponUseResult : JSONResultPacketBase
    {
        /// <summary>
        /// Passes eResultCode.MAX, converted to int, to the base constructor, which takes the
        /// result code as an integer.
        /// </summary>
        public PKTCouponUseResult() 
            : base((int)eResultCode.MAX)
        {
            ErrorMessage = string.Empty;
        }

        /// <summary>
        /// These numeric values travel as integers, so inserting or reordering members changes the
        /// meaning of codes already sent. The numbering also differs from packet to packet:
        /// INVALID_AUTH_KEY is 2 here but 4 in PKTSayResult.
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
            INVALID_COUPON_STRING = 8,
            RESPONSE_TIME_OUT = 9,
            REQUEST_SUCCED_BUT_USING_FAILED = 10,
            CANNOT_LOAD_REWARD_INFO = 11,
            CANNOT_UPDATE_REWARD_STATE = 12,
            CANNOT_SAVE_MAIL_DATA_TO_REDIS = 13,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 14,
            INVALID_RESEND_RESULT_PACKET_ID = 15,
            INVALID_PACKET_SEQUENCE_NO = 16,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 17,
            SYSTEM_ERROR = 18,
            MAX = 19,
        }

        /// <summary>
        /// The getter converts the stored integer back through EnumUtility.ParseEnum, passing MAX
        /// as its second argument. The setter stores the plain integer, so ResultCode =
        /// SYSTEM_ERROR leaves PacketResultCode at 18.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); } set { PacketResultCode = (int)value; } }
        public string ErrorMessage { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCouponUseResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCouponUseResult>(data);
        }

        //Custom Method
        public override bool IsRestart()
        {
            // Four codes mean a restart: the sequence-number, resend-id, validation-data and
            // expired-auth-key-time errors. INVALID_AUTH_KEY is not among them, because it is
            // handled by IsForceClose.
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
            // INVALID_AUTH_KEY, value 2, is the only code that forces a close here, so this
            // returns the same result as IsInvalidAuthKey.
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
        /// True only for code 17. That code also makes IsRestart true.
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
            // Each setter writes through the ResultCode property, so the base PacketResultCode
            // gets this enum's integer, here 1.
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
            // Stores 7. UNKNOWN has a different number in each result packet: 6 in
            // PKTPushAlarmChangeResult and 5 in PKTSayResult.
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
            // Stores 18, so ResultCode reads back SYSTEM_ERROR.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
