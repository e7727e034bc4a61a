/*
 * Turns the game server's account load result into the client's account state and keeps that state
 * current. Initialize makes the talent arrays and the missions once. InitAccountData swaps every
 * per-account field for empty state, and MakeDataAll calls it first, then fills money, character,
 * skills, items, costumes, stages, tutorials and the rest from the packet and the TableManager
 * tables, with the stat update last. Paged loads merge each server page into the held raw data,
 * rebuild the derived lists and ask for the next page through EndPacketDataLoad until the paging
 * ends. The remaining members are accessors and rule checks over these shared fields, mostly
 * indexed by enum values, which panels, tutorials and the shop read.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using Packet;
using Packet.Base;
using Packet.Data;
using Packet.DataType;
using Packet.Define;

#pragma warning disable 618

namespace DORTATIA
{
	/// <summary>
	/// The core part of DataManager: the manager's life cycle, the account data taken in at login
	/// (MakeDataAll) and the accessors over the state fields declared in DataManager.cs.
	/// </summary>
	public partial class DataManager : MonoManager<DataManager, DontDestroyable>
	{
#region MonoManager
		/// <summary>
		/// The talent arrays and the missions are filled by their tables as they load, so they are
		/// made here once; the account's state is made again at each login.
		/// </summary>
		public override void Initialize()
		{
			// Sized by eCharacterTalent.Max, so every talent type's int value is a valid index.
			_arrMaxTalentLevel = new int[(int)eCharacterTalent.Max];
			_arrTalentFirstIndex = new int[(int)eCharacterTalent.Max];
			InitMissionData();
			// MakeDataAll runs InitAccountData again, so the account state set here is only the
			// empty state that exists before the first login.
			InitAccountData();
		}

		/// <summary>
		/// New objects are made rather than cleared, so a list a panel still holds from the last
		/// account keeps its contents instead of emptying under it.
		/// </summary>
		private void InitAccountData()
		{
			_accountDataRaw = null;
			_linkedPlatformList = new List<ePlatformType>();
			_listCharacterData = new List<cCharacterData>();
			_curCharacterData = new cCharacterData();
			// One remembered deck index per deck type, all 0 after a reset.
			_arrSaveDeckIndex = new int[(int)eDeckType.Max];
			_curDeckIndex = 0;
			_curDeckType = eDeckType.NormalDeck;
			_curTalentType = eTalentType.NormalTalent;
			_visitData.Init();
			// Emptying the paging records makes the next paged load start from START_LAST_INDEX.
			_dicPacketDataLoad.Clear();

			// Each part resets its own fields. InitSkillData rebuilds the deck slots that the stat
			// code reads.
			InitArenaData();
			InitChatMsgData();
			InitFriendData();
			InitSkillData();
			InitItemData();
			InitCostumeData();
			InitRecordData();
			InitNewData();
		}

		/// <summary>
		/// Ends the login; the account data goes with the component, which SceneManager.Restart destroys at the end
		/// of the frame, so the old scene's objects still read it until the new level loads.
		/// </summary>
		public override void Terminate()
		{
			// With _authKey empty, CheckLogin turns false at once, even though _accountDataRaw is
			// still set.
			_accountSN = 0;
			_authKey = string.Empty;
			_nickName = string.Empty;
		}

		/// <summary>
		/// Called by UIManager every frame: the chat ping and the real-time event sync.
		/// </summary>
		public void MainUpdate()
		{
			// Each frame runs the chat ping first, then the event sync.
			UpdateChatPingPacket();
			UpdateRealTimeEvent();
		}

		/// <summary>
		/// Logged in once the account data of the game server has been taken in.
		/// </summary>
		public bool CheckLogin()
		{
			// The two halves are set at different times: MakeDataAll sets the account data, the
			// AuthKey setter sets the key, and Terminate clears the key.
			return _accountDataRaw != null && !string.IsNullOrEmpty(_authKey);
		}

		/// <summary>
		/// Takes the account data load result, sent by the game server after login or character
		/// creation, into the manager's state.
		/// </summary>
		public void MakeDataAll(PKTAccountDataLoadResult pkt_)
		{
			// Everything from a previous account is reset before the packet is read.
			InitAccountData();

			AccountData accountData = pkt_.AccountData;
			_accountDataRaw = accountData;
			_accountSN = accountData.AccountSN;
			_nickName = accountData.AccountInfoData.NickName;
			_vipGrade = pkt_.MyVIPGrade;
			_ordealTowerResetGroup = pkt_.OrdealTowerResetGroup;

			AccountInfoData info = accountData.AccountInfoData;
			_curGold = info.MoneyData.Gold;
			_curCash = info.MoneyData.Cash;
			_curFriendShipPoint = info.FriendshipPoint;
			_curArenaPoint = info.ArenaPoint;
			_curGuildContributePoint = pkt_.GuildContributePoint;
			_maxSkillStorageCount = info.SkillStorageCount;
			_maxItemStorageCount = info.ItemStorageCount;

			// Comes before the skill and stage steps below, which read the raw deck list and the
			// clear-open map from _curCharacterDataRaw.
			MakeCharacterData(accountData);
			// One character per account, so the list holds only the current one.
			_listCharacterData.Add(_curCharacterData);
			_curSkillStorageData = accountData.SkillStorageData;
			_curItemStorageData = accountData.ItemStorageData;
			_curStageData = accountData.StageDataMap;
			_curStageConstraintData = accountData.StageConstraintDataMap;
			_curStoryGridData = accountData.StoryGridDataMap;
			_curCostumeData = accountData.CostumeDataList;
			// The held fields and the raw fields start from the same maps of the packet.
			_stageDataRaw = accountData.StageDataMap;
			_stageConstraintDataRaw = accountData.StageConstraintDataMap;

			MakeSkillData_First(accountData);
			MakeItemData_First(accountData);
			MakeCostumeData(accountData.CostumeDataList);
			MakeBuyLimitData(accountData.BuyLimitInfo);
			UpdateShopBuffData(accountData.GoodsFuncDataList);
			for (int i = 0; i < accountData.PopupBuyInfoList.Count; i++)
			{
				AddPopupBuyData(accountData.PopupBuyInfoList[i]);
			}

			MakeTutorialData(pkt_.TutorialDataList);
			// Needs _curStageData and _curStoryGridData, which are set above.
			MakeStageData();
			MakeMissionData(pkt_.MissionDataList, true);
			_missionWeekDateTime = pkt_.MissionFirstWeekDateTime;
			MakeRealTimeEventData(pkt_.RealTimeEventSystemDataList, pkt_.RealTimeEventLastSyncDateTime);
			MakeGuildData(pkt_);
			MakeChatMsgData(pkt_.GuildNotice);
			MakeMailData(pkt_);
			MakeNewData(pkt_);

			// Runs last, because the totals read the skill, item and costume data made above.
			UpdateCharacterStatAll();
		}
#endregion

#region Account
		public AccountData AccountData { get { return _accountDataRaw; } }
		public string AccountId { get { return _accountId; } set { _accountId = value; } }
		public string AuthKey { get { return _authKey; } set { _authKey = value; } }
		public long AccountSN { get { return _accountSN; } set { _accountSN = value; } }
		public string NickName { get { return _nickName; } set { _nickName = value; } }
		public byte VIPGrade { get { return _vipGrade; } set { _vipGrade = value; } }
		public List<ePlatformType> LinkedPlatformList { get { return _linkedPlatformList; } set { _linkedPlatformList = value; } }

		public int CurGold { get { return _curGold; } set { _curGold = value; } }
		public int CurCash { get { return _curCash; } set { _curCash = value; } }
		public int CurFriendShipPoint { get { return _curFriendShipPoint; } set { _curFriendShipPoint = value; } }
		public int CurGuildContributePoint { get { return _curGuildContributePoint; } set { _curGuildContributePoint = value; } }
		public int CurArenaPoint { get { return _curArenaPoint; } set { _curArenaPoint = value; } }
		public string GUILDMASTERNICKNAME { get { return guildMasterNickName; } set { guildMasterNickName = value; } }
		public int ServerCommandSN { get { return _serverCommandSN; } set { _serverCommandSN = value; } }
		public int OrdealTowerResetGroup { get { return _ordealTowerResetGroup; } set { _ordealTowerResetGroup = value; } }

		public StagePowerData GetStagePowerData(eStagePowerType stagePowerType_)
		{
			// Before login, or for a type past the end of the list, the answer is null.
			if (_accountDataRaw == null || (int)stagePowerType_ >= _accountDataRaw.AccountInfoData.StagePowerDataList.DataList.Count)
				return null;
			return _accountDataRaw.AccountInfoData.StagePowerDataList.DataList[(int)stagePowerType_];
		}

		public void SetStagePowerDataList(eStagePowerType stagePowerType_, StagePowerData stagePowerData_)
		{
			if (_accountDataRaw == null || stagePowerData_ == null)
				return;
			// The list is indexed by the stage power type.
			List<StagePowerData> list = _accountDataRaw.AccountInfoData.StagePowerDataList.DataList;
			// Example: with 2 entries and type 4, entries 2, 3 and 4 are added, and then entry 4
			// is replaced.
			while (list.Count <= (int)stagePowerType_)
				list.Add(new StagePowerData());
			list[(int)stagePowerType_] = stagePowerData_;
		}
#endregion

#region Character
		/// <summary>
		/// Each reset replaces _curCharacterData with an empty object, so these getters read
		/// defaults instead of failing before login.
		/// </summary>
		public cCharacterData CurCharacterData { get { return _curCharacterData; } }
		public long CharacterSN { get { return _curCharacterData.SN; } }
		public int CurCharacterIndex { get { return _curCharacterData.Index; } }
		public CHARACTER_TYPE Type { get { return _curCharacterData.Type; } }
		public WEAPON_TYPE BaseWeapon { get { return _curCharacterData.BaseWeapon; } }
		public int CostumeIndex { get { return _curCharacterData.CostumeIndex; } set { _curCharacterData.CostumeIndex = value; } }
		public int CharacterLevel { get { return _curCharacterData.Level; } set { _curCharacterData.Level = value; } }
		public int CharacterExp { get { return _curCharacterData.Exp; } set { _curCharacterData.Exp = value; } }
		public int CharacterTalentResetCount { get { return _curCharacterData.TalentResetCount; } set { _curCharacterData.TalentResetCount = value; } }
		public int BackUpCharacterExp { get { return _curBackUpExp; } set { _curBackUpExp = value; } }
		public int FriendEarnExp { get { return _friendEarnExp; } set { _friendEarnExp = value; } }
		/// <summary>
		/// Set by SetPrevCharacterData(false).
		/// </summary>
		public int PrevCharacterLevel { get; private set; }
		public int PrevCharacterExp { get; private set; }

		/// <summary>
		/// false keeps the level and experience before a stage (the stage start, and the result
		/// screen's experience bar reads them); true puts the character back to them.
		/// </summary>
		public void SetPrevCharacterData(bool isSet_)
		{
			if (isSet_)
			{
				// Written through the properties, so the values go into _curCharacterData.
				CharacterLevel = PrevCharacterLevel;
				CharacterExp = PrevCharacterExp;
				return;
			}
			PrevCharacterLevel = CharacterLevel;
			PrevCharacterExp = CharacterExp;
		}

		public cVisitData VisitData { get { return _visitData; } }

		/// <summary>
		/// True while the screens show the player's own character, not a visited one.
		/// </summary>
		public bool IsUnvisited { get { return _visitData.VisitType == eVisitType.None; } }

		public void SetupVisitData(eVisitType visitType_, long accountSN_, string nickName_, PKTFriendVisitResult pkt_)
		{
			// Init runs first, so no field from an earlier visit is left over.
			_visitData.Init();
			_visitData.Setup(visitType_, nickName_, pkt_, accountSN_);
		}

		public void SetupVisitData(eVisitType visitType_, sUserData userData_, PKTGuildMatchUpHistoryBattleDataResult pkt_)
		{
			_visitData.Init();
			_visitData.Setup(visitType_, userData_, pkt_);
		}

		public int CurDeckIndex { get { return _curDeckIndex; } set { _curDeckIndex = value; } }
		public eDeckType CurDeckType { get { return _curDeckType; } set { _curDeckType = value; } }
		public eTalentType CurTalentType { get { return _curTalentType; } set { _curTalentType = value; } }

		/// <summary>
		/// Each deck type remembers its last deck index; -1 keeps the remembered one.
		/// </summary>
		public void SetCurDeckType(eDeckType deckType_, int deckIndex_ = -1)
		{
			// Saves the index of the deck being left before the switch. Example: on the normal
			// deck at index 2, switching to guild match-up with -1 takes the guild's saved 0, and
			// switching back with -1 restores 2.
			_arrSaveDeckIndex[(int)_curDeckType] = _curDeckIndex;
			_curDeckType = deckType_;
			_curDeckIndex = deckIndex_ == -1 ? _arrSaveDeckIndex[(int)deckType_] : deckIndex_;
			// The stats follow the new deck's slots.
			UpdateCharacterStatAll();
		}

		public void SetCurDeckIndex(int deckIndex_)
		{
			_curDeckIndex = deckIndex_;
			// Also stored as the remembered index, so a later switch of deck type returns to it.
			_arrSaveDeckIndex[(int)_curDeckType] = deckIndex_;
			UpdateCharacterStatAll();
		}

		public void SetCurTalentType(eTalentType talentType_)
		{
			_curTalentType = talentType_;
			// Only the talent part of the stats is recomputed.
			UpdateStatForTalent();
		}

		/// <summary>
		/// No range checks: the enum value is the index into arrays sized by eCharacterTalent.Max.
		/// </summary>
		public void SetMaxTalentLevel(eCharacterTalent type_, int level_) { _arrMaxTalentLevel[(int)type_] = level_; }

		public int GetMaxTalentLevel(eCharacterTalent type_) { return _arrMaxTalentLevel[(int)type_]; }

		public void SetTalentFirstIndex(eCharacterTalent type_, int talentIndex_) { _arrTalentFirstIndex[(int)type_] = talentIndex_; }

		public int GetTalentFirstIndex(eCharacterTalent type_) { return _arrTalentFirstIndex[(int)type_]; }

		/// <summary>
		/// A linear search of the owned list for the current costume index; null when that costume
		/// is not owned.
		/// </summary>
		public cCostumeData CurCostumeData { get { return _listCostumeHaveData.Find((data) => data.CostumeIndex == CostumeIndex); } }
		public List<cCostumeData> ListCostumeData { get { return _listCostumeData; } set { _listCostumeData = value; } }
		public List<cCostumeData> ListCostumeHaveData { get { return _listCostumeHaveData; } set { _listCostumeHaveData = value; } }

		public int CalcTotalStat(int baseStat_, float skillStat_ = 0, float itemStat_ = 0)
		{
			// The three further parts of the total are passed as 0.
			return CalcTotalStat(baseStat_, skillStat_, itemStat_, 0, 0, 0);
		}
#endregion

#region Skill
		public List<cSkillData> ListSkillStorageData { get { return _listSkillStorageData; } }
		public Dictionary<eDeckType, Dictionary<eSkillSlotType, cSkillData[]>[]> DictSkillDeckData { get { return _dictSkillDeckData; } }
		/// <summary>
		/// Uses the current deck type and index. The indexers throw for an index outside the deck
		/// array, which holds 3 normal decks and 1 guild match-up deck.
		/// </summary>
		public cSkillData[] CurSkillSlotData_Active { get { return _dictSkillDeckData[_curDeckType][_curDeckIndex][eSkillSlotType.Active]; } }
		public cSkillData[] CurSkillSlotData_Passive { get { return _dictSkillDeckData[_curDeckType][_curDeckIndex][eSkillSlotType.Passive]; } }
		/// <summary>
		/// The normal deck at its remembered index, whatever deck is current.
		/// </summary>
		public cSkillData[] CurRepSkillSlotData_Active { get { return _dictSkillDeckData[eDeckType.NormalDeck][_arrSaveDeckIndex[(int)eDeckType.NormalDeck]][eSkillSlotType.Active]; } }
		public cSkillData[] CurRepSkillSlotData_Passive { get { return _dictSkillDeckData[eDeckType.NormalDeck][_arrSaveDeckIndex[(int)eDeckType.NormalDeck]][eSkillSlotType.Passive]; } }
		public int CurSkillStorageCount { get { return _curSkillStorageCount; } set { _curSkillStorageCount = value; } }
		public int MaxSkillStorageCount { get { return _maxSkillStorageCount; } set { _maxSkillStorageCount = value; } }
		public eSkillCategory SkillCategory { get { return _skillCategory; } set { _skillCategory = value; } }
		public eSkillSubCategory_All SkillSubCategory_All { get { return _skillSubCategory_All; } set { _skillSubCategory_All = value; } }
		public eSkillSubCategory_Active SkillSubCategory_Active { get { return _skillSubCategory_Active; } set { _skillSubCategory_Active = value; } }
		public eSkillSubCategory_Passive SkillSubCategory_Passive { get { return _skillSubCategory_Passive; } set { _skillSubCategory_Passive = value; } }
		public eSkillSubCategory_Material SkillSubCategory_Material { get { return _skillSubCategory_Material; } set { _skillSubCategory_Material = value; } }
		public eSortOrderType SkillSortOrderType { get { return _skillSortOrderType; } set { _skillSortOrderType = value; } }

		public bool CheckSkillCategory(cSkillData data_)
		{
			// The filter is the sub-category chosen for the selected category. An unknown category
			// matches nothing.
			switch (_skillCategory)
			{
			case eSkillCategory.All:
				return data_.CheckSubCategory(_skillSubCategory_All);
			case eSkillCategory.Active:
				return data_.CheckSubCategory(_skillSubCategory_Active);
			case eSkillCategory.Passive:
				return data_.CheckSubCategory(_skillSubCategory_Passive);
			case eSkillCategory.Material:
				return data_.CheckSubCategory(_skillSubCategory_Material);
			default:
				return false;
			}
		}

		/// <summary>
		/// 3 normal decks and 1 guild match-up deck, each with empty active and passive slots.
		/// </summary>
		private void InitSkillData()
		{
			_listSkillStorageData = new List<cSkillData>();
			// Capacity 2, for the two deck types added below.
			_dictSkillDeckData = new Dictionary<eDeckType, Dictionary<eSkillSlotType, cSkillData[]>[]>(2);
			_dictSkillDeckData.Add(eDeckType.NormalDeck, new Dictionary<eSkillSlotType, cSkillData[]>[3]);
			_dictSkillDeckData.Add(eDeckType.GuildMatchUpDeck, new Dictionary<eSkillSlotType, cSkillData[]>[1]);
			foreach (var decks in _dictSkillDeckData.Values)
			{
				for (int i = 0; i < decks.Length; i++)
				{
					decks[i] = new Dictionary<eSkillSlotType, cSkillData[]>(2);
					// Every slot is a real cSkillData set to unequipped, so the slot getters never
					// hand out null entries.
					decks[i].Add(eSkillSlotType.Active, NewSkillSlots((int)SKILL_SLOT.Max));
					decks[i].Add(eSkillSlotType.Passive, NewSkillSlots((int)PASSIVE_SKILL_SLOT.Max));
				}
			}
		}

		private static cSkillData[] NewSkillSlots(int count_)
		{
			cSkillData[] slots = new cSkillData[count_];
			for (int i = 0; i < count_; i++)
			{
				slots[i] = new cSkillData();
				slots[i].UnequipSlot();
			}
			return slots;
		}

		/// <summary>
		/// Like MakeItemData_First: storage is read only to fill the equipped slots and the stats;
		/// the storage list itself is loaded when the skill screen asks for it.
		/// </summary>
		private void MakeSkillData_First(AccountData accountData_)
		{
			// SetupSkillDecks finds the equipped skills by StorageSlotId in this list, so the list
			// must be filled first.
			FillSkillStorage(accountData_.SkillStorageData);
			SetupSkillDecks();
			UpdateStatForSkill();
			// From here the storage list stays empty until the paged skill storage load fills it.
			_listSkillStorageData.Clear();
		}

		private void MakeSkillData(SkillStorageData skillStorageData_)
		{
			// A null page leaves the storage, the decks and the stats as they were.
			if (skillStorageData_ == null)
				return;
			_skillStorageDataRaw = skillStorageData_;
			FillSkillStorage(skillStorageData_);
			SetupSkillDecks();
			// Sorted in descending order for the skill screen.
			SortSkillStorageData(eSortOrderType.Desc);
			UpdateStatForSkill();
		}

		private void FillSkillStorage(SkillStorageData skillStorageData_)
		{
			_listSkillStorageData.Clear();
			// The count is the number of slots in the raw map.
			_curSkillStorageCount = skillStorageData_.Slot.Count;
			foreach (var pair in skillStorageData_.Slot)
			{
				cSkillData skillData = new cSkillData();
				skillData.Init();
				// Map keys are storage slot ids as text. int.Parse throws on a key that is not a
				// number.
				skillData.Setup(pair.Value, int.Parse(pair.Key));
				_listSkillStorageData.Add(skillData);
			}
		}

		private void SetupSkillDecks()
		{
			// Reads the current character's raw deck list; its fourth entry is the guild match-up
			// deck.
			List<SkillDeckData> skillDeckDataList = _curCharacterDataRaw.SkillDeckDataList;
			for (int i = 0; i < skillDeckDataList.Count; i++)
			{
				SkillDeckData deck = skillDeckDataList[i];
				if (deck.DeckId == -1)
				{
					// As for items: no deck from the server; the fourth entry is the guild match-up
					// deck, laid out like normal deck 0 with its equipped slots empty.
					eDeckType deckType = i == 3 ? eDeckType.GuildMatchUpDeck : deck.DeckType;
					int deckId = i == 3 ? 0 : -1;
					// Any other missing deck is skipped and keeps the slots it already had.
					if (deckId < 0)
						continue;
					foreach (eSkillSlotType slotType in new eSkillSlotType[] { eSkillSlotType.Active, eSkillSlotType.Passive })
					{
						// Uses normal deck 0's slots as they are at this point. If that deck comes
						// later in the list, the layout is copied before that deck is set up.
						cSkillData[] source = _dictSkillDeckData[eDeckType.NormalDeck][0][slotType];
						cSkillData[] target = _dictSkillDeckData[deckType][deckId][slotType];
						for (int j = 0; j < target.Length; j++)
						{
							target[j].Init();
							// Equipped slots become Empty; Lock and Empty states are copied as
							// they are.
							target[j].SlotState = source[j].IsSlotState_Equip ? eSkillSlotState.Empty : source[j].SlotState;
						}
					}
					continue;
				}
				// Unknown deck types, and deck ids past the deck array, are skipped.
				if (!_dictSkillDeckData.ContainsKey(deck.DeckType) || deck.DeckId >= _dictSkillDeckData[deck.DeckType].Length)
					continue;
				SetupSkillSlotData(deck.DeckType, deck.DeckId, deck.ActiveSkillSlotData, _dictSkillDeckData[deck.DeckType][deck.DeckId][eSkillSlotType.Active]);
				SetupSkillSlotData(deck.DeckType, deck.DeckId, deck.PassiveSkillSlotData, _dictSkillDeckData[deck.DeckType][deck.DeckId][eSkillSlotType.Passive]);
			}
		}

		private void SetupSkillSlotData(eDeckType deckType_, int deckId_, SkillDeckSlotData slotData_, cSkillData[] slots_)
		{
			// Each slot is rebuilt from scratch. Missing slot data or a disabled slot locks it, a
			// negative storage id leaves it empty, and anything else equips it.
			for (int i = 0; i < slots_.Length; i++)
			{
				cSkillData slot = slots_[i];
				slot.Init();
				// each deck slot knows its own position, which an equip into it sends
				slot.SetSlotId(deckType_, deckId_, i);
				DeckSlotData deckSlot = null;
				// Deck slots are keyed by the slot position as text: "0", "1" and so on.
				if (slotData_ == null || !slotData_.Slot.TryGetValue(i.ToString(), out deckSlot) || !deckSlot.IsEnabled)
				{
					slot.SlotState = eSkillSlotState.Lock;
					continue;
				}
				if (deckSlot.StorageSlotId < 0)
				{
					slot.SlotState = eSkillSlotState.Empty;
					continue;
				}
				slot.SlotState = eSkillSlotState.Equip;
				// When no storage entry has that id, the slot stays marked equipped but has no
				// skill assigned.
				cSkillData storageData = _listSkillStorageData.Find((data) => data.StorageSlotId == deckSlot.StorageSlotId);
				if (storageData != null)
				{
					// The storage entry is marked as well, with the same slot position as the deck
					// slot.
					storageData.SlotState = eSkillSlotState.Equip;
					storageData.SetSlotId(deckType_, deckId_, i);
					slot.Assign(storageData);
				}
			}
		}

		public List<cSkillData> SortSkillStorageData(eSortOrderType sortOrderType_ = eSortOrderType.Desc, List<cSkillData> listSkillData_ = null)
		{
			// Sorts in place and returns the same list. Without a list argument, the player's own
			// storage is sorted.
			List<cSkillData> list = listSkillData_ ?? _listSkillStorageData;
			if (sortOrderType_ == eSortOrderType.Asc)
				list.Sort(cSkillData.SortAsc);
			else
				list.Sort(cSkillData.SortDesc);
			return list;
		}

		public void SortSkillStorageData_Visit(eSortOrderType sortOrderType_)
		{
			SortSkillStorageData(sortOrderType_, _visitData.ListVisitSkillStorageData);
		}

		public void UpdateSkillData_Visit(SkillStorageData skillStorageData_)
		{
			List<cSkillData> list = _visitData.ListVisitSkillStorageData;
			// Cleared first, so a null storage leaves the visited list empty.
			list.Clear();
			if (skillStorageData_ == null)
				return;
			foreach (var pair in skillStorageData_.Slot)
			{
				cSkillData skillData = new cSkillData();
				skillData.Init();
				skillData.Setup(pair.Value, int.Parse(pair.Key));
				list.Add(skillData);
			}
		}

		public void UpdateItemData_Visit(ItemStorageData itemStorageData_)
		{
			List<cItemData> list = _visitData.ListVisitItemStorageData;
			list.Clear();
			if (itemStorageData_ == null)
				return;
			foreach (var pair in itemStorageData_.Slot)
			{
				cItemData itemData = new cItemData();
				itemData.Init();
				itemData.Setup(pair.Value, int.Parse(pair.Key));
				list.Add(itemData);
			}
		}

		public void UpdateCostumeData_Visit(CostumeDataList costumeDataList_)
		{
			List<cCostumeData> list = _visitData.ListVisitCostumeStorageData;
			list.Clear();
			if (costumeDataList_ == null)
				return;
			foreach (var rawData in costumeDataList_)
			{
				cCostumeData costumeData = new cCostumeData();
				costumeData.Init();
				costumeData.Setup(rawData);
				// The visited player's list holds only owned costumes, so each one is marked as
				// owned.
				costumeData.IsHaving = true;
				list.Add(costumeData);
			}
		}

		public void SortItemStorageData_Visit(eSortOrderType sortOrderType_)
		{
			SortItemStorageData(sortOrderType_, _visitData.ListVisitItemStorageData);
		}

		public void SortCostumeStorageData_Visit(eSortOrderType sortOrderType_)
		{
			SortCostumeStorageData(sortOrderType_, _visitData.ListVisitCostumeStorageData);
		}

		/// <summary>
		/// Adds or replaces the storage entry of one skill the server reports.
		/// </summary>
		public void ApplySkillEntityData(SkillStorageSlotData rawSkillStorageSlotData_)
		{
			// Matched by storage slot id.
			cSkillData skillData = _listSkillStorageData.Find((data) => data.StorageSlotId == rawSkillStorageSlotData_.SkillStorageSlotId);
			if (skillData == null)
			{
				skillData = new cSkillData();
				skillData.Init();
				_listSkillStorageData.Add(skillData);
				// Only a new entry raises the count and opens the skill in the records. An
				// existing entry is set up again in place.
				_curSkillStorageCount++;
				AddRecordSkillData(rawSkillStorageSlotData_.SkillData.SkillIndex);
			}
			skillData.Setup(rawSkillStorageSlotData_.SkillData, rawSkillStorageSlotData_.SkillStorageSlotId);
			// Marked new in both cases.
			skillData.IsNew = true;
		}

		public void RemoveSkillEntityData(int storageId_)
		{
			int idx = _listSkillStorageData.FindIndex((data) => data.StorageSlotId == storageId_);
			// An id that is not held is ignored. The deck slots are not touched.
			if (idx < 0)
				return;
			_listSkillStorageData.RemoveAt(idx);
			_curSkillStorageCount--;
		}

		/// <summary>
		/// Updates the level and experience of an owned skill after a stage, in storage and in
		/// the equipped slots.
		/// </summary>
		public void UpdateSkillEntryLevel(eSkillUseType useType_, SkillStorageSlotData skillStorageSlotData_)
		{
			// Only the current deck's slots of that use type are updated.
			cSkillData[] slots = useType_ == eSkillUseType.Passive ? CurSkillSlotData_Passive : CurSkillSlotData_Active;
			for (int i = 0; i < slots.Length; i++)
			{
				if (slots[i].StorageSlotId == skillStorageSlotData_.SkillStorageSlotId)
					slots[i].Setup(skillStorageSlotData_.SkillData, skillStorageSlotData_.SkillStorageSlotId);
			}
			cSkillData storageData = _listSkillStorageData.Find((data) => data.StorageSlotId == skillStorageSlotData_.SkillStorageSlotId);
			if (storageData != null)
				storageData.Setup(skillStorageSlotData_.SkillData, skillStorageSlotData_.SkillStorageSlotId);
			// The stats follow the new levels.
			UpdateStatForSkill();
		}

		/// <summary>
		/// Opens the skill slots a stage clear unlocked.
		/// </summary>
		public void OpenSkillSlotData(OpenSkillDeckDataList listRawOpenSkillDeckData_)
		{
			if (listRawOpenSkillDeckData_ == null)
				return;
			for (int i = 0; i < listRawOpenSkillDeckData_.Count; i++)
			{
				OpenSkillDeckData open = listRawOpenSkillDeckData_[i];
				// Only normal decks are opened, and the use type picks passive or active slots. A
				// DeckId outside the normal decks throws.
				cSkillData[] slots = _dictSkillDeckData[eDeckType.NormalDeck][open.DeckId][open.SkillUseType == (int)eSkillUseType.Passive ? eSkillSlotType.Passive : eSkillSlotType.Active];
				// Only a locked slot opens. A slot id past the end of the array is ignored.
				if (open.DeckSlotId < slots.Length && slots[open.DeckSlotId].IsSlotState_Lock)
					slots[open.DeckSlotId].SlotState = eSkillSlotState.Empty;
			}
		}

		/// <summary>
		/// Sums what the equipped active and passive skills add to health, attack and defence.
		/// </summary>
		public void UpdateStatForSkill()
		{
			// Reset before summing, so each call gives the full total for the current deck.
			HealthPointForSkill = 0f;
			AttackPointForSkill = 0f;
			DefencePointForSkill = 0f;
			foreach (cSkillData[] slots in new cSkillData[][] { CurSkillSlotData_Active, CurSkillSlotData_Passive })
			{
				for (int i = 0; i < slots.Length; i++)
				{
					// Empty slots, locked slots, and equipped slots without table info add
					// nothing.
					if (!slots[i].IsSlotState_Equip || slots[i].SkillInfoData == null)
						continue;
					HealthPointForSkill += CalcHealthForSkill(slots[i].SkillInfoData, slots[i].TotalLevel);
					AttackPointForSkill += CalcAttackForSkill(slots[i].SkillInfoData, slots[i].TotalLevel);
					DefencePointForSkill += CalcDefenceForSkill(slots[i].SkillInfoData, slots[i].TotalLevel);
				}
			}
		}

		public float CalcHealthForSkill(SkillInfoData skillInfoData_, int level_)
		{
			// A null table row adds 0 to each stat.
			return skillInfoData_ == null ? 0f : CalcStatForSkill(skillInfoData_.Def_HP, skillInfoData_.Def_HP_30Lv_UpGrade, skillInfoData_.Def_HP_32Lv_To_40Lv_UpGrade, level_);
		}

		public float CalcAttackForSkill(SkillInfoData skillInfoData_, int level_)
		{
			return skillInfoData_ == null ? 0f : CalcStatForSkill(skillInfoData_.Def_ATK, skillInfoData_.Def_ATK_30Lv_UpGrade, skillInfoData_.Def_ATK_32Lv_To_40Lv_UpGrade, level_);
		}

		public float CalcDefenceForSkill(SkillInfoData skillInfoData_, int level_)
		{
			return skillInfoData_ == null ? 0f : CalcStatForSkill(skillInfoData_.Def_DEF, skillInfoData_.Def_DEF_30Lv_UpGrade, skillInfoData_.Def_DEF_32Lv_To_40Lv_UpGrade, level_);
		}

		public float CalcHealthForSkill(int skillIndex_, int reinforce_, int level_)
		{
			// The row is looked up by skill index and reinforcement.
			return CalcHealthForSkill(TableManager.inst.GetSkillInfoData(skillIndex_, reinforce_), level_);
		}

		public float CalcAttackForSkill(int skillIndex_, int reinforce_, int level_)
		{
			return CalcAttackForSkill(TableManager.inst.GetSkillInfoData(skillIndex_, reinforce_), level_);
		}

		public float CalcDefenceForSkill(int skillIndex_, int reinforce_, int level_)
		{
			return CalcDefenceForSkill(TableManager.inst.GetSkillInfoData(skillIndex_, reinforce_), level_);
		}

		/// <summary>
		/// The base value, plus the per-level increase up to level 30, plus the listed increase of
		/// each level above 30.
		/// </summary>
		private float CalcStatForSkill(int base_, float upTo30_, float[] upTo40_, int level_)
		{
			// Example: base 100, 2 per level up to 30, and [5, 6, 7] listed above, at level 32:
			// 100 + 2 × 29 = 158, then the first two listed increases give 158 + 5 + 6 = 169. At
			// level 1 the value is the base.
			float value = base_ + upTo30_ * (Mathf.Min(level_, 30) - 1);
			// The list length bounds the count: at level 40 with only three listed increases,
			// three are added.
			for (int i = 0; upTo40_ != null && i < upTo40_.Length && i < level_ - 30; i++)
				value += upTo40_[i];
			return value;
		}
#endregion

#region Item
		public List<cItemData> ListItemStorageData { get { return _listItemStorageData; } }
		public Dictionary<eDeckType, Dictionary<eItemSlotType, cItemData>[]> DictItemDeckData { get { return _dictItemDeckData; } }
		/// <summary>
		/// The current deck's item slots. An indexer throws for a slot type the dictionary lacks.
		/// </summary>
		public Dictionary<eItemSlotType, cItemData> CurItemSlotData { get { return _dictItemDeckData[_curDeckType][_curDeckIndex]; } }
		public cItemData CurItemSlotData_ArcaneSword { get { return CurItemSlotData[eItemSlotType.ArcaneSword]; } }
		public cItemData CurItemSlotData_PsychicBow { get { return CurItemSlotData[eItemSlotType.PsychicBow]; } }
		public cItemData CurItemSlotData_BlazePistol { get { return CurItemSlotData[eItemSlotType.BlazePistol]; } }
		public cItemData CurItemSlotData_MentalStaff { get { return CurItemSlotData[eItemSlotType.MentalStaff]; } }
		public cItemData CurItemSlotData_DualBlade { get { return CurItemSlotData[eItemSlotType.DualBlade]; } }
		public cItemData CurItemSlotData_EnergyGauntlet { get { return CurItemSlotData[eItemSlotType.EnergyGauntlet]; } }
		public cItemData CurItemSlotData_Helmet { get { return CurItemSlotData[eItemSlotType.Helmet]; } }
		public cItemData CurItemSlotData_Armor { get { return CurItemSlotData[eItemSlotType.Armor]; } }
		public cItemData CurItemSlotData_Glove { get { return CurItemSlotData[eItemSlotType.Glove]; } }
		/// <summary>
		/// Ring, Earring, Necklace and Gem read Accessories1 through Accessories4, in that order.
		/// </summary>
		public cItemData CurItemSlotData_Ring { get { return CurItemSlotData[eItemSlotType.Accessories1]; } }
		public cItemData CurItemSlotData_Earring { get { return CurItemSlotData[eItemSlotType.Accessories2]; } }
		public cItemData CurItemSlotData_Necklace { get { return CurItemSlotData[eItemSlotType.Accessories3]; } }
		public cItemData CurItemSlotData_Gem { get { return CurItemSlotData[eItemSlotType.Accessories4]; } }
		public int CurItemStorageCount { get { return _curItemStorageCount; } set { _curItemStorageCount = value; } }
		public int MaxItemStorageCount { get { return _maxItemStorageCount; } set { _maxItemStorageCount = value; } }
		public eItemCategory ItemCategory { get { return _itemCategory; } set { _itemCategory = value; } }
		public eItemSubCategory_Weapon ItemSubCategory_Weapon { get { return _itemSubCategory_Weapon; } set { _itemSubCategory_Weapon = value; } }
		public eItemSubCategory_Armor ItemSubCategory_Armor { get { return _itemSubCategory_Armor; } set { _itemSubCategory_Armor = value; } }
		public eItemSubCategory_Accessory ItemSubCategory_Accessory { get { return _itemSubCategory_Accessory; } set { _itemSubCategory_Accessory = value; } }
		public eItemSubCategory_Material ItemSubCategory_Material { get { return _itemSubCategory_Material; } set { _itemSubCategory_Material = value; } }
		public eItemSubCategory_Costume ItemSubCategory_Costume { get { return _itemSubCategory_Costume; } set { _itemSubCategory_Costume = value; } }
		public eSortOrderType ItemSortOrderType { get { return _itemSortOrderType; } set { _itemSortOrderType = value; } }

		/// <summary>
		/// The hero screen opens on the first category of each tab.
		/// </summary>
		public void InitHeroCategoryTab()
		{
			// Value 0 of each enum is its first category.
			_skillCategory = (eSkillCategory)0;
			_skillSubCategory_All = (eSkillSubCategory_All)0;
			_skillSubCategory_Active = (eSkillSubCategory_Active)0;
			_skillSubCategory_Passive = (eSkillSubCategory_Passive)0;
			_skillSubCategory_Material = (eSkillSubCategory_Material)0;
			_itemCategory = (eItemCategory)0;
			_itemSubCategory_Weapon = (eItemSubCategory_Weapon)0;
			_itemSubCategory_Armor = (eItemSubCategory_Armor)0;
			_itemSubCategory_Accessory = (eItemSubCategory_Accessory)0;
			_itemSubCategory_Material = (eItemSubCategory_Material)0;
			_itemSubCategory_Costume = (eItemSubCategory_Costume)0;
		}
#endregion

#region PacketDataLoad
		/// <summary>
		/// Each SendPkt below sends the account SN, the auth key and the paging cursor of the load
		/// in progress, and names the RecvPkt handler for the reply.
		/// </summary>
		void SendPkt_ItemStorageDataLoad()
		{
			PKTItemStorageDataLoad sendData = new PKTItemStorageDataLoad();
			sendData.AccountSN = AccountSN;
			sendData.AuthKey = AuthKey;
			sendData.LastIndex = GetPacketDataLoadLastIndex();
			NetworkManager.inst.SendPacket(sendData, RecvPkt_ItemStorageDataLoad);
		}

		void SendPkt_StageDataLoad()
		{
			PKTStageDataLoad sendData = new PKTStageDataLoad();
			sendData.AccountSN = AccountSN;
			sendData.AuthKey = AuthKey;
			sendData.LastIndex = GetPacketDataLoadLastIndex();
			NetworkManager.inst.SendPacket(sendData, RecvPkt_StageDataLoad);
		}

		void SendPkt_StageConstraintDataLoad()
		{
			PKTStageConstraintDataLoad sendData = new PKTStageConstraintDataLoad();
			sendData.AccountSN = AccountSN;
			sendData.AuthKey = AuthKey;
			sendData.LastIndex = GetPacketDataLoadLastIndex();
			NetworkManager.inst.SendPacket(sendData, RecvPkt_StageConstraintDataLoad);
		}

		void SendPkt_StoryGridDataLoad()
		{
			PKTStoryGridDataLoad sendData = new PKTStoryGridDataLoad();
			sendData.AccountSN = AccountSN;
			sendData.AuthKey = AuthKey;
			sendData.LastIndex = GetPacketDataLoadLastIndex();
			NetworkManager.inst.SendPacket(sendData, RecvPkt_StoryGridDataLoad);
		}

		void SendPkt_CustomeDataLoad()
		{
			PKTCostumeDataLoad sendData = new PKTCostumeDataLoad();
			sendData.AccountSN = AccountSN;
			sendData.AuthKey = AuthKey;
			sendData.LastIndex = GetPacketDataLoadLastIndex();
			NetworkManager.inst.SendPacket(sendData, RecvPkt_CostumeDataLoad);
		}

		void SendPkt_GuildSkillDataLoad()
		{
			PKTGuildSkillDataLoad sendData = new PKTGuildSkillDataLoad();
			sendData.AccountSN = AccountSN;
			sendData.AuthKey = AuthKey;
			sendData.LastIndex = GetPacketDataLoadLastIndex();
			NetworkManager.inst.SendPacket(sendData, RecvPkt_GuildSkillDataLoad);
		}

		int GetPacketDataLoadLastIndex()
		{
			// Reads the record of _curPacketDataLoadType, so that type must name the load in
			// progress whenever a page is sent.
			if (_dicPacketDataLoad.ContainsKey(_curPacketDataLoadType))
				return _dicPacketDataLoad[_curPacketDataLoadType]._lastIndex;
			return START_LAST_INDEX;
		}

		/// <summary>
		/// After each page: the next page is asked for while the server has more, else the waiting
		/// panel moves on.
		/// </summary>
		void EndPacketDataLoad(int totalIndex_, int lastIndex_, System.Action sendNext_)
		{
			AddPacketDataLoad(totalIndex_, lastIndex_);
			if (CheckSendPacket(_curPacketDataLoadType))
			{
				sendNext_();
				return;
			}
			// The panel move runs only when no further page is requested.
			if (_funcMovePanel != null)
				_funcMovePanel();
		}

		void RecvPkt_SkillStorageDataLoad(IPacket pkt_)
		{
			// Every RecvPkt follows one pattern. A failed result shows a one-button popup and
			// stops the paging. A page that succeeds is merged, the derived data is rebuilt, and
			// EndPacketDataLoad decides on the next request.
			PKTSkillStorageDataLoadResult recv = (PKTSkillStorageDataLoadResult)pkt_;
			if (recv.ResultCode != PKTSkillStorageDataLoadResult.eResultCode.SUCCEED)
			{
				UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode);
				return;
			}
			// With no paging record yet for this load, the page starts a fresh storage; later
			// pages add to it.
			if (!_dicPacketDataLoad.ContainsKey(_curPacketDataLoadType))
				_curSkillStorageData = new SkillStorageData();
			_curSkillStorageData.Add(recv.SkillStorageData);
			// The whole storage, the decks and the stats are rebuilt from everything received so
			// far, after every page.
			MakeSkillData(_curSkillStorageData);
			EndPacketDataLoad(recv.TotalIndex, recv.LastIndex, SendPkt_SkillStorageDataLoad);
		}

		void RecvPkt_ItemStorageDataLoad(IPacket pkt_)
		{
			PKTItemStorageDataLoadResult recv = (PKTItemStorageDataLoadResult)pkt_;
			if (recv.ResultCode != PKTItemStorageDataLoadResult.eResultCode.SUCCEED)
			{
				UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode);
				return;
			}
			if (!_dicPacketDataLoad.ContainsKey(_curPacketDataLoadType))
				_curItemStorageData = new ItemStorageData();
			foreach (var pair in recv.ItemStorageData.Slot)
				_curItemStorageData.Slot[pair.Key] = pair.Value;
			MakeItemData(_curItemStorageData);
			EndPacketDataLoad(recv.TotalIndex, recv.LastIndex, SendPkt_ItemStorageDataLoad);
		}

		void RecvPkt_StageDataLoad(IPacket pkt_)
		{
			PKTStageDataLoadResult recv = (PKTStageDataLoadResult)pkt_;
			if (recv.ResultCode != PKTStageDataLoadResult.eResultCode.SUCCEED)
			{
				UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode);
				return;
			}
			// Stage pages merge into the held map without a fresh start, and then the stage views
			// are rebuilt.
			foreach (var pair in recv.StageDataMap.DataMap)
				_curStageData.DataMap[pair.Key] = pair.Value;
			MakeStageData();
			EndPacketDataLoad(recv.TotalIndex, recv.LastIndex, SendPkt_StageDataLoad);
		}

		void RecvPkt_StageConstraintDataLoad(IPacket pkt_)
		{
			PKTStageConstraintDataLoadResult recv = (PKTStageConstraintDataLoadResult)pkt_;
			if (recv.ResultCode != PKTStageConstraintDataLoadResult.eResultCode.SUCCEED)
			{
				UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode);
				return;
			}
			// Constraint pages are only merged; no view is rebuilt from them here.
			foreach (var pair in recv.StageConstraintDataMap.DataMap)
				_curStageConstraintData.DataMap[pair.Key] = pair.Value;
			EndPacketDataLoad(recv.TotalIndex, recv.LastIndex, SendPkt_StageConstraintDataLoad);
		}

		void RecvPkt_StoryGridDataLoad(IPacket pkt_)
		{
			PKTStoryGridDataLoadResult recv = (PKTStoryGridDataLoadResult)pkt_;
			if (recv.ResultCode != PKTStoryGridDataLoadResult.eResultCode.SUCCEED)
			{
				UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode);
				return;
			}
			// Story grid pages merge by key, and MakeStageData then rebuilds the story acts.
			foreach (var pair in recv.StoryGridDataMap)
				_curStoryGridData[pair.Key] = pair.Value;
			MakeStageData();
			EndPacketDataLoad(recv.TotalIndex, recv.LastIndex, SendPkt_StoryGridDataLoad);
		}

		void RecvPkt_CostumeDataLoad(IPacket pkt_)
		{
			PKTCostumeDataLoadResult recv = (PKTCostumeDataLoadResult)pkt_;
			if (recv.ResultCode != PKTCostumeDataLoadResult.eResultCode.SUCCEED)
			{
				UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode);
				return;
			}
			// The costume data is reset and rebuilt from this page's list.
			InitCostumeData();
			MakeCostumeData(recv.CostumeDataList);
			EndPacketDataLoad(recv.TotalIndex, recv.LastIndex, SendPkt_CustomeDataLoad);
		}

		void RecvPkt_GuildSkillDataLoad(IPacket pkt_)
		{
			PKTGuildSkillDataLoadResult recv = (PKTGuildSkillDataLoadResult)pkt_;
			if (recv.ResultCode != PKTGuildSkillDataLoadResult.eResultCode.SUCCEED)
			{
				UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode);
				return;
			}
			// Each page is handed to MakeGuildSkillData.
			MakeGuildSkillData(recv.GuildSkillSlotData);
			EndPacketDataLoad(recv.TotalIndex, recv.LastIndex, SendPkt_GuildSkillDataLoad);
		}
#endregion

#region Stage
		public StageInfoData CurStageInfoData { get { return _curStageInfoData; } set { _curStageInfoData = value; } }
		public StageDataMap StageData { get { return _curStageData; } }
		public StageConstraintDataMap StageConstraintData { get { return _curStageConstraintData; } }
		public CollectingDungeonDataList CollectingList { get { return _CollectingListRaw; } set { _CollectingListRaw = value; } }
		public eStageStopType CurStageStopType { get { return _curStageStopType; } set { _curStageStopType = value; } }
		public eStageQuit CurStageQuit { get { return _curStageQuit; } set { _curStageQuit = value; } }
		public bool IsStageStopPacket { get { return _isStageStopPacket; } set { _isStageStopPacket = value; } }
		public bool IsStageClearQuick { get; set; }
		public bool IsCollectingCheck { get; set; }
		public cContinuousAdventureData AutoAdventureData { get { return _autoAdventureData; } }

		public eAdventureZoneDifficulty CurAdventureZoneDifficulty { get { return _curAdventureZoneDifficulty; } set { _curAdventureZoneDifficulty = value; } }
		public eAdventureZoneType CurAdventureZoneType { get { return _curAdventureZoneType; } set { _curAdventureZoneType = value; } }
		public eStoryActType CurAdventureStoryAct { get { return _curStoryActType; } set { _curStoryActType = value; } }
		public int CurStoryChapter { get { return _curStoryChapter; } set { _curStoryChapter = value; } }
		public Dictionary<eStoryActType, cStoryActData> DictStoryActData { get { return _dictStoryActData; } }
		public Dictionary<eClearOpenStageType, cStageData> DictClearOpenStageData { get { return _dictClearOpenStageData; } }
		public bool IsClearAdventureAll { get { return _isClearAdventureAll; } }
		public int MaxAdventureStageIndex { get { return _maxAdventureStageIndex; } }
		public int MaxTabooTowerStageIndex { get { return _maxTabooTowerStageIndex; } }
		public int MaxTabooTowerZoneIndex { get { return _maxTabooTowerZoneIndex; } }
		public int MaxExamTowerStageIndex { get { return _maxExamTowerStageIndex; } set { _maxExamTowerStageIndex = value; } }
		public int MaxExamTowerZoneIndex { get { return _maxExamTowerZoneIndex; } set { _maxExamTowerZoneIndex = value; } }

		public cAdventureZoneData CurAdventureZoneData
		{
			get
			{
				Dictionary<eAdventureZoneType, cAdventureZoneData> zones;
				cAdventureZoneData zone;
				// Null before MakeStageData has built the zones, or when no zone matches the
				// current difficulty and type.
				if (_dictAdventureZoneData != null && _dictAdventureZoneData.TryGetValue(_curAdventureZoneDifficulty, out zones) && zones.TryGetValue(_curAdventureZoneType, out zone))
					return zone;
				return null;
			}
		}

		public List<cAdventureStageData> CurListAdventureStageData
		{
			get
			{
				cAdventureZoneData zone = CurAdventureZoneData;
				// Returns a new empty list in place of null, so callers can iterate without a
				// check.
				return zone == null ? new List<cAdventureStageData>() : zone.ListStageData;
			}
		}

		public cStoryActData CurStoryActData
		{
			get
			{
				cStoryActData act;
				return (_dictStoryActData != null && _dictStoryActData.TryGetValue(_curStoryActType, out act)) ? act : null;
			}
		}

		public List<cStoryChapterData> CurListStoryChapterData
		{
			get
			{
				cStoryActData act = CurStoryActData;
				return act == null ? new List<cStoryChapterData>() : act.ListChapterData;
			}
		}

		public cStoryChapterData CurStoryChapterData
		{
			// Null when no chapter of the current act matches _curStoryChapter.
			get { return CurListStoryChapterData.Find((data) => data.StoryInfoData.Chapter == _curStoryChapter); }
		}

		/// <summary>
		/// Throws KeyNotFoundException until MakeStageData has filled _dictClearOpenStageData.
		/// </summary>
		public cAdventureStageData CurOpenStageData_Adventure { get { return _dictClearOpenStageData[eClearOpenStageType.Adventure] as cAdventureStageData; } }
		public cStageData CurOpenStageData_StoryDungeon { get { return _dictClearOpenStageData[eClearOpenStageType.StoryDungeon]; } }

		public cAdventureStageData FindAdventureStageData(int zoneIndex_, int stageIndex_)
		{
			// Every difficulty is searched, and the first zone with that index that holds the
			// stage wins.
			if (_dictAdventureZoneData == null)
				return null;
			foreach (var zones in _dictAdventureZoneData.Values)
			{
				foreach (var zone in zones.Values)
				{
					if (zone.ZoneInfoData.Zone_Index != zoneIndex_)
						continue;
					cAdventureStageData stageData = zone.FindStageData(stageIndex_);
					if (stageData != null)
						return stageData;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds the adventure zones, story acts and the open stage of each stage type from the
		/// tables and the server's stage, clear-open and story grid data.
		/// </summary>
		private void MakeStageData()
		{
			StageClearOpenDataMap clearOpenMap = _curCharacterDataRaw.StageClearOpenDataMap;

			_dictClearOpenStageData.Clear();
			// One entry per clear-open type. The map's keys are the type values as text.
			for (eClearOpenStageType type = (eClearOpenStageType)0; type < eClearOpenStageType.Max; type++)
			{
				// The adventure's open stage is taken from its zone's stage list below.
				cStageData stageData = type == eClearOpenStageType.Adventure ? new cAdventureStageData() : new cStageData();
				StageClearOpenData openData;
				// Types other than Adventure take their zone and stage from the map. A type
				// missing from the map keeps an unset stage.
				if (type != eClearOpenStageType.Adventure && clearOpenMap != null && clearOpenMap.DataMap.TryGetValue(((int)type).ToString(), out openData))
					stageData.Setup(openData.ClearOpenZoneIndex, openData.ClearOpenStageIndex, ConvertStageType(type));
				_dictClearOpenStageData.Add(type, stageData);
			}
			// Zone and stage 0 open means every adventure stage is cleared.
			StageClearOpenData adventureOpen = null;
			// The entry read under "0" is also what locates the open adventure stage further down.
			_isClearAdventureAll = clearOpenMap != null && clearOpenMap.DataMap.TryGetValue("0", out adventureOpen) && adventureOpen.ClearOpenZoneIndex == 0 && adventureOpen.ClearOpenStageIndex == 0;

			// The last zone and stage of the tables (the exam tower's come with its table).
			List<ZoneInfoData_TabooTower> towerInfos = TableManager.inst.ZONE_INFO_TABOOTOWER.GetDataAll();
			for (int i = 0; i < towerInfos.Count; i++)
			{
				// The maxima only grow, so each keeps the largest value seen across calls.
				_maxTabooTowerZoneIndex = Mathf.Max(_maxTabooTowerZoneIndex, towerInfos[i].Zone_Index);
				_maxTabooTowerStageIndex = Mathf.Max(_maxTabooTowerStageIndex, towerInfos[i].Floor_Stage_Index);
			}

			_dictAdventureZoneData = new Dictionary<eAdventureZoneDifficulty, Dictionary<eAdventureZoneType, cAdventureZoneData>>();
			List<ZoneInfoData_Adventure> zoneInfos = new List<ZoneInfoData_Adventure>(TableManager.inst.ZONE_INFO_ADVENTURE.GetDataAll().Values);
			for (int i = 0; i < zoneInfos.Count; i++)
			{
				ZoneInfoData_Adventure zoneInfo = zoneInfos[i];
				if (!_dictAdventureZoneData.ContainsKey(zoneInfo.Zone_Difficulty))
					_dictAdventureZoneData.Add(zoneInfo.Zone_Difficulty, new Dictionary<eAdventureZoneType, cAdventureZoneData>());
				cAdventureZoneData zone = new cAdventureZoneData();
				zone.Setup(zoneInfo, _curStageData, clearOpenMap);
				// Zones are keyed by Show_Index within their difficulty; a second row with the
				// same Show_Index replaces the first.
				_dictAdventureZoneData[zoneInfo.Zone_Difficulty][zoneInfo.Show_Index] = zone;
				_maxAdventureZoneIndex = Mathf.Max(_maxAdventureZoneIndex, zoneInfo.Zone_Index);
				for (int j = 0; j < zoneInfo.Stage_Index.Length; j++)
					_maxAdventureStageIndex = Mathf.Max(_maxAdventureStageIndex, zoneInfo.Stage_Index[j]);
			}
			// With no adventure entry in the map, null is passed to Assign.
			CurOpenStageData_Adventure.Assign(adventureOpen == null ? null : FindAdventureStageData(adventureOpen.ClearOpenZoneIndex, adventureOpen.ClearOpenStageIndex));

			_dictStoryActData = new Dictionary<eStoryActType, cStoryActData>();
			List<StoryInfoData> storyInfos = new List<StoryInfoData>(TableManager.inst.STORY_INFO.GetDataAll().Values);
			for (int i = 0; i < storyInfos.Count; i++)
			{
				// Each story row is one chapter of its act.
				cStoryActData act;
				if (!_dictStoryActData.TryGetValue(storyInfos[i].Story_Act, out act))
				{
					act = new cStoryActData();
					_dictStoryActData.Add(storyInfos[i].Story_Act, act);
				}
				// Rows of the same act are set up into one act object.
				act.Setup(storyInfos[i], _curStoryGridData);
			}
		}

		private STAGE_TYPE ConvertStageType(eClearOpenStageType type_)
		{
			// Adventure, and any type not listed, maps to STAGE_TYPE.Adventure.
			switch (type_)
			{
			case eClearOpenStageType.StoryDungeon:		return STAGE_TYPE.StoryDungeon;
			case eClearOpenStageType.TabooTower:		return STAGE_TYPE.TabooTower;
			case eClearOpenStageType.ExamTower:			return STAGE_TYPE.ExamTower;
			case eClearOpenStageType.OrdealTower:		return STAGE_TYPE.OrdealTower;
			case eClearOpenStageType.HonorTower:		return STAGE_TYPE.HonorTower;
			default:									return STAGE_TYPE.Adventure;
			}
		}

		/// <summary>
		/// Guild buffs apply to adventure and dungeon stages, not to PvP or guild contents.
		/// </summary>
		public bool IsPossibleGuildBuff_CurStage
		{
			get
			{
				// No current stage means no guild buff.
				if (_curStageInfoData == null)
					return false;
				switch (_curStageInfoData.Stage_Type)
				{
				case STAGE_TYPE.Adventure:
				case STAGE_TYPE.StoryDungeon:
				case STAGE_TYPE.TabooTower:
				case STAGE_TYPE.CollectingDungeon:
				case STAGE_TYPE.ExamTower:
					return true;
				default:
					return false;
				}
			}
		}

		/// <summary>
		/// The monster table is needed for every stage but the PvP ones.
		/// </summary>
		public bool IsNeedMonsterInfo_CurStage
		{
			// With no current stage, the table counts as needed.
			get { return _curStageInfoData == null || (_curStageInfoData.Stage_Type != STAGE_TYPE.Arena && _curStageInfoData.Stage_Type != STAGE_TYPE.GuildMatchUpWeekdays && _curStageInfoData.Stage_Type != STAGE_TYPE.GuildMatchUpWeekend); }
		}

		/// <summary>
		/// Flags indexed by the enum value.
		/// </summary>
		public bool GetLastPlayStage(eLastPlayStageType type_) { return _arrIsLastPlayStage[(int)type_]; }
		public void SetLastPlayStage(eLastPlayStageType type_, bool isLastPlay_) { _arrIsLastPlayStage[(int)type_] = isLastPlay_; }

		public string GetDifficultyString(STAGE_DIFFICULTY difficulty_)
		{
			// Returns the enum's name.
			return difficulty_.ToString();
		}
#endregion

#region Tutorial
		public Dictionary<int, List<cTutorialData>> DicTutorialData { get { return _dicTutorialData; } }
		public List<TutorialUpdateData> ListTutorialUpdateData { get { return _listTutorialUpdateData; } }
		public List<TutorialUpdateData> ListTutorialUpdateDataPkt { get { return _listTutorialUpdateDataPkt; } }
		public List<cSkillData> ListTutorialSkillMaxLevelData { get { return _listTutorialSkillMaxLevelData; } }
		public List<int> ListTutorialSkillMaxLevelIndexData { get { return _listTutorialSkillMaxLevelIndexData; } }
		public cSkillData TutorialEquipSkillData { get { return _tutorialEquipSkillData; } }
		public cSkillData TutorialSkillData { get { return _tutorialSkillData; } }
		public cItemData TutorialItemData { get { return _tutorialItemData; } }
		public cTutorialData TutorialPanelMoveData { get { return _tutorialPanelMoveData; } }
		public cTutorialData TutorialBattleSceneData { get { return _tutorialBattleSceneData; } set { _tutorialBattleSceneData = value; } }
		public bool IsTutorialCutScene { get { return _isTutorialCutScene; } set { _isTutorialCutScene = value; } }
		public int TutorialCutSceneStoryIndex { get { return _tutorialCutSceneStoryIndex; } set { _tutorialCutSceneStoryIndex = value; } }
		public bool IsTutorialFirstLobbyPanel { get { return _isTutorialFirstLobbyPanel; } set { _isTutorialFirstLobbyPanel = value; } }
		public int TutorialCharacterDeathCount { get { return _tutorialCharacterDeathCount; } set { _tutorialCharacterDeathCount = value; } }

		public bool GetTutorialGUIOpenCheck(eTutorial_OpenFunc type_) { return _arrTutorialGUIOpenCheck[(int)type_]; }

		/// <summary>
		/// Every tutorial of the table is pending but those the server reports complete.
		/// </summary>
		private void MakeTutorialData(TutorialDataList tutorialDataList_)
		{
			_dicTutorialData.Clear();
			_dicTutorialCompleteData.Clear();
			_listTutorialUpdateData.Clear();
			_listTutorialUpdateDataPkt.Clear();
			// The open-function flags are cleared, then set again from completed tutorials only.
			for (int i = 0; i < _arrTutorialGUIOpenCheck.Length; i++)
				_arrTutorialGUIOpenCheck[i] = false;

			HashSet<int> completed = new HashSet<int>();
			if (tutorialDataList_ != null && tutorialDataList_.DataList != null)
			{
				for (int i = 0; i < tutorialDataList_.DataList.Count; i++)
					completed.Add(tutorialDataList_.DataList[i]);
				// The death count is taken only when the server sent a list.
				_tutorialCharacterDeathCount = tutorialDataList_.DeadCount;
			}

			List<TutorialInfoData> infos = TableManager.inst.TUTORIAL_INFO.GetDataAll();
			for (int i = 0; i < infos.Count; i++)
			{
				cTutorialData data = new cTutorialData();
				data.SetTable(infos[i]);
				// Each table row goes to the complete or the pending dictionary by its index; rows
				// that share an index collect in one list.
				Dictionary<int, List<cTutorialData>> dic = completed.Contains(infos[i].index) ? _dicTutorialCompleteData : _dicTutorialData;
				if (!dic.ContainsKey(infos[i].index))
					dic.Add(infos[i].index, new List<cTutorialData>());
				dic[infos[i].index].Add(data);
				// Max marks a tutorial that opens no function.
				if (dic == _dicTutorialCompleteData && infos[i].eOpenFuncType < eTutorial_OpenFunc.Max)
					_arrTutorialGUIOpenCheck[(int)infos[i].eOpenFuncType] = true;
			}
		}

		public void ClearTutorialData()
		{
			// The packet list is kept.
			_listTutorialUpdateData.Clear();
			_tutorialBattleSceneData = null;
		}

		public void SetTutorialPanelMoveData(cTutorialData tutorialData_)
		{
			// The held move data object stays in place and is set from tutorialData_.
			_tutorialPanelMoveData.SetData(tutorialData_);
		}

		/// <summary>
		/// Queues a tutorial whose condition was met; each tutorial is queued once.
		/// </summary>
		public void AddTutorialUpdateDataList(cTutorialData tutorialData_)
		{
			int index = tutorialData_.TutorialInfoData.index;
			if (_listTutorialUpdateData.Exists((data) => data.TutorialIndex == index))
				return;
			TutorialUpdateData updateData = new TutorialUpdateData();
			updateData.TutorialIndex = index;
			updateData.UpdateType = tutorialData_.UpdateType;
			// The skill fields are filled only when the tutorial carries skill data; the
			// reinforcement is cast to byte.
			if (tutorialData_.SkillData != null)
			{
				updateData.SkillIndex = tutorialData_.SkillData.SkillIndex;
				updateData.Reinforce = (byte)tutorialData_.SkillData.ReinforcementLevel;
				updateData.SkillStorageSlotId = tutorialData_.SkillData.StorageSlotId;
			}
			_listTutorialUpdateData.Add(updateData);
		}

		/// <summary>
		/// Hands a game play event to the tutorial checks of StatisticManager.
		/// </summary>
		public void UpdateTutorial(GAMEPLAY_KIND kind_)
		{
			PlayTraceInfo info = new PlayTraceInfo();
			info.Kind = kind_;
			StatisticManager.inst.Tutorial_PlayTrace_Process(info);
		}

		/// <summary>
		/// The queued tutorials wait in the packet list; the first one's next step leaves its pending list, opens its
		/// function and starts the tutorial popup (in battle after the stage result), whose CheckTutorialStep reads the
		/// step after it.
		/// </summary>
		public void ProcessTutorialComplete()
		{
			if (_listTutorialUpdateData.Count == 0)
				return;
			// Every queued tutorial goes to the packet list, but only the first one's step starts
			// here.
			for (int i = 0; i < _listTutorialUpdateData.Count; i++)
				_listTutorialUpdateDataPkt.Add(_listTutorialUpdateData[i]);
			int tutorialIndex = _listTutorialUpdateData[0].TutorialIndex;
			_listTutorialUpdateData.Clear();
			List<cTutorialData> list;
			// With no pending step for that index, the queue has still been cleared.
			if (!_dicTutorialData.TryGetValue(tutorialIndex, out list) || list.Count == 0)
				return;
			cTutorialData tutorialData = list[0];
			list.RemoveAt(0);
			if (tutorialData.TutorialInfoData.eOpenFuncType < eTutorial_OpenFunc.Max)
				_arrTutorialGUIOpenCheck[(int)tutorialData.TutorialInfoData.eOpenFuncType] = true;
			// When a battle scene comes next, the tutorial waits in _tutorialBattleSceneData for
			// it; otherwise the popup opens now.
			if (SceneManager.inst.NextSceneType == eSceneType.Battle)
				_tutorialBattleSceneData = tutorialData;
			else
				UIManager.inst.OpenPopup(eUIPopupType.TutorialMain, tutorialData);
		}

		/// <summary>
		/// A completed step joins the complete list and opens its function (TutorialStepCompleteAll drops a Once
		/// tutorial from the pending ones).
		/// </summary>
		public void AddTutorialCompleteData(cTutorialData tutorialData_)
		{
			int index = tutorialData_.TutorialInfoData.index;
			if (!_dicTutorialCompleteData.ContainsKey(index))
				_dicTutorialCompleteData.Add(index, new List<cTutorialData>());
			_dicTutorialCompleteData[index].Add(tutorialData_);
			// A completed tutorial leaves the packet list.
			_listTutorialUpdateDataPkt.RemoveAll((data) => data.TutorialIndex == index);
			if (tutorialData_.TutorialInfoData.eOpenFuncType < eTutorial_OpenFunc.Max)
				_arrTutorialGUIOpenCheck[(int)tutorialData_.TutorialInfoData.eOpenFuncType] = true;
		}

		public bool CheckTutorialForceComplete(cTutorialData tutorialData_)
		{
			TutorialInfoData info = tutorialData_.TutorialInfoData;
			// Type 0 means no force completion.
			if (info.eForceCompleteType == (eTutorial_ForceComplete)0)
				return false;
			// The tutorial is forced complete when the tutorial named by forceCompleteValue is
			// complete.
			tutorialData_.SetForceComplete(CheckTutorialCompleteIndex(info.forceCompleteValue));
			return tutorialData_.IsForceComplete;
		}

		/// <summary>
		/// True when the tutorial is already done (or queued), so it is not checked again.
		/// </summary>
		public bool CheckTutorialStep(cTutorialData tutorialData_)
		{
			int index = tutorialData_.TutorialInfoData.index;
			// Checks the complete dictionary, then the queue, then the packet list.
			return _dicTutorialCompleteData.ContainsKey(index) || _listTutorialUpdateData.Exists((data) => data.TutorialIndex == index) || _listTutorialUpdateDataPkt.Exists((data) => data.TutorialIndex == index);
		}

		/// <summary>
		/// True when the tutorial of the previous step is complete.
		/// </summary>
		public bool CheckTutorialPrevStep(cTutorialData tutorialData_)
		{
			foreach (var list in _dicTutorialCompleteData.Values)
			{
				// Any completed tutorial whose step is one lower counts, whatever its index.
				if (list.Exists((data) => data.TutorialInfoData.step == tutorialData_.TutorialInfoData.step - 1))
					return true;
			}
			return false;
		}

		private bool CheckTutorialCompleteIndex(int tutorialIndex_)
		{
			return _dicTutorialCompleteData.ContainsKey(tutorialIndex_);
		}

		public eTutorial_ActiveValue GetActiveValueType(eTutorial_Active activeType_)
		{
			switch (activeType_)
			{
			// Both the lobby visit and the target stage clear are checked as a stage clear.
			case eTutorial_Active.Visit_Lobby_Stage_Clear:
			case eTutorial_Active.Target_Stage_Clear:				return eTutorial_ActiveValue.StageClear;
			case eTutorial_Active.Target_Stage_BattleStart:			return eTutorial_ActiveValue.BattleStartVisit;
			case eTutorial_Active.Target_Quest_Complete:			return eTutorial_ActiveValue.MissionComplete;
			case eTutorial_Active.Visit_Lobby_Quest_Complete_Count:	return eTutorial_ActiveValue.MissionCompleteCount;
			case eTutorial_Active.Visit_Lobby_Get_Mail_Count:		return eTutorial_ActiveValue.MailCount;
			case eTutorial_Active.Get_Skill_MaxReinforce_Count:		return eTutorial_ActiveValue.SkillMaxReinforceCount;
			case eTutorial_Active.Character_Lv_Arrive:				return eTutorial_ActiveValue.CharterLevelArrive;
			case eTutorial_Active.Character_Death_Count:			return eTutorial_ActiveValue.CharacterDeathCount;
			case eTutorial_Active.Mail_Reward_Target_Skill:			return eTutorial_ActiveValue.MailRewardTargetSkill;
			case eTutorial_Active.Mail_Reward_Target_Item:			return eTutorial_ActiveValue.MailRewardTargetItem;
			case eTutorial_Active.StoryCutScene_Read_Out:			return eTutorial_ActiveValue.StoryCutSceneReadOut;
			default:
				// Names that start with "Insert_Target_Skill", such as the slot variants that
				// CheckTutorialSkillSlot reads, give InsertTargetSkill. Anything else gives Max,
				// which CheckTutorialActiveValue answers with false.
				return activeType_.ToString().StartsWith("Insert_Target_Skill") ? eTutorial_ActiveValue.InsertTargetSkill : eTutorial_ActiveValue.Max;
			}
		}

		/// <summary>
		/// Whether the account has reached the tutorial's active value: a stage, mission, skill
		/// or item index, or a count.
		/// </summary>
		public bool CheckTutorialActiveValue(cTutorialData tutorialData_, eTutorial_ActiveValue activeValueType_)
		{
			int activeValue = tutorialData_.TutorialInfoData.activeValue;
			switch (activeValueType_)
			{
			case eTutorial_ActiveValue.StageClear:
				// The stage is looked up in the current stage's zone, with activeValue as the
				// stage index. No current stage gives false.
				cAdventureStageData stageData = _curStageInfoData == null ? null : FindAdventureStageData(_curStageInfoData.Zone_Index, activeValue);
				return stageData != null && stageData.IsClear;
			case eTutorial_ActiveValue.BattleStartVisit:		return _curStageInfoData != null && _curStageInfoData.Stage_Index == activeValue;
			case eTutorial_ActiveValue.MissionComplete:			return _dicMissionCompleteData.ContainsKey(activeValue);
			case eTutorial_ActiveValue.MissionCompleteCount:
				// Counts the completed entries of every mission index.
				int count = 0;
				foreach (var list in _dicMissionCompleteData.Values)
					count += list.Count;
				// Counts compare as "at least": activeValue 3 with 4 completed gives true.
				return activeValue <= count;
			case eTutorial_ActiveValue.MailCount:				return activeValue <= TotalMailCount;
			case eTutorial_ActiveValue.SkillMaxReinforceCount:	return activeValue <= _tutorialSkillMaxReinforceCount;
			case eTutorial_ActiveValue.CharterLevelArrive:		return activeValue <= CharacterLevel;
			case eTutorial_ActiveValue.CharacterDeathCount:		return activeValue <= _tutorialCharacterDeathCount;
			// Compared with the tutorial's copy of the last rewarded skill, the rewarded item, or
			// the equipped skill.
			case eTutorial_ActiveValue.MailRewardTargetSkill:	return _tutorialSkillData.SkillIndex == activeValue;
			case eTutorial_ActiveValue.MailRewardTargetItem:	return _tutorialItemData.ItemIndex == activeValue;
			case eTutorial_ActiveValue.InsertTargetSkill:		return _tutorialEquipSkillData.SkillIndex == activeValue;
			case eTutorial_ActiveValue.StoryCutSceneReadOut:	return _tutorialCutSceneStoryIndex == activeValue;
			default:											return false;
			}
		}

		/// <summary>
		/// The lobby panel on which a tutorial's condition is checked.
		/// </summary>
		public eUIPanelType GetLobbyPanelType(eTutorial_Active activeType_)
		{
			switch (activeType_)
			{
			// First visits map to their own panel; any other type is checked on LobbyMain.
			case eTutorial_Active.First_Visit_Adventure_Main:			return eUIPanelType.AdventureMain;
			case eTutorial_Active.First_Visit_StoryDungeon_Main:		return eUIPanelType.StoryDungeon;
			case eTutorial_Active.First_Visit_TabooTower_Main:			return eUIPanelType.TabooTower;
			case eTutorial_Active.First_Visit_CollectingDungeon_Main:	return eUIPanelType.CollectingDungeon;
			case eTutorial_Active.First_Visit_Arena_Main:				return eUIPanelType.Arena;
			case eTutorial_Active.First_Visit_GuildRace_Main:			return eUIPanelType.GuildRace;
			case eTutorial_Active.First_Visit_GuildMatchUpWeekdays_Main:	return eUIPanelType.GuildMatchUp;
			case eTutorial_Active.First_Visit_CharacterTalent_Main:		return eUIPanelType.CharacterTalent;
			case eTutorial_Active.First_Visit_Mission_Main:				return eUIPanelType.MissionMain;
			case eTutorial_Active.First_Visit_SkillSynthetic_Main:		return eUIPanelType.SkillMain;
			case eTutorial_Active.Target_Stage_BattleStart:				return eUIPanelType.StageStart;
			default:													return eUIPanelType.LobbyMain;
			}
		}

		/// <summary>
		/// The lobby panel a tutorial sends the player to.
		/// </summary>
		public eUIPanelType GetMovePanelType(eTutorial_MovePanel movePanelType_)
		{
			string name = movePanelType_.ToString();
			// Prefixes are tested first, so every variant of Adventure_Main, Mail_ and Mission_
			// maps without its own case.
			if (name.StartsWith("Adventure_Main"))
				return eUIPanelType.AdventureMain;
			if (name.StartsWith("Mail_"))
				return eUIPanelType.MailMain;
			if (name.StartsWith("Mission_"))
				return eUIPanelType.MissionMain;
			switch (movePanelType_)
			{
			case eTutorial_MovePanel.Dungeon_Main:				return eUIPanelType.DungeonMain;
			case eTutorial_MovePanel.StoryDungeon_Main:			return eUIPanelType.StoryDungeon;
			case eTutorial_MovePanel.TabooTower_Main:			return eUIPanelType.TabooTower;
			case eTutorial_MovePanel.CollectingDungeon_Main:	return eUIPanelType.CollectingDungeon;
			case eTutorial_MovePanel.ExamTower:					return eUIPanelType.ExamTower;
			case eTutorial_MovePanel.HonorTower:				return eUIPanelType.HonorTower;
			case eTutorial_MovePanel.PvP_Main:					return eUIPanelType.PvpMain;
			case eTutorial_MovePanel.Arena_Main:				return eUIPanelType.Arena;
			case eTutorial_MovePanel.Skill_Main:				return eUIPanelType.SkillMain;
			case eTutorial_MovePanel.Item_Main:					return eUIPanelType.ItemMain;
			case eTutorial_MovePanel.CharacterTalent_Main:		return eUIPanelType.CharacterTalent;
			case eTutorial_MovePanel.Shop_Skill:				return eUIPanelType.ShopMain;
			default:											return eUIPanelType.LobbyMain;
			}
		}

		/// <summary>
		/// The top menu button that opens a panel, or Max when it has none.
		/// </summary>
		public eTopMenuButton GetTopMainBtnType(eUIPanelType panelType_)
		{
			switch (panelType_)
			{
			case eUIPanelType.MailMain:	return eTopMenuButton.Mail;
			case eUIPanelType.ChatMain:	return eTopMenuButton.Chat;
			default:					return eTopMenuButton.Max;
			}
		}

		/// <summary>
		/// The lobby main button that opens a panel, or Max when it has none.
		/// </summary>
		public eLobbyMainButton GetLobbyMainBtnType(eUIPanelType panelType_)
		{
			switch (panelType_)
			{
			case eUIPanelType.SkillMain:
			case eUIPanelType.ItemMain:
			// Sub-panels map to their main panel's button, for example TabooTower to Dungeon.
			case eUIPanelType.CharacterTalent:	return eLobbyMainButton.Hero;
			case eUIPanelType.RecordSkill:
			case eUIPanelType.RecordItem:		return eLobbyMainButton.Record;
			case eUIPanelType.MissionMain:		return eLobbyMainButton.Mission;
			case eUIPanelType.FriendMain:		return eLobbyMainButton.Friend;
			case eUIPanelType.GuildMain:		return eLobbyMainButton.Guild;
			case eUIPanelType.ShopMain:			return eLobbyMainButton.Shop;
			case eUIPanelType.CharacterCostume:	return eLobbyMainButton.Costume;
			case eUIPanelType.PvpMain:
			case eUIPanelType.Arena:			return eLobbyMainButton.Pvp;
			case eUIPanelType.DungeonMain:
			case eUIPanelType.StoryDungeon:
			case eUIPanelType.TabooTower:
			case eUIPanelType.CollectingDungeon:
			case eUIPanelType.ExamTower:		return eLobbyMainButton.Dungeon;
			case eUIPanelType.AdventureMain:	return eLobbyMainButton.Adventure;
			default:							return eLobbyMainButton.Max;
			}
		}

		public eSkillTaskState GetSkillTaskStateType(eTutorial_Active activeType_)
		{
			// Only the first visit to the synthetic screen selects a skill task.
			return activeType_ == eTutorial_Active.First_Visit_SkillSynthetic_Main ? eSkillTaskState.Synthesis : eSkillTaskState.None;
		}

		public eMaterialType GetSkillMaterialType(eTutorial_Active activeType_)
		{
			switch (activeType_)
			{
			// Only the two first-get material tutorials name a material; others give Max.
			case eTutorial_Active.First_Get_Skill_MakingMaterial:		return eMaterialType.MakingMaterial;
			case eTutorial_Active.First_Get_Skill_EvolvementMaterial:	return eMaterialType.EvolvementMaterial;
			default:													return eMaterialType.Max;
			}
		}

		/// <summary>
		/// Whether the skill sits equipped in the slot the tutorial names (A1-A6, P1-P3).
		/// </summary>
		public bool CheckTutorialSkillSlot(eTutorial_Active activeType_, cSkillData skillData_)
		{
			string name = activeType_.ToString();
			// The last two characters name the slot: "..._P2" is passive slot index 1, and
			// "..._A6" is active slot index 5.
			cSkillData[] slots = name[name.Length - 2] == 'P' ? CurSkillSlotData_Passive : CurSkillSlotData_Active;
			int slot = name[name.Length - 1] - '1';
			// A position outside the slot array, or a last character that is not a slot digit,
			// gives false.
			return 0 <= slot && slot < slots.Length && slots[slot].IsSlotState_Equip && slots[slot].SkillIndex == skillData_.SkillIndex;
		}

		public bool StackDungeonMain(ref eUIPanelType panelType_)
		{
			// Sub-dungeon panels are rewritten to DungeonMain and true is returned; other panels
			// are left as they are.
			if (panelType_ != eUIPanelType.StoryDungeon && panelType_ != eUIPanelType.TabooTower && panelType_ != eUIPanelType.CollectingDungeon && panelType_ != eUIPanelType.ExamTower)
				return false;
			panelType_ = eUIPanelType.DungeonMain;
			return true;
		}

		public bool StackPvPMain(ref eUIPanelType panelType_)
		{
			// Arena is rewritten to PvpMain.
			if (panelType_ != eUIPanelType.Arena)
				return false;
			panelType_ = eUIPanelType.PvpMain;
			return true;
		}

		public void EquipTutorialSkillData(cSkillData skillData_)
		{
			_tutorialEquipSkillData.Assign(skillData_);
			// Reported at once, so the InsertTargetSkill check sees the newly equipped skill.
			UpdateTutorial(GAMEPLAY_KIND.Tutorial);
		}

		public void AddTutorialItemData(cItemData itemData_)
		{
			_tutorialItemData.Assign(itemData_);
		}

		public void AddTutorialSkillMaxReinforce(int skillIndex_, int reinforce_)
		{
			cSkillData skillData = new cSkillData();
			skillData.Init();
			// A skill object is built from the table row so that IsMaxLevel can be read.
			skillData.Setup(TableManager.inst.GetSkillInfoData(skillIndex_, reinforce_));
			// Each skill index counts only once toward the max-reinforcement count.
			if (skillData.IsMaxLevel && !_listTutorialSkillMaxLevelIndexData.Contains(skillIndex_))
			{
				_listTutorialSkillMaxLevelIndexData.Add(skillIndex_);
				_listTutorialSkillMaxLevelData.Add(skillData);
				_tutorialSkillMaxReinforceCount++;
			}
		}
#endregion

#region Record
		public Dictionary<eRecordSkillCategory, Dictionary<eRecordSkillSubCategory, cRecordData>> DictRecordSkillData { get { return _dictRecordSkillData; } }
		public Dictionary<eRecordItemCategory, Dictionary<eRecordItemSubCategory, cRecordData>> DictRecordItemData { get { return _dictRecordItemData; } }
		public int RecordSkill_CurAchieveCount { get { return _recordSkill_CurAchieveCount; } set { _recordSkill_CurAchieveCount = value; } }
		public int RecordSkill_TotalAchieveCount { get { return _recordSkill_TotalAchieveCount; } set { _recordSkill_TotalAchieveCount = value; } }
		public int RecordItem_CurAchieveCount { get { return _recordItem_CurAchieveCount; } set { _recordItem_CurAchieveCount = value; } }
		public int RecordItem_TotalAchieveCount { get { return _recordItem_TotalAchieveCount; } set { _recordItem_TotalAchieveCount = value; } }
		public int RecordRewardPoint { get { return _recordRewardPoint; } set { _recordRewardPoint = value; } }
		public List<cRecordRewardData> ListRecordRewardData { get { return _listRecordRewardData; } }
		public List<cRecordGroupRewardData> ListRecordGroupRewardData { get { return _listRecordGroupRewardData; } }
		public int TotalRecordRewardCount { get { return _listRecordRewardData.Count; } }
		public int CurRecordRewardCount { get { return _listRecordRewardData.FindAll((data) => data.IsComplete).Count; } }

		/// <summary>
		/// On the record load the records are built from the record tables (each row in its
		/// sub-category and in its category's "_All" one), then the opened indexes are marked.
		/// </summary>
		public void AddRecordSkillData(List<int> listSkillIndex_, bool isLoad_)
		{
			if (isLoad_)
			{
				InitRecordSkillData(ref _dictRecordSkillData);
				List<RecordInfo_SkillData> rows = new List<RecordInfo_SkillData>(TableManager.inst.RECORD_INFO_SKILL.GetDataAll().Values);
				// Sorted by SubCategoryIndex, so each sub-category receives its rows in that
				// order.
				rows.Sort((a_, b_) => a_.SubCategoryIndex.CompareTo(b_.SubCategoryIndex));
				for (int i = 0; i < rows.Count; i++)
				{
					var subs = _dictRecordSkillData[rows[i].Category];
					SkillInfoData infoData = TableManager.inst.GetSkillInfoData(rows[i].SkillIndex, rows[i].Reinforce);
					subs[rows[i].SubCategory].Setup(infoData);
					foreach (var pair in subs)
						if (pair.Key != rows[i].SubCategory && IsAllSubCategory(pair.Key))
							pair.Value.Setup(infoData);
				}
				// The total is the number of table rows, and the achieved count restarts at 0.
				_recordSkill_TotalAchieveCount = rows.Count;
				_recordSkill_CurAchieveCount = 0;
			}
			if (listSkillIndex_ == null)
				return;
			for (int i = 0; i < listSkillIndex_.Count; i++)
				AddRecordSkillData(listSkillIndex_[i], isLoad_);
		}

		/// <summary>
		/// Opens a skill in its records; one gained in play (not loaded) shows as new.
		/// </summary>
		public void AddRecordSkillData(int skillIndex_, bool isLoad_ = false)
		{
			foreach (var subs in _dictRecordSkillData.Values)
				foreach (var pair in subs)
					pair.Value.SetOpened(skillIndex_, IsAllSubCategory(pair.Key), !isLoad_);
		}

		public void AddRecordItemData(List<int> listItemIndex_, bool isLoad_)
		{
			if (isLoad_)
			{
				InitRecordItemData(ref _dictRecordItemData);
				List<RecordInfo_ItemData> rows = new List<RecordInfo_ItemData>(TableManager.inst.RECORD_INFO_ITEM.GetDataAll().Values);
				// Item rows follow the same order and layout as the skill records.
				rows.Sort((a_, b_) => a_.SubCategoryIndex.CompareTo(b_.SubCategoryIndex));
				for (int i = 0; i < rows.Count; i++)
				{
					var subs = _dictRecordItemData[rows[i].Category];
					ItemInfoData infoData = TableManager.inst.GetItemInfoData(rows[i].ItemIndex);
					subs[rows[i].SubCategory].Setup(infoData);
					foreach (var pair in subs)
						if (pair.Key != rows[i].SubCategory && IsAllSubCategory(pair.Key))
							pair.Value.Setup(infoData);
				}
				_recordItem_TotalAchieveCount = rows.Count;
				_recordItem_CurAchieveCount = 0;
			}
			if (listItemIndex_ == null)
				return;
			for (int i = 0; i < listItemIndex_.Count; i++)
				AddRecordItemData(listItemIndex_[i], isLoad_);
		}

		public void AddRecordItemData(ItemStorageSlotData rawItemStorageSlotData_)
		{
			// An item gained in play, so isLoad_ is false and the record shows it as new.
			AddRecordItemData(rawItemStorageSlotData_.ItemData.ItemIndex);
		}

		public void AddRecordItemData(int itemIndex_, bool isLoad_ = false)
		{
			foreach (var subs in _dictRecordItemData.Values)
				foreach (var pair in subs)
					pair.Value.SetOpened(itemIndex_, IsAllSubCategory(pair.Key), !isLoad_);
		}

		private static bool IsAllSubCategory(Enum subCategory_)
		{
			// Matches any enum value whose name ends in "_All", for example "Weapon_All".
			return subCategory_.ToString().EndsWith("_All");
		}
#endregion

#region Shop
		public int TargetSalePopupIdx { get { return _targetSalePopupIdx; } set { _targetSalePopupIdx = value; } }
		public Guid ConditionPopupUniqueId { get { return _conditionPopupUniqueId; } set { _conditionPopupUniqueId = value; } }
		public bool IsShowDailyPopup { get { return _isShowDailyPopup; } set { _isShowDailyPopup = value; } }
		public int LatelyBuyShopSN { get { return _latelyBuyShopSN; } set { _latelyBuyShopSN = value; } }

		public void SetShopLastSyncDateTime(DateTime dateTime_) { _shopLastSyncDateTime = dateTime_; }

		/// <summary>
		/// The shop is asked for again when the server's list is newer than the one held.
		/// </summary>
		public bool IsCheckShopOpenPacket(DateTime lastSyncDateTime_) { return _shopLastSyncDateTime < lastSyncDateTime_; }

		public bool GetShowPopup(eShopPopupShow type_) { return _arrIsShowPopup[(int)type_]; }
		public void SetShowPopup(eShopPopupShow type_, bool isShow_) { _arrIsShowPopup[(int)type_] = isShow_; }
		public bool GetPopupFirstLogin(ePopupPacakge type_) { return _arrIsPopupFirstLogin[(int)type_]; }
		public void SetPopupFirstLogin(ePopupPacakge type_, bool isFirst_) { _arrIsPopupFirstLogin[(int)type_] = isFirst_; }

		/// <summary>
		/// Sorts the shop's goods into their categories.
		/// </summary>
		public void InitShopList(List<CustomGoods> goodsList_)
		{
			// Cleared first, so a null list leaves no goods.
			_dicShopList.Clear();
			if (goodsList_ == null)
				return;
			for (int i = 0; i < goodsList_.Count; i++)
			{
				cShopData shopData = new cShopData();
				shopData.SetUp(goodsList_[i]);
				if (!_dicShopList.ContainsKey(shopData.Category))
					_dicShopList.Add(shopData.Category, new List<cShopData>());
				// Goods keep their list order within each category.
				_dicShopList[shopData.Category].Add(shopData);
			}
		}

		public void InitPopupShopList(List<CustomGoods> goodsList_)
		{
			_dicPopupShopList.Clear();
			if (goodsList_ == null)
				return;
			for (int i = 0; i < goodsList_.Count; i++)
			{
				cShopData shopData = new cShopData();
				shopData.SetUp(goodsList_[i]);
				// Popup goods are keyed by SN; a repeated SN keeps the last entry.
				_dicPopupShopList[shopData.SN] = shopData;
			}
		}

		public void InitGroupPopupList(List<CustomGoodsGroup> groupList_)
		{
			_listGroupPopupList.Clear();
			if (groupList_ == null)
				return;
			for (int i = 0; i < groupList_.Count; i++)
			{
				// Target-sale groups are left to InitTargetSalePopupList.
				if (groupList_[i].TargetSale)
					continue;
				cGroupShopData groupData = new cGroupShopData();
				groupData.SetUp(groupList_[i]);
				_listGroupPopupList.Add(groupData);
			}
		}

		/// <summary>
		/// The target-sale groups are those a sale target of the account's VIP grade names.
		/// </summary>
		public void InitTargetSalePopupList(List<CustomGoodsGroupSaleTarget> saleTargetList_, List<CustomGoodsGroup> groupList_)
		{
			_listTargetSalePopupData.Clear();
			_dicTargetPopupList.Clear();
			// Both are emptied, even when an input is null.
			if (saleTargetList_ == null || groupList_ == null)
				return;
			for (int i = 0; i < saleTargetList_.Count; i++)
			{
				if (saleTargetList_[i].VIPGrade != _vipGrade || saleTargetList_[i].GroupPopupList == null)
					continue;
				for (int j = 0; j < groupList_.Count; j++)
				{
					// A group listed by several sale targets of the same grade is added only once.
					if (!saleTargetList_[i].GroupPopupList.Contains(groupList_[j].GroupUniqueId) || _dicTargetPopupList.ContainsKey(groupList_[j].GroupUniqueId))
						continue;
					cGroupShopData groupData = new cGroupShopData();
					groupData.SetUp(groupList_[j]);
					_listTargetSalePopupData.Add(groupData);
					_dicTargetPopupList.Add(groupList_[j].GroupUniqueId, groupData);
				}
			}
		}

		public void DeleteGroupPopupData(Guid uniqueId_)
		{
			// Removed from all three collections.
			_listGroupPopupList.RemoveAll((data) => data.UniqueId == uniqueId_);
			_listTargetSalePopupData.RemoveAll((data) => data.UniqueId == uniqueId_);
			_dicTargetPopupList.Remove(uniqueId_);
		}

		/// <summary>
		/// One group per popup type; a new group replaces the old one.
		/// </summary>
		public void AddShowPopupData(ePopupPacakge type_, cGroupShopData groupShopData_) { _dicShowGroupPopupList[type_] = groupShopData_; }

		/// <summary>Whether a package popup other than type_ shows that group already.</summary>
		public bool IsEqualShowGroupPopupData(ePopupPacakge type_, cGroupShopData groupShopData_)
		{
			foreach (var pair in _dicShowGroupPopupList)
			{
				// Empty popup slots are skipped.
				if (pair.Key != type_ && pair.Value != null && pair.Value.UniqueId == groupShopData_.UniqueId)
					return true;
			}
			return false;
		}

		private void MakeBuyLimitData(BuyLimitInfo buyLimitInfo_)
		{
			// Rebuilt from scratch, with each record keyed by its unique id.
			_dicBuyLimitList.Clear();
			if (buyLimitInfo_ == null)
				return;
			for (int i = 0; i < buyLimitInfo_.Count; i++)
				AddBuyLimitData(buyLimitInfo_[i]);
		}

		public void AddBuyLimitData(BuyLimitData buyLimitData_)
		{
			if (buyLimitData_ == null)
				return;
			cBuyLimitData data = new cBuyLimitData();
			data.SetUp(buyLimitData_);
			// A record with the same id replaces the old one.
			_dicBuyLimitList[data.UniqueId] = data;
		}

		public bool IsExistBuyLimit(eConstraintType constraintType_, Guid uniqueId_)
		{
			cBuyLimitData data;
			// No record, or a record of another constraint type, means no limit applies.
			if (!_dicBuyLimitList.TryGetValue(uniqueId_, out data) || data.ConstraintType != constraintType_)
				return false;
			data.CheckBuyLimitClear();
			return data.Count > 0;
		}

		/// <summary>
		/// True while the group may still be bought.
		/// </summary>
		public bool CheckBuyLimit(cGroupShopData groupShopData_)
		{
			cBuyLimitData data;
			// A BuyLimit of 0 or less means unlimited, and no record means nothing bought yet.
			// Example: limit 3 with count 2 gives true; count 3 gives false.
			if (groupShopData_.BuyLimit <= 0 || !_dicBuyLimitList.TryGetValue(groupShopData_.UniqueId, out data))
				return true;
			data.CheckBuyLimitClear();
			return data.Count < groupShopData_.BuyLimit;
		}

		public void AddPopupBuyData(PopupBuyInfo popupBuyInfo_)
		{
			if (popupBuyInfo_ == null)
				return;
			_dicPopupBuyList[popupBuyInfo_.PopupGuid] = popupBuyInfo_;
		}

		public void SetQueuePopupBuyInfoData(PopupBuyInfo popupBuyInfo_) { _queuePopupBuyInfoData = popupBuyInfo_; }

		/// <summary>
		/// A daily popup shows once a day: not when it was bought today.
		/// </summary>
		public bool CheckDailyPopupToday(cGroupShopData groupShopData_)
		{
			PopupBuyInfo info;
			// Dates compare by local calendar day, so a popup bought yesterday shows again today.
			return !_dicPopupBuyList.TryGetValue(groupShopData_.UniqueId, out info) || info.UpdateDateTime.Date != DateTime.Now.Date;
		}

		public bool CheckDailyPopupLastShop(cGroupShopData groupShopData_)
		{
			// False only when the group's last shop SN is the one bought most recently. An empty
			// list gives true.
			return groupShopData_.ListShopSN.Count == 0 || groupShopData_.ListShopSN[groupShopData_.ListShopSN.Count - 1] != _latelyBuyShopSN;
		}

		public bool CheckShowDailyPopup(cGroupShopData groupShopData_)
		{
			// Shows only while _isShowDailyPopup is false and the group was not bought today.
			return !_isShowDailyPopup && CheckDailyPopupToday(groupShopData_);
		}

		public void UpdateShopBuffData(GoodsFuncDataList goodsFuncDataList_)
		{
			if (goodsFuncDataList_ == null)
				return;
			for (int i = 0; i < goodsFuncDataList_.Count; i++)
			{
				cShopBuffData buffData = new cShopBuffData();
				buffData.SetUp(goodsFuncDataList_[i]);
				// A buff type already held merges the new data through Apply instead of adding a
				// second entry.
				if (_dicShopBuffList.ContainsKey(buffData.BuffType))
					_dicShopBuffList[buffData.BuffType].Apply(buffData);
				else
					_dicShopBuffList.Add(buffData.BuffType, buffData);
			}
		}

		public void ClearGachaShopBuffData() { _gachaShopBuffData.Clear(); }

		/// <summary>
		/// "Skip for today" marks are kept per device with the date they were set.
		/// </summary>
		public void SaveTodaySkipPopup(Guid uniqueId_, bool isSkip_)
		{
			// One key per group. It holds today's date as yyyyMMdd, or an empty string to clear
			// the mark.
			ObscuredPrefs.SetString("TodaySkipPopup_" + uniqueId_, isSkip_ ? DateTime.Now.ToString("yyyyMMdd") : string.Empty);
			ObscuredPrefs.Save();
		}

		public bool LoadTodaySkipPopup(Guid uniqueId_)
		{
			// The mark matches only on the day it was set, so it lapses the next day without any
			// cleanup.
			return ObscuredPrefs.GetString("TodaySkipPopup_" + uniqueId_) == DateTime.Now.ToString("yyyyMMdd");
		}

		/// <summary>
		/// Inverted: true means the popup may show.
		/// </summary>
		public bool CheckTodaySkipPopup(Guid uniqueId_) { return !LoadTodaySkipPopup(uniqueId_); }
#endregion

#region Attendance
		public List<cEventAttendanceData> ListEventAttendanceData { get { return _listEventAttendanceData; } }
		public int EventAttendanceShowCount { get { return _eventAttendanceShowCount; } set { _eventAttendanceShowCount = value; } }

		/// <summary>
		/// Both arrays are indexed by the attendance enum value.
		/// </summary>
		public void SetDailyRewardDay(eAttendanceEvent type_, int day_) { _arrDailyRewardDay[(int)type_] = day_; }
		public int GetDailyRewardDay(eAttendanceEvent type_) { return _arrDailyRewardDay[(int)type_]; }
		public void SetDailyRewardShow(eAttendanceEvent type_, bool isShow_) { _arrIsDailyRewardShow[(int)type_] = isShow_; }
		public bool GetDailyRewardShow(eAttendanceEvent type_) { return _arrIsDailyRewardShow[(int)type_]; }

		/// <summary>
		/// The daily supply attendance takes the account's count and day from the result.
		/// </summary>
		public void SetAttendance(PKTDailyRewardCheckResult pkt_)
		{
			if (_accountDataRaw == null)
				return;
			// Written into the raw account info, with the local time as the update time.
			_accountDataRaw.AccountInfoData.AttendanceDayCount = pkt_.AttendanceDayCount;
			_accountDataRaw.AccountInfoData.DailyRewardType = pkt_.DailyRewardType;
			_accountDataRaw.AccountInfoData.AttendanceUpdateDateTime = DateTime.Now;
		}
#endregion
	}
}
