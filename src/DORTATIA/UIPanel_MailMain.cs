/*
 * Drives the lobby mailbox panel. It sorts the shared mail dictionary held by DataManager into one
 * list per mail category and shows the selected category's list in a reusable vertical scroll. It
 * keeps the count text, tab badges and the receive-all button in step with those lists. Awake
 * wires the tabs, buttons and empty per-category lists, and Load must bring in the UIEntry_MailOne
 * prefab before SetMailList can build rows; Show and Refresh then run InitMailList, SetMailList
 * and SetNewMark in that order. Refresh and receive-all requests go out through NetworkManager,
 * and their replies rebuild the lists from DataManager's updated data, while MailDestory,
 * MailReceive and MailAllReceive apply a single mail's removal or a receive result to the panel
 * and to GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Packet;
using Packet.Base;
using Packet.DataType;

namespace DORTATIA
{
    public class UIPanel_MailMain : UIPanel
    {
        /// <summary>
        /// Index 0 holds the current mail count and index 1 the storage maximum label; both are
        /// written only by SetCurrent.
        /// </summary>
        Text[] _txtCurrent = new Text[2];

        /// <summary>
        /// Tab toggles and their badge transforms share the same index, which is the eMailCategory
        /// value of that tab.
        /// </summary>
        Toggle[] _tgTab = new Toggle[4];
        Transform[] _tmBadge = new Transform[4];//뉴메시지 확인 표시 이미지

        Button _btnAllReceive;
        /// <summary>
        /// Pooled list view that is given a row count and a bind callback in SetMailList and is
        /// resized in place by MailDestory.
        /// </summary>
        VerticalReuseScroll _reuseScroll;

        /// <summary>
        /// 서버에서 받아온 우편관련 데이터는 우편함 타입별로 따로 분류
        /// </summary>
        Dictionary<eMailCategory, List<cMailData>> _dicMailData = new Dictionary<eMailCategory, List<cMailData>>();

        /// <summary>
        /// Selected tab; it starts at the enum's zero value, the category of tab index 0, and the
        /// list, badge release, receive-all check and receive-all request all read it.
        /// </summary>
        eMailCategory _curMailCatergory;

        /// <summary>
        /// 우편 UI 초기화.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // Children are found by fixed hierarchy paths, so renaming or moving these objects in
            // the prefab breaks the lookups.
            _txtCurrent[0] = Find("Panel_Storage/Text_StorageValue").GetComponent<Text>();
            _txtCurrent[1] = Find("Panel_Storage/Text_StorageValueMax").GetComponent<Text>();

            _tgTab[0] = Find("ToggleGroup_Post/Toggle_Nomal").GetComponent<Toggle>();
            _tgTab[1] = Find("ToggleGroup_Post/Toggle_Goods").GetComponent<Toggle>();
            _tgTab[2] = Find("ToggleGroup_Post/Toggle_Point").GetComponent<Toggle>();
            _tgTab[3] = Find("ToggleGroup_Post/Toggle_Gacha").GetComponent<Toggle>();

            // Tabs, badges and lists are indexed by the eMailCategory value, so the toggle order
            // Normal, Goods, Point, Gacha must match the enum order, and eMailCategory.Max must
            // not exceed 4.
            for (int i = 0; i < (int)eMailCategory.Max; ++i)
            {
                eMailCategory tabType = (eMailCategory)i;
                // tabType is a new local on each pass, so each lambda captures its own category
                // instead of the shared loop counter, which would hold Max by the time a tab is
                // clicked.
                _tgTab[i].AddEvent((isCheck_) => OnValueChanged_TglMail(isCheck_, tabType));
            }

            _btnAllReceive = Find("Button_Receive").GetComponent<Button>();
            _btnAllReceive.onClick.AddListener(() => OnClick_BtnAllReceive());

            Find("Button_Refresh").GetComponent<Button>().AddEvent(OnClick_btnRefresh);

            for (int i = 0; i < _tgTab.Length; ++i)
            {
                // Transform.Find returns null when a toggle has no "Image_New" child, and
                // SetNewMark and ReleaseNewMark reach into this array by category.
                _tmBadge[i] = _tgTab[i].transform.Find("Image_New");
            }

            _reuseScroll = Find<VerticalReuseScroll>("Panel_PostList/Mask_PostList");

            // Every category from 0 to Max-1 gets an empty list here, and InitMailList only clears
            // and refills these lists without adding keys.
            for (int i = 0; i < (int)eMailCategory.Max; ++i)
            {
                _dicMailData.Add((eMailCategory)i, new List<cMailData>());
            }
        }

        /// <summary>
        /// 우편화면 진입시 우편리스트 아이템 생성 UIEntry_MailOne
        /// </summary>
        /// <param name="args_"></param>
        /// <returns></returns>
        public override IEnumerator Load( params object[] args_ )
        {
            // SetMailList later fetches this prefab through GetEntry to build rows, so list
            // building depends on this load having completed.
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_MailOne>());
        }

        /// <summary>
        /// 우편화면 정상 진입시 우편리스트 데이터로 각 테이프별로 분류하고
        /// 데이터 세팅 및 UI 갱신처리.
        /// 최초 진입시에는 기본으로 기본우편(Normal) 탭 선택됨.
        /// </summary>
        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            // Runs before InitMailList and SetMailList so that a tutorial-chosen tab is already in
            // _curMailCatergory when its list is built.
            SetTutorialPanelMoveState();

            // The lists must be refilled before SetMailList and SetNewMark, because both read
            // _dicMailData.
            InitMailList();

            SetMailList();

            SetNewMark();
        }

        /// <summary>
        /// 우편 갱신.
        /// </summary>
        public void Refresh()
        {
            // Same rebuild as Show without the resize and tutorial tab choice, so the current tab
            // is kept.
            InitMailList();
            SetMailList();
            SetNewMark();
        }

        /// <summary>
        /// Removes one mail locally: the shared DIC_MAIL_DATA entry goes by MailSN and the category
        /// list entry goes by reference. ReleaseNewMark then checks _curMailCatergory rather than
        /// MailCategory_, so the badge is cleared only when the two name the same tab.
        /// </summary>
        public void MailDestory(cMailData MailData_, eMailCategory MailCategory_,  int EntryIndex_)
        {
            //삭제하고
            MonoSingleton<DataManager, DontDestroyable>.inst.DIC_MAIL_DATA.Remove(MailData_.MailSN);
            _dicMailData[MailCategory_].Remove(MailData_);

            // The scroll is resized to the new count rather than set up again; for example, a tab
            // with 5 mails becomes 4 rows.
            _reuseScroll.Refresh(_dicMailData[MailCategory_].Count);

            // The count shown is the total across all categories, not the size of this tab.
            SetCurrent(MonoSingleton<DataManager, DontDestroyable>.inst.DIC_MAIL_DATA.Count);

            SetAllReceiveBtn();

            ReleaseNewMark();
        }

        /// <summary>
        /// Applies one mail's receive result. It first picks a popup, then pushes the returned
        /// currencies and storage slots into GameManager.
        /// </summary>
        public void MailReceive(PKTMailReceiveResult recv_, cMailData mailData_)
        {
            // The popup is chosen by priority: any skill slots win, otherwise any item slots,
            // otherwise a reward confirm that is given the mail itself. For example, 0 skill slots
            // and 2 item slots open GambleItemOne.
            if (recv_.SkillStorageSlotDataList.Count > 0)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GambleSkillOne, recv_.SkillStorageSlotDataList, null);
            }
            else if (recv_.ItemStorageSlotDataList.Count > 0)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GambleItemOne, recv_.ItemStorageSlotDataList, null);
            }
            else
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.RewardConfirm, eRewardConfirmType.MailOne, mailData_);
            }

            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(recv_.PropertyData.Gold);
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(recv_.PropertyData.Cash);
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateStagePower(recv_.PropertyData.StagePowerDataList);
            // Guild contribution points are applied only when positive, while gold, cash, stage
            // power and friendship points are passed on unconditionally.
            if (recv_.PropertyData.GuildContributePoint > 0)
            {
                MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGuildPoint(recv_.PropertyData.GuildContributePoint);
            }
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateFriendShipPoint(recv_.PropertyData.FriendshipPoint);
            bool needSortSkill = false;
            for ( int i = 0 ; i < recv_.SkillStorageSlotDataList.Count; ++i )
            {
                // Only slots with an id of 0 or more are written back. For example, ids [-1, 7]
                // update slot 7 alone and still mark the storage for sorting.
                if ( -1 < recv_.SkillStorageSlotDataList[i].SkillStorageSlotId )
                {
                    needSortSkill = true;
                    MonoSingleton<GameManager, DontDestroyable>.inst.UpdateSkillStorage(recv_.SkillStorageSlotDataList[i]);
                }
            }

            if (needSortSkill)
            {
                // Sorting runs only when the panel shown before the mailbox is one of these four;
                // otherwise the storage is updated here but left unsorted.
                if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.SkillMain ||
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.ItemMain ||
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.CharacterTalent ||
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.CharacterCostume)
                {
                    MonoSingleton<DataManager, DontDestroyable>.inst.SortSkillStorageData();
                }
            }

            bool needSortItem = false;
            for ( int i = 0 ; i < recv_.ItemStorageSlotDataList.Count; ++i )
            {
                // Items follow the same rule as skills: ids of 0 or more are applied and lead to
                // the same four-panel sort check.
                if ( -1 < recv_.ItemStorageSlotDataList[i].ItemStorageSlotId )
                {
                    needSortItem = true;
                    MonoSingleton<GameManager, DontDestroyable>.inst.UpdateItemStorage(recv_.ItemStorageSlotDataList[i]);
                }
            }

            if (needSortItem)
            {

                if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.SkillMain ||
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.ItemMain ||
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.CharacterTalent ||
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.CharacterCostume)
                {
                    MonoSingleton<DataManager, DontDestroyable>.inst.SortItemStorageData();
                }
            }
        }

        /// <summary>
        /// Applies only the currency and point fields of a receive-all result. Unlike MailReceive,
        /// it touches no skill or item storage and opens no popup; RecvPkt_MailReceiveAll calls it
        /// after opening its own reward popup.
        /// </summary>
        public void MailAllReceive(PKTMailReceiveAllResult recv_)
        {
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(recv_.PropertyData.Gold);
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(recv_.PropertyData.Cash);
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateStagePower(recv_.PropertyData.StagePowerDataList);
            // Uses the same positive-only rule for guild points as MailReceive.
            if (recv_.PropertyData.GuildContributePoint > 0)
            {
                MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGuildPoint(recv_.PropertyData.GuildContributePoint);
            }
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateFriendShipPoint(recv_.PropertyData.FriendshipPoint);
        }

        /// <summary>
        /// 보상 타입별 우편 보상 아이콘 경로.
        /// </summary>
        /// <param name="type_"></param>
        /// <returns></returns>
        public string GetMailGlobalResource(eRewardType type_)
        {
            // Any reward type without a case below falls through and returns string.Empty.
            string path = string.Empty;
            switch (type_)
            {
                case eRewardType.Gold:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_GOLD;
                    break;
                case eRewardType.Cash:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_CASH;
                    break;
                case eRewardType.FriendshipPoint:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_FRIENDSHIPPOINT;
                    break;
                case eRewardType.SkillSelectBox:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_SKILLSELECTBOX;
                    break;
                case eRewardType.SkillRandomBox:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_SKILLRANDOMBOX;
                    break;
                case eRewardType.SkillFixed:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_SKILLFIXED;
                    break;
                case eRewardType.ItemRandomBox:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_ITEMRANDOMBOX;
                    break;
                case eRewardType.ItemFixed:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_ITEMFIXED;
                    break;
                case eRewardType.AdventurePower:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_ADVENTUREPOWER;
                    break;
                case eRewardType.ArenaPower:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_ARENAPOWER;
                    break;
                case eRewardType.GuildRacePower:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_GUILDRACEPOWER;
                    break;
                case eRewardType.GuildMatchUpPower:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_GUILDMATCHUPPOWER;
                    break;
                case eRewardType.DungeonPower:
                    path = Const.PATH_IMG_PUSH_MAIL_REWRAD_ICON_DUNGEONPOWER;
                    break;
                case eRewardType.ContributePoint:
                    path = Const.PATH_IMG_PUSH_MAIL_REWARD_ICON_CONTRIBUTEPOINT;
                    break;
            }
            return path;
        }

        /// <summary>
        /// 튜토리얼 패널 이동 상태이면 해당 탭 선택.
        /// </summary>
        void SetTutorialPanelMoveState()
        {
            // Acts only while DataManager reports a tutorial panel move; otherwise the current tab
            // stays as it was.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.IsPanelMoveState)
            {
                eTutorial_MovePanel movePanel = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.TutorialInfoData.eMovePanelType;
                // A move panel not listed here leaves _curMailCatergory unchanged, and the toggle
                // for that unchanged tab is still switched on below.
                switch (movePanel)
                {
                    case eTutorial_MovePanel.Mail_Main:
                        _curMailCatergory = eMailCategory.Normal;
                        break;
                    case eTutorial_MovePanel.Mail_Goods:
                        _curMailCatergory = eMailCategory.Money;
                        break;
                    case eTutorial_MovePanel.Mail_Point:
                        _curMailCatergory = eMailCategory.Point;
                        break;
                    case eTutorial_MovePanel.Mail_Gacha:
                        _curMailCatergory = eMailCategory.Item;
                        // Only the Gacha case hides the receive-all button here; the other cases
                        // leave its visibility as it was.
                        SetMailDisPlay(true);
                        break;
                }
                // The category is stored before the toggle is turned on. If this reaches
                // OnValueChanged_TglMail, the handler sees no change and does not rebuild; Show
                // calls SetMailList right after.
                _tgTab[(int)_curMailCatergory].isOn = true;
            }
        }

        /// <summary>
        /// 받은 우편리스트 데이터로 각 우편 테이프별로 분류해줌.
        /// 
        /// 예를들어, 
        /// _dicMailData[key][value] 형식으로 분류하여 저장.
        /// 
        /// 우편함 기본은 일반 탭(Normal)
        /// _dicMailData[Normal]에는 현재 받은우편리스트 중 일반탭 슬롯리스트가 담겨있음.
        /// _dicMailData[Money]에는 현재 받은우편리스트 중 재화탭 슬롯리스트가 담겨있음.
        /// _dicMailData[Point]에는 현재 받은우편리스트 중 포인트탭 슬롯리스트가 담겨있음.
        /// _dicMailData[Item]에는 현재 받은우편리스트 중 뽑기탭 슬롯리스트가 담겨있음.
        /// 
        /// </summary>
        void InitMailList()
        {
            // Clearing first keeps a repeated call, from Show, Refresh or a packet reply, from
            // adding the same mails twice.
            for (int i = 0; i < (int)eMailCategory.Max; ++i)
            {
                _dicMailData[(eMailCategory)i].Clear();
            }

            // Within each category, mails keep the enumeration order of DIC_MAIL_DATA, and
            // DataManager.GetMailCategory decides which list each mail joins.
            var itr = MonoSingleton<DataManager, DontDestroyable>.inst.DIC_MAIL_DATA.GetEnumerator();
            while (itr.MoveNext())
            {
                cMailData MailData = itr.Current.Value;
                eMailCategory MailCategory = MonoSingleton<DataManager, DontDestroyable>.inst.GetMailCategory(MailData);

                // A category with no list ends the method at once: mails not yet visited stay
                // unsorted and SetCurrent is skipped, so the count text keeps its old value.
                if (_dicMailData.ContainsKey(MailCategory))
                {
                    _dicMailData[MailCategory].Add(MailData);
                }
                else
                {
                    //No exist Key
                    return;
                }
            }

            // Shows the total of all mails; for example, 3 normal and 2 goods mails show 5.
            SetCurrent(MonoSingleton<DataManager, DontDestroyable>.inst.DIC_MAIL_DATA.Count);
        }

        /// <summary>
        /// _curMailCatergory(eMailCategory) 선택된 탭을 기준으로 
        /// _dicMailData[_curMailCatergory] List에 있는 mailData 
        /// 내용으로 UI 갱신 처리.
        /// </summary>
        void SetMailList()
        {
            var uiEntry = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_MailOne>();

            // The row count comes from the selected tab's list. The bind callback reads
            // _curMailCatergory when a row is bound, not when SetUp is called.
            _reuseScroll.SetUp(uiEntry.GameObject, _dicMailData[_curMailCatergory].Count,
                (RectTransform rect_, int index_) =>
                {
        			// Each row gets its mail, the current category and its row index; for example,
        			// row 2 on the Point tab binds _dicMailData[Point][2].
        			rect_.GetComponent<UIEntry_MailOne>().SetUp( _dicMailData[_curMailCatergory][ index_ ], _curMailCatergory, index_ );
                }
            );


            // The button state follows the tab just shown, so switching to an empty tab disables
            // receive-all.
            SetAllReceiveBtn();
        }

        /// <summary>
        /// 현재 우편함 수 갱신.
        /// </summary>
        /// <param name="CurCount_"></param>
        void SetCurrent(int CurCount_)
        {
            // The maximum label is the fixed number 300, a space and text message 20304 from
            // TableManager; only the current count varies between calls.
            _txtCurrent[1].text = 300.ToString() + " " + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20304);
            _txtCurrent[0].text = CurCount_.ToString();
        }

        /// <summary>
        /// 일괄수령 버튼 활성화 설정 -> 아이템 타입엔 필요없는 처리임.
        /// </summary>
        /// <param name="IsItemMailCategory_"></param>
        void SetMailDisPlay(bool IsItemMailCategory_)
        {
            // true hides the receive-all button entirely and false shows it again. Its enabled
            // state is set separately by SetAllReceiveBtn.
            if (IsItemMailCategory_)
            {
                _btnAllReceive.gameObject.Hide();
            }
            else
            {
                _btnAllReceive.gameObject.Show();
            }
        }

        /// <summary>
        /// 탭별로 뉴메시지 확인 표시 처리 및 호출.
        /// </summary>
        void SetNewMark()
        {
            var itr = _dicMailData.GetEnumerator();
            while (itr.MoveNext())
            {
                eMailCategory mailCategory = itr.Current.Key;
                // Each badge reflects only whether its list is non-empty; for example, list sizes
                // 0, 3, 0, 1 show badges on tabs 1 and 3 only.
                int totalCnt = itr.Current.Value.Count;

                if (totalCnt > 0)
                {
                    _tmBadge[(int)mailCategory].gameObject.Show();
                }
                else
                {
                    _tmBadge[(int)mailCategory].gameObject.Hide();
                }
            }
            // The top-menu mail badge is cleared here only when no mail is left at all, and this
            // method never turns it on.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_MAIL_DATA.Count == 0)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, false);
            }
        }

        void ReleaseNewMark()
        {
            // Acts only once the current tab is empty. It hides that tab's badge and clears
            // DataManager's new flag for it. If no mail remains anywhere, it clears the top-menu
            // badge too.
            if (_dicMailData[_curMailCatergory].Count == 0)
            {
                _tmBadge[(int)_curMailCatergory].gameObject.Hide();
                MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Post(_curMailCatergory, false);
                if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_MAIL_DATA.Count == 0)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, false);
                }
            }
        }

        /// <summary>
        /// 현재 탭의 우편리스트 수에 따른 일괄수령버튼 활성화여부 설정.
        /// </summary>
        void SetAllReceiveBtn()
        {
            // The button is disabled rather than hidden, so it stays visible on an empty tab other
            // than Item.
            if (_dicMailData[_curMailCatergory].Count == 0)
            {
                _btnAllReceive.DisableEx();
            }
            else
            {
                _btnAllReceive.EnableEx();
            }
        }

        /// <summary>
        /// 일괄수령 체크
        /// 리스트에 아이템 있는지 없는지 체크
        /// </summary>
        /// <returns></returns>
        bool MailAllReceiveCheck()
        {
            // An empty current tab shows message 20663 in a one-button popup and returns false,
            // which stops the receive-all request.
            if ( _dicMailData[ _curMailCatergory ].Count == 0 )
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 20663 ) );
                return false;
            }

            return true;
        }


        #region EventControl
        /// <summary>
        /// 탭 클릭 이벤트 처리.
        /// </summary>
        /// <param name="isCheck_"></param>
        /// <param name="MailCategory_"></param>
        public void OnValueChanged_TglMail( bool isCheck_, eMailCategory MailCategory_ )
        {
            // Toggle groups also report the tab being switched off, so only the newly checked tab
            // is handled.
            if ( !isCheck_ ) return;

            // Re-checking the tab already selected does nothing. A real change rebuilds the list
            // for the new tab, then hides receive-all on the Item tab and shows it on every other
            // tab.
            if (_curMailCatergory != MailCategory_)
            {
                _curMailCatergory = MailCategory_;

                SetMailList();

                //mail depth categroy.
                if (MailCategory_ == eMailCategory.Item)
                    SetMailDisPlay(true);
                else
                    SetMailDisPlay(false);

            }
        }

        /// <summary>
        /// 새로고침 버튼 이벤트 처리.
        /// </summary>
        public void OnClick_btnRefresh()
        {
            // Does nothing while NetworkManager's IsSendingPacket is true; otherwise it requests a
            // fresh list.
            if ( MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true )
                return;

            SendPkt_MailList();
        }

        /// <summary>
        /// 일괄수령 버튼 클릭 이벤트
        /// </summary>
        public void OnClick_BtnAllReceive()
        {
            // Uses the same in-flight check as refresh, then sends only if MailAllReceiveCheck
            // passes.
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true)
                return;

            if (MailAllReceiveCheck() == true)
            {
                SendPkt_MailReceiveAll();
            }

        }


        #endregion some controls for mail of Each category. 

        #region packet related

        /// <summary>
        /// 우편 리스트 갱신 요청패킷
        /// </summary>
        void SendPkt_MailList()
        {
            // The request carries only the account SN and auth key from DataManager, and the reply
            // is routed to RecvPkt_MailList.
            PKTMailList pktMailList = new PKTMailList();
            pktMailList.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pktMailList.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktMailList, RecvPkt_MailList);
        }

        /// <summary>
        /// 우편 리스트 갱신 응답패킷
        /// </summary>
        /// <param name="pkt_"></param>
        void RecvPkt_MailList(IPacket pkt_)
        {
            var packet = (PKTMailListResult)pkt_;

            #region protected error code
            // Any result other than SUCCEED shows an error popup and returns, leaving local mail
            // data and the list as they were.
            switch ( packet.ResultCode )
            {
                case PKTMailListResult.eResultCode.SUCCEED:
                {
                    break;
                }
                default:
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
                    return;
                }
            }
            #endregion

            // DataManager's mail data is updated from the reply first, because InitMailList
            // rebuilds the tab lists from DIC_MAIL_DATA.
            MonoSingleton<DataManager, DontDestroyable>.inst.InitMailDataList(false, packet.MailDataList, true);
            MonoSingleton<DataManager, DontDestroyable>.inst.SetMailMessageData(packet.MailMessageDataList);

            InitMailList();

            SetMailList();

            SetNewMark();
        }

        /// <summary>
        /// 우편 일괄수령 요청패킷 
        /// </summary>
        void SendPkt_MailReceiveAll()
        {
            PKTMailReceiveAll pktMailRecv = new PKTMailReceiveAll();
            pktMailRecv.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pktMailRecv.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Sends the selected category plus the serial numbers of every mail in its list; for
            // example, a Point tab holding mails 11 and 12 sends [11, 12].
            pktMailRecv.MailCategory = _curMailCatergory;

            // If the category has no list, deleteMailSNList is left unset and the request goes out
            // with the category alone.
            if ( _dicMailData.ContainsKey( _curMailCatergory ) )
            {
                List<long> deleteMailSNList = new List<long>();
                var list = _dicMailData[_curMailCatergory];

                for ( int i = 0; i < list.Count; ++i )
                {
                    long MailSN = list[ i ].MailSN;
                    deleteMailSNList.Add( MailSN );
                }

                pktMailRecv.deleteMailSNList = deleteMailSNList;
            }


            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktMailRecv, RecvPkt_MailReceiveAll);
        }

        /// <summary>
        /// 우편 일괄수령 응답패킷                   
        /// </summary>
        /// <param name="pkt_"></param>
        void RecvPkt_MailReceiveAll(IPacket pkt_)
        {
            var packet = (PKTMailReceiveAllResult)pkt_;

            switch (packet.ResultCode)
            {
                case PKTMailReceiveAllResult.eResultCode.SUCCEED:
                    {
                        List<cMailData> MailDataList = new List<cMailData>();
                        // Mail data is gathered from DIC_MAIL_DATA for each serial the server
                        // returned, before SetMailDataList is given that list. Serials not found
                        // are skipped, so the popup lists only mails still known locally.
                        for ( int i = 0; i < packet.DeleteMailSNList.Count; ++i )
                        {
                            long  SN = packet.DeleteMailSNList[ i ];
                            if ( MonoSingleton<DataManager, DontDestroyable>.inst.DIC_MAIL_DATA.ContainsKey( SN ) )
                            {
                                cMailData MailData = MonoSingleton<DataManager, DontDestroyable>.inst.DIC_MAIL_DATA[ SN ];
                                MailDataList.Add( MailData );
                            }
                        }

                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.RewardConfirm, eRewardConfirmType.MailList, MailDataList);
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetMailDataList(packet.DeleteMailSNList);

                        // Currencies are applied after the popup opens, and the tab lists are then
                        // rebuilt from DataManager's data.
                        MailAllReceive(packet);

                        InitMailList();
                        SetMailList();
                        // Only the current tab's badge can be cleared here, because SetNewMark is
                        // not called and other tabs keep their badges.
                        ReleaseNewMark();
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(packet.MissionDataList);
                        return;
                    }
                default:
                    {
                        // A failed result shows the error popup and leaves lists, badges and
                        // currencies untouched.
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
                        return;
                    }
            }
        }

        #endregion packet function
    }
}
