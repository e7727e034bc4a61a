/*
 * Shows game notices one at a time in a web view. Init reads the notice index and URL and opens
 * the page under the WebView node, Show sets the margins after 0.7 seconds, and the enter button
 * closes the web view and the popup and asks the platform manager to open the notice at the next
 * index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DORTATIA;

namespace DORTATIA
{
	public class UIPopup_NoticeGame : UIPopup
	{
		#region Member Variables
		private string _noticeUrl;
		private int _noticeIdx;
		private RectTransform _rtmWebViewParent;
		#endregion

		// Init
		protected override void Awake()
		{
			base.Awake();

			_rtmWebViewParent = this.Find<RectTransform>( "Group_Board/WebView" );
			Extension.AddEvent( this.Find<Button>( "Group_Board/Button_Enter" ), OnClick_BtnEnter );
		}
		public override void Init( params object[] args_ )
		{
			base.Init( args_ );

			_noticeIdx = ( int )args_[ 0 ];
			_noticeUrl = args_[ 1 ] as string;
			MonoSingleton<WebViewManager>.inst.Open_WebView( _noticeUrl , _rtmWebViewParent.gameObject , true );
		}
		public override void Show()
		{
			base.Show();
            SetSizeDeltaToOne();

            // 웹뷰의 마진값을 즉각 세팅해주면 이상하게 세팅되서 딜레이를 줌
            StartCoroutine( SetMargin() );
		}

		public override void Hide()
		{
			base.Hide();
		}

		IEnumerator SetMargin()
		{
			yield return new WaitForSeconds( 0.7f );
			MonoSingleton<WebViewManager>.inst.SetMargin( _noticeUrl, _rtmWebViewParent.gameObject );
		}


		#region OnClick Event
		public void OnClick_BtnEnter()
		{
			MonoSingleton<WebViewManager>.inst.Close_WebView( _noticeUrl );
			MonoSingleton<UIManager>.inst.ClosePopup();
			// Each popup opens the next through the platform manager with index + 1, so notices
			// appear as a chain.
			MonoSingleton<PlatformManager>.inst.Open_NoticeGamePopup( _noticeIdx + 1 );
		}
		#endregion

	}	
}
