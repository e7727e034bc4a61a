/*
 * Holds Account_SN, Grade and Attendance for one entry; Initialize, run by the constructor, sets
 * all three to zero.
 */
namespace Packet.Data
{
	public class GuildMenberInsertJsonData
	{
		public GuildMenberInsertJsonData()
		{
			Initialize();
		}

		public long Account_SN { get; set; }
		public sbyte Grade { get; set; }
		public sbyte Attendance { get; set; }

		public void Initialize()
		{
			Account_SN = 0;
			Grade = 0;
			Attendance = 0;
		}
	}
}
