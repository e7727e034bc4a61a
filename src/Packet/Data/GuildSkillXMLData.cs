/*
 * One guild skill slot made of a type, an enabled flag, an index and a level. Initialize, which
 * the constructor calls, sets the type to eGuildSkill.Max and the other three to zero.
 */
using System;
using System.Xml.Serialization;

using Packet.DataType;

namespace Packet.Data
{
    public class GuildSkillXMLData
    {
        public sbyte SkillType { get; set; }
        public sbyte Enabled { get; set; }
        public sbyte GuildSkillIndex { get; set; }
        public sbyte GuildSkillLevel { get; set; }

        public GuildSkillXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            // Convert.ToSByte throws OverflowException if the value of eGuildSkill.Max is above
            // 127.
            SkillType = Convert.ToSByte(eGuildSkill.Max);
            Enabled = 0;
            GuildSkillIndex = 0;
            GuildSkillLevel = 0;
        }
    }
}
