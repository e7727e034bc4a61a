/*
 * Keeps player settings and a few session counters in ObscuredPrefs, and applies the display,
 * frame-rate, skinning and native-plugin settings they control. Option properties reload their
 * value from storage on every get, caching it in a field; on set they store it, and most apply it
 * first. Initialize loads and applies the stored options, and Terminate saves some of them and
 * restores the native resolution. At launch, a running flag still true from the last session,
 * together with enough arena entries, raises the persisted arena flag that GameMain later reports.
 */
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;


namespace DORTATIA
{
	// data save & load
	public class GameOptions : MonoManager<GameOptions, DontDestroyable>
	{
		// flag
		GAME_OPTION_FRAME_RATE _optionFrameRate;
		GAME_OPTION_GRAPHIC_QUALITY _optionGraphicQuality;
		GAME_OPTION_RESOLUTION _optionResolution;
		GAME_OPTION_BASE_CAMERA _optionBaseCamera;
		GAME_OPTION_DONT_SLEEP _optionDontSleep;
		GAME_OPTION_BATTLE_END_VIBRATE _optionBattleEndVibrate;
		GAME_OPTION_CAMERA_SHAKE _optionCameraShake;
		GAME_OPTION_PUSH_NOTY _optionPushNoty;
		GAME_OPTION_NIGHT_PUSH_NOTY _optionNightPushNoty;
		GAME_OPTION_GAME_ALARM _optionGameAlarm;
		GAME_OPTION_COLLECTING_DUNGEON_ALARM _optionCollectingDungeonAlarm;
		GAME_OPTION_AGREEMENT_NOTIFY _optionAgreementNotify;

		float _musicVolume;
		float _soundVolume;

		/// <summary>
		/// Captured once in Initialize. SetGameResolution computes every size from this and from
		/// the ratio below, so it needs Initialize to have run first.
		/// </summary>
		UnityEngine.Resolution CurrentResolution;

		/// <summary>
		/// Height divided by width, e.g. 1080 / 1920 = 0.5625. It keeps the aspect ratio when
		/// RECOMMAND shrinks the width.
		/// </summary>
		float _resolutionRatio;

		public override void Initialize()
		{
			// With vSync off, Application.targetFrameRate set by SetFrameRate takes effect.
			QualitySettings.vSyncCount = 0;

			CurrentResolution = Screen.currentResolution;

			_resolutionRatio = (float)CurrentResolution.height / (float)CurrentResolution.width;

			// Reading FRAME_RATE already loads and applies the stored rate through LoadFrameRate;
			// the next line applies it once more.
			_optionFrameRate = FRAME_RATE;
			SetFrameRate(_optionFrameRate);

			_optionGraphicQuality = GRAHPIC_QUALITY;
			SetGraphicQuality(_optionGraphicQuality);

			_optionResolution = RESOLUTION;
			SetGameResolution(_optionResolution);

			_musicVolume = MUSIC;
			_soundVolume = SOUND;

			_optionDontSleep = DONT_SLEEP;
			SetDontSleep(_optionDontSleep);

			bool bRunningFlag = LoadRunningFlag();
			if (bRunningFlag)
			{
				int ArenaCount = LoadArenaCount();
				int ArenaFullCount = LoadArenaFullCount();

				// Example: ArenaCount 5 with ArenaFullCount 2 passes (2 + 3 <= 5), while
				// ArenaCount 4 does not. The test runs only when RunningFlag was still true from
				// the previous launch, meaning a normal quit did not clear it.
				if ((ArenaFullCount + 3) <= ArenaCount)
				{
					SetArenaFlag(true);
				}
			}

			// Marks this session as running. A normal quit sets it back to false, so a true value
			// at the next start means the last session ended without that step.
			SetRunningFlag(true);

		}
		public override void Terminate()
		{
			SaveFrameRate(_optionFrameRate);
			SaveGraphicQuality(_optionGraphicQuality);

			// The screen returns to full native resolution, but the player's chosen setting, not
			// BEST, is what gets saved, so Initialize applies that choice again next time.
			SetGameResolution(GAME_OPTION_RESOLUTION.BEST);
			SaveGameResolution(_optionResolution);
		}

		/// <summary>
		/// The value is stored inverted, so a key that was never written reads as false and loads
		/// as true through LoadCombatAuto. The Skill key below uses the same scheme. Keys are the
		/// stage type's name plus a suffix, giving each stage type its own pair.
		/// </summary>
		public void SaveCombatAuto(STAGE_TYPE StageType, bool bActive)
		{
			bActive = !bActive;
			ObscuredPrefs.SetBool(StageType.ToString() + "Normal", bActive);
			ObscuredPrefs.Save();
		}

		public bool LoadCombatAuto(STAGE_TYPE StageType)
		{
			bool bSaveFlag = ObscuredPrefs.GetBool(StageType.ToString() + "Normal");
			return (!bSaveFlag);
		}

		public void SaveCombatAutoWithSkill(STAGE_TYPE StageType, bool bActive)
		{
			bActive = !bActive;
			ObscuredPrefs.SetBool(StageType.ToString() + "Skill", bActive);
			ObscuredPrefs.Save();
		}

		public bool LoadCombatAutoWithSkill(STAGE_TYPE StageType)
		{
			bool bSaveFlag = ObscuredPrefs.GetBool(StageType.ToString() + "Skill");
			return (!bSaveFlag);
		}

		public void SaveUserEMail(string inputEmailString)
		{
			ObscuredPrefs.SetString("USER_EMAIL", inputEmailString);
			ObscuredPrefs.Save();
		}

		public string LoadUserEMail()
		{
			string saveEmailString = ObscuredPrefs.GetString("USER_EMAIL");
			return saveEmailString;
		}

		public UnityEngine.Resolution GetCurrentResolution()
		{
			return CurrentResolution;
		}
		/// <summary>
		/// Every arena write saves at once. AddArenaCount reads, adds one and writes back, starting
		/// from 0 when the key is unset.
		/// </summary>
		public void SetArenaCount(int input)
		{
			ObscuredPrefs.SetInt("ArenaCount", input);
			ObscuredPrefs.Save();
		}
		public void AddArenaCount()
		{
			int saveFlag = ObscuredPrefs.GetInt("ArenaCount");
			saveFlag += 1;
			SetArenaCount(saveFlag);
		}
		public int LoadArenaCount()
		{
			int saveFlag = ObscuredPrefs.GetInt("ArenaCount");
			return saveFlag;
		}

		public void SetArenaFullCount(int input)
		{
			ObscuredPrefs.SetInt("ArenaFullCount", input);
			ObscuredPrefs.Save();
		}
		public void AddArenaFullCount()
		{
			int saveFlag = ObscuredPrefs.GetInt("ArenaFullCount");
			saveFlag += 1;
			SetArenaFullCount(saveFlag);
		}
		public int LoadArenaFullCount()
		{
			int saveFlag = ObscuredPrefs.GetInt("ArenaFullCount");
			return saveFlag;
		}

		public void SetRunningFlag(bool input)
		{
			ObscuredPrefs.SetBool("RunningFlag", input);
			ObscuredPrefs.Save();
		}
		public bool LoadRunningFlag()
		{
			bool saveFlag = ObscuredPrefs.GetBool("RunningFlag");
			return saveFlag;
		}


		/// <summary>
		/// Raised by Initialize and cleared, together with both counters, by
		/// GameMain.SendGameDataCheck after it reports.
		/// </summary>
		public void SetArenaFlag(bool input)
		{
			ObscuredPrefs.SetBool("ArenaFlag", input);
			ObscuredPrefs.Save();
		}
		public bool LoadArenaFlag()
		{
			bool saveFlag = ObscuredPrefs.GetBool("ArenaFlag");
			return saveFlag;
		}

		/// <summary>
		/// Like the other option properties, the getter reloads from storage and overwrites the
		/// field on each read, so the field only mirrors the last read or write.
		/// </summary>
		public GAME_OPTION_PUSH_NOTY PUSH_NOTY
		{
			get
			{
				_optionPushNoty = LoadPushNoty();
				return _optionPushNoty;
			}
			set
			{
				_optionPushNoty = value;
				SetPushNoty(_optionPushNoty);
				SavePushNoty(_optionPushNoty);
			}
		}

		void SavePushNoty(GAME_OPTION_PUSH_NOTY inputOptionFlag)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_PUSH_NOTY", (int)inputOptionFlag);
			ObscuredPrefs.Save();
		}

		GAME_OPTION_PUSH_NOTY LoadPushNoty()
		{
			// The stored int is cast straight to the enum with no range check, so whatever number
			// is stored comes back as that enum value.
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_PUSH_NOTY");
			GAME_OPTION_PUSH_NOTY optionFlag = (GAME_OPTION_PUSH_NOTY)saveFlag;
  
			return optionFlag;
		}

		void SetPushNoty(GAME_OPTION_PUSH_NOTY inputOptionFlag)
		{
		}

		public GAME_OPTION_NIGHT_PUSH_NOTY NIGHT_PUSH_NOTY
		{
			get
			{
				_optionNightPushNoty = LoadNightPushNoty();
				return _optionNightPushNoty;
			}
			set
			{
				_optionNightPushNoty = value;
				SetNightPushNoty(_optionNightPushNoty);
				SaveNightPushNoty(_optionNightPushNoty);
			}
		}

		void SaveNightPushNoty(GAME_OPTION_NIGHT_PUSH_NOTY inputOptionFlag)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_NIGHT_PUSH_NOTY", (int)inputOptionFlag);
			ObscuredPrefs.Save();
		}

		GAME_OPTION_NIGHT_PUSH_NOTY LoadNightPushNoty()
		{
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_NIGHT_PUSH_NOTY");
			GAME_OPTION_NIGHT_PUSH_NOTY optionFlag = (GAME_OPTION_NIGHT_PUSH_NOTY)saveFlag;

			return optionFlag;
		}

		void SetNightPushNoty(GAME_OPTION_NIGHT_PUSH_NOTY inputOptionFlag)
		{
			// 푸쉬 활성화여부
			MonoSingleton<NativeManager>.inst.plugin.Ban_Nitght_Push((inputOptionFlag == GAME_OPTION_NIGHT_PUSH_NOTY.ON) ? false : true);
		}

		public GAME_OPTION_AGREEMENT_NOTIFY AGREEMENT_NOTIFY
		{
			get
			{
				_optionAgreementNotify = Load_Agreement_Notify();
				return _optionAgreementNotify;
			}
			set
			{
				_optionAgreementNotify = value;
				Set_Agreement_Notify(_optionAgreementNotify);
				Save_Agreement_Notify(_optionAgreementNotify);
			}
		}

		GAME_OPTION_AGREEMENT_NOTIFY Load_Agreement_Notify()
		{
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_AGREEMENT_NOTIFY");
			GAME_OPTION_AGREEMENT_NOTIFY optionFlag = (GAME_OPTION_AGREEMENT_NOTIFY)saveFlag;

			return optionFlag;
		}

		void Save_Agreement_Notify(GAME_OPTION_AGREEMENT_NOTIFY inputOptionFlag)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_AGREEMENT_NOTIFY", (int)inputOptionFlag);
			ObscuredPrefs.Save();
		}

		void Set_Agreement_Notify(GAME_OPTION_AGREEMENT_NOTIFY inputOptionFlag)
		{
		}

		// frame rate
		public GAME_OPTION_FRAME_RATE FRAME_RATE
		{
			get
			{
				_optionFrameRate = LoadFrameRate();
				return _optionFrameRate;
			}
			set
			{
				_optionFrameRate = value;
				SetFrameRate(_optionFrameRate);
				SaveFrameRate(_optionFrameRate);
			}
		}

		void SaveFrameRate(GAME_OPTION_FRAME_RATE inputOptionFlag)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_FRAME_RATE", (int)inputOptionFlag);
			ObscuredPrefs.Save();
		}

		GAME_OPTION_FRAME_RATE LoadFrameRate()
		{
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_FRAME_RATE");
			GAME_OPTION_FRAME_RATE optionFlag = (GAME_OPTION_FRAME_RATE)saveFlag;

			// Loading also applies the rate, so merely reading FRAME_RATE changes
			// Application.targetFrameRate.
			SetFrameRate(optionFlag);

			return optionFlag;
		}

		void SetFrameRate(GAME_OPTION_FRAME_RATE inputOptionFlag)
		{
            switch (inputOptionFlag)
            {
            case GAME_OPTION_FRAME_RATE.HIGH:
                // -1 leaves the rate to the platform default. MIDDLE and any unlisted value both
                // give 24, and LOW gives 15.
                Application.targetFrameRate = -1;
                break;

            case GAME_OPTION_FRAME_RATE.MIDDLE:
                Application.targetFrameRate = 24;
                break;

            case GAME_OPTION_FRAME_RATE.LOW:
                Application.targetFrameRate = 15;
                break;

            default:
                Application.targetFrameRate = 24;            	
            	break;
            };
		}
		

		// graphic quality
		public GAME_OPTION_GRAPHIC_QUALITY GRAHPIC_QUALITY
		{
			get
			{
				_optionGraphicQuality = LoadGraphicQuality();
				return _optionGraphicQuality;
			}
			set
			{
				_optionGraphicQuality = value;
				SetGraphicQuality(_optionGraphicQuality);
				SaveGraphicQuality(_optionGraphicQuality);
			}
		}

		void SaveGraphicQuality(GAME_OPTION_GRAPHIC_QUALITY input)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_GRAPHIC_QUALITY", (int)input);
			ObscuredPrefs.Save();
		}

		GAME_OPTION_GRAPHIC_QUALITY LoadGraphicQuality()
		{
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_GRAPHIC_QUALITY");

			return (GAME_OPTION_GRAPHIC_QUALITY)saveFlag;
		}

		void SetGraphicQuality(GAME_OPTION_GRAPHIC_QUALITY input)
		{
			switch (input)
			{
				case GAME_OPTION_GRAPHIC_QUALITY.HIGH:
					// HIGH and MIDDLE both allow four bone weights per vertex and LOW allows two;
					// any other value leaves the current setting in place.
					QualitySettings.blendWeights = BlendWeights.FourBones;
					break;

				case GAME_OPTION_GRAPHIC_QUALITY.MIDDLE:
					QualitySettings.blendWeights = BlendWeights.FourBones;
					break;

				case GAME_OPTION_GRAPHIC_QUALITY.LOW:
					QualitySettings.blendWeights = BlendWeights.TwoBones;
					break;

				default:
					break;
			}
		}

		// resolution
		public GAME_OPTION_RESOLUTION RESOLUTION
		{
			get
			{
				_optionResolution = LoadGameResolution();
				return _optionResolution;
			}
			set
			{
				_optionResolution = value;
				SetGameResolution(_optionResolution);
				SaveGameResolution(_optionResolution);
			}
		}

		void SaveGameResolution(GAME_OPTION_RESOLUTION input)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_RESOLUTION", (int)input);
			ObscuredPrefs.Save();
		}

		GAME_OPTION_RESOLUTION LoadGameResolution()
		{
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_RESOLUTION");
			return (GAME_OPTION_RESOLUTION)saveFlag;
		}

		void SetGameResolution(GAME_OPTION_RESOLUTION input)
		{
			switch (input)
			{
				case GAME_OPTION_RESOLUTION.RECOMMAND:
					// Example: a 1920 x 1080 screen gives width 1440 and height 1440 x 0.5625 =
					// 810, both truncated to int. The third argument keeps fullscreen.
					float newWidth = CurrentResolution.width * 0.75f;
					Screen.SetResolution((int)newWidth, (int)(newWidth * _resolutionRatio), true);
					break;

				case GAME_OPTION_RESOLUTION.BEST:
					Screen.SetResolution(CurrentResolution.width, CurrentResolution.height, true);
					break;

				// Any value other than RECOMMAND uses the native size captured in Initialize.
				default:
					Screen.SetResolution(CurrentResolution.width, CurrentResolution.height, true);
					break;
			}
		}


		// sound
		public float MUSIC
		{
			get
			{
				_musicVolume = LoadGameMusic();
				return _musicVolume;
			}
			set
			{
				_musicVolume = value;
				SaveGameMusic(_musicVolume);
			}
		}

		void SaveGameMusic(float input)
		{
			// Volume is stored as 1 minus its value, so an unwritten key, read as 0, loads as full
			// volume 1.0. For example, 0.3 is stored as 0.7 and read back as 0.3.
			float saveFlag = 1.0f - input;
			ObscuredPrefs.SetFloat("GAME_OPTION_MUSIC", saveFlag);
			ObscuredPrefs.Save();
		}

		float LoadGameMusic()
		{
			float saveFlag = ObscuredPrefs.GetFloat("GAME_OPTION_MUSIC");
			float volume = 1.0f - saveFlag;
			return volume;
		}

		public float SOUND
		{
			get
			{
				_soundVolume = LoadGameSound();
				return _soundVolume;
			}
			set
			{
				_soundVolume = value;
				SaveGameSound(_soundVolume);
			}
		}

		void SaveGameSound(float input)
		{
			// Same inverted storage as music, so sound also defaults to 1.0 when nothing has been
			// saved.
			float saveFlag = 1.0f - input;
			ObscuredPrefs.SetFloat("GAME_OPTION_SOUND", saveFlag);
			ObscuredPrefs.Save();
		}

		float LoadGameSound()
		{
			float saveFlag = ObscuredPrefs.GetFloat("GAME_OPTION_SOUND");
			float volume = 1.0f - saveFlag;
			return volume;
		}

		// camera type
		public GAME_OPTION_BASE_CAMERA BASE_CAMERA
		{
			get
			{
				_optionBaseCamera = LoadBaseCamera();
				return _optionBaseCamera;
			}
			set
			{
				_optionBaseCamera = value;
				SetBaseCamera(_optionBaseCamera);
				SaveBaseCamera(_optionBaseCamera);
			}
		}

		void SaveBaseCamera(GAME_OPTION_BASE_CAMERA inputOptionFlag)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_BASE_CAMERA", (int)inputOptionFlag);
			ObscuredPrefs.Save();
		}

		GAME_OPTION_BASE_CAMERA LoadBaseCamera()
		{
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_BASE_CAMERA");
			GAME_OPTION_BASE_CAMERA optionFlag = (GAME_OPTION_BASE_CAMERA)saveFlag;
			
			return optionFlag;
		}

		void SetBaseCamera(GAME_OPTION_BASE_CAMERA inputOptionFlag)
		{

		}




		// sleep mode
		public GAME_OPTION_DONT_SLEEP DONT_SLEEP
		{
			get
			{
				_optionDontSleep = LoadDontSleep();
				return _optionDontSleep;
			}
			set
			{
				_optionDontSleep = value;
				SetDontSleep(_optionDontSleep);
				SaveDontSleep(_optionDontSleep);
			}
		}

		void SaveDontSleep(GAME_OPTION_DONT_SLEEP inputOptionFlag)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_DONT_SLEEP", (int)inputOptionFlag);
			ObscuredPrefs.Save();
		}

		GAME_OPTION_DONT_SLEEP LoadDontSleep()
		{
			// Loading also applies the value through the native plugin, so reading DONT_SLEEP
			// changes sleep behaviour too; an unset key gives 0.
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_DONT_SLEEP", 0);
			GAME_OPTION_DONT_SLEEP optionFlag = (GAME_OPTION_DONT_SLEEP)saveFlag;

			// UnityEngine Screen.sleepTimeout 조정 기능 추가
			SetDontSleep(optionFlag);

			return optionFlag;
		}

		void SetDontSleep(GAME_OPTION_DONT_SLEEP inputOptionFlag)
		{
			// Needs the NativeManager singleton and its plugin to be reachable whenever this
			// option is loaded or changed, including during Initialize.
			MonoSingleton<NativeManager>.inst.plugin.SetDontSleep(inputOptionFlag);
		}



		// battle end vibrate
		public GAME_OPTION_BATTLE_END_VIBRATE BATTLE_END_VIBRATE
		{
			// Unlike the display options, this and CAMERA_SHAKE are only stored and read back,
			// never applied within this class.
			get
			{
				_optionBattleEndVibrate = LoadBattleEndVibrate();
				return _optionBattleEndVibrate;
			}
			set
			{
				_optionBattleEndVibrate = value;
				SaveBattleEndVibrate(_optionBattleEndVibrate);
			}
		}

		void SaveBattleEndVibrate(GAME_OPTION_BATTLE_END_VIBRATE inputOptionFlag)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_BATTLE_END_VIBRATE", (int)inputOptionFlag);
			ObscuredPrefs.Save();
		}

		GAME_OPTION_BATTLE_END_VIBRATE LoadBattleEndVibrate()
		{
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_BATTLE_END_VIBRATE");
			GAME_OPTION_BATTLE_END_VIBRATE optionFlag = (GAME_OPTION_BATTLE_END_VIBRATE)saveFlag;

			return optionFlag;
		}




		// camera shake
		public GAME_OPTION_CAMERA_SHAKE CAMERA_SHAKE
		{
			get
			{
				_optionCameraShake = LoadCameraShake();
				return _optionCameraShake;
			}
			set
			{
				_optionCameraShake = value;
				SaveCameraShake(_optionCameraShake);
			}
		}

		void SaveCameraShake(GAME_OPTION_CAMERA_SHAKE inputOptionFlag)
		{
			ObscuredPrefs.SetInt("GAME_OPTION_CAMERA_SHAKE", (int)inputOptionFlag);
			ObscuredPrefs.Save();
		}

		GAME_OPTION_CAMERA_SHAKE LoadCameraShake()
		{
			int saveFlag = ObscuredPrefs.GetInt("GAME_OPTION_CAMERA_SHAKE");
			GAME_OPTION_CAMERA_SHAKE optionFlag = (GAME_OPTION_CAMERA_SHAKE)saveFlag;

			return optionFlag;
		}
	}
}
