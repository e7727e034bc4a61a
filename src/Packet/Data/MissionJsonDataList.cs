/*
 * A list of MissionJsonData that starts empty and is cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class MissionJsonDataList : List<MissionJsonData>
	{
		public MissionJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
