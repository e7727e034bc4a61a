using Packet.DataType;

namespace GameLib.Data
{
    /// <summary>
    /// Scoring parameters for one guild race battle.
    /// </summary>
    public class GuildRaceScoreInfoParam
    {
        public GuildRaceScoreInfoParam()
        {
            Initialize();
        }
        
        
        public int GuildRaceScoreIndex { get; set; }        // 점수 인덱스

        public int BattleTimer { get; set; }                // 전투 시간

        public float DamageScore { get; set; }              // 데미지 스코어

        /// <summary>
        /// Multiplier applied per unit of remaining time to give the time bonus.
        /// </summary>
        public float TimeBonusAdd { get; set; }             // 남은 시간당 시간 점수 param

        /// <summary>
        /// Held as long to match the long score fields used for race ranks.
        /// </summary>
        public long ScoreCheck { get; set; }                // 랭커에 들때 필요한 최소 점수      

        public string Des { get; set; }                     // 설명

        public void Initialize()
        {
            GuildRaceScoreIndex = 0;

            BattleTimer = 0;

            DamageScore = 0;

            TimeBonusAdd = 0;

            ScoreCheck = 0;

            Des = string.Empty;
        }
    }
}
