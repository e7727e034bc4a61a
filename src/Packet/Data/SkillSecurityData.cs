namespace Packet.Data
{
	/// <summary>
	/// 스킬 보안 데이터
	/// </summary>
	public class SkillSecurityData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public SkillSecurityData()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// 스킬의 Index
		/// </summary>
		public int SkillIndex { get; set; }

		/// <summary>
		/// 현재 레벨
		/// </summary>
		public int Level { get; set; }

		/// <summary>
		/// 강화레벨
		/// </summary>
		public int ReinforcementLevel { get; set; }

		/// <summary>
		/// 초월단계
		/// </summary>
		public int TranscendenceStep { get; set; }

		/// <summary>
		/// 체력 보너스
		/// </summary>
		public int HealthPoint { get; set; }

		/// <summary>
		/// 공격력 보너스
		/// </summary>
		public int AttackPoint { get; set; }

		/// <summary>
		/// 방어력 보너스
		/// </summary>
		public int DefencePoint { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			SkillIndex = 0;
			// Level starts at 1, the same as SkillData.
			Level = 1;
			ReinforcementLevel = 0;
			TranscendenceStep = 0;
			HealthPoint = 0;
			AttackPoint = 0;
			DefencePoint = 0;
		}		
	}
}
