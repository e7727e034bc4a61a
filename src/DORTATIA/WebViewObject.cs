/*
 * Thin wrapper that forwards each call to the native plugin, naming the native view by the url
 * saved in Init, so Init must come first. LoadURL and LoadImgURL instead pass their own url
 * argument, which WebViewManager makes the same string.
 */
using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	public class WebViewObject : MonoBehaviour
	{
		string url = string.Empty;

		public void Init(string url)
		{
			this.url = url;
			NativeManager.inst.plugin.Init_WebView(url);
		}

		public void UseWebViewBtnBack(bool isEnable)
		{
			NativeManager.inst.plugin.Use_WebView_BtnBack(url, isEnable);
		}

		public void WebviewDestroy()
		{
			NativeManager.inst.plugin.Destroy_WebView(url);
		}

		public void SetMargins(int left, int top, int right, int bottom)
		{
			NativeManager.inst.plugin.Set_WebView_Margin(url, left, top, right, bottom);
		}

		public void SetVisibility(bool v)
		{
			NativeManager.inst.plugin.Set_WebView_Visible(url, v);
		}

		public void LoadURL(string url, bool viewPort)
		{
			NativeManager.inst.plugin.Load_WebView_URL(url, viewPort);

		}

		public void LoadImgURL(string url, string link)
		{
			NativeManager.inst.plugin.Load_WebView_IMG_URL(url, link);
		}
	}
}
