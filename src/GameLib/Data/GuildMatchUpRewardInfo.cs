/*
 * Declares a type with only an empty constructor and no data.
 */
namespace GameLib.Data
{
    public class GuildMatchUpRewardInfo
    {
        public GuildMatchUpRewardInfo()
        {
        }
    }
}
