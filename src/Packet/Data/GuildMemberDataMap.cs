/*
 * Wraps a string-keyed dictionary of GuildMemberData, created in the constructor ahead of
 * Initialize, which clears it.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildMemberDataMap
    {
        public GuildMemberDataMap() { DataMap = new Dictionary<string, GuildMemberData>();
                                      Initialize(); }
        public Dictionary<string, GuildMemberData> DataMap { get; set; } 

        public void Initialize()
        {
            DataMap.Clear();
        }
    }
}
