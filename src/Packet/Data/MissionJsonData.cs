/*
 * Holds one mission's state: two timestamps, Value, Index, Type, StepId and ReceivedReward.
 * Initialize, run by the constructor, sets both times to DateTime.MinValue, Type to -1 and the
 * rest to zero.
 */
using System;

namespace Packet.Data
{
	public class MissionJsonData
	{
		public MissionJsonData()
		{
			Initialize();
		}

		public DateTime ExpirationDateTime { get; set; }
		public DateTime UpdateDateTime { get; set; }
		public int Value { get; set; }
		public short Index { get; set; }
		public sbyte Type { get; set; }
		public byte StepId { get; set; }
		public byte ReceivedReward { get; set; }

		public void Initialize()
		{
			ExpirationDateTime = DateTime.MinValue;
			UpdateDateTime = DateTime.MinValue;
			Value = 0;
			Index = 0;
			Type = -1;
			StepId = 0;
			ReceivedReward = 0;
		}
	}
}
