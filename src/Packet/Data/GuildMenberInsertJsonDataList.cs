/*
 * A list of GuildMenberInsertJsonData that starts empty and is cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class GuildMenberInsertJsonDataList : List<GuildMenberInsertJsonData>
	{
		public GuildMenberInsertJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
