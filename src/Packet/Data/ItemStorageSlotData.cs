namespace Packet.Data
{
	/// <summary>
	/// 아이템 슬롯 데이터
	/// </summary>
	public class ItemStorageSlotData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public ItemStorageSlotData()
		{
			// ItemData is created before Initialize, which resets it in place.
			ItemData = new ItemData();

			Initialize();
		}

		/// <summary>
		/// 슬롯의 업데이트 타입(삽입/갱신/삭제)
		/// </summary>
		public DataType.eSlotUpdateType SlotUpdateType { get; set; }

		/// <summary>
		/// 아이템 창고 슬롯 인덱스 (슬롯 삽입시 최초 삽입되어질 슬롯의 인덱스를 의미함)
		/// </summary>
		public int ItemStorageSlotId { get; set; }

		/// <summary>
		/// 아이템 데이터
		/// </summary>
		public ItemData ItemData { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>		
		public void Initialize()
		{
			// 슬롯의 업데이트 타입(삽입/갱신/삭제)
			SlotUpdateType = DataType.eSlotUpdateType.Max;

			// 아이템 창고 슬롯 인덱스
			ItemStorageSlotId = -1;

			// 아이템 데이터
			ItemData.Initialize();
		}
	}
}
