namespace Packet.Define
{
    /// <summary>
    /// Limits and keys for guild match-up seasons, rankings and paging.
    /// </summary>
    public static class GuildMatchUpDefine
    {
        public const int MIN_GUILD_COUNT = 2; // 길드 매치업 시즌 카운트 시 사용되는 최소 길드 수

        /// <summary>
        /// Page size when looking up the match-up hall of fame.
        /// </summary>
        public const int MAX_MATCH_UP_LIST_PAGE_COUNT = 50; // 길드 매치업 명예의 전당 조회 시 한번에 확인할 수 있는 데이타 최대 수

        public const string KEY_GUILD_MATCHUP_SEASON_INFO = "MatchUpSeasonInfo"; // 길드매치업몬스터에 시즌정보 파일 이름
        public const string KEY_GUILD_RANK = "MatchUpGuildRankingList"; // 길드 매치업에 순위 정보 저장해놓키 위한 키값(실시간 랭크 조회가 필요없기때문에 파일로 만들어둔다)

        public const int DEFENCE_COUNT_RANKING = 15; // 수호수 몬스터 순위

        public const int MAX_HIGH_DEFENCE_COUNT = 4; // 상위 등급의 최대 수호수
        public const int MAX_LOW_DEFENCE_COUNT = 3; // 하위 등급의 최대 수호수

        public enum eRewardType
        {
            Rank = 0,
            Percentage = 1,
            Max = 2,
        }

        public const int INIT_SCORE = 0; // 기본 점수
        public const long TopRankerStart = 0L; // 명예의 전당 시작 순위
        /// <summary>
        /// Ranks 0 through 199 inclusive, so the hall of fame holds 200 entries.
        /// </summary>
        public const long TopRankerEnd = 199L; // 명예의 전당 끝 순위

        public const int HonorMultiplierFactor = 5; // 명예점수 획득 배율 제한

        /// <summary>
        /// Must stay at or above the DB minimum of 100 noted here.
        /// </summary>
        public const int PAGE_SIZE_IN_BIG_DATA_LOAD = 1000; // 빅 데이타 로드시 페이지 단위 (DB에서는 최소 100이 되어야 한다.(MAX_RESULT_COUNT))

        public const int PAGE_SIZE_IN_HISTORY = 30; // 길드 매치업 전적 정보 페이지 단위
    }
}
