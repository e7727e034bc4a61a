/*
 * Service settings: reward caps, coupon and other base URI strings, app identifiers, switches, and
 * two string lists.
 */
using System;
using System.Collections.Generic;

namespace GameLib.Data
{
    public struct ServiceStruct
    {
        public int ServiceRewardMaxGold;
        public int ServiceRewardMaxCash;
        public int ServiceRewardMaxFriendshipPoint;
        public int ServiceRewardMaxStagePower;
        public string PIMBaseURI;
        public string CouponBaseURI;
        public int CouponTimeoutMS;
        public int CouponTryCount;
        public bool TransactionUserCountStats;
        public bool CheckPushRewardMail;
        /// <summary>
        /// The only DateTime here; DateTime.MinValue in a default instance.
        /// </summary>
        public DateTime MissionFirstWeekDateTime;
        public bool AllowPCLogin;
        public string PackageName;
        public string BundleId;
        /// <summary>
        /// A List is a reference: copies of this struct share one list, and a default instance
        /// holds null.
        /// </summary>
        public List<string> AppleReceiptURI;
        public List<string> EnableWebEvent;
        public bool ArenaSeasonDataBackUpToCSV;
        public string ArenaSeasonDataBackUpPath;
        public bool RunServerCommandReloadSyncTimer;
    }
}
