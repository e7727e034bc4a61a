/*
 * Shows one event notice in an image web view and then moves on to the next one. Init takes the
 * notice index, the URL and a second string for the web view. Show resets the "don't show again"
 * toggle and sets the web view margins after a delay. Closing shuts the web view, can remember the
 * URL, closes the popup and asks the platform manager for notice index + 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DORTATIA;

namespace DORTATIA
{
	public class UIPopup_NoticeEvent : UIPopup
	{
		#region Member Variables
		private string _noticeUrl;
		private int _noticeIdx;
		private RectTransform _rtmWebViewParent;
		private Toggle _tglAfterShow;
		#endregion
		// Init
		protected override void Awake()
		{
			base.Awake();
			_tglAfterShow = this.Find<Toggle>( "Group_Board/Toggle_CheakBox" );
			_rtmWebViewParent = this.Find<RectTransform>( "Group_Board/WebView" );
			Extension.AddEvent( this.Find<Button>( "Group_Board/Button_Close" ), OnClick_BtnClose );
		}
		public override void Init( params object[] args_ )
		{
			base.Init( args_ );

			// Expects args_ as (int, string, string); a non-int at index 0 makes the cast throw.
			_noticeIdx = ( int )args_[ 0 ];
			_noticeUrl = args_[ 1 ] as string;
			MonoSingleton<WebViewManager>.inst.Open_ImageWebView( _noticeUrl , args_[ 2 ] as string , _rtmWebViewParent.gameObject );
		}
		public override void Show()
		{
			base.Show();
            SetSizeDeltaToOne();

            _tglAfterShow.isOn = false;

			// 웹뷰의 마진값을 즉각 세팅해주면 이상하게 세팅되서 딜레이를 줌
			StartCoroutine( SetMargin() );
		}

		public override void Hide()
		{
			base.Hide();
		}

		public IEnumerator SetMargin()
		{
			yield return new WaitForSeconds( 0.7f );
			MonoSingleton<WebViewManager>.inst.SetMargin( _noticeUrl, _rtmWebViewParent.gameObject );
		}


		#region OnClick Event
		public void OnClick_BtnClose()
		{
			MonoSingleton<WebViewManager>.inst.Close_WebView( _noticeUrl );

			if( _tglAfterShow.isOn )
			{
				List<string> dis = new List<string>();

				// Opted-out URLs are stored as one comma-joined string: an empty setting starts an
				// empty list, and adding "b" to "a" stores "a,b". Duplicates are not removed.
				var binary = GameConfig.GameSystem_DontShowNotiUrls;
				if( !binary.Equals( string.Empty ) )
				{
					dis.AddRange( binary.Split( ',' ) );
				}
				dis.Add( _noticeUrl );

				GameConfig.GameSystem_DontShowNotiUrls = string.Join( ",", dis.ToArray() );
			}

			MonoSingleton<UIManager>.inst.ClosePopup();
			MonoSingleton<PlatformManager>.inst.Open_NoticeEventPopup( _noticeIdx + 1 );
		}
		#endregion

	}	
}
