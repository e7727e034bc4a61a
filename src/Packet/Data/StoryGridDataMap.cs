/*
 * A dictionary of StoryGridComplete by string key, empty after construction or Initialize.
 */
using System.Collections.Generic;
using Packet.Define;

namespace Packet.Data
{
	public class StoryGridDataMap : Dictionary<string, StoryGridComplete>
	{
		public StoryGridDataMap()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}

	}
}
