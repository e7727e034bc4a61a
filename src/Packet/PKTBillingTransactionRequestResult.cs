/*
 * Holds the server's reply to a billing transaction request: a result code plus transaction and
 * product ids. The code is stored as an int in the inherited PacketResultCode and read back as
 * eResultCode. IsRestart, IsForceClose and the two auth-key predicates test that code, and the
 * SetResultCodeTo methods and SetSystemError overwrite it. Marshal and Unmarshal convert the whole
 * object to and from JSON through JsonFx.
 */
namespace Packet
{
    public class PKTBillingTransactionRequestResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// MAX, whose value is 16 in this enum, is given to the base as the starting code instead
        /// of 0, which would read as SUCCEED.
        /// </summary>
        public PKTBillingTransactionRequestResult() : base((int)eResultCode.MAX)
        {
            TransactionId = string.Empty;
            ProductId = string.Empty;
        }

        /// <summary>
        /// Members count up from SUCCEED = 0, so INVALID_AUTH_KEY is 2 and
        /// INVALID_PACKET_SEQUENCE_NO is 8. The int is what gets stored, so inserting or reordering
        /// members changes the meaning of codes already sent.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,

            INVALID_AUTH_KEY,            // 인증 정보 불일치
            DATABASE_ERROR,
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,    // AuthKey 업데이트 시간이 오래 됨

            SYNCHRONIZATION_IS_REQUIRED,
            ERROR_SALES_PERIOD,
            MAILBOX_FULL,
            BUY_LIMIT,
            SYSTEM_ERROR,
            CASH_MAX,
            MAX,
        }

        public eResultCode ResultCode
        {
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public string TransactionId
        {
            get;
            set;
        }

        public string ProductId
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTBillingTransactionRequestResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTBillingTransactionRequestResult>(data);
        }

        /// <summary>
        /// Returns true for four codes: INVALID_PACKET_SEQUENCE_NO,
        /// INVALID_RESEND_RESULT_PACKET_ID, CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA and
        /// EXPIRED_AUTH_KEY_UPDATE_TIME. Every other code, SUCCEED and MAX included, gives false.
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
        /// Only INVALID_AUTH_KEY yields true, so this answers exactly as IsInvalidAuthKey does for
        /// every code.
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
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is also one of IsRestart's codes, so both methods return
        /// true for it.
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
        /// Codes without a setter, such as DATABASE_ERROR, BUY_LIMIT or CASH_MAX, are assigned
        /// through ResultCode directly.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
