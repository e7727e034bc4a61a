// Stand-in for the game server's answers of the dungeons, towers and arena: a content's start spends
// the stage's power of its kind (the StageInfo row's Need_<power> column), the ordeal tower's reset
// group is the first one of its zone table, and each account keeps an arena record (score, plays,
// wins) that its arena stops change and that the arena's info and ranking answers show; the arena's
// opponent is the best ranked other account with a character, else the player's own hero. The guild
// race has a castle a weekday, with the stage of its day, and ranks the guild's members; the guild match-up
// matches the player's guild with the first other guild that the stand-in holds.
using System;
using System.Collections.Generic;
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
					foreach (var member in guild.GuildMemberDataMap.DataMap.Values)
					{
						reply.GuildMemberSummaryDataList.Add(new GuildMemberSummaryData() { Account_SN = member.Account_SN, NickName = member.NickName, Level = member.Level, CostumeIndex = member.CostumeIndex, CharacterGrade = member.CharacterGrade, GuildGrade = member.Grade, Rank = reply.GuildMemberSummaryDataList.Count + 1 });
					}
					reply.TotalIndex = reply.LastIndex = reply.GuildMemberSummaryDataList.Count;
				}
				SetRacePower(result, account);
			};
			_areaAnswers[ePacketId.PKTGuildRaceMyGuildDataLoad] = (request, result, account) =>
			{
				var guild = FindGuild(account);
				if (guild != null)
				{
					((PKTGuildRaceMyGuildDataLoadResult)result).Emblem = guild.GuildInfoData.Emblem;
				}
				SetRacePower(result, account);
			};

			// the guild match-up: the player's guild meets the first other guild that the stand-in holds, whose
			// members are the opponents; a fight's sides are the two accounts' first normal decks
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
					var data = new GuildMatchUpOpponentData() { DefenceCount = 1 };
					data.GuildMatchUpOpponentSummeryData = new GuildMatchUpOpponentSummaryData() { AccountSN = member.Account_SN, Nickname = member.NickName, CharacterLevel = member.Level, CostumeIndex = member.CostumeIndex, CharacterGrade = member.CharacterGrade, MasterFlag = member.Grade == eGuildGrade.Master, Ranking = reply.GuildMatchUpOpponentDataList.Count };
					reply.GuildMatchUpOpponentDataList.Add(data);
				}
				reply.MyGuildPlayMemberCount = reply.MaxMyGuildJoinCount = guild.GuildMemberDataMap.DataMap.Count;
				reply.OpponentGuildPlayMemberCount = reply.MaxOpponentGuildJoinCount = opponent.GuildMemberDataMap.DataMap.Count;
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
			};
			_areaAnswers[ePacketId.PKTGuildMatchUpStart] = (request, result, account) => StartContents(request, result, account, eStageType.GuildMatchUpWeekdays, eStagePowerType.GuildMatchUpPower);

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
				reply.PlayRank = record.Rank;
				reply.PlayerCount = ranking.Count;
				// a season is a week, from Monday
				reply.SeasonStartDateTime = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
				reply.SeasonEndDateTime = reply.SeasonStartDateTime.AddDays(7);
			};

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
			return true;
		}

		private void SetRacePower(IPacket result, Account account)
		{
			if (account != null)
			{
				SetMember(result, "StagePowerData", account.Data.AccountInfoData.StagePowerDataList.DataList[(int)eStagePowerType.GuildRacePower]);
				SetMember(result, "Guild_SN", account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN);
			}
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

		/// <summary>The first guild other than the player's, with a member; null when there is none.</summary>
		private GuildData MatchUpOpponent(GuildData guild)
		{
			return _guilds.Values.FirstOrDefault(other => other.Guild_SN != guild.Guild_SN && other.GuildMemberDataMap.DataMap.Count > 0);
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
