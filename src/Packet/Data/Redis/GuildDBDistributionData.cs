/*
 * Holds a guild serial plus Redis, database and log database indexes. The constructor sets the
 * serial to zero and each index to -1.
 */
using System;

namespace Packet.Data.Redis
{
    public class GuildDBDistributionData
    {
        public Int64 GuildSN { get; set; }
        public Int32 GuildRedisIndex { get; set; }
        public Int32 GuildDBIndex { get; set; }
        public Int32 GuildLogDBIndex { get; set; }

        public GuildDBDistributionData()
        {
            GuildSN = 0;
            GuildRedisIndex = -1;
            GuildDBIndex = -1;
            GuildLogDBIndex = -1;
        }
    }
}
