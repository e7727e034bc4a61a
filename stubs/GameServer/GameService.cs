// Stand-in for the game server's packet handling: reads each "id,accountSN,payload" request with
// the project's own Packet classes, wire format and encryption, and answers the result packet of
// id+1 with ResultCode SUCCEED, from the request's fields and a small in-memory account.
using System;
using System.Collections.Generic;
using System.Reflection;

using ClientNetworkLib.Network;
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
	public class GameService
	{
		private readonly object _lock = new object();
		private readonly Dictionary<long, Account> _accounts = new Dictionary<long, Account>();
		private long _lastAccountSN = 10000;

		public IPacketManager PacketManager { get; private set; }
		public IMarshaller Marshaller { get; private set; }

		public GameService()
		{
			IPacketManager packetManager = new PacketManager();
			PacketManagerUtility.Initialize(ref packetManager);
			PacketManager = packetManager;
			Marshaller = new JSONMarshaller();
			Marshaller.SetCryptoConverter(new TripleDESConverter());
		}

		public Account FindAccount(long accountSN)
		{
			lock (_lock)
			{
				Account account;
				_accounts.TryGetValue(accountSN, out account);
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
						account.AuthKey = Guid.NewGuid().ToString("N");
						account.Data.AccountInfoData.LoginDateTime = DateTime.Now;
						var reply = (PKTGameLoginResult)result;
						reply.AuthKey = account.AuthKey;
						reply.accountSN = account.AccountSN;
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
						character.CharacterSN = account.NewSN();
						character.CharacterIndex = packet.CharacterIndex;
						character.CostumeIndex = packet.CostumeIndex;
						character.CharacterGrade = eCharacterGrade.C;
						account.Data.CharacterDataList.Add(character);
						account.Data.CostumeDataList.Add(ContentsFactoryManager.NewCostumeData(packet.CostumeIndex, (eCharacterTarget)packet.CharacterIndex, DateTime.MaxValue));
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
						var costume = ContentsFactoryManager.NewCostumeData(packet.CostumeIndex, (eCharacterTarget)packet.CharacterIndex, DateTime.MaxValue);
						account.Data.CostumeDataList.Add(costume);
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
				if (account.PlatformType == platformType && string.IsNullOrEmpty(accountId) == false && account.AccountId == accountId)
				{
					return account;
				}
			}
			var created = new Account(++_lastAccountSN, platformType, accountId);
			if (string.IsNullOrEmpty(created.AccountId))
			{
				created.AccountId = "guest-" + created.AccountSN;
			}
			_accounts.Add(created.AccountSN, created);
			return created;
		}

		private static void Log(string format, params object[] args)
		{
			Console.Error.WriteLine(format, args);
		}
	}
}
