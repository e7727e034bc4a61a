namespace Packet.Data
{
	/// <summary>
	/// 아이템 서브옵션 목록
	/// </summary>
	public class ItemRandomSubOptionData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public ItemRandomSubOptionData()
		{
			// DrawData is created before Initialize runs, and Initialize never replaces it, so a
			// reset keeps the same draw object and its values.
			DrawData = new DrawData();

			// Max marks a sub-option whose type has not been set yet.
			this.Initialize();
		}

		/// <summary>
		/// 옵션의 종류
		/// </summary>
		public DataType.eItemSubOptionType SubOptionType { get; set; }

		/// <summary>
		/// 랜덤 옵션에 제비뽑기로 획득한 값
		/// </summary>		
		public DrawData DrawData { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			// 옵션의 종류
			SubOptionType = DataType.eItemSubOptionType.Max;
		}
	}
}
