/*
 * Runs the lobby options popup: it binds toggles, sliders and buttons found by path, shows the
 * values stored in the GameOptions singleton, and writes the user's choices back to it. Awake
 * finds every control, clears the toggles and attaches handlers, and Show reloads the stored
 * values each time the popup opens. Push settings are changed on the server: a toggle handler
 * records which button started the request and what was sent, and the reply handler reads both to
 * update the options and pick the message shown. Withdrawal runs as a chain of confirmation popups
 * and two server requests that ends by quitting the app, and logout clears auth and restarts.
 * Account-linking buttons start a platform sign-in whose callback sends a link packet and
 * refreshes the buttons.
 */
using System;
using UnityEngine;
using Packet;
using UnityEngine.UI;

namespace DORTATIA
{
	/// <summary>
	/// Options popup built on UIPopup; every control reference is filled in Awake by child path, so
	/// a renamed node in the prefab leaves its field null.
	/// </summary>
	public class UIPopup_LobbyOption : UIPopup
	{
		/// <summary>
		/// Records which push toggle started the pending request, so the reply popup can tell the
		/// all-notifications toggles (Always, Deny) from the night toggles (Night, NightDeny), even
		/// when both send the same alarm value.
		/// </summary>
		public enum eSelectPushBtn
		{
			Always = 0,
			Deny,
			Night,
			NightDeny,
			Max
		}

		// Base
		private Toggle[]	_Base_Frame				= new Toggle[ 3 ];
		/// <summary>
		/// Toggle arrays are indexed by the int value of the matching GameOptions enum, because
		/// InitGameOption switches on the toggle at that index; the order of entries must follow
		/// the enum order.
		/// </summary>
		private Toggle[]	_Base_GraphicQuality	= new Toggle[ 3 ];
		private Toggle[]	_Base_Resolution		= new Toggle[ 2 ];
		private Slider		_Base_Music;
		private Text		_Base_Music_VolumeCount;
		private Slider		_Base_Sound;
		private Text		_Base_Sound_VolumeCount;

		// Game
		private Toggle[]	_Game_BaseCamera		= new Toggle[ 2 ];
		private Toggle[]	_Game_Dont_Sleep		= new Toggle[ 2 ];
		private Toggle[]	_Game_End_vibrate		= new Toggle[ 2 ];
		private Toggle[]	_Game_ShakeCamera		= new Toggle[ 2 ];		
		
		private Button		_Btn_Coupon;

		// Alrim
		private Toggle[]	_Alarm_Push_Noty		= new Toggle[ 2 ];
		private Toggle[]	_Alarm_Night_Push_Noty	= new Toggle[ 2 ];
		
		// Join
		private Button		_Btn_Out;
		private Button		_Btn_Guide;
		private Button		_Btn_LogOut;

		// Info
		private Button		_Btn_Cafe;
		private Text		_Info_GameVersion;
		private Text		_Info_PlayerID;

		private Button		_Btn_Naver;
		private Button		_Btn_Google;
		private Button		_Btn_Facebook;
		private Text		_Txt_Google;
		private Text		_Txt_Facebook;

		/// <summary>
		/// Alarm value of the request in flight, set by SendPkt_PushAlarmChange and read by
		/// RecvPushResult to decide which options to store.
		/// </summary>
		private Packet.DataType.ePushAlarm	eCrtPushAlarm;
		/// <summary>
		/// Button that started the request in flight; only the message texts depend on it, not the
		/// stored options.
		/// </summary>
		private eSelectPushBtn				eCrtSelectPushBtn;

		/// <summary>
		/// Push result popups appear only while this is true; it starts false and Show sets it, so
		/// a push reply arriving before the first Show updates options silently.
		/// </summary>
		private bool		bFirstLoadPush;

		/// <summary>
		/// Setup order matters: controls are found, then all toggles are cleared before any handler
		/// is attached, so the clearing cannot fire option writes; InitGameOption runs only after
		/// handlers are attached.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			this.Find<Button>("Panel_Popup/Button_Close").AddEvent(delegate ()
			{
				OnClick_BtnClose ();
			} );

			// Frame and graphic toggles are stored High, Middle, Low at indices 0, 1, 2.
			_Base_Frame[0] = this.Find<Toggle>("Panel_Popup/Group_Nomal/ToggleGroup_Frame/Toggle_High");
			_Base_Frame[1] = this.Find<Toggle>("Panel_Popup/Group_Nomal/ToggleGroup_Frame/Toggle_Middle");
			_Base_Frame[2] = this.Find<Toggle>("Panel_Popup/Group_Nomal/ToggleGroup_Frame/Toggle_Low");

			_Base_GraphicQuality[0] = this.Find<Toggle>("Panel_Popup/Group_Nomal/ToggleGroup_Graphic/Toggle_High");
			_Base_GraphicQuality[1] = this.Find<Toggle>("Panel_Popup/Group_Nomal/ToggleGroup_Graphic/Toggle_Middle");
			_Base_GraphicQuality[2] = this.Find<Toggle>("Panel_Popup/Group_Nomal/ToggleGroup_Graphic/Toggle_Low");

			// Resolution is stored Low at index 0 and High at index 1, the reverse of the frame
			// group, so the option with int value 0 checks the Low toggle.
			_Base_Resolution[1] = this.Find<Toggle>("Panel_Popup/Group_Nomal/ToggleGroup_Resolution/Toggle_High");
			_Base_Resolution[0] = this.Find<Toggle>("Panel_Popup/Group_Nomal/ToggleGroup_Resolution/Toggle_Low");

			_Base_Music = this.Find<Slider>("Panel_Popup/Group_Nomal/Slider_Music");
			_Base_Music_VolumeCount = this.Find<Text>("Panel_Popup/Group_Nomal/Image_MusicVolume/Text_Volume");

			_Base_Sound = this.Find<Slider>("Panel_Popup/Group_Nomal/Slider_Sound");
			_Base_Sound_VolumeCount = this.Find<Text>("Panel_Popup/Group_Nomal/Image_SoundVolume/Text_Volume");


			// Camera High (far) sits at index 0 and Low (near) at index 1; the On/Off groups below
			// keep On at 0 and Off at 1.
			_Game_BaseCamera[1] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_Camera/Toggle_Low");
			_Game_BaseCamera[0] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_Camera/Toggle_High");

			_Game_Dont_Sleep[0] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_ShotDown/Toggle_ON");
			_Game_Dont_Sleep[1] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_ShotDown/Toggle_OFF");

			_Game_End_vibrate[0] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_Alarm/Toggle_ON");
			_Game_End_vibrate[1] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_Alarm/Toggle_OFF");

			_Game_ShakeCamera[0] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_CameraWork/Toggle_ON");
			_Game_ShakeCamera[1] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_CameraWork/Toggle_OFF");
			
			_Alarm_Push_Noty[0] = this.Find<Toggle>("Panel_Popup/Group_Messege/ToggleGroup_SMS/Toggle_ON");
			_Alarm_Push_Noty[1] = this.Find<Toggle>("Panel_Popup/Group_Messege/ToggleGroup_SMS/Toggle_OFF");

			_Alarm_Night_Push_Noty[0] = this.Find<Toggle>("Panel_Popup/Group_Messege/ToggleGroup_Night/Toggle_ON");
			_Alarm_Night_Push_Noty[1] = this.Find<Toggle>("Panel_Popup/Group_Messege/ToggleGroup_Night/Toggle_OFF");

			_Info_GameVersion	= this.Find<Text>("Panel_Popup/Group_Info/Text_VersionVolue");
			_Info_PlayerID		= this.Find<Text>("Panel_Popup/Group_Info/Text_UserIDVolue");
			// Clears every toggle before the handlers below are attached and before InitGameOption
			// checks the stored ones.
			ResetOptions ();

			// Each toggle gets its own handler, which acts only when passed true, so the toggle
			// being switched off does not overwrite the option.
			_Base_Frame[0].AddEvent(delegate (bool isSelect) { this.OnClick_Frame_High (isSelect); });
			_Base_Frame[1].AddEvent(delegate (bool isSelect) { this.OnClick_Frame_Middle (isSelect); });
			_Base_Frame[2].AddEvent(delegate (bool isSelect) { this.OnClick_Frame_Low (isSelect); });

			_Base_GraphicQuality[0].AddEvent(delegate (bool isSelect) { this.OnClick_Graphic_High (isSelect); });
			_Base_GraphicQuality[1].AddEvent(delegate (bool isSelect) { this.OnClick_Graphic_Middle (isSelect); });
			_Base_GraphicQuality[2].AddEvent(delegate (bool isSelect) { this.OnClick_Graphic_Low (isSelect); });

			_Base_Resolution[1].AddEvent(delegate (bool isSelect) { this.OnClick_Resolution_High (isSelect); });
			_Base_Resolution[0].AddEvent(delegate (bool isSelect) { this.OnClick_Resolution_Low (isSelect); });

			// The slider value passed in is ignored; both handlers read the slider directly.
			_Base_Music.onValueChanged.AddListener(delegate (float a) { this.OnSlider_Music (); });
			_Base_Sound.onValueChanged.AddListener(delegate (float a) { this.OnSlider_Sound (); });

			_Game_BaseCamera[1].AddEvent(delegate (bool isSelect) { this.OnClick_BaseCamer_Near (isSelect); });
			_Game_BaseCamera[0].AddEvent(delegate (bool isSelect) { this.OnClick_BaseCamer_Far (isSelect); });

			_Game_Dont_Sleep[0].AddEvent(delegate (bool isSelect) { this.OnClick_Dont_Sleep_ON (isSelect); });
			_Game_Dont_Sleep[1].AddEvent(delegate (bool isSelect) { this.OnClick_Dont_Sleep_OFF (isSelect); });

			_Game_End_vibrate[0].AddEvent(delegate (bool isSelect) { this.OnClick_End_Vibrate_ON (isSelect); });
			_Game_End_vibrate[1].AddEvent(delegate (bool isSelect) { this.OnClick_End_Vibrate_OFF (isSelect); });

			_Game_ShakeCamera[0].AddEvent(delegate (bool isSelect) { this.OnClick_CameraShake_ON (isSelect); });
			_Game_ShakeCamera[1].AddEvent(delegate (bool isSelect) { this.OnClick_CameraShake_OFF (isSelect); });

			_Alarm_Push_Noty[0].AddEvent(delegate (bool isSelect) { this.OnClick_Push_Noty_ON (isSelect); });
			_Alarm_Push_Noty[1].AddEvent(delegate (bool isSelect) { this.OnClick_Push_Noty_OFF (isSelect); });

			_Alarm_Night_Push_Noty[0].AddEvent(delegate (bool isSelect) { this.OnClick_Night_Push_Noty_ON (isSelect); });
			_Alarm_Night_Push_Noty[1].AddEvent(delegate (bool isSelect) { this.OnClick_Night_Push_Noty_OFF (isSelect); });


			_Btn_Out 		= this.Find<Button>("Panel_Popup/Group_Join/Button_OUT");
			_Btn_Guide 		= this.Find<Button>("Panel_Popup/Group_Info/Button_Guide");
			_Btn_Cafe		= this.Find<Button>("Panel_Popup/Group_Info/Button_Cafe");
			_Btn_LogOut		= this.Find<Button>("Panel_Popup/Group_Join/Button_Logout");

			this.Find<Button>("Panel_Popup/Group_Info/Button_GM").AddEvent(OnClick_Btn433CS );
			this.Find<Button>("Panel_Popup/Group_Info/Button_Notice").AddEvent(OnClick_BtnNotice);
			this.Find<Button>("Panel_Popup/Group_Info/Button_Clause").AddEvent(OnClick_BtnClause );
			this.Find<Button>("Panel_Popup/Group_Info/Button_Info").AddEvent(OnClick_BtnInfo );
			this.Find<Button>("Panel_Popup/Group_Info/Button_Copy").AddEvent(OnClick_BtnCopy);
			_Btn_Coupon		= this.Find<Button>("Panel_Popup/Group_Info/Button_Coupon");

			_Btn_Google		= this.Find<Button>("Panel_Popup/Group_Join/Button_Account_1");
			_Btn_Naver		= this.Find<Button>("Panel_Popup/Group_Join/Button_Account_2");
			_Btn_Facebook	= this.Find<Button>("Panel_Popup/Group_Join/Button_Account_3");

			_Btn_LogOut.AddEvent(OnClick_BtnLogout);

			_Txt_Google		= this.Find<Text>("Panel_Popup/Group_Join/Button_Account_1/Text");
			_Txt_Facebook	= this.Find<Text>("Panel_Popup/Group_Join/Button_Account_3/Text");
			// Removes the LocalMessage components from the two account labels before
			// InitGameOption writes their text from code.
			Destroy(_Txt_Google.GetComponent<LocalMessage>());
			Destroy(_Txt_Facebook.GetComponent<LocalMessage>());

			_Btn_Out.AddEvent(OnClick_BtnGameDropOut);
			_Btn_Cafe.AddEvent(OnClick_BtnCafe);
			_Btn_Guide.AddEvent(OnClick_BtnGuide);

			_Btn_Facebook.AddEvent(OnClick_BtnFacebook);
			_Btn_Google.AddEvent(OnClick_BtnGoogle);

			_Btn_Coupon.AddEvent( OnClick_BtnCoupon );


			// Handlers are already attached here, so setting a slider value that differs from its
			// current one runs its value-changed listener.
			InitGameOption ();
			_Btn_Google.GetComponent<Image> ().SetSource (MonoSingleton<AssetManager>.inst.LoadSprite_ButtonCommon ("Btn_Google"));
			_Btn_Naver.Hide ();

			// Guest accounts get no logout or withdrawal buttons.
			if( MonoSingleton<NativeManager>.inst.GetPlatformType() == Packet.DataType.ePlatformType.Guest )
			{
				_Btn_LogOut.Hide ();
				_Btn_Out.Hide ();
			}
		}

		/// <summary>
		/// Steps the popup animation every frame; Show sets the state and start time it uses.
		/// </summary>
		private void Update()
		{
			this.UpdateAnimation();
		}


		/// <summary>
		/// Options are reloaded before the base Show, so the popup opens with current values; the
		/// open animation is then forced on, with the real-time clock as its start time.
		/// </summary>
		public override void Show()
		{
			InitGameOption ();

			base.Show ();

			SetSizeDeltaToOne();
			// From here on, push replies may show their result popups.
			bFirstLoadPush = true;

			_isPlayOnShow = true;
			_playOnShowStateName = "Anim_Popup_OneButton_Open";
			_previousTimeSinceStartup = Time.realtimeSinceStartup;

			if (_isPlayOnShow)
			{
				Play(_playOnShowStateName);
			}
		}

		/// <summary>
		/// Sets every toggle in all nine groups to off, so InitGameOption can check exactly one per
		/// group.
		/// </summary>
		private void ResetOptions()
		{
			for( int i = 0; i < 3; i++ )
			{
				_Base_Frame[ i ].isOn = false;
			}

			for (int i = 0; i < 3; i++)
			{
				_Base_GraphicQuality[ i ].isOn = false;
			}

			for (int i = 0; i < 2; i++)
			{
				_Base_Resolution[ i ].isOn = false;
			}
		

			for (int i = 0; i < 2; i++)
			{
				_Game_BaseCamera[ i ].isOn = false;
			}

			for (int i = 0; i < 2; i++)
			{
				_Game_Dont_Sleep[ i ].isOn = false;
			}

			for (int i = 0; i < 2; i++)
			{
				_Game_End_vibrate[ i ].isOn = false;
			}

			for (int i = 0; i < 2; i++)
			{
				_Game_ShakeCamera[ i ].isOn = false;
			}
			
			for (int i = 0; i < 2; i++)
			{
				_Alarm_Push_Noty[ i ].isOn = false;
			}

			for (int i = 0; i < 2; i++)
			{
				_Alarm_Night_Push_Noty[ i ].isOn = false;
			}
		}

		/// <summary>
		/// Copies every stored option into its control and refreshes the version, account number
		/// and linking buttons; it also serves as the completion callback of platform linking, so
		/// buttons update once a link finishes.
		/// </summary>
		private void InitGameOption()
		{
			// The enum is cast straight to an index, so a stored value outside the array size
			// throws here.
			_Base_Frame[ (int)MonoSingleton<GameOptions>.inst.FRAME_RATE ].isOn = true ;
			_Base_GraphicQuality[ (int)MonoSingleton<GameOptions>.inst.GRAHPIC_QUALITY ].isOn = true;
			_Base_Resolution[ (int)MonoSingleton<GameOptions>.inst.RESOLUTION ].isOn = true;

			_Base_Music.value = MonoSingleton<GameOptions>.inst.MUSIC;
			// The "0%" format multiplies by 100 and rounds, so a volume of 0.755 reads "76%".
			_Base_Music_VolumeCount.text = _Base_Music.value.ToString ("0%");
			_Base_Sound.value = MonoSingleton<GameOptions>.inst.SOUND;
			_Base_Sound_VolumeCount.text = _Base_Sound.value.ToString ("0%");

			_Game_BaseCamera[ (int)MonoSingleton<GameOptions>.inst.BASE_CAMERA ].isOn = true;
			_Game_Dont_Sleep[ (int)MonoSingleton<GameOptions>.inst.DONT_SLEEP ].isOn = true;
			_Game_End_vibrate[ (int)MonoSingleton<GameOptions>.inst.BATTLE_END_VIBRATE ].isOn = true;
			_Game_ShakeCamera[ (int)MonoSingleton<GameOptions>.inst.CAMERA_SHAKE ].isOn = true;

			_Alarm_Push_Noty[ (int)MonoSingleton<GameOptions>.inst.PUSH_NOTY ].isOn = true;
			_Alarm_Night_Push_Noty[ (int)MonoSingleton<GameOptions>.inst.NIGHT_PUSH_NOTY ].isOn = true;

			// Version and account texts are written only when their nodes were found.
			if( _Info_GameVersion != null )
			{
				_Info_GameVersion.text = GameVersion.UIVersionString;
			}

			if( _Info_PlayerID != null )
			{
				_Info_PlayerID.text = MonoSingleton<DataManager>.inst.AccountSN.ToString();
			}

			// 구글 버튼
			if( MonoSingleton<NativeManager>.inst.plugin.IsPlatformConnected() )
			{
				// An already connected account disables the button and gets the text for the
				// linked state; otherwise the button stays clickable with the other text.
				_Btn_Google.DisableEx();
				_Txt_Google.text = MonoSingleton<TableManager>.inst.GetTxtMessage (20914);
			}
			else
			{
				_Btn_Google.EnableEx ();
				_Txt_Google.text = MonoSingleton<TableManager>.inst.GetTxtMessage (20913);
			}


			// 페이스북 버튼
			if( MonoSingleton<NativeManager>.inst.IsFacebookConnected() )
			{
				_Btn_Facebook.DisableEx();
				_Txt_Facebook.text = MonoSingleton<TableManager>.inst.GetTxtMessage (20918);
			}
			else
			{
				_Btn_Facebook.EnableEx();
				_Txt_Facebook.text = MonoSingleton<TableManager>.inst.GetTxtMessage (20917);
			}
		}

		/// <summary>
		/// Closes whichever popup the current canvas has on top.
		/// </summary>
		public void OnClick_BtnClose()
		{
			MonoSingleton<UIManager>.inst.CurCanvas.ClosePopup();
		}

		/// <summary>
		/// Frame, resolution, sleep, vibration and shake handlers store an option only when their
		/// toggle turns on.
		/// </summary>
		public void OnClick_Frame_High( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.FRAME_RATE = GAME_OPTION_FRAME_RATE.HIGH;
			}
		}

		public void OnClick_Frame_Middle( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.FRAME_RATE = GAME_OPTION_FRAME_RATE.MIDDLE;
			}
		}

		public void OnClick_Frame_Low( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.FRAME_RATE = GAME_OPTION_FRAME_RATE.LOW;
			}
		}


		/// <summary>
		/// Quality is stored only on select, but UpdatePostBloom runs for any change of this
		/// toggle, on or off.
		/// </summary>
		public void OnClick_Graphic_High( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.GRAHPIC_QUALITY = GAME_OPTION_GRAPHIC_QUALITY.HIGH;
			}

			MonoSingleton<WorldManager>.inst.CanvasLobby.UpdatePostBloom ();
		}

		public void OnClick_Graphic_Middle( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.GRAHPIC_QUALITY = GAME_OPTION_GRAPHIC_QUALITY.MIDDLE;
			}

			MonoSingleton<WorldManager>.inst.CanvasLobby.UpdatePostBloom ();
		}

		public void OnClick_Graphic_Low( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.GRAHPIC_QUALITY = GAME_OPTION_GRAPHIC_QUALITY.LOW;
			}

			MonoSingleton<WorldManager>.inst.CanvasLobby.UpdatePostBloom ();
		}


		public void OnClick_Resolution_High( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.RESOLUTION = GAME_OPTION_RESOLUTION.BEST;
			}

		}

		public void OnClick_Resolution_Low( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.RESOLUTION = GAME_OPTION_RESOLUTION.RECOMMAND;
			}
		}

		/// <summary>
		/// Music volume goes to the playing background track at once as well as into the options;
		/// sound volume in the next handler is stored only.
		/// </summary>
		public void OnSlider_Music()
		{
			MonoSingleton<SoundManager>.inst.CurrentPlayBGM.SetVolume(_Base_Music.value);
			MonoSingleton<GameOptions>.inst.MUSIC = _Base_Music.value;
			_Base_Music_VolumeCount.text = _Base_Music.value.ToString ("0%");
		}

		public void OnSlider_Sound()
		{
			MonoSingleton<GameOptions>.inst.SOUND = _Base_Sound.value;
			_Base_Sound_VolumeCount.text = _Base_Sound.value.ToString ("0%");
		}

		/// <summary>
		/// During a stage the camera is moved live through CameraMove and the stored option is left
		/// unchanged; only outside a stage is FAR saved.
		/// </summary>
		public void OnClick_BaseCamer_Far( bool input )
		{
			if( input == true )
			{
				// 게임 중이면 배틀 중인지 로비인지 확인해서
				StageController stageController = MonoSingleton<GameObjectManager>.inst.GetStageContrl();
				// A stage controller marks a running stage; without one the choice is a lobby
				// default.
				if (stageController != null)
				{
					GameObject root = Camera.main.transform.root.gameObject;
					if (root == null)
					{
						// Falls back to a named camera root and gives up silently if it is not
						// found either.
						root = GameObject.Find("MainCameraRoot");
						if (root == null)
							return;
					}

					CameraMove cameraMove = root.GetComponent<CameraMove>();
					if (cameraMove != null)
					{
						cameraMove.SetCameraNearFar(true);
					}
				}
				else
					MonoSingleton<GameOptions>.inst.BASE_CAMERA = GAME_OPTION_BASE_CAMERA.FAR;
			}
		}

		/// <summary>
		/// Same flow as the far handler, passing false to select the near camera.
		/// </summary>
		public void OnClick_BaseCamer_Near( bool input )
		{
			if( input == true )
			{
				StageController stageController = MonoSingleton<GameObjectManager>.inst.GetStageContrl();
				if (stageController != null)
				{
					GameObject root = Camera.main.transform.root.gameObject;
					if (root == null)
					{
						root = GameObject.Find("MainCameraRoot");
						if (root == null)
							return;
					}

					CameraMove cameraMove = root.GetComponent<CameraMove>();
					if (cameraMove != null)
					{
						cameraMove.SetCameraNearFar(false);
					}
				}
				else
					MonoSingleton<GameOptions>.inst.BASE_CAMERA = GAME_OPTION_BASE_CAMERA.NEAR;
			}
		}

		public void OnClick_Dont_Sleep_ON( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.DONT_SLEEP = GAME_OPTION_DONT_SLEEP.ON;
			}
		}

		public void OnClick_Dont_Sleep_OFF( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.DONT_SLEEP = GAME_OPTION_DONT_SLEEP.OFF;
			}
		}

		public void OnClick_End_Vibrate_ON( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.BATTLE_END_VIBRATE = GAME_OPTION_BATTLE_END_VIBRATE.ON;
			}
		}

		public void OnClick_End_Vibrate_OFF( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.BATTLE_END_VIBRATE = GAME_OPTION_BATTLE_END_VIBRATE.OFF;
			}
		}

		public void OnClick_CameraShake_ON( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.CAMERA_SHAKE = GAME_OPTION_CAMERA_SHAKE.ON;
			}
		}

		public void OnClick_CameraShake_OFF( bool input )
		{
			if( input == true )
			{
				MonoSingleton<GameOptions>.inst.CAMERA_SHAKE = GAME_OPTION_CAMERA_SHAKE.OFF;
			}
		}
		
		/// <summary>
		/// Sends a request only if the stored option disagrees with the chosen toggle, so a toggle
		/// re-checked to match the current option sends nothing.
		/// </summary>
		public void OnClick_Push_Noty_ON( bool input )
		{
			if (input == true)
			{
				// Remembering the button before sending lets RecvPushResult choose the matching
				// message text.
				if( MonoSingleton<GameOptions>.inst.PUSH_NOTY == GAME_OPTION_PUSH_NOTY.OFF )
				{
					eCrtSelectPushBtn = eSelectPushBtn.Always;

					SendPkt_PushAlarmChange( Packet.DataType.ePushAlarm.Always );
				}
			}
		}

		public void OnClick_Push_Noty_OFF( bool input )
		{
			if (input == true)
			{
				if( MonoSingleton<GameOptions>.inst.PUSH_NOTY == GAME_OPTION_PUSH_NOTY.ON )
				{
					eCrtSelectPushBtn = eSelectPushBtn.Deny;

					SendPkt_PushAlarmChange( Packet.DataType.ePushAlarm.Deny );
				}
			}
		}

		/// <summary>
		/// Night on is sent as Always, so the reply turns both all and night notifications on.
		/// </summary>
		public void OnClick_Night_Push_Noty_ON( bool input )
		{
			if (input == true)
			{
				if( MonoSingleton<GameOptions>.inst.NIGHT_PUSH_NOTY == GAME_OPTION_NIGHT_PUSH_NOTY.OFF )
				{
					eCrtSelectPushBtn = eSelectPushBtn.Night;

					SendPkt_PushAlarmChange( Packet.DataType.ePushAlarm.Always );
				}
			}
		}

		/// <summary>
		/// Night off is sent as OnlyDay, which RecvPushResult stores as all on, night off.
		/// </summary>
		public void OnClick_Night_Push_Noty_OFF( bool input )
		{
			if (input == true)
			{
				if( MonoSingleton<GameOptions>.inst.NIGHT_PUSH_NOTY == GAME_OPTION_NIGHT_PUSH_NOTY.ON )
				{
					eCrtSelectPushBtn = eSelectPushBtn.NightDeny;

					SendPkt_PushAlarmChange( Packet.DataType.ePushAlarm.OnlyDay );
				}
			}
		}

		/// <summary>
		/// Called only after a successful reply; branches on the alarm value that was sent.
		/// Example: Night OFF sent OnlyDay, so the else branch shows the deny text chosen for
		/// NightDeny and stores push on and night push off.
		/// </summary>
		public void RecvPushResult()
		{
			if( eCrtPushAlarm == Packet.DataType.ePushAlarm.Always )
			{
				OpenAgreePushPopup( );

				// Options are stored before the toggles are checked, so a toggle handler run by
				// these changes finds its guard false and sends no second request.
				MonoSingleton<GameOptions>.inst.PUSH_NOTY 		= GAME_OPTION_PUSH_NOTY.ON;
				MonoSingleton<GameOptions>.inst.NIGHT_PUSH_NOTY = GAME_OPTION_NIGHT_PUSH_NOTY.ON;

				_Alarm_Push_Noty[0].isOn 		= true;
				_Alarm_Night_Push_Noty[0].isOn 	= true;
			}
			else if( eCrtPushAlarm == Packet.DataType.ePushAlarm.Deny )
			{
				OpenDenyPushPopup( );

				MonoSingleton<GameOptions>.inst.PUSH_NOTY 		= GAME_OPTION_PUSH_NOTY.OFF;
				MonoSingleton<GameOptions>.inst.NIGHT_PUSH_NOTY = GAME_OPTION_NIGHT_PUSH_NOTY.OFF;

				_Alarm_Push_Noty[1].isOn 		= true;
				_Alarm_Night_Push_Noty[1].isOn 	= true;
			}
			else
			{
				// The OnlyDay branch sets options but checks no toggles; the toggle the user
				// pressed is already on.
				OpenDenyPushPopup( );

				MonoSingleton<GameOptions>.inst.PUSH_NOTY 		= GAME_OPTION_PUSH_NOTY.ON;
				MonoSingleton<GameOptions>.inst.NIGHT_PUSH_NOTY = GAME_OPTION_NIGHT_PUSH_NOTY.OFF;
			}
		}
	

		/// <summary>
		/// Picks the agree text by the button that started the request, appends the local date in
		/// parentheses in year-month-day form, and shows it on the lobby canvas, or on the battle
		/// canvas if there is no lobby.
		/// </summary>
		private void OpenAgreePushPopup()
		{
			string AlarmStr = string.Empty;
	
			if( eCrtSelectPushBtn == eSelectPushBtn.Always )
			{
				AlarmStr = MonoSingleton<TableManager>.inst.GetTxtMessage( 20714 );
			}
			else
			{
				AlarmStr = MonoSingleton<TableManager>.inst.GetTxtMessage( 20939 );
			}

			AlarmStr += "(";
			AlarmStr += System.DateTime.Now.ToString("yyyy-MM-dd"); 
			AlarmStr += ")";

			// Nothing is shown until Show has run once.
			if( bFirstLoadPush == true )
			{
				if( MonoSingleton<UIManager>.inst.CanvasLobby != null )
				{
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup( AlarmStr );
				}
				else if( MonoSingleton<UIManager>.inst.CanvasBattle )
				{
					MonoSingleton<UIManager>.inst.CanvasBattle.ShowOneButtonPopup( AlarmStr );
				}
			}
		}

		/// <summary>
		/// Same as the agree popup, but only the Deny button gets the first text; Night and
		/// NightDeny both get the second.
		/// </summary>
		private void OpenDenyPushPopup()
		{
			string AlarmStr = string.Empty;

			if( eCrtSelectPushBtn == eSelectPushBtn.Deny )
			{
				AlarmStr = MonoSingleton<TableManager>.inst.GetTxtMessage( 20715 ); 
			}
			else
			{
				AlarmStr = MonoSingleton<TableManager>.inst.GetTxtMessage( 20938 ); 
			}

			AlarmStr += "(";
			AlarmStr += System.DateTime.Now.ToString("yyyy-MM-dd"); 
			AlarmStr += ")";
	
			if( bFirstLoadPush == true )
			{
				if( MonoSingleton<UIManager>.inst.CanvasLobby != null )
				{
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup( AlarmStr );
				}
				else if( MonoSingleton<UIManager>.inst.CanvasBattle )
				{
					MonoSingleton<UIManager>.inst.CanvasBattle.ShowOneButtonPopup( AlarmStr );
				}
			}
		}



		// 게임 탈퇴
		private void OnClick_BtnGameDropOut()
		{
			// The withdrawal confirmation shows the character level and nickname under the first
			// text; confirming starts the linked-platform check.
			var messageStr1 = MonoSingleton<TableManager>.inst.GetTxtMessage( 20900 );
			messageStr1 = string.Format( "{0}\nLv.{1} {2}", messageStr1, MonoSingleton<DataManager>.inst.CharacterLevel, MonoSingleton<DataManager>.inst.NickName );
			var messageStr2 = MonoSingleton<TableManager>.inst.GetTxtMessage( 20899 );
			var messageStr3 = MonoSingleton<TableManager>.inst.GetTxtMessage( 20910 );

			MonoSingleton<UIManager>.inst.CanvasLobby.ShowTwoButtonPopup(	messageStr1,
				messageStr2,
				MonoSingleton<TableManager>.inst.GetTxtMessage( 12095 ), null,
				messageStr3,
				delegate()
				{
					SendPkt_PlatformLinkedCheck();
				}
			);
		}

		/// <summary>
		/// Opens the community page in the system browser.
		/// </summary>
		private void OnClick_BtnCafe()
		{
			Application.OpenURL("http://community.example/game-cafe");
		}

		private void OnClick_Btn433CS()
		{
			MonoSingleton<PlatformManager>.inst.Open_433CS_WebPage ();
		}

		/// <summary>
		/// Works only in the lobby scene: closes this popup and opens the help panel unless it is
		/// already current.
		/// </summary>
		private void OnClick_BtnGuide()
		{
			if (string.Equals(MonoSingleton<SceneManager>.inst.CurSceneName, MonoSingleton<SceneManager>.inst.GetSceneName(eSceneType.Lobby)))
			{
				OnClick_BtnClose();

				if( MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType != eUIPanelType.HelpMain )
				{
					MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx( eUIPanelType.HelpMain, -1, true );
				}
			}
		}

		/// 로그아웃
		private void OnClick_BtnLogout()
		{
			// On confirm, auth is cleared before the scene restart, so the restarted game does not
			// sign in again with the old account.
			var messageStr1 = MonoSingleton<TableManager>.inst.GetTxtMessage( 20912 );
			var messageStr2 = MonoSingleton<TableManager>.inst.GetTxtMessage( 20901 );

			MonoSingleton<UIManager>.inst.CanvasLobby.ShowTwoButtonPopup(	messageStr1,
				messageStr2,
				MonoSingleton<TableManager>.inst.GetTxtMessage( 12095 ), null,
				MonoSingleton<TableManager>.inst.GetTxtMessage( 12069 ),
				delegate()
				{
					MonoSingleton<NativeManager>.inst.plugin.Account_ClearAuth();
	
					MonoSingleton<SceneManager>.inst.Restart();
				}
			);
		}

		/// <summary>
		/// Opens the platform notice board.
		/// </summary>
		private void OnClick_BtnNotice()
		{
			MonoSingleton<PlatformManager>.inst.ShowNoticePopup(ePlatform433Noti.Board, null);
		}

		/// <summary>
		/// Terms and privacy both load the user policy first, then open the notice board popup with
		/// the chosen URL in the callback.
		/// </summary>
		private void OnClick_BtnClause()
		{
			// 이용약관
			MonoSingleton<PlatformManager>.inst.LoadUserPolicy( OpenTerms );
		}

		private void OnClick_BtnInfo()
		{
			// 정책/처리방침
			MonoSingleton<PlatformManager>.inst.LoadUserPolicy( OpenPrivacy );
		}

		private void OpenTerms()
		{
			MonoSingleton<UIManager>.inst.OpenPopup( eUIPopupType.NoticeBoard, MonoSingleton<PlatformManager>.inst.GetTermsUrl() );
		}

		private void OpenPrivacy()
		{
			MonoSingleton<UIManager>.inst.OpenPopup( eUIPopupType.NoticeBoard, MonoSingleton<PlatformManager>.inst.GetPrivacyUrl() );
		}

		// 페이스북 연동 하기
		private void OnClick_BtnFacebook()
		{
			// A waiting popup blocks input until the sign-in callback hides it.
			MonoSingleton<UIManager>.inst.ShowPopup_Waiting(false);
			MonoSingleton<NativeManager>.inst.Facebook_SignIn( Recv_FacebookLogin );
		}

		/// <summary>
		/// On success the platform ID is set before the link packet is sent; InitGameOption
		/// refreshes the buttons when linking completes, and a failed sign-in only hides the
		/// waiting popup.
		/// </summary>
		private void Recv_FacebookLogin( bool success )
		{
			MonoSingleton<UIManager>.inst.HidePopup_Waiting(false);

			if (success == true)
			{
				MonoSingleton<NativeManager>.inst.SetPlatformID( Packet.DataType.ePlatformType.Facebook, string.Empty );
				MonoSingleton<NativeManager>.inst.SendPkt_PlatformLinking( Packet.DataType.ePlatformType.Facebook, InitGameOption );
			}
		}

		// 구글 계정 연동 하기
		private void OnClick_BtnGoogle()
		{
			// Same flow for the Google account, through the native plugin's sign-in.
			MonoSingleton<UIManager>.inst.ShowPopup_Waiting(false);
			MonoSingleton<NativeManager>.inst.plugin.Account_SignIn( RecvAccountSignIn );
		}

		private void RecvAccountSignIn( bool success )
		{
			MonoSingleton<UIManager>.inst.HidePopup_Waiting(false);

			if (success == true)
			{
				MonoSingleton<NativeManager>.inst.SendPkt_PlatformLinking( Packet.DataType.ePlatformType.GooglePlus, InitGameOption );
				MonoSingleton<NativeManager>.inst.SetPlatformID( Packet.DataType.ePlatformType.GooglePlus, string.Empty );
			}
		}

		/// <summary>
		/// Copies the numeric account number to the clipboard and confirms with a message.
		/// </summary>
		private void OnClick_BtnCopy()
		{
			MonoSingleton<NativeManager>.inst.plugin.CopyClipboard( MonoSingleton<DataManager>.inst.AccountSN.ToString() );
			MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(  MonoSingleton<TableManager>.inst.GetTxtMessage( 20967 ) );
		}

		/// 쿠폰 
		private void OnClick_BtnCoupon()
		{
			MonoSingleton<UIManager>.inst.OpenPopup( eUIPopupType.Coupon );
		}

		/// <summary>
		/// First server step of withdrawal: asks which platforms are linked to this account.
		/// </summary>
		private void SendPkt_PlatformLinkedCheck()
		{
			PKTPlatformLinkedCheck pktPlatformLinkedCheck = new PKTPlatformLinkedCheck();
			pktPlatformLinkedCheck.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pktPlatformLinkedCheck.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			MonoSingleton<NetworkManager>.inst.SendPacket( pktPlatformLinkedCheck, RecvPkt_PlatformLinkedCheck );
		}

		/// <summary>
		/// The packet is cast to the check result type directly, so this handler must only be
		/// paired with the check request.
		/// </summary>
		private void RecvPkt_PlatformLinkedCheck( Packet.Base.IPacket pkt_ )
		{
			var pktRecv = (Packet.PKTPlatformLinkedCheckResult)pkt_;
			var result = pktRecv.ResultCode;
			switch( result )
			{
				case PKTPlatformLinkedCheckResult.eResultCode.SUCCEED:
					{
						string str1, str2;

						// More than one linked platform asks for a second confirmation; one or
						// none withdraws straight away.
						if( pktRecv.LinkedPlatformList.Count > 1 )
						{
							str1 = MonoSingleton<TableManager>.inst.GetTxtMessage( 20903 );
							str2 = MonoSingleton<TableManager>.inst.GetTxtMessage( 20901 );

							MonoSingleton<UIManager>.inst.CanvasLobby.ShowTwoButtonPopup(	str1,
								str2,
								MonoSingleton<TableManager>.inst.GetTxtMessage( 12095 ), null,
								MonoSingleton<TableManager>.inst.GetTxtMessage( 20910 ),
								delegate()
								{
									SendPkt_GameDropOut();
								}
							);
						}
						else
						{
							SendPkt_GameDropOut();
						}
						break;
					}
				// An account already withdrawn gets the result popup, and closing it quits the
				// app.
				case PKTPlatformLinkedCheckResult.eResultCode.ALREADY_TERMINATE_MEMBERSHIP:
					{
						MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup( (Packet.Base.IPacket) pktRecv, pktRecv.ResultCode, null, null, delegate()
						{
							UnityEngine.Application.Quit();
						});

						break;
					}
				default:
					{
						MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup( (Packet.Base.IPacket) pktRecv, pktRecv.ResultCode );
						break;
					}
			}
		}

		/// <summary>
		/// Second server step of withdrawal, sent with the same account number and auth key.
		/// </summary>
		private void SendPkt_GameDropOut()
		{
			Packet.PKTGameDropOut pktGameDropOut = new Packet.PKTGameDropOut();
			pktGameDropOut.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pktGameDropOut.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			MonoSingleton<NetworkManager>.inst.SendPacket( pktGameDropOut, RecvPkt_GameDropOut );
		}

		/// <summary>
		/// On success local save data and auth are cleared before the final popup, whose button
		/// quits; any other result shows the server's result popup.
		/// </summary>
		private void RecvPkt_GameDropOut( Packet.Base.IPacket pkt_ )
		{
			Packet.PKTGameDropOutResult pktRecv = (Packet.PKTGameDropOutResult)pkt_;

			Packet.PKTGameDropOutResult.eResultCode result = pktRecv.ResultCode;

			if( result == Packet.PKTGameDropOutResult.eResultCode.SUCCEED )
			{
				string str1, str2;

				MonoSingleton<DataManager>.inst.DeleteDeviceSaveData();
				MonoSingleton<NativeManager>.inst.plugin.Account_ClearAuth();

				str1 = MonoSingleton<TableManager>.inst.GetTxtMessage( 20902 );
				str2 = MonoSingleton<TableManager>.inst.GetTxtMessage( 20901 );

				MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(	str1,
					str2,
					MonoSingleton<TableManager>.inst.GetTxtMessage( 12069 ),
					delegate()
					{
						UnityEngine.Application.Quit();

					});
			}
			else
			{
				MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup( (Packet.Base.IPacket) pktRecv, pktRecv.ResultCode );
			}
		}

		/// <summary>
		/// Shared by all four push toggles; it records the sent value for the reply handler.
		/// </summary>
		private void SendPkt_PushAlarmChange( Packet.DataType.ePushAlarm pushAlarmType )
		{
			Packet.PKTPushAlarmChange pktPushAlarmChange = new Packet.PKTPushAlarmChange();
			pktPushAlarmChange.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pktPushAlarmChange.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			// The chained assignment stores the value in eCrtPushAlarm as well as in the packet.
			pktPushAlarmChange.PushAlarmType = eCrtPushAlarm = pushAlarmType;

			MonoSingleton<NetworkManager>.inst.SendPacket( pktPushAlarmChange, RecvPkt_PushAlarmChange );
		}

		/// <summary>
		/// A failed reply shows the result popup and changes no option, so the stored options keep
		/// their old values even though the toggle already moved.
		/// </summary>
		private void RecvPkt_PushAlarmChange( Packet.Base.IPacket pkt_ )
		{
			Packet.PKTPushAlarmChangeResult pktRecv = (Packet.PKTPushAlarmChangeResult)pkt_;

			Packet.PKTPushAlarmChangeResult.eResultCode result = pktRecv.ResultCode;

			if( result == Packet.PKTPushAlarmChangeResult.eResultCode.SUCCEED )
			{
				RecvPushResult();
			}
			else
			{
				MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup( (Packet.Base.IPacket) pktRecv, pktRecv.ResultCode );
			}
		}




	}
}
