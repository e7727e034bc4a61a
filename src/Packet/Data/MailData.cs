using System;

namespace Packet.Data
{
	/// <summary>
	/// 메일 데이터
	/// </summary>
	public class MailData
	{
		public MailData()
		{
			// Both child objects must exist before Initialize, because Initialize resets them in
			// place.
			RewardData = new RewardData();
			Sender = new MailSender();

			Initialize();
		}

		/// <summary>
		/// 메일 인덱스 (Long)
		/// </summary>
		public long MailSN { get; set; }

		/// <summary>
		/// 메일 인덱스 (Int)
		/// </summary>
		public int MailIndex { get; set; }

		/// <summary>
		/// 첨부된 보상
		/// </summary>
		public RewardData RewardData { get; set; }

		/// <summary>
		/// 만료 일자
		/// </summary>
		public DateTime ExpirationDateTime { get; set; }

		/// <summary>
		/// 메일 보낸 사람 정보
		/// </summary>
		public MailSender Sender { get; set; }

		/// <summary>
		/// 메일 등록 일시
		/// </summary>
		public DateTime RegDateTime { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			MailSN = 0;
			MailIndex = 0;
			RewardData.Initialize();
			// MinValue stands for no date set in both timestamps.
			ExpirationDateTime = DateTime.MinValue;
			RegDateTime = DateTime.MinValue;
			Sender.Initialize();
		}
	}
}
