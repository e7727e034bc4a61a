/*
 * Summarizes an opponent: account, nickname, status, level, costume, target, grade, GuildSN and
 * last update time, plus a list type for many summaries. Initialize, called from the constructor,
 * sets the numbers to zero and the nickname to empty. It also sets all three enums to their Max
 * member and LastUpdateDateTime to DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data.Redis
{
	public class CommonOpponentSummaryData
	{
		public CommonOpponentSummaryData()
		{
			Initialize();
		}

		public long AccountSN { get; set; }
		public string NickName { get; set; }
		public eAccountStatus AccountStatus { get; set; }
		public int CharacterLevel { get; set; }
		public int CostumeIndex { get; set; }
		public eCharacterTarget CharacterTarget { get; set; }
		public eCharacterGrade CharacterGrade { get; set; }
		public long GuildSN { get; set; }
		public DateTime LastUpdateDateTime { get; set; }

		public void Initialize()
		{
			AccountSN = 0;
			NickName = string.Empty;
			AccountStatus = eAccountStatus.Max;
			CharacterLevel = 0;
			CostumeIndex = 0;
			CharacterTarget = eCharacterTarget.Max;
			CharacterGrade = eCharacterGrade.Max;
			GuildSN = 0;
			LastUpdateDateTime = DateTime.MinValue;
		}
	}

	/// <summary>
	/// CommonOpponentSummaryDataList starts empty and Initialize clears it.
	/// </summary>
	public class CommonOpponentSummaryDataList : List<CommonOpponentSummaryData>
	{
		public CommonOpponentSummaryDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
