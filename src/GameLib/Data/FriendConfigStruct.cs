/*
 * Friend limits as three int counts and two bool constraint switches.
 */
namespace GameLib.Data
{
    public struct FriendConfigStruct
    {
        public int MaxGameFriendCount;
        public int MaxAcceptStandbyCount;
        public int MaxDailyDeleteCount;
        public bool FriendUseConstraint;
        public bool FriendshipConstraint;
    }
}
