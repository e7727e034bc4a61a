/*
 * One guild member: account serial, grade, attendance, match-up score and match-up participation
 * count. Every field resets to zero through Initialize, which the constructor calls.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildMemberXMLData
    {
        public Int64 Account_SN { get; set; }
        public sbyte Grade { get; set; }
        public sbyte Attendance { get; set; }
        public Int32 GuildMatchUpScore { get; set; }
        public Int32 GuildMatchUpParticipationCount { get; set; }


        public GuildMemberXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            Account_SN = 0;
            Grade = 0;
            Attendance = 0;
            GuildMatchUpScore = 0;
            GuildMatchUpParticipationCount = 0;
        }
    }
}
