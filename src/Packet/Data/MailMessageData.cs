using System;

namespace Packet.Data
{
	/// <summary>
	/// 메일 메시지/ 제목 데이터
	/// </summary>
    public class MailMessageData
    {
		public MailMessageData()
		{
			Initialize();
		}
		
		/// <summary>
		/// 메일 인덱스
		/// </summary>
		public int MailIndex { get; set; }

		/// <summary>
		/// 출력 메시지
		/// </summary>
		public string MailMessage { get; set; }

		/// <summary>
		/// 메일 제목
		/// </summary>
		public string MailTitle { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			MailIndex = 0;
			// Text fields start as empty strings rather than null.
			MailMessage = String.Empty;
			MailTitle = String.Empty;			
		}
    }
}
