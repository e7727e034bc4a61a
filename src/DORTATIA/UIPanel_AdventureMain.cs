/*
 * Drives the adventure lobby panel: difficulty toggles, a stage list for the current zone,
 * story-chapter details with reward and cutscene buttons, and previous/next zone buttons. The
 * selected zone type, difficulty, act and chapter are kept on DataManager.inst. Handlers change
 * those fields and then call UpdateAll, which redraws every section from them. Awake caches
 * widgets and wires events, Load fetches the two entry prefabs, and Show recomputes the selection
 * only when IsDirty is set, a flag that Init and Hide decide. A reward claim goes through a
 * confirmation popup, a packet send and a result handler that either replays the cutscene or
 * records mail and missions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Packet;

namespace DORTATIA
{
    /// <summary>
    /// Holds only widget references. The selection it shows is read from and written to
    /// DataManager.inst, so code that changes those fields must call UpdateAll or UpdateTutorial
    /// before the panel reflects it.
    /// </summary>
    public class UIPanel_AdventureMain : UIPanel
    {
        /// <summary>
        /// Holds one toggle per child of the difficulty group, indexed by eAdventureZoneDifficulty
        /// value, so the child order in the hierarchy must follow the enum order.
        /// </summary>
        Toggle[]                        _arrTglDifficulty;

        Text                            _txtZoneName;

        Transform                       _tmStageListRoot;
        /// <summary>
        /// Entry views handed to UpdateEntryList_ for the stage list. The list is created empty
        /// with room for 15 after Awake destroys the root's children.
        /// </summary>
        List<UIEntry_AdventureStage>    _listStageEntry;

        Text                            _txtActName;

        Text                            _txtChapterNotice;
        Transform                       _tmChapterTextRoot;
        Text                            _txtChapterStage;
        Text                            _txtChapterStageTitleNum;
        Text                            _txtChapterStageTitle;
        Text                            _txtChapterStageDesc;
        Transform                       _tmReward;
        Image                           _imgReward;
        Image                           _imgRewardDone;
        Text                            _txtReward;
        Button                          _btnTakeReward;
        Button                          _btnEnterStory;

        Transform                       _tmStoryListRoot;
        /// <summary>
        /// Entry views for the story grid, sized to Const.ACT_STORY_MAX_COUNT.
        /// DeselectStoryChapter, SelectStoryChapter and the reward result search this list to find
        /// a chapter's view.
        /// </summary>
        List<UIEntry_AdventureStory>    _listStoryEntry;

        Button                          _btnZonePrev;
        Button                          _btnZoneNext;

        /// <summary>
        /// Position of the stage list. Show and every zone or difficulty change set it to 1 or 0 so
        /// the list jumps to one end.
        /// </summary>
        Scrollbar                       _scbStageList;

        protected override void Awake()
        {
            base.Awake();

            Transform tm = null;

            Transform tmToggleGroupDifficulty_ = Find("ToggleGroup_Diffuculty");
            // The array size follows the child count. An extra child with no matching enum value
            // would still be cast to eAdventureZoneDifficulty, giving an unnamed value.
            _arrTglDifficulty = new Toggle[tmToggleGroupDifficulty_.childCount];
            for (int i = 0; i < _arrTglDifficulty.Length; ++i)
            {
                _arrTglDifficulty[i] = tmToggleGroupDifficulty_.GetChild(i).GetComponent<Toggle>();
                // tab is declared inside the loop, so each lambda captures its own difficulty.
                // Capturing i directly would give every toggle the value i has after the loop
                // ends.
                eAdventureZoneDifficulty tab = (eAdventureZoneDifficulty)i;
                _arrTglDifficulty[i].AddEvent((isOn_) => OnValueChanged_TglDifficultyTab(isOn_, tab));
            }

            tm = Find("Panel_StageList");
            _txtZoneName = tm.Find<Text>("Text_Name");

            _tmStageListRoot = tm.Find("Mask_StageList/Scroll_StageList");
            // Clears whatever children the root has in the scene, so the stage list starts empty
            // before the first UpdateStageList.
            _tmStageListRoot.DestroyChildren();
            _listStageEntry = new List<UIEntry_AdventureStage>(15);

            tm = Find("Panel_StoryInfo");
            _txtActName = tm.Find<Text>("Image_ZoneTitle/Text_ZoneTitle");

            _txtChapterNotice = tm.Find<Text>("Group_Story/Text_Notice");
            _txtChapterNotice.text = string.Empty;
            _txtChapterNotice.Hide();

            _tmChapterTextRoot = tm.Find("Group_Story/Group_StoryText");
            _txtChapterStage = _tmChapterTextRoot.Find<Text>("Text_Stage");
            _txtChapterStageTitleNum = _tmChapterTextRoot.Find<Text>("Group_StoryTextTitle/Text_TitleNumber");
            _txtChapterStageTitle = _tmChapterTextRoot.Find<Text>("Group_StoryTextTitle/Text_Title");
            _txtChapterStageDesc = _tmChapterTextRoot.Find<Text>("Text_StageDesc");
            // Overflow lets a long chapter description run past the bottom of its text rect
            // instead of being cut off.
            _txtChapterStageDesc.verticalOverflow = VerticalWrapMode.Overflow;

            _tmReward = tm.Find("Group_Story/Group_Reward");
            _tmReward.Hide();
            _imgReward = tm.Find<Image>("Group_Story/Group_Reward/Image_RewardIcon");
            _imgRewardDone = tm.Find<Image>("Group_Story/Group_Reward/Chack_Icon");
            _txtReward = tm.Find<Text>("Group_Story/Group_Reward/Text_RewardName");
            _btnTakeReward = tm.Find<Button>("Group_Story/Button_Reward");
            _btnTakeReward.AddEvent(OnClick_BtnTakeReward);
            _btnEnterStory = tm.Find<Button>("Group_Story/Button_Story");
            _btnEnterStory.AddEvent(OnClick_BtnEnterStory);

            _tmStoryListRoot = tm.Find("Grid_StoryList");
            // The story grid is emptied the same way as the stage list, so all its entries come
            // from chapter data.
            _tmStoryListRoot.DestroyChildren();
            _listStoryEntry = new List<UIEntry_AdventureStory>(Const.ACT_STORY_MAX_COUNT);

            _btnZonePrev = Find<Button>("Button_Prev");
            _btnZonePrev.AddEvent(OnClick_BtnZonePrev);
            _btnZoneNext = Find<Button>("Button_Next");
            _btnZoneNext.AddEvent(OnClick_BtnZoneNext);

            _scbStageList = Find<Scrollbar>("Panel_StageList/Mask_StageList/Scrollbar_MySkillList");

            // Marks the panel dirty so the first Show picks a zone from progress data instead of
            // keeping whatever DataManager already holds.
            SetDirty();
        }

        /// <summary>
        /// Waits one frame, then runs the two entry-prefab loads in order, each coroutine finishing
        /// before the next one starts. UpdateStageList and UpdateStoryList later request the same
        /// entry types through GetEntry.
        /// </summary>
        public override IEnumerator Load(params object[] args_)
        {
            yield return null;

            yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_AdventureStage>());
            yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_AdventureStory>());
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // With no arguments the dirty flag stays as it was. Otherwise the first argument must
            // be a boxed bool, or the unboxing cast throws InvalidCastException.
            if(!args_.IsNullOrEmpty())
            {
                // true forces Show to recompute zone, difficulty and act from progress. false
                // makes Show keep the selection DataManager currently holds.
                if ((bool)args_[0] == true) SetDirty();
                else IsDirty = false;
            }
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();

            // The recomputation runs only when the panel is dirty, so coming back from a panel
            // that left IsDirty false keeps the zone the player was browsing.
            if (IsDirty == true)
            {
                // 보여줄 난이도 정하기
                int stageIndex = 0;
                int zoneIndex = 0;
                // Once everything is cleared, a nonzero last-played stage from GameConfig is used,
                // and zero is treated as no stage recorded. In every other case the Adventure
                // entry of DictClearOpenStageData, the next stage to play, decides.
                if (DataManager.inst.IsClearAdventureAll == true && GameConfig.GameSystem_LastPlayAdventureStage != 0)
                {
                    stageIndex = GameConfig.GameSystem_LastPlayAdventureStage;
                    // CurStageInfoData is also assigned in both branches, so the stored stage row
                    // follows the chosen stage.
                    DataManager.inst.CurStageInfoData = TableManager.inst.GetStageInfoData(stageIndex);
                    zoneIndex = DataManager.inst.CurStageInfoData.Zone_Index;
                }
                else
                {
                    // 현재 진행해야 할 STAGE의 ZoneType으로
                    cStageData stageData = DataManager.inst.DictClearOpenStageData[Packet.Define.eClearOpenStageType.Adventure];
                    stageIndex = stageData.StageIndex;
                    DataManager.inst.CurStageInfoData = TableManager.inst.GetStageInfoData(stageIndex);
                    zoneIndex = stageData.ZoneIndex;
                }
                // The zone table row turns the stage's zone into the values the panel tracks:
                // Show_Index as zone type, Zone_Difficulty, and Show_Act as the act.
                ZoneInfoData_Adventure zoneData = TableManager.inst.GetZoneInfoData_Adventure(zoneIndex);
                DataManager.inst.CurAdventureZoneType = zoneData.Show_Index;
                DataManager.inst.CurAdventureZoneDifficulty = zoneData.Zone_Difficulty;

                // 스토리 정보
                if(DataManager.inst.CurAdventureStoryAct != zoneData.Show_Act)
                {
                    // A change of act clears the chapter selection: the highlighted entry is
                    // deselected and CurStoryChapter is set to 0. Within the same act the chosen
                    // chapter is kept.
                    DeselectStoryChapter(DataManager.inst.CurStoryChapterData);
                    DataManager.inst.CurStoryChapter = 0;
                }
                DataManager.inst.CurAdventureStoryAct = zoneData.Show_Act;

                // Stage리스트의 위치를 현재 진척도에 맞춰 아래/위로 정하기
                if (stageIndex % 100 % 10 < 5)
                    _scbStageList.value = 1f;
                else
                    _scbStageList.value = 0f;

                // The scrollbar choice above depends only on the stage index's last digit. For
                // example, 10203 gives 3, which is under 5, so the value is 1, while 10207 gives
                // 7, so the value is 0. Clearing IsDirty stops later Shows from recomputing until
                // Init or Hide sets it again.
                IsDirty = false;
            }

            // 튜토리얼 상태 재정비
            SetAdventureType();

            // 최신화
            UpdateAll();
            // SetAdventureType runs before UpdateAll so that tutorial overrides are what gets
            // drawn. The toggle is synced afterwards; if that fires its event, the handler finds
            // the difficulty unchanged and returns, so no second refresh happens.
            UpdateDifficultyTab();

            // 마지막으로 선택했던 스토리 챕터 다시 선택
            SelectStoryChapter(DataManager.inst.CurStoryChapterData);
        }

        public override void Hide()
        {
            base.Hide();

            // If the lobby's current panel is StageStart or ShopMain when this panel hides, the
            // selection is kept for the return trip. Any other panel marks it dirty, so the next
            // Show goes back to the player's progress.
            if (UIManager.inst.CanvasLobby.CurPanelType == eUIPanelType.StageStart ||
                UIManager.inst.CanvasLobby.CurPanelType == eUIPanelType.ShopMain)
                IsDirty = false;
            else
                SetDirty();
        }

        #region 업데이트 함수들
        /// <summary>
        /// Redraws every section from DataManager, with the prev/next buttons last since they
        /// depend only on zone type and difficulty. It does not touch the difficulty toggles, which
        /// callers sync with UpdateDifficultyTab when code changed the difficulty.
        /// </summary>
        public void UpdateAll()
        {
            UpdateZoneName();
            UpdateStageList();

            UpdateActName();
            UpdateChapterInfo();
            UpdateStoryList();

            UpdateZoneMoveButton();
        }

        /// <summary>
        /// Does the same refresh as the end of Show, without the dirty recomputation or chapter
        /// reselection: it applies the tutorial override, redraws, then syncs the toggle.
        /// </summary>
        public void UpdateTutorial()
        {
            SetAdventureType();
            UpdateAll();
            UpdateDifficultyTab();
        }

        /// <summary>
        /// Finds the entry by Story_Index rather than by reference. A null chapter or no matching
        /// entry does nothing.
        /// </summary>
        public void DeselectStoryChapter(cStoryChapterData storyChapterData_)
        {
            if (storyChapterData_ == null)
                return;

            UIEntry_AdventureStory entry = _listStoryEntry.Find((data) => data.ChapterData.StoryInfoData.Story_Index == storyChapterData_.StoryInfoData.Story_Index);
            if (null != entry)
                entry.DeselectChpter();
        }

        /// <summary>
        /// Mirrors DeselectStoryChapter. Show calls it last so the highlight returns after
        /// UpdateStoryList has set up the entries.
        /// </summary>
        public void SelectStoryChapter(cStoryChapterData storyChapterData_)
        {
            if (storyChapterData_ == null)
                return;

            UIEntry_AdventureStory entry = _listStoryEntry.Find((data) => data.ChapterData.StoryInfoData.Story_Index == storyChapterData_.StoryInfoData.Story_Index);
            if (null != entry)
                entry.SelectChpter();
        }

        public void UpdateChapterInfo()
        {
            // 이 챕터의 첫번째 플레이 할수 있는 스테이지를 가져옴
            cStoryChapterData firstChapterData = DataManager.inst.CurListStoryChapterData.Find((data) => data.IsEnabled);
            // No enabled chapter exists in the act, so the reward and action widgets are hidden
            // and the title and description show table messages. Only the description message
            // differs from the no-selection case below.
            if (firstChapterData == null)
            {
                _imgReward.Hide();
                _imgRewardDone.Hide();
                _btnTakeReward.Hide();
                _btnEnterStory.Hide();
                _txtReward.text = string.Empty;
                _txtChapterStage.text = string.Empty;
                _txtChapterStageTitleNum.text = string.Empty;
                _txtChapterStageTitle.text = TableManager.inst.GetTxtMessage(20850); //"데이터가 없습니다.";
                _txtChapterStageDesc.text = TableManager.inst.GetTxtMessage(25213); //"Stage를 클리어 하지 않으면\n스토리가 나타나지 않습니다.";
                return;
            }

            // 선택된 챕터가 있는지 체크
            cStoryChapterData curChpater = DataManager.inst.CurStoryChapterData;
            // Enabled chapters exist but none is selected. The same widgets are cleared, and the
            // description shows a different table message.
            if (curChpater == null)
            {
                _imgReward.Hide();
                _imgRewardDone.Hide();
                _btnTakeReward.Hide();
                _btnEnterStory.Hide();
                _txtReward.text = string.Empty;
                _txtChapterStage.text = string.Empty;
                _txtChapterStageTitleNum.text = string.Empty;
                _txtChapterStageTitle.text = TableManager.inst.GetTxtMessage(20850); //"데이터가 없습니다.";
                _txtChapterStageDesc.text = TableManager.inst.GetTxtMessage(20851); //"항목을 선택해 주세요.";
                return;
            }

            _txtChapterStage.text = curChpater.StoryTxtInfoData.Open;
            // The chapter number gets a trailing dot, so chapter 3 shows as "3.".
            _txtChapterStageTitleNum.text = curChpater.StoryTxtInfoData.Chapter.ToString() + ".";
            _txtChapterStageTitle.text = curChpater.StoryTxtInfoData.Scene_Title;
            _txtChapterStageDesc.text = curChpater.StoryTxtInfoData.Chapter_Name;

            // Reward shows the reward icon and the claim button. Story and Replay show the done
            // check and the enter button. All three use the same reward text. Disable changes none
            // of these widgets, so they keep what an earlier call set.
            switch (curChpater.ChapterState)
            {
            case eStoryChapterState.Disable:
                break;
            case eStoryChapterState.Reward:
                _imgReward.Show();
                _imgRewardDone.Hide();
                _txtReward.text = TableManager.inst.GetTxtMessage(20622); //"보 상 !";
                _btnTakeReward.Show();  
                _btnEnterStory.Hide();
                break;
            case eStoryChapterState.Story:
                _imgReward.Hide();
                _imgRewardDone.Show();
                _txtReward.text = TableManager.inst.GetTxtMessage(20622); //"보 상 !";
                _btnTakeReward.Hide();
                _btnEnterStory.Show();
                break;
            case eStoryChapterState.Replay:
                _imgReward.Hide();
                _imgRewardDone.Show();
                _txtReward.text = TableManager.inst.GetTxtMessage(20622); //"보 상 !";
                _btnTakeReward.Hide();
                _btnEnterStory.Show();
                break;
            }
        }

        /// <summary>
        /// Acts only in the tutorial panel-move state, setting difficulty, zone and act to the
        /// step's target. Because Show calls it after its own recomputation, the tutorial values
        /// win. Zones 1–2 use Act01, 3–4 Act02, 5–6 Act03 and 7 Act04. A move type not listed, or
        /// no tutorial state, leaves DataManager unchanged.
        /// </summary>
        private void SetAdventureType()
        {
            // 지금 진행이 어디까지 했는지를 판단하여 난이도 정해주기
            if (DataManager.inst.TutorialPanelMoveData.IsPanelMoveState) // 튜토리얼 로비 이동 상태
            {
                eTutorial_MovePanel type = DataManager.inst.TutorialPanelMoveData.TutorialInfoData.eMovePanelType;
                switch (type)
                {
                case eTutorial_MovePanel.Adventure_Main_Esay_1:  // Stage_Adventure01_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Easy;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone01;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act01;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Esay_2:  // Stage_Adventure01_2 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Easy;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone02;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act01;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Esay_3:  // Stage_Adventure02_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Easy;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone03;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act02;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Esay_4:  // Stage_Adventure02_2 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Easy;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone04;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act02;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Esay_5:  // Stage_Adventure03_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Easy;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone05;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act03;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Esay_6:  // Stage_Adventure03_2 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Easy;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone06;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act03;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Normal_1:  // Stage_Normal01_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Normal;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone01;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act01;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Normal_2:  // Stage_Normal01_2 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Normal;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone02;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act01;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Normal_3:  // Stage_Normal02_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Normal;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone03;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act02;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Normal_4:  // Stage_Normal02_2 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Normal;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone04;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act02;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Normal_5:  // Stage_Normal03_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Normal;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone05;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act03;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Normal_6:  // Stage_Normal03_2 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Normal;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone06;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act03;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Hard_1:  // Stage_Hard01_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Hard;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone01;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act01;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Hard_2:  // Stage_Hard01_2 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Hard;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone02;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act01;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Hard_3:  // Stage_Hard02_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Hard;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone03;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act02;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Hard_4:  // Stage_Hard02_2 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Hard;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone04;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act02;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Hard_5:  // Stage_Hard03_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Hard;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone05;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act03;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Hard_6:  // Stage_Hard03_2 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Hard;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone06;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act03;
                    break;
                // Zone07 steps exist only for Normal and Hard, in line with the zone buttons and
                // the difficulty toggle, which move Easy away from Zone07.
                case eTutorial_MovePanel.Adventure_Main_Normal_7:  // Stage_Normal04_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Normal;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone07;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act04;
                    break;
                case eTutorial_MovePanel.Adventure_Main_Hard_7:  // Stage_Hard04_1 입장하기 전
                    DataManager.inst.CurAdventureZoneDifficulty = eAdventureZoneDifficulty.Hard;
                    DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone07;
                    DataManager.inst.CurAdventureStoryAct = eStoryActType.Act04;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets zone type, difficulty and act from a stage. At login it uses the character's first
        /// LastPlayStageIndex entry and skips the update when that entry is -1 or has no stage row.
        /// Otherwise it uses CurStageInfoData and skips the update when that stage's zone row is
        /// missing.
        /// </summary>
        private void SetStageDifficulty(bool isLoginState_)
        {
            if (isLoginState_)
            {
                // 캐릭터 첫번째(-1은 create에서 제거함) LastPlayStage를 기준으로 zonetype 결정
                int stageIndex = DataManager.inst.CurCharacterData.LastPlayStageIndex[0]; // 캐릭터의 첫번째 Stage의 LastPlayStageIndex
                if (stageIndex != -1)
                {
                    StageInfoData stageData = TableManager.inst.GetStageInfoData(stageIndex);
                    if (stageData != null)
                    {
                        ZoneInfoData_Adventure zoneData = TableManager.inst.GetZoneInfoData_Adventure(stageData.Zone_Index);

                        DataManager.inst.CurAdventureZoneType = zoneData.Show_Index;
                        DataManager.inst.CurAdventureZoneDifficulty = zoneData.Zone_Difficulty;
                        DataManager.inst.CurAdventureStoryAct = zoneData.Show_Act;
                    }
                }
            }
            else
            {
                // 현재 진행해야 할 STAGE의 ZoneType으로
                ZoneInfoData_Adventure zoneData = TableManager.inst.GetZoneInfoData_Adventure(DataManager.inst.CurStageInfoData.Zone_Index);
                if (zoneData != null)
                {
                    DataManager.inst.CurAdventureZoneType = zoneData.Show_Index;
                    DataManager.inst.CurAdventureZoneDifficulty = zoneData.Zone_Difficulty;
                    DataManager.inst.CurAdventureStoryAct = zoneData.Show_Act;
                }
            }
        }

        private void UpdateZoneName()
        {
            // Reads the zone through DataManager, so the name follows whatever zone type and
            // difficulty were last assigned there.
            cAdventureZoneData zoneData = DataManager.inst.CurAdventureZoneData;
            _txtZoneName.text = zoneData.ZoneNameMain;
        }

        private void UpdateStageList()
        {
            UIEntry_AdventureStage entryPrefab = AssetManager.inst.GetEntry<UIEntry_AdventureStage>();
            List<cAdventureStageData> listStageData = DataManager.inst.CurListAdventureStageData;
            // UpdateEntryList_ receives the prefab, the parent, the entry cache and the data list,
            // and the callback names and sets up each view. Blank stage data returns false before
            // any naming or Setup.
            UIManager.inst.UpdateEntryList_<UIEntry_AdventureStage, cAdventureStageData>(entryPrefab, _tmStageListRoot, _listStageEntry, listStageData, null, (view_, data_, idx) =>
            {
                if (data_.IsBlank == true)
                    return false;

                // Names are 1-based and zero-padded to three digits. For example, index 0 becomes
                // the prefix plus 001, and index 11 the prefix plus 012.
                view_.name = Const.NAME_ENTRY_ADVENTURE_STAGE + (idx + 1).ToString("000");
                view_.Setup(data_);

                return true;
            }, null);
        }

        private void UpdateActName()
        {
            _txtActName.text = DataManager.inst.CurStoryActData.ActName;
        }

        private void UpdateStoryList()
        {
            UIEntry_AdventureStory entryPrefab = AssetManager.inst.GetEntry<UIEntry_AdventureStory>();
            List<cStoryChapterData> listStage = DataManager.inst.CurListStoryChapterData;
            // Unlike the stage list, every chapter is named and set up, with no blank filter, and
            // the same 1-based 000 naming is used.
            UIManager.inst.UpdateEntryList_<UIEntry_AdventureStory, cStoryChapterData>(entryPrefab, _tmStoryListRoot, _listStoryEntry, listStage, null, (view_, data_, idx) =>
            {
                view_.name = Const.NAME_ENTRY_ADVENTURE_STORY + (idx + 1).ToString("000");
                view_.Setup(data_);
                return true;
            }, null);
        }

        private void UpdateDifficultyTab()
        {
            // Uses the difficulty value directly as the array index, so it relies on toggle child
            // i matching difficulty i as wired in Awake. A value outside the array throws
            // IndexOutOfRangeException.
            _arrTglDifficulty[(int)DataManager.inst.CurAdventureZoneDifficulty].isOn = true;
        }

        private void UpdateZoneMoveButton()
        {
            // Prev is disabled only at Easy Zone01, the start of the sequence, and Next only at
            // Hard Zone07, the end. The <= and >= comparisons also cover values past those ends.
            if(DataManager.inst.CurAdventureZoneType <= eAdventureZoneType.Zone01 && 
                DataManager.inst.CurAdventureZoneDifficulty <= eAdventureZoneDifficulty.Easy)
            {
                _btnZonePrev.DisableEx();
            }
            else
            {
                _btnZonePrev.EnableEx();
            }

            if(DataManager.inst.CurAdventureZoneType >= eAdventureZoneType.Zone07 && 
                DataManager.inst.CurAdventureZoneDifficulty >= eAdventureZoneDifficulty.Hard)
            {
                _btnZoneNext.DisableEx();
            }
            else
            {
                _btnZoneNext.EnableEx();
            }
        }
        #endregion

        #region 이벤트 함수들
        // 컷씬 진입
        private void GotoCutScene()
        {
            // Clears the tutorial cutscene flag and stores the current chapter's Story_Index
            // before loading the CutScene scene. CurStoryChapterData must not be null at this
            // point.
            DataManager.inst.IsTutorialCutScene = false;
            DataManager.inst.TutorialCutSceneStoryIndex = DataManager.inst.CurStoryChapterData.StoryInfoData.Story_Index;
            SceneManager.inst.LoadScene(eSceneType.CutScene);
        }

        public void OnValueChanged_TglDifficultyTab(bool isOn_, eAdventureZoneDifficulty difficulty_)
        {
            // Turning a toggle off is ignored, so only the toggle being turned on acts.
            if (isOn_ == false)
                return;

            // 바뀐게 없으면 공통
            if (difficulty_ == DataManager.inst.CurAdventureZoneDifficulty)
                return;

            DataManager.inst.CurAdventureZoneDifficulty = difficulty_;

            // Zone07일 경우 Easy 난이도로 가면 Zone06로 바꾸기
            if(DataManager.inst.CurAdventureZoneType >= eAdventureZoneType.Zone07 && difficulty_ == eAdventureZoneDifficulty.Easy)
            {
                // The zone sequence has no Easy Zone07, so choosing Easy there moves to Zone06 and
                // rechecks the act, clearing the chapter selection if the act differs.
                DataManager.inst.CurAdventureZoneType = eAdventureZoneType.Zone06;
                cAdventureZoneData zoneData = DataManager.inst.CurAdventureZoneData;

                // 스토리 정보
                if (DataManager.inst.CurAdventureStoryAct != zoneData.ZoneInfoData.Show_Act)
                {
                    DeselectStoryChapter(DataManager.inst.CurStoryChapterData);
                    DataManager.inst.CurStoryChapter = 0;
                }
                DataManager.inst.CurAdventureStoryAct = zoneData.ZoneInfoData.Show_Act;
            }

            // Only the Easy-from-Zone07 branch re-derives the act. Other difficulty changes keep
            // the zone type and leave the act as it was.
            UpdateAll();

            // Every difficulty change sends the stage list to the value-1 end.
            _scbStageList.value = 1f;
        }

        // 챕터 보상 받기
        public void OnClick_BtnTakeReward()
        {
            // Nothing happens unless the current chapter is in Reward state. When the player
            // confirms, the popup's final callback sends the claim packet.
            if (DataManager.inst.CurStoryChapterData.ChapterState == eStoryChapterState.Reward)
            {
                UIManager.inst.CanvasLobby.ShowTwoButtonPopup(TableManager.inst.GetTxtMessage(20665), //"보상을 받으시겠습니까?",
                    null,
                    null, null, null,
                    SendPkt_StoryGridRewardReceive);
            }
        }

        // 컷씬 입장
        public void OnClick_BtnEnterStory()
        {
            // Does no state check, because UpdateChapterInfo shows this button only for Story and
            // Replay chapters. Confirming starts the cutscene.
            UIManager.inst.CanvasLobby.ShowTwoButtonPopup(TableManager.inst.GetTxtMessage(20718), // 스토리를 진행(재시청) 하시겠습니까?
                null,
                null, null, null,
                GotoCutScene);
        }

        /// <summary>
        /// Steps back one zone at the same difficulty and wraps across difficulties. With the zones
        /// numbered consecutively after None: Normal Zone01 goes to Easy Zone06, Hard Zone01 to
        /// Normal Zone06, Hard Zone07 to Normal Zone07, and Normal Zone07 to Hard Zone06.
        /// </summary>
        public void OnClick_BtnZonePrev()
        {
            eAdventureZoneType k_zone = (eAdventureZoneType)((int)DataManager.inst.CurAdventureZoneType - 1);
            eAdventureZoneDifficulty diff = DataManager.inst.CurAdventureZoneDifficulty;

            // 현재 난이도의 ZoneType 1에서 6 Zone까지는 모든 난이도 존재
            if (DataManager.inst.CurAdventureZoneType <= (eAdventureZoneType)(eAdventureZoneType.Zone01 + 5) &&
                DataManager.inst.CurAdventureZoneDifficulty <= eAdventureZoneDifficulty.Hard)
            {
                // Zone01 minus one is None, so the difficulty drops a level and the zone wraps to
                // Zone06. From Easy the difficulty falls below Easy and the zone stays None.
                // UpdateZoneMoveButton keeps that case out of reach by disabling Prev at Easy
                // Zone01.
                if (k_zone == eAdventureZoneType.None)
                {
                    --diff;
                    if (diff >= eAdventureZoneDifficulty.Easy)
                        k_zone = eAdventureZoneType.Zone06;
                }
            }
            else
            {
                // 현재 Zone07 구간이면서 Normal 상태 -> 하드 올림
                if (diff == eAdventureZoneDifficulty.Hard)
                {
                    // Hard Zone07 steps back to Normal Zone07 by keeping the zone and lowering the
                    // difficulty.
                    --diff;
                    k_zone = DataManager.inst.CurAdventureZoneType;
                }
                else if (diff == eAdventureZoneDifficulty.Normal)
                {
                    // Normal Zone07 steps back to Hard, with the zone already decremented to
                    // Zone06.
                    diff = eAdventureZoneDifficulty.Hard;
                }
            }

            DataManager.inst.CurAdventureZoneDifficulty = diff;
            DataManager.inst.CurAdventureZoneType = k_zone;

            // 스토리 정보
            cAdventureZoneData zoneData = DataManager.inst.CurAdventureZoneData;
            // Follows the same act-change rule as Show: a new act clears the chapter selection,
            // then the act is taken from the new zone's row.
            if (DataManager.inst.CurAdventureStoryAct != zoneData.ZoneInfoData.Show_Act)
            {
                DeselectStoryChapter(DataManager.inst.CurStoryChapterData);
                DataManager.inst.CurStoryChapter = 0;
            }
            DataManager.inst.CurAdventureStoryAct = zoneData.ZoneInfoData.Show_Act;

            UpdateAll();
            // The toggle must be synced here because crossing a wrap changes the difficulty.
            UpdateDifficultyTab();

            // Every zone move sends the stage list to the value-1 end.
            _scbStageList.value = 1f;
        }

        /// <summary>
        /// Advances through Easy Zone01–06, Normal Zone01–06, Hard Zone01–06, then Normal Zone07
        /// and Hard Zone07. This trace assumes consecutive zone values, with Zone07 equal to Zone01
        /// plus 6.
        /// </summary>
        public void OnClick_BtnZoneNext()
        {
            eAdventureZoneType k_zone = (eAdventureZoneType)((int)DataManager.inst.CurAdventureZoneType + 1);
            eAdventureZoneDifficulty diff = DataManager.inst.CurAdventureZoneDifficulty;

            // 현재 난이도의 ZoneType 7 Zone 도달 및 Noraml이면 Hard로 감
            if (DataManager.inst.CurAdventureZoneType == eAdventureZoneType.Zone06 && diff == eAdventureZoneDifficulty.Hard ||
                k_zone > (eAdventureZoneType)(eAdventureZoneType.Zone01 + 6) && diff >= eAdventureZoneDifficulty.Normal)
            {
                // Hard에서 Normal로
                if (diff == (eAdventureZoneDifficulty)(eAdventureZoneDifficulty.Hard))
                {
                    // Hard Zone06 moves to Normal Zone07: k_zone is already Zone07, so only the
                    // difficulty drops.
                    diff = eAdventureZoneDifficulty.Normal;
                }
                // Normal에서 Zone07로 
                else if (diff == (eAdventureZoneDifficulty)(eAdventureZoneDifficulty.Normal))
                {
                    // Normal Zone07 moves to Hard Zone07 by raising the difficulty and putting
                    // back the current zone.
                    ++diff;
                    k_zone = DataManager.inst.CurAdventureZoneType;
                }
            }
            else if (k_zone == eAdventureZoneType.Zone07)
            {
                // Easy or Normal Zone06 moves up one difficulty and wraps the zone to Zone01. For
                // example, Easy Zone06 becomes Normal Zone01.
                ++diff;
                if (diff <= eAdventureZoneDifficulty.Hard)
                    k_zone = eAdventureZoneType.Zone01;
            }

            DataManager.inst.CurAdventureZoneDifficulty = diff;
            DataManager.inst.CurAdventureZoneType = k_zone;

            // 스토리 정보
            cAdventureZoneData zoneData = DataManager.inst.CurAdventureZoneData;
            if (DataManager.inst.CurAdventureStoryAct != zoneData.ZoneInfoData.Show_Act)
            {
                DeselectStoryChapter(DataManager.inst.CurStoryChapterData);
                DataManager.inst.CurStoryChapter = 0;
            }
            DataManager.inst.CurAdventureStoryAct = zoneData.ZoneInfoData.Show_Act;

            UpdateAll();
            // The toggle is synced because the wrap from Zone06 changes the difficulty.
            UpdateDifficultyTab();

            _scbStageList.value = 1f;
        }
        #endregion

        #region 패킷
        /// <summary>
        /// 스토리 그리드 챕터 보상 받기
        /// </summary>
        private void SendPkt_StoryGridRewardReceive()
        {
            // Identifies the account with AccountSN and AuthKey and the chapter by its
            // Story_Index. The reply goes to RecvPkt_StoryGridRewardReceive.
            PKTStoryGridRewardReceive sendPacket = new PKTStoryGridRewardReceive();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            sendPacket.StoryIndex = DataManager.inst.CurStoryChapterData.StoryInfoData.Story_Index;

            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_StoryGridRewardReceive);
        }

        private void RecvPkt_StoryGridRewardReceive(Packet.Base.IPacket pkt_)
        {
            // The cast expects this result type, and a packet of any other type throws
            // InvalidCastException.
            PKTStoryGridRewardReceiveResult recvPacket = (PKTStoryGridRewardReceiveResult)pkt_;

            switch (recvPacket.ResultCode)
            {
            case PKTStoryGridRewardReceiveResult.eResultCode.SUCCEED:
                // The result's SawStory flag picks the path. When true, the chapter becomes
                // Replay, its entry updates, and the cutscene starts at once. When false, the
                // returned mail is merged, the chapter becomes Story, and the details pane is
                // redrawn.
                if(recvPacket.StoryGridComplete.SawStory == true)
                {
                    // 시청했던 스토리, 상태를 Replay로 바꿈
                    DataManager.inst.CurStoryChapterData.ChapterState = eStoryChapterState.Replay;
                    // This lookup matches by Chapter number against CurStoryChapter, not by
                    // Story_Index as DeselectStoryChapter and SelectStoryChapter do.
                    UIEntry_AdventureStory entry = _listStoryEntry.Find((data) => data.ChapterData.StoryInfoData.Chapter == DataManager.inst.CurStoryChapter);
                    if (null != entry)
                        entry.UpdateState();

                    // 이미 본 스토리인 경우 다시 보기
                    GotoCutScene();
                }
                else
                {
                    // 메일 데이터 수정
                    DataManager.inst.InitMailDataList(true, recvPacket.addMailDataList, true);

                    // 상태를 Story로 바꿈.
                    DataManager.inst.CurStoryChapterData.ChapterState = eStoryChapterState.Story;

                    // Redraws the details so the Story case shows the done check and enter button
                    // in place of the claim button.
                    UpdateChapterInfo();
                }

                // 보상을 받았기 때문에, 데이터를 갱신.
                DataManager.inst.SetMissionData(recvPacket.MissionDataList);
                // SetMissionData runs on both success paths. On the SawStory path it runs after
                // GotoCutScene has already requested the scene load.
                break;
            default:
                // Any non-success result goes to a one-button popup with its code, and the chapter
                // state is left unchanged.
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                break;
            }
        }
        #endregion
    }
}
