/*
 * Wraps a string-keyed dictionary of StageData that is created empty and cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class StageDataMap
	{
		public StageDataMap()
		{
			DataMap = new Dictionary<string, StageData>();
			Initialize();
		}

		public Dictionary<string, StageData> DataMap { get; set; } 

		public void Initialize()
		{
			DataMap.Clear();
		}
	}
}
