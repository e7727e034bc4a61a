/*
 * Clear time grades Good, Normal and Bad; Max is 3.
 */
namespace Packet.Define
{
    public enum eStageClearTimeGrade
    {
        Good = 0,
        Normal = 1,
        Bad = 2,
        Max
    }
}
