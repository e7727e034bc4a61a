/*
 * Declares the shared enumerations and constants for stages, sound, characters, lobby, chat,
 * items, guilds, friends, arena and configuration, plus one small struct. Apart from that struct,
 * nothing here holds state or runs logic. Most enums start at 0 and end with a Max or MAX member
 * equal to the count of members before it, while several start with None = -1 so that 0 is a real
 * entry. Where values are implicit, inserting a member in the middle renumbers every later one.
 * Same-named members in different enums often carry different numbers, so convert between them by
 * name.
 */
using System;

namespace DORTATIA
{
    #region stage

    /// <summary>
    /// Values run from Adventure 0 to HonorTower 13, so Max is 14; adding a stage type anywhere but
    /// just before Max renumbers every later one.
    /// </summary>
    public enum STAGE_TYPE
    {
        /// <summary> 스토리 </summary>
        Adventure,
        /// <summary> 스토리던전 </summary>
        StoryDungeon,
        /// <summary> 금지탑(심연) </summary>
        TabooTower,
        /// <summary> pvp </summary>
        Arena,
        /// <summary> 길드레이스 </summary>
        GuildRace,
        /// <summary> 길드매치(평일) </summary>
        GuildMatchUpWeekdays,
        /// <summary> 길드매치(주말) </summary>
        GuildMatchUpWeekend,
        /// <summary> 주간미로 </summary>
        WeeklyMaze,
        /// <summary> 수집던전 </summary>
        CollectingDungeon,
        /// <summary> 레이드 </summary>
        Raid,
        /// <summary> 스테이지x 컷씬 </summary>
        CutScene,
        /// <summary> 시험탑(훈련) </summary>
        ExamTower,
        /// <summary> 시련탑(시련) </summary>
        OrdealTower,
        /// <summary> 영예의 탑(영예) </summary>
        HonorTower,
        Max
    }

    /// <summary>
    /// The explicit AllKill = 0 fixes the start, so TargetKill is 1, ClearTimeOver 2 and Max 3.
    /// </summary>
    public enum STAGE_CLEAR_TYPE
    {
        /// <summary> 전멸(올 킬) </summary>
        AllKill = 0,
        /// <summary> 타겟킬 </summary>
        TargetKill,
        /// <summary> 제한시간(생존 or Score) </summary>
        ClearTimeOver,
        Max,
    }

    /// <summary>
    /// Unlimited is 0, so a field of this type left at its default reads as Unlimited rather than
    /// Once; Max is 2.
    /// </summary>
    public enum STATGE_REPEAT_tYPE
    {
        /// <summary> 무한 반복 </summary>
        Unlimited = 0,
        /// <summary> 1回限り </summary>
        Once,
        Max,
    }

    /// <summary>
    /// Easy through Hell are 0–4 and Max is 5; the first four names and values match
    /// eCollectingDungeonDifficulty, which stops at VeryHard.
    /// </summary>
    public enum STAGE_DIFFICULTY
    {
        Easy = 0,
        Normal,
        Hard,
        VeryHard,
        Hell,

        Max,
    }

    /// <summary>
    /// NONE is 0, so an unset status reads as NONE; the four steps take 1–4 and MAX is 5.
    /// </summary>
    public enum SPAWN_INTEGTIRY_STATUS
    {
        NONE = 0,
        FIND_SPAWN_DELAY,
        REQUEST_SPAWN_REMAIN_MONSTER,
        WAIT_ATTACKABLE_MONSTER,
        GOTO_NEXT_BATTLEFIELD,

        MAX
    }

    /// <summary>
    /// Same layout as SPAWN_INTEGTIRY_STATUS, with NONE 0, four steps 1–4 and MAX 5, but a distinct
    /// type that needs a cast to compare with it.
    /// </summary>
    public enum SPAWN_DELAY
    {
        NONE = 0,
        SEARCH_SPAWN_DELAY,
        REQUEST_DELAYED_SPAWN,
        REQUEST_ALL_CURRENT_SPAWNGROUP,
        SHOW_SPAWNDELAY_ERRORMSG,

        MAX,
    }

    public static class STATISTIC_VALUE
    {
        /// <summary>
        /// 900 divided by 60 gives the fifteen minutes noted beside it, so the value is in seconds;
        /// as a const it is copied into each assembly that reads it, so those must be rebuilt after
        /// a change.
        /// </summary>
        public const float LEGACY_CLUSTER_INFO_DELETE_TIME = 900.0F;//15분
    }

    /// <summary>
    /// NONE is 0, so an unassigned mode field reads as NONE rather than STAGE_DATA; Max is 3.
    /// </summary>
    public enum STAGE_SCENE_LOADER_MODE
    {
        NONE = 0,
        STAGE_DATA,         // 일반상황 (현재스테이지정보 사용)
        STAGE_MANUAL_DATA,  // 사용자가 따로 지정한 스테이지 정보사용 ( )
        Max,
    }

    /// <summary>
    /// NONE is 0 and the six phases INTRO to SHOW_RESULT take 1–6, so MAX is 7.
    /// </summary>
    public enum TEAMSMASH_PHASE
    {
        NONE = 0,
        INTRO,
        PREPARE_START,
        START_BATTLE,
        SMASH,
        END_SMASH,
        SHOW_RESULT,
        MAX,
    }
    #endregion

    // UI에 관련된 상수
    public static class UI_VALUE
    {
        /// <summary>
        /// The trailing breakdown, 1 + 1 + 1 + 4, is where the 7 comes from; adding or removing a
        /// button means changing both.
        /// </summary>
        public const int GUILDRACE_UI_BTN_COUNT = 7;                           // 스킬 UI 갯수 (정렬순 변경버튼 + 힐링포션 + 방어막 + 스킬버튼x4)
        public const int GUILDRACE_RECOMMON_SKILL_MAXCOUNT = 12;
    }

    #region SOUND

    /// <summary>
    /// Each member takes the next integer after BGM = 0, so None lands at 91 and Max at 92;
    /// default(SOUND_LIST) is therefore BGM, not None, and inserting a clip anywhere shifts None,
    /// Max and every later value.
    /// </summary>
    public enum SOUND_LIST
    {
        BGM = 0,
        Proto_Hit_BySword,
        Proto_Hit_ByPunch,
        Attack_Bow_01_Act,
        Attack_Bow_01_Hit,
        Attack_Bow_02_Act,
        Attack_Bow_02_Hit,
        Attack_Bow_03_Act,
        Attack_Bow_03_Hit,
        Attack_Gun_01_Act,
        Attack_Gun_01_Hit,
        Attack_Gun_02_Act,
        Attack_Gun_02_Hit,
        Attack_Gun_03_Act,
        Attack_Gun_03_Hit,
        Attack_Staff_01_Act,
        Attack_Staff_01_Hit,
        Attack_Staff_02_Act,
        Attack_Staff_02_Hit,
        Attack_Staff_03_Act,
        Attack_Staff_03_Hit,
        Attack_Sword_01_Act,
        Attack_Sword_01_Hit,
        Attack_Sword_02_Act,
        Attack_Sword_02_Hit,
        Attack_Sword_03_Act,
        Attack_Sword_03_Hit,
        Skill_Bow_01_Act,
        Skill_Bow_01_Hit,
        Skill_Bow_01_Pre,
        Skill_Bow_02_Act,
        Skill_Bow_02_Hit,
        Skill_DuelBlade_01_Act,
        Skill_DuelBlade_01_Pre,
        Skill_Gauntlet_01_Act,
        Skill_Gauntlet_01_Hit,
        Skill_Gauntlet_02_Act,
        Skill_Gauntlet_02_Hit,
        Skill_Gun_01_Act,
        Skill_Gun_01_Hit,
        Skill_Gun_02_Act,
        Skill_Gun_02_Hit,
        Skill_Staff_01_Act,
        Skill_Staff_01_Hit,
        Skill_Staff_02_Act,
        Skill_Staff_02_Hit,
        Skill_Sword_01_Act,
        Skill_Sword_01_Hit,
        Skill_Sword_02_Act,
        Skill_Sword_02_Hit,
        Skill_Duelblade_02_Act,
        Skill_Duelblade_02_Hit,
        Skill_Sword_03_Act,
        Skill_Sword_03_Hit,
        Skill_Bow_03_Act,
        Skill_Bow_03_Hit,
        Skill_Blade_03_Act,
        Skill_Blade_03_Hit,
        Skill_Pistol_03_Act,
        Skill_Pistol_03_Hit,
        Skill_Staff_03_Act,
        Skill_Staff_03_Hit,
        Skill_Gauntlet_03_Act,
        Cruse_001_Attack_001_Act,
        Cruse_001_Attack_001_Hit,
        Curakan_001_Attack_001_Act,
        Grain_001_Attack_001_Act,
        Grain_001_Attack_001_Hit,
        Kadoom_001_Attack_001_Act,
        Kadoom_001_Attack_001_Hit,
        Petram_001_Attack_001_Act,
        Skilla_001_Attack_001_Act,
        Skilla_001_Attack_001_Hit,
        Stu_001_Attack_001_Act,
        Stu_001_Attack_001_Hit,
        Stu_002_Attack_001_Act,
        Veller_001_Attack_001_Act,
        Veller_001_Attack_001_Hit,
        Nuel_001_Attack_001_Act,
        Nuel_001_Attack_001_Hit,
        Nuel_002_Attack_001_Act,
        Nuel_002_Attack_001_Hit,
        Elder_001_Attack_001_Act,
        Elder_001_Attack_001_Hit,
        Baku_001_Attack_001,
        Orin_001_Attack_001_Act,
        Orin_001_Attack_001_Hit,
        Seod_001_Attack_001_Act,
        Seod_001_Attack_001_Hit,
        Leoren_001_Attack_001_Act,
        Leoren_001_Attack_001_Hit,
        None,
        Max
    }

    #endregion

    #region CHARACTER
    /// <summary>
    /// No member has the value 0, so default(eCharacterIndex) is an unnamed value; each named value
    /// is one more than the same name in eCharacterType (Cain is 3 here and 2 there).
    /// </summary>
    public enum eCharacterIndex
    {
        None = -1,
        Ed = 1,
        Siren = 2,
        Cain = 3,
        Rena = 4
    }

    /// <summary>
    /// Zero-based counterpart of eCharacterIndex, with Max 4 as the count.
    /// </summary>
    public enum eCharacterType
    {
        Ed = 0,
        Siren,
        Cain,
        Rena,
        Max
    }

	/// <summary>
	/// Female is 0, so an unset gender reads as Female; Max is 2.
	/// </summary>
	public enum eCharacterGender
	{
		Female = 0,
		Male,
		Max
	}
    #endregion

    #region

    public enum ePostMsgType
    {
        Normal = 0,
        Free,
        Max
    }

    #endregion

    #region LOGIN

    public enum VOICE_TYPE
    {
        Speech = 0,
        Shout,
        Max
    }

    /// <summary>
    /// Retry is 1, Sussess 2 and the two failures 3 and 4; there is no Max member, and None at 0 is
    /// the default.
    /// </summary>
    public enum eDownloadResult
    {
        None = 0,
        Retry,
        Sussess,
        FailWWWError,
        FailTimeOut
    }

    /// <summary>
    /// The name marks this as an error value, which is compared by plain integer equality; as a
    /// const, a change reaches other assemblies only when they are recompiled.
    /// </summary>
    public static class GlobalConstValue
    {
        public const int BUNDLEVERSION_ERR = 0xDEAD;
    }

    /// <summary>
    /// Tags take 0–6 and Max is 7; the four version parts sit at 0–3 in major, middle, minor, patch
    /// order, the same positions eClientConfigTableTag gives its CurrentClient entries.
    /// </summary>
    public enum eBundleUrlTableTag
    {
        ClientMajorVersion = 0,
        ClientMiddleVersion,
        ClientMinorVersion,
        ClientPatchVersion,
        ClearCaching,
        TotalSize,
        BundleFileList,
        Max
    }

    /// <summary>
    /// Per-file fields Url to SubAssetList take 0–4, so Max is 5.
    /// </summary>
    public enum eBundleUrlTableTag_BundleFile
    {
        Url = 0,
        Version,
        Crc,
        FileSize,
        SubAssetList,
        Max
    }

    /// <summary>
    /// A single field Name at 0, so Max is 1.
    /// </summary>
    public enum eBundleUrlTableTag_SubAssetList
    {
        Name = 0,
        Max
    }
    #endregion

    /// <summary>
    /// Each member is given an explicit value from 0 to 5, so reordering the lines does not
    /// renumber them; Max is implicit at 6.
    /// </summary>
    public enum eChatMsg
    {
        NickName = 0,           // 유저 닉네임
        GuildSystem = 1,        // 길드 시스템 색깔 (길드에 가입했습니다 등)
        MessageFirst = 2,       // 앞 일반 채팅
        LinkFirst = 3,          // 아이템 링크 가운데 글씨
        LinkLast = 4,           // 아이템 링크 '>' 글씨
        MessageLast = 5,        // 뒷 일반 채팅
        Max
    }

    /// <summary>
    /// With no explicit start, Skill_Synthesis is 0 and Max, after eight entries, is 8.
    /// </summary>
    public enum eChatSystemMsg
    {
        Skill_Synthesis,        // 스킬 합성
        Skill_Evolution,        // 스킬 진화
        Skill_Craft,            // 스킬 제조
        Item_Promotion,         // 아이템 승급
        Item_Evolution,         // 아이템 진화
        Shop,                   // 상점 구매
        Post,                   // 우편 획득
        Stage,                  // 스테이지 클리어
        Max
    }

    /// <summary>
    /// Show is 0, so an unset state reads as Show; Max is 3.
    /// </summary>
    public enum eChatState
    {
        Show = 0,               // 최대 크기로 채팅창 노출
        Hide,                   // 알림 채팅만 노출
        Close,                  // 창 없앰
        Max
    }

    public enum eChatGroup
    {
        Normal,                 // 일반 채팅
        Guild,                  // 길드 채팅
        Max
    }

    /// <summary>
    /// Same member names and values as eChatPaperCount (TimeCheck 0, EqualMsgTimeCheck 1, Max 2),
    /// but a separate type, so one cannot be passed where the other is expected without a cast.
    /// </summary>
    public enum eChatPaperTime
    {
        TimeCheck,
        EqualMsgTimeCheck,
        Max
    }

    public enum eChatPaperCount
    {
        TimeCheck,
        EqualMsgTimeCheck,
        Max
    }

    public enum eChatInfo
    {
        Skill = 0,
        Item = 1,
        Max
    }

    #region Lobby
    /// <summary>
    /// None is 0, so an unset value reads as None; the ten work kinds take 1–10 and Max is 11.
    /// These numbers are unrelated to eLobbyFirstWorkAttendance, where Consecutive is 1 rather than
    /// 7.
    /// </summary>
    public enum eLobbyFirstWork
    {
        None = 0,               // 실행안함.
        FriendInfoPacket,       // 캐릭터 위치에서 코스튬 변경하고 오면 api 패킷을 날림
        CustomShopOpenPacket,   // 길드에 가입 승인된 후 한 번 보내는 패킷
        EventDailyRewardPacket, // 처음 접속할 때(lobbyScene) 이벤트 출석부send 
        DailyRewardPacket,      // 처음 접속할 때(lobbyScene) 평상시 출석부send
        GroupPopup,             // 그룹핑된 팝업
        TargetSalePopup,        // targetSale 팝업
        ConsecutiveAttendance,  // 연속 출석부
        AccrueAttendance,       // 누적 출석부
        DailyRewardShow,        // 출석부 보상 받은 후 뜨는 팝업
        TutorialProcess,
        Max
    }

    /// <summary>
    /// Hero 0 through PlatformLeaderboard 19, so Max is 20. Only Hero to Shop (0–5) share values
    /// with eNewMark_Lobby; from Costume at 6 on the names diverge, for example Pvp is 7 here while
    /// PvP is 6 there.
    /// </summary>
    public enum eLobbyMainButton
    {
        Hero = 0,
        Record,
        Mission,
        Friend,
        Guild,
        Shop,
        Costume,
        Pvp,
        Dungeon,
        Adventure,
        Attendance,
        AttendanceConsecutive,
        Help,
        Notice,
        Package_1,
        Package_2,
        HotTime,
        PlatformToggle,
        PlatformAchievements,
        PlatformLeaderboard,
        Max
    }

    public enum eNewMark_Friend
    {
        Game = 0,
        Accept,
        Max
    }

    /// <summary>
    /// Seven flags numbered 0–6, so Max is 7.
    /// </summary>
    public enum eNewMark_Guild
    {
        Attendance = 0,          // 길드 출석부
        AttendanceReward,        // 길드 출석부 보상
        GuildRacePlayCount,      // 길드 레이스 플레이 카운트(하루 3회)
        GuildRaceReward,         // 길드 레이스 오늘의 보상
        GuildMatchPlayCount,     // 길드 매치 플레이 카운트(하루 6회)
        GuildMatchTodayReward,   // 길드 매치 오늘의 보상
        GuildMatchSeasonReward,  // 길드 매치 시즌의 보상
        Max
    }

    public enum eNewMark_Hero
    {
        Skill = 0,
        Item,
        Talent,
        Max
    }

    /// <summary>
    /// Hero 0 through Post 9 with Max 10; the numbers match eLobbyMainButton only for Hero to Shop.
    /// </summary>
    public enum eNewMark_Lobby
    {
        Hero = 0,
        Record,
        Mission,
        Friend,
        Guild,
        Shop,
        PvP,
        Dungeon,
        Story,
        Post,
        Max
    }

    /// <summary>
    /// Active_1 to Active_6 take 0–5, the same numbers as eActiveSkillSlot Slot1 to Slot6;
    /// Passive_1 to Passive_3 follow at 6–8 and Max is 9.
    /// </summary>
    public enum eNewMark_SkillSlot
    {
        Active_1 = 0,
        Active_2,
        Active_3,
        Active_4,
        Active_5,
        Active_6, // 궁
        Passive_1, // sub  1, 왼쪽부터 1,2,3 순서 
        Passive_2, // sub  2,
        Passive_3, // sub  3
        Max
    }

    #endregion

    #region Adventure

    /// <summary>
    /// Unlike the other enums, Max is an alias of Zone07 (7), not one past the last zone, so a loop
    /// from Zone01 must use &lt;= Max to include Zone07.
    /// </summary>
    public enum eAdventureZoneType
    {
        None = 0,               // before Zone01 (UIPanel_AdventureMain steps below the first zone)
        Zone01 = 1,
        Zone02,
        Zone03,
        Zone04,
        Zone05,
        Zone06,
        Zone07,
        Max = Zone07,
    }

    public enum eAdventureZoneDifficulty
    {
        Easy = 0,
        Normal,
        Hard,
        Max,
    }
    #endregion

    #region Collecting Dungeon

    /// <summary>
    /// Max is 4; values 0–3 coincide with the same names in STAGE_DIFFICULTY.
    /// </summary>
    public enum eCollectingDungeonDifficulty
    {
        Easy = 0,
        Normal,
        Hard,
        VeryHard,
        Max,
    }

    /// <summary>
    /// Always is 0, so an unset value reads as Always; Max is 2.
    /// </summary>
    public enum eCollectingDungeonToday
    {
        Always = 0,
        Today,
        Max,
    }

    #endregion

    #region DUNGEON
    /// <summary>
    /// ExamTower 0 to OrdealTower 4 and Max 5; these names exist in STAGE_TYPE with other values
    /// (ExamTower is 11 there), so convert by name, not by number.
    /// </summary>
    public enum eDungeonMain
    {
        ExamTower = 0,  // 시험(훈련)
        StoryDungeon,   // 스토리 던전
        TabooTower,     // 금지
        CollectingDungeon,      // 수집
        OrdealTower,    // 시련(Raid)
        Max,
    }
    #endregion

    #region Help

    /// <summary>
    /// Hero 0 to Community 4 with Max 5; the order matches the grouping in eHelp_SubCategory.
    /// </summary>
    public enum eHelp_Category
    {
        Hero = 0,
        Skill,
        Item,
        Stage,
        Community,
        Max,
    }

    /// <summary>
    /// All five groups share one numbering in category order: Hero 0–6, Skill 7–13, Item 14–16,
    /// Stage 17–26, Community 27–32 and Max 33, so adding an entry to one group shifts every later
    /// group.
    /// </summary>
    public enum eHelp_SubCategory
    {
        // eHelp_Category.Hero
        Hero_Help_01 = 0,
        Hero_Help_02,
        Hero_Help_03,
        Hero_Help_04,
        Hero_Help_05,
        Hero_Help_06,
        Hero_Help_07,

        // eHelp_Category.Skill
        Skill_Help_01,
        Skill_Help_02,
        Skill_Help_03,
        Skill_Help_04,
        Skill_Help_05,
        Skill_Help_06,
        Skill_Help_07,

        // eHelp_Category.Item
        Item_Help_01,
        Item_Help_02,
        Item_Help_03,

        // eHelp_Category.Stage
        Stage_Help_01,
        Stage_Help_02,
        Stage_Help_03,
        Stage_Help_04,
        Stage_Help_05,
        Stage_Help_06,
        Stage_Help_07,
        Stage_Help_08,
        Stage_Help_09,
        Stage_Help_10,

        // eHelp_Category.Community
        Community_Help_01,
        Community_Help_02,
        Community_Help_03,
        Community_Help_04,
        Community_Help_05,
        Community_Help_06,
        Max,
    }

    #endregion
    
    #region Attendance

    /// <summary>
    /// Normal, Consecutive and Accrue take 0–2 and Max is 3; eAttendanceEvent repeats the first two
    /// with the same values.
    /// </summary>
    public enum eAttendance
    {
        Normal = 0,
        Consecutive,
        Accrue,
        Max
    }

    public enum eAttendanceEvent
    {
        Normal = 0,
        Consecutive,
        Max
    }

    /// <summary>
    /// Noraml is 0 and Max is 5; Accrue is 3 and Consecutive 4 here, while eAttendance gives them 2
    /// and 1.
    /// </summary>
    public enum eAttendanceReward
    {
        Noraml = 0,
        New,
        Return,
        Accrue,
        Consecutive,
        Max
    }

    #endregion

    #region ITEM

    public enum eItemCategory
    {
        Weapon = 0,
        Armor,
        Accessories,
        Material,
        Costume,
        Max
    }

    /// <summary>
    /// All is 0, so the six weapons take 1–6 and Max is 7. The order differs from WEAPON_TYPE in
    /// SpellTable.cs, where MentalStaff is 3 and BlazePistol 5; here they are 4 and 3. Each weapon
    /// here is one more than its eItemSlotType value (BlazePistol is 3 here and 2 there).
    /// </summary>
    public enum eItemSubCategory_Weapon
    {
        All = 0,
        ArcaneSword,
        PsychicBow,
        BlazePistol,
        MentalStaff,
        DualBlade,
        EnergyGauntlet,
        Max
    }

    /// <summary>
    /// All 0, then Helmet to Glove at 1–3 and Max 4; eItemSlotType puts the same three at 6–8.
    /// </summary>
    public enum eItemSubCategory_Armor
    {
        All = 0,
        Helmet,
        Armor,
        Glove,
        Max
    }

    public enum eItemSubCategory_Accessory
    {
        All = 0,
        Ring,
        Earring,
        Necklace,
        Gem,
        Max
    }

    public enum eItemSubCategory_Material
    {
        All = 0,
        Reinforce,
        Evolution,
        Max
    }

    /// <summary>
    /// After All = 0, Ed to Rena take 1–4, the same values they have in eCharacterIndex.
    /// </summary>
    public enum eItemSubCategory_Costume
    {
        All = 0,
        Ed,
        Siren,
        Cain,
        Rena,
        Max
    }

    /// <summary>
    /// Each start is the eCharacterIndex value times 1000 (Cain: 3 × 1000 = 3000); None is -1 and
    /// there is no Max.
    /// </summary>
    public enum eCostumeStartIndex
    {
        None = -1,
        Ed = 1000,
        Siren = 2000,
        Cain = 3000,
        Rena = 4000,
    }

    public enum eCharacterCreateCostume
    {
        Kingdom = 0,
        Myth,
        MiddleAges,

        Max
    }

    /// <summary>
    /// Norank is 0, so an unset rank reads as Norank; God is 5 and Max 6.
    /// </summary>
    public enum eItemCharacterRank
    {
        Norank = 0,
        Normal,
        Boss,
        Hero,
        Main,
        God,

        Max
    }

    /// <summary>
    /// None is -1, so default(eItemSlotType) is ArcaneSword, not None. Six weapon slots take 0–5,
    /// Helmet, Armor and Glove 6–8, the four accessory slots 9–12, and Max is 13.
    /// </summary>
    public enum eItemSlotType
    {
        None = -1,
        ArcaneSword = 0,
        PsychicBow,
        BlazePistol,
        MentalStaff,
        DualBlade,
        EnergyGauntlet,
        Helmet,
        Armor,
        Glove,
        Accessories1,
        Accessories2,
        Accessories3,
        Accessories4,
        Max
    }

    public enum eItemCoverType
    {
        Normal = 0,
        Special,
        Max
    }

    /// <summary>
    /// Lock is 0, so a zero-initialized state reads as Lock rather than None; there is no Max
    /// member.
    /// </summary>
    public enum eItemSlotState
    {
        None = -1,
        Lock = 0,
        Empty,
        Equip
    }

    /// <summary>
    /// SlotArcaneSword to SlotGlove match eItemSlotType's 0–8, and SlotRing to SlotGem share 9–12
    /// with Accessories1–4; EntityItem 13, SlotCostume 14 and EntityCostume 15 have no counterpart
    /// there, and there is no Max member.
    /// </summary>
    public enum eItemEntrySelect
    {
        None = -1,
        SlotArcaneSword = 0,
        SlotPsychicBow,
        SlotBlazePistol,
        SlotMentalStaff,
        SlotDualBlade,
        SlotEnergyGauntlet,
        SlotHelmet,
        SlotArmor,
        SlotGlove,
        SlotRing,
        SlotEarring,
        SlotNecklace,
        SlotGem,
        EntityItem,
        SlotCostume,
        EntityCostume
    }

    /// <summary>
    /// Both is 0, so the default is Both, not None.
    /// </summary>
    public enum eItemDetailWndSelect
    {
        None = -1,
        Both = 0,
        Left,
        Right,
    }

    /// <summary>
    /// Equip 0 through Lock 9 with Max 10. Names shared with eItemTaskState match only up to
    /// AllUnequip (3); Reinforce is 4 here and 6 there, so map between them by name.
    /// </summary>
    public enum eItemDetailBtnState
    {
        None = -1,
        Equip = 0,
        Unequip,
        Change,
        AllUnequip,
        Reinforce,
        Promotion,
        Evolution,
        Sell,
        Close,
        Lock,
        Max
    }

    /// <summary>
    /// Equip 0 through Promotion 7 with Max 8; None at -1 is the only value outside that range.
    /// </summary>
    public enum eItemTaskState
    {
        None = -1,
        Equip = 0,
        Unequip,
        Change,
        AllUnequip,
        Sell,
        Evolution,
        Reinforce,
        Promotion,
        Max
    }

    /// <summary>
    /// Sell 0 to Promotion 4 with no Max member; Craft has no counterpart in eItemTaskState.
    /// </summary>
    public enum eItemConfirmPopup
    {
        Sell = 0,
        Craft,
        Reinforce,
        Evolution,
        Promotion
    }

    public enum eCharacterCostumeTab
    {
        All = 0,
        Having,
    }
    #endregion

    #region Match History

    public enum eMatchHistory
    {
        Yesterday = 0,
        Today,
        Max,
    }

    #endregion

    #region Mission

    public enum eMissionRepeat
    {
        Once = 0,
        Loop,
        Max,
    }

    /// <summary>
    /// SunDay 0 to SaturDay 6 coincide numerically with System.DayOfWeek Sunday to Saturday;
    /// EveryDay 7 matches no single day, and Max is 8.
    /// </summary>
    public enum eMissionDaily
    {
        SunDay = 0,
        MonDay,
        TuesDay,
        WednesDay,
        ThursDay,
        FriDay,
        SaturDay,
        EveryDay,
        Max,
    }

    public enum eMissionWeekly
    {
        EveryWeek = 0,
        Odd,
        Even,
        Max,
    }
    #endregion

    #region MONEY

    /// <summary>
    /// Gold 0 to Contribute 3 with no Max member.
    /// </summary>
    public enum eMoneyType
    {
        Gold = 0,
        Cash,
        FriendShipPoint,
        Contribute,
    }

    #endregion

    #region GUILD

    public enum eGuildMain
    {
        Info = 0,
        Skill,
        Search,
        History,
        Admin,
        Max,
    }

    public enum eGuildRefresh
    {
        None = 0,
        Select,
        All
    }

    public enum eGuildVisit
    {
        GuildMain,
        GuildVisit,
        Max
    }

    public enum eGuildRequest
    {
        Recommend = 0,
        Request,
        Max
    }

    public enum eGuildAdmin
    {
        Member = 0,
        Request,
        Max
    }

    /// <summary>
    /// SetUp 0 to Request 3 with no Max member; Recommend and Request are 2 and 3 here but 0 and 1
    /// in eGuildRequest.
    /// </summary>
    public enum eGuildBriefInfo
    {
        SetUp = 0,          //설정
        Clear,              //소개말 지우기
        Recommend,          //추천가입
        Request,            //신청가입
    }

    /// <summary>
    /// Allow is 0, so an unset choice reads as Allow; Max is 2.
    /// </summary>
    public enum eGuildAutoJoin
    {
        Allow = 0,          //가입신청 허용
        Refuse,             //가입신청 거부
        Max
    }

    public enum eGuildRequestBtnState
    {
        Join = 0,
        FreeJoin,
        Cancel,
        Max,
    }

    /// <summary>
    /// With no explicit start, My is 0 and Opponent 1; Max is 2.
    /// </summary>
    public enum eGuildMatchTarget
    {
        My,
        Opponent,
        Max,
    }

    /// <summary>
    /// User 0 to Buff_Defence 6 with no Max member.
    /// </summary>
    public enum eGuildSystemMessage
    {
        User = 0,               // 유저이름
        GuildJoin,              // 길드 가입 (가입하신 걸 축하합니다!)
        GuildLevelUp,           // 길드 레벨업 (길드 레벨 % 에 도달했습니다!)
        GuildMasterGrade,       // 길드 마스터 등급 변경 (%님을 길드 마스터로 임명합니다!)
        Buff_Health,            // Health 버프 (HP가 추가로 %% 상승 합니다!)
        Buff_Attack,            // Attack 버프 (ATK가 추가로 %% 상승 합니다!)
        Buff_Defence,           // Defence 버프 (DEF가 추가로 %% 상승 합니다!)
    }

    /// <summary>
    /// Lobby 0, Stage 1 and Max 2; eArenaResultStateBtn has the same first two and adds Visit 2 and
    /// Quick 3.
    /// </summary>
    public enum eGuildRaceResultStateBtn
    {
        Lobby = 0,
        Stage,
        Max,
    }

    public enum eGuildRaceScore
    {
        DamageScore = 0,
        TimeBonusScore,
        MyScore,
        Max,
    }

    #endregion

    #region FRIEND
    public enum eFriendType
    {
        Game = 0,       // 게임 친구
        External,       // 외부 계정 친구
        Accept,         // 받은 요청
        Invite,         // 요청 보낸
        Max,

    }

    /// <summary>
    /// Game and External keep 0 and 1 as in eFriendType, but index 2 is WaitAccept here and Accept
    /// there; Max is 6.
    /// </summary>
    public enum eFriendMaskType
    {
        Game = 0,       // 게임 친구
        External,       // 외부 계정 친구
        WaitAccept,     // 받은 요청 대기
        Recommend,      // 추천
        Reward,         // 받을 보상
        OutSide,        // 바깥영역
        Max,
    }

    #endregion

    #region EQUIP

    public enum eEquipDeckType
    {
        Deck_1 = 0,
        Deck_2,
        Deck_3,
        Max
    }

    /// <summary>
    /// None is -1, so the default is Slot1; Slot1 to Slot6 take 0–5 and Max is 6.
    /// </summary>
    public enum eActiveSkillSlot
    {
        None = -1,
        Slot1 = 0,
        Slot2,
        Slot3,
        Slot4,
        Slot5,
        Slot6,
        Max
    }

    #endregion

    #region ARENA

    /// <summary>
    /// BattleRank 0, FriendRank 1, HOFRank 2 and Max 3; eArenaRank reuses these names at 0, 2 and
    /// 4.
    /// </summary>
    public enum eArenaMainToggle
    {
        BattleRank = 0,
        FriendRank,
        HOFRank,
        Max
    }

    public enum eArenaHOFSubType
    {
        HOFPrevious = 0,
        HOF,
        Max,
    }

    /// <summary>
    /// Same members and values as eArenaReward: Battle 0, Play 1, Max 2.
    /// </summary>
    public enum eArenaHighRank
    {
        Battle = 0,
        Play,
        Max,
    }

    public enum eArenaRank
    {
        BattleRank = 0,
        PlayRank,
        FriendRank,
        HOFPrevious,
        HOFRank,
        Max,
    }

    public enum eArenaRankType
    {
        Rank = 0,
        Percentage,
        Max,
    }

    public enum eArenaReward
    {
        Battle = 0,
        Play,
        Max,
    }

    

    public enum eArenaResultStateBtn
    {
        Lobby = 0,
        Stage,
        Visit,
        Quick,
        Max,
    }

    #endregion

    #region GambleShop

    public enum eGamblePlayType
    {
        SkillOne = 0,
        SkillEleven,
        ItemOne,
        ItemEleven,
        Max
    }

    #endregion

    #region Cash

    public enum eClientConfigTableTag
    {
        CurrentClientMajor = 0,
        CurrentClientMiddle,
        CurrentClientMinor,
        CurrentClientPatch,
        ClientConfig,
        Max
    }

    /// <summary>
    /// Explicit values 0–7 pin each flag to its position; Max follows at 8.
    /// </summary>
    public enum eClientConfigTableTag_ClientConfig
    {
        OpenContents_SkillUltimateReinforce = 0,  //궁 강화 ( 0 비오픈 / 1 오픈)
        OpenContents_ItemEvolution = 1,           //아이템 승급( 0 비오픈 / 1 오픈)
        OpenContents_GuildRace = 2,               //길드레이스( 0 비오픈 / 1 오픈)
        OpenContents_GuildMatchUp = 3,            //길드매치( 0 비오픈 / 1 오픈)
        OpenContents_CollectingDungeon = 4,       //수집던전( 0 비오픈 / 1 오픈)
        OpenContents_StageStartAuto = 5,          //스테이지 '자동' 버튼( 0 비오픈 / 1 오픈)
        OpenContents_HotTimeEvent = 6,			  //핫타임 이벤트( 0 비오픈 / 1 오픈)
        OpenContents_RecommendShop = 7,           // 추천상점( 0 비오픈 / 1 오픈)
        Max
    }

    #endregion

    /// <summary>
    /// MaxCount (1) and Max (2) are different members: the second is the count of the first two.
    /// </summary>
    public enum eMailCurValue
    {
        CurCount = 0,
        MaxCount,
        Max
    }

    public enum eObscuredPrefs
    {
        ArenaPlayTime = 0,
        ArenaMyInfo,
        GuildJoinTime,
        GuildMatchPlayTime,
        GuildMatchSeasonStartTime,
        GuildMatchSeasonCloseTime,
        GuildMatchMyInfo,
        Max
    }

    public enum eObscuredPrefsValue
    {
        AccountSN = 0,
        Value,
        Max
    }

    /// <summary>
    /// PanelVisitTime 0 to PlayReward 2 with Max 3; eObscuredGuildMatchMyInfo has the same shape.
    /// </summary>
    public enum eObscuredArenaMyInfo
    {
        PanelVisitTime = 0,
        BattleReward,
        PlayReward,
        Max,
    }

    public enum eObscuredGuildMatchMyInfo
    {
        PanelVisitTime = 0,
        DailyReward,
        SeasonReward,
        Max,
    }

    public enum eCharGrowInfo
    {
        Health = 0,
        Attack,
        Defence,
        Max
    }

    /// <summary>
    /// On is 0, so an unset value reads as On; Max is 2.
    /// </summary>
    public enum eAnimLobbySideMenu
    {
        On = 0,
        Off,
        Max
    }
    
    /// <summary>
    /// EventDailyReward 0 to Normal 3 with Max 4.
    /// </summary>
    public enum eLobbyFirstWorkAttendance
    {
        EventDailyReward = 0,        // 이벤트 출석부
        Consecutive,				// 연속출석
        Accrue,						// 누적출석
        Normal,						// 일반 출석
        Max,
    }

    /// <summary>
    /// For 0, Near 1 and Max 2.
    /// </summary>
    public enum eCamera
    {
        For = 0,
        Near,
        Max,
    }

    /// <summary>
    /// As a struct, assignment copies all four fields, but _IconImage is a reference, so every copy
    /// points at the same Image. Reading one out of a collection yields a copy, so changes must be
    /// written back; its default has index, time and key at 0 and a null image.
    /// </summary>
    public struct cSimpleSpellInfo
    {
        public int spellindex;
        public UnityEngine.UI.Image _IconImage;
        public float time;
        public int buffkey;
    }
}
