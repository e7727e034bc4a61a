/*
 * Holds a story index with ReceivedReward and SawStory flags. Initialize sets ReceivedReward to
 * true and SawStory to false.
 */
using Packet.Define;

namespace Packet.Data
{
	public class StoryGridComplete
	{
		public StoryGridComplete()
		{
			Initialize();
		}

		public int StoryIndex { get; set; }
		public bool ReceivedReward { get; set; }
		public bool SawStory { get; set; }

		public void Initialize()
		{
			StoryIndex = 0;
			ReceivedReward = true;
			SawStory = false;

		}
	}
}
