// Stand-in for the game server's packet handling: reads each "id,accountSN,payload" request with
// the project's own Packet classes, wire format and encryption, and answers the result packet of
// id+1 with ResultCode SUCCEED, from the request's fields and a small in-memory account.
using System;
using System.Collections.Generic;
using System.Reflection;

using ClientNetworkLib.Network;
using GameLib.Data;
using GameLib.Utility;
using Network.Base;
using Network.Packet;
using Network.Utility;
using Packet;
using Packet.Base;
using Packet.Data;
using Packet.DataType;
using Packet.Utility;

namespace GameServer
{
	public partial class GameService
	{
		/// <summary>Answers that a job's area adds, each area in its own GameService.<Area>.cs file.</summary>
		private delegate void AreaAnswer(IPacket request, IPacket result, Account account);
		private readonly Dictionary<ePacketId, AreaAnswer> _areaAnswers = new Dictionary<ePacketId, AreaAnswer>();

		private readonly object _lock = new object();
		private readonly Dictionary<long, Account> _accounts = new Dictionary<long, Account>();
		/// <summary>The account that a key exchange's AccountSN leads to where its login named another (a returning guest's saved id).</summary>
		private readonly Dictionary<long, Account> _logins = new Dictionary<long, Account>();
		private long _lastAccountSN = 10000;
		private readonly Dictionary<long, GuildData> _guilds = new Dictionary<long, GuildData>();
		private long _lastGuildSN = 0;

		public IPacketManager PacketManager { get; private set; }
		public IMarshaller Marshaller { get; private set; }
		public Tables Tables { get; private set; }

		public GameService(string dataRoot)
		{
			Tables = new Tables(DataRoot = dataRoot);
			IPacketManager packetManager = new PacketManager();
			PacketManagerUtility.Initialize(ref packetManager);
			PacketManager = packetManager;
			Marshaller = new JSONMarshaller();
			Marshaller.SetCryptoConverter(new TripleDESConverter());
			RegisterSignIn();
			RegisterLobby();
			RegisterHeroes();
			RegisterShop();
			RegisterStage();
			RegisterContents();
		}

		partial void RegisterSignIn();
		partial void RegisterLobby();
		partial void RegisterHeroes();
		partial void RegisterShop();
		partial void RegisterStage();
		partial void RegisterContents();

		public Account FindAccount(long accountSN)
		{
			lock (_lock)
			{
				Account account;
				if (_accounts.TryGetValue(accountSN, out account) == false)
				{
					_logins.TryGetValue(accountSN, out account);
				}
				return account;
			}
		}

		/// <summary>
		/// Reads one request and gives the reply text; empty when the request can't be read.
		/// </summary>
		public string Handle(string requestText)
		{
			IPacket request;
			Account account;
			if (requestText == null || Read(requestText, out request, out account) == false)
			{
				return string.Empty;
			}
			lock (_lock)
			{
				// A resent request (same id and sequence number as the last one) gets the same reply
				// again and changes nothing twice.
				var webPacket = request as JSONWebPacketBase;
				if (account != null && webPacket != null && webPacket.PacketSequenceNo != 0 && webPacket.PacketSequenceNo == account.LastPacketSequenceNo && request.GetPacketId() == account.LastPacketId)
				{
					return account.LastReply;
				}
				var result = Answer(request, ref account);
				var reply = Write(result, account);
				if (account != null && webPacket != null)
				{
					account.LastPacketSequenceNo = webPacket.PacketSequenceNo;
					account.LastPacketId = request.GetPacketId();
					account.LastReply = reply;
				}
				return reply;
			}
		}

		/// <summary>
		/// Reads "id,accountSN,payload"; the key is the one PacketUtility picks for the id, unless
		/// cryptoKey is given (the chat peer encrypts every packet with its current key).
		/// </summary>
		public bool Read(string requestText, out IPacket request, out Account account, string cryptoKey = null)
		{
			request = null;
			account = null;
			var requestParameter = new RequestParameter();
			if (PacketUtility.ExtractPacketHeader(requestText, ref requestParameter, Log) == false)
			{
				return false;
			}
			long accountSN;
			if (long.TryParse(requestParameter.AccountSN, out accountSN))
			{
				account = FindAccount(accountSN);
			}
			try
			{
				if (cryptoKey != null)
				{
					request = Marshaller.Unmarshal(requestParameter.PacketId, requestParameter.PacketData, cryptoKey, PacketManager);
				}
				else
				{
					request = PacketUtility.Unmarshal(Marshaller, PacketManager, requestParameter, account == null ? string.Empty : account.CryptoKey);
				}
			}
			catch (Exception exception)
			{
				Log("GameServer: cannot read packet {0}: {1}", requestParameter.PacketId, exception.Message);
			}
			return request != null;
		}

		public string Write(IPacket packet, Account account, string cryptoKey = null)
		{
			if (cryptoKey != null)
			{
				return PacketUtility.GetPacketString(Marshaller, packet, account == null ? string.Empty : Convert.ToString(account.AccountSN), cryptoKey);
			}
			return PacketUtility.Marshal(Marshaller, PacketManager, packet, account == null ? string.Empty : Convert.ToString(account.AccountSN), account == null ? string.Empty : account.CryptoKey);
		}

		private IPacket Answer(IPacket request, ref Account account)
		{
			RefillStagePower(account);
			var result = NewResult(request, account);
			switch (request.GetPacketId())
			{
				case ePacketId.PKTCryptoKeyCreate:
					{
						var packet = (PKTCryptoKeyCreate)request;
						account = FindOrCreateAccount(packet.PlatformType, packet.AccountId);
						account.CryptoKey = Guid.NewGuid().ToString("N");
						var reply = (PKTCryptoKeyCreateResult)result;
						reply.CryptoKey = account.CryptoKey;
						reply.AccountSN = account.AccountSN;
						reply.AccountId = account.AccountId;
						reply.LinkedPlatformList = new List<ePlatformType>() { account.PlatformType };
					}
					break;
				case ePacketId.PKTGameLogin:
					{
						if (account == null)
						{
							break;
						}
						// The login names the account: a returning guest's key exchange (empty id) made a new one, which its saved id replaces.
						var packet = (PKTGameLogin)request;
						var named = FindOrCreateAccount(packet.PlatformType, packet.AccountId);
						if (named != account)
						{
							_accounts.Remove(account.AccountSN);
							_logins[account.AccountSN] = named;
							named.CryptoKey = account.CryptoKey;
							account = named;
						}
						account.AuthKey = Guid.NewGuid().ToString("N");
						account.Data.AccountInfoData.LoginDateTime = DateTime.Now;
						var reply = (PKTGameLoginResult)result;
						reply.AuthKey = account.AuthKey;
						reply.accountSN = account.AccountSN;
						AnswerDropOut(account, reply);
					}
					break;
				case ePacketId.PKTXignCodeCookieSeedCreate:
					((PKTXignCodeCookieSeedCreateResult)result).XignCodeCookieSeed = Guid.NewGuid().ToString("N");
					break;
				case ePacketId.PKTAccountCheck:
					{
						var reply = (PKTAccountCheckResult)result;
						reply.NickName = account == null ? string.Empty : account.Data.AccountInfoData.NickName;
						reply.CharacterEnabled = account != null && account.Data.CharacterDataList.Count > 0;
					}
					break;
				case ePacketId.PKTNickNameCreate:
					if (account != null)
					{
						account.Data.AccountInfoData.NickName = ((PKTNickNameCreate)request).NickName;
					}
					break;
				case ePacketId.PKTCharacterCreate:
					if (account != null)
					{
						var packet = (PKTCharacterCreate)request;
						var character = new CharacterData();
						CharacterSetInfo characterSetInfo;
						if (Tables.CharacterSetInfos.TryGetValue(packet.CharacterIndex, out characterSetInfo))
						{
							characterSetInfo.Serialize(character);
						}
						character.CharacterSN = account.NewSN();
						character.CharacterIndex = packet.CharacterIndex;
						character.CostumeIndex = packet.CostumeIndex;
						character.CharacterGrade = eCharacterGrade.C;
						account.Data.CharacterDataList.Add(character);
						OpenFirstStages(character);
						if (characterSetInfo != null)
						{
							AddStartingEquipment(account, character, characterSetInfo);
							AddStarterGifts(account);
						}
						account.Data.CostumeDataList.Add(ContentsFactoryManager.NewCostumeData(packet.CostumeIndex, (eCharacterTarget)(packet.CharacterIndex - 1), DateTime.MaxValue));
						account.Data.AccountInfoData.AppearanceCharacterSN = character.CharacterSN;
						var reply = (PKTCharacterCreateResult)result;
						reply.CharacterData = character;
						reply.ItemStorageData = account.Data.ItemStorageData;
						reply.SkillStorageData = account.Data.SkillStorageData;
					}
					break;
				case ePacketId.PKTCostumeBuy:
					if (account != null)
					{
						var packet = (PKTCostumeBuy)request;
						var costume = ContentsFactoryManager.NewCostumeData(packet.CostumeIndex, (eCharacterTarget)(packet.CharacterIndex - 1), DateTime.MaxValue);
						BuyCostume(account, costume, (PKTCostumeBuyResult)result);
						((PKTCostumeBuyResult)result).CostumeData = costume;
					}
					break;
				case ePacketId.PKTCostumeChange:
					if (account != null)
					{
						var packet = (PKTCostumeChange)request;
						foreach (var character in account.Data.CharacterDataList)
						{
							if (character.CharacterSN == packet.CharacterSN)
							{
								character.CostumeIndex = packet.CostumeIndex;
							}
						}
					}
					break;
				case ePacketId.PKTMailList:
					if (account != null)
					{
						((PKTMailListResult)result).MailDataList = account.MailDataList;
					}
					break;
				case ePacketId.PKTMailReceive:
					if (account != null)
					{
						var reply = (PKTMailReceiveResult)result;
						if (ReceiveSkillSelect(account, (PKTMailReceive)request, reply.SkillStorageSlotDataList) == false || ReceiveMail(account, ((PKTMailReceive)request).MailSN, reply.SkillStorageSlotDataList, reply.ItemStorageSlotDataList) == false)
						{
							reply.ResultCode = PKTMailReceiveResult.eResultCode.INVALID_MAIL;
						}
						reply.PropertyData = NewPropertyData(account);
					}
					break;
				case ePacketId.PKTMailReceiveAll:
					if (account != null)
					{
						var reply = (PKTMailReceiveAllResult)result;
						foreach (var mailSN in ((PKTMailReceiveAll)request).deleteMailSNList)
						{
							if (ReceiveMail(account, mailSN, reply.SkillStorageSlotDataList, reply.ItemStorageSlotDataList))
							{
								reply.DeleteMailSNList.Add(mailSN);
							}
						}
						reply.PropertyData = NewPropertyData(account);
					}
					break;
				case ePacketId.PKTGuildCreate:
					if (account != null)
					{
						var packet = (PKTGuildCreate)request;
						var reply = (PKTGuildCreateResult)result;
						if (account.Data.AccountInfoData.MoneyData.Gold < Tables.GuildInfo.Create_Price)
						{
							reply.ResultCode = PKTGuildCreateResult.eResultCode.NOT_ENOUGH_GOLD;
							break;
						}
						var guild = new GuildData();
						guild.Guild_SN = ++_lastGuildSN;
						guild.GuildInfoData = ContentsFactoryManager.NewGuildInfoData(packet.GuildName, 1, packet.Emblem, 0, packet.FreeJoin, 0, 0, DateTime.Today.AddDays(1), string.Empty, packet.Introduction, Tables.GuildInfo.Def_GuildBuff_Level);
						for (int i = 0; i < (int)eGuildSkill.Max; i++)
						{
							guild.GuildSkillDataMap.DataMap[i.ToString()] = ContentsFactoryManager.NewGuildSkillData(0, (eGuildSkill)i, Tables.GuildInfo.Def_GuildSkills[i], false);
						}
						for (int i = 0; i < (int)eGuildBuff.Max; i++)
						{
							guild.GuildBuffDataMap.DataMap[i.ToString()] = ContentsFactoryManager.NewGuildBuffData();
						}
						_guilds.Add(guild.Guild_SN, guild);
						JoinGuild(account, guild, eGuildGrade.Master);
						account.Data.AccountInfoData.MoneyData.Gold -= Tables.GuildInfo.Create_Price;
						reply.Guild_SN = guild.Guild_SN;
						reply.Gold = account.Data.AccountInfoData.MoneyData.Gold;
					}
					break;
				case ePacketId.PKTGuildJoin:
					{
						var packet = (PKTGuildJoin)request;
						GuildData guild;
						if (account != null && _guilds.TryGetValue(packet.GuildListData.Guild_SN, out guild))
						{
							var character = MainCharacter(account);
							var nickName = account.Data.AccountInfoData.NickName;
							guild.GuildJoinDataMap.DataMap[account.AccountSN.ToString()] = ContentsFactoryManager.NewGuildJoinData(guild.Guild_SN, account.AccountSN, nickName, character.CharacterLevel, character.CostumeIndex, character.CharacterGrade, DateTime.Now);
							var reply = (PKTGuildJoinResult)result;
							reply.Guild_SN = account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN;
							reply.GuildRequestData = ContentsFactoryManager.NewGuildRequestData(guild.GuildInfoData.GuildName, guild.GuildInfoData.Level, packet.GuildListData.GuildMasterName, guild.GuildInfoData.Emblem, DateTime.Now);
							reply.GuildRequestData.GuildMemberCount = guild.GuildMemberDataMap.DataMap.Count;
							reply.GuildRequestData.GuildBuffLevel = guild.GuildInfoData.GuildBuffLevel;
							account.Data.GuildRequestDataMap.DataMap[guild.Guild_SN.ToString()] = reply.GuildRequestData;
						}
					}
					break;
				case ePacketId.PKTGuildFreeJoin:
					{
						GuildData guild;
						if (account != null && _guilds.TryGetValue(((PKTGuildFreeJoin)request).GuildSN, out guild))
						{
							JoinGuild(account, guild, eGuildGrade.Normal);
						}
					}
					break;
				case ePacketId.PKTGuildJoinPermit:
					{
						var guild = FindGuild(account);
						var peer = FindAccount(((PKTGuildJoinPermit)request).PeerAccountSN);
						if (guild != null && peer != null && guild.GuildJoinDataMap.DataMap.ContainsKey(peer.AccountSN.ToString()))
						{
							JoinGuild(peer, guild, eGuildGrade.Normal);
							var reply = (PKTGuildJoinPermitResult)result;
							reply.GuildMemberDataMap = new GuildMemberDataMap();
							reply.GuildMemberDataMap.DataMap[peer.AccountSN.ToString()] = guild.GuildMemberDataMap.DataMap[peer.AccountSN.ToString()];
						}
					}
					break;
				case ePacketId.PKTGuildHistory:
					{
						var guild = FindGuild(account);
						var history = ((PKTGuildHistory)request).GuildHistoryData;
						if (guild != null && history != null)
						{
							guild.GuildHistoryDataList.DataList.Add(ContentsFactoryManager.NewGuildHistoryData(history.Account_SN, history.CostumeIndex, history.Level, history.NickName, history.Content, history.GuildHistory, DateTime.Now));
							CopyMembers(new { guild.Guild_SN, history.Content }, result);
						}
					}
					break;
				case ePacketId.PKTGuildDataLoad:
				case ePacketId.PKTGuildHistoryDataLoad:
				case ePacketId.PKTGuildJoinDataLoad:
				case ePacketId.PKTGuildSkillDataLoad:
					{
						var guild = FindGuild(account);
						if (guild != null)
						{
							RollGuildAttendance(guild);
							CopyMembers(guild, result);
							SetMember(result, "LimitGuildJoinCount", GuildJoinRequestMax);
						}
						else
						{
							SetMember(result, "ResultCode", "NOT_GUILD_MEMBER");
						}
					}
					break;
				case ePacketId.PKTTutorialDataUpdate:
					if (account != null)
					{
						foreach (var update in ((PKTTutorialDataUpdate)request).UpdateDataList.DataList)
						{
							if (account.Load.TutorialDataList.DataList.Contains(update.TutorialIndex) == false)
							{
								account.Load.TutorialDataList.DataList.Add(update.TutorialIndex);
							}
						}
					}
					break;
				default:
					{
						AreaAnswer answer;
						if (result != null && _areaAnswers.TryGetValue(request.GetPacketId(), out answer))
						{
							answer(request, result, account);
						}
					}
					break;
			}
			return result;
		}

		/// <summary>
		/// The result packet of the request's id+1 with ResultCode SUCCEED; each of its fields takes
		/// the account's value of that name, then the request's.
		/// </summary>
		public IPacket NewResult(IPacket request, Account account)
		{
			var result = PacketManager.Allocate(request.GetPacketId() + 1, "{}");
			if (result == null)
			{
				return null;
			}
			if (account != null)
			{
				CopyMembers(account.Load, result);
				CopyMembers(account.Data, result);
				CopyMembers(account.Data.AccountInfoData, result);
				if (account.Data.CharacterDataList.Count > 0)
				{
					SetMember(result, "CharacterData", account.Data.CharacterDataList[0]);
				}
			}
			CopyMembers(request, result);
			SetMember(result, "ResultCode", "SUCCEED");
			return result;
		}

		public static void CopyMembers(object source, object target)
		{
			foreach (var member in source.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				var property = member as PropertyInfo;
				var field = member as FieldInfo;
				if (property != null && property.CanRead && property.GetIndexParameters().Length == 0)
				{
					SetMember(target, member.Name, property.GetValue(source));
				}
				else if (field != null)
				{
					SetMember(target, member.Name, field.GetValue(source));
				}
			}
		}

		/// <summary>
		/// Sets the public member of that name when the value fits its type; an enum member takes a
		/// name.
		/// </summary>
		public static void SetMember(object target, string name, object value)
		{
			var property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			var field = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
			var type = property != null && property.CanWrite ? property.PropertyType : field != null ? field.FieldType : null;
			if (type == null || value == null)
			{
				return;
			}
			object enumValue;
			if (type.IsEnum && value is string && Enum.TryParse(type, (string)value, out enumValue))
			{
				value = enumValue;
			}
			if (type.IsInstanceOfType(value) == false)
			{
				return;
			}
			if (property != null)
			{
				property.SetValue(target, value);
			}
			else
			{
				field.SetValue(target, value);
			}
		}

		private Account FindOrCreateAccount(ePlatformType platformType, string accountId)
		{
			foreach (var account in _accounts.Values)
			{
				if (string.IsNullOrEmpty(accountId) == false && (account.PlatformType == platformType && account.AccountId == accountId || IsLinked(account, platformType, accountId)))
				{
					return account;
				}
			}
			var created = new Account(++_lastAccountSN, platformType, accountId);
			if (string.IsNullOrEmpty(created.AccountId))
			{
				created.AccountId = "guest-" + created.AccountSN;
			}
			// A new account starts with the money, storage sizes and stage powers of AccountSetInfo,
			// and a welcome mail: the first MailInfo row.
			var accountInfo = created.Data.AccountInfoData;
			accountInfo.MoneyData.Gold = Tables.AccountSetInfo.Def_Gold;
			accountInfo.MoneyData.Cash = Tables.AccountSetInfo.Def_Cash;
			accountInfo.SkillStorageCount = (short)Tables.AccountSetInfo.Def_SkillStorageCount;
			accountInfo.ItemStorageCount = (short)Tables.AccountSetInfo.Def_ItemStorageCount;
			for (int i = 0; i < accountInfo.StagePowerDataList.DataList.Count && i < Tables.AccountSetInfo.Def_StagePower.Length; i++)
			{
				accountInfo.StagePowerDataList.DataList[i].StagePowerCount = Tables.AccountSetInfo.Def_StagePower[i];
			}
			if (Tables.MailInfos.Count > 0)
			{
				created.AddMail(Tables.MailInfos[0], NewRewardData(Tables.MailInfos[0].Reward_Index));
			}
			_accounts.Add(created.AccountSN, created);
			return created;
		}

		/// <summary>
		/// Gives a new character the starting weapon and skills of its table row, and equips them in
		/// each normal deck, whose item slots all open.
		/// </summary>
		private void AddStartingEquipment(Account account, CharacterData character, CharacterSetInfo characterSetInfo)
		{
			var itemSlots = new List<ItemStorageSlotData>();
			ItemInfo itemInfo;
			foreach (var itemIndex in characterSetInfo.EquipmentItemIndexs)
			{
				if (Tables.ItemInfos.TryGetValue(itemIndex, out itemInfo))
				{
					itemSlots.Add(account.AddItem(itemInfo));
				}
			}
			var activeSlots = AddSkills(account, characterSetInfo.Default_ActiveSkill_Index);
			var passiveSlots = AddSkills(account, new int[] { characterSetInfo.Default_PassiveSkill_Index });
			foreach (var deck in character.ItemDeckDataList)
			{
				if (deck.DeckType != eDeckType.NormalDeck)
				{
					continue;
				}
				foreach (var slot in deck.SlotData.Slot.Values)
				{
					slot.IsEnabled = true;
				}
				foreach (var itemSlot in itemSlots)
				{
					var key = ((int)Tables.ItemInfos[itemSlot.ItemData.ItemIndex].Slot_Position).ToString();
					if (deck.SlotData.Slot.ContainsKey(key))
					{
						deck.SlotData.Slot[key] = ContentsFactoryManager.NewDeckSlotData(itemSlot.ItemStorageSlotId, true);
					}
				}
			}
			foreach (var deck in character.SkillDeckDataList)
			{
				if (deck.DeckType != eDeckType.NormalDeck)
				{
					continue;
				}
				for (int i = 0; i < activeSlots.Count && i < deck.ActiveSkillSlotData.Slot.Count; i++)
				{
					deck.ActiveSkillSlotData.Slot[i.ToString()] = ContentsFactoryManager.NewDeckSlotData(activeSlots[i].SkillStorageSlotId, true);
				}
				for (int i = 0; i < passiveSlots.Count && i < deck.PassiveSkillSlotData.Slot.Count; i++)
				{
					deck.PassiveSkillSlotData.Slot[i.ToString()] = ContentsFactoryManager.NewDeckSlotData(passiveSlots[i].SkillStorageSlotId, true);
				}
			}
		}

		private List<SkillStorageSlotData> AddSkills(Account account, int[] skillIndexes)
		{
			var slots = new List<SkillStorageSlotData>();
			SkillInfo skillInfo;
			foreach (var skillIndex in skillIndexes)
			{
				if (Tables.SkillInfos.TryGetValue(skillIndex, out skillInfo))
				{
					slots.Add(account.AddSkill(skillInfo));
				}
			}
			return slots;
		}

		/// <summary>
		/// The reward of the RewardInfo row: its first kind with a rate, at the least amount.
		/// </summary>
		private RewardData NewRewardData(int rewardIndex)
		{
			var rewardData = new RewardData() { Count = 1 };
			RewardInfo rewardInfo;
			if (Tables.RewardInfos.TryGetValue(rewardIndex, out rewardInfo) == false)
			{
				return rewardData;
			}
			if (rewardInfo.IsExistsType(eRewardType.Gold))
			{
				rewardData.RewardType = eRewardType.Gold;
				rewardData.Value = rewardInfo.Gold_Min;
			}
			else if (rewardInfo.IsExistsType(eRewardType.Cash))
			{
				rewardData.RewardType = eRewardType.Cash;
				rewardData.Value = rewardInfo.Cash_Min;
			}
			else if (rewardInfo.IsExistsType(eRewardType.FriendshipPoint))
			{
				rewardData.RewardType = eRewardType.FriendshipPoint;
				rewardData.Value = rewardInfo.FriendshipPoint_Min;
			}
			else if (rewardInfo.IsExistsType(eRewardType.SkillFixed))
			{
				rewardData.RewardType = eRewardType.SkillFixed;
				rewardData.Value = rewardInfo.Skill_Index;
			}
			else if (rewardInfo.IsExistsType(eRewardType.ItemFixed))
			{
				rewardData.RewardType = eRewardType.ItemFixed;
				rewardData.Value = rewardInfo.Item_Index;
				rewardData.Count = Math.Max(1, rewardInfo.Item_CountMin);
			}
			return rewardData;
		}

		/// <summary>
		/// Takes the mail out of the mail box and gives its reward to the account: money and points
		/// add up, a skill or item goes into the storage and into the slot lists. False when the
		/// mail is not there.
		/// </summary>
		private bool ReceiveMail(Account account, long mailSN, SkillStorageSlotDataList skillSlots, ItemStorageSlotDataList itemSlots)
		{
			var mail = account.MailDataList.DataList.Find(data => data.MailSN == mailSN);
			if (mail == null)
			{
				return false;
			}
			account.MailDataList.DataList.Remove(mail);
			account.Load.TotalMailCount = account.MailDataList.DataList.Count;
			GiveReward(account, mail.RewardData, skillSlots, itemSlots);
			return true;
		}

		private static PropertyData NewPropertyData(Account account)
		{
			var propertyData = new PropertyData(account.Data.AccountInfoData);
			propertyData.StagePowerDataList = account.Data.AccountInfoData.StagePowerDataList;
			propertyData.GuildContributePoint = account.Load.GuildContributePoint;
			return propertyData;
		}

		private GuildData FindGuild(Account account)
		{
			GuildData guild = null;
			if (account != null)
			{
				_guilds.TryGetValue(account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN, out guild);
			}
			return guild;
		}

		/// <summary>
		/// Makes the account a member of the guild with that grade; its join requests end.
		/// </summary>
		private static void JoinGuild(Account account, GuildData guild, eGuildGrade grade)
		{
			var character = MainCharacter(account);
			guild.GuildMemberDataMap.DataMap[account.AccountSN.ToString()] = ContentsFactoryManager.NewGuildMemberData(account.AccountSN, account.Data.AccountInfoData.NickName, grade, character.CharacterLevel, character.CostumeIndex, false, character.CharacterGrade, account.Data.AccountInfoData.LoginDateTime);
			guild.GuildInfoData.GuildMemberCount = guild.GuildMemberDataMap.DataMap.Count;
			guild.GuildJoinDataMap.DataMap.Remove(account.AccountSN.ToString());
			account.Data.GuildRequestDataMap.DataMap.Clear();
			account.Data.AccountInfoData.AccountGuildInfoData.Guild_SN = guild.Guild_SN;
			account.Load.GuildName = guild.GuildInfoData.GuildName;
		}

		private static CharacterData MainCharacter(Account account)
		{
			return account.Data.CharacterDataList.Count > 0 ? account.Data.CharacterDataList[0] : new CharacterData();
		}

		private static void Log(string format, params object[] args)
		{
			Console.Error.WriteLine(format, args);
		}
	}
}
