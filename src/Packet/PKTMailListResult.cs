/*
 * Carries the answer to a mail list request: a numeric result code plus the mail data and mail
 * message lists, written to and read from JSON with JsonFx. The code is kept as an int in the
 * inherited PacketResultCode and exposed as this packet's own eResultCode. The Is... predicates
 * and SetResultCodeTo... setters override base members, so code working through the base type can
 * classify or set the outcome without knowing this enum.
 */
using VELDANIA;
using JsonFx.Json;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTMailListResult : JSONResultPacketBase
    {
        /// <summary>
        /// Members take implicit sequential values from 0, and only the int is stored, so inserting
        /// or reordering a member renumbers every later one; here INVALID_AUTH_KEY is 3 and
        /// SYSTEM_ERROR is 12, while the same names carry other numbers in the other result
        /// packets.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,	
            CANNOT_LOAD_GAME_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            MAIL_DATA_SAVE_FAILURE,				
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,	                        	        		
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,		
            INVALID_RESEND_RESULT_PACKET_ID,	                   	
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,

            MAX,
        }

        public eResultCode ResultCode
        {
            // The setter casts to int, and the getter converts back through EnumUtility.ParseEnum,
            // passing MAX as the second argument; for example, setting
            // EXPIRED_AUTH_KEY_UPDATE_TIME stores 11.
            get { return EnumUtility.ParseEnum(this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        public MailDataList MailDataList { get; set; }
        public MailMessageDataList MailMessageDataList { get; set; }

        /// <summary>
        /// The base constructor is handed 13, the int value of MAX, and both lists start empty
        /// rather than null.
        /// </summary>
        public PKTMailListResult()
            : base((int)eResultCode.MAX)
        {
            this.MailDataList = new MailDataList();
            this.MailMessageDataList = new MailMessageDataList();
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTMailListResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Returns a new instance built from the JSON text; this object is not filled in.
        /// </summary>
        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTMailListResult>(data);
        }

        /// <summary>
        /// Four codes count as restart conditions; EXPIRED_AUTH_KEY_UPDATE_TIME is among them,
        /// whereas INVALID_AUTH_KEY is not and instead drives IsForceClose.
        /// </summary>
        public override bool IsRestart()
        {
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        public override bool IsForceClose()
        {
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (this.ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (this.ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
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
    }
}
