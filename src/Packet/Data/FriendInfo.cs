/*
 * Gathers a player's friend state: game friends and platform friends in two separate sorted maps,
 * the summaries of those awaiting acceptance, and invite counters for the platform and for
 * rewards. The constructor creates the three collections before Initialize, which empties each one
 * in place and zeroes both counters.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class FriendInfo
    {
        public FriendInfo()
        {
            GameFriend = new FriendDataSortedDictionary();
            PlatformFriend = new FriendDataSortedDictionary();
            AcceptStandbyList = new List<FriendSummaryData>();
            Initialize();
        }

        public FriendDataSortedDictionary GameFriend { get; set; }
        public FriendDataSortedDictionary PlatformFriend { get; set; }
        public List<FriendSummaryData> AcceptStandbyList { get; set; }
        public int PlatformInviteCount { get; set; }
        public int RewardInviteCount { get; set; }

        public void Initialize()
        {
            GameFriend.Initialize();
            PlatformFriend.Initialize();
            AcceptStandbyList.Clear();
            PlatformInviteCount = 0;
            RewardInviteCount = 0;
        }
    }
}
