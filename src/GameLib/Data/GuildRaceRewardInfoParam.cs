/*
 * Holds a reward index, a rate, a text index and a mail index, all zeroed by Initialize, which the
 * constructor runs and callers may rerun to clear a reused instance.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class GuildRaceRewardInfoParam
    {
        public GuildRaceRewardInfoParam()
        {
            Initialize();
        }

       
        public int GuildRaceRewardIndex { get; set; } // 등수

        public int Rate { get; set; } // 비율

        public int TxtGuildRaceRewardIndex { get; set; } // 텍스트에 대한 인덱스

        public int MailIndex { get; set; }

        public void Initialize()
        {
            GuildRaceRewardIndex = 0;

            Rate = 0;

            TxtGuildRaceRewardIndex = 0;

            MailIndex = 0;
        }
    }
}
