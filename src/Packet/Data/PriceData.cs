namespace Packet.Data
{
	/// <summary>
	/// 화폐 정보
	/// </summary>
	public class PriceData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public PriceData()
		{
			Initialize();
		}

		/// <summary>
		/// 복사
		/// </summary>
		/// <param name="priceData">Money data.</param>
		public PriceData(PriceData priceData)
		{
			// 초기화
			Initialize(priceData);
		}

		/// <summary>
		/// 화폐 유형
		/// </summary>
		/// <value>The item count.</value>
		public DataType.eCurrencyType Currency { get; set; }
		
		/// <summary>
		/// 가격
		/// </summary>
		/// <value>The item count.</value>
		public decimal Price { get; set; }

		/// <summary>
		/// 한국 가격
		/// </summary>
		/// <value>The item count.</value>
		public decimal Price_KR { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			// Max marks the currency as unset. Price and Price_KR are decimal, so price values
			// keep exact decimal digits.
			Currency		= DataType.eCurrencyType.Max;
			Price			= 0;
			Price_KR		= 0;
		}

		/// <summary>
		/// 초기화
		/// </summary>
		/// <param name="priceData">Price data</param>
		public void Initialize(PriceData priceData)
		{
			Currency		= priceData.Currency;
			Price			= priceData.Price;
			Price_KR		= priceData.Price_KR;
		}
	}
}
