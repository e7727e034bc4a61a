/*
 * Reply listing guilds, along with a map from string keys to guild skill slot data, serialized as
 * JSON. The outcome is an integer held by the base class and exposed through eResultCode. The Is*
 * overrides turn it into restart or forced-close decisions, and the Set* overrides write this
 * packet's own numbers for the base's generic failures.
 */
using System.Collections.Generic;
using VELDANIA;

namespace Packet
{
    public class PKTGuildRecommendationSearchResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// Both collections are created empty, so they are non-null even when nothing is added. The
        /// base receives MAX, which is 16 here.
        /// </summary>
        public PKTGuildRecommendationSearchResult()
        : base((int)eResultCode.MAX)
        {
            SendGuildListDataList = new Data.GuildListDataList();
            SendGuildSkillSlotDataMap = new Dictionary<string, Packet.Data.GuildSkillSlotData>();
        }



        /// <summary>
        /// The setter stores the cast int, so EXPIRED_AUTH_KEY_UPDATE_TIME becomes 14. The getter
        /// parses it back through EnumUtility.ParseEnum, with MAX as the second argument.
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

        public Data.GuildListDataList SendGuildListDataList
        {
            get;
            set;
        }

        public Dictionary<string, Packet.Data.GuildSkillSlotData> SendGuildSkillSlotDataMap
        {
            get;
            set;
        }



        /// <summary>
        /// Codes run from 0 to 15, with MAX at 16. Game-DB and master-DB distribution failures have
        /// separate codes, 1 and 2.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,

            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA = 1,

            CANNOT_FIND_MASTER_DB_DISTRIBUTION_DATA = 2,

            INVALID_AUTH_KEY = 3,

            GUILD_DATABASE_ERROR = 4,

            MASTER_GAME_DATABASE_ERROR = 5,

            CANNOT_LOAD_GAME_DATA = 6,

            CANNOT_FIND_MASTER_ACCOUNT_INFO = 7,

            NOT_DEFINED_DB_RESULT_CODE = 8,

            GUILD_DATA_LOAD_FAILURE = 9,

            UNKNOWN = 10,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 11,

            INVALID_RESEND_RESULT_PACKET_ID = 12,

            INVALID_PACKET_SEQUENCE_NO = 13,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 14,

            SYSTEM_ERROR = 15,

            MAX = 16
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRecommendationSearchResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildRecommendationSearchResult>(data);
        }

        /// <summary>
        /// The restart codes here are 13, 12, 11 and 14.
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
        /// Only INVALID_AUTH_KEY causes a forced close; it is 3 in this enum rather than 2.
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
        /// Maps to the game-DB code 1; no override in this class assigns the master-DB code 2.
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
