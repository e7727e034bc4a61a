/*
 * A plain list of friend summaries with an empty constructor.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class FriendRecommandDataList : List<FriendSummaryData>
    {
        public FriendRecommandDataList()
        {
        }
    }
}
