namespace Packet.Data
{
	/// <summary>
	/// 보상 정보
	/// </summary>
	public class RewardDataEx
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public RewardDataEx()
		{
			// All three children exist from construction, so Initialize can reset them in place.
			RewardData			= new RewardData();
			ItemStorageSlotData	= new ItemStorageSlotData();
			SkillStorageSlotData = new SkillStorageSlotData();
		}

		/// <summary>
		/// 보상정보
		/// </summary>
		public RewardData RewardData { get; set; }

		/// <summary>
		/// 획득 아이템 슬롯 데이터
		/// </summary>
		public ItemStorageSlotData ItemStorageSlotData {get; set; }

		/// <summary>
		/// 획득 스킬 슬롯 데이터
		/// </summary>
		public SkillStorageSlotData SkillStorageSlotData { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			RewardData.Initialize();
			ItemStorageSlotData.Initialize();
			SkillStorageSlotData.Initialize();
		}
	}		
}
