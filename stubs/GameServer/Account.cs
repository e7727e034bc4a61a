// Stand-in for the game server's account store: one account kept in memory per AccountSN.
using System;
using System.Collections.Generic;

using GameLib.Data;
using GameLib.Utility;
using Packet;
using Packet.Data;
using Packet.DataType;

namespace GameServer
{
	public class Account
	{
		private long _lastSN;

		public long AccountSN { get; private set; }
		public ePlatformType PlatformType { get; private set; }
		public string AccountId { get; set; }
		public string CryptoKey { get; set; }
		public string AuthKey { get; set; }

		/// <summary>
		/// The last request's sequence number and id, and the reply given, for a resend.
		/// </summary>
		public int LastPacketSequenceNo { get; set; }
		public ePacketId LastPacketId { get; set; }
		public string LastReply { get; set; }

		/// <summary>
		/// What PKTAccountDataLoad answers: the account data (nickname, money, characters, items,
		/// skills...), tutorials, missions, stages, guild...
		/// </summary>
		public PKTAccountDataLoadResult Load { get; private set; }

		public AccountData Data { get { return Load.AccountData; } }

		/// <summary>
		/// The mails waiting in the mail box (PKTMailList).
		/// </summary>
		public MailDataList MailDataList { get; private set; }

		/// <summary>
		/// The friend picked to help at the last stage start, whose help its stop spends when the friend was called.
		/// </summary>
		public FriendData HelpFriend { get; set; }

		public Account(long accountSN, ePlatformType platformType, string accountId)
		{
			AccountSN = accountSN;
			PlatformType = platformType;
			AccountId = accountId;
			CryptoKey = string.Empty;
			AuthKey = string.Empty;
			Load = new PKTAccountDataLoadResult();
			Load.AccountData = new AccountData();
			Load.AccountData.AccountSN = accountSN;
			MailDataList = new MailDataList();
		}

		/// <summary>
		/// A new serial number for a character, item or skill of this account.
		/// </summary>
		public long NewSN()
		{
			return AccountSN * 100000 + ++_lastSN;
		}

		/// <summary>
		/// Puts a new item of the table row, with attack, defence and health drawn from the row's
		/// ranges, into the first free slot of the item storage; the slot id is -1 when the storage is full.
		/// </summary>
		public ItemStorageSlotData AddItem(ItemInfo itemInfo)
		{
			var slotId = Data.ItemStorageData.GetNewSlotId(Data.AccountInfoData.ItemStorageCount);
			var item = ContentsFactoryManager.NewItemData(NewSN(), itemInfo.Item_Index, 0, 0, 1, Random.Shared.Next(itemInfo.Min_WeaponAttackPoint, itemInfo.Max_WeaponAttackPoint + 1),
				Random.Shared.Next(itemInfo.Min_DefencePoint, itemInfo.Max_DefencePoint + 1), Random.Shared.Next(itemInfo.Min_HealthPoint, itemInfo.Max_HealthPoint + 1), new List<ItemSubOptionData>(), false);
			var slot = ContentsFactoryManager.NewItemStorageSlotData(eSlotUpdateType.Inserted, slotId, item);
			if (slotId >= 0)
			{
				Data.ItemStorageData.Slot[slotId.ToString()] = slot.ItemData;
			}
			return slot;
		}

		/// <summary>
		/// Puts a new skill of the table row into the first free slot of the skill storage; the
		/// slot id is -1 when the storage is full.
		/// </summary>
		public SkillStorageSlotData AddSkill(SkillInfo skillInfo, int count = 1)
		{
			var skill = ContentsFactoryManager.NewSkillData(skillInfo, count);
			skill.SequenceNumber = NewSN();
			var slotId = Data.SkillStorageData.GetNewSlotId(Data.AccountInfoData.SkillStorageCount);
			var slot = ContentsFactoryManager.NewSkillStorageSlotData(eSlotUpdateType.Inserted, slotId, skill);
			if (slotId >= 0)
			{
				Data.SkillStorageData.Slot[slotId.ToString()] = skill;
			}
			return slot;
		}

		/// <summary>
		/// Sends the mail of the table row, with the reward it gives, into the mail box.
		/// </summary>
		public MailData AddMail(MailInfo mailInfo, RewardData rewardData)
		{
			var mail = ContentsFactoryManager.NewMailData(NewSN(), mailInfo.Mail_Index, rewardData, DateTime.Now.AddHours(mailInfo.Expire_Time));
			mail.RegDateTime = DateTime.Now;
			MailDataList.DataList.Add(mail);
			Load.TotalMailCount = MailDataList.DataList.Count;
			return mail;
		}
	}
}
