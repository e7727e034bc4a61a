using System.Collections.Generic;
using System.Text;

namespace Packet.Data
{
	/// <summary>
	/// 아이템 창고 슬롯 목록
	/// </summary>
	public class ItemStorageSlotDataList : List<ItemStorageSlotData>
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public ItemStorageSlotDataList()
		{
			Initialize();
		}

		/// <summary>
		/// 초기화
		/// </summary>		
		public void Initialize()
		{
			Clear();
		}		

		/// <summary>
		/// 슬롯 데이터 복사
		/// </summary>
		/// <param name="targetDataList">데이터 리스트</param>
		public void AddToSlotData( ItemStorageSlotDataList targetDataList )
		{
			// Adds the same object references, not copies, and appends without clearing first.
			foreach( var data in targetDataList )
			{
				Add( data );
			}
		}

		/// <summary>
		/// 간단한 Debug출력 문자열 만들기
		/// [ItemStorageSlotId: ]
		/// </summary>
		/// <returns>출력용 문자열</returns>
		public string ToBriefDebugString()
		{
			// Example output for ids 3 and 7 is "[ItemStorageSlotId: 3][ItemStorageSlotId: 7]"; an
			// empty list gives an empty string.
			var builder = new StringBuilder();
			foreach( var itemStorageSlotData in this )
			{
				builder.AppendFormat( "[ItemStorageSlotId: {0}]", itemStorageSlotData.ItemStorageSlotId );
			}

			return builder.ToString();
		}
	}
}
