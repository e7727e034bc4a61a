namespace Packet.Define
{
    /// <summary>
    /// Codes and counters reported for web events.
    /// </summary>
    public static class WebEventDefine
    {
        /// <summary>
        /// Each report adds exactly 1 to the play count.
        /// </summary>
        public const int DEFAULT_PLAY_COUNT = 1; // 펼레이 카운트 증가는 무조건 1
        public const int DEFAULT_CLEAR_COUNT = 0; // 클리어 카운트 0으로 시작함
    
        /// <summary>
        /// A clear count of 1 is a success and 0 a failure.
        /// </summary>
        public const int CLEAR_COUNT_SUCCEED = 1; // 클리어 성공인 경우
        public const int CLEAR_COUNT_FAIL = 0; // 클리어 실패인 경우

        public const int DEFAULT_PLAY_MODE = 0; // Default는 전부 0으로 채우기로 함.

        public const int NO_COUNT = 0; // Count를 사용하지 않는 이벤트는 0이다.

        public const int LEVEL_WEB_EVENT = 1; //캐릭터 레벨업
        public const int DAILY_REWARD_WEB_EVENT = 2; //만기 출첵이벤트
        public const int DAILY_MISSION_WEB_EVENT = 7; //일일 미션 이벤트
        public const int ACQUIRE_GOLD_WEB_EVENT = 20;//골드 획득
        public const int USE_GOLD_WEB_EVENT = 21; // 골드 사용

        public const int USE_CASH_WEB_EVENT = 25; // 캐쉬 사용

        public const int USE_FRIENDSHIP_POINT_WEB_EVENT = 30; // 우정 포인트 사용

        public const int SKILL_REINFORCE_WEB_EVENT = 40; // 스킬 강화
        public const int SKILL_SYNTHESIS_WEB_EVENT = 41; // 신규획득(합성)
        public const int SKILL_EVOLUTION_WEB_EVENT = 42; // 통합 진화
        public const int SKILL_TRASCEND_WEB_EVENT = 43; // 스킬 초월
        public const int SKILL_RESYHTHESIS_WEB_EVENT = 44; // 스킬 재합성
        
        //스토리던전
        public const string STORY_NAME_3_10_STRING = "3-10";
        /// <summary>
        /// Stage name strings used to pick the matching STORY_MODE code.
        /// </summary>
        public const string STORY_NAME_6_10_STRING = "6-10";
        public const string STORY_NAME_7_5_STRING = "7-5";
        public const string STORY_NAME_7_10_STRING = "7-10";
        public const string STORY_NAME_7_15_STRING = "7-15";

        /// <summary>
        /// Story codes are in the 100s, dungeon codes in the 200s and competition codes in the
        /// 300s.
        /// </summary>
        public const int STORY_MODE_WEB_EVENT = 100; // 스토리 공통
        public const int STORY_MODE_EASY_3_10_WEB_EVENT = 101;       // 스토리 쉬움 스테이지 구분 (강마스터 해금 스테이지 도전)
        public const int STORY_MODE_EASY_6_10_WEB_EVENT = 102;       // 스토리 쉬움 스테이지 구분 (강마스터 해금 스테이지 도전)
        public const int STORY_MODE_NORMAL_3_10_WEB_EVENT = 103;     // 스토리 보통 스테이지 구분 (강마스터 해금 스테이지 도전)
        public const int STORY_MODE_NORMAL_6_10_WEB_EVENT = 104;     // 스토리 보통 스테이지 구분 (강마스터 해금 스테이지 도전)
        public const int STORY_MODE_HARD_3_10_WEB_EVENT = 105;       // 스토리 어려움 스테이지 구분 (강마스터 해금 스테이지 도전)
        public const int STORY_MODE_HARD_6_10_WEB_EVENT = 106;       // 스토리 어려움 스테이지 구분 (강마스터 해금 스테이지 도전)
        public const int STORY_MODE_NORAML_7_5_WEB_EVENT = 107;      // 스토리 보통 스테이지 구분 (강마스터 해금 스테이지 도전) 2차 컨텐츠 2017크리스마스- 
        public const int STORY_MODE_NORMAL_7_10_WEB_EVENT = 108;     // 스토리 보통 스테이지 구분 (강마스터 해금 스테이지 도전) 2차 컨텐츠 2017크리스마스
        public const int STORY_MODE_NORMAL_7_15_WEB_EVENT = 109;     // 스토리 보통 스테이지 구분 (강마스터 해금 스테이지 도전) 2차 컨텐츠 2017크리스마스
        /// <summary>
        /// DB procedures use these type values as fixed numbers, so they must not be renumbered.
        /// </summary>
        public const int STORY_MODE_HARD_7_5_WEB_EVENT = 110;        // 스토리 어려움 스테이지 구분 (강마스터 해금 스테이지 도전) DB 프로시져의 Type이 정해진 값으로 하드코딩 되어있다 ㅠㅠ
        public const int STORY_MODE_HARD_7_10_WEB_EVENT = 111;       // 스토리 어려움 스테이지 구분 (강마스터 해금 스테이지 도전)
        public const int STORY_MODE_HARD_7_15_WEB_EVENT = 112;       // 스토리 어려움 스테이지 구분 (강마스터 해금 스테이지 도전)

        //던전
        public const int DUNGEON_MODE_WEB_EVENT = 200; // 던전 공통
        public const int TABOOTOWER_MODE_WEB_EVENT = 210; // 금단의 마탑
        public const int COLLECTINGDUNGEON_MODE_WEB_EVENT = 220; // 캐릭터 경험치 모으기
        public const int STORYDUNGEON_MODE_WEB_EVENT = 230; // 이세계이야기 (+강마스터 해금 스테이지)
        public const int STORYDUNGEON_MODE_EASY_STAGE1_WEB_EVENT = 231;       // 스토리던전 쉬움 스테이지 구분 
        public const int STORYDUNGEON_MODE_EASY_STAGE2_WEB_EVENT = 232;       // 스토리던전 쉬움 스테이지 구분
        public const int STORYDUNGEON_MODE_EASY_STAGE3_WEB_EVENT = 233;       // 스토리던전 쉬움 스테이지 구분
        public const int STORYDUNGEON_MODE_EASY_STAGE4_WEB_EVENT = 234;       // 스토리던전 쉬움 스테이지 구분
        public const int STORYDUNGEON_MODE_EASY_STAGE5_WEB_EVENT = 235;       // 스토리던전 쉬움 스테이지 구분
        public const int STORYDUNGEON_MODE_EASY_STAGE6_WEB_EVENT = 236;       // 스토리던전 쉬움 스테이지 구분
        public const int STORYDUNGEON_MODE_NORMAL_STAGE1_WEB_EVENT = 237;     // 스토리던전 보통 스테이지 구분     
        public const int STORYDUNGEON_MODE_NORMAL_STAGE2_WEB_EVENT = 238;     // 스토리던전 보통 스테이지 구분     
        public const int STORYDUNGEON_MODE_NORMAL_STAGE3_WEB_EVENT = 239;     // 스토리던전 보통 스테이지 구분     
        public const int STORYDUNGEON_MODE_NORMAL_STAGE4_WEB_EVENT = 240;     // 스토리던전 보통 스테이지 구분     
        public const int STORYDUNGEON_MODE_NORMAL_STAGE5_WEB_EVENT = 241;     // 스토리던전 보통 스테이지 구분     
        public const int STORYDUNGEON_MODE_NORMAL_STAGE6_WEB_EVENT = 242;     // 스토리던전 보통 스테이지 구분     
        /// <summary>
        /// This code is 249, not 243, because 243 to 248 were already used by hard stages.
        /// </summary>
        public const int STORYDUNGEON_MODE_NORMAL_STAGE7_WEB_EVENT = 249;     // 스토리던전 보통 스테이지 구분      // 2차 컨텐츠 2017크리스마스
        public const int STORYDUNGEON_MODE_HARD_STAGE1_WEB_EVENT = 243;       // 스토리던전 어려움 스테이지 구분  
        public const int STORYDUNGEON_MODE_HARD_STAGE2_WEB_EVENT = 244;       // 스토리던전 어려움 스테이지 구분  
        public const int STORYDUNGEON_MODE_HARD_STAGE3_WEB_EVENT = 245;       // 스토리던전 어려움 스테이지 구분  
        public const int STORYDUNGEON_MODE_HARD_STAGE4_WEB_EVENT = 246;       // 스토리던전 어려움 스테이지 구분  
        public const int STORYDUNGEON_MODE_HARD_STAGE5_WEB_EVENT = 247;       // 스토리던전 어려움 스테이지 구분  
        public const int STORYDUNGEON_MODE_HARD_STAGE6_WEB_EVENT = 248;       // 스토리던전 어려움 스테이지 구분     
        /// <summary>
        /// 250 follows 249, outside the 243 to 248 hard block.
        /// </summary>
        public const int STORYDUNGEON_MODE_HARD_STAGE7_WEB_EVENT = 250;       // 스토리던전 어려움 스테이지 구분      // 2차 컨텐츠 2017크리스마스

        //경쟁전
        public const int COMPETITION_MODE_WEB_EVENT = 300; // 경쟁전 공통
        public const int ARENA_MODE_WEB_EVENT = 301; // 아레나 
        public const int GUILDRACE_MODE_WEB_EVENT = 302; // 길드레이스
        public const int GUILDMATCHUP_MODE_WEB_EVENT = 303; // 길드매치업
    }

}
