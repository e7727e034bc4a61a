/*
 * A row for the daily match-up reward. Its two widgets are bound through SetTm from a transform
 * the caller supplies, not in Awake. SetUp then fills the icon and text from a table entry without
 * checking the widgets, so SetTm must be called with a valid transform first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIEntry_GuildMatchUpRewardDaily : UIControl
    {
        //포지션
        private Image reward_Icon_Img;                   //보상 아이콘 이미지
        private Text reward_Exp_Text;                    //보상 설명 텍스트

        //데이터
        private Txt_GuildMatchUp_D_ResultData tableInfo;

        protected override void Awake()
        {
            base.Awake();            
        }

        public void SetTm(Transform trans)
        {
            // A null transform returns early and leaves both widgets unbound.
            if(null == trans)
                return;

            reward_Icon_Img = trans.Find("Image_Icon").GetComponent<Image>();
            reward_Exp_Text = trans.Find("Text_Info").GetComponent<Text>();
        }

        public void SetUp(Txt_GuildMatchUp_D_ResultData Info)
        {
            if (null == Info)
                return;

            tableInfo = Info;
            
            //보상 아이콘
            sImageData iconData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_RewardConfirmIcon(tableInfo.Reward_Icon);
            // The icon name from the table is turned into image data by AssetManager and applied
            // through SetSource.
            reward_Icon_Img.SetSource(iconData);
            reward_Exp_Text.text = tableInfo.Reward_Text;
        }
    }
}
