/*
 * Shows a notice page in a native web view placed over the popup's notice panel and keyed by its
 * URL. Init stores the URL from the first argument. Show opens the web view, enables its back
 * navigation and hides the popup's own back button, then after 0.7 seconds fits the view to the
 * panel. Hide closes the view by the same URL.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_NoticeBoard : UIPopup
    {
        private string _noticeUrl;
        
        private GameObject _goBackButton;
        
        private RectTransform _rtmWebViewParent;

        protected override void Awake()
        {
            base.Awake();

            _rtmWebViewParent = Find<RectTransform>("Group_Animation/Panel_Notice");
            _goBackButton = Find("Group_Animation/Panel_TopBar/Button_Back").gameObject;
            _goBackButton.GetComponent<Button>().AddEvent(OnClick_BtnBack);
            Find<Button>("Group_Animation/Panel_TopBar/Button_Close").AddEvent(OnClick_BtnClose);
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // The first argument must be the URL string; a non-string value gives null.
            string url = args_[0] as string;
            SetPopup(url);
        }

        public override void Show()
        {
            base.Show();
            
            SetSizeDeltaToOne();
            
            MonoSingleton<WebViewManager>.inst.Open_WebView(_noticeUrl, _rtmWebViewParent.gameObject, true);
            MonoSingleton<WebViewManager>.inst.WebViewSetEnableBtnBack(_noticeUrl, true);
            // The popup's own back button starts hidden; ActiveBtnBack toggles it.
            ActiveBtnBack(false);
            
            StartCoroutine(SetMargin());
        }

        public override void Hide()
        {
            // Closes the web view before the base hide, using the same URL key it was opened with.
            MonoSingleton<WebViewManager>.inst.Close_WebView(_noticeUrl);
            
			base.Hide();
        }

        public IEnumerator SetMargin()
        {
            // The margin is applied after a 0.7-second delay rather than directly in Show.
            yield return new WaitForSeconds(0.7f);

            MonoSingleton<WebViewManager>.inst.SetMargin(_noticeUrl, _rtmWebViewParent.gameObject);
        }

        public void SetPopup(string url)
        {
            _noticeUrl = url;
        }
		
		public void ActiveBtnBack(bool isActive)
		{
			_goBackButton.SetActive(isActive);
		}
		
		public void OnClick_BtnClose()
		{
			MonoSingleton<UIManager>.inst.ClosePopup();
		}
		
		public void OnClick_BtnBack()
		{
			// Back navigation is forwarded to the native plugin for the web view opened with this
			// URL.
			MonoSingleton<NativeManager>.inst.plugin.On_WebView_BtnBack(_noticeUrl);
		}
    }
}
