/*
 * Runs a lobby panel that shows a tall, scrolling tower of floors beside an info pane for one
 * stage. Awake caches the UI references and Load waits for the entry prefabs before Init works out
 * the player's zone, stage and floor, builds the floor entries, sizes the content and scrolls to
 * the player's floor. While the panel is shown, each LateUpdate does three things: it picks a
 * floor once a released scroll slows down, moves the sky image in parallax and eases the content
 * onto the picked floor. _arrTowerStartIndex holds the player's progress, _snapTowerFloorIndex
 * holds the snap target (-1 for none) and _curStageIndex holds the stage shown in the info pane.
 * Show and Hide put the pane back to the player's stage unless the user went to the chat, skill
 * spec or help panels.
 */
using Packet;
using Packet.Base;
using Packet.Data;
using Packet.DataType;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPanel_TabooTower : UIPanel
    {
        #region Field

        /// <summary>
        /// Content size used when the tower has exactly ONE_ZONEIDX_TOTAL_ENTRY_TOWER floors;
        /// InitTowerContent adds one entry height for every floor above that count.
        /// </summary>
        private static readonly Vector2 CONTENT_SIZE_DELTA = new Vector2(1000f, 14450f);
        /// <summary>
        /// Parallax factor: the sky's y is the content's y times 0.05, so a content y of 4000 puts
        /// the sky at 200.
        /// </summary>
        private static readonly float SKY_MOVE_SPEED_VALUE = 0.05f;
        /// <summary>
        /// Vertical scroll speed that a released scroll must drop below before CheckSnapDirection
        /// looks for a floor to snap to.
        /// </summary>
        private static readonly float CHECK_SNAP_DIRECTION_VALUE = 1000f;
        private static readonly float SNAP_SMOOTHTIME_VALUE = 0.07f;
        /// <summary>
        /// Extra padding added to half an entry height to form the capture range around zero in
        /// CheckSnapDirection.
        /// </summary>
        private static readonly float SNAP_TOWER_POS_Y = 400f;
        /// <summary>
        /// Subtracted from a floor's content position so the chosen floor ends up partly in view
        /// rather than at the exact reference point.
        /// </summary>
        private static readonly float SHOW_TOWER_POS_Y = 200f;
        /// <summary>
        /// Content y of the bottom floor when the tower has the base floor count; InitTowerContent
        /// shifts it for larger towers.
        /// </summary>
        private static readonly float START_BOTTOM_TOWER_POS_Y = 6734f;
        /// <summary>
        /// Per-floor step: added to the grid cell and spacing to give entryTowerHeight, and added
        /// once per floor above the second to the running entry offset.
        /// </summary>
        private static readonly float ADD_ENTRY_TOWER_POS_Y = -100f;
        /// <summary>
        /// Offset added to the floor 1 value to give floor 2's entry offset in GetTowerStartPosY.
        /// </summary>
        private static readonly float CHECK_TWO_TOWER_POS_Y = -104f;
        private static readonly float CHECK_ONE_TOWER_POS_Y = 68f;
        private static readonly int CHECK_ONE_TOWER_FLOOR = 1;
        private static readonly int CHECK_TWO_TOWER_FLOOR = 2;
        private static readonly int FIRST_TOWER_FLOOR = 1;
        private static readonly int DEFAULT_TOP_TOWER = 1;
        private static readonly int DEFAULT_BOTTOM_TOWER = 1;
        /// <summary>
        /// Floor count that matches CONTENT_SIZE_DELTA without any extra height.
        /// </summary>
        private static readonly int ONE_ZONEIDX_TOTAL_ENTRY_TOWER = 50;

        /// <summary>
        /// Both info holders are structs kept in fields, so member assignments such as
        /// _towerInfo.txtFloor change the field in place; a local copy would not carry changes
        /// back.
        /// </summary>
        private sTowerInfo _towerInfo = new sTowerInfo();
        private sTabooTowerInfo _tabooTowerInfo = new sTabooTowerInfo();

        /// <summary>
        /// Entry that currently shows the focus highlight; CheckSnapDirection, SetTowerFocus and
        /// outside callers of SetPrevEntryTower replace it.
        /// </summary>
        private UIEntry_TabooTowerFloor _prevEntryTower = null;
        /// <summary>
        /// Holds one bottom entry, then one entry per floor in order, then one top entry, so list
        /// position k is floor k.
        /// </summary>
        private List<UIEntry_TabooTowerFloor> _listEntryTower = null;
        private bool _isTowerAllClear = false;
        private bool _isSkillSpec = false;
        private bool _isHelpMain = false;
        /// <summary>
        /// When the tower counts as fully cleared, element 2 is never assigned and stays 0, so
        /// floor-based code checks _isTowerAllClear as well.
        /// </summary>
        private int[] _arrTowerStartIndex = null; // 0: ZoneIndex, 1: StageIndex, 2: FloorIndex

        // Snap Value
        private bool _isSnapOverlapCheck = false;
        /// <summary>
        /// -1 means no snap target; any other value makes StartSnapDirection move the content
        /// toward that floor every frame.
        /// </summary>
        private int _snapTowerFloorIndex = -1;
        /// <summary>
        /// Stage shown in the info pane; the skill-ranking request sends this value, not the
        /// player's stage.
        /// </summary>
        private int _curStageIndex = 0;
        #endregion

        /// <summary>
        /// Must run before Load, which reads gridContent, and before Init, which parents entries
        /// under rtContent.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // _arrTowerStartIndex starts as {0, 0, 0} and keeps those values if
            // InitTowerStartIndex finds no matching character or clear data.
            _listEntryTower = new List<UIEntry_TabooTowerFloor>();
            _arrTowerStartIndex = new int[3];

            // Panel_TabooTowerInfo
            _towerInfo.txtFloor = Find<Text>("Panel_TabooTowerInfo/Text_Stage");
            _towerInfo.txtTitle = Find<Text>("Panel_TabooTowerInfo/Group_Info/Text_SubTitle");
            _towerInfo.txtAttack = Find<Text>("Panel_TabooTowerInfo/Group_Info/Text_Body");
            _towerInfo.btnStart = Find<Button>("Panel_TabooTowerInfo/Button_Enter");
            // The info-pane buttons are wired once here, while the recommended skill slots get
            // their handlers each time the info is set.
            _towerInfo.btnStart.AddEvent(() => OnClick_BtnStart());

            Button BtnHelpMain = Find<Button>("Panel_TabooTowerInfo/Button_Help");
            BtnHelpMain.AddEvent(() => OnClick_BtnHelpMain());

            Button BtnStageSkillRank = Find<Button>("Panel_TabooTowerInfo/Button_SkillRank");
            BtnStageSkillRank.AddEvent(() => OnClick_BtnStageSkillRank());

            // RecommendSkillInfo
            _towerInfo.recommendSkillInfo.listEntrySkillSlot = new List<UIEntry_SkillSlot>();
            // Parent for the pooled recommended-skill slots that SetTowerRecommendSkill creates on
            // demand.
            _towerInfo.recommendSkillInfo.tmContent = Find<Transform>("Panel_TabooTowerInfo/Group_Skill/Mask_Skill/Grid");

            // RewardInfo
            _towerInfo.rewardInfo.imgReward = Find<Image>("Panel_TabooTowerInfo/Panel_RewardInfo/Group_Info/Image_Goods_01");
            _towerInfo.rewardInfo.txtReward = Find<Text>("Panel_TabooTowerInfo/Panel_RewardInfo/Group_Info/Text_Goods_01");

            // Panel_TabooTowerList
            _tabooTowerInfo.reuseScroll = Find<VerticalReuseScroll>("Panel_TabooTowerList/Mask_TabooTowerList");
            _tabooTowerInfo.gridContent = Find<GridLayoutGroup>("Panel_TabooTowerList/Mask_TabooTowerList/Grid");
            _tabooTowerInfo.rtContent = Find<RectTransform>("Panel_TabooTowerList/Mask_TabooTowerList/Grid");
            _tabooTowerInfo.rtSky = Find<RectTransform>("Panel_TabooTowerList/Image_Sky");

            // Clear Contents
            _tabooTowerInfo.rtContent.DestroyChildren();
        }

        /// <summary>
        /// Both entry prefabs must finish loading before Init, because InitTowerEntry and
        /// SetTowerRecommendSkill create instances of them.
        /// </summary>
        public override IEnumerator Load(params object[] args_)
        {
            yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_SkillSlot>());
            yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_TabooTowerFloor>());

            float CellSize = _tabooTowerInfo.gridContent.cellSize.y;
            float Spacing = _tabooTowerInfo.gridContent.spacing.y;
            float TotalSize = CellSize + Spacing;
            // Step between neighboring floors: for example, a cell height of 300 with spacing 20
            // gives 320 - 100 = 220.
            _tabooTowerInfo.entryTowerHeight = TotalSize + ADD_ENTRY_TOWER_POS_Y;

            Init();
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            // When coming back from skill spec or help, the flags set by those click handlers skip
            // the reset, so the stage the user was browsing stays in the pane.
            if (UIManager.inst.CanvasLobby.NextPanelType != eUIPanelType.ChatMain && !_isSkillSpec && !_isHelpMain)
            {
                // 1. Set up current default tower info
                SetTowerInfo(_arrTowerStartIndex[1]);      // StageIndex
                SetNewMark();
            }
        }

        public override void Hide()
        {
            // While the help panel is current, the scroll position, info and focus stay as they
            // are, so they are still there when help closes.
            if (UIManager.inst.CanvasLobby.CurPanelType != eUIPanelType.HelpMain)
            {
                // 1. Set up show tower position
                InitTowerPos(_arrTowerStartIndex[2]);      // FloorIndex

                // 2. Set up default tower info
                SetTowerInfo(_arrTowerStartIndex[1]);      // StageIndex

                // 3. Set up default entry tower focus
                SetTowerFocus();

                // _isHelpMain is cleared only on this path, so the help flag lasts through the
                // hide that opens the help panel.
                _isHelpMain = false;
            }

            // Stops leftover scroll inertia, which CheckSnapDirection would otherwise treat as a
            // release on the next show.
            _tabooTowerInfo.reuseScroll.ClearScrollVelocity();
            // Unlike _isHelpMain, the skill-spec flag is cleared on every hide.
            _isSkillSpec = false;

            base.Hide();
        }

        // Tower List Entry 에서 클릭한 Tower 정보를 설정합니다.
        public void SetSelectTower(int stageIndex_, int floorIndex_)
        {
            // 1. Set up snap tower pos
            SetTowerPos(floorIndex_);

            // 2. Set up select tower info
            SetTowerInfo(stageIndex_);
        }

        /// <summary>
        /// Records the focused entry; SetTowerFocus later turns its highlight off when moving focus
        /// to the player's floor.
        /// </summary>
        public void SetPrevEntryTower(UIEntry_TabooTowerFloor entry_)
        {
            _prevEntryTower = entry_;
        }

        public UIEntry_TabooTowerFloor GetPrevEntryTower()
        {
            return _prevEntryTower;
        }

        /// <summary>
        /// Number of floor rows across all zones, not counting the bottom and top entries.
        /// </summary>
        public int GetMaxFloorIndex()
        {
            return _tabooTowerInfo.maxFloorIndex;
        }

        public bool GetTowerAllClear()
        {
            return _isTowerAllClear;
        }

        /// <summary>
        /// Casts the enum to an array position, so its values must fall in 0..2 (zone, stage,
        /// floor).
        /// </summary>
        public int GetTowerStarIndex(eTowerStartIndex type_)
        {
            return _arrTowerStartIndex[(int)type_];
        }

        public Vector2 GetGridCellSize()
        {
            return _tabooTowerInfo.gridContent.cellSize;
        }

        #region Init UI

        /// <summary>
        /// Order matters: entry building reads _isTowerAllClear, content sizing reads maxFloorIndex
        /// set by entry building, and positioning reads TowerStartPosY set by content sizing.
        /// </summary>
        private void Init()
        {
            // 1. 시작 Tower 위치정보 설정.
            InitTowerStartIndex();

            // 2. Tower Entry 생성
            InitTowerEntry();

            // 3. Tower Content 설정
            InitTowerContent();

            // 4. Tower 기본 위치 설정
            InitTowerPos(_arrTowerStartIndex[2]);
        }

        private void InitTowerStartIndex()
        {
            // Without a record for the current character the method returns early, leaving the
            // indices at 0 and _isTowerAllClear false.
            CharacterData AccountCharacterData = DataManager.inst.AccountData.CharacterDataList.Find(data => data.CharacterIndex == DataManager.inst.CurCharacterIndex);
            if (AccountCharacterData == null) return;

            // Clear data is keyed by the tower's dungeon enum value written as a decimal string.
            string key = Convert.ToString((int)eDungeonMain.TabooTower);

            if (AccountCharacterData.StageClearOpenDataMap.DataMap.ContainsKey(key))
            {
                StageClearOpenData stageClearOpenData = AccountCharacterData.StageClearOpenDataMap.DataMap[key];
                // Zone 0 with stage 0 is read as fully cleared; InitTowerEntry then sets the zone
                // to the last zone.
                if (stageClearOpenData.ClearOpenZoneIndex == 0 && stageClearOpenData.ClearOpenStageIndex == 0)
                {
                    // 1. 모두 클리어한경우.
                    _isTowerAllClear = true;
                    _arrTowerStartIndex[0] = 0;
                    _arrTowerStartIndex[1] = 0;
                }
                else if (stageClearOpenData.ClearOpenZoneIndex > DataManager.inst.MaxTabooTowerZoneIndex && stageClearOpenData.ClearOpenStageIndex > DataManager.inst.MaxTabooTowerStageIndex)
                {
                    // 2. 모든 구역에 트로피를 획득한 상태에서 다음 Stage Data가 존재하지않는 경우(==트로피를 획득하는 Stage와 Tower 마지막 Stage가 동일한 경우)
                    _isTowerAllClear = true;
                    // The second all-clear case applies only when both the zone and the stage are
                    // beyond the table maximums; the progress is then pinned to the last zone and
                    // stage.
                    _arrTowerStartIndex[0] = DataManager.inst.MaxTabooTowerZoneIndex;
                    _arrTowerStartIndex[1] = DataManager.inst.MaxTabooTowerStageIndex;
                }

                // Runs only when neither all-clear case matched; the floor comes from the table
                // lookup for that zone and stage.
                if (_isTowerAllClear == false)
                {
                    // 3. ZoneIndex, StageIndex, FloorIndex Set
                    _arrTowerStartIndex[0] = stageClearOpenData.ClearOpenZoneIndex;
                    _arrTowerStartIndex[1] = stageClearOpenData.ClearOpenStageIndex;
                    _arrTowerStartIndex[2] = TableManager.inst.ZONE_INFO_TABOOTOWER.GetClearFloorIndex(_arrTowerStartIndex[0], _arrTowerStartIndex[1]);
                }
            }
        }

        /// <summary>
        /// Builds floors + 2 entries. For example, 50 floors give 52 entries: position 0 is the
        /// bottom, 1..50 are floors paired with list row position - 1, and 51 is the top.
        /// </summary>
        private void InitTowerEntry()
        {
            // The zone index is set here but only read later by Show and Hide through the stage
            // index, so all-clear mode shows the last zone's data.
            if (_isTowerAllClear)
            {
                // 1. 모두 클리어 한 경우 기본 정보는 마지막 Tower 정보로 생성
                _arrTowerStartIndex[0] = DataManager.inst.MaxTabooTowerZoneIndex;
            }

            // 2. Tower 데이터 목록
            List<ZoneInfoData_TabooTower> ListZoneInfoData = GetZoneInfoTowerDataList();

            // 3. Entry 생성에 필요한 Count 정보 설정.
            _tabooTowerInfo.maxFloorIndex = ListZoneInfoData.Count;
            // maxFloorIndex doubles as the list position of the last floor entry, which
            // SetTowerFocus and the snap code rely on.
            _tabooTowerInfo.entryMaxTowerCount = ListZoneInfoData.Count + DEFAULT_TOP_TOWER + DEFAULT_BOTTOM_TOWER;

            for (int index = 0; index < _tabooTowerInfo.entryMaxTowerCount; ++index)
            {
                // 1. Entry 생성
                UIEntry_TabooTowerFloor InstEntry = AssetManager.inst.InstantEntry<UIEntry_TabooTowerFloor>();
                InstEntry.transform.SetParent(_tabooTowerInfo.rtContent.transform);
                InstEntry.transform.ResetRotation();
                InstEntry.transform.ResetScale();
                // The two-digit numbering starts at 01, so position 0 is named
                // UIEntry_TabooTowerFloor_01.
                InstEntry.name = "UIEntry_TabooTowerFloor_" + (index+1).ToString("00");

                _listEntryTower.Add(InstEntry);

                // 2. Entry Setup
                if (index < DEFAULT_BOTTOM_TOWER)
                {
                    // Tower Buttom 처리
                    InstEntry.SetUp(eTabooTowerState.Buttom, 0f);
                }
                else if (index > ListZoneInfoData.Count)
                {
                    // Tower Top 처리
                    float entryTowerPosY = _tabooTowerInfo.entryTowerStartPosY + ADD_ENTRY_TOWER_POS_Y;
                    // The top entry reuses the running offset left by the last floor and adds one
                    // more step to it.
                    InstEntry.SetUp(eTabooTowerState.Top, entryTowerPosY);
                }
                else
                {
                    // Tower Mid 처리
                    int divIndex = index - DEFAULT_BOTTOM_TOWER;
                    // GetTowerStartPosY keeps a running offset, so floors must be visited in
                    // ascending order, starting from floor 1, for each offset to build on the one
                    // before.
                    float entryTowerPosY = GetTowerStartPosY(ListZoneInfoData[divIndex].Floor_Index);
                    InstEntry.SetUp(eTabooTowerState.Mid, entryTowerPosY, ListZoneInfoData[divIndex]);
                }
            }
        }

        /// <summary>
        /// Joins the rows of zones 1 through the highest zone in zone order, skips zones with no
        /// table data, and returns an empty list when the highest zone is below 1.
        /// </summary>
        private List<ZoneInfoData_TabooTower> GetZoneInfoTowerDataList()
        {
            List<ZoneInfoData_TabooTower> list = new List<ZoneInfoData_TabooTower>();

            for (int index = 1; index <= DataManager.inst.MaxTabooTowerZoneIndex; ++index)
            {
                List<ZoneInfoData_TabooTower> ListZoneInfoData = TableManager.inst.ZONE_INFO_TABOOTOWER.GetZoneInfoData(index);
                if (ListZoneInfoData != null)
                {
                    for (int divIndex = 0; divIndex < ListZoneInfoData.Count; ++divIndex)
                    {
                        list.Add(ListZoneInfoData[divIndex]);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Changes and returns a running offset. For example, floor 1 gives 68, floor 2 gives 68 -
        /// 104 = -36, floor 3 gives -136 and floor 4 gives -236. A floor below 1 returns the
        /// current value unchanged.
        /// </summary>
        private float GetTowerStartPosY(int floorIndex_)
        {
            if (floorIndex_ == CHECK_ONE_TOWER_FLOOR)
            {
                // PosY 보정값 처리 : 첫번째 Entry 위치
                _tabooTowerInfo.entryTowerStartPosY = CHECK_ONE_TOWER_POS_Y;
            }
            else if (floorIndex_ == CHECK_TWO_TOWER_FLOOR)
            {
                // PosY 보정값 처리 : 두번째 Entry 위치
                _tabooTowerInfo.entryTowerStartPosY += CHECK_TWO_TOWER_POS_Y;
            }
            // PosY 높이값 계속 처리
            else if (floorIndex_ >= CHECK_TWO_TOWER_FLOOR)
            {
                // Because floor 2 is handled above, this step only applies to floors 3 and higher.
                _tabooTowerInfo.entryTowerStartPosY += ADD_ENTRY_TOWER_POS_Y;
            }

            return _tabooTowerInfo.entryTowerStartPosY;
        }

        private void InitTowerContent()
        {
           // Floors above (or below) the base count. For example, 100 floors with a height of 220
           // give temp 50, which adds 11000, making the content height 25450 and TowerStartPosY
           // 6734 + 5500 = 12234.
           int temp = _tabooTowerInfo.maxFloorIndex - ONE_ZONEIDX_TOTAL_ENTRY_TOWER;
            if (temp == 0)
            {
                // 1구역만 있는 채로 오픈되었을 경우.
                _tabooTowerInfo.rtContent.sizeDelta = CONTENT_SIZE_DELTA;
                _tabooTowerInfo.TowerStartPosY = START_BOTTOM_TOWER_POS_Y;
            }
            else
            {
                // 고정사이즈에 시작위치 추가
                Vector2 ResultSizeDelta = CONTENT_SIZE_DELTA;
                float AddTowerPosY = temp * _tabooTowerInfo.entryTowerHeight;
                ResultSizeDelta.y += AddTowerPosY;
                _tabooTowerInfo.rtContent.sizeDelta = ResultSizeDelta;
                // Only half of the extra height is added to the start position, so it moves by
                // half of the growth.
                _tabooTowerInfo.TowerStartPosY = START_BOTTOM_TOWER_POS_Y + AddTowerPosY / 2f;
            }
        }

        /// <summary>
        /// Maps a floor to a content y. Floor 1 gives TowerStartPosY - 200, and the top floor or
        /// all-clear gives -TowerStartPosY. Any other floor gives TowerStartPosY - (floor - 1) ×
        /// height - 200, so floor 11 with 6734 and 220 gives 4334.
        /// </summary>
        private void InitTowerPos(int floorIndex_)
        {
            // 1. Snap Overlap 값 초기화.
            ClearSnapValue();

            // 2. Tower Pos 설정
            if (floorIndex_ == FIRST_TOWER_FLOOR)
            {
                // 젤 하단 (첫번째 Zone의 첫번째 구역 = Index:1)
                float bottomZoneEntryPosY = _tabooTowerInfo.TowerStartPosY - SHOW_TOWER_POS_Y;
                _tabooTowerInfo.rtContent.anchoredPosition = new Vector2(_tabooTowerInfo.rtContent.anchoredPosition.x, bottomZoneEntryPosY);
            }
            else if (floorIndex_ == _tabooTowerInfo.maxFloorIndex || _isTowerAllClear)
            {
                // 젤 상단 (마지막 Zone의 마지막 구역 or IsTowerAllClear  == True)
                _tabooTowerInfo.rtContent.anchoredPosition = new Vector2(_tabooTowerInfo.rtContent.anchoredPosition.x, -_tabooTowerInfo.TowerStartPosY);
            }
            else
            {
                // 중간
                // 1. Entry 시작 위치에서 - Index 만큼의 거리
                int divIndex = floorIndex_ - 1; // PosY 높이를 1만큼만 대응하는 처리이므로 DEFAULT_BOTTOM_TOWER(=1) 값만큼 뺀다.
                float towerMoveDistanceY = divIndex * _tabooTowerInfo.entryTowerHeight;
                float checkStartPosY = _tabooTowerInfo.TowerStartPosY - towerMoveDistanceY;

                // 2. 살짝만 보일정도만큼 SHOW_TOWER_POS_Y 값 추가
                checkStartPosY = checkStartPosY - SHOW_TOWER_POS_Y;

                // 3. 최종 위치값 셋팅
                _tabooTowerInfo.rtContent.anchoredPosition = new Vector2(_tabooTowerInfo.rtContent.anchoredPosition.x, checkStartPosY);
            }
        }

        /// <summary>
        /// Only records the target floor; StartSnapDirection does the actual movement over the next
        /// frames in LateUpdate.
        /// </summary>
        private void SetTowerPos(int floorIndex_)
        {
            _snapTowerFloorIndex = floorIndex_;
        }

        /// <summary>
        /// Moves the highlight from the previously focused entry to the player's floor entry, or to
        /// the last floor when the tower is cleared. Nothing happens when there is no previous
        /// entry, when it has no floor (-1) or when it is already that floor.
        /// </summary>
        private void SetTowerFocus()
        {
            if (null != _prevEntryTower)
            {
                int floorIndex = _prevEntryTower.GetTowerIndex(eTowerStartIndex.Floor);
                if (floorIndex > -1) 
                {
                    // 1. 유저 Stage FloorIndex와 같다면 넘어간다.
                    int stageBuildIndex = _isTowerAllClear ? _tabooTowerInfo.maxFloorIndex : _arrTowerStartIndex[2];
                    if (floorIndex == stageBuildIndex) return;

                    // 2. 포커싱 off
                    _prevEntryTower.ShowTowerFocus(false);

                    // 3. 포커싱 on -> 최신값 셋팅
                    if (_listEntryTower.Count > stageBuildIndex)
                    {
                        // Uses the floor number directly as the list position, which works because
                        // the bottom entry sits at position 0.
                        _listEntryTower[stageBuildIndex].ShowTowerFocus(true);
                        SetPrevEntryTower(_listEntryTower[stageBuildIndex]);
                    }
                }
            }
        }

        // 서버에 저장된 마지막 도전 StageIndex를 매개변수로 사용합니다.
        private void SetTowerInfo(int stageIndex_)
        {
            // Stored first so that a skill-ranking request sent afterward uses the stage now being
            // shown.
            _curStageIndex = stageIndex_;

           // 1. 타워층 정보
           SetTowerFloor(stageIndex_);

            // 2. 타워 설명정보 - 타이틀, 설명
            SetTowerAttack(stageIndex_);

            // 3. 타워 스타트 버튼 활성화
            SetTowerStartBtn(stageIndex_);

            // 4. 타워 스킬 추천정보
           SetTowerRecommendSkill(stageIndex_);

           // 5. 타워 보상정보
           SetTowerRewardInfo(stageIndex_);
        }

        // 타워 층수정보
        private void SetTowerFloor(int stageIndex_)
        {
            // A missing table row leaves the text from the previously shown stage in place.
            Txt_StageInfoData data = TableManager.inst.GetTxt_StageInfoData(stageIndex_);
            if (data != null)
            {
                _towerInfo.txtFloor.text = data.Stage_Name;
            }
        }

        // 타워 설명정보 - 타이틀, 설명
        private void SetTowerAttack(int stageIndex_)
        {
            Txt_StageInfoData data = TableManager.inst.GetTxt_StageInfoData(stageIndex_);
            if (data != null)
            {
                _towerInfo.txtTitle.text = data.Stage_SubName;
                _towerInfo.txtAttack.text = data.Stage_Des;
            }
        }

        // 스타트 버튼 활성화.
        private void SetTowerStartBtn(int stageIndex_)
        {
            if (_isTowerAllClear)
            {
                _towerInfo.btnStart.gameObject.Hide();
            }
            else
            {
                // The start button appears only for the player's own stage, so browsing any other
                // floor hides it.
                if (_arrTowerStartIndex[1] == stageIndex_) _towerInfo.btnStart.gameObject.Show();
                else _towerInfo.btnStart.gameObject.Hide();
            }
        }

        // 타워 추천 스킬 정보
        private void SetTowerRecommendSkill(int stageIndex_)
        {
           // Reuses a pool of slots: every slot is hidden first, then the slot at the same
           // position as each nonzero skill index with table data is shown. The pool grows by one
           // slot when that position passes its end.
           List<UIEntry_SkillSlot> list = _towerInfo.recommendSkillInfo.listEntrySkillSlot;
           foreach (UIEntry_SkillSlot entry in list) entry.gameObject.Hide();

           Stage_RecommendSkillInfoData data = TableManager.inst.GetStage_RecommendSkillInfoData(stageIndex_);
           if (data != null)
           {
              for (int index = 0; index < data.Skill_Index.Length; ++index)
              {
                 int skillIndex = data.Skill_Index[index];
                 if (skillIndex == 0) continue;

                 SkillInfoData skillinfo = TableManager.inst.GetSkillInfoData(skillIndex, 0); // 스킬 추천은 기본 스킬리스트 인덱스 0번으로 GET
                 if (skillinfo != null)
                 {
                    if (index > list.Count - 1)
                    {
                       UIEntry_SkillSlot entry = AssetManager.inst.InstantEntry<UIEntry_SkillSlot>();
                       entry.transform.SetParent(_towerInfo.recommendSkillInfo.tmContent);
                       entry.transform.ResetRotation();
                       entry.transform.ResetScale();

                       list.Add(entry);
                    }

                    cSkillData csd = new cSkillData();
                    csd.Setup(skillinfo);

                    UIEntry_SkillSlot FindEntrySkillSlot = list[index];
                    FindEntrySkillSlot.Show();
                    FindEntrySkillSlot.Setup(csd);

                    // The lambda captures FindEntrySkillSlot, which is declared inside the loop,
                    // so each handler refers to its own slot.
                    FindEntrySkillSlot.SetButtonEvent(() =>
                    {
                       FindEntrySkillSlot.BtnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
                    });

                    // Opens the skill spec panel for this slot's skill, tagged with the stage
                    // whose recommendations produced it.
                    FindEntrySkillSlot.BtnSkill.AddEvent(() => OnClick_SkillSlot(FindEntrySkillSlot, stageIndex_));
                 }
              }
           }
        }

        // 타워 보상정보
        private void SetTowerRewardInfo(int stageIndex_)
        {
            // Only the first reward icon and text are displayed.
            Txt_StageRewardInfoData data = TableManager.inst.TXT_STAGE_REWARD_INFO.GetData(stageIndex_);
            if (data != null)
            {
                _towerInfo.rewardInfo.imgReward.sprite = AssetManager.inst.LoadIcon_Reward(data.RewardIcon[0]);
                _towerInfo.rewardInfo.txtReward.text = data.RewardText[0];
            }
        }

        private void SetNewMark()
        {
            DataManager.inst.SetNewMark_Dungeon(eDungeonMain.TabooTower, false);
        }
        #endregion

        /// <summary>
        /// The order matters: the snap check picks a target and clears the velocity, the sky
        /// follows the content, and then the snap eases the content toward the target.
        /// </summary>
        private void LateUpdate()
        {
            if (IsShow == false) return;

            CheckSnapDirection();
            StartSkyDirection();
            StartSnapDirection();
        }

        // 무한 스크롤 만기지 않고 유한 사이즈의 스크롤을 Trick 적으로 Snap 처리한다.
        private void ClearSnapValue()
        {
            // Resets the snap state so StartSnapDirection stays idle until a new target is set.
            _isSnapOverlapCheck = false;
            _snapTowerFloorIndex = -1;
        }

        /// <summary>
        /// Runs only after release while the scroll still moves slower than the threshold. It scans
        /// the entries for one whose computed y falls within ±(height / 2 + 400) of zero, then
        /// clears the velocity whether or not any entry matched.
        /// </summary>
        private void CheckSnapDirection()
        {
            // 1. 드래그 중이 아니고 속도가 있는 경우
            if (_tabooTowerInfo.reuseScroll.DragState == false && _tabooTowerInfo.reuseScroll.Velocity != Vector2.zero)
            {
                // A. Init SnapIndex
                _snapTowerFloorIndex = -1;

                // B. 드래그 중이 아닐 때

                // a. 속도처리
                if (CHECK_SNAP_DIRECTION_VALUE > Mathf.Abs(_tabooTowerInfo.reuseScroll.Velocity.y))
                {
                    for (int index = 0; index < _listEntryTower.Count; ++index)
                    {
                        UIEntry_TabooTowerFloor entry = _listEntryTower[index];

                        // b. 타워 Pos 위치 그대로 (anchoredPosition.y) + 현재 타워 Pos 위치 (PosY) 셋팅
                        // -> 현재 타워는 버튼임으로 Move 시 그대로 현재 위치값만 들어간다. (내 위치값을 모름)
                        float checkPosY = _tabooTowerInfo.TowerStartPosY + _tabooTowerInfo.rtContent.anchoredPosition.y;
                        float checkTrickPosY = checkPosY + (entry.RectTransform.anchoredPosition.y + entry.GetTowerPosY());

                        // c. 타워 범위
                        float value = _tabooTowerInfo.entryTowerHeight * 0.5f + SNAP_TOWER_POS_Y;

                        // d. 범위 내에 존재할 경우 처리
                        if ((-value < checkTrickPosY) && (checkTrickPosY < value))
                        {
                            // Bottom and top entries report -1 and are skipped, so only real
                            // floors can become the snap target.
                            _snapTowerFloorIndex = entry.GetTowerIndex(eTowerStartIndex.Floor);
                            if (_snapTowerFloorIndex == -1) continue; // 타워 정보가 없는 값은 넘어간다.

                            // e. 타워 정보 변경.
                            SetTowerInfo(entry.GetTowerIndex(eTowerStartIndex.Stage));

                            // f. 이전 Entry 정보 셋팅
                            SetPrevEntryTower(entry);
                            break;
                        }
                    }

                    _tabooTowerInfo.reuseScroll.ClearScrollVelocity();
                }
            }
        }

        /// <summary>
        /// Computes the target the same way InitTowerPos does, then uses SmoothDamp to move the
        /// content part of the way on each frame. Unscaled time keeps it moving while the game is
        /// paused.
        /// </summary>
        private void StartSnapDirection()
        {
            // 1. Snap 처리
            if (_tabooTowerInfo.reuseScroll.DragState == false && _snapTowerFloorIndex > -1)
            {
                _isSnapOverlapCheck = true;

                if (_isSnapOverlapCheck)
                {
                    // A. 타워 높이 체크
                    float checkHeightPosY = 0f;
                    if (_snapTowerFloorIndex == FIRST_TOWER_FLOOR)
                    {
                        checkHeightPosY = _tabooTowerInfo.TowerStartPosY - SHOW_TOWER_POS_Y;
                    }
                    else if (_snapTowerFloorIndex == _tabooTowerInfo.maxFloorIndex)
                    {
                        checkHeightPosY = -_tabooTowerInfo.TowerStartPosY;
                    }
                    else
                    {
                        // 현재 타워위치 까지 Objact의 높이만큼 뺀다.
                        int divIndex = _snapTowerFloorIndex - DEFAULT_BOTTOM_TOWER; // PosY 높이를 1만큼만 대응하는 처리이므로 DEFAULT_BOTTOM_TOWER(=1) 값만큼 뺀다.
                        float towerMoveDistanceY = divIndex * _tabooTowerInfo.entryTowerHeight;
                        checkHeightPosY = _tabooTowerInfo.TowerStartPosY - towerMoveDistanceY;

                        // 살짝만 보일정도만큼 SHOW_TOWER_POS_Y 값 추가
                        checkHeightPosY = checkHeightPosY - SHOW_TOWER_POS_Y;
                    }

                    // 1. Snap 처리되는 높이 값에 해당하는 boxPos.anchoredPosition.y 값 체크
                    float damYPos = _tabooTowerInfo.reuseScroll.Velocity.y;
                    // damYPos is a local copy seeded from the scroll velocity, so each frame's
                    // damping starts from the scroll's velocity rather than from the last frame's
                    // damped speed.
                    float value = Mathf.SmoothDamp(_tabooTowerInfo.rtContent.anchoredPosition.y, checkHeightPosY, ref damYPos, SNAP_SMOOTHTIME_VALUE, float.PositiveInfinity, Time.unscaledDeltaTime);
                    _tabooTowerInfo.rtContent.anchoredPosition = new Vector2(_tabooTowerInfo.rtContent.anchoredPosition.x, value);

                    // 2. 목표 위치에 다다르면 Clear 시켜준다.
                    if ((int)Mathf.Round(_tabooTowerInfo.rtContent.anchoredPosition.y) == checkHeightPosY)
                    {
                        ClearSnapValue();
                    }
                }
            }
        }

        private void StartSkyDirection()
        {
            // Sky movement stops while the target is floor 1 or the top floor, leaving the sky
            // where it last was.
            if (_snapTowerFloorIndex == 1 || _snapTowerFloorIndex == (_tabooTowerInfo.maxFloorIndex)) return;

            Vector2 anchoredPos = _tabooTowerInfo.rtSky.anchoredPosition;
            // With the 0.05 factor, a content y of 4334 puts the sky at 216.7.
            anchoredPos.y = _tabooTowerInfo.rtContent.anchoredPosition.y * SKY_MOVE_SPEED_VALUE;
            _tabooTowerInfo.rtSky.anchoredPosition = anchoredPos;
        }

        private void OnClick_SkillSlot(UIEntry_SkillSlot entry_, int stageIndex_)
        {
            // Marks the trip to skill spec so the next Show keeps the browsed stage in the pane.
            _isSkillSpec = true;

            UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, entry_.SkillData, false);
        }

        private void OnClick_BtnStart()
        {
           // Skill storage and then item storage are loaded in nested callbacks, and the stage
           // start panel opens only after both have finished.
           DataManager.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, () =>
           {
              DataManager.inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage, () =>
              {
                 // Starts the player's current stage; SetTowerStartBtn shows the button only when
                 // that stage is the one displayed.
                 StageInfoData data = TableManager.inst.STAGE_INFO.GetStageInfoData(_arrTowerStartIndex[1]);
                 if (data != null)
                 {
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.StageStart, data);
                 }
              });
           });
        }

        private void OnClick_BtnHelpMain()
        {
            // Marks the trip to help so Show and Hide keep the current view.
            _isHelpMain = true;
            UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 5400, true);
        }

        private void OnClick_BtnStageSkillRank()
        {
            SendPkt_SkillUseRanking(eSkillUseType.Active);
        }

        /// <summary>
        /// Requests the active-skill usage ranking for the stage in the info pane, capped at the
        /// constant count; the answer comes back to RecvPkt_SkillUseRanking.
        /// </summary>
        private void SendPkt_SkillUseRanking(eSkillUseType skillUseType_)
        {
            PKTSkillUseRanking pkt = new PKTSkillUseRanking();
            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;
            pkt.StageIndex = _curStageIndex;
            pkt.SkillUseType = skillUseType_;
            pkt.LimitCount = Const.MAX_SKILL_USE_RANKING_COUNT;


            NetworkManager.inst.SendPacket(pkt, RecvPkt_SkillUseRanking);
        }

        private void RecvPkt_SkillUseRanking(IPacket pkt_)
        {
            // The reply is cast straight to the ranking result type. A success opens the rank
            // panel with the stage, and every other code shows a one-button popup.
            PKTSkillUseRankingResult pktRes = (PKTSkillUseRankingResult)pkt_;
            PKTSkillUseRankingResult.eResultCode result_code = pktRes.ResultCode;

            switch (result_code)
            {
            case PKTSkillUseRankingResult.eResultCode.SUCCEED:
                UIManager.inst.OpenPanelEx(eUIPanelType.StageSkillRank, _curStageIndex, pktRes);
                break;

            default:
                {
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(pkt_, pktRes.ResultCode);
                    break;
                }
            }
        }

        private struct sRecommendSkillInfo
        {
            public Transform tmContent;
            public List<UIEntry_SkillSlot> listEntrySkillSlot;
        }

        private struct sRewardInfo
        {
            public Image imgReward;
            public Text txtReward;
        }

        /// <summary>
        /// TowerStartPosY is the content-y reference for the floor positions; entryTowerStartPosY
        /// is the running offset used only while the entries are built; entryTowerHeight is the
        /// step between floors.
        /// </summary>
        private struct sTabooTowerInfo
        {
            public VerticalReuseScroll reuseScroll;
            public GridLayoutGroup gridContent;
            public RectTransform rtContent;
            public RectTransform rtSky;
            public float TowerStartPosY;
            public float entryTowerStartPosY;
            public float entryTowerHeight;
            public int entryMaxTowerCount;
            public int maxFloorIndex;
        }

        /// <summary>
        /// Holds references to the info pane, which SetTowerInfo fills from the stage tables.
        /// </summary>
        private struct sTowerInfo
        {
            public Text txtFloor;
            public Text txtTitle;
            public Text txtAttack;
            public Button btnStart;
            public sRecommendSkillInfo recommendSkillInfo;
            public sRewardInfo rewardInfo;
        }
    }
}
