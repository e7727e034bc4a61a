// Stand-in for the game server's hero answers (skills, items, talent): each request changes the
// account's storages, decks, levels and money, so that later answers show it. Prices, rates and
// steps come from the client's own tables (data/Bundles/Data/BaseLoadInfo/*.csv).
using System;
using System.Collections.Generic;

using Packet;
using Packet.Base;
using Packet.Data;
using Packet.DataType;

namespace GameServer
{
	public partial class GameService
	{
		private readonly Random _heroRandom = new Random();

		partial void RegisterHeroes()
		{
			// Skill decks
			_areaAnswers[ePacketId.PKTSkillEquip] = (request, result, account) =>
			{
				var packet = (PKTSkillEquip)request;
				SetDeckSlot(SkillSlots(account, packet.CharacterSN, packet.DeckType, packet.SelectDeckId, packet.SkillUseType), packet.DeckSlotId, packet.SkillStorageSlotId);
			};
			_areaAnswers[ePacketId.PKTSkillChange] = (request, result, account) =>
			{
				var packet = (PKTSkillChange)request;
				SetDeckSlot(SkillSlots(account, packet.CharacterSN, packet.DeckType, packet.SelectDeckId, packet.SkillUseType), packet.DeckSlotId, packet.SkillStorageSlotId);
			};
			_areaAnswers[ePacketId.PKTSkillUnequip] = (request, result, account) =>
			{
				var packet = (PKTSkillUnequip)request;
				SetDeckSlot(SkillSlots(account, packet.CharacterSN, packet.DeckType, packet.SelectDeckId, packet.SkillUseType), packet.DeckSlotId, -1);
			};
			_areaAnswers[ePacketId.PKTSkillAllUnequip] = (request, result, account) =>
			{
				var packet = (PKTSkillAllUnequip)request;
				foreach (var deck in Character(account, packet.CharacterSN).SkillDeckDataList)
				{
					ClearDeckSlots((packet.SkillUseType == eSkillUseType.Passive ? deck.PassiveSkillSlotData : deck.ActiveSkillSlotData).Slot, packet.UnequipSkillStorageSlotId);
				}
			};
			_areaAnswers[ePacketId.PKTSkillDeckSlotMove] = (request, result, account) =>
			{
				var packet = (PKTSkillDeckSlotMove)request;
				var slots = SkillSlots(account, packet.CharacterSN, packet.DeckType, packet.SelectDeckId, packet.SkillUseType);
				SetDeckSlot(slots, packet.SourceDeckSlotId, -1);
				SetDeckSlot(slots, packet.MoveDeckSlotId, packet.MoveSkillStorageSlotId);
			};
			_areaAnswers[ePacketId.PKTSkillDeckSlotChange] = (request, result, account) =>
			{
				var packet = (PKTSkillDeckSlotChange)request;
				var slots = SkillSlots(account, packet.CharacterSN, packet.DeckType, packet.SelectDeckId, packet.SkillUseType);
				SetDeckSlot(slots, packet.SourceDeckSlotId, packet.TargetSkillStorageSlotId);
				SetDeckSlot(slots, packet.TargetDeckSlotId, packet.SourceSkillStorageSlotId);
			};
			_areaAnswers[ePacketId.PKTSkillChangeLock] = (request, result, account) =>
			{
				var packet = (PKTSkillChangeLock)request;
				SkillData skill;
				if (account != null && account.Data.SkillStorageData.Slot.TryGetValue(packet.SourceStorageSlotId.ToString(), out skill))
				{
					skill.Locked = packet.IsLock;
				}
			};

			// Skill storage
			_areaAnswers[ePacketId.PKTSkillReinforce] = (request, result, account) =>
			{
				var packet = (PKTSkillReinforce)request;
				var reply = (PKTSkillReinforceResult)result;
				SkillData source;
				if (account == null || account.Data.SkillStorageData.Slot.TryGetValue(packet.SourceSkillStorageSlotId.ToString(), out source) == false)
				{
					reply.ResultCode = PKTSkillReinforceResult.eResultCode.INVALID_SOURCE_SLOT_ID;
					return;
				}
				var sourceInfo = HeroRow("SkillInfo", "Skill_Index", source.SkillIndex);
				int grade = HeroInt(sourceInfo, "Grade");
				int maxReinforce = HeroInt(sourceInfo, "MaxReinforce");
				var money = account.Data.AccountInfoData.MoneyData;
				for (int i = 0; i < packet.MaterialSkillStorageSlotIdList.Count && source.ReinforcementLevel < maxReinforce; i++)
				{
					var slotId = packet.MaterialSkillStorageSlotIdList[i];
					SkillData material;
					if (account.Data.SkillStorageData.Slot.TryGetValue(slotId.ToString(), out material) == false)
					{
						continue;
					}
					int price = SkillReinforcePrice(grade, source.ReinforcementLevel + 1);
					if (money.Gold < price)
					{
						break;
					}
					money.Gold -= price;
					// The material's grade row gives the chance (in hundredths of a percent) for the
					// target's grade; a miss adds the chance to the next try.
					int rate = HeroArray("SkillReinforce_Rate", HeroInt(HeroRow("SkillInfo", "Skill_Index", material.SkillIndex), "Grade"), grade - 1);
					var resultData = new ReinforceResultData() { SkillStorageSlotId = slotId };
					if (_heroRandom.Next(10000) < rate + source.ReinforcementRewardRate)
					{
						source.ReinforcementLevel++;
						source.ReinforcementRewardRate = 0;
						resultData.ReinforcementLevel = 1;
					}
					else
					{
						source.ReinforcementRewardRate += rate;
						resultData.RewardRate = rate;
					}
					reply.MaterialSkillReinforceResultMap[i.ToString()] = resultData;
					RemoveSkill(account, slotId);
				}
				reply.Gold = money.Gold;
			};
			_areaAnswers[ePacketId.PKTSkillSell] = (request, result, account) =>
			{
				var reply = (PKTSkillSellResult)result;
				if (account == null)
				{
					return;
				}
				var money = account.Data.AccountInfoData.MoneyData;
				foreach (var slotId in ((PKTSkillSell)request).SkillStorageSlotIdList)
				{
					SkillData skill;
					if (account.Data.SkillStorageData.Slot.TryGetValue(slotId.ToString(), out skill) == false)
					{
						reply.ResultCode = PKTSkillSellResult.eResultCode.SKILL_STORAGE_SLOT_IS_EMPTY;
						break;
					}
					money.Gold += HeroInt(HeroRow("SkillInfo", "Skill_Index", skill.SkillIndex), "Sell_Price") * skill.Count;
					RemoveSkill(account, slotId);
				}
				reply.Gold = money.Gold;
			};
			_areaAnswers[ePacketId.PKTSkillStorageSlotCountExtend] = (request, result, account) =>
			{
				var reply = (PKTSkillStorageSlotCountExtendResult)result;
				var accountInfo = account == null ? null : account.Data.AccountInfoData;
				var row = accountInfo == null ? null : HeroRow("SkillStorageCount", "MaxSkillStorage", accountInfo.SkillStorageCount);
				if (row == null)
				{
					reply.ResultCode = PKTSkillStorageSlotCountExtendResult.eResultCode.INVALID_MAX_STORAGE_COUNT_KEY;
				}
				else if (Pay(accountInfo.MoneyData, HeroText(row, "Price_Type"), HeroInt(row, "Price_Value")) == false)
				{
					reply.ResultCode = PKTSkillStorageSlotCountExtendResult.eResultCode.NOT_ENOUGH_MONEY;
				}
				else
				{
					accountInfo.SkillStorageCount += (short)HeroInt(row, "AddSkillStorage");
				}
			};
			_areaAnswers[ePacketId.PKTSkillCraft] = (request, result, account) =>
			{
				var reply = (PKTSkillCraftResult)result;
				var slotId = ((PKTSkillCraft)request).SkillCraftStorageSlotId;
				SkillData material;
				if (account == null || account.Data.SkillStorageData.Slot.TryGetValue(slotId.ToString(), out material) == false)
				{
					reply.ResultCode = PKTSkillCraftResult.eResultCode.INVALID_MATERIAL_SKILL_FIND_KEY;
					return;
				}
				var row = HeroRow("Skill_CraftInfo", "Material_Skill_Index", material.SkillIndex);
				GameLib.Data.SkillInfo created;
				var money = account.Data.AccountInfoData.MoneyData;
				if (row == null || Tables.SkillInfos.TryGetValue(HeroInt(row, "Create_Skill_Index"), out created) == false || material.Count < HeroInt(row, "Material_Count"))
				{
					reply.ResultCode = PKTSkillCraftResult.eResultCode.INVALID_SKILL_CRAFT_INFO;
					return;
				}
				if (money.Gold < HeroInt(row, "Craft_Price"))
				{
					reply.ResultCode = PKTSkillCraftResult.eResultCode.NOT_ENOUGH_GOLD;
					return;
				}
				money.Gold -= HeroInt(row, "Craft_Price");
				material.Count -= HeroInt(row, "Material_Count");
				if (material.Count <= 0)
				{
					RemoveSkill(account, slotId);
				}
				var slot = account.AddSkill(created, Math.Max(1, HeroInt(row, "Create_Count")));
				reply.newSkillData = slot.SkillData;
				reply.newSkillStorageSlotId = slot.SkillStorageSlotId;
				reply.Gold = money.Gold;
			};

			_areaAnswers[ePacketId.PKTSkillUltimateReinforce] = (request, result, account) =>
			{
				var packet = (PKTSkillUltimateReinforce)request;
				var reply = (PKTSkillUltimateReinforceResult)result;
				SkillData source, material;
				if (FindSkills(account, packet.SourceSkillStorageSlotId, packet.MaterialSkillStorageSlotId, out source, out material) == false)
				{
					reply.ResultCode = PKTSkillUltimateReinforceResult.eResultCode.INVALID_SOURCE_SKILL_FIND_KEY;
					return;
				}
				// one level past the reinforce steps, at the price of that level's row
				int price = HeroArray("SkillReinforce_Price", source.ReinforcementLevel + 1, HeroInt(HeroRow("SkillInfo", "Skill_Index", source.SkillIndex), "Grade") - 1);
				if (Pay(account.Data.AccountInfoData.MoneyData, ePriceType.Gold.ToString(), price) == false)
				{
					reply.ResultCode = PKTSkillUltimateReinforceResult.eResultCode.NOT_ENOUGH_GOLD;
					return;
				}
				source.ReinforcementLevel++;
				RemoveSkill(account, packet.MaterialSkillStorageSlotId);
				reply.Gold = account.Data.AccountInfoData.MoneyData.Gold;
			};
			_areaAnswers[ePacketId.PKTSkillTranscend] = (request, result, account) =>
			{
				var packet = (PKTSkillTranscend)request;
				var reply = (PKTSkillTranscendResult)result;
				SkillData source, material;
				if (FindSkills(account, packet.SourceSkillStorageSlotId, packet.MaterialSkillStorageSlotId, out source, out material) == false)
				{
					reply.ResultCode = PKTSkillTranscendResult.eResultCode.INVALID_SOURCE_SKILL_FIND_KEY;
					return;
				}
				// the row of the skill's level cap (each step raises it by 2)
				var row = HeroRow("SkillTranscend_Price", "MaxLv", HeroInt(HeroRow("SkillInfo", "Skill_Index", source.SkillIndex), "MaxLevel") + source.TranscendenceStep * 2);
				if (row == null)
				{
					reply.ResultCode = PKTSkillTranscendResult.eResultCode.INVALID_SKILL_TRANSCEND_INFO;
					return;
				}
				if (Pay(account.Data.AccountInfoData.MoneyData, ePriceType.Gold.ToString(), HeroInt(row, "Price")) == false)
				{
					reply.ResultCode = PKTSkillTranscendResult.eResultCode.NOT_ENOUGH_GOLD;
					return;
				}
				source.TranscendenceStep++;
				RemoveSkill(account, packet.MaterialSkillStorageSlotId);
				reply.Gold = account.Data.AccountInfoData.MoneyData.Gold;
			};
			_areaAnswers[ePacketId.PKTSkillEvolution] = (request, result, account) =>
			{
				var packet = (PKTSkillEvolution)request;
				var reply = (PKTSkillEvolutionResult)result;
				SkillData source, material;
				if (FindSkills(account, packet.SourceSkillStorageSlotId, packet.MaterialSkillStorageSlotId, out source, out material) == false)
				{
					reply.ResultCode = PKTSkillEvolutionResult.eResultCode.INVALID_SOURCE_SKILL_FIND_KEY;
					return;
				}
				var info = HeroRow("SkillInfo", "Skill_Index", source.SkillIndex);
				GameLib.Data.SkillInfo evolved;
				if (Tables.SkillInfos.TryGetValue(HeroInt(info, "Evolution_Skill_Index"), out evolved) == false)
				{
					reply.ResultCode = PKTSkillEvolutionResult.eResultCode.INVALID_EVOLUTION_SKILL_FIND_KEY;
					return;
				}
				if (Pay(account.Data.AccountInfoData.MoneyData, ePriceType.Gold.ToString(), HeroInt(HeroRow("SkillEvolution_Price", "Skill_Grade", HeroInt(info, "Grade")), "Evolution_Price")) == false)
				{
					reply.ResultCode = PKTSkillEvolutionResult.eResultCode.NOT_ENOUGH_GOLD;
					return;
				}
				var slot = ReplaceSkill(account, packet.SourceSkillStorageSlotId, packet.MaterialSkillStorageSlotId, evolved);
				reply.NewSkillData = slot.SkillData;
				reply.NewSkillStorageSlotId = slot.SkillStorageSlotId;
				reply.Gold = account.Data.AccountInfoData.MoneyData.Gold;
			};
			_areaAnswers[ePacketId.PKTSkillSynthesis] = (request, result, account) =>
			{
				var packet = (PKTSkillSynthesis)request;
				var reply = (PKTSkillSynthesisResult)result;
				SkillData source, material;
				if (FindSkills(account, packet.SourceSkillStorageSlotId, packet.MaterialSkillStorageSlotId, out source, out material) == false)
				{
					reply.ResultCode = PKTSkillSynthesisResult.eResultCode.INVALID_SOURCE_SKILL_FIND_KEY;
					return;
				}
				int grade = HeroInt(HeroRow("SkillInfo", "Skill_Index", source.SkillIndex), "Grade");
				var created = RandomSkillOfGrade(grade + 1);
				if (created == null)
				{
					reply.ResultCode = PKTSkillSynthesisResult.eResultCode.SOURCE_SKILL_MAX_GRADE;
					return;
				}
				if (Pay(account.Data.AccountInfoData.MoneyData, ePriceType.Gold.ToString(), HeroInt(HeroRow("SkillSynthetic_Price", "Skill_Grade", grade), "Synthetic_Price")) == false)
				{
					reply.ResultCode = PKTSkillSynthesisResult.eResultCode.NOT_ENOUGH_GOLD;
					return;
				}
				var slot = ReplaceSkill(account, packet.SourceSkillStorageSlotId, packet.MaterialSkillStorageSlotId, created);
				reply.NewSkillData = slot.SkillData;
				reply.NewSkillStorageSlotId = slot.SkillStorageSlotId;
				reply.Gold = account.Data.AccountInfoData.MoneyData.Gold;
			};
			_areaAnswers[ePacketId.PKTSkillReSynthesis] = (request, result, account) =>
			{
				var packet = (PKTSkillReSynthesis)request;
				var reply = (PKTSkillReSynthesisResult)result;
				SkillData source, material;
				if (FindSkills(account, packet.SourceSkillStorageSlotId, packet.SourceSkillStorageSlotId, out source, out material) == false)
				{
					reply.ResultCode = PKTSkillReSynthesisResult.eResultCode.INVALID_SOURCE_SKILL_SLOT_ID;
					return;
				}
				// another skill of the same grade, for cash
				int grade = HeroInt(HeroRow("SkillInfo", "Skill_Index", source.SkillIndex), "Grade");
				var created = RandomSkillOfGrade(grade);
				if (Pay(account.Data.AccountInfoData.MoneyData, ePriceType.Cash.ToString(), HeroInt(HeroRow("SkillSynthetic_Price", "Skill_Grade", grade), "ReSynthetic_Price")) == false)
				{
					reply.ResultCode = PKTSkillReSynthesisResult.eResultCode.NOT_ENOUGH_CASH;
					return;
				}
				var slot = ReplaceSkill(account, packet.SourceSkillStorageSlotId, packet.SourceSkillStorageSlotId, created);
				reply.NewSkillData = slot.SkillData;
				reply.NewSkillStorageSlotId = slot.SkillStorageSlotId;
				reply.Cash = account.Data.AccountInfoData.MoneyData.GetTotalCash();
			};

			// Item decks
			_areaAnswers[ePacketId.PKTItemEquip] = (request, result, account) =>
			{
				var packet = (PKTItemEquip)request;
				SetDeckSlot(ItemSlots(account, packet.CharacterSN, packet.DeckType, packet.SelectDeckId), packet.DeckSlotId, packet.ItemStorageSlotId);
			};
			_areaAnswers[ePacketId.PKTItemChange] = (request, result, account) =>
			{
				var packet = (PKTItemChange)request;
				SetDeckSlot(ItemSlots(account, packet.CharacterSN, packet.DeckType, packet.SelectDeckId), packet.DeckSlotId, packet.ItemStorageSlotId);
			};
			_areaAnswers[ePacketId.PKTItemUnequip] = (request, result, account) =>
			{
				var packet = (PKTItemUnequip)request;
				SetDeckSlot(ItemSlots(account, packet.CharacterSN, packet.DeckType, packet.SelectDeckId), packet.DeckSlotId, -1);
			};
			_areaAnswers[ePacketId.PKTItemAllUnequip] = (request, result, account) =>
			{
				var packet = (PKTItemAllUnequip)request;
				foreach (var deck in Character(account, packet.CharacterSN).ItemDeckDataList)
				{
					ClearDeckSlots(deck.SlotData.Slot, packet.UnequipItemStorageSlotId);
				}
			};
			_areaAnswers[ePacketId.PKTItemChangeLock] = (request, result, account) =>
			{
				var packet = (PKTItemChangeLock)request;
				ItemData item;
				if (account != null && account.Data.ItemStorageData.Slot.TryGetValue(packet.SourceStorageSlotId.ToString(), out item))
				{
					item.Locked = packet.IsLock;
				}
			};

			// Item storage
			_areaAnswers[ePacketId.PKTItemReinforce] = (request, result, account) =>
			{
				var packet = (PKTItemReinforce)request;
				var reply = (PKTItemReinforceResult)result;
				ItemData source;
				if (account == null || account.Data.ItemStorageData.Slot.TryGetValue(packet.SourceItemStorageSlotId.ToString(), out source) == false)
				{
					reply.ResultCode = PKTItemReinforceResult.eResultCode.INVALID_SOURCE_SLOT_ID;
					return;
				}
				var sourceInfo = HeroRow("ItemInfo", "index", source.ItemIndex);
				int grade = HeroInt(sourceInfo, "Item_Grade");
				var contents = HeroRow("ItemContentsInfo", "Item_Grade", grade);
				int needExp = Math.Max(1, HeroInt(contents, "Target_Need_Exp"));
				int price = HeroInt(contents, HeroText(sourceInfo, "eItem_Type") + "_Target_Reinforce_Price");
				var money = account.Data.AccountInfoData.MoneyData;
				if (money.Gold < price * packet.MaterialItemStorageSlotIdList.Count)
				{
					reply.ResultCode = PKTItemReinforceResult.eResultCode.NOT_ENOUGH_GOLD;
					return;
				}
				// Each material gives the exp of its grade's row for the target's grade, times its
				// own ratio in percent; every Target_Need_Exp of exp is one level.
				int totalExp = source.ReinforcementExp + needExp * source.ReinforcementLevel;
				foreach (var slotId in packet.MaterialItemStorageSlotIdList)
				{
					ItemData material;
					if (account.Data.ItemStorageData.Slot.TryGetValue(slotId.ToString(), out material))
					{
						var materialInfo = HeroRow("ItemInfo", "index", material.ItemIndex);
						totalExp += HeroArray("ItemReinforce_EXP", HeroInt(materialInfo, "Item_Grade"), grade - 1) * HeroInt(materialInfo, "Reinforce_Exp_Ratio") / 100;
						money.Gold -= price;
						RemoveItem(account, slotId);
					}
				}
				int maxReinforce = HeroInt(sourceInfo, "Max_Reinforce");
				source.ReinforcementLevel = Math.Min(maxReinforce, totalExp / needExp);
				source.ReinforcementExp = source.ReinforcementLevel == maxReinforce ? 0 : totalExp % needExp;
				reply.RainforcementLevel = source.ReinforcementLevel;
				reply.RainforcementExp = source.ReinforcementExp;
				reply.Gold = money.Gold;
			};
			_areaAnswers[ePacketId.PKTItemSell] = (request, result, account) =>
			{
				var reply = (PKTItemSellResult)result;
				if (account == null)
				{
					return;
				}
				var money = account.Data.AccountInfoData.MoneyData;
				foreach (var slotId in ((PKTItemSell)request).ItemStorageSlotIdList)
				{
					ItemData item;
					if (account.Data.ItemStorageData.Slot.TryGetValue(slotId.ToString(), out item) == false)
					{
						reply.ResultCode = PKTItemSellResult.eResultCode.ITEM_STORAGE_SLOT_IS_EMPTY;
						break;
					}
					money.Gold += HeroInt(HeroRow("ItemInfo", "index", item.ItemIndex), "Sell_Price") * Math.Max(1, item.Count);
					RemoveItem(account, slotId);
				}
				reply.Gold = money.Gold;
			};
			_areaAnswers[ePacketId.PKTItemStorageSlotCountExtend] = (request, result, account) =>
			{
				var reply = (PKTItemStorageSlotCountExtendResult)result;
				var accountInfo = account == null ? null : account.Data.AccountInfoData;
				var row = accountInfo == null ? null : HeroRow("ItemStorageCount", "MaxStorage", accountInfo.ItemStorageCount);
				if (row == null)
				{
					reply.ResultCode = PKTItemStorageSlotCountExtendResult.eResultCode.INVALID_MAX_STORAGE_COUNT_KEY;
				}
				else if (Pay(accountInfo.MoneyData, HeroText(row, "PriceType"), HeroInt(row, "PriceValue")) == false)
				{
					reply.ResultCode = PKTItemStorageSlotCountExtendResult.eResultCode.NOT_ENOUGH_MONEY;
				}
				else
				{
					accountInfo.ItemStorageCount += (short)HeroInt(row, "AddStorage");
				}
			};

			_areaAnswers[ePacketId.PKTItemEvolution] = (request, result, account) =>
			{
				var packet = (PKTItemEvolution)request;
				var reply = (PKTItemEvolutionResult)result;
				ItemData source = null, material = null;
				if (account == null || account.Data.ItemStorageData.Slot.TryGetValue(packet.SourceItemStorageSlotId.ToString(), out source) == false || account.Data.ItemStorageData.Slot.TryGetValue(packet.MaterialItemStorageSlotId.ToString(), out material) == false)
				{
					reply.ResultCode = PKTItemEvolutionResult.eResultCode.INVALID_SOURCE_ITEM_INDEX;
					return;
				}
				var row = ReadTable("ItemEvolutionInfo").Find(r => HeroInt(r, "Target_Item_Index") == source.ItemIndex && HeroInt(r, "Material_Item_Index") == material.ItemIndex);
				GameLib.Data.ItemInfo created;
				if (row == null || Tables.ItemInfos.TryGetValue(HeroInt(row, "Create_Item_Index"), out created) == false)
				{
					reply.ResultCode = PKTItemEvolutionResult.eResultCode.INVALID_ITEM_EVOLUTION_INFO;
					return;
				}
				if (Math.Max(1, material.Count) < HeroInt(row, "Material_Count"))
				{
					reply.ResultCode = PKTItemEvolutionResult.eResultCode.NOT_ENOUGH_MATERIAL_COUNT;
					return;
				}
				if (Pay(account.Data.AccountInfoData.MoneyData, ePriceType.Gold.ToString(), HeroInt(row, "Evolution_Price")) == false)
				{
					reply.ResultCode = PKTItemEvolutionResult.eResultCode.NOT_ENOUGH_GOLD;
					return;
				}
				material.Count -= HeroInt(row, "Material_Count");
				if (material.Count <= 0)
				{
					RemoveItem(account, packet.MaterialItemStorageSlotId);
				}
				var slot = ReplaceItem(account, packet.SourceItemStorageSlotId, created);
				reply.NewItemData = slot.ItemData;
				reply.NewItemStorageSlotId = slot.ItemStorageSlotId;
				reply.Count = material.Count;
				reply.Gold = account.Data.AccountInfoData.MoneyData.Gold;
			};
			_areaAnswers[ePacketId.PKTItemPromotion] = (request, result, account) =>
			{
				var packet = (PKTItemPromotion)request;
				var reply = (PKTItemPromotionResult)result;
				ItemData source;
				if (account == null || account.Data.ItemStorageData.Slot.TryGetValue(packet.ItemStorageSlotId.ToString(), out source) == false)
				{
					reply.ResultCode = PKTItemPromotionResult.eResultCode.INVALID_ITEM_SLOT_ID;
					return;
				}
				// the item of the next grade for the same slot and type
				var info = HeroRow("ItemInfo", "index", source.ItemIndex);
				var next = ReadTable("ItemInfo").Find(r => HeroText(r, "eSlot_Position") == HeroText(info, "eSlot_Position") && HeroText(r, "eItem_Type") == HeroText(info, "eItem_Type") && HeroInt(r, "Item_Grade") == HeroInt(info, "Item_Grade") + 1);
				GameLib.Data.ItemInfo created;
				if (next == null || Tables.ItemInfos.TryGetValue(HeroInt(next, "index"), out created) == false)
				{
					reply.ResultCode = PKTItemPromotionResult.eResultCode.ITEM_MAX_GRADE;
					return;
				}
				// Promotion_Price follows the grade's three upgrade arrays of five cells each (cell 20)
				if (Pay(account.Data.AccountInfoData.MoneyData, ePriceType.Gold.ToString(), HeroArray("ItemContentsInfo", HeroInt(info, "Item_Grade"), 19)) == false)
				{
					reply.ResultCode = PKTItemPromotionResult.eResultCode.NOT_ENOUGH_GOLD;
					return;
				}
				var slot = ReplaceItem(account, packet.ItemStorageSlotId, created);
				reply.NewItemData = slot.ItemData;
				reply.NewItemStorageSlotId = slot.ItemStorageSlotId;
				reply.Gold = account.Data.AccountInfoData.MoneyData.Gold;
			};

			// Talent
			_areaAnswers[ePacketId.PKTCharacterTalent] = (request, result, account) =>
			{
				var packet = (PKTCharacterTalent)request;
				var reply = (PKTCharacterTalentResult)result;
				var character = Character(account, packet.CharacterSN);
				if (account == null || character.CharacterSN != packet.CharacterSN)
				{
					reply.ResultCode = PKTCharacterTalentResult.eResultCode.INVALID_CHARACTER_SN;
					return;
				}
				bool matchUp = packet.TalentType == eTalentType.MatchUpTalent;
				var talents = (matchUp ? character.CharacterTalentDataMapMatchUp : character.CharacterTalentDataMap).DataMap;
				var key = packet.CharacterTalentType.ToString();
				int current;
				talents.TryGetValue(key, out current);
				// The next step is the current row's Next_Talent_Index, or the type's level 1 row; the
				// mass point learns up to five steps at once.
				var steps = new List<Dictionary<string, string>>();
				var row = current > 0 ? HeroRow("Character_Talent", "Talent_Index", current) : null;
				for (int i = 0; i < (packet.IsUseMassPoint ? 5 : 1); i++)
				{
					row = row != null ? HeroRow("Character_Talent", "Talent_Index", HeroInt(row, "Next_Talent_Index")) : ReadTable("Character_Talent").Find(r => HeroText(r, "Type") == key && HeroInt(r, "Type_Level") == 1);
					if (row == null)
					{
						break;
					}
					steps.Add(row);
				}
				if (steps.Count == 0)
				{
					reply.ResultCode = PKTCharacterTalentResult.eResultCode.INVALID_TALENT_INDEX;
					return;
				}
				int points = 0;
				int cash = 0;
				foreach (var step in steps)
				{
					points += HeroInt(step, "Active_Point");
					cash += string.Equals(HeroText(step, "Purchase_Cash"), "True", StringComparison.OrdinalIgnoreCase) ? HeroInt(step, "Cash_Price") : 0;
				}
				var money = account.Data.AccountInfoData.MoneyData;
				if ((matchUp ? character.TalentPointGuildMatchUp : character.TalentPoint) < points)
				{
					reply.ResultCode = PKTCharacterTalentResult.eResultCode.NOT_ENOUGH_TALENT_POINT;
					return;
				}
				if (Pay(money, ePriceType.Cash.ToString(), cash) == false)
				{
					reply.ResultCode = PKTCharacterTalentResult.eResultCode.NOT_ENOUGH_CASH;
					return;
				}
				if (matchUp)
				{
					character.TalentPointGuildMatchUp -= points;
				}
				else
				{
					character.TalentPoint -= points;
				}
				talents[key] = HeroInt(steps[steps.Count - 1], "Talent_Index");
				reply.CharacterTalentIndex = talents[key];
				reply.Cash = money.GetTotalCash();
				reply.CharacterTalentPoint = character.TalentPoint;
				reply.CharacterTalentPointMatchUp = character.TalentPointGuildMatchUp;
			};
			_areaAnswers[ePacketId.PKTCharacterTalentReset] = (request, result, account) =>
			{
				var packet = (PKTCharacterTalentReset)request;
				var reply = (PKTCharacterTalentResetResult)result;
				var character = Character(account, packet.CharacterSN);
				if (account == null || character.CharacterSN != packet.CharacterSN)
				{
					reply.ResultCode = PKTCharacterTalentResetResult.eResultCode.CANNOT_LOAD_GAME_DATA;
					return;
				}
				var row = HeroRow("Character_Talent_Reset", "ResetCount", character.TalentResetCount + 1);
				var money = account.Data.AccountInfoData.MoneyData;
				if (row != null && Pay(money, HeroText(row, "PriceType"), HeroInt(row, "PriceValue")) == false)
				{
					reply.ResultCode = HeroText(row, "PriceType") == ePriceType.Gold.ToString() ? PKTCharacterTalentResetResult.eResultCode.NOT_ENOUGH_GOLD : PKTCharacterTalentResetResult.eResultCode.NOT_ENOUGH_CASH;
					return;
				}
				// Every learned step of the tree gives back its points.
				bool matchUp = packet.TalentType == eTalentType.MatchUpTalent;
				var talents = (matchUp ? character.CharacterTalentDataMapMatchUp : character.CharacterTalentDataMap).DataMap;
				int points = 0;
				foreach (var learned in talents.Values)
				{
					var step = ReadTable("Character_Talent").Find(r => HeroInt(r, "Talent_Index") == learned);
					var type = HeroText(step, "Type");
					for (int level = HeroInt(step, "Type_Level"); level > 0; level--)
					{
						points += HeroInt(ReadTable("Character_Talent").Find(r => HeroText(r, "Type") == type && HeroInt(r, "Type_Level") == level), "Active_Point");
					}
				}
				talents.Clear();
				if (matchUp)
				{
					character.TalentPointGuildMatchUp += points;
				}
				else
				{
					character.TalentPoint += points;
				}
				character.TalentResetCount++;
				reply.TalentResetCount = character.TalentResetCount;
				reply.CharacterTalentPoint = character.TalentPoint;
				reply.CharacterTalentPointMatchUp = character.TalentPointGuildMatchUp;
			};
		}

		/// <summary>
		/// A new account's first character brings the starter gifts: the reward of each RewardInfo
		/// row whose Des is "Starter" (money, a skill or items) goes into the account as its mail
		/// would give it, so that a first reinforce, promotion or costume is in reach.
		/// </summary>
		private void AddStarterGifts(Account account)
		{
			if (account.Data.CharacterDataList.Count != 1 || Tables.MailInfos.Count == 0)
			{
				return;
			}
			foreach (var row in ReadTable("RewardInfo"))
			{
				if (HeroText(row, "Des") == "Starter")
				{
					var mail = account.AddMail(Tables.MailInfos[0], NewRewardData(HeroInt(row, "RewardIndex")));
					ReceiveMail(account, mail.MailSN, new SkillStorageSlotDataList(), new ItemStorageSlotDataList());
				}
			}
			// and a skill of choice: the MailInfo row of the select box's reward stays in the mail box
			foreach (var mailInfo in Tables.MailInfos)
			{
				var reward = HeroRow("RewardInfo", "RewardIndex", mailInfo.Reward_Index);
				if (HeroInt(reward, "Skill_SelectBox_Index") > 0)
				{
					account.AddMail(mailInfo, new RewardData() { RewardType = eRewardType.SkillSelectBox, Value = HeroInt(reward, "Skill_SelectBox_Index"), Count = 1 });
				}
			}
		}

		/// <summary>
		/// A skill select box mail gives the skill chosen (SelectSkillIndex) of its box's
		/// Skill_SelectBoxInfo rows; false when the box holds no such skill. Other mails pass.
		/// </summary>
		private bool ReceiveSkillSelect(Account account, PKTMailReceive packet, SkillStorageSlotDataList skillSlots)
		{
			var mail = account.MailDataList.DataList.Find(data => data.MailSN == packet.MailSN);
			if (mail == null || mail.RewardData.RewardType != eRewardType.SkillSelectBox)
			{
				return true;
			}
			GameLib.Data.SkillInfo chosen;
			if (ReadTable("Skill_SelectBoxInfo").Exists(row => HeroInt(row, "index") == mail.RewardData.Value && HeroInt(row, "SkillIndex") == packet.SelectSkillIndex) == false
				|| Tables.SkillInfos.TryGetValue(packet.SelectSkillIndex, out chosen) == false)
			{
				return false;
			}
			skillSlots.Add(account.AddSkill(chosen, mail.RewardData.Count));
			return true;
		}

		/// <summary>
		/// Pays the costume's price of ShopInfo_Costume and adds it to the account; the answer
		/// carries the money left.
		/// </summary>
		private void BuyCostume(Account account, CostumeData costume, PKTCostumeBuyResult reply)
		{
			var row = HeroRow("ShopInfo_Costume", "CostumeIndex", costume.CostumeIndex);
			var money = account.Data.AccountInfoData.MoneyData;
			if (row == null)
			{
				reply.ResultCode = PKTCostumeBuyResult.eResultCode.CANNOT_FIND_SHOPINFO_COSTUME;
				return;
			}
			if (Pay(money, HeroText(row, "MoneyType"), HeroInt(row, "Price")) == false)
			{
				reply.ResultCode = PKTCostumeBuyResult.eResultCode.MONEY_IS_NOT_ENOUGH;
				return;
			}
			account.Data.CostumeDataList.Add(costume);
			reply.MoneyData = money;
		}

		private static bool FindSkills(Account account, int sourceSlotId, int materialSlotId, out SkillData source, out SkillData material)
		{
			source = null;
			material = null;
			return account != null && account.Data.SkillStorageData.Slot.TryGetValue(sourceSlotId.ToString(), out source) && account.Data.SkillStorageData.Slot.TryGetValue(materialSlotId.ToString(), out material);
		}

		/// <summary>
		/// Takes the source and material skills out and puts the new skill into the storage.
		/// </summary>
		private static SkillStorageSlotData ReplaceSkill(Account account, int sourceSlotId, int materialSlotId, GameLib.Data.SkillInfo created)
		{
			RemoveSkill(account, sourceSlotId);
			RemoveSkill(account, materialSlotId);
			return account.AddSkill(created);
		}

		/// <summary>
		/// Takes the source item out and puts the new item into the storage.
		/// </summary>
		private static ItemStorageSlotData ReplaceItem(Account account, int sourceSlotId, GameLib.Data.ItemInfo created)
		{
			RemoveItem(account, sourceSlotId);
			return account.AddItem(created);
		}

		private GameLib.Data.SkillInfo RandomSkillOfGrade(int grade)
		{
			var skills = new List<GameLib.Data.SkillInfo>();
			foreach (var row in ReadTable("SkillInfo"))
			{
				GameLib.Data.SkillInfo skillInfo;
				if (HeroInt(row, "Grade") == grade && HeroInt(row, "Reinforce") == 0 && Tables.SkillInfos.TryGetValue(HeroInt(row, "Skill_Index"), out skillInfo))
				{
					skills.Add(skillInfo);
				}
			}
			return skills.Count == 0 ? null : skills[_heroRandom.Next(skills.Count)];
		}

		private static CharacterData Character(Account account, long characterSN)
		{
			if (account != null)
			{
				foreach (var character in account.Data.CharacterDataList)
				{
					if (character.CharacterSN == characterSN)
					{
						return character;
					}
				}
			}
			return new CharacterData();
		}

		private static Dictionary<string, DeckSlotData> SkillSlots(Account account, long characterSN, eDeckType deckType, int deckId, eSkillUseType useType)
		{
			var deck = Character(account, characterSN).SkillDeckDataList.Find(data => data.DeckType == deckType && data.DeckId == deckId);
			return deck == null ? new Dictionary<string, DeckSlotData>() : (useType == eSkillUseType.Passive ? deck.PassiveSkillSlotData : deck.ActiveSkillSlotData).Slot;
		}

		private static Dictionary<string, DeckSlotData> ItemSlots(Account account, long characterSN, eDeckType deckType, int deckId)
		{
			var deck = Character(account, characterSN).ItemDeckDataList.Find(data => data.DeckType == deckType && data.DeckId == deckId);
			return deck == null ? new Dictionary<string, DeckSlotData>() : deck.SlotData.Slot;
		}

		/// <summary>
		/// Puts the storage slot (-1: none) into the deck slot; the deck slot stays open.
		/// </summary>
		private static void SetDeckSlot(Dictionary<string, DeckSlotData> slots, int deckSlotId, int storageSlotId)
		{
			DeckSlotData slot;
			if (slots.TryGetValue(deckSlotId.ToString(), out slot))
			{
				slot.StorageSlotId = storageSlotId;
			}
		}

		private static void ClearDeckSlots(Dictionary<string, DeckSlotData> slots, int storageSlotId)
		{
			foreach (var slot in slots.Values)
			{
				if (slot.StorageSlotId == storageSlotId)
				{
					slot.StorageSlotId = -1;
				}
			}
		}

		/// <summary>
		/// Takes the skill out of the storage and out of every deck.
		/// </summary>
		private static void RemoveSkill(Account account, int slotId)
		{
			account.Data.SkillStorageData.Slot.Remove(slotId.ToString());
			foreach (var character in account.Data.CharacterDataList)
			{
				foreach (var deck in character.SkillDeckDataList)
				{
					ClearDeckSlots(deck.ActiveSkillSlotData.Slot, slotId);
					ClearDeckSlots(deck.PassiveSkillSlotData.Slot, slotId);
				}
			}
		}

		private static void RemoveItem(Account account, int slotId)
		{
			account.Data.ItemStorageData.Slot.Remove(slotId.ToString());
			foreach (var character in account.Data.CharacterDataList)
			{
				foreach (var deck in character.ItemDeckDataList)
				{
					ClearDeckSlots(deck.SlotData.Slot, slotId);
				}
			}
		}

		/// <summary>
		/// Takes the price in gold or cash (bonus cash first); false when there is not enough.
		/// </summary>
		private static bool Pay(MoneyData money, string priceType, int price)
		{
			if (priceType == ePriceType.Gold.ToString())
			{
				if (money.Gold < price)
				{
					return false;
				}
				money.Gold -= price;
				return true;
			}
			if (money.GetTotalCash() < price)
			{
				return false;
			}
			int bonus = Math.Min(money.BonusCash, price);
			money.BonusCash -= bonus;
			money.Cash -= price - bonus;
			return true;
		}

		/// <summary>
		/// The price of the reinforce step: the nearest step at or below it that has a price for
		/// the grade, as the client's SkillReinforce_Price reckons it.
		/// </summary>
		private int SkillReinforcePrice(int grade, int level)
		{
			for (int i = level; i > level - 10; i--)
			{
				int price = HeroArray("SkillReinforce_Price", Math.Min(i, 5), grade - 1);
				if (price > 0)
				{
					return price;
				}
			}
			return 0;
		}

		private Dictionary<string, string> HeroRow(string name, string keyColumn, int key)
		{
			return ReadTable(name).Find(row => HeroText(row, keyColumn) == key.ToString());
		}

		private static string HeroText(Dictionary<string, string> row, string column)
		{
			string value;
			return row != null && row.TryGetValue(column, out value) ? value : string.Empty;
		}

		private static int HeroInt(Dictionary<string, string> row, string column)
		{
			int value;
			int.TryParse(HeroText(row, column), out value);
			return value;
		}

		/// <summary>
		/// The index'th cell of the array that follows the key in the table's row of that key.
		/// </summary>
		private int HeroArray(string name, int key, int index)
		{
			var cells = ReadRows(name).Find(row => Number(row[0]) == key);
			return cells == null ? 0 : Cell(cells, 1 + index);
		}
	}
}
