/*
 * Holds guild race scoring settings copied from a GuildRaceScoreInfoParam: a battle timer, a float
 * damage score, a float time bonus, a 64-bit score check and a description. Setters are public, so
 * values can change after load.
 */
namespace GameLib.Data
{
    public class GuildRaceScoreInfo
    {
        public GuildRaceScoreInfo(GuildRaceScoreInfoParam parameter)
        {
            GuildRaceScore_Index = parameter.GuildRaceScoreIndex;
            Battle_Timer = parameter.BattleTimer;
            Damage_Score = parameter.DamageScore;
            TimeBonus_Add = parameter.TimeBonusAdd;
            Score_Check = parameter.ScoreCheck;
            Des = parameter.Des;
        }

        public int GuildRaceScore_Index { get; set; }
        public int Battle_Timer { get; set; }
        public float Damage_Score { get; set; }
        public float TimeBonus_Add { get; set; }
        public long Score_Check { get; set; }
        public string Des { get; set; }
    }
}
