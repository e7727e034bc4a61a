using System;
using System.Linq;
using DORTATIA;
using Xunit;

namespace Dortatia.Tests
{
	// The stage jobs from the lobby, with the start's own commands: the adventure screen, a stage's start to its
	// battle scene, the start's shortage message, giving up a battle back to the lobby, a fight to its clear result,
	// a skill's cool time and buff, and a death with its revival or defeat.
	[Collection("Player")]
	public class StageJobTests
	{
		// the lobby's popups of a new day closed and the adventure screen opened
		static void OpenAdventure(Walk walk)
		{
			for (string close; (close = walk.Run("screen").Split('\n').Select(line => line.Split(' ')[0]).FirstOrDefault(path => path.Contains("/Layer_Popup/") && path.EndsWith("/Button_Close"))) != null; walk.Run("wait 1"))
				walk.Run("click " + close);
			walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Adventure");
			Assert.EndsWith("\"Border Forest\"", walk.Line("UI_Panel_AdventureMain/Panel_StageList/Text_Name"));
			Assert.EndsWith("\"Stage 1\"", walk.Line("UI_Entry_AdventureStage(Clone)_001/Text_StageTitle"));
		}

		// the first stage's start panel
		static string OpenFirstStage(Walk walk)
		{
			OpenAdventure(walk);
			walk.Click("UI_Entry_AdventureStage(Clone)_001/Button_PopupInfo");
			return walk.Line("UI_Panel_StageStart/Panel_Start/Text_StageName");
		}

		[Fact]
		public void AStageOfTheAdventureScreenStartsItsBattle()
		{
			using (var walk = new Walk())
			{
				Assert.EndsWith("\"Stage 1\"", OpenFirstStage(walk));
				int power = walk.Account.Data.AccountInfoData.StagePowerDataList.DataList[0].StagePowerCount;
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				string battle = walk.WaitFor(line => line.Contains("UI_Panel_StageHUD/Panel_SkillBtn/Button_0 "), "the stage's HUD");
				Assert.StartsWith("scene WM_01_01", battle);
				Assert.Contains("UI_Panel_StageHUD/Panel_Player/Slider_CharacterHP/Text_CharacterHPValue \"", battle);
				Assert.Contains(" / 500\"", battle);
				Assert.Equal(power - 1, walk.Account.Data.AccountInfoData.StagePowerDataList.DataList[0].StagePowerCount);
			}
		}

		[Fact]
		public void AStoryChapterShowsItsCutSceneAndReturnsToTheAdventure()
		{
			using (var walk = new Walk())
			{
				OpenAdventure(walk);
				walk.Click("UI_Entry_AdventureStory(Clone)_001/Group_Story/Button");
				Assert.EndsWith("\"The Border\"", walk.Line("Group_StoryTextTitle/Text_Title"));
				// the chapter's reward is claimed first, then its story opens
				walk.Click("UI_Panel_AdventureMain/Panel_StoryInfo/Group_Story/Button_Reward");
				walk.Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
				walk.Click("UI_Panel_AdventureMain/Panel_StoryInfo/Group_Story/Button_Story");
				Assert.True(walk.Account.Data.StoryGridDataMap.Values.Single().ReceivedReward);
				walk.Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
				Assert.EndsWith("\"The journey begins at the border forest.\"", walk.Line("UI_Panel_CutScene/Panel_Text/Text_Body"));
				// the book holds the chapter's pages: Next turns to the second
				walk.Click("UI_Panel_CutScene/Button_Next");
				walk.Run("wait 1");
				Assert.DoesNotContain("UI_Popup_OneButton", walk.Run("screen"));
				Assert.Equal(2f, WorldManager.inst.CanvasCutScene.NodeCutSceneBook.MegaBook.page);
				walk.Click("UI_Panel_CutScene/Button_Exit");
				Assert.StartsWith("scene WM_Lobby", walk.WaitFor(line => line.EndsWith("UI_Panel_AdventureMain/Panel_StageList/Text_Name \"Border Forest\""), "the adventure screen"));
			}
		}

		// the Next button walks the zones of each difficulty (Easy 1-6, Normal 1-6, Hard 1-6, then Zone07's Normal and
		// Hard), each with its name and its stage, locked to a new player; Easy from Zone07 goes back to Zone06
		[Fact]
		public void TheZoneButtonWalksEveryZoneToTheLast()
		{
			using (var walk = new Walk())
			{
				OpenAdventure(walk);
				string[] names = { "Deep Forest", "Misty Valley", "Old Ruins", "Ashen Plains", "Fire Peak", "Border Forest" };
				foreach (string zone in names.Concat(names).Concat(names.Take(5)).Concat(new[] { "Dark Keep", "Dark Keep" }))
				{
					walk.Click("UI_Panel_AdventureMain/Button_Next");
					Assert.EndsWith("\"" + zone + "\"", walk.Line("UI_Panel_AdventureMain/Panel_StageList/Text_Name"));
				}
				Assert.EndsWith("on", walk.Line("Toggle_Hard"));
				Assert.EndsWith("disabled", walk.Line("UI_Panel_AdventureMain/Button_Next"));
				Assert.EndsWith("[image]", walk.Line("UI_Entry_AdventureStage(Clone)_001/Panel_Lock"));
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("Toggle_Easy")));
				Assert.EndsWith("\"Fire Peak\"", walk.Line("UI_Panel_AdventureMain/Panel_StageList/Text_Name"));
			}
		}

		// the start panel's reward row and its detail with the recommended skills; once the stage's plays are spent, a start
		// is the cash re-challenge of the check popup
		[Fact]
		public void TheStageStartShowsItsRewardsDetailAndReChallenge()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				Assert.EndsWith("\"Gold\"", walk.Line("Group_Reward/Grid/UI_Entry_StageStartReward(Clone)/Text"));
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Detail");
				Assert.EndsWith("\"Stage 1\"", walk.Line("UI_Popup_StageStartDetail/Panel_Popup/Text_Title"));
				Assert.EndsWith("Icon_Skill_10101", walk.Line("Mask_Skill/Grid/UI_Entry_SkillSlot(Clone)/Image_SkillIllust"));
				walk.Click("UI_Popup_StageStartDetail/Panel_Popup/Button_Close");
				// a stage without recommended skills shows none, not the last stage's
				TableManager.inst.STAGE_RECOMMEND_SKILL_INFO.GetDataAll().Remove(101);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Detail");
				walk.WaitFor("UI_Popup_StageStartDetail/Panel_Popup/Text_Title");
				Assert.DoesNotContain("Mask_Skill/Grid/UI_Entry_SkillSlot", walk.Run("screen"));
				walk.Click("UI_Popup_StageStartDetail/Panel_Popup/Button_Close");
				StageInfoData stage = TableManager.inst.GetStageInfoData(101);
				stage.RePlay_Price = 10;
				stage.RePlay_Count = 3;
				DataManager.inst.StageConstraintData.DataMap["0"] = new Packet.Data.StageConstraintData();
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				Assert.EndsWith("\"10\"", walk.Line("UI_Popup_StageStartCheck/Panel_Popup/Button_Confirm/Text_Cost"));
			}
		}

		[Fact]
		public void AStartWithoutPowerGetsItsMessage()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Account.Data.AccountInfoData.StagePowerDataList.DataList[0].StagePowerCount = 0;
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				Assert.Contains("Not enough adventure power.", walk.Line("UI_Popup_OneButton/Panel_Popup/Text_Body"));
				Assert.StartsWith("scene WM_Lobby", walk.Run("screen"));
			}
		}

		[Fact]
		public void GivingUpABattleGoesBackToTheLobby()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				// a Slime's kill gives exp in the battle, which the given-up stage takes back
				Assert.True(UnityEngine.Player.RunUntil(() => DataManager.inst.CharacterExp > 0, 60f));
				walk.Click("UI_Panel_StageHUD/Panel_RT/Button_Setting");
				walk.Click("UI_Popup_StagePause/Panel_Popup/Button_Lobby");
				walk.Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
				Assert.StartsWith("scene WM_Lobby", walk.WaitFor(line => line.EndsWith("UI_Panel_LobbyMain/Text_CharacterName \"Tester\""), "the lobby"));
				Assert.EndsWith("\"0%\"", walk.Line("UI_Panel_LobbyMain/Slider_Exp/Slider_ExpStringValue"));
			}
		}

		// a real fight: the hero's auto battle hits the wave's Slimes (200 HP each) down with its attacks' damage
		// spell, the stage controller stops the cleared stage, and the clear result shows the exp and gold gained
		// and the clear reward; then the way back to the lobby
		[Fact]
		public void AClearShowsItsResultAndGoesBackToTheLobby()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				Assert.EndsWith("\"60\"", walk.Line("UI_Panel_StageResultClear/Panel_Left/Group_Exp/Text_ExpValue"));
				Assert.EndsWith("\"100\\nGold\"", walk.Line("Group_RewardEtc/Text_Reward"));
				// the level bar starts from the level before the stage
				Assert.Contains("Group_Level/Text_LevelVelue \"1\"", walk.WaitFor(line => line.Contains("Group_Level/Slider_Progress/Text_Exp") && !line.EndsWith("\"0%\""), "the level bar"));
				Assert.Equal(Packet.Define.eStageStopType.Succeed, walk.Account.Data.StageDataMap.DataMap["101"].StageStopType);
				// the clear counts for the daily mission of stage clears (MissionInfo_Daily 1)
				Assert.Equal(1, walk.Account.Load.MissionDataList.Find(mission => mission.MissionIndex == 1).Value);
				walk.Click("UI_Panel_StageResultClear/Panel_Middle/Button_Main");
				Assert.StartsWith("scene WM_Lobby", walk.WaitFor(line => line.EndsWith("UI_Panel_LobbyMain/Text_CharacterName \"Tester\""), "the lobby"));
				// the spent power's refill period runs on: no point comes back before it ends, and after it (in the game's
				// time, which the servers' refill follows) the next start spends the refilled point
				Assert.EndsWith("\"29\"", walk.Line("Panel_Main/Panel_GoodsAdventurePower/Text_Value"));
				walk.Run("wait 600");
				walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Adventure");
				walk.Click("UI_Entry_AdventureStage(Clone)_001/Button_PopupInfo");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageStart/Panel_Start/Text_StageName \"Stage 1\""), "the stage's start panel");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor("UI_Panel_StageHUD/Panel_RT/Button_Setting");
				Assert.Equal(29, walk.Account.Data.AccountInfoData.StagePowerDataList.DataList[0].StagePowerCount);
			}
		}

		// the third stage's waves (PlacementInfo_03): the first field's first spawn group, two Slimes one after the other,
		// then its second group's Slime a second (its Start_Delay) after the first group is down, then the hero walks
		// on to the second battle field, whose Slime King's fall clears the stage
		[Fact]
		public void AStagesWavesComeOneAfterAnother()
		{
			using (var walk = new Walk())
			{
				foreach (var open in new[] { walk.Account.Data.CharacterDataList[0].StageClearOpenDataMap.DataMap["0"], DataManager.inst.CHARACTER_DATA.StageClearOpenDataMap.DataMap["0"] })
					open.ClearOpenStageIndex = 103;
				OpenAdventure(walk);
				walk.Click("UI_Entry_AdventureStage(Clone)_003/Button_PopupInfo");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				// the stage's target, the Slime King, comes in with its boss intro
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageBoss/Text_BossName \"Slime King\""), "the boss intro");
				walk.WaitFor("UI_Panel_StageResultClear/Panel_Middle/Button_Main");
				GamePlayTraceClusterInfo trace = GamePlayTraceManager.inst.GetCurrentTraceClusterInfo();
				var spawns = trace.Get_Target_GamePlay(GAMEPLAY_KIND.MON_SPAWN).OrderBy(t => t.fTime).ToList();
				var deaths = trace.Get_Target_GamePlay(GAMEPLAY_KIND.MON_DEATH).OrderBy(t => t.fTime).ToList();
				Assert.Equal(new[] { "1/1 1001", "1/1 1001", "1/2 1001", "2/1 1002" }, spawns.Select(t => t.U_Index_2nd + "/" + t.U_Index_3rd + " " + t.U_Index));
				Assert.InRange(spawns[2].fTime - deaths[1].fTime, 1f, 2f);
				Assert.True(spawns[3].fTime > deaths[2].fTime);
				Assert.Equal(Packet.Define.eStageStopType.Succeed, walk.Account.Data.StageDataMap.DataMap["103"].StageStopType);
			}
		}

		// the second stage, opened by the first's clear, holds a boss wave: the boss AI fights, the HUD's boss panel
		// shows the hero's boss target, and its kill clears the stage
		[Fact]
		public void ABossStageShowsItsBossAndClears()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.Click("UI_Panel_StageResultClear/Panel_Middle/Button_Main");
				walk.WaitFor(line => line.EndsWith("UI_Panel_LobbyMain/Text_CharacterName \"Tester\""), "the lobby");
				walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Adventure");
				walk.WaitFor(line => line.EndsWith("Panel_StageList/Text_Name \"Border Forest\""), "the adventure screen");
				walk.Click("UI_Entry_AdventureStage(Clone)_002/Button_PopupInfo");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageStart/Panel_Start/Text_StageName \"Stage 2\""), "the second stage");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				string boss = walk.WaitFor(line => line.EndsWith("Panel_BossMonsterInfo/Text_MonsterName \"Lv. 2 Slime King\""), "the boss panel");
				Assert.Contains("Panel_BossMonsterInfo/Slider_Level/Text_MonsterHP \"", boss);
				Assert.Contains(" / 400\"", boss);
				Assert.Equal(OBJECT_KIND.MON_BOSS, GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>().TARGET.GetComponent<BaseObject>().OBJECTKIND);
				walk.WaitFor("UI_Panel_StageResultClear/Panel_Middle/Button_Main");
				Assert.Equal(Packet.Define.eStageStopType.Succeed, walk.Account.Data.StageDataMap.DataMap["102"].StageStopType);
			}
		}

		// a stage started with a friend's help: another player's request accepted from the friend list, the friend
		// (a Siren) picked on the stage's start panel, kept through the detail's skill spec, and the server's answer of
		// the friend's decks brings the friend along (a waiting coop object); a friend never called is not spent by a
		// given-up stage; the HUD's friend button calls the friend in as the fighting hero and starts its cool time, and
		// with auto skill off the friend's normal attacks clear the wave before its time runs out; the called friend is
		// refused for the day
		[Fact]
		public void AFriendsHelpBringsTheFriendIntoTheStage()
		{
			using (var walk = new Walk())
			{
				var game = walk.Server.Game;
				game.Handle(game.Write(new Packet.PKTCryptoKeyCreate() { PlatformType = Packet.DataType.ePlatformType.Guest, AccountId = "Friend" }, null));
				var friend = Enumerable.Range(1, 10).Select(i => game.FindAccount(walk.Account.AccountSN + i)).First(a => a != null && a.AccountId == "Friend");
				game.Handle(game.Write(new Packet.PKTNickNameCreate() { AccountSN = friend.AccountSN, NickName = "Friend" }, friend));
				game.Handle(game.Write(new Packet.PKTCharacterCreate() { AccountSN = friend.AccountSN, CharacterIndex = DataManager.inst.GetCharacterIndex(eCharacterType.Siren), CostumeIndex = 2000 }, friend));
				game.Handle(game.Write(new Packet.PKTFriendRequest() { AccountSN = friend.AccountSN, FriendAccountSN = walk.Account.AccountSN }, friend));
				ShopJobTests.ClosePopups(walk);
				walk.Click("Panel_SideButtonSet/Button_SideMenu");
				walk.Click("Panel_SideButtonSet/Group_Side/Group_Menu/Button_Friends");
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("ToggleGroup_FriendTab/Toggle_FriendTab_03")));
				string row = walk.WaitFor(line => line.Contains("Panel_Friend_Accept/") && line.EndsWith(" \"Friend\""), "the request").Split('\n').First(line => line.EndsWith(" \"Friend\"")).Split(' ')[0];
				Assert.Equal("", walk.Run("click " + row.Substring(0, row.LastIndexOf('/')) + "/Button_Accept"));
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				walk.Click("UI_Panel_TopMenu/Panel_Sub/Button_Back");
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Friend");
				walk.Click("UI_Popup_StageStartFriendList/Group_FriendList/Mask_FriendList/Content/item_0/Button_FriendHelp");
				// the pick is the start panel's own: opened again, it has none
				walk.Click("UI_Panel_TopMenu/Panel_Sub/Button_Back");
				walk.Click("UI_Entry_AdventureStage(Clone)_001/Button_PopupInfo");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Friend");
				Assert.DoesNotContain("item_0/Image_Focus", walk.WaitFor(line => line.Contains("item_0/Button_FriendHelp"), "the friend list"));
				walk.Click("UI_Popup_StageStartFriendList/Group_FriendList/Mask_FriendList/Content/item_0/Button_FriendHelp");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Detail");
				walk.Run("wait 1");
				walk.Click("Mask_Skill/Grid/UI_Entry_SkillSlot(Clone)/Button");
				walk.Run("wait 2");
				walk.Click("UI_Panel_SkillSpec/Panel_SkillCardInfo/Button_Close");
				walk.Run("wait 1");
				Assert.EndsWith("\"Helping\"", walk.Line("UI_Panel_StageStart/Panel_Start/Button_Friend/Text"));
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor("UI_Panel_StageHUD/Panel_SkillBtn/Button_0");
				walk.Click("UI_Panel_StageHUD/Panel_RT/Button_Setting");
				walk.Click("UI_Popup_StagePause/Panel_Popup/Button_Lobby");
				walk.Click("UI_Popup_TwoButton/Panel_Popup/Button_Confirm");
				walk.WaitFor(line => line.EndsWith("UI_Panel_LobbyMain/Text_CharacterName \"Tester\""), "the lobby");
				walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Adventure");
				walk.Click("UI_Entry_AdventureStage(Clone)_001/Button_PopupInfo");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageStart/Panel_Start/Text_StageName \"Stage 1\""), "the stage's start panel");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Friend");
				walk.Click("UI_Popup_StageStartFriendList/Group_FriendList/Mask_FriendList/Content/item_0/Button_FriendHelp");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor("UI_Panel_StageHUD/Panel_SkillBtn/Button_0");
				CharacterObject helper = GameObjectManager.inst.Get_Friend_TeamInfo().CharObj;
				Assert.Equal(OBJECT_KIND.OTHER_COOP, helper.OBJECTKIND);
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_StageHUD/Panel_RT/Toggle_AutoSkill")));
				walk.Click("UI_Panel_StageHUD/Panel_SkillBtn/Button_Friend");
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageHUD/Panel_Player/Text_AccountName \"Friend\""), "the friend on the HUD");
				Assert.EndsWith("[button] disabled", walk.Line("UI_Panel_StageHUD/Panel_SkillBtn/Button_Friend"));
				walk.WaitFor("UI_Panel_StageResultClear/Panel_Middle/Button_Main");
				Assert.True(helper.OBJECTKIND == OBJECT_KIND.HERO && helper.gameObject.activeSelf);
				var again = new Packet.PKTAdventureStart() { SelectFriendAccountSN = friend.AccountSN };
				var refused = game.NewResult(again, walk.Account);
				game.AnswerFriendHelp(again, refused, walk.Account);
				Assert.Equal(Packet.PKTAdventureStartResult.eResultCode.ALREADY_BEEN_USED_FRIEND, ((Packet.PKTAdventureStartResult)refused).ResultCode);
			}
		}

		// the exp a friend earned that just reaches the next level raises the hero's level and leaves no exp over
		[Fact]
		public void AFriendsExpThatJustReachesTheNextLevelLeavesNoExp()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor("UI_Panel_StageHUD/Panel_SkillBtn/Button_0");
				int level = DataManager.inst.CharacterLevel;
				DataManager.inst.CharacterExp = TableManager.inst.CHAR_EXP.GetCharExpforLevel(level + 1) - 30;
				DataManager.inst.FriendEarnExp = 30;
				GameObjectManager.inst.StartCoroutine(DataManager.inst.Add_FriendEarn_Exp());
				Assert.Equal(level + 1, DataManager.inst.CharacterLevel);
				Assert.Equal(0, DataManager.inst.CharacterExp);
				walk.Run("wait 1");
				Assert.Equal(0, DataManager.inst.FriendEarnExp);
			}
		}

		// a new guild's attack buff, rolled on the guild screen, shows its value in the stage HUD's guild buff group
		[Fact]
		public void TheGuildsBuffShowsOnTheHUD()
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
				Assert.EndsWith("\"Knights\"", walk.Line("Panel_Guild_Info/Text_Guild_Name"));
				walk.Click("UI_Popup_OneButton/Panel_Popup/Button_Confirm");
				walk.Click("Panel_Guild_Info/Group_Buff/Group_Attack/Button_Ani");
				walk.Click("UI_Popup_RewardConfirm/Panel_Popup/Button_Confirm");
				walk.Click("UI_Panel_TopMenu/Panel_Sub/Button_Back");
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				int buff = DataManager.inst.DIC_GUILD_BUFF_DATA[((int)Packet.DataType.eGuildBuff.ATK).ToString()].BuffValue;
				Assert.EndsWith("\"" + buff + "%\"", walk.Line("UI_Panel_StageHUD/Panel_Player/Group_GuildBuff/Slot_02/Text_Buff"));
				walk.WaitFor("UI_Panel_StageHUD/Panel_Player/Group_GuildBuff/Button_Buff");
			}
		}

		// the hero's auto skill uses Whirl: its HUD button blocks for its cool time, 5 s less the 20% that the equipped
		// passive skill takes off (Focus, spell 11301), and its second act buffs the hero (spell 4401, attack +20% for
		// 5 s), which the HUD's buff row shows
		[Fact]
		public void ASkillsCoolTimeAndBuffShowOnTheHUD()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				string hud = walk.WaitFor(line => line.EndsWith("Panel_PlayerBuff/Icon_Buff0 [image] Icon_Spell_4401"), "Whirl's buff");
				Assert.Contains("UI_Panel_StageHUD/Panel_SkillBtn/Button_1 [button] disabled", hud);
				Assert.Equal(4f, UnityEngine.Player.Find(walk.WaitFor("Panel_SkillBtn/Button_1")).GetComponent<CoolTime>().GetCoolTimeBtnInfo().fMaxTime);
				ATK_SUM attack = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>().BATTLE.GetATK_SUM();
				Assert.Equal(1.2f * attack.result_Sum_value, attack.GetValue(), 3);
			}
		}

		// a percent buff or debuff of 1 s (its effect roll sure to land) cast on the hero in battle as a skill's target casts
		// it, then recast stronger (20%, then 30%): the recast only refreshes the running one, so once that has ended the
		// sum is back where it started
		static void RecastBuffEnds(int spell, Func<ObjectBattle, Battle_SUM> sum)
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line.Contains("UI_Panel_StageHUD/Panel_SkillBtn/Button_0 "), "the stage's HUD");
				BaseObject hero = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
				SPELL_TYPE_INDEX type = SpellFactory.GetIntToSpellType(spell);
				hero.BATTLE.ReCalculate();
				float before = sum(hero.BATTLE).GetValue();
				for (int cast = 0; cast < 2; cast++)
				{
					GameActionBuffBase buff = SpellFactory.GetSpellAction(type);
					buff.SPELL_INDEX_TYPE = type;
					buff.SPELL_INDEX = spell;
					buff.TotalTime = buff.delayTime = 1f;
					buff.Act_Value = 20 + 10 * cast;
					buff.Overlap_Count = 1;
					buff.Rate = 10000;
					buff.SpellEffectType = spell < 4000 ? SPELL_EFFECT_TYPE.Harm : SPELL_EFFECT_TYPE.Beneficial;
					if (buff.Init(hero, hero) == BUFF_RETURN.Success)
						hero.AddImmediateGameAction(buff, true);
				}
				Assert.NotEqual(before, sum(hero.BATTLE).GetValue());
				walk.Run("wait 3");
				Assert.Null(hero.BATTLE.GetBuff(type));
				hero.BATTLE.ReCalculate();
				Assert.Equal(before, sum(hero.BATTLE).GetValue(), 3);
			}
		}

		[Fact]
		public void ARecastResistanceBuffEndsAtTheHerosResistance()
		{
			RecastBuffEnds(4407, battle => battle.GetBEN_RES_SUM());
		}

		[Fact]
		public void ARecastBlockBuffEndsAtTheHerosBlock()
		{
			RecastBuffEnds(4406, battle => battle.GetBLK_SUM());
		}

		[Fact]
		public void ARecastEffectAccuracyDebuffEndsAtTheHerosEffectAccuracy()
		{
			RecastBuffEnds(1413, battle => battle.GetEFF_ACC_SUM());
		}

		[Fact]
		public void ARecastResistanceDebuffEndsAtTheHerosResistance()
		{
			RecastBuffEnds(1407, battle => battle.GetWIS_RES_SUM());
		}

		// a damage-over-time spell (1 s ticks) cast by the hero in battle on a Slime that then gets an absolute shield
		// (spell 4301): a tick while the shield holds takes no HP, and a tick once the shield has ended takes its full
		// damage
		static void ShieldedDotTicks(int spell)
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line.Contains("UI_Panel_StageHUD/Panel_SkillBtn/Button_0 "), "the stage's HUD");
				BaseObject hero = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
				MonsterObject slime = UnityEngine.Player.Roots.SelectMany(root => root.GetComponentsInChildren<MonsterObject>()).First(monster => monster.HP > 0);
				slime.HP = 100000;
				GameActionBuffBase dot = SpellFactory.GetSpellAction(SpellFactory.GetIntToSpellType(spell));
				dot.SPELL_INDEX = spell;
				dot.TotalTime = dot.delayTime = 10f;
				dot.Act_Value = 100;
				dot.Rate = 10000;
				Assert.Equal(BUFF_RETURN.Success, dot.Init(hero, slime));
				int tick = (int)dot.AttackValue;
				GameActionBuffBase shield = SpellFactory.GetSpellAction(SPELL_TYPE_INDEX.Spell_4301);
				shield.SPELL_INDEX = 4301;
				shield.TotalTime = shield.delayTime = 1f;
				Assert.Equal(BUFF_RETURN.Success, shield.Init(slime, slime));
				slime.AddImmediateGameAction(shield, true);
				int hp = slime.HP;
				Assert.True(dot.Run(slime.gameObject, 1.1f));
				Assert.Equal(hp, slime.HP);
				walk.Run("wait 2");
				Assert.False(slime.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4301));
				hp = slime.HP = 100000;
				Assert.True(dot.Run(slime.gameObject, 1.1f));
				Assert.Equal(hp - tick, slime.HP);
			}
		}

		[Fact]
		public void ADotTickOnAShieldedSlimeTakesNothingAndFullOnceTheShieldEnds()
		{
			ShieldedDotTicks(1101);
		}

		[Fact]
		public void AnHPDotTickOnAShieldedSlimeTakesNothingAndFullOnceTheShieldEnds()
		{
			ShieldedDotTicks(1102);
		}

		// a damage spell that forces a critical at or below a share of HP (the caster's, spell 1005; the target's, spell
		// 1004), cast by the hero in battle on a Slime with that share at 0: its hits are flagged critical as the
		// caster's roll falls, the critical ones dealing more than the others
		static void RolledCriticalsAreFlagged(int spell)
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line.Contains("UI_Panel_StageHUD/Panel_SkillBtn/Button_0 "), "the stage's HUD");
				BaseObject hero = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
				MonsterObject slime = UnityEngine.Player.Roots.SelectMany(root => root.GetComponentsInChildren<MonsterObject>()).First(monster => monster.HP > 0);
				// (a blocked hit's damage counted at its full, unblocked size)
				var hits = Enumerable.Range(0, 200).Select(cast =>
				{
					GameActionBuffBase hit = SpellFactory.GetSpellAction(SpellFactory.GetIntToSpellType(spell));
					hit.SPELL_INDEX = spell;
					bool landed = hit.Init(hero, slime) == BUFF_RETURN.Success;
					return new { landed, hit.isCritical, damage = hero.BATTLE.Get_BLK_BLK().bIsBLK ? 2 * hit.AttackValue : hit.AttackValue };
				}).Where(hit => hit.landed).ToList();
				Assert.Contains(hits, hit => hit.isCritical);
				Assert.True(hits.Where(hit => hit.isCritical).Min(hit => hit.damage) > hits.Where(hit => !hit.isCritical).Max(hit => hit.damage));
			}
		}

		[Fact]
		public void TheCastersHPCriticalSpellFlagsARolledCritical()
		{
			RolledCriticalsAreFlagged(1005);
		}

		[Fact]
		public void TheTargetsHPCriticalSpellFlagsARolledCritical()
		{
			RolledCriticalsAreFlagged(1004);
		}

		// pairs of neighbouring percent buffs and debuffs (20%, 1 s) cast on the hero in battle, each while the ones before
		// it run: accuracy and effect accuracy down, Proprieties and Benevolence resistance down and up, effect resistance
		// and effect accuracy up; each spell moves its own sum and tests its overlap on its own id, so each takes hold
		[Fact]
		public void NeighbouringBuffsAndDebuffsTakeHoldSideBySide()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line.Contains("UI_Panel_StageHUD/Panel_SkillBtn/Button_0 "), "the stage's HUD");
				BaseObject hero = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
				var spells = new (int spell, Func<ObjectBattle, Battle_SUM> sum)[]
				{
					(1403, battle => battle.GetACC_SUM()), (1413, battle => battle.GetEFF_ACC_SUM()),
					(1409, battle => battle.GetPRO_RES_SUM()), (1410, battle => battle.GetBEN_RES_SUM()),
					(4409, battle => battle.GetPRO_RES_SUM()), (4410, battle => battle.GetBEN_RES_SUM()),
					(4412, battle => battle.GetEFF_RES_SUM()), (4413, battle => battle.GetEFF_ACC_SUM()),
				};
				foreach (var (spell, sum) in spells)
				{
					hero.BATTLE.ReCalculate();
					float before = sum(hero.BATTLE).GetValue();
					GameActionBuffBase buff = SpellFactory.GetSpellAction(SpellFactory.GetIntToSpellType(spell));
					buff.TotalTime = buff.delayTime = 1f;
					buff.Act_Value = 20;
					buff.Overlap_Count = 1;
					buff.Rate = 10000;
					Assert.Equal(BUFF_RETURN.Success, buff.Init(hero, hero));
					hero.AddImmediateGameAction(buff, true);
					Assert.NotEqual(before, sum(hero.BATTLE).GetValue());
				}
			}
		}

		// the hero casts the accuracy buff (+20%) on a Slime of the wave: the Slime's accuracy rises, the hero's stays
		[Fact]
		public void AnAccuracyBuffCastOnAnotherUnitRaisesThatUnitsAccuracy()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line.Contains("UI_Panel_StageHUD/Panel_SkillBtn/Button_0 "), "the stage's HUD");
				BaseObject hero = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
				BaseObject slime = UnityEngine.Player.Roots.SelectMany(root => root.GetComponentsInChildren<MonsterObject>()).First(monster => monster.HP > 0);
				hero.BATTLE.ReCalculate();
				slime.BATTLE.ReCalculate();
				float heroAcc = hero.BATTLE.GetACC_SUM().GetValue(), slimeAcc = slime.BATTLE.GetACC_SUM().GetValue();
				GameActionBuffBase buff = SpellFactory.GetSpellAction(SPELL_TYPE_INDEX.Spell_4403);
				buff.TotalTime = buff.delayTime = 1f;
				buff.Act_Value = 20;
				Assert.Equal(BUFF_RETURN.Success, buff.Init(hero, slime));
				Assert.Equal(heroAcc, hero.BATTLE.GetACC_SUM().GetValue(), 3);
				Assert.Equal(1.2f * slimeAcc, slime.BATTLE.GetACC_SUM().GetValue(), 3);
				Assert.NotEqual(slimeAcc, slime.BATTLE.GetACC_SUM().GetValue());
			}
		}

		// the Benevolence defence ratio buff (spell 11110, +15) cast on the hero in battle reports the raise it made as a
		// success, as the other groups' do, so a skill's cast keeps the buff rather than dropping it with the raise left on
		[Fact]
		public void ABenevolenceDefenceRatioBuffReportsItsRaise()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor(line => line.Contains("UI_Panel_StageHUD/Panel_SkillBtn/Button_0 "), "the stage's HUD");
				BaseObject hero = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
				float before = hero.BATTLE.INCDEF_Ratio_BEN_P;
				GameActionBuffBase buff = SpellFactory.GetSpellAction(SPELL_TYPE_INDEX.Spell_11110);
				buff.Act_Value = 15;
				Assert.Equal(BUFF_RETURN.Success, buff.Init(hero, hero));
				Assert.Equal(before + 15, hero.BATTLE.INCDEF_Ratio_BEN_P);
			}
		}

		// the hero's auto skill uses Burst, whose Bullet row (SkillDirectionInfo) fires the Bullet_01 effect's projectile
		// from the hero: it flies, and the frame of its first hit takes HP off the wave's Slimes
		[Fact]
		public void ASkillsProjectileFliesAndHits()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				ProjectileTest bullet = null;
				Assert.True(UnityEngine.Player.RunUntil(() => (bullet = UnityEngine.Player.Roots.SelectMany(root => root.GetComponentsInChildren<ProjectileTest>()).FirstOrDefault(b => b.BFire)) != null, 60f));
				var hits = (System.Collections.IDictionary)typeof(ProjectileTest).GetField("effectTargetKeyList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(bullet);
				Func<int> hp = () => UnityEngine.Player.Roots.SelectMany(root => root.GetComponentsInChildren<MonsterObject>()).Sum(monster => monster.HP);
				// frame by frame up to its first hit, with the Slimes' HP just before it
				int before = 0;
				UnityEngine.Vector3 from = bullet.transform.position;
				Assert.True(UnityEngine.Player.RunUntil(() => { if (hits.Count > 0) return true; before = hp(); return false; }, 2f));
				Assert.True(hp() < before);
				Assert.NotEqual(from, bullet.transform.position);
			}
		}

		// a body whose animator has none of the attack or knockback clips (one that never attacks) reads the default
		// attack times and a knockback of no clips
		[Fact]
		public void ABodyWithoutAttackClipsReadsTheDefaultTimes()
		{
			UnityEngine.GameObject body = new UnityEngine.GameObject("Body");
			try
			{
				body.AddComponent<UnityEngine.Animator>().runtimeAnimatorController = UnityEngine.Player.AnimatorController("IdleMove_001");
				ObjectAnimation ani = body.AddComponent<ObjectAnimation>();
				Assert.Equal(1f, ani.GetNormalAttackTime());
				Assert.Equal(1f, ani.GetNormalAttackTime(NORMAL_ATTACK_SLOT.SLOT_1));
				Assert.Equal(0f, ani.GetKockbackTime());
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(body);
			}
		}

		// a clip set per object replaces the controller's clip of that slot, as the start's models name them
		[Fact]
		public void ASetClipOverridesTheControllersClipOfItsSlot()
		{
			UnityEngine.GameObject body = new UnityEngine.GameObject("Body");
			try
			{
				body.AddComponent<UnityEngine.Animator>().runtimeAnimatorController = UnityEngine.Player.AnimatorController("Attack_002", "KBLoop_001");
				ObjectAnimation ani = body.AddComponent<ObjectAnimation>();
				UnityEngine.AnimationClip attack = new UnityEngine.AnimationClip(), loop = new UnityEngine.AnimationClip();
				ani.SetAnimationClip(ANIMAION_CLIP.Attack02, attack);
				ani.SetAnimationClip(ANIMAION_CLIP.KBLoop, loop);
				UnityEngine.AnimatorOverrideController controller = (UnityEngine.AnimatorOverrideController)ani.ANIM.runtimeAnimatorController;
				Assert.Same(attack, controller["Attack_002"]);
				Assert.Same(loop, controller["KBLoop_001"]);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(body);
			}
		}

		// the HUD's auto toggles, whose editor listeners reach the hero's AI: with auto skill on (the saved default) auto
		// battle can't be switched off; once auto skill is off it can, and the stage type's setting keeps it; a skill is then tapped
		[Fact]
		public void TheAutoTogglesSwitchTheHerosAutoBattle()
		{
			using (var walk = new Walk())
			{
				OpenFirstStage(walk);
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				Assert.EndsWith("[toggle] on", walk.Line("UI_Panel_StageHUD/Panel_RT/Toggle_AutoSkill"));
				BaseObject hero = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
				Assert.EndsWith("[toggle] on", walk.Line("UI_Panel_StageHUD/Panel_RT/Toggle_AutoBattle"));
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_StageHUD/Panel_RT/Toggle_AutoBattle")));
				Assert.EndsWith("[toggle] on", walk.Line("UI_Panel_StageHUD/Panel_RT/Toggle_AutoBattle"));
				Assert.True(hero.COMBAT_AUTO && hero.COMBAT_AUTO_WITH_SKILL);
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_StageHUD/Panel_RT/Toggle_AutoSkill")));
				Assert.Equal("", walk.Run("toggle " + walk.WaitFor("UI_Panel_StageHUD/Panel_RT/Toggle_AutoBattle")));
				Assert.False(hero.COMBAT_AUTO || hero.COMBAT_AUTO_WITH_SKILL);
				Assert.False(DataManager.inst.GetCombatAuto(STAGE_TYPE.Adventure));
				// by hand, a tap on a skill button starts its skill, whose cool time then holds the button (the Slimes are
				// given the HP to last till then)
				foreach (MonsterObject monster in UnityEngine.Player.Roots.SelectMany(root => root.GetComponentsInChildren<MonsterObject>()).Where(monster => monster.HP > 0))
					monster.HP = 100000;
				walk.WaitFor(line => line.EndsWith("UI_Panel_StageHUD/Panel_SkillBtn/Button_0 [button]"), "Strike's button");
				// (a tap while the hero can't yet use it is let go)
				for (int tap = 0; tap < 10 && walk.Line("UI_Panel_StageHUD/Panel_SkillBtn/Button_0").EndsWith("[button]"); tap++)
				{
					walk.Click("UI_Panel_StageHUD/Panel_SkillBtn/Button_0");
					walk.Run("wait 1");
				}
				Assert.EndsWith("[button] disabled", walk.Line("UI_Panel_StageHUD/Panel_SkillBtn/Button_0"));
			}
		}

		// the hero, left with 1 HP, falls to a Slime's attack: the fail popup offers a revival for the stage's price
		static void Die(Walk walk)
		{
			OpenFirstStage(walk);
			walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
			walk.WaitFor("UI_Panel_StageHUD/Panel_RT/Button_Setting");
			GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>().HP = 1;
			Assert.EndsWith("\"10\"", walk.Line("UI_Popup_StageResultFail/Text_RevivalCostValue"));
		}

		// a revival takes its cash on the server and the hero fights on with full HP
		[Fact]
		public void ADeadHeroIsRevivedForCash()
		{
			using (var walk = new Walk())
			{
				Die(walk);
				int cash = walk.Account.Data.AccountInfoData.MoneyData.Cash;
				walk.Click("UI_Popup_StageResultFail/Button_Enter");
				walk.WaitFor(line => line.Contains("Text_CharacterHPValue") && !line.EndsWith("\"0 / 500\""), "the revived hero");
				Assert.Equal(cash - 10, walk.Account.Data.AccountInfoData.MoneyData.Cash);
			}
		}

		// refusing the revival is the defeat: the stage stops and the adventure screen shows again
		[Fact]
		public void ADefeatGoesBackToTheAdventure()
		{
			using (var walk = new Walk())
			{
				Die(walk);
				walk.Click("UI_Popup_StageResultFail/Button_Cancle");
				Assert.StartsWith("scene WM_Lobby", walk.WaitFor(line => line.EndsWith("UI_Panel_AdventureMain/Panel_StageList/Text_Name \"Border Forest\""), "the adventure screen"));
			}
		}

		// the taboo tower's floor offers no revival (its Revival_Price is 0): the hero, left with 1 HP, falls and the defeat
		// panel shows; its button stops the floor as failed (no exp) and brings back the tower's screen
		[Fact]
		public void ADefeatWithoutRevivalGoesBackToTheTower()
		{
			using (var walk = new Walk())
			{
				ShopJobTests.ClosePopups(walk);
				walk.Click("UI_Panel_LobbyMain/Panel_BottomButtonSet/Button_Dungeon");
				walk.Run("wait 2");
				walk.Click("UI_Entry_PvpDungeon_03/Button_Enter");
				walk.Click("UI_Panel_TabooTower/Panel_TabooTowerInfo/Button_Enter");
				walk.Click("UI_Panel_StageStart/Panel_Start/Button_Start");
				walk.WaitFor("UI_Panel_StageHUD/Panel_RT/Button_Setting");
				GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>().HP = 1;
				walk.Click("UI_Panel_StageResultDefeat/Panel_Defeat/Button_Main");
				Assert.StartsWith("scene WM_Lobby", walk.WaitFor(line => line.EndsWith("UI_Panel_TabooTower/Panel_TabooTowerInfo/Text_Stage \"Taboo Tower 1\""), "the tower's screen"));
				Assert.Equal(0, walk.Account.Data.CharacterDataList[0].CharacterExp);
			}
		}
	}
}
