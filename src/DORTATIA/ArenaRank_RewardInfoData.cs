/*
 * Holds one row of the arena rank reward table, with the same columns as the join reward record
 * but typed by ArenaRankType.
 */
using System;

namespace DORTATIA
{
    public class ArenaRank_RewardInfoData
    {
        public Int32 index;
        public string RankIcon;
        public eArenaRankType ArenaRankType;
        public double More;
        public double Less;
        public int MailIndex_1;
        public int MailIndex_2;
        public string RewardIcon;
        public string Des;

        public ArenaRank_RewardInfoData()
        {

        }

    }
}
