/*
 * String-keyed map of join requests; Initialize clears it and Copy adds another map's entries.
 */
using System;
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildJoinDataMap
    {
        public GuildJoinDataMap() { DataMap = new Dictionary<string, GuildJoinData>(); Initialize(); }
        public Dictionary<string, GuildJoinData> DataMap { get; set; }

        public void Initialize()
        {
            DataMap.Clear();
        }
        /// <summary>
        /// Adds to the current entries without clearing them and stores the same GuildJoinData
        /// objects as the source; Dictionary.Add throws ArgumentException if a key already exists
        /// here.
        /// </summary>
        public void Copy(GuildJoinDataMap guildJoinDataMap)
        {
            foreach (KeyValuePair<String, GuildJoinData> element in guildJoinDataMap.DataMap)
            {
                DataMap.Add(element.Key, element.Value);
            }
        }
    }
}
