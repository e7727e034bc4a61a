/*
 * Runs the user interface of a battle scene for stage, arena and guild race play, on top of the
 * panel and popup dictionaries and navigation stacks inherited from UICanvas. Awake registers the
 * canvas with UIManager and resets per-battle state in DataManager. Start then loads the chat,
 * HUD, begin and result panels chosen by the next stage type and keeps them hidden until they are
 * opened. During play, other game code calls the forwarding methods, which pass skill, HP, spell
 * and camera updates to whichever HUD was loaded. Once loading ends, Update handles the back key
 * through a stack of back actions and may send one packet reporting the player's stats, skills and
 * items to the server.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using System.Security.Cryptography;
using JsonFx.Json;
using Packet;
using System.Net.Sockets;
using Packet.Define;
using Packet.Data;
using Packet.DataType;
using DataType = Packet.DataType;
using Define = Packet.Define;

namespace DORTATIA
{
    //==================================================================================================
    // UICanvas_Battle
    //==================================================================================================
    public class UICanvas_Battle : UICanvas
    {
        //==================================================================================================
        // UICanvas_Battle_Field
        //==================================================================================================
        #region UICanvas_Battle_Field
        //==================================================================================================
        #region * public Field

        #endregion

        #region * private Field
        private static readonly int CHECK_REVIVAL_VALUE;
        #endregion
        //==================================================================================================
        #endregion

        //==================================================================================================
        // UICanvas_Battle_Property
        //==================================================================================================
        #region UICanvas_Battle_Property
        //==================================================================================================
        #region * private Property
        private Transform _tmPanelBattleText;
        /// <summary>
        /// Transform of the "BattleUI" child found in Awake; Transform.Find gives null when no such
        /// child exists.
        /// </summary>
        public Transform TmPanelBattleText { get { return _tmPanelBattleText; } private set { } }
        //--------------------------------------------------------------------------------------------------
        private cSecurityInfo _securityInfo;
        //--------------------------------------------------------------------------------------------------
        private StageController _stageController;
        /// <summary>
        /// Both controllers come from the same "StageSceneLoader" object in Awake; either is null
        /// when that object lacks the component.
        /// </summary>
        public StageController StageController { get { return _stageController; } private set { } }
        private ArenaController _arenaController;
        public ArenaController ArenaController { get { return _arenaController; } private set { } }
        //--------------------------------------------------------------------------------------------------
        private bool _isInitBattlePanel = false;
        /// <summary>
        /// False until Start has finished loading every panel InitBattlePanel adds, so callers can
        /// poll it before touching the HUD accessors.
        /// </summary>
        public bool IsInitBattlePanel { get { return _isInitBattlePanel; } private set { } }
        //--------------------------------------------------------------------------------------------------
        private bool _isBackBtnProcess = false;
        /// <summary>
        /// True only while UpdateBackButton is running a back action, so code reached from that
        /// action can tell the back key triggered it.
        /// </summary>
        public bool IsBackBtnProcess { get { return _isBackBtnProcess; } private set { } }
        //--------------------------------------------------------------------------------------------------
        private bool _isEndBattle = false;
        /// <summary>
        /// Set by HidePopupAll; once true, OnApplicationPause stops opening the pause popup and the
        /// back key is ignored unless IsEnableBackButton_WhenEndBattle is also true.
        /// </summary>
        public bool IsEndBattle { get { return _isEndBattle; } set { _isEndBattle = value; } }
        //--------------------------------------------------------------------------------------------------
        private bool _isBattleSceneEnd = false;
        /// <summary>
        /// When true, UpdateSecurity returns at once, so no security packet goes out after the
        /// scene is marked ended.
        /// </summary>
        public bool IsBattleSceneEnd { get { return _isBattleSceneEnd; } set { _isBattleSceneEnd = value; } }
        //--------------------------------------------------------------------------------------------------
        private bool _isEnableBackButton_WhenEndBattle = false;
        /// <summary>
        /// Reset to false in Awake; setting it lets the back key keep working after IsEndBattle has
        /// been set.
        /// </summary>
        public bool IsEnableBackButton_WhenEndBattle { get { return _isEnableBackButton_WhenEndBattle; } set { _isEnableBackButton_WhenEndBattle = value; } }
        //--------------------------------------------------------------------------------------------------
        public bool IsExistPanel_StageHUD { get { return _dictPanel.ContainsKey(eUIPanelType.StageHUD); } }
        /// <summary>
        /// These two checks decide which HUD every forwarding method targets; InitBattlePanel loads
        /// only one of the two, and StageHUD is chosen first if both were present.
        /// </summary>
        public bool IsExistPanel_ArenaHUD { get { return _dictPanel.ContainsKey(eUIPanelType.ArenaHUD); } }
        //--------------------------------------------------------------------------------------------------
        public UIPanel_ChatMain PanelChatMain { get { return _dictPanel[eUIPanelType.ChatMain] as UIPanel_ChatMain; } }
        /// <summary>
        /// The panel accessors index _dictPanel with no key check and cast with as, so a stored
        /// panel of another type reads as null; guard with IsExistPanel first, as the result-button
        /// methods below do.
        /// </summary>
        public UIPanel_StageHUD PanelStageHUD { get { return _dictPanel[eUIPanelType.StageHUD] as UIPanel_StageHUD; } }
        public UIPanel_StageBegin PanelStageBegin { get { return _dictPanel[eUIPanelType.StageBegin] as UIPanel_StageBegin; } }
        public UIPanel_StageBoss PanelStageBoss { get { return _dictPanel[eUIPanelType.StageBoss] as UIPanel_StageBoss; } }
        public UIPanel_StageResultDefeat PanelStageResultDefeat { get { return _dictPanel[eUIPanelType.StageResultDefeat] as UIPanel_StageResultDefeat; } }
        public UIPanel_StageResultClear PanelStageResultClear { get { return _dictPanel[eUIPanelType.StageResultClear] as UIPanel_StageResultClear; } }
        public UIPanel_StageGuildBuff PanelStageGuildBuff { get { return _dictPanel[eUIPanelType.StageGuildBuff] as UIPanel_StageGuildBuff; } }

        public UIPanel_ArenaHUD PanelArenaHUD { get { return _dictPanel[eUIPanelType.ArenaHUD] as UIPanel_ArenaHUD; } }
        public UIPanel_ArenaBegin PanelArenaBegin { get { return _dictPanel[eUIPanelType.ArenaBegin] as UIPanel_ArenaBegin; } }
        public UIPanel_ArenaResultLose PanelArenaResultLose { get { return _dictPanel[eUIPanelType.ArenaResultLose] as UIPanel_ArenaResultLose; } }
        public UIPanel_ArenaResultWin PanelArenaResultWin { get { return _dictPanel[eUIPanelType.ArenaResultWin] as UIPanel_ArenaResultWin; } }
        public UIPanel_GuildRaceResult PanelGuildRaceResult { get { return _dictPanel[eUIPanelType.GuildRaceResult] as UIPanel_GuildRaceResult; } }
        //--------------------------------------------------------------------------------------------------
        public UIPopup_ChatChannel PopupChatChannel { get { return _dictPopup[eUIPopupType.ChatChannel] as UIPopup_ChatChannel; } }
        /// <summary>
        /// Popups are read the same way from _dictPopup, so check IsExistPopup before reading one,
        /// as HidePopupAll and HidePopupChatAll do.
        /// </summary>
        public UIPopup_ChatCharacterInfo PopupChatCharacterInfo { get { return _dictPopup[eUIPopupType.ChatCharacterInfo] as UIPopup_ChatCharacterInfo; } }
        public UIPopup_ItemSpec PopupItemSpec { get { return _dictPopup[eUIPopupType.ItemSpec] as UIPopup_ItemSpec; } }
        public UIPopup_TutorialMain PopupTutorialMain { get { return _dictPopup[eUIPopupType.TutorialMain] as UIPopup_TutorialMain; } }
        public UIPopup_StagePause PopupStagePause { get { return _dictPopup[eUIPopupType.StagePause] as UIPopup_StagePause; } }
        public UIPopup_StageOption PopupStageOption { get { return _dictPopup[eUIPopupType.StageOption] as UIPopup_StageOption; } }
        public UIPopup_StageResultFail PopupStageResultFail { get { return _dictPopup[eUIPopupType.StageResultFail] as UIPopup_StageResultFail; } }
        #endregion
        //==================================================================================================
        #endregion

        //==================================================================================================
        // UICanvas_Battle_Main
        //==================================================================================================
        #region UICanvas_Battle_Main
        //==================================================================================================
        #region * override UICanvas
        protected override void Awake()
        {
            // Registers this canvas with UIManager first, so calls that reach the battle canvas
            // through UIManager.CanvasBattle, such as the waiting-popup and one-button-popup calls
            // below, land on this instance.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle = FindObjectOfType(typeof(UICanvas_Battle)) as UICanvas_Battle;
            base.Awake();

            var tmRoot = transform;

            // The "BattleUI" child is looked up once and shown as soon as the canvas wakes.
            _tmPanelBattleText = tmRoot.Find("BattleUI");
            Extension.Show(_tmPanelBattleText);

            // Both controllers are read from one scene object; GameObject.Find returns null when
            // no object has that name, and the GetComponent call would then throw.
            _stageController = GameObject.Find("StageSceneLoader").GetComponent<StageController>();
            _arenaController = GameObject.Find("StageSceneLoader").GetComponent<ArenaController>();

            // Per-battle data is reset here, before Start begins loading panels, so the security
            // roll, quit reason and history stacks are fresh for this battle.
            InitBattleData();
            _isEnableBackButton_WhenEndBattle = false;
        }

        /// <summary>
        /// Unity runs Start as a coroutine because it returns IEnumerator; IsInitBattlePanel stays
        /// false until every panel InitBattlePanel loads has been added to _dictPanel.
        /// </summary>
        IEnumerator Start()
        {
            _isInitBattlePanel = false;
            yield return StartCoroutine(InitBattlePanel());
            _isInitBattlePanel = true;
        }

        private void Update()
        {
            // Each of the three panel types is passed to the inherited MainUpdate on every frame,
            // even while the scene is still loading.
            MainUpdate(eUIPanelType.StageHUD);
            MainUpdate(eUIPanelType.ArenaHUD);
            MainUpdate(eUIPanelType.ChatMain);

            // Security sending and back-key handling wait until SceneManager reports that loading
            // has ended.
            if (!MonoSingleton<SceneManager, DontDestroyable>.inst.IsLoadingEnd()) 
                return;

            UpdateSecurity();
            UpdateBackButton();
        }

        private void OnApplicationPause(bool isPause_)
        {
            if (MonoSingleton<SceneManager, DontDestroyable>.inst.IsLoadingEnd())
            {
                // Pausing the application after loading opens the pause popup, unless HidePopupAll
                // has already marked the battle ended.
                if (isPause_)
                {
                    if (!_isEndBattle)
                        StartPopup(eUIPopupType.StagePause);
                }
            }
        }

        /// <summary>
        /// Steps back one panel: clears and backs out the current panel's popups, pops the previous
        /// panel type from history and shows it, then drops the top back action. The back button is
        /// disabled for the whole sequence, so UpdateBackButton ignores a second press until it
        /// finishes.
        /// </summary>
        public override void BackwardPanel()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
            _dictPanel[_curPanelType].ClearStack_Popup();
            _dictPanel[_curPanelType].Back();

            if (_stackPrevPanelType.Count > 0)
            {
                // The panel being left is kept in _nextPanelType; when the restored panel sits on
                // the PanelPopup layer, the panel now at the top of history is hidden and the
                // overlay is moved last among its siblings, so it draws on top.
                _nextPanelType = _curPanelType;
                _curPanelType = _stackPrevPanelType.Pop();

                if (_dictPanel[_curPanelType].IsLayerType_PanelPopup && !Extension.IsNullOrEmpty(_stackPrevPanelType))
                    _dictPanel[PrevPanelType].Hide();

                if (_dictPanel[_curPanelType].IsLayerType_PanelPopup)
                    _dictPanel[_curPanelType].SetAsLastSibling();

                _dictPanel[_curPanelType].Show();
            }

            // The back action belonging to the panel just left is discarded; an empty stack is
            // left as it is.
            if (_stackBackButton.Count > 0)
                _stackBackButton.Pop();

            // Final and PostOpenPanel run on the current panel even when history was empty and no
            // panel change happened.
            _dictPanel[_curPanelType].Final();
            PostOpenPanel();
            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
        }

        /// <summary>
        /// Synchronous loader used by OpenPanel; it returns null for a panel type with no entry, or
        /// with an empty path, in Const.URL_PANEL_PREFAB.
        /// </summary>
        protected override UIPanel LoadPanelPrefab(eUIPanelType panelType_)
        {
            if (!Const.URL_PANEL_PREFAB.ContainsKey(panelType_))
                return null;

            if (string.IsNullOrEmpty(Const.URL_PANEL_PREFAB[panelType_]))
                return null;

            UIControl ctrl = LoadUIPrefab(Const.URL_PANEL_PREFAB[panelType_]);
            // A panel prefab without its own Canvas gets one, plus a GraphicRaycaster, so it is
            // drawn as a separate canvas and receives pointer input.
            if (null == ctrl.GetComponent<Canvas>())
            {
                ctrl.gameObject.AddComponent<Canvas>();
                ctrl.gameObject.AddComponent<GraphicRaycaster>();
            }

            // Regular panels attach to layer root index 4; the layer setup is skipped when no
            // layer roots exist.
            if (!Extension.IsNullOrEmpty(_arrLayerRootTM))
                ctrl.SetLayer(eUILayerType.Panel, _arrLayerRootTM[4]);

            // The as cast gives null when the loaded control is not a UIPanel.
            return ctrl as UIPanel;
        }

        /// <summary>
        /// Coroutine form of LoadPanelPrefab; the result goes back through actAssign_, which
        /// receives null in the same missing-path cases, and the caller reads it after the
        /// coroutine finishes.
        /// </summary>
        protected override IEnumerator LoadPanelPrefabAsync(eUIPanelType panelType_, Action<UIPanel> actAssign_)
        {
            if (!Const.URL_PANEL_PREFAB.ContainsKey(panelType_))
            {
                actAssign_(null);
                yield break;
            }

            if (string.IsNullOrEmpty(Const.URL_PANEL_PREFAB[panelType_]))
            {
                actAssign_(null);
                yield break;
            }

            UIControl ctrl = null;
            yield return StartCoroutine(LoadUIPrefabAsync(Const.URL_PANEL_PREFAB[panelType_],
                (UIControl panel_) => { ctrl = panel_; }));

            if (null == ctrl.GetComponent<Canvas>())
            {
                ctrl.gameObject.AddComponent<Canvas>();
                ctrl.gameObject.AddComponent<GraphicRaycaster>();
            }

            if (!Extension.IsNullOrEmpty(_arrLayerRootTM))
            {
                // ChatMain is placed on the PanelPopup layer at root index 2; every other panel
                // goes on the Panel layer at root index 4.
                if (panelType_ == eUIPanelType.ChatMain)
                    ctrl.SetLayer(eUILayerType.PanelPopup, _arrLayerRootTM[2]);
                else
                    ctrl.SetLayer(eUILayerType.Panel, _arrLayerRootTM[4]);
            }

            actAssign_(ctrl as UIPanel);
        }
        #endregion

        /// <summary>
        /// Marks the battle ended before closing anything, which also keeps the app-pause and
        /// back-key paths from reopening the pause popup. Only StagePause is closed, and only when
        /// it exists and is showing.
        /// </summary>
        public void HidePopupAll()
        {
            _isEndBattle = true;

            if (IsExistPopup(eUIPopupType.StagePause) && PopupStagePause.IsShow)
                MonoSingleton<UIManager, DontDestroyable>.inst.ClosePopup();
        }

        /// <summary>
        /// Hides the item spec, chat channel and chat character info popups, skipping any that were
        /// never created; StageFail calls this before showing its result.
        /// </summary>
        public void HidePopupChatAll()
        {
            // 아아템 스펙 팝업
            {
                if (IsExistPopup(eUIPopupType.ItemSpec))
                    _dictPopup[eUIPopupType.ItemSpec].Hide();
            }

            if(IsExistPopup(eUIPopupType.ChatChannel))
                _dictPopup[eUIPopupType.ChatChannel].Hide();

            if(IsExistPopup(eUIPopupType.ChatCharacterInfo))
                _dictPopup[eUIPopupType.ChatCharacterInfo].Hide();
        }

        #region Show & Hide Panel
            #region# Open Panel
            /// <summary>
            /// Starts OpenPanelAsync without waiting on it; the back button disabled here is
            /// re-enabled at the end of that coroutine, including on its early exit when the panel
            /// is already current.
            /// </summary>
            public void OpenPanelEx(eUIPanelType nextPanelType_, params object[] args_)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                StartCoroutine(OpenPanelAsync(nextPanelType_, args_));
            }

            /// <summary>
            /// Switches to nextPanelType_, loading its prefab on first use. When _popPanelType is
            /// None, the current panel is pushed onto history and the previous panel is later
            /// hidden unless the new one is a PanelPopup overlay; otherwise nothing is pushed, the
            /// _popPanelType panel is hidden under the same overlay rule, and _popPanelType is
            /// reset to None.
            /// </summary>
            public IEnumerator OpenPanelAsync(eUIPanelType nextPanelType_, params object[] args_)
            {
                // Reopening the panel that is already current only re-enables the back button.
                if (_curPanelType == nextPanelType_)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
                    yield break;
                }

                _nextPanelType = nextPanelType_;
                if (_curPanelType != eUIPanelType.None)
                {
                    // Before the switch, the current panel's popup stack is hidden, and so is the
                    // panel at the top of history, if there is one.
                    _dictPanel[_curPanelType].HideStack_PopupAll();
                    if (!Extension.IsNullOrEmpty(_stackPrevPanelType))
                        _dictPanel[PrevPanelType].Hide();
                }

                // Example: from StageHUD with an empty history and _popPanelType None, opening
                // StageResultClear pushes StageHUD, so BackwardPanel can restore it later.
                if (_popPanelType == eUIPanelType.None && _curPanelType != eUIPanelType.None)
                    _stackPrevPanelType.Push(_curPanelType);

                // _nextPanelType is set and cleared with no yield in between, so other code only
                // sees it set inside this synchronous stretch.
                _nextPanelType = eUIPanelType.None;
                _curPanelType = nextPanelType_;

                if (!_dictPanel.ContainsKey(_curPanelType))
                {
                    UIPanel objPanel = null;
                    yield return StartCoroutine(LoadPanelPrefabAsync(_curPanelType,
                        (UIPanel panel_) => { objPanel = panel_; }));
                    _dictPanel.Add(_curPanelType, objPanel);

                    // A newly loaded panel is held at zero scale while its Load runs and for a
                    // further 0.1 s plus one end-of-frame wait, then restored to full scale, so it
                    // does not appear before it has loaded.
                    objPanel.LocalScale = Vector3.zero;
                    yield return StartCoroutine(objPanel.Load(args_));
                    yield return new WaitForSeconds(0.1f);
                    yield return new WaitForEndOfFrame();
                    objPanel.LocalScale = Vector3.one;
                }

                UIControl curPanel = _dictPanel[_curPanelType];
                // Init, Show and Final run in this order on every open, also for panels loaded
                // earlier; here args_ reach all three, while OpenPanel calls Final without
                // arguments.
                curPanel.Init(args_);
                curPanel.Show();
                curPanel.Final(args_);
                PostOpenPanel();

                // One frame passes before the previous panel is hidden, so the new panel is
                // already showing when the old one goes away.
                yield return null;

                if (_popPanelType == eUIPanelType.None)
                {
                    if (IsExistPrevPanelType && PrevPanelType != eUIPanelType.None && !IsCurPanelLayerType_PanelPopup)
                        _dictPanel[PrevPanelType].Hide();
                }
                else
                {
                    if (!IsCurPanelLayerType_PanelPopup)
                        _dictPanel[_popPanelType].Hide();
                    _popPanelType = eUIPanelType.None;
                }

                // The back button stays disabled for half a second after the new panel opens.
                yield return new WaitForSeconds(0.5f);
                MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
            }

            /// <summary>
            /// Synchronous twin of OpenPanelAsync with the same history rules, but with no scale-in
            /// delay and no frame wait before hiding. When the panel is already current it returns
            /// at once without re-enabling the back button. At the end it also hides the battle
            /// canvas's waiting popup.
            /// </summary>
            public void OpenPanel(eUIPanelType nextPanelType_, params object[] args_)
            {
                if (_curPanelType == nextPanelType_)
                    return;

                _nextPanelType = nextPanelType_;
                if (_curPanelType != eUIPanelType.None)
                {
                    _dictPanel[_curPanelType].HideStack_PopupAll();
                    if (!Extension.IsNullOrEmpty(_stackPrevPanelType))
                        _dictPanel[PrevPanelType].Hide();
                }

                if (_popPanelType == eUIPanelType.None && _curPanelType != eUIPanelType.None)
                    _stackPrevPanelType.Push(_curPanelType);

                _nextPanelType = eUIPanelType.None;
                _curPanelType = nextPanelType_;

                if (!_dictPanel.ContainsKey(_curPanelType))
                    _dictPanel.Add(_curPanelType, LoadPanelPrefab(_curPanelType));

                // The prefab is loaded on first use and cached in _dictPanel, so later opens of
                // the same type reuse it.
                UIControl curPanel = _dictPanel[_curPanelType];
                curPanel.Init(args_);
                curPanel.Show();
                curPanel.Final();
                PostOpenPanel();

                if (_popPanelType == eUIPanelType.None)
                {
                    if (IsExistPrevPanelType && PrevPanelType != eUIPanelType.None && !IsCurPanelLayerType_PanelPopup)
                        _dictPanel[PrevPanelType].Hide();
                }
                else
                {
                    if (!IsCurPanelLayerType_PanelPopup)
                        _dictPanel[_popPanelType].Hide();
                    _popPanelType = eUIPanelType.None;
                }

                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.HideWaitingPopup();
                MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
            }
            #endregion

            #region# Packet 
            /// <summary>
            /// Stores the stage power data when it is given, flags DataManager's previous character
            /// data, then runs the quit routing in ProcessStageQuit.
            /// </summary>
            public void ProcessLogPacket(eStagePowerType stagePowerType_, StagePowerData stagePowerData_ = null)
            {
                if(stagePowerData_ != null)
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(stagePowerType_, stagePowerData_);

                // 모험 로비가 시작 로비일 경우를 대비
                MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);

                ProcessStageQuit();
            }
            
            /// <summary>
            /// Shows resultCode_ in a one-button popup; confirming it sets which lobby panel opens
            /// first and loads the Lobby scene.
            /// </summary>
            public void ProcessStageStopPacketFailed(string resultCode_, eUIPanelType lobbyPanelType_)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowOneButtonPopup(resultCode_, null, null, delegate() 
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = lobbyPanelType_;
                    MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby);
                });
            }
            #endregion

            #region# Control Panel
            /// <summary>
            /// Presses a result-panel button on the player's behalf, chosen by the current stage
            /// type and DataManager.CurStageQuit: Quit and Pause_Contents pick the Stage button,
            /// while Tutorial and Pause_Lobby pick the Lobby button. Stage types not listed, such
            /// as HonorTower, and a CurStageQuit of None do nothing. CurStageInfoData must not be
            /// null here.
            /// </summary>
            public void ProcessStageQuit()
            {
                switch(MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type)
                {
                    case STAGE_TYPE.Adventure:
                    case STAGE_TYPE.StoryDungeon:
                    case STAGE_TYPE.TabooTower:
                    case STAGE_TYPE.CollectingDungeon:
                    case STAGE_TYPE.ExamTower:
                    case STAGE_TYPE.OrdealTower:
                        switch(MonoSingleton<DataManager, DontDestroyable>.inst.CurStageQuit)
                        {
                            case eStageQuit.Quit:
                                ProcessResultStateBtn_Stage(eStageResultClearStateBtn.Stage);
                                break;

                            case eStageQuit.Tutorial:
                                ProcessResultStateBtn_Stage(eStageResultClearStateBtn.Lobby);
                                break;

                            case eStageQuit.Pause_Lobby:
                            {
                                // 모험, 암흑탑, 시험의 탑 //
                                {
                                    ProcessResultStateBtn_Stage(eStageResultClearStateBtn.Lobby);
                                }
                            }
                            break;

                            case eStageQuit.Pause_Contents:
                                ProcessResultStateBtn_Stage(eStageResultClearStateBtn.Stage);
                                break;
                        }
                        break;

                    case STAGE_TYPE.GuildRace:
                    {
                        switch (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageQuit)
                        {
                            case eStageQuit.Quit:
                                ProcessResultStateBtn_GuildRace(eGuildRaceResultStateBtn.Stage);
                                break;

                            case eStageQuit.Tutorial:
                                ProcessResultStateBtn_GuildRace(eGuildRaceResultStateBtn.Lobby);
                                break;

                            case eStageQuit.Pause_Lobby:
                            {
                                // 길드 레이드 //
                                {
                                    ProcessResultStateBtn_GuildRace(eGuildRaceResultStateBtn.Lobby);
                                }
                            }
                            break;

                            case eStageQuit.Pause_Contents:
                                ProcessResultStateBtn_GuildRace(eGuildRaceResultStateBtn.Stage);
                                break;
                        }
                    }
                    break;

                    // Arena and weekday guild match both resolve through the ArenaResultWin panel,
                    // which InitBattlePanel loads for exactly these two types.
                    case STAGE_TYPE.Arena:
                    case STAGE_TYPE.GuildMatchUpWeekdays:
                        switch (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageQuit)
                        {
                            case eStageQuit.Quit:
                                ProcessResultStateBtn_Arena(eArenaResultStateBtn.Stage);
                                break;

                            case eStageQuit.Tutorial:
                                ProcessResultStateBtn_Arena(eArenaResultStateBtn.Lobby);
                                break;

                            case eStageQuit.Pause_Lobby:
                            {
                                // 투기장, 길드 대항전 //
                                {
                                    ProcessResultStateBtn_Arena(eArenaResultStateBtn.Lobby);
                                }
                            }
                            break;

                            case eStageQuit.Pause_Contents:
                                ProcessResultStateBtn_Arena(eArenaResultStateBtn.Stage);
                                break;
                        }
                        break;
                }
            }

            /// <summary>
            /// This and the forwarding methods after it pass the call to StageHUD when it is
            /// loaded, else to ArenaHUD, else do nothing. StageHUD ignores the eTargetType
            /// argument, while ArenaHUD receives it, with the default Max passed on unchanged.
            /// </summary>
            public void SetCharIcon(int costumeIdx_, eTargetType type_ = eTargetType.Max)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.SetCharIcon(costumeIdx_);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.SetCharIcon(type_, costumeIdx_);
            }

            public void SetCharHP(int curHP_, int maxHP_, eTargetType type_ = eTargetType.Max)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.SetCharHP(curHP_, maxHP_);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.SetCharHP(type_, curHP_, maxHP_);
            }

            public void SetAdvancedTime(bool isAdvancedTime_)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.IsAdvancedTime = isAdvancedTime_;
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.IsAdvancedTime = isAdvancedTime_;
            }

            /// <summary>
            /// Returns StageHUD's AdvancedPlayTime or ArenaHUD's ArenaPlayTime, and 0 when neither
            /// HUD is loaded.
            /// </summary>
            public float GetAdvancedTime()
            {
                if (IsExistPanel_StageHUD)
                    return PanelStageHUD.AdvancedPlayTime;
                else if (IsExistPanel_ArenaHUD)
                    return PanelArenaHUD.ArenaPlayTime;

                return 0;
            }

            /// <summary>
            /// Only StageHUD receives baseObj_; ArenaHUD gets the slot and skill index alone.
            /// </summary>
            public void SetSkill(int slot_, int skillIdx_, GameObject baseObj_ = null)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.SetSkill(slot_, skillIdx_, baseObj_);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.SetSkill(slot_, skillIdx_);
            }

            public void RefreshSkillReserveUI()
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.RefreshSkillReserveUI();
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.RefreshSkillReserveUI();
            }

            public void ResetSkillCoolTime(int slot_)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.ResetSkillCoolTime(slot_);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.ResetSkillCoolTime(slot_);
            }

            public void SetSkillCoolTime(int slot_)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.SetSkillCoolTime(slot_);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.SetSkillCoolTime(slot_);
            }

            public void AddSkillCoolTime(SKILL_SLOT slot_)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.AddSkillCoolTime(slot_);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.AddSkillCoolTime(slot_);
            }

            /// <summary>
            /// Returns null when neither HUD is loaded, so callers must handle a null result.
            /// </summary>
            public CoolTimeBtnInfo GetSkillCoolTimeBtnInfo(int slot_)
            {
                if (IsExistPanel_StageHUD)
                    return PanelStageHUD.GetSkillCoolTimeBtnInfo(slot_);

                else if (IsExistPanel_ArenaHUD)
                    return PanelArenaHUD.GetSkillCoolTimeBtnInfo(slot_);

                return null;
            }

            public void Correction_Remain_CoolTime(int Slot, float fCalTime)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.Correction_Remain_CoolTime(Slot, fCalTime);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.Correction_Remain_CoolTime(Slot, fCalTime);
                
            }

            public void FirstSetCameraNearFar()
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.FirstSetCameraNearFar();
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.FirstSetCameraNearFar();
            }
            public void SetCameraNearFar(bool isInput_)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.SetCameraNearFar(isInput_);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.SetCameraNearFar(isInput_);
            }

            public void SetChatToolTip(eChatMessageType type_, Color[] arrColor_, string[] arrMessage_, float[] arrWidth_, float[] arrPosX_, float gradeX_)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.SetChatToolTip(type_, arrColor_, arrMessage_, arrWidth_, arrPosX_, gradeX_);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.SetChatToolTip(type_, arrColor_, arrMessage_, arrWidth_, arrPosX_, gradeX_);
            }
            public void SetSpell(eTargetType type_, int spellIndex_, float spellTime_, int buffKey)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.SetSpell(type_, spellIndex_, spellTime_, buffKey);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.SetSpell(type_, spellIndex_, spellTime_, buffKey);
            }
            public void UnSetSpell(eTargetType type_, int spellIndex_, int buffKey)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.UnSetSpell(type_, spellIndex_, buffKey);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.UnSetSpell(type_, spellIndex_, buffKey);
            }
            public void UpdateSpell(eTargetType type_, int spellIndex_, float spellTime_, int buffKey)
            {
                if (IsExistPanel_StageHUD)
                    PanelStageHUD.UpdateSpell(type_, spellIndex_, spellTime_, buffKey);
                else if (IsExistPanel_ArenaHUD)
                    PanelArenaHUD.UpdateSpell(type_, spellIndex_, spellTime_, buffKey);
            }
            
            /// <summary>
            /// Handles a lost stage: hides chat popups, shows either the defeat panel or the fail
            /// popup, switches the HUD's advanced-time flag on, records the stage as last played
            /// for some stage types, and updates tutorial state.
            /// </summary>
            public void StageFail(int deathCount_)
            {
                HidePopupChatAll();

                // CHECK_REVIVAL_VALUE is never assigned in this class, so it holds int's default
                // of 0. A stage whose Revival_Price is 0 hides stage chat and opens the defeat
                // panel; any other price stops continuous adventure and opens the fail popup with
                // deathCount_.
                if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Revival_Price == CHECK_REVIVAL_VALUE)
                {
                    MonoSingleton<GameManager, DontDestroyable>.inst.HideStageChatting();

                    OpenPanelEx(eUIPanelType.StageResultDefeat);
                }
                else
                {
                    MonoSingleton<GameManager, DontDestroyable>.inst.ContinuousAdventureStop();

                    OpenPopupEx(eUIPopupType.StageResultFail, deathCount_);
                }

                SetAdvancedTime(true);

                // Adventure writes LastPlayStageIndex slot 0, StoryDungeon slot 1 and
                // CollectingDungeon slot 3; other stage types leave it unchanged. Example: failing
                // StoryDungeon stage 205 sets slot 1 to 205.
                int stageIdx = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Index;
                switch (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type)
                {
                    case STAGE_TYPE.Adventure:
                        MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.LastPlayStageIndex[0] = stageIdx;
                        break;

                    case STAGE_TYPE.StoryDungeon:
                        MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.LastPlayStageIndex[1] = stageIdx;
                        break;

                    case STAGE_TYPE.CollectingDungeon:
                        MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.LastPlayStageIndex[3] = stageIdx;
                        break;
                }

                MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
            }
            #endregion

            #region ※ Btn Click Action
            /// <summary>
            /// These three act as if the player pressed a result button; each does nothing when its
            /// result panel is absent, so a call in a scene that loaded a different result panel
            /// has no effect.
            /// </summary>
            public void ProcessResultStateBtn_Stage(eStageResultClearStateBtn type_)
            {
                if (IsExistPanel(eUIPanelType.StageResultClear))
                    PanelStageResultClear.OnClick_BtnResultState(type_);
            }

            public void ProcessResultStateBtn_GuildRace(eGuildRaceResultStateBtn type_)
            {
                if (IsExistPanel(eUIPanelType.GuildRaceResult))
                    PanelGuildRaceResult.OnClick_BtnResultState(type_);
            }

            public void ProcessResultStateBtn_Arena(eArenaResultStateBtn type_)
            {
                if (IsExistPanel(eUIPanelType.ArenaResultWin))
                    PanelArenaResultWin.OnClick_BtnResultState(type_);
            }
            #endregion
        #endregion

        #region Privite
        /// <summary>
        /// Resets per-battle state: a new security roll, empty panel and back-action history, stage
        /// stop type Succeed, quit reason None, no stop packet pending, cleared tutorial data and
        /// guild buff stats applied. The back button stays disabled until a panel open, a back step
        /// or UpdateBackButton enables it again.
        /// </summary>
        private void InitBattleData()
        {
            _securityInfo = new cSecurityInfo();

            // 스테이지Panel 제어하기 위한 변수들
            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
            _stackPrevPanelType.Clear();
            _stackBackButton.Clear();

            // 각 컨텐츠 (모험, 길드레이드, 투기장 . . .)정보 셋팅
            MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType = eStageStopType.Succeed;
            MonoSingleton<DataManager, DontDestroyable>.inst.CurStageQuit = eStageQuit.None;
            MonoSingleton<DataManager, DontDestroyable>.inst.IsStageStopPacket = false;
            MonoSingleton<DataManager, DontDestroyable>.inst.ClearTutorialData();    // 튜토리얼 정보 초기화

            MonoSingleton<DataManager, DontDestroyable>.inst.SetGuildBuffStat();     // 길드 버프 스탯 정보 적용
        }

        /// <summary>
        /// Loads the battle panels one after another, each hidden right after its Load: ChatMain,
        /// one HUD, the begin panels, then one result panel, all chosen by
        /// SceneManager.NextStageType. Every panel is added with _dictPanel.Add, so this is meant
        /// to run once per canvas. _curPanelType ends as the HUD type, which later opens treat as
        /// the current panel.
        /// </summary>
        private IEnumerator InitBattlePanel()
        {
            UIPanel objPanel = null;
            //--------------------------------------------------------------------------------------------------
            _curPanelType = eUIPanelType.ChatMain;
            yield return StartCoroutine(LoadPanelPrefabAsync(_curPanelType,
                (UIPanel panel_) => { objPanel = panel_; }));
            _dictPanel.Add(_curPanelType, objPanel);
            // ChatMain is always loaded first, whatever the stage type, and stays in _dictPanel
            // for the whole battle.
            yield return StartCoroutine(objPanel.Load());
            objPanel.Hide();
            //--------------------------------------------------------------------------------------------------
            switch (MonoSingleton<SceneManager, DontDestroyable>.inst.NextStageType)
            {
                // Arena, weekday guild match and the Exam, Ordeal and Honor towers use ArenaHUD;
                // every other stage type, GuildRace included, uses StageHUD.
                case STAGE_TYPE.Arena:
                case STAGE_TYPE.GuildMatchUpWeekdays:
                case STAGE_TYPE.ExamTower:
                case STAGE_TYPE.OrdealTower:
                case STAGE_TYPE.HonorTower:
                    _curPanelType = eUIPanelType.ArenaHUD;
                    yield return StartCoroutine(LoadPanelPrefabAsync(_curPanelType,
                        (UIPanel panel_) => { objPanel = panel_; }));
                    _dictPanel.Add(_curPanelType, objPanel);
                    yield return StartCoroutine(objPanel.Load());
                    objPanel.Hide();
                    break;

                default:
                    _curPanelType = eUIPanelType.StageHUD;
                    yield return StartCoroutine(LoadPanelPrefabAsync(_curPanelType,
                        (UIPanel panel_) => { objPanel = panel_; }));
                    _dictPanel.Add(_curPanelType, objPanel);
                    yield return StartCoroutine(objPanel.Load());
                    objPanel.Hide();
                    break;
            }
            //--------------------------------------------------------------------------------------------------
            eUIPanelType panelType;
            switch (MonoSingleton<SceneManager, DontDestroyable>.inst.NextStageType)
            {
                // The same five stage types get ArenaBegin; all others get StageBegin and
                // StageBoss, preceded by StageGuildBuff when the current stage allows a guild
                // buff.
                case STAGE_TYPE.Arena:
                case STAGE_TYPE.GuildMatchUpWeekdays:
                case STAGE_TYPE.ExamTower:
                case STAGE_TYPE.OrdealTower:
                case STAGE_TYPE.HonorTower:
                    panelType = eUIPanelType.ArenaBegin;
                    yield return StartCoroutine(LoadPanelPrefabAsync(panelType,
                        (UIPanel panel_) => { objPanel = panel_; } ));
                    _dictPanel.Add(panelType, objPanel);
                    yield return StartCoroutine(objPanel.Load());
                    objPanel.Hide();
                    break;

                default:
                {
                    if (MonoSingleton<DataManager, DontDestroyable>.inst.IsPossibleGuildBuff_CurStage)
                    {
                        panelType = eUIPanelType.StageGuildBuff;
                        yield return StartCoroutine(LoadPanelPrefabAsync(panelType,
                            (UIPanel panel_) => { objPanel = panel_; }));
                        _dictPanel.Add(panelType, objPanel);
                        yield return StartCoroutine(objPanel.Load());
                        objPanel.Hide();
                    }

                    // Stage Panel __________________________________________________________
                    panelType = eUIPanelType.StageBegin;
                    yield return StartCoroutine(LoadPanelPrefabAsync(panelType,
                        (UIPanel panel_) => { objPanel = panel_; }));
                    _dictPanel.Add(panelType, objPanel);
                    yield return StartCoroutine(objPanel.Load());
                    objPanel.Hide();

                    panelType = eUIPanelType.StageBoss;
                    yield return StartCoroutine(LoadPanelPrefabAsync(panelType,
                        (UIPanel panel_) => { objPanel = panel_; }));
                    _dictPanel.Add(panelType, objPanel);
                    yield return StartCoroutine(objPanel.Load());
                    objPanel.Hide();
                }
                break;
            }
            //--------------------------------------------------------------------------------------------------
            switch (MonoSingleton<SceneManager, DontDestroyable>.inst.NextStageType)
            {
                // Result panels follow a different split: Arena and weekday guild match get
                // ArenaResultWin, GuildRace gets GuildRaceResult, and all others, the towers
                // included, get StageResultClear, which matches the panels ProcessStageQuit
                // presses buttons on.
                case STAGE_TYPE.Arena:
                case STAGE_TYPE.GuildMatchUpWeekdays:
                    panelType = eUIPanelType.ArenaResultWin;
                    yield return StartCoroutine(LoadPanelPrefabAsync(panelType,
                        (UIPanel panel_) => { objPanel = panel_; }));
                    _dictPanel.Add(panelType, objPanel);
                    yield return StartCoroutine(objPanel.Load());
                    objPanel.Hide();
                    break;
                case STAGE_TYPE.GuildRace:
                    panelType = eUIPanelType.GuildRaceResult;
                    yield return StartCoroutine(LoadPanelPrefabAsync(panelType,
                        (UIPanel panel_) => { objPanel = panel_; }));
                    _dictPanel.Add(panelType, objPanel);
                    yield return StartCoroutine(objPanel.Load());
                    objPanel.Hide();
                    break;

                default:
                    panelType = eUIPanelType.StageResultClear;
                    yield return StartCoroutine(LoadPanelPrefabAsync(panelType,
                        (UIPanel panel_) => { objPanel = panel_; }));
                    _dictPanel.Add(panelType, objPanel);
                    yield return StartCoroutine(objPanel.Load());
                    objPanel.Hide();
                    break;
            }
        }

        /// <summary>
        /// Sends the security packet at most once per battle, since the flag is set before sending
        /// and later frames then skip it. Arena, GuildRace and weekday guild match always send;
        /// other stage types send only when the roll made in cSecurityInfo's constructor is 0.
        /// Example: a roll of 0 sends on the first frame after loading, while a roll of 7 never
        /// sends in that battle.
        /// </summary>
        private void UpdateSecurity()
        {
            if (IsBattleSceneEnd)
                return;

            if (!_securityInfo._isSecurityPacket)
            {
                switch(MonoSingleton<SceneManager, DontDestroyable>.inst.NextStageType)
                {
                    case STAGE_TYPE.Arena:
                    case STAGE_TYPE.GuildRace:
                    case STAGE_TYPE.GuildMatchUpWeekdays:
                        _securityInfo._isSecurityPacket = true;
                        SendPkt_GameSecurity();
                        break;

                    default:
                        if (_securityInfo._securityRandNum == 0)
                        {
                            _securityInfo._isSecurityPacket = true;
                            SendPkt_GameSecurity();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the escape key or a back press forced through UIManager. It does nothing while a
        /// packet is sending, a waiting popup is up, the back button is disabled, the scene is
        /// still loading, or the battle has ended without IsEnableBackButton_WhenEndBattle.
        /// </summary>
        private void UpdateBackButton()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || MonoSingleton<UIManager, DontDestroyable>.inst.IsForceBackButton)
            {
                if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)	return;
                if (MonoSingleton<UIManager, DontDestroyable>.inst.IsWaitingPopup)		return;
                if (MonoSingleton<UIManager, DontDestroyable>.inst.IsEnableBackButton == false)	return;

                if (_isEndBattle && !_isEnableBackButton_WhenEndBattle)
                    return;

                if (MonoSingleton<SceneManager, DontDestroyable>.inst.IsLoadingEnd())
                {
                    _isBackBtnProcess = true;
                    // ForceOutBackButton runs before the action, and the button is disabled around
                    // the action and re-enabled right after it.
                    MonoSingleton<UIManager, DontDestroyable>.inst.ForceOutBackButton();
                    MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                    {
                        // With no registered back action the pause popup opens; otherwise the top
                        // action is invoked without popping it, and a null entry is skipped.
                        // BackwardPanel is where the stack is popped.
                        if(Extension.IsNullOrEmpty(_stackBackButton))
                            StartPopup(eUIPopupType.StagePause);
                        else
                            _stackBackButton.Peek()?.Invoke();
                    }
                    MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
                    _isBackBtnProcess = false;
                }
            }
        }
        #endregion
        //==================================================================================================
        #endregion

        //==================================================================================================
        // UICanvas_Battle_Packet
        //==================================================================================================
        #region UICanvas_Battle_Packet
        //==================================================================================================
        private class cSecurityInfo
        {
            /// <summary>
            /// Set once the security packet has gone out; UpdateSecurity never clears it.
            /// </summary>
            public bool _isSecurityPacket;
            /// <summary>
            /// Drawn once, when the object is created in InitBattleData; stage types other than
            /// Arena, GuildRace and weekday guild match send the packet only when it is 0.
            /// </summary>
            public int _securityRandNum;
            public cSecurityInfo()
            {
                // Random.Range with int arguments excludes the upper bound, so the roll is 0 to 9,
                // and those stage types send in about one battle out of ten.
                _securityRandNum = UnityEngine.Random.Range(0, SECURITY_SEND_MAX_RANGE);
            }
        }
        /// <summary>
        /// Upper bound of the roll; with a value of N, the conditional send happens with chance 1
        /// in N.
        /// </summary>
        private static readonly int SECURITY_SEND_MAX_RANGE = 10;

        /// <summary>
        /// Snapshot of the local character's level, grade, serial number, stat totals and
        /// resilience values as DataManager reports them at send time.
        /// </summary>
        private CharacterSecurityData GetCharSecurityData()
        {
            return new CharacterSecurityData()
            {
                CharacterLevel              = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel,
                CharacterGrade              = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade,
                CharacterSN                 = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN,
                HealthPoint                 = MonoSingleton<DataManager, DontDestroyable>.inst.TotalHealth,
                AttackPoint                 = MonoSingleton<DataManager, DontDestroyable>.inst.TotalAttack,
                DefencePoint                = MonoSingleton<DataManager, DontDestroyable>.inst.TotalDefence,
                Accuracy                    = MonoSingleton<DataManager, DontDestroyable>.inst.TotalAccuracy,
                Critical                    = MonoSingleton<DataManager, DontDestroyable>.inst.TotalCritical,
                CriticalDamage              = MonoSingleton<DataManager, DontDestroyable>.inst.TotalCriticalDamage,
                EffectAccuracy              = MonoSingleton<DataManager, DontDestroyable>.inst.TotalEffectAccuracy,
                Evasion                     = MonoSingleton<DataManager, DontDestroyable>.inst.TotalEvasion,
                Block                       = MonoSingleton<DataManager, DontDestroyable>.inst.TotalBlock,
                EffectResist                = MonoSingleton<DataManager, DontDestroyable>.inst.TotalEffectResist,
                BenevolenceResist           = MonoSingleton<DataManager, DontDestroyable>.inst.TotalBenevolenceResist,
                JusticeResist               = MonoSingleton<DataManager, DontDestroyable>.inst.TotalJusticeResist,
                ProprietiesResist           = MonoSingleton<DataManager, DontDestroyable>.inst.TotalProprietiesResist,
                WisdomResist                = MonoSingleton<DataManager, DontDestroyable>.inst.TotalWisdomResist,
                DamageResilience            = MonoSingleton<DataManager, DontDestroyable>.inst.Dmg_Resilience,
                HealResilience              = MonoSingleton<DataManager, DontDestroyable>.inst.Heal_Dmg_Resilience,
                HP_Resilience               = MonoSingleton<DataManager, DontDestroyable>.inst.HP_Resilience,
                DEF_Resilience              = MonoSingleton<DataManager, DontDestroyable>.inst.DEF_Resilience,
            };
        }

        /// <summary>
        /// Builds the skill map with string keys: passive slots 0 to 2 take keys counting up from
        /// "0", and active slots 0 to 5 take keys counting up from "10". The key advances only for
        /// non-null slots, and a skill with SkillIndex 0 or less uses up a key but is left out.
        /// Example: passives [null, A, B] give "0" and "1", and actives [X, null, Y] give "10" and
        /// "11".
        /// </summary>
        private Dictionary<string, SkillSecurityData> GetSkillSecurityData()
        {
            Dictionary<string, SkillSecurityData> retVal = new Dictionary<string, SkillSecurityData>();

            int key = 0;

            // Exactly three passive slots are read, so the passive slot collection must hold at
            // least three entries.
            for (int i = 0; i < 3; ++i)
            {
                cSkillData skillData = MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Passive[i];
                if (skillData == null)
                    continue;

                if (!retVal.ContainsKey(key.ToString()))
                {
                    SkillSecurityData secData = GetSkillData(skillData);
                    if(secData.SkillIndex > 0)
                        retVal.Add(key.ToString(), secData);
                }
                ++key;
            }

            ///< 패시브가 10개가 넘어 가는 경우. 일단은 얼마나 늘어 날지 모른다. 안전책으로 10부터 시작 300020에서 터질 수 있다
            key = 10;

            // Active keys start at 10, leaving room below for passive keys; six active slots are
            // read, so the active collection must hold at least six entries.
            for (int i = 0; i < 6; ++i)
            {
                cSkillData skillData = MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Active[i];
                if (skillData == null)
                    continue;

                if (!retVal.ContainsKey(key.ToString()))
                {
                    SkillSecurityData secData = GetSkillData(skillData);
                    if (secData.SkillIndex > 0)
                        retVal.Add(key.ToString(), secData);
                }
                ++key;
            }

            return retVal;
        }

        /// <summary>
        /// The int casts truncate the computed stats toward zero; a computed attack of 152.8 would
        /// be sent as 152.
        /// </summary>
        private SkillSecurityData GetSkillData(cSkillData skillData_)
        {
            return new SkillSecurityData()
            {
                SkillIndex                 = skillData_.SkillIndex,
                Level                      = skillData_.Level,
                ReinforcementLevel         = skillData_.ReinforcementLevel,
                TranscendenceStep          = skillData_.TranscendenceStep,
                HealthPoint                = (int)skillData_.CalcHealth,
                AttackPoint                = (int)skillData_.CalcAttack,
                DefencePoint               = (int)skillData_.CalcDefence,
            };
        }

        /// <summary>
        /// Item map keyed by each slot key converted to int and then to a string; empty slots and
        /// items with ItemIndex 0 or less are left out.
        /// </summary>
        private Dictionary<string, ItemSecurityData> GetItemSecurityData()
        {
            Dictionary<string, ItemSecurityData> retVal = new Dictionary<string, ItemSecurityData>();

            var curItems = MonoSingleton<DataManager, DontDestroyable>.inst.CurItemSlotData;
            var itrItems = curItems.GetEnumerator();
            while (itrItems.MoveNext())
            {
                if (itrItems.Current.Value == null)
                    continue;

                // Example: a slot key whose int value is 3 is stored under "3".
                int key = (int)itrItems.Current.Key;
                if (!retVal.ContainsKey(key.ToString()))
                {
                    ItemSecurityData secData = GetItemData(itrItems.Current.Value);
                    if (secData.ItemIndex > 0)
                        retVal.Add(key.ToString(), secData);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Unlike skills, item stats are copied without a cast, and the item's sub-option list is
        /// attached.
        /// </summary>
        private ItemSecurityData GetItemData(cItemData itemData_)
        {
            return new ItemSecurityData()
            {
                ItemIndex                   = itemData_.ItemIndex,
                ReinforcementLevel          = itemData_.ReinforcementLevel,
                HealthPoint                 = itemData_.CalcHealth,
                AttackPoint                 = itemData_.CalcAttack,
                DefencePoint                = itemData_.CalcDefence,
                ItemSubOptionList           = GetListItemSubOptionData(itemData_),
            };
        }

        /// <summary>
        /// One entry per sub-option, in array order; SubOptionData must not be null, and an empty
        /// array gives an empty list.
        /// </summary>
        private List<ItemSubOptionData> GetListItemSubOptionData(cItemData itemData_)
        {
            List<ItemSubOptionData> retVal = new List<ItemSubOptionData>();

            for (int i = 0; i < itemData_.SubOptionData.Length; i++)
            {
                ItemSubOptionData tempItemSubOptionData = new ItemSubOptionData();
                tempItemSubOptionData.SubOptionType = itemData_.SubOptionData[i].Type;
                tempItemSubOptionData.SubOptionValue = itemData_.SubOptionData[i].Value;
                retVal.Add(tempItemSubOptionData);
            }
            return retVal;
        }
        //-------------------------------------------------------------------------------
        // 아레나: 상대 정보
        //-------------------------------------------------------------------------------
        private CharacterSecurityData Get_Other_CharSecurityData()
        {
            // Builds the opponent's stat snapshot for arena-type packets from the first non-null
            // entry of the other team. It returns null when the team dictionary is null or empty,
            // or when that entry has no character object.
            Dictionary<int, CharObjectInfo> tempdictionary = new Dictionary<int, CharObjectInfo>();
            tempdictionary = MonoSingleton<GameObjectManager, DontDestroyable>.inst.Get_OtherTeamInfo();

            if (tempdictionary == null) return null;
            if (tempdictionary.Count <= 0) return null;

            CharObjectInfo tempCharObjectInfo = new CharObjectInfo();

            foreach (KeyValuePair<int, CharObjectInfo> x in tempdictionary)
            {
                if (x.Value != null)
                {
                    tempCharObjectInfo = x.Value;
                    break;
                }
            }

            if (tempCharObjectInfo != null)
            {
                CharacterObject tempCharObject = tempCharObjectInfo.CharObj;

                //AI는 Null
                if (tempCharObject == null) return null;

                // Level, grade and SN come from the stored arena opponent summary and HP from the
                // object's MAXHP. Every other stat comes from CalcTotalStat over the object's base
                // value and its bonus parts, with 0 passed for parts a stat does not have.
                return new CharacterSecurityData()
                {
                    CharacterLevel = MonoSingleton<DataManager, DontDestroyable>.inst.ArenaOpponentDataRaw.ArenaOpponentSummaryData.CharacterLevel,
                    CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.ArenaOpponentDataRaw.ArenaOpponentSummaryData.CharacterGrade,
                    CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.ArenaOpponentDataRaw.ArenaOpponentSummaryData.AccountSN,
                    HealthPoint = tempCharObjectInfo.CharObj.MAXHP,
                    AttackPoint = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.AttackPoint, tempCharObject.AttackPointForSkillBase, tempCharObject.AttackPointForItem, tempCharObject.AttackPointForTalent, tempCharObject.AttackPointForCostume, tempCharObject.AttackPointForGuildBuff),
                    DefencePoint = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.DefencePoint, tempCharObject.DefencePointForSkillBase, tempCharObject.DefencePointForItem, tempCharObject.DefencePointForTalent, tempCharObject.DefencePointForCostume, tempCharObject.DefencePointForGuildBuff),
                    Accuracy = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Accuracy, 0, (int)tempCharObject.AccuracyForItem, tempCharObject.AccuracyForTalent, 0, 0),
                    Critical = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Critical, 0, (int)tempCharObject.CriticalForItem, tempCharObject.CriticalForTalent, 0, 0),
                    CriticalDamage = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Critical_Damage, 0, (int)tempCharObject.CriticalDamageForItem, 0, 0, 0),
                    EffectAccuracy = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Effect_Accuracy, 0, (int)tempCharObject.EffectAccuracyForItem, tempCharObject.EffectAccuracyForTalent, 0, 0),
                    Evasion = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Evasion, 0, (int)tempCharObject.EvasionForItem, 0, 0, 0),
                    Block = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Block, 0, (int)tempCharObject.BlockForItem, 0, 0, 0),
                    EffectResist = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Effect_Resist, 0, (int)tempCharObject.EffectResistForItem, 0, 0, 0),
                    BenevolenceResist = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Benevolence_Resist, 0, (int)tempCharObject.BenevolenceResistForItem, 0, 0, 0),
                    JusticeResist = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Justice_Resist, 0, (int)tempCharObject.JusticeResistForItem, 0, 0, 0),
                    ProprietiesResist = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Proprieties_Resist, 0, (int)tempCharObject.ProprietiesResistForItem, 0, 0, 0),
                    WisdomResist = MonoSingleton<DataManager, DontDestroyable>.inst.CalcTotalStat((int)tempCharObject.Wisdom_Resist, 0, (int)tempCharObject.WisdomResistForItem, 0, 0, 0),
                    DamageResilience = (float)tempCharObject.Dmg_Resilience,
                    HealResilience = (float)tempCharObject.Heal_Dmg_Resilience,
                    HP_Resilience = (float)tempCharObject.HP_Resilience,
                    DEF_Resilience = (float)tempCharObject.DEF_Resilience
                };
            }
            return null;
        }

        private Dictionary<string, SkillSecurityData> Get_Other_SkillSecurityData()
        {
            Dictionary<string, SkillSecurityData> retVal = new Dictionary<string, SkillSecurityData>();
            return retVal;
        }

        private Dictionary<string, ItemSecurityData> Get_Other_ItemSecurityData()
        {
            Dictionary<string, ItemSecurityData> retVal = new Dictionary<string, ItemSecurityData>();
            return retVal;
        }

        /// <summary>
        /// Assembles and sends the security packet with account SN, auth key, deck index and the
        /// local character, skill and item data. For Arena and weekday guild match stages it also
        /// attaches the opponent's stats when those can be built. The current canvas's waiting
        /// popup is hidden right after the send call.
        /// </summary>
        private void SendPkt_GameSecurity()
        {
            PKTGameSecurity pktGameSecurity = new PKTGameSecurity();
            pktGameSecurity.AccountSN                   = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pktGameSecurity.AuthKey                     = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pktGameSecurity.DeckId                      = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex;
            pktGameSecurity.CharacterSecurityData       = GetCharSecurityData();
            pktGameSecurity.SkillSecurityDataMap        = GetSkillSecurityData();
            pktGameSecurity.ItemSecurityDataMap         = GetItemSecurityData();

            StageInfoData stageInfoData = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;

            if(stageInfoData != null)
            {
                // Here the stage type comes from DataManager.CurStageInfoData, while
                // UpdateSecurity chose to send from SceneManager.NextStageType; when the stage
                // info is null, no peer data is attached.
                if (stageInfoData.Stage_Type == STAGE_TYPE.Arena || stageInfoData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekdays)
                {
                    CharacterSecurityData other_CharSecurityData = Get_Other_CharSecurityData();

                    if (other_CharSecurityData != null)
                    {
                        pktGameSecurity.PeerCharacterSecurityData = other_CharSecurityData;
                    }
                }
            }

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktGameSecurity);
            MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.HideWaitingPopup();
        }

        //==================================================================================================
        #endregion
    }
}
