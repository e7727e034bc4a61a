/*
 * Holds an account waiting for friend acceptance: serial, id and last login time. The
 * constructor's new DateTime() equals DateTime.MinValue, the same value Initialize sets.
 */
using System;

namespace Packet.Data
{
    public class FriendAcceptStandbyData
    {
        public FriendAcceptStandbyData()
        {
            LoginDateTime = new DateTime();
            Initialize();
        }

        public long AccountSN { get; set; }
        public string AccountId { get; set; }
        public DateTime LoginDateTime { get; set; }

        public void Initialize()
        {
            AccountSN = 0;
            AccountId = string.Empty;
            LoginDateTime = DateTime.MinValue;
        }
    }
}
