/*
 * Shows one reward item line. SetUp stores a Txt_GuildRaceRewardDetail_Data, and Refresh loads the
 * icon from Reward_Icon and sets the label from Reward_Txt.
 */
using UnityEngine.UI;

namespace DORTATIA
{
    //@ UIEntry_GuildRaceRewardList
    public class UIEntry_GuildRaceRewardList : UIControl
    {
        private Image			reward_Icon_Image;
        private Text			reward_Item_Text;

        /// <summary>
        /// Starts as an empty instance, and each SetUp call replaces it.
        /// </summary>
        Txt_GuildRaceRewardDetail_Data         detailInfo = new Txt_GuildRaceRewardDetail_Data();

        protected override void Awake()
        {
            base.Awake();

            reward_Icon_Image = Find("Image_RewardIcon").GetComponent<Image>();
            reward_Item_Text = Find("Text_ItemName").GetComponent<Text>();
        }

        public void SetUp(Txt_GuildRaceRewardDetail_Data Info)
        {
            detailInfo = Info;
            Refresh();
        }

        private void Refresh()
        {
            reward_Icon_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(detailInfo.Reward_Icon);
            reward_Item_Text.text = detailInfo.Reward_Txt;
        }


    }
}
