/*
 * A list of CustomContentsJsonData that both the constructor and Initialize leave empty.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class CustomContentsJsonDataList : List<CustomContentsJsonData>	
	{
		public CustomContentsJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
