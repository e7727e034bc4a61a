using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 스킬레벨 목록
	/// </summary>
	public class SkillLevelDataMap : Dictionary<string, SkillLevelData>
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public SkillLevelDataMap()
		{
			// Starts empty.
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
