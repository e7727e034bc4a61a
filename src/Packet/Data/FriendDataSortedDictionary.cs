/*
 * Keeps friends in a SortedDictionary keyed by string, so enumeration follows the default string
 * comparer's key order. Count passes through to the dictionary, and Initialize empties it.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class FriendDataSortedDictionary
    {
        public FriendDataSortedDictionary()
        {
            FriendDataMap = new SortedDictionary<string, FriendData>();
            Initialize();
        }

        public SortedDictionary<string, FriendData> FriendDataMap { get; set; }

        public int Count
        {
            get
            {
                return FriendDataMap.Count;
            }
        }

        public void Initialize()
        {
            FriendDataMap.Clear();
        }
    }
}
