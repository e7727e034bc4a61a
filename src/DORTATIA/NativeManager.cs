/*
 * Bridges the native plugin, the Facebook SDK and the game server for sign-in, achievements,
 * purchases, push registration and account linking. Plugin results arrive as single strings with
 * fields split on '|', and each handler parses them by index and passes them on to the plugin, UI
 * or network layer. Platform account IDs live in ObscuredPrefs under the key of the enum name plus
 * "id", and every reader and writer here shares those entries. Initialize must run first because
 * it creates the plugin that almost every other method calls. Linking keeps the requested platform
 * in a field between sending the request and handling the reply.
 */
using UnityEngine;
using System;
using Packet;
using DataType = Packet.DataType;
using Packet.Base;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Facebook;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
	/// <summary>
	/// The class reaches its own instance through NativeManager.inst. String handlers index the
	/// split fields without checking their count, so a string with too few fields throws
	/// IndexOutOfRangeException.
	/// </summary>
	public class NativeManager : MonoManager<NativeManager, DontDestroyable>
	{
		/// <summary>
		/// These IDs go to plugin.Success_Achievement, and SuccessAchievement also uses each one as
		/// an ObscuredPrefs key for a per-device counter.
		/// </summary>
		public struct AchievementID
		{
			public static readonly string CharLV_10 = "CgkI0u-V3owUEAIQAQ";
			public static readonly string CharLV_20 = "CgkI0u-V3owUEAIQAg";
			public static readonly string CharLV_30 = "CgkI0u-V3owUEAIQAw";
			public static readonly string CharLV_40 = "CgkI0u-V3owUEAIQBA";
			public static readonly string CharLV_50 = "CgkI0u-V3owUEAIQBQ";
			public static readonly string CharLV_60 = "CgkI0u-V3owUEAIQBg";
			public static readonly string CharLV_70 = "CgkI0u-V3owUEAIQBw";
			public static readonly string CharLV_80 = "CgkI0u-V3owUEAIQCA";
			public static readonly string Skill_Reinforce = "CgkI0u-V3owUEAIQCQ";
			public static readonly string Skill_Synthesis = "CgkI0u-V3owUEAIQCg";
			public static readonly string Skill_Evolution = "CgkI0u-V3owUEAIQCw";
			public static readonly string Skill_Transcendence = "CgkI0u-V3owUEAIQDA";
			public static readonly string Item_Reinforce = "CgkI0u-V3owUEAIQDQ";
			public static readonly string Item_Promotion = "CgkI0u-V3owUEAIQDg";
			public static readonly string Arena_Win = "CgkI0u-V3owUEAIQDw";
			public static readonly string Arena_Win_10 = "CgkI0u-V3owUEAIQEA";
			public static readonly string Boss_Dungeon = "CgkI0u-V3owUEAIQEQ";
			public static readonly string Collect_Dungeon = "CgkI0u-V3owUEAIQEg";
			public static readonly string Frient_Use_10 = "CgkI0u-V3owUEAIQEw";
		}

		public struct LeaderboardID
		{
			public static readonly string Stage_Clear = "CgkI0u-V3owUEAIQFA";
			public static readonly string Dungeon_Clear = "CgkI0u-V3owUEAIQFQ";
			public static readonly string Arena_Clear = "CgkI0u-V3owUEAIQFg";
		}

		/// <summary>
		/// Null until Initialize assigns an AndroidPlugin, so any plugin call made earlier throws
		/// NullReferenceException.
		/// </summary>
		public BaseNativePlugin plugin;
		/// <summary>
		/// Set on the first SIGN_IN result so plugin.recvAccountSignIn(true) fires once per
		/// sign-in. SIGN_OUT and LeaderBoardOut clear it.
		/// </summary>
		public bool IsAccountSignIn = false;

		// 푸시등록 이벤트.
		public delegate void EventDelegate(string s);
		/// <summary>
		/// Each push handler stores the ID on the plugin first and only then calls its delegate, if
		/// one is set.
		/// </summary>
		public EventDelegate OnPushRegisterationRecived = null;
		public EventDelegate OnPushRegistrationFailed = null;
		public EventDelegate OnPushUnregistDevice = null;
		public EventDelegate OnGetPushRegisterID = null;

		/// <summary>
		/// OnInAppBuyRecived is called with a null packet when a restore string is empty, and after
		/// the purchase-failure popup is closed.
		/// </summary>
		public delegate void InAppBuyEventDelegate(IPacket pkt_);

		// facebook 로그인
		public RecvFacebookSignIn recvFacebookSignIn = null;
		public delegate void RecvFacebookSignIn(bool success);

		// 상품 구입 
		public InAppBuyEventDelegate OnInAppBuyRecived = null;

		// game center 인증.
		public GameCenterAuth auth;

		/// <summary>
		/// Each assignment writes and saves at once, so the value survives a crash right after
		/// ResultSignature. Reads return an empty string when nothing is stored.
		/// </summary>
		public string SaveBillingTransactionId { 
			get { return ObscuredPrefs.GetString( BILLING_TRANSACTION_ID, string.Empty ); }
			set { ObscuredPrefs.SetString( BILLING_TRANSACTION_ID, value ); ObscuredPrefs.Save(); }
		}

		public string SaveBillingProductId { 
			get { return ObscuredPrefs.GetString( BILLING_PRODUCT_ID, string.Empty ); }
			set { ObscuredPrefs.SetString( BILLING_PRODUCT_ID, value ); ObscuredPrefs.Save(); }
		}

		/// <summary>
		/// A FIFO queue: ResultRestore appends to the end and TryRestore takes from the front.
		/// Initialize replaces it with an empty list.
		/// </summary>
		public List<RestoreItem> restoreItem = new List<RestoreItem>();

		public UIPopup_AndroidPermission PopupAndroidPermission = null;

		//////////////////////////////////////////////////////////////////////////////////
		//	업적
		//////////////////////////////////////////////////////////////////////////////////
		public readonly static string BILLING_TRANSACTION_ID	= "BillingTransactionId";
		public readonly static string BILLING_PRODUCT_ID		= "BillingProductId";

		/// <summary>
		/// Frient_Use_10 counts calls and reports only from the tenth on, with the count capped at
		/// 10. For example, a stored 8 becomes 9 and nothing is reported, then the next call stores
		/// 10 and reports. Every other ID is reported on each call and its stored value is set to
		/// 1.
		/// </summary>
		public void SuccessAchievement(string achieve)
		{
			int value = ObscuredPrefs.GetInt( achieve, 0 ) + 1;

			if (AchievementID.Frient_Use_10.Equals(achieve))
			{
				if (value >= 10)
				{
					value = 10;
					plugin.Success_Achievement(achieve);
				}
			}
			else
			{
				if (value >= 0)
				{
					value = 1;
					plugin.Success_Achievement(achieve);
				}
			}
			ObscuredPrefs.SetInt( achieve, value );
			ObscuredPrefs.Save();
		}

		/// <summary>
		/// Only a win reports the achievement. A loss changes nothing.
		/// </summary>
		public void ArenaChallenge(bool isWin)
		{
			if (isWin)
			{
				plugin.Success_Achievement(AchievementID.Arena_Win);
			}
		}
		public void Arena10Win()
		{
			plugin.Success_Achievement(AchievementID.Arena_Win_10);
		}

		/// <summary>
		/// The first-time tracking branches are joined by else-if, so at most one fires per call.
		/// At level 25 with neither flag set, only the level-10 events fire now and the level-20
		/// ones wait for the next call. The achievement checks below are independent: level 35
		/// reports 10, 20 and 30, again on every call.
		/// </summary>
		public void CheckLevelAchievement()
		{
			int level = DataManager.inst.CharacterLevel;
			if (level >= 10 && !ObscuredPrefs.GetBool( IGAWorksManager.FIRSTTIME_LV10_ACHIEVED, false ))
			{
				IGAWorksManager.inst.FirstTimeExperience(IGAWorksManager.FIRSTTIME_LV10_ACHIEVED);
				IGAWorksManager.inst.Retention(IGAWorksManager.RETENTION_LV10_ACHIEVED);
				ObscuredPrefs.SetBool( IGAWorksManager.FIRSTTIME_LV10_ACHIEVED, true );
				ObscuredPrefs.Save();
			}
			else if (level >= 20 && !ObscuredPrefs.GetBool( IGAWorksManager.FIRSTTIME_LV20_ACHIEVED, false ))
			{
				IGAWorksManager.inst.FirstTimeExperience(IGAWorksManager.FIRSTTIME_LV20_ACHIEVED);
				IGAWorksManager.inst.Retention(IGAWorksManager.FIRSTTIME_LV20_ACHIEVED);
				ObscuredPrefs.SetBool( IGAWorksManager.FIRSTTIME_LV20_ACHIEVED, true );
				ObscuredPrefs.Save();
			}

			if (level >= 10)
			{
				SuccessAchievement(AchievementID.CharLV_10);
			}
			if (level >= 20)
			{
				SuccessAchievement(AchievementID.CharLV_20);
			}
			if (level >= 30)
			{
				SuccessAchievement(AchievementID.CharLV_30);
			}
			if (level >= 40)
			{
				SuccessAchievement(AchievementID.CharLV_40);
			}
			if (level >= 50)
			{
				SuccessAchievement(AchievementID.CharLV_50);
			}
			if (level >= 60)
			{
				SuccessAchievement(AchievementID.CharLV_60);
			}
			if (level >= 70)
			{
				SuccessAchievement(AchievementID.CharLV_70);
			}
			if (level >= 80)
			{
				SuccessAchievement(AchievementID.CharLV_80);
			}
		}

        /// <summary>
        /// If the SDK is not yet initialized, FB.Init runs and FBInitCallback activates the app
        /// when it finishes. Otherwise the app is activated right away. The plugin is created last.
        /// </summary>
        public override void Initialize()
        {
			auth = new GameCenterAuth();
			restoreItem = new List<RestoreItem>();

			if (!FB.IsInitialized) {
				FB.Init(FBInitCallback);
			}
			else
				FB.ActivateApp();

			plugin = new AndroidPlugin();
		}

		public override void Terminate() {}

		/// <summary>
		/// Reads a per-product key made of the base name followed by productID. For example,
		/// "gem_100" reads "BillingTransactionIdgem_100". Returns empty when nothing is stored.
		/// </summary>
		public string GetBillingTransactionId(string productID)
		{
			return ObscuredPrefs.GetString(BILLING_TRANSACTION_ID + productID, string.Empty);
		}

		/// <summary>
		/// Clears all four stored platform IDs and saves once. The plugin and the Facebook session
		/// are not touched.
		/// </summary>
		public void AllPlatformLogout()
		{
			ObscuredPrefs.SetString(DataType.ePlatformType.GooglePlus.ToString() + "id", string.Empty);
			ObscuredPrefs.SetString(DataType.ePlatformType.GameCenter.ToString() + "id", string.Empty);
			ObscuredPrefs.SetString(DataType.ePlatformType.Facebook.ToString() + "id", string.Empty);
			ObscuredPrefs.SetString(DataType.ePlatformType.Guest.ToString() + "id", string.Empty);
			ObscuredPrefs.Save();
		}

		/// <summary>
		/// Acts only in the lobby scene. In any other scene the sign-in flag and the stored ID stay
		/// as they are.
		/// </summary>
		public void LeaderBoardOut()
		{
			if (SceneManager.inst.CurSceneName == SceneManager.inst.GetSceneName(eSceneType.Lobby))
			{
				this.IsAccountSignIn = false;
				UIManager.inst.CanvasLobby.PanelLobbyMain.GooglePlayLogout();
				SetPlatformID(DataType.ePlatformType.GooglePlus, string.Empty);
			}
		}

		/// <summary>
		/// The key is the enum name plus "id", so GooglePlus maps to "GooglePlusid". GetPlatformID
		/// and AllPlatformLogout build the same keys.
		/// </summary>
		public void SetPlatformID(DataType.ePlatformType type, string id)
		{
			ObscuredPrefs.SetString(type.ToString() + "id", id);
			ObscuredPrefs.Save();
		}
		public string GetPlatformID(DataType.ePlatformType type)
		{
			return ObscuredPrefs.GetString(type.ToString() + "id", string.Empty);
		}
		/// <summary>
		/// True when a GooglePlus or Facebook ID is stored. GameCenter and Guest IDs are not
		/// checked.
		/// </summary>
		public bool IsPlatformAllID()
		{
			bool ret = false;
			
			if (!string.Equals(string.Empty, GetPlatformID(DataType.ePlatformType.GooglePlus)))
			{
				return true;
			}
			if (!string.Equals(string.Empty, GetPlatformID(DataType.ePlatformType.Facebook)))
			{
				return true;
			}

			return ret;
		}
		/// <summary>
		/// GooglePlus wins when both IDs are stored. With neither stored, the result is Guest.
		/// </summary>
		public DataType.ePlatformType GetPlatformType()
		{
			if (!string.Equals(string.Empty, GetPlatformID(DataType.ePlatformType.GooglePlus)))
			{
				return DataType.ePlatformType.GooglePlus;
			}
			if (!string.Equals(string.Empty, GetPlatformID(DataType.ePlatformType.Facebook)))
			{
				return DataType.ePlatformType.Facebook;
			}
			return DataType.ePlatformType.Guest;
		}

		/// <summary>
		/// The string "1" counts as granted and anything else as denied. PopupAndroidPermission
		/// must be assigned before this arrives.
		/// </summary>
		public void RecvPermissionCheck(string permission)
		{
			PopupAndroidPermission.RecvPermissionCheck(permission.Equals("1"));
		}

		// 응답결과 (플러스용도로 만든듯)
		public void RecieveResultSignin(string resultString)
		{
			// Expected form is "type|accountId|token", where the type is an integer cast to
			// SIGN_TYPE. Types other than SIGN_IN and SIGN_OUT fall through the switch, and
			// nothing happens.
			string[] seperatorResult = resultString.Split('|');
			SIGN_TYPE eSignType = (SIGN_TYPE)Convert.ToInt32(seperatorResult[0]);
			switch (eSignType)
			{
				case SIGN_TYPE.SIGN_IN:
					{
						plugin._strAccountID = seperatorResult[1];
						plugin._strAccountToken = seperatorResult[2];

						// The account ID is also saved as the stored GooglePlus ID, so
						// GetPlatformType reports GooglePlus from now on.
						NativeManager.inst.SetPlatformID(DataType.ePlatformType.GooglePlus, seperatorResult[1]);
						if (this.IsAccountSignIn == false)
						{
							plugin.recvAccountSignIn(true);
							this.IsAccountSignIn = true;
						}
					}
					break;
				case SIGN_TYPE.SIGN_OUT:
					{
						plugin._strAccountID = string.Empty;
						plugin._strAccountToken = string.Empty;
						this.IsAccountSignIn = false;
					}
					break;
			}
		}

		/// <summary>
		/// Reports failure without changing IsAccountSignIn.
		/// </summary>
		public void RecieveResultSigninFail()
		{
			plugin.recvAccountSignIn(false);
		}

		// 현재 게임센터 로그인상태
		public void RecieveAccountIsConnected(string Values)
		{

		}

		//결제 진행 허락
		public void ResultSignature(string signature)
		{
			// The three fields go to SendPkt_GoodsBuy in their received order. The product ID is
			// then read from plugin.CrtProductID, and the third field is saved as the transaction
			// ID.
			string[] priceString = signature.Split('|');
			plugin.SendPkt_GoodsBuy(priceString[0], priceString[1], priceString[2]);
			SaveBillingProductId = plugin.CrtProductID;
			SaveBillingTransactionId = priceString[2];
		}

		// 복원된 아이템 ID.
		public void ResultRestore(string signature)
		{
			((AndroidPlugin)plugin).testFlag = true;
			// An empty result skips parsing: the buy handler gets null and the queue is left as it
			// is.
			if ( Extension.IsNullOrEmptyString(signature) )
			{
				OnInAppBuyRecived(null);
				return;
			}
			// Records are separated by '#' and fields by '|', in the order
			// signature|purchaseData|payload. For example, "s1|d1|p1#s2|d2|p2" queues two items
			// behind any still waiting.
			string[] seperatorId = signature.Split('#');
			for (int i=0; i < seperatorId.Length; i++)
			{
				string[] seperator = seperatorId[i].Split('|');
				RestoreItem item = new RestoreItem();
				item.signature = seperator[0];
				item.purchaseData = seperator[1];
				item.payload = seperator[2];
				restoreItem.Add(item);
			}

			if (seperatorId.Length == 0)
			{
				NativeManager.inst.SaveBillingProductId = string.Empty;
				NativeManager.inst.SaveBillingTransactionId = string.Empty;
			}

			// 리스토어 복원.
			TryRestore();
		}

		// 구매로그 전송 (기종이 달라서 액티비티에서 호출 못함.)
		public void SendPurchaseLog(string data)
		{
			// Fields are price|amount|currency. The second field is divided by 1,000,000, so
			// "990000" becomes 0.99 and is passed with the first and third fields.
			string[] seperator = data.Split('|');
			string price = seperator[0];
			string transAmount = seperator[1];
			string currencyCode = seperator[2];

			float value = float.Parse(seperator[1]) / 1000000f;
			IGAWorksManager.inst.BuyTracking(price, value, currencyCode);
		}

		// 복원된 아이템들
		public void TryRestore()
		{
			// Each call sends at most the front item and removes it, so draining the queue takes
			// one call per item. An empty queue does nothing.
			if (restoreItem.Count > 0)
			{
				plugin.SendPkt_GoodsBuy(restoreItem[0].signature, restoreItem[0].purchaseData, restoreItem[0].payload);
				restoreItem.RemoveAt(0);
			}
		}

		public void Success_BuyItem(string payload)
		{
		}

		// Android 전용.
		public void Fail_BuyItem(string err)
		{
			// Hides the waiting popup before showing the failure message. The buy handler, if set,
			// gets null only after the popup's button is pressed.
			UIManager.inst.CurCanvas.HideWaitingPopup(false);
			UIManager.inst.CurCanvas.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20955), null, null, () =>
			{
				if ( NativeManager.inst.OnInAppBuyRecived != null ) NativeManager.inst.OnInAppBuyRecived(null);
			});
		}

		public void Recieve_PauseTime(string Result)
		{
			// Result must be an integer string, or Convert.ToInt32 throws. The connection
			// coroutine starts only when IsUDWConnect is true.
			int resultTime = Convert.ToInt32(Result);

			if (GameMain.inst.IsUDWConnect)
				StartCoroutine(GameMain.inst.FirstConnection_UDW());
		}

		//WebView에서 뒤로가기 버튼을 눌렀을때            
		public void WebView_ActiveBackBtn(string isActive)
		{
			// "1" enables the back button and any other string disables it.
			WebViewManager.inst.ActiveBtnBack(isActive.Equals("1"));
		}

		// 푸시 등록 메세지 수신
		public void Push_onRegisterationRecived(string regId)
		{
			plugin.SetPushId(regId);

			if (OnPushRegisterationRecived != null)
				OnPushRegisterationRecived(regId);
		}

		// 푸시 등록 실패.
		public void Push_onRegistrationFailed(string msg)
		{
			// An empty string clears the plugin's push ID before failure subscribers are told.
			NativeManager.inst.plugin.SetPushId(String.Empty);

			if (OnPushRegistrationFailed != null)
				OnPushRegistrationFailed(msg);
		}

		// 푸시 해지 수신.
		public void Push_onUnregistDevice(string msg)
		{
			plugin.SetPushId(String.Empty);

			if (OnPushUnregistDevice != null)
				OnPushUnregistDevice(msg);
		}

		// GMP Id 얻기.
		public void Push_onGetRegisterID(string msg)
		{
			plugin.SetPushId(msg);

			if (OnGetPushRegisterID != null)
				OnGetPushRegisterID(msg);
		}


		#region - Ecosystem -
		/// <summary>
		/// Runs when FB.Init completes and activates the app, as Initialize does when the SDK was
		/// already initialized.
		/// </summary>
		private void FBInitCallback()
		{
			FB.ActivateApp();
		}

		/// <summary>
		/// Ignores result and checks FB.IsLoggedIn instead. On success it stores FB.UserId before
		/// calling recvFacebookSignIn, which Facebook_SignIn must have set.
		/// </summary>
		private void AuthCallback(FBResult result)
		{
			if ( FB.IsLoggedIn )
			{
				SetPlatformID(DataType.ePlatformType.Facebook, FB.UserId);
				
				recvFacebookSignIn(true);
			}
			else
			{
				recvFacebookSignIn(false);
			}
		}

		/// <summary>
		/// When already logged in with a stored Facebook ID, login is skipped and the "me" request
		/// goes straight to AuthCallback. Otherwise it logs in with public_profile and
		/// FBLoginCallback continues the chain.
		/// </summary>
		public void Facebook_SignIn(RecvFacebookSignIn recv)
		{
			recvFacebookSignIn = recv;

			if (FB.IsLoggedIn && !GetPlatformID(DataType.ePlatformType.Facebook).Equals(string.Empty))
			{
				FB.API("me", Facebook.HttpMethod.POST, AuthCallback);
			}
			else
			{
				FB.Login("public_profile", FBLoginCallback);
			}
		}

		private void FBLoginCallback(FBResult result)
		{
			if ( FB.IsLoggedIn )
			{
				FB.API("me", Facebook.HttpMethod.POST, AuthCallback);
			}
			else
			{
				recvFacebookSignIn(false);
			}
		}

		/// <summary>
		/// A locally stored Facebook ID is checked first. If there is none, the account's
		/// linked-platform list from DataManager decides.
		/// </summary>
		public bool IsFacebookConnected()
		{
			bool ret = !string.Equals(string.Empty, GetPlatformID(DataType.ePlatformType.Facebook));
			if (!ret)
			{
				ret = DataManager.inst.LinkedPlatformList.Contains(DataType.ePlatformType.Facebook);
			}
			return ret;
		}

		/// <summary>
		/// The stored ID is cleared even when no session was logged in.
		/// </summary>
		public void Facebook_SignOut()
		{
			if (FB.IsLoggedIn)
			{
				FB.Logout();
			}
			SetPlatformID(DataType.ePlatformType.Facebook, string.Empty);
		}
		#endregion


		#region Platform Connect
		public delegate void SuccessLinkDelegate();
		public SuccessLinkDelegate OnSuccessLink = null;

		/// <summary>
		/// Handler for the cancel button of the load-existing-account popup. It undoes the local
		/// login for the platform held in eConnectPlatform.
		/// </summary>
		private void OnLoadCancel()
		{
			if (eConnectPlatform == DataType.ePlatformType.Facebook)
			{
				NativeManager.inst.Facebook_SignOut();
			}
			else if (eConnectPlatform == DataType.ePlatformType.GooglePlus)
			{
				NativeManager.inst.SetPlatformID(DataType.ePlatformType.GooglePlus, string.Empty);
				((AndroidPlugin)NativeManager.inst.plugin).GoogleClear();
			}
			else if (eConnectPlatform == DataType.ePlatformType.GameCenter)
			{
				NativeManager.inst.SetPlatformID(DataType.ePlatformType.GameCenter, string.Empty);
			}
		}

		/// <summary>
		/// Makes Facebook the only stored ID, then restarts the scene once the popup closes.
		/// LoadPlatformNative does the same with the plugin account ID stored as GooglePlus,
		/// clearing Facebook and Guest.
		/// </summary>
		private void LoadPlatformFacebook()
		{
			NativeManager.inst.SetPlatformID(DataType.ePlatformType.Facebook, FB.UserId);
			NativeManager.inst.SetPlatformID(DataType.ePlatformType.GameCenter, string.Empty);
			NativeManager.inst.SetPlatformID(DataType.ePlatformType.GooglePlus, string.Empty);
			NativeManager.inst.SetPlatformID(DataType.ePlatformType.Guest, string.Empty);

			UIManager.inst.CurCanvas.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20960), null, null, SceneManager.inst.Restart);
		}

		private void LoadPlatformNative()
		{
			NativeManager.inst.SetPlatformID(DataType.ePlatformType.GooglePlus, NativeManager.inst.plugin._strAccountID);
			NativeManager.inst.SetPlatformID(DataType.ePlatformType.Facebook, string.Empty);
			NativeManager.inst.SetPlatformID(DataType.ePlatformType.Guest, string.Empty);

			UIManager.inst.CurCanvas.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20960), null, null, SceneManager.inst.Restart);
		}

		/// <summary>
		/// Shared between the send and the reply handler. A second link request before the reply
		/// arrives overwrites it, and the first reply is then handled as the second platform.
		/// </summary>
		DataType.ePlatformType eConnectPlatform = DataType.ePlatformType.Facebook;
		/// <summary>
		/// Facebook takes its ID and token from the FB session. GameCenter and GooglePlus take the
		/// stored ID and the plugin token. Any other type sends only AccountSN and AuthKey.
		/// </summary>
		public void SendPkt_PlatformLinking(DataType.ePlatformType platformType, SuccessLinkDelegate act_)
		{
			OnSuccessLink = act_;
			eConnectPlatform = platformType;
			PKTPlatformLinking sendPkt = new PKTPlatformLinking();
			sendPkt.AccountSN     = DataManager.inst.AccountSN;
			sendPkt.AuthKey       = DataManager.inst.AuthKey;
			if (platformType == DataType.ePlatformType.Facebook)
			{
				sendPkt.PlatformType  = DataType.ePlatformType.Facebook;
				sendPkt.AccountId     = FB.UserId;
				sendPkt.AccessToken  = FB.AccessToken;
			}
			else if (platformType == DataType.ePlatformType.GameCenter)
			{
				sendPkt.PlatformType  = DataType.ePlatformType.GameCenter;
				sendPkt.AccountId     = NativeManager.inst.GetPlatformID(DataType.ePlatformType.GameCenter);
				sendPkt.AccessToken     = NativeManager.inst.plugin.GetAccountToken();
			}
			else if (platformType == DataType.ePlatformType.GooglePlus)
			{
				sendPkt.PlatformType  = DataType.ePlatformType.GooglePlus;
				sendPkt.AccountId     = NativeManager.inst.GetPlatformID(DataType.ePlatformType.GooglePlus);
				sendPkt.AccessToken     = NativeManager.inst.plugin.GetAccountToken();
			}
			NetworkManager.inst.SendPacket(sendPkt, RecvPkt_PlatformLinking);
		}

		private void RecvPkt_PlatformLinking(IPacket pkt_)
		{
			// The reply must be a PKTPlatformLinkingResult, or the cast throws
			// InvalidCastException.
			PKTPlatformLinkingResult recvPkt = (PKTPlatformLinkingResult)pkt_;
			switch (recvPkt.ResultCode)
			{
				case PKTPlatformLinkingResult.eResultCode.SUCCEED:
					// The platform already holds a character. Cancel keeps the current account
					// through OnLoadCancel, and confirm switches to it. Placeholders are {0} for
					// the platform text, {1} for the level and {2} for the nickname, and both are
					// empty when the nickname is empty.
					if (recvPkt.IsAlreadyCreate == true)
					{
						string strMsg = "{0} " + TableManager.inst.GetTxtMessage(20958) + "\n{1} {2}\n" + TableManager.inst.GetTxtMessage(20959);
						string strLv  = String.Empty;
						string strNick = String.Empty;
						if (Extension.IsNullOrEmptyString(recvPkt.Nickname) == false)
						{
							strLv = recvPkt.CharacterLevel.ToStringLevel();
							strNick = recvPkt.Nickname;
						}

						if (eConnectPlatform == DataType.ePlatformType.Facebook)
						{
							UIManager.inst.CurCanvas.ShowTwoButtonPopup(string.Format(strMsg, TableManager.inst.GetTxtMessage(1016), strLv, strNick), null, null, OnLoadCancel, null, LoadPlatformFacebook);
						}
						else
						{
							UIManager.inst.CurCanvas.ShowTwoButtonPopup(string.Format(strMsg, TableManager.inst.GetTxtMessage(1015), strLv, strNick), null, null, OnLoadCancel, null, LoadPlatformNative);
						}
					}
					else
					{
						// New link: the platform ID is stored and OnSuccessLink runs.
						// OnSuccessLink must be non-null here.
						if (eConnectPlatform == DataType.ePlatformType.Facebook)
						{
							UIManager.inst.CurCanvas.ShowOneButtonPopup(string.Format("{0} {1}", TableManager.inst.GetTxtMessage(1016), TableManager.inst.GetTxtMessage(20957)), null, null, null);

							NativeManager.inst.SetPlatformID(DataType.ePlatformType.Facebook, FB.UserId);
						}
						else if (eConnectPlatform == DataType.ePlatformType.GooglePlus)
						{
							UIManager.inst.CurCanvas.ShowOneButtonPopup(string.Format("{0} {1}", TableManager.inst.GetTxtMessage(1015), TableManager.inst.GetTxtMessage(20957)), null, null, null);

							NativeManager.inst.SetPlatformID(DataType.ePlatformType.GooglePlus, NativeManager.inst.plugin._strAccountID);
						}
						else if (eConnectPlatform == DataType.ePlatformType.GameCenter)
						{
							UIManager.inst.CurCanvas.ShowOneButtonPopup(string.Format("{0} {1}", TableManager.inst.GetTxtMessage(1017), TableManager.inst.GetTxtMessage(20957)), null, null, null);

							NativeManager.inst.SetPlatformID(DataType.ePlatformType.GameCenter, NativeManager.inst.plugin._strAccountID);
						}
						
						OnSuccessLink();
					}
					break;
				// Message 20961 has text 1015 swapped for 1016 for Facebook or 1017 for
				// GameCenter, and GooglePlus keeps it unchanged. The local login is undone either
				// way.
				case PKTPlatformLinkingResult.eResultCode.ALREADY_LINKED_PLATFORM:
					string msg = TableManager.inst.GetTxtMessage(20961);
					if (eConnectPlatform == DataType.ePlatformType.Facebook)
					{
						msg = msg.Replace(TableManager.inst.GetTxtMessage(1015), TableManager.inst.GetTxtMessage(1016));
						NativeManager.inst.Facebook_SignOut();
					}
					else if (eConnectPlatform == DataType.ePlatformType.GooglePlus)
					{
						NativeManager.inst.SetPlatformID(DataType.ePlatformType.GooglePlus, string.Empty);
						((AndroidPlugin)NativeManager.inst.plugin).GoogleClear();
					}
					else if (eConnectPlatform == DataType.ePlatformType.GameCenter)
					{
						msg = msg.Replace(TableManager.inst.GetTxtMessage(1015), TableManager.inst.GetTxtMessage(1017));
						NativeManager.inst.SetPlatformID(DataType.ePlatformType.GameCenter, string.Empty);
					}
					UIManager.inst.CurCanvas.ShowOneButtonPopup(msg, null, null, null);
					break;
				// Any other code undoes the local login the same way and shows a popup built from
				// the result code.
				default:
					if (eConnectPlatform == DataType.ePlatformType.Facebook)
					{
						NativeManager.inst.Facebook_SignOut();
					}
					else if (eConnectPlatform == DataType.ePlatformType.GooglePlus)
					{
						NativeManager.inst.SetPlatformID(DataType.ePlatformType.GooglePlus, string.Empty);
						((AndroidPlugin)NativeManager.inst.plugin).GoogleClear();
					}
					else if (eConnectPlatform == DataType.ePlatformType.GameCenter)
					{
						NativeManager.inst.SetPlatformID(DataType.ePlatformType.GameCenter, string.Empty);
					}
					UIManager.inst.CurCanvas.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode, null, null, null);
					break;
			}
		}
		#endregion
	}

	/// <summary>
	/// Holds only properties and is created empty in Initialize.
	/// </summary>
	public class GameCenterAuth
	{
		public string gameid { get; set; }
		public string bundleid { get; set; }
		public string publicKeyUrl { get; set; }
		public string signature { get; set; }
		public string salt { get; set; }
		public ulong timestamp { get; set; }
	}

	/// <summary>
	/// One purchase record parsed by ResultRestore and later sent by TryRestore.
	/// </summary>
	public class RestoreItem
	{
		public string purchaseData { get; set; }
		public string signature { get; set; }
		public string payload { get; set; }
	}

	class TermsData
	{
		public string Terms { get; set; }
		public string Privacy { get; set; }
		public string Cancel { get; set; }
	}

	/// <summary>
	/// Event and Notice are untyped dictionaries, and the empty constructor leaves all three fields
	/// null.
	/// </summary>
	class NoticeData
	{
		public Dictionary<string, object> Event;
		
		public string Notice2;
		
		public Dictionary<string, object> Notice;

		public NoticeData()
		{
		}
	}

	class QuitPopupData
	{
		public string ImageURL { get; set; }
		public string PageURL { get; set; }
		public string LinkURL { get; set; }
	}
}
