/*
 * Holds a result index, rate and mail index, built either from separate values or by copying
 * another instance.
 */
namespace GameLib.Data
{
    public class GuildMatchUpDailyRewardInfo
    {
        /// <summary>
        /// The three ints are copied by value, so the new object is independent of rhs; rhs must
        /// not be null, or reading it throws.
        /// </summary>
        public GuildMatchUpDailyRewardInfo(GuildMatchUpDailyRewardInfo rhs)
        {
            Result_Index = rhs.Result_Index;
            Rate = rhs.Rate;
            Mail_Index = rhs.Mail_Index;
        }

        public GuildMatchUpDailyRewardInfo(int resultIndex, int rate, int mailIndex)
        {
            Result_Index = resultIndex;
            Rate = rate;
            Mail_Index = mailIndex;
        }

        public int Result_Index { get; private set; }
        public int Rate { get; private set; }
        public int Mail_Index { get; private set; }
    }
}
