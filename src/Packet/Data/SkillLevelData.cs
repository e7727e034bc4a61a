namespace Packet.Data
{
	/// <summary>
	/// 스킬 레벨 데이터
	/// </summary>
	public class SkillLevelData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public SkillLevelData()
		{
			Initialize();
		}

		/// <summary>
		/// 경험치
		/// </summary>
		public int Exp { get; set; }
		
		/// <summary>
		/// 레벨
		/// </summary>
		public int Level { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			Exp		= 0;
			// Level starts at 1, matching SkillData.
			Level	= 1;
		}
	}
}
