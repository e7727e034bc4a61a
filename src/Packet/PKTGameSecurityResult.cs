/*
 * Carries only a result code, with no payload. The code is stored as an int in the inherited
 * PacketResultCode and read through eResultCode. IsRestart, IsForceClose and the auth-key
 * predicates test it, and the SetResultCodeTo methods and SetSystemError overwrite it. JsonFx
 * handles the JSON conversion in both directions.
 */
namespace Packet
{
    public class PKTGameSecurityResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// MAX, value 13 here, is the starting code handed to the base instead of 0 (SUCCEED).
        /// </summary>
        public PKTGameSecurityResult() : base((int)eResultCode.MAX)
        {
        }

        /// <summary>
        /// Implicit numbering from SUCCEED = 0 puts INVALID_AUTH_KEY at 2 and
        /// EXPIRED_AUTH_KEY_UPDATE_TIME at 11. The int is what gets stored, so reordering members
        /// changes what stored codes mean.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,

            INVALID_AUTH_KEY,            // 인증 정보 불일치
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,

            EXPIRED_AUTH_KEY_UPDATE_TIME,   // AuthKey 업데이트 시간이 오래 됨
            SYSTEM_ERROR,
            MAX,
        }

        public eResultCode ResultCode
        {
            // Converts PacketResultCode with MAX given as ParseEnum's default argument.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGameSecurityResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGameSecurityResult>(data);
        }

        /// <summary>
        /// Returns true for codes 8, 9, 10 and 11 in this enum, the packet-validation and
        /// auth-key-expiry codes, and false for every other code.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY (2) returns true, matching IsInvalidAuthKey.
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

        /// <summary>
        /// EXPIRED_AUTH_KEY_UPDATE_TIME also makes IsRestart true.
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
        /// <summary>
        /// DATABASE_ERROR, CANNOT_LOAD_GAME_DATA, ACCOUNT_DATA_SAVE_FAILURE and
        /// NOT_DEFINED_DB_RESULT_CODE have no setter and are assigned through ResultCode.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
