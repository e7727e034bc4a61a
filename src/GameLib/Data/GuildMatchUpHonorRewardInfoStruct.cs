/*
 * An honor bound pair, max before min, with two mail indexes.
 */
namespace GameLib.Data
{
    public struct GuildMatchUpHonorRewardInfoStruct
    {
        public int MaxHonor;
        public int MinHonor;
        public int MailIndex01;
        public int MailIndex02;
    }
}
