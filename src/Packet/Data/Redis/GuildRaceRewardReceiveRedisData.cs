/*
 * Holds one guild race reward time, which is reset to DateTime.MinValue on construction.
 */
using System;

namespace Packet.Data.Redis
{
    public class GuildRaceRewardReceiveRedisData
    {
        public DateTime GuildRaceRewardDateTime { get; set; }

        public GuildRaceRewardReceiveRedisData()
        {
            Initialize();
        }

        public void Initialize()
        {
            GuildRaceRewardDateTime = DateTime.MinValue;
        }
    }
}
