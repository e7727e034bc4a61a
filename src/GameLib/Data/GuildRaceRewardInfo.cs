/*
 * Holds one guild race reward entry: its index, a rate, a text index and the mail index, copied
 * from a GuildRaceRewardInfoParam into read-only properties.
 */
namespace GameLib.Data
{
    public class GuildRaceRewardInfo
    {
        public GuildRaceRewardInfo(GuildRaceRewardInfoParam info)
        {
            GuildRaceReward_Index = info.GuildRaceRewardIndex;
            Rate = info.Rate;
            Txt_GuildRaceReward_Index = info.TxtGuildRaceRewardIndex;
            Mail_Index = info.MailIndex;
        }

        public int GuildRaceReward_Index { get; private set; }
        public int Rate { get; private set; }
        public int Txt_GuildRaceReward_Index { get; private set; }
        public int Mail_Index { get; private set; }
    }
}
