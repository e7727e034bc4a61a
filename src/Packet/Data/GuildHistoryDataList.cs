/*
 * Holds the history entries in a DataList property instead of deriving from List; Initialize
 * empties that list, which the constructor creates first.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildHistoryDataList
    {
        public GuildHistoryDataList() { DataList = new List<GuildHistoryData>(); Initialize(); }
        public List<GuildHistoryData> DataList { get; set; }
        public void Initialize()
        {
            DataList.Clear();
        }
    }
}
