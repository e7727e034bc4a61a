/*
 * Pairs a Point value with an int HonorMultiplierFactor.
 */
namespace GameLib.Data
{
    public struct GuildMatchUpDailyResultStruct
    {
        public int Point;
        public int HonorMultiplierFactor;
    }
}
