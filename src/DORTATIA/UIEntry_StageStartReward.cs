/*
 * Displays one reward in the stage-start list as an icon loaded from a path plus a line of text.
 * Awake caches both widgets, so SetUp must be called after it, and Show also resizes the entry
 * through SetSizeDeltaToOne.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIEntry_StageStartReward : UIControl
    {
        private Image _imgPicture;
        private Text _txtInfo;

        protected override void Awake()
        {
            base.Awake();

            _imgPicture = this.Find<Image>( "Image_Icon" );
            _txtInfo = this.Find<Text>( "Text" );
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }

        #region Entry set method

        public void SetUp( string rewardIconPath_ , string rewardText_ )
        {
            SetPicture( rewardIconPath_ );
            SetInfo( rewardText_ );
        }

        private void SetPicture( string rewardIconPath_ )
        {
            _imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Reward( rewardIconPath_ );
        }

        private void SetInfo( string rewardText_ )
        {
            _txtInfo.text = rewardText_;
        }

        #endregion Entry set method
    }
}
