/*
 * Holds per-stage play limits: StageType, PlayCountGroupId, ServerCommandSN, PlayCount,
 * StartDateTime and CashReplayCount, all reset by Initialize.
 */
using System;
using Packet.Define;

namespace Packet.Data
{
	public class StageConstraintData
	{
		public StageConstraintData()
		{
			Initialize();
		}
		public eStageType StageType { get; set; }
		public int PlayCountGroupId { get; set; }
		public int ServerCommandSN { get; set; }
		public int PlayCount { get; set; }
		public DateTime StartDateTime { get; set; }
		public int CashReplayCount { get; set; }

		public void Initialize()
		{
			StageType = eStageType.Max;
			PlayCountGroupId = 0;
			ServerCommandSN = 0;
			PlayCount = 0;
			// Building the time from the parts of DateTime.MinValue gives the same instant as
			// DateTime.MinValue, with Kind Unspecified.
			StartDateTime = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day,
										DateTime.MinValue.Hour, DateTime.MinValue.Minute, DateTime.MinValue.Second);
			CashReplayCount = 0;
		}
	}
}
