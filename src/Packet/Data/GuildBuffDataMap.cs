/*
 * Wraps a string-keyed dictionary of GuildBuffData, where Initialize clears all entries.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildBuffDataMap
    {
        /// <summary>
        /// The dictionary has to be created before Initialize runs, because Initialize calls Clear
        /// on it and would throw on null.
        /// </summary>
        public GuildBuffDataMap() { DataMap = new Dictionary<string, GuildBuffData>();
                                    Initialize(); }
        public Dictionary<string, GuildBuffData> DataMap { get; set; }

        public void Initialize()
        {
            DataMap.Clear();
        }
    }
}
