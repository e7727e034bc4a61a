/*
 * Declares numeric codes as int-backed enums with explicit values, grouped by area: characters,
 * chat, guilds, items, mail, missions, quests, skills, spells, tutorials, storefronts and sharding
 * configuration. The enums hold no state or methods and do not refer to one another. Many share
 * member names with other enums but give them different numbers, so a value only has meaning
 * within its own enum. Most end with a Max member one past their highest value; a few use 99 or
 * 999 instead, and eScheduleState has none. Because every value is explicit, reordering lines
 * changes no number, and a new member needs an unused value.
 */
namespace Packet.DataType
{
	/// <summary>
	/// The weapon numbers here follow a different order from eItemDeckSlotType, eUsingWeapon and
	/// eMainWeapon. DualBlade is 1 here, 4 in eItemDeckSlotType and 0 in eUsingWeapon, so
	/// converting between these enums needs a match by name, not a cast.
	/// </summary>
	public enum eCharacterSetInfoDefaultItemType : int
	{
		// 신규 캐릭터 생성시 지급되는 디폴트 아이템 종류 정의
		ArcaneSword = 0,
		DualBlade = 1,
		PsychicBow = 2,
		MentalStaff = 3,
		BlazePistol = 4,
		EnergyGauntlet = 5,
		/// <summary>
		/// Max equals the member count, six, because the values run from 0 to 5 without gaps.
		/// </summary>
		Max = 6,
	}

	public enum eCharacterTalent : int
	{
		// 캐릭터 특성 종류.
		INCHP = 0,
		INCATK = 1,
		INCDEF = 2,
		INCACC = 3,
		INCCritical = 4,
		INCEFFACC = 5,
		Max = 6,
	}

	public enum eCharacterTarget : int
	{
		// 타겟 캐릭터
		Ed = 0,
		Siren = 1,
		Cain = 2,
		Rena = 3,
		Max = 4,
	}

	public enum eChatMessageType : int
	{
		// 채팅 메시지 타입.
		Normal = 0,
		Guild = 1,
		Link = 2,
		Channel = 3,
		System = 4,
		Notice = 5,
		Ping = 6,
		GuildLink = 7,
		GuildSystem = 8,
		Max = 9,
	}

	public enum eCollectMessage : int
	{
		Success = 0,
		Failure = 1,
		Item = 2,
		Skill = 3,
		Max = 4,
	}

	public enum eContributePoint : int
	{
		// 길드 기여도 포인트 지급시 이유.
		GuildRace = 0,
		GuildMatchUpWeekdays = 1,
		GuildMatchUpWeekend = 2,
		Max = 3,
	}

	public enum eCostumeUseType : int
	{
		Default = 0,
		CashSelling = 1,
		GoldSelling = 2,
		Craft = 3,
		CraftMaterial = 4,
		Max = 5,
	}

	public enum eCurrencyType : int
	{
		// 가격 통화 타입 종류.
		USD = 1,
		KRW = 2,
		JPY = 3,
		Max = 4,
	}

	public enum eDailyRewardResult : int
	{
		Success = 0,
		InActive = 1,
		MailBoxFull = 2,
		ReceivedToday = 3,
		CompleteAll = 4,
		Max = 5,
	}

	public enum eDailyRewardType : int
	{
		// 일일보상 타입
		Normal = 0,
		Return = 1,
		New = 2,
		Max = 3,
	}

	public enum eDeckSlotEquipType : int
	{
		Equip = 0,
		Unequip = 1,
		Move = 2,
		Max = 3,
	}

	public enum eDeckType : int
	{
		NormalDeck = 0,
		GuildMatchUpDeck = 1,
		Max = 2,
	}

	public enum eErrorImportance : int
	{
		// 서버 Error 중대성 Assert났을 때 , 리포트
		Information = 0,
		Warning = 1,
		Minor = 2,
		Major = 3,
		Critical = 4,
		Crash = 5,
		Max = 6,
	}

	public enum eErrorRecoveryType : int
	{
		WorldMappingAccountStatus = 0,
		ContributePointAdd = 1,
		Max = 2,
	}

	public enum eEventAttendanceType : int
	{
		// 출석체크 타입
		Accrue = 0,
		Continuity = 1,
		Max = 2,
	}

	public enum eFriendLogType : int
	{
		// 친구 행동 로그 타입입.
		Request = 0,
		Accept = 1,
		Deny = 2,
		Delete = 3,
		UseFriend = 4,
		GiftPoint = 5,
		Max = 6,
	}

	public enum eGuildBuff : int
	{
		// 길드 버뷰 종류 정의
		HP = 0,
		ATK = 1,
		DEF = 2,
		Max = 3,
	}

	public enum eGuildDropOutReason : int
	{
		// 길드 탈퇴 이유.
		GuildDestroy = 0,
		GuildForceDropOut = 1,
		GuildDropOut = 2,
		Max = 3,
	}

	public enum eGuildGrade : int
	{
		/// <summary>
		/// The order is Master, Admin, Normal, Requester from 0 to 3, so grade &lt;= Admin matches
		/// only Master and Admin.
		/// </summary>
		Master = 0,
		Admin = 1,
		Normal = 2,
		Requester = 3,
		Max = 4,
	}

	public enum eGuildHistory : int
	{
		All = 0,
		System = 1,
		Talk = 2,
		Max = 3,
	}

	public enum eGuildLogType : int
	{
		// 길드 로그 종류 정의
		Create = 0,
		Destory = 1,
		GuildLevelUp = 2,
		GuildBuffLevelUp = 3,
		Max = 4,
	}

	public enum eGuildManageLogType : int
	{
		// 길드 운영 로그 종류 정의
		EditNotice = 0,
		EditIntroduction = 1,
		SelectGuildSkill = 2,
		UseGuildBuffSkill = 3,
		Max = 4,
	}

	public enum eGuildMatchUpHistoryTime : int
	{
		Yesterday = 0,
		Today = 1,
		Max = 2,
	}

	public enum eGuildMatchUpHistoryType : int
	{
		Atteck = 0,
		Defense = 1,
		Max = 2,
	}

	public enum eGuildMatchUpStats : int
	{
		// 길드 경기 전적
		Win = 0,
		Draw = 1,
		Loss = 2,
		Max = 3,
	}

	public enum eGuildMemberLogType : int
	{
		// 길드 휘원 로그 종류 정의
		CreateJoin = 0,
		DestroyDropout = 1,
		JoinRequest = 2,
		JoinCancel = 3,
		JoinReject = 4,
		JoinPermit = 5,
		FreeJoin = 6,
		Dropout = 7,
		ForceDropout = 8,
		GuildGrade = 9,
		Attendance = 10,
		Max = 11,
	}

	public enum eGuildPoint : int
	{
		// 길드 포인트 종류 디파인
		Adventure = 0,
		TabooTower = 1,
		StoryDungeon = 2,
		CollectingDungeon = 3,
		Arena = 4,
		GuildRace = 5,
		GuildMatchUpWeekdays = 6,
		GuildMatchUpWeekend = 7,
		ExamTower = 8,
		OrdealTower = 9,
		HonorTower = 10,
		Max = 11,
	}

	public enum eGuildPropertyLogType : int
	{
		// 길드 포인트 증가/감소 로그 종류 정의
		GuildLevelUp = 0,
		GuildBuffLevelUp = 1,
		GuildSkillSelect = 2,
		MemberPlayAdventure = 3,
		MemberPlayArena = 4,
		MemberPlayCollectingDungeon = 5,
		MemberPlayStoryDungeon = 6,
		MemberPlayTabooTower = 7,
		GuildRace = 8,
		GuildMatchUp = 9,
		MemberPlayExamTower = 10,
		MemberPlayOrdealTower = 11,
		MemberPlayHonorTower = 12,
		Max = 13,
	}

	public enum eGuildPropertyType : int
	{
		// 길드 재화 종류 디파인
		GuildPoint = 0,
		GuildPointUse = 1,
		Max = 2,
	}

	public enum eGuildRaceGrade : int
	{
		/// <summary>
		/// S is 0 and D is 4, so sorting by value puts S first.
		/// </summary>
		S = 0,
		A = 1,
		B = 2,
		C = 3,
		D = 4,
		Max = 5,
	}

	public enum eGuildSkill : int
	{
		// 길드 스킬 종류 정의
		INCEXPUP_Per = 0,
		INCGoldUP_Per = 1,
		INCSkillDropRateUP_Per = 2,
		INCItemDropRateUP_Per = 3,
		Max = 4,
	}

	public enum eGuildStatus : int
	{
		// 길드 스테이터스.
		Normal = 0,
		Destroy = 1,
        Max = 2,
	}

	public enum eItemDeckSlotType : int
	{
		// 스킬덱 슬롯 정의.
		ArcaneSword = 0,
		PsychicBow = 1,
		BlazePistol = 2,
		MentalStaff = 3,
		DualBlade = 4,
		EnergyGauntlet = 5,
		Helmet = 6,
		Armor = 7,
		Glove = 8,
		Accessories1 = 9,
		Accessories2 = 10,
		Accessories3 = 11,
		Accessories4 = 12,
		Max = 13,
	}

	public enum eItemEffectActiveType : int
	{
		// 아이템 효과발동 조건종류
		None = 0,
		Passive = 1,
		Hit = 2,
		HitEvasion = 3,
		HitBlock = 4,
		HitCritical = 5,
		Attacked = 6,
		AttackedBlock = 7,
		AttackedCritical = 8,
		HPDown = 9,
		HPUp = 10,
		DamageUp = 11,
		Kill = 12,
		BuffClear = 13,
		CoolDown = 14,
		Max = 15,
	}

	public enum eItemLogType : int
	{
		// 로그 종류 DataTable 정의.
		CharacterCreate = 0,
		GoodsBuy = 1,
		ReceiveMail = 2,
		Evolution = 3,
		Promotion = 4,
		Reinforce = 5,
		Sell = 6,
		Adventure = 7,
		CollectingDungeon = 8,
		StoryDungeon = 9,
		TabooTower = 10,
		Equip = 11,
		Unequip = 12,
		AllUnequip = 13,
		ExamTower = 14,
		OrdealTower = 15,
		HonorTower = 16,
		Max = 17,
	}

	public enum eItemMaterialType : int
	{
		// 아이템 재료 타입 DataTable 정의.
		Reinforce = 0,
		Evolution = 1,
		UltimateReinforce = 2,
		Max = 3,
	}

	public enum eItemSubOptionType : int
	{
		/// <summary>
		/// Values run from 0 to 15 without gaps, so Max (16) counts the members.
		/// </summary>
		WeaponAccuracy = 0,
		WeaponCritical = 1,
		WeaponCriticalDamage = 2,
		WeaponEffectAccuracy = 3,
		Accuracy = 4,
		Critical = 5,
		CriticalDamage = 6,
		EffectAccuracy = 7,
		Evasion = 8,
		Block = 9,
		EffectResist = 10,
		JusticeResist = 11,
		ProprietiesResist = 12,
		BenevolenceResist = 13,
		WisdomResist = 14,
		ItemEffect = 15,
		Max = 16,
	}

	public enum eItemType : int
	{
		// 아이템 종류 DataTable 정의.
		Weapon = 0,
		Armor = 1,
		Accessories = 2,
		Material = 3,
		Max = 4,
	}

	public enum eItemUnequipPriceType : int
	{
		// 스킬을 장착해제(한번에모두장착헤제)시샐 필요한 GoldPrice 종류.
		Weapon = 0,
		Armor = 1,
		Accessory = 2,
		Max = 3,
	}

	public enum eMailCategory : int
	{
		// 메일 카테고리.
		Normal = 0,
		Money = 1,
		Point = 2,
		Item = 3,
		Max = 4,
	}

	public enum eMailLogType : int
	{
		// 메일 로그 타입.
		ServiceReward = 0,
		Mission = 3,
		StoryGrid = 4,
		Tutorial = 5,
		ArenaBattleReward = 6,
		ArenaPlayReward = 7,
		DailyReward = 8,
		GuildAttendance = 9,
		Shop = 10,
		UserGift = 11,
		Receive = 12,
		ReceiveAll = 13,
		GoodsFunc = 14,
		Provide = 15,
		GuildRace = 16,
		RealTimeEvent = 17,
		GuildMatchUpDailyReward = 18,
		GuildMatchUpSeasonReward = 19,
		EventAttendance = 20,
		RecordReward = 21,
		Max = 22,
	}

	public enum eMailType : int
	{
		// 메일 타입.
		Normal = 0,
		Shop = 1,
		Max = 2,
	}

	public enum eMainWeapon : int
	{
		// 장착 무기 값 델.
		ArcaneSword = 0,
		PsychicBow = 1,
		BlazePistol = 2,
		MentalStaff = 3,
		Max = 4,
	}

	public enum eMarketType : int
	{
		// 설치하는 사이트 타입.
		AppleStore = 11,
		GoogleStore = 12,
		TStore = 13,
		OllehSStore = 14,
		OzStore = 15,
		SamsungStore = 16,
        KakaoStore = 24,
        Max = 99,
	}

	public enum eMaterialType : int
	{
		// 재료아이템 정의.
		MakingMaterial = 0,
		ReinforceMaterial = 1,
		EvolvementMaterial = 2,
		TranscendMaterial = 3,
		Max = 4,
	}

	public enum eMissionDateType : int
	{
		// 정의 날자.
		Sunday = 0,
		Monday = 1,
		Tuesday = 2,
		Wednesday = 3,
		Thursday = 4,
		Friday = 5,
		Saturday = 6,
		Everyday = 7,
		Odd = 8,
		Even = 9,
		Everyweek = 10,
		LifeTime = 11,
		Max = 12,
	}

	public enum eMissionLogType : int
	{
		// 미션 로그 타입.
		Process = 0,
		ReceiveReward = 1,
		Max = 2,
	}

	public enum eMissionType : int
	{
		// 미션 리스트 타입.
		Daily = 0,
		Weekly = 1,
		Hero = 2,
		Skill = 3,
		Item = 4,
		Social = 5,
		/// <summary>
		/// The bound here is spelled MAX, so code that looks up a member named Max will not find it
		/// in this enum.
		/// </summary>
		MAX = 6,
	}

	public enum eMoniteringPVP : int
	{
		// 유저 PvP 능력 치 타입 정의
		VictoryCount = 0,
		SuccessivevictoryCount = 1,
		Score = 2,
		PlayTime = 3,
		AttackPoint = 4,
		DefencePoint = 5,
		HealthPoint = 6,
		Max = 7,
	}

	public enum eMoniteringProperty : int
	{
		// 유저 재화 타입 정의.
		HardCash = 0,
		SoftCash = 1,
		Gold = 2,
		FriendshipPoint = 3,
		GuildPoint = 4,
		GuildContributePoint = 5,
		Max = 6,
	}

	public enum eMoniteringSearchTarget : int
	{
		// 검색 타겟정의
		UID = 0,
		NickName = 1,
		TOP = 2,
		Max = 3,
	}

	public enum eMoniteringUserStatus : int
	{
		// 유저 능력치 타입
		AttackPoint = 0,
		DefencePoint = 1,
		HealthPoint = 2,
		Max = 3,
	}

	public enum eOSType : int
	{
		// 설치하는 모바일플랫폼 타입.
		IOS = 1,
		Android = 2,
		Tizen = 3,
		Windows = 4,
        Max = 99,
	}

	public enum eOpenSlotTarget : int
	{
		//스킬덱 슬롯 오픈 기준
		SkillSlot = 0,
		Active = 1,
		Passive = 2,
		ItemSlot = 3,
		ArcaneSword = 4,
		PsychicBow = 5,
		BlazePistol = 6,
		MentalStaff = 7,
		DualBlade = 8,
		EnergyGauntlet = 9,
		Helmet = 10,
		Armor = 11,
		Glove = 12,
		Accessories1 = 13,
		Accessories2 = 14,
		Accessories3 = 15,
		Accessories4 = 16,
		Max = 17,
	}

	public enum eOpenSlotType : int
	{
		// 덱슬 롯 종류.
		SkillDeck = 0,
		ItemDeck = 1,
		Max = 2,
	}

	public enum ePlacementInfoGroupType : int
	{
		// 몬스터 그룹 정보
		Normal = 0,
		Boss = 1,
		Max = 2,
	}

	public enum ePlatformType : int
	{
		// 설치되는 플랫폼 종류
		Kakao = 1,
		Line = 2,
		Band = 3,
		Facebook = 4,
		Guest = 5,
		GameCenter = 6,
		GooglePlus = 7,
        Max = 99,
	}

	public enum ePriceType : int
	{
		// 가격 타입 정의
		Gold = 0,
		Cash = 1,
		Max = 2,
	}

	public enum ePropertyLogType : int
	{
		// 로그 종류 DataTable 정의.
		SkillStorageExtend = 0,
		ItemStorageExtend = 1,
		SkillSell = 2,
		SkillReinforce = 3,
		SkillCraft = 4,
		SkillEvolution = 5,
		SkillSynthesis = 6,
		SkillTranscend = 7,
		SkillUltimateReinforce = 8,
		ItemSell = 9,
		ItemReinforce = 10,
		ItemEvolution = 11,
		ItemPromotion = 12,
		GoodsBuy = 13,
		CostumeBuy = 14,
		MailReceive = 15,
		MailReceiveAll = 16,
		AdventureStart = 17,
		AdventureStop = 18,
		CollectingDungeonStart = 19,
		CollectingDungeonStop = 20,
		StoryDungeonStart = 21,
		StoryDungeonStop = 22,
		TabooTowerStart = 23,
		TabooTowerStop = 24,
		ArenaStart = 25,
		GuildRaceStart = 26,
		GuildRaceStop = 27,
		CharacterRevival = 28,
		CharacterCreate = 29,
		CharacterTalentReset = 30,
		NickNameUpdate = 31,
		GuildCreate = 32,
		GuildBuff = 33,
		GuildMatchUpStop = 34,
		CSTOOL = 35,
		SkillReSynthesis = 36,
		ExamTowerStart = 37,
		ExamTowerStop = 38,
		OrdealTowerStart = 39,
		OrdealTowerStop = 40,
		HonorTowerStart = 41,
		HonorTowerStop = 42,
		Max = 999,
	}

	public enum ePushAlarm : int
	{
		// 푸쉬 알람 상태정의.
		Deny = 0,
		OnlyNight = 1,
		OnlyDay = 2,
		Always = 3,
		Max = 4,
	}

	public enum eQuestProgressGroup : int
	{
		// 퀘스트 타입 그룹
		MonsterKill = 0,
		Clear_Zone = 1,
		Clear_Stage = 2,
		Reainforece_Skill = 3,
		Reainforece_Item = 4,
		RandomBox = 5,
		UsePower = 6,
		CharacterLevel = 7,
		SkillLevel = 8,
		Gold = 9,
		SkillCount = 10,
		ItemCount = 11,
		UseCount = 12,
		Login = 13,
		Receive = 14,
		Send = 15,
		Compose = 16,
		Evolution = 17,
		Transcend = 18,
		GoodsBuy = 19,
		UseItem = 20,
		GuildAttendance = 21,
		Win = 22,
		MissionComplete = 23,
		Join_StoryDungeon = 24,
		Join_CollectingDungeon = 25,
		View = 26,
		OverScore = 27,
		OverReinforce = 28,
		GetStar = 29,
		Max = 30,
	}

	public enum eQuestProgressType : int
	{
		// Quest 종류.
		All_MonsterKill = 0,
		Target_MonsterKill = 1,
		All_ZoneClear = 2,
		Target_ZoneClear = 3,
		EasyAll_ZoneClear = 4,
		NormalAll_ZoneClear = 5,
		HardAll_ZoneClear = 6,
		All_StageClear = 7,
		Target_StageClear = 8,
		Skill_ReainforceCont = 9,
		Item_ReainforceCont = 10,
		Skill_RandomBoxCount = 11,
		Item_RandomBoxCount = 12,
		Use_AdventurePowerCount = 13,
		Use_ArenaPowerCount = 14,
		Use_InfiniteTowerPowerCount = 15,
		Reach_CharLV = 16,
		Reach_SkillLV = 17,
		Saving_GoldCount = 18,
		Collect_SkillCount = 19,
		Use_FriendChar = 20,
		Login_Count = 21,
		Saving_FriendShipPowerCount = 22,
		Give_FriendShipPowerCount = 23,
		MissionSet_Complete = 24,
		Skill_ReainforceSuccessCont = 25,
		Item_ReainforceSuccessCont = 26,
		Collect_ItemCount = 27,
		Skill_ComposeCount = 28,
		Skill_EvolutionCount = 29,
		Skill_TranscendCount = 30,
		Item_ComposeCount = 31,
		Item_EvolutionCount = 32,
		Target_GoodsBuy = 33,
		Buying_GoodsCount = 34,
		Use_ItemCount = 35,
        Guild_AttendanceCount = 36,
        Win_ArenaCount = 37,
		StraightWin_ArenaCount = 38,
		Mission_CompleteCount = 39,
		All_StoryDungeonJoin = 40,
		All_CollectingDungeonJoin = 41,
		View_Story = 42,
		View_Tagetstory = 43,
		Clear_DailyMission = 44,
		Join_GuildRace = 45,
		Over_GuildRacePoint = 46,
		Join_GuildMatch = 47,
		Win_GuildMatch = 48,
		Over_GuildMatchHonor = 49,
		Over_ArenaPoint = 50,
		OverReinforce_Skill = 51,
		Get_Stagestar = 52,
		Max = 53,
	}

	public enum eQuestRepeatType : int
	{
		// Quest 반복 설정 타입.
		Once = 0,
		Loop = 1,
		Max = 2,
	}

	public enum eQuestion : int
	{
		// 질문.
		Yes = 0,
		No = 1,
		Max = 2,
	}

	public enum eRecordDataType : int
	{
		SkillInfo = 0,
		ItemInfo = 1,
		Max = 2,
	}

	public enum eRecordRewardType : int
	{
		Normal = 0,
		Group = 1,
		Max = 2,
	}

	public enum eReinforceType : int
	{
		Normal = 0,
		UltimateReinforce = 1,
		Max = 2,
	}

	public enum eReleaseType : int
	{
		// 무기 레벨리미트 해방.
		Possible = 0,
		ImPossible = 1,
		Max = 2,
	}

	public enum eRewardType : int
	{
		// 보상 종류 DataTable 정의.
		Gold = 0,
		Cash = 1,
		FriendshipPoint = 2,
		SkillSelectBox = 3,
		SkillRandomBox = 4,
		SkillFixed = 5,
		ItemRandomBox = 6,
		ItemFixed = 7,
		AdventurePower = 8,
		ArenaPower = 9,
		GuildRacePower = 10,
		GuildMatchUpPower = 11,
		DungeonPower = 12,
		ContributePoint = 13,
		Max = 14,
	}

	public enum eScheduleState : int
	{
		// 스케줄 상태.
		NotExecute = 0,
		NotCompleted = 1,
		Completed = 2,
	}

	public enum eShardingDBConfigInfoType : int
	{
		/// <summary>
		/// Each database has a read entry at an even value and its write entry at the next odd
		/// value. So value / 2 gives the pair (Account 0 through GuildLog 4) and value % 2 picks
		/// read (0) or write (1). For example, GuildWrite is 5: 5 / 2 = 2 and 5 % 2 = 1.
		/// </summary>
		AccountReadDBConfigurationInfo = 0,
		AccountWriteDBConfigurationInfo = 1,
		GameReadDBConfigurationInfo = 2,
		GameWriteDBConfigurationInfo = 3,
		GuildReadDBConfigurationInfo = 4,
		GuildWriteDBConfigurationInfo = 5,
		LogReadDBConfigurationInfo = 6,
		LogWriteDBConfigurationInfo = 7,
		GuildLogReadDBConfigurationInfo = 8,
		GuildLogWriteDBConfigurationInfo = 9,
		Max = 10,
	}

	public enum eShardingDatabaseNameType : int
	{
		/// <summary>
		/// These numbers do not line up with the pairs in eShardingDBConfigInfoType.
		/// AccountDatabase is 1 here while the Account pair is 0, and the Redis entries sit between
		/// the databases.
		/// </summary>
		GameRedis = 0,
		AccountDatabase = 1,
		GameDatabase = 2,
		GuildRedis = 3,
		GuildDatabase = 4,
		LogDatabase = 5,
        GuildLogDatabase = 6,
        Max = 7,
	}

	public enum eShardingRedisConfigInfoType : int
	{
		AccountDataRedisInfo = 0,
		GuildRaceSystemRedisInfo = 1,
		GuildRankSystemRedisInfo = 2,
		GuildMatchUpRedisInfo = 3,
		Max = 4,
	}

	public enum eSkillActionSequence : int
	{
		Act01 = 0,
		Act02 = 1,
		Act03 = 2,
		Max = 3,
	}

	public enum eSkillAttribute : int
	{
		// 스킬 속성.
		NormalAttack = 0,
		Skill = 1,
		Max = 2,
	}

	public enum eSkillLogType : int
	{
		// 로그 종류 DataTable 정의.
		CharacterCreate = 0,
		GoodsBuy = 1,
		ReceiveMail = 2,
		Craft = 3,
		Evolution = 4,
		Reinforce = 5,
		Sell = 6,
		Synthesis = 7,
		Transcend = 8,
		UltimateReinfoce = 9,
		Adventure = 10,
		CollectingDungeon = 11,
		StoryDungeon = 12,
		TabooTower = 13,
		Equip = 14,
		Unequip = 15,
		Move = 16,
		AllUnequip = 17,
		ReSynthesis = 18,
		ExamTower = 19,
		OrdealTower = 20,
		HonorTower = 21,
		Max = 22,
	}

	public enum eSkillPassiveSequence : int
	{
		Passive01 = 0,
		Passive02 = 1,
		Passive03 = 2,
		Max = 3,
	}

	public enum eSkillTargetType : int
	{
		// 스킬 타겟팅 타입.
		NoneTarget = 0,
		Target = 1,
		Max = 2,
	}

	public enum eSkillUseType : int
	{
		// 스킬 사용 타입.
		Passive = 0,
		Active = 1,
		Material = 2,
		Max = 3,
	}

	public enum eSlotUpdateType : int
	{
		Inserted = 0,
		Updated = 1,
		Deleted = 2,
		Max = 3,
	}

	public enum eSpellApply : int
	{
		// 발동 스펠.
		Equip = 0,
		ActiveSkill = 1,
		PassiveSkill = 2,
		Max = 3,
	}

	public enum eSpellApplyTarget : int
	{
		// 발동 스킬 효과대상.
		None = 0,
		Player = 1,
		Enemy = 2,
		Friendly = 3,
		Attacker = 4,
		Max = 5,
	}

	public enum eSpellAreaTarget : int
	{
		Player = 0,
		Target = 1,
		Ground = 2,
		Max = 3,
	}

	public enum eSpellAreaType : int
	{
		Target = 0,
		Circle = 1,
		Square = 2,
		Max = 3,
	}

	public enum eSpellCategoryType : int
	{
		// 스펠 max count 카테고리 타입. 최대 20개.
		DD = 0,
		DOT = 1,
		DDT = 2,
		NoAction = 3,
		LimitAction = 4,
		Weaken = 5,
		Restriction = 6,
		DH = 7,
		HOT = 8,
		Preserve = 9,
		Strong = 10,
		Special = 11,
		ClearBUF = 12,
		ClearDEB = 13,
		Smove = 14,
		CoolD = 15,
		Summon = 16,
		Max = 17,
	}

	public enum eSpellDamage : int
	{
		ArmorPenetration = 0,
		ShieldPenetration = 1,
		EnemyHPLessCritical = 2,
		SelfHPLessCritical = 3,
		SleepCritical = 4,
		DebuffCount = 5,
		Max = 6,
	}

	public enum eSpellEffect : int
	{
		// 스펠 긍정적 부정적 속성.
		Benefical = 0,
		Harm = 1,
		Max = 2,
	}

	public enum eSpellUseType : int
	{
		Main = 0,
		Sub = 1,
		Max = 2,
	}

	public enum eStagePowerLogType : int
	{
		Use = 0,
		MailReceiveCharge = 1,
		GoodsBuyCharge = 2,
		StageStopCheck = 3,
		CS = 4,
		Max = 5,
	}

	public enum eStorageSlotType : int
	{
		// 창고 슬롯 타입 정의.
		Item = 0,
		Skill = 1,
		Max = 2,
	}

	public enum eTalentType : int
	{
		// 특성 분류 정의.
		NormalTalent = 0,
		MatchUpTalent = 1,
		Max = 2,
	}

	public enum eTargetAttribute : int
	{
		// 타겟 속성.
		Enemy = 0,
		Friendly = 1,
		Max = 2,
	}

	public enum eTutorialActiveType : int
	{
		// 튜토리얼 발동 조건 항목 정정.
		First_Visit_Lobby = 0,
		First_Visit_Adventure_Main = 1,
		First_Visit_Dungeon_Main = 2,
		First_Visit_StoryDungeon_Main = 3,
		First_Visit_CollectingDungeon_Main = 4,
		First_Visit_TabooTower_Main = 5,
		First_Visit_PvP_Main = 6,
		First_Visit_Arena_Main = 7,
		First_Visit_GuildRace_Main = 8,
		First_Visit_GuildMatchUpWeekdays_Main = 9,
		First_Visit_CharacterTalent_Main = 10,
		First_Visit_SkillSynthetic_Main = 11,
		First_Visit_Mission_Main = 12,
		First_Death_StoryDungeon = 13,
		First_Get_Skill = 14,
		First_Get_Skill_MakingMaterial = 15,
		First_Get_Skill_EvolvementMaterial = 16,
		First_View_StoryCartoon = 17,
		Visit_Lobby_Stage_Clear = 18,
		Visit_Lobby_Quest_Complete_Count = 19,
		Visit_Lobby_Get_Mail_Count = 20,
		Get_Skill_MaxReinforce_Count = 21,
		Get_TargetSkill = 22,
		TargetSkill_MaxStackCount = 23,
		Character_Death_Count = 24,
		Quest_Complete_Count = 25,
		Target_Quest_Complete = 26,
		Character_Lv_Arrive = 27,
		Target_Stage_BattleStart = 28,
		Target_Stage_Clear = 29,
		NexStep_Panel_Move = 30,
		Loop_First_Skill_MaxLv = 31,
		Loop_Skill_MaxLv = 32,
		Loop_Skill_MaxLv_Multi = 33,
		Mail_Reward_Target_Skill = 34,
		Mail_Reward_Target_Item = 35,
		Insert_Target_Skill = 36,
		Insert_Target_Skill_A1 = 37,
		Insert_Target_Skill_A2 = 38,
		Insert_Target_Skill_A3 = 39,
		Insert_Target_Skill_A4 = 40,
		Insert_Target_Skill_A5 = 41,
		Insert_Target_Skill_A6 = 42,
		Insert_Target_Skill_P1 = 43,
		Insert_Target_Skill_P2 = 44,
		Insert_Target_Skill_P3 = 45,
		StoryCutScene_Read_Out = 46,
		Max = 47,
	}

	public enum eTutorialForceCompleteType : int
	{
		// 튜토리얼 강제 완료 완료 항목 정의.
		Character_Lv_Over = 0,
		Max = 1,
	}

	public enum eTutorialType : int
	{
		Once = 0,
		Loop = 1,
		Max = 2,
	}

	public enum eTutorialUpdateType : int
	{
		// 튜토리얼 업데이트 타입
		AchieveHide = 0,
		AchievePopup = 1,
		CloseReaction = 2,
		FuncReaction = 3,
		Max = 4,
	}

	public enum eUsingWeapon : int
	{
		// 캐릭터 사용 무기.
		DualBlade = 0,
		ArcaneSword = 1,
		PsychicBow = 2,
		MentalStaff = 3,
		BlazePistol = 4,
		EnergyGauntlet = 5,
		Max = 6,
	}

	public enum eWeaponGroup : int
	{
		/// <summary>
		/// These group names match the four resist members of eItemSubOptionType but in a different
		/// order. Those run Justice 11, Proprieties 12, Benevolence 13 and Wisdom 14, so a group
		/// value plus a fixed offset does not give its resist.
		/// </summary>
		Benevolence = 0,
		Justice = 1,
		Proprieties = 2,
		Wisdom = 3,
		Max = 4,
	}

	public enum eWeaponSubOptionType : int
	{
		/// <summary>
		/// These four values equal the first four members of eItemSubOptionType, WeaponAccuracy
		/// through WeaponEffectAccuracy, so casting between the two enums holds only for 0 to 3.
		/// </summary>
		Weapon_Accuracy = 0,
		Weapon_Critical = 1,
		Weapon_Critical_Damage = 2,
		Weapon_Effect_Accuracy = 3,
		Max = 4,
	}
}
