/*
 * A ranking reward row: reward type, float More and Less bounds, and two mail indexes.
 */
namespace GameLib.Data
{
    public struct GuildMatchUpRankingRewardInfoStruct
    {
        public Packet.Define.GuildMatchUpDefine.eRewardType RewardType;
        public float More;
        public float Less;
        public int MailIndex01;
        public int MailIndex02;
    }
}
