using System;

namespace Packet.Define
{
    /// <summary>
    /// Stage counts, power recharge and caps, and start indexes.
    /// </summary>
    public static class StageDefine
    {
        public const int ADVENTURE_STAGE_MAX_COUNT = 15;

        public const int ADVENTRUE_STAGE_MIN_COUNT = 1;

        /// <summary>
        /// A play count or time of 0 means no limit, not none allowed, so checks must test for 0
        /// before comparing.
        /// </summary>
        public const int STAGE_PLAY_COUNT_INFINITE = 0; // 스테이지 진행 횟수 무제한값

        public const int STAGE_PLAY_TIME_INFINITE = 0; // 스테이지 진행 시간 무제한값

        /// <summary>
        /// One power point is added every 600 seconds; filling 999 points from empty takes 599400
        /// seconds.
        /// </summary>
        public const int ADVENTURE_POWER_CHARGE_TIME = 600; // 10분(초 단위), 모험 파워 충전 시간 주기
        public const int DUNGEON_POWER_CHARGE_TIME = 1800; // 30분(초 단위), 던전 파워 충전 시간 주기
        public const int ARENA_POWER_CHARGE_TIME = 1800; // 30분(초 단위), 아레나 파워 충전 시간 주기
        public const int GUILD_RACE_CHARGE_TIME = 86400; // 24시간(초 단위), 길드 레이스 파워 충전 시간 주기
        /// <summary>
        /// The format fixes the time at midnight; the Monday day is not in the format and must be
        /// applied by the caller.
        /// </summary>
        public const string MATCH_UP_POWER_RESET_DATETIME = "yyyy-MM-dd 00:00:00"; // 길드 매치업 파워 충전 리셋 주기 (월요일 00:00)

        public const int ADVENTURE_POWER_MAX_COUNT = 999; // 모험 파워 최대 갯수
        public const int DUNGEON_POWER_MAX_COUNT = 999; // 던전 파워 최대 갯수
        public const int ARENA_POWER_MAX_COUNT = 999; // 아레나 파워 최대 갯수
        public const int GUILD_RACE_POWER_MAX_COUNT = 250; // 길드레이스파워 최대 갯수   
        public const int GUILD_MATCH_UP_POWER_MAX_COUNT = 250; //길드 매치업파워 최대 갯수

        public const int ADVENTURE_FIRST_START_ZONE_INDEX = 1; // 모험시작 Zone index (닉네임 설정 시)
        /// <summary>
        /// Each mode's stage indexes start in its own range, 100, 1000 and 2000, so an index shows
        /// its mode.
        /// </summary>
        public const int ADVENTURE_FIRST_START_STAGE_INDEX = 100; // 모험시작 Stage index (닉네임 설정 시)
        public const int STORY_DUNGEON_FIRST_START_STAGE_INDEX = 1000; // 파티의 시조 1000 스테이지부터 시작함(닉네임 설정 시)
        public const int TABOO_TOWER_FIRST_START_STAGE_INDEX = 2000; // 누구도 가본 적 없는 길 시작 인덱스, 10층부터 시작함(닉네임 설정 시)

		/// <summary>
		/// Index 0 marks an invalid zone or stage, while the default real index is 1.
		/// </summary>
		public const int EMPTY_ZONE_INDEX = 0; // 잘못된 Zone의 Index
		public const int EMPTY_STAGE_INDEX = 0; // 잘못된 Stage의 Index

        /// <summary>
        /// The empty string means a stage is started without a friend.
        /// </summary>
        public const string START_STAGE_WITHOUT_FRIEND = "";

        /// <summary>
        /// A value of -1 means no stage has been played yet.
        /// </summary>
        public const int LAST_PLAY_DEFAULT_STAGE_INDEX = -1; // 마지막 플레이 스테이지 기본값
        public const int COLLECTING_DUNGEON_ZONE_EXP_INDEX = 2003; // 캐릭터 경험치 모으기 던전 인덱스 번호
    }
}
