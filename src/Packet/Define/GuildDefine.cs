/*
 * Gathers guild limits, guild-race storage key names, date format strings and a result-code enum
 * in one static class, so callers read them without an instance. Most members are const, and their
 * values are copied into calling code at compile time. The members declared static int are
 * ordinary fields, read at run time, and they can be reassigned.
 */
using Packet.DataType;

namespace Packet.Define
{
    public static class GuildDefine
    {
        public const int GUILD_SKILL_MAX_INDEX = 10;
        public const int GUILD_LEVEL_MIN_VALUE = 1;
        public const int GUILD_LEVEL_MAX_VALUE = 10;
        public const int GUILD_NAME_MIN_LENGTH = 2;
        public const int GUILD_NAME_MAX_LENGTH = 8;
        /// <summary>
        /// Each _DB length limit, here and below, is twice its matching limit: 16 for 8, 200 for
        /// 100 and 50 for 25.
        /// </summary>
        public static int GUILD_NAME_MAX_LENGTH_DB = 16;
        public const int GUILD_BUFF_MIN_LEVEL = 0;
        public const int GUILD_BUFF_MAX_LEVEL = 10;
        public const int GUILD_SKILL_MIN_LEVEL = 0;
        public const int GUILD_NOTICE_MAX_LENGTH = 100;
        public const int GUILD_INTRODUCTION_MAX_LENGTH = 100;
        public const int GUILD_CREATE_LIMIT_TIME = 24;
        public const int GUILD_HISTORY_CONTENT_MAX_LENGTH = 25;
        public const int GUILD_JOIN_LIST_MAX_COUNT = 30;
        public const int GUILD_HISTORY_LIST_MAX_COUNT = 100;
        public const long NO_JOIN_GUILD = 0;
        public const int START_GUILD_RACE_GRADE = 1;

        public static int GUILD_NOTICE_MAX_LENGTH_DB = 200;
        public static int GUILD_INTRODUCTION_MAX_LENGTH_DB = 200;
        public static int GUILD_HISTORY_CONTENT_MAX_LENGTH_DB = 50;
        public static int GUILD_MEMBER_MIN_COUNT = 1;

        public const int GUILD_RECOMMEND_CONDITION_ENABLE_COUNT = 300;
        public const int EMPTY_ATTENDANCE_YESTERDAY = 1;
        public const int GUILD_RECOMMEND_CONDITION_MEMBER_MIN_COUNT = 10;
        public const int GUILD_RECOMMEND_CONDITION_MEMBER_MAX_COUNT = 20;
        public const int GUILD_RECOMMEND_GUILD_MAX_LOAD_COUNT = 1000;
        public const int GUILD_RECOMMEND_UPDATE_TIME = 3600;

        public const int MAX_GUILD_RECOMMEND_PAGE_COUNT = 50;

        /// <summary>
        /// 1,000,000,000 fits under int.MaxValue of 2,147,483,647, but the sum of two maxed values
        /// would not fit in an int.
        /// </summary>
        public const int GUILD_POINT_MAX = 1000000000;

        public const int GUILD_RACE_POINT_MAX = 1000000000;
        public const string KEY_GUILD_RACE_RANK = "RaceGuildRankingList";
        public const string KEY_GUILD_RACE_SEASON_INFO = "RaceSeasonInfo"; // 시즌을 조회하기 위한 키
        public const string KEY_GUILD_CASTELLAN = "RaceGuildCastellan";
        /// <summary>
        /// This is a composite format string: string.Format with 3 gives "3_RaceGuildRankingList".
        /// </summary>
        public const string KEY_GUILD_WEEK_RACE_RANK = "{0}_RaceGuildRankingList";
        public const string KEY_GUILD_RACE_TODAY_BACKUP = "RaceGuildTodayBackup"; // TODAY 어제자 그대로 보존하기 위한 키

        public const string KEY_GUILD_RACE_YESTERDAY_SCORE = "YesterdayRaceGuildScoreList";
        /// <summary>
        /// Formatting it with KEY_GUILD_RACE_RANK would give "Temp_RaceGuildRankingList".
        /// </summary>
        public const string TEMP_KEY_FORMAT = "Temp_{0}";

        /// <summary>
        /// The members after SUCCEED = 0 are numbered in order, so MAX is 20, the count of real
        /// codes; inserting a member in the middle renumbers every later one.
        /// </summary>
        public enum eGuildRaceCalculateResultCode
        {
            SUCCEED = 0,
            CANNOT_COPY_TEMP_GUILD_RACE_RANK,
            CANNOT_GET_GUILD_RACE_RANK_ELEMENT_COUNT,
            INVALID_GUILD_RACE_RANK_ELEMENT_COUNT,
            CANNOT_GET_GUILD_RACE_PREV_GUILD_RANK,
            CANNOT_GUILD_RACE_TEMP_PREV_GUILD_RANK_UPDATE,
            CANNOT_GUILD_RACE_PREV_GUILD_UPDATE,
            CANNOT_GET_GUILD_RACE_MEMBER_RANK_ELEMENT_COUNT,
            INVALID_GUILD_RACE_MEMBER_RANK_ELEMENT_COUNT,
            CANNOT_GUILD_RACE_RANK_INITIALIZE,
            CANNOT_GUILD_RACE_MEMBER_RANK_INITIALIZE,
            CANNOT_PREV_GUILD_RACE_RANK_REMOVE,
            CANNOT_GUILD_RACE_RANK_RENAME_KEY,
            CANNOT_GUILD_RACE_TEMP_CASTELLAN_UPDATE,
            CANNOT_GUILD_RACE_CASTELLAN_UPDATE,
            CANNOT_GET_GUILD_RACE_CASTELLAN_DATA,
            CANNOT_GUILD_RACE_DB_INITIALIZE,
            CANNOT_SET_GUILD_RACE_TEMP_PREV_INFO,
            CANNOT_UPDATE_GUILD_RACE_SEASON_INFO,
            CANNOT_RENAME_KEY_TODAY_TO_YESTERDAY,
            MAX
        }

        public const int CalculateChunks = 1000000;

        /// <summary>
        /// In these strings yyyy, MM and dd are DateTime format specifiers and the digits are
        /// literal, so formatting a DateTime with one keeps its date and writes a fixed time of
        /// day.
        /// </summary>
        public const string SeasonOpenDatetime = "yyyy-MM-dd 06:00:00";
        public const string SeasonCloseDatetime = "yyyy-MM-dd 04:00:00";

        public const string SeasonCalculateStartDatetime = "yyyy-MM-dd 04:10:00";

        public const string SEASON_RACE_CALCULATE_START_DATETIME = "yyyy-MM-dd 23:05:00";
        public const string SEASON_RACE_CALCULATE_END_DATETIME = "yyyy-MM-dd 00:00:00";

        public const string SEASON_RACE_START_DATE_TIME = "yyyy-MM-dd 00:00:05";
        public const string SEASON_RACE_END_DATE_TIME = "yyyy-MM-dd 23:00:00";

        public const int INIT_SCORE = 0;

        public const int GUILD_RACE_RAKING_PAGING_COUNT = 50;
        public const int MAX_MATCH_UP_LIST_PAGE_COUNT = 50;
    }
}
