/*
 * Connects the game's platform layer to native iOS functions, bound through DllImport, and to
 * Unity's Social API. The web view, loading view, clipboard and device-info overrides pass their
 * arguments straight to native code. Sign-in, purchase and restore keep state between asynchronous
 * callbacks. Sign-in sets isSignTry and stores recv, then opens the Game Center app, calls
 * Authenticate with RecvSocial_SignIn as the callback, or starts native user verification. A
 * purchase first sends a billing request to the server; its reply starts the native buy, and the
 * receipt later sent by SendPkt_GoodsBuy gets a result that decides whether the native transaction
 * is finished and whether NativeManager's purchase callback runs.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using Packet;
using DataType = Packet.DataType;
using Packet.Base;


namespace DORTATIA
{
    public class iOSPlugin : BaseNativePlugin
    {
        #region WEBVIEW_API

		[DllImport ("__Internal")] private static extern void _InitWebView (string url);
		[DllImport ("__Internal")] private static extern void _DestroyWebView (string url);
		[DllImport ("__Internal")] private static extern void _WebViewSetEnableBtnBack (string url, bool isUse);
        [DllImport("__Internal")] private static extern void _WebViewSetMargins(string url, int left, int top, int right, int bottom);
        [DllImport("__Internal")] private static extern void _WebViewSetVisible(string url, bool isVisible);
        [DllImport("__Internal")] private static extern void _WebViewLoadURL(string url, bool viewport);
		[DllImport ("__Internal")] private static extern void _WebViewLoadImgURL (string url, string link);
        [DllImport("__Internal")] private static extern void _WebViewOnBack(string url);

        #endregion WEBVIEW_API

        #region LoadingView_API

        [DllImport ("__Internal")] private static extern void _InitLoadingView ();
		[DllImport ("__Internal")] private static extern void _LoadingViewSetMargins(int left, int top, int right, int bottom);
		[DllImport ("__Internal")] private static extern void _LoadingViewChange (string url);
		[DllImport ("__Internal")] private static extern void _DestroyLoadingView ();
		[DllImport ("__Internal")] private static extern void _LoadingViewSetVisible(bool isVisible);

        #endregion LoadingView_API

        #region InApp_API

        [DllImport("__Internal")]
        private static extern string _getAPNSDeviceToken();

        [DllImport ("__Internal")] private static extern void _GetInAppItems (string itemList);
		[DllImport ("__Internal")] private static extern void _BuyProductID (string productID, string payload);
		[DllImport ("__Internal")] private static extern void _CopyClipboard(string value);
        [DllImport("__Internal")] private static extern void _VerificationUser();
		[DllImport ("__Internal")] private static extern string _GetADID ();
		[DllImport ("__Internal")] private static extern void _RestoreInApp ();
		[DllImport ("__Internal")] private static extern void _FinishTransaction ();
        [DllImport("__Internal")] private static extern string _GetLocaleCode();
        [DllImport("__Internal")] private static extern string _GetLanguageCode();
		/// <summary>
		/// Public, unlike the other externs; GetPayloadDefault wraps it and Request_InApp_Restore
		/// calls it directly.
		/// </summary>
		[DllImport ("__Internal")] public static extern String _GetPayloadDefault (string pid);
		[DllImport ("__Internal")] private static extern string _GetDeviceCode ();
		[DllImport ("__Internal")] private static extern string _GetDeviceOSversion ();

        #endregion InApp_API

        /// <summary>
        /// Set at the start of Account_SignIn and cleared before any result is acted on, so
        /// RecvSocial_SignIn ignores callbacks that arrive when no sign-in started here is pending.
        /// </summary>
        private bool isSignTry = false;

		public iOSPlugin ()
		{
			
		}

		public override void Push_RegisterDevice(){}
		public override void Push_UnregisterDevice(){}

		/// <summary>
		/// Shows the waiting popup first. Only the isCancelIos branch hides it and reports false
		/// here; in the other branches the popup and recv are left to later callbacks.
		/// </summary>
		public override void Account_SignIn (RecvAccountSignIn recv)
		{
			isSignTry = true;
			recvAccountSignIn = recv;

			MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowWaitingPopup ();
			if (!UnityEngine.Social.localUser.authenticated) {
				// After a failed or cancelled sign-in, this opens the Game Center app instead of
				// calling Authenticate again. The waiting popup is hidden and recv gets false.
				if (IGAWorksManager.isCancelIos) {
					Application.OpenURL ("gamecenter://");
					isSignTry = false;
					MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.HideWaitingPopup ();
					recvAccountSignIn (false);
				} else {
                    // RecvSocial_SignIn handles the result, and isSignTry stays true until it
                    // runs.
                    Social.localUser.Authenticate(RecvSocial_SignIn);
				}
			} else {
				// The user is already authenticated, so no Authenticate callback is expected: the
				// flag is cleared and native verification starts directly.
				isSignTry = false;
				_VerificationUser();
			}
		}

		public String GetPayloadDefault (string productID)
		{
			return _GetPayloadDefault (productID);
		}

        public override void Account_SignOut()
        {
			// Only clears NativeManager's sign-in flag; the Social local user is not changed by
			// this call.
			MonoSingleton<NativeManager, DontDestroyable>.inst.IsAccountSignIn = false;
        }

		public override void Account_ClearAuth ()
		{
			MonoSingleton<NativeManager, DontDestroyable>.inst.Facebook_SignOut ();
			MonoSingleton<NativeManager, DontDestroyable>.inst.AllPlatformLogout ();
		}

		public override void Open_LeaderBoard ()
		{
			// The leaderboard and achievement UIs open only for an authenticated local user;
			// otherwise the call does nothing.
			if (UnityEngine.Social.localUser.authenticated == true) {
                Social.ShowLeaderboardUI();
            }
		}

		public override void Open_Achievements ()
		{
			if (UnityEngine.Social.localUser.authenticated == true) {
                Social.ShowAchievementsUI();
            }
		}

		public override bool IsPlatformConnected ()
		{
			// True when NativeManager's Game Center platform id differs from the empty string;
			// RecvSocial_SignIn stores that id after a successful sign-in.
			return (string.Equals (string.Empty, MonoSingleton<NativeManager, DontDestroyable>.inst.GetPlatformID (DataType.ePlatformType.GameCenter)) == false);
		}

		public override void Success_Achievement (string achiveId)
		{
		}

		public override void Leaderboard_AddScore (string leaderboardId)
		{
		}

        private void RecvSocial_SignIn(bool success)
        {
			// Returns at once when no sign-in from Account_SignIn is pending. The flag is cleared
			// before anything else, so a repeated callback does nothing.
			if (!isSignTry)
				return;
			
			isSignTry = false;
			// If NativeManager already marks the account signed in, the result is dropped, and
			// neither recv nor the popup is touched.
			if (!MonoSingleton<NativeManager, DontDestroyable>.inst.IsAccountSignIn) 
            {
                if (success == true)
                {
					// The Social local user id becomes both the plugin's account id and the Game
					// Center platform id that IsPlatformConnected checks, and the account token is
					// set empty.
					_strAccountID = UnityEngine.Social.localUser.id;
                    MonoSingleton<NativeManager, DontDestroyable>.inst.SetPlatformID(DataType.ePlatformType.GameCenter, UnityEngine.Social.localUser.id);
					_strAccountToken = string.Empty;
					MonoSingleton<NativeManager, DontDestroyable>.inst.IsAccountSignIn = true;
					_VerificationUser();
				}else{
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.HideWaitingPopup ();
					// Setting isCancelIos makes the next Account_SignIn open the Game Center app
					// instead of calling Authenticate again.
					IGAWorksManager.isCancelIos = true;
					recvAccountSignIn (false);
				}
            }
        }

		public override void Restart_Application ()
		{
			
		}

		public override void Quit_Application ()
		{
			
		}

		public override void Goto_Market ()
		{
			// The fixed number is put into the id query parameter of the store review URL.
			string url = string.Format ("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id={0}&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software",
				1093786899);
			Application.OpenURL (url);
		}

		public override void SetDontSleep (GAME_OPTION_DONT_SLEEP flag)
		{
			// ON stops the screen from dimming; any other flag value lets it dim.
			if (flag == GAME_OPTION_DONT_SLEEP.ON) 
			{
				iPhoneSettings.screenCanDarken = false;
			}
			else 
			{
				iPhoneSettings.screenCanDarken = true;
			}
		}

		public override void Vibrate (long time)
		{
			Handheld.Vibrate ();
		}

		public override void Ban_Nitght_Push (bool isBan)
		{
			
		}

		public override string Get_Phone_Number ()
		{
			return string.Empty;
		}

		public override void CopyClipboard(string value)
		{
			_CopyClipboard(value);
		}

		public override string Get_AD_ID ()
		{
			return _GetADID ();
		}

		public override string GetLocaleCode()
		{
			return _GetLocaleCode();
		}

		public override string GetLanguageCode()
		{
			return _GetLanguageCode();
		}

		#region Init_WebView

		public override void Init_WebView (string url)
		{
			_InitWebView (url);
		}

		#endregion

		#region Destroy_WebView
		public override void Destroy_WebView (string url)
		{
			_DestroyWebView (url);
		}

		#endregion

		#region Use_WebView_BtnBack
		public override void Use_WebView_BtnBack(string url, bool isUse)
		{
			_WebViewSetEnableBtnBack (url, isUse);
		}

		#endregion

		#region Set_WebView_Margin
		public override void Set_WebView_Margin(string url, int left, int top, int right, int bottom)
		{
			_WebViewSetMargins (url, left, top, right, bottom);
		}

		#endregion

		#region Set_WebView_Visible
		public override void Set_WebView_Visible(string url, bool isVisible)
		{
			_WebViewSetVisible (url, isVisible);
		}

		#endregion

		#region Load_WebView_URL
		public override void Load_WebView_URL(string url, bool viewPort)
		{
			_WebViewLoadURL (url, viewPort);
		}

		#endregion

		#region Load_WebView_IMG_URL
		public override void Load_WebView_IMG_URL(string url, string link)
		{
			_WebViewLoadImgURL (url, link);
		}

		#endregion

		#region On_WebView_BtnBack
		public override void On_WebView_BtnBack(string url)
		{
			_WebViewOnBack(url);
		}

		#endregion

		public override void Set_All_UI_Visible (bool isVisible)
		{
		}

		public override string GetDeviceCode ()
		{
			return _GetDeviceCode ();
		}

		public override string GetDeviceOSversion ()
		{
			return _GetDeviceOSversion ();
		}

		public override void Init_LoadingView ()
		{
			_InitLoadingView ();
		}

		public override void Set_LoadingView_Margin (int left, int top, int right, int bottom)
		{
			 _LoadingViewSetMargins (left, top, right, bottom);
		}

		public override void Change_LoadingView (string url)
		{
			_LoadingViewChange (url);
		}

		public override void Destroy_LoadingView ()
		{
			_DestroyLoadingView ();
		}

		public override void Visible_LoadingView (bool isVisible)
		{
			_LoadingViewSetVisible (isVisible);
		}

		/// <summary>
		/// The item list string goes to native code unchanged, and nothing is returned here.
		/// </summary>
		public override void Request_InApp_Items (string ItemInfoString)
		{
			_GetInAppItems (ItemInfoString);
		}


        /// <summary>
        /// 인앱 구매
        /// </summary>
        public override void Buy_InApp_Item(cShopData shopData, NativeManager.InAppBuyEventDelegate recv, cGroupShopData groupData = null)
        {
            // The callback is stored on NativeManager before the server request, so
            // RecvPkt_GoodsBuy and the restore path can reach it later.
            MonoSingleton<NativeManager, DontDestroyable>.inst.OnInAppBuyRecived = recv;
            
            PKTBillingTransactionRequest msg = new PKTBillingTransactionRequest();
			msg.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			msg.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            msg.CustomGoodsSN = shopData.SN;

            // The group SN is set only when a group is given; otherwise the message keeps its
            // default value.
            if (groupData != null)
            {
                msg.CustomGroupSN = groupData.SN;
            }
            
			msg.MarketType = DataType.eMarketType.AppleStore;
            // The server reply goes to RecvPkt_BillingTransactionRequest, which decides between
            // starting a restore and starting a native buy.
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(msg, RecvPkt_BillingTransactionRequest);
        }

		public override void Request_InApp_Restore (NativeManager.InAppBuyEventDelegate recv)
		{
			MonoSingleton<NativeManager, DontDestroyable>.inst.OnInAppBuyRecived = recv;
			// A restore starts only when the native payload query returns a non-empty string;
			// otherwise the callback is called at once with null.
			if (_GetPayloadDefault("") != string.Empty) {
				_RestoreInApp();
			} else {
				MonoSingleton<NativeManager, DontDestroyable>.inst.OnInAppBuyRecived(null);
			}
		}

        /// <summary>
        /// Hold the product id and the transaction id of the purchase in progress; SendPkt_GoodsBuy
        /// overwrites CrtProductID with the purchase data it receives.
        /// </summary>
        public String CrtProductID;
        public String CrtPayload;

        public override void RecvPkt_BillingTransactionRequest(IPacket pkt_)
        {
            PKTBillingTransactionRequestResult recv_pkt = pkt_ as PKTBillingTransactionRequestResult;
            PKTBillingTransactionRequestResult.eResultCode ResultCode = recv_pkt.ResultCode;
			if (ResultCode == PKTBillingTransactionRequestResult.eResultCode.SUCCEED)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowWaitingPopup(false);
				// If NativeManager already holds a billing transaction id for this product, a
				// restore starts instead of a new purchase, and CrtProductID and CrtPayload keep
				// their earlier values.
				if(MonoSingleton<NativeManager, DontDestroyable>.inst.GetBillingTransactionId(recv_pkt.ProductId).IsNullOrEmptyString() == false)
				{
					_RestoreInApp ();
					return;
				}

                CrtProductID = recv_pkt.ProductId;
                // The server's transaction id is passed to the native buy as its payload.
                CrtPayload = recv_pkt.TransactionId;
                _BuyProductID(CrtProductID, CrtPayload);
			}
			else
			{
				// Any result other than SUCCEED is shown in a one-button popup with its result
				// code, and the stored purchase callback is not called.
				MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup<PKTBillingTransactionRequestResult.eResultCode>(recv_pkt, recv_pkt.ResultCode);
			}
        }

		public override void SendPkt_GoodsBuy(string signature, string purchaseData, string payload)
		{
			PKTCustomGoodsBuy msg = new PKTCustomGoodsBuy();
            msg.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            msg.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            msg.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;

            // The group SN sent with the receipt is always 0, whatever group the billing request
            // used.
            msg.CustomGroupSN = 0;
			// payload becomes the transaction id and signature becomes the market receipt; country
			// and language come from the current plugin's native locale and language calls.
			msg.TransactionId = payload;
			msg.MarketType = DataType.eMarketType.AppleStore;
			msg.MarketReceipt = signature;
            msg.OSType = DataType.eOSType.IOS;
            msg.CountryType = MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.GetLocaleCode();
            msg.LanguageType = MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.GetLanguageCode();
            msg.PlatformType = MonoSingleton<NativeManager, DontDestroyable>.inst.GetPlatformType();

            // CrtProductID is set to the purchase data before sending, so it names the product
            // this receipt belongs to.
            CrtProductID = purchaseData;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(msg, RecvPkt_GoodsBuy);
		}
			
		private void RecvPkt_GoodsBuy(IPacket pkt_)
		{
			PKTCustomGoodsBuyResult recv_pkt = pkt_ as PKTCustomGoodsBuyResult;
			// SUCCEED finishes the native transaction and then reports to the callback;
			// ALREADY_PROVIDED finishes it and returns without reporting; any other result skips
			// finishing and reports the packet to the callback.
			if (recv_pkt.ResultCode == PKTCustomGoodsBuyResult.eResultCode.SUCCEED)
			{
				_FinishTransaction ();
			}
            else if (recv_pkt.ResultCode == PKTCustomGoodsBuyResult.eResultCode.ALREADY_PROVIDED)
            {
                _FinishTransaction();
                return;
            }

			// If no callback is stored on NativeManager, the result is dropped without further
			// action.
			if (MonoSingleton<NativeManager, DontDestroyable>.inst.OnInAppBuyRecived != null)
			{
				MonoSingleton<NativeManager, DontDestroyable>.inst.OnInAppBuyRecived (recv_pkt);
			}
		}
    
		/// <summary>
		/// Returns the token fetched from native code on every call, with nothing cached in this
		/// class.
		/// </summary>
		public string Get_APNS_DEVICE_TOKEN ()
		{
			string apnsToken = _getAPNSDeviceToken ();
			return apnsToken;
		}

    }
}
