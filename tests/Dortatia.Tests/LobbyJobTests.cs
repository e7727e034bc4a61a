using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// Issue 12: the lobby and its popups.
	[Collection("Player")]
	public class LobbyJobTests
	{
		const string Top = "UI_Panel_TopMenu/Panel_Main/";
		const string Side = "UI_Panel_LobbyMain/Panel_SideButtonSet/";

		/// <summary>
		/// Closes the lobby's first popups in their order (the shop's popup packages, the event attendance, then the
		/// daily attendance that a new account's first day always shows) and gives the attendance popups' screens.
		/// </summary>
		internal static string CloseFirstPopups(Walk walk)
		{
			string[] closes = { "UI_Popup_PopupPackageGroup/Panel_ShopList/Button_Close", "UI_Popup_PopupPackage/Group_Board/Button_Close",
				"UI_Popup_Attendance_Consecutive/Group_Attendance/Button_Close", "UI_Popup_Attendance_Accrue/Group_Attendance/Button_Close",
				"UI_Popup_Attendance/Group_Attendance/Button_Close" };
			string attendance = "";
			for (string shown = ""; !shown.Contains(closes[4] + " "); )
			{
				shown = walk.WaitFor(line => closes.Any(close => line.Contains(close + " ")), "the lobby's first popups");
				string close = closes.First(c => shown.Contains(c + " "));
				if (close.Contains("Attendance"))
					attendance += shown;
				walk.Click(close);
			}
			return attendance;
		}

		// the hub shows the account's goods and stage power, and its buttons (and the back key) open their menus and popups
		[Fact]
		public void TheLobbyShowsTheAccountsGoodsAndOpensItsMenus()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				var money = walk.Account.Data.AccountInfoData.MoneyData;
				Assert.EndsWith("\"" + money.Gold.ToString("###,##0") + "\"", walk.Line(Top + "Panel_GoodsGold/Text_Value"));
				Assert.EndsWith("\"" + money.Cash.ToString("###,##0") + "\"", walk.Line(Top + "Panel_GoodsCash/Text_Value"));
				Assert.EndsWith("\"" + walk.Account.Data.AccountInfoData.StagePowerDataList.DataList[0].StagePowerCount + "\"", walk.Line(Top + "Panel_GoodsAdventurePower/Text_Value"));
				walk.Click(Top + "Button_Setting");
				Assert.EndsWith("\"" + walk.Account.AccountSN + "\"", walk.Line("UI_Popup_LobbyOption/Panel_Popup/Group_Info/Text_UserIDVolue"));
				walk.Click("UI_Popup_LobbyOption/Panel_Popup/Button_Close");
				walk.Click("Panel_BottomButtonSet/Button_HotTime");
				walk.Click("UI_Popup_HotTimeEvent/Group_HotTime/Button_Close");
				walk.Click("Panel_BottomButtonSet/Button_Notice");
				walk.Click("UI_Popup_NoticeBoard/Group_Animation/Panel_TopBar/Button_Close");
				// the device's back key asks to quit, once the new account's tutorial is skipped
				if (walk.Run("screen").Contains("UI_Popup_TutorialMain/Group_Message/Button_Skip "))
					walk.Click("UI_Popup_TutorialMain/Group_Message/Button_Skip");
				walk.Run("wait 1");
				Player.PressKey(KeyCode.Escape);
				walk.Click("UI_Popup_QuitGame/Panel_Popup/Button_Close");
				walk.Click(Side + "Button_SideMenu");
				walk.Click(Side + "Group_Side/Group_Menu/Button_Help");
				walk.WaitFor("UI_Panel_HelpMain/Panel_Help/Group_List/Mask/Grid/Tab_Master_Hero");
				Assert.EndsWith("\"Help\"", walk.Line("UI_Panel_TopMenu/Panel_Sub/Text_PanelName"));
			}
		}

		// a coupon code goes to the server, whose message shows and whose reward comes by mail; an empty code sends
		// nothing, and a code used before gets its result's message
		[Fact]
		public void ACouponIsUsedOnce()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				int mails = walk.Account.MailDataList.DataList.Count;
				string coupon = "UI_Popup_Coupon/Panel_Popup/", body = "UI_Popup_OneButton/Panel_Popup/Text_Body";
				walk.Click(Top + "Button_Setting");
				walk.Click("UI_Popup_LobbyOption/Panel_Popup/Group_Info/Button_Coupon");
				walk.Click(coupon + "Button_Enter");
				Assert.DoesNotContain(body, walk.Run("screen"));
				foreach (string message in new[] { "Coupon SPRING2024: the reward is in the mail box.", "INVALID_COUPON_STRING" })
				{
					Assert.Equal("", walk.Run("type " + walk.WaitFor(coupon + "InputField") + " SPRING2024"));
					walk.Click(coupon + "Button_Enter");
					Assert.EndsWith("\"" + message + "\"", walk.Line(body));
					walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
					if (!walk.Run("screen").Contains(coupon))
						walk.Click("UI_Popup_LobbyOption/Panel_Popup/Group_Info/Button_Coupon");
				}
				Assert.Equal(mails + 1, walk.Account.MailDataList.DataList.Count);
			}
		}
	}
}
