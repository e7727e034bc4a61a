/*
 * Holds AccountSN, CharacterSN, CostumeIndex, CharacterLevel, CharacterTarget and CharacterGrade
 * for one opponent, plus a list type for many opponents. Initialize, run by the constructor, sets
 * the numbers to zero and both enums to their Max member. The list type starts empty and
 * Initialize clears it.
 */
using System.Collections.Generic;
using Packet.DataType;

namespace Packet.Data.Redis
{
	// Guild Match Up을 위한 정보입니다. Redis에 저장됩니다.
	public class CommonGuildMatchUpOpponentSummaryData
	{
		public CommonGuildMatchUpOpponentSummaryData()
		{
			Initialize();
		}

		public long AccountSN { get; set; }
		public long CharacterSN { get; set; }
		public int CostumeIndex { get; set; }
		public int CharacterLevel { get; set; }
		public eCharacterTarget CharacterTarget { get; set; }
		public eCharacterGrade CharacterGrade { get; set; }

		public void Initialize()
		{
			AccountSN = 0;
			CharacterSN = 0;
			CostumeIndex = 0;
			CharacterLevel = 0;
			CharacterTarget = eCharacterTarget.Max;
			CharacterGrade = eCharacterGrade.Max;
		}
	}

	public class CommonGuildMatchUpOpponentSummaryDataList : List<CommonGuildMatchUpOpponentSummaryData>
	{
		public CommonGuildMatchUpOpponentSummaryDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
