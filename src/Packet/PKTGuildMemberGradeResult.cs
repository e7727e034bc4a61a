/*
 * Returns the outcome of a guild member grade change as a JSON result packet that carries nothing
 * but an integer result code kept by the base class. ResultCode converts that integer to and from
 * this packet's own enum, and the restart, force-close and auth-key predicates plus the
 * result-code setters all read or write it through that property. Marshal and Unmarshal round-trip
 * it through JsonFx.
 */
using Packet.Base;
using VELDANIA;
using Packet.Data;
using Packet.DataType;

namespace Packet
{
    public class PKTGuildMemberGradeResult : JSONResultPacketBase
    {
        /// <summary>
        /// Gives the base class MAX (22); there are no payload fields to initialise.
        /// </summary>
        public PKTGuildMemberGradeResult() : base((int)eResultCode.MAX)
        {
        }

        public eResultCode ResultCode
        {
            get
            {
                // MAX is passed as the fallback; since the same integers mean different things per
                // packet, a 3 here is INVALID_AUTH_KEY while in PKTGuildMatchUpStopResult it would
                // be DATABASE_ERROR.
                return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }

        /// <summary>
        /// Unlike the neighbouring result packets, the game and guild DB distribution lookups get
        /// separate codes (1 and 2), and peer-side failures have their own codes 17 to 19.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA = 1,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 2,
            INVALID_AUTH_KEY = 3,
            DATABASE_ERROR = 4,
            CANNOT_LOAD_GAME_DATA = 5,
            CANNOT_FIND_GUILD_DATA = 6,
            NOT_GUILD_MASTER = 7,
            NOT_GUILD_MEMBER = 8,
            CANNOT_MANDATE_GUILD_MASTER = 9,
            CANNOT_UPDATE_GUILD_MEMEBER_GRADE = 10,
            NOT_DEFINED_DB_RESULT_CODE = 11,
            CANNOT_UPDATE_MYSELF_MEMBER_GRADE = 12,
            
            UNKNOWN = 13,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 14,
            INVALID_RESEND_RESULT_PACKET_ID = 15,
            INVALID_PACKET_SEQUENCE_NO = 16,

            CANNOT_FIND_PEER_GAME_DB_DISTRIBUTION_DATA = 17,
            CANNOT_FIND_PEER_ACCOUNT_INFO = 18,
            PEER_GAME_DATABASE_ERROR = 19,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 20,
            SYSTEM_ERROR = 21,
            MAX = 22,
        }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildMemberGradeResult;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMemberGradeResult>(data);
        }

        public override bool IsRestart()
        {
            // Restart is requested for codes 16, 15, 14 and 20; e.g. 20
            // (EXPIRED_AUTH_KEY_UPDATE_TIME) makes both this and IsExpiredAuthKeyUpdateTime return
            // true.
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
            // Gives the same answer as IsInvalidAuthKey: only code 3 yields true.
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
            // Maps to the game-specific code 1; no setter in this class produces the guild variant
            // 2.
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
