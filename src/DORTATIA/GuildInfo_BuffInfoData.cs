/*
 * Plain record for one guild buff entry: requirements, price, duration and an array of buff stats.
 */
namespace DORTATIA
{
	public class GuildInfo_BuffInfoData
	{
		public int index;

		public int Need_GuildLevel;

		public int Need_GuildPoint;

		public int Cumulative_GuildPoint;

		public int Use_Price;

		public int DurationTime;

		public sBuffStat[] BuffStatValue;
	}
}
