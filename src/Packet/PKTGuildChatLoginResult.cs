/*
 * Answers a guild chat login with a result code and the chat room name assigned on success. The
 * code is stored as an integer by the base and interpreted through this packet's enum. That enum
 * starts with guild-name and account-id failures before the shared auth, database and validation
 * codes. The Is checks and named setters follow the same restart and close split as the chat room
 * change result.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTGuildChatLoginResult : JSONResultPacketBase
    {
        #region Inner Class

        /// <summary>
        /// INVALID_GUILD_NAME (1) and INVALID_ACCOUNT_ID (2) come first, pushing INVALID_AUTH_KEY
        /// to 4 and SYSTEM_ERROR to 13. MAX (14) ends the range.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            INVALID_GUILD_NAME = 1,
            INVALID_ACCOUNT_ID = 2,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 3,
            INVALID_AUTH_KEY = 4,
            DATABASE_ERROR = 5,
            CANNOT_LOAD_GAME_DATA = 6,
            NOT_DEFINED_DB_RESULT_CODE = 7,
            UNKNOWN = 8,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 9,
            INVALID_RESEND_RESULT_PACKET_ID = 10,
            INVALID_PACKET_SEQUENCE_NO = 11,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 12,
            SYSTEM_ERROR = 13,
            MAX = 14,
        }

        #endregion Inner Class

        #region Method

        /// <summary>
        /// Passes MAX (14) to the base and starts the room name as an empty string.
        /// </summary>
        public PKTGuildChatLoginResult() : base((int)eResultCode.MAX)
        {
            ChatRoomName = string.Empty;
        }

        #endregion Method

        #region Property

        public eResultCode ResultCode
        {
            // Reads through EnumUtility.ParseEnum with MAX as the fallback and writes the cast
            // integer, so INVALID_GUILD_NAME stores 1.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// The room name returned with the result.
        /// </summary>
        public string ChatRoomName { get; set; }

        #endregion Property

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildChatLoginResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGuildChatLoginResult>(data);
        }

        public override bool IsRestart()
        {
            // Restart for sequence number (11), resend packet id (10), packet-validation Redis
            // failure (9) and expired auth-key update time (12). Guild-name and account-id
            // failures return false.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                        ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                        ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                        ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;
            return false;
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY (4) forces a close.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;
            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
                return false;
            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            // True only for EXPIRED_AUTH_KEY_UPDATE_TIME, stored as 12.
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return false;
            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Stores 3 in this packet; the same setter stores 1 or 2 in the other result packets,
            // which is why each packet overrides it.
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
            // Stores 13.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }

        #endregion Override Method
    }
}
