namespace Packet.Data
{
	/// <summary>
	/// 스킬 정보
	/// </summary>
	public class SkillData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public SkillData()
		{
			Initialize();
		}

		/// <summary>
		/// 복사
		/// </summary>
		/// <param name="rhs">Rhs.</param>
		public SkillData(SkillData rhs)
		{
			// Copies every field by value through Initialize(rhs).
			Initialize(rhs);
		}

		/// <summary>
		/// 고유번호 (스킬장착, 스킬강화, 스킬삭제 시 사용함)
		/// </summary>
		public long SequenceNumber { get; set; }
		
		/// <summary>
		/// 마스터 데이터 인덱스
		/// </summary>
		public int SkillIndex { get; set; }
		
		/// <summary>
		/// 강화레벨
		/// </summary>
		public int ReinforcementLevel { get; set; }

		/// <summary>
		/// 보유개수
		/// </summary>
		public int Count { get; set; }

		/// <summary>
		/// 획득한 보상 확률
		/// </summary>
		public int ReinforcementRewardRate { get; set; }

		/// <summary>
		/// 아이템 레벨
		/// </summary>
		public int Level { get; set; }

		/// <summary>
		/// 아이템 경험치
		/// </summary>
		public int Exp { get; set; }

		/// <summary>
		/// 초월 단계
		/// </summary>
		public int TranscendenceStep { get; set; }

		/// <summary>
		/// 잠금 여부
		/// </summary>
		public bool Locked { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			SequenceNumber = 0;
			SkillIndex = 0;
			// Level and Count start at 1, not 0.
			Level = 1;
			Count = 1;
			ReinforcementRewardRate = 0;
			TranscendenceStep = 0;
			Exp = 0;
			ReinforcementLevel = 0;
			Locked = false;
		}

		/// <summary>
		/// 복사
		/// </summary>
		/// <param name="rhs">Rhs.</param>
		public void Initialize(SkillData rhs)
		{
			SequenceNumber				= rhs.SequenceNumber;
			SkillIndex					= rhs.SkillIndex;
			ReinforcementLevel			= rhs.ReinforcementLevel;
			Count						= rhs.Count;
			ReinforcementRewardRate		= rhs.ReinforcementRewardRate;
			Level						= rhs.Level;
			Exp							= rhs.Exp;
			TranscendenceStep			= rhs.TranscendenceStep;
			Locked						= rhs.Locked;
		}		
	}
}
