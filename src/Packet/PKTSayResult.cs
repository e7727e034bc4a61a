/*
 * Result packet for a chat message send. It keeps the result as an integer in the base
 * PacketResultCode and exposes it as ResultCode. The Is* overrides group codes into restart,
 * forced-close and auth-key checks for the caller. The setters let shared code write common
 * failures without knowing this enum's numbering.
 */
namespace Packet
{
    using Packet.Base;

    public class PKTSayResult : JSONResultPacketBase
    {
        /// <summary>
        /// Passes MAX, 11 here, to the base constructor as the starting integer code.
        /// </summary>
        public PKTSayResult()
            : base((int)eResultCode.MAX)
        {

        }

        /// <summary>
        /// FAILURE takes value 1, which moves every later shared code up compared with the other
        /// result packets. For example, INVALID_AUTH_KEY is 4 here but 2 in PKTCouponUseResult, so
        /// a raw integer has to be read with this packet's enum.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            FAILURE = 1,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 2,
            CANNOT_LOAD_GAME_DATA = 3,
            INVALID_AUTH_KEY = 4,
            UNKNOWN = 5,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 6,
            INVALID_RESEND_RESULT_PACKET_ID = 7,
            INVALID_PACKET_SEQUENCE_NO = 8,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 9,
            SYSTEM_ERROR = 10,
            MAX = 11,
        }

        /// <summary>
        /// The getter reads PacketResultCode through EnumUtility.ParseEnum, passing MAX as its
        /// second argument. The setter stores the enum's integer.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); } set { PacketResultCode = (int)value; } }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSayResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTSayResult>(data);
        }

        //Custom Method
        public override bool IsRestart()
        {
            // Returns true for codes 6, 7, 8 and 9. Codes 0 to 5 and 10 return false, FAILURE
            // included.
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
            // True only for INVALID_AUTH_KEY, value 4, so it agrees with IsInvalidAuthKey.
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
        /// True only for code 9. That code is also in the restart group.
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
            // Stores 2, not 1 as in most of the other result packets, because FAILURE takes 1
            // here.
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
            // Stores 5.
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
            // Stores 10.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
