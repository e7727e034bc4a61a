/*
 * A row for one season honor reward. SetUp looks up a text-table entry by the reward's
 * HonorReward_Index and shows that entry's title and description. The icon comes from the reward
 * data itself rather than from the text entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIEntry_GuildMatchUpRewardSeasonHonor : UIControl
    {
        //포지션
        private Text rewardExplain_Text;
        private Text rewardPoint_Text;
        private Image rewardIcon_Image;         //보상 아이콘
        //데이터
        private GuildMatchUp_D_HonorRewardData honorRewardInfo;

        protected override void Awake()
        {
            base.Awake();
            
            // With these bindings, the reward title lands in Text_Point and the description in
            // Text_Reward.
            rewardExplain_Text = Find("Text_Point").GetComponent<Text>();
            rewardPoint_Text = Find("Text_Reward").GetComponent<Text>();
            rewardIcon_Image = Find("Image_RewardIcon").GetComponent<Image>();
        }

        void Start()
        {
        }

        void Update()
        {
        }

        public void SetUp(GuildMatchUp_D_HonorRewardData Info)
        {
            if (null == Info)
                return;

            Txt_GuildMatchUp_D_HonorRewardData tableInfo = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_GUILDMATCHUP_HONORREWARD.Get_Txt_GuildMatchUp_D_HonorRewardData(Info.HonorReward_Index);

            // When no text entry exists for the index, SetUp returns before storing Info. The row
            // then keeps its previous data and contents.
            if (null == tableInfo)
                return;

            honorRewardInfo = Info;

            rewardExplain_Text.text = tableInfo.Reward_Title;
            rewardPoint_Text.text = tableInfo.Reward_Description;

            // The icon is taken from Info.Reward_Icon, not from the text-table entry.
            sImageData iconData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_RewardConfirmIcon(Info.Reward_Icon);
            rewardIcon_Image.SetSource(iconData);    
        }
    }
}
