/*
 * Returns a guild member's skill storage as a JSON result packet along with an integer result code
 * held by the base class. The ResultCode property translates that integer into this packet's enum,
 * and the predicates and setters read and write the code through it alone. JsonFx handles both
 * directions of serialization for the whole object.
 */
using Packet.Base;
using VELDANIA;
using Packet.Data;
using Packet.DataType;

namespace Packet
{
    public class PKTGuildMemberSkillListResult : JSONResultPacketBase
    {
        /// <summary>
        /// Hands MAX (18) to the base class and starts SkillStorageData as a fresh instance, so
        /// serializing a new packet yields an object rather than null.
        /// </summary>
        public PKTGuildMemberSkillListResult() : base((int)eResultCode.MAX)
        {
            SkillStorageData = new SkillStorageData();
        }

        public eResultCode ResultCode
        {
            get
            {
                // Numbering matches PKTGuildMemberItemListResult, so a 15 read here is
                // INVALID_PACKET_SEQUENCE_NO; MAX is passed as the fallback.
                return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }
        public SkillStorageData SkillStorageData { get; set; }    //! 계정 스킬 저장소

        /// <summary>
        /// The explicit values must not shift: the predicates compare against these members while
        /// the code itself is stored as an integer.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            CANNOT_FIND_MEMBER_GAME_DB_DISTRIBUTION_DATA = 2,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 3,
            INVALID_AUTH_KEY = 4,
            GAME_DATABASE_ERROR = 5,
            GUILD_DATABASE_ERROR = 6,
            CANNOT_LOAD_GAME_DATA = 7,
            CANNOT_FIND_ACCOUNT_INFO = 8,
            CANNOT_FIND_GUILD_DATA_INFO = 9,
            NOT_GUILD_MEMBER = 10,
            NOT_DEFINED_DB_RESULT_CODE = 11,
            
            UNKNOWN = 12,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 13,
            INVALID_RESEND_RESULT_PACKET_ID = 14,
            INVALID_PACKET_SEQUENCE_NO = 15,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 16,

            SYSTEM_ERROR = 17,
            MAX = 18,
        }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildMemberSkillListResult;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMemberSkillListResult>(data);
        }

        public override bool IsRestart()
        {
            // Any of codes 15, 14, 13 or 16 yields true; code 16 also satisfies
            // IsExpiredAuthKeyUpdateTime, so a caller checking both sees two true answers.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }
        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY (4) returns true, the same test IsInvalidAuthKey makes.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            return false;
        }
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            return false;
        }
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Maps the game-DB case to the generic code 1; codes 2 and 3 are set by no method
            // here.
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
