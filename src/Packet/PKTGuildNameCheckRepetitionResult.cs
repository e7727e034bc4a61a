/*
 * Carries the server's reply to a guild-name duplication check as JSON, and its only content is a
 * result code. That code is stored as an integer in the base's PacketResultCode, and ResultCode
 * reads and writes it as this packet's own eResultCode. The Is* overrides sort the code into
 * restart or force-close cases for the caller. The SetResultCodeTo* overrides let shared base
 * logic record common failures without knowing this packet's numbering.
 */
using JsonFx.Json;
using Packet.Base;

namespace Packet
{
    public class PKTGuildNameCheckRepetitionResult : JSONResultPacketBase
    {
        /// <summary>
        /// Codes run from 0 to 15 with no gaps, so MAX (16) equals the number of real codes and
        /// sits one past the last. These numbers go out on the wire, so reordering or inserting
        /// entries changes what the peer reads.
        /// </summary>
        public   enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            EXISTED_GUILD_NAME = 4,
            NOT_DEFINED_DB_RESULT_CODE = 5,
            GUILD_NAME_MAX_LENGTH_OVER = 6,
            GUILD_NAME_MIN_LENGTH_UNDER = 7,
            GUILD_NAME_PROFANITY = 8,
            GUILD_NAME_SPECIAL_WORD = 9,
            UNKNOWN = 10,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 11,
            INVALID_RESEND_RESULT_PACKET_ID = 12,
            INVALID_PACKET_SEQUENCE_NO = 13,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 14,
            SYSTEM_ERROR = 15,
            MAX = 16,
        }

        /// <summary>
        /// Passes MAX as an integer (16) to the base constructor, so adding a code before MAX
        /// raises this value too.
        /// </summary>
        public PKTGuildNameCheckRepetitionResult() : base((int)eResultCode.MAX)
        {
        }

        public eResultCode ResultCode
        {
            // Converts the stored integer through EnumUtility.ParseEnum with MAX as the second
            // argument. The setter writes the plain integer straight back to PacketResultCode, so
            // both views share one value.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildNameCheckRepetitionResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {
            // Builds and returns a new packet from the JSON and leaves this instance unchanged, so
            // callers must use the returned object.
            return JsonReader.Deserialize<PKTGuildNameCheckRepetitionResult>(data);
        }


        
        public override bool IsRestart()
        {
            // Four codes count as restart: 13, 12, 11 and 14. INVALID_AUTH_KEY (2) is not among
            // them; IsForceClose handles it.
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
            // Maps the base's game-DB wording onto this packet's CANNOT_FIND_DB_DISTRIBUTION_DATA,
            // value 1.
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
