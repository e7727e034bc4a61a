/*
 * Keeps static friend limits and two constraint switches, written only by Initialize from a
 * FriendConfigStruct.
 */
namespace GameLib.SystemConfig
{
    public static class FriendConfig
    {
        public static int MaxGameFriendCount { get; private set; }
        public static int MaxAcceptStandbyCount { get; private set; }
        public static int MaxDailyDeleteCount { get; private set; }
        public static bool FriendUseConstraint { get; private set; }        
        public static bool FriendshipConstraint { get; private set; }

        /// <summary>
        /// Before this runs, the three counts read 0 and both switches read false; every call
        /// overwrites all five values.
        /// </summary>
        public static void Initialize(ref GameLib.Data.FriendConfigStruct rhs)
        {
            FriendConfig.MaxGameFriendCount = rhs.MaxGameFriendCount;
            FriendConfig.MaxAcceptStandbyCount = rhs.MaxAcceptStandbyCount;
            FriendConfig.MaxDailyDeleteCount = rhs.MaxDailyDeleteCount;
            FriendConfig.FriendUseConstraint = rhs.FriendUseConstraint;         
            FriendConfig.FriendshipConstraint = rhs.FriendshipConstraint;
        }
    }
}
