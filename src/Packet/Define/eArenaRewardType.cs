/*
 * Arena reward kinds, by rank or by percentage; Max is 2.
 */
namespace Packet.Define
{
    public enum eArenaRewardType
    {
        Rank = 0 ,
        Percentage = 1,
        Max = 2,
    }
}
