/*
 * Wraps a string-keyed dictionary of talent values. Initialize(rhs) clears this map before adding
 * every entry of rhs, so the Add calls cannot meet a leftover key. IsEmpty reports whether the map
 * holds no entries.
 */
using System;
using System.Collections.Generic;

namespace Packet.Data
{
    public class CharacterTalentDataMap
    {
        public CharacterTalentDataMap()
        {
            DataMap = new Dictionary<string, int>();
            Initialize();
        }

        public Dictionary<string, int> DataMap { get; set; }

        public void Initialize()
        {
            DataMap.Clear();
        }

        public void Initialize(CharacterTalentDataMap rhs)
        {
            Initialize();

            foreach (var kvp in rhs.DataMap)
            {
                DataMap.Add(kvp.Key, kvp.Value);
            }
        }

        public bool IsEmpty()
        {
            return DataMap.Count <= 0;
        }
    }
}
