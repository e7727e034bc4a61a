/*
 * Holds two int lists along with MailCount and DeadCount. The constructor creates the lists
 * without calling Initialize. Initialize clears both lists and sets both counts to zero.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class TutorialDataList
	{
		public TutorialDataList()
		{
			DataList = new List<int>();
			SkillDataList = new List<int>();
		}

		public List<int> DataList { get; set; }
		public List<int> SkillDataList { get; set; }
		public int MailCount { get; set; }
		public int DeadCount { get; set; }

		public void Initialize()
		{
			DataList.Clear();
			SkillDataList.Clear();
			MailCount = 0;
			DeadCount = 0;
		}
	}
}
