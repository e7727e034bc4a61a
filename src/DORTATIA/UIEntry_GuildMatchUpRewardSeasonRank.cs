/*
 * A row for one season rank reward. SetUp finds a text-table entry by RankReward_Index and, only
 * if it exists, shows the rank emblem, the entry's title as the rank label, its description, and
 * the reward icon. The emblem and icon names come from the reward data itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIEntry_GuildMatchUpRewardSeasonRank : UIControl
    {
        //포지션
        private Image rankEmblem_Image;                   //순위사진
        private Text rankValue_Text;                      //순위
        private Text rewardInfo_Text;                     //보상정보
        private Image rewardIcon_Image;                   //보상 아이콘
        private GuildMatchUp_D_RankRewardData rewardInfo;

        protected override void Awake()
        {
            base.Awake();

            rankEmblem_Image = Find("Image_RankIcon").GetComponent<Image>();
            rankValue_Text = Find("Text_Rank").GetComponent<Text>();
            rewardInfo_Text = Find("Text_Reward").GetComponent<Text>();
            rewardIcon_Image = Find("Image_RewardIcon").GetComponent<Image>();
        }

        void Start()
        {
        }

        void Update()
        {
        }

        public void SetUp(GuildMatchUp_D_RankRewardData Info)
        {
            if (null == Info)
            {
                return;
            }

            Txt_GuildMatchUp_D_RankRewardData tableInfo = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_GUILDMATCHUP_RANKREWARD.Get_Txt_GuildMatchUp_D_RankRewardData(Info.RankReward_Index);
            // A missing text entry makes SetUp return before anything is stored or drawn, so the
            // row keeps its previous contents.
            if (null == tableInfo)
                return;

            rewardInfo = Info;

            // The emblem name is taken directly from Ranking_Icon, rather than derived from a
            // ranking number as in the member and opponent rows.
            rankEmblem_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_GuildRank_ForMatchUp(Info.Ranking_Icon);
            // The rank label is the table's Reward_Title text, not a number computed from the
            // reward data.
            rankValue_Text.text = tableInfo.Reward_Title;
            rewardInfo_Text.text = tableInfo.Reward_Description;

            // The reward icon is resolved by AssetManager from Info.Reward_Icon and applied
            // through SetSource.
            sImageData iconData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_RewardConfirmIcon(Info.Reward_Icon);
            rewardIcon_Image.SetSource(iconData);
        }
    }
}
