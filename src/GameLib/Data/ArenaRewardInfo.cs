/*
 * Holds one arena ranking reward row: the rank band bounds More and Less, a reward type, two mail
 * indexes and icon names. It is built either empty or copied field by field from an
 * ArenaRewardInfoStruct passed by ref, and nothing outside the class can set its properties.
 */
namespace GameLib.Data
{
    public class ArenaRewardInfo
    {
        public ArenaRewardInfo()
        {
            RankReward_Index            = 0;
            Ranking_Icon                = string.Empty;
            // An empty row starts with the enum's Max member, paired with zero bounds, zero mail
            // indexes and empty icon strings.
            ArenaRewardType             = Packet.Define.eArenaRewardType.Max;
            More                        = 0;
            Less                        = 0;
            Mail_Index_01               = 0;
            Mail_Index_02               = 0;
            Reward_Icon                 = string.Empty;
        }

        /// <summary>
        /// The struct is passed by ref and only read, so the caller's struct is left unchanged.
        /// </summary>
        public ArenaRewardInfo(ref ArenaRewardInfoStruct rhs)
        {
            RankReward_Index = rhs.RankReward_Index;
            Ranking_Icon = rhs.Ranking_Icon;
            ArenaRewardType = rhs.ArenaRewardType;
            More = rhs.More;
            Less = rhs.Less;
            Mail_Index_01 = rhs.Mail_Index_01;
            Mail_Index_02 = rhs.Mail_Index_02;
            Reward_Icon = rhs.Reward_Icon;
        }

        public int RankReward_Index { get; private set; }
        public string Ranking_Icon { get; private set; }
        public Packet.Define.eArenaRewardType ArenaRewardType { get; private set; }
        public double More { get; private set; }
        public double Less { get; private set; }
        public int Mail_Index_01 { get; private set; }
        public int Mail_Index_02 { get; private set; }
        public string Reward_Icon { get; private set; }
    }
}
