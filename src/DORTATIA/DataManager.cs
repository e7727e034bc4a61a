/*
 * Caches server packet results and player state for many game features in one long-lived manager,
 * covering arena, chat, friends, guild, mail, missions, shop, tutorials, stages and new-mark
 * flags. Most of this part of the class declares the fields that the rest of the class reads and
 * writes. The arena section keeps the latest packets through setters that ignore null, plus one
 * update time per arena rank in a five-slot array that the constructor allocates and InitArenaData
 * resets. The profile section turns raw stat numbers into UI values: upgrade bonuses gated by item
 * type, critical and block percentage curves, a total stat scaled by a guild buff, and a resist
 * total raised by matching passive skills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Packet;
using Packet.Define;
using Packet.DataType;
using Packet.Data;

#region DORTATIA Class
namespace DORTATIA
{
	public partial class DataManager : MonoManager<DataManager, DontDestroyable>
	{
#region ArenaData
		/// <summary>
		/// Holds the most recent opponent data given to SetArenaOpponentData. It is null until then
		/// and again after ClearArenaOpponentData.
		/// </summary>
		Packet.Data.ArenaOpponentData _arenaOpponentDataRaw = null;
		/// <summary>
		/// The private setter discards its value, so assigning through this property has no effect.
		/// Change the backing field with SetArenaOpponentData or ClearArenaOpponentData instead.
		/// </summary>
		public Packet.Data.ArenaOpponentData  ArenaOpponentDataRaw
		{
			get { return _arenaOpponentDataRaw;	}
			private set {					}
		}
		
		/// <summary>
		/// Holds the last non-null my-info load result. It stays null until
		/// SetPKTArenaMyInfoLoadResult receives a packet.
		/// </summary>
		Packet.PKTArenaMyInfoLoadResult _pktArenaMyInfoLoadResult = null;
		public Packet.PKTArenaMyInfoLoadResult  PktArenaMyInfoLoadResult
		{
			get { return _pktArenaMyInfoLoadResult;	}
			private set {					}
		}
		
		/// <summary>
		/// Holds the last non-null rank list result. A null packet passed to the setter keeps the
		/// previous list.
		/// </summary>
		Packet.PKTArenaBattleRankListResult _pktArenaBattleRankListResult = null;
		public Packet.PKTArenaBattleRankListResult  PktArenaBattleRankListResult
		{
			get { return _pktArenaBattleRankListResult;	}
			private set {					}
		}
		
		/// <summary>
		/// Stores one time per eArenaRank, indexed by the enum's int value. The constructor gives
		/// it five slots, so only rank values 0 to 4 are valid indices.
		/// </summary>
		System.DateTime[] _arrArenaRankUpdateTIme;

		/// <summary>
		/// A null argument returns early and keeps the cached opponent data. To reset the data to
		/// null, call ClearArenaOpponentData.
		/// </summary>
		public void SetArenaOpponentData(Packet.Data.ArenaOpponentData pkt_)
		{
			if(pkt_==null)
				return;

			_arenaOpponentDataRaw = pkt_;
		}
		
		/// <summary>
		/// Sets the opponent data back to null. The setter cannot do this because it ignores null.
		/// </summary>
		public void ClearArenaOpponentData()
		{
			_arenaOpponentDataRaw = null;
		}
		
		/// <summary>
		/// Like the other arena setters, this ignores null, so a missing packet leaves the earlier
		/// result in place.
		/// </summary>
		public void SetPKTArenaMyInfoLoadResult(Packet.PKTArenaMyInfoLoadResult pkt_)
		{
			if(pkt_==null)
				return;
			
			_pktArenaMyInfoLoadResult = pkt_;
		}
		
		/// <summary>
		/// Replaces the cached rank list only when a packet is given. With null, the earlier list
		/// stays.
		/// </summary>
		public void SetPKTArenaBattleRankListResult(Packet.PKTArenaBattleRankListResult pkt_)
		{
			if(pkt_==null)
				return;
			
			_pktArenaBattleRankListResult = pkt_;
		}
		
		/// <summary>
		/// The enum value is used directly as the array index with no range check. A rank whose int
		/// value is 5 or more throws IndexOutOfRangeException.
		/// </summary>
		public void SetArenaRankUpdateTime(eArenaRank arenaRankType_, System.DateTime arenaRankUpdateTime_)
		{
			_arrArenaRankUpdateTIme[(int)arenaRankType_] = arenaRankUpdateTime_;
		}

		/// <summary>
		/// A slot that was never set returns DateTime.MinValue, which is both the default DateTime
		/// value and what InitArenaData writes. MinValue compares earlier than any real timestamp.
		/// Out-of-range ranks throw, as in the setter.
		/// </summary>
		public System.DateTime GetArenaRankUpdateTime(eArenaRank arenaRankType_)
		{
			return _arrArenaRankUpdateTIme[(int)arenaRankType_];
		}
		
		/// <summary>
		/// Writes DateTime.MinValue into every slot, which discards all stored update times. The
		/// loop follows the array length, so it adapts if the constructor size changes.
		/// </summary>
		private void InitArenaData()
		{
			for(int i=0; i<_arrArenaRankUpdateTIme.Length; i++)
			{
				_arrArenaRankUpdateTIme[i] = System.DateTime.MinValue;
			}
		}

#endregion

#region Chat&FriendRequest
		/// <summary>
		/// Groups received chat notify packets by chat group. Each group has its own list.
		/// </summary>
		Dictionary<eChatGroup, List<PKTSayNotifyResult>> _dicChatMsg = new Dictionary<eChatGroup, List<PKTSayNotifyResult>>();
		/// <summary>
		/// Maps a long key to a string for pending friend requests raised from chat.
		/// </summary>
		Dictionary<long, string> _dicChatFriendRequest = new Dictionary<long, string>();

		/// <summary>
		/// Block entries in the same long-to-string form as the friend request map.
		/// </summary>
		Dictionary<long, string> _dicChatBlock = new Dictionary<long, string>();
		
		float _curChatPingSecond;
		float _nextChatPingSecond;
		bool _isStageChat;

		string _guildNoticeMsg;
		
		eChatGroup _curChatGroupType;

		eGuildDropOutReason _curChatGuildStateType;
#endregion

#region PacketRealTimeEventSystem
		/// <summary>
		/// Both real-time event containers are created here, so they are never null when first
		/// read.
		/// </summary>
		cRealTimeEventInfo			_realTimeEventInfo = new cRealTimeEventInfo( );
		RealTimeEventSystemDataList	_realTimeEventList = new RealTimeEventSystemDataList( );
		
		DateTime		_realTimeEventLastSyncDateTime;
#endregion

#region PacketFriendInfo
		
		private static readonly float CHECK_FRIEND_INFO_PACKET;
		float _friendInfoPacketNextTime;
		float _friendInfoPacketTime;
		bool _isFriendInfoPacket = false;
		
		int _PlatformInviteCount = 0;
		int _RewardInviteCount = 0;

		int _friendHelpIndex;

		/// <summary>
		/// Game friends and platform friends are kept in separate lists. Both start empty.
		/// </summary>
		List<cFriendData>	_listGameFriend			= new List<cFriendData>( );
		List<cFriendData>	_listPlatformFriend		= new List<cFriendData>( );

		/// <summary>
		/// Friends waiting for acceptance and recommended friends, kept as summary entries rather
		/// than full friend data.
		/// </summary>
		List<cFriendSummaryData> _listAcceptStandby = new List<cFriendSummaryData>( );
		List<cFriendSummaryData> _listRecommend		= new List<cFriendSummaryData>( );

		cFriendHelp _friendHelpData					= new cFriendHelp( );
#endregion

#region PacketGuildInfo
		cAccountGuildInfoData	_AccountGuildInfoData	= new cAccountGuildInfoData( );

		cGuildInfoData			_MyGuildInfoData		= new cGuildInfoData( );
		cGuildMemberData		_MyGuildMemberData		= new cGuildMemberData( );

		/// <summary>
		/// Maps each guild skill to an int. A second map is keyed by string for the detailed skill
		/// data.
		/// </summary>
		Dictionary<eGuildSkill, int>	_dicGuildSkillMinData	= new Dictionary<eGuildSkill, int>( );
		Dictionary<string, GuildSkillData>	_dicGuildSkillData	= new Dictionary<string, GuildSkillData>( );

		Dictionary<string, GuildBuffData>	_dicGuildBuffData	= new Dictionary<string, GuildBuffData>( );

		/// <summary>
		/// Guild members of the player's own guild. Members seen on a visit are kept apart in
		/// _listGuildVisitMemberData.
		/// </summary>
		List<cGuildMemberData>	_listGuildMemberData	= new List<cGuildMemberData>( );

		List<cGuildRequestData> _listGuildRequestData = new List<cGuildRequestData>( );

		List<cGuildListData>	_listGuildListData		= new List<cGuildListData>( );
		List<cGuildHistoryData> _listGuildHistoryData	= new List<cGuildHistoryData>( );
		List<cGuildJoinData>	_listGuildJoinData		= new List<cGuildJoinData>( );

		List<cGuildMemberData>	_listGuildVisitMemberData	= new List<cGuildMemberData>( );

		cGuildRaceData		_guildRaceData		= new cGuildRaceData( );
		GuildMatchUpData	guildMatchData		= new GuildMatchUpData(  );
		Packet.Data.GuildMatchUpConfigData _guildMatchUpConfigData = new Packet.Data.GuildMatchUpConfigData( );
		
		int		_limitGuildJoinCount;
		
		bool	_isShowStageGuildBuff;
		bool	_isJoiningGuild;

		bool _isGuildMatchHistoryVisit;
#endregion

#region PacketMailInfo
		/// <summary>
		/// Mail entries keyed by a long id, so adding a second entry with the same id through Add
		/// throws.
		/// </summary>
		Dictionary<long, cMailData> _dicMailData = new Dictionary<long, cMailData>( );
		int _curMailCount;
#endregion

#region PacketMissionInfo
		/// <summary>
		/// The constructor fills this map with Daily, Weekly and Hero, all set to true. Reading any
		/// other mission type with the indexer throws KeyNotFoundException unless that key is added
		/// first.
		/// </summary>
		Dictionary<eMissionType, bool>			_dicMissionRefresh	= new Dictionary<eMissionType, bool>( );
		Dictionary<eMissionType, List<cMissionData>>	_dicMissionData		= new Dictionary<eMissionType, List<cMissionData>>( );

		/// <summary>
		/// Completed missions grouped under an int key. Open missions are grouped by mission type
		/// instead.
		/// </summary>
		Dictionary<int, List<cMissionData>>				_dicMissionCompleteData	= new Dictionary<int, List<cMissionData>>( );
		
		DateTime _missionWeekDateTime;
		DateTime _missionPresentTime;
#endregion

#region PacketMyProfile
		/// <summary>
		/// Base stats as public mutable ints. CalcTotalStat adds them to the per-source
		/// contributions declared below.
		/// </summary>
		public int				HealthPoint;
		public int				AttackPoint;
		public int				DefencePoint;
		public int				Accuracy;
		public int				Critical;
		public int				CriticalDamage;
		public int				EffectAccuracy;
		public int				Evasion;
		public int				Block;
		public int				EffectResist;
		public int				JusticeResist;
		public int				ProprietiesResist;
		public int				BenevolenceResist;
		public int				WisdomResist;
		
		public float			Dmg_Resilience;
		public float			Heal_Dmg_Resilience;
		public float			HP_Resilience;
		public float			DEF_Resilience;
		
		/// <summary>
		/// Per-source contributions are stored as floats. CalcTotalStat truncates each one to int
		/// before summing, so fractions below one point are dropped per source.
		/// </summary>
		public float		HealthPointForSkill;
		public float		AttackPointForSkill;
		public float		DefencePointForSkill;
		
		public float		HealthPointForItem;
		public float		AttackPointForItem;
		public float		DefencePointForItem;
		public int			AccuracyForItem;
		public int			CriticalForItem;
		public int			CriticalDamageForItem;
		public int			EffectAccuracyForItem;
		public int			EvasionForItem;
		public int			BlockForItem;
		public int			EffectResistForItem;
		public int			JusticeResistForItem;
		public int			ProprietiesResistForItem;
		public int			BenevolenceResistForItem;
		public int			WisdomResistForItem;
		
		public float		HealthPointForTalent;
		public float		AttackPointForTalent;
		public float		DefencePointForTalent;
		
		public float		AccuracyForTalent;
		public float		CriticalForTalent;
		public float		EffectAccuracyForTalent;
		
		/// <summary>
		/// The costume values start at 0, as they would by default.
		/// </summary>
		public float		HealthPointForCostume = 0;
		public float		AttackPointForCostume = 0;
		public float		DefencePointForCostume = 0;

        private Packet.Data.RewardGainedData _rewardGainedData;

		/// <summary>
		/// Only accessories give a health upgrade. Every other item type returns 0 without calling
		/// CalcItemStatUpgradeValue; for example, a Weapon yields 0 here.
		/// </summary>
		public int CalcItemStatUpgradeValue_Health(eItemType itemType_, int reinforceLevel_, int grade_)
		{
			if( itemType_ != eItemType.Accessories )
				return 0;
			return CalcItemStatUpgradeValue(itemType_, reinforceLevel_, grade_);
		}
		
		/// <summary>
		/// Only weapons give an attack upgrade. Armor and Accessories return 0 from this method.
		/// </summary>
		public int CalcItemStatUpgradeValue_Attack(eItemType itemType_, int reinforceLevel_, int grade_)
		{
			if( itemType_ != eItemType.Weapon )
				return 0;
			return CalcItemStatUpgradeValue(itemType_, reinforceLevel_, grade_);
		}

		/// <summary>
		/// Only armor gives a defence upgrade. Other types short-circuit to 0.
		/// </summary>
		public int CalcItemStatUpgradeValue_Defence(eItemType itemType_, int reinforceLevel_, int grade_)
		{
			if( itemType_ != eItemType.Armor )
				return 0;
			return CalcItemStatUpgradeValue(itemType_, reinforceLevel_, grade_);
		}

		/// <summary>
		/// Turns the critical stat into a percentage. At 0 the result is 75/1500*100 = 5%. At 100
		/// it is 225/1950*100 ≈ 11.54%. As the stat grows, the result approaches 1.5/4.5, or 33.3%.
		/// </summary>
		public float CalcCritical_UI(float critical_)
		{
			return (75 + (critical_ * 1.5f)) / (1500 + (critical_ * 4.5f)) * 100f;
		}

		/// <summary>
		/// Critical damage is shown as 150 plus the stat, so a stat of 30 shows as 180.
		/// </summary>
		public int CalcCriticalDamage_UI(int criticalDamage_)
		{
			return 150 + criticalDamage_;
		}

		/// <summary>
		/// Turns block into a percentage that starts at 5% for 0. At 100 it is 130/1250*100 =
		/// 10.4%. For very large stats the result approaches 0.8/2.5, or 32%.
		/// </summary>
		public float CalcBlock_UI(float block_)
		{
			return (50 + (block_ * 0.8f)) / (1000 + (block_ * 2.5f)) * 100f;
		}
		
		/// <summary>
		/// Each of the five addends is truncated toward zero before summing. The sum is then scaled
		/// by (1+guildBuff_) and truncated again. For example, base 100, skill 10.7, item 5.9 and a
		/// buff of 0.1 give 115*1.1 = 126.5, which becomes 126.
		/// </summary>
		public int CalcTotalStat(int baseStat_, float skillStat_, float itemStat_, float talentStat_, float costumeStat_, float guildBuff_)
		{
			return (int)(((int)baseStat_ + (int)skillStat_ + (int)itemStat_ + (int)talentStat_ + (int)costumeStat_)*(1+guildBuff_));
		}

		/// <summary>
		/// Adds to the given resist total the bonus from equipped passive skills. A bonus counts
		/// only when a skill's passive spell slot refers to spell index 11205. Passive slots one,
		/// two and three feed separate accumulators.
		/// </summary>
		public int CalcTotalStat_Resist_UI(int totalResist_)
		{
			float skillStat_1 = 0.0f;
			float skillStat_2 = 0.0f;
			float skillStat_3 = 0.0f;
			
			// Walks the equipped passive skill slots in CurSkillSlotData_Passive.
			for(int i = 0; i < CurSkillSlotData_Passive.Length; i++)
			{
				cSkillData skillData = CurSkillSlotData_Passive[(int)i];
				// An empty slot, or a skill without table info, adds no bonus.
				if( skillData == null || skillData.SkillInfoData == null) continue;
				
				if(skillData.SkillInfoData.Passive01_Spell_Index == 11205)
				{
					// Looks up the spell in the spell table. Its calculate type decides whether
					// the passive value is a flat amount or a percentage of the total passed in.
					SpellInfoData spellInfoData02 = MonoSingleton<TableManager, DontDestroyable>.inst.SPELL_INFO.GetData(skillData.SkillInfoData.Passive01_Spell_Index);
					// Only Integer and Percent are handled. Any other calculate type leaves this
					// slot's bonus at 0.
					SPELL_CALCULATE_TYPE spellCalType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellInfoData02.Calculate_Type);
					
					if(spellCalType == SPELL_CALCULATE_TYPE.Integer)
						skillStat_1 = skillData.SkillInfoData.Passive01_Value;
					else if(spellCalType == SPELL_CALCULATE_TYPE.Percent)
						skillStat_1 = totalResist_ * (skillData.SkillInfoData.Passive01_Value * 0.01f);
				}
				// The same rule applies to the skill's second passive slot, with the result held
				// in skillStat_2.
				if(skillData.SkillInfoData.Passive02_Spell_Index == 11205)
				{
					// For Percent, the bonus is a share of the unmodified totalResist_, not of a
					// total already raised by the other slots.
					SpellInfoData spellInfoData02 = MonoSingleton<TableManager, DontDestroyable>.inst.SPELL_INFO.GetData(skillData.SkillInfoData.Passive02_Spell_Index);
					SPELL_CALCULATE_TYPE spellCalType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellInfoData02.Calculate_Type);
					
					if(spellCalType == SPELL_CALCULATE_TYPE.Integer)
						skillStat_2 = skillData.SkillInfoData.Passive02_Value;
					else if(spellCalType == SPELL_CALCULATE_TYPE.Percent)
						skillStat_2 = totalResist_ * (skillData.SkillInfoData.Passive02_Value * 0.01f);
				}
				// The third passive slot follows the same flat or percent rule. Its bonus goes to
				// skillStat_3.
				if(skillData.SkillInfoData.Passive03_Spell_Index == 11205)
				{
					SpellInfoData spellInfoData02 = MonoSingleton<TableManager, DontDestroyable>.inst.SPELL_INFO.GetData(skillData.SkillInfoData.Passive03_Spell_Index);
					SPELL_CALCULATE_TYPE spellCalType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellInfoData02.Calculate_Type);
					
					if(spellCalType == SPELL_CALCULATE_TYPE.Integer)
						skillStat_3 = skillData.SkillInfoData.Passive03_Value;
					else if(spellCalType == SPELL_CALCULATE_TYPE.Percent)
						skillStat_3 = totalResist_ * (skillData.SkillInfoData.Passive03_Value * 0.01f);
				}
			}
			
			// The bonuses are added as floats and the sum is truncated toward zero. For example, a
			// total of 200 with a 10 Percent passive and a 5.5 Integer passive gives 200 + 20 +
			// 5.5 = 225.5, which becomes 225.
			return (int)(totalResist_ + skillStat_1 + skillStat_2 + skillStat_3);
		}
#endregion
		
		#region AutoBattleManager
        /// <summary>
        /// Both arrays have one flag per STAGE_TYPE value, below Max, and start false.
        /// </summary>
        bool[] combatAutoActiveArrayFlag = new bool[(int)STAGE_TYPE.Max];
        bool[] combatAutoWithSkillArrayFlag = new bool[(int)STAGE_TYPE.Max];
        #endregion

		#region SkillManager
		/// <summary>
		/// Starts at 1 rather than 0.
		/// </summary>
		int currentCharacterindex = 1;
		#endregion
		
#region PacketNotificationDataLoad
		/// <summary>
		/// Keeps load info per packet data load type. _curPacketDataLoadType records which type is
		/// currently in use.
		/// </summary>
		Dictionary<ePacketDataLoad, cPacketDataLoadInfo> _dicPacketDataLoad = new Dictionary<ePacketDataLoad, cPacketDataLoadInfo>();

		ePacketDataLoad	_curPacketDataLoadType;

		MovePanel _funcMovePanel;

		#region Character
		private static readonly int START_LAST_INDEX = 0;

		#endregion
		
		#region Skill
		
		/// <summary>
		/// The skill, item, stage and costume containers below are all created at construction, so
		/// they start empty rather than null.
		/// </summary>
		Packet.Data.SkillStorageData _curSkillStorageData = new Packet.Data.SkillStorageData();
		#endregion
		
		#region Item
		Packet.Data.ItemStorageData _curItemStorageData = new Packet.Data.ItemStorageData();

		#endregion
		
		#region Stage
		Packet.Data.StageDataMap _curStageData = new Packet.Data.StageDataMap();
		Packet.Data.StageConstraintDataMap _curStageConstraintData = new Packet.Data.StageConstraintDataMap();
		Packet.Data.StoryGridDataMap _curStoryGridData = new Packet.Data.StoryGridDataMap();
		
		#endregion
		
		#region Costume
		Packet.Data.CostumeDataList _curCostumeData = new Packet.Data.CostumeDataList();
		
		#endregion

		#region RecordReward
		int _recordRewardPoint;
		
		/// <summary>
		/// Individual record rewards and group record rewards are kept in separate lists.
		/// _recordRewardPoint holds the point total.
		/// </summary>
		List<cRecordRewardData>	_listRecordRewardData		= new List<cRecordRewardData>();
		List<cRecordGroupRewardData>	_listRecordGroupRewardData	= new List<cRecordGroupRewardData>();
		#endregion
#endregion
		
		
#region Shop
		DateTime _shopLastSyncDateTime;
		Dictionary<Packet.Define.eShopCategory, List<cShopData>>	_dicShopList	= new Dictionary<Packet.Define.eShopCategory, List<cShopData>>(); // key : group (buy box, buy money...)
		Dictionary<int, cShopData>	_dicPopupShopList	= new Dictionary<int, cShopData>(); // key : popup id(index)

		/// <summary>
		/// Target sale popups in list form. _dicTargetPopupList maps the same popup type by
		/// UniqueId.
		/// </summary>
		List<cGroupShopData> _listTargetSalePopupData		= new List<cGroupShopData>();
		Dictionary<Guid, cGroupShopData> _dicTargetPopupList	= new Dictionary<Guid, cGroupShopData>(); // key : UniqueId
		List<cGroupShopData> _listGroupPopupList			= new List<cGroupShopData>();

		/// <summary>
		/// Holds at most one group popup for each popup package kind, because the map is keyed by
		/// the enum.
		/// </summary>
		Dictionary<ePopupPacakge, cGroupShopData> _dicShowGroupPopupList  = new Dictionary<ePopupPacakge, cGroupShopData>();

		Dictionary<Guid, cBuyLimitData> _dicBuyLimitList	= new Dictionary<Guid, cBuyLimitData>(); // key : UniqueId
		
		Dictionary<Guid, Packet.Data.PopupBuyInfo>	_dicPopupBuyList	= new Dictionary<Guid, Packet.Data.PopupBuyInfo>(); // key : UniqueId
		
		/// <summary>
		/// Shop buffs keyed by buff kind. The gacha buff is held separately in _gachaShopBuffData.
		/// </summary>
		Dictionary<eShopBuff, cShopBuffData>	_dicShopBuffList	= new Dictionary<eShopBuff, cShopBuffData>();
		cShopBuffData _gachaShopBuffData = new cShopBuffData();
		
		PopupBuyInfo _queuePopupBuyInfoData = new PopupBuyInfo();

		/// <summary>
		/// This array is sized by Const.MAX_LOBBY_POPUP_PACAKGE, not by ePopupPacakge.Max like
		/// _arrIsShowPopup. An index valid for one array is therefore not guaranteed valid for the
		/// other.
		/// </summary>
		bool[] _arrIsPopupFirstLogin = new bool[Const.MAX_LOBBY_POPUP_PACAKGE];
		/// <summary>
		/// One show flag per ePopupPacakge value below Max. All flags start false.
		/// </summary>
		bool[] _arrIsShowPopup	= new bool[(int)ePopupPacakge.Max];
		
		bool	_isShowDailyPopup		= false;
		int _latelyBuyShopSN			= 0;
		int _targetSalePopupIdx			= 0;
		
		/// <summary>
		/// new Guid() is Guid.Empty, so no condition popup is selected at first.
		/// </summary>
		Guid _conditionPopupUniqueId = new Guid();
#endregion
		
#region PacketTutorial
		Dictionary<int, List<cTutorialData>>	_dicTutorialCompleteData	= new Dictionary<int, List<cTutorialData>>(); // key : TY_INDEX
		Dictionary<int, List<cTutorialData>>	_dicTutorialData			= new Dictionary<int, List<cTutorialData>>(); // key : TY_INDEX
		
		/// <summary>
		/// Two separate tutorial update lists. The one suffixed Pkt is kept apart from the plain
		/// one.
		/// </summary>
		List<TutorialUpdateData> _listTutorialUpdateData	= new List<TutorialUpdateData>();
		List<TutorialUpdateData> _listTutorialUpdateDataPkt	= new List<TutorialUpdateData>();
		
		List<cSkillData> _listTutorialSkillMaxLevelData		= new List<cSkillData>();
		List<int> _listTutorialSkillMaxLevelIndexData		= new List<int>();
		cSkillData _tutorialEquipSkillData					= new cSkillData();
		cSkillData _tutorialSkillData						= new cSkillData();
		cItemData _tutorialItemData							= new cItemData();
		
		cTutorialData _tutorialPanelMoveData				= new cTutorialData();

		/// <summary>
		/// One open-check flag per eTutorial_OpenFunc value below Max.
		/// </summary>
		bool[] _arrTutorialGUIOpenCheck = new bool[(int)eTutorial_OpenFunc.Max];
		bool _isTutorialCutScene;
		
		int _tutorialSkillMaxReinforceCount;
		int _tutorialCharacterDeathCount;
#endregion
		
		
		
#region TutorialData
		cTutorialData _tutorialBattleSceneData	= new cTutorialData();

		int _tutorialCutSceneStoryIndex;
		bool _isTutorialFirstLobbyPanel;

#endregion
		
#region Packet Structure

		#region AccountData

		/// <summary>
		/// Marked [Obsolete]. The account values are held in the separate fields below.
		/// SerializeField makes these private fields serialized and shown in the Unity Inspector.
		/// </summary>
		[Obsolete] [UnityEngine.SerializeField] private Packet.Data.AccountData _accountDataRaw = null;
		[UnityEngine.SerializeField] private string			_accountId;
		[UnityEngine.SerializeField] private string			_authKey;
		[UnityEngine.SerializeField] private long			_accountSN;
		[UnityEngine.SerializeField] private string			_nickName;
		[UnityEngine.SerializeField] private byte			_vipGrade;
		
		#endregion
		
		#region LinkedPlatformData
		
		/// <summary>
		/// No initializer, so this is null until the class assigns a list.
		/// </summary>
		[UnityEngine.SerializeField] private List<ePlatformType>	_linkedPlatformList;
		
		#endregion
		
		#region GoodsData
		
		/// <summary>
		/// Currency balances are plain ints, which limits each to int.MaxValue.
		/// </summary>
		[UnityEngine.SerializeField] private int			_curGold;
		[UnityEngine.SerializeField] private int			_curCash;
		[UnityEngine.SerializeField] private int			_curFriendShipPoint;
		[UnityEngine.SerializeField] private int			_curGuildContributePoint;
		[UnityEngine.SerializeField] private int			_curArenaPoint;
		
		#endregion

		#region VisitData

		[UnityEngine.SerializeField] private cVisitData _visitData = new cVisitData();
		
		#endregion

		#region CharacterData
		
		[UnityEngine.SerializeField] [Obsolete] private Packet.Data.CharacterData _curCharacterDataRaw = null;
		
		/// <summary>
		/// Unlike the costume lists, the character list and saved deck indices have no initializer
		/// and start null.
		/// </summary>
		[UnityEngine.SerializeField] private List<cCharacterData>	_listCharacterData;
		[UnityEngine.SerializeField] private cCharacterData			_curCharacterData;
		[UnityEngine.SerializeField] private int[]					_arrSaveDeckIndex;

		[UnityEngine.SerializeField] private int				_curDeckIndex;
		[UnityEngine.SerializeField] private eDeckType			_curDeckType;
		
		[UnityEngine.SerializeField] private eTalentType					_curTalentType;
		
		#endregion

		#region CostumeData
		[UnityEngine.SerializeField] private List<cCostumeData> _listCostumeData = new List<cCostumeData>();
		[UnityEngine.SerializeField] private List<cCostumeData> _listCostumeHaveData = new List<cCostumeData>();
		#endregion
		
		#region SkillData
		
		[UnityEngine.SerializeField]
		[Obsolete] private Packet.Data.SkillStorageData _skillStorageDataRaw = null;
		
		[UnityEngine.SerializeField] private List<cSkillData>	_listSkillStorageData;
		/// <summary>
		/// For each deck type, an array of maps from skill slot type to the skills in that slot.
		/// The field is null until built.
		/// </summary>
		Dictionary<eDeckType, Dictionary<eSkillSlotType, cSkillData[]>[]>	_dictSkillDeckData;
		
		[UnityEngine.SerializeField] private int				_curSkillStorageCount;
		[UnityEngine.SerializeField] private int				_maxSkillStorageCount;
				
// Skill Category Data Start ---------------------------------------------------------------------------------------------
		[UnityEngine.SerializeField] private eSkillCategory						_skillCategory;
		[UnityEngine.SerializeField] private eSkillSubCategory_All		_skillSubCategory_All;
		[UnityEngine.SerializeField] private eSkillSubCategory_Active	_skillSubCategory_Active;
		[UnityEngine.SerializeField] private eSkillSubCategory_Passive	_skillSubCategory_Passive;
		[UnityEngine.SerializeField] private eSkillSubCategory_Material	_skillSubCategory_Material;
		
// Skill Category Sort Type Start ----------------------------------------------------------------------------------------
		[UnityEngine.SerializeField]
		private eSortOrderType _skillSortOrderType;
// Skill Category Sort Type End ------------------------------------------------------------------------------------------
// Skill Category Data End -----------------------------------------------------------------------------------------------
		
		#endregion
		
		#region ItemData
		[UnityEngine.SerializeField]
		[Obsolete]private Packet.Data.ItemStorageData _itemStorageDataRaw = null;
		
		[UnityEngine.SerializeField] private List<cItemData> _listItemStorageData;
		/// <summary>
		/// Same layout as the skill decks, except each item slot type maps to a single item rather
		/// than an array.
		/// </summary>
		Dictionary<eDeckType, Dictionary<eItemSlotType, cItemData>[]>	_dictItemDeckData;

		[UnityEngine.SerializeField] private int				_curItemStorageCount;
		[UnityEngine.SerializeField] private int				_maxItemStorageCount;

// Item Category Data Start ---------------------------------------------------------------------------------------------
		[UnityEngine.SerializeField] private eItemCategory _itemCategory;
		[UnityEngine.SerializeField] private eItemSubCategory_Weapon _itemSubCategory_Weapon;
		[UnityEngine.SerializeField] private eItemSubCategory_Armor _itemSubCategory_Armor;
		[UnityEngine.SerializeField] private eItemSubCategory_Accessory _itemSubCategory_Accessory;
		[UnityEngine.SerializeField] private eItemSubCategory_Material _itemSubCategory_Material;
		[UnityEngine.SerializeField] private eItemSubCategory_Costume _itemSubCategory_Costume;
		
// Item Category Sort Type Start ----------------------------------------------------------------------------------------
		[UnityEngine.SerializeField] private eSortOrderType _itemSortOrderType;
// Item Category Sort Type End ------------------------------------------------------------------------------------------
// Item Category Data End -----------------------------------------------------------------------------------------------

		#endregion
		
		#region TalentData
		[UnityEngine.SerializeField] private int[] _arrMaxTalentLevel;
		[UnityEngine.SerializeField] private int[] _arrTalentFirstIndex;
		#endregion

		#region RecordSkillData

		[UnityEngine.SerializeField] private int _recordSkill_CurAchieveCount;
		[UnityEngine.SerializeField] private int _recordSkill_TotalAchieveCount;
		
		/// <summary>
		/// Record skill data, two levels deep by category and then subcategory. The field is null
		/// until built.
		/// </summary>
		Dictionary<eRecordSkillCategory, Dictionary<eRecordSkillSubCategory, cRecordData>>	_dictRecordSkillData;
		
		#endregion
		
		#region RecordItemData
		
		[UnityEngine.SerializeField] private int _recordItem_CurAchieveCount;
		[UnityEngine.SerializeField] private int _recordItem_TotalAchieveCount;
		
		/// <summary>
		/// Record item data with the same two-level layout as the skill records. It is also null
		/// until built.
		/// </summary>
		Dictionary<eRecordItemCategory, Dictionary<eRecordItemSubCategory, cRecordData>>	_dictRecordItemData;
		
		#endregion
		
		#region StageData
		[UnityEngine.SerializeField] [Obsolete] private Packet.Data.CollectingDungeonDataList _CollectingListRaw = null;
		[Obsolete] [UnityEngine.SerializeField] private Packet.Data.StageConstraintDataMap _stageConstraintDataRaw = null;
		[Obsolete] [UnityEngine.SerializeField] private Packet.Data.StageDataMap _stageDataRaw = null;

		/// <summary>
		/// Stage data keyed by clear-open stage type. It is initialized here, unlike the adventure
		/// zone and story act maps.
		/// </summary>
		Dictionary<Packet.Define.eClearOpenStageType, cStageData>	_dictClearOpenStageData	= new Dictionary<Packet.Define.eClearOpenStageType, cStageData>();

		StageInfoData _curStageInfoData;
		
		// ModeSelect
		[UnityEngine.SerializeField] private eAdventureZoneDifficulty	_curAdventureZoneDifficulty;
		[UnityEngine.SerializeField] private eAdventureZoneType	_curAdventureZoneType;
		/// <summary>
		/// Adventure zone data nested by difficulty and then zone type. The field starts null.
		/// </summary>
		Dictionary<eAdventureZoneDifficulty, Dictionary<eAdventureZoneType, cAdventureZoneData>>	_dictAdventureZoneData;
		
		[UnityEngine.SerializeField] private eStoryActType	_curStoryActType;
		[UnityEngine.SerializeField] private int _curStoryChapter;
		Dictionary<eStoryActType, cStoryActData>	_dictStoryActData;

		[UnityEngine.SerializeField] private bool _isClearAdventureAll;

		/// <summary>
		/// Each stage mode below keeps its own highest stage index and zone index.
		/// </summary>
		[UnityEngine.SerializeField] private int _maxAdventureStageIndex;
		[UnityEngine.SerializeField] private int _maxAdventureZoneIndex;
		
		[UnityEngine.SerializeField] private int _maxTabooTowerStageIndex;
		[UnityEngine.SerializeField] private int _maxTabooTowerZoneIndex;
		
		[UnityEngine.SerializeField] private int _maxStoryDungeonStageIndex;
		[UnityEngine.SerializeField] private int _maxStoryDungeonZoneIndex;
		
		[UnityEngine.SerializeField] private int _maxExamTowerStageIndex;
		[UnityEngine.SerializeField] private int _maxExamTowerZoneIndex;

		[UnityEngine.SerializeField] private int _curBackUpExp;
		[UnityEngine.SerializeField] private int _friendEarnExp;
		#endregion
		
		#endregion
		
		#region StageStopPacket

		/// <summary>
		/// One flag per stage mode, indexed by eLastPlayStageType below Max.
		/// </summary>
		bool[] _arrIsLastPlayStage = new bool[(int)eLastPlayStageType.Max];
		/// <summary>
		/// The stop type, the quit kind and _isStageStopPacket together describe the current stage
		/// stop.
		/// </summary>
		private Packet.Define.eStageStopType _curStageStopType;
		private eStageQuit	_curStageQuit;
		bool _isStageStopPacket;
		int	_serverCommandSN;
		#endregion
		
		#region ContinuousAdventure
		private int				_ordealTowerResetGroup;

		/// <summary>
		/// Continuous adventure data, created here so it is never null at first.
		/// </summary>
		cContinuousAdventureData _autoAdventureData = new cContinuousAdventureData();
		#endregion
		
		#region DailyReward
		
		/// <summary>
		/// Both daily reward arrays have exactly two entries, so only indices 0 and 1 are valid.
		/// </summary>
		bool[] _arrIsDailyRewardShow	= new bool[2];
		int[]  _arrDailyRewardDay = new int[2];
		#endregion

		#region EventReward
		
		/// <summary>
		/// Event attendance entries. _eventAttendanceShowCount keeps a count alongside them.
		/// </summary>
		List<cEventAttendanceData>	_listEventAttendanceData = new List<cEventAttendanceData>();
		int _eventAttendanceShowCount;
		#endregion

		#region MonoBehaviour

		/// <summary>
		/// Runs when the component is constructed, before any Unity callback. The mission refresh
		/// flags start as true for Daily, Weekly and Hero, so each mission list is treated as needing a
		/// refresh at first.
		/// </summary>
		public DataManager()
		{
			_dicMissionRefresh.Add(eMissionType.Daily, true);
			_dicMissionRefresh.Add(eMissionType.Weekly, true);
			_dicMissionRefresh.Add(eMissionType.Hero, true);

			// Five slots, one per arena rank used by SetArenaRankUpdateTime and
			// GetArenaRankUpdateTime. Allocating them here lets the arena accessors work before
			// InitArenaData runs.
			_arrArenaRankUpdateTIme = new System.DateTime[5];
		}

		#endregion
		
		/// <summary>
		/// Sentinel -1 for an empty quest index.
		/// </summary>
		private static readonly int EMPTY_QUEST_INDEX = -1;
		/// <summary>
		/// Sentinel -1 for a cleared cumulative value.
		/// </summary>
		private static readonly float CLEAR_CUMULATIVEVALUE = -1f;

		string guildMasterNickName = string.Empty;
		
		#region new mark
		/// <summary>
		/// New-mark flags, one array per UI area. Each is sized by its enum's Max or MAX so that an
		/// enum value can be used directly as an index, and all flags start false.
		/// </summary>
		bool[] _arrIsNewMark_Lobby		= new bool[(int)eNewMark_Lobby.Max];
		bool[] _arrIsNewMark_Hero		= new bool[(int)eNewMark_Hero.Max];
		bool[] _arrIsNewMark_SkillSlot	= new bool[(int)eNewMark_SkillSlot.Max];
		bool[] _arrIsNewMark_ItemTab	= new bool[(int)eItemType.Max];
		bool[] _arrisNewMark_Mission	= new bool[(int)Packet.DataType.eMissionType.MAX];
		bool[] _arrIsNewMark_Friend		= new bool[(int)eNewMark_Friend.Max];
		bool[] _arrIsNewMark_Post		= new bool[(int)eMailCategory.Max];
		bool[] _arrIsNewMark_RecordSkill = new bool[(int)eRecordSkillSubCategory.Max];
		bool[] _arrIsNewMark_RecordItem	= new bool[(int)eRecordItemSubCategory.Max];
		bool[] _arrIsNewMark_Dungeon		= new bool[(int)eDungeonMain.Max];
		bool[] _arrIsNewMark_PvP			= new bool[(int)ePvPMain.Max];
		bool[] _arrIsNewMark_Guild			= new bool[(int)eNewMark_Guild.Max];

		/// <summary>
		/// The next arena season start time and a refresh flag, kept with the new-mark state.
		/// </summary>
		DateTime _dtArenaNextSeasonStartTime;
		bool _isArenaNewRefresh;
		bool _isNewMark_RecordReward;
		int _curSkillCraftBadgeCount;
		#endregion

    }
}
#endregion
