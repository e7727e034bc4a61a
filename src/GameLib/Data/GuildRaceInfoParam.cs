using Packet.DataType;
using System;

namespace GameLib.Data
{
    /// <summary>
    /// Guild race rank band with its display icon, text and reward.
    /// </summary>
    public class GuildRaceInfoParam
    {
        public GuildRaceInfoParam()
        {
            Initialize();
        }

        
        public int Index { get; set; }                          // 등수

        public string RankingIcon { get; set; }                 // 순위아이콘

        public int RankTxtIndex { get; set; }                   // 순위 텍스트 인덱스

        /// <summary>
        /// Min and max are display bounds only, as the existing comment says.
        /// </summary>
        public long RaceScoreMin { get; set; }                  // 랭킹 표기용 (<=xx<=) 해당 값은 처리하지 않는다.

        public long RaceScoreMax { get; set; }                  // 랭킹 표기용 (<=xx<=) 해당 값은 처리하지 않는다.

        public int GuildRaceRewardIndex { get; set; }           // 길드 레이스 보상 인덱스

        public string RewardIcon { get; set; }                  // 길드 레이스 보상 아이콘

        public string Des { get; set; }                         // 설명

        /// <summary>
        /// Resets numbers to zero and strings to empty.
        /// </summary>
        public void Initialize()
        {
            Index = 0;

            RankTxtIndex = 0;

            RaceScoreMin = 0;

            RaceScoreMax = 0;

            GuildRaceRewardIndex = 0;

            RewardIcon = string.Empty;

            Des = string.Empty;
        }
    }
}
