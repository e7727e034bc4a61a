using System;

namespace Packet.Data
{
	public class PopupBuyInfo
	{
		public PopupBuyInfo()
		{
			// Guid.Empty and MinValue mark values not yet set.
			PopupGuid = Guid.Empty;
			GoodsGuid = Guid.Empty;
			UpdateDateTime = DateTime.MinValue;
		}

		/// <summary>
		/// 팝업 GUID
		/// </summary>
		public Guid PopupGuid { get; set; }

		/// <summary>
		/// 상품 GUID
		/// </summary>
		public Guid GoodsGuid { get; set; }

		/// <summary>
		/// 갱신 시간
		/// </summary>
		public DateTime UpdateDateTime { get; set; }
	}
}
