/*
 * Holds GuildSkill entries in a string-keyed Slot dictionary, created before Initialize clears it.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildSkillSlotData
    {
        public GuildSkillSlotData() { Slot = new Dictionary<string, GuildSkill>(); Initialize(); }
        public Dictionary<string, GuildSkill> Slot { get; set; }
        public void Initialize()
        {
            Slot.Clear();
        }
    }
}
