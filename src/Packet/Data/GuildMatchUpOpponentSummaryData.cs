/*
 * Per-player opponent summary for the guild match-up, filled by one of three Initialize overloads:
 * defaults, a Redis opponent record plus separately supplied values, or a field-by-field copy of
 * another summary. The Redis path is reached through GuildMatchUpOpponentData and the copy path
 * through GuildMatchUpOpponentBattleData.
 */
using System;

namespace Packet.Data
{
    public class GuildMatchUpOpponentSummaryData
    {
        public GuildMatchUpOpponentSummaryData() { Initialize(); }

        public Int32 CharacterLevel { get; set; }
        public DataType.eCharacterGrade CharacterGrade { get; set; }
        public Int32 CostumeIndex { get; set; }
        public Int32 SeasonHonorPoint { get; set; }
        public Int32 DailyHonorPoint { get; set; }
        public Boolean MasterFlag { get; set; }
        public Int64 AccountSN { get; set; }
        public Int64 Ranking { get; set; }
        public String Nickname { get; set; }

        public void Initialize()
        {
            CharacterLevel = 0;
            CharacterGrade = DataType.eCharacterGrade.Max;
            CostumeIndex = 0;
            SeasonHonorPoint = 0;
            DailyHonorPoint = 0;
            MasterFlag = false;
            AccountSN = 0;
            Ranking = 0;
            Nickname = String.Empty;
        }

        /// <summary>
        /// Ranking always becomes 0 here, so any ranking has to be assigned after this call. For
        /// example, an input with CharacterLevel 30 and master true yields CharacterLevel 30,
        /// MasterFlag true and Ranking 0.
        /// </summary>
        public void Initialize(Packet.Data.Redis.CommonGuildMatchUpOpponentSummaryData matchUpOpponent, String nickname , int seasonHonorPoint, int dailyHonorPoint, bool master)
        {
            CharacterLevel = matchUpOpponent.CharacterLevel;
            CharacterGrade = matchUpOpponent.CharacterGrade;
            CostumeIndex = matchUpOpponent.CostumeIndex;
            SeasonHonorPoint = seasonHonorPoint;
            DailyHonorPoint = dailyHonorPoint;
            MasterFlag = master;
            Ranking = 0;
            AccountSN = matchUpOpponent.AccountSN;            
            Nickname = nickname;
        }

        /// <summary>
        /// Copies all nine properties, including Ranking, so unlike the Redis overload it keeps the
        /// source's ranking.
        /// </summary>
        public void Initialize(GuildMatchUpOpponentSummaryData rhs)
        {
            CharacterLevel = rhs.CharacterLevel;
            CharacterGrade = rhs.CharacterGrade;
            CostumeIndex = rhs.CostumeIndex;
            SeasonHonorPoint = rhs.SeasonHonorPoint;
            DailyHonorPoint = rhs.DailyHonorPoint;
            MasterFlag = rhs.MasterFlag;
            AccountSN = rhs.AccountSN;
            Ranking = rhs.Ranking;
            Nickname = rhs.Nickname;
        }

      
    }
}
