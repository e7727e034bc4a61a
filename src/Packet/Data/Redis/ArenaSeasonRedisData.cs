/*
 * Describes an arena season with an Active flag, a Season number and four timestamps. Initialize,
 * run by the constructor, leaves the object inactive with Season 0 and every time at
 * DateTime.MinValue, so a fresh object reads as inactive.
 */
using Packet.Define;
using System;

namespace Packet.Data.Redis
{
	public class ArenaSeasonRedisData
	{
		public ArenaSeasonRedisData()
		{
			Initialize();
		}

		public bool Active { get; set; }
		public int Season { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime EndDateTime { get; set; }
		public DateTime CalculateDateTime { get; set; }
		public DateTime TopRankerListUpdateDateTime { get; set; }

		public void Initialize()
		{
			Active = false;
			Season = 0;
			StartDateTime = DateTime.MinValue;
			EndDateTime = DateTime.MinValue;
			CalculateDateTime = DateTime.MinValue;
			TopRankerListUpdateDateTime = DateTime.MinValue;
		}
	}
}
