/*
 * Guild match-up season state: an active flag, a season number, a daily calculation sequence, and
 * start, end, calculation and top guild list update times.
 */
using System;

using Packet;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data.Redis
{
    public class GuildMatchUpSeasonRedisData
    {
        public bool Active { get; set; }
        public Int32 Season { get; set; }
        public int DailyCalculateSequence { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public DateTime CalculateDateTime { get; set; }
        public DateTime TopGuildListUpdateDateTime { get; set; }

        public GuildMatchUpSeasonRedisData()
        {
            Initialize();
        }

        public void Initialize()
        {
            // Initialize, which the constructor calls, marks the season inactive, zeroes the
            // numbers and sets every time to DateTime.MinValue.
            Active = false;
            Season = 0;
            DailyCalculateSequence = 0;
            StartDateTime = DateTime.MinValue;
            EndDateTime = DateTime.MinValue;
            CalculateDateTime = DateTime.MinValue;
            TopGuildListUpdateDateTime = DateTime.MinValue;
        }
    }
}
