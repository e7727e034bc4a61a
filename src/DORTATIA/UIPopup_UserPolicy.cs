/*
 * Terms-and-privacy consent popup. Show hides the waiting popup and opens the terms and privacy
 * pages over two image slots through the platform manager, and Hide makes those views invisible.
 * The agree button closes the views and the popup, then shows a toast with today's date. When the
 * toast finishes, the agreement and push options are set on, the device is registered for push,
 * and the game notice popup opens.
 */
using Packet.Base;
using UnityEngine;
using UnityEngine.UI;
using DORTATIA;

namespace DORTATIA
{
	public class UIPopup_UserPolicy : UIPopup
	{
		#region Member Variables
		private Image _imgTerm;
		private Image _imgPrivacy;
		private bool _isClickAgreement;
		#endregion


		protected override void Awake()
		{
			base.Awake();

			#region Group_UserPolicy
			_imgTerm = this.Find<Image>( "Group_Image/Image_Term" );
			_imgPrivacy = this.Find<Image>( "Group_Image/Image_Privacy" );

			Extension.AddEvent( this.Find<Button>( "Button_Enter" ), OnClick_BtnAgreement );
			#endregion

			_isClickAgreement = false;
		}
		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();

			MonoSingleton<UIManager>.inst.CanvasStart.HideWaitingPopup( false );

			MonoSingleton<PlatformManager>.inst.Open_433TermPrivacy_WebView( _imgTerm.gameObject , _imgPrivacy.gameObject );
		}
		public override void Hide()
		{
			base.Hide();	
			MonoSingleton<PlatformManager>.inst.SetVisible_433TermPrivacy_WebView( false );
		}

		#region Buton Action Event
		private void OnClick_BtnAgreement()
		{
			// The flag is cleared only in Awake, so repeated taps run the agreement once.
			if( _isClickAgreement )
				return;

			_isClickAgreement = true;

			string toastMessage = string.Empty;
			string todayDateMessage = string.Empty;
			toastMessage = MonoSingleton<TableManager>.inst.GetTxtMessage( 1005 );
			todayDateMessage = MonoSingleton<TableManager>.inst.GetTxtMessage( 1004 );

			MonoSingleton<PlatformManager>.inst.Close_433TermPrivacy_WebView();

			// Year, month and day are joined with dots, and month and day are not zero-padded.
			todayDateMessage = todayDateMessage + "\n(" + System.DateTime.Now.Year + "."
						+ System.DateTime.Now.Month + "." + System.DateTime.Now.Day + ")";

			MonoSingleton<UIManager>.inst.ClosePopup();
			MonoSingleton<UIManager>.inst.CurCanvas.ShowToastMessage( todayDateMessage, ToastCompleteEvent );
		}

		private void ToastCompleteEvent()
		{
			MonoSingleton<GameOptions>.inst.AGREEMENT_NOTIFY = GAME_OPTION_AGREEMENT_NOTIFY.AGREE;
			MonoSingleton<GameOptions>.inst.PUSH_NOTY = GAME_OPTION_PUSH_NOTY.ON;

			MonoSingleton<NativeManager>.inst.plugin.Push_RegisterDevice();
			MonoSingleton<UIManager>.inst.CanvasStart.OpenGameNoticePopup();
		}

		#endregion
	}
}
