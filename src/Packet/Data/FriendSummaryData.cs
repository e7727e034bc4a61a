/*
 * Holds one friend's summary (account, nickname, last login, costume, character target and grade,
 * level, tower stage). It can be filled with defaults, from another instance, or from a Redis
 * opponent summary, each through an Initialize overload. The constructor runs the parameterless
 * overload, so a new object never starts with a null NickName.
 */
using System;

namespace Packet.Data
{
    public class FriendSummaryData
    {
        public FriendSummaryData() { LoginDateTime = default(DateTime); Initialize(); }

        public Int64 AccountSN { get; set; }
        public String NickName { get; set; }
        public DateTime LoginDateTime { get; set; }
        public Int32 CostumeIndex { get; set; }
        public DataType.eCharacterTarget CharacterTarget { get; set; }
        public DataType.eCharacterGrade CharacterGrade { get; set; }
        public Int32 Level { get; set; }
        public Int32 TabooTowerStageIndex { get; set; }

        public void Initialize()
        {
            AccountSN = 0;
            NickName = String.Empty;
            LoginDateTime = DateTime.MinValue;
            CostumeIndex = 0;
            // Both character enums default to their Max member here, not to their zero value.
            CharacterTarget = DataType.eCharacterTarget.Max;
            CharacterGrade = DataType.eCharacterGrade.Max;
            Level = 0;
        }

        /// <summary>
        /// Copies field by field.
        /// </summary>
        public void Initialize(FriendSummaryData rhs)
        {
            AccountSN = rhs.AccountSN;
            NickName = rhs.NickName;
            LoginDateTime = rhs.LoginDateTime;
            CostumeIndex = rhs.CostumeIndex;
            CharacterTarget = rhs.CharacterTarget;
            CharacterGrade = rhs.CharacterGrade;
            Level = rhs.Level;
            TabooTowerStageIndex = rhs.TabooTowerStageIndex;
        }

        /// <summary>
        /// Maps a Redis opponent record onto this shape: LastUpdateDateTime becomes LoginDateTime
        /// and CharacterLevel becomes Level.
        /// </summary>
        public void Initialize(Packet.Data.Redis.CommonOpponentSummaryData rhs)
        {
            AccountSN = rhs.AccountSN;
            NickName = rhs.NickName;
            LoginDateTime = rhs.LastUpdateDateTime;
            CostumeIndex = rhs.CostumeIndex;
            CharacterTarget = rhs.CharacterTarget;
            CharacterGrade = rhs.CharacterGrade;
            Level = rhs.CharacterLevel;
        }
    }
}
