namespace Packet.Data
{
	/// <summary>
	/// 아이템 서브옵션 데이터
	/// </summary>
	public class ItemSubOptionData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public ItemSubOptionData()
		{
			this.Initialize();
		}

		/// <summary>
		/// 복사
		/// </summary>
		/// <param name="rhs">Rhs.</param>
		public ItemSubOptionData(ItemSubOptionData rhs)
		{
			// The copy constructor does not call Initialize; both fields are copied, so nothing is
			// left at its default.
			SubOptionType = rhs.SubOptionType;
			SubOptionValue = rhs.SubOptionValue;
		}					

		/// <summary>
		/// 옵션의 종류
		/// </summary>
		public DataType.eItemSubOptionType SubOptionType { get; set; }

		/// <summary>
		/// 옵션의 값
		/// </summary>
		public int SubOptionValue { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			// 옵션의 종류
			SubOptionType = DataType.eItemSubOptionType.Max;

			// 옵션의 값
			SubOptionValue = 0;
		}
	}
}
