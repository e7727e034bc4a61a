// Stand-in for the game server's answers of the dungeons, towers and arena: a content's start spends
// the stage's power of its kind (the StageInfo row's Need_<power> column), its stop's clear gives what an
// adventure's clear gives and opens the next stage of its kind that the row names, the ordeal tower's reset
// group is the first one of its zone table, and each account keeps an arena record (score, plays,
// wins) that its arena stops change and that the arena's info and ranking answers show (by score, by plays, among
// the player's friends, and the hall of fame of each weekly season's best scores); the arena's
// opponent is the best ranked other account with a character, else the player's own hero; the reward rows that
// the player's places earn are mailed once a season. The guild race has a castle a weekday, with the stage of
// its day, and ranks the guild's members by their races' scores; a race's stop adds its
// score to the player's, the guild's sum gives its grade, whose reward row's mail comes once a day. The guild
// match-up matches the player's guild with the first other guild that the stand-in holds, and each fight's
// stop goes into the history that the day's history answers page through.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

using Packet;
using Packet.Base;
using Packet.Data;
using Packet.Define;
using Packet.DataType;

namespace GameServer
{
	public partial class GameService
	{
		/// <summary>Each account's arena record, by AccountSN.</summary>
		private readonly Dictionary<long, ArenaOpponentSummaryData> _arenaRecords = new Dictionary<long, ArenaOpponentSummaryData>();

		/// <summary>Each account's guild race score, by AccountSN; a guild's score is its members' sum.</summary>
		private readonly Dictionary<long, long> _raceScores = new Dictionary<long, long>();
		// each account's guild races and the last one's time, by AccountSN
		private readonly Dictionary<long, KeyValuePair<int, DateTime>> _racePlays = new Dictionary<long, KeyValuePair<int, DateTime>>();

		/// <summary>The match-up opponent each account picked last, by AccountSN.</summary>
		private readonly Dictionary<long, long> _matchUpPicks = new Dictionary<long, long>();

		/// <summary>The match-up fights, oldest first, each with its day.</summary>
		private readonly List<KeyValuePair<DateTime, GuildMatchUpHistoryMessage>> _matchUpFights = new List<KeyValuePair<DateTime, GuildMatchUpHistoryMessage>>();
		// the honour each match-up fight gave its attacker
		private readonly Dictionary<GuildMatchUpHistoryMessage, int> _matchUpHonors = new Dictionary<GuildMatchUpHistoryMessage, int>();

		/// <summary>Each arena season's best scores (by its start), by AccountSN: the accounts that played in it.</summary>
		private readonly Dictionary<DateTime, Dictionary<long, int>> _arenaSeasonBests = new Dictionary<DateTime, Dictionary<long, int>>();

		/// <summary>The score an arena win gives.</summary>
		private const int ArenaWinScore = 10;

		partial void RegisterContents()
		{
			_areaAnswers[ePacketId.PKTStoryDungeonStart] = (request, result, account) => StartContents(request, result, account, eStageType.StoryDungeon, eStagePowerType.DungeonPower);
			_areaAnswers[ePacketId.PKTTabooTowerStart] = (request, result, account) => StartContents(request, result, account, eStageType.TabooTower, eStagePowerType.DungeonPower);
			_areaAnswers[ePacketId.PKTCollectingDungeonStart] = (request, result, account) => StartContents(request, result, account, eStageType.CollectingDungeon, eStagePowerType.DungeonPower);
			_areaAnswers[ePacketId.PKTExamTowerStart] = (request, result, account) => StartContents(request, result, account, eStageType.ExamTower, eStagePowerType.DungeonPower);
			_areaAnswers[ePacketId.PKTOrdealTowerStart] = (request, result, account) => StartContents(request, result, account, eStageType.OrdealTower, eStagePowerType.DungeonPower);
			_areaAnswers[ePacketId.PKTHonorTowerStart] = (request, result, account) => StartContents(request, result, account, eStageType.HonorTower, eStagePowerType.DungeonPower);
			_areaAnswers[ePacketId.PKTGuildRaceStart] = (request, result, account) => StartContents(request, result, account, eStageType.GuildRace, eStagePowerType.GuildRacePower);
			// a stop: a clear of the started stage gives what an adventure's clear gives and opens the next stage of its kind
			_areaAnswers[ePacketId.PKTStoryDungeonStop] = (request, result, account) => StopContents(request, result, account, eClearOpenStageType.StoryDungeon);
			_areaAnswers[ePacketId.PKTTabooTowerStop] = (request, result, account) => StopContents(request, result, account, eClearOpenStageType.TabooTower);
			_areaAnswers[ePacketId.PKTCollectingDungeonStop] = (request, result, account) => StopContents(request, result, account, eClearOpenStageType.Max);
			_areaAnswers[ePacketId.PKTExamTowerStop] = (request, result, account) => StopContents(request, result, account, eClearOpenStageType.ExamTower);
			_areaAnswers[ePacketId.PKTOrdealTowerStop] = (request, result, account) => StopContents(request, result, account, eClearOpenStageType.OrdealTower);
			_areaAnswers[ePacketId.PKTArenaStart] = (request, result, account) =>
			{
				var reply = (PKTArenaStartResult)result;
				if (StartContents(request, result, account, eStageType.Arena, eStagePowerType.ArenaPower))
				{
					reply.opponentData = ArenaOpponent(account);
				}
			};

			// the guild race: a castle a weekday, each with the stage of its day in the zone table and no
			// holder yet; the guild's members are its ranking, and each answer holds the race power
			_areaAnswers[ePacketId.PKTGuildRaceCastellanDataLoad] = (request, result, account) =>
			{
				var reply = (PKTGuildRaceCastellanDataLoadResult)result;
				foreach (var zone in ReadTable("ZoneInfo_GuildRace"))
				{
					DayOfWeek day;
					if (Enum.TryParse(zone["Day_Type"], out day))
					{
						reply.GuildRaceCastellanDataList.Add(new GuildRaceCastellanData() { DayOfWeek = day, StageIndex = Cell(zone, "Stage_Index") });
					}
				}
				SetRacePower(result, account);
			};
			_areaAnswers[ePacketId.PKTGuildRaceGuildMemberRankLoad] = (request, result, account) =>
			{
				var reply = (PKTGuildRaceGuildMemberRankLoadResult)result;
				var guild = FindGuild(account);
				if (guild != null)
				{
					foreach (var member in guild.GuildMemberDataMap.DataMap.Values.OrderByDescending(member => RaceScore(member.Account_SN)))
					{
						KeyValuePair<int, DateTime> plays;
						_racePlays.TryGetValue(member.Account_SN, out plays);
						reply.GuildMemberSummaryDataList.Add(new GuildMemberSummaryData() { Account_SN = member.Account_SN, NickName = member.NickName, Level = member.Level, CostumeIndex = member.CostumeIndex, CharacterGrade = member.CharacterGrade, GuildGrade = member.Grade, Rank = reply.GuildMemberSummaryDataList.Count + 1, Score = RaceScore(member.Account_SN), PlayCount = plays.Key, UpdateDateTime = plays.Value });
					}
					reply.TotalIndex = reply.LastIndex = reply.GuildMemberSummaryDataList.Count;
				}
				SetRacePower(result, account);
			};
			// the guilds by their race score, from the row after the client's last one; the stand-in keeps no past season
			_areaAnswers[ePacketId.PKTGuildRaceGuildRankLoad] = (request, result, account) =>
			{
				var packet = (PKTGuildRaceGuildRankLoad)request;
				var reply = (PKTGuildRaceGuildRankLoadResult)result;
				if (packet.IsPrevGuildRanking == false)
				{
					var guilds = _guilds.Values.Where(guild => guild.GuildMemberDataMap.DataMap.Count > 0).OrderByDescending(guild => RaceScore(guild)).ToList();
					foreach (var guild in guilds.Skip(packet.LastIndex))
					{
						var master = guild.GuildMemberDataMap.DataMap.Values.FirstOrDefault(member => member.Grade == eGuildGrade.Master);
						reply.GuildSummaryDataList.Add(new GuildSummaryData() { Rank = packet.LastIndex + reply.GuildSummaryDataList.Count + 1, Score = RaceScore(guild), Emblem = guild.GuildInfoData.Emblem, GuildName = guild.GuildInfoData.GuildName, Guild_SN = guild.Guild_SN, Level = guild.GuildInfoData.Level, GuildMasterName = master == null ? "" : master.NickName });
					}
					reply.TotalIndex = guilds.Count;
					reply.LastIndex = packet.LastIndex + reply.GuildSummaryDataList.Count;
				}
				SetRacePower(result, account);
			};
			// the guild's score is its grade; the stand-in has no days, so the grade the guild holds is the one its reward is for
			_areaAnswers[ePacketId.PKTGuildRaceMyGuildDataLoad] = (request, result, account) =>
			{
				var reply = (PKTGuildRaceMyGuildDataLoadResult)result;
				var guild = FindGuild(account);
				if (guild != null)
				{
					reply.Emblem = guild.GuildInfoData.Emblem;
					reply.GuildRaceScore = RaceScore(guild);
					reply.UserGuildRaceScore = RaceScore(account.AccountSN);
					reply.RewardRank = reply.YesterdayGuildRaceGrade = (eGuildRaceGrade)(Cell(RaceGrade(reply.GuildRaceScore), "GuildRaceIndex") - 1);
					reply.Ranking = 1 + _guilds.Values.Count(other => RaceScore(other) > reply.GuildRaceScore);
				}
				SetRacePower(result, account);
			};
			// a race adds its score and a play to the player's; the contribution stays as it was (-1)
			_areaAnswers[ePacketId.PKTGuildRaceStop] = (request, result, account) =>
			{
				if (FindGuild(account) == null)
				{
					SetMember(result, "ResultCode", "NOT_GUILD_MEMBER");
					return;
				}
				_raceScores[account.AccountSN] = RaceScore(account.AccountSN) + ((PKTGuildRaceStop)request).Score;
				KeyValuePair<int, DateTime> plays;
				_racePlays.TryGetValue(account.AccountSN, out plays);
				_racePlays[account.AccountSN] = new KeyValuePair<int, DateTime>(plays.Key + 1, DateTime.Now);
				((PKTGuildRaceStopResult)result).ContributePoint = -1;
				SetRacePower(result, account);
			};
			// once a day: the mail of the guild's grade's reward row, and the text index of that reward
			_areaAnswers[ePacketId.PKTGuildRaceRewardReceive] = (request, result, account) =>
			{
				var reply = (PKTGuildRaceRewardReceiveResult)result;
				var guild = FindGuild(account);
				if (guild == null)
				{
					reply.ResultCode = PKTGuildRaceRewardReceiveResult.eResultCode.NOT_GUILD_MEMBER;
					return;
				}
				var guildInfo = account.Data.AccountInfoData.AccountGuildInfoData;
				var reward = ReadTable("GuildRaceReward").Find(row => row["GuildRaceReward_Index"] == RaceGrade(RaceScore(guild))["GuildRaceReward_Index"]);
				if (guildInfo.GuildRaceRewardDateTime.Date == DateTime.Today || reward == null)
				{
					reply.ResultCode = PKTGuildRaceRewardReceiveResult.eResultCode.CANNOT_REWARD_RECEIVE_GUILD_RACE;
					return;
				}
				guildInfo.GuildRaceRewardDateTime = reply.RecieveDateTime = DateTime.Now;
				reply.TxtGuildRaceRewardIndex = Cell(reward, "Txt_GuildRaceReward_Index");
				var mail = SendMail(account, Cell(reward, "Mail_Index"));
				if (mail != null)
				{
					reply.MailDataList.DataList.Add(mail);
				}
			};

			// the guild match-up: the player's guild meets the first other guild that the stand-in holds, whose
			// members are the opponents, each with the day's defences left (a high ranked member's more); a fight's
			// sides are the two accounts' first normal decks
			_areaAnswers[ePacketId.PKTGuildMatchUpMyInfoLoad] = (request, result, account) =>
			{
				var reply = (PKTGuildMatchUpMyInfoLoadResult)result;
				var guild = FindGuild(account);
				if (guild == null)
				{
					reply.ResultCode = PKTGuildMatchUpMyInfoLoadResult.eResultCode.NOT_GUILD_MEMBER;
					return;
				}
				reply.TotalGuildCount = _guilds.Count;
				reply.GuildSN = guild.Guild_SN;
				reply.GuildName = guild.GuildInfoData.GuildName;
				reply.GuildEmblem = guild.GuildInfoData.Emblem;
				reply.GuildMasterNickname = guild.GuildMemberDataMap.DataMap.Values.First(member => member.Grade == eGuildGrade.Master).NickName;
				var opponent = MatchUpOpponent(guild);
				reply.IsMatching = opponent != null;
				if (opponent != null)
				{
					reply.OpponentGuildSN = opponent.Guild_SN;
					reply.OpponentGuildName = opponent.GuildInfoData.GuildName;
					reply.OpponentEmblem = opponent.GuildInfoData.Emblem;
				}
				reply.SeasonStartDateTime = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
				reply.SeasonEndDateTime = reply.SeasonStartDateTime.AddDays(7);
			};
			_areaAnswers[ePacketId.PKTGuildMatchUpOpponentGuildMemberList] = (request, result, account) =>
			{
				var reply = (PKTGuildMatchUpOpponentGuildMemberListResult)result;
				var guild = FindGuild(account);
				var opponent = guild == null ? null : MatchUpOpponent(guild);
				if (opponent == null)
				{
					reply.ResultCode = PKTGuildMatchUpOpponentGuildMemberListResult.eResultCode.NOT_GUILD_MEMBER;
					return;
				}
				reply.GuildSN = opponent.Guild_SN;
				foreach (var member in opponent.GuildMemberDataMap.DataMap.Values)
				{
					var data = new GuildMatchUpOpponentData();
					data.GuildMatchUpOpponentSummeryData = MatchUpMember(member, reply.GuildMatchUpOpponentDataList.Count);
					data.DefenceCount = (data.GuildMatchUpOpponentSummeryData.Ranking < GuildMatchUpDefine.DEFENCE_COUNT_RANKING ? GuildMatchUpDefine.MAX_HIGH_DEFENCE_COUNT : GuildMatchUpDefine.MAX_LOW_DEFENCE_COUNT)
						- _matchUpFights.Count(fight => fight.Key == DateTime.Today && fight.Value.DefenderSN == member.Account_SN);
					reply.GuildMatchUpOpponentDataList.Add(data);
				}
				reply.MyGuildPlayMemberCount = reply.MaxMyGuildJoinCount = guild.GuildMemberDataMap.DataMap.Count;
				reply.OpponentGuildPlayMemberCount = reply.MaxOpponentGuildJoinCount = opponent.GuildMemberDataMap.DataMap.Count;
				reply.MyGuildDailyHonor = guild.GuildMemberDataMap.DataMap.Values.Sum(member => MatchUpHonor(member.Account_SN, true));
				reply.OpponentGuildDailyHonor = opponent.GuildMemberDataMap.DataMap.Values.Sum(member => MatchUpHonor(member.Account_SN, true));
			};
			_areaAnswers[ePacketId.PKTGuildMatchUpBattleOpponentSelect] = (request, result, account) =>
			{
				var reply = (PKTGuildMatchUpBattleOpponentSelectResult)result;
				var opponent = FindAccount(((PKTGuildMatchUpBattleOpponentSelect)request).SelectOpponentAccountSN);
				if (account == null || opponent == null || opponent.Data.CharacterDataList.Count == 0)
				{
					SetMember(result, "ResultCode", "UNKNOWN");
					return;
				}
				reply.MyBattleData = MatchUpBattleData(account);
				reply.OpponentBattleData = MatchUpBattleData(opponent);
				_matchUpPicks[account.AccountSN] = opponent.AccountSN;
			};
			_areaAnswers[ePacketId.PKTGuildMatchUpStart] = (request, result, account) => StartContents(request, result, account, eStageType.GuildMatchUpWeekdays, eStagePowerType.GuildMatchUpPower);
			// a fight's end goes into the history: the player attacked the opponent picked, and gains the honour of
			// the clear time's row (minutes), a win's or a loss's
			_areaAnswers[ePacketId.PKTGuildMatchUpStop] = (request, result, account) =>
			{
				var packet = (PKTGuildMatchUpStop)request;
				var reply = (PKTGuildMatchUpStopResult)result;
				long opponentSN;
				if (account != null && _matchUpPicks.TryGetValue(account.AccountSN, out opponentSN))
				{
					var fight = new GuildMatchUpHistoryMessage() { AtteckerSN = account.AccountSN, DefenderSN = opponentSN, StageStopType = packet.StageStopType };
					var honor = ReadTable("GuildMatchUp_D_Honor").Find(row => Cell(row, "Min_Time") <= packet.StageClearTime / 60 && packet.StageClearTime / 60 < Cell(row, "Max_Time"));
					reply.BeforeHonorPoint = MatchUpHonor(account.AccountSN, false);
					reply.AcquiredHonorPoint = packet.StageStopType == eStageStopType.Succeed ? Cell(honor, "Win_Honor") : packet.StageStopType == eStageStopType.Failure ? Cell(honor, "Loss_Honor") : 0;
					reply.GuildSN = FindGuild(account) == null ? 0 : FindGuild(account).Guild_SN;
					_matchUpFights.Add(new KeyValuePair<DateTime, GuildMatchUpHistoryMessage>(DateTime.Today, fight));
					_matchUpHonors[fight] = reply.AcquiredHonorPoint;
				}
			};
			// the player's guild's members by the season's honour, a page from the request's start rank
			_areaAnswers[ePacketId.PKTGuildMatchUpMemberSeasonRankingList] = (request, result, account) =>
			{
				var packet = (PKTGuildMatchUpMemberSeasonRankingList)request;
				var reply = (PKTGuildMatchUpMemberSeasonRankingListResult)result;
				var guild = FindGuild(account);
				if (guild == null)
				{
					reply.ResultCode = PKTGuildMatchUpMemberSeasonRankingListResult.eResultCode.NOT_GUILD_MEMBER;
					return;
				}
				reply.GuildSN = guild.Guild_SN;
				var members = guild.GuildMemberDataMap.DataMap.Values.OrderByDescending(member => MatchUpHonor(member.Account_SN, false)).ToList();
				for (int rank = packet.FindStartRank; rank < members.Count && rank < packet.FindStartRank + packet.FindCount; rank++)
				{
					reply.GuildMamberRankingList.Add(MatchUpMember(members[rank], rank));
				}
			};
			// the day's fights in which the player's guild attacked (or defended), newest first, a page from the request's
			// start; a page past the end is the last; yesterday's opponent is the guild matched now (the stand-in has no days)
			_areaAnswers[ePacketId.PKTGuildMatchUpHistory] = (request, result, account) =>
			{
				var packet = (PKTGuildMatchUpHistory)request;
				var reply = (PKTGuildMatchUpHistoryResult)result;
				var guild = FindGuild(account);
				if (guild == null)
				{
					reply.ResultCode = PKTGuildMatchUpHistoryResult.eResultCode.NOT_GUILD_MEMBER;
					return;
				}
				bool attack = packet.GuildMatchUpHistoryType == eGuildMatchUpHistoryType.Atteck;
				var day = packet.GuildMatchUpHistoryTime == eGuildMatchUpHistoryTime.Today ? DateTime.Today : DateTime.Today.AddDays(-1);
				var fights = _matchUpFights.Where(fight => fight.Key == day && guild.GuildMemberDataMap.DataMap.Values.Any(member => member.Account_SN == (attack ? fight.Value.AtteckerSN : fight.Value.DefenderSN))).Select(fight => fight.Value).Reverse().ToList();
				reply.GuildMatchUpHistoryType = packet.GuildMatchUpHistoryType;
				reply.GuildMatchUpHistoryTime = packet.GuildMatchUpHistoryTime;
				reply.MaxCount = fights.Count;
				if (packet.FindStartIndx > 0 && packet.FindStartIndx >= fights.Count)
				{
					reply.ResultCode = PKTGuildMatchUpHistoryResult.eResultCode.LAST_PAGE;
					return;
				}
				foreach (var fight in fights.Skip(packet.FindStartIndx))
				{
					reply.GuildMatchUpHistoryMessageList.Add(fight);
					AddHistorySummary(reply.AtteckerList, fight.AtteckerSN);
					AddHistorySummary(reply.DefenderList, fight.DefenderSN);
				}
				var opponent = MatchUpOpponent(guild);
				if (opponent != null)
				{
					reply.PrevOpponentGuildName = opponent.GuildInfoData.GuildName;
					reply.PrevOpponentEmblem = opponent.GuildInfoData.Emblem;
				}
			};

			_areaAnswers[ePacketId.PKTResetGroupTowerMyInfoLoad] = (request, result, account) =>
			{
				var reply = (PKTResetGroupTowerMyInfoLoadResult)result;
				var zones = ReadTable("ZoneInfo_OrdealTower");
				reply.OrdealTowerResetGroup = zones.Count > 0 ? Cell(zones[0], "Reset_Group") : 0;
				StageClearOpenData open;
				var character = account == null ? null : MainCharacter(account);
				if (character != null && character.StageClearOpenDataMap.DataMap.TryGetValue(((int)eClearOpenStageType.OrdealTower).ToString(), out open))
				{
					reply.ClearOpenOrdealTowerZoneIndex = open.ClearOpenZoneIndex;
					reply.ClearOpenOrdealTowerStageIndex = open.ClearOpenStageIndex;
				}
				if (character != null && character.StageClearOpenDataMap.DataMap.TryGetValue(((int)eClearOpenStageType.HonorTower).ToString(), out open))
				{
					reply.ClearOpenHonorTowerZoneIndex = open.ClearOpenZoneIndex;
					reply.ClearOpenHonorTowerStageIndex = open.ClearOpenStageIndex;
				}
			};

			_areaAnswers[ePacketId.PKTArenaMyInfoLoad] = (request, result, account) =>
			{
				var reply = (PKTArenaMyInfoLoadResult)result;
				var ranking = ArenaRanking();
				var record = ArenaRecord(account);
				reply.Score = record.Score;
				reply.PlayCount = record.PlayCount;
				reply.VictoryCount = record.VictoryCount;
				reply.SuccessiveVictoryCount = record.SuccessiveVictoryCount;
				reply.BattleRank = record.Rank;
				reply.PlayRank = ArenaPlayRanking().FindIndex(other => other.AccountSN == account.AccountSN);
				reply.PlayerCount = ranking.Count;
				reply.SeasonStartDateTime = ArenaSeasonStart();
				reply.SeasonEndDateTime = reply.SeasonStartDateTime.AddDays(7);
				int place;
				reply.ActiveBattleReward = ArenaRewardRow(account, true, out place) != null && account.Load.RewardGainedData.ArenaBattleRewardDateTime < ArenaSeasonStart();
				reply.ActivePlayReward = ArenaRewardRow(account, false, out place) != null && account.Load.RewardGainedData.ArenaPlayRewardDateTime < ArenaSeasonStart();
			};

			// a season's reward, by score or by plays, once a season: the stand-in keeps one running season, so it is
			// the reward row of the place held now, mailed
			_areaAnswers[ePacketId.PKTArenaBattleReward] = (request, result, account) => ArenaReward(result, account, true);
			_areaAnswers[ePacketId.PKTArenaPlayReward] = (request, result, account) => ArenaReward(result, account, false);

			_areaAnswers[ePacketId.PKTArenaBattleRankList] = (request, result, account) =>
			{
				var packet = (PKTArenaBattleRankList)request;
				var reply = (PKTArenaBattleRankListResult)result;
				var ranking = ArenaRanking();
				for (int i = Math.Max(0, packet.FindStartRank); i < ranking.Count && reply.ArenaOpponentSummaryDataList.Count < packet.FindCount; i++)
				{
					reply.ArenaOpponentSummaryDataList.Add(ranking[i]);
				}
				reply.TopRankerListUpdateDateTime = DateTime.Now;
			};

			_areaAnswers[ePacketId.PKTArenaPlayRankList] = (request, result, account) =>
			{
				var packet = (PKTArenaPlayRankList)request;
				var reply = (PKTArenaPlayRankListResult)result;
				reply.ArenaOpponentSummaryDataList = Page(ArenaPlayRanking(), packet.FindStartRank, packet.FindCount);
				reply.TopRankerListUpdateDateTime = DateTime.Now;
			};

			// the player's friends and the player, by score
			_areaAnswers[ePacketId.PKTArenaFriendRankList] = (request, result, account) =>
			{
				var reply = (PKTArenaFriendRankListResult)result;
				var friends = Friends(account.AccountSN).Keys.Select(FindAccount).Where(other => other != null && other.Data.CharacterDataList.Count > 0).ToList();
				if (friends.Count == 0)
				{
					reply.ResultCode = PKTArenaFriendRankListResult.eResultCode.EMPTY_FRIEND_LIST;
				}
				friends.Add(account);
				reply.ArenaOpponentSummaryDataList = Ranked(friends.Select(ArenaRecord), record => record.Score);
			};

			// this season's best scores, best first
			_areaAnswers[ePacketId.PKTArenaHOF] = (request, result, account) =>
			{
				var packet = (PKTArenaHOF)request;
				var reply = (PKTArenaHOFResult)result;
				var hallOfFame = HallOfFame(ArenaSeasonStart());
				if (hallOfFame.Count == 0)
				{
					reply.ResultCode = PKTArenaHOFResult.eResultCode.EMPTY_HOF;
				}
				reply.ArenaOpponentSummaryDataList = Page(hallOfFame, packet.FindStartRank, packet.FindCount);
			};

			// the last season's best scores, counted when that season ended
			_areaAnswers[ePacketId.PKTArenaHOFPreviousSeasonList] = (request, result, account) =>
			{
				var packet = (PKTArenaHOFPreviousSeasonList)request;
				var reply = (PKTArenaHOFPreviousSeasonListResult)result;
				var hallOfFame = HallOfFame(ArenaSeasonStart().AddDays(-7));
				if (hallOfFame.Count == 0)
				{
					reply.ResultCode = PKTArenaHOFPreviousSeasonListResult.eResultCode.CANNOT_FIND_PREV_SEASON_HIGH_RANKER_LIST;
				}
				reply.HighRankerList = Page(hallOfFame, packet.FindStartRank, packet.FindCount);
				reply.CalculateDateTime = ArenaSeasonStart();
			};

			_areaAnswers[ePacketId.PKTArenaStop] = (request, result, account) =>
			{
				var reply = (PKTArenaStopResult)result;
				if (account == null)
				{
					return;
				}
				var record = ArenaRecord(account);
				reply.BeforeScore = record.Score;
				record.PlayCount++;
				if (((PKTArenaStop)request).StageStopType == eStageStopType.Succeed)
				{
					record.VictoryCount++;
					record.SuccessiveVictoryCount++;
					record.Score += ArenaWinScore;
					reply.AcquiredScore = ArenaWinScore;
				}
				else
				{
					record.SuccessiveVictoryCount = 0;
				}
				// the season's hall of fame keeps each player's best score
				Dictionary<long, int> bests;
				if (_arenaSeasonBests.TryGetValue(ArenaSeasonStart(), out bests) == false)
				{
					_arenaSeasonBests[ArenaSeasonStart()] = bests = new Dictionary<long, int>();
				}
				int best;
				if (bests.TryGetValue(account.AccountSN, out best) == false || best < record.Score)
				{
					bests[account.AccountSN] = record.Score;
				}
			};
		}

		/// <summary>
		/// A content's start: the request's stage must be of that type, and the account's power of
		/// that kind must hold the stage's need, which it spends. The answer holds the power left
		/// and the cash; false, with its result code set, when the start fails.
		/// </summary>
		private bool StartContents(IPacket request, IPacket result, Account account, eStageType stageType, eStagePowerType powerType)
		{
			var stageIndex = request.GetType().GetProperty("StageIndex", BindingFlags.Public | BindingFlags.Instance).GetValue(request);
			var stage = FindStage((int)stageIndex);
			if (account == null || stage == null)
			{
				SetMember(result, "ResultCode", "INVALID_STAGE_INDEX");
				return false;
			}
			if (stage["Stage_Type"] != stageType.ToString())
			{
				SetMember(result, "ResultCode", "INVALID_STAGE_TYPE");
				return false;
			}
			var accountInfo = account.Data.AccountInfoData;
			var power = accountInfo.StagePowerDataList.DataList[(int)powerType];
			var need = Cell(stage, "Need_" + powerType);
			if (power.StagePowerCount < need)
			{
				SetMember(result, "ResultCode", "NOT_ENOUGH_POWER");
				return false;
			}
			power.StagePowerCount -= need;
			SetMember(result, "StagePowerData", power);
			SetMember(result, "Cash", accountInfo.MoneyData.Cash);
			_startedStages[account.AccountSN] = new KeyValuePair<int, long>((int)stageIndex, MainCharacter(account).CharacterSN);
			var deck = request.GetType().GetProperty("SelectedSkillDeckId");
			_startedDecks[account.AccountSN] = deck == null ? 0 : (int)deck.GetValue(request);
			return true;
		}

		/// <summary>
		/// A content's stop, of the stage its start began: a clear gives the exp, gold and reward of an
		/// adventure's clear, counts a play of the stage's play-count group and, when the stage was the
		/// open one of its kind, opens the next one that its row names. The answer holds the character.
		/// </summary>
		private void StopContents(IPacket request, IPacket result, Account account, eClearOpenStageType openType)
		{
			KeyValuePair<int, long> started;
			if (account == null || _startedStages.TryGetValue(account.AccountSN, out started) == false)
			{
				SetMember(result, "ResultCode", "UNKNOWN");
				return;
			}
			_startedStages.Remove(account.AccountSN);
			var stage = FindStage(started.Key);
			var character = account.Data.CharacterDataList.Find(data => data.CharacterSN == started.Value) ?? MainCharacter(account);
			var stop = new PKTAdventureStop();
			var clear = new PKTAdventureStopResult();
			CopyMembers(request, stop);
			SpendFriendHelp(account, stop.IsUsedFriend);
			if (stop.StageStopType == eStageStopType.Succeed)
			{
				ClearStage(account, character, stage, stop, clear);
				StageConstraintData plays;
				if (account.Data.StageConstraintDataMap.DataMap.TryGetValue(stage["Play_CountGroup"], out plays) == false)
				{
					plays = new StageConstraintData() { StageType = (eStageType)Enum.Parse(typeof(eStageType), stage["Stage_Type"]), PlayCountGroupId = Cell(stage, "Play_CountGroup") };
					account.Data.StageConstraintDataMap.DataMap[stage["Play_CountGroup"]] = plays;
				}
				plays.PlayCount++;
				SetMember(result, "StagePlayCount", plays.PlayCount);
				StageClearOpenData open;
				if (character.StageClearOpenDataMap.DataMap.TryGetValue(((int)openType).ToString(), out open) && open.ClearOpenStageIndex == started.Key)
				{
					open.ClearOpenZoneIndex = Cell(stage, "Clear_Open_" + openType + "Zone_Index");
					open.ClearOpenStageIndex = Cell(stage, "Clear_Open_" + openType + "Stage_Index");
				}
			}
			clear.CharacterLevelData = new CharacterLevelData() { CharacterSN = character.CharacterSN, Exp = character.CharacterExp, Level = character.CharacterLevel };
			clear.CharacterGrade = character.CharacterGrade;
			clear.CharacterTalentPoint = character.TalentPoint;
			clear.TalentPointGuildMatchUp = character.TalentPointGuildMatchUp;
			clear.PropertyData = NewPropertyData(account);
			CopyMembers(clear, result);
		}

		private void SetRacePower(IPacket result, Account account)
		{
			if (account != null)
			{
				SetMember(result, "StagePowerData", account.Data.AccountInfoData.StagePowerDataList.DataList[(int)eStagePowerType.GuildRacePower]);
				SetMember(result, "Guild_SN", account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN);
			}
		}

		private void AddHistorySummary(GuildMatchUpHistorySummaryDataList list, long accountSN)
		{
			var account = FindAccount(accountSN);
			if (account != null && list.Any(summary => summary.AccountSN == accountSN) == false)
			{
				var character = MainCharacter(account);
				list.Add(new GuildMatchUpHistorySummaryData() { AccountSN = accountSN, Nickname = account.Data.AccountInfoData.NickName, CostumeIndex = character.CostumeIndex, CharacterLevel = character.CharacterLevel, CharacterGrade = character.CharacterGrade });
			}
		}

		private long RaceScore(long accountSN)
		{
			long score;
			return _raceScores.TryGetValue(accountSN, out score) ? score : 0;
		}

		private long RaceScore(GuildData guild)
		{
			return guild.GuildMemberDataMap.DataMap.Values.Sum(member => RaceScore(member.Account_SN));
		}

		/// <summary>The GuildRaceInfo row of the highest grade whose lowest score the score reaches.</summary>
		private Dictionary<string, string> RaceGrade(long score)
		{
			return ReadTable("GuildRaceInfo").Where(row => Cell(row, "RaceScore_Min") <= score).OrderBy(row => Cell(row, "RaceScore_Min")).Last();
		}

		private ArenaOpponentSummaryData ArenaRecord(Account account)
		{
			ArenaOpponentSummaryData record;
			if (_arenaRecords.TryGetValue(account.AccountSN, out record) == false)
			{
				record = new ArenaOpponentSummaryData() { AccountSN = account.AccountSN };
				_arenaRecords.Add(account.AccountSN, record);
			}
			var character = MainCharacter(account);
			record.Nickname = account.Data.AccountInfoData.NickName;
			record.CharacterLevel = character.CharacterLevel;
			record.CharacterTarget = (eCharacterTarget)(character.CharacterIndex - 1);
			record.CharacterGrade = character.CharacterGrade;
			record.CostumeIndex = character.CostumeIndex;
			record.GuildName = account.Load.GuildName;
			return record;
		}

		/// <summary>
		/// The accounts with a character, by score, best first; each record's rank is its place, from 0 (as the client counts).
		/// </summary>
		private List<ArenaOpponentSummaryData> ArenaRanking()
		{
			var ranking = new List<ArenaOpponentSummaryData>();
			foreach (var account in _accounts.Values)
			{
				if (account.Data.CharacterDataList.Count > 0)
				{
					ranking.Add(ArenaRecord(account));
				}
			}
			ranking.Sort((a, b) => b.Score != a.Score ? b.Score.CompareTo(a.Score) : a.AccountSN.CompareTo(b.AccountSN));
			for (int i = 0; i < ranking.Count; i++)
			{
				ranking[i].Rank = i;
			}
			return ranking;
		}

		/// <summary>
		/// The arena reward row that the account's place earns, by score (battle) or by plays, as the client finds it: the
		/// first whose More..Less holds the place (from 1) or its share of the players; null when the account has not played.
		/// </summary>
		private Dictionary<string, string> ArenaRewardRow(Account account, bool battle, out int place)
		{
			var ranking = battle ? ArenaRanking() : ArenaPlayRanking();
			int at = place = ranking.FindIndex(record => record.AccountSN == account.AccountSN);
			if (ArenaRecord(account).PlayCount == 0)
			{
				return null;
			}
			return ReadTable(battle ? "ArenaRank_RewardInfo" : "ArenaJoin_RewardInfo").Find(row =>
			{
				double value = row[battle ? "ArenaRankType" : "ArenaJoinType"] == "Rank" ? at + 1 : (double)(at + 1) / ranking.Count;
				return double.Parse(row["More"], CultureInfo.InvariantCulture) <= value && value <= double.Parse(row["Less"], CultureInfo.InvariantCulture);
			});
		}

		/// <summary>A season's reward of the arena: the mails of the reward row that the account's place earns, once a season.</summary>
		private void ArenaReward(IPacket result, Account account, bool battle)
		{
			int place;
			var row = ArenaRewardRow(account, battle, out place);
			var gained = account.Load.RewardGainedData;
			if (row == null)
			{
				SetMember(result, "ResultCode", "CANNOT_FIND_REWARD_INFO");
				return;
			}
			if ((battle ? gained.ArenaBattleRewardDateTime : gained.ArenaPlayRewardDateTime) >= ArenaSeasonStart())
			{
				SetMember(result, "ResultCode", "ALREADY_RECEIVED_REWARD");
				return;
			}
			if (battle)
			{
				gained.ArenaBattleRewardDateTime = DateTime.Now;
			}
			else
			{
				gained.ArenaPlayRewardDateTime = DateTime.Now;
			}
			var mails = new MailDataList();
			foreach (var column in new[] { "MailIndex_1", "MailIndex_2" })
			{
				var mail = SendMail(account, Cell(row, column));
				if (mail != null)
				{
					mails.DataList.Add(mail);
				}
			}
			SetMember(result, "MailDataList", mails);
			SetMember(result, battle ? "prevSeasonBattleRanking" : "prevSeasonPlayRanking", (long)place);
		}

		/// <summary>An arena season is a week, from Monday.</summary>
		private static DateTime ArenaSeasonStart()
		{
			return DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
		}

		/// <summary>Copies of the records, by the key, best first; each copy's rank is its place, from 0.</summary>
		private static ArenaOpponentSummaryDataList Ranked(IEnumerable<ArenaOpponentSummaryData> records, Func<ArenaOpponentSummaryData, int> key)
		{
			var ranked = new ArenaOpponentSummaryDataList();
			foreach (var record in records.OrderByDescending(key).ThenBy(record => record.AccountSN))
			{
				var copy = new ArenaOpponentSummaryData();
				copy.Initialize(record);
				copy.Rank = ranked.Count;
				ranked.Add(copy);
			}
			return ranked;
		}

		private static ArenaOpponentSummaryDataList Page(ArenaOpponentSummaryDataList list, int start, int count)
		{
			var page = new ArenaOpponentSummaryDataList();
			page.AddRange(list.Skip(Math.Max(0, start)).Take(count));
			return page;
		}

		/// <summary>The accounts with a character, by plays.</summary>
		private ArenaOpponentSummaryDataList ArenaPlayRanking()
		{
			return Ranked(ArenaRanking(), record => record.PlayCount);
		}

		/// <summary>The accounts that played in the season that starts then, by their best score in it.</summary>
		private ArenaOpponentSummaryDataList HallOfFame(DateTime seasonStart)
		{
			Dictionary<long, int> bests;
			if (_arenaSeasonBests.TryGetValue(seasonStart, out bests) == false)
			{
				return new ArenaOpponentSummaryDataList();
			}
			var hallOfFame = Ranked(bests.Keys.Select(FindAccount).Where(other => other != null).Select(ArenaRecord), record => bests[record.AccountSN]);
			foreach (var record in hallOfFame)
			{
				record.Score = bests[record.AccountSN];
			}
			return hallOfFame;
		}

		/// <summary>The first guild other than the player's, with a member; null when there is none.</summary>
		private GuildData MatchUpOpponent(GuildData guild)
		{
			return _guilds.Values.FirstOrDefault(other => other.Guild_SN != guild.Guild_SN && other.GuildMemberDataMap.DataMap.Count > 0);
		}

		/// <summary>The honour an account's match-up fights gave it today, or this season (from Monday).</summary>
		private int MatchUpHonor(long accountSN, bool today)
		{
			var since = today ? DateTime.Today : DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
			return _matchUpFights.Where(fight => fight.Key >= since && fight.Value.AtteckerSN == accountSN).Sum(fight => _matchUpHonors[fight.Value]);
		}

		private GuildMatchUpOpponentSummaryData MatchUpMember(GuildMemberData member, int ranking)
		{
			return new GuildMatchUpOpponentSummaryData() { AccountSN = member.Account_SN, Nickname = member.NickName, CharacterLevel = member.Level, CostumeIndex = member.CostumeIndex, CharacterGrade = member.CharacterGrade, MasterFlag = member.Grade == eGuildGrade.Master, Ranking = ranking, SeasonHonorPoint = MatchUpHonor(member.Account_SN, false), DailyHonorPoint = MatchUpHonor(member.Account_SN, true) };
		}

		private GuildMatchUpOpponentBattleData MatchUpBattleData(Account account)
		{
			var character = MainCharacter(account);
			var data = new GuildMatchUpOpponentBattleData();
			data.SummaryData = new GuildMatchUpOpponentSummaryData() { AccountSN = account.AccountSN, Nickname = account.Data.AccountInfoData.NickName, CharacterLevel = character.CharacterLevel, CharacterGrade = character.CharacterGrade, CostumeIndex = character.CostumeIndex };
			data.SkillDeckData = character.SkillDeckDataList.Find(deck => deck.DeckType == eDeckType.NormalDeck) ?? data.SkillDeckData;
			data.ItemDeckData = character.ItemDeckDataList.Find(deck => deck.DeckType == eDeckType.NormalDeck) ?? data.ItemDeckData;
			data.SkillStorageData = account.Data.SkillStorageData;
			data.ItemStorageData = account.Data.ItemStorageData;
			data.CharacterTalentDataMap = character.CharacterTalentDataMap;
			return data;
		}

		/// <summary>
		/// The best ranked other account with a character, else the player's own hero: its record,
		/// first normal decks and storages.
		/// </summary>
		private ArenaOpponentData ArenaOpponent(Account account)
		{
			var opponent = account;
			foreach (var record in ArenaRanking())
			{
				if (record.AccountSN != account.AccountSN)
				{
					opponent = FindAccount(record.AccountSN);
					break;
				}
			}
			var character = MainCharacter(opponent);
			var data = new ArenaOpponentData();
			data.ArenaOpponentSummaryData = ArenaRecord(opponent);
			data.SkillDeckData = character.SkillDeckDataList.Find(deck => deck.DeckType == eDeckType.NormalDeck) ?? data.SkillDeckData;
			data.ItemDeckData = character.ItemDeckDataList.Find(deck => deck.DeckType == eDeckType.NormalDeck) ?? data.ItemDeckData;
			data.SkillStorageData = opponent.Data.SkillStorageData;
			data.ItemStorageData = opponent.Data.ItemStorageData;
			data.CharacterTalentDataMap = character.CharacterTalentDataMap;
			data.UpdateDateTime = DateTime.Now;
			return data;
		}
	}
}
