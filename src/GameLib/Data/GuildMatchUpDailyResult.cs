/*
 * Pairs a daily result point value with its honor multiplier factor, both copied from a struct and
 * read-only.
 */
namespace GameLib.Data
{
    public class GuildMatchUpDailyResult
    {
        public GuildMatchUpDailyResult(GuildMatchUpDailyResultStruct rhs)
        {
            Point = rhs.Point;
            HonorMultiplierFactor = rhs.HonorMultiplierFactor;
        }

        public int Point { get; private set; }
        public int HonorMultiplierFactor { get; private set; }
    }
}
