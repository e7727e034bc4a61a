/*
 * Builds a three-button modal popup. Awake finds the title, body and button labels under
 * Panel_Popup and wires each button to its click handler. Setup fills the texts and stores the
 * callbacks, and Show plays the open animation. Setup is the only place that sets _isActive to
 * true, so clicks do nothing until it has run. Any click clears _isActive, hides the popup, then
 * runs the shared back callback and that button's own callback, so each Setup handles at most one
 * click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_ThreeButton :
        UIPopup
    {
        // Fields
        private Text _txtTitle = null;
        private Text _txtMessage = null;
        private Text _txtBtnLeft = null;
        private Text _txtBtnMiddle = null;
        private Text _txtBtnRight = null;
        /// <summary>
        /// Gate for the click handlers: true only between Setup and the first click, so repeated or
        /// late clicks after closing are ignored.
        /// </summary>
        private bool _isActive = false;

        private System.Action _actOnClickBtnLeft = null;
        private System.Action _actOnClickBtnMiddle = null;
        private System.Action _actOnClickBtnRight = null;
        /// <summary>
        /// Runs on every button click, before that button's own callback, not only on a back
        /// action.
        /// </summary>
        private System.Action _actOnClickBack = null;


        // Methods
        protected override void Awake()
        {
            base.Awake();

            this._txtTitle = Find<Text>("Panel_Popup/Text_Title");
            this._txtMessage = Find<Text>("Panel_Popup/Text_Body");

            this._txtBtnLeft = Find<Text>("Panel_Popup/Button_Left/Text");
            Find<Button>("Panel_Popup/Button_Left").AddEvent(this.OnClick_BtnLeft);
            this._txtBtnMiddle = Find<Text>("Panel_Popup/Button_Middle/Text");
            Find<Button>("Panel_Popup/Button_Middle").AddEvent(this.OnClick_BtnMiddle);
            this._txtBtnRight = Find<Text>("Panel_Popup/Button_Right/Text");
            Find<Button>("Panel_Popup/Button_Right").AddEvent(this.OnClick_BtnRight);

            _actOnClickBtnLeft = null;
            _actOnClickBtnMiddle = null;
            _actOnClickBtnRight = null;
            _actOnClickBack = null;

            // Seeded from real time, which ignores Time.timeScale, and seeded again in Show.
            _previousTimeSinceStartup = Time.realtimeSinceStartup;
        }
        protected override void Start()
        {
            base.Start();
        }
        private void Update()
        {
            this.UpdateAnimation();
        }

        // Methods
        public override void Show()
        {
            base.Show();
            this.SetSizeDeltaToOne();

            // Forced on here, so the open clip plays on every Show whatever the flag held before.
            _isPlayOnShow = true;
            _playOnShowStateName = "Anim_Popup_OneButton_Open";

            // Re-seeded just before Play so timing starts from this show, not from Awake or an
            // earlier show.
            _previousTimeSinceStartup = Time.realtimeSinceStartup;

            if (_isPlayOnShow)
            {
                Play(_playOnShowStateName);
            }
        }

        public void Setup(
            string message_, 
            string title_ = null, 
            string leftButtonMessage_ = null,
            System.Action actOnClickBtnLeft_ = null, 
            string middleButtonMessage_ = null, 
            System.Action actOnClickBtnMiddle_ = null,
            string rightButtonMessage_ = null, 
            System.Action actOnClickBtnRight_ = null, 
            System.Action actOnClickBack_ = null)
        {
            // A null or empty message clears the body instead of keeping text left by a previous
            // Setup.
            if (message_.IsNullOrEmptyString())
            {
                this._txtMessage.text = string.Empty;
            }
            else
            {
                this._txtMessage.text = message_;
            }

            // 선택 사항
            if (null != this._txtTitle)
            {
                // Only applied when Awake found a title label; an empty title falls back to the
                // table's small popup title text.
                if (title_.IsNullOrEmptyString())
                {
                    this._txtTitle.text = TableManager.inst.GetTxtClientMessage((int)eClientMessage.Txt_Popup_TitleSmall);
                }
                else
                {
                    this._txtTitle.text = title_;
                }
            }         

            // Each empty button label falls back to a table text: left to the cancel entry, middle
            // to the Txt_Lobby_GiftMessage entry, right to the OK entry.
            if (leftButtonMessage_.IsNullOrEmptyString())
            {
                this._txtBtnLeft.text = TableManager.inst.GetTxtClientMessage((int)eClientMessage.Txt_Popup_Button_Cancel);
            }
            else
            {
                this._txtBtnLeft.text = leftButtonMessage_;
            }

            if (middleButtonMessage_.IsNullOrEmptyString())
            {
                this._txtBtnMiddle.text = TableManager.inst.GetTxtClientMessage((int)eClientMessage.Txt_Lobby_GiftMessage);
            }
            else
            {
                this._txtBtnMiddle.text = middleButtonMessage_;
            }

            if (rightButtonMessage_.IsNullOrEmptyString())
            {
                this._txtBtnRight.text = TableManager.inst.GetTxtClientMessage((int)eClientMessage.Txt_Popup_Button_OK);
            }
            else
            {
                this._txtBtnRight.text = rightButtonMessage_;
            }

            // Clicks are enabled and callbacks stored last; a null callback is simply skipped when
            // its button is pressed.
            _isActive = true;
            _actOnClickBtnLeft = actOnClickBtnLeft_;
            _actOnClickBtnMiddle = actOnClickBtnMiddle_;
            _actOnClickBtnRight = actOnClickBtnRight_;
            _actOnClickBack = actOnClickBack_;
        }

        private void ClosePopup()
        {
            // Cleared before Hide so a second click during the close is rejected by the guard in
            // each handler.
            this._isActive = false;
            Hide();
        }
        public void OnClick_BtnLeft()
        {
            if (!_isActive) { return; }
            this.ClosePopup();

            // The back callback runs first, then the left one, and both run after the popup is
            // already hidden.
            if (_actOnClickBack != null)
            {
                _actOnClickBack();
            }

            if (_actOnClickBtnLeft != null)
            {
                _actOnClickBtnLeft();
            }
        }
        public void OnClick_BtnMiddle()
        {
            if (!_isActive) { return; }
            this.ClosePopup();

            // Same order as the left button: back callback first, then the middle one.
            if (_actOnClickBack != null)
            {
                _actOnClickBack();
            }

            if (_actOnClickBtnMiddle != null)
            {
                _actOnClickBtnMiddle();
            }
        }
        public void OnClick_BtnRight()
        {
            if (!_isActive) { return; }
            this.ClosePopup();

            // Same order again: back callback first, then the right one.
            if (_actOnClickBack != null)
            {
                _actOnClickBack();
            }

            if (_actOnClickBtnRight != null)
            {
                _actOnClickBtnRight();
            }
        }
    }
}
