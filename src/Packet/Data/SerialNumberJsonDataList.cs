/*
 * A list of SerialNumberJsonData that starts empty and is cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class SerialNumberJsonDataList : List<SerialNumberJsonData>
	{
		public SerialNumberJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
