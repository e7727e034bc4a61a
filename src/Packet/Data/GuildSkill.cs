/*
 * One guild skill entry with index and level; unlike most defaults here, Enabled starts true.
 */
using System;

namespace Packet.Data
{
    public class GuildSkill
    {
        public GuildSkill() { Initialize(); }
        public Boolean Enabled { get; set; }
        public Int32 GuildSkillIndex { get; set; }
        public Int32 GuildSkillLevel { get; set; }

        public void Initialize()
        {
            Enabled = true;
            GuildSkillIndex = 0;
            GuildSkillLevel = 0;
        }
    }
}
