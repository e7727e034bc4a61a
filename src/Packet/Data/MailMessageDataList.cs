using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 메일 메시지/ 제목 데이터
	/// </summary>
    public class MailMessageDataList : List<MailMessageData>
    {
		/// <summary>
		/// 생성자
		/// </summary>
		public MailMessageDataList()
		{
			// Starts empty; Initialize empties the list again when reused.
			Initialize();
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
