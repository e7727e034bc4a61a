/*
 * Holds a plain record of an int index and three strings, with no parsing of its own.
 */
using System;
namespace DORTATIA
{
	public class Txt_GuildRaceRewardInfo
	{
		public int Index;
		public string Reward_Icon;
		public string Reward_Txt;
		public string Des;
	}
}
