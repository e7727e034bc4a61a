/*
 * In-battle option popup for music and sound volume and four two-way game options: base camera,
 * don't sleep, battle-end vibrate and camera shake. Each two-way option is a pair of toggles
 * indexed by its enum value. Awake finds the controls, clears every toggle and only then attaches
 * listeners. Show clears the toggles again, turns on the toggle matching each stored GameOptions
 * value and loads the sliders. Slider moves write to GameOptions at once, toggle handlers act only
 * when a toggle turns on, and Hide resumes the pause popup's timer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_StageOption : UIPopup
    {
        private Slider _Base_Music;
        private Text _Base_Music_VolumeCount;
        private Slider _Base_Sound;
        private Text _Base_Sound_VolumeCount;
        /// <summary>
        /// Each pair holds two toggles indexed by an option enum cast to int, so every value of
        /// those enums must be 0 or 1 to fit the two slots.
        /// </summary>
        private Toggle[] _Game_BaseCamera = new Toggle[2];
        private Toggle[] _Game_Dont_Sleep = new Toggle[2];
        private Toggle[] _Game_End_vibrate = new Toggle[2];
        private Toggle[] _Game_ShakeCamera = new Toggle[2];

        public UIPopup_StageOption() : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            this.Find<Button>("Panel_Popup/Button_Close").AddEvent(() =>
            {
                this.OnClick_BtnClose();
            });

            this._Base_Music = this.Find<Slider>("Panel_Popup/Group_Nomal/Slider_Music");
            this._Base_Music_VolumeCount = this.Find<Text>("Panel_Popup/Group_Nomal/Image_MusicVolume/Text_Volume"); ;
            this._Base_Sound = this.Find<Slider>("Panel_Popup/Group_Nomal/Slider_Sound");
            this._Base_Sound_VolumeCount = this.Find<Text>("Panel_Popup/Group_Nomal/Image_SoundVolume/Text_Volume");

            // The FAR and NEAR enum slots map to the High and Low toggles respectively.
            this._Game_BaseCamera[(int)GAME_OPTION_BASE_CAMERA.FAR] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_Camera/Toggle_High");
            this._Game_BaseCamera[(int)GAME_OPTION_BASE_CAMERA.NEAR] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_Camera/Toggle_Low");

            this._Game_Dont_Sleep[(int)GAME_OPTION_DONT_SLEEP.ON] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_ShotDown/Toggle_ON");
            this._Game_Dont_Sleep[(int)GAME_OPTION_DONT_SLEEP.OFF] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_ShotDown/Toggle_OFF");

            this._Game_End_vibrate[(int)GAME_OPTION_BATTLE_END_VIBRATE.ON] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_Alarm/Toggle_ON");
            this._Game_End_vibrate[(int)GAME_OPTION_BATTLE_END_VIBRATE.OFF] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_Alarm/Toggle_OFF");

            this._Game_ShakeCamera[(int)GAME_OPTION_CAMERA_SHAKE.ON] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_CameraWork/Toggle_ON");
            this._Game_ShakeCamera[(int)GAME_OPTION_CAMERA_SHAKE.OFF] = this.Find<Toggle>("Panel_Popup/Group_Game/ToggleGroup_CameraWork/Toggle_OFF");

            // Clearing runs before any listener is attached, so these first isOn changes reach no
            // handler.
            this.ResetOptions();

            // The float argument is ignored; each handler reads the slider's own value.
            this._Base_Music.onValueChanged.AddListener((float a) => { this.OnSlider_Music(); });
            this._Base_Sound.onValueChanged.AddListener((float a) => { this.OnSlider_Sound(); });

            // The FAR toggle calls the Far handler and the NEAR toggle calls the Near handler, so
            // each toggle stores its own value.
            this._Game_BaseCamera[(int)GAME_OPTION_BASE_CAMERA.FAR].AddEvent((bool isSelect) => { this.OnClick_BaseCamer_Far(isSelect); });
            this._Game_BaseCamera[(int)GAME_OPTION_BASE_CAMERA.NEAR].AddEvent((bool isSelect) => { this.OnClick_BaseCamer_Near(isSelect); });

            this._Game_Dont_Sleep[(int)GAME_OPTION_DONT_SLEEP.ON].AddEvent((bool isSelect) => { this.OnClick_Dont_Sleep_ON(isSelect); });
            this._Game_Dont_Sleep[(int)GAME_OPTION_DONT_SLEEP.OFF].AddEvent((bool isSelect) => { this.OnClick_Dont_Sleep_OFF(isSelect); });

            this._Game_End_vibrate[(int)GAME_OPTION_BATTLE_END_VIBRATE.ON].AddEvent((bool isSelect) => { this.OnClick_End_Vibrate_ON(isSelect); });
            this._Game_End_vibrate[(int)GAME_OPTION_BATTLE_END_VIBRATE.OFF].AddEvent((bool isSelect) => { this.OnClick_End_Vibrate_OFF(isSelect); });

            this._Game_ShakeCamera[(int)GAME_OPTION_CAMERA_SHAKE.ON].AddEvent((bool isSelect) => { this.OnClick_CameraShake_ON(isSelect); });
            this._Game_ShakeCamera[(int)GAME_OPTION_CAMERA_SHAKE.OFF].AddEvent((bool isSelect) => { this.OnClick_CameraShake_OFF(isSelect); });
        }

        /// <summary>
        /// Drives the popup animation every frame; Show seeds its reference time from
        /// Time.realtimeSinceStartup, which keeps advancing while the pause popup holds
        /// Time.timeScale at 0.
        /// </summary>
        private void Update()
        {
            base.UpdateAnimation();
        }

        public override void Show()
        {
            // Every toggle is cleared before the stored options turn one per pair back on, so only
            // the matching toggle of each pair ends up on; handlers ignore false, so the clearing
            // writes no option.
            this.ResetOptions();

            this.InitGameOption();

            base.Show();

            this.SetSizeDeltaToOne();

            // The flag is set just before it is tested, so the open animation plays on every Show.
            this._isPlayOnShow = true;
            this._playOnShowStateName = "Anim_Popup_OneButton_Open";
            this._previousTimeSinceStartup = Time.realtimeSinceStartup;

            if (this._isPlayOnShow)
            {
                base.Play(this._playOnShowStateName);
            }
        }

        public override void Hide()
        {
            // This popup is opened from the pause popup, which leaves time frozen when it hands
            // over to options, so closing here restores that popup's saved time scale.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PopupStagePause.PlayTimer();

            base.Hide();
        }

        #region UISetting

        private void ResetOptions()
        {
            // 타이머를 잠깐 중단 했다가 다음에 다시 돌아왔을떄 중단 했다가 다시 시작하려고 하니 현재 설정 수치가 아니라
            // 초기 설정값으로 다시 시작이 된다. 그래서 해당부분 초기화를 다시 해준다.

            for (int i = 0; i < 2; ++i)
            {
                this._Game_BaseCamera[i].isOn = false;
            }

            for (int i = 0; i < 2; ++i)
            {
                this._Game_Dont_Sleep[i].isOn = false;
            }

            for (int i = 0; i < 2; ++i)
            {
                this._Game_End_vibrate[i].isOn = false;
            }

            for (int i = 0; i < 2; ++i)
            {
                this._Game_ShakeCamera[i].isOn = false;
            }
        }

        private void InitGameOption()
        {
            this._Base_Music.value = MonoSingleton<GameOptions, DontDestroyable>.inst.MUSIC;
            // The "0%" format multiplies by 100 and rounds, so a slider value of 0.75 shows as
            // 75%.
            this._Base_Music_VolumeCount.text = this._Base_Music.value.ToString("0%");
            this._Base_Sound.value = MonoSingleton<GameOptions, DontDestroyable>.inst.SOUND;
            this._Base_Sound_VolumeCount.text = this._Base_Sound.value.ToString("0%");

            // The stored enum value, cast to int, picks which toggle of each pair is turned on, so
            // a stored NEAR turns on the toggle in the NEAR slot.
            this._Game_BaseCamera[(int)MonoSingleton<GameOptions, DontDestroyable>.inst.BASE_CAMERA].isOn = true;
            this._Game_Dont_Sleep[(int)MonoSingleton<GameOptions, DontDestroyable>.inst.DONT_SLEEP].isOn = true;
            this._Game_End_vibrate[(int)MonoSingleton<GameOptions, DontDestroyable>.inst.BATTLE_END_VIBRATE].isOn = true;
            this._Game_ShakeCamera[(int)MonoSingleton<GameOptions, DontDestroyable>.inst.CAMERA_SHAKE].isOn = true;
        }
        #endregion

        #region OnClick

        public void OnClick_BtnClose()
        {
            // Closes through whichever canvas is current rather than through CanvasBattle
            // directly.
            MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ClosePopup();
        }

        public void OnSlider_Music()
        {
            // Music is applied at once to the playing BGM and stored; the sound handler below only
            // updates the stored option and its label.
            MonoSingleton<SoundManager, DontDestroyable>.inst.CurrentPlayBGM.SetVolume(this._Base_Music.value);
            MonoSingleton<GameOptions, DontDestroyable>.inst.MUSIC = this._Base_Music.value;
            this._Base_Music_VolumeCount.text = this._Base_Music.value.ToString("0%");
        }

        public void OnSlider_Sound()
        {
            MonoSingleton<GameOptions, DontDestroyable>.inst.SOUND = this._Base_Sound.value;
            this._Base_Sound_VolumeCount.text = this._Base_Sound.value.ToString("0%");
        }

        public void OnClick_BaseCamer_Far(bool input)
        {
            // A false value does nothing, so only selecting a toggle has an effect.
            if (input)
            {
                // Inside a stage the camera is moved at once and BASE_CAMERA is not written;
                // outside a stage only the stored option changes.
                StageController stageController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
                if (null != stageController)
                {
                    // The camera root is taken from the main camera's root object, with a search
                    // for MainCameraRoot as fallback; without a root the handler returns without
                    // doing anything.
                    GameObject obj = Camera.main.transform.root.gameObject;
                    if (null == obj)
                    {
                        obj = GameObject.Find("MainCameraRoot");
                        if (null == obj)
                        {
                            return;
                        }
                    }

                    CameraMove cameraMove = obj.GetComponent<CameraMove>();
                    if (null != cameraMove)
                    {
                        // Passing true selects the far distance; the Near handler passes false.
                        cameraMove.SetCameraNearFar(true);
                    }
                }
                else
                {
                    MonoSingleton<GameOptions, DontDestroyable>.inst.BASE_CAMERA = GAME_OPTION_BASE_CAMERA.FAR;
                }
            }
        }

        public void OnClick_BaseCamer_Near(bool input)
        {
            if (input)
            {
                StageController stageController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
                // Mirrors the Far handler, passing false to the camera and storing NEAR outside a
                // stage.
                if (null != stageController)
                {
                    GameObject obj = Camera.main.transform.root.gameObject;
                    if (null == obj)
                    {
                        obj = GameObject.Find("MainCameraRoot");
                        if (null == obj)
                        {
                            return;
                        }
                    }

                    CameraMove cameraMove = obj.GetComponent<CameraMove>();
                    if (null != cameraMove)
                    {
                        cameraMove.SetCameraNearFar(false);
                    }
                }
                else
                {
                    MonoSingleton<GameOptions, DontDestroyable>.inst.BASE_CAMERA = GAME_OPTION_BASE_CAMERA.NEAR;
                }
            }
        }

        /// <summary>
        /// Each ON/OFF handler pair writes its option only for the toggle being selected, so one
        /// selection stores one value.
        /// </summary>
        public void OnClick_Dont_Sleep_ON(bool input)
        {
            if (input)
            {
                MonoSingleton<GameOptions, DontDestroyable>.inst.DONT_SLEEP = GAME_OPTION_DONT_SLEEP.ON;
            }
        }
        public void OnClick_Dont_Sleep_OFF(bool input)
        {
            if (input)
            {
                MonoSingleton<GameOptions, DontDestroyable>.inst.DONT_SLEEP = GAME_OPTION_DONT_SLEEP.OFF;
            }
        }

        public void OnClick_End_Vibrate_ON(bool input)
        {
            if (input)
            {
                MonoSingleton<GameOptions, DontDestroyable>.inst.BATTLE_END_VIBRATE = GAME_OPTION_BATTLE_END_VIBRATE.ON;
            }
        }
        public void OnClick_End_Vibrate_OFF(bool input)
        {
            if (input)
            {
                MonoSingleton<GameOptions, DontDestroyable>.inst.BATTLE_END_VIBRATE = GAME_OPTION_BATTLE_END_VIBRATE.OFF;
            }
        }

        public void OnClick_CameraShake_ON(bool input)
        {
            if (input)
            {
                MonoSingleton<GameOptions, DontDestroyable>.inst.CAMERA_SHAKE = GAME_OPTION_CAMERA_SHAKE.ON;
            }
        }

        public void OnClick_CameraShake_OFF(bool input)
        {
            if (input)
            {
                MonoSingleton<GameOptions, DontDestroyable>.inst.CAMERA_SHAKE = GAME_OPTION_CAMERA_SHAKE.OFF;
            }
        }
        #endregion
    }
}
