/*
 * Returns a guild member's item storage as a JSON result packet, together with an integer result
 * code kept by the base class. ResultCode converts that integer to and from this packet's enum,
 * and every predicate and setter below goes through it. Marshal and Unmarshal round-trip the
 * object, including the ItemStorageData payload, through JsonFx.
 */
using Packet.Base;
using VELDANIA;
using Packet.Data;
using Packet.DataType;

namespace Packet
{
    public class PKTGuildMemberItemListResult : JSONResultPacketBase
    {
        /// <summary>
        /// Passes MAX (18) to the base class and creates an ItemStorageData instance so the payload
        /// is not null on a freshly built packet.
        /// </summary>
        public PKTGuildMemberItemListResult() : base((int)eResultCode.MAX)
        {
            ItemStorageData = new ItemStorageData();
        }

        public eResultCode ResultCode
        {
            get
            {
                // MAX is the fallback given to ParseEnum; e.g. a stored 4 reads as
                // INVALID_AUTH_KEY, while values above 18 match no member.
                return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }

        public ItemStorageData ItemStorageData { get; set; }    //! 아이템 저장소

        /// <summary>
        /// Database failures are split into game (5) and guild (6) codes and distribution lookups
        /// into generic, member and guild variants (1 to 3); the numbers must stay fixed because
        /// the code is stored as a plain integer.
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
			return ePacketId.PKTGuildMemberItemListResult;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMemberItemListResult>(data);
        }

        public override bool IsRestart()
        {
            // Codes 15, 14, 13 and 16 request a restart; code 4 does not and is reported by
            // IsForceClose and IsInvalidAuthKey instead.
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
            // The game-DB setter lands on the generic code 1, not the member-specific code 2.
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
