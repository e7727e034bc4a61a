using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 무기 강화 기록 목록
	/// </summary>
	public class ItemRecordDataMap : Dictionary<string, int>
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public ItemRecordDataMap()
		{
			// Keys are strings and values are counts; the map starts empty.
			this.Initialize();
		}

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			Clear();
		}
	}
}
