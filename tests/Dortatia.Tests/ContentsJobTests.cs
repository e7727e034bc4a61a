using System;
using System.IO;
using System.Linq;
using Dortatia.Start;
using UnityEngine;
using Xunit;

namespace Dortatia.Tests
{
	// The dungeon and arena jobs from the lobby, with the start's own commands: the dungeon screen with its locks,
	// a story dungeon, the collecting dungeon and the taboo tower each from its start to its clear and back, the ordeal
	// tower's floor cleared, the next open, the arena's ranking and battle (lost to the player's own copy, won against a
	// weaker player) and its tabs (by plays, friends, hall of fame) and help, a new guild's race on today's castle to
	// its result and reward, a guild match-up against another player's guild to its result, rewards and history, and
	// its need of a guild.
	[Collection("Player")]
	public class ContentsJobTests
	{
		const int DungeonPower = 1, ArenaPower = 2, GuildRacePower = 3, GuildMatchUpPower = 4;

		// the lobby's popups of a new day closed, then the lobby's bottom button
		static void OpenFromLobby(Walk walk, string button)
		{
			ShopJobTests.ClosePopups(walk);
			walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/" + button);
			// the screen's entries take no click while a packet is on its way
			walk.Run("wait 2");
		}

		// the battle's clear: its result shows the exp that the stop's answer gave the character (none in a tower, whose
		// stop answers none), and its stage button brings back the content's screen
		static void ClearedBackTo(Walk walk, string screen, bool givesExp = true)
		{
			walk.WaitFor("UI_Panel_StageResultClear/Panel_Middle/Button_Stage");
			int exp = walk.Account.Data.CharacterDataList[0].CharacterExp;
			Assert.Equal(givesExp, exp > 0);
			walk.WaitFor(line => line.EndsWith("/Group_Exp/Text_ExpValue \"" + exp + "\""), "the exp of the clear");
			walk.Click("UI_Panel_StageResultClear/Panel_Middle/Button_Stage");
			walk.WaitFor(screen);
		}

		// one of the arena's tabs switched, and the answer that it asks for shown
		static void Tab(Walk walk, string toggle)
		{
			Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_Arena/" + toggle)));
			walk.Run("wait 1");
		}

		// the popup of an answer's code, closed
		static void Popup<T>(Walk walk, Packet.Base.IPacket result, T code)
		{
			Assert.EndsWith("\"" + DORTATIA.TableManager.inst.GetTxtSystemMessage(result, code) + "\"", walk.Line("UI_Popup_OneButton/Panel_Popup/Text_Body"));
			walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
		}

		static int Power(Walk walk, int type)
		{
			return walk.Account.Data.AccountInfoData.StagePowerDataList.DataList[type].StagePowerCount;
		}

		// the player founds a guild from the lobby's side menu, and comes back to the lobby
		static void FoundGuild(Walk walk, string name)
		{
			ShopJobTests.ClosePopups(walk);
			walk.Click("Panel_SideButtonSet/Button_SideMenu");
			walk.Click("Panel_SideButtonSet/Group_Side/Group_Menu/Button_Guild");
			walk.Click("Panel_Request/Button_Found");
			Assert.Equal("", walk.Run("type " + walk.WaitFor("Panel_GuildCreate/InputField_GuildName") + " " + name));
			walk.Click("Panel_GuildCreate/Button_Overlap");
			walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
			Assert.Equal("", walk.Run("type " + walk.WaitFor("Panel_GuildCreate/InputField_GuildNotice") + " Hello"));
			walk.Click("Mask_MarkList/Grid/UI_Entry_GuildEmblem(Clone)");
			walk.Click("UI_Popup_GuildCreate/Panel_GuildCreate/Button_Found");
			walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
			walk.Click("UI_Panel_TopMenu/Panel_Sub/Button_Back");
		}

		// another player on the same servers: the start again with a new player folder, signed in as a new guest up to the lobby
		static void SecondPlayer(Walk walk, string nickName)
		{
			string folder = Player.PlayerFolder;
			foreach (GameObject root in Player.Roots)
				UnityEngine.Object.DestroyImmediate(root);
			Directory.Delete(folder, true);
			Player.PlayerFolder = folder;
			// a new device's guest: no guest id kept from the first player
			PlayerPrefs.SetString("Guestid", "");
			Program.Setup(walk.Server.DataRoot, "127.0.0.1:" + walk.Server.Port);
			// the process's bundles and terms are the first player's: the start screen asks only for a sign-in
			walk.Click("UI_Panel_StartMain/Group_Start/Button_Guest");
			Assert.Equal("", walk.Run("type " + walk.WaitFor("UI_Popup_NickNameCreate/Group_NickName/InputField_AcountName") + " " + nickName));
			walk.Click("UI_Popup_NickNameCreate/Group_NickName/Button_Enter");
			walk.Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
			walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
			walk.Click("UI_Panel_CharacterCreate/Panel_CharacterInformation/Button_ConfirmSelect");
			walk.WaitFor(line => line.StartsWith("UI_Canvas_Lobby/") && line.EndsWith(" \"" + nickName + "\""), "the second player's lobby");
		}

		[Fact]
		public void TheDungeonScreenShowsItsLocksAndAStoryDungeonIsCleared()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Dungeon");
				// a new account has passed none of the tutorials that open the dungeons: each entry shows its lock
				string screen = walk.WaitFor(line => line.Contains("UI_Entry_PvpDungeon_05/Group_Locked/Text_Locked"), "the dungeon screen");
				Assert.Equal(5, screen.Split('\n').Count(line => line.Contains("/Group_Locked/Text_Locked \"Unlocks as you progress.\"")));
				walk.Click("UI_Panel_DungeonMain/Mask_List/Grid/UI_Entry_PvpDungeon_02/Button_Enter");
				Assert.EndsWith("\"Story Dungeon 1\"", walk.Line("UI_Entry_StoryDungeonStage(Clone)/Text_StageTitle"));
				walk.Click("UI_Entry_StoryDungeonStage(Clone)/Button_PopupInfo");
				int power = Power(walk, DungeonPower);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line == "scene WM_01_01", "the story dungeon's stage");
				Assert.Equal(power - 1, Power(walk, DungeonPower));
				ClearedBackTo(walk, "UI_Panel_StoryDungeon/Panel_StoryDungeonList/Mask_StoryDungeonList/Scroll_StoryDungeonList/UI_Entry_StoryDungeonStage(Clone)/Text_StageTitle");
			}
		}

		// a story dungeon stage's info shows its recommended skills, and none once the stage has no recommendation
		[Fact]
		public void AStoryDungeonStagesInfoShowsItsRecommendedSkills()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Dungeon");
				walk.Click("UI_Panel_DungeonMain/Mask_List/Grid/UI_Entry_PvpDungeon_02/Button_Enter");
				walk.Click("UI_Entry_StoryDungeonStage(Clone)/Button_StageInfo");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageSkillRank/Panel_Popup/Group_TitleText/Text_StageName \"Story Dungeon 1\""), "the stage's info");
				Assert.EndsWith("\"Strike\"", walk.Line("Group_Skill/Mask_Skill/Grid/UI_Entry_SkillEntity(Clone)/Text_SkillName"));
				walk.Click("UI_Panel_StageSkillRank/Panel_Popup/Button_Close");
				DORTATIA.TableManager.inst.STAGE_RECOMMEND_SKILL_INFO.GetDataAll().Remove(2011);
				walk.Click("UI_Entry_StoryDungeonStage(Clone)/Button_StageInfo");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageSkillRank/Panel_Popup/Group_TitleText/Text_StageName \"Story Dungeon 1\""), "the stage's info");
				Assert.DoesNotContain("Group_Skill/Mask_Skill/Grid/UI_Entry_SkillEntity", walk.Run("screen"));
			}
		}

		[Fact]
		public void TheCollectingDungeonClearsTodaysStage()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Dungeon");
				walk.Click("UI_Panel_DungeonMain/Mask_List/Grid/UI_Entry_PvpDungeon_04/Button_Enter");
				// today's tab is the one on, with the easy difficulty
				Assert.EndsWith("on", walk.Line("ToggleGroup_DailyTab/Toggle_" + DateTime.Now.DayOfWeek));
				Assert.EndsWith("on", walk.Line("ToggleGroup_Diffuculty/Toggle_Easy"));
				walk.Click("UI_Entry_CollectingDungeonStage(Clone)/Button_Start");
				Assert.EndsWith("\"Collecting Dungeon 1\"", walk.Line("UI_Panel_StageStart/Panel_Start/Text_StageName"));
				int power = Power(walk, DungeonPower);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line == "scene WM_01_01", "the collecting dungeon's stage");
				Assert.Equal(power - 1, Power(walk, DungeonPower));
				ClearedBackTo(walk, "UI_Panel_CollectingDungeon/Panel_List/Mask_DailyDungeonList/Grid/UI_Entry_CollectingDungeonStage(Clone)/Button_Start");
			}
		}

		[Fact]
		public void TheTabooTowerClearsItsOnlyFloor()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Dungeon");
				walk.Click("UI_Panel_DungeonMain/Mask_List/Grid/UI_Entry_PvpDungeon_03/Button_Enter");
				Assert.EndsWith("\"Taboo Tower 1\"", walk.Line("UI_Panel_TabooTower/Panel_TabooTowerInfo/Text_Stage"));
				walk.Click("UI_Panel_TabooTower/Panel_TabooTowerInfo/Button_Enter");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				ClearedBackTo(walk, "UI_Panel_TabooTower/Panel_TabooTowerInfo/Text_Stage");
				// the last floor cleared, the tower has none left to enter, on the screen and in the account
				Assert.EndsWith("\"\"", walk.Line("UI_Panel_TabooTower/Panel_TabooTowerInfo/Text_Stage"));
				Assert.Equal(0, walk.Account.Data.CharacterDataList[0].StageClearOpenDataMap.DataMap["2"].ClearOpenStageIndex);
				Assert.DoesNotContain("Panel_TabooTowerInfo/Button_Enter", walk.Run("screen"));
			}
		}

		[Fact]
		public void TheOrdealTowerClearsItsOpenFloorAndOpensTheNext()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Dungeon");
				walk.Click("UI_Panel_DungeonMain/Mask_List/Grid/UI_Entry_PvpDungeon_05/Button_Enter");
				// the floor that the character's clear-open data names, with its enemy from the dungeon enemy table
				Assert.EndsWith("\"Siren\"", walk.Line("UI_Panel_ExamTower/Panel_Info/Group_CharacterInfo/Group_EnemyText/Text_CharacterName"));
				string health = walk.Line("UI_Panel_ExamTower/Panel_Info/Group_CharacterInfo/Text_LifeValue").Split('"')[1];
				walk.Click("UI_Panel_ExamTower/Panel_Info/Button_Start");
				Assert.EndsWith("\"Ordeal Tower 1\"", walk.Line("UI_Panel_StageStart/Panel_Start/Text_StageName"));
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				// the arena's battle, against that enemy with the health that the tower screen showed
				Assert.EndsWith("\"Siren\"", walk.Line("UI_Panel_ArenaBegin/Panel_ArenaStart/Panel_ArenaProfile/Panel_ProfileEnemy/Text_AccountName"));
				Assert.EndsWith("\"" + health + " / " + health + "\"", walk.Line("UI_Panel_ArenaHUD/Panel_PlayerEnemy/Slider_CharacterHP/Text_CharacterHPValue"));
				// the fight's time runs down from the stage's play time
				walk.WaitFor(line => line.Contains("UI_Panel_ArenaHUD/Panel_Top/Panel_Time/Text_Time \"02:5"), "the fight's time running down");
				// the floor's enemy is won, and the stop's answer opens the floor that its stage row names, which the
				// tower shows when it is entered again from the dungeon screen
				ClearedBackTo(walk, "UI_Panel_ExamTower/Panel_Info/Button_Start", false);
				walk.Click("UI_Panel_TopMenu/Panel_Sub/Button_Back");
				walk.Click("UI_Panel_DungeonMain/Mask_List/Grid/UI_Entry_PvpDungeon_05/Button_Enter");
				Assert.EndsWith("\"Ordeal Tower 2\"", walk.Line("UI_Panel_ExamTower/Panel_Info/Text_StageName"));
			}
		}

		[Fact]
		public void AnArenaBattleEndsInItsResultAndTheArenaShowsItsRewards()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Pvp");
				walk.Click("UI_Panel_PvpMain/Mask_List/Grid/UI_Entry_PvpDungeon_01/Button_Enter");
				Assert.EndsWith("\"Tester\"", walk.Line("UI_Panel_Arena/Panel_RankList/Mask_RankList/Content/item_0/Text_Name"));
				// a player without friends gets its message, over a list of the player alone
				Tab(walk, "ToggleGroup_Arena/Toggle_Friend");
				Assert.DoesNotContain("Content/item_1/", walk.Run("screen"));
				Popup(walk, new Packet.PKTArenaFriendRankListResult(), Packet.PKTArenaFriendRankListResult.eResultCode.EMPTY_FRIEND_LIST);
				walk.Click("UI_Panel_Arena/Button_Ready");
				Assert.EndsWith("\"Arena 1\"", walk.Line("UI_Panel_StageStart/Panel_Start/Text_StageName"));
				int power = Power(walk, ArenaPower);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				// the only account with a hero is the player's own, so the opponent is its own hero
				Assert.EndsWith("\"Tester\"", walk.Line("UI_Panel_ArenaBegin/Panel_ArenaStart/Panel_ArenaProfile/Panel_ProfileEnemy/Text_AccountName"));
				Assert.StartsWith("scene WM_01_01", walk.Run("screen"));
				Assert.Equal(power - 1, Power(walk, ArenaPower));
				// the fight comes after the intro, and its result (a mirror fight goes either way) stays up with the arena's score
				string score = walk.WaitFor(line => line.Contains("/UI_Panel_ArenaResult") && line.Contains("/Group_Score/Text_TotalScoreValue \"1,0"), "the arena's result with the player's score", 120)
					.Split('\n').First(line => line.Contains("/Group_Score/Text_TotalScoreValue"));
				walk.Run("wait 5");
				Assert.Contains(score, walk.Run("screen"));
				walk.Click("/Panel_Left/Button_Arena");
				// the season's reward that the player's first place earns, claimed once: its mail and its confirmation
				walk.Click("UI_Panel_Arena/Panel_MyInfo/Button_WinReward");
				Assert.EndsWith("\"<color=#ffa500ff>1st</color>\"", walk.Line("UI_Popup_RewardConfirm/Panel_Popup/Image_Item/Text_Item"));
				Assert.Contains(walk.Account.MailDataList.DataList, mail => mail.MailIndex == 7);
				walk.Click("UI_Popup_RewardConfirm/Panel_Popup/Button_Confirm");
				Assert.EndsWith("disabled", walk.Line("UI_Panel_Arena/Panel_MyInfo/Button_WinReward"));
				// the rewards' popup: the ranks' rewards, the plays', then closed
				walk.Click("UI_Panel_Arena/Panel_MyInfo/Button_RewardNotice");
				Assert.EndsWith("\"1st\"", walk.Line("UI_Popup_ArenaReward/Panel_Popup/Mask_List/Grid/item_0/Text_Rank"));
				walk.Click("UI_Popup_ArenaReward/Panel_Popup/Button_PlayRank");
				Assert.EndsWith("\"10 plays\"", walk.Line("UI_Popup_ArenaReward/Panel_Popup/Mask_List/Grid/item_0/Text_Rank"));
				walk.Click("UI_Popup_ArenaReward/Panel_Popup/Button_Close");
				Assert.DoesNotContain("UI_Popup_ArenaReward", walk.Run("screen"));
			}
		}

		[Fact]
		public void AnArenaBattleAgainstAWeakerPlayerIsWonAndRaisesTheScore()
		{
			using (var walk = new Walk("Rival"))
			{
				// the other player takes two skills out of the deck, so the hero's opponent is the weaker
				LobbyJobTests.CloseFirstPopups(walk);
				walk.Click("Panel_BottomButtonSet/Button_Hero");
				foreach (string skill in new[] { "Strike", "Whirl" })
				{
					walk.Run("wait 1");
					string name = walk.WaitFor(line => line.Contains("/UI_Entry_SkillEntity(Reuse)_") && line.EndsWith("/Text_SkillName \"" + skill + "\""), skill).Split('\n').First(line => line.EndsWith("/Text_SkillName \"" + skill + "\""));
					walk.Click(name.Substring(0, name.LastIndexOf('/')) + "/Button");
					walk.Run("wait 1");
					walk.Click("UI_Panel_SkillDetail/Panel_SkillCardInfo/Panel_Bottom/Button_SkillRelease");
				}
				var rival = walk.Account;
				SecondPlayer(walk, "Tester");
				// the two players are friends
				walk.Server.Game.Handle(walk.Server.Game.Write(new Packet.PKTFriendRequest() { AccountSN = rival.AccountSN, FriendAccountSN = walk.Account.AccountSN }, rival));
				walk.Server.Game.Handle(walk.Server.Game.Write(new Packet.PKTFriendAccept() { AccountSN = walk.Account.AccountSN, FriendAccountSN = rival.AccountSN }, walk.Account));
				OpenFromLobby(walk, "Button_Pvp");
				walk.Click("UI_Panel_PvpMain/Mask_List/Grid/UI_Entry_PvpDungeon_01/Button_Enter");
				walk.Click("UI_Panel_Arena/Button_Ready");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				Assert.EndsWith("\"Rival\"", walk.Line("UI_Panel_ArenaBegin/Panel_ArenaStart/Panel_ArenaProfile/Panel_ProfileEnemy/Text_AccountName"));
				walk.WaitFor(line => line.EndsWith("/UI_Panel_ArenaResultWin/Panel_Left/Group_Score/Text_TotalScoreValue \"1,010 (+10)\""), "the arena's win", 120);
				walk.Click("UI_Panel_ArenaResultWin/Panel_Left/Button_Arena");
				Assert.EndsWith("\"1,010\"", walk.Line("UI_Panel_Arena/Panel_MyInfo/Text_MyScoreValue"));
				Assert.EndsWith("\"1\"", walk.Line("UI_Panel_Arena/Panel_MyInfo/Text_WinValue"));
				// the ranking by plays, the friends', each with the player first, then the hall of fame: no last season
				// yet, and this season's of the player alone, who fought
				Tab(walk, "Panel_RankList/Group_Battle/Button_Successive");
				walk.WaitFor(line => line.EndsWith("Content/item_1/Text_Score \"0" + DORTATIA.TableManager.inst.GetTxtMessage(20253) + "\""), "the ranking by plays");
				Tab(walk, "ToggleGroup_Arena/Toggle_Friend");
				Assert.EndsWith("\"1,010" + DORTATIA.TableManager.inst.GetTxtMessage(20267) + "\"", walk.Line("Content/item_0/Text_Score"));
				Assert.EndsWith("\"Rival\"", walk.Line("Content/item_1/Text_Name"));
				Tab(walk, "ToggleGroup_Arena/Toggle_Honor");
				Popup(walk, new Packet.PKTArenaHOFPreviousSeasonListResult(), Packet.PKTArenaHOFPreviousSeasonListResult.eResultCode.CANNOT_FIND_PREV_SEASON_HIGH_RANKER_LIST);
				Tab(walk, "Panel_RankList/Group_HOF/Button_HOF");
				Assert.EndsWith("\"1 " + DORTATIA.TableManager.inst.GetTxtMessage(20854) + "\"", walk.Line("Content/item_0/Text_RankValue"));
				Assert.DoesNotContain("Content/item_1/", walk.Run("screen"));
				// back on the ranking, by plays as it was left, and the arena's help
				Tab(walk, "ToggleGroup_Arena/Toggle_Rank");
				Assert.EndsWith("on", walk.Line("Group_Battle/Button_Successive"));
				walk.Click("UI_Panel_Arena/Panel_MyInfo/Button_PopupInfo");
				walk.WaitFor("UI_Panel_HelpMain/Panel_Help/Group_List/Mask/Grid/Tab_Master_Hero");
			}
		}

		[Fact]
		public void AGuildRacesTodaysCastle()
		{
			using (var walk = new Walk())
			{
				FoundGuild(walk, "Knights");
				OpenFromLobby(walk, "Button_Pvp");
				walk.Click("UI_Panel_PvpMain/Mask_List/Grid/UI_Entry_PvpDungeon_02/Button_Enter");
				// a castle a weekday, Sunday's first: only today's takes the guild in
				walk.Click("UI_Panel_GuildRace/Panel_Map/Button_Icon_0" + ((int)DateTime.Now.DayOfWeek + 1));
				Assert.EndsWith("\"Tester\"", walk.Line("UI_Panel_GuildRaceDetail/Panel_List/Panel_RankList/Grid_RankList/Content/item_0/Group_CharacterName/Text_UserName"));
				// the guilds' ranking tab
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Menu/Toggle_Rank")));
				Assert.EndsWith("\"Knights\"", walk.Line("Grid_RankList/Content/item_0/Text_Name"));
				walk.Click("UI_Panel_GuildRaceDetail/Panel_List/Button_Ready");
				Assert.EndsWith("\"Guild Race 1\"", walk.Line("UI_Panel_StageStart/Panel_Start/Text_StageName"));
				int power = Power(walk, GuildRacePower);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line == "scene WM_01_01", "the guild race's stage");
				Assert.Equal(power - 1, Power(walk, GuildRacePower));
				// the race runs out its time on the hero's hits, and its score goes to the player's and the guild's
				string score = walk.WaitFor(line => line.Contains("/UI_Panel_GuildRaceResult/Image_MyScore/Text_MyScoreValue"), "the guild race's result", 400)
					.Split('\n').First(line => line.Contains("/Text_MyScoreValue")).Split('"')[1];
				walk.Click("UI_Panel_GuildRaceResult/Button_GuildRace");
				walk.Click("UI_Panel_GuildRace/Panel_Map/Button_Icon_0" + ((int)DateTime.Now.DayOfWeek + 1));
				Func<string, string> digits = text => new string(text.Where(char.IsDigit).ToArray());
				// the boss's million points last the race: a recast attack buff only refreshes the running one
				Assert.True(long.Parse(digits(score)) < 1000000, score);
				Assert.Equal(digits(score), digits(walk.Line("Panel_Info/Text_MyPointValue").Split('"')[1]));
				// the member's race, in the guild's members
				Assert.Equal(digits(score), digits(walk.Line("Content/item_0/Text_Score").Split('"')[1]));
				Assert.EndsWith("\"1" + DORTATIA.TableManager.inst.GetTxtMessage(25279) + "\"", walk.Line("Content/item_0/Text_JoinPointValue"));
				// the reward of the guild's grade, once: its popup has the grade's reward, and the button goes off
				string grade = walk.Line("Panel_Info/Button_Reward/Text_Guild").Split('"')[1];
				walk.Click("Panel_Info/Button_Reward");
				Assert.EndsWith("\"" + grade + "\"", walk.Line("UI_Popup_PvpRewardResult/Panel_Popup/Text_Title"));
				walk.Click("UI_Popup_PvpRewardResult/Panel_Popup/Button_Confirm");
				walk.WaitFor("Panel_Info/Button_Reward_Off/Text_Guild");
				walk.Click("Panel_Info/Button_RewardNotice");
				Assert.EndsWith("\"Grade D reward\"", walk.Line("UI_Popup_GuildRaceReward/Panel_Popup/Mask/Content/item_4/Text_ItemName"));
			}
		}

		[Fact]
		public void AGuildMatchUpFightsAMemberOfTheOtherGuild()
		{
			using (var walk = new Walk("Rival"))
			{
				FoundGuild(walk, "Rivals");
				SecondPlayer(walk, "Tester");
				FoundGuild(walk, "Knights");
				OpenFromLobby(walk, "Button_Pvp");
				walk.Click("UI_Panel_PvpMain/Mask_List/Grid/UI_Entry_PvpDungeon_03/Button_Enter");
				Assert.EndsWith("\"Tester\"", walk.Line("UI_Panel_GuildMatchUp/Panel_GuildMatchUp/Group_List/Content/item_0/Group_Name/Text_Name"));
				walk.Click("UI_Panel_GuildMatchUp/Panel_GuildMatchUp/Button_Ready");
				// the player's guild against the other guild, whose member is the opponent to pick
				Assert.EndsWith("\"Knights\"", walk.Line("UI_Panel_GuildMatchUpSelect/Panel_List/Group_1/Text_GuildName"));
				Assert.EndsWith("\"Rivals\"", walk.Line("UI_Panel_GuildMatchUpSelect/Panel_List/Group_2/Text_GuildName"));
				Assert.EndsWith("\"Rival\"", walk.Line("Group_List/Content/item_0/Group_Name/Text_Name"));
				walk.Click("Group_List/Content/item_0/Button_Battle");
				Assert.EndsWith("\"Rival\"", walk.Line("UI_Panel_GuildMatchUpStart/Panel_Start/Group_Enemy/Group_Name/Text_Name"));
				int power = Power(walk, GuildMatchUpPower);
				walk.Click("UI_Panel_GuildMatchUpStart/Panel_Start/Button_Start");
				Assert.EndsWith("\"Rival\"", walk.Line("UI_Panel_ArenaBegin/Panel_ArenaStart/Panel_ArenaProfile/Panel_ProfileEnemy/Text_AccountName"));
				Assert.Equal(power - 1, Power(walk, GuildMatchUpPower));
				// after the fight, back to the match-up: its rewards, then the day's history holds the fight, the player attacking
				walk.WaitFor(line => line.Contains("/UI_Panel_ArenaResult") && line.Contains("/Panel_Left/Button_Arena "), "the match-up's result", 120);
				// the honour that the fight gave, which heads the guild's season ranking
				walk.WaitFor(line => line.Contains("/Group_Point/Text_AddScoreValue \"+"), "the honour gained");
				int honor = int.Parse(walk.Line("/Group_Point/Text_AddScoreValue").Split('"')[1]);
				walk.Click("/Panel_Left/Button_Arena");
				Assert.True(honor > 0);
				Assert.EndsWith("\"" + honor + "\"", walk.Line("UI_Panel_GuildMatchUp/Panel_GuildMatchUp/Group_List/Content/item_0/Text_GetHonorValue"));
				walk.Click("UI_Panel_GuildMatchUp/Panel_GuildMatchUp/Button_RewardNotice");
				Assert.EndsWith("\"Win reward\"", walk.Line("UI_Popup_GuildMatchUpReward/Panel_Popup/Group_Day/Group_Victory/Grid/Slot_01/Text_Info"));
				// the season's rewards: the ranks', then the honour's
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_Main/Toggle_Friend")));
				Assert.EndsWith("\"1st\"", walk.Line("Group_Reward_List/Mask/Content/item_0/Text_Rank"));
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_List/Toggle_Honor")));
				Assert.EndsWith("\"Honor 100\"", walk.Line("Group_Reward_List/Mask/Content/item_0/Text_Point"));
				walk.Click("UI_Popup_GuildMatchUpReward/Panel_Popup/Button_Close");
				walk.Click("UI_Panel_GuildMatchUp/Panel_GuildMatchUp/Button_Ready");
				Assert.EndsWith("\"" + honor + "\"", walk.Line("UI_Panel_GuildMatchUpSelect/Panel_List/Group_1/Text_GuildHonorValue"));
				// the opponent has a fight less left today
				Assert.StartsWith("3 ", walk.Line("Group_List/Content/item_0/Text_AcountValue").Split('"')[1]);
				walk.Click("UI_Panel_GuildMatchUpSelect/Panel_List/Button_History");
				Assert.EndsWith("\"Tester\"", walk.Line("UI_Popup_GuildMatchHistory/Panel_Popup/Group_List/Mask/Content/item_0/Group_1/Group_Name/Text_Name"));
				Assert.EndsWith("\"Rival\"", walk.Line("Group_List/Mask/Content/item_0/Group_2/Group_Name/Text_Name"));
			}
		}

		[Fact]
		public void TheGuildMatchUpNeedsAGuild()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Pvp");
				walk.Click("UI_Panel_PvpMain/Mask_List/Grid/UI_Entry_PvpDungeon_03/Button_Enter");
				Assert.EndsWith("\"Join a guild to take part in the guild match-up.\"", walk.Line("UI_Popup_OneButton/Panel_Popup/Text_Body"));
				Assert.DoesNotContain("UI_Panel_GuildMatchUp", walk.Run("screen"));
			}
		}
	}
}
