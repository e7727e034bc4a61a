/*
 * Result packet for a system notice that carries a list of message strings along with the integer
 * result code. The list starts empty rather than null. It sorts expired-auth-key-update-time
 * errors differently from the other result packets: that code makes IsForceClose true and
 * IsRestart false.
 */
namespace Packet
{
    using Packet.Base;
    using System.Collections.Generic;

    public class PKTSaySystemNotifyResult : JSONResultPacketBase
    {
        public PKTSaySystemNotifyResult()
            : base((int)eResultCode.MAX)
        {
            // Starts as an empty list, so MessageList serializes as an empty array when nothing is
            // added.
            MessageList = new List<string>();
        }

        /// <summary>
        /// CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS, value 2, moves INVALID_AUTH_KEY to 3. Codes travel
        /// as integers, so the order must stay fixed.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS = 2,
            INVALID_AUTH_KEY = 3,
            DATABASE_ERROR = 4,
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
        /// Converts between the base integer PacketResultCode and this enum, with MAX, 12 here,
        /// passed as ParseEnum's second argument.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); } set { PacketResultCode = (int)value; } }
        public List<string> MessageList { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSaySystemNotifyResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTSaySystemNotifyResult>(data);
        }

        //Custom Method
        public override bool IsRestart()
        {
            // Only three codes mean a restart here: 7, 8 and 9. EXPIRED_AUTH_KEY_UPDATE_TIME, 10,
            // is handled by IsForceClose instead.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
            {
                return true;
            }

            return false;
        }

        public override bool IsForceClose()
        {
            // Forces a close for code 3 or code 10. IsInvalidAuthKey is true only for 3, so these
            // two methods disagree when the code is 10.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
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
        /// True only for code 10. Here that code makes IsForceClose true, not IsRestart.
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
            // Stores 10, which makes IsForceClose and IsExpiredAuthKeyUpdateTime true.
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            // Stores 3.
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
            ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            // Stores 11.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
