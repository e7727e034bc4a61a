/*
 * Drives the lobby's friend and guild screens through a Walk, clicking UI paths and reading screen
 * lines, while other accounts are signed up and act by packets written to the same game server and
 * handled at once. Player makes such an account, Side closes popups and opens one side-menu entry,
 * and CreateGuild founds a guild through the UI for the guild tests. Packets from other players
 * are handled before the screen that lists them is opened. Each test then checks both the shown
 * text and the server's account data.
 */
using System;
using System.Linq;
using DORTATIA;
using Packet;
using Packet.DataType;
using Xunit;

namespace Dortatia.Tests
{
	// Friends and the guild, from the lobby's side menu.
	[Collection("Player")]
	public class SocialJobTests
	{
		// another player on the same servers' stand-in, signed up by its own packets
		static GameServer.Account Player(Walk walk, string nickName)
		{
			var game = walk.Server.Game;
			// No account exists yet, so the guest sign-up packet is written without one.
			game.Handle(game.Write(new PKTCryptoKeyCreate() { PlatformType = ePlatformType.Guest, AccountId = nickName }, null));
			// The new account is found by trying the ten serials after the walk's own, e.g. own
			// serial 5 tries 6, 7 and so on up to 15, and keeps the first whose AccountId is the
			// nickname; First throws if none of them matches.
			var account = Enumerable.Range(1, 10).Select(i => game.FindAccount(walk.Account.AccountSN + i)).First(a => a != null && a.AccountId == nickName);
			// The nickname packet is written as the new account itself.
			game.Handle(game.Write(new PKTNickNameCreate() { AccountSN = account.AccountSN, NickName = nickName }, account));
			return account;
		}

		static void Side(Walk walk, string button)
		{
			// Open popups are closed first so that the side menu button can be reached.
			ShopJobTests.ClosePopups(walk);
			walk.Click("Panel_SideButtonSet/Button_SideMenu");
			walk.Click("Panel_SideButtonSet/Group_Side/Group_Menu/" + button);
		}

		// a request from another player waits on the accept tab; accepting makes a friend, who gets friendship points
		[Fact]
		public void AFriendRequestIsAcceptedAndGifted()
		{
			using (var walk = new Walk())
			{
				var friend = Player(walk, "Friend");
				// The request goes from the friend to the walk's account, so it shows on the
				// walk's accept tab.
				walk.Server.Game.Handle(walk.Server.Game.Write(new PKTFriendRequest() { AccountSN = friend.AccountSN, FriendAccountSN = walk.Account.AccountSN }, friend));
				Side(walk, "Button_Friends");
				// A toggle command that succeeds returns an empty string; the path it toggles is
				// the one WaitFor returned.
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_FriendTab/Toggle_FriendTab_03")));
				// Of the screen WaitFor returns, the line ending with the quoted name is taken and
				// cut at its first space, leaving the path of the row's label.
				string row = walk.WaitFor(line => line.Contains("Panel_Friend_Accept/") && line.EndsWith(" \"Friend\""), "the request").Split('\n').First(line => line.EndsWith(" \"Friend\"")).Split(' ')[0];
				// The label's last segment is swapped for Button_Accept, the accept button beside
				// it in the same row.
				Assert.Equal("", walk.Run("click " + row.Substring(0, row.LastIndexOf('/')) + "/Button_Accept"));
				// The message is matched by its table text, so this holds whatever wording message
				// 20544 has.
				walk.WaitFor(line => line.EndsWith("Text_Body \"" + TableManager.inst.GetTxtMessage(20544) + "\""), "the accept message");
				Assert.Contains(friend.AccountSN, DataManager.inst.ListGameFriend.Select(data => data.FRIEND_SUMMARY_DATA.AccountSN));
				// Points are read before the gift so the later check needs only a rise.
				int points = friend.Data.AccountInfoData.FriendshipPoint;
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_FriendTab/Toggle_FriendTab_01")));
				walk.Click("Panel_Friend_Game/Button_Send");
				walk.WaitFor(line => line.EndsWith("Text_Body \"" + TableManager.inst.GetTxtMessage(20539) + "\""), "the gift message");
				// The wait lets the gift reach the friend's server data before it is read.
				walk.Run("wait 2");
				Assert.True(friend.Data.AccountInfoData.FriendshipPoint > points);
				// the tabs are one group: the accept tab, left for the friends' one, opens again
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_FriendTab/Toggle_FriendTab_03")));
				// Toggling the accept tab turns the friends' tab off.
				Assert.EndsWith("[toggle] off", walk.Line("ToggleGroup_FriendTab/Toggle_FriendTab_01"));
			}
		}

		// a guild made from the lobby's guild button with a checked name, an introduction and an emblem
		internal static void CreateGuild(Walk walk)
		{
			// The new guild is named Knights and gets the first emblem in the list; the name is
			// checked with Button_Overlap, whose popup is confirmed, before the introduction is
			// typed.
			Side(walk, "Button_Guild");
			walk.Click("Panel_Request/Button_Found");
			Assert.Equal("", walk.Run("type " + walk.WaitFor("Panel_GuildCreate/InputField_GuildName") + " Knights"));
			walk.Click("Panel_GuildCreate/Button_Overlap");
			walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
			Assert.Equal("", walk.Run("type " + walk.WaitFor("Panel_GuildCreate/InputField_GuildNotice") + " Hello"));
			walk.Click("Mask_MarkList/Grid/UI_Entry_GuildEmblem(Clone)");
			walk.Click("UI_Popup_GuildCreate/Panel_GuildCreate/Button_Found");
			// The call returns once the guild info shows the name; callers then deal with the
			// popup still open, the attendance message in the next test.
			Assert.EndsWith("\"Knights\"", walk.Line("Panel_Guild_Info/Text_Guild_Name"));
		}

		// the new guild's screen opens and the master checks in; the master's admin tab destroys it
		[Fact]
		public void AGuildIsCreatedAttendedAndDestroyed()
		{
			using (var walk = new Walk())
			{
				CreateGuild(walk);
				walk.WaitFor(line => line.EndsWith("Text_Body \"" + TableManager.inst.GetTxtMessage(20557) + "\""), "the attendance message");
				// Creating the guild also checked the master in on the server, stamping today's
				// date.
				Assert.Equal(DateTime.Today, walk.Account.Data.AccountInfoData.AccountGuildInfoData.GuildAttendanceDateTime.Date);
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Guild/Toggle_GuildTab_05")));
				walk.Click("Panel_Guild_ManageList/Button_Disperse");
				walk.Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				// Guild_SN 0 is how these tests read "no guild".
				Assert.Equal(0, walk.Account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN);
			}
		}

		// other players' join requests wait in the master's admin tab; the master's permit makes the first a member, named in the history
		[Fact]
		public void AJoinRequestIsPermittedByTheMaster()
		{
			using (var walk = new Walk())
			{
				CreateGuild(walk);
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				var member = Player(walk, "Member");
				// The guild's serial is read from the server account so that the join packets can
				// name it.
				var guildSN = walk.Account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN;
				// Member asks first and Rita second, so Member is item_0 and the admin tab counts
				// two requests.
				foreach (var player in new[] { member, Player(walk, "Rita") })
					walk.Server.Game.Handle(walk.Server.Game.Write(new PKTGuildJoin() { AccountSN = player.AccountSN, GuildListData = new Packet.Data.GuildListData() { Guild_SN = guildSN } }, player));
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Guild/Toggle_GuildTab_05")));
				walk.Click("Panel_Guild_ManageList/Button_Join");
				Assert.EndsWith("\"Member\"", walk.Line("Group_GuildMemberList/Content/item_0/Group_Name/Text_Name"));
				Assert.EndsWith("\"2\"", walk.Line("Panel_Guild_ManageList/Text_Guild_ValueMAX"));
				walk.Click("Group_GuildMemberList/Content/item_0/Button_Btn1");
				walk.WaitFor("UI_Popup_OneButton/Panel_Popup/Text_Body");
				// The permit put the guild's serial in the member's own server data.
				Assert.Equal(guildSN, member.Data.AccountInfoData.AccountGuildInfoData.Guild_SN);
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Guild/Toggle_GuildTab_04")));
				// The history's newest entry is expected to name the new member.
				Assert.Contains("Member", walk.Line("Group_History/Content/item_0/Text_History"));
			}
		}

		// another player's open guild is recommended to a player without one, who joins it freely and leaves it
		[Fact]
		public void AnOpenGuildIsJoinedFreelyAndLeft()
		{
			using (var walk = new Walk())
			{
				var master = Player(walk, "Master");
				// FreeJoin makes the recommendation row show Button_FreeJoin.
				walk.Server.Game.Handle(walk.Server.Game.Write(new PKTGuildCreate() { AccountSN = master.AccountSN, GuildName = "Lions", Introduction = "Roar", Emblem = 2, FreeJoin = true }, master));
				Side(walk, "Button_Guild");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("Panel_Request/ToggleGroup_Menu/Toggle_GuildTab_01")));
				Assert.EndsWith("\"Lions\"", walk.Line("Group_Recommend/Content/item_0/Text_GuildName"));
				walk.Click("Group_Recommend/Content/item_0/Button_FreeJoin");
				Assert.EndsWith("\"Lions\"", walk.Line("Panel_Guild_Info/Text_Guild_Name"));
				// The walk's account now shares the master's guild serial.
				Assert.Equal(master.Data.AccountInfoData.AccountGuildInfoData.Guild_SN, walk.Account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN);
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				walk.Click("Panel_GuildMain/Button_DropOut");
				walk.Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
				walk.WaitFor(line => line.EndsWith("Text_Body \"" + TableManager.inst.GetTxtMessage(20556) + "\""), "the drop out message");
				Assert.Equal(0, walk.Account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN);
			}
		}

		// a guild visited from the recommendations shows its join button alone and one tab of each group on; its join is asked
		[Fact]
		public void AGuildVisitedFromTheListIsAskedToJoin()
		{
			using (var walk = new Walk())
			{
				var master = Player(walk, "Master");
				// Without FreeJoin the visit shows only the join button, as the next checks
				// expect.
				walk.Server.Game.Handle(walk.Server.Game.Write(new PKTGuildCreate() { AccountSN = master.AccountSN, GuildName = "Lions", Introduction = "Roar", Emblem = 2 }, master));
				Side(walk, "Button_Guild");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("Panel_Request/ToggleGroup_Menu/Toggle_GuildTab_01")));
				walk.Click("Group_Recommend/Content/item_0/Button_Visit");
				Assert.EndsWith("\"Lions\"", walk.Line("UI_Panel_GuildVisit/Panel_Guild_Main/Panel_Guild_Info/Text_Guild_Name"));
				Assert.DoesNotContain("Panel_Guild_Info/Button_FreeJoin", walk.Run("screen"));
				Assert.DoesNotContain("Panel_Guild_Info/Button_Cancel", walk.Run("screen"));
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Info/Toggle_Tab_02")));
				Assert.EndsWith("[toggle] off", walk.Line("ToggleGroup_Info/Toggle_Tab_01"));
				walk.Click("Panel_Guild_Info/Button_Join");
				walk.WaitFor("UI_Popup_OneButton/Panel_Popup/Text_Body");
				// Pending requests are keyed by the guild's serial as a string.
				Assert.True(walk.Account.Data.GuildRequestDataMap.DataMap.ContainsKey(master.Data.AccountInfoData.AccountGuildInfoData.Guild_SN.ToString()));
				// the request carries the guild's buff level, as the list's row does
				Assert.Equal(1, walk.Account.Data.GuildRequestDataMap.DataMap[master.Data.AccountInfoData.AccountGuildInfoData.Guild_SN.ToString()].GuildBuffLevel);
			}
		}

		// a level up that the guild's points do not pay for is refused, and the guild stays at its level
		[Fact]
		public void AGuildLevelUpWithoutPointsIsRefused()
		{
			using (var walk = new Walk())
			{
				CreateGuild(walk);
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Guild/Toggle_GuildTab_05")));
				// A new guild has no points, so the level up is refused and the level stays at 1.
				walk.Click("Panel_Guild_ManageInfo/Button_LevelUp");
				walk.Click("UI_Popup_GuildLevelUp/Panel_Popup/Button_LevelUp");
				walk.WaitFor("UI_Popup_OneButton/Panel_Popup/Text_Body");
				Assert.EndsWith("\"Lv. 1\"", walk.Line("Panel_Guild_ManageInfo/Text_Guild_Level"));
			}
		}

		// a member's adventure clears earn the guild the points that pay its level up, its buff level up and a skill, whose success
		// popup opens; a post shows in the history and the attendance rewards in their popup
		[Fact]
		public void AGuildSpendsThePointsOfItsClears()
		{
			using (var walk = new Walk())
			{
				CreateGuild(walk);
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				// The guild screen is left before the clears are sent and reopened by Side, so it
				// is loaded again after them.
				walk.Click("Panel_Sub/Button_Back");
				var game = walk.Server.Game;
				// Four clears of stage 101, each a start then a successful stop written as the
				// walk's own account, bring the guild's points to the 400 checked below.
				for (int i = 0; i < 4; i++)
				{
					game.Handle(game.Write(new PKTAdventureStart() { AccountSN = walk.Account.AccountSN, StageIndex = 101 }, walk.Account));
					game.Handle(game.Write(new PKTAdventureStop() { AccountSN = walk.Account.AccountSN, StageStopType = Packet.Define.eStageStopType.Succeed }, walk.Account));
				}
				Side(walk, "Button_Guild");
				walk.Click("Group_Attend/Button_RewardInfo");
				Assert.EndsWith("\"Gold 100\"", walk.Line("UI_Popup_GuildAttendance/Panel_Popup/Mask/Grid/item_0/Text_RewardText"));
				walk.Click("UI_Popup_GuildAttendance/Panel_Popup/Button_Confirm");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Guild/Toggle_GuildTab_05")));
				Assert.EndsWith("\"400\"", walk.Line("Panel_Guild_ManageInfo/Text_Guild_PointValue"));
				walk.Click("Panel_Guild_ManageInfo/Button_LevelUp");
				walk.Click("UI_Popup_GuildLevelUp/Panel_Popup/Button_LevelUp");
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Assert.EndsWith("\"Lv. 2\"", walk.Line("Panel_Guild_ManageInfo/Text_Guild_Level"));
				walk.Click("Panel_Guild_ManageInfo/Button_BuffLevelUp");
				walk.Click("UI_Popup_GuildBuffLevelUp/Panel_Popup/Button_Get");
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Assert.EndsWith("\"Lv. 2\"", walk.Line("Panel_Guild_ManageInfo/Text_GuildBuffValue"));
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Guild/Toggle_GuildTab_02")));
				walk.Click("Entry_GuildSkill_1/Item_Skill_01/Button_Plus");
				walk.Click("UI_Popup_GuildSkillLevelUp/Panel_Popup/Button_Get");
				Assert.EndsWith("\"Experience +5%\"", walk.Line("UI_Popup_GuildSkillSuccess/Panel_Popup/Text_SkillNotice"));
				walk.Click("UI_Popup_GuildSkillSuccess/Panel_Popup/Button_Get");
				// After the level up, the buff level up and the skill, 50 of the 400 points are
				// left.
				Assert.EndsWith("\"50\"", walk.Line("Panel_Guild_GuildSkill/Panel_Guild_Info/Text_Guild_PointValue"));
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Guild/Toggle_GuildTab_04")));
				Assert.Equal("", walk.Run("type " + walk.WaitFor("Panel_Guild_History/InputField_Name") + " Hi"));
				walk.Click("Panel_Guild_History/Button_Enter");
				// The post's text is shown in quotes of its own inside the line's quotes.
				walk.WaitFor(line => line.Contains("/Group_History/Content/item_") && line.EndsWith("/Text_History \"\"Hi\"\""), "the post");
			}
		}

		// a guild without a name gets the code's message, and none is made
		[Fact]
		public void AGuildWithAnEmptyNameGetsItsMessage()
		{
			using (var walk = new Walk())
			{
				Side(walk, "Button_Guild");
				walk.Click("Panel_Request/Button_Found");
				// Found is pressed with no name typed.
				walk.Click("UI_Popup_GuildCreate/Panel_GuildCreate/Button_Found");
				walk.WaitFor(line => line.EndsWith("Text_Body \"" + TableManager.inst.GetTxtMessage(20565) + "\""), "the empty name's message");
				// No guild was made, so the serial stays 0.
				Assert.Equal(0, walk.Account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN);
			}
		}
	}
}
