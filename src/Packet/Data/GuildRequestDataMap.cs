/*
 * String-keyed map of GuildRequestData with a clearing Initialize and an append-style Copy.
 */
using System;
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildRequestDataMap
    {
        public GuildRequestDataMap() { DataMap = new Dictionary<string, GuildRequestData>(); Initialize(); }
        public Dictionary<string, GuildRequestData> DataMap { get; set; }

        public void Initialize()
        {
            DataMap.Clear();
        }
        /// <summary>
        /// Keeps existing entries and adds the source's objects by reference; Dictionary.Add throws
        /// ArgumentException when a key is already present.
        /// </summary>
        public void Copy(GuildRequestDataMap guildRequestDataMap)
        {
            foreach (KeyValuePair<String, GuildRequestData> element in guildRequestDataMap.DataMap)
            {
                DataMap.Add(element.Key, element.Value);
            }
        }
    }
}
