// Stand-in for the game server's lobby answers: records (the collection and its rewards), missions,
// attendance (daily and event), coupons and the option popup's platform links, from the request, the account
// and the client's own tables (data/Bundles/Data/BaseLoadInfo), kept per account so that what a request
// changes shows in later answers.
using System;
using System.Collections.Generic;
using System.IO;

using Packet;
using Packet.Base;
using Packet.Data;
using Packet.DataType;

namespace GameServer
{
	public partial class GameService
	{
		/// <summary>What the lobby's requests keep for one account.</summary>
		private class LobbyState
		{
			public readonly List<int> SkillRecords = new List<int>();
			public readonly List<int> ItemRecords = new List<int>();
			public int RecordRewardPoint;
			public readonly List<RecordRewardData> RecordRewards = new List<RecordRewardData>();
			public readonly List<AttendanceData> EventAttendances = new List<AttendanceData>();
			public readonly List<string> Coupons = new List<string>();
			public readonly List<ePlatformType> LinkedPlatforms = new List<ePlatformType>();
			public readonly Dictionary<ePlatformType, string> LinkedAccountIds = new Dictionary<ePlatformType, string>();
		}

		private readonly Dictionary<long, LobbyState> _lobbyStates = new Dictionary<long, LobbyState>();

		public string DataRoot { get; private set; }

		partial void RegisterLobby()
		{
			_areaAnswers[ePacketId.PKTRecordAllDataLoad] = (request, result, account) =>
			{
				if (account == null)
				{
					return;
				}
				var state = UpdateRecords(account);
				var reply = (PKTRecordAllDataLoadResult)result;
				reply.RecordRewardPoint = state.RecordRewardPoint;
				reply.RecordRewardDataList = state.RecordRewards;
				reply.SkillRecordDataList = state.SkillRecords;
				reply.ItemRecordDataList = state.ItemRecords;
			};
			_areaAnswers[ePacketId.PKTRecordRewardReceive] = (request, result, account) =>
			{
				if (account != null)
				{
					ReceiveRecordReward(account, (PKTRecordRewardReceive)request, (PKTRecordRewardReceiveResult)result);
				}
			};
			// The account's load holds its missions, with the progress that the account shows.
			_areaAnswers[ePacketId.PKTAccountDataLoad] = (request, result, account) =>
			{
				if (account != null)
				{
					((PKTAccountDataLoadResult)result).MissionDataList = UpdateMissions(account);
				}
			};
			_areaAnswers[ePacketId.PKTMissionDataLoad] = (request, result, account) =>
			{
				if (account == null)
				{
					return;
				}
				var reply = (PKTMissionDataLoadResult)result;
				reply.MissionDataList = UpdateMissions(account);
				reply.TotalIndex = reply.MissionDataList.Count;
				reply.LastIndex = reply.MissionDataList.Count;
			};
			_areaAnswers[ePacketId.PKTMissionComplete] = (request, result, account) =>
			{
				if (account != null)
				{
					CompleteMission(account, (PKTMissionComplete)request, (PKTMissionCompleteResult)result);
				}
			};
			_areaAnswers[ePacketId.PKTDailyRewardCheck] = (request, result, account) =>
			{
				if (account != null)
				{
					CheckDailyReward(account, (PKTDailyRewardCheckResult)result);
				}
			};
			_areaAnswers[ePacketId.PKTEventAttendance] = (request, result, account) =>
			{
				if (account != null)
				{
					CheckEventAttendance(account, (PKTEventAttendanceResult)result);
				}
			};
			_areaAnswers[ePacketId.PKTCouponUse] = (request, result, account) =>
			{
				if (account == null)
				{
					return;
				}
				// A code is good once per account: it sends the first mail of MailInfo.
				var coupon = ((PKTCouponUse)request).Coupon;
				var reply = (PKTCouponUseResult)result;
				var state = LobbyStateOf(account);
				if (string.IsNullOrEmpty(coupon) || state.Coupons.Contains(coupon))
				{
					reply.ResultCode = PKTCouponUseResult.eResultCode.INVALID_COUPON_STRING;
					return;
				}
				state.Coupons.Add(coupon);
				SendMail(account, Tables.MailInfos.Count > 0 ? Tables.MailInfos[0].Mail_Index : 0);
				reply.ErrorMessage = "Coupon " + coupon + ": the reward is in the mail box.";
			};
			// The option popup's account link adds a platform to the account once; the drop-out's check lists them.
			_areaAnswers[ePacketId.PKTPlatformLinking] = (request, result, account) =>
			{
				if (account == null)
				{
					return;
				}
				var platform = ((PKTPlatformLinking)request).PlatformType;
				var linked = LobbyStateOf(account).LinkedPlatforms;
				if (platform == account.PlatformType || linked.Contains(platform))
				{
					((PKTPlatformLinkingResult)result).ResultCode = PKTPlatformLinkingResult.eResultCode.ALREADY_LINKED_PLATFORM;
					return;
				}
				linked.Add(platform);
				LobbyStateOf(account).LinkedAccountIds[platform] = ((PKTPlatformLinking)request).AccountId;
			};
			_areaAnswers[ePacketId.PKTPlatformLinkedCheck] = (request, result, account) =>
			{
				if (account != null)
				{
					var platforms = new List<ePlatformType>() { account.PlatformType };
					platforms.AddRange(LobbyStateOf(account).LinkedPlatforms);
					((PKTPlatformLinkedCheckResult)result).LinkedPlatformList = platforms;
				}
			};
		}

		/// <summary>Whether the option popup's account link joined the account to that platform's account id, so that a sign-in with it finds the account.</summary>
		private bool IsLinked(Account account, ePlatformType platformType, string accountId)
		{
			string linkedId;
			return LobbyStateOf(account).LinkedAccountIds.TryGetValue(platformType, out linkedId) && linkedId == accountId;
		}

		private LobbyState LobbyStateOf(Account account)
		{
			LobbyState state;
			if (_lobbyStates.TryGetValue(account.AccountSN, out state) == false)
			{
				state = new LobbyState();
				_lobbyStates.Add(account.AccountSN, state);
			}
			return state;
		}

		/// <summary>
		/// The records hold every skill and item index the account has had; those in its storage now are added.
		/// </summary>
		private LobbyState UpdateRecords(Account account)
		{
			var state = LobbyStateOf(account);
			foreach (var skill in account.Data.SkillStorageData.Slot.Values)
			{
				if (skill != null && state.SkillRecords.Contains(skill.SkillIndex) == false)
				{
					state.SkillRecords.Add(skill.SkillIndex);
				}
			}
			foreach (var item in account.Data.ItemStorageData.Slot.Values)
			{
				if (item != null && state.ItemRecords.Contains(item.ItemIndex) == false)
				{
					state.ItemRecords.Add(item.ItemIndex);
				}
			}
			return state;
		}

		/// <summary>
		/// A normal record reward (Record_RewardInfo) is given once, when every skill or item it links is in the
		/// records, and adds a record point; a group reward (Record_RewardGroupInfo) costs its TradeCost in points.
		/// Either sends the row's mail.
		/// </summary>
		private void ReceiveRecordReward(Account account, PKTRecordRewardReceive request, PKTRecordRewardReceiveResult reply)
		{
			var state = UpdateRecords(account);
			int mailIndex = 0;
			if (request.RecordRewardType == eRecordRewardType.Group)
			{
				var row = ReadRows("Record_RewardGroupInfo").Find(cells => Cell(cells, 0) == request.RecordRewardIndex);
				if (row == null || state.RecordRewardPoint < Cell(row, 1))
				{
					reply.ResultCode = PKTRecordRewardReceiveResult.eResultCode.ENOUGH_RECORD_POINT;
					return;
				}
				state.RecordRewardPoint -= Cell(row, 1);
				mailIndex = Cell(row, 4);
			}
			else
			{
				if (state.RecordRewards.Exists(data => data.Index == request.RecordRewardIndex))
				{
					reply.ResultCode = PKTRecordRewardReceiveResult.eResultCode.ALREADY_RECEIVED;
					return;
				}
				var rows = ReadRows("Record_RewardInfo").FindAll(cells => Cell(cells, 0) == request.RecordRewardIndex);
				foreach (var row in rows)
				{
					var records = row[1].Trim() == eRecordDataType.ItemInfo.ToString() ? state.ItemRecords : state.SkillRecords;
					for (int i = 2; i < 14; i++)
					{
						if (Cell(row, i) != 0 && records.Contains(Cell(row, i)) == false)
						{
							rows = null;
							break;
						}
					}
					if (rows == null)
					{
						break;
					}
					mailIndex = Cell(row, 14);
				}
				if (rows == null || rows.Count == 0)
				{
					reply.ResultCode = PKTRecordRewardReceiveResult.eResultCode.UNKNOWN;
					return;
				}
				reply.RecordRewardData = new RecordRewardData() { Index = request.RecordRewardIndex, RewardReceiveDataTime = DateTime.Now };
				state.RecordRewards.Add(reply.RecordRewardData);
				state.RecordRewardPoint++;
			}
			SendMail(account, mailIndex);
			reply.RecordRewardPoint = state.RecordRewardPoint;
			reply.MailDataList = account.MailDataList;
		}

		/// <summary>
		/// The account's missions (kept in its load): one for each row of the MissionInfo tables, at the first step of its quest. A daily
		/// or weekly mission starts again once it expires; progress that the account shows (logins, level, skills,
		/// items, gold) is counted here.
		/// </summary>
		private MissionDataList UpdateMissions(Account account)
		{
			var missions = account.Load.MissionDataList;
			var quests = ReadTable("QuestInfo");
			var tables = new string[] { "MissionInfo_Daily", "MissionInfo_Weekly", "MissionInfo_Hero", "MissionInfo_Skill", "MissionInfo_Item", "MissionInfo_Social" };
			for (int type = 0; type < tables.Length; type++)
			{
				foreach (var row in ReadTable(tables[type]))
				{
					var quest = quests.Find(cells => cells["Quest_Index"] == row["QuestIndex"]);
					if (quest == null)
					{
						continue;
					}
					var mission = missions.Find(data => (int)data.MissionType == type && data.MissionIndex == Number(row["MissionIndex"]));
					var expiration = type == (int)eMissionType.Daily ? DateTime.Today.AddDays(1) : type == (int)eMissionType.Weekly ? DateTime.Today.AddDays(7 - (int)DateTime.Today.DayOfWeek) : DateTime.MaxValue;
					if (mission != null && mission.ExpirationDateTime <= DateTime.Now)
					{
						missions.Remove(mission);
						mission = null;
					}
					if (mission == null)
					{
						mission = GameLib.Utility.ContentsFactoryManager.NewMissionData((eMissionType)type, Number(row["MissionIndex"]), Number(quest["Quest_Step"]), 0,
							VELDANIA.EnumUtility.ParseEnum(quest["ProgressGroup"], eQuestProgressGroup.Max), expiration, DateTime.Now, false);
						missions.Add(mission);
					}
					int value;
					if (mission.ReceivedReward == false && AccountProgress(account, quest["ProgressType"], out value) && value > mission.Value)
					{
						mission.Value = value;
						mission.UpdateDateTime = DateTime.Now;
					}
				}
			}
			return missions;
		}

		private static bool AccountProgress(Account account, string progressType, out int value)
		{
			var accountInfo = account.Data.AccountInfoData;
			switch (VELDANIA.EnumUtility.ParseEnum(progressType, eQuestProgressType.Max))
			{
				case eQuestProgressType.Login_Count:
					value = 1;
					return true;
				case eQuestProgressType.Reach_CharLV:
					value = MainCharacter(account).CharacterLevel;
					return true;
				case eQuestProgressType.Collect_SkillCount:
					value = account.Data.SkillStorageData.Slot.Count;
					return true;
				case eQuestProgressType.Collect_ItemCount:
					value = account.Data.ItemStorageData.Slot.Count;
					return true;
				case eQuestProgressType.Saving_GoldCount:
					value = (int)Math.Min(int.MaxValue, accountInfo.MoneyData.Gold);
					return true;
			}
			value = 0;
			return false;
		}

		/// <summary>
		/// A mission whose progress reached its quest's Progress_Count gives its reward once, by the quest's mail.
		/// </summary>
		private void CompleteMission(Account account, PKTMissionComplete request, PKTMissionCompleteResult reply)
		{
			var missions = UpdateMissions(account);
			var mission = missions.Find(data => data.MissionType == request.MissionType && data.MissionIndex == request.MissionIndex && data.QuestStepID == request.QuestStepId);
			if (mission == null)
			{
				reply.ResultCode = PKTMissionCompleteResult.eResultCode.CANNOT_FIND_REQUEST_MISSION;
				return;
			}
			var tables = new string[] { "MissionInfo_Daily", "MissionInfo_Weekly", "MissionInfo_Hero", "MissionInfo_Skill", "MissionInfo_Item", "MissionInfo_Social" };
			var row = ReadTable(tables[(int)mission.MissionType]).Find(cells => Number(cells["MissionIndex"]) == mission.MissionIndex);
			var quest = row == null ? null : ReadTable("QuestInfo").Find(cells => cells["Quest_Index"] == row["QuestIndex"] && Number(cells["Quest_Step"]) == mission.QuestStepID);
			if (quest == null || mission.ReceivedReward || mission.Value < Number(quest["Progress_Count"]))
			{
				reply.ResultCode = PKTMissionCompleteResult.eResultCode.CANNOT_COMPLETE;
				return;
			}
			mission.ReceivedReward = true;
			mission.UpdateDateTime = DateTime.Now;
			var mail = SendMail(account, Number(quest["Mail_Index"]));
			reply.MailDataList = new MailDataList();
			if (mail != null)
			{
				reply.MailDataList.DataList.Add(mail);
			}
			reply.MissionDataList = new MissionDataList() { mission };
		}

		/// <summary>
		/// The first check of a day counts one more attendance day (after the last row of DailyRewardInfo_Normal it
		/// starts again at one) and sends that day's mail; a later check that day is RECEIVED_TODAY.
		/// </summary>
		private void CheckDailyReward(Account account, PKTDailyRewardCheckResult reply)
		{
			var accountInfo = account.Data.AccountInfoData;
			if (accountInfo.AttendanceUpdateDateTime.Date == DateTime.Today)
			{
				reply.ResultCode = PKTDailyRewardCheckResult.eResultCode.RECEIVED_TODAY;
				return;
			}
			var rows = ReadTable("DailyRewardInfo_Normal");
			accountInfo.AttendanceDayCount = (byte)(accountInfo.AttendanceDayCount >= rows.Count ? 1 : accountInfo.AttendanceDayCount + 1);
			accountInfo.DailyRewardType = eDailyRewardType.Normal;
			accountInfo.AttendanceUpdateDateTime = DateTime.Now;
			var row = rows.Find(cells => Number(cells["DailyReward_Index"]) == accountInfo.AttendanceDayCount);
			SendMail(account, row == null ? 0 : Number(row["DailyReward_Mail_Index"]));
			reply.AttendanceDayCount = accountInfo.AttendanceDayCount;
			reply.DailyRewardType = accountInfo.DailyRewardType;
		}

		/// <summary>
		/// The attendance events, one accrued and one consecutive, each running a week from the account's first
		/// check. The first check of a day counts one more day of each that has a day left in its table
		/// (DailyRewardInfo_Accrue, DailyRewardInfo_Continuity) and sends that day's mail; a later check that day is
		/// RECEIVED_TODAY, and once both have given every day, COMPLETE_ALL.
		/// </summary>
		private void CheckEventAttendance(Account account, PKTEventAttendanceResult reply)
		{
			var events = LobbyStateOf(account).EventAttendances;
			var tables = new string[] { "DailyRewardInfo_Accrue", "DailyRewardInfo_Continuity" };
			if (events.Count == 0)
			{
				for (int type = 0; type < tables.Length; type++)
				{
					events.Add(new AttendanceData() { AttendanceInfoSN = type + 1, AttendanceType = (eEventAttendanceType)type, StartDateTime = DateTime.Today, EndDateTime = DateTime.Today.AddDays(7), UpdateDateTime = DateTime.MinValue });
				}
			}
			reply.AttendanceDateList = events;
			if (events.TrueForAll(data => data.UpdateDateTime.Date == DateTime.Today))
			{
				reply.ResultCode = PKTEventAttendanceResult.eResultCode.RECEIVED_TODAY;
				return;
			}
			var counted = false;
			foreach (var attendance in events)
			{
				var row = ReadTable(tables[(int)attendance.AttendanceType]).Find(cells => Number(cells["DailyReward_Index"]) == attendance.AttendanceCount + 1);
				if (row == null || attendance.UpdateDateTime.Date == DateTime.Today || attendance.EndDateTime < DateTime.Now)
				{
					continue;
				}
				attendance.AttendanceCount++;
				attendance.UpdateDateTime = DateTime.Now;
				SendMail(account, Number(row["DailyReward_Mail_Index"]));
				counted = true;
			}
			if (counted == false)
			{
				reply.ResultCode = PKTEventAttendanceResult.eResultCode.COMPLETE_ALL;
			}
		}

		/// <summary>The mail of the MailInfo row, with its reward, into the account's mail box; null when no row has that index.</summary>
		private MailData SendMail(Account account, int mailIndex)
		{
			var mailInfo = Tables.MailInfos.Find(info => info.Mail_Index == mailIndex);
			return mailInfo == null ? null : account.AddMail(mailInfo, NewRewardData(mailInfo.Reward_Index));
		}

		/// <summary>The rows of a client table, each as its cells (for the tables whose header does not name every column).</summary>
		private List<string[]> ReadRows(string name)
		{
			var rows = new List<string[]>();
			var path = Path.Combine(DataRoot ?? string.Empty, "Bundles", "Data", "BaseLoadInfo", name + ".csv");
			if (File.Exists(path))
			{
				var lines = File.ReadAllLines(path);
				for (int i = 1; i < lines.Length; i++)
				{
					if (lines[i].Trim().Length > 0)
					{
						rows.Add(lines[i].Split(','));
					}
				}
			}
			return rows;
		}

		/// <summary>The rows of a client table, each as column name to cell.</summary>
		private List<Dictionary<string, string>> ReadTable(string name)
		{
			var table = new List<Dictionary<string, string>>();
			var header = ReadHeader(name);
			foreach (var cells in ReadRows(name))
			{
				var row = new Dictionary<string, string>();
				for (int i = 0; i < header.Length; i++)
				{
					row[header[i].Trim()] = i < cells.Length ? cells[i].Trim() : string.Empty;
				}
				table.Add(row);
			}
			return table;
		}

		private string[] ReadHeader(string name)
		{
			var path = Path.Combine(DataRoot ?? string.Empty, "Bundles", "Data", "BaseLoadInfo", name + ".csv");
			return File.Exists(path) ? File.ReadAllLines(path)[0].Split(',') : new string[0];
		}

		private static int Cell(string[] cells, int index)
		{
			return index < cells.Length ? Number(cells[index]) : 0;
		}

		private static int Number(string text)
		{
			int value;
			int.TryParse(text == null ? null : text.Trim(), out value);
			return value;
		}
	}
}
