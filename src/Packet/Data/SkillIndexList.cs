using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 스킬 인덱스 목록
	/// </summary>
	public class SkillIndexList : List<int>
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public SkillIndexList()
		{
			// Starts empty.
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
