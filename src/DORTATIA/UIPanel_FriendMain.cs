/*
 * Drives the lobby friend screen: four tabs switch between four panels, and the Game and Accept
 * panels show DataManager's friend, pending-request and recommendation lists through recycled
 * scroll views. Show rebuilds both lists and restores the tab badges from DataManager's stored
 * flags. FriendDelete, FriendAdd and SetNewMark_Game are public, and they keep lists, counters and
 * badges in step after one row changes. Sending friendship points to every friend is a chain of
 * server calls: SendPkt_FriendShipPoint and RecvPkt_FriendShipPoint call each other, sharing
 * _CurPointIndex as the position in ListGameFriend and _IsPointAllSend as the switch that stops
 * the chain. Opening the Accept tab first requests the recommendation list, and that panel is
 * shown only once the reply arrives.
 */
using VELDANIA;
using Packet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPanel_FriendMain : UIPanel
    {
        /// <summary>
        /// Indexed by tab position, which Awake casts directly to eFriendType; the toggle names use
        /// a 1-based suffix, so index 0 is Toggle_FriendTab_01.
        /// </summary>
        private Toggle[] _tgTab = new Toggle[4];
        /// <summary>
        /// Uses the same index as the tabs: PanelShow picks the entry at (int)_CurFriendType, so
        /// eFriendType's order has to match the Game, Outside, Accept, Invite order found in Awake.
        /// </summary>
        private Transform[] _tmPanel = new Transform[4];
        /// <summary>
        /// Entry 0 is the first tab's badge and entry 1 the third tab's; SetNewMark reads them with
        /// indices cast to eNewMark_Friend, while the delete and add paths pair entry 0 with
        /// eNewMark_Friend.Game and entry 1 with eNewMark_Friend.Accept.
        /// </summary>
        private Transform[] _tmBadge = new Transform[2];
        /// <summary>
        /// Badge on the send-all button; it is shown and hidden together with _tmBadge[0].
        /// </summary>
        private Transform _tmPointAllSendBadge;
        /// <summary>
        /// Entry 0 is the game friend list, 1 the outside list, 2 the pending requests, 3 the
        /// recommendations, and 4 and 5 belong to the invite panel; this class binds data only to
        /// 0, 2 and 3.
        /// </summary>
        private VerticalReuseScroll[] _ReuseScroll = new VerticalReuseScroll[6];
        private sGameUI _GameUI;
        private sAcceptUI _AcceptUI;
        private eFriendType _CurFriendType;
        private bool _IsNameSort;
        private bool _IsConnectSort;
        /// <summary>
        /// True while a send-all run is active; closing the progress popup sets it false, and the
        /// next SendPkt_FriendShipPoint call then ends the run.
        /// </summary>
        private bool _IsPointAllSend;
        /// <summary>
        /// Set once the 500-point cap prompt has been shown for the current run, so
        /// RecvPkt_FriendShipPoint does not ask again; OnClick_BtnAllSend clears it at the start of
        /// each run.
        /// </summary>
        private bool _IsMaxPointPopup;
        /// <summary>
        /// Position in ListGameFriend of the friend that the current send-all step is working on;
        /// RecvPkt_FriendShipPoint uses it to tell which friend a reply belongs to.
        /// </summary>
        private int _CurPointIndex;
        private static readonly float FRIEND_SHIP_POINT_DEALY_TIME = 1f;

        protected override void Awake()
        {
            base.Awake();
            for (int i = 0; i < 4; i++)
            {
                int num = i + 1;
                string name = "ToggleGroup_FriendTab/" + "Toggle_FriendTab_0" + num;
                this._tgTab[i] = base.Find(name).GetComponent<Toggle>();
                // Copied into a variable declared inside the loop body, so each closure captures
                // its own tab type; capturing i would give every handler the value i has after the
                // loop, which is 4.
                eFriendType friendType = (eFriendType)i;
                this._tgTab[i].AddEvent(delegate (bool isCheck_)
                {
                    this.OnValueChanged_TabBtn(isCheck_, friendType);
                });
            }
            this._tmBadge[0] = this._tgTab[0].transform.Find("Image_New");
            this._tmBadge[1] = this._tgTab[2].transform.Find("Image_New");
            this._tmPointAllSendBadge = base.Find("Panel_Friend_Game/Button_Send/Image_New");
            this._tmPanel[0] = base.Find("Panel_Friend_Game");
            this._tmPanel[1] = base.Find("Panel_Friend_Outside");
            this._tmPanel[2] = base.Find("Panel_Friend_Accept");
            this._tmPanel[3] = base.Find("Panel_Friend_Invite");
            this._GameUI.txtFriendValue = base.Find("Panel_Friend_Game/Text_Friend_Value").GetComponent<Text>();
            this._GameUI.txtMaxFriendValue = base.Find("Panel_Friend_Game/Text_Friend_ValueMAX").GetComponent<Text>();
            this._GameUI.btnAllSend = base.Find("Panel_Friend_Game/Button_Send").GetComponent<Button>();
            this._GameUI.btnName = base.Find("Panel_Friend_Game/Button_Name").GetComponent<Button>();
            this._GameUI.imgName = base.Find("Panel_Friend_Game/Button_Name/Image_UpDown").GetComponent<Image>();
            this._GameUI.btnConnect = base.Find("Panel_Friend_Game/Button_Login").GetComponent<Button>();
            this._GameUI.imgConnect = base.Find("Panel_Friend_Game/Button_Login/Image_UpDown").GetComponent<Image>();
            this._GameUI.btnAllSend.AddEvent(new Action(this.OnClick_BtnAllSend));
            this._GameUI.btnName.AddEvent(new Action(this.OnClick_BtnName));
            this._GameUI.btnConnect.AddEvent(new Action(this.OnClick_BtnConnect));
            // Both help buttons go to the same handler, and the type passed in picks the help
            // entry point.
            base.Find<Button>("Panel_Friend_Game/Button_Help").AddEvent(delegate
            {
                this.OnClick_BtnHelpMain(eFriendType.Game);
            });
            base.Find<Button>("Panel_Friend_Accept/Panel_Accept/Button_Help").AddEvent(delegate
            {
                this.OnClick_BtnHelpMain(eFriendType.Accept);
            });
            this._AcceptUI.txtWaitAcceptValue = base.Find("Panel_Friend_Accept/Panel_Accept/Text_Accept_Value").GetComponent<Text>();
            this._AcceptUI.txtMaxWaitAcceptVAlue = base.Find("Panel_Friend_Accept/Panel_Accept/Text_Accept_ValueMAX").GetComponent<Text>();
            this._AcceptUI.inputNameSerach = base.Find("Panel_Friend_Accept/Panel_Recommend/InputField_Name").GetComponent<InputField>();
            // Emoji are replaced when editing ends, so the search reads already filtered text.
            this._AcceptUI.inputNameSerach.onEndEdit.AddListener(new UnityEngine.Events.UnityAction<string>(this.OnInputNameEndEdit));
            this._AcceptUI.btnSerach = base.Find("Panel_Friend_Accept/Panel_Recommend/Button_Search").GetComponent<Button>();
            this._AcceptUI.btnRefresh = base.Find("Panel_Friend_Accept/Panel_Recommend/Button_Refresh").GetComponent<Button>();
            this._AcceptUI.btnSerach.AddEvent(new Action(this.OnClick_BtnSerach));
            this._AcceptUI.btnRefresh.AddEvent(new Action(this.OnClick_BtnRefresh));
            this._ReuseScroll[0] = base.Find("Panel_Friend_Game/Mask_List").GetComponent<VerticalReuseScroll>();
            this._ReuseScroll[1] = base.Find("Panel_Friend_Outside/Mask_List").GetComponent<VerticalReuseScroll>();
            this._ReuseScroll[2] = base.Find("Panel_Friend_Accept/Panel_Accept/Mask_AcceptList").GetComponent<VerticalReuseScroll>();
            this._ReuseScroll[3] = base.Find("Panel_Friend_Accept/Panel_Recommend/Mask_RecommendList").GetComponent<VerticalReuseScroll>();
            this._ReuseScroll[4] = base.Find("Panel_Friend_Invite/Mask_Etc").GetComponent<VerticalReuseScroll>();
            this._ReuseScroll[5] = base.Find("Panel_Friend_Invite/Mask_OutSide").GetComponent<VerticalReuseScroll>();
        }

        protected override void Start()
        {
            base.Start();
            // _CurFriendType still holds its default value here, which equals the type cast from
            // tab 0, so panel 0 is visible before any toggle event fires.
            this.PanelShow(this._CurFriendType);
        }

        public override IEnumerator Load(params object[] args_)
        {
            // Both row prefabs are loaded here so that AssetManager.GetEntry in SetUp can hand
            // them to the scroll views.
            yield return base.StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_FriendOne>(null));
            yield return base.StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_FriendInvite>(null));
            yield break;
        }

        public override void Show()
        {
            base.Show();
            this.SetSizeDeltaToOne();
            // Clears any earlier search text each time the panel opens.
            this._AcceptUI.inputNameSerach.text = string.Empty;
            // SetUp acts only on Game and Accept, and the other two types pass through with no
            // effect. With false, the recommendation list is not rebuilt here; it is filled when
            // the Accept tab's request returns.
            for (int i = 0; i < 4; i++)
            {
                this.SetUp((eFriendType)i, false);
            }
            this.SetNewMark();
        }

        /// <summary>
        /// The scroll is refreshed with the new count rather than rebuilt. SetNewMark_Game then
        /// clears the badges if every remaining friend was already sent points today. Types other
        /// than Game are ignored.
        /// </summary>
        public void FriendDelete(eFriendType FriendType_, cFriendData friendData_)
        {
            if (FriendType_ == eFriendType.Game)
            {
                DataManager.inst.ListGameFriend.Remove(friendData_);
                this._ReuseScroll[0].Refresh(DataManager.inst.ListGameFriend.Count);
                this._GameUI.txtFriendValue.text = DataManager.inst.ListGameFriend.Count.ToString();
                // The maximum is shown as the literal 50 followed by table text 20207; SetUp
                // builds the same string.
                this._GameUI.txtMaxFriendValue.text = 50.ToString() + TableManager.inst.GetTxtMessage(20207);
                this.SetNewMark_Game();
            }
        }

        /// <summary>
        /// Removes a pending request or a recommendation and touches only the matching list and
        /// scroll. When the last pending request goes, the Accept badge and its stored flag are
        /// cleared; pending requests show a maximum of 30.
        /// </summary>
        public void FriendDelete(eFriendMaskType MaskType_, cFriendSummaryData friendSummaryData_)
        {
            if (MaskType_ == eFriendMaskType.WaitAccept)
            {
                DataManager.inst.ListAcceptStandby.Remove(friendSummaryData_);
                this._ReuseScroll[2].Refresh(DataManager.inst.ListAcceptStandby.Count);
                this._AcceptUI.txtWaitAcceptValue.text = DataManager.inst.ListAcceptStandby.Count.ToString();
                this._AcceptUI.txtMaxWaitAcceptVAlue.text = 30.ToString() + TableManager.inst.GetTxtMessage(20207);
                if (DataManager.inst.ListAcceptStandby.Count == 0)
                {
                    this._tmBadge[1].gameObject.Hide();
                    DataManager.inst.SetNewMark_Friend(eNewMark_Friend.Accept, false);
                }
            }
            else if (MaskType_ == eFriendMaskType.Recommend)
            {
                DataManager.inst.ListRecommend.Remove(friendSummaryData_);
                this._ReuseScroll[3].Refresh(DataManager.inst.ListRecommend.Count);
            }
        }

        /// <summary>
        /// Turns an accepted pending request into a game friend: a cFriendData is built from the
        /// summary and the earlier delete time, appended to ListGameFriend, and the Game list is
        /// rebuilt. Other mask types are ignored.
        /// </summary>
        public void FriendAdd(eFriendMaskType MaskType_, cFriendSummaryData friendSummaryData_, DateTime prevDeleteDateTime_)
        {
            if (MaskType_ == eFriendMaskType.WaitAccept)
            {
                cFriendData cFriendData = new cFriendData();
                cFriendData.SetUp(friendSummaryData_, prevDeleteDateTime_);
                DataManager.inst.ListGameFriend.Add(cFriendData);
                this.SetUp(eFriendType.Game, false);
                // A new friend whose PointSendDateTime is not today has points waiting to be sent,
                // so both game badges and the stored flag are switched on; for example, a date of
                // yesterday turns them on.
                if (!DateUtility.IsSameDay(cFriendData.PointSendDateTime, DateTime.Now))
                {
                    this._tmPointAllSendBadge.gameObject.Show();
                    this._tmBadge[0].gameObject.Show();
                    DataManager.inst.SetNewMark_Friend(eNewMark_Friend.Game, true);
                }
            }
        }

        /// <summary>
        /// Clears the game badges only when every friend's PointSendDateTime is today. The loop
        /// returns at the first friend still waiting and leaves the badges unchanged: with friends
        /// sent today, today and yesterday, it returns at index 2. An empty list counts as nothing
        /// pending and clears them.
        /// </summary>
        public void SetNewMark_Game()
        {
            int count = DataManager.inst.ListGameFriend.Count;
            for (int i = 0; i < count; i++)
            {
                cFriendData cFriendData = DataManager.inst.ListGameFriend[i];
                if (!DateUtility.IsSameDay(cFriendData.PointSendDateTime, DateTime.Now))
                {
                    return;
                }
            }
            this._tmPointAllSendBadge.gameObject.Hide();
            this._tmBadge[0].gameObject.Hide();
            DataManager.inst.SetNewMark_Friend(eNewMark_Friend.Game, false);
        }

        /// <summary>
        /// Binds a scroll view to a list count and a row callback. The scroll calls the callback
        /// with a row index when it shows a pooled row, and the callback passes that index and the
        /// type on to the row's own SetUp.
        /// </summary>
        private void SetUp(eFriendType friendType_, bool IsRecommend_)
        {
            if (friendType_ == eFriendType.Game)
            {
                int count = DataManager.inst.ListGameFriend.Count;
                UIEntry_FriendOne entry = AssetManager.inst.GetEntry<UIEntry_FriendOne>();
                this._ReuseScroll[0].SetUp(entry.gameObject, count, delegate (RectTransform rect, int index)
                {
                    // friendType_ is captured, so Game rows are told which tab they belong to.
                    rect.GetComponent<UIEntry_FriendOne>().SetUp(index, friendType_);
                });
                this._GameUI.txtFriendValue.text = count.ToString();
                this._GameUI.txtMaxFriendValue.text = 50.ToString() + TableManager.inst.GetTxtMessage(20207);
            }
            else if (friendType_ == eFriendType.Accept)
            {
                int count2 = DataManager.inst.ListAcceptStandby.Count;
                UIEntry_FriendInvite entry2 = AssetManager.inst.GetEntry<UIEntry_FriendInvite>();
                this._ReuseScroll[2].SetUp(entry2.GameObject, count2, delegate (RectTransform rect, int index)
                {
                    rect.GetComponent<UIEntry_FriendInvite>().SetUp(index, eFriendMaskType.WaitAccept);
                });
                this._AcceptUI.txtWaitAcceptValue.text = count2.ToString();
                this._AcceptUI.txtMaxWaitAcceptVAlue.text = 30.ToString() + TableManager.inst.GetTxtMessage(20207);
                // The recommendation list is rebuilt only when IsRecommend_ is true, which happens
                // after a recommend or search reply; it reuses the invite prefab under the
                // Recommend mask.
                if (IsRecommend_)
                {
                    count2 = DataManager.inst.ListRecommend.Count;
                    this._ReuseScroll[3].SetUp(entry2.GameObject, count2, delegate (RectTransform rect, int index)
                    {
                        rect.GetComponent<UIEntry_FriendInvite>().SetUp(index, eFriendMaskType.Recommend);
                    });
                }
            }
        }

        /// <summary>
        /// The panel shown is chosen by _CurFriendType, so callers set that field before calling.
        /// </summary>
        private void PanelShow(eFriendType friendType_)
        {
            for (int i = 0; i < this._tmPanel.Length; i++)
            {
                if (i == (int)this._CurFriendType)
                {
                    this._tmPanel[i].gameObject.Show();
                }
                else
                {
                    this._tmPanel[i].gameObject.Hide();
                }
            }
        }

        /// <summary>
        /// Badge state comes from DataManager's stored flags, with indices 0 and 1 cast to
        /// eNewMark_Friend. The send-all badge then copies the game tab badge's active state, which
        /// is why that step runs after the loop.
        /// </summary>
        private void SetNewMark()
        {
            for (int i = 0; i < 2; i++)
            {
                if (DataManager.inst.GetNewMark_Friend((eNewMark_Friend)i))
                {
                    this._tmBadge[i].gameObject.Show();
                }
                else
                {
                    this._tmBadge[i].gameObject.Hide();
                }
            }
            if (this._tmBadge[0].gameObject.activeSelf)
            {
                this._tmPointAllSendBadge.gameObject.Show();
            }
            else
            {
                this._tmPointAllSendBadge.gameObject.Hide();
            }
        }

        /// <summary>
        /// An empty box fails silently, and searching for one's own nickname fails with popup
        /// 20812. string.Equals here is an exact, case-sensitive ordinal match.
        /// </summary>
        private bool FriendSearchCheck()
        {
            if (string.IsNullOrEmpty(this._AcceptUI.inputNameSerach.text))
            {
                return false;
            }
            if (string.Equals(this._AcceptUI.inputNameSerach.text, DataManager.inst.NickName))
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20812), null, null, null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Succeeds as soon as one friend has not been sent points today. If none qualify,
        /// including when the list is empty, popup 20583 is shown and no send-all starts.
        /// </summary>
        private bool FriendShipPointCheck()
        {
            int count = DataManager.inst.ListGameFriend.Count;
            for (int i = 0; i < count; i++)
            {
                cFriendData cFriendData = DataManager.inst.ListGameFriend[i];
                if (!DateUtility.IsSameDay(cFriendData.PointSendDateTime, DateTime.Now))
                {
                    return true;
                }
            }
            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20583), null, null, null);
            return false;
        }

        /// <summary>
        /// At 500 or more points it returns false and shows a confirm popup instead. If that
        /// popup's callback runs, it starts the send loop itself from index 0 and marks the cap
        /// prompt as already shown. Below 500 it returns true and the caller starts the loop.
        /// </summary>
        private bool MaxFriendShipPointCheck()
        {
            if (DataManager.inst.CurFriendShipPoint >= 500)
            {
                string txtMessage = TableManager.inst.GetTxtMessage(20872);
                string txtMessage2 = TableManager.inst.GetTxtMessage(20873);
                string txtMessage3 = TableManager.inst.GetTxtMessage(12095);
                string txtMessage4 = TableManager.inst.GetTxtMessage(20874);
                UIManager.inst.CanvasLobby.ShowTwoButtonPopup(txtMessage2, txtMessage, txtMessage3, null, txtMessage4, delegate
                {
                    this._IsPointAllSend = true;
                    this._CurPointIndex = 0;
                    this.SendPkt_FriendShipPoint(this._CurPointIndex);
                    string txtMessage5 = TableManager.inst.GetTxtMessage(20539);
                    string txtMessage6 = TableManager.inst.GetTxtMessage(12095);
                    // The progress popup's close callback ends the run at the next step.
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(txtMessage5, null, txtMessage6, delegate ()
                    {
                        this._IsPointAllSend = false;
                    });
                    this._IsMaxPointPopup = true;
                });
                return false;
            }
            return true;
        }

        public void OnValueChanged_TabBtn(bool isCheck_, eFriendType friendType_)
        {
            // A toggle group also raises a false event for the tab being turned off; only the
            // newly checked tab is handled.
            if (!isCheck_)
            {
                return;
            }
            if (this._CurFriendType != friendType_)
            {
                this._CurFriendType = friendType_;
                // The Accept panel is not shown here; RecvPkt_FriendRecommendList shows it once
                // fresh recommendations arrive, so the old panel stays visible during the request.
                if (this._CurFriendType == eFriendType.Accept)
                {
                    if (!NetworkManager.inst.IsSendingPacket)
                    {
                        this.SendPkt_FriendRecommendList();
                    }
                }
                else
                {
                    this.PanelShow(friendType_);
                }
            }
        }

        /// <summary>
        /// Each click flips between FriendNameSort and FriendNameReverse, rebuilds the Game list
        /// and switches the arrow image's rotation; the first click uses FriendNameSort.
        /// ListGameFriend is sorted in place, so any stored index into it refers to the new order
        /// afterward.
        /// </summary>
        public void OnClick_BtnName()
        {
            if (!this._IsNameSort)
            {
                DataManager.inst.ListGameFriend.Sort(new Comparison<cFriendData>(DataManager.inst.FriendNameSort));
                this.SetUp(eFriendType.Game, false);
                this._GameUI.imgName.transform.localRotation = new Quaternion(180f, 0f, 0f, 0f);
                this._IsNameSort = true;
            }
            else
            {
                DataManager.inst.ListGameFriend.Sort(new Comparison<cFriendData>(DataManager.inst.FriendNameReverse));
                this.SetUp(eFriendType.Game, false);
                this._GameUI.imgName.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
                this._IsNameSort = false;
            }
        }

        /// <summary>
        /// Works like the name sort but with the login comparers. The two flags are separate, so
        /// each button keeps its own direction.
        /// </summary>
        public void OnClick_BtnConnect()
        {
            if (!this._IsConnectSort)
            {
                DataManager.inst.ListGameFriend.Sort(new Comparison<cFriendData>(DataManager.inst.FriendConnectSort));
                this.SetUp(eFriendType.Game, false);
                this._GameUI.imgConnect.transform.localRotation = new Quaternion(180f, 0f, 0f, 0f);
                this._IsConnectSort = true;
            }
            else
            {
                DataManager.inst.ListGameFriend.Sort(new Comparison<cFriendData>(DataManager.inst.FriendConnectReverse));
                this.SetUp(eFriendType.Game, false);
                this._GameUI.imgConnect.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
                this._IsConnectSort = false;
            }
        }

        /// <summary>
        /// Ignored while another packet is in flight. Because of the &amp;&amp;, the 500-point
        /// check and its popup run only if some friend still needs points. On success the loop
        /// starts at index 0 and the progress popup opens at once; closing it stops the loop.
        /// </summary>
        public void OnClick_BtnAllSend()
        {
            if (!NetworkManager.inst.IsSendingPacket)
            {
                this._IsMaxPointPopup = false;
                if (this.FriendShipPointCheck() && this.MaxFriendShipPointCheck())
                {
                    this._IsPointAllSend = true;
                    this._CurPointIndex = 0;
                    this.SendPkt_FriendShipPoint(this._CurPointIndex);
                    string txtMessage = TableManager.inst.GetTxtMessage(20539);
                    string txtMessage2 = TableManager.inst.GetTxtMessage(12095);
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(txtMessage, null, txtMessage2, delegate ()
                    {
                        this._IsPointAllSend = false;
                    });
                }
            }
        }

        public void OnClick_BtnSerach()
        {
            // Needs an idle network and a non-empty name that differs from the player's own.
            if (!NetworkManager.inst.IsSendingPacket && this.FriendSearchCheck())
            {
                this.SendPkt_FriendSearch();
            }
        }

        public void OnClick_BtnRefresh()
        {
            // Asks for recommendations again; the reply rebuilds both Accept lists.
            if (!NetworkManager.inst.IsSendingPacket)
            {
                this.SendPkt_FriendRecommendList();
            }
        }

        private void OnClick_BtnHelpMain(eFriendType friendType_)
        {
            // Game maps to help entry 4200 and Accept to 4100, and any other type leaves 0; the
            // value goes to the HelpMain panel together with true.
            int entryPoint = 0;
            switch (friendType_)
            {
                case eFriendType.Game:
                    entryPoint = 4200;
                    break;
                case eFriendType.Accept:
                    entryPoint = 4100;
                    break;
            }
            UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, new object[]
            {
            entryPoint,
            true
            });
        }

        private void OnInputNameEndEdit(string value)
        {
            // Matches of Util.emojiRegex are replaced and the result is written back to the box,
            // so SendPkt_FriendSearch sends the filtered text.
            value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
            this._AcceptUI.inputNameSerach.text = value;
        }

        /// <summary>
        /// One step of the send-all chain. Callers always pass _CurPointIndex, and the skip branch
        /// advances that field before it recurses, so the parameter and the field stay equal.
        /// Trace: friend A was sent today and B and C were not. Index 0 is skipped, 1 is sent, the
        /// reply moves to 2, 2 is sent, and the reply moves to 3, which equals the count, so the
        /// finished popup 20540 appears.
        /// </summary>
        private void SendPkt_FriendShipPoint(int CurIndex_)
        {
            // The progress popup was closed, so the run stops here and touch input is allowed
            // again.
            if (!this._IsPointAllSend)
            {
                UIManager.inst.CanvasLobby.PopupWaiting.SetIsAllowTouch(true);
                return;
            }
            int count = DataManager.inst.ListGameFriend.Count;
            if (CurIndex_ < count)
            {
                cFriendData cFriendData = DataManager.inst.ListGameFriend[CurIndex_];
                if (!DateUtility.IsSameDay(cFriendData.PointSendDateTime, DateTime.Now))
                {
                    PKTFriendGiftPoints pktfriendGiftPoints = new PKTFriendGiftPoints();
                    pktfriendGiftPoints.AccountSN = DataManager.inst.AccountSN;
                    pktfriendGiftPoints.AuthKey = DataManager.inst.AuthKey;
                    pktfriendGiftPoints.FriendAccountSN = cFriendData.FRIEND_SUMMARY_DATA.AccountSN;
                    // Touch is blocked on the waiting popup until the reply carries the chain on.
                    UIManager.inst.CanvasLobby.PopupWaiting.SetIsAllowTouch(false);
                    NetworkManager.inst.SendPacket(pktfriendGiftPoints, new Action<Packet.Base.IPacket>(this.RecvPkt_FriendShipPoint));
                }
                else
                {
                    // Already sent today, so this friend is skipped without a server call; the
                    // recursion goes as deep as the run of consecutive already-sent friends.
                    this._CurPointIndex++;
                    this.SendPkt_FriendShipPoint(this._CurPointIndex);
                }
            }
            else
            {
                // Past the end of the list: the run is finished and touch is allowed again.
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20540), null, null, null);
                UIManager.inst.CanvasLobby.PopupWaiting.SetIsAllowTouch(true);
            }
        }

        private void RecvPkt_FriendShipPoint(Packet.Base.IPacket pkt_)
        {
            // Handles each gift reply and carries the chain on to the next friend.
            PKTFriendGiftPointsResult pktfriendGiftPointsResult = (PKTFriendGiftPointsResult)pkt_;
            switch (pktfriendGiftPointsResult.ResultCode)
            {
                case PKTFriendGiftPointsResult.eResultCode.SUCCEED:
                    {
                        DataManager.inst.SetMissionData(pktfriendGiftPointsResult.MissionDataList);
                        GameManager.inst.UpdateFriendShipPoint(pktfriendGiftPointsResult.FriendshipPoint);
                        // The date goes to the friend at _CurPointIndex, so the list has to keep
                        // its order and contents between the send and the reply.
                        DataManager.inst.ListGameFriend[this._CurPointIndex].PointSendDateTime = pktfriendGiftPointsResult.GiftDateTime;
                        // Only pooled rows on screen exist; if this friend's row is scrolled out
                        // of view, no row matches and none is redrawn here.
                        List<RectTransform> objectPoolList = this._ReuseScroll[0].ObjectPoolList;
                        int i = 0;
                        while (i < objectPoolList.Count)
                        {
                            UIEntry_FriendOne component = objectPoolList[i].GetComponent<UIEntry_FriendOne>();
                            if (component.CurIndex == this._CurPointIndex)
                            {
                                component.Apply();
                                break;
                            }
                            i++;
                        }
                        // This can clear the badges once the last waiting friend has been sent
                        // points.
                        this.SetNewMark_Game();
                        bool flag = false;
                        // When CurFriendShipPoint is 500 or more after this reply and no cap
                        // prompt has been shown in this run, the progress popup is hidden and the
                        // player is asked. flag stays true, so the chain pauses until the
                        // callback, which moves to the next index and reopens the progress popup.
                        if (!this._IsMaxPointPopup && DataManager.inst.CurFriendShipPoint >= 500)
                        {
                            UIManager.inst.CanvasLobby.HideOneButtonPopup();
                            string txtMessage = TableManager.inst.GetTxtMessage(20872);
                            string txtMessage2 = TableManager.inst.GetTxtMessage(20873);
                            string txtMessage3 = TableManager.inst.GetTxtMessage(12095);
                            string txtMessage4 = TableManager.inst.GetTxtMessage(20874);
                            UIManager.inst.CanvasLobby.ShowTwoButtonPopup(txtMessage2, txtMessage, txtMessage3, null, txtMessage4, delegate ()
                            {
                                this._IsPointAllSend = true;
                                this._IsMaxPointPopup = true;
                                this._CurPointIndex++;
                                this.SendPkt_FriendShipPoint(this._CurPointIndex);
                                string txtMessage5 = TableManager.inst.GetTxtMessage(20539);
                                string txtMessage6 = TableManager.inst.GetTxtMessage(12095);
                                UIManager.inst.CanvasLobby.ShowOneButtonPopup(txtMessage5, null, txtMessage6, delegate ()
                                {
                                    this._IsPointAllSend = false;
                                });
                            });
                            flag = true;
                        }
                        if (!flag)
                        {
                            this._CurPointIndex++;
                            this.SendPkt_FriendShipPoint(this._CurPointIndex);
                        }
                        break;
                    }
                // Targets under sanction, expulsion or terminated membership are skipped, and the
                // chain goes on with the next friend.
                case PKTFriendGiftPointsResult.eResultCode.TARGET_SANCTIONS:
                case PKTFriendGiftPointsResult.eResultCode.TARGET_PERMANENT_EXPULSION:
                case PKTFriendGiftPointsResult.eResultCode.TARGET_TERMINATE_MEMBERSHIP:
                    this._CurPointIndex++;
                    this.SendPkt_FriendShipPoint(this._CurPointIndex);
                    break;
                default:
                    // Any other result shows the error popup, and the chain does not advance.
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktfriendGiftPointsResult, pktfriendGiftPointsResult.ResultCode, null, null, null);
                    break;
            }
        }

        private void SendPkt_FriendSearch()
        {
            // Sends the current text of the search box.
            PKTFriendFindByNickname pktfriendFindByNickname = new PKTFriendFindByNickname();
            pktfriendFindByNickname.AccountSN = DataManager.inst.AccountSN;
            pktfriendFindByNickname.AuthKey = DataManager.inst.AuthKey;
            pktfriendFindByNickname.Nickname = this._AcceptUI.inputNameSerach.text;
            NetworkManager.inst.SendPacket(pktfriendFindByNickname, new Action<Packet.Base.IPacket>(this.RecvPkt_FriendSearch));
        }

        private void RecvPkt_FriendSearch(Packet.Base.IPacket pkt_)
        {
            PKTFriendFindByNicknameResult pktfriendFindByNicknameResult = (PKTFriendFindByNicknameResult)pkt_;
            PKTFriendFindByNicknameResult.eResultCode resultCode = pktfriendFindByNicknameResult.ResultCode;
            if (resultCode != PKTFriendFindByNicknameResult.eResultCode.SUCCEED)
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktfriendFindByNicknameResult, pktfriendFindByNicknameResult.ResultCode, null, null, null);
            }
            else
            {
                // The found summary is stored through InitRecommendSelect and the Accept lists are
                // rebuilt. The panel is not switched, since the search button sits on the Accept
                // panel.
                DataManager.inst.InitRecommendSelect(pktfriendFindByNicknameResult.FriendSummaryData);
                this.SetUp(eFriendType.Accept, true);
            }
        }

        private void SendPkt_FriendRecommendList()
        {
            PKTFriendRecommendList pktfriendRecommendList = new PKTFriendRecommendList();
            pktfriendRecommendList.AccountSN = DataManager.inst.AccountSN;
            pktfriendRecommendList.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(pktfriendRecommendList, new Action<Packet.Base.IPacket>(this.RecvPkt_FriendRecommendList));
        }

        private void RecvPkt_FriendRecommendList(Packet.Base.IPacket pkt_)
        {
            PKTFriendRecommendListResult pktfriendRecommendListResult = (PKTFriendRecommendListResult)pkt_;
            PKTFriendRecommendListResult.eResultCode resultCode = pktfriendRecommendListResult.ResultCode;
            if (resultCode != PKTFriendRecommendListResult.eResultCode.SUCCEED)
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktfriendRecommendListResult, pktfriendRecommendListResult.ResultCode, null, null, null);
            }
            else
            {
                // The received list replaces the recommendations through InitRecommend before both
                // Accept lists are rebuilt.
                DataManager.inst.InitRecommend(pktfriendRecommendListResult.FriendRecommandDataList);
                this.SetUp(eFriendType.Accept, true);
                // The panel comes from _CurFriendType, which the tab handler has already set to
                // Accept.
                this.PanelShow(eFriendType.Accept);
            }
        }

        /// <summary>
        /// Because this is a struct held in a field, Awake assigns its members in place through
        /// _GameUI; copying it into a local first and assigning there would leave the panel's copy
        /// unset.
        /// </summary>
        private struct sGameUI
        {
            public Text txtFriendValue;
            public Text txtMaxFriendValue;
            public Button btnAllSend;
            public Button btnName;
            public Image imgName;
            public Button btnConnect;
            public Image imgConnect;
        }

        /// <summary>
        /// Holds the Accept panel's widgets and is filled in place in Awake in the same way as
        /// sGameUI.
        /// </summary>
        private struct sAcceptUI
        {
            public Text txtWaitAcceptValue;
            public Text txtMaxWaitAcceptVAlue;
            public InputField inputNameSerach;
            public Button btnSerach;
            public Button btnRefresh;
        }
    }
}
