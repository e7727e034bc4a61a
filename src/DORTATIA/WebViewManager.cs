/*
 * Keeps one native web view per URL string, hosted as a WebViewObject component added to a
 * caller-supplied UI object and tracked in a dictionary keyed by that URL. The open methods create
 * the entry on first use, then load the page, fit it to the parent via SetMargin, show it and mark
 * it open. Close_WebView hides and destroys it and drops the entry, so a later open needs a parent
 * again. Initialize must run before anything else, since it creates the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	public class WebViewInfo
	{
		/// <summary>
		/// Set true by both open methods; Close_WebView acts only while it is true.
		/// </summary>
		public bool bOpenStatus;
		public DORTATIA.WebViewObject WebView;

		public WebViewInfo()
		{
			bOpenStatus = false;
			WebView = null;
		}
	}

	public class WebViewManager : MonoManager <WebViewManager, DontDestroyable>
	{
		private Dictionary<string, WebViewInfo> webViewObjectList;

		public override void Initialize()
		{
			webViewObjectList = new Dictionary<string, WebViewInfo>();
		}

		public override void Terminate()
		{

		}

		/// <summary>
		/// For a URL already tracked, ParentObj may be null: the view is reloaded and shown but
		/// SetMargin returns early, so it keeps its earlier margins. Returns false only for a new
		/// URL with no parent.
		/// </summary>
		public bool Open_WebView(string Url, GameObject ParentObj = null, bool viewPort = true)
		{
			if(!webViewObjectList.ContainsKey(Url))
			{
				if(ParentObj == null)
				{
					return false;
				}

				var webViewObject = ParentObj.AddComponent<DORTATIA.WebViewObject>();
				webViewObject.Init(Url);
				var newWebviewInfo = new WebViewInfo();
				newWebviewInfo.WebView = webViewObject;
				webViewObjectList.Add(Url, newWebviewInfo);
			}

			webViewObjectList[Url].WebView.LoadURL(Url, viewPort);
			SetMargin(Url, ParentObj);
			webViewObjectList[Url].WebView.SetVisibility(true);
			webViewObjectList[Url].bOpenStatus = true;
			return true;
		}

		public void SetVisibleWebView(string url, bool isVisible)
		{
			if(webViewObjectList.ContainsKey(url))
			{
				webViewObjectList[url].WebView.SetVisibility(isVisible);
			}
		}

		public bool Open_ImageWebView(string Url, string link, GameObject ParentObj = null)
		{
			if(!webViewObjectList.ContainsKey(Url))
			{
				if(ParentObj == null)
				{
					return false;
				}

				var webViewObject = ParentObj.AddComponent<DORTATIA.WebViewObject>();
				webViewObject.Init(Url);
				var newWebviewInfo = new WebViewInfo();
				newWebviewInfo.WebView = webViewObject;
				webViewObjectList.Add(Url, newWebviewInfo);
			}

			webViewObjectList[Url].WebView.LoadImgURL(Url, link);
			SetMargin(Url, ParentObj);
			webViewObjectList[Url].WebView.SetVisibility(true);
			webViewObjectList[Url].bOpenStatus = true;
			return true;
		}

		/// <summary>
		/// Scales the parent rect from canvas units to screen pixels and turns it into margins from
		/// each screen edge, treating anchoredPosition as an offset from screen centre with y
		/// flipped. Example: a 1920x1080 screen on a 960x540 canvas gives factor 2; a 400x200 rect
		/// at (0,0) gives margins 560, 340, 560, 340.
		/// </summary>
		public void SetMargin(string Url, GameObject ParentObj = null)
		{
			if(!webViewObjectList.ContainsKey(Url) || ParentObj == null)
			{
				return;
			}

			RectTransform rtf = (RectTransform) ParentObj.transform;
			var canvasScaler = UIManager.inst.CurCanvas.GetComponent<UnityEngine.UI.CanvasScaler>();
			Vector2 scalefactor;
			scalefactor = new Vector2 ();
			scalefactor.x = GameOptions.inst.GetCurrentResolution().width / UIManager.inst.CurCanvas.GetComponent<RectTransform> ().sizeDelta.x;
			scalefactor.y = GameOptions.inst.GetCurrentResolution().height / UIManager.inst.CurCanvas.GetComponent<RectTransform> ().sizeDelta.y;

			int width = (int)(rtf.rect.width * scalefactor.x);
			int height = (int)(rtf.rect.height * scalefactor.y);

			int xPos = (int)(rtf.anchoredPosition.x * scalefactor.x) - width / 2;
			int yPos = (int)(-rtf.anchoredPosition.y * scalefactor.y) - height / 2;

			xPos += (GameOptions.inst.GetCurrentResolution().width / 2);
			yPos += (GameOptions.inst.GetCurrentResolution().height / 2);
			webViewObjectList[Url].WebView.SetMargins(xPos, yPos,GameOptions.inst.GetCurrentResolution().width - (xPos + width), GameOptions.inst.GetCurrentResolution().height - (yPos + height));
		}

		public void ActiveBtnBack(bool isActive)
		{
			// Acts only while exactly one view is tracked.
			if(webViewObjectList.Count == 1)
			{
				UIManager.inst.CanvasLobby.PopupNoticeBoard.ActiveBtnBack (isActive);
			}
		}

		public void WebViewSetEnableBtnBack(string url, bool isEnable)
		{
			// Unlike its neighbours, this does not check the key first, so url must already be
			// tracked.
			webViewObjectList[url].WebView.UseWebViewBtnBack(isEnable);
		}

		public void Close_WebView(string Url)
		{
			// An unknown or already closed URL is ignored.
			if(webViewObjectList.ContainsKey(Url) && webViewObjectList[Url].bOpenStatus)
			{
				webViewObjectList[Url].WebView.SetVisibility(false);
				webViewObjectList[Url].WebView.WebviewDestroy();
				webViewObjectList[Url].bOpenStatus = false;
				// Destroys only the component; the parent object stays.
				MonoBehaviour.DestroyObject(webViewObjectList[Url].WebView);
				webViewObjectList.Remove(Url);
			}
		}
	}
}
