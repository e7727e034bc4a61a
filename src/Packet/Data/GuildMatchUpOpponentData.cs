/*
 * Pairs an opponent summary with the number of defences the opponent has.
 */
using System;

namespace Packet.Data
{
    public class GuildMatchUpOpponentData  
    {
        public GuildMatchUpOpponentData()
        {
            GuildMatchUpOpponentSummeryData = new GuildMatchUpOpponentSummaryData();
            DefenceCount = 0;
        }

        public GuildMatchUpOpponentSummaryData GuildMatchUpOpponentSummeryData { get; set; }
        public Int32 DefenceCount { get; set; }

        /// <summary>
        /// Only NickName is read from commonOpponent. Level, grade, costume and account come from
        /// matchUpOpponent, honor points and the master flag come from the arguments, and the
        /// summary's Initialize sets Ranking to 0.
        /// </summary>
        public void Initialize(Packet.Data.Redis.CommonOpponentSummaryData commonOpponent , Packet.Data.Redis.CommonGuildMatchUpOpponentSummaryData matchUpOpponent, int seasonHonorPoint, int dailyHonorPoint, int defenceCount, bool master)
        {
            GuildMatchUpOpponentSummeryData.Initialize(matchUpOpponent, commonOpponent.NickName ,seasonHonorPoint, dailyHonorPoint, master);
            DefenceCount = defenceCount;
        }
    }
}
