/*
 * Guild race season state: an active flag, a DayOfWeek season, and start, end and calculation
 * times.
 */
using System;

namespace Packet.Data.Redis
{
    public class GuildRaceSeasonRedisData
    {
        public bool Active { get; set; }
        public DayOfWeek Season { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public DateTime CalculateDateTime { get; set; }

        public GuildRaceSeasonRedisData()
        {
            Initialize();
        }

        public void Initialize()
        {
            Active = false;
            // Season resets to Sunday, the zero value of DayOfWeek.
            Season = DayOfWeek.Sunday;
            StartDateTime = DateTime.MinValue;
            EndDateTime = DateTime.MinValue;
            CalculateDateTime = DateTime.MinValue;
        }
    }
}
