/*
 * A typed list of OpenSkillDeckData entries that starts empty with no extra setup.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class OpenSkillDeckDataList : List<OpenSkillDeckData>
	{
        /// <summary>
        /// 생성자
        /// </summary>
		public OpenSkillDeckDataList()
		{
		}
	}
}
