/*
 * Pairs an invite count with the mail index of its reward, fixed at construction.
 */
namespace GameLib.Data
{
    public class InviteRewardInfo
    {
        public InviteRewardInfo(int inviteCount, int mailIndex)
        {
            Invite_Count = inviteCount;
            Reward_Mail_Index = mailIndex;
        }

        public int Invite_Count { get; private set; }
        public int Reward_Mail_Index { get; private set; }
    }
}
