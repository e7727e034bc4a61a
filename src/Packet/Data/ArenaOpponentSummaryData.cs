/*
 * Carries the short record shown for an arena opponent: character level, target and grade,
 * costume, score, play and win counts, rank, account serial, nickname and guild. Initialize sets
 * the starting values, and Initialize(rhs) overwrites every field from another instance.
 * ArenaOpponentSummaryDataList is a list that starts empty and can be emptied again through
 * Initialize.
 */
using System.Collections.Generic;
using Packet.DataType;

namespace Packet.Data
{
    public class ArenaOpponentSummaryData
    {
        public ArenaOpponentSummaryData()
        {
            Initialize();
        }

        public int CharacterLevel { get; set; }
        public eCharacterTarget CharacterTarget { get; set; }
        public eCharacterGrade CharacterGrade { get; set; }
        public int CostumeIndex { get; set; }
        public int Score { get; set; }
        public int PlayCount { get; set; }
        public int VictoryCount { get; set; }
        public short SuccessiveVictoryCount { get; set; }
        public long Rank { get; set; }
        public long AccountSN { get; set; }
        public string Nickname { get; set; }
        public string GuildName { get; set; }
        public int GuildEmblem { get; set; }

        public void Initialize()
        {
            // A fresh summary starts at level 1 rather than 0.
            CharacterLevel = 1;
            // The Max member of each enum stands in here as the no-choice value for target and
            // grade.
            CharacterTarget = eCharacterTarget.Max;
            CharacterGrade = eCharacterGrade.Max;
            CostumeIndex = 0;
            // Scores start at 1000, not zero, so a new entry reads Score 1000 with PlayCount 0 and
            // VictoryCount 0.
            Score = 1000;
            PlayCount = 0;
            VictoryCount = 0;
            SuccessiveVictoryCount = 0;
            Rank = 0;
            AccountSN = 0;
            Nickname = string.Empty;
            GuildName = string.Empty;
            GuildEmblem = 0;
        }

        public void Initialize(ArenaOpponentSummaryData rhs)
        {
            CharacterLevel = rhs.CharacterLevel;
            CharacterTarget = rhs.CharacterTarget;
            CharacterGrade = rhs.CharacterGrade;
            CostumeIndex = rhs.CostumeIndex;
            Score = rhs.Score;
            PlayCount = rhs.PlayCount;
            VictoryCount = rhs.VictoryCount;
            SuccessiveVictoryCount = rhs.SuccessiveVictoryCount;
            Rank = rhs.Rank;
            AccountSN = rhs.AccountSN;
            // Strings are assigned by reference, but .NET strings are immutable, so the two
            // objects still change independently.
            Nickname = rhs.Nickname;
            GuildName = rhs.GuildName;
            GuildEmblem = rhs.GuildEmblem;
        }
    }

    public class ArenaOpponentSummaryDataList : List<ArenaOpponentSummaryData>
    {
        public ArenaOpponentSummaryDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            Clear();
        }
    }
}
