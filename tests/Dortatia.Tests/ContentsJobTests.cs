using System;
using System.Linq;
using Xunit;

namespace Dortatia.Tests
{
	// The dungeon and arena jobs from the lobby, with the start's own commands: the dungeon screen with its locks,
	// a story dungeon's start to its battle scene, the ordeal tower's floor and its enemy in battle, the arena's ranking and battle,
	// a new guild's race on today's castle, and the guild match-up's need of a guild.
	[Collection("Player")]
	public class ContentsJobTests
	{
		const int DungeonPower = 1, ArenaPower = 2, GuildRacePower = 3;

		// the lobby's popups of a new day closed, then the lobby's bottom button
		static void OpenFromLobby(Walk walk, string button)
		{
			ShopJobTests.ClosePopups(walk);
			walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/" + button);
			// the screen's entries take no click while a packet is on its way
			walk.Run("wait 2");
		}

		static int Power(Walk walk, int type)
		{
			return walk.Account.Data.AccountInfoData.StagePowerDataList.DataList[type].StagePowerCount;
		}

		[Fact]
		public void TheDungeonScreenShowsItsLocksAndAStoryDungeonStartsItsBattle()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Dungeon");
				// a new account has passed none of the tutorials that open the dungeons: each entry shows its lock
				string screen = walk.WaitFor(line => line.Contains("UI_Entry_PvpDungeon_05/Group_Locked/Text_Locked"), "the dungeon screen");
				Assert.Equal(5, screen.Split('\n').Count(line => line.Contains("/Group_Locked/Text_Locked \"Level\"")));
				walk.Click("UI_Panel_DungeonMain/Mask_List/Grid/UI_Entry_PvpDungeon_02/Button_Enter");
				Assert.EndsWith("\"Story Dungeon 1\"", walk.Line("UI_Entry_StoryDungeonStage(Clone)/Text_StageTitle"));
				walk.Click("UI_Entry_StoryDungeonStage(Clone)/Button_PopupInfo");
				int power = Power(walk, DungeonPower);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line == "scene WM_01_01", "the story dungeon's stage");
				Assert.Equal(power - 1, Power(walk, DungeonPower));
			}
		}

		[Fact]
		public void TheOrdealTowerFightsItsOpenFloorsEnemy()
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
				Assert.EndsWith("\"Siren\"", walk.Line("UI_Panel_ArenaHUD/Panel_PlayerEnemy/Text_AccountName"));
				Assert.EndsWith("\"" + health + " / " + health + "\"", walk.Line("UI_Panel_ArenaHUD/Panel_PlayerEnemy/Slider_CharacterHP/Text_CharacterHPValue"));
			}
		}

		[Fact]
		public void AnArenaBattleStartsAgainstTheRankedOpponent()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Pvp");
				walk.Click("UI_Panel_PvpMain/Mask_List/Grid/UI_Entry_PvpDungeon_01/Button_Enter");
				Assert.EndsWith("\"Tester\"", walk.Line("UI_Panel_Arena/Panel_RankList/Mask_RankList/Content/item_0/Text_Name"));
				walk.Click("UI_Panel_Arena/Button_Ready");
				Assert.EndsWith("\"Arena 1\"", walk.Line("UI_Panel_StageStart/Panel_Start/Text_StageName"));
				int power = Power(walk, ArenaPower);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				// the only account with a hero is the player's own, so the opponent is its own hero
				Assert.EndsWith("\"Tester\"", walk.Line("UI_Panel_ArenaHUD/Panel_PlayerEnemy/Text_AccountName"));
				Assert.StartsWith("scene WM_01_01", walk.Run("screen"));
				Assert.Equal(power - 1, Power(walk, ArenaPower));
			}
		}

		[Fact]
		public void AGuildRacesTodaysCastle()
		{
			using (var walk = new Walk())
			{
				ShopJobTests.ClosePopups(walk);
				walk.Click("Panel_SideButtonSet/Button_SideMenu");
				walk.Click("Panel_SideButtonSet/Group_Side/Group_Menu/Button_Guild");
				walk.Click("Panel_Request/Button_Found");
				Assert.Equal("", walk.Run("type " + walk.WaitFor("Panel_GuildCreate/InputField_GuildName") + " Knights"));
				walk.Click("Panel_GuildCreate/Button_Overlap");
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				Assert.Equal("", walk.Run("type " + walk.WaitFor("Panel_GuildCreate/InputField_GuildNotice") + " Hello"));
				walk.Click("Mask_MarkList/Grid/UI_Entry_GuildEmblem(Clone)");
				walk.Click("UI_Popup_GuildCreate/Panel_GuildCreate/Button_Found");
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				walk.Click("UI_Panel_TopMenu/Panel_Sub/Button_Back");
				OpenFromLobby(walk, "Button_Pvp");
				walk.Click("UI_Panel_PvpMain/Mask_List/Grid/UI_Entry_PvpDungeon_02/Button_Enter");
				// a castle a weekday, Sunday's first: only today's takes the guild in
				walk.Click("UI_Panel_GuildRace/Panel_Map/Button_Icon_0" + ((int)DateTime.Now.DayOfWeek + 1));
				Assert.EndsWith("\"Tester\"", walk.Line("UI_Panel_GuildRaceDetail/Panel_List/Panel_RankList/Grid_RankList/Content/item_0/Group_CharacterName/Text_UserName"));
				walk.Click("UI_Panel_GuildRaceDetail/Panel_List/Button_Ready");
				Assert.EndsWith("\"Guild Race 1\"", walk.Line("UI_Panel_StageStart/Panel_Start/Text_StageName"));
				int power = Power(walk, GuildRacePower);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line == "scene WM_01_01", "the guild race's stage");
				Assert.Equal(power - 1, Power(walk, GuildRacePower));
			}
		}

		[Fact]
		public void TheGuildMatchUpNeedsAGuild()
		{
			using (var walk = new Walk())
			{
				OpenFromLobby(walk, "Button_Pvp");
				walk.Click("UI_Panel_PvpMain/Mask_List/Grid/UI_Entry_PvpDungeon_03/Button_Enter");
				Assert.EndsWith("\"Need guild\"", walk.Line("UI_Popup_OneButton/Panel_Popup/Text_Body"));
				Assert.DoesNotContain("UI_Panel_GuildMatchUp", walk.Run("screen"));
			}
		}
	}
}
