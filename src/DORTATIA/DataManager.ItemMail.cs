/*
 * Holds the client-side copies of guild, item, mail and mission state on the DataManager singleton
 * and computes values from them. Account load results flow in through MakeGuildData,
 * MakeItemData_First or MakeItemData, MakeMailData and MakeMissionData, which fill the private
 * fields that the public queries read. Items live in two places: a flat storage list of cItemData
 * and, per deck type, an array of slot dictionaries. InitItemData must create those dictionaries
 * before SetupItemSlotData links storage items into them. Mail is keyed by serial number, and
 * missions are grouped by mission type.
 */
using System;
using System.Collections.Generic;
using VELDANIA;
using Packet;
using Packet.Data;
using Packet.DataType;
using UnityEngine;

namespace DORTATIA
{
	public partial class DataManager : MonoManager<DataManager, DontDestroyable>
	{
		/// <summary>
		/// Re-ranks the guild race list in place. Entries not updated today have their score and
		/// play count cleared, the list is sorted by descending score, and tied scores share a
		/// rank. Nothing happens when the race info or its rank list is null.
		/// </summary>
		public void GuildRaceGuildMemberScoreSort()
		{
			if (DataManager.inst.GUILD_RACE_INFO == null || DataManager.inst.GUILD_RACE_INFO.MYGUILD_GUILDRACE_RANK == null)
			{
				return;
			}
			// Only the day-of-month is compared with each entry's UpdateDateTime, not the month or
			// year.
			int day = DateTime.Now.Day;
			List<GuildMemberSummaryData> mYGUILD_GUILDRACE_RANK = DataManager.inst.GUILD_RACE_INFO.MYGUILD_GUILDRACE_RANK;
			for (int i = 0; i < mYGUILD_GUILDRACE_RANK.Count; i++)
			{
				GuildMemberSummaryData guildMemberSummaryData = mYGUILD_GUILDRACE_RANK[i];
				if (guildMemberSummaryData.UpdateDateTime.Day != day)
				{
					guildMemberSummaryData.Score = 0L;
					guildMemberSummaryData.PlayCount = 0;
				}
			}
			// Returning -1 when a has the higher score puts higher scores first. List.Sort is not
			// stable, so entries with equal scores may change order.
			mYGUILD_GUILDRACE_RANK.Sort(delegate(GuildMemberSummaryData a, GuildMemberSummaryData b)
			{
				if (b.Score < a.Score)
				{
					return -1;
				}
				if (b.Score > a.Score)
				{
					return 1;
				}
				if (b.Score == a.Score)
				{
					return 0;
				}
				return 0;
			});
			// Ranking follows the competition style. Scores 90, 90, 70 give ranks 1, 1, 3, because
			// the first lower score takes its 1-based position j + 1.
			if (mYGUILD_GUILDRACE_RANK.Count > 0)
			{
				int rank = 1;
				// Seeded from the top entry, so the first iteration always matches and gets rank
				// 1.
				long score = mYGUILD_GUILDRACE_RANK[0].Score;
				for (int j = 0; j < mYGUILD_GUILDRACE_RANK.Count; j++)
				{
					GuildMemberSummaryData guildMemberSummaryData2 = mYGUILD_GUILDRACE_RANK[j];
					// An entry tied with the last distinct score keeps that score's rank.
					if (guildMemberSummaryData2.Score == score)
					{
						guildMemberSummaryData2.Rank = rank;
					}
					else if (guildMemberSummaryData2.Score < score)
					{
						guildMemberSummaryData2.Rank = j + 1;
						rank = guildMemberSummaryData2.Rank;
						score = guildMemberSummaryData2.Score;
					}
				}
			}
		}

		/// <summary>
		/// Fills one guild match-up message template from TableManager with values from
		/// _guildMatchUpConfigData. Hour values are added to today's midnight and shown as HH:mm,
		/// so an AdjustmentStartTime of 21 prints "21:00". Any index not listed returns an empty
		/// string.
		/// </summary>
		public string GetGuildMatchUp_TxtMessage(int txtMessageIndex_)
		{
			switch (txtMessageIndex_)
			{
			// This template takes three arguments: start time, end time and the enabled member
			// count.
			case 25163:
			{
				string arg2 = DateTime.Today.AddHours(_guildMatchUpConfigData.AdjustmentStartTime).ToString("HH:mm");
				string arg3 = DateTime.Today.AddHours(_guildMatchUpConfigData.AdjustmentEndTime).ToString("HH:mm");
				return string.Format(TableManager.inst.GetTxtMessage(25163), arg2, arg3, _guildMatchUpConfigData.EnableMemberCount);
			}
			// This template takes only the enabled member count.
			case 25169:
				return string.Format(TableManager.inst.GetTxtMessage(25169), _guildMatchUpConfigData.EnableMemberCount);
			// Both indices share the same two-argument time-window format, so the template is
			// looked up by the index passed in.
			case 25170:
			case 25186:
			{
				string arg = DateTime.Today.AddHours(_guildMatchUpConfigData.AdjustmentStartTime).ToString("HH:mm");
				string arg2 = DateTime.Today.AddHours(_guildMatchUpConfigData.AdjustmentEndTime).ToString("HH:mm");
				return string.Format(TableManager.inst.GetTxtMessage(txtMessageIndex_), arg, arg2);
			}
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Copies the account's guild info and the match-up schedule out of the load packet.
		/// _isJoiningGuild ends up true exactly when the guild serial is non-zero. A null packet
		/// leaves all state unchanged.
		/// </summary>
		private void MakeGuildData(PKTAccountDataLoadResult pkt_)
		{
			if (pkt_ != null)
			{
				_AccountGuildInfoData.SetUp(pkt_);
				_guildMatchUpConfigData.EnableMemberCount = pkt_.GuildMatchUpConfigData.EnableMemberCount;
				_guildMatchUpConfigData.AdjustmentStartTime = pkt_.GuildMatchUpConfigData.AdjustmentStartTime;
				_guildMatchUpConfigData.AdjustmentEndTime = pkt_.GuildMatchUpConfigData.AdjustmentEndTime;
				_guildMatchUpConfigData.BattleStartTime = pkt_.GuildMatchUpConfigData.BattleStartTime;
				_guildMatchUpConfigData.BattleEndTime = pkt_.GuildMatchUpConfigData.BattleEndTime;
				if (_AccountGuildInfoData.GUILD_SN == 0L)
				{
					_isJoiningGuild = false;
				}
				else
				{
					_isJoiningGuild = true;
				}
			}
		}

		/// <summary>
		/// Returns the guild buff as a fraction, so a BuffValue of 15 yields 0.15. The key is the
		/// enum's integer value as a string, so a member whose underlying value is 3 looks up "3".
		/// The result is 0 unless the next scene is a battle, the current stage allows guild buffs,
		/// and the buff exists.
		/// </summary>
		private float GetGuildBuffStatValue(eGuildBuff guildBuffType_)
		{
			if (SceneManager.inst.NextSceneType == eSceneType.Battle && DataManager.inst.IsPossibleGuildBuff_CurStage && _dicGuildBuffData.ContainsKey(Convert.ToInt32(guildBuffType_).ToString()))
			{
				GuildBuffData guildBuffData = _dicGuildBuffData[Convert.ToInt32(guildBuffType_).ToString()];
				return (float)guildBuffData.BuffValue * 0.01f;
			}
			return 0f;
		}

		/// <summary>
		/// Returns null instead of throwing when the slot type is not a key.
		/// </summary>
		public cItemData FindItemSlotData(eItemSlotType itemSlotType_)
		{
			if (!CurItemSlotData.ContainsKey(itemSlotType_))
			{
				return null;
			}
			return CurItemSlotData[itemSlotType_];
		}

		/// <summary>
		/// Rebuilds every ...ForItem total from scratch by summing the thirteen slots 0 through 12
		/// of CurItemSlotData. Each slot adds its calculated health, attack and defence plus its
		/// sub-options. Every one of those slot keys must exist, or the indexer throws. Empty slots
		/// are skipped only when the stored value is null.
		/// </summary>
		public void UpdateStatForItem()
		{
			HealthPointForItem = 0f;
			AttackPointForItem = 0f;
			DefencePointForItem = 0f;
			AccuracyForItem = 0;
			CriticalForItem = 0;
			CriticalDamageForItem = 0;
			EffectAccuracyForItem = 0;
			EvasionForItem = 0;
			BlockForItem = 0;
			EffectResistForItem = 0;
			JusticeResistForItem = 0;
			ProprietiesResistForItem = 0;
			BenevolenceResistForItem = 0;
			WisdomResistForItem = 0;
			// Ensures the set bonus is added once, even when several equipped items carry set
			// info.
			bool flag = false;
			cItemData cItemData2 = null;
			for (int i = 0; i < 13; i++)
			{
				cItemData2 = CurItemSlotData[(eItemSlotType)i];
				if (cItemData2 == null)
				{
					continue;
				}
				HealthPointForItem += cItemData2.CalcHealth;
				AttackPointForItem += cItemData2.CalcAttack;
				DefencePointForItem += cItemData2.CalcDefence;
				foreach (sItemSubOption subOptionDatum in cItemData2.SubOptionData)
				{
					// Weapon-specific sub-options fold into the same totals as their general
					// counterparts. Sub-option types not listed are ignored.
					switch (subOptionDatum.Type)
					{
					case eItemSubOptionType.WeaponAccuracy:
					case eItemSubOptionType.Accuracy:
						AccuracyForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.WeaponCritical:
					case eItemSubOptionType.Critical:
						CriticalForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.WeaponCriticalDamage:
					case eItemSubOptionType.CriticalDamage:
						CriticalDamageForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.WeaponEffectAccuracy:
					case eItemSubOptionType.EffectAccuracy:
						EffectAccuracyForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.Evasion:
						EvasionForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.Block:
						BlockForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.EffectResist:
						EffectResistForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.JusticeResist:
						JusticeResistForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.ProprietiesResist:
						ProprietiesResistForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.BenevolenceResist:
						BenevolenceResistForItem += subOptionDatum.Value;
						break;
					case eItemSubOptionType.WisdomResist:
						WisdomResistForItem += subOptionDatum.Value;
						break;
					}
				}
				// The first item whose set info is non-null triggers the bonus, provided
				// IsApplySetItemEffect holds. Later items are then skipped by the flag.
				ItemSetOptionInfoData itemSetOptionInfoData = cItemData2.SetOptionData.ItemSetOptionInfoData;
				if (itemSetOptionInfoData != null && !flag && IsApplySetItemEffect())
				{
					HealthPointForItem += itemSetOptionInfoData.HealthPoint;
					AttackPointForItem += itemSetOptionInfoData.AttackPoint;
					DefencePointForItem += itemSetOptionInfoData.DefencePoint;
					AccuracyForItem += itemSetOptionInfoData.Accuracy;
					CriticalForItem += itemSetOptionInfoData.Critical;
					CriticalDamageForItem += itemSetOptionInfoData.Critical_Damage;
					EffectAccuracyForItem += itemSetOptionInfoData.Effect_Accuracy;
					EvasionForItem += itemSetOptionInfoData.Evasion;
					BlockForItem += itemSetOptionInfoData.Block;
					EffectResistForItem += itemSetOptionInfoData.Effect_Resist;
					JusticeResistForItem += itemSetOptionInfoData.Justice_Resist;
					ProprietiesResistForItem += itemSetOptionInfoData.Proprieties_Resist;
					BenevolenceResistForItem += itemSetOptionInfoData.Benevolence_Resist;
					WisdomResistForItem += itemSetOptionInfoData.Wisdom_Resist;
					flag = true;
				}
			}
		}

		/// <summary>
		/// True only when helmet, armor and glove all have item info and share one Set_Index. Any
		/// of the three without ItemInfoData makes it false. Weapons and accessories are not
		/// considered.
		/// </summary>
		public bool IsApplySetItemEffect()
		{
			cItemData cItemData2 = CurItemSlotData[eItemSlotType.Helmet];
			if (cItemData2.ItemInfoData == null)
			{
				return false;
			}
			int set_Index = cItemData2.ItemInfoData.Set_Index;
			cItemData2 = CurItemSlotData[eItemSlotType.Armor];
			if (cItemData2.ItemInfoData == null)
			{
				return false;
			}
			int set_Index2 = cItemData2.ItemInfoData.Set_Index;
			cItemData2 = CurItemSlotData[eItemSlotType.Glove];
			if (cItemData2.ItemInfoData == null)
			{
				return false;
			}
			int set_Index3 = cItemData2.ItemInfoData.Set_Index;
			return set_Index == set_Index2 && set_Index2 == set_Index3;
		}

		/// <summary>
		/// Returns the first storage item with this type and table index, or null when none
		/// matches.
		/// </summary>
		public cItemData FindItemEntityDataByItemIndex(eItemType itemType, int itemIndex_)
		{
			return _listItemStorageData.Find((cItemData data) => data.ItemType == itemType && data.ItemIndex == itemIndex_);
		}

		/// <summary>
		/// Storage slot ids are matched together with item type, and the first hit or null is
		/// returned.
		/// </summary>
		public cItemData FindItemEntityData(eItemType itemType, int storageId_)
		{
			return _listItemStorageData.Find((cItemData data) => data.ItemType == itemType && data.StorageSlotId == storageId_);
		}

		/// <summary>
		/// Matches on storage slot id alone, whatever the item type. The id is expected to be
		/// present, because the overload uses the found item directly.
		/// </summary>
		public void RemoveItemEntityData(int storageId_, int curCount_)
		{
			cItemData itemData_ = _listItemStorageData.Find((cItemData data) => data.StorageSlotId == storageId_);
			RemoveItemEntityData(itemData_, curCount_);
		}

		/// <summary>
		/// A positive count only updates the stack size in place. Zero or less detaches the item by
		/// setting its slot id to -1, removes it from storage, and lowers the stored item count.
		/// </summary>
		public void RemoveItemEntityData(cItemData itemData_, int curCount_)
		{
			if (0 < curCount_)
			{
				itemData_.Count = curCount_;
				return;
			}
			// Setting the slot id to -1 means other holders of this object no longer match it in
			// slot-id searches.
			itemData_.StorageSlotId = -1;
			_listItemStorageData.Remove(itemData_);
			_curItemStorageCount--;
		}

		/// <summary>
		/// Applies a single server-side storage slot change to the local list. The item type comes
		/// from the item table, so the table must know the ItemIndex. The existing entry is then
		/// found by type plus slot id.
		/// </summary>
		public void ApplyItemEntityData(ItemStorageSlotData rawItemStorageSlotData_)
		{
			eItemType itemType = TableManager.inst.GetItemInfoData(rawItemStorageSlotData_.ItemData.ItemIndex).eItem_Type;
			cItemData cItemData2 = FindItemEntityData(itemType, rawItemStorageSlotData_.ItemStorageSlotId);
			switch (rawItemStorageSlotData_.SlotUpdateType)
			{
			case eSlotUpdateType.Inserted:
			// Max is handled like an insert. Inserts are dropped when the stored count has reached
			// capacity or the slot is already present locally.
			case eSlotUpdateType.Max:
				if (_curItemStorageCount < _maxItemStorageCount)
				{
					if (cItemData2 == null)
					{
						cItemData2 = new cItemData();
						cItemData2.Setup(rawItemStorageSlotData_.ItemData, rawItemStorageSlotData_.ItemStorageSlotId);
						// New items are flagged and the lobby, hero and item-tab new marks are
						// raised so the UI can highlight them.
						cItemData2.IsNew = true;
						_listItemStorageData.Add(cItemData2);
						_curItemStorageCount++;
						AddRecordItemData(rawItemStorageSlotData_);
						inst.AddTutorialItemData(cItemData2);
						SetNewMark_Lobby(eNewMark_Lobby.Hero, true);
						SetNewMark_Hero(eNewMark_Hero.Item, true);
						SetNewMark_ItemTab(cItemData2.ItemType, true);
					}
				}
				break;
			// Updates and deletes for slots that are not held locally are ignored.
			case eSlotUpdateType.Updated:
				if (cItemData2 != null)
				{
					cItemData2.Setup(rawItemStorageSlotData_.ItemData, rawItemStorageSlotData_.ItemStorageSlotId);
				}
				break;
			case eSlotUpdateType.Deleted:
				if (cItemData2 != null)
				{
					RemoveItemEntityData(cItemData2, 0);
				}
				break;
			}
		}

		/// <summary>
		/// Unlocks the deck slots the server reports as opened. Each deck type whose array is long
		/// enough for DeckId has that slot moved from Lock to Empty. With three normal decks and
		/// one guild deck, DeckId 0 opens the slot in both types, while DeckId 2 opens only normal
		/// deck 2.
		/// </summary>
		public void OpenItemSlotData(OpenItemDeckDataList listRawOpenItemDeckData_)
		{
			if (Extension.IsNullOrEmpty(listRawOpenItemDeckData_))
			{
				return;
			}
			for (int i = 0; i < listRawOpenItemDeckData_.Count; i++)
			{
				OpenItemDeckData openItemDeckData = listRawOpenItemDeckData_[i];
				// Iterates every deck type below Max, so _dictItemDeckData needs an entry for each
				// of them.
				for (eDeckType eDeckType2 = eDeckType.NormalDeck; eDeckType2 < eDeckType.Max; eDeckType2++)
				{
					if (_dictItemDeckData[eDeckType2].Length > openItemDeckData.DeckId)
					{
						cItemData cItemData2 = _dictItemDeckData[eDeckType2][openItemDeckData.DeckId][(eItemSlotType)openItemDeckData.DeckSlotId];
						if (cItemData2.IsSlotState_Lock)
						{
							cItemData2.SlotState = eItemSlotState.Empty;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sorts in place and returns the same list. With no list argument, the storage list itself
		/// is sorted, and the reassignment afterwards stores the same reference back.
		/// </summary>
		public List<cItemData> SortItemStorageData(eSortOrderType sortOrderType_ = eSortOrderType.Desc, List<cItemData> listItemData_ = null)
		{
			bool flag = listItemData_ == null;
			if (flag)
			{
				listItemData_ = _listItemStorageData;
			}
			switch (sortOrderType_)
			{
			case eSortOrderType.Desc:
				listItemData_.Sort(cItemData.SortDesc);
				break;
			case eSortOrderType.Asc:
				listItemData_.Sort(cItemData.SortAsc);
				break;
			}
			if (flag)
			{
				_listItemStorageData = listItemData_;
			}
			return listItemData_;
		}

		/// <summary>
		/// Looks up the reinforce price row for the material's grade and picks the weapon, armor or
		/// accessory column. Items of none of these kinds cost 0.
		/// </summary>
		public int GetReinforcePrice(cItemData materialItemData_)
		{
			ItemContentsInfoData itemContentsInfoData = TableManager.inst.GetItemContentsInfoData(materialItemData_.Grade);
			if (materialItemData_.IsItemType_Weapon)
			{
				return itemContentsInfoData.Weapon_Target_Reinforce_Price;
			}
			if (materialItemData_.IsItemType_Armor)
			{
				return itemContentsInfoData.Armor_Target_Reinforce_Price;
			}
			if (materialItemData_.IsItemType_Accessories)
			{
				return itemContentsInfoData.Accessories_Target_Reinforce_Price;
			}
			return 0;
		}

		/// <summary>
		/// Filters an item against the active category's remembered sub-category. An unrecognised
		/// category rejects every item.
		/// </summary>
		public bool CheckItemCategory(cItemData data_)
		{
			switch (_itemCategory)
			{
			case eItemCategory.Weapon:
				return data_.CheckSubCategory(_itemSubCategory_Weapon);
			case eItemCategory.Armor:
				return data_.CheckSubCategory(_itemSubCategory_Armor);
			case eItemCategory.Accessories:
				return data_.CheckSubCategory(_itemSubCategory_Accessory);
			case eItemCategory.Material:
				return data_.CheckSubCategory(_itemSubCategory_Material);
			default:
				return false;
			}
		}

		/// <summary>
		/// Builds three normal decks and one guild match-up deck, each a dictionary of thirteen
		/// placeholder slots. Later code casts 0 through 12 to eItemSlotType to read these keys,
		/// and it fills and resets the placeholders in place rather than replacing them.
		/// </summary>
		private void InitItemData()
		{
			_listItemStorageData = new List<cItemData>();
			_dictItemDeckData = new Dictionary<eDeckType, Dictionary<eItemSlotType, cItemData>[]>(2);
			_dictItemDeckData.Add(eDeckType.NormalDeck, new Dictionary<eItemSlotType, cItemData>[3]);
			_dictItemDeckData.Add(eDeckType.GuildMatchUpDeck, new Dictionary<eItemSlotType, cItemData>[1]);
			for (eDeckType eDeckType2 = eDeckType.NormalDeck; eDeckType2 < eDeckType.Max; eDeckType2++)
			{
				for (int i = 0; i < _dictItemDeckData[eDeckType2].Length; i++)
				{
					_dictItemDeckData[eDeckType2][i] = new Dictionary<eItemSlotType, cItemData>(13);
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.ArcaneSword, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.PsychicBow, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.BlazePistol, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.MentalStaff, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.DualBlade, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.EnergyGauntlet, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.Helmet, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.Armor, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.Glove, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.Accessories1, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.Accessories2, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.Accessories3, new cItemData());
					_dictItemDeckData[eDeckType2][i].Add(eItemSlotType.Accessories4, new cItemData());
				}
			}
		}

		/// <summary>
		/// Builds a temporary storage list from the full account data so the decks can link
		/// equipped items and the stat totals can be computed. The list is then emptied again,
		/// leaving only the deck slot copies and totals. _curItemStorageCount is not touched here.
		/// </summary>
		private void MakeItemData_First(AccountData accountData_)
		{
			ItemStorageData itemStorageData = accountData_.ItemStorageData;
			_listItemStorageData.Clear();
			Dictionary<string, ItemData>.Enumerator enumerator = itemStorageData.Slot.GetEnumerator();
			while (enumerator.MoveNext())
			{
				cItemData cItemData2 = new cItemData();
				cItemData2.Init();
				cItemData2.Setup(enumerator.Current.Value, int.Parse(enumerator.Current.Key));
				_listItemStorageData.Add(cItemData2);
			}
			List<ItemDeckData> itemDeckDataList = _curCharacterDataRaw.ItemDeckDataList;
			for (int i = 0; i < itemDeckDataList.Count; i++)
			{
				SetupItemSlotData(itemDeckDataList[i], i);
			}
			UpdateStatForItem();
			_listItemStorageData.Clear();
		}

		/// <summary>
		/// Replaces the storage list with the server snapshot while keeping IsNew for items whose
		/// slot id was already known. It then relinks decks, sorts descending and recomputes stats.
		/// The storage list must be filled before SetupItemSlotData runs, because that method
		/// searches it.
		/// </summary>
		private void MakeItemData(ItemStorageData itemStorageData_)
		{
			if (itemStorageData_ == null)
			{
				return;
			}
			_itemStorageDataRaw = itemStorageData_;
			_curItemStorageCount = itemStorageData_.Slot.Count;
			// Snapshot of the old entries, so IsNew can be carried over after the list is cleared.
			List<cItemData> list = new List<cItemData>();
			for (int i = 0; i < _listItemStorageData.Count; i++)
			{
				list.Add(_listItemStorageData[i]);
			}
			_listItemStorageData.Clear();
			Dictionary<string, ItemData>.Enumerator enumerator = itemStorageData_.Slot.GetEnumerator();
			while (enumerator.MoveNext())
			{
				cItemData cItemData2 = new cItemData();
				cItemData2.Init();
				cItemData2.Setup(enumerator.Current.Value, int.Parse(enumerator.Current.Key));
				for (int j = 0; j < list.Count; j++)
				{
					// Keys are parsed as integers, and a non-numeric key throws. A matched old
					// entry is removed so it transfers its flag at most once.
					if (int.Parse(enumerator.Current.Key) == list[j].StorageSlotId)
					{
						cItemData2.IsNew = list[j].IsNew;
						list.RemoveAt(j);
						break;
					}
				}
				_listItemStorageData.Add(cItemData2);
			}
			List<ItemDeckData> itemDeckDataList = _curCharacterDataRaw.ItemDeckDataList;
			for (int k = 0; k < itemDeckDataList.Count; k++)
			{
				SetupItemSlotData(itemDeckDataList[k], k);
			}
			SortItemStorageData(eSortOrderType.Desc);
			UpdateStatForItem();
		}

		/// <summary>
		/// Writes one server deck into the matching slot dictionary, using the deck's position in
		/// the raw list as a hint.
		/// </summary>
		private void SetupItemSlotData(ItemDeckData itemDeckData_, int rawItemDeckDataListIndex_)
		{
			ItemDeckSlotData dataSlot = itemDeckData_.SlotData;
			cItemData cItemData2 = null;
			eDeckType eDeckType2 = itemDeckData_.DeckType;
			int num = itemDeckData_.DeckId;
			// Deck id -1 copies the layout of normal deck 0 instead of reading server slots, so
			// normal deck 0 must already be set up. At list position 3 the target becomes guild
			// match-up deck 0.
			if (num == -1)
			{
				if (rawItemDeckDataListIndex_ == 3)
				{
					eDeckType2 = eDeckType.GuildMatchUpDeck;
					num = 0;
				}
				Dictionary<eItemSlotType, cItemData> dictionary = _dictItemDeckData[eDeckType.NormalDeck][0];
				Dictionary<eItemSlotType, cItemData> dictionary2 = _dictItemDeckData[eDeckType2][num];
				for (int i = 0; i < 13; i++)
				{
					cItemData cItemData3 = dictionary[(eItemSlotType)i];
					cItemData cItemData4 = dictionary2[(eItemSlotType)i];
					cItemData4.Init();
					// Equipped slots become Empty in the copy, so items are not shared with deck
					// 0; lock and empty states carry over as they are.
					if (cItemData3.SlotState == eItemSlotState.Equip)
					{
						cItemData4.SlotState = eItemSlotState.Empty;
					}
					else
					{
						cItemData4.SlotState = cItemData3.SlotState;
					}
					cItemData4.SetSlotEquip(eDeckType2, num, false);
					cItemData4.ItemType = cItemData3.ItemType;
				}
				return;
			}
			// For each slot, a disabled slot becomes Lock, an enabled slot with storage id -1
			// becomes Empty, and any other id becomes Equip.
			for (int j = 0; j < 13; j++)
			{
				cItemData2 = _dictItemDeckData[eDeckType2][num][(eItemSlotType)j];
				cItemData2.Init();
				eItemType itemType = ConvertItemType((eItemSlotType)j);
				// Server slot keys are the slot index as a string, "0" through "12". A missing key
				// throws.
				DeckSlotData itemDeckDataSlot = dataSlot.Slot[j.ToString()];
				if (itemDeckDataSlot.IsEnabled)
				{
					if (itemDeckDataSlot.StorageSlotId == -1)
					{
						cItemData2.SlotState = eItemSlotState.Empty;
						cItemData2.SetSlotEquip(eDeckType2, num, false);
					}
					else
					{
						cItemData2.SlotState = eItemSlotState.Equip;
						// The equipped item is found by the slot's item type plus storage id. It
						// is marked equipped for this deck and copied into the slot with Assign.
						cItemData cItemData5 = _listItemStorageData.Find((cItemData data) => data.ItemType == itemType && data.StorageSlotId == itemDeckDataSlot.StorageSlotId);
						if (cItemData5 != null)
						{
							cItemData5.SlotState = eItemSlotState.Equip;
							cItemData5.SetSlotEquip(eDeckType2, num, true);
							cItemData5.ItemType = itemType;
							cItemData2.Assign(cItemData5);
							cItemData2.SetSlotEquip(eDeckType2, num, true);
						}
						else
						{
							// If the storage item is not found, the slot keeps the Equip state but
							// carries no item data.
							cItemData2.SetSlotEquip(eDeckType2, num, false);
						}
					}
				}
				else
				{
					cItemData2.SlotState = eItemSlotState.Lock;
					cItemData2.SetSlotEquip(eDeckType2, num, false);
				}
				cItemData2.ItemType = itemType;
			}
		}

		/// <summary>
		/// Maps each weapon, armor and accessory slot to its item type. Any other value yields Max.
		/// </summary>
		private eItemType ConvertItemType(eItemSlotType itemSlotType_)
		{
			switch (itemSlotType_)
			{
			case eItemSlotType.ArcaneSword:
			case eItemSlotType.PsychicBow:
			case eItemSlotType.BlazePistol:
			case eItemSlotType.MentalStaff:
			case eItemSlotType.DualBlade:
			case eItemSlotType.EnergyGauntlet:
				return eItemType.Weapon;
			case eItemSlotType.Helmet:
			case eItemSlotType.Armor:
			case eItemSlotType.Glove:
				return eItemType.Armor;
			case eItemSlotType.Accessories1:
			case eItemSlotType.Accessories2:
			case eItemSlotType.Accessories3:
			case eItemSlotType.Accessories4:
				return eItemType.Accessories;
			default:
				return eItemType.Max;
			}
		}

		/// <summary>
		/// Exposes the live mail dictionary, so changes made by callers affect mail state directly.
		/// The private setter discards assignments.
		/// </summary>
		public Dictionary<long, cMailData> DIC_MAIL_DATA
		{
			get
			{
				return _dicMailData;
			}
			private set
			{
			}
		}

		public int CurMailCount
		{
			get
			{
				return _curMailCount;
			}
			set
			{
				_curMailCount = value;
			}
		}

		/// <summary>
		/// Combines the server-reported count from MakeMailData with the loaded entries, for
		/// example 5 plus 3 loaded gives 8.
		/// </summary>
		public int TotalMailCount
		{
			get
			{
				return _curMailCount + _dicMailData.Count;
			}
			private set
			{
			}
		}

		/// <summary>
		/// Loads a page of mail. It replaces the current set unless IsAddMail_ is true, in which
		/// case it merges. A repeated MailSN overwrites the earlier entry.
		/// </summary>
		public void InitMailDataList(bool IsAddMail_, MailDataList MailList_, bool IsTutorialUpdate_ = true)
		{
			if (MailList_ != null)
			{
				if (!IsAddMail_)
				{
					_dicMailData.Clear();
				}
				for (int i = 0; i < MailList_.DataList.Count; i++)
				{
					// Mail is accepted when its index has a table row or exceeds 10000000. Expired
					// mail is then skipped.
					if (MailTableCheck(MailList_.DataList[i]) || MailList_.DataList[i].MailIndex > 10000000)
					{
						if (!MailExpirationTimeCheck(MailList_.DataList[i]))
						{
							continue;
						}
						cMailData cMailData2 = new cMailData();
						cMailData2.SetUp(MailList_.DataList[i]);
						if (!_dicMailData.ContainsKey(cMailData2.MailSN))
						{
							_dicMailData.Add(cMailData2.MailSN, cMailData2);
						}
						else
						{
							_dicMailData[cMailData2.MailSN] = cMailData2;
						}
						SetNewMark_Post(GetMailCategory(cMailData2), true);
					}
				}
				// The top-menu badge is set whenever the incoming list is non-empty, even if every
				// entry was filtered out, but only while the lobby top menu panel exists.
				if (0 < MailList_.DataList.Count && null != UIManager.inst.CanvasLobby && UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.TopMenu))
				{
					UIManager.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, true);
				}
				// The tutorial is refreshed only for merged additions, and only when the caller
				// allows it.
				if (IsAddMail_ && IsTutorialUpdate_)
				{
					inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
				}
			}
		}

		/// <summary>
		/// Attaches each message to every loaded mail with the same MailIndex, scanning all mail
		/// per message. Null messages and null mail entries are skipped.
		/// </summary>
		public void SetMailMessageData(MailMessageDataList mailMessageDataList_)
		{
			if (mailMessageDataList_ == null)
			{
				return;
			}
			for (int i = 0; i < mailMessageDataList_.Count; i++)
			{
				MailMessageData mailMessageData = mailMessageDataList_[i];
				if (mailMessageData == null)
				{
					continue;
				}
				Dictionary<long, cMailData>.Enumerator enumerator = _dicMailData.GetEnumerator();
				while (enumerator.MoveNext())
				{
					cMailData value = enumerator.Current.Value;
					if (value == null)
					{
						continue;
					}
					if (value.MailIndex == mailMessageData.MailIndex)
					{
						value.SetMailMessageData(mailMessageData);
					}
				}
			}
		}

		/// <summary>
		/// Removes mail by serial number. Unknown serials are ignored.
		/// </summary>
		public void SetMailDataList(List<long> DeleteMailList_)
		{
			for (int i = 0; i < DeleteMailList_.Count; i++)
			{
				long key = DeleteMailList_[i];
				if (_dicMailData.ContainsKey(key))
				{
					_dicMailData.Remove(key);
				}
			}
		}

		/// <summary>
		/// Groups reward types into the post-box tabs. Any unlisted reward type maps to Max.
		/// </summary>
		public eMailCategory GetMailCategory(cMailData MailData_)
		{
			switch (MailData_.RewardType)
			{
			case eRewardType.AdventurePower:
			case eRewardType.ArenaPower:
			case eRewardType.GuildRacePower:
			case eRewardType.GuildMatchUpPower:
			case eRewardType.DungeonPower:
				return eMailCategory.Normal;
			case eRewardType.Gold:
			case eRewardType.Cash:
				return eMailCategory.Money;
			case eRewardType.FriendshipPoint:
			case eRewardType.ContributePoint:
				return eMailCategory.Point;
			case eRewardType.SkillSelectBox:
			case eRewardType.SkillRandomBox:
			case eRewardType.SkillFixed:
			case eRewardType.ItemRandomBox:
			case eRewardType.ItemFixed:
				return eMailCategory.Item;
			default:
				return eMailCategory.Max;
			}
		}

		private void MakeMailData(PKTAccountDataLoadResult pkt_)
		{
			if (pkt_ != null)
			{
				_curMailCount = pkt_.TotalMailCount;
			}
		}

		/// <summary>
		/// A mail index is valid only if the mail table has a row for it.
		/// </summary>
		private bool MailTableCheck(MailData MailData_)
		{
			MailInfoData mailInfoData = TableManager.inst.GetMailInfoData(MailData_.MailIndex);
			if (mailInfoData == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Treats mail as expired when the days, hours and minutes left are all zero or below. The
		/// components of a TimeSpan share its sign, so any past expiry fails, and 40 seconds left
		/// also counts as expired.
		/// </summary>
		private bool MailExpirationTimeCheck(MailData MAilData_)
		{
			TimeSpan timeSpan = MAilData_.ExpirationDateTime - DateTime.Now;
			if (timeSpan.Days <= 0 && timeSpan.Hours <= 0 && timeSpan.Minutes <= 0)
			{
				return false;
			}
			return true;
		}

		public Dictionary<eMissionType, bool> DicMissionRefresh
		{
			get
			{
				return _dicMissionRefresh;
			}
			private set
			{
			}
		}

		public Dictionary<eMissionType, List<cMissionData>> DicMissionData
		{
			get
			{
				return _dicMissionData;
			}
			private set
			{
			}
		}

		public Dictionary<int, List<cMissionData>> DicMissionCompleteData
		{
			get
			{
				return _dicMissionCompleteData;
			}
			private set
			{
			}
		}

		public DateTime MissionPresentTime
		{
			get
			{
				return _missionPresentTime;
			}
			set
			{
				_missionPresentTime = value;
			}
		}

		/// <summary>
		/// Clears the refresh flag for mission type values 0 through 5 that are present. Other
		/// types keep their flags.
		/// </summary>
		public void ClearMissionRefresh()
		{
			for (int i = 0; i < 6; i++)
			{
				eMissionType key = (eMissionType)i;
				if (_dicMissionRefresh.ContainsKey(key))
				{
					_dicMissionRefresh[key] = false;
				}
			}
		}

		/// <summary>
		/// Creates the per-type list on first use, so callers never need to pre-register a type.
		/// </summary>
		public void AddMissionData(cMissionData missionData_)
		{
			if (!_dicMissionData.ContainsKey(missionData_.MissionType))
			{
				_dicMissionData.Add(missionData_.MissionType, new List<cMissionData>());
			}
			_dicMissionData[missionData_.MissionType].Add(missionData_);
		}

		/// <summary>
		/// Returns Even when no week start date is stored. Otherwise the code walks forward a day
		/// at a time from the stored date to today, counting Mondays on top of a starting value of
		/// 1; an even total gives value 2 and an odd one gives 1. From a Wednesday to the following
		/// Tuesday, one Monday is crossed, so the total is 2.
		/// </summary>
		public eMissionWeekly GetMissionWeeklyType()
		{
			if (DateUtility.IsSameDay(_missionWeekDateTime, DateTime.MinValue))
			{
				return eMissionWeekly.Even;
			}
			int num = 1;
			DateTime missionWeekDateTime = _missionWeekDateTime;
			while (!DateUtility.IsSameDay(missionWeekDateTime, DateTime.Now))
			{
				missionWeekDateTime = missionWeekDateTime.AddDays(1.0);
				if (missionWeekDateTime.DayOfWeek == DayOfWeek.Monday)
				{
					num++;
				}
			}
			return (eMissionWeekly)((num % 2 == 0) ? 2 : 1);
		}

		/// <summary>
		/// Rebuilds mission table data, using the weekly variant on first login. It then merges the
		/// server mission list, which is optional.
		/// </summary>
		public void MakeMissionData(MissionDataList MissionDataList_, bool isFirstLogin_)
		{
			if (!isFirstLogin_)
			{
				MakeMissionTableData();
			}
			else
			{
				MakeMissionWeeklyTableData();
			}
			if (MissionDataList_ != null)
			{
				eMissionWeekly missionWeeklyType = GetMissionWeeklyType();
				for (int i = 0; i < MissionDataList_.Count; i++)
				{
					// Missions valid for the current week type update the existing entry with the
					// same type and index, or are added. Either way they are registered for
					// completion under their quest index.
					if (MissionTableCheck(MissionDataList_[i], missionWeeklyType))
					{
						bool flag = false;
						cMissionData cMissionData2 = new cMissionData();
						eMissionType missionType = MissionDataList_[i].MissionType;
						if (_dicMissionData.ContainsKey(missionType))
						{
							List<cMissionData> list = _dicMissionData[missionType];
							for (int j = 0; j < list.Count; j++)
							{
								if (MissionDataList_[i].MissionType == list[j].MissionType && MissionDataList_[i].MissionIndex == list[j].MissionIndex)
								{
									flag = true;
									cMissionData2 = list[j];
									break;
								}
							}
						}
						cMissionData2.SetUp(MissionDataList_[i]);
						if (!flag)
						{
							AddMissionData(cMissionData2);
						}
						int questIndex = GetQuestIndex(cMissionData2.MissionType, cMissionData2.MissionIndex);
						AddMissionComplete(questIndex, cMissionData2);
						continue;
					}
					// A mission that fails the table check is removed from its type's list; only
					// the first entry matching type and index is removed.
					cMissionData cMissionData3 = new cMissionData();
					eMissionType missionType2 = MissionDataList_[i].MissionType;
					if (_dicMissionData.ContainsKey(missionType2))
					{
						List<cMissionData> list2 = _dicMissionData[missionType2];
						for (int k = 0; k < list2.Count; k++)
						{
							if (MissionDataList_[i].MissionType == list2[k].MissionType && MissionDataList_[i].MissionIndex == list2[k].MissionIndex)
							{
								list2.RemoveAt(k);
								break;
							}
						}
					}
				}
			}
		}
	}
}
