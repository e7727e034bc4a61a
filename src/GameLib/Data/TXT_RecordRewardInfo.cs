/*
 * Holds one record reward row of index, title, reward icon and reward count, all with public
 * setters.
 */
using System;

namespace GameLib.Data
{
    /// <summary>
    /// 도감정보를 담은 구조체
    /// </summary>
    public class TXT_RecordRewardInfo
    {
        /// <summary>
        /// Reward_Count is taken and kept as a string; no number is parsed from it here.
        /// </summary>
        public TXT_RecordRewardInfo(int index, string title, string reward_Icon, string reward_Count)
        {
            this.Index = index;
            this.Title = title;
            this.Reward_Icon = reward_Icon;
            this.Reward_Count = reward_Count;
        }

        public int Index { get; set; }
        public string Title { get; set; }
        public string Reward_Icon { get; set; }
        public string Reward_Count { get; set; }
    }
}
