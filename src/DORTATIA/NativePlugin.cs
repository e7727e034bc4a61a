/*
 * Provides the platform layer the game calls for native services. BaseNativePlugin declares push,
 * sign-in, leaderboard, web view, loading view and in-app purchase operations. AndroidPlugin
 * forwards them to static methods of one Java class, while EditorPlugin answers with no-ops or
 * fixed values. Void calls go through the private CallFunction, which posts them to the UI thread;
 * value-returning calls and a few void ones call Java directly. An Android purchase runs from
 * Buy_InApp_Item through a server billing request, a Java purchase and SendPkt_GoodsBuy to the
 * server grant and consume, with NativeManager holding the callback and pending ids.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DORTATIA
{
    public class AndroidPlugin : BaseNativePlugin
    {
        private const string PACKAGE_NAME = "com.selronor.projectsplugin.NotificationManager";
        /// <summary>
        /// Created in the constructor and used for every Java call, both directly and through
        /// CallFunction.
        /// </summary>
        private AndroidJavaObject androidObj = null;

        public bool testFlag = false;

        public AndroidPlugin() : base()
        {
            androidObj = new AndroidJavaObject(PACKAGE_NAME);
        }

        public override void Push_RegisterDevice()
        {
            CallFunction("RegisterDevice");
        }

        public override void Push_UnregisterDevice()
        {
            CallFunction("UnregisterDevice");
        }

        /// <summary>
        /// Clears the signed-in flag and stores recv in recvAccountSignIn before the Java call,
        /// which runs later on the UI thread.
        /// </summary>
        public override void Account_SignIn(RecvAccountSignIn recv)
        {
            NativeManager.inst.IsAccountSignIn = false;
            recvAccountSignIn = recv;

            CallFunction("GooglePlus_SingIn");
        }

        public override void Account_SignOut()
        {
            CallFunction("GooglePlue_SingOut");
        }

        /// <summary>
        /// Clears the Java sign-in, then signs out of Facebook and logs out every platform through
        /// NativeManager.
        /// </summary>
        public override void Account_ClearAuth()
        {
            CallFunction("GooglePlus_Clear");
            NativeManager.inst.IsAccountSignIn = false;
            NativeManager.inst.Facebook_SignOut();
            NativeManager.inst.AllPlatformLogout();
        }
        
        /// <summary>
        /// Unlike Account_ClearAuth, this clears only the flag and the Java side and logs out no
        /// other platform.
        /// </summary>
        public void GoogleClear()
        {
            NativeManager.inst.IsAccountSignIn = false;
            CallFunction("GooglePlus_Clear");
        }

        /// <summary>
        /// These call Java directly on the calling thread, without CallFunction's platform check,
        /// UI-thread hop or exception guard.
        /// </summary>
        public override void Open_LeaderBoard()
        {
            androidObj.CallStatic("Play_Open_LeaderBoard");
        }

        public override void Open_Achievements()
        {
            androidObj.CallStatic("Play_Open_Achievements");
        }

        public override bool IsPlatformConnected()
        {
            return androidObj.CallStatic<bool>("IsPlatformConnected");
        }

        public override void Success_Achievement(string achiveId)
        {
            androidObj.CallStatic("Success_Achievement", achiveId);
        }

        public override void Leaderboard_AddScore(string leaderboardId)
        {
            androidObj.CallStatic("LeaderboardAddScore", leaderboardId);
        }

        public override void Restart_Application()
        {
            CallFunction("Restart_Application");
        }

        public override void Quit_Application()
        {
            CallFunction("Quit_Application");
        }

        /// <summary>
        /// Opens the store page through a market URL instead of the Java class.
        /// </summary>
        public override void Goto_Market()
        {
            Application.OpenURL("market://details?id=com.pelvedex.spell9.kr.gl");
        }

        public override void SetDontSleep(GAME_OPTION_DONT_SLEEP flag)
        {
            // The enum is reduced to a bool: ON gives true, and every other value gives false.
            CallFunction("ScreenDontSleep", flag == GAME_OPTION_DONT_SLEEP.ON);
        }

        public override void Vibrate(long time)
        {
            CallFunction("Vibrate", time);
        }

        public override void Ban_Nitght_Push(bool isBan)
        {
            CallFunction("BanNightPush", isBan);
        }

        public override string Get_Phone_Number()
        {
            return androidObj.CallStatic<string>("GetPhoneNumber");
        }

        public override void CopyClipboard(string value)
        {
            CallFunction("CopyClipboard", value);
        }

        public override string Get_AD_ID()
        {
            return androidObj.CallStatic<string>("GetADID");
        }

        public override string GetLocaleCode()
        {
            return androidObj.CallStatic<string>("GetLocaleCode");
        }

        public override string GetLanguageCode()
        {
            return androidObj.CallStatic<string>("GetLanguageCode");
        }

        public override string GetDeviceCode()
        {
            return androidObj.CallStatic<string>("GetBuildModel");
        }

        public override string GetDeviceOSversion()
        {
            return androidObj.CallStatic<string>("GetBuildVersion");
        }

        public bool IsPermissionsGranted()
        {
            return androidObj.CallStatic<bool>("IsPermissionsGranted");
        }

        public void RequestPermission()
        {
            androidObj.CallStatic("RequestPermission");
        }

        /// <summary>
        /// Web view calls identify the view by its url and run on the UI thread through
        /// CallFunction.
        /// </summary>
        public override void Init_WebView(string url)
        {
            CallFunction("InitWebView", url);
        }

        public override void Destroy_WebView(string url)
        {
            CallFunction("DestroyWebView", url);
        }

        public override void Use_WebView_BtnBack(string url, bool isUse)
        {
            CallFunction("WebViewSetEnableBtnBack", url, isUse);
        }

        public override void Set_WebView_Margin(string url, int left, int top, int right, int bottom)
        {
            CallFunction("WebViewSetMargins", url, left, top, right, bottom);
        }

        public override void Set_WebView_Visible(string url, bool isVisible)
        {
            CallFunction("WebViewSetVisibility", url, isVisible);
        }

        public override void Load_WebView_URL(string url, bool viewPort)
        {
            CallFunction("WebViewLoadURL", url);
        }

        public override void Load_WebView_IMG_URL(string url, string link)
        {
            CallFunction("WebViewLoadImgURL", url, link);
        }

        public override void On_WebView_BtnBack(string url)
        {
            CallFunction("WebViewOnBack", url);
        }

        public override void Set_All_UI_Visible(bool isVisible)
        {
            CallFunction("SetAllVisible", isVisible);
        }

        public override void Init_LoadingView()
        {
            CallFunction("LoadingImageInit");
        }

        public override void Set_LoadingView_Margin(int left, int top, int right, int bottom)
        {
            CallFunction("LoadingImageSetMargin", left, top, right, bottom);
        }

        public override void Change_LoadingView(string url)
        {
            CallFunction("LoadingImageChange", url);
        }

        public override void Destroy_LoadingView()
        {
            CallFunction("LoadingImageDestory");
        }

        public override void Visible_LoadingView(bool isVisible)
        {
            CallFunction("LoadingImageVisible", isVisible);
        }

        public override void Request_InApp_Items(string ItemInfoString)
        {
            CallFunction("Request_Game_InApp_Items", ItemInfoString);
        }

        /// <summary>
        /// recv is stored before either branch so the final result can reach it. When NativeManager
        /// holds both a saved product id and a transaction id, the pending purchase is restored and
        /// shopData is not bought. If either id is empty, the server is asked for a billing
        /// transaction for this item, with the group when given, and the reply continues in
        /// RecvPkt_BillingTransactionRequest.
        /// </summary>
        public override void Buy_InApp_Item(cShopData shopData, NativeManager.InAppBuyEventDelegate recv, cGroupShopData groupData = null)
        {
            NativeManager.inst.OnInAppBuyRecived = recv;

            if (!NativeManager.inst.SaveBillingProductId.IsNullOrEmptyString()&&
                !NativeManager.inst.SaveBillingTransactionId.IsNullOrEmptyString())
            {
                CallFunction("Restore_InApp_Item");
            }
            else
            {
                testFlag = false;
                Packet.PKTBillingTransactionRequest pkt = new Packet.PKTBillingTransactionRequest();

                pkt.AccountSN = DataManager.inst.AccountSN;
                pkt.AuthKey = DataManager.inst.AuthKey;
                pkt.CustomGoodsSN = shopData.SN;

                if (groupData != null)
                {
                    pkt.CustomGroupSN = groupData.SN;
                }
                pkt.MarketType = Packet.DataType.eMarketType.GoogleStore;

                NetworkManager.inst.SendPacket(pkt, RecvPkt_BillingTransactionRequest);

            }
        }

        /// <summary>
        /// There are three cases: saved ids restore through Java; no saved ids and a false
        /// "Has_Consume_InApp_Item" answer call recv with null at once; otherwise Java restores the
        /// purchase.
        /// </summary>
        public override void Request_InApp_Restore(NativeManager.InAppBuyEventDelegate recv)
        {
            NativeManager.inst.OnInAppBuyRecived = recv;

            if (!NativeManager.inst.SaveBillingProductId.IsNullOrEmptyString() &&
               !NativeManager.inst.SaveBillingTransactionId.IsNullOrEmptyString())
            {
                CallFunction("Restore_InApp_Item");
            }
            else if (androidObj.CallStatic<bool>("Has_Consume_InApp_Item") != true)
            {
                NativeManager.inst.OnInAppBuyRecived(null);
            }
            else
            {
                CallFunction("Restore_InApp_Item");
            }

        }

        /// <summary>
        /// On SUCCEED the server product id goes to CrtProductID and, with the transaction id as a
        /// string, to Java's Buy_InApp_Item; every other code shows a one-button popup with that
        /// code.
        /// </summary>
        public override void RecvPkt_BillingTransactionRequest(Packet.Base.IPacket pkt_)
        {
            Packet.PKTBillingTransactionRequestResult receivePkt = (Packet.PKTBillingTransactionRequestResult)pkt_;

            switch (receivePkt.ResultCode)
            {
                case Packet.PKTBillingTransactionRequestResult.eResultCode.SUCCEED:
                    {
                        CrtProductID = receivePkt.ProductId;
                        string transactionId = string.Format("{0}", receivePkt.TransactionId);
                        androidObj.CallStatic("Buy_InApp_Item", CrtProductID, transactionId);
                    }

                    break;
                default:
                    UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, receivePkt.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// Stores purchaseData so RecvPkt_GoodsBuy can consume it after the reply; payload goes out
        /// as the transaction id, and locale and language come from NativeManager's current plugin.
        /// </summary>
        public override void SendPkt_GoodsBuy(string signature, string purchaseData, string payload)
        {
            CrtPurchaseData = purchaseData;
            Packet.PKTCustomGoodsBuy pkt = new Packet.PKTCustomGoodsBuy();

            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;
            pkt.CharacterSN = DataManager.inst.CharacterSN;
            pkt.TransactionId = payload;
            pkt.MarketType = Packet.DataType.eMarketType.GoogleStore;
            pkt.MarketReceipt = signature;
            pkt.MarketPurchaseData = purchaseData;
            pkt.OSType = Packet.DataType.eOSType.Android;
            pkt.CountryType = NativeManager.inst.plugin.GetLocaleCode();
            pkt.LanguageType = NativeManager.inst.plugin.GetLanguageCode();
            pkt.PlatformType = NativeManager.inst.GetPlatformType();

            NetworkManager.inst.SendPacket(pkt, RecvPkt_GoodsBuy);
        }

        /// <summary>
        /// SUCCEED and ALREADY_PROVIDED both clear the saved ids and consume the stored purchase.
        /// ALREADY_PROVIDED then returns without notifying anyone, while SUCCEED and every failure
        /// code fall through to the restore step.
        /// </summary>
        private void RecvPkt_GoodsBuy(Packet.Base.IPacket pkt_)
        {
            Packet.PKTCustomGoodsBuyResult receivePkt = (Packet.PKTCustomGoodsBuyResult)pkt_;

            if (receivePkt.ResultCode == Packet.PKTCustomGoodsBuyResult.eResultCode.SUCCEED)
            {
                NativeManager.inst.SaveBillingProductId = string.Empty;
                NativeManager.inst.SaveBillingTransactionId = string.Empty;
                androidObj.CallStatic("Consume_InApp_Item", CrtPurchaseData);
            }
            else if (receivePkt.ResultCode == Packet.PKTCustomGoodsBuyResult.eResultCode.ALREADY_PROVIDED)
            {
                NativeManager.inst.SaveBillingProductId = string.Empty;
                NativeManager.inst.SaveBillingTransactionId = string.Empty;
                androidObj.CallStatic("Consume_InApp_Item", CrtPurchaseData);
                return;
            }

            //복원하기용
            //복원으로 여러개를 불러와서 순차적으로 깨낼경우 index == 0일때까지는 invoke하지 않음
            //index !=0 일때는 일단 TryRestore하여 다시 진입한다
            if (NativeManager.inst.restoreItem.Count == 0)
            {
                if (NativeManager.inst.OnInAppBuyRecived != null)
                {
                    // The callback gets the raw reply, so it reads the result code itself.
                    NativeManager.inst.OnInAppBuyRecived(pkt_);
                }
            }
            else
            {
                // Restore items are still queued, so the next restore starts instead of reporting
                // a result.
                NativeManager.inst.TryRestore();
            }
        }


        public string GetXignCodeCookie(string seed)
        {
            return androidObj.CallStatic<string>("GetXignCodeCookie", seed);
        }

        /// <summary>
        /// Does nothing off Android and posts the static call to the UI thread. It swallows setup
        /// exceptions only, because the Java call itself runs later and its outcome is not
        /// returned.
        /// </summary>
        private void CallFunction(string methodName, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }
                
                try
                {
                    AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                    currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                    {
                        androidObj.CallStatic(methodName, args);
                    }
                    ));
                }
                catch (Exception)
                {
                }
        }
    }

    /// <summary>
    /// Shared state for every platform plugin: push id, account id and token, and the Crt fields
    /// that carry a purchase between request and server reply.
    /// </summary>
    public abstract class BaseNativePlugin
    {
        public delegate void RecvAccountSignIn(bool success);

        protected string _strPushId = string.Empty;
        public string _strAccountID = string.Empty;
        public string _strAccountToken = string.Empty;

        /// <summary>
        /// AndroidPlugin sets CrtProductID from the billing reply and CrtPurchaseData before the
        /// goods-buy request, then reads CrtPurchaseData to consume; a purchase started before a
        /// reply arrives overwrites them.
        /// </summary>
        public string CrtProductID;
        public string CrtPayload;
        public string CrtPurchaseData;

        protected BaseNativePlugin()
        {

        }

        public void SetPushId(string id)
        {
            _strPushId = id;
        }

        public string GetPushId()
        {
            return _strPushId;
        }

        /// <summary>
        /// With Facebook as the platform the id comes from the Facebook SDK and _strAccountID is
        /// ignored; otherwise the stored value is returned, which stays empty until SetAccountId.
        /// </summary>
        public string GetAccountId()
        {
            if (NativeManager.inst.GetPlatformType() == Packet.DataType.ePlatformType.Facebook)
            {
                return FB.UserId;
            }

            return _strAccountID;
        }

        /// <summary>
        /// Same rule as GetAccountId, using the Facebook access token instead of _strAccountToken.
        /// </summary>
        public string GetAccountToken()
        {
            if (NativeManager.inst.GetPlatformType() == Packet.DataType.ePlatformType.Facebook)
            {
                return FB.AccessToken;
            }

            return _strAccountToken;
        }

        /// <summary>
        /// Returns the value just stored, so the call can be used inline.
        /// </summary>
        public string SetAccountId(string accountID)
        {
            return _strAccountID = accountID;
        }

        /// <summary>
        /// AndroidPlugin.Account_SignIn sets this, and EditorPlugin leaves it unchanged.
        /// </summary>
        public BaseNativePlugin.RecvAccountSignIn recvAccountSignIn;

        #region PushNotify

        public abstract void Push_RegisterDevice();

        public abstract void Push_UnregisterDevice();

        #endregion

        #region Account

        public abstract void Account_SignIn(RecvAccountSignIn recv);

        public abstract void Account_SignOut();

        public abstract void Account_ClearAuth();

        #endregion

        #region PlatformService

        public abstract void Open_LeaderBoard();
        public abstract void Open_Achievements();

        public abstract bool IsPlatformConnected();
        public abstract void Success_Achievement(string achiveId);
        public abstract void Leaderboard_AddScore(string leaderboardId);       

        #endregion

        public abstract void Restart_Application();

        public abstract void Quit_Application();

        public abstract void Goto_Market();

        public abstract void Vibrate(long time);

        public abstract void Ban_Nitght_Push(bool isBan);

        public abstract string Get_Phone_Number();

        public abstract void CopyClipboard(string value);

        public abstract string Get_AD_ID();

        public abstract string GetLocaleCode();

        public abstract string GetLanguageCode();

        public abstract string GetDeviceCode();

        public abstract string GetDeviceOSversion();

        public abstract void SetDontSleep(GAME_OPTION_DONT_SLEEP flag);

        public abstract void Init_WebView(string url);

        public abstract void Destroy_WebView(string url);

        public abstract void Use_WebView_BtnBack(string url, bool isUse);

        public abstract void Set_WebView_Margin(string url, int left, int top, int right, int bottom);

        public abstract void Set_WebView_Visible(string url, bool isVisible);

        public abstract void Load_WebView_URL(string url, bool viewPort);

        public abstract void Load_WebView_IMG_URL(string url, string link);

        public abstract void On_WebView_BtnBack(string url);

        public abstract void Set_All_UI_Visible(bool isVisible);

        public abstract void Init_LoadingView();

        public abstract void Set_LoadingView_Margin(int left, int top, int right, int bottom);

        public abstract void Change_LoadingView(string url);

        public abstract void Destroy_LoadingView();

        public abstract void Visible_LoadingView(bool isVisible);

        public abstract void Request_InApp_Items(string ItemInfoString);

        public abstract void Request_InApp_Restore(NativeManager.InAppBuyEventDelegate recv);
        
        public abstract void Buy_InApp_Item(cShopData shopIndex, NativeManager.InAppBuyEventDelegate recv, cGroupShopData groupData=null);
        
        public abstract void RecvPkt_BillingTransactionRequest(Packet.Base.IPacket pkt_);

        public abstract void SendPkt_GoodsBuy(string signature, string purchaseData, string payload);
    }

    /// <summary>
    /// Non-Android implementation: actions do nothing, queries return false, empty strings or
    /// "Unity", and only the restore request calls back.
    /// </summary>
    public class EditorPlugin : BaseNativePlugin
    {
        public EditorPlugin() : base()
        {
            
        }

        #region PushNotify

        public override void Push_RegisterDevice()
        {
        }

        public override void Push_UnregisterDevice()
        {
        }

        #endregion

        #region Account
        public override void Account_SignIn(RecvAccountSignIn recv)
        {
        }

        public override void Account_SignOut()
        {
        }

        public override void Account_ClearAuth()
        {
        }

        #endregion

        #region PlatformService
        public override void Open_LeaderBoard()
        {
        }
        public override void Open_Achievements()
        {
        }

        public override bool IsPlatformConnected()
        {
            return false;
        }

        public override void Success_Achievement(string achiveId)
        {
        }

        public override void Leaderboard_AddScore(string leaderboardId)
        {
        }

        #endregion

        public override void Restart_Application()
        {
        }

        public override void Quit_Application()
        {

        }

        public override void Goto_Market()
        {
        }

        public override void SetDontSleep(GAME_OPTION_DONT_SLEEP flag)
        {
        }

        public override void Vibrate(long time)
        {
        }

        public override void Ban_Nitght_Push(bool isBan)
        {
        }

        public override string Get_Phone_Number()
        {
            return string.Empty;
        }

        public override void CopyClipboard(string value)
        {
        }


        public override string Get_AD_ID()
        {
            return string.Empty;
        }


        public override string GetLocaleCode()
        {
            return string.Empty;
        }


        public override string GetLanguageCode()
        {
            return string.Empty;
        }

        public override string GetDeviceCode()
        {
            return "Unity";
        }

        public override string GetDeviceOSversion()
        {
            return "Unity";
        }


        

        public override void Init_WebView(string url)
        {
        }

        public override void Destroy_WebView(string url)
        {
        }

        public override void Use_WebView_BtnBack(string url, bool isUse)
        {
        }

        public override void Set_WebView_Margin(string url, int left, int top, int right, int bottom)
        {
        }

        public override void Set_WebView_Visible(string url, bool isVisible)
        {
        }

        public override void Load_WebView_URL(string url, bool viewPort)
        {
        }

        public override void Load_WebView_IMG_URL(string url, string link)
        {
        }

        public override void On_WebView_BtnBack(string url)
        {
        }

        public override void Set_All_UI_Visible(bool isVisible)
        {
        }

        public override void Init_LoadingView()
        {
        }

        public override void Set_LoadingView_Margin(int left, int top, int right, int bottom)
        {
        }

        public override void Change_LoadingView(string url)
        {
        }

        public override void Destroy_LoadingView()
        {
        }

        public override void Visible_LoadingView(bool isVisible)
        {
        }

        public override void Request_InApp_Items(string ItemInfoString)
        {
        }

        /// <summary>
        /// recv is never called, so a purchase started here reports no result.
        /// </summary>
        public override void Buy_InApp_Item(cShopData shopData, NativeManager.InAppBuyEventDelegate recv, cGroupShopData groupData = null)
        {
        }

        public override void Request_InApp_Restore(NativeManager.InAppBuyEventDelegate recv)
        {
            // Reports at once with a null packet, the same value AndroidPlugin passes when nothing
            // is waiting to restore.
            recv(null);
        }

        public override void RecvPkt_BillingTransactionRequest(Packet.Base.IPacket pkt_)
        {
        }

        public override void SendPkt_GoodsBuy(string signature, string purchaseData, string payload)
        {
        }
    }
}
