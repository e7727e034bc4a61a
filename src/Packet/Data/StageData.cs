/*
 * Holds one stage's index, stop type and clear-time grade. Initialize sets both enums to Max and
 * StageIndex to zero.
 */
using Packet.Define;

namespace Packet.Data
{
	public class StageData
	{ 
		public StageData()
		{
			Initialize();
		}

		public eStageStopType StageStopType { get; set; }
		public int StageIndex { get; set; }
		public eStageClearTimeGrade StageClearTimeGrade { get; set; }

		public void Initialize()
		{
			StageStopType = eStageStopType.Max;
			StageIndex = default(int);
			StageClearTimeGrade = eStageClearTimeGrade.Max;
		}
	}
}
