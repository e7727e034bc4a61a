/*
 * Pairs Guild_SN with Account_SN; the constructor calls Initialize, which resets both to zero.
 */
namespace Packet.Data
{
	public class GuildMemberAccountJsonData
	{
		public GuildMemberAccountJsonData()
		{
			Initialize();
		}

		public long Guild_SN { get; set; }
		public long Account_SN { get; set; }

		public void Initialize()
		{
			Guild_SN = 0;
			Account_SN = 0;
		}
	}
}
