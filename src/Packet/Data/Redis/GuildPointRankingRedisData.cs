/*
 * Pairs a ranking calculation time with a guild summary map. The constructor creates the map, and
 * Initialize resets both fields while keeping the same map object.
 */
using System;

using Packet;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data.Redis
{
    public class GuildPointRankingRedisData
    {
        public DateTime CalculateDateTime { get; set; }
        public GuildSummaryDataMap GuildPointRankingMap { get; set; }


        public GuildPointRankingRedisData()
        {
            GuildPointRankingMap = new GuildSummaryDataMap();

            Initialize();
        }

        public void Initialize()
        {
            CalculateDateTime = DateTime.MinValue;
            GuildPointRankingMap.Initialize();
        }
    }
}
