/*
 * Ranked summary of a guild member: identity and look, rank, score, guild grade, update time and
 * play count. It is filled either with defaults or from a Redis opponent record.
 */
using System;

namespace Packet.Data
{
    public class GuildMemberSummaryData
    {
        public GuildMemberSummaryData() { Initialize(); }

        public Int64 Account_SN { get; set; }
        public String NickName { get; set; }
        public Int32 Level { get; set; }
        public Int32 CostumeIndex { get; set; }
        public DataType.eCharacterGrade CharacterGrade { get; set; }
        public Int32 Rank { get; set; }
        public Int64 Score { get; set; }
        public DataType.eGuildGrade GuildGrade { get; set; }
        public DateTime UpdateDateTime { get; set; }
        public int PlayCount { get; set;}
        public void Initialize()
        {
            Account_SN = 0;
            NickName = String.Empty;
            Level = 0;
            CostumeIndex = 0;
            Score = 0;
            Rank = 0;
            CharacterGrade = Packet.DataType.eCharacterGrade.Max;
            GuildGrade = Packet.DataType.eGuildGrade.Max;  //Server 에서 Default 값을 Leader로 사용하지 않으므로
            UpdateDateTime = DateTime.MinValue;
        }

        /// <summary>
        /// Takes account, nickname, level and costume from the record, zeroes Score and Rank, and
        /// puts UpdateDateTime at DateTime.MinValue. CharacterGrade and GuildGrade keep whatever
        /// they held before the call.
        /// </summary>
        public void Initialize(Packet.Data.Redis.CommonOpponentSummaryData rhs)
        {
            Account_SN = rhs.AccountSN;
            NickName = rhs.NickName;
            Level = rhs.CharacterLevel;
            CostumeIndex = rhs.CostumeIndex;
            Score = 0;
            Rank = 0;
            UpdateDateTime = DateTime.MinValue;
        }
    }
}
