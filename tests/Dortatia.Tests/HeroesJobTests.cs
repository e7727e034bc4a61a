using System;
using System.Linq;
using System.Reflection;
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Dortatia.Tests
{
	// The hero screens from the lobby's hero and costume buttons, on a new account (Ed, his
	// training sword, three active skills and a passive one, equipped in each deck).
	[Collection("Player")]
	public class HeroesJobTests
	{
		const string Bottom = "UI_Panel_SkillDetail/Panel_SkillCardInfo/Panel_Bottom/", Gold = "UI_Panel_TopMenu/Panel_Sub/Panel_GoodsGold/Text_Value";

		static Walk Heroes()
		{
			var walk = new Walk();
			LobbyJobTests.CloseFirstPopups(walk);
			walk.Click("Panel_BottomButtonSet/Button_Hero");
			return walk;
		}

		// clicks the (first or last) list entry (skill or item) that shows that name, once the last answer is in (a
		// list ignores clicks while a packet is out)
		static void Open(Walk walk, string kind, string name, bool last = false)
		{
			walk.Run("wait 1");
			walk.Click(Entry(walk, kind, name, last) + "/Button");
		}

		static string Entry(Walk walk, string kind, string name, bool last)
		{
			Func<string, bool> match = l => l.Contains("/UI_Entry_" + kind + "Entity(Reuse)_") && l.EndsWith("/Text_" + (kind == "Skill" ? "SkillName" : "Name") + " \"" + name + "\"");
			var found = walk.WaitFor(match, name).Split('\n').Where(match);
			string path = (last ? found.Last() : found.First()).Split(' ')[0];
			return path.Substring(0, path.LastIndexOf('/'));
		}

		static void Skill(Walk walk, string name, string button)
		{
			Open(walk, "Skill", name);
			Press(walk, Bottom + button);
		}

		// clicks the button once it shows and takes clicks, and the last answer is in
		static void Press(Walk walk, string tail)
		{
			walk.Run("wait 1");
			string line = walk.WaitFor(l => l.Split(' ')[0].EndsWith(tail) && l.EndsWith(" [button]"), tail + " enabled").Split('\n').First(l => l.Split(' ')[0].EndsWith(tail) && l.EndsWith(" [button]"));
			Assert.Equal("", walk.Run("click " + line.Split(' ')[0]));
		}

		// waits until the screen shows the line (the server's answer comes some frames after a click)
		static void Shows(Walk walk, string tail, string shown)
		{
			walk.WaitFor(l => l.Split(' ')[0].EndsWith(tail) && l.EndsWith(" " + shown), tail + " " + shown);
		}

		// The starter Rune crafts a card of the next grade, two starter Sparks, unlocked, combine into one,
		// two more evolve into it, and a starter Nova transcends with its copy; a skill is unequipped and equipped
		// again into its slot, sold once all its decks let it go (not while equipped), used up to reinforce another
		// once unlocked, and the storage grows; the starter mail's skill select gives the skill picked, which ultimate
		// reinforces its starter copy; the server keeps it all
		[Fact]
		public void SkillsAreEquippedSoldReinforcedAndStored()
		{
			using (var walk = Heroes())
			{
				var data = walk.Account.Data;
				Func<int, int> deck = slot => data.CharacterDataList[0].SkillDeckDataList[0].ActiveSkillSlotData.Slot[slot.ToString()].StorageSlotId;
				string slot = "Scroll_AttackSkill/UI_Entry_SkillSlot_01/";
				Shows(walk, "Group_SkillCount/Text_SkillCount", "\"12/50\"");
				string close = "UI_Panel_SkillDetail/Panel_SkillCardInfo/Button_Close", combine = "UI_Popup_SkillCombine/Group_", tabs = "Panel_MySkillList/ToggleGroup_Category/Toggle_Category_0";
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor(tabs + "4")));
				Skill(walk, "Rune", "Button_SkillCraft");
				Press(walk, "UI_Popup_SkillCraft/Group_Confirm/Button_Confirm");
				Shows(walk, "UI_Popup_SkillCraft/Group_Result/Panel_SkillCardIllust/UI_Entry_SkillCard(Clone)/Text_SkillName", "\"Flash\"");
				Shows(walk, Gold, "\"9,900\"");
				Press(walk, "UI_Popup_SkillCraft/Group_Result/Button_Close");
				Assert.DoesNotContain(data.SkillStorageData.Slot.Values, skill => skill.SkillIndex == 10106);
				// back to all the skills (the tabs stand in no toggle group: the second flip turns All on if the first
				// turned it off)
				walk.Run("wait 2");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor(tabs + "1")) + walk.Run("toggle " + walk.WaitFor(tabs + "1")));
				foreach (string[] step in new[] { "Spark Synthesis Flash 11/50 9,800", "Spark Evolution Flash 10/50 9,700", "Nova Transcend Nova 9/50 9,600" }.Select(step => step.Split(' ')))
				{
					Skill(walk, step[0], "Button_Lock");
					Press(walk, close);
					Open(walk, "Skill", step[0], true);
					Press(walk, Bottom + "Button_Lock");
					Press(walk, close);
					Skill(walk, step[0], "Button_" + step[1]);
					Press(walk, "Panel_SkillMaterialList/Mask_MySkillList/Content/UI_Entry_SkillEntity(Reuse)_001/Button");
					Press(walk, "Panel_SkillCombine/Button_Confirm");
					Press(walk, combine + "Confirm/Button_Enter");
					Shows(walk, combine + "Result/Panel_SkillCardIllust/Root_SkillCard/UI_Entry_SkillCard(Clone)/Text_SkillName", "\"" + step[2] + "\"");
					Shows(walk, Gold, "\"" + step[4] + "\"");
					Press(walk, combine + "Result/Group_Button/Button_Close");
					Shows(walk, "Group_SkillCount/Text_SkillCount", "\"" + step[3] + "\"");
				}
				Assert.Equal(1, data.SkillStorageData.Slot.Values.Single(skill => skill.SkillIndex == 10107).TranscendenceStep);
				Press(walk, close);

				Skill(walk, "Strike", "Button_SkillRelease");
				Shows(walk, slot + "Image_SkillIllust", "[image] Frame_Panel_Empty");
				Assert.Equal(-1, deck(0));
				Skill(walk, "Strike", "Button_SkillEquip");
				Press(walk, slot + "Button");
				Shows(walk, slot + "Image_SkillIllust", "[image] Icon_Skill_10101");
				Assert.Equal(0, deck(0));

				Skill(walk, "Focus", "Button_Sell");
				Press(walk, "UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Assert.DoesNotContain("UI_Popup_SkillSell", walk.Run("screen"));
				Press(walk, Bottom + "Button_Dissolve");
				Skill(walk, "Focus", "Button_Sell");
				Press(walk, "UI_Popup_SkillSell/Panel_Popup/Button_Enter");
				Shows(walk, "Text_SkillCount", "\"8/50\"");
				Shows(walk, Gold, "\"9,700\"");

				Skill(walk, "Burst", "Button_Dissolve");
				Skill(walk, "Burst", "Button_Lock");
				Shows(walk, Bottom + "Button_Lock/Image_Lock", "[image] Frame_Icon_Lock2_Open");
				Press(walk, close);
				Skill(walk, "Strike", "Button_Reinforce");
				Press(walk, "Panel_SkillMaterialList/Mask_MySkillList/Content/UI_Entry_SkillEntity(Reuse)_001/Button");
				Press(walk, "Panel_SkillReinforce/Button_StartReinforce");
				Press(walk, "UI_Popup_SkillReinforce/Group_Confirm/Button_Enter");
				Shows(walk, "UI_Popup_SkillReinforce/Group_Result/Item_TargetSkill/Text_ReinforceLevel", "\"+1\"");
				Shows(walk, Gold, "\"9,600\"");
				Assert.Equal(1, data.SkillStorageData.Slot["0"].ReinforcementLevel);
				Assert.Equal(7, data.SkillStorageData.Slot.Count);
				Press(walk, "UI_Popup_SkillReinforce/Group_Result/Button_Enter");

				Press(walk, "Panel_MySkillList/Button_Plus");
				Press(walk, "UI_Popup_SkillStorageExtend/Panel_ExtendSkillCount/Button_Yes");
				Shows(walk, "Text_SkillCount", "\"7/60\"");
				Assert.Equal(350, data.AccountInfoData.MoneyData.Cash);

				// the starter mail of a skill of choice gives the skill picked from its box, a second Zenith, which
				// reinforces the starter one past its top (ultimate reinforce)
				Press(walk, close);
				Press(walk, "UI_Panel_TopMenu/Panel_Sub/Button_Mail");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_MailMain/ToggleGroup_Post/Toggle_Gacha")));
				Press(walk, walk.WaitFor(l => l.EndsWith("/Text_PostName \"Skill Choice\""), "the skill choice").Split('\n').First(l => l.EndsWith("\"Skill Choice\"")).Split(' ')[0].Replace("/Text_PostName", "/Button_Receive"));
				Press(walk, "UI_Popup_SkillSelect/Group_Confirm/Mask/Content/item_0/Button");
				Press(walk, "UI_Popup_SkillSelect/Group_Result/Button_Enter");
				Shows(walk, "UI_Panel_MailMain/Panel_Storage/Text_StorageValue", "\"4\"");
				Shows(walk, "UI_Popup_GambleSkillOne/Group_GambleEvent/Root_SkillCard/UI_Entry_SkillCard(Clone)/Text_SkillName", "\"Zenith\"");
				Press(walk, "UI_Popup_GambleSkillOne/Group_GambleEvent/Button_Confirm");
				Press(walk, "UI_Panel_TopMenu/Panel_Sub/Button_Back");
				// (the way back passes the details opened on the way)
				while (walk.Run("wait 1") + walk.Run("screen") is string shown && shown.Contains(close + " [button]"))
					Press(walk, close);
				Open(walk, "Skill", "Zenith", true);
				Press(walk, Bottom + "Button_Lock");
				Press(walk, close);
				Skill(walk, "Zenith", "Button_UltimateReinforce");
				Press(walk, "Panel_SkillMaterialList/Mask_MySkillList/Content/UI_Entry_SkillEntity(Reuse)_001/Button");
				Press(walk, "Panel_SkillCombine/Button_Confirm");
				Press(walk, combine + "Confirm/Button_Enter");
				Shows(walk, combine + "Result/Panel_SkillCardIllust/Root_SkillCard/UI_Entry_SkillCard(Clone)/Text_ReinforceLevel", "\"1\"");
				Shows(walk, Gold, "\"9,000\"");
				Assert.Equal(1, data.SkillStorageData.Slot.Values.Single(skill => skill.SkillIndex == 10108).ReinforcementLevel);
			}
		}

		// The sword is unequipped and equipped again, the storage grows, the starter stone reinforces the
		// sword to its top level, which is promoted once no deck holds it (not while equipped), and the new sword is sold;
		// the starter set armour evolves with the starter evolution stone
		[Fact]
		public void ItemsAreEquippedStoredReinforcedPromotedAndSold()
		{
			using (var walk = Heroes())
			{
				var data = walk.Account.Data;
				Func<int> sword = () => data.CharacterDataList[0].ItemDeckDataList[0].SlotData.Slot[((int)eItemSlotType.ArcaneSword).ToString()].StorageSlotId;
				Press(walk, "UI_Panel_SkillMain/Button_Item");
				string item = "Training Arcane Sword", detail = "UI_Panel_ItemDetail/ItemInfo_Right/Group_Button/", promotion = "UI_Popup_ItemPromotion/Group_";
				Open(walk, "Item", item);
				Press(walk, detail + "Button_Unequip");
				Shows(walk, "/Image_Tag", "[image] Frame_Tag_Equip_Sub");
				Assert.Equal(-1, sword());
				Open(walk, "Item", item);
				Press(walk, detail + "Button_Equip");
				Shows(walk, "UI_Entry_ItemSlot_01/Image_ItemIllust", "[image] Icon_Item_101");
				Assert.Equal(0, sword());

				Press(walk, "Panel_MyItemList/Button_Plus");
				Press(walk, "UI_Popup_ItemStorageExtend/Panel_Popup/Button_Enter");
				Shows(walk, "Text_ItemCount", "\"4/60\"");

				Open(walk, "Item", item);
				Press(walk, detail + "Button_Reinforce");
				walk.Run("wait 2");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_ItemUpgrade/Panel_ItemList/ToggleGroup_Category/Toggle_Category_04")));
				Open(walk, "Item", "Reinforce Stone");
				Press(walk, "Panel_ItemReinforceSet/Button_Confirm");
				Press(walk, "UI_Popup_ItemReinforce/Group_Confirm/Button_Enter");
				Shows(walk, "UI_Popup_ItemReinforce/Group_Result/Item_Target/Text_ReinforceLevel", "\"+5\"");
				Shows(walk, Gold, "\"9,900\"");
				Press(walk, "UI_Popup_ItemReinforce/Group_Result/Button_Enter");
				Shows(walk, "Group_Desc_Item/Text_ReinforceLevelValue", "\"5 / 5\"");
				Press(walk, detail + "Button_Promotion");
				Shows(walk, "UI_Popup_OneButton/Panel_Popup/Text_Body", "\"장착 중인 장비는 승급 할 수 없습니다.\"");
				Press(walk, "UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Press(walk, detail + "Button_Dissolve");
				Open(walk, "Item", item);
				Press(walk, detail + "Button_Promotion");
				Press(walk, promotion + "Confirm/Button_Confirm");
				Shows(walk, promotion + "Result/Text_Title", "\"Arcane Sword\"");
				Shows(walk, Gold, "\"8,900\"");
				Press(walk, promotion + "Result/Button_Enter");

				Open(walk, "Item", "Arcane Sword");
				Press(walk, detail + "Button_Sell");
				Press(walk, "UI_Popup_ItemSell/Panel_Popup/Button_Sell");
				Shows(walk, "Text_ItemCount", "\"2/60\"");
				Shows(walk, Gold, "\"9,100\"");

				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("Panel_MyItemList/ToggleGroup_Category/Toggle_Category_02")));
				Open(walk, "Item", "Knight Armor");
				Press(walk, detail + "Button_Evolution");
				Press(walk, "UI_Popup_ItemEvolution/Group_Confirm/Button_Enter");
				Shows(walk, "UI_Popup_ItemEvolution/Group_Result/Text_Title", "\"Knight Plate\"");
				Shows(walk, Gold, "\"8,600\"");
				Press(walk, "UI_Popup_ItemEvolution/Group_Result/Button_Enter");
				Entry(walk, "Item", "Knight Plate", false);
				Assert.Equal(2102, data.ItemStorageData.Slot.Values.Single().ItemIndex);
			}
		}

		// an evolution that the server refuses (no gold) gives the back key back: it closes the refusal, then the popup
		[Fact]
		public void ARefusedEvolutionLeavesTheBackKeyWorking()
		{
			using (var walk = Heroes())
			{
				Press(walk, "UI_Panel_SkillMain/Button_Item");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("Panel_MyItemList/ToggleGroup_Category/Toggle_Category_02")));
				Open(walk, "Item", "Knight Armor");
				Press(walk, "UI_Panel_ItemDetail/ItemInfo_Right/Group_Button/Button_Evolution");
				walk.Account.Data.AccountInfoData.MoneyData.Gold = 0;
				Press(walk, "UI_Popup_ItemEvolution/Group_Confirm/Button_Enter");
				walk.WaitFor("UI_Popup_OneButton/Panel_Popup/Text_Body");
				Assert.Equal("", walk.Run("key Escape"));
				walk.Run("wait 1");
				Assert.DoesNotContain("UI_Popup_OneButton", walk.Run("screen"));
				Assert.Equal("", walk.Run("key Escape"));
				walk.Run("wait 1");
				Assert.DoesNotContain("UI_Popup_ItemEvolution", walk.Run("screen"));
			}
		}

		// Six materials take a skill to its top reinforce, the sixth priced past +5 at the +5 price; the
		// result shows the +5 row's stats, and the top reinforce gets its max-reinforce message
		[Fact]
		public void ASkillIsReinforcedToItsTopAndNoFurther()
		{
			using (var walk = Heroes())
			{
				string result = "UI_Popup_SkillReinforce/Group_Result/Group_After/";
				// the starter Novas, Zenith and three Sparks, unlocked
				for (int i = 5; i <= 10; i++)
				{
					Press(walk, "Panel_MySkillList/Mask_MySkillList/Content/UI_Entry_SkillEntity(Reuse)_0" + i.ToString("00") + "/Button");
					Press(walk, Bottom + "Button_Lock");
					Press(walk, "UI_Panel_SkillDetail/Panel_SkillCardInfo/Button_Close");
				}
				Skill(walk, "Strike", "Button_Reinforce");
				for (int i = 1; i <= 6; i++)
					Press(walk, "Panel_SkillMaterialList/Mask_MySkillList/Content/UI_Entry_SkillEntity(Reuse)_00" + i + "/Button");
				Shows(walk, "Button_StartReinforce/Text_GoldValue", "\"2,000\"");
				Press(walk, "Panel_SkillReinforce/Button_StartReinforce");
				Press(walk, "UI_Popup_SkillReinforce/Group_Confirm/Button_Enter");
				Shows(walk, result + "Text_ReinforceValue", "\"+5 (0%)\"");
				Shows(walk, result + "Text_LifeValue", "\"200<color=#64c819>(+20)</color>\"");
				Press(walk, "UI_Popup_SkillReinforce/Group_Result/Button_Enter");
				Press(walk, Bottom + "Button_Reinforce");
				Shows(walk, "UI_Popup_OneButton/Panel_Popup/Text_Body", "\"강화 최대 레벨입니다.\"");
			}
		}

		// a skill's forum opens from its detail: every skill stands in the records the forum reads
		[Fact]
		public void ASkillsForumOpensFromItsDetail()
		{
			using (var walk = Heroes())
			{
				Skill(walk, "Burst", "Button_SkillForum");
				Shows(walk, "UI_Popup_SkillForum/Group_SkillForum/Group_SkillName/Text_SkillName", "\"Active Burst\"");
			}
		}

		// The status sums the skills' and the talent's health; a talent is learned with the character's
		// point and reset for gold; a costume shows its bonus, is bought with the starter crystals and worn, and a second
		// one, short of crystals, asks to go to the shop
		[Fact]
		public void TalentCostumeAndStatusFollowTheAccount()
		{
			using (var walk = Heroes())
			{
				string hp = "UI_Popup_CharacterStatus/Group_Status/Group_Character/CharacterInfo/Group_Status/Text_HP_Value", info = "UI_Panel_CharacterTalent/Panel_Info/";
				Press(walk, "UI_Panel_SkillMain/Button_PopupInfo");
				Shows(walk, hp, "\"500\"");
				Press(walk, "UI_Popup_CharacterStatus/Group_Status/Button_Close");
				Press(walk, "UI_Panel_SkillMain/Button_Talent");
				Shows(walk, info + "Group_Point/Text_PointValue", "\"1\"");
				Press(walk, info + "Mask_List/Grid/UI_Entry_Talent0/Button");
				Press(walk, info + "Button_SkillUP_1");
				Shows(walk, "UI_Entry_Talent0/Text_CostVaule", "\"1 / 3\"");
				Shows(walk, info + "Group_Point/Text_PointValue", "\"0\"");
				Press(walk, "UI_Panel_CharacterTalent/Button_PopupInfo");
				Shows(walk, hp, "\"600\"");
				Press(walk, "UI_Popup_CharacterStatus/Group_Status/Button_Close");
				Press(walk, info + "Group_Reset/Button_Reset");
				Press(walk, "UI_Popup_CharacterTalentReset/Panel_Popup/Button_Confirm");
				Shows(walk, info + "Group_Point/Text_PointValue", "\"1\"");
				Shows(walk, Gold, "\"9,000\"");
				Assert.Empty(walk.Account.Data.CharacterDataList[0].CharacterTalentDataMap.DataMap.Where(t => t.Value != 0));

				Press(walk, "UI_Panel_TopMenu/Panel_Sub/Button_Back");
				Press(walk, "Panel_BottomButtonSet/Button_Costume");
				string list = "UI_Panel_CharacterCostume/Panel_List/";
				Action<string> costume = name => Press(walk, walk.WaitFor(l => l.EndsWith("/Text_CostumeName \"" + name + "\""), name).Split('\n').First(l => l.EndsWith("\"" + name + "\"")).Split(' ')[0].Replace("/Text_CostumeName", "/Button"));
				costume("Ed Myth");
				Shows(walk, list + "Image_Life/Text", "\"+100\"");
				Press(walk, list + "Button_Buy");
				Press(walk, "UI_Popup_CharacterCostumeBuy/Button_Buy");
				Shows(walk, "Panel_GoodsCash/Text_Value", "\"100\"");
				Shows(walk, list + "Button_Possession/Text_Possession", "\"Equip\"");
				Press(walk, list + "Button_Possession");
				Shows(walk, list + "Button_Possession/Text_Possession", "\"Equipped\"");
				Assert.Equal(1001, walk.Account.Data.CharacterDataList[0].CostumeIndex);
				costume("Ed MiddleAges");
				Press(walk, list + "Button_Buy");
				Shows(walk, "UI_Popup_TwoButton/Panel_Popup/Text_Body", "\"Not enough crystals.\\nGo to the shop?\"");
				Assert.Equal(2, walk.Account.Data.CostumeDataList.Count);
			}
		}

		// a tower's fight shows its opponent as a visit; once its result is left, the hero screens are the player's own again
		[Fact]
		public void AfterATowerFightTheHeroScreensShowThePlayersOwnHero()
		{
			using (var walk = new Walk())
			{
				LobbyJobTests.CloseFirstPopups(walk);
				walk.Click("Panel_BottomButtonSet/Button_Dungeon");
				Press(walk, "UI_Entry_PvpDungeon_01/Button_Enter");
				walk.Click("UI_Panel_ExamTower/Panel_Info/Button_Start");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				Press(walk, "UI_Panel_StageResultClear/Panel_Middle/Button_Main");
				Press(walk, "Panel_BottomButtonSet/Button_Hero");
				Shows(walk, "UI_Panel_SkillMain/Panel_MySkillSet/Group_CharacterInfo/Text_CharacterName", "\"Tester\"");
				Press(walk, "UI_Panel_SkillMain/Button_Item");
				Shows(walk, "UI_Panel_ItemMain/Panel_MyItemSet/Group_CharacterInfo/Text_CharacterName", "\"Tester\"");
			}
		}
	}
}
