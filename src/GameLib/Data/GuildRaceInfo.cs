/*
 * Holds one guild race rank band: an index, rank icon and text index, a score range in 64-bit
 * values, a reward index, a reward icon and a description, all copied from a GuildRaceInfoParam.
 */
using System;

namespace GameLib.Data
{
    public class GuildRaceInfo
    {
        public GuildRaceInfo(GuildRaceInfoParam parameter)
        {
            Index = parameter.Index;
            Ranking_Icon = parameter.RankingIcon;
            RankTxt_Index = parameter.RankTxtIndex;
            // Both bounds are stored as given; nothing checks that RaceScore_Min is not above
            // RaceScore_Max.
            RaceScore_Min = parameter.RaceScoreMin;
            RaceScore_Max = parameter.RaceScoreMax;
            GuildRaceReward_Index = parameter.GuildRaceRewardIndex;
            Reward_Icon = parameter.RewardIcon;
            Des = parameter.Des;
        }

        public int Index { get; private set; }
        public string Ranking_Icon { get; private set; }
        public int RankTxt_Index { get; private set; }
        public long RaceScore_Min { get; private set; }
        public long RaceScore_Max { get; private set; }
        public int GuildRaceReward_Index { get; private set; }
        public string Reward_Icon { get; private set; }
        public string Des { get; private set; }
    }
}
