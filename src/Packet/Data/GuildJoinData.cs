/*
 * One request to join a guild, naming the guild and the requesting account together with the
 * requester's nickname, level, costume, grade, request time and last login. Initialize gives Level
 * 1 and CharacterGrade its Max member.
 */
using System;

namespace Packet.Data
{
    public class GuildJoinData
    {
        public GuildJoinData() { Initialize(); }

        public Int64 Guild_SN { get; set; }
        public Int64 Account_SN { get; set; }
        public String NickName { get; set; }
        public Int32 Level { get; set; }
        public int CostumeIndex { get; set; }
        public DataType.eCharacterGrade CharacterGrade { get; set; }
        public DateTime RequestDateTime { get; set; }
        public DateTime LoginDateTime { get; set; }

        public void Initialize()
        {
            Guild_SN = 0;
            Account_SN = 0;
            NickName = String.Empty;
            Level = 1;
            CostumeIndex = 0;
            CharacterGrade = DataType.eCharacterGrade.Max;
            RequestDateTime = DateTime.MinValue;
            LoginDateTime = DateTime.MinValue;
        }
    }
}
