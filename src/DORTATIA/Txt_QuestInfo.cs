/*
 * Reads quest text rows of seven columns into a multi-key loader keyed by Quest_Index, keeping
 * Quest_Step on the record without making it part of the key.
 */
using UnityEngine;

namespace DORTATIA
{
    public class Txt_QuestInfoData
    {
        public int Quest_Index;
        public int Quest_Step;
        public string Quest_Title;
        public string Quest_Icon;
        public string Quest_Des;
        public string Reward_Icon;
        public string Reward_Des;
    }


    public class Txt_QuestInfo : CSVLoaderMultiKey<Txt_QuestInfoData>
    {
        public Txt_QuestInfo()
            :base("TXT_QuestInfo", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int index = 0;

            Txt_QuestInfoData data = new Txt_QuestInfoData();

            // Column order is fixed: index, step, title, icon, description, reward icon, reward
            // description; only the two description columns are parsed with true.
            data.Quest_Index = ParseInt(columns_[index++]);
            data.Quest_Step = ParseInt(columns_[index++]);
            data.Quest_Title = ParseString(columns_[index++]);
            data.Quest_Icon = ParseString(columns_[index++]);
            data.Quest_Des = ParseString(columns_[index++], true);
            data.Reward_Icon = ParseString(columns_[index++]);
            data.Reward_Des = ParseString(columns_[index++], true);

            _dictionary.Add(data.Quest_Index, data);
        }
    }
}
