/*
 * A list of GuildMemberAccountJsonData that starts empty and is cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class GuildMemberAccountJsonDataList : List<GuildMemberAccountJsonData>
	{
		public GuildMemberAccountJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
