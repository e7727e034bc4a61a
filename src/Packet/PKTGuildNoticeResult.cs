/*
 * Reply to the guild-notice packet: a result code plus the Notice text, serialized with JsonFx.
 * ResultCode is a typed view over the base's integer PacketResultCode. The Is* overrides tell the
 * caller whether to restart or close, and the SetResultCodeTo* overrides translate shared base
 * failures into this packet's numbering.
 */
using JsonFx.Json;
using Packet.Base;

namespace Packet
{
    public class PKTGuildNoticeResult : JSONResultPacketBase
    {
        /// <summary>
        /// This numbering is its own: INVALID_AUTH_KEY is 3 here but 2 in the name-check result,
        /// because two distribution-data codes come first. MAX (17) is one past the last real code.
        /// </summary>
        public   enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA = 1,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 2,
            INVALID_AUTH_KEY = 3,
            DATABASE_ERROR = 4,
            CANNOT_LOAD_GAME_DATA = 5,
            CANNOT_FIND_GUILD_DATA_INFO = 6,
            NOT_GUILD_MASTER = 7,
            CANNOT_UPDATE_GUILD_NOTICE = 8,
            NOT_DEFINED_DB_RESULT_CODE = 9,
            MAX_LENGTH_OVER = 10,
            UNKNOWN = 11,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 12,
            INVALID_RESEND_RESULT_PACKET_ID = 13,
            INVALID_PACKET_SEQUENCE_NO = 14,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 15,
            SYSTEM_ERROR = 16,
            MAX = 17,
        }

        /// <summary>
        /// Notice starts empty, not null, so a reply serialized without ever setting it still
        /// carries a string.
        /// </summary>
        public   PKTGuildNoticeResult() : base((int)eResultCode.MAX)
        {
            Notice = string.Empty;
        }

        public eResultCode ResultCode
        {
            // Converts PacketResultCode through ParseEnum with MAX as the second argument. The
            // setter stores the plain integer.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public string Notice { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildNoticeResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonReader.Deserialize<PKTGuildNoticeResult>(data);
        }


        
        public override bool IsRestart()
        {
            // Restart codes here are 14, 13, 12 and 15. The checks compare names, not numbers, so
            // they stay correct although the numbers differ from sibling packets.
            if ( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                 || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                 || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                 || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
            {
                return true;
            }

            return false;
        }

        public override bool IsForceClose()
        {
            if ( ResultCode == eResultCode.INVALID_AUTH_KEY )
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if ( ResultCode != eResultCode.INVALID_AUTH_KEY )
                return false;

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if ( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
                return false;

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // The base's game-DB distribution failure lands on
            // CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA (1). The guild-DB variant (2) is not set by
            // any of these overrides.
            ResultCode = eResultCode.CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA;
        }

        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            // Writes 3 into PacketResultCode, after which IsForceClose and IsInvalidAuthKey both
            // return true.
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
