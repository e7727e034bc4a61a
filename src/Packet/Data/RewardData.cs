namespace Packet.Data
{
	/// <summary>
	/// 보상 정보
	/// </summary>
	public class RewardData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public RewardData()
		{
			this.Initialize();
		}

		/// <summary>
		/// 리워드 종류
		/// </summary>
		public DataType.eRewardType RewardType { get; set; }

		/// <summary>
		/// 값 (RewardType이 재화/골드 이때는 보유량을 말함)
		/// </summary>
		public int Value { get; set; }

		/// <summary>
		/// 보상 개수 (RewardType이 아이템 일때 필요함)
		/// </summary>
		public int Count { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{			
			// Max marks the reward type as unset.
			RewardType	= DataType.eRewardType.Max;		// 리워드 종류
			Value		= 0;							// 값
			Count		= 0;							// 보상 개수
		}
	}
}
