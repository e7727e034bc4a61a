/*
 * Pairs a friend's summary with the time friend points were last sent and the time the friend was
 * last used. One SetUp copies both times from a server friend record. The other sets the send time
 * from a given previous-delete time and the use time to DateTime.MinValue.
 */
using System;
using Packet.Data;

namespace DORTATIA
{
	public class cFriendData
	{
		private cFriendSummaryData FriendSummaryData;

		public cFriendSummaryData FRIEND_SUMMARY_DATA
		{
			get { return FriendSummaryData; }
			private set { }
		}

		public DateTime PointSendDateTime { get; set; }

		public DateTime UseDateTime { get; set; }

		public cFriendData()
		{
		}

		public void SetUp(cFriendSummaryData friendSummaryData_, FriendData friendData_)
		{
			if (null == friendSummaryData_ && null == friendData_)
			{
				// This early return happens only when both arguments are null.
				return;
			}

			FriendSummaryData = friendSummaryData_;
			PointSendDateTime = friendData_.PointSendDateTime;
			UseDateTime = friendData_.UseDateTime;
		}

		public void SetUp(cFriendSummaryData friendSummaryData_, DateTime prevDeleteDateTime_)
		{
			if (null == friendSummaryData_)
			{
				return;
			}

			FriendSummaryData = friendSummaryData_;
			PointSendDateTime = prevDeleteDateTime_;
			UseDateTime = DateTime.MinValue;
		}
	}
}
