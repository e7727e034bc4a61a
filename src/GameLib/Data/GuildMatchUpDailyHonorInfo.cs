/*
 * Holds the win and loss honor for a time range bounded by Min_Time and Max_Time, copied from a
 * struct; every setter is public.
 */
namespace GameLib.Data
{
    public class GuildMatchUpDailyHonorInfo
    {
        public GuildMatchUpDailyHonorInfo(GuildMatchUpDailyHonorInfoStruct rhs)
        {
            Min_Time = rhs.Min_Time;
            Max_Time = rhs.Max_Time;
            Win_Honor = rhs.Win_Honor;
            Loss_Honor = rhs.Loss_Honor;
        }

        public short Min_Time { get; set; }
        public short Max_Time { get; set; }
        public int Win_Honor { get; set; }
        public int Loss_Honor { get; set; }
    }
}
