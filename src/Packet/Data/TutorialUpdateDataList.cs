/*
 * Wraps a list of TutorialUpdateData that starts empty. Initialize clears it without replacing the
 * list object.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class TutorialUpdateDataList
	{
		public TutorialUpdateDataList()
		{
			DataList = new List<TutorialUpdateData>();
		}

		public List<TutorialUpdateData> DataList { get; set; }

		public void Initialize()
		{
			DataList.Clear();
		}
	}
}
