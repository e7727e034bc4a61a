/*
 * Member entry within a guild: account, nickname, level, costume, guild grade, attendance, last
 * login, match-up score and participation count, character grade and contribution points.
 * Initialize gives Level 1, Attendance false and both enum grades their Max member, with every
 * other number at 0.
 */
using System;

namespace Packet.Data
{
    public class GuildMemberData
    {
        public GuildMemberData() { Initialize(); }

        public Int64 Account_SN { get; set; }
        public String NickName { get; set; }
        public Int32 Level { get; set; }
        public int CostumeIndex { get; set; }
        public DataType.eGuildGrade Grade { get; set; }
        public Boolean Attendance { get; set; }
        public DateTime LastLoginDateTime { get; set; }
        public int GuildMatchUpScore { get; set; }
        public int GuildMatchUpParticipationCount { get; set; }
        public Packet.DataType.eCharacterGrade CharacterGrade { get; set; }
        public int GuildContributePoint { get; set; }

        public void Initialize()
        {
            Account_SN = 0;
            NickName = String.Empty;
            Grade = Packet.DataType.eGuildGrade.Max; //어쩔수 없이 0(여기서는 길마를 의미) 이 아닌 Max를 Default로 사용
            Level = 1;
            CostumeIndex = 0;
            Attendance = false;
            LastLoginDateTime = DateTime.MinValue;
            GuildMatchUpScore = 0;
            GuildMatchUpParticipationCount = 0;
            CharacterGrade = Packet.DataType.eCharacterGrade.Max;
            GuildContributePoint = 0;
        }
    }
}
