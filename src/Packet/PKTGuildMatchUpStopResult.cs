/*
 * Carries the answer to a guild match-up stop request as a JSON result packet: the guild serial,
 * honor points before and acquired, guild contribution points and a mission list, plus an integer
 * result code kept by the base class. The typed ResultCode property is the single path the
 * predicates and setters below use to read and write that integer. Marshal and Unmarshal
 * round-trip the whole object through JsonFx.
 */
using Packet.Base;
using VELDANIA;
using Packet.Data;
using Packet.DataType;
namespace Packet
{
    public class PKTGuildMatchUpStopResult : JSONResultPacketBase
    {
        /// <summary>
        /// Hands MAX (20) to the base constructor and zeroes every numeric field; MissionDataList
        /// gets a fresh instance so a new packet serializes with an object there rather than null.
        /// </summary>
        public PKTGuildMatchUpStopResult() : base((int)eResultCode.MAX)
        {
            GuildSN = 0;
            BeforeHonorPoint = 0;
            AcquiredHonorPoint = 0;
            GuildContributePoint = 0;

            MissionDataList = new MissionDataList();
        }

        public eResultCode ResultCode
        {
            get
            {
                // Maps the stored integer back to this packet's own enum, passing MAX as the
                // fallback; the numbers are packet-specific, e.g. 2 is INVALID_AUTH_KEY here but
                // CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA in PKTGuildMemberGradeResult.
                return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }

        public long GuildSN { get; set; }            //! 점령한 길드 SN
        public int BeforeHonorPoint { get; set; }    //! 소모 전 영예 포인트
        public int AcquiredHonorPoint { get; set; }  //! 획득할 영예 포인트
        public Data.MissionDataList MissionDataList { get; set; }   //! 미션 리스트
        public int GuildContributePoint { get; set; }                //! 길드 공헌 포인트

        /// <summary>
        /// The code is stored as a plain integer, so each explicit number must keep its value on
        /// both sending and receiving sides; MAX closes the range and is the getter's fallback.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,
            NOT_DEFINED_DB_RESULT_CODE = 6,
            UNKNOWN = 7,
            PLAY_TIME_IS_TOO_SHORT = 8,
            NOT_GUILD_MEMBER = 9,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 10,
            
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 11,
            INVALID_RESEND_RESULT_PACKET_ID = 12,
            INVALID_PACKET_SEQUENCE_NO = 13,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 14,
            
            INACTIVE_SERVICE = 15,
            BREAK_TIME = 16,
            INVALID_MATCH_UP_SEQUENCE_NO = 17,
            CLOSE_SEASON = 18,

            SYSTEM_ERROR = 19,
            MAX = 20,
        }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildMatchUpStopResult;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance built from the JSON; this object is left unchanged, so
            // callers must use the returned packet.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpStopResult>(data);
        }

        public override bool IsRestart()
        {
            // Four codes ask for a restart; e.g. a received 13 maps to INVALID_PACKET_SEQUENCE_NO
            // and returns true, while 2 returns false here and is reported by IsForceClose
            // instead.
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

        /// <summary>
        /// The shared base name is mapped onto this packet's generic
        /// CANNOT_FIND_DB_DISTRIBUTION_DATA (1), since this enum has no separate game-DB member.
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
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
	}
}
