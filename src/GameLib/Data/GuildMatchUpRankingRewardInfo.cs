/*
 * Holds a ranking reward band: a reward type, float bounds More and Less, and two mail indexes,
 * copied from a struct. The bounds are floats here, unlike the doubles in ArenaRewardInfo.
 */
namespace GameLib.Data
{
    public class GuildMatchUpRankingRewardInfo
    {
        public GuildMatchUpRankingRewardInfo(GuildMatchUpRankingRewardInfoStruct rhs)
        {
            RewardType = rhs.RewardType;
            More = rhs.More;
            Less = rhs.Less;
            MailIndex01 = rhs.MailIndex01;
            MailIndex02 = rhs.MailIndex02;
        }

        public Packet.Define.GuildMatchUpDefine.eRewardType RewardType { get; private set; }
        public float More { get; private set; }
        public float Less { get; private set; }
        public int MailIndex01 { get; private set; }
        public int MailIndex02 { get; private set; }
    }
}
