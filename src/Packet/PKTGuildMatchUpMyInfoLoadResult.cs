/*
 * Result of the own-guild match-up info request, holding the guild's record, its current
 * opponent's record, reward flags, season timing and the daily sequence. The outcome is kept as an
 * integer behind the ResultCode property. The Is... methods sort that code so the caller can
 * decide whether to restart or force-close. The SetResultCodeTo... methods let shared code write a
 * generic failure without knowing this enum's numbering, and JsonFx serializes and reads back the
 * whole object.
 */
namespace Packet
{
    /// <summary>
    /// 내 길드의 길드 대전 정보/상태를 가져오는 패킷 결과(with Web)
    /// </summary>
    public class PKTGuildMatchUpMyInfoLoadResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Starts with IsMatching true and every other listed field at zero, an empty string, false
        /// or DateTime.MinValue; MAX is handed to the base as an integer, which equals the count of
        /// real codes (18).
        /// </summary>
        public PKTGuildMatchUpMyInfoLoadResult() : base((int)eResultCode.MAX)
        {
            IsMatching = true;
            TotalGuildCount = 0;

            GuildSN = 0;
            GuildName = string.Empty;
            GuildMasterNickname = string.Empty;
            GuildEmblem = 0;
            GuildRanking = 0;
            GuildScore = 0;
            PrivateSeasonHonorPoint = 0;
            PrivateDailyHonorPoint = 0;
            Win = 0;
            Draw = 0;
            Lose = 0;

            OpponentGuildSN = 0;
            OpponentGuildName = string.Empty;
            OpponentEmblem = 0;
            OpponentGuildRanking = 0;
            OpponentGuildScore = 0;
            OpponentGuildHonorPoint = 0;
            OpponentWin = 0;
            OpponentDraw = 0;
            OpponentLose = 0;

            ActiveDailyReward = false;
            ActiveSeasonReward = false;

            Season = 0;
            // Season dates start at DateTime.MinValue rather than any current time.
            SeasonStartDateTime = System.DateTime.MinValue;
            SeasonEndDateTime = System.DateTime.MinValue;
            SeasonTimeRemaining = 0;

            DailySettingEndRemaining = 0;
            DailyCalculateSequence = 0;

            GuildContributePoint = 0;
        }
        /// <summary>
        /// Codes are kept by number, so renumbering or inserting a member changes what a stored or
        /// received value means; the numbering differs per result class, e.g. CLOSE_SEASON is 13
        /// here but 16 in PKTGuildMatchUpOpponentGuildMemberListResult.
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
            NOT_GUILD_MEMBER = 8,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 9,
            INVALID_RESEND_RESULT_PACKET_ID = 10,
            INVALID_PACKET_SEQUENCE_NO = 11,
            INACTIVE_SERVICE = 12,
            CLOSE_SEASON = 13,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 14,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 15,
            BREAK_TIME = 16,
            SYSTEM_ERROR = 17,
            MAX = 18,
        }
        /// <summary>
        /// The setter stores the plain cast, so SYSTEM_ERROR becomes 17 in PacketResultCode; the
        /// getter converts that integer back through EnumUtility.ParseEnum with MAX passed
        /// alongside it.
        /// </summary>
        public eResultCode ResultCode
        {
            get { return (eResultCode)VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        /// <summary>
        /// Set to true by the constructor, unlike the two reward flags, which start false.
        /// </summary>
        public bool IsMatching { get; set; }
        public long TotalGuildCount { get; set; }
        public long GuildSN { get; set; }
        public string GuildName { get; set; }
        public string GuildMasterNickname { get; set; }
        public int GuildEmblem { get; set; }
        public long GuildRanking { get; set; }
        public int GuildScore { get; set; }
        public int GuildHonorPoint { get; set; }
        public int PrivateSeasonHonorPoint { get; set; }
        public int PrivateDailyHonorPoint { get; set; }
        public int Win { get; set; }
        public int Draw { get; set; }
        public int Lose { get; set; }
        public long OpponentGuildSN { get; set; }
        public string OpponentGuildName { get; set; }
        public int OpponentEmblem { get; set; }
        public long OpponentGuildRanking { get; set; }
        public int OpponentGuildScore { get; set; }
        public int OpponentGuildHonorPoint { get; set; }
        public int OpponentWin { get; set; }
        public int OpponentDraw { get; set; }
        public int OpponentLose { get; set; }
        public bool ActiveDailyReward { get; set; }
        public bool ActiveSeasonReward { get; set; }
        public int Season { get; set; }
        public System.DateTime SeasonStartDateTime { get; set; }
        public System.DateTime SeasonEndDateTime { get; set; }
        public int SeasonTimeRemaining { get; set; }
        public int DailySettingEndRemaining { get; set; }
        public int DailyCalculateSequence { get; set; }
        public int GuildContributePoint { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpMyInfoLoadResult;
        }

        /// <summary>
        /// JsonFx writes this object's public properties, so adding or renaming a property changes
        /// the JSON produced.
        /// </summary>
        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Returns a new deserialized object and leaves this one untouched; the caller must use the
        /// returned instance.
        /// </summary>
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpMyInfoLoadResult>(data);
        }

        /// <summary>
        /// True only for the sequence, resend, validation-data and expired-key codes; SUCCEED, MAX
        /// and every other failure give false. Example: storing 14 (EXPIRED_AUTH_KEY_UPDATE_TIME)
        /// makes this true while IsForceClose stays false.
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
        /// Only INVALID_AUTH_KEY forces a close; it is not among the restart codes, so this and
        /// IsRestart never both return true.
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
        /// Maps to CANNOT_FIND_DB_DISTRIBUTION_DATA (1), not CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA
        /// (15).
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
        /// Writes this class's SYSTEM_ERROR, 17 here; the same call stores 18, 19 or 20 in the
        /// other result classes.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
