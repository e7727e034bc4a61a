/*
 * Holds one guild buff level: the guild level and guild points it needs, the cumulative points, a
 * use price, a duration and the draw data for its buffs, copied from a GuildBuffInfoParam.
 */
using Packet.Data;

namespace GameLib.Data
{
    public class GuildBuffInfo
    {
        public GuildBuffInfo(GuildBuffInfoParam guildBuffInfoParam)
        {
            GuildBuff_Level = guildBuffInfoParam.GuildBuffLevel;
            Need_GuildLevel = guildBuffInfoParam.NeedGuildLevel;
            Need_GuildPoint = guildBuffInfoParam.NeedGuildPoint;
            Cumulative_GuildPoint = guildBuffInfoParam.CumluativeGuildPoint;
            Use_price = guildBuffInfoParam.UsePrice;
            DurationTime = guildBuffInfoParam.DurationTime;
            // Stores the param's array reference, so both objects share the same GuildBuffDrawData
            // entries.
            GuildBuffs = guildBuffInfoParam.GuildBuffs;
        }

        public int GuildBuff_Level { get; private set; }
        public int Need_GuildLevel { get; private set; }
        public int Need_GuildPoint { get; private set; }
        public int Cumulative_GuildPoint { get; private set; }
        public int Use_price { get; private set; }
        public int DurationTime { get; private set; }
        public GuildBuffDrawData[] GuildBuffs { get; private set; }
    }
}
