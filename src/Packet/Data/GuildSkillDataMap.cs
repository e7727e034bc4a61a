/*
 * Wraps a string-keyed dictionary of GuildSkillData that Initialize empties; the dictionary is
 * created first.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildSkillDataMap
    {
        public GuildSkillDataMap() { DataMap = new Dictionary<string, GuildSkillData>(); Initialize(); }
        public Dictionary<string, GuildSkillData> DataMap { get; set; }
        
        public void Initialize()
        {
            DataMap.Clear();
        }
    }
}
