/*
 * Holds two reward mail indexes for an honor range bounded by MinHonor and MaxHonor, copied from a
 * struct into read-only properties.
 */
namespace GameLib.Data
{
    public class GuildMatchUpHonorRewardInfo
    {
        public GuildMatchUpHonorRewardInfo(GuildMatchUpHonorRewardInfoStruct rhs)
        {
            MaxHonor = rhs.MaxHonor;
            MinHonor = rhs.MinHonor;
            MailIndex01 = rhs.MailIndex01;
            MailIndex02 = rhs.MailIndex02;
        }

        public int MaxHonor { get; private set; }
        public int MinHonor { get; private set; }
        public int MailIndex01 { get; private set; }
        public int MailIndex02 { get; private set; }
    }
}
