/*
 * Holds every CSV-backed data table of the client in one type-keyed dictionary and hands out rows
 * through typed properties and thin Get methods. Two small text tables live outside the dictionary
 * and are read synchronously from Resources in Initialize. The dictionary tables are filled in one
 * of two ways: all at once through each loader's own LoadTable, or by a coroutine that pulls only
 * the tables under Data/BaseLoadInfo through AssetManager and then unloads that path. Both ways
 * set the shared _isLoadedAll flag, so later calls of either return at once. Battle data is loaded
 * separately by LoadTable_BattleLoadInfo from stage data held by DataManager: stage placement and
 * battlefield, the stage's monster table, and each spawned monster's AI patterns. Every asset read
 * inside a coroutine goes through LoadTextAsset, and callers treat a null asset or a false
 * ParseTable as a reason to stop.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
	//-------------------------------------------------------------------
	public class TableManager : MonoManager<TableManager, DontDestroyable>
	{	
		private List<int> _listSpawnMonsterIndex = new List<int>();
		/// <summary>
		/// Settable list of ints. The setter replaces the reference itself, so code still holding
		/// the previous list does not see a list assigned later, and the reverse.
		/// </summary>
		public List<int> ListSpawnMonsterIndex { get { return _listSpawnMonsterIndex; } set { _listSpawnMonsterIndex = value; } }

		// table load
		private bool _isLoadedAll;
		/// <summary>
		/// Kept outside _dictTable, so neither bulk loader touches it. It is filled only by
		/// LoadTable_ClientMessageInfo from Resources and read by GetTxtClientMessage.
		/// </summary>
		private Txt_ClientMessageInfo _txtClientMessageInfo = new Txt_ClientMessageInfo();
		/// <summary>
		/// Also outside _dictTable. It is filled only by LoadTable_CdnLoadingInfo and exposed
		/// through TXT_CDN_LOADING_INFO.
		/// </summary>
		private Txt_CdnLoadingInfo _txtCdnLoadingInfo = new Txt_CdnLoadingInfo();
		/// <summary>
		/// Registry of every bulk-loaded table, keyed by the loader's own type. Each key must map
		/// to an instance of exactly that type, because the properties below look up by typeof and
		/// cast with as: a missing key throws KeyNotFoundException, and a mismatched instance comes
		/// back as null. Adding a table means adding an entry here and, to reach it by name, a
		/// matching property. The bulk loaders walk this collection in Dictionary enumeration
		/// order, which .NET does not define, so no table should rely on another being parsed
		/// first.
		/// </summary>
		private Dictionary<System.Type, CSVLoaderBase> _dictTable = new Dictionary<System.Type, CSVLoaderBase>()
		{
			{ typeof(AccountSetInfo),					new AccountSetInfo() },
			{ typeof(Txt_CharacterSetInfo),				new Txt_CharacterSetInfo() },
			{ typeof(CharacterSetInfo),					new CharacterSetInfo() },
			{ typeof(CharacterGrowInfo),				new CharacterGrowInfo() },
			{ typeof(CharacterRevivalPrice),			new CharacterRevivalPrice() },
			{ typeof(CharacterTalent),					new CharacterTalent() },
			{ typeof(Txt_Character_Talent),				new Txt_Character_Talent() },
			{ typeof(Character_Talent_Reset),			new Character_Talent_Reset() },
			{ typeof(ZoneInfo_Adventure),				new ZoneInfo_Adventure() },
			{ typeof(Txt_ZoneInfo_Adventure),			new Txt_ZoneInfo_Adventure() },
			{ typeof(ZoneInfo_StoryDungeon),			new ZoneInfo_StoryDungeon() },
			{ typeof(ZoneInfo_TabooTower),				new ZoneInfo_TabooTower() },
			{ typeof(ZoneInfo_CollectingDungeon),		new ZoneInfo_CollectingDungeon() },
			{ typeof(ZoneInfo_ExamTower),				new ZoneInfo_ExamTower() },
			{ typeof(ZoneInfo_OrdealTower),				new ZoneInfo_OrdealTower() },
			{ typeof(ZoneInfo_HonorTower),				new ZoneInfo_HonorTower() },
			{ typeof(ZoneInfo_Arena),					new ZoneInfo_Arena() },
			{ typeof(StoryInfo),						new StoryInfo() },
			{ typeof(Txt_StoryInfo),					new Txt_StoryInfo() },
			{ typeof(StageInfo),						new StageInfo() },
			{ typeof(Txt_StageInfo),					new Txt_StageInfo() },
			{ typeof(Stage_RecommendSkillInfo),			new Stage_RecommendSkillInfo() },
			{ typeof(Dungeon_EnemyInfo),				new Dungeon_EnemyInfo() },
			{ typeof(Txt_Dungeon_EnemyInfo),			new Txt_Dungeon_EnemyInfo() },
			{ typeof(SpellInfo),						new SpellInfo() },
			{ typeof(SkillInfo),						new SkillInfo() },
			{ typeof(Txt_SkillInfo),					new Txt_SkillInfo() },
			{ typeof(SkillDirectionInfo),				new SkillDirectionInfo() },
			{ typeof(SkillStorageCount),				new SkillStorageCount() },
			{ typeof(SkillReinforce_Rate),				new SkillReinforce_Rate() },
			{ typeof(SkillReinforce_Price),				new SkillReinforce_Price() },
			{ typeof(SkillSynthetic_Price),				new SkillSynthetic_Price() },
			{ typeof(SkillEvolution_Price),				new SkillEvolution_Price() },
			{ typeof(SkillTranscend_Price),				new SkillTranscend_Price() },
			{ typeof(Skill_CraftInfo),					new Skill_CraftInfo() },
			{ typeof(Txt_SpellInfo),					new Txt_SpellInfo() },
			{ typeof(ItemInfo),							new ItemInfo() },
			{ typeof(Txt_ItemInfo),						new Txt_ItemInfo() },
			{ typeof(ItemSetOption),					new ItemSetOption() },
			{ typeof(Txt_ItemSetOption),				new Txt_ItemSetOption() },
			{ typeof(ItemWeaponOption),					new ItemWeaponOption() },
			{ typeof(ItemArmorOption),					new ItemArmorOption() },
			{ typeof(ItemAccessoriesOption),			new ItemAccessoriesOption() },
			{ typeof(ItemEffectOption),					new ItemEffectOption() },
			{ typeof(Txt_ItemEffectOption),				new Txt_ItemEffectOption() },
			{ typeof(ItemReleaseInfo),					new ItemReleaseInfo() },
			{ typeof(ItemStorageCount),					new ItemStorageCount() },
			{ typeof(ItemContentsInfo),					new ItemContentsInfo() },
			{ typeof(ItemReinforce_EXP),				new ItemReinforce_EXP() },
			{ typeof(ItemEvolutionInfo),				new ItemEvolutionInfo() },
			{ typeof(RecordInfo_Skill),					new RecordInfo_Skill() },
			{ typeof(RecordInfo_Item),					new RecordInfo_Item() },
			{ typeof(Record_RewardInfo),				new Record_RewardInfo() },
			{ typeof(Txt_Record_RewardInfo),			new Txt_Record_RewardInfo() },
			{ typeof(Record_RewardGroupInfo),			new Record_RewardGroupInfo() },
			{ typeof(MonsterInfo),						new MonsterInfo() },
			{ typeof(Txt_MonsterInfo),					new Txt_MonsterInfo() },
			{ typeof(MonsterSkillInfo),					new MonsterSkillInfo() },
			{ typeof(MonsterSkillDirectionInfo),		new MonsterSkillDirectionInfo() },
			{ typeof(Monster_Condition_AI_Info),		new Monster_Condition_AI_Info() },
			{ typeof(Stage_RewardInfo),					new Stage_RewardInfo() },
			{ typeof(Txt_StageRewardInfo),				new Txt_StageRewardInfo() },
			{ typeof(Txt_MessageInfo),					new Txt_MessageInfo() },
			{ typeof(Txt_SystemMessageInfo),			new Txt_SystemMessageInfo() },
			{ typeof(ArenaJoin_RewardInfo),				new ArenaJoin_RewardInfo() },
			{ typeof(ArenaRank_RewardInfo),				new ArenaRank_RewardInfo() },
			{ typeof(Txt_ArenaJoin_RewardInfo),			new Txt_ArenaJoin_RewardInfo() },
			{ typeof(Txt_ArenaRank_RewardInfo),			new Txt_ArenaRank_RewardInfo() },
			{ typeof(CharExp),							new CharExp() },
			{ typeof(SkillExp),							new SkillExp() },
			{ typeof(MailInfo),							new MailInfo() },
			{ typeof(Txt_MailInfo),						new Txt_MailInfo() },
			{ typeof(MissionInfo_Daily),				new MissionInfo_Daily() },
			{ typeof(MissionInfo_Weekly),				new MissionInfo_Weekly() },
			{ typeof(MissionInfo_Hero),					new MissionInfo_Hero() },
			{ typeof(MissionInfo_Skill),				new MissionInfo_Skill() },
			{ typeof(MissionInfo_Item),					new MissionInfo_Item() },
			{ typeof(MissionInfo_Social),				new MissionInfo_Social() },
			{ typeof(QuestInfo),						new QuestInfo() },
			{ typeof(Txt_QuestInfo),					new Txt_QuestInfo() },
			{ typeof(CostumeInfo),						new CostumeInfo() },
			{ typeof(Txt_CostumeInfo),					new Txt_CostumeInfo() },
			{ typeof(ShopInfo_Costume),					new ShopInfo_Costume() },
			{ typeof(DailyRewardInfo_Normal),			new DailyRewardInfo_Normal() },
			{ typeof(DailyRewardInfo_New),				new DailyRewardInfo_New() },
			{ typeof(DailyRewardInfo_Return),			new DailyRewardInfo_Return() },
			{ typeof(DailyRewardInfo_Accrue),			new DailyRewardInfo_Accrue() },
			{ typeof(DailyRewardInfo_Continuity),		new DailyRewardInfo_Continuity() },
			{ typeof(GuildInfo),						new GuildInfo() },
			{ typeof(GuildInfo_Level),					new GuildInfo_Level() },
			{ typeof(Guildinfo_Skill),					new Guildinfo_Skill() },
			{ typeof(GuildInfo_Buff),					new GuildInfo_Buff() },
			{ typeof(Guildinfo_Mark),					new Guildinfo_Mark() },
			{ typeof(Txt_GuildInfo_AttendanceReward),	new Txt_GuildInfo_AttendanceReward() },
			{ typeof(Txt_GuildInfo_Skill),				new Txt_GuildInfo_Skill() },
			{ typeof(Txt_ShopInfo),						new Txt_ShopInfo() },
			{ typeof(BadWordsInfo_Chat),				new BadWordsInfo_Chat() },
			{ typeof(BadWordsInfo_NickName),			new BadWordsInfo_NickName() },
			{ typeof(ChatNoticeInfo),					new ChatNoticeInfo() },
			{ typeof(RewardInfo),						new RewardInfo() },
			{ typeof(Txt_RewardInfo),					new Txt_RewardInfo() },
			{ typeof(Skill_SelectBoxInfo),				new Skill_SelectBoxInfo() },
			{ typeof(SoundInfo),						new SoundInfo() },
			{ typeof(ZoneInfo_GuildRace),				new ZoneInfo_GuildRace() },
			{ typeof(GuildRaceInfo),					new GuildRaceInfo() },
			{ typeof(GuildRaceScore),					new GuildRaceScore() },
			{ typeof(Txt_GuildRaceRank_RewardInfo),		new Txt_GuildRaceRank_RewardInfo() },
			{ typeof(Txt_GuildRaceRewardDetail),		new Txt_GuildRaceRewardDetail() },
			{ typeof(GuildRaceReward),					new GuildRaceReward() },
			{ typeof(Txt_GuildRaceReward),				new Txt_GuildRaceReward() },
			{ typeof(GuildMatchUp_D_Honor),				new GuildMatchUp_D_Honor() },
			{ typeof(GuildMatchUp_D_HonorReward),		new GuildMatchUp_D_HonorReward() },
			{ typeof(GuildMatchUp_D_RankReward),		new GuildMatchUp_D_RankReward() },
			{ typeof(GuildMatchUp_D_Result),			new GuildMatchUp_D_Result() },
			{ typeof(Txt_GuildMatchUp_D_HonorReward),	new Txt_GuildMatchUp_D_HonorReward() },
			{ typeof(Txt_GuildMatchUp_D_RankReward),	new Txt_GuildMatchUp_D_RankReward() },
			{ typeof(Txt_GuildMatchUp_D_Result),		new Txt_GuildMatchUp_D_Result() },
			{ typeof(Txt_GuildMatch_WD_GR_RewardInfo),	new Txt_GuildMatch_WD_GR_RewardInfo() },
			{ typeof(Txt_GuildMatch_WD_PJ_RewardInfo),	new Txt_GuildMatch_WD_PJ_RewardInfo() },
			{ typeof(Txt_GuildMatch_WD_PR_RewardInfo),	new Txt_GuildMatch_WD_PR_RewardInfo() },
			{ typeof(GuildMatchUp_D_Reward),			new GuildMatchUp_D_Reward() },
			{ typeof(Txt_GuildMatchUp_D_Reward),		new Txt_GuildMatchUp_D_Reward() },
			{ typeof(TutorialInfo),						new TutorialInfo() },
			{ typeof(Txt_TutorialInfo),					new Txt_TutorialInfo() },
			{ typeof(HelpInfo),							new HelpInfo() },
			{ typeof(Txt_HelpInfo),						new Txt_HelpInfo() },
		};
		
		/// <summary>
		/// Returns the same instance whether or not LoadTable_CdnLoadingInfo found its asset. A
		/// table whose asset was missing is handed back without any parsed rows.
		/// </summary>
		public Txt_CdnLoadingInfo TXT_CDN_LOADING_INFO
		{
			get { return _txtCdnLoadingInfo; }
		}
		/// <summary>
		/// Same rule as the CDN accessor: the instance is returned whether or not its Resources
		/// asset was found and parsed.
		/// </summary>
		public Txt_ClientMessageInfo TXT_CLIENT_MESSAGE_INFO
		{
			get { return _txtClientMessageInfo; }
		}
		/// <summary>
		/// Each property below follows one pattern: index _dictTable by the property's type and
		/// cast with as. Every call returns the same shared loader, so callers see whatever it
		/// parsed last. Reading before any load returns an instance that has not parsed anything
		/// yet, not null.
		/// </summary>
		public AccountSetInfo	  			ACCOUNT_SET_INFO 			{ get { return (_dictTable[typeof(AccountSetInfo)]) 			as AccountSetInfo; 				} }
		public Txt_CharacterSetInfo	  		TXT_CHARACTER_SET_INFO 		{ get { return (_dictTable[typeof(Txt_CharacterSetInfo)]) 		as Txt_CharacterSetInfo; 		} }
		public ZoneInfo_Adventure			ZONE_INFO_ADVENTURE			{ get { return (_dictTable[typeof(ZoneInfo_Adventure)])			as ZoneInfo_Adventure;			} }
		public Txt_ZoneInfo_Adventure		TXT_ZONE_INFO_ADVENTURE		{ get { return (_dictTable[typeof(Txt_ZoneInfo_Adventure)])		as Txt_ZoneInfo_Adventure;		} }
		public ZoneInfo_StoryDungeon		ZONE_INFO_STORYDUNGEON		{ get { return (_dictTable[typeof(ZoneInfo_StoryDungeon)])		as ZoneInfo_StoryDungeon; 		} }
		public ZoneInfo_TabooTower			ZONE_INFO_TABOOTOWER		{ get { return (_dictTable[typeof(ZoneInfo_TabooTower)])		as ZoneInfo_TabooTower; 		} }
		public ZoneInfo_CollectingDungeon 	ZONE_INFO_COLLECTING_DUNGEON{ get { return (_dictTable[typeof(ZoneInfo_CollectingDungeon)])	as ZoneInfo_CollectingDungeon; 	} }
		public ZoneInfo_ExamTower			ZONE_INFO_EXAM_TOWER		{ get { return (_dictTable[typeof(ZoneInfo_ExamTower)])			as ZoneInfo_ExamTower; 			} }
		public ZoneInfo_OrdealTower			ZONE_INFO_ORDEAL_TOWER		{ get { return (_dictTable[typeof(ZoneInfo_OrdealTower)])		as ZoneInfo_OrdealTower; 		} }
		public ZoneInfo_HonorTower			ZONE_INFO_HONOR_TOWER		{ get { return (_dictTable[typeof(ZoneInfo_HonorTower)])		as ZoneInfo_HonorTower; 		} }
		public ZoneInfo_Arena				ZONE_INFO_ARENA				{ get { return (_dictTable[typeof(ZoneInfo_Arena)])				as ZoneInfo_Arena; 				} }
		public StoryInfo					STORY_INFO					{ get { return (_dictTable[typeof(StoryInfo)])					as StoryInfo; 					} }
		public Txt_StoryInfo				TXT_STORY_INFO				{ get { return (_dictTable[typeof(Txt_StoryInfo)])				as Txt_StoryInfo; 				} }
		public Txt_StageInfo				TXT_STAGE_INFO				{ get { return (_dictTable[typeof(Txt_StageInfo)])				as Txt_StageInfo; 				} }
		public StageInfo					STAGE_INFO					{ get { return (_dictTable[typeof(StageInfo)])					as StageInfo; 					} }
		public Stage_RecommendSkillInfo		STAGE_RECOMMEND_SKILL_INFO	{ get { return (_dictTable[typeof(Stage_RecommendSkillInfo)])	as Stage_RecommendSkillInfo; 	} }
		public Dungeon_EnemyInfo            DUNGEON_ENEMYINFO			{ get { return (_dictTable[typeof(Dungeon_EnemyInfo)])			as Dungeon_EnemyInfo; 			} }
		public Txt_Dungeon_EnemyInfo		TXT_DUNGEON_ENEMYINFO		{ get { return (_dictTable[typeof(Txt_Dungeon_EnemyInfo)])		as Txt_Dungeon_EnemyInfo; 		} }
		public CharacterSetInfo				CHARACTER_SET_INFO			{ get { return (_dictTable[typeof(CharacterSetInfo)])			as CharacterSetInfo; 			} }
		public CharacterGrowInfo			CHARACTER_GROW_INFO			{ get { return (_dictTable[typeof(CharacterGrowInfo)])			as CharacterGrowInfo; 			} }
		public CharacterRevivalPrice		CHARACTER_REVIVALPRICE		{ get { return (_dictTable[typeof(CharacterRevivalPrice)])		as CharacterRevivalPrice; 		} }
		public CharacterTalent				CHARACTER_TALENT			{ get { return (_dictTable[typeof(CharacterTalent)])			as CharacterTalent;				} }
		public Txt_Character_Talent			TXT_CHARACTER_TALENT		{ get { return (_dictTable[typeof(Txt_Character_Talent)])		as Txt_Character_Talent;		} }
		public Character_Talent_Reset		CHAR_TALENT_RESET			{ get { return (_dictTable[typeof(Character_Talent_Reset)])		as Character_Talent_Reset; 		} }
		public SpellInfo					SPELL_INFO					{ get { return (_dictTable[typeof(SpellInfo)])					as SpellInfo;					} }
		public SkillInfo					SKILL_INFO					{ get { return (_dictTable[typeof(SkillInfo)])					as SkillInfo;					} }
		public Txt_SkillInfo				TXT_SKILL_INFO				{ get { return (_dictTable[typeof(Txt_SkillInfo)])				as Txt_SkillInfo;				} }
		public Txt_SpellInfo				TXT_SPELL_INFO				{ get { return (_dictTable[typeof(Txt_SpellInfo)])				as Txt_SpellInfo;				} }
		public SkillDirectionInfo			SKILL_DIRECTION_INFO		{ get { return (_dictTable[typeof(SkillDirectionInfo)])			as SkillDirectionInfo;			} }
		public SkillStorageCount            SKILL_STORAGE_COUNT         { get { return (_dictTable[typeof(SkillStorageCount)])          as SkillStorageCount;           } }
		public SkillReinforce_Price         SKILL_REINFORCE_PRICE       { get { return (_dictTable[typeof(SkillReinforce_Price)])       as SkillReinforce_Price;        } }
		public SkillReinforce_Rate          SKILL_REINFORCE_RATE        { get { return (_dictTable[typeof(SkillReinforce_Rate)])        as SkillReinforce_Rate;         } }
		public SkillSynthetic_Price			SKILL_SYNTHETIC_PRICE       { get { return (_dictTable[typeof(SkillSynthetic_Price)])		as SkillSynthetic_Price;        } }
		public SkillEvolution_Price			SKILL_EVOLUTION_PRICE       { get { return (_dictTable[typeof(SkillEvolution_Price)])		as SkillEvolution_Price;        } }
		public SkillTranscend_Price			SKILL_TRANSCEND_PRICE       { get { return (_dictTable[typeof(SkillTranscend_Price)])		as SkillTranscend_Price;        } }
		public Skill_CraftInfo				SKILL_CRAFT					{ get { return (_dictTable[typeof(Skill_CraftInfo)])			as Skill_CraftInfo;				} }
		/// <summary>
		/// This entry's FileName is rewritten by LoadTableAsync_MonsterInfo, so its rows belong to
		/// whichever stage's monster file was parsed most recently.
		/// </summary>
		public MonsterInfo					MONSTER_INFO				{ get { return (_dictTable[typeof(MonsterInfo)])				as MonsterInfo;					} }
		public Txt_MonsterInfo				TXT_MONSTER_INFO			{ get { return (_dictTable[typeof(Txt_MonsterInfo)])			as Txt_MonsterInfo;				} }
		public MonsterSkillInfo				MONSTER_SKILL_INFO			{ get { return (_dictTable[typeof(MonsterSkillInfo)])			as MonsterSkillInfo;			} }
		public MonsterSkillDirectionInfo	MONSTER_SKILL_DIRECTION_INFO{ get { return (_dictTable[typeof(MonsterSkillDirectionInfo)])	as MonsterSkillDirectionInfo;	} }
		public Monster_Condition_AI_Info	MONSTER_CONDITION_AI_INFO	{ get { return (_dictTable[typeof(Monster_Condition_AI_Info)])	as Monster_Condition_AI_Info;	} }
		public Stage_RewardInfo				STAGE_REWARD_INFO			{ get { return (_dictTable[typeof(Stage_RewardInfo)])			as Stage_RewardInfo; 			} }
		public Txt_StageRewardInfo			TXT_STAGE_REWARD_INFO		{ get { return (_dictTable[typeof(Txt_StageRewardInfo)])		as Txt_StageRewardInfo; 		} }
		/// <summary>
		/// Backs GetTxtMessage, which reads the Message field of the returned row directly.
		/// </summary>
		public Txt_MessageInfo				TXT_MESSAGE_INFO			{ get { return (_dictTable[typeof(Txt_MessageInfo)])			as Txt_MessageInfo; 			} }
		public Txt_SystemMessageInfo		TXT_SYSTEM_MESSAGE_INFO		{ get { return (_dictTable[typeof(Txt_SystemMessageInfo)])		as Txt_SystemMessageInfo; 		} }
		public ArenaJoin_RewardInfo			ARENA_JOIN_REWARD			{ get { return (_dictTable[typeof(ArenaJoin_RewardInfo)])		as ArenaJoin_RewardInfo; 		} }
		public ArenaRank_RewardInfo			ARENA_RANK_REWARD			{ get { return (_dictTable[typeof(ArenaRank_RewardInfo)])		as ArenaRank_RewardInfo; 		} }
		public Txt_ArenaJoin_RewardInfo		TXT_ARENA_JOIN_REWARD		{ get { return (_dictTable[typeof(Txt_ArenaJoin_RewardInfo)])	as Txt_ArenaJoin_RewardInfo;	} }
		public Txt_ArenaRank_RewardInfo		TXT_ARENA_RANK_REWARD		{ get { return (_dictTable[typeof(Txt_ArenaRank_RewardInfo)])	as Txt_ArenaRank_RewardInfo;	} }
		public CharExp						CHAR_EXP					{ get { return (_dictTable[typeof(CharExp)])					as CharExp;						} }
		public SkillExp						SKILL_EXP					{ get { return (_dictTable[typeof(SkillExp)])					as SkillExp;					} }
		public ItemInfo						ITEM_INFO					{ get { return (_dictTable[typeof(ItemInfo)])					as ItemInfo;					} }
		public Txt_ItemInfo					TXT_ITEM_INFO				{ get { return (_dictTable[typeof(Txt_ItemInfo)])				as Txt_ItemInfo;				} }
		public ItemSetOption				ITEM_SET_OPTION_INFO		{ get { return (_dictTable[typeof(ItemSetOption)])				as ItemSetOption;				} }
		public Txt_ItemSetOption			TXT_ITEM_SET_OPTION_INFO	{ get { return (_dictTable[typeof(Txt_ItemSetOption)])			as Txt_ItemSetOption;			} }
		public ItemWeaponOption				ITEM_WEAPON_OPTION_INFO		{ get { return (_dictTable[typeof(ItemWeaponOption)])			as ItemWeaponOption;			} }
		public ItemArmorOption				ITEM_ARMOR_OPTION_INFO		{ get { return (_dictTable[typeof(ItemArmorOption)])			as ItemArmorOption;				} }
		public ItemAccessoriesOption		ITEM_ACCESSORIES_OPTION_INFO{ get { return (_dictTable[typeof(ItemAccessoriesOption)])		as ItemAccessoriesOption;		} }		
		public ItemEffectOption				ITEM_EFFECT_OPTION_INFO		{ get { return (_dictTable[typeof(ItemEffectOption)])			as ItemEffectOption;			} }
		public Txt_ItemEffectOption			TXT_ITEM_EFFECT_OPTION_INFO	{ get { return (_dictTable[typeof(Txt_ItemEffectOption)])		as Txt_ItemEffectOption;		} }
		public ItemReleaseInfo				ITEM_RELEASE_INFO			{ get { return (_dictTable[typeof(ItemReleaseInfo)])			as ItemReleaseInfo;				} }
		public ItemStorageCount				ITEM_STORAGE_COUNT_INFO		{ get { return (_dictTable[typeof(ItemStorageCount)])			as ItemStorageCount;			} }
		public ItemContentsInfo				ITEM_CONTENTS_INFO			{ get { return (_dictTable[typeof(ItemContentsInfo)])			as ItemContentsInfo;			} }
		public ItemReinforce_EXP			ITEM_REINFORCE_EXP_INFO		{ get { return (_dictTable[typeof(ItemReinforce_EXP)])			as ItemReinforce_EXP;			} }
		public ItemEvolutionInfo			ITEM_EVOLUTION_INFO			{ get { return (_dictTable[typeof(ItemEvolutionInfo)])			as ItemEvolutionInfo;			} }
		public RecordInfo_Skill				RECORD_INFO_SKILL			{ get { return (_dictTable[typeof(RecordInfo_Skill)])			as RecordInfo_Skill;			} }
		public RecordInfo_Item				RECORD_INFO_ITEM			{ get { return (_dictTable[typeof(RecordInfo_Item)])			as RecordInfo_Item;				} }
		public Record_RewardInfo			RECORD_REWARD_INFO			{ get { return (_dictTable[typeof(Record_RewardInfo)])			as Record_RewardInfo;			} }
		public Txt_Record_RewardInfo		TXT_RECORD_REWARD_INFO		{ get { return (_dictTable[typeof(Txt_Record_RewardInfo)])		as Txt_Record_RewardInfo;		} }
		public Record_RewardGroupInfo		RECORD_REWARD_GROUP_INFO	{ get { return (_dictTable[typeof(Record_RewardGroupInfo)])		as Record_RewardGroupInfo;		} }
		public MailInfo						MAIL_INFO					{ get { return (_dictTable[typeof(MailInfo)])					as MailInfo;					} }
		public Txt_MailInfo					TXT_MAIL_INFO				{ get { return (_dictTable[typeof(Txt_MailInfo)])				as Txt_MailInfo;				} }
		public MissionInfo_Daily			MISSION_DAILY				{ get { return (_dictTable[typeof(MissionInfo_Daily)])			as MissionInfo_Daily;				} }
		public MissionInfo_Weekly			MISSION_WEEKLY				{ get { return (_dictTable[typeof(MissionInfo_Weekly)])			as MissionInfo_Weekly;				} }
		public MissionInfo_Hero				MISSION_HERO				{ get { return (_dictTable[typeof(MissionInfo_Hero)])			as MissionInfo_Hero;				} }
		public MissionInfo_Skill			MISSION_SKILL				{ get { return (_dictTable[typeof(MissionInfo_Skill)])			as MissionInfo_Skill;				} }
		public MissionInfo_Item				MISSION_ITEM				{ get { return (_dictTable[typeof(MissionInfo_Item)])			as MissionInfo_Item;				} }
		public MissionInfo_Social			MISSION_SOCIAL				{ get { return (_dictTable[typeof(MissionInfo_Social)])			as MissionInfo_Social;				} }
		public QuestInfo					QUEST_INFO					{ get { return (_dictTable[typeof(QuestInfo)])					as QuestInfo;						} }
		public Txt_QuestInfo				TXT_QUEST_INFO				{ get { return (_dictTable[typeof(Txt_QuestInfo)])				as Txt_QuestInfo;					} }
		// costume
		public CostumeInfo					CUSTUME_INFO				{ get { return (_dictTable[typeof(CostumeInfo)])				as CostumeInfo;						} }
		public Txt_CostumeInfo				TXT_COSTUME_INFO			{ get { return (_dictTable[typeof(Txt_CostumeInfo)])			as Txt_CostumeInfo;					} }
		public ShopInfo_Costume				SHOP_INFO_COSTUME			{ get { return (_dictTable[typeof(ShopInfo_Costume)])			as ShopInfo_Costume;				} }

		/// <summary>
		/// The five daily reward tables are chosen among by GetDailyRewardData according to
		/// eAttendanceReward.
		/// </summary>
		public DailyRewardInfo_Normal		DAILY_REWARD_INFO_NORMAL	{ get { return (_dictTable[typeof(DailyRewardInfo_Normal)])		as DailyRewardInfo_Normal;			} }
		public DailyRewardInfo_New			DAILY_REWARD_INFO_NEW		{ get { return (_dictTable[typeof(DailyRewardInfo_New)])		as DailyRewardInfo_New;				} }
		public DailyRewardInfo_Return		DAILY_REWARD_INFO_RETURN	{ get { return (_dictTable[typeof(DailyRewardInfo_Return)])		as DailyRewardInfo_Return;			} }
		public DailyRewardInfo_Accrue		DAILY_REWARD_INFO_ACCRUE	{ get { return (_dictTable[typeof(DailyRewardInfo_Accrue)])		as DailyRewardInfo_Accrue;			} }
		public DailyRewardInfo_Continuity	DAILY_REWARD_INFO_CONTINUITY{ get { return (_dictTable[typeof(DailyRewardInfo_Continuity)])	as DailyRewardInfo_Continuity;		} }

		public GuildInfo					GUILD_INFO					{ get { return (_dictTable[typeof(GuildInfo)])					as GuildInfo;						} }
		public GuildInfo_Level				GUILD_INFO_LEVEL			{ get { return (_dictTable[typeof(GuildInfo_Level)])			as GuildInfo_Level;					} }
		public Guildinfo_Skill				GUILD_INFO_SKILL			{ get { return (_dictTable[typeof(Guildinfo_Skill)])			as Guildinfo_Skill;					} }
		public GuildInfo_Buff				GUILD_INFO_BUFF				{ get { return (_dictTable[typeof(GuildInfo_Buff)])				as GuildInfo_Buff;					} }
		public Guildinfo_Mark				GUILD_INFO_MARK				{ get { return (_dictTable[typeof(Guildinfo_Mark)])				as Guildinfo_Mark;					} }

		public Txt_GuildInfo_AttendanceReward TXT_GUILD_ATTENDANCE_REWARD { get { return (_dictTable[typeof(Txt_GuildInfo_AttendanceReward)])	as Txt_GuildInfo_AttendanceReward;	} }
		public Txt_GuildInfo_Skill			TXT_GUILD_SKILL				{ get { return (_dictTable[typeof(Txt_GuildInfo_Skill)])		as Txt_GuildInfo_Skill;				} }
		public Txt_ShopInfo					TXT_SHOP_INFO				{ get { return (_dictTable[typeof(Txt_ShopInfo)])				as Txt_ShopInfo;					} }

		/// <summary>
		/// Chat text filtering in GetFilteredText_Chat goes through this table.
		/// </summary>
		public BadWordsInfo_Chat			BAD_WORDS_INFO_CHAT			{ get { return (_dictTable[typeof(BadWordsInfo_Chat)])			as BadWordsInfo_Chat;				} }
		public BadWordsInfo_NickName		BAD_WORDS_INFO_NICKNAME		{ get { return (_dictTable[typeof(BadWordsInfo_NickName)])		as BadWordsInfo_NickName;			} }

		public ChatNoticeInfo				CHAT_NOTICE_INFO			{ get { return (_dictTable[typeof(ChatNoticeInfo)])				as ChatNoticeInfo;					} }
                
		public RewardInfo					REWARD_INFO					{ get { return (_dictTable[typeof(RewardInfo)])					as RewardInfo;						} }
		public Txt_RewardInfo				TXT_REWARD_INFO				{ get { return (_dictTable[typeof(Txt_RewardInfo)])				as Txt_RewardInfo;					} }
		
		public Skill_SelectBoxInfo			SKILL_SELECT_BOX_INFO		{ get { return (_dictTable[typeof(Skill_SelectBoxInfo)])		as Skill_SelectBoxInfo;				} }

		public SoundInfo					SOUND_INFO					{ get { return (_dictTable[typeof(SoundInfo)])					as SoundInfo;						} }
		

		//길드전
		public ZoneInfo_GuildRace			ZONEINFO_GUILDRACE			{ get { return (_dictTable[typeof(ZoneInfo_GuildRace)]) as ZoneInfo_GuildRace;} }
		public GuildRaceInfo				GUILD_RACE_INFO				{ get { return (_dictTable[typeof(GuildRaceInfo)])		as GuildRaceInfo;		 } }
		public GuildRaceScore				GUILD_RACE_SCORE			{ get { return (_dictTable[typeof(GuildRaceScore)])		as GuildRaceScore;		 } }
		public Txt_GuildRaceRank_RewardInfo	TXT_GUILDRACERANK_REWARDINFO{ get { return (_dictTable[typeof(Txt_GuildRaceRank_RewardInfo)]) as Txt_GuildRaceRank_RewardInfo;} }
		public Txt_GuildRaceRewardDetail	TXT_GUILDRACEREWARD_DETAIL	{ get { return (_dictTable[typeof(Txt_GuildRaceRewardDetail)])as Txt_GuildRaceRewardDetail;} }
		public GuildRaceReward				GUILD_RACE_REWARDINFO		{ get { return (_dictTable[typeof(GuildRaceReward)])		as GuildRaceReward;} }
		public Txt_GuildRaceReward			TXT_GUILD_RACE_REWARD		{ get { return (_dictTable[typeof(Txt_GuildRaceReward)])	as Txt_GuildRaceReward;} }



		public TutorialInfo					TUTORIAL_INFO				{ get { return (_dictTable[typeof(TutorialInfo)])			as TutorialInfo;}}
		public Txt_TutorialInfo				TXT_TUTORIAL_INFO			{ get { return (_dictTable[typeof(Txt_TutorialInfo)])		as Txt_TutorialInfo;}}

		/// <summary>
		/// HELP_INFO and TXT_HELP_INFO feed GetHelpInfoData, GetTxtHelpinfoData and
		/// GetTxtHelpMessage, the last of which reads the des field.
		/// </summary>
		public HelpInfo						HELP_INFO					{ get { return (_dictTable[typeof(HelpInfo)])				as HelpInfo;}}
		public Txt_HelpInfo					TXT_HELP_INFO				{ get { return (_dictTable[typeof(Txt_HelpInfo)])			as Txt_HelpInfo;}}

		// GuildMatchUp
		public GuildMatchUp_D_Honor						GUILDMATCHUP_HONOR				{ get { return (_dictTable[typeof(GuildMatchUp_D_Honor)])				as GuildMatchUp_D_Honor; } }
		public GuildMatchUp_D_HonorReward				GUILDMATCHUP_HONORREWARD		{ get { return (_dictTable[typeof(GuildMatchUp_D_HonorReward)])			as GuildMatchUp_D_HonorReward; } }
		public GuildMatchUp_D_RankReward				GUILDMATCHUP_RANKREWARD			{ get { return (_dictTable[typeof(GuildMatchUp_D_RankReward)])			as GuildMatchUp_D_RankReward; } }
		public GuildMatchUp_D_Result					GUILDMATCHUP_RESULT				{ get { return (_dictTable[typeof(GuildMatchUp_D_Result)])				as GuildMatchUp_D_Result; } }
		public Txt_GuildMatchUp_D_HonorReward			TXT_GUILDMATCHUP_HONORREWARD	{ get { return (_dictTable[typeof(Txt_GuildMatchUp_D_HonorReward)])		as Txt_GuildMatchUp_D_HonorReward; } }
		public Txt_GuildMatchUp_D_RankReward			TXT_GUILDMATCHUP_RANKREWARD		{ get { return (_dictTable[typeof(Txt_GuildMatchUp_D_RankReward)])		as Txt_GuildMatchUp_D_RankReward; } }
		public Txt_GuildMatchUp_D_Result				TXT_GUILDMATCHUP_RESULT			{ get { return (_dictTable[typeof(Txt_GuildMatchUp_D_Result)])			as Txt_GuildMatchUp_D_Result; } }
		public Txt_GuildMatch_WD_GR_RewardInfo			TXT_GUILDMATCHUP_WD_GR_REWARDINFO	{ get { return ( _dictTable[ typeof( Txt_GuildMatch_WD_GR_RewardInfo ) ] ) as Txt_GuildMatch_WD_GR_RewardInfo; } }
		public Txt_GuildMatch_WD_PJ_RewardInfo			TXT_GUILDMATCHUP_WD_PJ_REWARDINFO	{ get { return ( _dictTable[ typeof( Txt_GuildMatch_WD_PJ_RewardInfo ) ] ) as Txt_GuildMatch_WD_PJ_RewardInfo; } }		
		public Txt_GuildMatch_WD_PR_RewardInfo			TXT_GUILDMATCHUP_WD_PR_REWARDINFO { get { return ( _dictTable[ typeof( Txt_GuildMatch_WD_PR_RewardInfo ) ] ) as Txt_GuildMatch_WD_PR_RewardInfo; } }
		public GuildMatchUp_D_Reward					GUILDMATCHUP_D_REWARD			{ get { return (_dictTable[typeof(GuildMatchUp_D_Reward)])				as GuildMatchUp_D_Reward; } }
		public Txt_GuildMatchUp_D_Reward				TXT_GUILDMATCHUP_D_REWARD		{ get { return (_dictTable[typeof(Txt_GuildMatchUp_D_Reward)])			as Txt_GuildMatchUp_D_Reward; } }


		//-------------------------------------------------------------------
		//-------------------------------------------------------------------
		
		//-------------------------------------------------------------------
		#region Base Method
		//-------------------------------------------------------------------
		public override void Initialize()
		{
            // Only the two Resources-backed tables are read here. The tables in _dictTable wait
            // for LoadTabeAll or LoadTableAsync_BaseLoadInfo. The two calls write separate fields,
            // so neither depends on the other having run.
            LoadTable_ClientMessageInfo();
			LoadTable_CdnLoadingInfo();
		}

		public override void Terminate()
		{
		}

		/// <summary>
		/// Coroutine that parses only the tables whose PathName is Data/BaseLoadInfo, fetching each
		/// through AssetManager one after another. A missing asset or failed parse ends the routine
		/// early with _isLoadedAll still false. A later run then walks the whole dictionary again,
		/// including tables it already parsed. Only after every matching table succeeds is the
		/// Data/BaseLoadInfo path unloaded and the flag set.
		/// </summary>
		public IEnumerator LoadTableAsync_BaseLoadInfo()
		{
			// Shares the flag with LoadTabeAll: once either loader has completed, both return
			// immediately.
			if (_isLoadedAll == true)
				yield break;

			foreach (var pair in _dictTable)
			{
				// Tables stored under any other path are not parsed by this routine.
				if (pair.Value.PathName != "Data/BaseLoadInfo")
					continue;

				var info = pair.Value;
				// Example: PathName Data/BaseLoadInfo with FileName X gives Data/BaseLoadInfo/X.
				// LoadTextAsset splits that back into the directory Data/BaseLoadInfo and the
				// asset name X.
				var url = info.PathName + "/" + info.FileName;

				TextAsset ta = null;
				// The lambda copies the loaded asset into the local ta. Because ta starts as null,
				// a callback that passes null, or never fires before the coroutine resumes, is
				// handled the same as a missing file.
				yield return StartCoroutine(LoadTextAsset(url, (ta_) => ta = ta_));
				if (ta == null)
					yield break;

				// ParseTable fills the shared loader in place. On false the routine stops before
				// the unload, so the path stays loaded.
				var isSuccess = info.ParseTable(ta);
				if (isSuccess == false)
					yield break;
			}

			// Reached only when every base table has parsed. The path matches the directory
			// LoadTextAsset handed to AssetManager for these tables.
			MonoSingleton<AssetManager, DontDestroyable>.inst.Unload("Data/BaseLoadInfo");
			_isLoadedAll = true;
		}

		/// <summary>
		/// Synchronous counterpart that asks every table in _dictTable, base tables included, to
		/// load itself through its own LoadTable. It stops at the first table that returns false,
		/// leaving _isLoadedAll false and every table after it in enumeration order unloaded. A
		/// later call starts over from the first entry.
		/// </summary>
		public void LoadTabeAll()
		{
			if (_isLoadedAll)
				return;

			foreach (var pair in _dictTable)
			{
				var info = pair.Value;

				// LoadTable is each loader's own synchronous load; where it reads from is decided
				// by the loader, not by this class.
				if (info.LoadTable() == false)
					return;
			}
			_isLoadedAll = true;
		}

		/// <summary>
		/// Reads the client message table straight from Resources, using PathName/FileName as the
		/// resource path. Resources.Load expects that path relative to a Resources folder and
		/// without a file extension. A missing asset returns silently and leaves the table
		/// unparsed, and GetTxtClientMessage then looks up in that table.
		/// </summary>
		public void LoadTable_ClientMessageInfo()
		{
			var fullPathName = _txtClientMessageInfo.PathName + "/" + _txtClientMessageInfo.FileName;
			// The as cast turns a missing or non-TextAsset result into null, which takes the early
			// return.
			var ta = Resources.Load(fullPathName, typeof(TextAsset)) as TextAsset;
			if (ta == null)
				return;

			_txtClientMessageInfo.ParseTable(ta);
		}

        /// <summary>
        /// Same Resources pattern as LoadTable_ClientMessageInfo, applied to the CDN loading text
        /// table.
        /// </summary>
        public void LoadTable_CdnLoadingInfo()
        {
            var fullPathName = _txtCdnLoadingInfo.PathName + "/" + _txtCdnLoadingInfo.FileName;
            var ta = Resources.Load(fullPathName, typeof(TextAsset)) as TextAsset;
            if (ta == null)
                return;

            _txtCdnLoadingInfo.ParseTable(ta);
        }

		/// <summary>
		/// Loads battle data in three steps that must run in this order. First come the stage's
		/// placement and battlefield tables. Then, only when DataManager says the current stage
		/// needs monster data, comes the monster table named by the stage. Last come the AI pattern
		/// files of each monster the placement spawns. The spawn table is taken from the placement
		/// info parsed in the first step, so the AI step cannot move ahead of it. Each nested
		/// routine ends quietly on a missing asset or failed parse, and this routine goes on to the
		/// next step either way.
		/// </summary>
		public IEnumerator LoadTable_BattleLoadInfo()
		{
			var curStageInfo = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
			yield return StartCoroutine(LoadTableAsync_StageInternalInfo(curStageInfo));

			// Stages that need no monster data end here, so MONSTER_INFO keeps whatever file it
			// last parsed.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.IsNeedMonsterInfo_CurStage == false)
				yield break;

			yield return StartCoroutine(LoadTableAsync_MonsterInfo(curStageInfo.MonsterInfo_TableName));

			// Reads CurStageInfoData from DataManager again instead of using curStageInfo, so it
			// gets the stage DataManager holds after the earlier yields.
			var spawnMonsterInfoTable = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData._PlacmentInfo.GetSpawnMonsterInfoTable();
			yield return StartCoroutine(LoadTableAsync_MonsterAIInfo(spawnMonsterInfoTable));
		}

		/// <summary>
		/// Parses the two per-stage tables held by the StageInfoData itself, placement first and
		/// battlefield second. Both are fetched with LoadTextAsset. A placement failure returns
		/// before the battlefield file is requested, and the routine reports nothing back to its
		/// caller.
		/// </summary>
		public IEnumerator LoadTableAsync_StageInternalInfo(StageInfoData curStageInfo_)
		{
			var isSuccess = false;
			var infoData = curStageInfo_;

			// The file path comes from the placement loader carried on the stage data, not from
			// _dictTable.
			var url = infoData._PlacmentInfo.PathName + "/" + infoData._PlacmentInfo.FileName;
			TextAsset ta = null;
			yield return StartCoroutine(LoadTextAsset(url, (ta_) => ta = ta_));
			if (ta == null)
				yield break;

			isSuccess = infoData._PlacmentInfo.ParseTable(ta);
			if (isSuccess == false)
				yield break;

			url = infoData._BattleFieldInfo.PathName + "/" + infoData._BattleFieldInfo.FileName;
			// ta is reset to null before the second fetch, so a failed battlefield load is not
			// mistaken for the placement asset left over from the first.
			ta = null;
			yield return StartCoroutine(LoadTextAsset(url, (ta_) => ta = ta_));
			if (ta == null)
				yield break;

			isSuccess = infoData._BattleFieldInfo.ParseTable(ta);
			if (isSuccess == false)
				yield break;
		}

		/// <summary>
		/// Points the shared MonsterInfo loader at a stage-specific file and parses it. The
		/// FileName change stays on the shared instance. After a failed fetch, the loader keeps the
		/// new FileName while ParseTable is never called on it.
		/// </summary>
		public IEnumerator LoadTableAsync_MonsterInfo(string monsterInfoFileName_)
		{
			var isSuccess = false;
			// Indexing with typeof(MonsterInfo) throws KeyNotFoundException if that entry is ever
			// removed from _dictTable.
			var monsterInfo = _dictTable[typeof(MonsterInfo)];
			monsterInfo.FileName = monsterInfoFileName_;

			var url = monsterInfo.PathName + "/" + monsterInfo.FileName;
			TextAsset ta = null;
			yield return StartCoroutine(LoadTextAsset(url, (ta_) => ta = ta_));
			if (ta == null)
				yield break;

			isSuccess = monsterInfo.ParseTable(ta);
			if (isSuccess == false)
				yield break;
		}

		/// <summary>
		/// Walks every spawned monster and, for each one, every entry of Mon_AI_Pattern in list
		/// order, fetching and parsing one file at a time. The first missing asset or failed parse
		/// stops the whole walk, so monsters later in enumeration order keep unparsed patterns. A
		/// monster with an empty pattern list is passed over.
		/// </summary>
		public IEnumerator LoadTableAsync_MonsterAIInfo(Dictionary<int, MonsterInfoData> spawnMonsterInfoTable_)
		{
			var dictTable = spawnMonsterInfoTable_;
			// Explicit enumerator over the Dictionary. The dictionary must not change while this
			// coroutine is suspended at a yield, or the next MoveNext throws
			// InvalidOperationException.
			var iter = dictTable.GetEnumerator();
			while (iter.MoveNext())
			{
				var isSuccess = false;
				var infoData = iter.Current.Value;

				for (var idx = 0; idx < infoData.Mon_AI_Pattern.Count; ++idx)
				{
					// Each pattern entry is its own loader, with its own PathName, FileName and
					// ParseTable.
					var monsterAIInfo = infoData.Mon_AI_Pattern[idx];

					var url = monsterAIInfo.PathName + "/" + monsterAIInfo.FileName;
					TextAsset ta = null;
					// Each pattern gets a fresh ta declared inside the loop, so the lambda writes
					// to the variable of this iteration only.
					yield return StartCoroutine(LoadTextAsset(url, (ta_) => ta = ta_));
					if (ta == null)
						yield break;

					isSuccess = monsterAIInfo.ParseTable(ta);
					if (isSuccess == false)
						yield break;
				}
			}
		}

		// 텍스트 정보 획득 : Message
		public string GetTxtMessage(int index_)
		{
			// Dereferences the row directly, so the index must exist in TXT_MESSAGE_INFO. If
			// GetData yields null for it, this line throws NullReferenceException.
			return TXT_MESSAGE_INFO.GetData(index_).Message;
		}

		// 텍스트 정보 획득 : Client Message
		public string GetTxtClientMessage(int index_)
		{
			// Reads from the Resources-loaded table filled in Initialize, not from _dictTable. The
			// same rule holds: the row must exist, since Message is read without a check.
			return _txtClientMessageInfo.GetData(index_).Message;
		}

		// 텍스트 정보 획득 : System Message
		public string GetTxtSystemMessage<T>(Packet.Base.IPacket pkt_, T resultCode_)
		{
			// Forwards the packet and the result code, along with its type parameter, straight to
			// the system message table, which builds the text.
			var msg = TXT_SYSTEM_MESSAGE_INFO.GetMessage<T>(pkt_, resultCode_);
			return msg;
		}

		//	텍스트 정보 획득 : Tool Tip
		public string GetTxtHelpMessage(int index_)
		{
			// Returns the row's des field. As with GetTxtMessage, the index must exist.
			return TXT_HELP_INFO.GetData(index_).des;
		}

		public AccountSetInfoData GetAccountSetInfoData()
		{
			// The account setup table is read as a single row at key 0.
			return ACCOUNT_SET_INFO.GetData(0);
		}

		// CharacterSetInfoData 획득
		public CharacterSetInfoData GetCharacterSetInfoData(int index_)
		{
			return CHARACTER_SET_INFO.GetData(index_);
		}

		public Txt_CharacterSetInfoData GetTxt_CharacterSetInfoData(int characterIndex_)
		{
			return TXT_CHARACTER_SET_INFO.GetData(characterIndex_);
		}

		public CharacterGrowInfoData GetCharacterGrowInfoData(int level_)
		{
			return CHARACTER_GROW_INFO.GetData(level_);
		}

		/// <summary>
		/// Same lookup as GetCharExpInfoData: both read CHAR_EXP by level.
		/// </summary>
		public CharExpInfoData GetCharacterExpInfoData(int level_)
		{
			return CHAR_EXP.GetData(level_);
		}

		public CharacterTalentData GetCharacterTalentData(int index_)
		{
			return CHARACTER_TALENT.GetData(index_);
		}

		/// <summary>
		/// Returns the talents of one eCharacterTalent type as a list; the selection by type
		/// happens inside CHARACTER_TALENT.
		/// </summary>
		public List<CharacterTalentData> GetCharacterTalentDataList(eCharacterTalent type_)
		{
			return CHARACTER_TALENT.GetDataList(type_);
		}

		public Txt_Character_TalentData GetTxt_CharacterTalentData(int index_)
		{
			return TXT_CHARACTER_TALENT.GetData(index_);
		}

		public CharTalentResetInfoData GetCharTalentResetInfoData(int index_)
		{
			return CHAR_TALENT_RESET.GetData(index_);
		}

		public CharExpInfoData GetCharExpInfoData(int charLevel_)
		{
			return CHAR_EXP.GetData(charLevel_);
		}

		/// <summary>
		/// reinforceLevel_ defaults to 0, so callers that omit it get the row keyed with
		/// reinforcement level 0 for that skill.
		/// </summary>
		public SkillInfoData GetSkillInfoData(int skillIndex_, int reinforceLevel_ = 0)
		{
            return SKILL_INFO.GetData(skillIndex_, reinforceLevel_);
        }

		public Txt_SkillInfoData GetTxt_SkillInfoData(int skillIndex_, int reinforceLevel_)
		{
			// Unlike the other text lookups, this one calls a dedicated GetTxt_SkillInfoData on
			// the table, keyed by both skill index and reinforcement level.
			return TXT_SKILL_INFO.GetTxt_SkillInfoData(skillIndex_, reinforceLevel_);
		}

		public SkillStorageCountData GetSkillStorageCountData(int maxSkillStorage_)
		{ 
			return SKILL_STORAGE_COUNT.GetData(maxSkillStorage_);
		}

		public Skill_CraftInfoData GetSkillCraftInfoData(int skillIndex_)
		{
			return SKILL_CRAFT.GetData(skillIndex_);
		}

		public SkillExpInfoData GetSkillExpInfoData(int skillLevel_)
		{
			return SKILL_EXP.GetData(skillLevel_);
		}

		public ItemInfoData GetItemInfoData(int index_)
		{
			return ITEM_INFO.GetData(index_);
		}
		/// <summary>
		/// Keyed by item grade; the weapon, armor and contents lookups below also take a grade as
		/// their key.
		/// </summary>
		public ItemReleaseInfoData GetItemReleaseInfoData(int itemGrade_)
		{
			return ITEM_RELEASE_INFO.GetData(itemGrade_);
		}
		public ItemStorageCountData GetItemStorageCountData(int maxStorageCount_)
		{
			return ITEM_STORAGE_COUNT_INFO.GetData(maxStorageCount_);
		}
		public Txt_ItemInfoData GetTxt_ItemInfoData(int index_)
		{
			return TXT_ITEM_INFO.GetData(index_);
		}
		public ItemWeaponOptionData GetItemWeaponOptionData(int itemGrade_)
		{
			return ITEM_WEAPON_OPTION_INFO.GetData(itemGrade_);
		}
		public ItemArmorOptionData GetItemArmorOptionData(int itemGrade_)
		{
			return ITEM_ARMOR_OPTION_INFO.GetData(itemGrade_);
		}
		/// <summary>
		/// Accessory options are looked up by slot type and grade together, so both must match a
		/// row.
		/// </summary>
		public ItemAccessoriesOptionData GetItemAccessoriesOptionData(eItemSlotType itemSlotType_, int itemGrade_)
		{
			return ITEM_ACCESSORIES_OPTION_INFO.GetData(itemSlotType_, itemGrade_);
		}
		public ItemEffectOptionInfoData GetItemEffectOptionInfoData(int itemEffectIndex_)
		{
            return ITEM_EFFECT_OPTION_INFO.GetData(itemEffectIndex_);
		}

        public Txt_ItemEffectOptionInfoData GetTxt_ItemEffectOptionInfoData(int index_)
		{
            return TXT_ITEM_EFFECT_OPTION_INFO.GetData(index_);
		}
        public ItemSetOptionInfoData GetItemSetOptionInfoData(int itemSetOptionIndex_)
		{
            return ITEM_SET_OPTION_INFO.GetData(itemSetOptionIndex_);
		}
        public Txt_ItemSetOptionInfoData GetTxt_ItemSetOptionInfoData(int itemSetOptionIndex_)
		{
            return TXT_ITEM_SET_OPTION_INFO.GetData(itemSetOptionIndex_);
		}
		public ItemContentsInfoData GetItemContentsInfoData(int itemGrade_)
		{
			return ITEM_CONTENTS_INFO.GetData(itemGrade_);
		}
		public ItemReinforce_EXPData GetItemReinforce_EXPData(int materialItemGrade_)
		{
			return ITEM_REINFORCE_EXP_INFO.GetData(materialItemGrade_);
		}
		public ItemEvolutionInfoData GetItemEvolutionInfoData(int targetItemIndex_)
		{
			return ITEM_EVOLUTION_INFO.GetData(targetItemIndex_);
		}
		public RecordInfo_SkillData GetRecordInfo_SkillData(int recordIndex_)
		{
			return RECORD_INFO_SKILL.GetData(recordIndex_);
		}
		public RecordInfo_ItemData GetRecordInfo_ItemData(int recordIndex_)
		{
			return RECORD_INFO_ITEM.GetData(recordIndex_);
		}

		/// <summary>
		/// Reward rows are keyed by index together with eRecordDataType, so one index may resolve
		/// to different rows for different record types.
		/// </summary>
		public Record_RewardInfoData GetRecord_RewardInfoData( int index_, eRecordDataType type_ )
		{
			return RECORD_REWARD_INFO.GetData( index_, type_ );
		}
		public Txt_Record_RewardInfoData GetTxt_Record_RewardInfoData( int index_)
		{
			return TXT_RECORD_REWARD_INFO.GetData( index_ );
		}

		public Record_RewardGroupInfoData GetRecord_RewardGroupInfoData(int index_)
		{
			return RECORD_REWARD_GROUP_INFO.GetData(index_);
		}

		public StageInfoData GetStageInfoData(int stageIndex_)
		{
			return STAGE_INFO.GetData(stageIndex_);
		}

		public Txt_StageInfoData GetTxt_StageInfoData(int stageIndex_)
		{
			return TXT_STAGE_INFO.GetData(stageIndex_);
		}

		public StoryInfoData GetStoryInfoData(int storyIndex_)
		{
			return STORY_INFO.GetData(storyIndex_);
		}

		public Txt_StoryInfoData GetTxt_StoryInfoData(int storyIndex_)
		{
			return TXT_STORY_INFO.GetData(storyIndex_);
		}

		public ZoneInfoData_Adventure GetZoneInfoData_Adventure(int zoneIndex_)
		{
			return ZONE_INFO_ADVENTURE.GetData(zoneIndex_);
		}

		public Txt_ZoneInfo_AdventureData GetTxt_ZoneInfo_AdventureData(int zoneIndex_)
		{
			return TXT_ZONE_INFO_ADVENTURE.GetData(zoneIndex_);
		}

		public ZoneInfoData_StoryDungeon GetZoneInfoData_StoryDungeon(int zoneIndex_)
		{
			return ZONE_INFO_STORYDUNGEON.GetData(zoneIndex_);
		}

		public Stage_RecommendSkillInfoData GetStage_RecommendSkillInfoData(int stageIndex_)
		{
			return STAGE_RECOMMEND_SKILL_INFO.GetData(stageIndex_);
		}

		public Dungeon_EnemyInfoData Get_Dungeon_EnemyData(int index_)
		{
			return DUNGEON_ENEMYINFO.GetData(index_);
		}

		public Txt_Dungeon_EnemyInfoData GetTxt_Dungeon_EnemyData(int index_)
		{
			return TXT_DUNGEON_ENEMYINFO.GetData(index_);
		}

		/// <summary>
		/// Returns every exam tower row for the index as a list, with no filtering here, unlike the
		/// ordeal tower lookup below.
		/// </summary>
		public List<ZoneInfo_ExamTowerData> GetZoneInfo_ExamTowerData(int index_)
		{
			return ZONE_INFO_EXAM_TOWER.GetData(index_);
		}
		/// <summary>
		/// Builds a new list holding only the zone's ordeal tower rows whose Reset_Group equals
		/// DataManager's OrdealTowerResetGroup at call time. Example: rows with Reset_Group 1, 2, 1
		/// and a current group of 1 give a two-row list in table order. The result is never null
		/// but may be empty. The raw list must not be null, since its Count is read without a
		/// check.
		/// </summary>
		public List<ZoneInfo_OrdealTowerData> GetZoneInfo_OrdealTowerData(int zoneIdx_, int stageIdx_)
		{
			List<ZoneInfo_OrdealTowerData> list = new List<ZoneInfo_OrdealTowerData>() ;
			List<ZoneInfo_OrdealTowerData> raw = ZONE_INFO_ORDEAL_TOWER.GetData( zoneIdx_ );
			for (int i = 0; i < raw.Count; ++i)
			{
				if ( MonoSingleton<DataManager, DontDestroyable>.inst.OrdealTowerResetGroup == raw[i].Reset_Group )
				{
					list.Add( raw[i] );
				}
			}

			return list;
		}

		public Txt_StageRewardInfoData GetTxtStageRewardInfoData(int index_)
		{
			return TXT_STAGE_REWARD_INFO.GetData(index_);
		}

		public ZoneInfo_CollectingDungeonInfoData GetZoneCollecting(int index_)
		{
			return ZONE_INFO_COLLECTING_DUNGEON.GetData(index_);
		}

		public RevivalPriceInfoData GetRevivalInfoData(int index_)
		{
			return CHARACTER_REVIVALPRICE.GetData(index_);
		}

		public ArenaJoin_RewardInfoData GetArenaJoinRewardInfo(int index_)
		{
			return ARENA_JOIN_REWARD.GetData(index_);
		}

		public ArenaRank_RewardInfoData GetArenaRankRewardInfo(int index_)
		{
			return ARENA_RANK_REWARD.GetData(index_);
		}

		public Txt_ArenaJoin_RewardInfoData GetTxtArenaJoinRewardInfo(int index_)
		{
			return TXT_ARENA_JOIN_REWARD.GetData(index_);
		}

		public Txt_ArenaRank_RewardInfoData GetTxtArenaRankRewardInfo(int index_)
		{
			return TXT_ARENA_RANK_REWARD.GetData(index_);
		}

		public MailInfoData GetMailInfoData(int index_)
		{
			return MAIL_INFO.GetData(index_);
		}

		public Txt_MailInfoData GetTxtMailInfoData(int index_)
		{
			return TXT_MAIL_INFO.GetData(index_);
		}

		public MissionInfo_DailyData GetMissionDailyData(int index_)
		{
			return MISSION_DAILY.GetData(index_);
		}

		public MissionInfo_WeeklyData GetMissionWeeklyData(int index_)
		{
			return MISSION_WEEKLY.GetData(index_);
		}

		public MissionInfo_HeroData GetMissionHeroData(int index_)
		{
			return MISSION_HERO.GetData(index_);
		}

		public MissionInfo_SkillData GetMissionSkillData(int index_)
		{
			return MISSION_SKILL.GetData(index_);
		}

		public MissionInfo_ItemData GetMissionItemData(int index_)
		{
			return MISSION_ITEM.GetData(index_);
		}

		public MissionInfo_SocialData GetMissionSocialData(int index_)
		{
			return MISSION_SOCIAL.GetData(index_);
		}

		/// <summary>
		/// Quest steps are 1-based while the stored list is 0-based, hence the minus one. Example:
		/// Quest_Step 1 returns raw[0], and with three steps Quest_Step 3 returns raw[2]. Steps 0
		/// and 4 return null, as does a quest index whose list is null.
		/// </summary>
		public QuestInfoData GetQuestInfoData(int Quest_Index, int Quest_Step)
		{
			List<QuestInfoData> raw = QUEST_INFO.GetData(Quest_Index);
			if (null != raw)
			{
				int i = Quest_Step - 1;
				if(0 <= i && i < raw.Count)
					return raw[i];
			}

			return null;
		}

		/// <summary>
		/// Same 1-based step rule as GetQuestInfoData, applied to the quest text list.
		/// </summary>
		public Txt_QuestInfoData GetTxtQuestInfoData( int Quest_Index, int Quest_Step)
		{
			List<Txt_QuestInfoData> raw = TXT_QUEST_INFO.GetData( Quest_Index );
			if ( null != raw )
			{
				int i = Quest_Step - 1;
				if(0 <= i && i < raw.Count)
					return raw[i];
			}

			return null;
		}

		public CostumeInfoData GetCostumeInfoData(int index_)
		{
			return CUSTUME_INFO.GetData(index_);
		}

		public Txt_CostumeInfoData GetTxtCostumeInfoData(int index_)
		{
			return TXT_COSTUME_INFO.GetData(index_);
		}

		/// <summary>
		/// Picks the table by attendance type, then looks up idx_ in it; all five tables return the
		/// common DailyRewardData type. Any eAttendanceReward value outside the five cases falls
		/// through to null, including a member added to the enum later.
		/// </summary>
		public DailyRewardData GetDailyRewardData(eAttendanceReward type_, int idx_)
		{
			switch(type_)
			{
				case eAttendanceReward.Noraml:
					return DAILY_REWARD_INFO_NORMAL.GetData(idx_);
				case eAttendanceReward.New:
					return DAILY_REWARD_INFO_NEW.GetData(idx_);
				case eAttendanceReward.Return:
					return DAILY_REWARD_INFO_RETURN.GetData(idx_);
				case eAttendanceReward.Accrue:
					return DAILY_REWARD_INFO_ACCRUE.GetData(idx_);
				case eAttendanceReward.Consecutive:
					return DAILY_REWARD_INFO_CONTINUITY.GetData(idx_);
			}

			return null;
		}
			
		/// <summary>
		/// Guild settings come from one fixed row whose key is the numeric value of
		/// eGuild_Info.Guild_Setting. A null row from the table reaches the caller as null.
		/// </summary>
		public GuildInfo_InfoData GetGuildInfo_InfoData()
		{
			var idx = (int)eGuild_Info.Guild_Setting;

			GuildInfo_InfoData data = GUILD_INFO.GetData(idx);
			if (data == null)
				return null;

			return data;
		}

		public GuildInfo_LevelInfoData GetGuildInfo_LevelInfoData(int index_)
		{
			return GUILD_INFO_LEVEL.GetData(index_);
		}

		public GuildInfo_SkillInfoData GetGuildInfo_SkillInfoData(int index_)
		{
			return GUILD_INFO_SKILL.GetData(index_);
		}

		public GuildInfo_BuffInfoData GetGuildInfo_BuffInfoData(int index_)
		{
			return GUILD_INFO_BUFF.GetData(index_);
		}

		public GuildInfo_MarkInfoData GetGuildInfo_MarkInfoData(int index_)
		{
			return GUILD_INFO_MARK.GetData(index_);
		}

		public Txt_Guild_AttendanceRewardInfoData GetGuildAttendRewardInfoData(int index_)
		{
			return TXT_GUILD_ATTENDANCE_REWARD.GetData(index_);
		}

		public Txt_GuildInfo_SkillInfoData GetTxtGuildSkill(int index_)
		{
			return TXT_GUILD_SKILL.GetData(index_);
		}

		/// <summary>
		/// The shop category enum is cast to int to serve as the table key, so the enum's numeric
		/// values must match the keys in the shop text data.
		/// </summary>
		public List<Txt_ShopInfoData> GetTxtShopInfoDataList(Packet.Define.eShopCategory category_)
		{
			return TXT_SHOP_INFO.GetData((int)category_);
		}

		// 필터 : Filter을 적용한 텍스트 획득, 채팅
		public string GetFilteredText_Chat(string text_)
		{
			// Delegates the whole filtering to the chat bad-word table; the text comes back
			// already filtered.
			return BAD_WORDS_INFO_CHAT.GetFilteredText(text_);
		}

		public RewardInfoData GetRewardInfoData(int index_)
		{
			return REWARD_INFO.GetData(index_);
		}

		public Txt_RewardInfoData GetTxtRewardInfoData(int index_)
		{
			return TXT_REWARD_INFO.GetData(index_);
		}
		//-------------------------------------------------------------------
		
		public SoundInfoData GetSoundInfoData(int index_)
		{
			return SOUND_INFO.GetData(index_);
		}

		public List<TutorialInfoData> GetTutorialInfoDataList(int idx_)
		{
			return TUTORIAL_INFO.GetData(idx_);
		}

		/// <summary>
		/// Tutorial steps are 1-based like quest steps. Example: step_ 2 returns the second row of
		/// the list for idx_. Step 0, a step past the end, or a missing list gives null.
		/// </summary>
		public TutorialInfoData GetTutorialInfoData(int idx_, int step_)
		{
			List<TutorialInfoData> idx = TUTORIAL_INFO.GetData(idx_);
			if(null != idx)
			{
				int i = step_ - 1;
				if(0 <= i && i < idx.Count)
					return idx[i];
			}

			return null;
		}

		public List<Txt_TutorialInfoData> GetTxtTutorialInfoDataList(int idx_)
		{
			return TXT_TUTORIAL_INFO.GetData(idx_);
		}

		/// <summary>
		/// Text counterpart of GetTutorialInfoData with the same 1-based step rule and the same
		/// null results.
		/// </summary>
		public Txt_TutorialInfoData GetTxtTutorialInfoData(int idx_, int step_)
		{
			List<Txt_TutorialInfoData> idx = TXT_TUTORIAL_INFO.GetData(idx_);
			if(null != idx)
			{
				int i = step_ - 1;
				if(0 <= i && i < idx.Count)
					return idx[i];
			}

			return null;
		}

		public HelpInfoData GetHelpInfoData(int idx_)
		{
			return HELP_INFO.GetData(idx_);
		}

		public Txt_HelpInfoData GetTxtHelpinfoData(int idx_)
		{
			return TXT_HELP_INFO.GetData(idx_);
		}
		#endregion

		#region private method

		/// <summary>
		/// Splits a path-like url into the directory and the asset name that AssetManager.LoadAsync
		/// takes, and waits for that load. Example: Data/BaseLoadInfo/X.csv becomes the directory
		/// Data/BaseLoadInfo and the name X, since GetFileNameWithoutExtension drops any extension.
		/// actDone_ is passed straight to the asset manager, so the caller's callback decides where
		/// the TextAsset is stored.
		/// </summary>
		private IEnumerator LoadTextAsset(string url_, System.Action<TextAsset> actDone_)
		{
			var url = System.IO.Path.GetDirectoryName(url_);
			var subAssetName = Path.GetFileNameWithoutExtension(url_);
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadAsync<TextAsset>(url, actDone_, subAssetName, null));
		}
		#endregion
		//-------------------------------------------------------------------
	}
}
