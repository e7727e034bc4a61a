/*
 * Holds one daily reward: a byte index, icon and description strings, and a mail index, reset to
 * zero and empty strings by Initialize.
 */
namespace GameLib.Data
{
    public class DailyRewardInfo
    {
        public DailyRewardInfo()
        {
            Initialize();
        }

        public byte DailyReward_Index { get; set; }
        public string DailyReward_Icon { get; set; }
        public string DailyReward_Des { get; set; }
        public ushort DailyReward_Mail_Index { get; set; }

        public void Initialize()
        {
            DailyReward_Index = 0;
            DailyReward_Icon = string.Empty;
            DailyReward_Des = string.Empty;
            DailyReward_Mail_Index = 0;
        }
    }
}
