using System;
using System.Linq;
using DORTATIA;
using Dortatia.Start;
using Packet;
using Packet.DataType;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The lobby, its popups, a visit, the global notice and the continuous adventure.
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
				Assert.Equal("", walk.Run("key Escape"));
				walk.Click("UI_Popup_QuitGame/Panel_Popup/Button_Close");
				walk.Click(Side + "Button_SideMenu");
				walk.Click(Side + "Group_Side/Group_Menu/Button_Help");
				walk.WaitFor("UI_Panel_HelpMain/Panel_Help/Group_List/Mask/Grid/Tab_Master_Hero");
				Assert.EndsWith("\"Help\"", walk.Line("UI_Panel_TopMenu/Panel_Sub/Text_PanelName"));
			}
		}

		// under its maximum the top menu's adventure power counts a 600 second period down and gains a point at its end;
		// at the maximum the timer shows MAX
		[Fact]
		public void TheAdventurePowerRefillsOverTime()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				string count = Top + "Panel_GoodsAdventurePower/Text_Value", time = Top + "Panel_GoodsAdventurePower/Text_StagePowerTime";
				int max = TableManager.inst.GetAccountSetInfoData().Def_AdventurePower;
				Assert.EndsWith("\"MAX\"", walk.Line(time));
				DataManager.inst.AccountData.AccountInfoData.StagePowerDataList.DataList[0].StagePowerCount = max - 1;
				walk.Run("wait 2");
				Assert.EndsWith("\"" + (max - 1) + "\"", walk.Line(count));
				Assert.Matches("\"09 : 5[89]\"$", walk.Line(time));
				walk.Run("wait 600");
				Assert.EndsWith("\"" + max + "\"", walk.Line(count));
				Assert.EndsWith("\"MAX\"", walk.Line(time));
			}
		}

		// a finished mission (a new account's daily login) marks the missions' button and the side menu; once its reward
		// is received the missions' mark goes, and the side menu's stays for the records' mark
		[Fact]
		public void TheLobbysMarksFollowTheMissions()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				Func<string, bool> marked = button => walk.Run("screen").Contains(Side + button + "/Image_New [image]");
				Assert.True(marked("Button_SideMenu") && marked("Group_Side/Group_Menu/Button_Mission"));
				walk.Click(Side + "Button_SideMenu");
				walk.Click(Side + "Group_Side/Group_Menu/Button_Mission");
				string login = walk.WaitFor(line => line.EndsWith("/Text_MissionTitle \"Daily login\""), "the login mission").Split('\n').First(line => line.EndsWith("/Text_MissionTitle \"Daily login\""));
				walk.Click(login.Substring(0, login.LastIndexOf('/')) + "/Button_ReceiveReward");
				walk.Run("wait 1");
				walk.Click("UI_Panel_TopMenu/Panel_Sub/Button_Back");
				walk.WaitFor(Side + "Button_SideMenu");
				Assert.False(marked("Group_Side/Group_Menu/Button_Mission"));
				Assert.True(marked("Button_SideMenu") && marked("Group_Side/Group_Menu/Button_Dictionary"));
			}
		}

		// a lobby button's single package popup shows the group that the lobby gave that button (the servers' stand-in
		// sells a package group and its first package alone in a single group), and buys its package with crystals
		[Fact]
		public void ASinglePackagePopupShowsItsButtonsGroupAndBuysIt()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				var money = walk.Account.Data.AccountInfoData.MoneyData;
				int cash = money.Cash;
				walk.Click("Panel_BottomButtonSet/Button_Package_2");
				Assert.EndsWith("\"Starter Package\"", walk.Line("UI_Popup_PopupPackage/Group_Board/Text_Title"));
				walk.Click("UI_Popup_PopupPackage/Group_Board/Button_Buy");
				walk.Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
				walk.WaitFor(line => line.Contains("UI_Popup_OneButton/Panel_Popup/Text_Body \"Starter Package"), "the package's message");
				Assert.Equal(cash - 50, money.Cash);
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
				foreach (string message in new[] { "Coupon SPRING2024: the reward is in the mail box.", "That coupon code is not valid. (27501)" })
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

		// the options: the music slider sets the lobby music's volume, push off goes to the server and turns night pushes
		// off too, both saved for the popup's next showing; the Google button links the account; the quit popup quits
		[Fact]
		public void TheOptionsAreSavedAndTheAccountLinks()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				string option = "UI_Popup_LobbyOption/Panel_Popup/", push = option + "Group_Messege/ToggleGroup_", ok = "UI_Popup_OneButton/Panel_Popup/";
				walk.Click(Top + "Button_Setting");
				Assert.Equal("", walk.Run("slide " + walk.WaitFor(option + "Group_Nomal/Slider_Music") + " 0.3"));
				Assert.Equal(0.8f * 0.3f, SoundManager.inst.CurrentPlayBGM.GetComponent<AudioSource>().volume, 3);
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor(push + "SMS/Toggle_OFF")));
				Assert.Contains(" \"" + TableManager.inst.GetTxtMessage(20715) + "(", walk.Line(ok + "Text_Body"));
				walk.Click(ok + "Button_Confirm");
				walk.Click(option + "Button_Close");
				walk.Click(Top + "Button_Setting");
				Assert.EndsWith("\"30%\"", walk.Line(option + "Group_Nomal/Image_MusicVolume/Text_Volume"));
				Assert.EndsWith("[toggle] on", walk.Line(push + "SMS/Toggle_OFF"));
				Assert.EndsWith("[toggle] off", walk.Line(push + "SMS/Toggle_ON"));
				Assert.EndsWith("[toggle] on", walk.Line(push + "Night/Toggle_OFF"));
				walk.Click(option + "Group_Join/Button_Account_1");
				Assert.EndsWith(TableManager.inst.GetTxtMessage(20957) + "\"", walk.Line(ok + "Text_Body"));
				walk.Click(ok + "Button_Confirm");
				Assert.EndsWith("[button] disabled", walk.Line(option + "Group_Join/Button_Account_1"));
				walk.Click(option + "Button_Close");
				if (walk.Run("screen").Contains("UI_Popup_TutorialMain/Group_Message/Button_Skip "))
					walk.Click("UI_Popup_TutorialMain/Group_Message/Button_Skip");
				walk.Run("wait 1");
				Assert.Equal("", walk.Run("key Escape"));
				walk.Click("UI_Popup_QuitGame/Panel_Popup/Button_Quit");
				Assert.True(Player.QuitRequested);
			}
		}

		// a friend's visit button shows the friend's character, by the friend's nickname, on the visit screen
		[Fact]
		public void AFriendIsVisited()
		{
			using (var walk = new Walk())
			{
				var game = walk.Server.Game;
				game.Handle(game.Write(new PKTCryptoKeyCreate() { PlatformType = ePlatformType.Guest, AccountId = "Friend" }, null));
				var friend = Enumerable.Range(1, 10).Select(i => game.FindAccount(walk.Account.AccountSN + i)).First(a => a != null && a.AccountId == "Friend");
				game.Handle(game.Write(new PKTNickNameCreate() { AccountSN = friend.AccountSN, NickName = "Friend" }, friend));
				var mine = walk.Account.Data.CharacterDataList[0];
				game.Handle(game.Write(new PKTCharacterCreate() { AccountSN = friend.AccountSN, CharacterIndex = mine.CharacterIndex, CostumeIndex = mine.CostumeIndex }, friend));
				game.Handle(game.Write(new PKTFriendRequest() { AccountSN = friend.AccountSN, FriendAccountSN = walk.Account.AccountSN }, friend));
				game.Handle(game.Write(new PKTFriendAccept() { AccountSN = walk.Account.AccountSN, FriendAccountSN = friend.AccountSN }, walk.Account));
				CloseFirstPopups(walk);
				walk.Click(Side + "Button_SideMenu");
				walk.Click(Side + "Group_Side/Group_Menu/Button_Friends");
				walk.Click("Panel_Friend_Game/Mask_List/Content/item_0/Button_Visit");
				Assert.EndsWith("\"Friend\"", walk.Line("UI_Panel_VisitMain/UI_Entry_CharacterInfo/Text_CharacterName"));
				Assert.EndsWith("\"" + friend.Data.CharacterDataList[0].CharacterLevel + "\"", walk.Line("UI_Panel_VisitMain/UI_Entry_CharacterInfo/Text_CharacterLevel"));
				walk.Click("UI_Panel_TopMenu/Panel_Sub/Button_Back");
				walk.WaitFor("UI_Panel_FriendMain/Panel_Friend_Game/Mask_List/Content/item_0/Button_Visit");
			}
		}

		// the chat server's system notice shows over the lobby as the global notice, and goes after its time
		[Fact]
		public void TheServersNoticeShowsInTheLobby()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				string notice = "UI_Popup_GlobalNotice/Panel_Popup/Text_Title \"Server notice\"";
				walk.Server.Chat.Notify("Server notice").Wait();
				for (int i = 0; i < 250 && !walk.Run("screen").Contains(notice); i++)
				{
					System.Threading.Thread.Sleep(20);
					walk.Run("wait 0.1");
				}
				Assert.Contains("UI_Panel_LobbyMain/", walk.Run("screen"));
				Assert.Contains(notice, walk.Run("screen"));
				walk.Run("wait 6");
				Assert.DoesNotContain(notice, walk.Run("screen"));
			}
		}

		// an account that has cleared the first zone (stages 101-103) opens the adventure on the next zone's stage 116;
		// its clear asks for the store review, whose first showing has a later button that leaves the second ask
		[Fact]
		public void TheReviewAsksAfterStage116sClear()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				foreach (int index in new[] { 101, 102, 103 })
					walk.Account.Data.StageDataMap.DataMap[index.ToString()] = new Packet.Data.StageData() { StageIndex = index, StageStopType = Packet.Define.eStageStopType.Succeed, StageClearTimeGrade = Packet.Define.eStageClearTimeGrade.Good };
				foreach (var open in new[] { walk.Account.Data.CharacterDataList[0].StageClearOpenDataMap.DataMap["0"], DataManager.inst.CHARACTER_DATA.StageClearOpenDataMap.DataMap["0"] })
				{
					open.ClearOpenZoneIndex = 2;
					open.ClearOpenStageIndex = 116;
				}
				walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Adventure");
				Assert.EndsWith("\"Deep Forest\"", walk.Line("UI_Panel_AdventureMain/Panel_StageList/Text_Name"));
				walk.Click("UI_Entry_AdventureStage(Clone)_001/Button_PopupInfo");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageStart/Panel_Start/Text_StageName \"Stage 4\""), "stage 116's start");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				string review = "UI_Popup_Review/Panel_Popup/";
				Assert.Contains("UI_Panel_StageResultClear/", walk.WaitFor(line => line.Contains(review + "Button_Later "), "the review popup"));
				Assert.Equal(Packet.Define.eStageStopType.Succeed, walk.Account.Data.StageDataMap.DataMap["116"].StageStopType);
				walk.Run("wait 1");
				Assert.DoesNotContain(review + "Button_Close ", walk.Run("screen"));
				walk.Click(review + "Button_Later");
				Assert.DoesNotContain(review, walk.Run("screen"));
				Assert.Equal(eReviewPopupState.Secondary, PlatformManager.inst.ReviewPopupState);
			}
		}

		// stage 161's clear asks only once the first ask is over; that second ask is the last (a close button, no later)
		// and its good rating opens the store on the device
		[Fact]
		public void TheReviewsSecondAskIsItsLast()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				string review = "UI_Popup_Review/Panel_Popup/";
				StageInfoData stage = TableManager.inst.GetStageInfoData(161);
				PlatformManager.inst.Open_ReviewPopup(stage);
				walk.Run("wait 1");
				Assert.DoesNotContain(review, walk.Run("screen"));
				PlatformManager.inst.ReviewPopupState = eReviewPopupState.Secondary;
				PlatformManager.inst.Open_ReviewPopup(stage);
				walk.WaitFor(review + "Button_Close");
				walk.Run("wait 1");
				Assert.DoesNotContain(review + "Button_Later ", walk.Run("screen"));
				Assert.Equal(eReviewPopupState.Complete, PlatformManager.inst.ReviewPopupState);
				var log = Player.Log;
				var device = new System.IO.StringWriter();
				Player.Log = device;
				try
				{
					walk.Click(review + "Button_Good");
				}
				finally
				{
					Player.Log = log;
				}
				Assert.Contains("OpenURL market://", device.ToString());
				Assert.DoesNotContain(review, walk.Run("screen"));
			}
		}

		// a cleared stage's continuous adventure, from its start panel's auto start popup, plays the stage again and
		// again: each clear counts down on its result and starts the next run
		[Fact]
		public void AContinuousAdventureRepeatsAClearedStage()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				walk.Click("UI_Popup_TutorialMain/Group_Message/Button_Skip");
				walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Adventure");
				walk.Click("UI_Entry_AdventureStage(Clone)_001/Button_PopupInfo");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor("UI_Panel_StageHUD/Panel_RT/Button_Setting");
				DataManager.inst.CurStageStopType = Packet.Define.eStageStopType.Succeed;
				UIManager.inst.CanvasBattle.StageController.SendPkt_AdventureStop(true, 10);
				walk.Click("UI_Panel_StageResultClear/Panel_Middle/Button_Main");
				walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Adventure");
				walk.Click("UI_Entry_AdventureStage(Clone)_001/Button_PopupInfo");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageStart/Panel_Start/Text_StageName \"Stage 1\""), "the stage's start");
				var power = walk.Account.Data.AccountInfoData.StagePowerDataList.DataList[0];
				int before = power.StagePowerCount;
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_AutoStart");
				walk.Click("UI_Popup_AutoStart/Panel_ExtendSkillCount/Button_Start");
				string count = "Panel_AutoStart/Group_Messege/Text_AutoCount \"";
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageResultClear/" + count + "5" + TableManager.inst.GetTxtMessage(20948) + "\""), "the first run's countdown");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageHUD/" + count + "2" + TableManager.inst.GetTxtMessage(20948) + "\""), "the second run");
				Assert.Equal(before - 2, power.StagePowerCount);
			}
		}

		// a stage the account has not cleared yet gets the service error popup from the auto start, and no run starts
		[Fact]
		public void AContinuousAdventureOfAnUnclearedStageIsRefused()
		{
			using (var walk = new Walk())
			{
				CloseFirstPopups(walk);
				walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Adventure");
				walk.Click("UI_Entry_AdventureStage(Clone)_001/Button_PopupInfo");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageStart/Panel_Start/Text_StageName \"Stage 1\""), "the stage's start");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_AutoStart");
				walk.Click("UI_Popup_AutoStart/Panel_ExtendSkillCount/Button_Start");
				walk.WaitFor("UI_Popup_OneButton/Panel_Popup/Text_Body");
				Assert.False(DataManager.inst.AutoAdventureData.IsPlay);
				Assert.StartsWith("scene WM_Lobby", walk.Run("screen"));
			}
		}
	}
}
