/*
 * Holds one mission's progress record: its type, index, step, counter value, progress group,
 * expiry and last-update times, and whether its reward was received. The default constructor
 * resets everything to zero, false, DateTime.MinValue or the enum's MAX/Max member through
 * Initialize. The copy constructor builds a separate instance field by field, so
 * MissionDataList.DeepCopy can fill a list without sharing objects with the source list.
 */
using System;

namespace Packet.Data
{
    /// <summary>
    /// 미션 데이터
    /// </summary>
    public class MissionData
    {
		/// <summary>
		/// 생성자
		/// </summary>
		public MissionData()
		{
            // Initialize runs right after this and sets both times to DateTime.MinValue, which is
            // the same value as default(DateTime).
            ExpirationDateTime = default(DateTime);
            UpdateDateTime = default(DateTime);
			Initialize();
		}

		/// <summary>
		/// 복사
		/// </summary>
		/// <param name="rhs">Rhs.</param>
		public MissionData(MissionData rhs)
		{
			MissionType			    = rhs.MissionType;
			MissionIndex		    = rhs.MissionIndex;
			QuestStepID			    = rhs.QuestStepID;
			Value					= rhs.Value;
			ProgressGroup		    = rhs.ProgressGroup;
            // Each DateTime is rebuilt from its year through second, so the copy drops sub-second
            // ticks and has Kind Unspecified; for example, 12:30:45.678 is copied as 12:30:45.
            ExpirationDateTime      = new DateTime(rhs.ExpirationDateTime.Year, rhs.ExpirationDateTime.Month, rhs.ExpirationDateTime.Day, rhs.ExpirationDateTime.Hour, rhs.ExpirationDateTime.Minute, rhs.ExpirationDateTime.Second);
            UpdateDateTime          = new DateTime(rhs.UpdateDateTime.Year, rhs.UpdateDateTime.Month, rhs.UpdateDateTime.Day, rhs.UpdateDateTime.Hour, rhs.UpdateDateTime.Minute, rhs.UpdateDateTime.Second);
            ReceivedReward          = rhs.ReceivedReward;
        }

        /// <summary>
        /// 미션 종류
        /// </summary>
        public DataType.eMissionType MissionType { get; set; }

        public int MissionIndex { get; set; }

        public int QuestStepID { get; set; }

        /// <summary>
        /// 값
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 진행 그룹 (PQ/TQ) 구분
        /// </summary>
        public DataType.eQuestProgressGroup ProgressGroup { get; set; }

        /// <summary>
        /// 만료 일시
        /// </summary>
        public DateTime ExpirationDateTime { get; set; }

        /// <summary>
        /// 마지막 갱신 일시
        /// </summary>
        public DateTime UpdateDateTime { get; set; }

        public bool ReceivedReward { get; set; }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Initialize()
	    {
		    // Type and group reset to their enum's MAX/Max member rather than to the first member.
		    // The numeric fields reset to zero.
		    MissionType			= DataType.eMissionType.MAX;
		    MissionIndex		= 0;
		    QuestStepID			= 0;
            Value				= 0;
		    ProgressGroup		= DataType.eQuestProgressGroup.Max;
		    ExpirationDateTime	= DateTime.MinValue;
            UpdateDateTime      = DateTime.MinValue;
            ReceivedReward      = false;
	    }        
    }
}
