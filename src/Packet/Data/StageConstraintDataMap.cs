/*
 * Wraps a string-keyed dictionary of StageConstraintData that starts empty and is emptied again by
 * Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class StageConstraintDataMap
	{
		public StageConstraintDataMap()
		{
			DataMap = new Dictionary<string, StageConstraintData>();
			Initialize();
		}

		public Dictionary<string, StageConstraintData> DataMap { get; set; }

		public void Initialize()
		{
			DataMap.Clear();
		}
	}
}
