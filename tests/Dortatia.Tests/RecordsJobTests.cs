using System;
using System.Linq;
using System.Reflection;
using DORTATIA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Dortatia.Tests
{
	// Records, missions, attendance and mail, from the lobby that a new user reaches.
	[Collection("Player")]
	public class RecordsJobTests
	{
		const string Side = "UI_Panel_LobbyMain/Panel_SideButtonSet/";
		const string Missions = "UI_Panel_MissionMain/Panel_MissionList/Mask_MissionyList_0/Content/";
		const string Rewards = "UI_Panel_RecordReward/Panel_Popup/Panel_List/Mask/Content/";
		const string Mails = "UI_Panel_MailMain/Panel_PostList/Mask_PostList/Content/";

		// the path of the list entry whose line ends with shown
		static string Entry(Walk walk, string list, string shown)
		{
			string line = walk.WaitFor(l => l.Contains(list) && l.EndsWith(shown), shown).Split('\n').First(l => l.Contains(list) && l.EndsWith(shown));
			return line.Substring(0, line.IndexOf('/', line.IndexOf(list) + list.Length));
		}

		// the collection from the record load (the new hero's skills and weapon), and a complete record's reward
		// with its slots' frames, received once, by mail; another record, not complete, can't be received yet
		[Fact]
		public void ACompleteRecordsRewardIsReceived()
		{
			using (var walk = new Walk())
			{
				LobbyJobTests.CloseFirstPopups(walk);
				int mails = walk.Account.MailDataList.DataList.Count;
				walk.Click(Side + "Button_SideMenu");
				walk.Click(Side + "Group_Side/Group_Menu/Button_Dictionary");
				walk.WaitFor(line => line.EndsWith("UI_Panel_RecordSkill/Panel_Achievement/Text_MaxAchievementValue \"8 / 21\""), "eight of the 21 skill records");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_RecordSkill/ToggleGroup_SkillClass/Toggle_03")));
				walk.WaitFor(line => line.EndsWith("/Text_SkillName \"Whirl\""), "a collected skill");
				walk.Click("UI_Panel_RecordSkill/Button_EquipBook");
				walk.WaitFor(line => line.EndsWith("UI_Panel_RecordItem/Panel_Achievement/Text_MaxAchievementValue \"1 / 2\""), "one of the two item records");
				walk.Click("UI_Panel_RecordItem/Button_Reward");
				string siren = Entry(walk, Rewards, "/Text_Title \"Siren the mage\""), ed = Entry(walk, Rewards, "/Text_Title \"Ed the swordsman\"");
				// each slot's frame is its own kind's: two skill cards, then the weapon
				Assert.Equal(new[] { "Frame_Card_Cover_01m", "Frame_Card_Cover_01m", "Frame_Card_Cover_02m" }, walk.Run("screen").Split('\n')
					.Where(line => line.StartsWith(ed + "/Mask/Grid/") && line.Contains("/Image_Board ")).Select(line => line.Substring(line.LastIndexOf(' ') + 1)));
				Assert.EndsWith("[button] disabled", walk.Line(siren + "/Button_Enter"));
				Assert.EndsWith("\"3 / 3\"", walk.Line(ed + "/Text_Count"));
				walk.Click(ed + "/Button_Enter");
				ed = Entry(walk, Rewards, "/Image_Complet [image]");
				Assert.EndsWith("\"Ed the swordsman\"", walk.Line(ed + "/Text_Title"));
				Assert.Equal(mails + 1, walk.Account.MailDataList.DataList.Count);
			}
		}

		// a collected skill's spec panel and a weapon's spec popup open from the records, each with its name and
		// stats, and close (a frame after the list is drawn, when its entries' tap sounds are set up)
		[Fact]
		public void TheSkillAndItemSpecsOpenFromTheRecords()
		{
			using (var walk = new Walk())
			{
				LobbyJobTests.CloseFirstPopups(walk);
				walk.Click(Side + "Button_SideMenu");
				walk.Click(Side + "Group_Side/Group_Menu/Button_Dictionary");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_RecordSkill/ToggleGroup_SkillClass/Toggle_03")));
				string whirl = Entry(walk, "Mask_SkillList/Content/", "/Text_SkillName \"Whirl\"");
				walk.Run("wait 1");
				walk.Click(whirl + "/Button");
				walk.WaitFor(line => line.EndsWith("UI_Panel_SkillSpec/Panel_SkillCardIllust/UI_Entry_SkillCard(Clone)/Text_SkillName \"Whirl\""), "the skill's name");
				Assert.EndsWith("\"10\"", walk.Line("UI_Panel_SkillSpec/Panel_SkillCardIllust/UI_Entry_SkillCard(Clone)/Group_Stat/Text_AttackValue"));
				walk.Click("UI_Panel_SkillSpec/Panel_SkillCardInfo/Button_Close");
				walk.Click("UI_Panel_RecordSkill/Button_EquipBook");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_RecordItem/ToggleGroup_EquipClass/Toggle_03")));
				walk.Run("wait 1");
				walk.Click("Mask_EquipList/Content/UI_Entry_ItemSlot(Reuse)_001/Button");
				walk.WaitFor(line => line.EndsWith("UI_Popup_ItemSpec/Group_Info/Text_EquipName \"Training Arcane Sword\""), "the item's name");
				Assert.EndsWith("\"10 ~ 20\"", walk.Line("UI_Popup_ItemSpec/Group_Info/Text_EquipDamageValue"));
				walk.Click("UI_Popup_ItemSpec/Group_Info/Button_Close");
				string screen = walk.Run("screen");
				Assert.DoesNotContain("UI_Panel_SkillSpec/", screen);
				Assert.DoesNotContain("UI_Popup_ItemSpec/", screen);
				Assert.Contains("UI_Panel_RecordItem/Button_SkillBook", screen);
			}
		}

		// the first day's attendance: the daily popup and both events count day one, each with its day's mail
		[Fact]
		public void TheFirstDaysAttendanceIsCountedWithItsMail()
		{
			using (var walk = new Walk())
			{
				string attendance = LobbyJobTests.CloseFirstPopups(walk);
				Assert.Contains("UI_Popup_Attendance/Group_Attendance/Text_Day \"1\"", attendance);
				Assert.Contains("UI_Popup_Attendance/Group_Attendance/Mask_List/Grid/Entry_Daily_Chack01/Image_Stemp [image]", attendance);
				Assert.DoesNotContain("UI_Popup_Attendance/Group_Attendance/Mask_List/Grid/Entry_Daily_Chack02/Image_Stemp", attendance);
				Assert.Contains("UI_Popup_Attendance_Consecutive/Group_Attendance/Text_Day \"1\"", attendance);
				Assert.Contains("UI_Popup_Attendance_Accrue/Group_Attendance/Text_Day \"1\"", attendance);
				Assert.Equal(1, walk.Account.Data.AccountInfoData.AttendanceDayCount);
				// the welcome mail, the starter skill choice, then one for the day of each attendance
				Assert.Equal(5, walk.Account.MailDataList.DataList.Count);
			}
		}

		// the missions of the account's load, a finished one's reward received once by mail, the others not yet
		[Fact]
		public void AFinishedMissionsRewardIsReceived()
		{
			using (var walk = new Walk())
			{
				LobbyJobTests.CloseFirstPopups(walk);
				int mails = walk.Account.MailDataList.DataList.Count;
				walk.Click(Side + "Button_SideMenu");
				walk.Click(Side + "Group_Side/Group_Menu/Button_Mission");
				string stage = Entry(walk, Missions, "/Text_MissionTitle \"Daily adventure\"");
				Assert.EndsWith("[button] disabled", walk.Line(stage + "/Button_ReceiveReward"));
				string login = Entry(walk, Missions, "/Text_MissionTitle \"Daily login\"");
				Assert.EndsWith("\" ( 1 / 1 ) \"", walk.Line(login + "/Slider_MissionProgress/Text_MissionProgress"));
				walk.Click(login + "/Button_ReceiveReward");
				login = Entry(walk, Missions, "/Image_Shadow [image]");
				Assert.EndsWith("\"Daily login\"", walk.Line(login + "/Text_MissionTitle"));
				Assert.EndsWith("[button] disabled", walk.Line(login + "/Button_ReceiveReward"));
				Assert.Equal(mails + 1, walk.Account.MailDataList.DataList.Count);
				Assert.True(walk.Account.Load.MissionDataList.Single(mission => mission.MissionIndex == 3).ReceivedReward);
			}
		}

		// the mail list from the mail box; one gold mail received, then all the rest of the goods tab, the gold shown
		// growing each time
		[Fact]
		public void MailIsReceivedOneAndAll()
		{
			using (var walk = new Walk())
			{
				LobbyJobTests.CloseFirstPopups(walk);
				int gold = walk.Account.Data.AccountInfoData.MoneyData.Gold, mails = walk.Account.MailDataList.DataList.Count;
				int goods = walk.Account.MailDataList.DataList.Count(mail => mail.RewardData.RewardType == Packet.DataType.eRewardType.Gold);
				walk.Click("UI_Panel_TopMenu/Panel_Main/Button_Mail");
				Assert.EndsWith("\"" + mails + "\"", walk.Line("UI_Panel_MailMain/Panel_Storage/Text_StorageValue"));
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_MailMain/ToggleGroup_Post/Toggle_Goods")));
				walk.Click(Entry(walk, Mails, "/Text_PostName \"Welcome\"") + "/Button_Receive");
				walk.WaitFor(line => line.EndsWith("Panel_Sub/Panel_GoodsGold/Text_Value \"" + (gold + 100).ToString("###,##0") + "\""), "the welcome mail's gold");
				Assert.Equal(mails - 1, walk.Account.MailDataList.DataList.Count);
				walk.Click("UI_Popup_RewardConfirm/Panel_Popup/Button_Confirm");
				walk.Click("UI_Panel_MailMain/Button_Receive");
				walk.WaitFor(line => line.EndsWith("Panel_Sub/Panel_GoodsGold/Text_Value \"" + (gold + 100 * goods).ToString("###,##0") + "\""), "all the mails' gold");
				Assert.Equal(mails - goods, walk.Account.MailDataList.DataList.Count);
				Assert.EndsWith("[button] disabled", walk.Line("UI_Panel_MailMain/Button_Receive"));
			}
		}
	}
}
