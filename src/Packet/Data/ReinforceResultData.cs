namespace Packet.Data
{
	/// <summary>
	/// 강화 결과 데이터
	/// </summary>
	public class ReinforceResultData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public ReinforceResultData()
		{
			Initialize();
		}

		/// <summary>
		/// 스킬 창고 슬롯 ID
		/// </summary>
		public int SkillStorageSlotId { get; set; }

		/// <summary>
		/// 심볼 보상 확률
		/// </summary>
		public int RewardRate { get; set; }

		/// <summary>
		/// 강화 레벨
		/// </summary>
		public int ReinforcementLevel { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			// -1 means no skill slot has been set.
			SkillStorageSlotId = -1;
			RewardRate = 0;
			ReinforcementLevel = 0;
        }
    }
}
