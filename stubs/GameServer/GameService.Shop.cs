// Stand-in for the game server's shop, friends and guild answers: the shop's goods are the rows of
// the client's Txt_ShopInfo table, a purchase pays with the account's money and gives the good's
// reward or gamble; friends and guild members are the other accounts of this server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using GameLib.Data;
using Packet;
using Packet.Base;
using Packet.Data;
using Packet.DataType;
using Packet.Define;

namespace GameServer
{
	public partial class GameService
	{
		private const int FriendListMax = 50;
		private const int FriendshipGiftPoint = 10;
		/// <summary>The join requests that an account may have waiting at once (the guild screen keeps two).</summary>
		private const int GuildJoinRequestMax = 2;

		private readonly Random _shopRandom = new Random();
		private readonly DateTime _shopSyncDateTime = DateTime.Now;
		private readonly List<CustomGoods> _shopGoods = new List<CustomGoods>();
		private readonly List<CustomGoodsGroup> _shopGroups = new List<CustomGoodsGroup>();
		private readonly HashSet<string> _billingTransactions = new HashSet<string>();
		/// <summary>The hot-time events, those of data/GameServer/RealTimeEvents.json, and their sync time (a whole day in UTC, which comes back from the client as it went).</summary>
		private RealTimeEventSystemDataList _realTimeEvents = new RealTimeEventSystemDataList();
		private readonly DateTime _realTimeEventSyncDateTime = DateTime.UtcNow.Date;
		/// <summary>Each account's game friends, by the friend's AccountSN.</summary>
		private readonly Dictionary<long, Dictionary<long, FriendData>> _friends = new Dictionary<long, Dictionary<long, FriendData>>();
		/// <summary>Each account's friend requests waiting for its answer: the AccountSNs that asked.</summary>
		private readonly Dictionary<long, List<long>> _friendRequests = new Dictionary<long, List<long>>();

		partial void RegisterShop()
		{
			LoadShopGoods();
			_areaAnswers[ePacketId.PKTCustomShopSynCheck] = (request, result, account) => ((PKTCustomShopSynCheckResult)result).LastSyncDateTime = _shopSyncDateTime;
			_areaAnswers[ePacketId.PKTCustomShopOpen] = AnswerShopOpen;
			_areaAnswers[ePacketId.PKTBillingTransactionRequest] = AnswerBillingTransaction;
			_areaAnswers[ePacketId.PKTCustomGoodsBuy] = AnswerGoodsBuy;
			var events = Path.Combine(DataRoot ?? string.Empty, "GameServer", "RealTimeEvents.json");
			if (File.Exists(events))
			{
				_realTimeEvents = JsonFx.Json.JsonReader.Deserialize<RealTimeEventSystemDataList>(File.ReadAllText(events));
			}
			_areaAnswers[ePacketId.PKTRealTimeEventSyncCheck] = AnswerRealTimeEventSyncCheck;
			_areaAnswers[ePacketId.PKTFriendInfo] = AnswerFriendInfo;
			_areaAnswers[ePacketId.PKTFriendRecommendList] = AnswerFriendRecommendList;
			_areaAnswers[ePacketId.PKTFriendFindByNickname] = AnswerFriendFindByNickname;
			_areaAnswers[ePacketId.PKTFriendRequest] = AnswerFriendRequest;
			_areaAnswers[ePacketId.PKTFriendAccept] = AnswerFriendAccept;
			_areaAnswers[ePacketId.PKTFriendDeny] = AnswerFriendDeny;
			_areaAnswers[ePacketId.PKTFriendDelete] = AnswerFriendDelete;
			_areaAnswers[ePacketId.PKTFriendGiftPoints] = AnswerFriendGiftPoints;
			_areaAnswers[ePacketId.PKTFriendVisit] = AnswerFriendVisit;
			_areaAnswers[ePacketId.PKTGuildRecommendationSearch] = AnswerGuildRecommendationSearch;
			_areaAnswers[ePacketId.PKTGuildFindNameInfo] = AnswerGuildFindNameInfo;
			_areaAnswers[ePacketId.PKTGuildNameCheckRepetition] = AnswerGuildNameCheckRepetition;
			_areaAnswers[ePacketId.PKTGuildRequestDataLoad] = AnswerGuildRequestDataLoad;
			_areaAnswers[ePacketId.PKTGuildJoinCancel] = (request, result, account) => CancelGuildJoin(account);
			_areaAnswers[ePacketId.PKTGuildJoinReject] = AnswerGuildJoinReject;
			_areaAnswers[ePacketId.PKTGuildAttendance] = AnswerGuildAttendance;
			_areaAnswers[ePacketId.PKTGuildAttendanceReward] = AnswerGuildAttendanceReward;
			_areaAnswers[ePacketId.PKTGuildMemberGrade] = AnswerGuildMemberGrade;
			_areaAnswers[ePacketId.PKTGuildForceDropOut] = AnswerGuildForceDropOut;
			_areaAnswers[ePacketId.PKTGuildDropOut] = AnswerGuildDropOut;
			_areaAnswers[ePacketId.PKTGuildDestroy] = AnswerGuildDestroy;
			_areaAnswers[ePacketId.PKTGuildFreeJoinMode] = (request, result, account) => UpdateGuild(account, guild => guild.GuildInfoData.FreeJoin = ((PKTGuildFreeJoinMode)request).FreeJoin);
			_areaAnswers[ePacketId.PKTGuildNotice] = (request, result, account) => UpdateGuild(account, guild => guild.GuildInfoData.Notice = ((PKTGuildNotice)request).Notice);
			_areaAnswers[ePacketId.PKTGuildVisit] = AnswerGuildVisit;
			_areaAnswers[ePacketId.PKTGuildVisitGuildSkillDataLoad] = AnswerGuildVisitSkillDataLoad;
			_areaAnswers[ePacketId.PKTGuildLevel] = AnswerGuildLevel;
			_areaAnswers[ePacketId.PKTGuildBuffLevel] = AnswerGuildBuffLevel;
			_areaAnswers[ePacketId.PKTGuildSkill] = AnswerGuildSkill;
			_areaAnswers[ePacketId.PKTGuildBuff] = AnswerGuildBuff;
		}

		/// <summary>
		/// One good per Txt_ShopInfo row, on sale from a year ago to a year ahead; its contents are
		/// the reward of its Reward_Index row. The Package goods also make one popup group.
		/// </summary>
		private void LoadShopGoods()
		{
			var packageGroup = new CustomGoodsGroup() { PopupType = ePopupType.Group, GroupSN = 1, GroupUniqueId = new Guid(1, 0, 0, new byte[8]), Name = "Package", StartDateTime = DateTime.Today.AddYears(-1), EndDateTime = DateTime.Today.AddYears(1) };
			foreach (var row in ReadTable("Txt_ShopInfo"))
			{
				var index = Number(row["Shop_Index"]);
				var goods = new CustomGoods()
				{
					SN = index, UniqueId = new Guid(index, 0, 0, new byte[8]), SortedIndex = (byte)Number(row["Category_Index"]), UpdateSequence = 1,
					ShopCategory = VELDANIA.EnumUtility.ParseEnum(row["Shop_Category"], eShopCategory.Max), BuyLimitType = eBuyLimitType.DoNotInit,
					PaymentMethods = VELDANIA.EnumUtility.ParseEnum(row["Money_Type"], eShopMoneyType.Max), Price = Number(row["Price"]),
					ImageType = eImageType.InGame, Image = row["Goods_Image"], Name = row["Goods_Name"], Description = row["Goods_Description"],
					BonusDescription = row["Bonus_Description"] == "0" ? string.Empty : row["Bonus_Description"],
					SalesStartDateTime = DateTime.Today.AddYears(-1), SalesEndDateTime = DateTime.Today.AddYears(1),
				};
				goods.GamblePlayType = row["GamblePlayType"] == "Max" ? string.Empty : row["GamblePlayType"];
				goods.ProductId = goods.PaymentMethods == eShopMoneyType.Payment ? "goods_" + index : string.Empty;
				var reward = NewRewardData(Number(row.ContainsKey("Reward_Index") ? row["Reward_Index"] : "0"));
				if (reward.RewardType != eRewardType.Max)
				{
					goods.ContentsList.Add(new CustomContents() { RewardType = reward.RewardType, Value = reward.Value, Count = (byte)reward.Count });
				}
				if (goods.ShopCategory == eShopCategory.Package)
				{
					packageGroup.GoodsSNList.Add(index);
				}
				_shopGoods.Add(goods);
			}
			if (packageGroup.GoodsSNList.Count > 0)
			{
				_shopGroups.Add(packageGroup);
				// and the first package alone in a single popup, shown after the group
				var single = new CustomGoodsGroup() { PopupType = ePopupType.Single, GroupSN = 2, GroupUniqueId = new Guid(2, 0, 0, new byte[8]), Name = "Starter Package", StartDateTime = packageGroup.StartDateTime, EndDateTime = packageGroup.EndDateTime };
				single.GoodsSNList.Add(packageGroup.GoodsSNList[0]);
				_shopGroups.Add(single);
			}
		}

		/// <summary>The goods shop gets every good but the packages; the popup packages get the packages and their group; All gets both.</summary>
		private void AnswerShopOpen(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTCustomShopOpenResult)result;
			var openType = ((PKTCustomShopOpen)request).ShopOpenType;
			reply.GoodsList = _shopGoods.FindAll(goods => openType == eShopOpenType.All || (goods.ShopCategory == eShopCategory.Package) == (openType == eShopOpenType.PopupPackage));
			reply.GroupList = openType == eShopOpenType.GoodsShop ? new List<CustomGoodsGroup>() : _shopGroups;
			reply.LastSyncDateTime = _shopSyncDateTime;
		}

		/// <summary>An in-app purchase starts with a transaction id that the purchase must bring back.</summary>
		private void AnswerBillingTransaction(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTBillingTransactionRequestResult)result;
			var goods = _shopGoods.Find(data => data.SN == ((PKTBillingTransactionRequest)request).CustomGoodsSN);
			if (goods == null || goods.PaymentMethods != eShopMoneyType.Payment)
			{
				reply.ResultCode = PKTBillingTransactionRequestResult.eResultCode.SYNCHRONIZATION_IS_REQUIRED;
				return;
			}
			reply.ProductId = goods.ProductId;
			reply.TransactionId = Guid.NewGuid().ToString("N");
			_billingTransactions.Add(reply.TransactionId);
		}

		/// <summary>
		/// Pays the good's price with the account's money (an in-app good needs its transaction id
		/// and the market's receipt) and gives its gamble or its contents.
		/// </summary>
		private void AnswerGoodsBuy(IPacket request, IPacket result, Account account)
		{
			var packet = (PKTCustomGoodsBuy)request;
			var reply = (PKTCustomGoodsBuyResult)result;
			var goods = _shopGoods.Find(data => data.SN == packet.CustomGoodsSN);
			if (account == null || goods == null || goods.UpdateSequence != packet.CustomGoodsUpdateSequence)
			{
				reply.ResultCode = PKTCustomGoodsBuyResult.eResultCode.SYNCHRONIZATION_IS_REQUIRED;
				return;
			}
			var money = account.Data.AccountInfoData.MoneyData;
			var price = (int)goods.Price;
			switch (goods.PaymentMethods)
			{
				case eShopMoneyType.Payment:
					if (string.IsNullOrEmpty(packet.MarketReceipt) || _billingTransactions.Remove(packet.TransactionId ?? string.Empty) == false)
					{
						reply.ResultCode = PKTCustomGoodsBuyResult.eResultCode.INVALID_MARKET_RECEIPT;
						return;
					}
					break;
				case eShopMoneyType.Cash:
					if (money.Cash < price)
					{
						reply.ResultCode = PKTCustomGoodsBuyResult.eResultCode.CASH_IS_NOT_ENOUGH;
						return;
					}
					money.Cash -= price;
					break;
				case eShopMoneyType.Gold:
					if (money.Gold < price)
					{
						reply.ResultCode = PKTCustomGoodsBuyResult.eResultCode.GOLD_IS_NOT_ENOUGH;
						return;
					}
					money.Gold -= price;
					break;
				case eShopMoneyType.FriendshipPoint:
					if (account.Data.AccountInfoData.FriendshipPoint < price)
					{
						reply.ResultCode = PKTCustomGoodsBuyResult.eResultCode.FRIENDSHIPOINT_IS_NOT_ENOUGH;
						return;
					}
					account.Data.AccountInfoData.FriendshipPoint -= price;
					break;
				case eShopMoneyType.ContributePoint:
					if (account.Load.GuildContributePoint < price)
					{
						reply.ResultCode = PKTCustomGoodsBuyResult.eResultCode.CONTRIBUTEPOINT_IS_NOT_ENOUGH;
						return;
					}
					account.Load.GuildContributePoint -= price;
					break;
			}
			// a gamble draws among the skills or items that the game names (Txt_SkillInfo, Txt_ItemInfo)
			var count = goods.GamblePlayType.EndsWith("Eleven") ? 11 : 1;
			if (goods.GamblePlayType.StartsWith("Skill"))
			{
				var named = ReadRows("Txt_SkillInfo").Select(cells => Number(cells[0])).ToList();
				var skills = Tables.SkillInfos.Values.Where(info => named.Contains(info.Skill_Index)).ToList();
				for (int i = 0; i < count && skills.Count > 0; i++)
				{
					reply.SkillStorageSlotDataList.Add(account.AddSkill(skills[_shopRandom.Next(skills.Count)]));
				}
			}
			else if (goods.GamblePlayType.StartsWith("Item"))
			{
				var named = ReadRows("Txt_ItemInfo").Select(cells => Number(cells[0])).ToList();
				var items = Tables.ItemInfos.Values.Where(info => named.Contains(info.Item_Index)).ToList();
				for (int i = 0; i < count && items.Count > 0; i++)
				{
					reply.ItemStorageSlotDataList.Add(account.AddItem(items[_shopRandom.Next(items.Count)]));
				}
			}
			else if (goods.ShopCategory == eShopCategory.Power)
			{
				var powers = account.Data.AccountInfoData.StagePowerDataList.DataList;
				powers[0].StagePowerCount = Math.Max(powers[0].StagePowerCount, Tables.AccountSetInfo.Def_StagePower[0]);
			}
			foreach (var contents in goods.ContentsList)
			{
				GiveReward(account, new RewardData() { RewardType = contents.RewardType, Value = contents.Value, Count = contents.Count }, reply.SkillStorageSlotDataList, reply.ItemStorageSlotDataList);
			}
			reply.PropertyData = NewPropertyData(account);
		}

		/// <summary>Money and points add up; a skill or item goes into the storage and into the slot lists.</summary>
		private void GiveReward(Account account, RewardData reward, SkillStorageSlotDataList skillSlots, ItemStorageSlotDataList itemSlots)
		{
			var accountInfo = account.Data.AccountInfoData;
			SkillInfo skillInfo;
			ItemInfo itemInfo;
			switch (reward.RewardType)
			{
				case eRewardType.Gold:
					accountInfo.MoneyData.Gold += reward.Value;
					break;
				case eRewardType.Cash:
					accountInfo.MoneyData.Cash += reward.Value;
					break;
				case eRewardType.FriendshipPoint:
					accountInfo.FriendshipPoint += reward.Value;
					break;
				case eRewardType.SkillFixed:
					if (Tables.SkillInfos.TryGetValue(reward.Value, out skillInfo))
					{
						skillSlots.Add(account.AddSkill(skillInfo, reward.Count));
					}
					break;
				case eRewardType.ItemFixed:
					for (int i = 0; i < reward.Count && Tables.ItemInfos.TryGetValue(reward.Value, out itemInfo); i++)
					{
						itemSlots.Add(account.AddItem(itemInfo));
					}
					break;
			}
		}

		/// <summary>A client whose last sync is not the events' sync time gets the events.</summary>
		private void AnswerRealTimeEventSyncCheck(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTRealTimeEventSyncCheckResult)result;
			if (((PKTRealTimeEventSyncCheck)request).LastSyncDateTime != _realTimeEventSyncDateTime)
			{
				reply.ResultCode = PKTRealTimeEventSyncCheckResult.eResultCode.SYNCHRONIZATION_IS_REQUIRED;
				reply.RealTimeEventSystemDataList = _realTimeEvents;
				reply.LastSyncDateTime = _realTimeEventSyncDateTime;
			}
		}

		// ---- friends ----

		private Dictionary<long, FriendData> Friends(long accountSN)
		{
			Dictionary<long, FriendData> friends;
			if (_friends.TryGetValue(accountSN, out friends) == false)
			{
				_friends[accountSN] = friends = new Dictionary<long, FriendData>();
			}
			return friends;
		}

		private List<long> FriendRequests(long accountSN)
		{
			List<long> requests;
			if (_friendRequests.TryGetValue(accountSN, out requests) == false)
			{
				_friendRequests[accountSN] = requests = new List<long>();
			}
			return requests;
		}

		/// <summary>What another player sees of the account: its main character's look and level.</summary>
		private static FriendSummaryData FriendSummary(Account account)
		{
			var character = MainCharacter(account);
			return new FriendSummaryData()
			{
				AccountSN = account.AccountSN, NickName = account.Data.AccountInfoData.NickName, LoginDateTime = account.Data.AccountInfoData.LoginDateTime,
				CostumeIndex = character.CostumeIndex, CharacterTarget = (eCharacterTarget)(character.CharacterIndex - 1), CharacterGrade = character.CharacterGrade, Level = character.CharacterLevel,
			};
		}

		private void AnswerFriendInfo(IPacket request, IPacket result, Account account)
		{
			var info = ((PKTFriendInfoResult)result).FriendInfo;
			if (account == null)
			{
				return;
			}
			foreach (var friend in Friends(account.AccountSN))
			{
				var peer = FindAccount(friend.Key);
				if (peer != null)
				{
					friend.Value.FriendSummaryData = FriendSummary(peer);
					info.GameFriend.FriendDataMap[friend.Key.ToString()] = friend.Value;
				}
			}
			foreach (var accountSN in FriendRequests(account.AccountSN))
			{
				var peer = FindAccount(accountSN);
				if (peer != null)
				{
					info.AcceptStandbyList.Add(FriendSummary(peer));
				}
			}
		}

		/// <summary>Up to ten players with a nickname who are not friends and have no request waiting either way.</summary>
		private void AnswerFriendRecommendList(IPacket request, IPacket result, Account account)
		{
			var list = ((PKTFriendRecommendListResult)result).FriendRecommandDataList;
			foreach (var peer in _accounts.Values)
			{
				if (list.Count < 10 && account != null && peer != account && string.IsNullOrEmpty(peer.Data.AccountInfoData.NickName) == false && Friends(account.AccountSN).ContainsKey(peer.AccountSN) == false
					&& FriendRequests(account.AccountSN).Contains(peer.AccountSN) == false && FriendRequests(peer.AccountSN).Contains(account.AccountSN) == false)
				{
					list.Add(FriendSummary(peer));
				}
			}
		}

		private void AnswerFriendFindByNickname(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTFriendFindByNicknameResult)result;
			var nickName = ((PKTFriendFindByNickname)request).Nickname;
			var peer = _accounts.Values.FirstOrDefault(data => string.IsNullOrEmpty(nickName) == false && data.Data.AccountInfoData.NickName == nickName);
			if (account == null || peer == null)
			{
				reply.ResultCode = PKTFriendFindByNicknameResult.eResultCode.CANNOT_FIND_FRIEND_DATA;
			}
			else if (peer == account)
			{
				reply.ResultCode = PKTFriendFindByNicknameResult.eResultCode.CANNOT_SEARCH_SELF;
			}
			else if (Friends(account.AccountSN).ContainsKey(peer.AccountSN))
			{
				reply.ResultCode = PKTFriendFindByNicknameResult.eResultCode.TARGET_IS_FRIEND;
			}
			else
			{
				reply.FriendSummaryData = FriendSummary(peer);
			}
		}

		private void AnswerFriendRequest(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTFriendRequestResult)result;
			var peer = FindAccount(((PKTFriendRequest)request).FriendAccountSN);
			if (account == null || peer == null || peer == account)
			{
				reply.ResultCode = PKTFriendRequestResult.eResultCode.CANNOT_FIND_TARGET_FRIEND_DATA;
			}
			else if (Friends(account.AccountSN).ContainsKey(peer.AccountSN))
			{
				reply.ResultCode = PKTFriendRequestResult.eResultCode.TARGET_IS_A_FRIEND;
			}
			else if (Friends(account.AccountSN).Count >= FriendListMax)
			{
				reply.ResultCode = PKTFriendRequestResult.eResultCode.MY_FRIEND_LIST_MAX;
			}
			else if (Friends(peer.AccountSN).Count >= FriendListMax)
			{
				reply.ResultCode = PKTFriendRequestResult.eResultCode.TARGET_FRIEND_LIST_MAX;
			}
			else if (FriendRequests(peer.AccountSN).Contains(account.AccountSN))
			{
				reply.ResultCode = PKTFriendRequestResult.eResultCode.FIND_IN_ACCEPT_STANDBYLIST;
			}
			else if (FriendRequests(account.AccountSN).Contains(peer.AccountSN))
			{
				reply.ResultCode = PKTFriendRequestResult.eResultCode.FIND_IN_MY_ACCEPT_STANDBYLIST;
			}
			else
			{
				FriendRequests(peer.AccountSN).Add(account.AccountSN);
			}
		}

		private void AnswerFriendAccept(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTFriendAcceptResult)result;
			var peer = FindAccount(((PKTFriendAccept)request).FriendAccountSN);
			if (account == null || peer == null || FriendRequests(account.AccountSN).Remove(peer.AccountSN) == false)
			{
				reply.ResultCode = PKTFriendAcceptResult.eResultCode.CANNOT_FIND_INFO_FROM_ACCEPT_STANDBY_LIST;
			}
			else if (Friends(account.AccountSN).Count >= FriendListMax)
			{
				reply.ResultCode = PKTFriendAcceptResult.eResultCode.MY_FRIEND_LIST_MAX;
			}
			else if (Friends(peer.AccountSN).Count >= FriendListMax)
			{
				reply.ResultCode = PKTFriendAcceptResult.eResultCode.TARGET_FRIEND_LIST_MAX;
			}
			else
			{
				Friends(account.AccountSN)[peer.AccountSN] = new FriendData() { FriendSummaryData = FriendSummary(peer) };
				Friends(peer.AccountSN)[account.AccountSN] = new FriendData() { FriendSummaryData = FriendSummary(account) };
			}
		}

		private void AnswerFriendDeny(IPacket request, IPacket result, Account account)
		{
			if (account == null || FriendRequests(account.AccountSN).Remove(((PKTFriendDeny)request).FriendAccountSN) == false)
			{
				((PKTFriendDenyResult)result).ResultCode = PKTFriendDenyResult.eResultCode.CANNOT_FIND_INFO_FROM_ACCEPT_STANDBY_LIST;
			}
		}

		private void AnswerFriendDelete(IPacket request, IPacket result, Account account)
		{
			var friendAccountSN = ((PKTFriendDelete)request).FriendAccountSN;
			if (account == null || Friends(account.AccountSN).Remove(friendAccountSN) == false)
			{
				((PKTFriendDeleteResult)result).ResultCode = PKTFriendDeleteResult.eResultCode.CANNOT_FIND_MY_FRIEND_DATA;
				return;
			}
			Friends(friendAccountSN).Remove(account.AccountSN);
		}

		/// <summary>Once a day to each friend: both get the friendship points.</summary>
		private void AnswerFriendGiftPoints(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTFriendGiftPointsResult)result;
			var friendAccountSN = ((PKTFriendGiftPoints)request).FriendAccountSN;
			FriendData friend;
			var peer = FindAccount(friendAccountSN);
			if (account == null || peer == null || Friends(account.AccountSN).TryGetValue(friendAccountSN, out friend) == false)
			{
				reply.ResultCode = PKTFriendGiftPointsResult.eResultCode.TARGET_IS_NOT_FRIEND;
				return;
			}
			if (friend.PointSendDateTime.Date == DateTime.Today)
			{
				reply.ResultCode = PKTFriendGiftPointsResult.eResultCode.INTERVAL_ERROR;
				return;
			}
			friend.PointSendDateTime = DateTime.Now;
			account.Data.AccountInfoData.FriendshipPoint += FriendshipGiftPoint;
			peer.Data.AccountInfoData.FriendshipPoint += FriendshipGiftPoint;
			reply.GiftDateTime = friend.PointSendDateTime;
			reply.FriendshipPoint = account.Data.AccountInfoData.FriendshipPoint;
		}

		/// <summary>
		/// The helping friend of a stage start (the request's SelectFriendAccountSN): its first decks,
		/// storages and talents go into the result's Friend* members, and the friend is kept on the account
		/// for the stop, which marks the help used when the friend was called (SpendFriendHelp); a friend
		/// who helped today helps again from midnight on (ALREADY_BEEN_USED_FRIEND).
		/// For the answers of PKTAdventureStart and PKTStoryDungeonStart.
		/// </summary>
		public void AnswerFriendHelp(IPacket request, IPacket result, Account account)
		{
			var friendAccountSN = request.GetType().GetProperty("SelectFriendAccountSN").GetValue(request);
			FriendData friend;
			var peer = FindAccount((long)friendAccountSN);
			if (account == null || peer == null || Friends(account.AccountSN).TryGetValue(peer.AccountSN, out friend) == false)
			{
				return;
			}
			if (friend.UseDateTime >= DateTime.Today)
			{
				SetMember(result, "ResultCode", "ALREADY_BEEN_USED_FRIEND");
				return;
			}
			account.HelpFriend = friend;
			var character = MainCharacter(peer);
			SetMember(result, "FriendSkillDeckData", character.SkillDeckDataList.FirstOrDefault());
			SetMember(result, "FriendItemDeckData", character.ItemDeckDataList.FirstOrDefault());
			SetMember(result, "FriendCharacterTalentDataMap", character.CharacterTalentDataMap);
			SetMember(result, "FriendSkillStorageData", peer.Data.SkillStorageData);
			SetMember(result, "FriendItemStorageData", peer.Data.ItemStorageData);
		}

		/// <summary>A stage's stop (its IsUsedFriend): the friend picked at its start, if called in the battle, has helped today.</summary>
		private void SpendFriendHelp(Account account, bool isUsedFriend)
		{
			if (isUsedFriend && account.HelpFriend != null)
			{
				account.HelpFriend.UseDateTime = DateTime.Now;
			}
			account.HelpFriend = null;
		}

		/// <summary>A player's main character with its first decks and storages, friend or not (the arena, guild and match-up visit others too).</summary>
		private void AnswerFriendVisit(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTFriendVisitResult)result;
			var peer = FindAccount(((PKTFriendVisit)request).FriendAccountSN);
			if (account == null || peer == null)
			{
				reply.ResultCode = PKTFriendVisitResult.eResultCode.CANNOT_FIND_FRIEND_ACCOUNT_DATA;
				return;
			}
			var character = MainCharacter(peer);
			reply.CharacterTarget = (eCharacterTarget)(character.CharacterIndex - 1);
			reply.CharacterGrade = character.CharacterGrade;
			reply.CharacterLevel = character.CharacterLevel;
			reply.CostumeIndex = character.CostumeIndex;
			reply.SkillDeckData = character.SkillDeckDataList.FirstOrDefault() ?? reply.SkillDeckData;
			reply.ItemDeckData = character.ItemDeckDataList.FirstOrDefault() ?? reply.ItemDeckData;
			reply.CharacterTalentDataMap = character.CharacterTalentDataMap;
			reply.SkillStorageData = peer.Data.SkillStorageData;
			reply.ItemStorageData = peer.Data.ItemStorageData;
		}
	
		// ---- guilds ----

		private GuildListData GuildListData(GuildData guild)
		{
			var master = guild.GuildMemberDataMap.DataMap.FirstOrDefault(member => member.Value.Grade == eGuildGrade.Master);
			var masterSN = master.Key == null ? 0 : long.Parse(master.Key);
			var listData = GameLib.Utility.ContentsFactoryManager.NewGuildListData(guild.Guild_SN, guild.GuildInfoData.GuildName, guild.GuildInfoData.Emblem, guild.GuildInfoData.Level, guild.GuildInfoData.FreeJoin, masterSN, master.Value == null ? string.Empty : master.Value.NickName);
			listData.GuildMemberCount = guild.GuildMemberDataMap.DataMap.Count;
			listData.GuildBuffLevel = guild.GuildInfoData.GuildBuffLevel;
			return listData;
		}

		/// <summary>The guilds that are not full and that the account is not in.</summary>
		private void AnswerGuildRecommendationSearch(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTGuildRecommendationSearchResult)result;
			foreach (var guild in _guilds.Values)
			{
				if (guild.GuildMemberDataMap.DataMap.Count < Tables.GuildInfo.Max_Count && (account == null || guild.GuildMemberDataMap.DataMap.ContainsKey(account.AccountSN.ToString()) == false))
				{
					reply.SendGuildListDataList.Add(GuildListData(guild));
				}
			}
		}

		private void AnswerGuildRequestDataLoad(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTGuildRequestDataLoadResult)result;
			reply.GuildRequestDataMap = account == null ? new GuildRequestDataMap() : account.Data.GuildRequestDataMap;
			reply.LimitGuildJoinCount = GuildJoinRequestMax;
		}

		private void AnswerGuildFindNameInfo(IPacket request, IPacket result, Account account)
		{
			var name = ((PKTGuildFindNameInfo)request).GuildName;
			var guild = _guilds.Values.FirstOrDefault(data => data.GuildInfoData.GuildName == name);
			if (guild == null)
			{
				SetMember(result, "ResultCode", "CANNOT_FIND_GUILD_DATA_INFO");
				return;
			}
			((PKTGuildFindNameInfoResult)result).GuildListData = GuildListData(guild);
		}

		private void AnswerGuildNameCheckRepetition(IPacket request, IPacket result, Account account)
		{
			var name = ((PKTGuildNameCheckRepetition)request).GuildName;
			if (_guilds.Values.Any(data => data.GuildInfoData.GuildName == name))
			{
				SetMember(result, "ResultCode", "EXISTED_GUILD_NAME");
			}
		}

		/// <summary>The account's join requests end, in every guild that it asked.</summary>
		private void CancelGuildJoin(Account account)
		{
			if (account == null)
			{
				return;
			}
			foreach (var guild in _guilds.Values)
			{
				guild.GuildJoinDataMap.DataMap.Remove(account.AccountSN.ToString());
			}
			account.Data.GuildRequestDataMap.DataMap.Clear();
		}

		private void AnswerGuildJoinReject(IPacket request, IPacket result, Account account)
		{
			var guild = FindGuild(account);
			var peer = FindAccount(((PKTGuildJoinReject)request).PeerAccountSN);
			if (guild != null && peer != null)
			{
				guild.GuildJoinDataMap.DataMap.Remove(peer.AccountSN.ToString());
				peer.Data.GuildRequestDataMap.DataMap.Remove(guild.Guild_SN.ToString());
			}
		}

		/// <summary>At the guild's reset time today's attendance becomes yesterday's, and a new day's begins.</summary>
		private static void RollGuildAttendance(GuildData guild)
		{
			if (DateTime.Now >= guild.GuildInfoData.AttendanceResetDateTime)
			{
				guild.GuildInfoData.YesterdayAttendanceCount = guild.GuildInfoData.TodayAttendanceCount;
				guild.GuildInfoData.TodayAttendanceCount = 0;
				guild.GuildInfoData.AttendanceResetDateTime = DateTime.Today.AddDays(1);
				foreach (var member in guild.GuildMemberDataMap.DataMap.Values)
				{
					member.Attendance = false;
				}
			}
		}

		/// <summary>Once a day: the member's attendance counts for the guild.</summary>
		private void AnswerGuildAttendance(IPacket request, IPacket result, Account account)
		{
			var guild = FindGuild(account);
			var reply = (PKTGuildAttendanceResult)result;
			GuildMemberData member;
			if (guild == null || guild.GuildMemberDataMap.DataMap.TryGetValue(account.AccountSN.ToString(), out member) == false)
			{
				SetMember(result, "ResultCode", "NOT_GUILD_MEMBER");
				return;
			}
			RollGuildAttendance(guild);
			var guildInfo = account.Data.AccountInfoData.AccountGuildInfoData;
			if (guildInfo.GuildAttendanceDateTime.Date == DateTime.Today)
			{
				SetMember(result, "ResultCode", "NOT_PASS_ATTENDANCE_DATETIME");
				return;
			}
			member.Attendance = true;
			guild.GuildInfoData.TodayAttendanceCount++;
			guildInfo.GuildAttendanceDateTime = DateTime.Now;
			reply.Guild_SN = guild.Guild_SN;
			reply.GuildAttendanceDateTime = guildInfo.GuildAttendanceDateTime;
		}

		/// <summary>Once a day, the highest tier of Txt_GuildInfo_AttendanceReward that yesterday's attendance reached mails the member
		/// the RewardInfo row of the tier's place (the first tier RewardIndex 1, the next 2...).</summary>
		private void AnswerGuildAttendanceReward(IPacket request, IPacket result, Account account)
		{
			var guild = FindGuild(account);
			var reply = (PKTGuildAttendanceRewardResult)result;
			if (guild == null)
			{
				reply.ResultCode = PKTGuildAttendanceRewardResult.eResultCode.NOT_GUILD_MEMBER;
				return;
			}
			var guildInfo = account.Data.AccountInfoData.AccountGuildInfoData;
			var tier = ReadRows("Txt_GuildInfo_AttendanceReward").FindLastIndex(cells => Cell(cells, 0) <= guild.GuildInfoData.YesterdayAttendanceCount);
			if (guildInfo.GuildAttendanceRewardDateTime.Date == DateTime.Today)
			{
				reply.ResultCode = PKTGuildAttendanceRewardResult.eResultCode.NOT_PASS_ATTENDANCE_REWARD_DATETIME;
				return;
			}
			if (tier < 0 || Tables.MailInfos.Count == 0)
			{
				reply.ResultCode = PKTGuildAttendanceRewardResult.eResultCode.INVALID_ATTENDANCE_REWARD_INFO;
				return;
			}
			account.AddMail(Tables.MailInfos[0], NewRewardData(tier + 1));
			guildInfo.GuildAttendanceRewardDateTime = DateTime.Now;
			reply.Guild_SN = guild.Guild_SN;
			reply.MailDataList = account.MailDataList;
			reply.GuildAttendanceRewardDateTime = guildInfo.GuildAttendanceRewardDateTime;
		}

		private void AnswerGuildMemberGrade(IPacket request, IPacket result, Account account)
		{
			var packet = (PKTGuildMemberGrade)request;
			var guild = FindGuild(account);
			GuildMemberData member;
			if (guild != null && guild.GuildMemberDataMap.DataMap.TryGetValue(packet.MemberAccountSN.ToString(), out member))
			{
				if (packet.MemberGrade == eGuildGrade.Master)
				{
					guild.GuildMemberDataMap.DataMap[account.AccountSN.ToString()].Grade = eGuildGrade.Normal;
				}
				member.Grade = packet.MemberGrade;
			}
		}

		private void AnswerGuildForceDropOut(IPacket request, IPacket result, Account account)
		{
			var guild = FindGuild(account);
			var peer = FindAccount(((PKTGuildForceDropOut)request).PeerAccountSN);
			if (guild != null && peer != null && peer != account)
			{
				LeaveGuild(peer, guild);
			}
		}

		private void AnswerGuildDropOut(IPacket request, IPacket result, Account account)
		{
			var guild = FindGuild(account);
			var reply = (PKTGuildDropOutResult)result;
			if (guild != null)
			{
				LeaveGuild(account, guild);
				reply.Guild_SN = account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN;
				reply.GuildDropOutDateTime = account.Data.AccountInfoData.AccountGuildInfoData.GuildDropOutDateTime;
			}
		}

		/// <summary>The master alone may end the guild; every member leaves it.</summary>
		private void AnswerGuildDestroy(IPacket request, IPacket result, Account account)
		{
			var guild = FindGuild(account);
			var reply = (PKTGuildDestroyResult)result;
			if (guild == null)
			{
				reply.ResultCode = PKTGuildDestroyResult.eResultCode.CANNOT_FIND_GUILD_DATA_INFO;
				return;
			}
			if (guild.GuildMemberDataMap.DataMap[account.AccountSN.ToString()].Grade != eGuildGrade.Master)
			{
				reply.ResultCode = PKTGuildDestroyResult.eResultCode.NOT_GUILD_MASTER_GRADE;
				return;
			}
			foreach (var memberSN in guild.GuildMemberDataMap.DataMap.Keys.ToList())
			{
				var member = FindAccount(long.Parse(memberSN));
				if (member != null)
				{
					LeaveGuild(member, guild);
				}
			}
			_guilds.Remove(guild.Guild_SN);
			account.Data.AccountInfoData.AccountGuildInfoData.GuildDestroyDateTime = DateTime.Now;
			reply.GuildDestroyDateTime = DateTime.Now;
			reply.GuildDropOutDateTime = account.Data.AccountInfoData.AccountGuildInfoData.GuildDropOutDateTime;
		}

		private static void LeaveGuild(Account account, GuildData guild)
		{
			guild.GuildMemberDataMap.DataMap.Remove(account.AccountSN.ToString());
			guild.GuildInfoData.GuildMemberCount = guild.GuildMemberDataMap.DataMap.Count;
			account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN = 0;
			account.Data.AccountInfoData.AccountGuildInfoData.GuildDropOutDateTime = DateTime.Now;
			account.Load.GuildName = string.Empty;
		}

		private void UpdateGuild(Account account, Action<GuildData> update)
		{
			var guild = FindGuild(account);
			if (guild != null)
			{
				update(guild);
			}
		}

		private void AnswerGuildVisit(IPacket request, IPacket result, Account account)
		{
			GuildData guild;
			if (_guilds.TryGetValue(((PKTGuildVisit)request).Guild_SN, out guild) == false)
			{
				SetMember(result, "ResultCode", "CANNOT_FIND_GUILD_DATA_INFO");
				return;
			}
			CopyMembers(guild, result);
			((PKTGuildVisitResult)result).Guild_SN = guild.Guild_SN;
		}

		private void AnswerGuildVisitSkillDataLoad(IPacket request, IPacket result, Account account)
		{
			GuildData guild;
			if (_guilds.TryGetValue(((PKTGuildVisitGuildSkillDataLoad)request).Guild_SN, out guild))
			{
				((PKTGuildVisitGuildSkillDataLoadResult)result).GuildSkillDataMap = guild.GuildSkillDataMap;
			}
		}
	
		/// <summary>The row of a client table whose first cell is the key, as its cells; null when there is none.</summary>
		private string[] GuildRow(string table, int key)
		{
			return ReadRows(table).Find(cells => Number(cells[0]) == key);
		}

		/// <summary>A member's clear of a content earns the guild that content's AddGuildPoint_ of GuildInfo.</summary>
		private void AddGuildPoint(Account account, eGuildPoint type)
		{
			var guild = FindGuild(account);
			var rows = ReadTable("GuildInfo");
			if (guild != null && rows.Count > 0)
			{
				guild.GuildInfoData.GuildPoint += Cell(rows[0], "AddGuildPoint_" + type);
			}
		}

		/// <summary>A level up spends the guild points that GuildInfo_Level asks for the next level.</summary>
		private void AnswerGuildLevel(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTGuildLevelResult)result;
			var guild = FindGuild(account);
			var row = guild == null ? null : GuildRow("GuildInfo_Level", guild.GuildInfoData.Level + 1);
			if (row == null)
			{
				reply.ResultCode = PKTGuildLevelResult.eResultCode.INVALID_GUILD_LEVEL_INFO;
				return;
			}
			if (guild.GuildInfoData.GuildPoint < Cell(row, 1))
			{
				reply.ResultCode = PKTGuildLevelResult.eResultCode.NOT_ENOUGH_GUILD_POINT;
				return;
			}
			guild.GuildInfoData.GuildPoint -= Cell(row, 1);
			guild.GuildInfoData.Level++;
			reply.GuildPoint = guild.GuildInfoData.GuildPoint;
		}

		/// <summary>A buff level of GuildInfo_Buff needs its guild level and spends its guild points.</summary>
		private void AnswerGuildBuffLevel(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTGuildBuffLevelResult)result;
			var level = ((PKTGuildBuffLevel)request).BuffLevel;
			var guild = FindGuild(account);
			var row = guild == null ? null : GuildRow("GuildInfo_Buff", level);
			if (row == null || level != guild.GuildInfoData.GuildBuffLevel + 1)
			{
				reply.ResultCode = PKTGuildBuffLevelResult.eResultCode.INVALID_GUILD_BUFF_LEVEL;
			}
			else if (guild.GuildInfoData.Level < Cell(row, 1))
			{
				reply.ResultCode = PKTGuildBuffLevelResult.eResultCode.NOT_ENOUGH_GUILD_LEVEL;
			}
			else if (guild.GuildInfoData.GuildPoint < Cell(row, 2))
			{
				reply.ResultCode = PKTGuildBuffLevelResult.eResultCode.NOT_ENOUGH_GUILD_POINT;
			}
			else
			{
				guild.GuildInfoData.GuildPoint -= Cell(row, 2);
				guild.GuildInfoData.GuildBuffLevel = level;
				reply.GuildPoint = guild.GuildInfoData.GuildPoint;
			}
		}

		/// <summary>A skill of GuildInfo_Skill needs its guild level and spends its guild points; it replaces the skill of its type.</summary>
		private void AnswerGuildSkill(IPacket request, IPacket result, Account account)
		{
			var reply = (PKTGuildSkillResult)result;
			var skillIndex = ((PKTGuildSkill)request).SkillIndex;
			var guild = FindGuild(account);
			var row = guild == null ? null : GuildRow("GuildInfo_Skill", skillIndex);
			var type = row == null ? eGuildSkill.Max : VELDANIA.EnumUtility.ParseEnum(row[1].Trim(), eGuildSkill.Max);
			if (type == eGuildSkill.Max)
			{
				reply.ResultCode = PKTGuildSkillResult.eResultCode.INVALID_GUILD_SKILL_LEVEL;
			}
			else if (guild.GuildInfoData.Level < Cell(row, 4))
			{
				reply.ResultCode = PKTGuildSkillResult.eResultCode.NOT_ENOUGH_GUILD_LEVEL;
			}
			else if (guild.GuildInfoData.GuildPoint < Cell(row, 5))
			{
				reply.ResultCode = PKTGuildSkillResult.eResultCode.NOT_ENOUGH_GUILD_POINT;
			}
			else
			{
				guild.GuildInfoData.GuildPoint -= Cell(row, 5);
				guild.GuildSkillDataMap.DataMap[((int)type).ToString()] = GameLib.Utility.ContentsFactoryManager.NewGuildSkillData(Cell(row, 3), type, skillIndex, true);
				reply.GuildPoint = guild.GuildInfoData.GuildPoint;
			}
		}

		/// <summary>A buff of the guild's buff level costs the member its Use_Price in gold and gives a value between its bounds.</summary>
		private void AnswerGuildBuff(IPacket request, IPacket result, Account account)
		{
			var packet = (PKTGuildBuff)request;
			var reply = (PKTGuildBuffResult)result;
			var guild = FindGuild(account);
			var row = guild == null || packet.BuffType >= eGuildBuff.Max ? null : GuildRow("GuildInfo_Buff", guild.GuildInfoData.GuildBuffLevel);
			var money = account == null ? null : account.Data.AccountInfoData.MoneyData;
			if (row == null || money.Gold < Cell(row, 4))
			{
				reply.ResultCode = PKTGuildBuffResult.eResultCode.NOT_ENOUGH_GOLD;
				return;
			}
			money.Gold -= Cell(row, 4);
			var buff = new GuildBuffData() { BuffValue = _shopRandom.Next(Cell(row, 6 + 2 * (int)packet.BuffType), Cell(row, 7 + 2 * (int)packet.BuffType) + 1), StartDateTime = DateTime.Now };
			guild.GuildBuffDataMap.DataMap[((int)packet.BuffType).ToString()] = buff;
			reply.Guild_SN = guild.Guild_SN;
			reply.Gold = money.Gold;
			reply.BuffValue = buff.BuffValue;
			reply.StartDateTime = buff.StartDateTime;
		}
	}
}
