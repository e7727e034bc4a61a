/*
 * Shows one entry of DataManager's friend list as a possible helper for a stage. It displays the
 * costume icon, grade, level and nickname, costume name, a lock with a countdown until the friend
 * can help again, and whether this friend is the current pick. SetUp stores the list index and
 * friend record and then fills every widget, and Update refreshes the countdown each frame once a
 * friend is set. Clicking toggles DataManager.FriendHelpIndex, which the stage-start panel is told
 * about, and then closes the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIEntry_StageStartFriend : UIControl
    {
        /// <summary>
        /// Cached widget references, filled once in Awake and used by every setter.
        /// </summary>
        private struct sFriendUI
        {
            public Image imgCharIcon;
            public Image imgCharGrade;
            public Image imgLocked;
            public Image imgFriendHelp;
            public Text txtFriendHelp;
            public Text txtFriendHelpSecond;
            public Text txtCharName;
            public Text txtCostumeName;
        }

        private sFriendUI _friendUI;
        private cFriendData _friendData;
        private RectTransform _friendRect;
        /// <summary>
        /// Next time this friend can help, recomputed on each SetHelpTimeCheck call.
        /// </summary>
        private DateTime _dtFriendHelpTIme;
        /// <summary>
        /// Index into ListGameFriend, compared with FriendHelpIndex to tell whether this entry is
        /// the chosen helper.
        /// </summary>
        private int _curFriendIdx;

        protected override void Awake()
        {
            base.Awake();

            _friendUI.imgCharIcon = this.Find<Image>( "Image_CharIcon" );
            _friendUI.imgCharGrade = this.Find<Image>( "Image_CharIcon/Image_Grade" );
            _friendUI.imgLocked = this.Find<Image>( "Image_Locked" );
            _friendUI.imgFriendHelp = this.Find<Image>( "Image_Focus" );
            _friendUI.txtFriendHelp = this.Find<Text>( "Button_FriendHelp/Text" );
            _friendUI.txtFriendHelpSecond = this.Find<Text>( "Image_Locked/Text_HelpTime" );
            _friendUI.txtCharName = this.Find<Text>( "Text_AccountName" );
            _friendUI.txtCostumeName = this.Find<Text>( "Text_CostumeName" );

            // The focus highlight starts hidden until SetFriendHelp shows it for the chosen
            // friend.
            Extension.Hide( _friendUI.imgFriendHelp.gameObject );
            Extension.AddEvent(this.Find<Button>("Button_FriendHelp"), OnClick_BtnChoice);
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }

        private void Update()
        {
            // Until SetUp assigns a friend, Update does nothing, so the countdown runs only for a
            // filled entry.
            if( _friendData == null )
                return;

            SetHelpTimeCheck();
        }

        public void SetUp( RectTransform rect_, int index_ )
        {
            // SetData must come first because every later step reads _friendData or _curFriendIdx.
            SetData( rect_, index_ );
            SetCharIcon();
            SetCharGrade();
            SetCharName();
            SetCostumeName();
            SetHelpTimeCheck();
            SetFriendHelp();
        }

        private void SetData( RectTransform rect_, int friendIdx_ )
        {
            _friendRect = rect_;
            _curFriendIdx = friendIdx_;
            // friendIdx_ must be a valid index into ListGameFriend; nothing here checks the range.
            _friendData = MonoSingleton<DataManager>.inst.ListGameFriend[ friendIdx_ ];
        }

        private void SetCharIcon()
        {
            _friendUI.imgCharIcon.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Costume( _friendData.FRIEND_SUMMARY_DATA.CostumeIndex );
        }

        private void SetCharGrade()
        {
            _friendUI.imgCharGrade.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_CharacterGrade( _friendData.FRIEND_SUMMARY_DATA.CharacterGrade );
        }

        private void SetCharName()
        {
            _friendUI.txtCharName.text = _friendData.FRIEND_SUMMARY_DATA.Level.ToStringLevel() + " " + _friendData.FRIEND_SUMMARY_DATA.NickName;
        }

        private void SetCostumeName()
        {
            Txt_CostumeInfoData costumeTxt = MonoSingleton<TableManager>.inst.GetTxtCostumeInfoData( _friendData.FRIEND_SUMMARY_DATA.CostumeIndex );

            // With no text row for the costume, the name text keeps whatever it showed before.
            if( costumeTxt != null )
                _friendUI.txtCostumeName.text = costumeTxt.Name;
        }

        /// <summary>
        /// Availability is the last use time plus one day, cut back to midnight. For example, a use
        /// at 14:30 on the 5th gives 00:00 on the 6th, so at 21:00 on the 5th three hours remain.
        /// The comparison is against local DateTime.Now.
        /// </summary>
        private void SetHelpTimeCheck()
        {
            DateTime presentTime = DateTime.Now;
            _dtFriendHelpTIme = _friendData.UseDateTime;

            // 최근 이용시간에서 하루 더하기
            _dtFriendHelpTIme = _dtFriendHelpTIme.AddDays( 1 );
            // 서버에서 받은 시간의 시/분/초 버리기
            _dtFriendHelpTIme = new DateTime( _dtFriendHelpTIme.Year ,
                _dtFriendHelpTIme.Month ,
                _dtFriendHelpTIme.Day ,
                0 , 0 , 0 );

            // 만약 이용 시간이 하루 지났으면
            if( _dtFriendHelpTIme <= presentTime )
            {
                _friendUI.txtFriendHelpSecond.text = string.Empty;
                Extension.Hide( _friendUI.imgLocked.gameObject );
            }
            else
            {
                TimeSpan timeSpan = _dtFriendHelpTIme - presentTime;
                int Hour = 0;
                int Minute = 0;
                // Hour and Minute start at zero and are read back after GameUtil.GetCurrentTime,
                // which receives the whole remaining time as seconds.
                int Second = (int)timeSpan.TotalSeconds;

                GameUtil.GetCurrentTime( ref Hour , ref Minute , ref Second );

                // Only the largest nonzero unit is shown. Under a minute the text still reads "1"
                // with the minute message, so the countdown never shows zero while locked.
                if( Hour > 0 )
                {
                    _friendUI.txtFriendHelpSecond.text = Hour.ToString() + MonoSingleton<TableManager>.inst.GetTxtMessage( 20760 );
                }
                else
                {
                    if( Minute > 0 )
                    {
                        _friendUI.txtFriendHelpSecond.text = Minute.ToString() + MonoSingleton<TableManager>.inst.GetTxtMessage( 20759 );
                    }
                    else
                    {
                        // 1분 이하
                        _friendUI.txtFriendHelpSecond.text = "1" + MonoSingleton<TableManager>.inst.GetTxtMessage( 20759 );
                    }
                }
                Extension.Show( _friendUI.imgLocked.gameObject );
            }
        }

        private void SetFriendHelp()
        {
            // The chosen friend gets message 20605 and the focus highlight; every other entry gets
            // 20019 with no highlight.
            if( _curFriendIdx == MonoSingleton<DataManager>.inst.FriendHelpIndex )
            {
                _friendUI.txtFriendHelp.text = MonoSingleton<TableManager>.inst.GetTxtMessage( 20605 );
                Extension.Show( _friendUI.imgFriendHelp.gameObject );
            }
            else
            {
                _friendUI.txtFriendHelp.text = MonoSingleton<TableManager>.inst.GetTxtMessage( 20019 );
                Extension.Hide( _friendUI.imgFriendHelp.gameObject );
            }
        }

        public void OnClick_BtnChoice()
        {
            // Clicking the already chosen friend clears the choice on the stage-start panel
            // without changing FriendHelpIndex. Any other friend becomes the new index and is
            // reported as chosen. Either way the popup closes.
            if( _curFriendIdx == MonoSingleton<DataManager>.inst.FriendHelpIndex )
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelStageStart.SetFriendChoice( false );
            }
            else
            {
                MonoSingleton<DataManager>.inst.FriendHelpIndex = _curFriendIdx;
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelStageStart.SetFriendChoice( true );
            }

            MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
        }
    }
}
