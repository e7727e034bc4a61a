/*
 * Reply carrying a map of guild skill data, one skill slot record, a guild serial number and two
 * counters, LastIndex and TotalIndex, serialized as JSON. The outcome is an integer kept by the
 * base class and read through eResultCode. IsRestart and IsForceClose classify it, and the Set*
 * overrides assign this packet's codes for the base's generic failures.
 */
using VELDANIA;

namespace Packet
{
    public class PKTGuildSkillDataLoadResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// Both data objects are created, so neither is null on a new packet. The two indexes and
        /// Guild_SN start at 0, and the base receives MAX, which is 18.
        /// </summary>
        public PKTGuildSkillDataLoadResult()
        : base((int)eResultCode.MAX)
        {
            LastIndex = 0;
            TotalIndex = 0;
            GuildSkillDataMap = new Data.GuildSkillDataMap();
            GuildSkillSlotData = new Data.GuildSkillSlotData();
            Guild_SN = 0;
        }



        /// <summary>
        /// The setter stores the cast int, so INVALID_LAST_INDEX becomes 12. The getter parses it
        /// back through EnumUtility.ParseEnum, with MAX as the second argument.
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

        /// <summary>
        /// Has the same name and type as the request's LastIndex; this enum has its own
        /// INVALID_LAST_INDEX code, 12.
        /// </summary>
        public int LastIndex
        {
            get;
            set;
        }

        public int TotalIndex
        {
            get;
            set;
        }

        public Data.GuildSkillDataMap GuildSkillDataMap
        {
            get;
            set;
        }

        public Data.GuildSkillSlotData GuildSkillSlotData
        {
            get;
            set;
        }

        public long Guild_SN
        {
            get;
            set;
        }



        /// <summary>
        /// Codes run from 0 to 17, with MAX at 18. The auth and session codes sit low, at 2 and 7
        /// to 10, and the guild skill outcomes follow them.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,

            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,

            INVALID_AUTH_KEY = 2,

            GAME_DATABASE_ERROR = 3,

            GUILD_DATABASE_ERROR = 4,

            NOT_DEFINED_DB_RESULT_CODE = 5,

            UNKNOWN = 6,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 7,
            INVALID_RESEND_RESULT_PACKET_ID = 8,
            INVALID_PACKET_SEQUENCE_NO = 9,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 10,

            CANNOT_LOAD_GAME_DATA = 11,

            INVALID_LAST_INDEX = 12,

            CANNOT_LOAD_GUILD_SKILL_DATA = 13,

            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 14,

            NOT_GUILD_MEMBER = 15,

            CANNOT_FIND_GUILD_DATA_INFO = 16,

            SYSTEM_ERROR = 17,

            MAX = 18
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildSkillDataLoadResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildSkillDataLoadResult>(data);
        }

        /// <summary>
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is 10, as in the guild race data reply, but the other three
        /// restart codes differ here: 9, 8 and 7.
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

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY forces a close; the session faults only report restart.
            if (false
                || (ResultCode == eResultCode.INVALID_AUTH_KEY)
            )
            {
                return true;
            }


            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            // IsInvalidAuthKey reports code 2, which IsForceClose also treats as a force close in
            // this packet.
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
        /// Maps to CANNOT_FIND_DB_DISTRIBUTION_DATA (1), not to the separate guild-DB code 14,
        /// which no override here assigns.
        /// </summary>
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
        /// SYSTEM_ERROR is 17 here and is in neither the restart set nor the forced-close check.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
