/*
 * Keeps service-level settings taken from a ServiceStruct in an object whose properties are set
 * only by its constructor. The constructor copies each struct field across unchanged, with no
 * range checks, null checks or parsing, so zeros, empty strings or null lists in the struct pass
 * straight through. Callers only read the properties afterwards, and nothing here changes them.
 */
using GameLib.Data;
using Packet.Data;
using System;
using System.Collections.Generic;

namespace GameLib.SystemConfig
{
    public class ServiceConfig
    {
        /// <summary>
        /// The struct arrives by ref so it is not copied for the call; it is only read.
        /// </summary>
        public ServiceConfig(ref ServiceStruct rhs)
        {
            ServiceRewardMaxGold = rhs.ServiceRewardMaxGold;
            ServiceRewardMaxCash = rhs.ServiceRewardMaxCash;
            ServiceRewardMaxFriendshipPoint = rhs.ServiceRewardMaxFriendshipPoint;
            ServiceRewardMaxStagePower = rhs.ServiceRewardMaxStagePower;
            PIMBaseURI = rhs.PIMBaseURI;
            CouponBaseURI = rhs.CouponBaseURI;
            CouponTimeoutMS = rhs.CouponTimeoutMS;
            CouponTryCount = rhs.CouponTryCount;
            TransactionUserCountStats = rhs.TransactionUserCountStats;
            CheckPushRewardMail = rhs.CheckPushRewardMail;
            MissionFirstWeekDateTime = rhs.MissionFirstWeekDateTime;
            AllowPCLogin = rhs.AllowPCLogin;
            PackageName = rhs.PackageName;
            BundleId = rhs.BundleId;
            AppleReceiptURI = rhs.AppleReceiptURI;
            EnableWebEvent = rhs.EnableWebEvent;
            ArenaSeasonDataBackUpToCSV = rhs.ArenaSeasonDataBackUpToCSV;
            ArenaSeasonDataBackUpPath = rhs.ArenaSeasonDataBackUpPath;
            RunServerCommandReloadSyncTimer = rhs.RunServerCommandReloadSyncTimer;
        }

        public int ServiceRewardMaxGold { get; private set; }
        public int ServiceRewardMaxCash { get; private set; }
        public int ServiceRewardMaxFriendshipPoint { get; private set; }
        public int ServiceRewardMaxStagePower { get; private set; }
        public string PIMBaseURI { get; private set; }
        public string CouponBaseURI { get; private set; }
        public int CouponTimeoutMS { get; private set; }
        public int CouponTryCount { get; private set; }
        public bool TransactionUserCountStats { get; private set; }
        public bool CheckPushRewardMail { get; private set; }
        /// <summary>
        /// Stored exactly as given; no time zone or date adjustment happens here.
        /// </summary>
        public DateTime MissionFirstWeekDateTime { get; private set; }
        public bool AllowPCLogin { get; private set; }
        public string PackageName { get; private set; }
        public string BundleId { get; private set; }
        /// <summary>
        /// The constructor creates no list, so AppleReceiptURI and EnableWebEvent hold the list
        /// objects taken from the struct. The private setter blocks reassignment but not changes to
        /// the contents of those lists.
        /// </summary>
        public List<string> AppleReceiptURI { get; private set; }
        public List<string> EnableWebEvent { get; private set; }
        public bool ArenaSeasonDataBackUpToCSV { get; private set; }
        public string ArenaSeasonDataBackUpPath { get; private set; }
        public bool RunServerCommandReloadSyncTimer { get; private set; }
    }
}
