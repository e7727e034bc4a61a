namespace Packet.Data
{
	/// <summary>
	/// Skill passive ability data
	/// </summary>
	public class SkillPassiveAbilityData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public SkillPassiveAbilityData()
		{
			Initialize();
		}

		/// <summary>
		/// Both values start at 0 when constructed.
		/// </summary>
		public int Spell_Index { get; set; }
		public int Value { get; set; }

		public void Initialize()
		{
			// 효과/스펠 종류
			Spell_Index = 0;

			// 능력 수치
			Value = 0;
		}		
	}
}
