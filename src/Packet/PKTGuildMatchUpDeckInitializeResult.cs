/*
 * Carries a reply that holds only a result code, stored as an integer in the base class and read
 * through the typed ResultCode property. Its code table is shorter and numbered differently from
 * the other match-up replies, so the same name maps to another integer here. The classifier
 * overrides read that property and the setter overrides write fixed codes into it.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using Packet.Data;

namespace Packet
{
    public class PKTGuildMatchUpDeckInitializeResult : JSONResultPacketBase
    {
        #region constructor

        /// <summary>
        /// MAX, 13 here, goes to the base constructor; nothing else is set because the reply has no
        /// payload fields.
        /// </summary>
        public PKTGuildMatchUpDeckInitializeResult() : base((int)eResultCode.MAX)
        {
        }
        #endregion //constructor
        /// <summary>
        /// INVALID_AUTH_KEY is 3 here, against 2 in the other replies. Because there is no
        /// CANNOT_LOAD_GAME_DATA or ACCOUNT_DATA_SAVE_FAILURE, EXPIRED_AUTH_KEY_UPDATE_TIME is 10
        /// here, against 11.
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
            GUILD_MEMBER = 12,
            MAX = 13,
        }

        public eResultCode ResultCode
        {
            get
            {
                // Through EnumUtility.ParseEnum with MAX as the second argument, a stored 3 reads
                // back as INVALID_AUTH_KEY in this packet.
                return EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX);
            }
            set
            {
                // Stores the integer, so SYSTEM_ERROR, for example, becomes 11.
                this.PacketResultCode = (int)value;
            }
        }


        #region override


        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpDeckInitializeResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance from the JSON; this object is not changed.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpDeckInitializeResult>(data);
        }
        

        public override bool IsRestart()
        {
            // As in the other replies, an expired auth key is in this restart set.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            // Every other code, including SYSTEM_ERROR (11) and GUILD_MEMBER (12), ends here with
            // false.
            return false;
        }

        public override bool IsForceClose()
        {
            // Only an invalid auth key force-closes here, as in the sibling replies.
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            // Same test as IsForceClose: true only when the stored integer is 3.
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            // True only for a stored 10, which IsRestart also treats as a restart.
            if (this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Writes 1, CANNOT_FIND_DB_DISTRIBUTION_DATA; this reply has no separate guild
            // distribution code.
            this.ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            this.ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            this.ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        public override void SetResultCodeToUnknown()
        {
            this.ResultCode = eResultCode.UNKNOWN;
        }

        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            this.ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            this.ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            this.ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }

        #endregion //override
    }
}
