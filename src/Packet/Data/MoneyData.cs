namespace Packet.Data
{
	/// <summary>
	/// 화폐 정보
	/// </summary>
	public class MoneyData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public MoneyData()
		{
			Initialize();
		}

		/// <summary>
		/// 복사
		/// </summary>
		/// <param name="moneyData">Money data.</param>
		public MoneyData(MoneyData moneyData)
		{
			// A plain value copy that leaves the source untouched.
			Gold		= moneyData.Gold;
			Cash		= moneyData.Cash;
			BonusCash	= moneyData.BonusCash;
		}

		/// <summary>
		/// 금화
		/// </summary>
		public int Gold { get; set; }
		
		/// <summary>
		/// 유로캐시
		/// </summary>
		public int Cash { get; set; }
		
		/// <summary>
		/// 보너스캐시
		/// </summary>
		public int BonusCash { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			Gold		= 0;
			Cash		= 0;
			BonusCash	= 0;
		}

		/// <summary>
		/// 초기화
		/// </summary>
		/// <param name="moneyData">Money data.</param>
		public void Initialize(MoneyData moneyData)
		{
			Gold		= moneyData.Gold;
			Cash		= moneyData.Cash;
			BonusCash	= moneyData.BonusCash;
		}
				
		/// <summary>
		/// 유로캐시,보너스캐시
		/// </summary>
		/// <returns>The total cash.</returns>
		public int GetTotalCash()
		{
			// Sum of paid and bonus cash as ints. Example: Cash 100 plus BonusCash 50 gives 150. A
			// large enough sum can overflow int.
			return Cash + BonusCash;
		}
	}
}
