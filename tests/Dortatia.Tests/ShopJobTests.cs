using System;
using System.Linq;
using DORTATIA;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The shop from the lobby's shop button, a purchase with cash or gold and its gamble, a shortage's
	// message, and an in-app purchase that the device's billing leaves unpaid.
	[Collection("Player")]
	public class ShopJobTests
	{
		// the lobby's buttons answer once the popups that greet a new user (attendance, packages) are closed
		internal static void ClosePopups(Walk walk)
		{
			walk.Run("wait 2");
			string close;
			while ((close = walk.Run("screen").Split('\n').Select(line => line.Split(' ')[0]).FirstOrDefault(path => path.Contains("/Layer_Popup/UI_Popup_") && path.EndsWith("/Button_Close"))) != null)
			{
				Assert.Equal("", walk.Run("click " + close));
				walk.Run("wait 1");
			}
		}

		// the shop on the category's tab, then the buy popup of the good with that title, confirmed
		static void Buy(Walk walk, string tab, string title)
		{
			ClosePopups(walk);
			walk.Click("Panel_BottomButtonSet/Button_Shop");
			string toggle = walk.WaitFor("UI_Panel_ShopMain/ToggleGroup_Mission/" + tab);
			if (!walk.Line(toggle).EndsWith("on"))
				Assert.Equal("", walk.Run("toggle " + toggle));
			string name = walk.WaitFor(line => line.EndsWith("/Text_ShopTitle \"" + title + "\""), title).Split('\n').First(line => line.EndsWith("/Text_ShopTitle \"" + title + "\"")).Split(' ')[0];
			Assert.Equal("", walk.Run("click " + name.Substring(0, name.LastIndexOf('/')) + "/Button_ReceiveReward"));
			walk.Click("UI_Popup_ShopBuy/Panel_Popup/Button_Confirm");
		}

		[Fact]
		public void ASkillCardBoughtWithCashShowsItsGamble()
		{
			using (var walk = new Walk())
			{
				int cash = walk.Account.Data.AccountInfoData.MoneyData.Cash;
				int skills = walk.Account.Data.SkillStorageData.Slot.Count;
				Buy(walk, "Toggle_Skill", "Skill Card");
				walk.WaitFor("UI_Popup_GambleSkillOne/Group_GambleEvent/Button_Confirm");
				Assert.Equal(cash - 30, walk.Account.Data.AccountInfoData.MoneyData.Cash);
				Assert.Equal(skills + 1, walk.Account.Data.SkillStorageData.Slot.Count);
			}
		}

		// the package popup that greets a new user sells the package group's goods
		[Fact]
		public void APackageFromTheLoginPopupIsBought()
		{
			using (var walk = new Walk())
			{
				var money = walk.Account.Data.AccountInfoData.MoneyData;
				int cash = money.Cash, gold = money.Gold;
				walk.Click("UI_Popup_PopupPackageGroup/Panel_ShopList/Mask_List/Scroll_List/UI_Entry_Slot_1/Button_ReceiveReward");
				walk.Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
				walk.WaitFor(line => line.Contains("UI_Popup_OneButton/Panel_Popup/Text_Body \"Starter Package"), "the package's message");
				Assert.Equal(cash - 50, money.Cash);
				Assert.Equal(gold + 1000, money.Gold);
			}
		}

		// the shop opens on its first tab, the packages
		[Fact]
		public void TheShopOpensOnItsPackages()
		{
			using (var walk = new Walk())
			{
				ClosePopups(walk);
				walk.Click("Panel_BottomButtonSet/Button_Shop");
				Assert.EndsWith("[toggle] on", walk.Line(walk.WaitFor("UI_Panel_ShopMain/ToggleGroup_Mission/Toggle_Special")));
				walk.WaitFor(line => line.EndsWith("/Text_ShopTitle \"Starter Package\""), "the package");
			}
		}

		[Fact]
		public void AGoldShortageGetsItsMessageAndBuysNothing()
		{
			using (var walk = new Walk())
			{
				int gold = walk.Account.Data.AccountInfoData.MoneyData.Gold;
				Buy(walk, "Toggle_Equip", "11 Equipment Boxes");
				string message = TableManager.inst.GetTxtMessage(20720);
				walk.WaitFor(line => line.EndsWith("UI_Popup_OneButton/Panel_Popup/Text_Body \"" + message + "\""), message);
				Assert.Equal(gold, walk.Account.Data.AccountInfoData.MoneyData.Gold);
			}
		}

		// the purchase restore at login found nothing unpaid-for and sent nothing; the device's billing answers
		// unpaid, and the game shows its failure and gives nothing
		[Fact]
		public void AnInAppPurchaseStaysUnpaid()
		{
			using (var walk = new Walk())
			{
				Assert.DoesNotContain(Device.Calls, call => call.EndsWith(".Restore_InApp_Item"));
				int cash = walk.Account.Data.AccountInfoData.MoneyData.Cash;
				Buy(walk, "Toggle_Gem", "100 Crystals");
				string message = TableManager.inst.GetTxtMessage(20955);
				walk.WaitFor(line => line.EndsWith("/Panel_Popup/Text_Body \"" + message + "\""), message);
				Assert.Contains(Device.Calls, call => call.EndsWith(".Buy_InApp_Item"));
				Assert.Equal(cash, walk.Account.Data.AccountInfoData.MoneyData.Cash);
			}
		}
	}
}
