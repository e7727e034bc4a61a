/*
 * Holds one reward entry with a mail message. The constructor calls Initialize, which sets
 * RewardType to -1, the numbers to zero and MailMessage to empty.
 */
using Packet.DataType;

namespace Packet.Data
{
	public class CustomContentsJsonData
	{
		public CustomContentsJsonData()
		{
			Initialize();
		}

		public sbyte RewardType { get; set; }
		public int RewardIndex { get; set; }
		public int RewardValue { get; set; }
		public byte Count { get; set; }
		public int UpdateSequence { get; set; }
		public string MailMessage { get; set; }

		public void Initialize()
		{
			// RewardType starts at -1 rather than 0, so an unset entry differs from type 0.
			RewardType = -1;
			RewardIndex = 0;
			RewardValue = 0;
			Count = 0;
			UpdateSequence = 0;
			MailMessage = string.Empty;
		}
	}
}
