/*
 * Shows a quit-confirmation popup with an image web view, a quit button, a close button and a
 * button that opens another page. Init takes three strings, the image URL, an external page URL
 * and a link URL, and opens the image view right away. Show only fits the view to its frame after
 * 0.7 seconds, and Hide closes it by the image URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Packet;

namespace DORTATIA
{
    public class UIPopup_QuitGame : UIPopup
    {
        private string _noticeUrl;

        private string _pageUrl;

        private string _linkUrl;

        private RectTransform _rtmWebViewParent;

        protected override void Awake()
        {
            base.Awake();

            _rtmWebViewParent = Find<RectTransform>("Panel_Popup/Image_Frame/Image_Web");
            Find<Button>("Panel_Popup/Button_Quit").AddEvent(OnClick_BtnQuit);
            Find<Button>("Panel_Popup/Button_Close").AddEvent(OnClick_BtnClose);
            Find<Button>("Panel_Popup/Button_Others").AddEvent(OnClick_BtnOthersGame);
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // Arguments are read by position, so at least three are needed; a non-string entry
            // becomes null.
            _noticeUrl = args_[0] as string;
            _pageUrl = args_[1] as string;
            _linkUrl = args_[2] as string;
            // The image URL is also the key that SetMargin and Hide use for this view.
            MonoSingleton<WebViewManager>.inst.Open_ImageWebView(_noticeUrl, _linkUrl, _rtmWebViewParent.gameObject);
        }
        
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
            StartCoroutine(SetMargin());
        }
        
        public override void Hide()
        {
            MonoSingleton<WebViewManager>.inst.Close_WebView(_noticeUrl);
            
            base.Hide();
        }
        
        private IEnumerator SetMargin()
        {
            yield return new WaitForSeconds(0.7f);

            MonoSingleton<WebViewManager>.inst.SetMargin(_noticeUrl, _rtmWebViewParent.gameObject);
        }

        public void OnClick_BtnClose()
        {
            MonoSingleton<UIManager>.inst.ClosePopup();
        }

        public void OnClick_BtnQuit()
        {
            // Exits the application; in the Unity editor Application.Quit has no effect.
            Application.Quit();
        }

        public void OnClick_BtnOthersGame()
        {
            // Opens the second Init argument with the system's URL handler.
            Application.OpenURL(_pageUrl);
        }
    }    
}
