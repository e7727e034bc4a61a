/*
 * One guild history entry: the acting account with its nickname, look, level and last login, the
 * entry text, when it was registered and which eGuildHistory kind it is. Initialize sets numbers
 * to 0, strings to empty, dates to DateTime.MinValue and both enums to their Max member.
 */
using System;

namespace Packet.Data
{
    public class GuildHistoryData
    {
        public GuildHistoryData() { Initialize(); }

        public Int64 Account_SN { get; set; }
        public int CostumeIndex { get; set; }
        public DataType.eCharacterGrade CharacterGrade { get; set; }
        public int Level { get; set; }
        public String NickName { get; set; }
        public String Content { get; set; }
        public DateTime RegDateTime { get; set; }
        public DataType.eGuildHistory GuildHistory { get; set; }
        public DateTime LoginDateTime { get; set; }

        public void Initialize()
        {
            Account_SN = 0;
            CostumeIndex = 0;
            CharacterGrade = DataType.eCharacterGrade.Max;
            Level = 0;
            NickName = String.Empty;
            Content = String.Empty;
            RegDateTime = DateTime.MinValue;
            GuildHistory = DataType.eGuildHistory.Max;
            LoginDateTime = DateTime.MinValue;
        }
    }
}
