/*
 * Drives the lobby's main screen: the bottom and side menu buttons, their "New" badges, the
 * popup-package buttons, the shop-buff timers, the skill-deck preview and the platform
 * game-service button. Awake looks up every child once and wires each button to
 * OnClick_BtnLobbyMain with an eLobbyMainButton value. Show then rebuilds badges, packages, buffs
 * and the deck from DataManager, and MainUpdate keeps buff timers and the hot-time and guild
 * badges current. Clicks that need server data send a request packet and open the target panel or
 * popup from the matching RecvPkt_ callback. Shop and package clicks share one request chain, and
 * _curLobbyMainBtnType tells the callbacks which of the three started it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.Data;
using Packet.Define;

namespace DORTATIA
{
    /// <summary>
    /// Awake must run before Show, Hide, MainUpdate or any public setter, since all of them use the
    /// transforms, buttons and arrays that Awake fills in; none of them checks for null.
    /// </summary>
    public class UIPanel_LobbyMain : UIPanel
    {
        #region Serialized Variable
        // 뱃지들
        [SerializeField]
        private Transform[] _tmBadge;

        // 캐릭터간략정보
        [SerializeField]
        private UIEntry_CharacterInfo _entryCharacterInfo;
        #endregion // Serialized Variable

        #region Variable
        // 사이드 메뉴 애니메이션
        private static readonly string[] ANIM_LOBBY_SIDE_MENU = new string[] { "Anim_Lobby_SIdeMenu_On", "Anim_Lobby_SIdeMenu_Off" };

        // 메인 사이드 메뉴
        private Transform _tmSideMenu;

        // 업데이트 체크용 New 마크
        private Transform _tmSideMenuNew;

        // 쉐도우 버튼
        private Button _btnShadow;

        // 사이드 메뉴 버튼
        private Button _btnSideMenu;

        // 사이드 메뉴 온 체크 여부
        private bool _isSideMenuOn = false;

        // 패키지 버튼(2개)
        private Button[] _arrBtnPackage;
        /// <summary>
        /// Label of each package button, at the same index as _arrBtnPackage; it is shown and given
        /// the package name together with its button.
        /// </summary>
        private Text[] _arrTxtPackage;

        // 버프목록
        private Dictionary<eShopBuff, sShopBuffIcon> _dicShopBuffIcon = new Dictionary<eShopBuff, sShopBuffIcon>();

        // 현재 요청중인 LobbyMain 패킷 버튼 형태로 저장
        private eLobbyMainButton _curLobbyMainBtnType = eLobbyMainButton.Hero;


        // 길드 NewMark 오늘 얻은거 체크를 위한
        private int _currentDay;

        // App Game 버튼
        private ButtonEx _btnAppGame;
        /// <summary>
        /// Group holding the leaderboard and achievements buttons; PlatformToggle flips it open or
        /// closed, and it is closed whenever the side menu opens or the panel hides.
        /// </summary>
        private Transform _tmAppGameDetail;

        // 출석 이벤트 버튼
        private Button _btnConsecutiveAttendance;

        // 스킬 덱
        private bool _isSkillDeckActiveOn = false;
        /// <summary>
        /// Button label naming the deck on show; SetSkillDeck and OnClick_BtnSkillDeckSwap write
        /// the same two text-table strings into it.
        /// </summary>
        private Text _txtSkillDeckName;
        /// <summary>
        /// Six preview slots of the equipped-skill deck, found in Awake as UI_Entry_SkillEntity_1
        /// to _6 and filled by UIManager.UpdateSkillEntity.
        /// </summary>
        private UIEntry_SkillEntity[] _arrSkillEntity = new UIEntry_SkillEntity[6];
        #endregion // Variable

        #region Function
        protected override void Awake()
        {
            base.Awake();

            Transform tmBottomButtonSet = null;
            // Only the day of the month is kept, so UpdateGuildNewMark sees a change whenever the
            // day number differs, such as 31 to 1 across a month boundary.
            _currentDay = DateTime.Now.Day;
            tmBottomButtonSet = this.Find("Panel_BottomButtonSet");

            Transform tmNoticeNew = tmBottomButtonSet.Find("Button_Notice/Image_New");
            // The notice button's New mark is hidden here and never stored in _tmBadge, so
            // SetBadge and SetNewMark cannot turn it on.
            tmNoticeNew.gameObject.Hide();

            // 하단 버튼 셋
            tmBottomButtonSet.Find<Button>("Button_Hero").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Hero); });
            tmBottomButtonSet.Find<Button>("Button_Shop").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Shop); });
            tmBottomButtonSet.Find<Button>("Button_Costume").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Costume); });
            tmBottomButtonSet.Find<Button>("Button_Pvp").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Pvp); });
            tmBottomButtonSet.Find<Button>("Button_Dungeon").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Dungeon); });
            tmBottomButtonSet.Find<Button>("Button_Adventure").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Adventure); });

            tmBottomButtonSet.Find<Button>("Button_Notice").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Notice); });
            tmBottomButtonSet.Find<Button>("Button_Package_1").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Package_1); });
            tmBottomButtonSet.Find<Button>("Button_Package_2").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Package_2); });
            tmBottomButtonSet.Find<Button>("Button_HotTime").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.HotTime); });

            // The app-game button does not open a panel itself: it either starts platform sign-in
            // or toggles the detail group, as handled in OnClick_BtnLobbyMain.
            tmBottomButtonSet.Find<Button>("Group_AppGame/Button_AppGame").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.PlatformToggle); });
            tmBottomButtonSet.Find<Button>("Group_AppGame/Group_AppGameDetail/Button_AppGameDetail_1").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.PlatformLeaderboard); });
            tmBottomButtonSet.Find<Button>("Group_AppGame/Group_AppGameDetail/Button_AppGameDetail_2").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.PlatformAchievements); });

            // 메인 사이드 메뉴
            _tmSideMenu = this.Find("Panel_SideButtonSet");
            // Clicking the side menu button while the menu is open closes it again, because
            // OnClick_BtnSideMenuOn checks _isSideMenuOn first.
            _btnSideMenu = _tmSideMenu.Find<Button>("Button_SideMenu");
            _btnSideMenu.AddEvent(OnClick_BtnSideMenuOn);
            _tmSideMenuNew = _btnSideMenu.transform.Find("Image_New");   // 외부에서는 이것만 Show,Hide


            // 닫을 때 후면의 버튼입력 받기위해 생성/삭제하는 버튼
            _btnShadow = this.Find<Button>("Button_Shadow");
            // Clicking the shadow anywhere while it is shown closes the side menu; it starts
            // hidden and is shown only while the menu is open.
            _btnShadow.AddEvent(OnClick_BtnSideMenuOff);
            _btnShadow.Hide();

            _tmSideMenu.Find<Button>("Group_Side/Group_Menu/Button_Friends").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Friend); });
            _tmSideMenu.Find<Button>("Group_Side/Group_Menu/Button_Guild").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Guild); });
            _tmSideMenu.Find<Button>("Group_Side/Group_Menu/Button_Mission").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Mission); });
            _tmSideMenu.Find<Button>("Group_Side/Group_Menu/Button_Dictionary").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Record); });
            _tmSideMenu.Find<Button>("Group_Side/Group_Menu/Button_Attendance").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Attendance); });
            _tmSideMenu.Find<Button>("Group_Side/Group_Menu/Button_Help").AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.Help); });

            // The event-attendance button starts hidden and is turned on later by
            // ActiveConsecutiveAttendance, from Show or from the event-attendance response.
            _btnConsecutiveAttendance = _tmSideMenu.Find<Button>("Group_Side/Group_Menu/Button_Attendance_Event");
            _btnConsecutiveAttendance.AddEvent(() => { OnClick_BtnLobbyMain(eLobbyMainButton.AttendanceConsecutive); });
            _btnConsecutiveAttendance.Hide();

            _btnAppGame = tmBottomButtonSet.Find<ButtonEx>("Group_AppGame/Button_AppGame");
            // The icon reflects the platform connection at Awake time; LinkSuccess and
            // GooglePlayLogout redo the same choice after sign-in or logout.
            if (NativeManager.inst.plugin.IsPlatformConnected())
            {
                (_btnAppGame.targetGraphic as Image).sprite = AssetManager.inst.GetSprite<Sprite>("Frame_Icon_App_Google", eUIAtlasType.Frame_Common);
            }
            else
            {
                (_btnAppGame.targetGraphic as Image).sprite = AssetManager.inst.GetSprite<Sprite>("Frame_Icon_App_Google_Off", eUIAtlasType.Frame_Common);
            }

            _tmAppGameDetail = tmBottomButtonSet.Find("Group_AppGame/Group_AppGameDetail");

            // 뱃지
            _tmBadge = new Transform[20];
            // Each badge is stored at the array index equal to its eLobbyMainButton value, so
            // SetBadge(eLobbyMainButton.Hero, …) reaches _tmBadge[(int)Hero]; slots of the 20 with
            // no badge stay null and must not be passed to SetBadge.
            _tmBadge[(int)eLobbyMainButton.Hero] = tmBottomButtonSet.Find("Button_Hero/Image_New");
            _tmBadge[(int)eLobbyMainButton.Shop] = tmBottomButtonSet.Find("Button_Shop/Image_New");
            _tmBadge[(int)eLobbyMainButton.Costume] = tmBottomButtonSet.Find("Button_Costume/Image_New");
            _tmBadge[(int)eLobbyMainButton.Dungeon] = tmBottomButtonSet.Find("Button_Dungeon/Image_New");
            _tmBadge[(int)eLobbyMainButton.Pvp] = tmBottomButtonSet.Find("Button_Pvp/Image_New");
            _tmBadge[(int)eLobbyMainButton.HotTime] = tmBottomButtonSet.Find("Button_HotTime/Image_New");
            // HideChildren runs at this point, when only the six bottom-bar badges have been
            // stored; the side-menu badges below are assigned afterwards.
            _tmBadge.HideChildren();

            _tmBadge[(int)eLobbyMainButton.Friend] = _tmSideMenu.Find("Group_Side/Group_Menu/Button_Friends/Image_New");
            _tmBadge[(int)eLobbyMainButton.Guild] = _tmSideMenu.Find("Group_Side/Group_Menu/Button_Guild/Image_New");
            _tmBadge[(int)eLobbyMainButton.Mission] = _tmSideMenu.Find("Group_Side/Group_Menu/Button_Mission/Image_New");
            _tmBadge[(int)eLobbyMainButton.Record] = _tmSideMenu.Find("Group_Side/Group_Menu/Button_Dictionary/Image_New");
            _tmBadge[(int)eLobbyMainButton.Attendance] = _tmSideMenu.Find("Group_Side/Group_Menu/Button_Attendance/Image_New");
            // AttendanceConsecutive has a badge slot but is left out of the side-menu New check at
            // the end of SetNewMark.
            _tmBadge[(int)eLobbyMainButton.AttendanceConsecutive] = _tmSideMenu.Find("Group_Side/Group_Menu/Button_Attendance_Event/Image_New");

            // 캐릭터 간략 정보
            _entryCharacterInfo = GetComponentInChildren<UIEntry_CharacterInfo>();

            // 패키지 버튼
            _arrBtnPackage = new Button[Const.MAX_LOBBY_POPUP_PACAKGE];
            _arrTxtPackage = new Text[Const.MAX_LOBBY_POPUP_PACAKGE];
            // Buttons are found by name, Button_Package_1 up to Button_Package_N for N =
            // Const.MAX_LOBBY_POPUP_PACAKGE, so the prefab must hold that many; all start hidden
            // until CheckShopPackage or SetShopPackage decides which to show.
            for (int i = 0; i < Const.MAX_LOBBY_POPUP_PACAKGE; ++i)
            {
                string packageKey = "Button_Package_" + (i + 1).ToString();
                _arrBtnPackage[i] = tmBottomButtonSet.Find<Button>(packageKey);
                // Each package button's PlaySound component is initialised here; the button's
                // click handler was already added above by name.
                _arrBtnPackage[i].GetComponent<PlaySound>().InitSound();
                _arrTxtPackage[i] = _arrBtnPackage[i].transform.Find<Text>("Text");

                _arrBtnPackage[i].Hide();
                _arrTxtPackage[i].Hide();
            }

            // 버프
            eShopBuff curType = eShopBuff.AOS_DailyMail;
            int iIndex;
            for (iIndex = 0; iIndex < 7; ++iIndex)
            {
                // GachaDiscount and Max are never added as keys, so no panel is ever shown for
                // them.
                if (curType == eShopBuff.GachaDiscount || curType == eShopBuff.Max)
                    continue;

                sShopBuffIcon shopBuffIcon = new sShopBuffIcon();
                shopBuffIcon.tmPanel = this.Find("Panel_BuffIcon/Slot_0" + (iIndex + 1).ToString());
                shopBuffIcon.imgIcon = shopBuffIcon.tmPanel.Find<Image>("Image_Buff");
                shopBuffIcon.txtTime = shopBuffIcon.tmPanel.Find<Text>("Text_Time");
                shopBuffIcon.txtValue = shopBuffIcon.tmPanel.Find<Text>("Text_Value");

                // If a type already has a slot, the first slot found for it is kept and the later
                // one is never shown or hidden by SetShopBuff.
                if (_dicShopBuffIcon.ContainsKey(curType) == false)
                {
                    _dicShopBuffIcon.Add(curType, shopBuffIcon);
                }

                curType += 1;
            }

            // 스킬 장착 덱
            // 덱 바꾸기 버튼
            _isSkillDeckActiveOn = true;
            Transform tmPanelDeck = this.Find("Panel_Deck");
            Button btnDeckSwap = tmPanelDeck.Find<Button>("Button_Change");
            _txtSkillDeckName = tmPanelDeck.Find<Text>("Button_Change/Text");
            if (_isSkillDeckActiveOn == true)
            {
                // The label joins two text-table messages as "name (kind)"; message 12060 goes
                // with the active deck and 12061 with the passive one, here and in SetSkillDeck
                // and OnClick_BtnSkillDeckSwap.
                _txtSkillDeckName.text = TableManager.inst.GetTxtMessage(20968) + " (" + TableManager.inst.GetTxtMessage(12060) + ")";
            }
            else
            {
                _txtSkillDeckName.text = TableManager.inst.GetTxtMessage(20968) + " (" + TableManager.inst.GetTxtMessage(12061) + ")";
            }

            btnDeckSwap.AddEvent(OnClick_BtnSkillDeckSwap);

            // 아이템(장착스킬)
            for (int i = 0; i < _arrSkillEntity.Length; ++i)
            {
                string key = "Group_Active/Grid/UI_Entry_SkillEntity_" + (i + 1).ToString();
                _arrSkillEntity[i] = tmPanelDeck.Find<UIEntry_SkillEntity>(key);
            }
        }

        /// <summary>
        /// Runs each time the panel is shown; because the panel is not rebuilt between shows, every
        /// piece of state that may have changed elsewhere is pulled again from DataManager here.
        /// </summary>
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();                                                    // 타 UIPanel에서 숨겨졌을 수도 있어서.

            // Redraws the lobby character in the costume stored in DataManager, so a costume
            // changed on another panel shows up on return.
            WorldManager.inst.CanvasLobby.ShowLobbyCharacter(DataManager.inst.CostumeIndex);
            _entryCharacterInfo.UpdateAll();

            // 메인 UI에서 스킬 덱을 보여줍니다.
            SetSkillDeck(Packet.DataType.eSkillUseType.Active);

            SetNewMark();                                                           // Panel_Main 에서는 ClearOnHide 등 매번 생성, 파괴를 하지 않기 때문에, Show될 때 뱃지 체크. 일일이 이벤트를 잡아서 업데이트할 곳도 아닌 듯.
            // CheckShopPackage only toggles package buttons; unlike SetShopPackage it records no
            // popup data and triggers no first-login popup.
            CheckShopPackage();
            SetShopBuff();
            // Clears local guild data when the account has no guild serial number but the joining
            // flag is still set.
            CheckGuildContributePoint();
            CheckActiveConsecutiveAttendance();

            // 로비 카메라 초기화
            WorldManager.inst.CanvasLobby.UpdateMainLobbyCameraPosition(-1.0f, eUIPanelType.LobbyMain);
        }

        /// <summary>
        /// Closes the side menu and the app-game detail group before hiding, so the panel reopens
        /// with both collapsed and the shadow button hidden.
        /// </summary>
        public override void Hide()
        {
            if (_isSideMenuOn == true)
            {
                this.OnClick_BtnSideMenuOff();
            }

            _tmAppGameDetail.Hide();
            WorldManager.inst.CanvasLobby.UpdateLobbyCharacter();                      // 보고 있던 코스튬이 표시되지 않는 문제를 해결 하기 위해 코스튬 인덱스로 구분을 하도록 개선

            base.Hide();
        }

        /// <summary>
        /// Called repeatedly while the panel is active; the three updates recompute buff countdowns
        /// and the hot-time and guild badges from the current clock.
        /// </summary>
        public override void MainUpdate()
        {
            base.MainUpdate();
            UpdateShopBuffTime();
            UpdateHotTimeEventNewMark();
            UpdateGuildNewMark();
        }

        /// <summary>
        /// 스킬 장착 덱을 셋팅합니다. 
        /// </summary>
        public void SetSkillDeck(Packet.DataType.eSkillUseType type_)
        {
            UIManager.inst.UpdateSkillEntity(type_, _arrSkillEntity);
            for (int i = 0; i < _arrSkillEntity.Length; ++i)
            {
                _arrSkillEntity[i].RemoveButtonEvent();
                _arrSkillEntity[i].SetTag(false);
                _arrSkillEntity[i].SetNew(false);
            }

            if (type_ == Packet.DataType.eSkillUseType.Active)
            {
                _txtSkillDeckName.text = TableManager.inst.GetTxtMessage(20968) + " (" + TableManager.inst.GetTxtMessage(12060) + ")";
            }
            else if (type_ == Packet.DataType.eSkillUseType.Passive)
            {
                _txtSkillDeckName.text = TableManager.inst.GetTxtMessage(20968) + " (" + TableManager.inst.GetTxtMessage(12061) + ")";
            }
        }

        /// <summary>
        /// Toggles one badge by button type, touching the GameObject only when the state differs.
        /// The type must have a badge in _tmBadge. CheckNewPvP runs after every call whatever the
        /// type, so a PvP badge may be hidden as a side effect of updating another one.
        /// </summary>
        public void SetBadge(eLobbyMainButton LobbyMainBtnType_, bool IsActive_)
        {
            if (IsActive_ != _tmBadge[(int)LobbyMainBtnType_].gameObject.activeSelf)
            {
                _tmBadge[(int)LobbyMainBtnType_].gameObject.SetActive(IsActive_);
            }

            // Pvp New마크를 보여줬는지 체크(뱃지를 공유하는 연동 버튼의 항목을 체크)
            CheckNewPvP();
        }

        /// <summary>
        /// 뱃지를 설정
        /// </summary>
        public void SetNewMark()
        {
            // 영웅
            if (DataManager.inst.GetNewMark_Lobby(eNewMark_Lobby.Hero) == true)
                _tmBadge[(int)eLobbyMainButton.Hero].Show();

            bool herocheck = false;
            // Hero counts as having news if any of the first three hero mark categories is set;
            // only when none is set are the nine skill-slot categories checked as well.
            for (int iMarkCategory = 0; iMarkCategory < 3; ++iMarkCategory)
            {
                if (DataManager.inst.GetNewMark_Hero((eNewMark_Hero)iMarkCategory) == true)
                    herocheck = true;
            }
            if (herocheck == false)
            {
                for (int iMarkCategory = 0; iMarkCategory < 9; ++iMarkCategory)
                {
                    if (DataManager.inst.GetNewMark_SkillSlot((eNewMark_SkillSlot)iMarkCategory) == true)
                        herocheck = true;
                }
            }

            if (herocheck == false)
            {
                _tmBadge[(int)eLobbyMainButton.Hero].Hide();
                DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.Hero, false);
            }

            // 미션
            if (DataManager.inst.GetNewMark_Lobby(eNewMark_Lobby.Mission) == true)
                _tmBadge[(int)eLobbyMainButton.Mission].Show();

            bool ismissioncheck = false;
            for (int i = 0; i < 6; ++i)
            {
                if (DataManager.inst.GetNewMark_Mission((Packet.DataType.eMissionType)i) == true)
                    ismissioncheck = true;
            }

            if (ismissioncheck == false)
            {
                _tmBadge[(int)eLobbyMainButton.Mission].Hide();
                DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.Mission, false);
            }


            // 친구
            if (DataManager.inst.GetNewMark_Lobby(eNewMark_Lobby.Friend) == true)
                _tmBadge[(int)eLobbyMainButton.Friend].Show();

            bool isfriendcheck = false;
            for (int i = 0; i < 2; ++i)
            {
                if (DataManager.inst.GetNewMark_Friend((eNewMark_Friend)i) == true)
                    isfriendcheck = true;
            }

            if (isfriendcheck == false)
            {
                _tmBadge[(int)eLobbyMainButton.Friend].Hide();
                DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.Friend, false);
            }

            // 도감
            if (DataManager.inst.GetNewMark_Lobby(eNewMark_Lobby.Record) == true)
                _tmBadge[(int)eLobbyMainButton.Record].Show();

            bool isRecordSkill = false;
            bool isRecordItem = false;
            bool isRecordReward = false;
            // The record badge stays on if any of 30 skill subcategories, any of 23 item
            // subcategories or the reward flag is set; only all three false hides it.
            for (int i = 0; i < 30; ++i)
            {
                if (DataManager.inst.GetNewMark_RecordSkill((eRecordSkillSubCategory)i) == true)
                    isRecordSkill = true;
            }
            for (int i = 0; i < 23; ++i)
            {
                if (DataManager.inst.GetNewMark_RecordItem((eRecordItemSubCategory)i) == true)
                    isRecordItem = true;
            }
            if (DataManager.inst.GetNewMark_RecordReward() == true)
                isRecordReward = true;

            if (isRecordSkill == false && isRecordItem == false && isRecordReward == false)
            {
                _tmBadge[(int)eLobbyMainButton.Record].Hide();
                DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.Record, false);
            }

            // 던전
            if (DataManager.inst.GetNewMark_Lobby(eNewMark_Lobby.Dungeon) == true)
                _tmBadge[(int)eLobbyMainButton.Dungeon].Show();

            bool isdungeoncheck = false;
            for (int i = 0; i < 5; ++i)
            {
                if (DataManager.inst.GetNewMark_Dungeon((eDungeonMain)i) == true)
                    isdungeoncheck = true;
            }

            if (isdungeoncheck == false)
            {
                _tmBadge[(int)eLobbyMainButton.Dungeon].Hide();
                DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.Dungeon, false);
            }

            // PvP
            if (DataManager.inst.GetNewMark_Lobby(eNewMark_Lobby.PvP) == true)
                _tmBadge[(int)eLobbyMainButton.Pvp].Show();

            bool isPvPCheck = false;
            for (int i = 0; i < 3; ++i)
            {
                if (DataManager.inst.GetNewMark_PvP((ePvPMain)i) == true)
                    isPvPCheck = true;
            }

            if (isPvPCheck == false)
            {
                _tmBadge[(int)eLobbyMainButton.Pvp].Hide();
                DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.PvP, false);
            }
            else
            {
                // Pvp New마크를 보여줬는지 체크(뱃지를 공유하는 연동 버튼의 항목을 체크)
                CheckNewPvP();
            }

            // 길드
            if (DataManager.inst.GetNewMark_Lobby(eNewMark_Lobby.Guild) == true)
                _tmBadge[(int)eLobbyMainButton.Guild].Show();

            bool isGuildCheck = false;
            for (int i = 0; i < 7; ++i)
            {
                if (DataManager.inst.GetNewMark_Guild((eNewMark_Guild)i) == true)
                    isGuildCheck = true;
            }

            if (isGuildCheck == false)
            {
                _tmBadge[(int)eLobbyMainButton.Guild].Hide();
                DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.Guild, false);
            }

            // 사이드 메뉴 뱃지
            bool isCheck = false;
            if (_tmBadge[(int)eLobbyMainButton.Friend].gameObject.activeSelf ||
                _tmBadge[(int)eLobbyMainButton.Record].gameObject.activeSelf ||
                _tmBadge[(int)eLobbyMainButton.Attendance].gameObject.activeSelf ||
                _tmBadge[(int)eLobbyMainButton.Guild].gameObject.activeSelf ||
                _tmBadge[(int)eLobbyMainButton.Mission].gameObject.activeSelf)
            {
                isCheck = true;
            }

            if (isCheck != _tmSideMenuNew.gameObject.activeSelf)
            {
                _tmSideMenuNew.gameObject.SetActive(isCheck);
            }
        }

        /// <summary>
        /// Full buff refresh used by Show: for each slot, a buff present in DicShopBuffList with a
        /// non-null entry gets its panel shown and its icon, value text and remaining time set; a
        /// missing key or a null entry hides the panel. SetShopBuffTime may still hide a shown
        /// panel when the buff has run out.
        /// </summary>
        public void SetShopBuff()
        {
            foreach (KeyValuePair<eShopBuff, sShopBuffIcon> item in _dicShopBuffIcon)
            {
                eShopBuff eBuffType = item.Key;
                sShopBuffIcon data = item.Value;
                if (DataManager.inst.DicShopBuffList.ContainsKey(eBuffType) == true)
                {
                    cShopBuffData shopBuffData = DataManager.inst.DicShopBuffList[eBuffType];
                    if (shopBuffData == null)
                    {
                        data.tmPanel.Hide();
                        continue;
                    }

                    data.tmPanel.Show();
                    SetShopBuffIcon(data, shopBuffData);
                    SetShopBuffValue(data, shopBuffData);
                    SetShopBuffTime(data, shopBuffData);
                }
                else
                {
                    data.tmPanel.Hide();
                }
            }
        }

        /// <summary>
        /// Same visibility rules as CheckShopPackage, but also registers every considered package
        /// with AddShowPopupData and drives first-login popups. Group packages take slots by index
        /// in ListGroupPopupList; an expired or buy-limited one is hidden and flagged for first
        /// login, and one whose start time has passed is shown and triggers ShowFirstLoginPopup
        /// with false. Daily packages are skipped entirely when IsShowDailyPopup is false.
        /// </summary>
        public void SetShopPackage()
        {
            for (int i = 0; i < _arrBtnPackage.Length; ++i)
            {
                if (i < DataManager.inst.ListGroupPopupList.Count)
                {
                    cGroupShopData groupShopData = DataManager.inst.ListGroupPopupList[i];

                    // Local구매 가능 체크
                    if (groupShopData.PopupType == ePopupType.Daily && DataManager.inst.IsShowDailyPopup == false)
                        continue;

                    // 만료일에 따른 생성/삭제
                    if (groupShopData.EndDateTime < DateTime.Now || DataManager.inst.CheckBuyLimit(groupShopData) == false)
                    {
                        _arrBtnPackage[i].Hide();
                        DataManager.inst.SetPopupFirstLogin((ePopupPacakge)i, true);
                        // 버튼이 비활성화 됩니다. 
                    }
                    else if (groupShopData.StartDateTime < DateTime.Now)
                    {
                        _arrBtnPackage[i].Show();
                        _arrTxtPackage[i].Show();
                        _arrTxtPackage[i].text = groupShopData.Name;

                        GameManager.inst.ShowFirstLoginPopup((ePopupPacakge)i, false);
                    }

                    DataManager.inst.AddShowPopupData((ePopupPacakge)i, groupShopData);
                }
            }

            // Target-sale packages fill the slots still hidden, in list order. Example: with two
            // slots, one live group package in slot 0 and slot 1 hidden, slot 1 takes
            // ListTargetSalePopupData[0]; aIndex advances even when that package turns out
            // expired, so a later hidden slot would take the next entry.
            int aIndex = 0;
            for (int i = 0; i < _arrBtnPackage.Length; ++i)
            {
                if (_arrBtnPackage[i].gameObject.activeSelf == false && aIndex < DataManager.inst.ListTargetSalePopupData.Count)
                {
                    cGroupShopData groupShopData = DataManager.inst.ListTargetSalePopupData[aIndex];
                    aIndex += 1;

                    if (groupShopData.EndDateTime < DateTime.Now || DataManager.inst.CheckBuyLimit(groupShopData) == false)
                    {
                        _arrBtnPackage[i].Hide();
                    }
                    else if (groupShopData.StartDateTime < DateTime.Now)
                    {
                        _arrBtnPackage[i].Show();
                        _arrTxtPackage[i].Show();
                        _arrTxtPackage[i].text = groupShopData.Name;
                    }

                    DataManager.inst.AddShowPopupData((ePopupPacakge)i, groupShopData);
                }
            }
        }

        /// <summary>
        /// Visibility-only version of SetShopPackage, called from Show; it follows the same
        /// group-then-target-sale slot rules but does not record popup data or touch first-login
        /// state.
        /// </summary>
        public void CheckShopPackage()
        {
            for (int i = 0; i < _arrBtnPackage.Length; ++i)
            {
                if (i < DataManager.inst.ListGroupPopupList.Count)
                {
                    cGroupShopData groupShopData = DataManager.inst.ListGroupPopupList[i];

                    // Local구매 가능 체크
                    if (groupShopData.PopupType == ePopupType.Daily && DataManager.inst.IsShowDailyPopup == false)
                        continue;

                    // 만료일에 따른 생성/삭제
                    if (groupShopData.EndDateTime < DateTime.Now || DataManager.inst.CheckBuyLimit(groupShopData) == false)
                    {
                        _arrBtnPackage[i].Hide();
                        // 버튼이 비활성화 됩니다. 
                    }
                    else if (groupShopData.StartDateTime < DateTime.Now)
                    {
                        _arrBtnPackage[i].Show();
                        _arrTxtPackage[i].Show();
                        _arrTxtPackage[i].text = groupShopData.Name;
                    }
                }
            }

            int aIndex = 0;
            for (int i = 0; i < _arrBtnPackage.Length; ++i)
            {
                if (_arrBtnPackage[i].gameObject.activeSelf == false && aIndex < DataManager.inst.ListTargetSalePopupData.Count)
                {
                    cGroupShopData groupShopData = DataManager.inst.ListTargetSalePopupData[aIndex];
                    aIndex += 1;

                    if (groupShopData.EndDateTime < DateTime.Now || DataManager.inst.CheckBuyLimit(groupShopData) == false)
                    {
                        _arrBtnPackage[i].Hide();
                    }
                    else if (groupShopData.StartDateTime < DateTime.Now)
                    {
                        _arrBtnPackage[i].Show();
                        _arrTxtPackage[i].Show();
                        _arrTxtPackage[i].text = groupShopData.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the package button whose position in DicShowGroupPopupList matches the given
        /// package's UniqueId, but only once CheckBuyLimit reports it can no longer be bought; the
        /// button index is the entry's position in the dictionary's enumeration, and positions past
        /// the button array are ignored.
        /// </summary>
        public void ActivePopupPackageBtn(cGroupShopData groupShopData_)
        {
            int iIndex = 0;
            foreach (KeyValuePair<ePopupPacakge, cGroupShopData> item in DataManager.inst.DicShowGroupPopupList)
            {
                cGroupShopData data = item.Value;
                if (data.UniqueId == groupShopData_.UniqueId &&
                    DataManager.inst.CheckBuyLimit(data) == false &&
                    iIndex < _arrBtnPackage.Length)
                {
                    _arrBtnPackage[iIndex].Hide();
                    break;
                }

                iIndex += 1;
            }
        }

        /// <summary>
        /// Public switch for the event-attendance side button; SetActive on the Button is an
        /// extension used in this code.
        /// </summary>
        public void ActiveConsecutiveAttendance(bool isActive_)
        {
            _btnConsecutiveAttendance.SetActive(isActive_);
        }


        #region Shop Buff
        /// <summary>
        /// Icon comes from AssetManager by buff type, so the sprite follows the buff data rather
        /// than the slot it sits in.
        /// </summary>
        private void SetShopBuffIcon(sShopBuffIcon shopBuffIcon_, cShopBuffData shopBuffData_)
        {
            shopBuffIcon_.imgIcon.sprite = AssetManager.inst.LoadIcon_ShopBuff(shopBuffData_.BuffType);
        }

        private void SetShopBuffValue(sShopBuffIcon shopBuffIcon_, cShopBuffData shopBuffData_)
        {
            // Only the daily-mail and the 50% and 100% exp or gold buffs write a value; any other
            // buff type keeps the text already in the slot.
            switch (shopBuffData_.BuffType)
            {
                case eShopBuff.AOS_DailyMail:
                case eShopBuff.IOS_DailyMail:
                    shopBuffIcon_.txtValue.text = TableManager.inst.GetTxtMessage(20979);
                    break;
                case eShopBuff.AddExp_50:
                case eShopBuff.AddGold_50:
                    shopBuffIcon_.txtValue.text = "+50%";
                    break;
                case eShopBuff.AddExp_100:
                case eShopBuff.AddGold_100:
                    shopBuffIcon_.txtValue.text = "+100%";
                    break;
            }
        }

        /// <summary>
        /// Formats the time left until ExpireDateTime. The day difference and total seconds come
        /// from DateUtility.DateDiff, and GameUtil.GetCurrentTime fills the hour, minute and second
        /// values from the total. The largest non-zero unit picks the format: hours as a two-digit
        /// count plus a text-table suffix, otherwise mm:ss.
        /// </summary>
        private void SetShopBuffTime(sShopBuffIcon shopBuffIcon_, cShopBuffData shopBuffData_)
        {
            int iDay = VELDANIA.DateUtility.DateDiff(VELDANIA.DateUtility.eDatePart.Day, DateTime.Now, shopBuffData_.ExpireDateTime);
            int iHour = 0;
            int iMinute = 0;
            int iSecond = 0;
            int iTotalSecond = VELDANIA.DateUtility.DateDiff(VELDANIA.DateUtility.eDatePart.Second, DateTime.Now, shopBuffData_.ExpireDateTime);
            GameUtil.GetCurrentTime(ref iHour, ref iMinute, ref iSecond, ref iTotalSecond);

            // Whole hours are rounded up by one for display. Example: iHour 3 shows "04" with the
            // suffix. For daily-mail buffs the shown number is capped at the day difference, so
            // iDay 2 and iHour 5 (6 after rounding) shows "02".
            if (iHour > 0)
            {
                iHour += 1;
                if (shopBuffData_.BuffType == eShopBuff.AOS_DailyMail || shopBuffData_.BuffType == eShopBuff.IOS_DailyMail)
                {
                    if (iDay < iHour)
                    {
                        iHour = iDay;
                    }
                }

                shopBuffIcon_.txtTime.text = iHour.ToString("00") + TableManager.inst.GetTxtMessage(12179);
            }
            else if (iMinute > 0)
            {
                shopBuffIcon_.txtTime.text = iMinute.ToString("00") + ":" + iSecond.ToString("00");
            }
            else if (iSecond > 0)
            {
                shopBuffIcon_.txtTime.text = "00" + ":" + iSecond.ToString("00");
            }
            else if (iTotalSecond > 0)
            {
                shopBuffIcon_.txtTime.text = "00:01";
            }
            else
            {
                shopBuffIcon_.txtTime.text = "00:00";
                shopBuffIcon_.tmPanel.Hide();
            }
        }

        /// <summary>
        /// 버프 갱신
        /// </summary>
        private void UpdateShopBuffTime()
        {
            foreach (KeyValuePair<eShopBuff, sShopBuffIcon> item in _dicShopBuffIcon)
            {
                eShopBuff eBuffType = item.Key;
                sShopBuffIcon data = item.Value;
                if (DataManager.inst.DicShopBuffList.ContainsKey(eBuffType) == true)
                {
                    cShopBuffData shopBuffData = DataManager.inst.DicShopBuffList[eBuffType];
                    if (shopBuffData == null)
                    {
                        data.tmPanel.Hide();
                        continue;
                    }

                    SetShopBuffTime(data, shopBuffData);
                    data.tmPanel.Show();
                }
                else
                {
                    data.tmPanel.Hide();
                }
            }
        }
        #endregion // Shop Buff


        /// <summary>
        /// 핫타임 이벤트 뉴마크
        /// </summary>
        private void UpdateHotTimeEventNewMark()
        {
            bool isCheck = false;
            RealTimeEventSystemDataList realTimeEventList = DataManager.inst.RealTimeEventList;
            for (int i = 0; i < realTimeEventList.Count; ++i)
            {
                RealTimeEventSystemData realTimeData = realTimeEventList[i];
                if (realTimeData == null)
                {
                    return;
                }

                if (realTimeData.EventCommandType == eRealTimeEventType.CostChange_ExperienceBuff ||
                    realTimeData.EventCommandType == eRealTimeEventType.CostChange_GoldBuff ||
                    realTimeData.EventCommandType == eRealTimeEventType.CostChange_SkillDroupRateBuff ||
                    realTimeData.EventCommandType == eRealTimeEventType.CostChange_ItemDroupRateBuff)
                {
                    if (realTimeData.StartDateTime <= DateTime.Now && realTimeData.EndDateTime >= DateTime.Now)
                    {
                        isCheck = true;
                        break;
                    }
                }
            }

            SetBadge(eLobbyMainButton.HotTime, isCheck);
        }

        /// <summary>
        /// Only for accounts in a guild (GUILD_SN above zero). If guild attendance was not recorded
        /// today, the Guild badge and its lobby and attendance flags are set on every call.
        /// Otherwise the flags are set once when the day of month moves past _currentDay, which is
        /// then updated. Example: _currentDay 14 from Awake, clock passes midnight to the 15th, so
        /// the badge turns on once and _currentDay becomes 15.
        /// </summary>
        private void UpdateGuildNewMark()
        {
            long guildSN = DataManager.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
            if (guildSN > 0)
            {
                if (VELDANIA.DateUtility.IsSameDay(DataManager.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_ATTENDANCE_TIME, DateTime.Now) == false)
                {
                    SetBadge(eLobbyMainButton.Guild, true);
                    DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                    DataManager.inst.SetNewMark_Guild(eNewMark_Guild.Attendance, true);
                }
                else
                {
                    int nowDay = DateTime.Now.Day;
                    if (nowDay != _currentDay)
                    {
                        SetBadge(eLobbyMainButton.Guild, true);
                        DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                        DataManager.inst.SetNewMark_Guild(eNewMark_Guild.Attendance, true);
                        _currentDay = nowDay;
                    }
                }
            }
        }

        /// <summary>
        /// The PvP badge stands for a button shared by several PvP modes; it is hidden when none of
        /// the Arena, GuildRace or GuildMatchUpWeekdays buttons has been opened by the tutorial.
        /// </summary>
        private void CheckNewPvP()
        {
            // 공용 버튼
            if (_tmBadge[(int)eLobbyMainButton.Pvp].gameObject.activeSelf == true)
            {
                if (DataManager.inst.GetTutorialGUIOpenCheck(eTutorial_OpenFunc.Enable_Arena_Button)              == false &&
                    DataManager.inst.GetTutorialGUIOpenCheck(eTutorial_OpenFunc.Enable_GuildRace_Button)           == false &&
                    DataManager.inst.GetTutorialGUIOpenCheck(eTutorial_OpenFunc.Enable_GuildMatchUpWeekdays_Button) == false)
                {
                    _tmBadge[(int)eLobbyMainButton.Pvp].Hide();
                }
            }
        }

        /// <summary>
        /// Finds the package by position: the entry whose enumeration position in
        /// DicShowGroupPopupList equals (int)type_ is used, e.g. Package_2 with a value of 1 takes
        /// the second entry. If it fails the daily-today, buy-limit or last-shop check, the
        /// shop-wait popup is shown instead of the shop popup; if the dictionary has fewer entries
        /// nothing opens.
        /// </summary>
        private void ShowLobbyPopup(ePopupPacakge type_)
        {
            int iIndex = (int)type_;
            int iLoofCount = 0;
            foreach (KeyValuePair<ePopupPacakge, cGroupShopData> item in DataManager.inst.DicShowGroupPopupList)
            {
                if (iLoofCount == iIndex)
                {
                    cGroupShopData data = item.Value;
                    if (DataManager.inst.CheckDailyPopupToday(data) == false ||
                        DataManager.inst.CheckBuyLimit(data) == false ||
                        DataManager.inst.CheckDailyPopupLastShop(data) == false)
                    {
                        GameManager.inst.ShowShopWaitPopup();
                    }
                    else
                    {
                        GameManager.inst.ShowShopPopup(data.PopupType, type_, data);
                    }

                    break;
                }

                iLoofCount += 1;
            }
        }

        /// <summary>
        /// A zero GUILD_SN with IsJoiningGuild still true means the join did not complete, so the
        /// local guild data is cleared on show.
        /// </summary>
        private void CheckGuildContributePoint()
        {
            long guildSN = DataManager.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
            if (guildSN == 0 && DataManager.inst.IsJoiningGuild)
            {
                DataManager.inst.GuildDataClear();
            }
        }

        /// <summary>
        /// Only turns the button on; an empty or null event list leaves it in its current state.
        /// </summary>
        private void CheckActiveConsecutiveAttendance()
        {
            if (DataManager.inst.ListEventAttendanceData.IsNullOrEmpty() == false)
            {
                ActiveConsecutiveAttendance(true);
            }
        }

        #region Button Event
        /// <summary>
        /// Flips between the active and passive deck and writes the label directly, then
        /// SetSkillDeck reloads the six preview entries and writes the same label again.
        /// </summary>
        private void OnClick_BtnSkillDeckSwap()
        {
            _isSkillDeckActiveOn = !_isSkillDeckActiveOn;
            if (_isSkillDeckActiveOn == true)
            {
                _txtSkillDeckName.text = TableManager.inst.GetTxtMessage(20968) + " (" + TableManager.inst.GetTxtMessage(12060) + ")";
                SetSkillDeck(Packet.DataType.eSkillUseType.Active);
            }
            else
            {
                _txtSkillDeckName.text = TableManager.inst.GetTxtMessage(20968) + " (" + TableManager.inst.GetTxtMessage(12061) + ")";
                SetSkillDeck(Packet.DataType.eSkillUseType.Passive);
            }
        }

        /// <summary>
        /// 사이드 메뉴 On
        /// </summary>
        private void OnClick_BtnSideMenuOn()
        {
            if (_isSideMenuOn == true)
            {
                OnClick_BtnSideMenuOff();
                return;
            }

            _isSideMenuOn = true;
            _btnShadow.Show();
            _tmSideMenu.animation.Play(ANIM_LOBBY_SIDE_MENU[0]);
            _tmAppGameDetail.Hide();
        }

        /// <summary>
        /// 사이드 메뉴 Off
        /// </summary>
        private void OnClick_BtnSideMenuOff()
        {
            if (_isSideMenuOn == false)
            {
                return;
            }

            _isSideMenuOn = false;
            _btnShadow.Hide();
            _tmSideMenu.animation.Play(ANIM_LOBBY_SIDE_MENU[1]);
        }

        /// <summary>
        /// 하단버튼 클릭
        /// </summary>
        public void OnClick_BtnLobbyMain(eLobbyMainButton btnType_, bool isOnClick_ = true)
        {
            if (isOnClick_ == true)
            {
                if (GameManager.inst.IsPopupShow == true)
                {
                    return;
                }
            }

            _curLobbyMainBtnType = btnType_;
            switch (btnType_)
            {
                case eLobbyMainButton.Hero:
                    // The hero tab state is reset first; the skill panel opens only after the
                    // SkillStorage data load calls back.
                    DataManager.inst.InitHeroCategoryTab();

                    DataManager.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, delegate () 
                    {
                        UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillMain);
                    }
                    );
                    break;
                case eLobbyMainButton.Record:
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.RecordSkill);
                    break;
                case eLobbyMainButton.Mission:
                    // Mission data is requested again only when MissionPresentTime is not today;
                    // the success response sets it to now, so later clicks on the same day open
                    // the panel directly.
                    if (VELDANIA.DateUtility.IsSameDay(DataManager.inst.MissionPresentTime, DateTime.Now) == false)
                    {
                        SendPkt_MissionDataLoad();
                    }
                    else
                    {
                        UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.MissionMain);
                    }
                    break;
                case eLobbyMainButton.Friend:
                    // A pending friend-info flag forces a fresh request; RecvPkt_FriendInfo clears
                    // it after any result.
                    if (DataManager.inst.IsFriendInfoPacket == true)
                    {
                        SendPkt_FriendInfo();
                    }
                    else
                    {
                        UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.FriendMain);
                    }
                    break;
                case eLobbyMainButton.Guild:
                    long guildSN = DataManager.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
                    // Without a guild the request/recommendation chain runs (which switches to the
                    // guild-data load if the server reports membership); with a guild the guild
                    // data is loaded directly.
                    if (guildSN == 0)
                    {
                        SendPkt_GuildRequest();
                    }
                    else
                    {
                        SendPkt_GuildDataLoad();
                    }
                    break;
                case eLobbyMainButton.Costume:
                    DataManager.inst.StartPacketDataLoad(ePacketDataLoad.Costume, delegate () 
                    {
                        UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.CharacterCostume);
                    
                    }
                    );
                    break;
                case eLobbyMainButton.Pvp:
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.PvpMain);
                    break;
                case eLobbyMainButton.Dungeon:
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.DungeonMain);
                    break;
                case eLobbyMainButton.Adventure:
                    // The adventure panel needs two loads in sequence: stage data first, then the
                    // story grid inside its callback, and the panel opens only after both.
                    DataManager.inst.StartPacketDataLoad(ePacketDataLoad.StageData, () => {
                        DataManager.inst.StartPacketDataLoad(ePacketDataLoad.StoryGrid, () => {
                            UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.AdventureMain);
                        });
                    });
                    break;
                case eLobbyMainButton.Attendance:
                    // The stored reward day is a day-of-month number; when it differs from today
                    // the server is asked, otherwise the attendance popup opens from local data.
                    if (DataManager.inst.GetDailyRewardDay(eAttendanceEvent.Normal) != DateTime.Now.Day)
                    {
                        SendPkt_DailyRewardCheck();
                    }
                    else
                    {
                        UIManager.inst.OpenPopup(eUIPopupType.Attendance);
                    }
                    break;
                case eLobbyMainButton.AttendanceConsecutive:
                    // The show count is reset on each click before either path runs.
                    DataManager.inst.EventAttendanceShowCount = 0;
                    if (DataManager.inst.GetDailyRewardDay(eAttendanceEvent.Consecutive) != DateTime.Now.Day)
                    {
                        SendPkt_EventDailyRewardCheck();
                    }
                    else
                    {
                        // Continuity attendance is tried first; the accrue type is shown only when
                        // that call returns false.
                        if (GameManager.inst.ShowEventAttendance(Packet.DataType.eEventAttendanceType.Continuity, true) == false)
                        {
                            GameManager.inst.ShowEventAttendance(Packet.DataType.eEventAttendanceType.Accrue, true);
                        }
                    }
                    break;
                case eLobbyMainButton.Help:
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, -1, true);
                    break;
                case eLobbyMainButton.Notice:
                    PlatformManager.inst.ShowNoticePopup(ePlatform433Noti.Board, null);
                    break;
                case eLobbyMainButton.Shop:
                case eLobbyMainButton.Package_1:
                case eLobbyMainButton.Package_2:
                    // Shop and both package buttons start the same sync check;
                    // RecvPkt_ShopSynCheck and RecvPkt_ShopOpen branch on _curLobbyMainBtnType.
                    SendPkt_ShopSynCheck();
                    break;
                case eLobbyMainButton.HotTime:
                    SendPkt_HotTimeEventSynCheck();
                    break;

                case eLobbyMainButton.PlatformToggle:
                    // When not connected, the toggle starts sign-in instead of opening the detail
                    // group; RecvAccountSignIn handles the result.
                    if (NativeManager.inst.plugin.IsPlatformConnected() == false)
                    {
                        // Login 이벤트
                        NativeManager.inst.plugin.Account_SignIn(RecvAccountSignIn);
                        
                    }
                    else
                    {
                        _tmAppGameDetail.gameObject.SetActive(!_tmAppGameDetail.gameObject.activeSelf);
                    }
                    break;

                // 플랫폼 관련 버튼
                case eLobbyMainButton.PlatformAchievements:
                    // Leaderboard and achievements both fall back to sign-in when the platform is
                    // not connected, and open nothing in that case.
                    if (NativeManager.inst.plugin.IsPlatformConnected() == true)
                    {
                        NativeManager.inst.plugin.Open_Achievements();
                    }
                    else
                    {
                        NativeManager.inst.plugin.Account_SignIn(RecvAccountSignIn);
                    }
                    break;

                case eLobbyMainButton.PlatformLeaderboard:
                    if (NativeManager.inst.plugin.IsPlatformConnected() == true)
                    {
                        NativeManager.inst.plugin.Open_LeaderBoard();
                    }
                    else
                    {
                        NativeManager.inst.plugin.Account_SignIn(RecvAccountSignIn);
                    }
                    break;
            }
        }
        #endregion // Button Event

        #region Platform
        /// <summary>
        /// Sign-in callback for the platform buttons: the waiting popup is hidden for any result,
        /// and on success the account is linked by packet with LinkSuccess as its callback, and the
        /// platform ID is set to string.Empty.
        /// </summary>
        void RecvAccountSignIn(bool success)
        {
            UIManager.inst.HidePopup_Waiting();
            if (success == true)
            {
                NativeManager.inst.SendPkt_PlatformLinking(Packet.DataType.ePlatformType.GooglePlus, LinkSuccess);
                NativeManager.inst.SetPlatformID(Packet.DataType.ePlatformType.GooglePlus, string.Empty);
            }
        }

        /// <summary>
        /// Runs after linking and re-picks the app-game icon from the current connection state.
        /// </summary>
        void LinkSuccess()
        {
            if (NativeManager.inst.plugin.IsPlatformConnected() == true)
            {
                (_btnAppGame.targetGraphic as Image).sprite = AssetManager.inst.GetSprite<Sprite>("Frame_Icon_App_Google", eUIAtlasType.Frame_Common);
            }
            else
            {
                (_btnAppGame.targetGraphic as Image).sprite = AssetManager.inst.GetSprite<Sprite>("Frame_Icon_App_Google_Off", eUIAtlasType.Frame_Common);
            }
        }

        /// <summary>
        /// Public hook for logout: it re-picks the icon and shows the detail group only while still
        /// connected, so after a real logout the group is closed.
        /// </summary>
        public void GooglePlayLogout()
        {
            if (NativeManager.inst.plugin.IsPlatformConnected() == true)
            {
                (_btnAppGame.targetGraphic as Image).sprite = AssetManager.inst.GetSprite<Sprite>("Frame_Icon_App_Google", eUIAtlasType.Frame_Common);
            }
            else
            {
                (_btnAppGame.targetGraphic as Image).sprite = AssetManager.inst.GetSprite<Sprite>("Frame_Icon_App_Google_Off", eUIAtlasType.Frame_Common);
            }
            _tmAppGameDetail.gameObject.SetActive(NativeManager.inst.plugin.IsPlatformConnected());
        }
        #endregion // Platform

        #region Packet
        #region Pkt_Id: 2165
        /// <summary>
        /// 2165 Pkt 핫타임 이벤트 요청
        /// </summary>
        void SendPkt_HotTimeEventSynCheck()
        {
            Packet.PKTRealTimeEventSyncCheck sendPacket = new Packet.PKTRealTimeEventSyncCheck();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            sendPacket.LastSyncDateTime = DataManager.inst.RealTimeEventLastSyncDateTime;
            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_HotTimeEventSynCheck);
        }

        /// <summary>
        /// 2166 Pkt 핫타임 이벤트 응답
        /// </summary>
        void RecvPkt_HotTimeEventSynCheck(Packet.Base.IPacket pkt_)
        {
            Packet.PKTRealTimeEventSyncCheckResult recvPacket = (Packet.PKTRealTimeEventSyncCheckResult)pkt_;
            switch (recvPacket.ResultCode)
            {
                // The local event list is used as is and the hot-time popup opens.
                case PKTRealTimeEventSyncCheckResult.eResultCode.SUCCEED:                      // 성공
                    UIManager.inst.OpenPopup(eUIPopupType.HotTimeEvent);
                    break;
                case PKTRealTimeEventSyncCheckResult.eResultCode.SYNCHRONIZATION_IS_REQUIRED:  // 동기화 필요함.
                    // The event list is rebuilt from the packet before the popup opens, together
                    // with the new sync time.
                    DataManager.inst.MakeRealTimeEventData(recvPacket.RealTimeEventSystemDataList, recvPacket.LastSyncDateTime);
                    UIManager.inst.OpenPopup(eUIPopupType.HotTimeEvent);
                    break;
                default:
                    // Any other result code only shows a one-button error popup.
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    break;
            }
        }
        #endregion // Pkt_Id: 2165

        #region Pkt_Id: 1143, 1144
        /// <summary>
        /// First step of the shop and package chain; the response decides whether the full
        /// shop-open request is needed.
        /// </summary>
        void SendPkt_ShopSynCheck()
        {
            PKTCustomShopSynCheck req = new PKTCustomShopSynCheck();
            req.AccountSN = DataManager.inst.AccountSN;
            req.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(req, RecvPkt_ShopSynCheck);
        }

        void RecvPkt_ShopSynCheck(Packet.Base.IPacket pkt_)
        {
            PKTCustomShopSynCheckResult res = (PKTCustomShopSynCheckResult)pkt_;
            switch (res.ResultCode)
            {
                case PKTCustomShopSynCheckResult.eResultCode.SUCCEED:

                    // When DataManager reports the shop lists must be refetched for this sync
                    // time, the shop-open request runs and opens the target from its own response;
                    // otherwise the target opens from local lists.
                    if (DataManager.inst.IsCheckShopOpenPacket(res.LastSyncDateTime) == true)
                    {
                        SendPkt_ShopOpen();
                    }
                    else 
                    {
                        switch (_curLobbyMainBtnType)
                        {
                            case eLobbyMainButton.Shop:
                                UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ShopMain);
                                break;
                            case eLobbyMainButton.Package_1:
                                ShowLobbyPopup(ePopupPacakge.Package_1);
                                break;
                            case eLobbyMainButton.Package_2:
                                ShowLobbyPopup(ePopupPacakge.Package_2);
                                break;
                        }
                    }

                    // The sync time is stored after either branch, so it is already updated by the
                    // time RecvPkt_ShopOpen runs.
                    DataManager.inst.SetShopLastSyncDateTime(res.LastSyncDateTime);
                    break;
                default:
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup<PKTCustomShopSynCheckResult.eResultCode>(res, res.ResultCode);
                    break;
            }
        }
        #endregion // Pkt_Id: 1143, 1144

        #region Pkt_Id: 1147, 1148
        /// <summary>
        /// The open type follows the button that started the chain; for any other button type
        /// ShopOpenType is left at the packet's default.
        /// </summary>
        void SendPkt_ShopOpen()
        {
            PKTCustomShopOpen req = new PKTCustomShopOpen();
            req.AccountSN = DataManager.inst.AccountSN;
            req.AuthKey = DataManager.inst.AuthKey;
            if (_curLobbyMainBtnType == eLobbyMainButton.Shop)
            {
                req.ShopOpenType = eShopOpenType.GoodsShop;
            }
            else if (_curLobbyMainBtnType == eLobbyMainButton.Package_1 ||
                _curLobbyMainBtnType == eLobbyMainButton.Package_2)
            {
                req.ShopOpenType = eShopOpenType.PopupPackage;
            }
            // The market type is fixed to the Google store for every request.
            req.MarketType = Packet.DataType.eMarketType.GoogleStore;
            NetworkManager.inst.SendPacket(req, RecvPkt_ShopOpen);
        }

        void RecvPkt_ShopOpen(Packet.Base.IPacket pkt_)
        {
            PKTCustomShopOpenResult res = (PKTCustomShopOpenResult)pkt_;
            switch (res.ResultCode)
            {
                case PKTCustomShopOpenResult.eResultCode.SUCCEED:
                    // The VIP grade is refreshed for both shop and package requests.
                    DataManager.inst.VIPGrade = res.MyVIPGrade;
                    if (_curLobbyMainBtnType == eLobbyMainButton.Shop)
                    {
                        // The shop click rebuilds only the goods list; package clicks also rebuild
                        // the group popup and target-sale lists, which later feed CheckShopPackage
                        // and ShowLobbyPopup.
                        DataManager.inst.InitShopList(res.GoodsList);
                    }
                    else if (_curLobbyMainBtnType == eLobbyMainButton.Package_1 ||
                        _curLobbyMainBtnType == eLobbyMainButton.Package_2)
                    {
                        DataManager.inst.InitPopupShopList(res.GoodsList);
                        DataManager.inst.InitGroupPopupList(res.GroupList);
                        DataManager.inst.InitTargetSalePopupList(res.SaleTargetList, res.GroupList);
                    }
                    DataManager.inst.SetShopLastSyncDateTime(res.LastSyncDateTime);

                    // Opens the same target that RecvPkt_ShopSynCheck would have opened without a
                    // refetch.
                    switch (_curLobbyMainBtnType)
                    {
                        case eLobbyMainButton.Shop:
                            UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ShopMain);
                            break;
                        case eLobbyMainButton.Package_1:
                            ShowLobbyPopup(ePopupPacakge.Package_1);
                            break;
                        case eLobbyMainButton.Package_2:
                            ShowLobbyPopup(ePopupPacakge.Package_2);
                            break;
                    }
                    break;

                default:
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup<PKTCustomShopOpenResult.eResultCode>(res, res.ResultCode);
                    break;
            }
        }
        #endregion // Pkt_Id: 1147, 1148

        #region Pkt_Id: 1181, 1182
        /// <summary>
        /// 1181 Pkt 친구 정보 요청
        /// </summary>
        void SendPkt_FriendInfo()
        {
            Packet.PKTFriendInfo sendPacket = new Packet.PKTFriendInfo();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_FriendInfo);
        }

        /// <summary>
        /// 1182 Pkt 친구 정보 응답
        /// </summary>
        void RecvPkt_FriendInfo(Packet.Base.IPacket pkt_)
        {
            // The response is cast directly, so a packet of another type would throw here.
            Packet.PKTFriendInfoResult recvPacket = (Packet.PKTFriendInfoResult)pkt_;
            switch (recvPacket.ResultCode)
            {
                case PKTFriendInfoResult.eResultCode.SUCCEED:                                           // 성공
                    DataManager.inst.InitFriendInfo(recvPacket.FriendInfo);
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.FriendMain);
                    break;
                default:
                    // On failure the tutorial's panel-move state is switched off before the error
                    // popup.
                    DataManager.inst.TutorialPanelMoveData.SetPanelMoveState(false);
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    break;
            }
            // Runs for every result code, success or failure.
            DataManager.inst.ClearFriendInfoPacketData();
        }
        #endregion // Pkt_Id: 1181, 1182

        #region Pkt_Id: 1209, 1210
        /// <summary>
        /// 1209 Pkt 미션 갱신 확인 요청
        /// </summary>
        void SendPkt_MissionDataLoad()
        {
            Packet.PKTMissionDataLoad sendPacket = new Packet.PKTMissionDataLoad();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            // LastIndex 0 is always sent with this request.
            sendPacket.LastIndex = 0;
            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_MissionDataLoad);
        }

        /// <summary>
        /// 1210 Pkt 미션 갱신 확인 응답
        /// </summary>
        void RecvPkt_MissionDataLoad(Packet.Base.IPacket pkt_)
        {
            Packet.PKTMissionDataLoadResult recvPacket = (Packet.PKTMissionDataLoadResult)pkt_;
            switch (recvPacket.ResultCode)
            {
                case PKTMissionDataLoadResult.eResultCode.SUCCEED:                                            // 성공
                    // Stamping the time now is what lets OnClick_BtnLobbyMain skip this request
                    // for the rest of the day.
                    DataManager.inst.MissionPresentTime = DateTime.Now;
                    // The second argument passed to MakeMissionData here is false.
                    DataManager.inst.MakeMissionData(recvPacket.MissionDataList, false);
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.MissionMain);
                    break;
                default:
                    DataManager.inst.TutorialPanelMoveData.SetPanelMoveState(false);
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    break;
            }
        }
        #endregion // Pkt_Id: 1209, 1210]

        #region Pkt_Id: 1677, 1678
        /// <summary>
        /// 1677 Pkt 길드 일반 데이터 로드
        /// </summary>
        public void SendPkt_GuildRequest()
        {
            Packet.PKTGuildRequestDataLoad sendPacket = new Packet.PKTGuildRequestDataLoad();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_GuildRequest);
        }

        /// <summary>
        /// 1678 Pkt 길드 일반 데이터 로드 응답
        /// </summary>
        void RecvPkt_GuildRequest(Packet.Base.IPacket pkt_)
        {
            Packet.PKTGuildRequestDataLoadResult recvPacket = (Packet.PKTGuildRequestDataLoadResult)pkt_;
            switch (recvPacket.ResultCode)
            {
                case PKTGuildRequestDataLoadResult.eResultCode.SUCCEED:              // 성공
                    // On success the guild request data and join limit are stored, then the
                    // recommendation search runs, and only its response opens the guild panel.
                    DataManager.inst.MakeGuildRequestData(recvPacket.GuildRequestDataMap);
                    DataManager.inst.LimitGuildJoinCount = recvPacket.LimitGuildJoinCount;
                    SendPkt_GuildRecommend();
                    break;
                // The server says the account is already in a guild, so the guild data load is
                // used instead.
                case PKTGuildRequestDataLoadResult.eResultCode.GUILD_MEMBER:         // 가입된 길드가 있음.
                    SendPkt_GuildDataLoad();
                    break;
                default:
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    break;
            }
        }
        #endregion // Pkt_Id: 1677, 1678

        #region Pkt_Id: 1673, 1674
        /// <summary>
        /// 1673 Pkt 길드 추천 검생 요청
        /// </summary>
        void SendPkt_GuildRecommend()
        {
            Packet.PKTGuildRecommendationSearch sendPacket = new Packet.PKTGuildRecommendationSearch();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_GuildRecommend);
        }

        /// <summary>
        /// 1674 Pkt 길드 추천 검생 응답
        /// </summary>
        void RecvPkt_GuildRecommend(Packet.Base.IPacket pkt_)
        {
            Packet.PKTGuildRecommendationSearchResult recvPacket = (Packet.PKTGuildRecommendationSearchResult)pkt_;
            switch (recvPacket.ResultCode)
            {
                case PKTGuildRecommendationSearchResult.eResultCode.SUCCEED:             // 성공
                    DataManager.inst.MakeGuildListData(recvPacket.SendGuildListDataList, recvPacket.SendGuildSkillSlotDataMap);
                    // The guild panel opens in the no-guild mode, passing true and no guild-data
                    // packet.
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildMain, true, null);
                    break;
                default:
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    break;
            }
        }
        #endregion // Pkt_Id: 1673, 1674

        #region Pkt_Id: 1679, 1680
        /// <summary>
        /// 1679 Pkt 길드 데이터 로드
        /// </summary>
        public void SendPkt_GuildDataLoad()
        {
            Packet.PKTGuildDataLoad sendPacket = new Packet.PKTGuildDataLoad();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_GuildDataLoad);
        }

        /// <summary>
        /// 1680 Pkt 길드 데이터 로드 응답
        /// </summary>
        void RecvPkt_GuildDataLoad(Packet.Base.IPacket pkt_)
        {
            Packet.PKTGuildDataLoadResult recvPacket = (Packet.PKTGuildDataLoadResult)pkt_;
            switch (recvPacket.ResultCode)
            {
                case PKTGuildDataLoadResult.eResultCode.SUCCEED:                                    // 성공
                    // The guild serial number is applied before the rest of the guild info, then
                    // the panel opens with false and the received packet.
                    DataManager.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(recvPacket.Guild_SN);
                    DataManager.inst.ACCOUNT_GUILD_INFO_DATA.Apply(recvPacket.AccountGuildInfoData);
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildMain, false, recvPacket);
                    break;
                case PKTGuildDataLoadResult.eResultCode.NOT_GUILD_MEMBER:                           // 길드 가입된 정보가 없음.
                    // Both not-member cases clear guild data with false, request recommendations
                    // and show the error popup; the recommendation response can then open the
                    // guild panel.
                    DataManager.inst.GuildDataClear(false);
                    SendPkt_GuildRecommend();
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    break;
                case PKTGuildDataLoadResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
                    DataManager.inst.GuildDataClear(false);
                    SendPkt_GuildRecommend();
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    break;
                default:
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    break;
            }
        }
        #endregion // Pkt_Id: 1679, 1680

        #region Pkt_Id: 1091, 1092
        /// <summary>
        /// 1091 Pkt 출석 보상 확인 요청
        /// </summary>
        void SendPkt_DailyRewardCheck()
        {
            Packet.PKTDailyRewardCheck sendPacket = new Packet.PKTDailyRewardCheck();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_DailyRewardCheck);
        }

        /// <summary>
        /// 1092 Pkt 출석 보상 확인 요청
        /// </summary>
        void RecvPkt_DailyRewardCheck(Packet.Base.IPacket pkt_)
        {
            Packet.PKTDailyRewardCheckResult recvPacket = (Packet.PKTDailyRewardCheckResult)pkt_;
            switch (recvPacket.ResultCode)
            {
                case PKTDailyRewardCheckResult.eResultCode.SUCCEED:                                     // 성공                                   
                    // A successful check adds one to the mail count and sets the top menu's mail
                    // badge.
                    DataManager.inst.CurMailCount++;
                    UIManager.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, true);
                    DataManager.inst.SetAttendance(recvPacket);
                    DataManager.inst.SetDailyRewardShow(eAttendanceEvent.Normal, true);
                    // Saving today's day number makes later clicks the same day open the popup
                    // without asking the server.
                    DataManager.inst.SetDailyRewardDay(eAttendanceEvent.Normal, DateTime.Now.Day);
                    SetBadge(eLobbyMainButton.Attendance, false);
                    UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.Attendance);
                    break;
                // Already claimed today: the badge is cleared and the day stored, but no popup
                // opens for this click.
                case PKTDailyRewardCheckResult.eResultCode.RECEIVED_TODAY:                              // 오늘 이미 보상을 받았음
                    SetBadge(eLobbyMainButton.Attendance, false);
                    DataManager.inst.SetDailyRewardDay(eAttendanceEvent.Normal, DateTime.Now.Day);
                    break;
                default:
                    { // 에러케이스 Message 박스
                        // Errors use the current canvas rather than the lobby canvas.
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    }
                    break;
            }
        }
        #endregion // Pkt_Id: 1091, 1092

        #region Pkt_Id: 1097, 1098
        /// <summary>
        /// 1097 Pkt 출석 보상 확인 요청
        /// </summary>
        void SendPkt_EventDailyRewardCheck()
        {
            Packet.PKTEventAttendance sendPacket = new Packet.PKTEventAttendance();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_EventDailyRewardCheck);
        }

        /// <summary>
        /// 1098 Pkt 출석 보상 확인 요청
        /// </summary>
        void RecvPkt_EventDailyRewardCheck(Packet.Base.IPacket pkt_)
        {
            // Unlike the other handlers, this one uses an as-cast and returns quietly on a packet
            // of another type.
            Packet.PKTEventAttendanceResult recvPacket = pkt_ as Packet.PKTEventAttendanceResult;
            if (recvPacket == null)
            {
                return;
            }

            switch (recvPacket.ResultCode)
            {
                case PKTEventAttendanceResult.eResultCode.SUCCEED:                                      // 성공        
                    SetBadge(eLobbyMainButton.AttendanceConsecutive, false);
                    DataManager.inst.SetDailyRewardShow(eAttendanceEvent.Consecutive, true);
                    DataManager.inst.SetDailyRewardDay(eAttendanceEvent.Consecutive, DateTime.Now.Day);
                    DataManager.inst.InitEventAttendanceList(recvPacket.AttendanceDateList, recvPacket.ResultCode);
                    
                    // Continuity attendance is tried first and accrue only if that returns false;
                    // the mail count, mail badge and button activation happen only if one of them
                    // was shown.
                    bool returnValue = GameManager.inst.ShowEventAttendance(Packet.DataType.eEventAttendanceType.Continuity, true);
                    if (returnValue == false)
                    {
                        returnValue = GameManager.inst.ShowEventAttendance(Packet.DataType.eEventAttendanceType.Accrue, true);
                    }

                    if (returnValue == true)
                    {
                        DataManager.inst.CurMailCount++;

                        // The top menu badge is set only when that panel exists.
                        if (UIManager.inst.IsExistPanel(eUIPanelType.TopMenu) == true)
                        {
                            UIManager.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, true);
                        }
                        ActiveConsecutiveAttendance(true);
                    }
                    break;
                case PKTEventAttendanceResult.eResultCode.RECEIVED_TODAY:                               // 오늘 이미 보상을 받았음
                    DataManager.inst.SetDailyRewardDay(eAttendanceEvent.Consecutive, DateTime.Now.Day);
                    DataManager.inst.InitEventAttendanceList(recvPacket.AttendanceDateList, recvPacket.ResultCode);
                    SetBadge(eLobbyMainButton.AttendanceConsecutive, false);

                    // Already claimed today: the list is still rebuilt from the packet, and the
                    // side button is turned on only if the rebuilt list has entries.
                    if (DataManager.inst.ListEventAttendanceData.IsNullOrEmpty() == false)
                    {
                        ActiveConsecutiveAttendance(true);
                    }
                    break;
                // With no active event or all days complete, only today's day is recorded, so
                // later clicks today skip the request.
                case PKTEventAttendanceResult.eResultCode.INACTIVE_EVENT:                              // 진행중인 이벤트가 없을 때
                case PKTEventAttendanceResult.eResultCode.COMPLETE_ALL:                                // 이벤트 팝업 종료
                    DataManager.inst.SetDailyRewardDay(eAttendanceEvent.Consecutive, DateTime.Now.Day);
                    break;
                default:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(recvPacket, recvPacket.ResultCode);
                    }
                    break;
            }
        }
        #endregion // Pkt_Id: 1097, 1098
        #endregion // Packet
        #endregion // Function

        #region Struct
        /// <summary>
        /// Holds one buff slot's UI parts. It is a struct, so the dictionary holds copies, but each
        /// field is a Unity object reference and every copy points at the same slot objects.
        /// </summary>
        private struct sShopBuffIcon
        {
            public Transform tmPanel;
            public Image imgIcon;
            public Text txtTime;
            public Text txtValue;
        }
        #endregion
    }
}
