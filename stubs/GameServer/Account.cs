// Stand-in for the game server's account store: one account kept in memory per AccountSN.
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
		}

		/// <summary>
		/// A new serial number for a character, item or skill of this account.
		/// </summary>
		public long NewSN()
		{
			return AccountSN * 100000 + ++_lastSN;
		}
	}
}
