/*
 * Holds the client copy of one mission's progress. It is filled either from a server MissionData
 * packet or as a fresh default mission.
 */
using System;

namespace DORTATIA
{
	#region Class

	[Serializable]
	public class cMissionData
	{
		private static readonly int MIN_QUEST_STEP_ID_VALUE = 1;
		
		public Packet.DataType.eMissionType MissionType { get; set; }
		public int MissionIndex { get; set; }
		public int QuestStepID { get; set; }
		public int Value { get; set; }
		public float CumulativeValue { get; set; }
		public DateTime ExpirationDateTime { get; set; }
		public DateTime UpdateDateTime { get; set; }
		public bool ReceivedReward { get; set; }
		public void SetUp( Packet.Data.MissionData MissionData_)
		{
			// A null packet leaves every property as it was. CumulativeValue is never copied from
			// the packet, so it keeps its prior value.
			if (MissionData_ == null) return;
			MissionType = MissionData_.MissionType;
			MissionIndex = MissionData_.MissionIndex;
			QuestStepID = MissionData_.QuestStepID;
			Value = MissionData_.Value;
			ExpirationDateTime = MissionData_.ExpirationDateTime;
			UpdateDateTime = MissionData_.UpdateDateTime;
			ReceivedReward = MissionData_.ReceivedReward;
		}
		public void SetUp(Packet.DataType.eMissionType missionType_, int missionIndex_)
		{
			MissionType = missionType_;
			MissionIndex = missionIndex_;
			// A fresh mission starts at quest step 1 with no progress. Its expiration is
			// DateTime.MinValue and its update time is DateTime.MaxValue.
			QuestStepID = MIN_QUEST_STEP_ID_VALUE;
			Value = 0;
			CumulativeValue = 0f;
			ExpirationDateTime = DateTime.MinValue;
			UpdateDateTime = DateTime.MaxValue;
			ReceivedReward = false;
		}
	}

	#endregion Class
}
