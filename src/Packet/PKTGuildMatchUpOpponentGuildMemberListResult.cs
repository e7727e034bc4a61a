/*
 * Result of the opponent member list request, carrying the opponent entries plus daily honor,
 * member-play counts and join limits for both guilds. ResultCode keeps its value as an integer.
 * The Is... methods classify it for the caller, and the SetResultCodeTo... methods let generic
 * code record a failure in this class's own numbering. JsonFx writes and reads the whole object.
 */
namespace Packet
{
    /// <summary>
    /// 상대 조회 결과 화면을 위한 길드원 정보 읽기화 멤버 정보를 가져오는 패킷 결과(with Web)
    /// </summary>
    public class PKTGuildMatchUpOpponentGuildMemberListResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Creates an empty opponent data list so the property is not null on a freshly constructed
        /// result; MAX (21) goes to the base as an integer.
        /// </summary>
        public PKTGuildMatchUpOpponentGuildMemberListResult() : base((int)eResultCode.MAX)
        {
            GuildSN = 0;
            GuildMatchUpOpponentDataList = new Packet.Data.GuildMatchUpOpponentDataList();
            MyGuildDailyHonor = 0;
            OpponentGuildDailyHonor = 0;
            MyGuildPlayMemberCount = 0;
            OpponentGuildPlayMemberCount = 0;
            MaxMyGuildJoinCount = 0;
            MaxOpponentGuildJoinCount = 0;
        }
        /// <summary>
        /// Numbering differs from the other result classes:
        /// CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA is 8 here but 9 in
        /// PKTGuildMatchUpMyInfoLoadResult. NOT_AVAILABLE_TODAY and INVALID_START_MEMBER exist only
        /// here, so values cannot be compared across classes.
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
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 8,
            INVALID_RESEND_RESULT_PACKET_ID = 9,
            INVALID_PACKET_SEQUENCE_NO = 10,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 11,
            NOT_GUILD_MEMBER = 12,
            INACTIVE_SERVICE = 13,
            BREAK_TIME = 14,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 15,
            CLOSE_SEASON = 16,
            INVALID_MATCH_UP_SEQUENCE_NO = 17,
            SYSTEM_ERROR = 18,
            NOT_AVAILABLE_TODAY = 19,
            INVALID_START_MEMBER = 20,
            MAX = 21,
        }
        /// <summary>
        /// The setter stores the cast integer, e.g. INVALID_START_MEMBER as 20; the getter turns
        /// PacketResultCode back through EnumUtility.ParseEnum with MAX passed alongside.
        /// </summary>
        public eResultCode ResultCode
        {
            get { return (eResultCode)VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public long GuildSN { get; set; }
        public Packet.Data.GuildMatchUpOpponentDataList GuildMatchUpOpponentDataList { get; set; }
        public int MyGuildDailyHonor { get; set; }
        public int OpponentGuildDailyHonor { get; set; }
        public int MyGuildPlayMemberCount { get; set; }
        public int OpponentGuildPlayMemberCount { get; set; }
        public int MaxMyGuildJoinCount { get; set; }
        public int MaxOpponentGuildJoinCount { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpOpponentGuildMemberListResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Builds and returns a new result from the JSON text; this instance's fields are not
        /// changed.
        /// </summary>
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpOpponentGuildMemberListResult>(data);
        }

        /// <summary>
        /// True only for INVALID_PACKET_SEQUENCE_NO, INVALID_RESEND_RESULT_PACKET_ID,
        /// CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA and EXPIRED_AUTH_KEY_UPDATE_TIME; codes
        /// unique to this class, such as INVALID_MATCH_UP_SEQUENCE_NO, give false.
        /// </summary>
        public override bool IsRestart()
        {
            switch (ResultCode)
            {
                case eResultCode.INVALID_PACKET_SEQUENCE_NO:
                case eResultCode.INVALID_RESEND_RESULT_PACKET_ID:
                case eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA:
                case eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY (2) returns true.
        /// </summary>
        public override bool IsForceClose()
        {
            switch (ResultCode)
            {
                case eResultCode.INVALID_AUTH_KEY:
                    return true;

                default:
                    return false;
            }
        }

        public override bool IsInvalidAuthKey()
        {
            return (ResultCode == eResultCode.INVALID_AUTH_KEY);
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            return (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME);
        }

        /// <summary>
        /// Stores CANNOT_FIND_DB_DISTRIBUTION_DATA (1); the guild-specific distribution code 15 is
        /// never set by this method.
        /// </summary>
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        /// <summary>
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is 11 here; after this call both IsRestart and
        /// IsExpiredAuthKeyUpdateTime return true.
        /// </summary>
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
        /// Stores 18, this class's SYSTEM_ERROR.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
