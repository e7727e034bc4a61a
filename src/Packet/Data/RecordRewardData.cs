using System;

namespace Packet.Data
{
	/// <summary>
	/// 전투/보스/도장 기록 보상 데이터
	/// </summary>
	public class RecordRewardData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public RecordRewardData()
		{
			Initialize();
		}
		
		/// <summary>
		/// 인덱스
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// 보상수령날자
		/// </summary>
		public DateTime RewardReceiveDataTime { get; set; }		

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			Index = 0;
			// MinValue means no reward has been received yet.
			RewardReceiveDataTime = DateTime.MinValue;
		}
	}
}
