/*
 * Declares the game's shared enumerations for scenes, UI panels and popups, skills, items,
 * records, stages, tutorials, sound and shop options; none of them carries behaviour. Most end in
 * a Max member that, where members count up from 0 without gaps, equals the number of real
 * members, so it can size arrays or bound loops. Several begin with None or Disable at -1 so a
 * "nothing chosen" value sits outside the 0 to Max-1 range. Values are implicit in most enums, so
 * inserting or reordering a member changes the integer of every member after it.
 */
using System.Collections;
using System.Collections.Generic;
using DORTATIA;

namespace DORTATIA
{
	public enum ePacketDataLoad
	{
		SkillStorage,
		ItemStorage,
		StageData,
		StageConstrain,
		StoryGrid,
		Costume,
		GuildSkill,
		Max
	}

	/// <summary>
	/// Slot1 to Slot3 are 0 to 2 and Max is 3, so an array sized by Max holds exactly one entry per
	/// slot.
	/// </summary>
	public enum ePassiveSkillSlot
	{
		Slot1,
		Slot2,
		Slot3,
		Max
	}

	/// <summary>
	/// The first four members share values 0 to 3 with ClientMajor to ClientPatch of
	/// ePatchVersionTableTag_PatchVersion, and PatchVersionList and PatchSize are both 4, so a cast
	/// between the two enums maps these members by position.
	/// </summary>
	public enum ePatchVersionTableTag
	{
		CurrentClientMajor	,
		CurrentClientMiddle	,
		CurrentClientMinor	,
		CurrentClientPatch	,
		PatchVersionList	,
		Max
	}
	
	public enum ePatchVersionTableTag_PatchVersion
	{	
		ClientMajor		,	
		ClientMiddle	,	
		ClientMinor		,	
		ClientPatch		,	
		PatchSize		,	
		Max
	}

	public enum ePlatform433Noti
	{
		None,
		Event,
		Noti,
		Board,
		Max
	}
	/// <summary>
	/// Explicit values 0 to 3 keep each package's number fixed even if members are reordered; Max
	/// follows at 4.
	/// </summary>
	public enum ePopupPacakge
	{
		Package_1 = 0,
		Package_2 = 1,
		TargetSale = 2,
		Condition = 3,
		Max
	}
	public enum ePvPMain
	{
		Arean,
		Siege,
		GuildMatchUp,
		Max
	}
	public enum eRealTimeEventSyncMinute
	{
		MinMinute,
		MaxMinute,
		Max,
	}
	public enum eRecordItemCategory
	{
		Special1									= 0	, 
		Special2									= 1	,
		Weapon										= 2	,
		Armor										= 3	,
		Accessories									= 4	,
		Material									= 5	,
		Max
	}

	/// <summary>
	/// Sub-categories are grouped by the eRecordItemCategory prefix in blocks of unequal size:
	/// Special1 0-3, Special2 4-7, Weapon 8-13, Armor 14-16, Accessories 17-20 and Material 21-22,
	/// with Max at 23. Because of this, a category's first sub-category cannot be found with a
	/// fixed stride.
	/// </summary>
	public enum eRecordItemSubCategory
	{
		Special1_All								= 0	, 
		Special1_Weapon								= 1	, 
		Special1_Armor								= 2	, 
		Special1_Accessory							= 3	, 
		Special2_All								= 4	, 
		Special2_Weapon								= 5	, 
		Special2_Armor								= 6	, 
		Special2_Accessory							= 7	, 
		Weapon_ArcaneSword							= 8	, 
		Weapon_PsychicBow							= 9	, 
		Weapon_BlazePistol							= 10, 
		Weapon_MentalStaff							= 11, 
		Weapon_DualBlade							= 12, 
		Weapon_EnergyGauntlet						= 13, 
		Armor_Helmet								= 14, 
		Armor_Armor									= 15, 
		Armor_Glove									= 16, 
		Accessories_Accessories1					= 17, 
		Accessories_Accessories2					= 18, 
		Accessories_Accessories3					= 19, 
		Accessories_Accessories4					= 20, 
		Material_All								= 21, 
		Material_Reinforce							= 22, 
		Max
	}

	public enum eRecordRewardCategory
	{
		All											= 0	,	
		Processing									= 1	,	
		Complete									= 2	,	
		Max
	}

	public enum eRecordSkillCategory
	{
		Special1									= 0	, 
		Special2									= 1	,
		Normal1										= 2	,
		Normal2										= 3	,
		Normal3										= 4	,
		Max
	}

	/// <summary>
	/// Blocks run Special1 0-6, Special2 7-13, Normal1 14-19, Normal2 20-26 and Normal3 27-29, with
	/// Max at 30. Normal1 has no _All member while the other groups do, so the blocks hold 7, 7, 6,
	/// 7 and 3 members.
	/// </summary>
	public enum eRecordSkillSubCategory
	{
		Special1_All								= 0	, 
		Special1_ArcaneSword						= 1	, 
		Special1_PsychicBow							= 2	, 
		Special1_BlazePistol						= 3	, 
		Special1_MentalStaff						= 4	, 
		Special1_DualBlade							= 5	, 
		Special1_EnergyGauntlet						= 6	, 
		Special2_All								= 7	, 
		Special2_ArcaneSword						= 8	, 
		Special2_PsychicBow							= 9	, 
		Special2_BlazePistol						= 10, 
		Special2_MentalStaff						= 11, 
		Special2_DualBlade							= 12, 
		Special2_EnergyGauntlet						= 13, 
		Normal1_ArcaneSword							= 14, 
		Normal1_PsychicBow							= 15, 
		Normal1_BlazePistol							= 16, 
		Normal1_MentalStaff							= 17, 
		Normal1_DualBlade							= 18, 
		Normal1_EnergyGauntlet						= 19, 
		Normal2_All									= 20, 
		Normal2_ArcaneSword							= 21, 
		Normal2_PsychicBow							= 22, 
		Normal2_BlazePistol							= 23, 
		Normal2_MentalStaff							= 24, 
		Normal2_DualBlade							= 25, 
		Normal2_EnergyGauntlet						= 26, 
		Normal3_All									= 27, 
		Normal3_EvolvementMaterial					= 28, 
		Normal3_MakingMaterial						= 29, 
		Max
	}

	public enum eRecordType
	{
		Skill, 
		Item,
		Max
	}
	
	public enum eReviewPopupState
	{
		Primary,
		Secondary,
		Complete,
		Max,
    }

	public enum eRewardConfirmType
	{
		MailOne,
		MailList,
		Arena,
		GuildAttendance,
		GuildBuff,
		Max
	}

	/// <summary>
	/// None at -1 leaves Logo at 0, so default(eSceneType) and an unset field read as Logo, not
	/// None. Max is 7, the count of scenes from Logo through Battle.
	/// </summary>
	public enum eSceneType
	{
		None = -1,
		Logo,
		Start,
		CharacterCreate,
		Lobby,
		CutScene,
		Loading,
		Battle,
		Max
	}

	public enum eShopBuff
	{
		AOS_DailyMail,
		IOS_DailyMail,
		AddExp_50,
		AddExp_100,
		AddGold_50,
		AddGold_100,
		GachaDiscount,
		Max,
	}

	public enum eShopPopup
	{
		Queue,
		Daily,
		Max
	}

	public enum eShopPopupShow
	{
		LobbyPopup,
		TargetSale,
		Max,
	}

	public enum eShopTodaySkip
	{
		CheckTime,
		CheckState,
		Max,
	}

	public enum eSkillCategory
	{
		All,
		Active,
		Passive	,	
		Material	,	
		Max	,	
	}

	public enum eSkillCharacterRank
	{
		Norank		,	
		Normal		,	
		Boss		,	
		Hero		,	
		Main		,
		God			,
		Max
	}

	/// <summary>
	/// This enum has no Max. Sell to UltimateReinforce run 0 to 6, and default(eSkillConfirmPopup)
	/// is Sell rather than None.
	/// </summary>
	public enum eSkillConfirmPopup
	{
		None = -1				,	// no popup chosen yet (UIPopup_SkillReinforce)
		Sell					,
		Craft					,
		Reinforce				,
		Synthesis				,
		Evolution				,
		Transcend				,
		UltimateReinforce		,
	}

	public enum eSkillCoverType
	{
		Normal	,	
		Special	,	
		Max,
	}

	/// <summary>
	/// Equip is pinned at 0 after None, so Lock ends at 12 and Max at 13; the default value is
	/// Equip.
	/// </summary>
	public enum eSkillDetailBtnState
	{
		None				= -1	,	
		Equip				= 0		,	
		Unequip					,	
		Move					,	
		AllUnequip				,	
		Reinforce					,	
		Systhesis					,	
		Evolution					,	
		Transcend					,	
		UltimateReinforce			,	
		Sell						,	
		Close						,
		Craft						,
		Lock						,
		Max			,
	}


	public enum eSkillEntrySelect
	{
		None = -1,
		SlotActive,
		SlotPassive,
		Entity,
	}

	/// <summary>
	/// Lock is 0, Empty 1 and Equip 2, so an unassigned slot state reads as Lock, not None.
	/// </summary>
	public enum eSkillSlotState
	{
		None			= -1,	
		Lock			= 0	,	
		Empty					,	
		Equip					,	
	}

	public enum eSkillSlotType
	{
		Active		,	
		Passive		,	
		Max
	}
	
	/// <summary>
	/// The members after All follow eWeaponType's order but sit one higher, for example DualBlade
	/// is 5 here and 4 in eWeaponType, so a direct cast between the two lands one weapon off.
	/// </summary>
	public enum eSkillSubCategory_Active
	{
		All				= 0,	
		ArcaneSword			,	
		PsychicBow			,	
		BlazePistol			,	
		MentalStaff			,	
		DualBlade			,	
		EnergyGauntlet		,	
		Max						,	
	}

	/// <summary>
	/// Same names and values as eSkillSubCategory_Active, All 0 through EnergyGauntlet 6 and Max 7.
	/// </summary>
	public enum eSkillSubCategory_All
	{
		All				= 0,	
		ArcaneSword			,	
		PsychicBow			,	
		BlazePistol			,	
		MentalStaff			,	
		DualBlade			,	
		EnergyGauntlet		,	
		Max						,	
	}

	public enum eSkillSubCategory_Material
	{
		All				= 0,	
		Evolvement			,	
		Making				,	
		Reinforce			,	
		Transcend			,	
		Max						,	
	}

	/// <summary>
	/// Same names and values as eSkillSubCategory_Active, so the same one-off shift against
	/// eWeaponType applies.
	/// </summary>
	public enum eSkillSubCategory_Passive
	{
		All				= 0,	
		ArcaneSword			,	
		PsychicBow			,	
		BlazePistol			,	
		MentalStaff			,	
		DualBlade			,	
		EnergyGauntlet		,
		Max						,	
	}

	/// <summary>
	/// This enum has no Max. Values 0 to 8 line up by position with eSkillDetailBtnState (Change
	/// against Move at 2), but from 9 on they differ: Awaken is 9 and Craft is 10 here, while Sell
	/// is 9 and Craft is 11 there.
	/// </summary>
	public enum eSkillTaskState				
	{
		None					= -1	,	
		Equip					= 0		,	
		Unequip						,	
		Change						,	
		AllUnequip					,	
		Reinforce					,	
		Synthesis					,	
		Evolution					,	
		Transcend					,	
		UltimateReinforce			,	
		Awaken						,
		Craft						,
	}

	/// <summary>
	/// Desc is 0, so a default or unset sort order is descending.
	/// </summary>
	public enum eSortOrderType
	{
		Desc		,	
		Asc			,	
		Max
	}
	public enum eSoundFadeState
	{
		None,
		FadingOut,
		FadingIn,
	}

	public enum eSoundLayerType
	{
		Static,
		Destroyable,
		Max,
	}

	public enum eSoundLoopType
	{
		None = 0,
		Loop,
		Max,
	}

	public enum eSoundUseType
	{
		BGM = 0,
		Sfx,
		Spot, 
		Max,
	}
	
	public enum eStageConstraint
	{
		StoryDungeon,
		TabooTower,
		CollectingDungeon,
		Max
	}

	public enum eStageDifficulty
	{
		Easy			,	
		Normal			,	
		Hard			,	
		VeryHard		,	
		Max
	}

	public enum eStageGrade
	{
		Bronze		,	
		Silver		,	
		Gold		,	
		Max
	}

	/// <summary>
	/// None is pinned at 0, so it is also the default value.
	/// </summary>
	public enum eStageQuit
	{
		None			= 0	,	
		Quit					,	
		Tutorial				,
		Pause_Lobby				,
		Pause_Contents			,
		Max
	}

	public enum eStageResultClearStateBtn
	{
		Lobby			,	
		Stage			,	
		QuickStart		,
		Restart			,
		NextStage		,   
		Max
	}

	/// <summary>
	/// StoryDungeon, TabooTower and Collecting are 1, 2 and 3 here but 0, 1 and 2 in
	/// eStageConstraint, so casting one enum to the other shifts by one.
	/// </summary>
	public enum eStageStopPacket
	{
		Adventure		,		// 일반모험,
		StoryDungeon	,		// 전설 던전,
		TabooTower		,		// 금지된 탑,
		Collecting		,		// 수집 던전,
		ExamTower		,		// 시련의 탑,
		OrdealTower		,		// 혹독한 연단,
		Max
	}

	/// <summary>
	/// Act01 starts at 1, so the acts are 1 to 4. Max is set to 4 explicitly and shares its value
	/// with Act04; it equals the act count rather than one past the last act, and a 4 converted
	/// back to a name may read as either.
	/// </summary>
	public enum eStoryActType
	{
		Act01		= 1,	
		Act02		,	
		Act03		,	
		Act04		,	
		Max			= 4
	}

	public enum eStoryChapterState
	{
		Disable	= 0		,   
		Reward				,   
		Story				,   
		Replay				,   
		Max
	}

	public enum eStoryDungeonDifficulty
	{
		Easy,
		Normal,
		Hard,
		VeryHard,
		Max,
	}

	public enum eStrategy
	{
		Attack	= 0	,	
		Defence		,				
		Max
	}

	/// <summary>
	/// Declared order gives Buttom 0, Top 1 and Mid 2, so by value Mid sorts after Top.
	/// </summary>
	public enum eTabooTowerState
	{
		Buttom	,
		Top		,
		Mid		,
		Max
	}

	public enum eTargetType
	{
		Player,	// 플레이어
		Opponent,	// 상대 - AI 
		Max
	}

	public enum eTopMenuButton
	{
		Mail			,		// 우편
		Chat				,		// 채팅
		Setting				,		// 설정
		StagePower			,		// 스테미너
		Gold				,		// 골드
		Cash				,		// 캐시
		Max
	}

	public enum eTopMenuEffect
	{
		StagePower			,		// 스테미너
		Gold				,		// 골드
		Cash				,		// 캐시
		FriendShipPoint		,		// 우정포인트
		Max
	}

	public enum eTopMenuMoney
	{
		Gold				,		// 골드
		Cash				,		// 캐시
		FriendShip			,		// 우정포인트
		Max
	}

	public enum eTopMenuType
	{
		Main				,	//  메인메뉴
		Sub					,	//  서브메뉴
		Max
	}

	public enum eTowerStartIndex
	{
		Zone		,
		Stage		,
		Floor		,
		Max
	}


	/// <summary>
	/// All values are implicit from 0, for example First_Visit_Lobby is 0 and Target_Stage_Clear is
	/// 16. A member inserted mid-list renumbers everything below it, including the
	/// Insert_Target_Skill run.
	/// </summary>
	public enum eTutorial_Active
	{
		First_Visit_Lobby = 0,
		First_Visit_Adventure_Main,
		First_Visit_StoryDungeon_Main,
		First_Visit_TabooTower_Main,
		First_Visit_CollectingDungeon_Main,
		First_Visit_Arena_Main,
		First_Visit_GuildRace_Main,
		First_Visit_GuildMatchUpWeekdays_Main,
		First_Visit_CharacterTalent_Main,
		First_Visit_Mission_Main,
		First_Visit_SkillSynthetic_Main,
		First_Get_Skill,
		First_Get_Skill_MakingMaterial,
		First_Get_Skill_EvolvementMaterial,
		First_Death_StoryDungeon,

		Visit_Lobby_Stage_Clear,	// 스테이지(메인 스토리 던전) 클리어 시 로비 방문
		Target_Stage_Clear,			// 지정 스테이지 클리어 시 튜토리얼 발생 
		Target_Stage_BattleStart,	// 지정 스테이지 진입 시 튜토리얼 발생
		Target_Quest_Complete,		// 지정 미션 클리어 시 튜토리얼 발생
		Visit_Lobby_Quest_Complete_Count,
		Visit_Lobby_Get_Mail_Count,
		Get_Skill_MaxReinforce_Count,
		Character_Lv_Arrive,
		Mail_Reward_Target_Skill,
		Mail_Reward_Target_Item,
		Insert_Target_Skill,		// 삽입된 스킬에 따른 튜토리얼 발생
		Insert_Target_Skill_A1,
		Insert_Target_Skill_A2,
		Insert_Target_Skill_A3,
		Insert_Target_Skill_A4,
		Insert_Target_Skill_A5,
		Insert_Target_Skill_A6,
		Insert_Target_Skill_P1,
		Insert_Target_Skill_P2,
		Insert_Target_Skill_P3,
		StoryCutScene_Read_Out,
		Character_Death_Count,		// 캐릭터 사망 시

		NexStep_Panel_Move,	// 다음 단계로 넘어갈 때 튜토리얼 발생 

		Loop_First_Skill_MaxLv,
		Loop_Skill_MaxLv,
		Loop_Skill_MaxLv_Multi,

		Max,
	}

	/// <summary>
	/// Values run from StageClear 0 to StoryCutSceneReadOut 11, with Max at 12. They have no
	/// numeric match with eTutorial_Active: StageClear is 0 here, while Target_Stage_Clear is 16
	/// there.
	/// </summary>
	public enum eTutorial_ActiveValue
	{
		StageClear = 0,
		BattleStartVisit,		// 스테이지 분류 하여 체크

			// 미션 클리어 할 때, 
		MissionComplete,
		MissionCompleteCount,

		MailCount,

		SkillMaxReinforceCount,

		CharterLevelArrive,

		CharacterDeathCount,

		MailRewardTargetSkill,
		MailRewardTargetItem,

		InsertTargetSkill,
		StoryCutSceneReadOut,
		Max
	}

	public enum eTutorial_Count
	{
		Once,
		Loop,
		Max
	}

	public enum eTutorial_ForceComplete
	{	
		Character_Lv_Over,
		Max,
	}

	public enum eTutorial_FuncBtn
	{
		Panel_Move = 0,
		Next_Step,
		End_Step,
		Help_Page,
		Web_Move,
		Max
	}

	/// <summary>
	/// The Easy, Normal and Hard blocks for stages 1 to 6 start at 23, 29 and 35, six apart, but
	/// Normal_7 (41) and Hard_7 (42) follow Hard_6. Offset arithmetic such as Normal_1 + 6
	/// therefore reaches Hard_1, not Normal_7.
	/// </summary>
	public enum eTutorial_MovePanel
	{
		Lobby,
		CutScene,

		Adventure_Main,
		Dungeon_Main,
		StoryDungeon_Main,
		TabooTower_Main,
		CollectingDungeon_Main,
		ExamTower,
		OrdealTower,
		HonorTower,
		PvP_Main,
		Arena_Main,

		Skill_Main,

		Item_Main,
		Mail_Main,
		Mail_Goods,
		Mail_Point,
		Mail_Gacha,

		CharacterTalent_Main,

		Mission_Daily,
		Mission_Weekly,
		Mission_Lifetime,

		Shop_Skill,

		Adventure_Main_Esay_1,
		Adventure_Main_Esay_2,
		Adventure_Main_Esay_3,
		Adventure_Main_Esay_4,
		Adventure_Main_Esay_5,
		Adventure_Main_Esay_6,
		Adventure_Main_Normal_1,
		Adventure_Main_Normal_2,
		Adventure_Main_Normal_3,
		Adventure_Main_Normal_4,
		Adventure_Main_Normal_5,
		Adventure_Main_Normal_6,
		Adventure_Main_Hard_1,
		Adventure_Main_Hard_2,
		Adventure_Main_Hard_3,
		Adventure_Main_Hard_4,
		Adventure_Main_Hard_5,
		Adventure_Main_Hard_6,
		Adventure_Main_Normal_7,
		Adventure_Main_Hard_7,
		Max
	}
	public enum eTutorial_OpenFunc
	{
		Enable_StoryDungeon_Button,
		Enable_TabooTower_Button,
		Enable_CollectingDungeon_Button,
		Enable_ExamTower,
		Enable_OrdealTower,
		Enable_HonorTower,
		Enable_Arena_Button,
		Enable_GuildRace_Button,
		Enable_GuildMatchUpWeekdays_Button,
	
		SkillSlot_Open_Active_4,
		SkillSlot_Open_Active_5,
		SkillSlot_Open_Active_6,
		SkillSlot_Open_Passive_2,
		Max
	}

	public enum eTutorial_Resource
	{
		UI_Popup_Tutorial,
		UI_Popup_Tutorial_Right,
		Max
	}

	public enum eTutorial_TalkType
	{
		Front,
		Image,
		Back,
		Max
	}

	/// <summary>
	/// Button_Common is pinned at 0, so the default value is Button_Common rather than None, and
	/// Max counts the atlases from Button_Common to Icon_Shop.
	/// </summary>
	public enum eUIAtlasType
	{
		None = -1,
		Button_Common = 0,
		Button_Lobby,
		Frame_Common,
		Frame_Cover,
		Frame_Lobby,
		Frame_Lobby_02,
		Frame_Battle,
		Frame_NPC_01,
		Frame_Tutorial_01,
		Frame_SkillCard_01,
		Icon_SkillSword,
		Icon_SkillBow,
		Icon_SkillPistol,
		Icon_SkillStaff,
		Icon_SkillBlade,
		Icon_SkillGauntlet,
		Icon_SkillMaterial,
		Icon_ItemWeapon,
		Icon_ItemMaterial,
		Icon_ItemArmorAcc,
		Icon_Costume,
		Icon_Guild,
		Icon_Rank,
		Icon_StoryDungeonBoss,
		Icon_Reward,
		Icon_Shop,
		Max
	}

	public enum eUICommon
	{
		None,
		Waiting,
		OneButton,
		TwoButton,
		ThreeButton,
		ToastMessage,
		Max
	}

	/// <summary>
	/// This enum has no Max; Normal is 0 and is the default.
	/// </summary>
	public enum eUDWState
	{
		Normal		,	
		Check		,	
		Update		,	
		Error		,	
	}


	public enum eUILayerType
	{
		None,
		Popup,
		PanelPopup,
		TopMenu,
		Panel,
		Max
	}

	/// <summary>
	/// StartMain is 0 after None, so an unset panel type reads as StartMain, and Max (52) equals
	/// the number of real panels.
	/// </summary>
	public enum eUIPanelType
	{
		None = -1,
		StartMain,
		CharacterCreate,
		LobbyMain,

		TopMenu,
		VisitMain,
		MailMain,
		ChatMain,
		HelpMain,
		SkillMain,
		SkillDetail,
		SkillUpgrade,
		ItemMain,
		ItemDetail,
		ItemUpgrade,
		CharacterTalent,
		CharacterCostume,
		RecordSkill,
		RecordItem,
		SkillSpec,
		RecordReward,
		MissionMain,
		FriendMain,
		GuildMain,
		GuildVisit,
		ShopMain,

		StageStart,
		StageSkillRank,

		AdventureMain,
		DungeonMain, 
		StoryDungeon,
		TabooTower,
		CollectingDungeon,
		ExamTower,
		HonorTower,
		PvpMain,
		Arena,
		GuildRace,
		GuildRaceDetail,
		GuildMatchUp,
		GuildMatchUpSelect,
		GuildMatchUpStart,

		StageHUD,
		StageBegin,
		StageBoss,
		StageResultDefeat,
		StageResultClear,
		StageGuildBuff,

		ArenaHUD,
		ArenaBegin,
		ArenaResultLose,
		ArenaResultWin,

		GuildRaceResult,
		
		Max
	}

	/// <summary>
	/// UpdatePatch is 0 after None, so it is the default value, and Max counts the popup types that
	/// follow None.
	/// </summary>
	public enum eUIPopupType
	{
		None = -1,
		
		UpdatePatch,
		NickNameCreate,
		UserPolicy,
		NoticeEvent,
		NoticeGame,
		CharacterStatus,
		NoticeBoard,
		QuitGame,
		LobbyOption,
		Coupon,
		Attendance,
		AttendanceAccrue,
		AttendanceConsecutive,
		HotTimeEvent,
		ChatChannel,
		ChatCharacterInfo,

		SkillSelect,

		RewardConfirm,

		// 스킬 스토리지
		SkillStorageExtend,
		SkillSell,
		SkillCombine,
		SkillReinforce,
		SkillCraft,
		SkillForum,

		// 아이템 스토리지
		ItemStorageExtend,
		ItemSell,
		ItemEvolution,
		ItemReinforce,
		ItemPromotion,

		CharacterTalentConfirm,
		CharacterTalentResult, 
		CharacterTalentReset,

		CharacterCostumeBuy,

		ItemSpec,
		RecordGroupReward,

		GuildCreate		,	
		GuildLevelUp	,	
		GuildAttendance	,	
		GuildSkillLevelUp,	
		GuildSkillSuccess,
		GuildBuffLevelUp,

		ShopBuy,		

		GambleSkillOne,
		GambleSkillEleven,
		GambleItemOne,
		GambleItemEleven,

		StageStartFriendList,
		StageStartCheck,
		StageStartDetail,
		
		AutoStart,

		PvpRewardResult,

		ArenaReward,

		GuildRaceReward,

		GuildMatchUpReward,
		GuildMatchUpHistory,

		StagePause,
		StageOption,

		StageResultFail,

		TutorialMain,

		GlobalNotice,

		Review,

		PopupPackage,
		PopupPackageGroup,

		Max
	}

	/// <summary>
	/// Monday to Sunday take 0 to 6, the same values as eWeekType, so days convert by cast. Always
	/// is 7, Season is 8 and Max is 9.
	/// </summary>
	public enum eUseType
	{
		Disable		= -1		,	
		Monday					,	
		Tuesday					,	
		Wednesday				,	
		Thursday				,	
		Friday					,	
		Saturday				,	
		Sunday					,	
		Always					,	
		Season					,	
		Max
	}
	
	/// <summary>
	/// Friend is pinned at 0, making it the default value; Max is 6, the count of visit kinds from
	/// Friend to Somebody.
	/// </summary>
	public enum eVisitType
	{
		None						= -1,
		Friend						= 0,
		GuildMember					,	
		ArenaOpponent				,
		GuildMatchUpOpponent		,
		GuildMatchUpHistory			,
		Somebody					,	
		Max
	}

	public enum eWeaponType
	{
		ArcaneSword 		= 0,
		PsychicBow			,
		BlazePistol			,
		MentalStaff			,
		DualBlade			,
		EnergyGauntlet		,
		Max
	}

	/// <summary>
	/// Monday is 0 here, while System.DayOfWeek puts Sunday at 0. Casting DayOfWeek.Monday (1) to
	/// this enum therefore gives Tuesday.
	/// </summary>
	public enum eWeekType
	{
		Monday = 0,
		Tuesday,
		Wednesday,
		Thursday,
		Friday,
		Saturday,
		Sunday,
		Max
	}
}
