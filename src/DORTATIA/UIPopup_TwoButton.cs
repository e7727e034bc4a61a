/*
 * Shows a two-button confirmation popup with a title, a message and two button labels, and runs
 * the caller's actions when a button is pressed. Setup fills the texts, using client message table
 * entries for an empty title or label, and arms the popup. Either button disarms and hides it,
 * then runs the back action and the button's own action. Update advances the animation every
 * frame, and Show plays the open animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPopup_TwoButton : UIPopup
	{
		private Text _txtTitle;
		private Text _txtMessage;
		private Text _txtBtnLeft;
		private Text _txtBtnRight;
		/// <summary>
		/// True only between Setup and the first button press, so further clicks before the popup
		/// hides are ignored.
		/// </summary>
		private bool _isActive;

		private Action _actOnClickBtnLeft;
		private Action _actOnClickBtnRight;
		private Action _actOnClickBack;

		protected override void Awake()
		{
			base.Awake();

			_txtTitle = Find<Text>("Panel_Popup/Text_Title");
			_txtMessage = Find<Text>("Panel_Popup/Text_Body");
			_txtBtnLeft = Find<Text>("Panel_Popup/Button_Cancel/Text");
			Find<Button>("Panel_Popup/Button_Cancel").AddEvent(OnClick_BtnLeft);
			_txtBtnRight = Find<Text>("Panel_Popup/Button_Confirm/Text");
			Find<Button>("Panel_Popup/Button_Confirm").AddEvent(OnClick_BtnRight);

			_previousTimeSinceStartup = Time.realtimeSinceStartup;
		}

		protected override void Start()
		{
			base.Start();
		}

		void Update()
		{
			UpdateAnimation();
		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();

			_isPlayOnShow = true;
			_playOnShowStateName = "Anim_Popup_OneButton_Open";

			_previousTimeSinceStartup = Time.realtimeSinceStartup;
			if( _isPlayOnShow )
			{
				Play(_playOnShowStateName);
			}
		}

		public void Setup(string message_, string title_ = null, string leftButtonMessage_ = null, Action actOnClickBtnLeft_ = null, string rightButtonMessage_ = null, Action actOnClickBtnRight_ = null, Action actOnClickBack_ = null)
		{
			if( message_.IsNullOrEmptyString() )
				_txtMessage.text = string.Empty;
			else
				_txtMessage.text = message_;

			if( title_.IsNullOrEmptyString() )
				_txtTitle.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(3);
			else
				_txtTitle.text = title_;

			if( leftButtonMessage_.IsNullOrEmptyString() )
				_txtBtnLeft.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(2);
			else
				_txtBtnLeft.text = leftButtonMessage_;

			if( rightButtonMessage_.IsNullOrEmptyString() )
				_txtBtnRight.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(1);
			else
				_txtBtnRight.text = rightButtonMessage_;

			_isActive = true;

			_actOnClickBtnLeft = actOnClickBtnLeft_;
			_actOnClickBtnRight = actOnClickBtnRight_;
			_actOnClickBack = actOnClickBack_;
		}

		private void ClosePopup()
		{
			_isActive = false;
			Hide();
		}

		public void OnClick_BtnLeft()
		{
			if( _isActive == false )
				return;

			ClosePopup();
			// The back action runs for both buttons, after the popup is hidden and before the
			// button's own action.
			if( _actOnClickBack != null )
				_actOnClickBack();
			if( _actOnClickBtnLeft != null )
				_actOnClickBtnLeft();
		}

		public void OnClick_BtnRight()
		{
			if( _isActive == false )
				return;

			ClosePopup();
			if( _actOnClickBack != null )
				_actOnClickBack();
			if( _actOnClickBtnRight != null )
				_actOnClickBtnRight();
		}
	}
}
