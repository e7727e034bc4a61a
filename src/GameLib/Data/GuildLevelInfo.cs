/*
 * Holds one guild level with its needed and cumulative guild points, copied from a
 * GuildLevelInfoParam into read-only properties.
 */
namespace GameLib.Data
{
    public class GuildLevelInfo
    {
        public GuildLevelInfo(GuildLevelInfoParam guildLevelInfoParam)
        {
            Guild_Level = guildLevelInfoParam.GuildLevel;
            Need_GuildPoint = guildLevelInfoParam.NeedGuildPoint;
            Cumulative_GuildPoint = guildLevelInfoParam.CumulativeGuildPoint;
        }

        public int Guild_Level { get; private set; }
        public int Need_GuildPoint { get; private set; }
        public int Cumulative_GuildPoint { get; private set; }
    }
}
