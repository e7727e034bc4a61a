/*
 * Reads stage reward rows of an index, a description and pairs of icon and text columns, one pair
 * per slot of arrays sized by Const.MAX_TXT_STAGE_REWARD_INFO.
 */
namespace DORTATIA
{
    public class Txt_StageRewardInfoData
    {
        public int StageIndex;                                                      //스테이지 인덱스.
        public string Des;                                                          //설명.
        public string[] RewardIcon = new string[Const.MAX_TXT_STAGE_REWARD_INFO];   //보상 아이콘.
        public string[] RewardText = new string[Const.MAX_TXT_STAGE_REWARD_INFO];   //보상 설명.
    }

    public class Txt_StageRewardInfo : CSVLoader<Txt_StageRewardInfoData>
    {
        public Txt_StageRewardInfo()
            : base("Txt_Stage_RewardInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] columns_)
        {
            int column = 0;

            Txt_StageRewardInfoData data = new Txt_StageRewardInfoData();

            data.StageIndex = ParseInt(columns_[column++]);
            data.Des = ParseString(columns_[column++], false);
            // Slot n reads column 2+2n as icon and 3+2n as text, so slot 0 uses columns 2 and 3
            // and slot 1 uses 4 and 5; RewardText shares RewardIcon's length through the same
            // constant.
            for (int n = 0; n < data.RewardIcon.Length; ++n)
            {
                data.RewardIcon[n] = ParseString(columns_[column++], false);
                data.RewardText[n] = ParseString(columns_[column++], true);
            }

            _dictionary.Add(data.StageIndex, data);
        }
    }
}
