/*
 * Two short time bounds with win and loss honor ints.
 */
namespace GameLib.Data
{
    public struct GuildMatchUpDailyHonorInfoStruct
    {
        public short Min_Time;
        public short Max_Time;
        public int Win_Honor;
        public int Loss_Honor;
    }
}
