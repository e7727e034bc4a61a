/*
 * Carries the server's reply to a costume purchase: a result code, a CostumeData object and a
 * MoneyData object. The code is stored as an int in the inherited PacketResultCode and read
 * through eResultCode. IsRestart, IsForceClose and the two auth-key checks are driven by that
 * code, and the SetResultCodeTo methods and SetSystemError write fixed codes into it. JsonFx
 * converts the object to and from JSON.
 */
namespace Packet
{
    public class PKTCostumeBuyResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// MAX, here 21, is handed to the base as the starting code rather than 0 (SUCCEED).
        /// </summary>
        public PKTCostumeBuyResult() : base((int)eResultCode.MAX)
        {
            // Both payload objects are created up front, so a reply with no payload carries empty
            // objects instead of null.
            CostumeData = new Data.CostumeData();
            MoneyData = new Data.MoneyData();
        }

        /// <summary>
        /// Numbering differs from the other result packets: INVALID_PACKET_SEQUENCE_NO is 18 here
        /// but 8 in the billing reply. A raw int has a meaning only together with its packet type.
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
            INVALID_COSTUME_INDEX,
            INVALID_CHARACTER_TARGET,
            TARGET_MISMATCH,
            CANNOT_FIND_SHOPINFO_COSTUME,
            MONEY_IS_NOT_ENOUGH,
            DUPLICATE_BUY,
            CANNOT_INERT_COSTUME,
            CANNOT_UPDATE_PROPERTY,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME, // AuthKey 업데이트 시간이 오래 됨
            SYSTEM_ERROR,
            MAX,
        }

        public eResultCode ResultCode
        {
            // Reads PacketResultCode through ParseEnum with MAX as the default argument, and the
            // setter stores the enum's int.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public Data.CostumeData CostumeData
        {
            get;
            set;
        }

        public Data.MoneyData MoneyData
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCostumeBuyResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCostumeBuyResult>(data);
        }
        /// <summary>
        /// Restart uses the same four code names as the other result packets, although their ints
        /// here are 16 to 19.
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
        /// Returns true only for INVALID_AUTH_KEY (2), matching IsInvalidAuthKey.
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
        /// Purchase codes such as MONEY_IS_NOT_ENOUGH or DUPLICATE_BUY have no setter and are
        /// assigned through ResultCode.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
