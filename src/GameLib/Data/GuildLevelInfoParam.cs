/*
 * Holds a guild level with its needed and cumulative guild points, all three zeroed by Initialize
 * when constructed or reused.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class GuildLevelInfoParam
    {
        public GuildLevelInfoParam()
        {
            Initialize();
        }

        public int GuildLevel { get; set; }

        public int NeedGuildPoint { get; set; }

        public int CumulativeGuildPoint { get; set; }



        public void Initialize()
        {
            GuildLevel = 0;

            NeedGuildPoint = 0;

            CumulativeGuildPoint = 0;
        }
    }
}
