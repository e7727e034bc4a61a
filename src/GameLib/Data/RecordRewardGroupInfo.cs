/*
 * Reward group entry with index, trade cost, icon, count and mail index; unlike most data here its
 * setters are public, and Reward_Count is kept as a string.
 */
using System;
using Packet.Define;
using Packet.DataType;

namespace GameLib.Data
{
	public class RecordRewardGroupInfo
	{
		public RecordRewardGroupInfo(int index, int tradeCost, string reward_Icon, string reward_Count, int mail_Index)
		{
			Index = index;
			TradeCost = tradeCost;
			Reward_Icon = reward_Icon;
			Reward_Count = reward_Count;
			Mail_Index = mail_Index;
		}
		
		public int Index{ get; set; }
		public int TradeCost{ get; set; }
		public string Reward_Icon{ get; set; }
		public string Reward_Count{ get; set; }
		public int Mail_Index{ get; set; }
	}
}
