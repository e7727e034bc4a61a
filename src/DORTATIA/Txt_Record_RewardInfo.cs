/*
 * Reads record reward rows of index, title, reward icon and reward count into records keyed by
 * Index.
 */
using System;
using UnityEngine;

namespace DORTATIA
{
    public class Txt_Record_RewardInfoData
    {
        public int Index;
        public String Title;
        public String Reward_Icon;
        public String Reward_Count;
    }

    public class Txt_Record_RewardInfo : CSVLoader<Txt_Record_RewardInfoData>
    {
        public Txt_Record_RewardInfo()
            : base("Txt_Record_RewardInfo", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] column_)
        {
            int index = 0;

            Txt_Record_RewardInfoData data = new Txt_Record_RewardInfoData();

            // The parsed index becomes the dictionary key, so a repeated value makes Add throw
            // ArgumentException.
            data.Index = ParseInt(column_[index++]);
            data.Title = this.ParseString(column_[index++]);
            data.Reward_Icon = this.ParseString(column_[index++]);
            // Reward_Count is stored as text, not parsed into a number.
            data.Reward_Count = this.ParseString(column_[index++]);


            _dictionary.Add(data.Index, data);
        }
    }
}
