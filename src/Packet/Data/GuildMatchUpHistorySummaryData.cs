/*
 * Player details for match-up history: account, nickname, costume, level and grade. The
 * constructor sets them directly to 0, empty and the grade's Max member.
 */
using System;

namespace Packet.Data
{
    public class GuildMatchUpHistorySummaryData 
    {
        public GuildMatchUpHistorySummaryData()
        {
            AccountSN = 0L;
            Nickname = String.Empty;
            CostumeIndex = 0;
            CharacterLevel = 0;
            CharacterGrade = DataType.eCharacterGrade.Max;            
        }

        public Int64 AccountSN { get; set; }
        public String Nickname { get; set; }
        public int CostumeIndex { get; set; }
        public int CharacterLevel { get; set; }
        public DataType.eCharacterGrade CharacterGrade { get; set; }
    }
}
