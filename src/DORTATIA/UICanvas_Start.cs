/*
 * Runs the start screen. Awake registers the main panel, and the Start coroutine walks the boot
 * sequence, each step waiting for the one before: manager setup, fonts, first connection, patch
 * version table, an optional update popup, config and bundle URL tables, bundle download and
 * update behind a progress bar, then base tables and full manager initialization. It finishes by
 * opening either the game notice or the user policy. Update turns Escape or a forced back press
 * into popup actions or a quit prompt, tracked through _curPopupType and _isShowQuitPopup. Sign-in
 * runs RequestPlatformSignIn, then a Google or Facebook starter, the matching Recv callback, and
 * finally RequestGameServerLogIn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DORTATIA;

namespace DORTATIA
{
	public class UICanvas_Start : UICanvas
	{
		/// <summary>
		/// True while the quit prompt from Update is open; it decides whether the next back press
		/// handles popups or runs the top back-button action.
		/// </summary>
		private bool _isShowQuitPopup = false;
		//---------------------------------------------------------------------------------------
		//Properties.

		public UIPanel_StartMain PanelStartMain
		{
			// The dictionary indexer throws KeyNotFoundException for a key that was never added,
			// and the as cast gives null for an entry of another type; the same holds for the
			// popup properties below.
			get { return _dictPanel[eUIPanelType.StartMain] as UIPanel_StartMain; }
		}

		public UIPopup_UpdatePatch PopupUpdatePatch
		{
			get { return _dictPopup[eUIPopupType.UpdatePatch] as UIPopup_UpdatePatch; }
		}

		public UIPopup_NickNameCreate PopupNickNameCreate
		{
			get { return _dictPopup[eUIPopupType.NickNameCreate] as UIPopup_NickNameCreate; }
		}

		public UIPopup_UserPolicy PopupUserPolicy
		{
			get { return _dictPopup[eUIPopupType.UserPolicy] as UIPopup_UserPolicy; }
		}

		public UIPopup_NoticeEvent PopupNoticeEvent
		{
			get { return _dictPopup[eUIPopupType.NoticeEvent] as UIPopup_NoticeEvent; }
		}

		public UIPopup_NoticeGame PopupNoticeGame
		{
			get { return _dictPopup[eUIPopupType.NoticeGame] as UIPopup_NoticeGame; }
		}

        //---------------------------------------------------------------------------------------
        //Base
        protected override void Awake()
		{
			base.Awake();

			Transform trans = this.transform;

            _dictPanel.Add(eUIPanelType.StartMain, trans.Find<UIPanel_StartMain>("UI_Panel_StartMain"));

            _curPanelType = eUIPanelType.StartMain;
		}

		protected System.Collections.IEnumerator Start()
		{
            // These managers are set up before the first yield; TableManager in particular
            // supplies the notice texts used from the connection step on.
            MonoSingleton<GameMain, DontDestroyable>.inst.InitializeManager<TableManager>();
			MonoSingleton<GameMain, DontDestroyable>.inst.InitializeManager<DataManager>();
			MonoSingleton<GameMain, DontDestroyable>.inst.InitializeManager<UIManager>();
			MonoSingleton<GameMain, DontDestroyable>.inst.InitializeManager<AssetManager>();
            MonoSingleton<GameMain, DontDestroyable>.inst.InitializeManager<GameOptions>();
            MonoSingleton<GameMain, DontDestroyable>.inst.InitializeManager<SoundManager>();

            yield return null;

            // Yielding on StartCoroutine suspends this sequence until the nested coroutine
            // completes, which is how every download step below is ordered.
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadFontBundle());

			// Stored so later code can reach this canvas through UIManager.CanvasStart, as the
			// notice step and ProcessGooglePlusSignIn do.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasStart = FindObjectOfType(typeof(UICanvas_Start)) as UICanvas_Start;

			yield return null;

			// 패치버전 선요청
			yield return StartCoroutine(MonoSingleton<GameMain, DontDestroyable>.inst.FirstConnection_UDW());
			// Polled once per frame; the sequence goes no further, and NetworkManager is not
			// initialized, until CheckUDW returns true.
			while (!MonoSingleton<GameMain, DontDestroyable>.inst.UDW_CONNET.CheckUDW())
			{
				yield return null;
			}
			MonoSingleton<GameMain, DontDestroyable>.inst.InitializeManager<NetworkManager>();

			// 패치 데이터 요청
			PanelStartMain.SetNoticeText(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(1014));
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.DownloadPatchVersionTable());
			PanelStartMain.ShowClientVersion();

			yield return null;

			// 패치 파일 체크
			if (MonoSingleton<AssetManager, DontDestroyable>.inst.IsCheckDownloadVersion(GameVersion.PatchVersion))
			{
				_curPopupType = eUIPopupType.UpdatePatch;
				_dictPopup.Add(_curPopupType, transform.Find<UIPopup_UpdatePatch>("UI_Popup_UpdatePatch"));
				_dictPopup[_curPopupType].gameObject.Show();

				yield return null;

				MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(_curPopupType, 
					MonoSingleton<AssetManager, DontDestroyable>.inst.DownloadPatchSize
				);

				while (!PopupUpdatePatch.IsConfirmUpdatePatch)
				{
					yield return null;
				}

				MonoSingleton<UIManager, DontDestroyable>.inst.ClosePopup();

				//패치 팝업 종료 후 로딩이미지 스타트
				yield return StartCoroutine(PanelStartMain.StartLoadingCDNImage());
			}

			MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_Waiting();
	
			PanelStartMain.SetNoticeText(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(1016));

			yield return null;

			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.DownloadClientConfigTable());
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.DownloadBundleUrlTable());

            MonoSingleton<UIManager, DontDestroyable>.inst.HidePopup_Waiting();

			yield return null;

			PanelStartMain.ShowDownloadBar();

            // The same version check is repeated after the config and bundle URL tables arrive;
            // bundle files are downloaded only when it passes, while UpdateBundleFile below runs
            // either way.
            if (MonoSingleton<AssetManager, DontDestroyable>.inst.IsCheckDownloadVersion(GameVersion.PatchVersion))
			{
                yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.DownloadBundleFile(
					MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(1018),
					PanelStartMain.ProcessDownloadBar
				));
			}

			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.UpdateBundleFile(
				MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(1015),
				PanelStartMain.ProcessDownloadBar
			));

			// Stopped even when the patch branch never started it.
			PanelStartMain.StopLoadingCDNImage();

			PanelStartMain.SetNoticeText(string.Empty);
			PanelStartMain.HideDownloadBar();

			yield return null;

            PanelStartMain.SetNoticeText(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(1017));
            MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_Waiting();

			yield return null;

			// Base tables load before InitializeManagerAll, and the waiting popup stays up across
			// both steps.
			yield return StartCoroutine(MonoSingleton<TableManager, DontDestroyable>.inst.LoadTableAsync_BaseLoadInfo());

			yield return null;

			// 매니저 초기화
			MonoSingleton<GameMain, DontDestroyable>.inst.InitializeManagerAll();
			MonoSingleton<UIManager, DontDestroyable>.inst.HidePopup_Waiting();

			PanelStartMain.SetNoticeText(string.Empty);
			
			yield return null;

			// 동의 메시지
			if (MonoSingleton<GameOptions, DontDestroyable>.inst.AGREEMENT_NOTIFY == GAME_OPTION_AGREEMENT_NOTIFY.AGREE)
			{
				if (MonoSingleton<GameOptions, DontDestroyable>.inst.PUSH_NOTY == GAME_OPTION_PUSH_NOTY.ON)
				{
					// 푸쉬 토큰 재발송
					MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Push_RegisterDevice();
				}
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasStart.OpenGameNoticePopup();
			}
			else
			{
				MonoSingleton<PlatformManager, DontDestroyable>.inst.LoadUserPolicy(LoadTermsComplete);
			}

            // Update handles back presses only while IsEnableBackButton is true, and it is enabled
            // here once the boot steps have finished.
            yield return new WaitForEndOfFrame();
            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
		}

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) || MonoSingleton<UIManager, DontDestroyable>.inst.IsForceBackButton)
			{
				// A press is handled only while no packet is being sent, no waiting popup is up,
				// the back button is enabled and scene loading has ended; ForceOutBackButton and
				// DisableBackButton run before any action, and EnableBackButton runs at the end of
				// every handled press.
				if (!MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket &&
					!MonoSingleton<UIManager, DontDestroyable>.inst.IsWaitingPopup &&
					MonoSingleton<UIManager, DontDestroyable>.inst.IsEnableBackButton &&
					MonoSingleton<SceneManager, DontDestroyable>.inst.IsLoadingEnd()
					)
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.ForceOutBackButton ();
					MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton ();
					
					bool IsPopupButtonAction = false;

					// 팝업 종료창 체크
					if (!_isShowQuitPopup)
					{
						// The first pass acts on the current popup: UserPolicy is hidden,
						// NoticeEvent is closed, NoticeGame is entered, and for any unlisted type
						// the CDN loading image is hidden; only the two notice cases count as a
						// popup button action.
						switch (_curPopupType)
						{
						case eUIPopupType.UpdatePatch:			break;
						case eUIPopupType.NickNameCreate:		break;
						case eUIPopupType.UserPolicy:			PopupUserPolicy.Hide();							break;
						case eUIPopupType.NoticeEvent:			PopupNoticeEvent.OnClick_BtnClose();	IsPopupButtonAction = true;																break;
						case eUIPopupType.NoticeGame:			PopupNoticeGame.OnClick_BtnEnter();		IsPopupButtonAction = true;																break;
						default:								PanelStartMain.HideLoadingCDNImage();																												break;
						}

						// The second pass opens the quit prompt for every other popup type; its
						// first button restores what the first pass hid and clears
						// _isShowQuitPopup, and its second quits the application.
						switch (_curPopupType)
						{
						// 이벤트, 공지는 종료창 X
						case eUIPopupType.NoticeEvent:			case eUIPopupType.NoticeGame:			break;
						default:
							{
								// 어플리케이션 종료? or 메인화면 복귀?
								if (!IsPopupButtonAction)
								{
									ShowTwoButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(102),
									                   null,
									                   MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(2),
										                      () => {
										
										switch (_curPopupType)
										{
										case eUIPopupType.UpdatePatch:		break;
										case eUIPopupType.NickNameCreate:	break;
										case eUIPopupType.UserPolicy:		PopupUserPolicy.Show();							break;
										default:							PanelStartMain.ShowLoadingCDNImage();			break;
										}
										
										this._isShowQuitPopup = false;

										return;
									},
									MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(1),
									() => { Application.Quit(); return; }
									);

									// Set after opening the prompt so the next back press goes to
									// the else branch instead of opening a second prompt.
									this._isShowQuitPopup = true;
								}
							}
							break;
						}
					}
					else
					{
						// While the prompt is open, a back press runs the action at the top of
						// _stackBackButton, if it is not null.
						var act = this._stackBackButton.Peek();
						if(act != null)
							act();
					}

					MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
				}
			}
		}

		//---------------------------------------------------------------------------------------
		//callbackFunc.
		public void LoadTermsComplete()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.UserPolicy);
		}

        public void OpenGameNoticePopup()
        {
            // Both branches end at ShowInputUI: with versionStatus 5 it is called at once;
            // otherwise it is passed to ShowNoticePopup.
            if (MonoSingleton<GameMain, DontDestroyable>.inst.UDW_CONNET.versionStatus == 5)
            {
                PanelStartMain.ShowInputUI();
            }
            else
            {
                // 4.33 이벤트 공지.
                MonoSingleton<PlatformManager, DontDestroyable>.inst.ShowNoticePopup(ePlatform433Noti.Noti, PanelStartMain.ShowInputUI);
            }
        }

		public void PauseCDNLoadingView(bool isPause)
		{
			PanelStartMain.PauseLoadingCDNImage (isPause);
		}

		//---------------------------------------------------------------------------------------
		public void StartFaceookSignIn()
		{
            MonoSingleton<NativeManager, DontDestroyable>.inst.Facebook_SignIn(FBRecvAccountSignIn);			
		}

		public void StartGoogleSignIn()
		{
           	StartCoroutine(ProcessGooglePlusSignIn());			
		}

		private System.Collections.IEnumerator ProcessGooglePlusSignIn()
		{
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasStart.ShowWaitingPopup();

            // 푸쉬 토큰 동의ON일때, 푸쉬 토큰이 주어질 때까지 기다린 후 구글 로그인.
            if (MonoSingleton<GameOptions, DontDestroyable>.inst.PUSH_NOTY == GAME_OPTION_PUSH_NOTY.ON)
            {
                // Polls the push id each frame. Once more than logDelayTime seconds pass with it
                // still empty (for example, at 5.1 s elapsed), it is set to "1", which ends the
                // loop on the next check, and the block below resets that exact value to empty
                // before sign-in.
                float startTime = Time.time;
                float logDelayTime = 5.0f;
                while (MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.GetPushId().Length <= 0)
                {
                    float calcTime = Time.time - startTime;
                    if (calcTime > logDelayTime)
                    {
                        MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.SetPushId("1");
                        yield return null;
                    }

                    yield return null;
                }

                if (MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.GetPushId().Equals("1"))
                {
                    MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.SetPushId(string.Empty);
                }
            }
            else
            {
                // Without push, sign-in starts after a fixed 0.2 s wait.
                yield return new WaitForSeconds(0.2f);
            }

            MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Account_SignIn(RecvAccountSignIn);
		}

		public void RecvAccountSignIn(bool success)
		{
			// The first-login flag is cleared whatever the outcome; on failure, the popup callback
			// brings back the login buttons.
			GameConfig.GameSystem_IsFirstLogin = false;
			
			if(success)
			{
				RequestGameServerLogIn();
			}
			else
			{
                MonoSingleton<UIManager, DontDestroyable>.inst.HidePopup_Waiting();
                MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(1025), null, null, PanelStartMain.ShowAllLoginButton);
			}
		}

		public void FBRecvAccountSignIn(bool success)
		{
			// Same as RecvAccountSignIn, except that a failure returns straight to the login
			// buttons without a message popup.
			GameConfig.GameSystem_IsFirstLogin = false;

			if(success)
			{
				RequestGameServerLogIn();
			}
			else
			{
                MonoSingleton<UIManager, DontDestroyable>.inst.HidePopup_Waiting();
				PanelStartMain.ShowAllLoginButton();
			}
		}

		public void RequestPlatformSignIn()
		{
			// 마지막 구글 플레이 로그인
            if (!MonoSingleton<NativeManager, DontDestroyable>.inst.GetPlatformID(Packet.DataType.ePlatformType.GooglePlus).Equals(string.Empty))
			{
                MonoSingleton<PlatformManager, DontDestroyable>.inst.Send_XignCodeCookieSeedCreate(StartGoogleSignIn, false);
			}
			// 마지막 페이스북 로그인
            else if (!MonoSingleton<NativeManager, DontDestroyable>.inst.GetPlatformID(Packet.DataType.ePlatformType.Facebook).Equals(string.Empty))
			{
                MonoSingleton<PlatformManager, DontDestroyable>.inst.Send_XignCodeCookieSeedCreate(StartFaceookSignIn, false);
			}
			// 로그인 기록 없음
			else
			{
				// 구글 플레이 로그인
                MonoSingleton<PlatformManager, DontDestroyable>.inst.Send_XignCodeCookieSeedCreate(StartGoogleSignIn, false);
			}
		}

		public void RequestGameServerLogIn()
		{
            // Sets the connection flag and, when NetworkManager exists, resets the packet sequence
            // number before the authenticate packet is sent through the main panel.
            MonoSingleton<GameMain, DontDestroyable>.inst.IsUDWConnect = true;

            if (null != MonoSingleton<NetworkManager, DontDestroyable>.inst)
            {
                MonoSingleton<NetworkManager, DontDestroyable>.inst.InitializePacketSequenceNo();
            }

            PanelStartMain.SendPkt_PlatformAuthenticate();
		}
	};
}
