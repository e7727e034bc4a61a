/*
 * Response to a receipt verification, carrying only a result code as JSON. The handler sets the
 * code, Marshal writes the object, and Unmarshal returns a new packet for the receiver. The
 * receiver's restart, forced-close and auth-key checks decide the next step.
 */
using JsonFx.Json;
using Packet.Base;
namespace Packet
{
    public class PKTVerifyReceiptResult : JSONResultPacketBase
    {
        public enum eResultCode
        {
            SUCCEED = 0,

            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            NOT_DEFINED_DB_RESULT_CODE = 4,
            UNKNOWN = 5,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 6,

            INVALID_RESEND_RESULT_PACKET_ID = 7,
            INVALID_PACKET_SEQUENCE_NO = 8,

            /// <summary>
            /// FAILED_VERIFY_RECEIPT at 9 is the only code specific to this request; it returns
            /// false from both IsRestart and IsForceClose.
            /// </summary>
            FAILED_VERIFY_RECEIPT = 9,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 10,

            SYSTEM_ERROR = 11,

            MAX = 12,
        }

        public eResultCode ResultCode
        {
            // The stored int goes back through ParseEnum with MAX as its second argument; the
            // setter casts, so FAILED_VERIFY_RECEIPT is stored as 9.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// There is no payload beyond the result code; MAX is given to the base constructor.
        /// </summary>
        public PKTVerifyReceiptResult() : base((int)eResultCode.MAX)
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTVerifyReceiptResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTVerifyReceiptResult>(data);
        }

        /// <summary>
        /// Restart holds for codes 6, 7, 8 and 10: the packet-validation store failure, the two
        /// packet-sequence codes and the expired auth-key update time.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY, code 2, forces a close.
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
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }
            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each setter stores one fixed code; SetSystemError, for example, stores 11, which none of
        /// the checks above treat as a restart or a close.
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
