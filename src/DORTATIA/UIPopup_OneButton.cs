/*
 * A popup with one button. Setup fills the message, title and button text, using client-table text
 * when the title or label is missing, and stores up to two callbacks; confirming closes the popup
 * and runs the callbacks. _isActive is set by Setup and cleared on close, so a confirm made before
 * Setup, or repeated after closing, does nothing. Show replays the opening animation each time,
 * and Update calls UpdateAnimation every frame.
 */
using System;
using Packet.Base;
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{
	public class UIPopup_OneButton : UIPopup {
		private Text _txtTitle;
		private Text _txtMessage;
		private Text _txtBtn;

		private bool _isActive;

		private Action _actOnClickBtn;
		private Action _actOnClickBack;

		protected override void Awake() {
			base.Awake();
			_txtTitle = this.Find<Text>("Panel_Popup/Text_Title");
			_txtMessage = this.Find<Text>("Panel_Popup/Text_Body");
			_txtBtn = this.Find<Text>("Panel_Popup/Button_Confirm/Text");
			this.Find<Button>("Panel_Popup/Button_Confirm").AddEvent(OnClick_BtnConfirm);
			_previousTimeSinceStartup = Time.realtimeSinceStartup;
		}

		protected override void Start() {
			base.Start();
		}

		private void Update() {
			UpdateAnimation();
		}

		public override void Show() {
			base.Show();

			SetSizeDeltaToOne();
			// The flag is set just before it is tested, so Show plays the open animation every
			// time.
			_isPlayOnShow = true;
			_playOnShowStateName = "Anim_Popup_OneButton_Open";
			_previousTimeSinceStartup = Time.realtimeSinceStartup;

			if (_isPlayOnShow) {
				Play(_playOnShowStateName);
			}
		}

		public void Setup(string message_, string title_ = null, string buttonMessage_ = null, Action actOnClickBtn_ = null
			, Action actOnClickBack_ = null) {

			// A null or empty message clears the text, so a reused popup never keeps the previous
			// message.
			if (message_.IsNullOrEmptyString()) {
				_txtMessage.text = string.Empty;
			}
			else {
				_txtMessage.text = message_;
			}
			if (title_.IsNullOrEmptyString()) {
				_txtTitle.text = MonoSingleton<TableManager>.inst.GetTxtClientMessage(3);
			}
			else {
				_txtTitle.text = title_;
			}
			if (buttonMessage_.IsNullOrEmptyString()) {
				_txtBtn.text = MonoSingleton<TableManager>.inst.GetTxtClientMessage(1);
			}
			else {
				_txtBtn.text = buttonMessage_;
			}


			_isActive = true;

			_actOnClickBtn = actOnClickBtn_;
			_actOnClickBack = actOnClickBack_;
		}

		private void ClosePopup() {
			_isActive = false;
			Hide();
		}
		public void OnClick_BtnConfirm() {
			if (!_isActive) {
				return;
			}

			// The popup is hidden and deactivated before either callback runs, and the back
			// callback runs before the button callback.
			ClosePopup();

			if (_actOnClickBack != null) {
				_actOnClickBack();
			}
			if (_actOnClickBtn != null) {
				_actOnClickBtn();
			}
		}
	}
}
