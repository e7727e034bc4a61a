/*
 * Wraps a friend's summary together with PointSendDateTime and UseDateTime. The constructor's new
 * DateTime() values equal DateTime.MinValue, which Initialize sets again after resetting the
 * summary.
 */
using System;

namespace Packet.Data
{
    public class FriendData
    {
        public FriendData()
        {
            FriendSummaryData = new FriendSummaryData();
            PointSendDateTime = new DateTime();
            UseDateTime = new DateTime();
            Initialize();
        }

        public FriendSummaryData FriendSummaryData { get; set; }
        public DateTime PointSendDateTime { get; set; }
        public DateTime UseDateTime { get; set; }

        public void Initialize()
        {
            FriendSummaryData.Initialize();
            PointSendDateTime = DateTime.MinValue;
            UseDateTime = DateTime.MinValue;
        }
    }
}
