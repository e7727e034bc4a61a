/*
 * A list of RealTimeEventUserJsonData that starts empty and is cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class RealTimeEventUserJsonDataList : List<RealTimeEventUserJsonData>
	{
		public RealTimeEventUserJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
