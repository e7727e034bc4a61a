/*
 * Holds an arena match's opponent details next to the player's own score, ranking, play count,
 * grade and start time. Initialize, called from the constructor, sets the numbers to zero, the
 * nickname to empty and both grades to eCharacterGrade.Max.
 */
using System;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data.Redis
{
	public class ArenaSecurityRedisData
	{
		public ArenaSecurityRedisData()
		{
			Initialize();
		}

		public long OpponentAccountSN { get; set; }
		public string OppenentNickName { get; set; }
		public eCharacterGrade OppenentGrade { get; set; }
		public long OppenentRank { get; set; }
		public int OpponentScore { get; set; }
		public int MyScore { get; set; }
		public long MyRanking { get; set; }
		public int MyPlayCount { get; set; }
		public DateTime ArenaStartDateTime { get; set; }
		public eCharacterGrade MyGrade { get; set; }

		public void Initialize()
		{
			OpponentAccountSN = 0;
			OppenentNickName = string.Empty;
			OppenentGrade = eCharacterGrade.Max;
			OppenentRank = 0;
			OpponentScore = 0;
			MyScore = 0;
			MyRanking = 0;
			MyPlayCount = 0;
			// new DateTime() is the same instant as DateTime.MinValue.
			ArenaStartDateTime = new DateTime();
			MyGrade = eCharacterGrade.Max;
		}
	}
}
