using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 스킬 강화 기록 목록
	/// </summary>
	public class SkillRecordDataMap : Dictionary<string, int>
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public SkillRecordDataMap()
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
