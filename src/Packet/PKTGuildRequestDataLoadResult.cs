/*
 * Reply carrying a map of guild request data and a join limit count, sent as JSON. Its outcome is
 * an integer stored by the base and viewed through eResultCode. The Is* overrides read that code
 * to decide on restart or forced close, and the Set* overrides write this packet's numbering when
 * the base reports a generic failure.
 */
using VELDANIA;

namespace Packet
{
    public class PKTGuildRequestDataLoadResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// The map is created empty, so it is never null on a new packet. LimitGuildJoinCount
        /// starts at 0, and the base receives MAX, which is 18.
        /// </summary>
        public PKTGuildRequestDataLoadResult()
        : base((int)eResultCode.MAX)
        {
            GuildRequestDataMap = new Data.GuildRequestDataMap();
            LimitGuildJoinCount = 0;
        }



        /// <summary>
        /// The setter stores the cast int, so GUILD_MEMBER is kept as 11. The getter parses it back
        /// through EnumUtility.ParseEnum, with MAX as the second argument.
        /// </summary>
        public eResultCode ResultCode
        {
            get
            {
                return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }

        public Data.GuildRequestDataMap GuildRequestDataMap
        {
            get;
            set;
        }

        public int LimitGuildJoinCount
        {
            get;
            set;
        }



        /// <summary>
        /// Codes run from 0 to 17, with MAX at 18. Game, master game and guild DB distribution
        /// failures are split into codes 1, 2 and 3.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,

            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA = 1,

            CANNOT_FIND_MASTER_GAME_DB_DISTRIBUTION_DATA = 2,

            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 3,

            INVALID_AUTH_KEY = 4,

            GAME_DATABASE_ERROR = 5,

            GUILD_DATABASE_ERROR = 6,

            CANNOT_LOAD_GAME_DATA = 7,

            CANNOT_FIND_GUILD_DATA_INFO = 8,

            CANNOT_FIND_MASTER_ACCOUNT_INFO = 9,

            NOT_DEFINED_DB_RESULT_CODE = 10,

            GUILD_MEMBER = 11,

            UNKNOWN = 12,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 13,

            INVALID_RESEND_RESULT_PACKET_ID = 14,

            INVALID_PACKET_SEQUENCE_NO = 15,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 16,

            SYSTEM_ERROR = 17,

            MAX = 18
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRequestDataLoadResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildRequestDataLoadResult>(data);
        }

        /// <summary>
        /// The restart codes here are 15, 14, 13 and 16. GUILD_MEMBER and the database errors are
        /// outside this set.
        /// </summary>
        public override bool IsRestart()
        {
            if (false
                || (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO)
                || (ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID)
                || (ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
                || (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            )
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Returns true only for INVALID_AUTH_KEY, which is 4 in this enum.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return (false);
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

        /// <summary>
        /// Maps to code 1, the game-DB case; no override here assigns codes 2 or 3.
        /// </summary>
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA;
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
