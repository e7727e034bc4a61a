using System;

namespace Packet.Data
{
	/// <summary>
	/// 메일의 발송인 정보
	/// </summary>
	public class MailSender
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public MailSender()
		{
			Initialize();
		}
		
		/// <summary>
		/// 닉네임
		/// </summary>
		public string NickName { get; set; }

		/// <summary>
		/// 코스튬 인덱스
		/// </summary>
		/// <value>The index of the costume.</value>
		public int CostumeIndex { get; set; }

		/// <summary>
		/// 캐릭터 등급
		/// </summary>
		public DataType.eCharacterGrade CharacterGrade { get; set; }

		/// <summary>
		/// 발송자 계정 일련번호
		/// </summary>
		public long AccountSN { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			NickName = String.Empty;
			CostumeIndex = 0;
			// Max marks the grade as unset.
			CharacterGrade = Packet.DataType.eCharacterGrade.Max;
			AccountSN = 0;
		}
	}
}
