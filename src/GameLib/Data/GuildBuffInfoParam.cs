/*
 * Holds a buff level's required guild level and points, cumulative points, use price, duration and
 * a GuildBuffDrawData array; the constructor allocates three slots before Initialize zeroes the
 * numbers and creates each slot's entry.
 */
using Packet.Data;
using Packet.DataType;
using System;

namespace GameLib.Data
{
    public class GuildBuffInfoParam
    {
        public GuildBuffInfoParam()
        {
            GuildBuffs = new GuildBuffDrawData[3];
            Initialize();
        }

        public int GuildBuffLevel { get; set; }

        public int NeedGuildLevel { get; set; }

        public int NeedGuildPoint { get; set; }

        public int CumluativeGuildPoint { get; set; }

        public int UsePrice { get; set; }

        public int DurationTime { get; set; }

        public GuildBuffDrawData[] GuildBuffs { get; set; }

        public void Initialize()
        {
            GuildBuffLevel = 0;

            NeedGuildLevel = 0;

            NeedGuildPoint = 0;

            CumluativeGuildPoint = 0;

            UsePrice = 0;

            DurationTime = 0;

            foreach(eGuildBuff p in Enum.GetValues(typeof(eGuildBuff)))
            {
                // Leaves the loop on reaching Max, so Max is never used as an index; every
                // eGuildBuff value before it must be below 3.
                if (p == eGuildBuff.Max)
                    break;
                GuildBuffs[(int)p] = new GuildBuffDrawData();
            }


        }
    }
}
