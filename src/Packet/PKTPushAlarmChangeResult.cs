//Push 활성화 비활성화 변경 요청에 대한 응답 패킷
namespace Packet
{
    using Packet.Base;

    public class PKTPushAlarmChangeResult : JSONResultPacketBase
    {
        /// <summary>
        /// Passes MAX, which is 12 in this enum, to the base constructor as the starting integer
        /// result code.
        /// </summary>
        public PKTPushAlarmChangeResult()
            : base((int)eResultCode.MAX)
        {

        }

        /// <summary>
        /// Has no coupon or account-save codes, so these shared names carry smaller numbers than in
        /// PKTCouponUseResult. For example, INVALID_PACKET_SEQUENCE_NO is 9 here and 16 there.
        /// Values are sent as integers, so changing the order changes what a sent code means.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            NOT_DEFINED_DB_RESULT_CODE = 5,
            UNKNOWN = 6,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 7,
            INVALID_RESEND_RESULT_PACKET_ID = 8,
            INVALID_PACKET_SEQUENCE_NO = 9,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 10,
            SYSTEM_ERROR = 11,
            MAX = 12,
        }

        /// <summary>
        /// Reads the base integer PacketResultCode as this enum, with MAX passed as ParseEnum's
        /// second argument. Setting it stores the integer, for example SUCCEED stores 0.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); } set { PacketResultCode = (int)value; } }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTPushAlarmChangeResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTPushAlarmChangeResult>(data);
        }

        //Custom Method
        public override bool IsRestart()
        {
            // The restart group is codes 7, 8, 9 and 10: the validation-data, resend-id,
            // sequence-number and expired-auth-key-time errors.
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
            // Only code 2 forces a close. An expired auth-key time makes IsRestart true here and
            // leaves this method false.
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
        /// True only for code 10, which IsRestart also reports as true.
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

        /// <summary>
        /// Stores 10 into PacketResultCode by way of the ResultCode setter.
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
            // Stores 6.
            ResultCode = eResultCode.UNKNOWN;
        }
        
        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            // Stores 8.
            ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        /// <summary>
        /// Stores 11, the last code before MAX.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
