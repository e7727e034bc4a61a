/*
 * An arena reward row: rank index, icon strings, a reward type, double bounds More and Less, and
 * two mail indexes.
 */
namespace GameLib.Data
{
    public struct ArenaRewardInfoStruct
    {
        public int RankReward_Index;
        public string Ranking_Icon;
        public Packet.Define.eArenaRewardType ArenaRewardType;
        public double More;
        public double Less;
        public int Mail_Index_01;
        public int Mail_Index_02;
        public string Reward_Icon;
    }
}
