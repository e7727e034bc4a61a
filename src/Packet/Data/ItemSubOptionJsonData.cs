/*
 * One item sub-option: Type resets to -1 and Value resets to zero.
 */
using System;

namespace Packet.Data
{
	public class ItemSubOptionJsonData
	{
		public ItemSubOptionJsonData()
		{
			Initialize();
		}

		public sbyte Type { get; set; }
		public int Value { get; set; }

		public void Initialize()
		{
			Type = -1;
			Value = 0;
		}
	}
}
