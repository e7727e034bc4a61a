// Stand-in for the game server's stage answers: a new character's first open stages, the adventure's
// start (of an open stage; power and gold it costs), its stop (a clear gives exp, gold, the clear reward and
// the next open stage), revival in battle (cash it costs), a story chapter's reward, the stages' skill use
// rankings and the battle's security report.
// Each keeps what it changes in the account, so that later answers show it. The stages are the rows of
// the client's StageInfo table.
using System;
using System.Collections.Generic;
using System.Linq;

using GameLib.Data;
using GameLib.Utility;
using Network.Packet;
using Packet;
using Packet.Data;
using Packet.Define;
using Packet.DataType;

namespace GameServer
{
	public partial class GameService
	{
		/// <summary>The stage and character that each account started last, for its stop packet.</summary>
		private readonly Dictionary<long, KeyValuePair<int, long>> _startedStages = new Dictionary<long, KeyValuePair<int, long>>();
		/// <summary>The skill deck that each account started its stage with: its skills are the ones the clear used.</summary>
		private readonly Dictionary<long, int> _startedDecks = new Dictionary<long, int>();
		/// <summary>Each stage's clears, and their uses of each skill, for the stages' skill use rankings.</summary>
		private readonly Dictionary<int, int> _stageClears = new Dictionary<int, int>();
		private readonly List<UseSkillCountData> _skillUses = new List<UseSkillCountData>();
		private List<Dictionary<string, string>> _stageRows;
		private List<Dictionary<string, string>> _expRows;

		partial void RegisterStage()
		{
			_stageRows = ReadTable("StageInfo");
			_expRows = ReadTable("CharExp");

			_areaAnswers[ePacketId.PKTAdventureStart] = (request, result, account) =>
			{
				var packet = (PKTAdventureStart)request;
				var reply = (PKTAdventureStartResult)result;
				var stage = FindStage(packet.StageIndex);
				var accountInfo = account == null ? null : account.Data.AccountInfoData;
				if (stage == null || accountInfo == null)
				{
					reply.ResultCode = PKTAdventureStartResult.eResultCode.INVALID_STAGE_INDEX;
					return;
				}
				// the character's open stage and those before it start, and any stage cleared before
				var character = account.Data.CharacterDataList.Find(data => data.CharacterSN == packet.CharacterSN) ?? MainCharacter(account);
				StageClearOpenData open;
				if ((character.StageClearOpenDataMap.DataMap.TryGetValue(((int)eClearOpenStageType.Adventure).ToString(), out open) == false || open.ClearOpenStageIndex < packet.StageIndex) && account.Data.StageDataMap.DataMap.ContainsKey(packet.StageIndex.ToString()) == false)
				{
					reply.ResultCode = PKTAdventureStartResult.eResultCode.CANNOT_FIND_STAGE_CLAER_OPEN_DATA;
					return;
				}
				var power = accountInfo.StagePowerDataList.DataList[(int)eStagePowerType.AdventurePower];
				if (power.StagePowerCount < Cell(stage, "Need_AdventurePower"))
				{
					reply.ResultCode = PKTAdventureStartResult.eResultCode.NOT_ENOUGH_POWER;
					return;
				}
				if (accountInfo.MoneyData.Gold < Cell(stage, "Need_Gold"))
				{
					reply.ResultCode = PKTAdventureStartResult.eResultCode.NOT_ENOUGH_GOLD;
					return;
				}
				AnswerFriendHelp(request, result, account);
				if (reply.ResultCode != PKTAdventureStartResult.eResultCode.SUCCEED)
				{
					return;
				}
				power.StagePowerCount -= Cell(stage, "Need_AdventurePower");
				accountInfo.MoneyData.Gold -= Cell(stage, "Need_Gold");
				_startedStages[account.AccountSN] = new KeyValuePair<int, long>(packet.StageIndex, packet.CharacterSN);
				_startedDecks[account.AccountSN] = packet.SelectedSkillDeckId;
				reply.StagePowerData = power;
				reply.Gold = accountInfo.MoneyData.Gold;
			};

			_areaAnswers[ePacketId.PKTAdventureStop] = (request, result, account) =>
			{
				var packet = (PKTAdventureStop)request;
				var reply = (PKTAdventureStopResult)result;
				KeyValuePair<int, long> started;
				if (account == null || _startedStages.TryGetValue(account.AccountSN, out started) == false)
				{
					reply.ResultCode = PKTAdventureStopResult.eResultCode.CANNOT_PROCEED_STAGE_STOP;
					return;
				}
				_startedStages.Remove(account.AccountSN);
				SpendFriendHelp(account, packet.IsUsedFriend);
				var stage = FindStage(started.Key);
				var character = account.Data.CharacterDataList.Find(data => data.CharacterSN == started.Value) ?? MainCharacter(account);
				if (packet.StageStopType == eStageStopType.Succeed)
				{
					ClearStage(account, character, stage, packet, reply);
					AddGuildPoint(account, eGuildPoint.Adventure);
				}
				reply.MissionDataList = CountStageMissions(account, packet);
				reply.CharacterLevelData = new CharacterLevelData() { CharacterSN = character.CharacterSN, Exp = character.CharacterExp, Level = character.CharacterLevel };
				reply.CharacterGrade = character.CharacterGrade;
				reply.CharacterTalentPoint = character.TalentPoint;
				reply.TalentPointGuildMatchUp = character.TalentPointGuildMatchUp;
				reply.PropertyData = NewPropertyData(account);
			};

			_areaAnswers[ePacketId.PKTCharacterRevival] = (request, result, account) =>
			{
				var reply = (PKTCharacterRevivalResult)result;
				var stage = FindStage(((PKTCharacterRevival)request).StageIndex);
				if (account == null || stage == null)
				{
					reply.ResultCode = PKTCharacterRevivalResult.eResultCode.CANNOT_STAGE_REVIVAL;
					return;
				}
				var money = account.Data.AccountInfoData.MoneyData;
				if (money.Cash < Cell(stage, "Revival_Price"))
				{
					reply.ResultCode = PKTCharacterRevivalResult.eResultCode.NOT_ENOUGH_CASH;
					return;
				}
				money.Cash -= Cell(stage, "Revival_Price");
				reply.MoneyData = money;
			};

			_areaAnswers[ePacketId.PKTStoryGridRewardReceive] = (request, result, account) =>
			{
				if (account == null)
				{
					return;
				}
				var storyIndex = ((PKTStoryGridRewardReceive)request).StoryIndex.ToString();
				StoryGridComplete story;
				if (account.Data.StoryGridDataMap.TryGetValue(storyIndex, out story) == false)
				{
					story = new StoryGridComplete() { StoryIndex = ((PKTStoryGridRewardReceive)request).StoryIndex };
					account.Data.StoryGridDataMap[storyIndex] = story;
				}
				story.ReceivedReward = true;
				((PKTStoryGridRewardReceiveResult)result).StoryGridComplete = story;
			};

			// a stage's skill use ranking: the skills of the use type that its clears used, most used first, against
			// the number of its clears
			_areaAnswers[ePacketId.PKTSkillUseRanking] = (request, result, account) =>
			{
				var packet = (PKTSkillUseRanking)request;
				var reply = (PKTSkillUseRankingResult)result;
				reply.UseSkillCountDataList = _skillUses.Where(use => use.StageIndex == packet.StageIndex && use.SkillUseType == packet.SkillUseType).OrderByDescending(use => use.UseCount).Take(packet.LimitCount).ToList();
				int clears;
				_stageClears.TryGetValue(packet.StageIndex, out clears);
				reply.MaxCount = clears;
			};

			// the battle's report of the player's stats, skills and items: taken from a signed-in account
			// with the auth key of its login
			_areaAnswers[ePacketId.PKTGameSecurity] = (request, result, account) =>
			{
				var reply = (PKTGameSecurityResult)result;
				if (account == null)
				{
					reply.ResultCode = PKTGameSecurityResult.eResultCode.CANNOT_LOAD_GAME_DATA;
				}
				else if (((PKTGameSecurity)request).AuthKey != account.AuthKey)
				{
					reply.ResultCode = PKTGameSecurityResult.eResultCode.INVALID_AUTH_KEY;
				}
			};
		}

		/// <summary>
		/// Opens to a new character the first stage of each kind of the StageInfo table: the adventure's
		/// under the clear-open key 0, and so on; a kind without stages stays at zone and stage 0.
		/// </summary>
		private void OpenFirstStages(CharacterData character)
		{
			for (var type = (eClearOpenStageType)0; type < eClearOpenStageType.Max; type++)
			{
				var first = _stageRows.Find(row => row["Stage_Type"] == type.ToString());
				if (first != null)
				{
					character.StageClearOpenDataMap.DataMap[((int)type).ToString()] = ContentsFactoryManager.NewStageClearOpenData(Cell(first, "Zone_Index"), Cell(first, "Stage_Index"));
				}
			}
		}

		/// <summary>
		/// A clear: the exp and gold gained and the stage's clear exp and reward, its clear-time grade
		/// (the best one stays), and the next adventure stage opens when this one was the open one
		/// (zone and stage 0 once the last one is cleared).
		/// </summary>
		private void ClearStage(Account account, CharacterData character, Dictionary<string, string> stage, PKTAdventureStop packet, PKTAdventureStopResult reply)
		{
			var accountInfo = account.Data.AccountInfoData;
			var exp = packet.AcquiredExp + Cell(stage, "ClearReward_EXP");
			character.CharacterExp += exp;
			// the exp is the progress in the character's level, which the next level's Need_XP completes (as the client reads it)
			Dictionary<string, string> next;
			while ((next = _expRows.Find(row => Cell(row, "Level") == character.CharacterLevel + 1)) != null && Cell(next, "Need_XP") <= character.CharacterExp)
			{
				character.CharacterExp -= Cell(next, "Need_XP");
				character.CharacterLevel++;
			}
			accountInfo.MoneyData.Gold += packet.AcquiredGold;
			reply.AcquiredTotalExp = exp;
			reply.AcquiredTotalGold = packet.AcquiredGold;

			var stageIndex = Cell(stage, "Stage_Index");
			var grade = packet.StageClearTime <= Cell(stage, "ClearTime_Good") ? eStageClearTimeGrade.Good : packet.StageClearTime <= Cell(stage, "ClearTime_Normal") ? eStageClearTimeGrade.Normal : eStageClearTimeGrade.Bad;
			StageData stageData;
			if (account.Data.StageDataMap.DataMap.TryGetValue(stageIndex.ToString(), out stageData) == false)
			{
				stageData = new StageData() { StageIndex = stageIndex, StageClearTimeGrade = eStageClearTimeGrade.Max };
				account.Data.StageDataMap.DataMap[stageIndex.ToString()] = stageData;
			}
			stageData.StageStopType = eStageStopType.Succeed;
			if (grade < stageData.StageClearTimeGrade)
			{
				stageData.StageClearTimeGrade = grade;
			}
			reply.StageClearTimeGrade = (int)grade;

			StageClearOpenData open;
			if (character.StageClearOpenDataMap.DataMap.TryGetValue(((int)eClearOpenStageType.Adventure).ToString(), out open) && open.ClearOpenStageIndex == stageIndex)
			{
				open.ClearOpenZoneIndex = Cell(stage, "Clear_Open_AdventureZone_Index");
				open.ClearOpenStageIndex = Cell(stage, "Clear_Open_AdventureStage_Index");
			}

			reply.RewardData = NewRewardData(Cell(stage, "ClearReward_Index"));
			GiveReward(account, reply.RewardData, reply.SkillStorageSlotDataList, reply.ItemStorageSlotDataList);
			CountSkillUses(account, character, stageIndex);
		}

		/// <summary>
		/// A clear counts for its stage's skill use ranking, with each skill of the deck that the stage started with.
		/// </summary>
		private void CountSkillUses(Account account, CharacterData character, int stageIndex)
		{
			int clears, deckId;
			_stageClears.TryGetValue(stageIndex, out clears);
			_stageClears[stageIndex] = clears + 1;
			_startedDecks.TryGetValue(account.AccountSN, out deckId);
			foreach (var useType in new[] { eSkillUseType.Active, eSkillUseType.Passive })
			{
				foreach (var slot in SkillSlots(account, character.CharacterSN, eDeckType.NormalDeck, deckId, useType).Values)
				{
					SkillData skill;
					if (account.Data.SkillStorageData.Slot.TryGetValue(slot.StorageSlotId.ToString(), out skill) == false)
					{
						continue;
					}
					var use = _skillUses.Find(data => data.StageIndex == stageIndex && data.SkillUseType == useType && data.SkillIndex == skill.SkillIndex);
					if (use == null)
					{
						use = new UseSkillCountData() { StageIndex = stageIndex, SkillUseType = useType, SkillIndex = skill.SkillIndex };
						_skillUses.Add(use);
					}
					use.UseCount++;
				}
			}
		}

		private Dictionary<string, string> FindStage(int stageIndex)
		{
			return _stageRows.Find(row => Cell(row, "Stage_Index") == stageIndex);
		}

		/// <summary>
		/// The number in the row's cell of that column; zero when there is none.
		/// </summary>
		/// <summary>
		/// The missions that a stage's end moves on, up to their quest's Progress_Count: All_StageClear by a clear, All_MonsterKill by
		/// each kill of the stop's KillDataList.
		/// </summary>
		private MissionDataList CountStageMissions(Account account, PKTAdventureStop packet)
		{
			var counted = new MissionDataList();
			var quests = ReadTable("QuestInfo");
			var tables = new string[] { "MissionInfo_Daily", "MissionInfo_Weekly", "MissionInfo_Hero", "MissionInfo_Skill", "MissionInfo_Item", "MissionInfo_Social" };
			foreach (var mission in UpdateMissions(account))
			{
				var row = ReadTable(tables[(int)mission.MissionType]).Find(cells => Number(cells["MissionIndex"]) == mission.MissionIndex);
				var quest = row == null ? null : quests.Find(cells => cells["Quest_Index"] == row["QuestIndex"]);
				if (quest == null || mission.ReceivedReward)
				{
					continue;
				}
				var progress = 0;
				switch (VELDANIA.EnumUtility.ParseEnum(quest["ProgressType"], eQuestProgressType.Max))
				{
					case eQuestProgressType.All_StageClear:
						progress = packet.StageStopType == eStageStopType.Succeed ? 1 : 0;
						break;
					case eQuestProgressType.All_MonsterKill:
						progress = packet.KillDataList == null ? 0 : packet.KillDataList.Sum(kill => kill.Count);
						break;
				}
				if (progress > 0 && mission.Value < Number(quest["Progress_Count"]))
				{
					mission.Value = Math.Min(mission.Value + progress, Number(quest["Progress_Count"]));
					mission.UpdateDateTime = DateTime.Now;
					counted.Add(mission);
				}
			}
			return counted;
		}

		/// <summary>
		/// The stage power that the time since each type's last change refills: one a period (600 s for adventure, 1800 for
		/// dungeon and arena, as the client's UIManager counts) up to the type's default, and the seconds left of the running
		/// period; a type at its default starts its period when it is next spent.
		/// </summary>
		/// <summary>The clock of the power refill; the start's in-process servers follow the game's time.</summary>
		public static Func<DateTime> PowerClock = () => DateTime.Now;

		private void RefillStagePower(Account account)
		{
			var periods = new int[] { 600, 1800, 1800 };
			var powers = account == null ? new List<StagePowerData>() : account.Data.AccountInfoData.StagePowerDataList.DataList;
			for (int i = 0; i < periods.Length && i < powers.Count; i++)
			{
				var max = Tables.AccountSetInfo.Def_StagePower[i];
				if (powers[i].StagePowerCount >= max)
				{
					powers[i].StagePowerUpdateDateTime = PowerClock();
					powers[i].StagePowerRemainedTime = 0;
					continue;
				}
				var elapsed = (long)(PowerClock() - powers[i].StagePowerUpdateDateTime).TotalSeconds;
				var refilled = (int)Math.Min(elapsed / periods[i], max - powers[i].StagePowerCount);
				powers[i].StagePowerCount += refilled;
				powers[i].StagePowerUpdateDateTime = powers[i].StagePowerUpdateDateTime.AddSeconds(refilled * periods[i]);
				powers[i].StagePowerRemainedTime = powers[i].StagePowerCount >= max ? 0 : periods[i] - (int)(elapsed % periods[i]);
			}
		}

		private static int Cell(Dictionary<string, string> row, string column)
		{
			string text;
			int value;
			int.TryParse(row != null && row.TryGetValue(column, out text) ? text : null, out value);
			return value;
		}
	}
}
