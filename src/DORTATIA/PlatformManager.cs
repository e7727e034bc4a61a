using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Packet;
using Packet.Base;

namespace DORTATIA
{
	public class PlatformManager : MonoManager<PlatformManager, DontDestroyable>
	{
		///////////////////////////////////////////////////////
		// Handler. 

		public delegate void onEventNoticeClose();
		public delegate void onEventXignCodeCheckResult();
		public delegate void onTermsDataLoadComplete();

		///////////////////////////////////////////////////////
		// Variables.

		private TermsData termPrivacy_beldetix_TermsData = null;
		private NoticeData notice_beldetix_Data = null;
		private QuitPopupData quit_beldetix_Data = null;
		private onEventNoticeClose _onEventNoticeClose = null;
		private onTermsDataLoadComplete _onTermsDataLoadComplete = null;

		public onEventXignCodeCheckResult _onEventXignCodeCheckResult = null;
		public System.DateTime dtCheckXignCodeTime = new DateTime();

		private readonly string ssn = "49";
		private string URL_beldetix_TERMS = "http://notice.portal.example:10015/Service/Terms.aspx";
		private string URL_beldetix_NOTICE = "http://notice.portal.example:10015/Service/KR.aspx?ssn=" + 49 + "&market=";
		private string URL_beldetix_UDW = "https://udw-v2.portal.example:10030/1/updatechecker.aspx?ssn=" + 49;
		private string URL_beldetix_CS = "https://helpdesk.portal.example?game_name=119";
		private string URL_beldetix_QUIT = "http://endingpopup.portal.example:10005/Service/Game.aspx?ssn=" + 49 + "&market=";
		private string URL_beldetix_UNITFORUM = "http://unitforum.portal.example:10075/forum/list?ssn=49&midx=4&widx=1&";
		private string URL_beldetix_REVIEW = "http://event.portal.example/gamereview?ssn=" + 49 + "&";
		private float _packetSendingTime = 0f;
		private List<WWW> errorWWWList = null;
		private ePlatform433Noti resendType;

		public eReviewPopupState ReviewPopupState
		{
			get 
			{ 
				int rewviewState = ObscuredPrefs.GetInt ("REVIEW_POPUP_STATE", 0);
				return (eReviewPopupState)rewviewState; 
			}
			set
			{
				ObscuredPrefs.SetInt("REVIEW_POPUP_STATE", (int)value);
				ObscuredPrefs.Save();				
			}
		}

		// ---------------------------------------------------------------------------------------
		public override void Initialize()
		{

		}

		// ---------------------------------------------------------------------------------------
		public override void Terminate()
		{

		}

		// ---------------------------------------------------------------------------------------
		// 게임설정의 서비스 약관을 표시합니다. (433약관을 불러와서 표시)
		private void ShowUserPolicyPopup()
		{
			StartCoroutine(Load_beldetix_TERMS());
		}

		public void LoadUserPolicy(onTermsDataLoadComplete callback)
		{
			_onTermsDataLoadComplete = callback;
			StartCoroutine(Load_beldetix_TERMS());
		}

		public string GetTermsUrl()
		{
			return termPrivacy_beldetix_TermsData.Terms;
		}

		public string GetPrivacyUrl()
		{
			return termPrivacy_beldetix_TermsData.Privacy;
		}

		// ---------------------------------------------------------------------------------------
		// 공지사항 게시판 웹페이지를 연다.
		public void Open_433CS_WebPage()
		{
			StringBuilder URL = new StringBuilder();
			URL.Append(URL_beldetix_CS);

			string curPlatform = string.Empty;
			#if UNITY_IOS
				curPlatform = "&platform=11";
			#elif UNITY_ANDROID
				curPlatform = "&platform=12";
			#endif

			URL.Append (curPlatform);

			URL.Append("&user_app_id=");
			URL.Append(DataManager.inst.AccountSN);
			URL.Append("&user_nickname=");
			URL.Append(WWW.EscapeURL(DataManager.inst.NickName));
			URL.Append("&device_info=");
			URL.Append(WWW.EscapeURL(NativeManager.inst.plugin.GetDeviceCode()));
			URL.Append("&game_ver=");
			URL.Append(WWW.EscapeURL(GameVersion.ClientVersionString));
			URL.Append("&os_ver=");
			URL.Append(WWW.EscapeURL(NativeManager.inst.plugin.GetDeviceOSversion()));

			string sURL = URL.ToString();
			Application.OpenURL(sURL);
		}

		// 게임약관/개인정보정책 페이지를 닫습니다.
		public void Close_433TermPrivacy_WebView()
		{
			if(termPrivacy_beldetix_TermsData != null)
			{
				WebViewManager.inst.Close_WebView(termPrivacy_beldetix_TermsData.Terms);
				WebViewManager.inst.Close_WebView(termPrivacy_beldetix_TermsData.Privacy);
			}
		}

		// 게임약관/개인정보정책 페이지를 엽니다.
		public void Open_433TermPrivacy_WebView(GameObject TermParent, GameObject PrivacyParent)
		{
			if (TermParent != null)
			{
				WebViewManager.inst.Open_WebView (termPrivacy_beldetix_TermsData.Terms, TermParent, false);
			}

			if (PrivacyParent != null)
			{
				WebViewManager.inst.Open_WebView (termPrivacy_beldetix_TermsData.Privacy, PrivacyParent, false);
			}
		}

		public void SetVisible_433TermPrivacy_WebView(bool isVisible)
		{
			if (termPrivacy_beldetix_TermsData != null)
			{
				WebViewManager.inst.SetVisibleWebView (termPrivacy_beldetix_TermsData.Terms, isVisible);
				WebViewManager.inst.SetVisibleWebView (termPrivacy_beldetix_TermsData.Privacy, isVisible);
			}
		}

		// ---------------------------------------------------------------------------------------
		// 공지사항을 표시한다. type은 공지사항 또는 이벤트 공지사항
		public void ShowNoticePopup(ePlatform433Noti type, onEventNoticeClose callback)
		{
			_onEventNoticeClose = callback;
			StartCoroutine(Load_beldetix_NOTICE(type));
		}

		public void ShowNoticePopupResend()
		{
			StartCoroutine (Load_beldetix_NOTICE(resendType));
		}

		// ---------------------------------------------------------------------------------------
		// 게임종료 공지 팝업을 표시한다.
		public void ShowQuitPopup()
		{
			StartCoroutine(Load_beldetix_QUITPOPUP());
		}

		// ---------------------------------------------------------------------------------------
		public void Open_NoticeEventPopup(int idx)
		{
			string viewCount = notice_beldetix_Data.Event ["Count"] as string;

			if (idx < int.Parse (viewCount))
			{
				Dictionary<string, object>[] tablesDic = notice_beldetix_Data.Event ["List"] as Dictionary<string, object>[];
				string imgUrl = tablesDic [idx] ["URL"] as string;
				string link = tablesDic [idx] ["Link"] as string;

				string dontShowEventNotiIndexes = GameConfig.GameSystem_DontShowNotiUrls;
				List<string> urlList = new List<string>();
				if (!dontShowEventNotiIndexes.Equals(string.Empty))
				{
					urlList.AddRange (dontShowEventNotiIndexes.Split(','));
				}

				for (int i = 0; i < urlList.Count; ++i)
				{
					if (urlList [i].Equals (imgUrl))
					{
						Open_NoticeEventPopup (idx + 1);
						return;
					}
				}

				UIManager.inst.OpenPopup (eUIPopupType.NoticeEvent, idx, imgUrl, link);
			} 
			else
			{
				if (_onEventNoticeClose != null)
					_onEventNoticeClose ();
			}

		}

		public void Open_NoticeGamePopup(int idx)
		{
			string viewCount = notice_beldetix_Data.Notice ["Count"] as string;

			if (idx < int.Parse (viewCount))
			{
				Dictionary<string, object>[] tablesDic = notice_beldetix_Data.Notice ["List"] as Dictionary<string, object>[];
				string imgUrl = tablesDic [idx] ["URL"] as string;
				string link = tablesDic [idx] ["Link"] as string;

				UIManager.inst.OpenPopup (eUIPopupType.NoticeGame, idx, imgUrl);
			}
			else
			{
				IGAWorksManager.inst.OpenCrossPromotion ();
				Open_NoticeEventPopup (0);
			}
		}

		// ---------------------------------------------------------------------------------------
		// 스킬 장비 공유 팝업 오픈
		public void Open_SkillForum(SkillInfoData skillInfoData_)
		{
			bool isOpenCard = false;
			//해당 스킬 장비 오픈상세을 통해 장비가 오픈되었는지 판단
			int curSkill_IndexGroup = skillInfoData_.Index_Group;
			RecordInfo_SkillData curCategoryData 
			= TableManager.inst.RECORD_INFO_SKILL.GetDataBySkillIndex(skillInfoData_.Skill_Index, 0);

			//현재 선택된 장비의 카테고리-> 데이터 목록을 가져온다.
			cRecordData data 
			= DataManager.inst.DictRecordSkillData [curCategoryData.Category] [curCategoryData.SubCategory];
			//현재 재료를 보유중인 장비 Index를 리스트에 추가
			for (int i = 0; i < data.ListData.Count; i++)
			{
				var skillData = data.ListData [i] as cSkillData;

				if (skillData.SkillInfoData.Index_Group == curSkill_IndexGroup)
				{
					if (data.ListOpened [i])
					{
						isOpenCard = true;
						break;
					}
				}
			}

			string inLang = "ko";//현재 언어 id를 확인한다.
			string c1code = string.Format("{0}", skillInfoData_.Index_Group);//현재 사용중인 스킬 그룹 id
			string c2code = "0";
			string gusn = DataManager.inst.AccountSN.ToString();
			string nick = DataManager.inst.NickName;
			string level = "Lv." + DataManager.inst.CharacterLevel;
			string unitStat = isOpenCard == true ? "1" : "0";
			string hashtext = ssn + gusn + nick + level + unitStat;
			hashtext = Md5Sum(hashtext);
			string _url_ = URL_beldetix_UNITFORUM 
				+ "lang=" + inLang + "&"
				+ "c1code=" + c1code + "&"
				+ "c2code=" + c2code + "&"
				+ "gusn=" + gusn + "&"
				+ "nick=" + nick + "&"
				+ "level=" + level + "&"
				+ "unitstat=" + unitStat + "&"
				+ "ftt_fp=" + hashtext;

			UIManager.inst.OpenPopup (eUIPopupType.SkillForum, _url_, skillInfoData_); 
		}

		// *** 스토어 리뷰 유도 팝업
		public void Open_433ReviewPopup () 
		{
			string inLang = "ko";//현재 언어 id를 확인한다.
			string gusn = DataManager.inst.AccountSN.ToString ();
			string _url_ = URL_beldetix_REVIEW 
				+ "lang=" + inLang + "&"
				+ "gusn=" + gusn;

			UIManager.inst.OpenPopup (eUIPopupType.NoticeBoard, _url_);
		}

		// beldetix 스토어 리뷰 팝업
		public void Open_ReviewPopup (StageInfoData _curData)
		{
			if (_curData.Stage_Type != STAGE_TYPE.Adventure)
				return;
			 
			if (_curData.Stage_Index == 116)
			{
				if (ReviewPopupState == eReviewPopupState.Primary)
				{
					UIManager.inst.OpenPopup (eUIPopupType.Review);		
				}
			}
			else if (_curData.Stage_Index == 161)
			{
				if (ReviewPopupState == eReviewPopupState.Secondary)
				{
					UIManager.inst.OpenPopup (eUIPopupType.Review);		
				}
			}

			if (_curData.Stage_Index == 102)
			{
				IGAWorksManager.inst.FirstTimeExperience(IGAWorksManager.FIRSTTIME_ERU_STORY_3);
				IGAWorksManager.inst.Retention(IGAWorksManager.RETENTION_ERU_STORY_3);
			}
		}

		// beldetix 공지 게시판 오픈
		public void Open_NoticeBoard () 
		{
			string url = notice_beldetix_Data.Notice2;

			if (!string.IsNullOrEmpty (url)) 
			{
				string ftt_ptype = "7";
				Packet.DataType.ePlatformType type =  NativeManager.inst.GetPlatformType();
				switch (type) 
				{
				case Packet.DataType.ePlatformType.GooglePlus:
					ftt_ptype = "7";
					break;
				case Packet.DataType.ePlatformType.GameCenter:
					ftt_ptype = "6";
					break;
				case Packet.DataType.ePlatformType.Facebook:
					ftt_ptype = "4";
					break;
				default:
					ftt_ptype = "99";
					break;
				}

				string ftt_pusn = NativeManager.inst.plugin.GetAccountId();
				ftt_pusn = WWW.EscapeURL(ftt_pusn);

				string ftt_world = "1";
				string ftt_gusn = DataManager.inst.AccountSN.ToString();
				string hashtext = Md5Sum (ssn + ftt_ptype + ftt_pusn + ftt_world + ftt_gusn);
				string _url_ = url 
					+ "&ftt_ptype=" + ftt_ptype
					+ "&ftt_pusn=" + ftt_pusn
					+ "&ftt_world=" + ftt_world
					+ "&ftt_gusn=" + ftt_gusn
					+ "&ftt_fp=" + hashtext;

				UIManager.inst.OpenPopup (eUIPopupType.NoticeBoard, _url_);
			}
		}

		void Start()
		{
			errorWWWList = new List<WWW>();
		}

		void Update()
		{
			for (int i = 0; i < errorWWWList.Count; ++i)
			{
				if (errorWWWList [i].isDone)
				{
					errorWWWList [i].Dispose ();
					errorWWWList [i] = null;
					errorWWWList.RemoveAt (i);
					break;
				}
			}
		}

		// ---------------------------------------------------------------------------------------
		// beldetix 약관 정보를 . 
		private IEnumerator Load_beldetix_TERMS()
		{
			string ssn = "49";
			string market = "12";
			string zone = "1";
			string completeURL = string.Format("{0}?ssn={1}&market={2}&zone={3}", URL_beldetix_TERMS, ssn, market, zone);
			UIManager.inst.CurCanvas.ShowWaitingPopup(false);
			WWW www = new WWW(completeURL);
			www.threadPriority = ThreadPriority.Low;
			while (!www.isDone)
			{
				if (Const.NET_PACKET_SENDING_TIME_OUT_SEC < _packetSendingTime)
					break;
				else if (!string.IsNullOrEmpty(www.error))
					break;

				_packetSendingTime += Time.deltaTime;
				yield return null;
			}

			if (!string.IsNullOrEmpty(www.error))
			{
				UIManager.inst.CurCanvas.HideWaitingPopup(false);
				UIManager.inst.CurCanvas.ShowTwoButtonPopup(TableManager.inst.GetTxtClientMessage(1007), null, null, SceneManager.inst.Restart, null,
					ShowUserPolicyPopup);
				_packetSendingTime = 0;
				www.Dispose ();
				yield break;
			}
			else if (Const.NET_PACKET_SENDING_TIME_OUT_SEC < _packetSendingTime)
			{
				UIManager.inst.CurCanvas.HideWaitingPopup(false);
				UIManager.inst.CurCanvas.ShowTwoButtonPopup(TableManager.inst.GetTxtClientMessage(1007), null, null, SceneManager.inst.Restart, null,
					ShowUserPolicyPopup);
				_packetSendingTime = 0;

				errorWWWList.Add (www);
				yield break;
			}

			_packetSendingTime = 0;
			if (www.isDone)
			{
				termPrivacy_beldetix_TermsData = JsonFx.Json.JsonReader.Deserialize<TermsData> (www.text);
	
				if (_onTermsDataLoadComplete != null)
					_onTermsDataLoadComplete ();
			}

			UIManager.inst.CurCanvas.HideWaitingPopup(false);
			www.Dispose ();
		}

		// ---------------------------------------------------------------------------------------
		// beldetix 공지사항 정보. type은 공지사항 또는 이벤트.
		private IEnumerator Load_beldetix_NOTICE(ePlatform433Noti type)
		{
			resendType = type;
			string url = string.Format ("{0}{1}", URL_beldetix_NOTICE, 12);

			UIManager.inst.CurCanvas.ShowWaitingPopup(false);
			WWW www = new WWW(url);
			www.threadPriority = ThreadPriority.Low;
			while (!www.isDone)
			{
				if (Const.NET_PACKET_SENDING_TIME_OUT_SEC < _packetSendingTime)
					break;
				else if (!string.IsNullOrEmpty(www.error))
					break;

				_packetSendingTime += Time.deltaTime;
				yield return null;
			}

			if (!string.IsNullOrEmpty(www.error))
			{
				UIManager.inst.CurCanvas.HideWaitingPopup(false);
				UIManager.inst.CurCanvas.ShowTwoButtonPopup(TableManager.inst.GetTxtClientMessage(1007), null, null, SceneManager.inst.Restart, null,
					ShowNoticePopupResend);
				_packetSendingTime = 0;
				www.Dispose ();
				yield break;
			}
			else if (Const.NET_PACKET_SENDING_TIME_OUT_SEC < _packetSendingTime)
			{
				UIManager.inst.CurCanvas.HideWaitingPopup(false);
				UIManager.inst.CurCanvas.ShowTwoButtonPopup(TableManager.inst.GetTxtClientMessage(1007), null, null, SceneManager.inst.Restart, null,
					ShowNoticePopupResend);
				_packetSendingTime = 0;

				errorWWWList.Add (www);
				yield break;
			}

			_packetSendingTime = 0;
			if (www.isDone)
			{
				notice_beldetix_Data = JsonFx.Json.JsonReader.Deserialize<NoticeData>(www.text);

				//게임이벤트 공지사항
				if (type == ePlatform433Noti.Event) 
				{
					Open_NoticeEventPopup (0);
				}

				//게임 공지사항
				else if (type == ePlatform433Noti.Noti)
				{
					Open_NoticeGamePopup (0);
				}
				//beldetix 게시판
				else if (type == ePlatform433Noti.Board)
				{	
					Open_NoticeBoard();
				}
			}

			UIManager.inst.CurCanvas.HideWaitingPopup(false);
			www.Dispose ();
		}

		// ---------------------------------------------------------------------------------------
		// beldetix 게임종료 popup data. 
		private IEnumerator Load_beldetix_QUITPOPUP()
		{
			string url = URL_beldetix_QUIT + 12;
			UIManager.inst.CurCanvas.ShowWaitingPopup(false);

			WWW www = new WWW(url);
			www.threadPriority = ThreadPriority.Low;
			while (!www.isDone)
			{
				if (Const.NET_PACKET_SENDING_TIME_OUT_SEC < _packetSendingTime)
					break;
				else if (!string.IsNullOrEmpty(www.error))
					break;

				_packetSendingTime += Time.deltaTime;
				yield return null;
			}

			if (!string.IsNullOrEmpty(www.error))
			{
				UIManager.inst.CurCanvas.HideWaitingPopup(false);
				UIManager.inst.CurCanvas.ShowTwoButtonPopup(TableManager.inst.GetTxtClientMessage(1007), null, null, SceneManager.inst.Restart, null,
					ShowQuitPopup);

				_packetSendingTime = 0;
				www.Dispose ();
				yield break;
			}
			else if (Const.NET_PACKET_SENDING_TIME_OUT_SEC < _packetSendingTime)
			{
				UIManager.inst.CurCanvas.HideWaitingPopup(false);
				UIManager.inst.CurCanvas.ShowTwoButtonPopup(TableManager.inst.GetTxtClientMessage(1007), null, null, SceneManager.inst.Restart, null,
					ShowQuitPopup);
				_packetSendingTime = 0;

				errorWWWList.Add (www);
				yield break;
			}

			_packetSendingTime = 0;
			if (www.isDone)
			{
				quit_beldetix_Data = JsonFx.Json.JsonReader.Deserialize<QuitPopupData>(www.text);
				UIManager.inst.OpenPopup(eUIPopupType.QuitGame,  quit_beldetix_Data.ImageURL, quit_beldetix_Data.PageURL, quit_beldetix_Data.LinkURL);
			}

			UIManager.inst.CurCanvas.HideWaitingPopup(false);
			www.Dispose ();
		}

		// MD5 Fingerprint
		public string Md5Sum(string strToEncrypt)
		{
			System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
			byte[] bytes = ue.GetBytes(strToEncrypt);

			// encrypt bytes
			System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			byte[] hashBytes = md5.ComputeHash(bytes);

			// Convert the encrypted bytes back to a string (base 16)
			string hashString = "";
			for (int i = 0; i < hashBytes.Length; ++i)
			{
				hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
			}

			return hashString.PadLeft(32, '0');
		}

		public void Send_XignCodeCookieSeedCreate (onEventXignCodeCheckResult callback, bool timeCheck)
		{
			_onEventXignCodeCheckResult = callback;

			if (timeCheck == true)
			{
				System.DateTime _comeBackTime = dtCheckXignCodeTime.AddMinutes (15);
				if (_comeBackTime > DateTime.Now) 
				{
					_onEventXignCodeCheckResult ();
					return;
				}
			}

			PKTXignCodeCookieSeedCreate pkt = new PKTXignCodeCookieSeedCreate ();
			NetworkManager.inst.SendPacket (pkt, Revc_XignCodeCookieSeedCreate);
		}

		// 안티핵 서버문을 열도록 돌아온 값을 껍질로 한번 감싸서 다시 보냄.
		private void Revc_XignCodeCookieSeedCreate (IPacket pkt)
		{
			PKTXignCodeCookieSeedCreateResult rcvPkt = (PKTXignCodeCookieSeedCreateResult)pkt;
			PKTXignCodeCookieSeedCreateResult.eResultCode resultCode = rcvPkt.ResultCode;
			if(resultCode == PKTXignCodeCookieSeedCreateResult.eResultCode.SUCCEED)
			{
				Send_XignCodeCookieSeedCheck (rcvPkt.XignCodeCookieSeed);
			}
			else
			{
				UIManager.inst.CurCanvas.ShowOneButtonPopup<PKTXignCodeCookieSeedCreateResult.eResultCode> (rcvPkt, rcvPkt.ResultCode);	
			}

		}

		// 안티핵 서버문을 열도록 돌아온 값을 껍질로 한번 감싸서 다시 보냄.
		private void Send_XignCodeCookieSeedCheck (string seed) 
		{
			PKTXignCodeCookieCheck pkt = new PKTXignCodeCookieCheck ();
			pkt.XignCodeClientCookie = ((AndroidPlugin)NativeManager.inst.plugin).GetXignCodeCookie (seed);
			NetworkManager.inst.SendPacket (pkt, Recv_XignCodeCookieSeedCheck);
		}

		// 안티핵 검사
		private void Recv_XignCodeCookieSeedCheck (IPacket pkt)
		{
			PKTXignCodeCookieCheckResult rcvPkt = (PKTXignCodeCookieCheckResult)pkt;
			switch (rcvPkt.ResultCode)
			{
				case PKTXignCodeCookieCheckResult.eResultCode.SUCCEED:
					//안티핵 검사 성공시 시간 적재, 약 15분
					dtCheckXignCodeTime = DateTime.Now;

					_onEventXignCodeCheckResult ();
					break;
				case PKTXignCodeCookieCheckResult.eResultCode.XIGNCODE_COOKIE_CHECK_FAILURE:
					//실패시 게임종료
					NativeManager.inst.plugin.Quit_Application ();
					break;
				default:
					UIManager.inst.CurCanvas.ShowOneButtonPopup <PKTXignCodeCookieCheckResult.eResultCode> (rcvPkt, rcvPkt.ResultCode);
					break;
			}
		}

	}
}
