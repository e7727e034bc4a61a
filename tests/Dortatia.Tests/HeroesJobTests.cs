using System;
using System.Linq;
using System.Reflection;
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Dortatia.Tests
{
	// Issues 13, 14 and 15: the hero screens from the lobby's hero and costume buttons, on a new account (Ed, his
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

		// clicks the list entry (skill or item) that shows that name, once the last answer is in (a list ignores
		// clicks while a packet is out)
		static void Open(Walk walk, string kind, string name)
		{
			walk.Run("wait 1");
			walk.Click(Entry(walk, kind, name) + "/Button");
		}

		static string Entry(Walk walk, string kind, string name)
		{
			Func<string, bool> match = l => l.Contains("/UI_Entry_" + kind + "Entity(Reuse)_") && l.EndsWith("/Text_" + (kind == "Skill" ? "SkillName" : "Name") + " \"" + name + "\"");
			string path = walk.WaitFor(match, name).Split('\n').First(match).Split(' ')[0];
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

		// Issue 13: a skill is unequipped and equipped again into its slot, sold once all its decks let it go (not
		// while equipped), used up to reinforce another once unlocked, and the storage grows; the server keeps it all
		[Fact]
		public void SkillsAreEquippedSoldReinforcedAndStored()
		{
			using (var walk = Heroes())
			{
				var data = walk.Account.Data;
				Func<int, int> deck = slot => data.CharacterDataList[0].SkillDeckDataList[0].ActiveSkillSlotData.Slot[slot.ToString()].StorageSlotId;
				string slot = "Scroll_AttackSkill/UI_Entry_SkillSlot_01/";
				Shows(walk, "Group_SkillCount/Text_SkillCount", "\"4/50\"");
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
				Shows(walk, "Text_SkillCount", "\"3/50\"");
				Shows(walk, Gold, "\"10,100\"");

				Skill(walk, "Burst", "Button_Dissolve");
				Skill(walk, "Burst", "Button_Lock");
				Shows(walk, Bottom + "Button_Lock/Image_Lock", "[image] Frame_Icon_Lock2_Open");
				Press(walk, "UI_Panel_SkillDetail/Panel_SkillCardInfo/Button_Close");
				Skill(walk, "Strike", "Button_Reinforce");
				Press(walk, "Panel_SkillMaterialList/Mask_MySkillList/Content/UI_Entry_SkillEntity(Reuse)_001/Button");
				Press(walk, "Panel_SkillReinforce/Button_StartReinforce");
				Press(walk, "UI_Popup_SkillReinforce/Group_Confirm/Button_Enter");
				Shows(walk, "UI_Popup_SkillReinforce/Group_Result/Item_TargetSkill/Text_ReinforceLevel", "\"+1\"");
				Shows(walk, Gold, "\"10,000\"");
				Assert.Equal(1, data.SkillStorageData.Slot["0"].ReinforcementLevel);
				Assert.Equal(2, data.SkillStorageData.Slot.Count);
				Press(walk, "UI_Popup_SkillReinforce/Group_Result/Button_Enter");

				Press(walk, "Panel_MySkillList/Button_Plus");
				Press(walk, "UI_Popup_SkillStorageExtend/Panel_ExtendSkillCount/Button_Yes");
				Shows(walk, "Text_SkillCount", "\"2/60\"");
				Assert.Equal(50, data.AccountInfoData.MoneyData.Cash);
			}
		}

		// Issue 14: the sword is unequipped and equipped again, the storage grows, and the sword is sold once no deck
		// holds it
		[Fact]
		public void ItemsAreEquippedStoredAndSold()
		{
			using (var walk = Heroes())
			{
				var data = walk.Account.Data;
				Func<int> sword = () => data.CharacterDataList[0].ItemDeckDataList[0].SlotData.Slot[((int)eItemSlotType.ArcaneSword).ToString()].StorageSlotId;
				Press(walk, "UI_Panel_SkillMain/Button_Item");
				string item = "Training Arcane Sword", detail = "UI_Panel_ItemDetail/ItemInfo_Right/Group_Button/";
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
				Shows(walk, "Text_ItemCount", "\"1/60\"");

				Open(walk, "Item", item);
				Press(walk, detail + "Button_Dissolve");
				Open(walk, "Item", item);
				Press(walk, detail + "Button_Sell");
				Press(walk, "UI_Popup_ItemSell/Panel_Popup/Button_Sell");
				Shows(walk, "Text_ItemCount", "\"0/60\"");
				Shows(walk, Gold, "\"10,100\"");
				Assert.Empty(data.ItemStorageData.Slot);
			}
		}

		// Issue 15: the status sums the skills' and the talent's health; a talent is learned with the character's
		// point and reset for gold; a costume shows its bonus, and buying it short of gems asks to go to the shop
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
				string myth = walk.WaitFor(l => l.EndsWith("/Text_CostumeName \"Ed Myth\""), "Ed Myth").Split('\n').First(l => l.EndsWith("\"Ed Myth\"")).Split(' ')[0];
				Press(walk, myth.Replace("/Text_CostumeName", "/Button"));
				Shows(walk, "UI_Panel_CharacterCostume/Panel_List/Image_Life/Text", "\"+100\"");
				Press(walk, "UI_Panel_CharacterCostume/Panel_List/Button_Buy");
				Shows(walk, "UI_Popup_TwoButton/Panel_Popup/Text_Body", "\"Not enough gems.\\nGo to the shop?\"");
				Assert.Single(walk.Account.Data.CostumeDataList);
			}
		}
	}
}
