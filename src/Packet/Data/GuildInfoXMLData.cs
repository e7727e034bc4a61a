/*
 * A guild's descriptive state: name, level, emblem, points, join setting, yesterday's and today's
 * attendance counts, attendance reset time, notice, introduction and buff level. The constructor
 * calls Initialize to set the starting values.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildInfoXMLData
    {
        public string GuildName { get; set; }
        public sbyte GuildLevel { get; set; }
        public Int16 GuildEmblem { get; set; }
        public Int32 GuildPoint { get; set; }
        public sbyte FreeJoin { get; set; }
        public sbyte YesterdayAttendanceCount { get; set; }
        public sbyte TodayAttendanceCount { get; set; }
        public DateTime AttendanceResetDateTime { get; set; }
        public string Notice { get; set; }
        public string Introduction { get; set; }
        public Int16 GuildBuffLevel { get; set; }

        public GuildInfoXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            GuildName = String.Empty;
            // Level starts at 1. Convert.ToSByte here and Convert.ToInt16 below only turn the
            // literal into the property's type.
            GuildLevel = Convert.ToSByte(1);
            GuildEmblem = 0;
            GuildPoint = 0;
            FreeJoin = 0;
            YesterdayAttendanceCount = 0;
            TodayAttendanceCount = 0;
            Notice = String.Empty;
            Introduction = String.Empty;
            GuildBuffLevel = Convert.ToInt16(0);
        }
    }
}
