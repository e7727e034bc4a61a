/*
 * How a stage is cleared, 0 to 2; Max is 3.
 */
namespace Packet.Define
{
    public enum eStageClearType
    {
        Targetkill = 0,
        ClearTimeOver = 1,
        AllKill = 2,
        Max
    }
}
