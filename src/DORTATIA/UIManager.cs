/*
 * Serves as the hub that routes UI calls to whichever scene canvas is live: it holds the canvas
 * references, picks the first non-null one as the current canvas, and forwards panel, popup and
 * waiting-indicator calls to it. It also fills pooled lists of entry views, wires toggle and
 * button groups, builds skill and item slot data, and maps enum values to TableManager text IDs.
 * Each frame, Update lets DataManager run its update, then ticks the stage power timers, resets
 * daily stage play counts when the calendar day changes, and drops expired shop buffs. When
 * CheckMoney finds too little currency, it stores a shop category; a confirmed popup then sends a
 * shop sync request, which may be followed by a shop open request, and finally opens the shop
 * panel on that category. Initialize must run before Update and the constraint properties, because
 * it allocates the flag arrays and sets the time and day baselines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Packet;
using Packet.Base;
using Packet.Data;
using Packet.DataType;
using Packet.Define;

namespace DORTATIA
{
    /// <summary>
    /// Ui Scene Manager
    /// </summary>
    public class UIManager : MonoManager<UIManager, DontDestroyable>
    {
        //--------------------------------------------------
        // Constant
        //--------------------------------------------------

        private static readonly int EMPTY_TIME_SECOND = 0;
        /// <summary>
        /// The stage power tick reads these three values: a timer at or below the empty value may
        /// grant a point, each tick lowers the timer by one, and each granted refill adds one point
        /// to the count.
        /// </summary>
        private static readonly int ONE_SECOND = 1;
        private static readonly int STAGE_POWER_UPDATE = 1;



        //--------------------------------------------------
        // Serialize Field
        //--------------------------------------------------

        [SerializeField]
        private UICanvas_Logo _canvasLogo = null;
        /// <summary>
        /// A null canvas field means that scene's UI is absent; CurCanvas, IsInstantScene and the
        /// panel and popup helpers all choose their target by checking these fields for null.
        /// </summary>
        public UICanvas_Logo CanvasLogo { get { return _canvasLogo; } set { _canvasLogo = value; } }

        [SerializeField]
        private UICanvas_Start _canvasStart = null;
        public UICanvas_Start CanvasStart { get { return _canvasStart; } set { _canvasStart = value; } }

        [SerializeField]
        private UICanvas_CharacterCreate _canvasCharacterCreate = null;
        public UICanvas_CharacterCreate CanvasCharacterCreate { get { return _canvasCharacterCreate; } set { _canvasCharacterCreate = value; } }

        [SerializeField]
        private UICanvas_Lobby _canvasLobby = null;
        public UICanvas_Lobby CanvasLobby { get { return _canvasLobby; } set { _canvasLobby = value; } }

        [SerializeField]
        private UICanvas_CutScene _canvasCutScene = null;
        public UICanvas_CutScene CanvasCutScene { get { return _canvasCutScene; } set { _canvasCutScene = value; } }

        [SerializeField]
        private UICanvas_Battle _canvasBattle = null;
        public UICanvas_Battle CanvasBattle { get { return _canvasBattle; } set { _canvasBattle = value; } }

        [SerializeField]
        private UICanvas_Loading _canvasLoading = null;
        public UICanvas_Loading CanvasLoading { get { return _canvasLoading; } set { _canvasLoading = value; } }

        /// <summary>
        /// Stored from the inspector or the setter only; nothing in this class reads it.
        /// </summary>
        [SerializeField]
        private eUIPanelType _firstLobbyPanel;
        public eUIPanelType FirstLobbyPanel { get { return _firstLobbyPanel; } set { _firstLobbyPanel = value; } }



        //--------------------------------------------------
        // Variable
        //--------------------------------------------------

        private AccountSetInfoData _accountSetInfoData;
        /// <summary>
        /// One flag per stage power type, indexed by the type's integer value and allocated with
        /// five slots in Initialize. A flag is set after the first countdown tick, so a zero timer
        /// seen before any tick starts a countdown instead of granting a point.
        /// </summary>
        private bool[] _isStagePowerRemainTime;
        /// <summary>
        /// The realtimeSinceStartup value taken in Initialize; whole seconds elapsed since then
        /// drive the stage power tick.
        /// </summary>
        private float _beforeTime;
        /// <summary>
        /// Holds the whole-second count seen on the previous frame; a tick runs only when the
        /// current count differs from it.
        /// </summary>
        private int _nextSecond;
        /// <summary>
        /// Day of month from the last daily reset; a different DateTime.Now.Day triggers the next
        /// reset.
        /// </summary>
        private int _currentDay;

        /// <summary>
        /// Allocated in Initialize, so the three constraint properties below throw until Initialize
        /// has run.
        /// </summary>
        private bool[] _isConstraint = null;    // 0 : StoryDungeon  / 1 : TabooTower / 2 : CollectingDungeon

        /// <summary>
        /// The shop category chosen by the last failed CheckMoney. The shop popup callback and the
        /// shop network replies read it, and it is reset to Max on a successful check and after the
        /// shop open reply.
        /// </summary>
        private eShopCategory _curShopCategoryType;

        /// <summary>
        /// Index into Const.PATH_IMG_LOADING for the loading screen image.
        /// </summary>
        private int _loadingImageIndex;
        public int LoadingImageIndex
        {
            get { return _loadingImageIndex; }
            // Values at or above the path array length fall back to 0. For example, with four
            // paths, setting 4 stores 0 and setting 3 stores 3.
            set { _loadingImageIndex = (Const.PATH_IMG_LOADING.Length > value) ? value : 0; }
        }



        //--------------------------------------------------
        // Property
        //--------------------------------------------------

        /// <summary>
        /// UI 캔버스 중 최 상위 캔버스
        /// </summary>
        public UICanvas CurCanvas
        {
            // Checks the canvases in a fixed priority order, lobby, battle, character create,
            // loading, start, cut scene, logo, and returns the first one that exists. Every popup
            // wrapper below uses this result, so calling those wrappers while no canvas exists
            // dereferences null.
            get
            {
                if (null != _canvasLobby) return _canvasLobby;
                if (null != _canvasBattle) return _canvasBattle;
                if (null != _canvasCharacterCreate) return _canvasCharacterCreate;
                if (null != _canvasLoading) return _canvasLoading;
                if (null != _canvasStart) return _canvasStart;
                if (null != _canvasCutScene) return _canvasCutScene;
                if (null != _canvasLogo) return _canvasLogo;
                return null;
            }
        }

        public bool IsWaitingPopup
        {
            get
            {
                // The IsExistCommon check comes first, so PopupWaiting is read only when the
                // canvas has a waiting common element.
                if (null == CurCanvas || false == CurCanvas.IsExistCommon(eUICommon.Waiting))
                {
                    return false;
                }
                return CurCanvas.PopupWaiting.IsShow;
            }
        }


        /// <summary>
        /// Plain flags with no side effects in this class; the four methods below only set or clear
        /// them.
        /// </summary>
        public bool IsEnableBackButton { get; set; }
        public bool IsForceBackButton { get; set; }

        public bool IsStoryDungeonConstraint
        {
            // Index 0 belongs to the story dungeon, and index 1 and index 2 to the two properties
            // that follow. UpdateStageConstraintTime sets all three to true on each daily reset.
            get { return _isConstraint[0]; }
            set { _isConstraint[0] = value; }
        }
        public bool IsTabooTowerConstraint
        {
            get { return _isConstraint[1]; }
            set { _isConstraint[1] = value; }
        }
        public bool IsCollectingDungeonConstraint
        {
            get { return _isConstraint[2]; }
            set { _isConstraint[2] = value; }
        }




        //--------------------------------------------------
        // Event
        //--------------------------------------------------

        protected override void Update()
        {
            // DataManager updates first so that the timers below see this frame's account and shop
            // data.
            DataManager.inst.MainUpdate();

            // 갱신
            UpdateStagePowerTime();
            UpdateStageConstraintTime();  // 일일 횟수제한 체크.
            UpdateShopBuffTime();
        }

        public override void Initialize()
        {
            // Five slots for the stage power flags, though only three power types are ticked. The
            // index is the enum's integer value, so the array must cover every type that gets
            // ticked.
            _isStagePowerRemainTime = new bool[5];
            _isConstraint = new bool[3];

            // Baselines for the per-second tick and the daily reset. They are set once here and
            // are not refreshed later in this class.
            _beforeTime = Time.realtimeSinceStartup;
            _currentDay = DateTime.Now.Day;
        }

        public override void Terminate()
        {
        }


        //--------------------------------------------------
        // Function

        public void EnableBackButton()
        {
            IsEnableBackButton = true;
        }

        public void DisableBackButton()
        {
            IsEnableBackButton = false;
        }

        public void ForceOnBackButton()
        {
            IsForceBackButton = true;
        }

        public void ForceOutBackButton()
        {
            IsForceBackButton = false;
        }

        public void SetPanelName(string name_)
        {
            if (null != CanvasLobby)
            {
                // Only the lobby has a top menu panel; in other scenes the call does nothing.
                CanvasLobby.PanelTopMenu.SetPanelName(name_);
            }
        }

        public void UpdateDeckTab(Toggle[] tglDeckTab_)
        {
            // Turns on the toggle at DataManager's current deck index; the array must have more
            // entries than that index.
            tglDeckTab_[DataManager.inst.CurDeckIndex].isOn = true;
        }



        /// <summary>
        /// Only the lobby and battle scenes are recognized here, and a scene counts as present when
        /// its canvas reference is non-null. Any other scene type returns false.
        /// </summary>
        public bool IsInstantScene(eSceneType sceneType_)
        {
            if (sceneType_ == eSceneType.Lobby && null != _canvasLobby)
            {
                return true;
            }
            if (sceneType_ == eSceneType.Battle && null != _canvasBattle)
            {
                return true;
            }
            return false;
        }

        public void InitToggleGroup(ref Toggle[] arrTgl_, Transform tmRoot_, Action<int> actEvent_ = null, bool isIncludeInactive_ = false)
        {
            // Replaces the caller's array with every Toggle under the root, in hierarchy order, so
            // the array index matches the sibling order passed to the callback.
            arrTgl_ = tmRoot_.GetComponentsInChildren<Toggle>(isIncludeInactive_);
            for (int i = 0; i < arrTgl_.Length; ++i)
            {
                if (null != actEvent_)
                {
                    // Copies the loop counter into a fresh variable per iteration, because a C#
                    // for-loop variable is shared across iterations and a lambda capturing i would
                    // see its final value. For example, with three toggles every callback would
                    // otherwise report 3.
                    int saveIdx = i;
                    // The callback fires on every value change, including when the toggle turns
                    // off, and it receives only the index, not the new state.
                    arrTgl_[i].AddEvent((bool isOn_) => { actEvent_(saveIdx); });
                }
            }
        }

        public void InitButtonGroup(ref Button[] arrBtn_, Transform tmRoot_, Action<int> actEvent_ = null, bool isIncludeInactive_ = false)
        {
            // Same pattern as InitToggleGroup, applied to buttons: the array index in hierarchy
            // order is passed to the click callback.
            arrBtn_ = tmRoot_.GetComponentsInChildren<Button>(isIncludeInactive_);
            for (int i = 0; i < arrBtn_.Length; ++i)
            {
                if (null != actEvent_)
                {
                    int saveIdx = i;
                    arrBtn_[i].AddEvent(() => { actEvent_(saveIdx); });
                }
            }
        }

        public void InitToggleGroupEx(ref Toggle[] arrTgl_, Transform tmRoot_, Action<bool, int> actEvent_ = null, bool isIncludeInactive_ = false)
        {
            // Unlike InitToggleGroup, the callback also receives the new isOn value, so callers
            // can ignore the turn-off half of a switch.
            arrTgl_ = tmRoot_.GetComponentsInChildren<Toggle>(isIncludeInactive_);
            for (int i = 0; i < arrTgl_.Length; ++i)
            {
                if (null != actEvent_)
                {
                    int saveIdx = i;
                    // Captures the per-iteration copy of the index; the isOn value comes from the
                    // event at call time.
                    arrTgl_[i].AddEvent((bool isOn_) => { actEvent_(isOn_, saveIdx); });
                }
            }
        }

        public void UpdateToggleIsOn(ref Toggle[] arrTgl_, int selectIdx_, bool isReverse_)
        {
            // The loop direction decides the order in which the isOn setters run, and so the order
            // of any change callbacks they raise. Every toggle except selectIdx_ is set off; an
            // index outside the array turns all of them off.
            if (isReverse_)
            {
                for (int i = arrTgl_.Length - 1; i >= 0; --i)
                {
                    arrTgl_[i].isOn = (i == selectIdx_) ? true : false;
                }
            }
            else
            {
                for (int i = 0; i < arrTgl_.Length; ++i)
                {
                    arrTgl_[i].isOn = (i == selectIdx_) ? true : false;
                }
            }
        }

        /// <summary>
        /// Reuses pooled views in order and instantiates from the prefab only when the pool runs
        /// out, then hides any leftover views. For example, with 3 views and 5 data items, 2 views
        /// are spawned; with 5 views and 2 items, views 2 to 4 are hidden. actInit_ does not show a
        /// view here, so any Show must happen in the callback.
        /// </summary>
        public void UpdateEntryList<TView, TData>(TView prfb_, Transform tmRoot_, List<TView> listEntryView_, List<TData> listEntryData_, Action<TView, TData, int> actInit_)
            where TView : UIControl
            where TData : class
        {
            int poolIdx = 0;
            TView entryView = default(TView);
            TData entryData = default(TData);
            for (int i = 0; i < listEntryData_.Count; ++i)
            {
                if (poolIdx >= listEntryView_.Count)
                {
                    // New views are parented under the root and then normalized with the reset
                    // helpers, and they are appended to the caller's list so later calls reuse
                    // them.
                    TView spawnEntry = (TView)MonoBehaviour.Instantiate(prfb_);

                    spawnEntry.transform.SetParent(tmRoot_);
                    spawnEntry.transform.ResetRotation();
                    spawnEntry.transform.ResetScale();
                    spawnEntry.SetSizeDeltaToOne();
                    listEntryView_.Add(spawnEntry);
                }
                else { }

                // poolIdx always equals i in this method, because no data is skipped.
                entryView = listEntryView_[poolIdx];
                entryData = listEntryData_[i];

                if (null != actInit_)
                {
                    actInit_(entryView, entryData, i);
                }

                ++poolIdx;
            }

            // Passes the data count as the start, so every view past the last filled one is
            // hidden.
            HideEmptyEntry<TView>(listEntryView_, listEntryData_.Count);
        }



        /// <summary>
        /// Hides every visible view from startIndex_ onward and renames it to
        /// Const.NAME_ENTRY_EMPTY; views already hidden are left untouched. A start at or beyond
        /// the count does nothing.
        /// </summary>
        public void HideEmptyEntry<T>(List<T> listEntryView_, int startIndex_)
            where T : UIControl
        {
            if (startIndex_ < listEntryView_.Count)
            {
                for (int i = startIndex_; i < listEntryView_.Count; ++i)
                {
                    if (listEntryView_[i].IsShow)
                    {
                        listEntryView_[i].Hide();
                        listEntryView_[i].name = Const.NAME_ENTRY_EMPTY;
                    }
                }
            }
        }




        /// <summary>
        /// Only the lobby canvas is checked; with no lobby canvas the answer is false.
        /// </summary>
        public bool IsExistPanel(eUIPanelType lobbyPanelType_)
        {
            if (null == _canvasLobby)
            {
                return false;
            }
            return _canvasLobby.IsExistPanel(lobbyPanelType_);
        }

        /// <summary>
        /// Checks the panel on the canvas of the given scene; any scene other than lobby or battle,
        /// or a missing canvas, gives false.
        /// </summary>
        public bool IsExistPanel(eSceneType sceneType_, eUIPanelType lobbyPanelType_)
        {
            if (sceneType_ == eSceneType.Lobby)
            {
                if (null != _canvasLobby)
                {
                    return _canvasLobby.IsExistPanel(lobbyPanelType_);
                }
            }
            else if (sceneType_ == eSceneType.Battle)
            {
                if (null != _canvasBattle)
                {
                    return _canvasBattle.IsExistPanel(lobbyPanelType_);
                }
            }
            return false;
        }

        public bool IsExistPanel_CurPanelCheck(eUIPanelType lobbyPanelType_)
        {
            // The && short-circuits, so CurPanelType is read only after IsExistPanel has confirmed
            // that _canvasLobby is non-null.
            if (IsExistPanel(lobbyPanelType_) && _canvasLobby.CurPanelType == lobbyPanelType_)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The lobby takes precedence when both canvases exist. When neither exists, the panel
        /// request is dropped silently.
        /// </summary>
        public void OpenPanelEx(eUIPanelType lobbyPanelType_, params object[] args_)
        {
            if (IsInstantScene(eSceneType.Lobby))
            {
                CanvasLobby.OpenPanelEx(lobbyPanelType_, args_);
            }
            else if (IsInstantScene(eSceneType.Battle))
            {
                CanvasBattle.OpenPanelEx(lobbyPanelType_, args_);
            }
        }

        /// <summary>
        /// Follows the same lobby-then-battle precedence as OpenPanelEx.
        /// </summary>
        public void BackwardPanel()
        {
            if (IsInstantScene(eSceneType.Lobby))
            {
                CanvasLobby.BackwardPanel();
            }
            else if (IsInstantScene(eSceneType.Battle))
            {
                CanvasBattle.BackwardPanel();
            }
        }



        /// <summary>
        /// Lobby only; popups on other canvases are not seen here.
        /// </summary>
        public bool IsExistPopup(eUIPopupType lobbyPopupType_)
        {
            if (null == _canvasLobby)
            {
                return false;
            }
            return _canvasLobby.IsExistPopup(lobbyPopupType_);
        }

        /// <summary>
        /// All popup and waiting wrappers below forward to CurCanvas, so they target the
        /// highest-priority live canvas rather than a specific scene.
        /// </summary>
        public void OpenPopup(eUIPopupType popupType_, params object[] args_)
        {
            CurCanvas.StartPopup(popupType_, args_);
        }
        public void ClosePopup()
        {
            CurCanvas.ClosePopup();
        }


        public void ShowPopup_Waiting(bool isAllowTouch_ = false)
        {
            CurCanvas.ShowWaitingPopup(isAllowTouch_);
        }

        public void HidePopup_Waiting(bool isHideForce_ = false)
        {
            CurCanvas.HideWaitingPopup(isHideForce_);
        }

        public void ShowPopup_OneButton(string message_, string title_ = null, string buttonMessage_ = null, Action actOnClickBtn_ = null)
        {
            CurCanvas.ShowOneButtonPopup(message_, title_, buttonMessage_, actOnClickBtn_);
        }

        /// <summary>
        /// The generic overloads hand the packet and its result code to the canvas instead of a
        /// message string.
        /// </summary>
        public void ShowPopup_OneButton<T>(IPacket packet_, T resultCode_, string title_ = null, string buttonMessage_ = null, Action actOnClickBtn_ = null)
        {
            CurCanvas.ShowOneButtonPopup(packet_, resultCode_, title_, buttonMessage_, actOnClickBtn_);
        }

        public void ShowPopup_TwoButton(string message_, string title_ = null, string leftButtonMessage_ = null, Action actOnClickBtnLeft_ = null, string rightButtonMessage_ = null, Action actOnClickBtnRight_ = null)
        {
            CurCanvas.ShowTwoButtonPopup(message_, title_, leftButtonMessage_, actOnClickBtnLeft_, rightButtonMessage_, actOnClickBtnRight_);
        }

        public void ShowPopup_TwoButton<T>(IPacket packet_, T resultCode_, string title_ = null, string leftButtonMessage_ = null, Action actOnClickBtnLeft_ = null, string rightButtonMessage_ = null, Action actOnClickBtnRight_ = null)
        {
            CurCanvas.ShowTwoButtonPopup(packet_, resultCode_, title_, leftButtonMessage_, actOnClickBtnLeft_, rightButtonMessage_, actOnClickBtnRight_);
        }

        public void ShowPopup_ThreeButton(string message_, string title_ = null, string leftButtonMessage_ = null, Action actOnClickBtnLeft_ = null, string middleButtonMessage_ = null, Action actOnClickBtnMiddle_ = null, string rightButtonMessage_ = null, Action actOnClickBtnRight_ = null)
        {
            CurCanvas.ShowThreeButtonPopup(message_, title_, leftButtonMessage_, actOnClickBtnLeft_, middleButtonMessage_, actOnClickBtnMiddle_, rightButtonMessage_, actOnClickBtnRight_);
        }

        public void ShowPopup_ThreeButton<T>(IPacket packet_, T resultCode_, string title_ = null, string leftButtonMessage_ = null, Action actOnClickBtnLeft_ = null, string middleButtonMessage_ = null, Action actOnClickBtnMiddle_ = null, string rightButtonMessage_ = null, Action actOnClickBtnRight_ = null)
        {
            CurCanvas.ShowThreeButtonPopup(packet_, resultCode_, title_, leftButtonMessage_, actOnClickBtnLeft_, middleButtonMessage_, actOnClickBtnMiddle_, rightButtonMessage_, actOnClickBtnRight_);
        }




        /// <summary>
        /// Reads the representative active or passive skill slots from DataManager and shows one
        /// entity per skill that has both info and text data. Entities past the data length, or
        /// whose skill lacks either table entry, are hidden.
        /// </summary>
        public void UpdateSkillEntity(eSkillUseType skillType_, UIEntry_SkillEntity[] arrSkillEntity_)
        {
            cSkillData[] arrSkillData = null;
            if (skillType_ == eSkillUseType.Active)
            {
                arrSkillData = DataManager.inst.CurRepSkillSlotData_Active;
            }
            else if (skillType_ == eSkillUseType.Passive)
            {
                arrSkillData = DataManager.inst.CurRepSkillSlotData_Passive;
            }

            for (int i = 0; i < arrSkillEntity_.Length; ++i)
            {
                // A view array longer than the data is allowed; the extra entities fall to the
                // hide branch below.
                if (i < arrSkillData.Length)
                {
                    cSkillData skill = arrSkillData[i];
                    if (null == skill.SkillInfoData || null == skill.SkillTxtInfoData)
                    {
                        arrSkillEntity_[i].Hide();
                    }
                    else
                    {
                        arrSkillEntity_[i].Setup(skill, null);
                        arrSkillEntity_[i].Show();
                    }
                }
                else
                {
                    arrSkillEntity_[i].Hide();
                }
            }
        }

        /// <summary>
        /// 스킬 정보 (아이콘, 이름, 타입)
        /// </summary>
        /// <param name="skillType_"></param>
        /// <param name="arrSkillSlotView_"></param>
        public void UpdateSkillSlot(eSkillUseType skillType_, UIEntry_SkillSlot[] arrSkillSlotView_, bool isBtnEvent_ = false)
        {
            // Unlike UpdateSkillEntity, this reads the current slot data rather than the
            // representative slot data.
            cSkillData[] data = null;
            switch (skillType_)
            {
                case eSkillUseType.Active:
                    data = DataManager.inst.CurSkillSlotData_Active;
                    break;
                case eSkillUseType.Passive:
                    data = DataManager.inst.CurSkillSlotData_Passive;
                    break;
            }

            for (int i = 0; i < arrSkillSlotView_.Length; ++i)
            {
                // Indexes the data by view position, so the data array needs at least as many
                // entries as there are views.
                arrSkillSlotView_[i].Setup(data[i]);

                // Unless button events are requested, each slot's button is disabled, which makes
                // the slot display-only.
                if(false == isBtnEvent_)
                {
                    arrSkillSlotView_[i].DisableButton();
                }
            }
        }

        public void HideEmptySkillEntity(List<UIEntry_SkillEntity> listSkillEntityView_, int startIndex_)
        {
            if (startIndex_ < listSkillEntityView_.Count)
            {
                for (int i = startIndex_; i < listSkillEntityView_.Count; ++i)
                {
                    if (listSkillEntityView_[i].IsShow)
                    {
                        listSkillEntityView_[i].Hide();
                        listSkillEntityView_[i].name = Const.NAME_ENTRY_EMPTY;
                    }
                }
            }
        }

        /// <summary>
        /// 스킬 정보 (아이콘, 이름, 타입)
        /// </summary>
        /// <param name="skillType_"></param>
        /// <param name="arrSkillSlotView_"></param>
        public void UpdateSkillSlot_Visit(eSkillUseType skillType_, UIEntry_SkillSlot[] arrSkillSlotView_, SkillDeckSlotData skillSlotData)
        {
            // Builds slot state from another account's visit data rather than from the local
            // account. Slots are keyed by the index as a string, so slot i is looked up with
            // i.ToString().
            cSkillData[] data = new cSkillData[arrSkillSlotView_.Length];

            for (int i = 0; i < arrSkillSlotView_.Length; ++i)
            {
                cSkillData skillSlotStateData = new cSkillData();
                // A disabled slot is marked Lock and skips the storage lookup.
                bool slotOpenCheck = skillSlotData.Slot[i.ToString()].IsEnabled;

                if (false == slotOpenCheck)
                {
                    // locked
                    skillSlotStateData.SlotState = eSkillSlotState.Lock;
                    data[i] = skillSlotStateData;
                    continue;
                }

                int skillStorageSlotId = skillSlotData.Slot[i.ToString()].StorageSlotId;
                // A storage ID of -1 marks an open slot with nothing equipped.
                if (-1 == skillStorageSlotId)
                {
                    // empty
                    skillSlotStateData.SlotState = eSkillSlotState.Empty;
                    data[i] = skillSlotStateData;
                    continue;
                }

                // equip
                SkillStorageData storageSlotData = DataManager.inst.VisitData.SkillStorageData;     // SkillStorage
                // Storage keys are also string forms of the integer ID. When the ID is missing
                // from storage, data[i] is left null and is passed to Setup as null.
                if (storageSlotData.Slot.ContainsKey(skillStorageSlotId.ToString()))
                {
                    SkillData equipSkillData = storageSlotData.Slot[skillStorageSlotId.ToString()];
                    skillSlotStateData.Setup(equipSkillData, skillStorageSlotId);
                    skillSlotStateData.SlotState = eSkillSlotState.Equip;
                    data[i] = skillSlotStateData;
                    continue;
                }
            }

            // Views are set up in a second pass, after every slot's state has been resolved.
            for (int i = 0; i < arrSkillSlotView_.Length; ++i)
            {
                arrSkillSlotView_[i].Setup(data[i]);
            }
        }




        /// <summary>
        /// Maps each weapon type to a TableManager text ID; types not listed return an empty
        /// string.
        /// </summary>
        public string GetWeaponTypeString(eWeaponType weaponType_)
        {
            switch (weaponType_)
            {
                case eWeaponType.ArcaneSword: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12027);
                case eWeaponType.PsychicBow: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12028);
                case eWeaponType.BlazePistol: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12029);
                case eWeaponType.MentalStaff: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12030);
                case eWeaponType.DualBlade: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12031);
                case eWeaponType.EnergyGauntlet: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12032);
                default: break;
            }
            return string.Empty;
        }

        /// <summary>
        /// The weapon slot cases share their text IDs with GetWeaponTypeString, so weapon slot
        /// labels match weapon type labels. Unlisted slots return an empty string.
        /// </summary>
        public string GetItemSlotTypeString(eItemSlotType itemSlotType_)
        {
            switch (itemSlotType_)
            {
                case eItemSlotType.ArcaneSword: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12027);
                case eItemSlotType.PsychicBow: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12028);
                case eItemSlotType.BlazePistol: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12029);
                case eItemSlotType.MentalStaff: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12030);
                case eItemSlotType.DualBlade: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12031);
                case eItemSlotType.EnergyGauntlet: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12032);
                case eItemSlotType.Helmet: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12106);
                case eItemSlotType.Armor: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12107);
                case eItemSlotType.Glove: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12108);
                case eItemSlotType.Accessories1: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12109);
                case eItemSlotType.Accessories2: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12110);
                case eItemSlotType.Accessories3: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12111);
                case eItemSlotType.Accessories4: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12112);
                default: break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Each weapon-prefixed sub-option shares a text ID with its plain counterpart, for example
        /// WeaponCritical and Critical; any other type returns an empty string.
        /// </summary>
        public string GetItemSubOptionType(eItemSubOptionType itemSubOptionType_)
        {
            switch (itemSubOptionType_)
            {
                case eItemSubOptionType.WeaponAccuracy: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12123);
                case eItemSubOptionType.WeaponCritical: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12124);
                case eItemSubOptionType.WeaponCriticalDamage: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12125);
                case eItemSubOptionType.WeaponEffectAccuracy: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12126);
                case eItemSubOptionType.Accuracy: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12123);
                case eItemSubOptionType.Critical: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12124);
                case eItemSubOptionType.CriticalDamage: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12125);
                case eItemSubOptionType.EffectAccuracy: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12126);
                case eItemSubOptionType.Evasion: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12127);
                case eItemSubOptionType.Block: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12128);
                case eItemSubOptionType.EffectResist: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12129);
                case eItemSubOptionType.JusticeResist: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12130);
                case eItemSubOptionType.ProprietiesResist: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12131);
                case eItemSubOptionType.BenevolenceResist: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12132);
                case eItemSubOptionType.WisdomResist: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12133);
                default: break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the stat label for an item type; types other than weapon, armor and accessories
        /// get an empty string.
        /// </summary>
        public string GetItemStatName(eItemType itemType_)
        {
            switch (itemType_)
            {
                case eItemType.Weapon: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20116);
                case eItemType.Armor: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12015);
                case eItemType.Accessories: return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12013);
                default: break;
            }
            return string.Empty;
        }

        /// <summary>
        /// The slot is read only within its item type's group, so a slot from the wrong group, such
        /// as Helmet with Weapon, falls through to an empty string. Material returns one label
        /// whatever the slot.
        /// </summary>
        public string GetItemTypeName(eItemType itemType_, eItemSlotType itemSlotType_)
        {
            switch (itemType_)
            {
                case eItemType.Weapon:
                    {
                        if (eItemSlotType.ArcaneSword == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12027);
                        if (eItemSlotType.PsychicBow == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12028);
                        if (eItemSlotType.BlazePistol == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12029);
                        if (eItemSlotType.MentalStaff == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12030);
                        if (eItemSlotType.DualBlade == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12031);
                        if (eItemSlotType.EnergyGauntlet == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12032);
                    }
                    break;
                case eItemType.Armor:
                    {
                        if (eItemSlotType.Helmet == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12106);
                        if (eItemSlotType.Armor == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12107);
                        if (eItemSlotType.Glove == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12108);
                    }
                    break;
                case eItemType.Accessories:
                    {
                        if (eItemSlotType.Accessories1 == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12109);
                        if (eItemSlotType.Accessories2 == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12110);
                        if (eItemSlotType.Accessories3 == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12111);
                        if (eItemSlotType.Accessories4 == itemSlotType_) return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12112);
                    }
                    break;
                case eItemType.Material:
                {
                    return MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12062);
                }
                default: break;
            }
            return string.Empty;
        }

        /// <summary>
        /// 슬롯 쪽은 아이템 테이블 Id, 슬롯 Idx를 저장하고 정보는 테이블에서 추출
        /// </summary>
        public void UpdateItemSlot(eItemSlotType itemSlotType_, UIEntry_ItemSlot itemSlotView_, bool isBtnEvent_ = false)
        {
            // Each slot type selects one of DataManager's current equipped slot values; an
            // unlisted slot leaves data null, and Setup is called with null.
            cItemData data = null;
            switch (itemSlotType_)
            {
                case eItemSlotType.ArcaneSword:
                    data = DataManager.inst.CurItemSlotData_ArcaneSword;
                    break;
                case eItemSlotType.PsychicBow:
                    data = DataManager.inst.CurItemSlotData_PsychicBow;
                    break;
                case eItemSlotType.BlazePistol:
                    data = DataManager.inst.CurItemSlotData_BlazePistol;
                    break;
                case eItemSlotType.MentalStaff:
                    data = DataManager.inst.CurItemSlotData_MentalStaff;
                    break;
                case eItemSlotType.DualBlade:
                    data = DataManager.inst.CurItemSlotData_DualBlade;
                    break;
                case eItemSlotType.EnergyGauntlet:
                    data = DataManager.inst.CurItemSlotData_EnergyGauntlet;
                    break;
                case eItemSlotType.Helmet:
                    data = DataManager.inst.CurItemSlotData_Helmet;
                    break;
                case eItemSlotType.Armor:
                    data = DataManager.inst.CurItemSlotData_Armor;
                    break;
                case eItemSlotType.Glove:
                    data = DataManager.inst.CurItemSlotData_Glove;
                    break;
                case eItemSlotType.Accessories1:
                    data = DataManager.inst.CurItemSlotData_Ring;
                    break;
                case eItemSlotType.Accessories2:
                    data = DataManager.inst.CurItemSlotData_Earring;
                    break;
                case eItemSlotType.Accessories3:
                    data = DataManager.inst.CurItemSlotData_Necklace;
                    break;
                case eItemSlotType.Accessories4:
                    data = DataManager.inst.CurItemSlotData_Gem;
                    break;
            }

            itemSlotView_.Setup(data);

            // Unless button events are requested, the slot's button is disabled, matching
            // UpdateSkillSlot.
            if(false == isBtnEvent_)
            {
                itemSlotView_.DisableButton();
            }
        }

        /// <summary>
        /// 슬롯 쪽은 아이템 테이블 Id, 슬롯 Idx를 저장하고 정보는 테이블에서 추출
        /// </summary>
        public void UpdateItemSlot_Visit(UIEntry_ItemSlot itemSlotView_, DeckSlotData deckSlotData_)
        {
            // Starts from a new item data whose state is filled in by the checks below. If the
            // storage ID is missing from the visit storage, Setup receives this object with no
            // state assigned.
            cItemData data = new cItemData();

            bool slotOpenCheck = deckSlotData_.IsEnabled;

            if (false == slotOpenCheck)
            {
                // locked
                data.SlotState = eItemSlotState.Lock;
            }
            else if (-1 == deckSlotData_.StorageSlotId)
            {
                // empty
                data.SlotState = eItemSlotState.Empty;
            }
            else
            {
                // equip
                ItemStorageData _storageSlotData = DataManager.inst.VisitData.ItemStorageData;
                // The visit storage is keyed by the string form of the storage slot ID, in the
                // same way as the skill storage above.
                if (_storageSlotData.Slot.ContainsKey(deckSlotData_.StorageSlotId.ToString()))
                {
                    ItemData equipItemData = _storageSlotData.Slot[deckSlotData_.StorageSlotId.ToString()];
                    data.Setup(equipItemData, deckSlotData_.StorageSlotId);
                    data.SlotState = eItemSlotState.Equip;
                }
            }

            itemSlotView_.Setup(data);
        }

        /// <summary>
        /// Same logic as HideEmptyEntry, except that the rename goes through gameObject.
        /// </summary>
        public void HideEmptyItemEntity(List<UIEntry_ItemEntity> listItemEntityView_, int startIndex_)
        {
            if (startIndex_ < listItemEntityView_.Count)
            {
                for (int i = startIndex_; i < listItemEntityView_.Count; ++i)
                {
                    if (listItemEntityView_[i].IsShow)
                    {
                        listItemEntityView_[i].Hide();
                        listItemEntityView_[i].gameObject.name = Const.NAME_ENTRY_EMPTY;
                    }
                }
            }
        }

        public void HideEmptyItemSlot(List<UIEntry_ItemSlot> listItemSlotView_, int startIndex_)
        {
            if (startIndex_ < listItemSlotView_.Count)
            {
                for (int i = startIndex_; i < listItemSlotView_.Count; ++i)
                {
                    if (listItemSlotView_[i].IsShow)
                    {
                        listItemSlotView_[i].Hide();
                        listItemSlotView_[i].gameObject.name = Const.NAME_ENTRY_EMPTY;
                    }
                }
            }
        }

        /// <summary>
        /// Loops over the item's sub-options, so the text array must be at least as long. A
        /// sub-option typed Max blanks its line; the others show as "name : desc".
        /// </summary>
        public void UpdateSubOptionView(cItemData itemData_, Text[] arrTxtSubOptionDesc_)
        {
            for (int i = 0; i < itemData_.SubOptionData.Length; i++)
            {
                if (itemData_.SubOptionData[i].Type == eItemSubOptionType.Max)
                {
                    arrTxtSubOptionDesc_[i].text = string.Empty;
                    continue;
                }

                arrTxtSubOptionDesc_[i].text = itemData_.SubOptionData[i].Name + " : " + itemData_.SubOptionData[i].Desc;
            }
        }

        public void UpdateSetOptionView(cItemData itemData_, Text txtSetOptionName_, Text[] arrTxtSetOptionDesc_)
        {
            // A set index below 1 means the item belongs to no set, so the name and every
            // description line are cleared. The name text is optional and may be null.
            if (itemData_.ItemInfoData.Set_Index < 1)
            {
                if (null != txtSetOptionName_)
                {
                    txtSetOptionName_.text = string.Empty;
                }
                for (int i = 0; i < arrTxtSetOptionDesc_.Length; ++i)
                {
                    arrTxtSetOptionDesc_[i].text = string.Empty;
                }
            }
            else
            {
                if (null != txtSetOptionName_)
                {
                    txtSetOptionName_.text = itemData_.SetOptionData.Name;
                }
                // Loops over the text fields, so when descriptions exist they must cover every
                // field. A line equal to "None" is shown blank.
                for (int i = 0; i < arrTxtSetOptionDesc_.Length; ++i)
                {
                    if (itemData_.SetOptionData.Desc.IsNullOrEmpty() || itemData_.SetOptionData.Desc[i] == "None")
                    {
                        arrTxtSetOptionDesc_[i].text = string.Empty;
                    }
                    else
                    {
                        arrTxtSetOptionDesc_[i].text = itemData_.SetOptionData.Desc[i];
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same value for the four listed difficulties, and Max for any other value.
        /// </summary>
        public STAGE_DIFFICULTY GetStageDifficulty(STAGE_DIFFICULTY type_)
        {
            switch (type_)
            {
                case STAGE_DIFFICULTY.Easy: return STAGE_DIFFICULTY.Easy;
                case STAGE_DIFFICULTY.Normal: return STAGE_DIFFICULTY.Normal;
                case STAGE_DIFFICULTY.Hard: return STAGE_DIFFICULTY.Hard;
                case STAGE_DIFFICULTY.VeryHard: return STAGE_DIFFICULTY.VeryHard;
            }
            return STAGE_DIFFICULTY.Max;
        }

        /// <summary>
        /// money가 필요한 경우 체크하고 popup 열어야 하는곳에 사용
        /// </summary>
        /// <param name="moneyType_"></param>
        /// <param name="needPrice_"></param>
        /// <param name="actClosePopup_"></param>
        /// <returns>true : 성공 / false : 실패</returns>
        public bool CheckMoney(eMoneyType moneyType_, int needPrice_, Action actClosePopup_ = null)
        {
            // Checks one currency against the price. On a shortage it records the matching shop
            // category, builds the shortage text, and offers to go to the shop. A money type not
            // listed here passes as if the balance were enough.
            bool isFail = false;
            string gainText = string.Empty;

            switch (moneyType_)
            {
                case eMoneyType.Gold:
                    {
                        if (DataManager.inst.CurGold < needPrice_)
                        {
                            _curShopCategoryType = eShopCategory.Gold;
                            gainText = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20720);  // 골드 부족
                            isFail = true;
                        }
                    }
                    break;
                case eMoneyType.Cash:
                    {
                        if (DataManager.inst.CurCash < needPrice_)
                        {
                            _curShopCategoryType = eShopCategory.Cash;
                            gainText = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20719);  // 캐쉬 부족
                            isFail = true;
                        }
                    }
                    break;
                case eMoneyType.Contribute:
                    {
                        if (DataManager.inst.CurGuildContributePoint < needPrice_)
                        {
                            _curShopCategoryType = eShopCategory.ContributePoint;
                            gainText = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20722);  // 기부 포인트 부족
                            isFail = true;
                        }
                    }
                    break;
            }

            if (isFail)
            {
                // The caller's close action runs before the new two-button popup is shown, so the
                // caller can dismiss its own popup first.
                if (null != actClosePopup_)
                {
                    actClosePopup_();
                }

                gainText += "\n" + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20769);   // 이동하시겠습니까?
                // Only the right button gets an action. The category is read when the button is
                // clicked, so a successful CheckMoney in between resets it to Max and the click
                // does nothing.
                CurCanvas.ShowTwoButtonPopup(gainText, null, null, null, null, () =>
                {
                    if (_curShopCategoryType == eShopCategory.Max)
                    {
                        return;
                    }

                    if (_curShopCategoryType == eShopCategory.Gold ||
                        _curShopCategoryType == eShopCategory.Cash ||
                        _curShopCategoryType == eShopCategory.ContributePoint)
                    {
                        // Starts the network chain: the sync check reply either requests the shop
                        // list or opens the shop panel directly.
                        SendPkt_ShopSynCheck();
                    }
                });
                return false;
            }
            // A successful check clears any category left from an earlier failure.
            _curShopCategoryType = eShopCategory.Max;
            return true;
        }

        /// <summary>
        /// Most dungeon panels map one-to-one. The ExamTower panel is split by the tutorial move
        /// target into ExamTower or OrdealTower, and any other combination gives Max.
        /// </summary>
        public eDungeonMain GetDungeonMainType(eUIPanelType uiPanelType_, eTutorial_MovePanel movePanel_)
        {
            switch(uiPanelType_)
            {
                case eUIPanelType.StoryDungeon:
                    return eDungeonMain.StoryDungeon;
                case eUIPanelType.TabooTower:
                    return eDungeonMain.TabooTower;
                case eUIPanelType.CollectingDungeon:
                    return eDungeonMain.CollectingDungeon;
                case eUIPanelType.ExamTower:
                    if(movePanel_ == eTutorial_MovePanel.ExamTower)
                    {
                        return eDungeonMain.ExamTower;
                    }
                    else if(movePanel_ == eTutorial_MovePanel.OrdealTower)
                    {
                        return eDungeonMain.OrdealTower;
                    }
                    break;
            }
            return eDungeonMain.Max;
        }
        //--------------------------------------------------
        // private Function

        private void UpdateStagePowerTime()
        {
            // Does nothing until account data is loaded. The account settings table is fetched
            // once and then cached.
            if (null == DataManager.inst.AccountData)
            {
                return;
            }

            if (null == _accountSetInfoData)
            {
                _accountSetInfoData = TableManager.inst.GetAccountSetInfoData();
            }

            // Truncated whole seconds since Initialize. For example, 12.9 seconds gives 12, and
            // the tick fires on the first frame whose value differs from the previous frame's.
            int currentSecond = (int)(Time.realtimeSinceStartup - _beforeTime);
            if(currentSecond != _nextSecond)
            {
                // Each power type passes its own maximum from the account settings and its own
                // countdown length in ticks: 600 for adventure power, 1800 for the other two.
                UpdateStagePowerTime(eStagePowerType.AdventurePower, _accountSetInfoData.Def_AdventurePower, 600);
                UpdateStagePowerTime(eStagePowerType.DungeonPower, _accountSetInfoData.Def_DungeonPower, 1800);
                UpdateStagePowerTime(eStagePowerType.ArenaPower, _accountSetInfoData.Def_ArenaPower, 1800);
            }
            // The current count is stored every frame, whether or not a tick ran, so the next
            // frame compares against it.
            _nextSecond = currentSecond;
        }

        /// <summary>
        /// Advances one power type by one tick. A zero timer below the maximum grants a point if
        /// this type has already counted down since start, then restarts the countdown if still
        /// below the maximum. For example, with max 5, count 3, timer 0 and the flag set, the count
        /// becomes 4 and the timer 600 then 599. With count 4, it becomes 5 and the timer goes to
        /// -1; the next tick finds the count at max and sets the timer to 0.
        /// </summary>
        private void UpdateStagePowerTime(eStagePowerType stagePowerType_, int stagePowerMax_, int stagePowerChangeTime_)
        {
            // The list is indexed by the power type's integer value, so it must hold an entry at
            // that position.
            StagePowerData stagePowerData = DataManager.inst.AccountData.AccountInfoData.StagePowerDataList.DataList[(int)stagePowerType_];
            if (null == stagePowerData)
            {
                return;
            }

            if (stagePowerData.StagePowerCount < stagePowerMax_)
            {
                if (stagePowerData.StagePowerRemainedTime <= EMPTY_TIME_SECOND)
                {
                    if(_isStagePowerRemainTime[(int)stagePowerType_])
                    {
                        // The flag stops a timer that is already zero on the first tick after
                        // start from granting a point; that tick only starts a new countdown.
                        stagePowerData.StagePowerCount += STAGE_POWER_UPDATE;
                    }

                    if (stagePowerData.StagePowerCount < stagePowerMax_)
                    {
                        stagePowerData.StagePowerRemainedTime = stagePowerChangeTime_;
                    }
                }

                stagePowerData.StagePowerRemainedTime -= ONE_SECOND;
                _isStagePowerRemainTime[(int)stagePowerType_] = true;
            }
            else
            {
                // At or above the maximum the timer is held at zero, so the next point is granted
                // only after a full countdown once the count drops.
                stagePowerData.StagePowerRemainedTime = EMPTY_TIME_SECOND;
            }
        }

        /// <summary>
        /// Removes expired shop buffs and clears the gacha shop buff data once no gacha discount
        /// buff remains. It waits until account data and the buff dictionary exist.
        /// </summary>
        private void UpdateShopBuffTime()
        {
            if(null == DataManager.inst.AccountData)
            {
                return;
            }

            if (null != DataManager.inst.DicShopBuffList)
            {
                bool isGachaBuffRemain = false;
                foreach (KeyValuePair<eShopBuff, cShopBuffData> pair in DataManager.inst.DicShopBuffList)
                {
                    cShopBuffData shopBuffData = pair.Value;
                    if(null == shopBuffData)
                    {
                        continue;
                    }

                    if (shopBuffData.BuffType == eShopBuff.GachaDiscount)
                    {
                        // The flag is set when a gacha buff is met during the scan; if no expiry
                        // breaks the loop first, it reflects whether any gacha buff is present.
                        isGachaBuffRemain = true;
                    }

                    if (shopBuffData.ExpireDateTime < DateTime.Now)
                    {
                        // Removing an entry changes the dictionary, and continuing the same
                        // foreach would throw, so the loop breaks right after. At most one expired
                        // buff is removed per frame; the rest go on later frames.
                        DataManager.inst.DicShopBuffList.Remove(pair.Key);
                        // After a removal, the flag is recomputed over the whole dictionary,
                        // because the loop stopped before seeing every entry.
                        isGachaBuffRemain = DataManager.inst.DicShopBuffList.Values.Any(b => null != b && b.BuffType == eShopBuff.GachaDiscount);
                        break;
                    }
                }

                // Clears the gacha data only if it still holds an expiry later than
                // DateTime.MinValue, so a cleared state is not cleared again each frame.
                if (false == isGachaBuffRemain &&
                    DataManager.inst.GachaShopBuffData.ExpireDateTime > DateTime.MinValue)
                {
                    DataManager.inst.ClearGachaShopBuffData();
                }
            }
        }

        /// <summary>
        /// Compares only the day of the month in local time, so any change, such as 31 to 1, counts
        /// as a new day. Without account data, the stored day is not updated, and the reset is
        /// retried each frame until the data loads.
        /// </summary>
        private void UpdateStageConstraintTime()
        {
            int currentDay = DateTime.Now.Day;
            if (_currentDay != currentDay)
            {
                if (DataManager.inst.AccountData != null)
                {
                    if (DataManager.inst.StageConstraintData != null)
                    {
                        var dataEnumerator = DataManager.inst.StageConstraintData.DataMap.GetEnumerator();
                        while (dataEnumerator.MoveNext())
                        {
                            StageConstraintData stageData =  dataEnumerator.Current.Value;
                            // Resets the daily play count and the cash replay count of every stage
                            // in the constraint map.
                            stageData.PlayCount = 0;
                            stageData.CashReplayCount = 0;
                        }
                    }
                    SetNewMarkDungeon();
                    // Sets all three constraint flags, in the index order of _isConstraint.
                    for (int i = 0; i < 3; i++)
                        _isConstraint[i] = true;

                    // Open dungeon panels are refreshed at once so that they show the reset
                    // counts.
                    if(null != CanvasLobby)
                    {
                        if (IsExistPanel(eUIPanelType.StoryDungeon))
                        {
                            CanvasLobby.PanelStoryDungeon.update();
                        }

                        if (IsExistPanel(eUIPanelType.CollectingDungeon))
                        {
                            CanvasLobby.PanelCollectingDungeon.update();
                        }
                    }

                    _currentDay = currentDay;
                }
            }
        }

        /// <summary>
        /// Marks the lobby dungeon button as new if either dungeon button is unlocked by the
        /// tutorial, then marks each unlocked dungeon. The stored new marks are set even when the
        /// matching panel is closed, and the badge is updated only on panels that exist.
        /// </summary>
        private void SetNewMarkDungeon()
        {
            if (DataManager.inst.GetTutorialGUIOpenCheck(eTutorial_OpenFunc.Enable_StoryDungeon_Button) ||
                DataManager.inst.GetTutorialGUIOpenCheck(eTutorial_OpenFunc.Enable_CollectingDungeon_Button))
            {
                DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.Dungeon, true);
                if (IsExistPanel(eUIPanelType.LobbyMain))
                {
                    CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Dungeon, true);
                }
            }
            if (DataManager.inst.GetTutorialGUIOpenCheck(eTutorial_OpenFunc.Enable_StoryDungeon_Button))
            {
                DataManager.inst.SetNewMark_Dungeon(eDungeonMain.StoryDungeon, true);
                if (IsExistPanel(eUIPanelType.DungeonMain))
                {
                    CanvasLobby.PanelDungeonMain.SetNewMark(eDungeonMain.StoryDungeon, true);
                }
            }
            if (DataManager.inst.GetTutorialGUIOpenCheck(eTutorial_OpenFunc.Enable_CollectingDungeon_Button))
            {
                DataManager.inst.SetNewMark_Dungeon(eDungeonMain.CollectingDungeon, true);
                if (IsExistPanel(eUIPanelType.DungeonMain))
                {
                    CanvasLobby.PanelDungeonMain.SetNewMark(eDungeonMain.CollectingDungeon, true);
                }
            }
        }

        private void SendPkt_ShopSynCheck()
        {
            // Identifies the account with the serial number and auth key from DataManager;
            // RecvPkt_ShopSynCheck handles the reply.
            PKTCustomShopSynCheck packet = new PKTCustomShopSynCheck();
            packet.AccountSN = DataManager.inst.AccountSN;
            packet.AuthKey = DataManager.inst.AuthKey;

            NetworkManager.inst.SendPacket(packet, RecvPkt_ShopSynCheck);
        }

        /// <summary>
        /// On failure, shows the result-code popup and stops, leaving the stored sync time
        /// unchanged.
        /// </summary>
        private void RecvPkt_ShopSynCheck(IPacket pkt_)
        {
            PKTCustomShopSynCheckResult packet = (PKTCustomShopSynCheckResult)pkt_;

            PKTCustomShopSynCheckResult.eResultCode resultCode = packet.ResultCode;
            if (resultCode != PKTCustomShopSynCheckResult.eResultCode.SUCCEED)
            {
                CurCanvas.ShowOneButtonPopup(packet, packet.ResultCode);
                return;
            }

            // The check runs before the stored sync time is replaced with the packet's time. When
            // it asks for a fresh shop list, the panel opens in RecvPkt_ShopOpen instead of here.
            if(DataManager.inst.IsCheckShopOpenPacket(packet.LastSyncDateTime))
            {
                SendPkt_ShopOpen();
            }
            else if (null != CanvasLobby)
            {
                // In this branch the category is not reset to Max afterward, unlike in
                // RecvPkt_ShopOpen.
                CanvasLobby.OpenPanelEx(eUIPanelType.ShopMain, _curShopCategoryType);
            }

            DataManager.inst.SetShopLastSyncDateTime(packet.LastSyncDateTime);
        }

        /// <summary>
        /// Requests the goods shop list for the Google Store market. The reply opens the shop panel
        /// on whatever category _curShopCategoryType holds at that moment.
        /// </summary>
        public void SendPkt_ShopOpen()
        {
            PKTCustomShopOpen packet = new PKTCustomShopOpen();
            packet.AccountSN = DataManager.inst.AccountSN;
            packet.AuthKey = DataManager.inst.AuthKey;
            packet.ShopOpenType = eShopOpenType.GoodsShop;
            packet.MarketType = eMarketType.GoogleStore;

            NetworkManager.inst.SendPacket(packet, RecvPkt_ShopOpen);
        }

        /// <summary>
        /// Stores the VIP grade, the goods list and the sync time from the reply, in that order,
        /// before opening the shop. A failure shows the result-code popup and leaves the category
        /// unchanged.
        /// </summary>
        private void RecvPkt_ShopOpen(IPacket pkt_)
        {
            PKTCustomShopOpenResult packet = (PKTCustomShopOpenResult)pkt_;

            PKTCustomShopOpenResult.eResultCode resultCode = packet.ResultCode;
            if (resultCode != PKTCustomShopOpenResult.eResultCode.SUCCEED)
            {
                CurCanvas.ShowOneButtonPopup(packet, packet.ResultCode);
                return;
            }

            DataManager.inst.VIPGrade = packet.MyVIPGrade;
            DataManager.inst.InitShopList(packet.GoodsList);
            DataManager.inst.SetShopLastSyncDateTime(packet.LastSyncDateTime);

            if (null != CanvasLobby)
            {
                CanvasLobby.OpenPanelEx(eUIPanelType.ShopMain, _curShopCategoryType);
            }

            // Clears the category once the shop has opened, so a later direct shop open does not
            // reuse it.
            _curShopCategoryType = eShopCategory.Max;
        }

        //--------------------------------------------------
        // Function
        public void UpdateEntryList_<TView, TData>(List<TView> listEntryView_, List<TData> listEntryData_, Func<TData, bool> funcCheck_, Func<TView, TData, int, bool> funcInit_, Action<TView, TData, int> actPost_) where TView : UIControl where TData : class
        {
            // Calls the pooled overload with no prefab and no root, so no views are spawned.
            // listView_ must already hold a view for every data item that passes funcCheck_.
            UpdateEntryList_<TView, TData>(default(TView), null, listEntryView_, listEntryData_, funcCheck_, funcInit_, actPost_);
        }

        /// <summary>
        /// entry업데이트 (있으면 추가, 없으면 보이기숨기기)
        /// </summary>
        public void UpdateEntryList_<TView, TData>(TView prfb_, Transform tmRoot_, List<TView> listView_, List<TData> listData_, Func<TData, bool> funcCheck_, Func<TView, TData, int, bool> funcInit_, Action<TView, TData, int> actPost_) where TView : UIControl where TData : class
        {
            // poolIdx counts only the data items accepted by funcCheck_, while i stays the data
            // index. For example, with 5 items where items 1 and 3 are rejected, views 0 to 2
            // receive data indices 0, 2 and 4.
            int poolIdx = 0;
            TView view = default(TView);
            TData data = default(TData);

            for (int i = 0; i < listData_.Count; ++i)
            {
                data = listData_[i];

                // 체크함수를 통과 못하는 경우 스킵
                if (null != funcCheck_ && false == funcCheck_(data))
                {
                    continue;
                }

                // Spawning happens only when a prefab is given. Without one, running past the
                // existing views indexes beyond the list.
                if (null != prfb_)
                {
                    if (poolIdx >= listView_.Count)
                    {
                        TView spawnEntry = (TView)MonoBehaviour.Instantiate(prfb_);

                        spawnEntry.transform.SetParent(tmRoot_);
                        spawnEntry.transform.ResetRotation();
                        spawnEntry.transform.ResetScale();
                        spawnEntry.SetSizeDeltaToOne();
                        listView_.Add(spawnEntry);
                    }
                    else { }
                }

                view = listView_[poolIdx];

                // init 실패시 'hide'
                if (null != funcInit_ && funcInit_(view, data, i))
                {
                    if (true == view.IsHide) view.Show();
                }
                else
                {
                    if (true == view.IsShow) view.Hide();
                }

                // actPost_ runs for every accepted item, whether its view ended up shown or
                // hidden.
                if (null != actPost_)
                {
                    actPost_(view, data, i);
                }

                ++poolIdx;
            }

            // Hiding starts at the number of views used, so views for skipped data are hidden too.
            HideEmptyEntry<TView>(listView_, poolIdx);
        }
    }
}
