/*
 * Drives the arena lobby panel: the player's own score, ranks, season timer and reward buttons,
 * plus a paged ranking list drawn through a reusable vertical scroll. Each eArenaRank kind has its
 * own cache in _dicEntry, a next start offset in _arrAddRankList and a paging lock in
 * _arrIsAddRankList, and _CurArenaRank picks which one the scroll shows. Init runs InitData,
 * InitView and SetUp in that order. Toggles then redraw a cached list, or send a request when
 * PanelPvpMain has no reply recorded for that kind. MainUpdate asks for the next page at scroll
 * end, and every reply flows through InitArenaList into the cache and the scroll.
 */
using VELDANIA;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPanel_Arena : UIPanel
    {
        /// <summary>
        /// Cut-off for displayed ranks: SetMyRank and SetCompeteRank add one to the server's
        /// zero-based rank and show "-" once the result reaches this value. For example, server
        /// rank 9998 becomes 9999 and shows "-", while 9997 becomes 9998 and shows "9,998".
        /// </summary>
        private static readonly int RANK_EXCEPTION = 9999;
        /// <summary>
        /// A play count equal to this value means the player has not taken part, so the percentage
        /// texts show "(-)" instead of dividing by the player count.
        /// </summary>
        private static readonly int NONE_JOIN_PLAYER = 0;
        /// <summary>
        /// Page size sent as FindCount in every paged list request, and also the cap on how many
        /// previous-season hall-of-fame entries SetArenaListType keeps.
        /// </summary>
        private static readonly int MAX_HOF_PREVIOUS = 50;

        private Text _txtRankListTitle = null;
        private Text _txtMyScoreValue = null;
        private Text _txtMyRankValue = null;
        private Text _txtMyRankpercent = null;
        private Text _txtWinValue = null;
        private Text _txtSuccessiveValue = null;
        private Text _txtCompeteRank = null;
        private Text _txtCompeteValue = null;
        private Text _txtCompetePercent = null;
        private Text _txtArenaNotice = null;
        private Slider _sldArenaNotice = null;
        private Image _imgArenaRankIcon = null;
        private Image _imgArenaPlayIcon = null;
        private Button _btnBattleReady = null;

        /// <summary>
        /// The reward arrays are indexed by casting eArenaReward values, so their slots line up
        /// with the enum order used in Awake.
        /// </summary>
        private Button[] _arrBtnReward = new Button[(int)eArenaReward.Max];
        private Transform[] _arrTmRewardBadge = new Transform[(int)eArenaReward.Max];

        /// <summary>
        /// Sub-tabs under the rank list: the high-rank pair switches between battle and play
        /// rankings, and the HOF pair switches between previous and current hall of fame.
        /// </summary>
        private Toggle[] _tgHighRank = new Toggle[(int)eArenaHighRank.Max];
        private Toggle[] _tgHOFSub = new Toggle[(int)eArenaHOFSubType.Max];
        /// <summary>
        /// Main tabs indexed by eArenaMainType; Awake wires each one to its own OnValueChanged
        /// handler.
        /// </summary>
        private Toggle[] _tgRank = new Toggle[(int)eArenaMainType.Max];

        /// <summary>
        /// False while InitView switches toggles on in code. OnValueChanged_TglHighRank ignores a
        /// deselect event only while this is false.
        /// </summary>
        private bool _isInitView = false;
        /// <summary>
        /// Total player count from the last SetMyInfo call. GetRankIndex and GetJoinIndex divide by
        /// it, so reward lookups depend on SetMyInfo having run first.
        /// </summary>
        private long _PlayerCount;
        /// <summary>
        /// Last chosen battle/play sub-tab, remembered so OnValueChanged_TglHighRank can restore it
        /// when the main Rank tab is chosen again.
        /// </summary>
        private eArenaHighRank _CurHighRank;
        /// <summary>
        /// Last chosen hall-of-fame sub-tab, used by OnValueChanged_TglHonor to decide which HOF
        /// list to reopen.
        /// </summary>
        private eArenaHOFSubType _CurHOFSub;
        /// <summary>
        /// Kind of list the scroll currently shows. It selects the paging slot in MainUpdate and
        /// the FindStartRank of every paged request.
        /// </summary>
        private eArenaRank _CurArenaRank;

        //스크롤
        private int[] _arrAddRankList = new int[(int)eArenaRank.Max];
        /// <summary>
        /// Paging lock per kind. True stops MainUpdate from sending another page request for that
        /// kind. It is set while a request is pending, after an empty page, or always after a
        /// HOFPrevious page, and it is cleared only by InitData or a non-empty page.
        /// </summary>
        private bool[] _arrIsAddRankList = new bool[(int)eArenaRank.Max];
        /// <summary>
        /// Mirror of whether each reward can still be claimed. SetNewMark and SetObscuredPrefs read
        /// both slots together.
        /// </summary>
        private bool[] _arrIsReward = new bool[(int)eArenaReward.Max];
        private VerticalReuseScroll _ReuseScroll = null;

        /// <summary>
        /// One entry list per kind, created for every eArenaRank value in Awake, so the indexer
        /// lookups elsewhere always find a key. Replies append here, and the scroll callback reads
        /// from here by index.
        /// </summary>
        private Dictionary<eArenaRank, Packet.Data.ArenaOpponentSummaryDataList> _dicEntry =
            new Dictionary<eArenaRank, Packet.Data.ArenaOpponentSummaryDataList>();
        private List<UIEntry_ArenaRank> _listEntry = new List<UIEntry_ArenaRank>();

        //명예의 전당 숫자 50개 지정
        #region

        private void SendPkt_ArenaBattleRankList()
        {
            // Paged request: FindStartRank is the number of entries already cached for the current
            // kind, so a first request asks from offset 0 and the next one starts where the cache
            // ends.
            Packet.PKTArenaBattleRankList pkt_ = new Packet.PKTArenaBattleRankList();
            pkt_.AccountSN = DataManager.inst.AccountSN;
            pkt_.AuthKey = DataManager.inst.AuthKey;
            pkt_.FindStartRank = _arrAddRankList[(int)_CurArenaRank];
            pkt_.FindCount = MAX_HOF_PREVIOUS;
            // The locally stored list time goes out with the request. The reply's time is compared
            // against it in RecvPkt_ArenaBattleRankList.
            pkt_.TopRankerListUpdateDateTime = DataManager.inst.GetArenaRankUpdateTime(eArenaRank.BattleRank);

            NetworkManager.inst.SendPacket(pkt_, RecvPkt_ArenaBattleRankList);
        }

        private void RecvPkt_ArenaBattleRankList(Packet.Base.IPacket pkt_)
        {
            Packet.PKTArenaBattleRankListResult pktRecv_ = (Packet.PKTArenaBattleRankListResult)pkt_;
            Packet.PKTArenaBattleRankListResult.eResultCode resultCode_ = pktRecv_.ResultCode;
            // On failure only a popup is shown. The paging lock that MainUpdate set stays true, so
            // reaching the scroll end does not retry this kind until InitData clears it.
            if (resultCode_ != Packet.PKTArenaBattleRankListResult.eResultCode.SUCCEED)
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                return;
            }

            // A differing list time means the cached pages belong to an older ranking. Clearing
            // the cache also resets the start offset to 0, so InitArenaList treats this page as a
            // fresh list and rebuilds the scroll instead of appending.
            if (false == Util.IsSameTime(DataManager.inst.GetArenaRankUpdateTime(eArenaRank.BattleRank), pktRecv_.TopRankerListUpdateDateTime))
            {
                ClearArenaRankList(eArenaRank.BattleRank);
            }

            // The new time is stored before the list is built, so the next page request sends the
            // time this reply carried.
            DataManager.inst.SetArenaRankUpdateTime(eArenaRank.BattleRank, pktRecv_.TopRankerListUpdateDateTime);
            // Passing true makes InitArenaList append the page to the cache. Whether the scroll
            // appends or rebuilds depends on how many entries were cached before this page.
            InitArenaList(pktRecv_.ArenaOpponentSummaryDataList, eArenaRank.BattleRank, true);
        }

        private void SendPkt_ArenaPlayRankList()
        {
            Packet.PKTArenaPlayRankList pkt_ = new Packet.PKTArenaPlayRankList();
            pkt_.AccountSN = DataManager.inst.AccountSN;
            pkt_.AuthKey = DataManager.inst.AuthKey;
            pkt_.FindStartRank = _arrAddRankList[(int)_CurArenaRank];
            pkt_.FindCount = MAX_HOF_PREVIOUS;
            pkt_.TopRankerListUpdateDateTime = DataManager.inst.GetArenaRankUpdateTime(eArenaRank.PlayRank);

            NetworkManager.inst.SendPacket(pkt_, RecvPkt_ArenaPlayRankList);
        }

        private void RecvPkt_ArenaPlayRankList(Packet.Base.IPacket pkt_)
        {
            Packet.PKTArenaPlayRankListResult pktRecv_ = (Packet.PKTArenaPlayRankListResult)pkt_;
            switch (pktRecv_.ResultCode)
            {
                case Packet.PKTArenaPlayRankListResult.eResultCode.SUCCEED:
                    {
                        if (false == Util.IsSameTime(DataManager.inst.GetArenaRankUpdateTime(eArenaRank.PlayRank), pktRecv_.TopRankerListUpdateDateTime))
                        {
                            ClearArenaRankList(eArenaRank.PlayRank);
                        }

                        DataManager.inst.SetArenaRankUpdateTime(eArenaRank.PlayRank, pktRecv_.TopRankerListUpdateDateTime);
                        InitArenaList(pktRecv_.ArenaOpponentSummaryDataList, eArenaRank.PlayRank, true);
                        break;
                    }
                // No season data: the received list, which may be empty, is still shown so the tab
                // switches over. The stored list time is left unchanged, and a popup explains the
                // result code.
                case Packet.PKTArenaPlayRankListResult.eResultCode.CANNOT_FIND_SEASON_DATA:
                    {
                        InitArenaList(pktRecv_.ArenaOpponentSummaryDataList, eArenaRank.PlayRank, true);
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                        break;
                    }
                default:
                    {
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                        break;
                    }
            }
        }

        /// <summary>
        /// The friend list has no start offset or count and is fetched in a single request.
        /// MainUpdate has no case for FriendRank, so it is never paged.
        /// </summary>
        private void SendPkt_ArenaFriendRankList()
        {
            Packet.PKTArenaFriendRankList pkt_ = new Packet.PKTArenaFriendRankList();
            pkt_.AccountSN = DataManager.inst.AccountSN;
            pkt_.AuthKey = DataManager.inst.AuthKey;

            NetworkManager.inst.SendPacket(pkt_, RecvPkt_ArenaFriendRankList);
        }

        private void RecvPkt_ArenaFriendRankList(Packet.Base.IPacket pkt_)
        {
            Packet.PKTArenaFriendRankListResult pktRecv_ = (Packet.PKTArenaFriendRankListResult)pkt_;
            switch (pktRecv_.ResultCode)
            {
                case Packet.PKTArenaFriendRankListResult.eResultCode.SUCCEED:
                    {
                        InitArenaList(pktRecv_.ArenaOpponentSummaryDataList, eArenaRank.FriendRank, true);
                        break;
                    }
                case Packet.PKTArenaFriendRankListResult.eResultCode.EMPTY_FRIEND_LIST:
                    {
                        InitArenaList(pktRecv_.ArenaOpponentSummaryDataList, eArenaRank.FriendRank, true);
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                        break;
                    }
                default:
                    {
                        // On other errors the cached friend list is redrawn with false, so nothing
                        // is appended and the scroll is rebuilt from the cache.
                        InitArenaList(_dicEntry[eArenaRank.FriendRank], eArenaRank.FriendRank, false);
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                        break;
                    }
            }
        }

        private void SendPkt_ArenaHOFPreviousRankList()
        {
            Packet.PKTArenaHOFPreviousSeasonList pkt_ = new Packet.PKTArenaHOFPreviousSeasonList();
            pkt_.AccountSN = DataManager.inst.AccountSN;
            pkt_.AuthKey = DataManager.inst.AuthKey;
            pkt_.FindStartRank = _arrAddRankList[(int)_CurArenaRank];
            pkt_.FindCount = MAX_HOF_PREVIOUS;
            // Unlike the live rankings, the previous-season list is versioned by its calculation
            // time rather than a top-ranker update time.
            pkt_.CalculateDateTime = DataManager.inst.GetArenaRankUpdateTime(eArenaRank.HOFPrevious);

            NetworkManager.inst.SendPacket(pkt_, RecvPkt_ArenaHOFPreviousRankList);
        }

        private void RecvPkt_ArenaHOFPreviousRankList(Packet.Base.IPacket pkt_)
        {
            Packet.PKTArenaHOFPreviousSeasonListResult pktRecv_ = (Packet.PKTArenaHOFPreviousSeasonListResult)pkt_;
            switch (pktRecv_.ResultCode)
            {
                case Packet.PKTArenaHOFPreviousSeasonListResult.eResultCode.SUCCEED:
                    {
                        if (false == Util.IsSameTime(DataManager.inst.GetArenaRankUpdateTime(eArenaRank.HOFPrevious), pktRecv_.CalculateDateTime))
                        {
                            ClearArenaRankList(eArenaRank.HOFPrevious);
                        }

                        // Once the cache holds MAX_HOF_PREVIOUS entries, a successful reply is
                        // dropped entirely. The stored time is not updated and the scroll is not
                        // redrawn.
                        if (_dicEntry[eArenaRank.HOFPrevious].Count < MAX_HOF_PREVIOUS)
                        {
                            DataManager.inst.SetArenaRankUpdateTime(eArenaRank.HOFPrevious, pktRecv_.CalculateDateTime);
                            InitArenaList(pktRecv_.HighRankerList, eArenaRank.HOFPrevious, true);
                        }
                        break;
                    }
                case Packet.PKTArenaHOFPreviousSeasonListResult.eResultCode.CANNOT_FIND_SEASON_DATA:
                // Both missing-data codes still show whatever HighRankerList arrived, then show
                // the popup.
                case Packet.PKTArenaHOFPreviousSeasonListResult.eResultCode.CANNOT_FIND_PREV_SEASON_HIGH_RANKER_LIST:
                    {
                        InitArenaList(pktRecv_.HighRankerList, eArenaRank.HOFPrevious, true);
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                        break;
                    }
                default:
                    {
                        InitArenaList(_dicEntry[eArenaRank.HOFPrevious], eArenaRank.HOFPrevious, false);
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                        break;
                    }
            }
        }

        private void SendPkt_ArenaHOFRankList()
        {
            // The current hall-of-fame request sends no version time, so its replies never clear
            // the cache and only append.
            Packet.PKTArenaHOF pkt_ = new Packet.PKTArenaHOF();
            pkt_.AccountSN = DataManager.inst.AccountSN;
            pkt_.AuthKey = DataManager.inst.AuthKey;
            pkt_.FindStartRank = _arrAddRankList[(int)_CurArenaRank];
            pkt_.FindCount = MAX_HOF_PREVIOUS;

            NetworkManager.inst.SendPacket(pkt_, RecvPkt_ArenaHOFRankList);
        }

        private void RecvPkt_ArenaHOFRankList(Packet.Base.IPacket pkt_)
        {
            Packet.PKTArenaHOFResult pktRecv_ = (Packet.PKTArenaHOFResult)pkt_;
            switch (pktRecv_.ResultCode)
            {
                case Packet.PKTArenaHOFResult.eResultCode.SUCCEED:
                    {
                        InitArenaList(pktRecv_.ArenaOpponentSummaryDataList, eArenaRank.HOFRank, true);
                        break;
                    }
                // An empty hall of fame still goes through InitArenaList, so the view switches to
                // the HOF layout and records the reply in PanelPvpMain before the popup appears.
                case Packet.PKTArenaHOFResult.eResultCode.EMPTY_HOF:
                    {
                        InitArenaList(pktRecv_.ArenaOpponentSummaryDataList, eArenaRank.HOFRank, true);
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                        break;
                    }
                default:
                    {
                        InitArenaList(_dicEntry[eArenaRank.HOFRank], eArenaRank.HOFRank, false);
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                        break;
                    }
            }
        }

        /// <summary>
        /// Reward claims carry only the account credentials. The reward itself arrives as mail in
        /// the reply.
        /// </summary>
        private void SendPkt_ArenaBattleReward()
        {
            Packet.PKTArenaBattleReward pkt_ = new Packet.PKTArenaBattleReward();
            pkt_.AccountSN = DataManager.inst.AccountSN;
            pkt_.AuthKey = DataManager.inst.AuthKey;

            NetworkManager.inst.SendPacket(pkt_, RecvPkt_ArenaBattleReward);
        }

        private void RecvPkt_ArenaBattleReward(Packet.Base.IPacket pkt_)
        {
            Packet.PKTArenaBattleRewardResult pktRecv_ = (Packet.PKTArenaBattleRewardResult)pkt_;
            Packet.PKTArenaBattleRewardResult.eResultCode resultCode_ = pktRecv_.ResultCode;
            if (resultCode_ != Packet.PKTArenaBattleRewardResult.eResultCode.SUCCEED)
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                return;
            }

            // After a successful claim the button is disabled and the badge hidden. This also
            // refreshes the new marks and saved prefs through SetBattleReward.
            SetBattleReward(false);
            // The returned mail list is handed to DataManager so the claimed rewards appear in the
            // mailbox.
            DataManager.inst.InitMailDataList(true, pktRecv_.MailDataList, true);

            //점수가 있는 경우
            int rankRewardIndex_ = GetRankIndex(pktRecv_.prevSeasonBattleRanking);
            // GetRankIndex falls back to the table's GetMaxCount when no row matches, so the
            // confirmation popup opens whenever a row matches or that count is positive.
            if (0 < rankRewardIndex_)
            {
                UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.RewardConfirm, eRewardConfirmType.Arena, eArenaReward.Battle, rankRewardIndex_);
            }
        }

        private void SendPkt_ArenaPlayReward()
        {
            Packet.PKTArenaPlayReward pkt_ = new Packet.PKTArenaPlayReward();
            pkt_.AccountSN = DataManager.inst.AccountSN;
            pkt_.AuthKey = DataManager.inst.AuthKey;

            NetworkManager.inst.SendPacket(pkt_, RecvPkt_ArenaPlayReward);
        }

        private void RecvPkt_ArenaPlayReward(Packet.Base.IPacket pkt_)
        {
            Packet.PKTArenaPlayRewardResult pktRecv_ = (Packet.PKTArenaPlayRewardResult)pkt_;
            Packet.PKTArenaPlayRewardResult.eResultCode resultCode_ = pktRecv_.ResultCode;
            if (resultCode_ != Packet.PKTArenaPlayRewardResult.eResultCode.SUCCEED)
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv_, pktRecv_.ResultCode, null, null, null);
                return;
            }

            // Mirrors the battle reward path for the play (participation) reward, using
            // GetJoinIndex and the join reward table.
            SetPlayReward(false);
            DataManager.inst.InitMailDataList(true, pktRecv_.MailDataList, true);

            //플레이 점수가 있는 경우
            int joinRewardIndex_ = GetJoinIndex(pktRecv_.prevSeasonPlayRanking);
            if (0 < joinRewardIndex_)
            {
                UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.RewardConfirm, eRewardConfirmType.Arena, eArenaReward.Play, joinRewardIndex_);
            }
        }
        #endregion

        protected override void Awake()
        {
            // All UI references come from fixed child paths under this panel. Renaming a child in
            // the prefab breaks the matching Find here.
            base.Awake();
            _ReuseScroll = Find<VerticalReuseScroll>("Panel_RankList/Mask_RankList");
            _txtRankListTitle = Find<UnityEngine.UI.Text>("Panel_RankList/Group_Battle/Text_Notice");

            _txtMyScoreValue = Find<UnityEngine.UI.Text>("Panel_MyInfo/Text_MyScoreValue");
            _txtMyRankValue = Find<UnityEngine.UI.Text>("Panel_MyInfo/Group_Rank/Text_MyRankValue");
            _txtMyRankpercent = Find<UnityEngine.UI.Text>("Panel_MyInfo/Group_Rank/Text_MyRankAll");
            _txtWinValue = Find<UnityEngine.UI.Text>("Panel_MyInfo/Text_WinValue");
            _txtSuccessiveValue = Find<UnityEngine.UI.Text>("Panel_MyInfo/Text_SuccessiveValue");
            _txtCompeteRank = Find<UnityEngine.UI.Text>("Panel_MyInfo/Group_Ranking/Text_MyRankValue");
            _txtCompeteValue = Find<UnityEngine.UI.Text>("Panel_MyInfo/Text_CompeteValue");
            _txtCompetePercent = Find<UnityEngine.UI.Text>("Panel_MyInfo/Group_Ranking/Text_MyRankAll");
            _txtArenaNotice = Find<UnityEngine.UI.Text>("Panel_MyInfo/Slider_ArenaNotice/Text_ArenaNotice");
            _sldArenaNotice = Find<UnityEngine.UI.Slider>("Panel_MyInfo/Slider_ArenaNotice");
            _imgArenaRankIcon = Find<UnityEngine.UI.Image>("Panel_MyInfo/Group_Rank/Image_RankIcon");
            _imgArenaPlayIcon = Find<UnityEngine.UI.Image>("Panel_MyInfo/Group_Ranking/Image_RankingIcon");
            _btnBattleReady = Find<UnityEngine.UI.Button>("Button_Ready");

            _arrBtnReward[(int)eArenaReward.Battle] = Find<UnityEngine.UI.Button>("Panel_MyInfo/Button_WinReward");
            _arrBtnReward[(int)eArenaReward.Play] = Find<UnityEngine.UI.Button>("Panel_MyInfo/Button_CompeteReward");
            _arrTmRewardBadge[(int)eArenaReward.Battle] = Find("Panel_MyInfo/Button_WinReward/Image_New");
            _arrTmRewardBadge[(int)eArenaReward.Play] = Find("Panel_MyInfo/Button_CompeteReward/Image_New");

            _tgHighRank[(int)eArenaHighRank.Battle] = Find<UnityEngine.UI.Toggle>("Panel_RankList/Group_Battle/Button_Rank");
            // Each toggle forwards its new state to a handler. The handlers, not the toggle group,
            // decide whether a list is redrawn or requested.
            _tgHighRank[(int)eArenaHighRank.Battle].AddEvent((bool isCheck_) => { OnValueChanged_TglBattleRank(isCheck_); });
            _tgHighRank[(int)eArenaHighRank.Play] = Find<UnityEngine.UI.Toggle>("Panel_RankList/Group_Battle/Button_Successive");
            _tgHighRank[(int)eArenaHighRank.Play].AddEvent((bool isCheck_) => { OnValueChanged_TglPlayRank(isCheck_); });

            _tgHOFSub[(int)eArenaHOFSubType.HOFPrevious] = Find<UnityEngine.UI.Toggle>("Panel_RankList/Group_HOF/Button_HOFPrevious");
            // Both HOF sub-toggles share one handler and pass their own eArenaHOFSubType, so the
            // handler knows which list was chosen.
            _tgHOFSub[(int)eArenaHOFSubType.HOFPrevious].AddEvent((bool IsSelect_) => { OnValueChanged_TglHOFSub(IsSelect_, eArenaHOFSubType.HOFPrevious); });
            _tgHOFSub[(int)eArenaHOFSubType.HOF] = Find<UnityEngine.UI.Toggle>("Panel_RankList/Group_HOF/Button_HOF");
            _tgHOFSub[(int)eArenaHOFSubType.HOF].AddEvent((bool IsSelect_) => { OnValueChanged_TglHOFSub(IsSelect_, eArenaHOFSubType.HOF); });

            _tgRank[(int)eArenaMainType.Rank] = Find<UnityEngine.UI.Toggle>("ToggleGroup_Arena/Toggle_Rank");
            _tgRank[(int)eArenaMainType.Rank].AddEvent((bool IsSelect_) => { OnValueChanged_TglHighRank(IsSelect_); });
            _tgRank[(int)eArenaMainType.Friend] = Find<UnityEngine.UI.Toggle>("ToggleGroup_Arena/Toggle_Friend");
            _tgRank[(int)eArenaMainType.Friend].AddEvent((bool IsSelect_) => { OnValueChanged_TglFriend(IsSelect_); });
            _tgRank[(int)eArenaMainType.HOF] = Find<UnityEngine.UI.Toggle>("ToggleGroup_Arena/Toggle_Honor");
            _tgRank[(int)eArenaMainType.HOF].AddEvent((bool IsSelect_) => { OnValueChanged_TglHonor(IsSelect_); });

            _btnBattleReady.onClick.AddListener(() => { OnClick_BtnStart(); });
            Find<Button>("Panel_MyInfo/Button_PopupInfo").AddEvent(OnClick_BtnHelpMain);

            Find<Button>("Panel_MyInfo/Button_RewardNotice").AddEvent(OnClick_BtnWinInfo);

            //초기화
            for (int ii = 0; ii < (int)eArenaRank.Max; ++ii)
            {
                _dicEntry.Add((eArenaRank)ii, new Packet.Data.ArenaOpponentSummaryDataList());
            }

            // Start offsets begin at 0 so the first reply for each kind is treated as a fresh
            // list.
            for (int ii = 0; ii < (int)eArenaRank.Max; ++ii)
            {
                _arrAddRankList[ii] = 0;
            }
        }

        //스크롤 추가
        public override void MainUpdate()
        {
            // Infinite scroll: each frame, if no packet is in flight and the current kind is not
            // locked, reaching the scroll end requests the next MAX_HOF_PREVIOUS entries.
            base.MainUpdate();

            if (NetworkManager.inst.IsSendingPacket == false && _arrIsAddRankList[(int)_CurArenaRank] == false)
            {
                if (_ReuseScroll.GetScrollEnd())
                {
                    // The lock is set before sending so later frames do not send duplicate
                    // requests while the reply is pending. For FriendRank no case matches, but the
                    // lock is still set, which stops further checks for that kind.
                    _arrIsAddRankList[(int)_CurArenaRank] = true;
                    switch (_CurArenaRank)
                    {
                        case eArenaRank.BattleRank:
                            {
                                SendPkt_ArenaBattleRankList();
                                break;
                            }
                        case eArenaRank.PlayRank:
                            {
                                SendPkt_ArenaPlayRankList();
                                break;
                            }
                        case eArenaRank.HOFPrevious:
                            {
                                SendPkt_ArenaHOFPreviousRankList();
                                break;
                            }
                        case eArenaRank.HOFRank:
                            {
                                SendPkt_ArenaHOFRankList();
                                break;
                            }
                    }
                }
            }
        }

        public override System.Collections.IEnumerator Load(params object[] args_)
        {
            // Loads the UIEntry_ArenaRank asset that InitArenaList later gets through
            // AssetManager.GetEntry to build the scroll rows.
            yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_ArenaRank>());
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // Setup runs only when arguments are given. args_[0] must be a bool and becomes
            // IsPacketData_ for the initial battle list, deciding whether DataManager's cached
            // battle page is appended to the emptied cache.
            if (false == args_.IsNullOrEmpty())
            {
                InitData();
                InitView();
                // SetUp runs last. Its InitArenaList call sets the current kind back to
                // BattleRank, even if a toggle handler changed it while InitView was switching
                // toggles on.
                SetUp((bool)args_[0]);
            }
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }

        public override void Hide()
        {
            // The arena PvP new mark is cleared on hide only when neither reward badge is showing.
            if (_arrTmRewardBadge[(int)eArenaReward.Battle].gameObject.activeSelf == false
                && _arrTmRewardBadge[(int)eArenaReward.Play].gameObject.activeSelf == false)
            {
                DataManager.inst.SetNewMark_PvP(ePvPMain.Arean, false);
            }
            
            base.Hide();
        }

        public void SetMyInfo(Packet.PKTArenaMyInfoLoadResult pkt_)
        {
            // Stored first because SetRankIcon and SetJoinIcon below go through GetRankIndex and
            // GetJoinIndex, which divide by _PlayerCount.
            _PlayerCount = pkt_.PlayerCount;

            //Rank
            SetMyScore(pkt_.Score);
            SetMyRank((long)pkt_.BattleRank);
            // The percentage texts take the player count from the packet directly rather than from
            // the field.
            SetMyRankPercent(pkt_.PlayCount, (long)pkt_.BattleRank, (long)pkt_.PlayerCount);
            SetRankIcon((long)pkt_.BattleRank);
            SetWinCount(pkt_.VictoryCount);
            SetSuccessiveCount(pkt_.SuccessiveVictoryCount);

            //Join
            SetCompeteRank((long)pkt_.PlayRank);
            SetCompeteCount(pkt_.PlayCount);
            SetCompetePercent(pkt_.PlayCount, (long)pkt_.PlayRank, (long)pkt_.PlayerCount);
            SetJoinIcon((long)pkt_.PlayRank);

            //공통UI - 시간
            SetArenaEndTime(pkt_.SeasonEndDateTime);
            // The remaining-time text, the progress bar and the start button all compare the
            // season end with the local DateTime.Now.
            SetArenaEndTimeBar(pkt_.SeasonStartDateTime, pkt_.SeasonEndDateTime);

            SetArenaSeasonEnd(pkt_.SeasonEndDateTime);

            // Each reward setter also refreshes the new marks and rewrites the saved prefs string,
            // so both are written twice here.
            SetBattleReward(pkt_.ActiveBattleReward);
            SetPlayReward(pkt_.ActivePlayReward);
        }

        /// <summary>
        /// Maps a zero-based server rank to a reward table index. Rows are checked in the order the
        /// table's dictionary enumerates them, and the first row whose inclusive More..Less range
        /// holds the value wins. Percentage rows compare GetRanking's result and Rank rows compare
        /// the one-based rank. For example, server rank 0 becomes rank 1 and matches a Rank row
        /// with More 1 and Less 3.
        /// </summary>
        public int GetRankIndex(long Rank_)
        {
            long recvRank_ = Rank_ + 1;
            double recvPercentage_ = MathUtility.GetRanking(recvRank_, _PlayerCount);

            // Null rows are skipped rather than ending the search.
            foreach (ArenaRank_RewardInfoData data in TableManager.inst.ARENA_RANK_REWARD.GetDataAll().Values)
            {
                if (null == data)
                {
                    continue;
                }

                if (data.ArenaRankType == eArenaRankType.Percentage)
                {
                    if (data.More <= recvPercentage_ && recvPercentage_ <= data.Less)
                    {
                        return data.index;
                    }
                }
                else if (data.ArenaRankType == eArenaRankType.Rank)
                {
                    if (data.More <= recvRank_ && recvRank_ <= data.Less)
                    {
                        return data.index;
                    }
                }
            }

            // No matching row falls back to the table's GetMaxCount value rather than a "none"
            // marker.
            return TableManager.inst.ARENA_RANK_REWARD.GetMaxCount();
        }

        /// <summary>
        /// Same lookup as GetRankIndex, but against the join reward table and its ArenaJoinType
        /// column.
        /// </summary>
        public int GetJoinIndex(long Rank_)
        {
            long recvRank_ = Rank_ + 1;
            double recvPercentage_ = MathUtility.GetRanking(recvRank_, _PlayerCount);

            foreach (ArenaJoin_RewardInfoData data in TableManager.inst.ARENA_JOIN_REWARD.GetDataAll().Values)
            {
                if (null == data)
                {
                    continue;
                }

                if (data.ArenaJoinType == eArenaRankType.Percentage)
                {
                    if (data.More <= recvPercentage_ && recvPercentage_ <= data.Less)
                    {
                        return data.index;
                    }
                }
                else if (data.ArenaJoinType == eArenaRankType.Rank)
                {
                    if (data.More <= recvRank_ && recvRank_ <= data.Less)
                    {
                        return data.index;
                    }
                }
            }

            return TableManager.inst.ARENA_JOIN_REWARD.GetMaxCount();
        }

        /// <summary>
        /// Every Init starts on the battle sub-tab of the Rank tab with HOFPrevious as the
        /// remembered HOF sub-tab, and unlocks paging for all kinds.
        /// </summary>
        private void InitData()
        {
            _CurArenaRank = eArenaRank.BattleRank;
            _CurHighRank = eArenaHighRank.Battle;
            _CurHOFSub = eArenaHOFSubType.HOFPrevious;

            for (int ii = 0; ii < (int)eArenaRank.Max; ++ii)
            {
                _arrIsAddRankList[ii] = false;
            }
        }

        private void InitView()
        {
            // The flag stays false while the default toggles are switched on, so deselect events
            // fired by this setup are ignored in OnValueChanged_TglHighRank.
            _isInitView = false;
            for (int ii = 0; ii < (int)eArenaHighRank.Max; ++ii)
            {
                // Both sub-toggle groups are shown first. SetRankList later hides the group that
                // does not belong to the chosen list.
                _tgHighRank[ii].gameObject.Show();
            }

            for (int ii = 0; ii < _tgHOFSub.Length; ++ii)
            {
                _tgHOFSub[ii].gameObject.Show();
            }

            _tgRank[(int)eArenaMainType.Rank].isOn = true;
            _tgHighRank[(int)eArenaHighRank.Battle].isOn = true; _tgHOFSub[(int)eArenaHOFSubType.HOFPrevious].isOn = true;
            _isInitView = true;
        }

        private void SetUp(bool IsPacketData_)
        {
            // Caches and start offsets are emptied first, so the initial battle list is rebuilt
            // from DataManager's stored reply and not appended to a previous session's entries.
            Clear();

            //Rank
            InitArenaList(DataManager.inst.PktArenaBattleRankListResult.ArenaOpponentSummaryDataList, eArenaRank.BattleRank, IsPacketData_);
            //My Info
            SetMyInfo(DataManager.inst.PktArenaMyInfoLoadResult);
        }

        /// <summary>
        /// Empties every cached list and resets every start offset to 0. Paging locks are left as
        /// they are; InitData resets those.
        /// </summary>
        private void Clear()
        {
            for (int ii = 0; ii < (int)eArenaRank.Max; ++ii)
            {
                _dicEntry[(eArenaRank)ii].Clear();
                _arrAddRankList[ii] = 0;
            }
        }

        /// <summary>
        /// Used when a reply's version time differs: dropping only this kind's cache makes the next
        /// InitArenaList rebuild the scroll from scratch.
        /// </summary>
        private void ClearArenaRankList(eArenaRank arenaRankType_)
        {
            if (_dicEntry.ContainsKey(arenaRankType_))
            {
                _dicEntry[arenaRankType_].Clear();
                _arrAddRankList[(int)arenaRankType_] = 0;
            }
        }

        /// <summary>
        /// Shared path for every list shown. It makes ArenaRankType_ current, sets the title and
        /// sub-toggles, optionally appends a received page, then either appends rows to the scroll
        /// or rebuilds it from the whole cache.
        /// </summary>
        private void InitArenaList(Packet.Data.ArenaOpponentSummaryDataList EntryArenaList_, eArenaRank ArenaRankType_, bool IsPacketData_)
        {
            _CurArenaRank = ArenaRankType_;
            SetRankList(ArenaRankType_);

            // Computed before SetArenaListType raises the offset, so it reflects only entries
            // cached before this page. For example, with 50 cached and a new page of 50, IsAdd_ is
            // true and the scroll gets Add(50), giving 100 rows. With an empty cache the scroll is
            // rebuilt with 50.
            bool IsAdd_ = _arrAddRankList[(int)ArenaRankType_] > 0 ? true : false;
            if (true == IsPacketData_)
            {
                SetArenaListType(EntryArenaList_, ArenaRankType_);
            }

            if (true == IsAdd_ && true == IsPacketData_)
            {
                // Appending keeps the current scroll position, which is what lets paging continue
                // smoothly past the previous end.
                _ReuseScroll.Add(EntryArenaList_.Count);
            }
            else
            {
                // Rebuild path, used for first pages, cache redraws (IsPacketData_ false) and
                // error fallbacks. The row count is the whole cache for this kind.
                int count_ = _dicEntry[ArenaRankType_].Count;
                UIEntry_ArenaRank entry_ = AssetManager.inst.GetEntry<UIEntry_ArenaRank>();
                _ReuseScroll.SetUp(entry_.GameObject, count_,
                    (RectTransform rect_, int index_) =>
                    {
                        // Rows bind lazily by index into _dicEntry, so each row reads the cache at
                        // the moment it is shown, not a copy taken here.
                        rect_.GetComponent<UIEntry_ArenaRank>().SetUp(_dicEntry[ArenaRankType_][index_], ArenaRankType_);
                    });
                // A rebuilt list always starts back at the top.
                _ReuseScroll.ClearScrollBarValue();
            }
        }

        private void SetRankList(eArenaRank ArenaRankType_)
        {
            // Sets the list title from table messages and shows only the sub-toggles for the
            // chosen list: the battle/play pair for live rankings, the HOF pair for either hall of
            // fame, and neither for friends.
            switch (ArenaRankType_)
            {
                case eArenaRank.BattleRank:
                case eArenaRank.PlayRank:
                    {
                        _txtRankListTitle.text = TableManager.inst.GetTxtMessage(20248);
                        //Rank
                        for (int ii = 0; ii < (int)eArenaHighRank.Max; ++ii)
                        {
                            _tgHighRank[ii].gameObject.Show();
                        }

                        //Honor
                        for (int ii = 0; ii < _tgHOFSub.Length; ++ii)
                        {
                            _tgHOFSub[ii].gameObject.Hide();
                        }
                        break;
                    }
                case eArenaRank.FriendRank:
                    {
                        _txtRankListTitle.text = TableManager.inst.GetTxtMessage(20248);
                        //Rank
                        for (int ii = 0; ii < (int)eArenaHighRank.Max; ++ii)
                        {
                            _tgHighRank[ii].gameObject.Hide();
                        }
                        //Honor
                        for (int ii = 0; ii < _tgHOFSub.Length; ++ii)
                        {
                            _tgHOFSub[ii].gameObject.Hide();
                        }
                        break;
                    }
                case eArenaRank.HOFPrevious:
                    {
                        _txtRankListTitle.text = TableManager.inst.GetTxtMessage(20675);
                        //Rank
                        for (int ii = 0; ii < (int)eArenaHighRank.Max; ++ii)
                        {
                            _tgHighRank[ii].gameObject.Hide();
                        }

                        //Honor
                        for (int ii = 0; ii < _tgHOFSub.Length; ++ii)
                        {
                            _tgHOFSub[ii].gameObject.Show();
                        }
                        break;
                    }
                case eArenaRank.HOFRank:
                    {
                        _txtRankListTitle.text = TableManager.inst.GetTxtMessage(20273);
                        //Rank
                        for (int ii = 0; ii < (int)eArenaHighRank.Max; ++ii)
                        {
                            _tgHighRank[ii].gameObject.Hide();
                        }

                        //Honor
                        for (int ii = 0; ii < _tgHOFSub.Length; ++ii)
                        {
                            _tgHOFSub[ii].gameObject.Show();
                        }
                        break;
                    }
            }
        }

        private void SetArenaListType(Packet.Data.ArenaOpponentSummaryDataList EntryArenaList_, eArenaRank ArenaRankType_)
        {
            // Records in PanelPvpMain that a reply for this kind has arrived. The toggle handlers
            // check this with GetArenaPacket to choose between a cache redraw and a new request.
            UIManager.inst.CanvasLobby.PanelPvpMain.SetArenaPacket(ArenaRankType_, true);

            if (_dicEntry.ContainsKey(ArenaRankType_))
            {
                for (int ii = 0; ii < EntryArenaList_.Count; ++ii)
                {
                    // The previous-season list stops growing at MAX_HOF_PREVIOUS. Further entries
                    // in the page are skipped, but the loop still runs to the end.
                    if(ArenaRankType_ == eArenaRank.HOFPrevious && _dicEntry[eArenaRank.HOFPrevious].Count >= MAX_HOF_PREVIOUS)
                    {
                        continue;
                    }
                    _dicEntry[ArenaRankType_].Add(EntryArenaList_[ii]);
                }
            }
            // The next FindStartRank is the cached count. For example, after two pages of 50 the
            // next request starts at 100.
            _arrAddRankList[(int)ArenaRankType_] = _dicEntry[ArenaRankType_].Count;

            if (ArenaRankType_ == eArenaRank.HOFPrevious)
            {
                // The previous-season list is locked after its first page, so MainUpdate never
                // requests a second one.
                _arrIsAddRankList[(int)eArenaRank.HOFPrevious] = true;
            }
            else
            {
                // An empty page marks the end of the ranking and locks paging. A non-empty page
                // unlocks it so the next scroll end fetches more.
                _arrIsAddRankList[(int)ArenaRankType_] = EntryArenaList_.Count == 0 ? true : false;
            }
        }

        private void SetMyScore(int Score_)
        {
            // The "###,##0" format adds group separators and always keeps at least one digit, so 0
            // shows "0" and 1234567 shows "1,234,567" with the current culture's separator.
            _txtMyScoreValue.text = Score_.ToString("###,##0");
        }

        private void SetMyRank(long Rank_)
        {
            // Server ranks are zero-based, so server rank 0 is shown as 1 with the rank suffix
            // message appended.
            long recvRank_ = Rank_ + 1;
            if (RANK_EXCEPTION <= recvRank_)
            {
                _txtMyRankValue.text = "-" + TableManager.inst.GetTxtMessage(20251);
            }
            else
            {
                _txtMyRankValue.text = recvRank_.ToString("###,##0") + TableManager.inst.GetTxtMessage(20251);
            }
        }

        private void SetMyRankPercent(int PlayCount_, long CurRank_, long MaxRank_)
        {
            if (PlayCount_ == NONE_JOIN_PLAYER)
            {
                _txtMyRankpercent.text = "(-)";
                return;
            }

            long recvRank_ = CurRank_ + 1;
            // The percentage is appended with default double formatting and no rounding. If
            // GetRanking returns 0.125, the text reads "(12.5%)".
            double recvPercentage_ = MathUtility.GetRanking(recvRank_, MaxRank_) * 100;
            _txtMyRankpercent.text = "(" + recvPercentage_ + "%)";
        }

        private void SetRankIcon(long CurRank_)
        {
            // The icon comes from the reward index the rank falls into. When no sprite loads, the
            // image is hidden instead of showing an empty sprite.
            int rewardIndex_ = GetRankIndex(CurRank_);

            Sprite imageSprite_ = AssetManager.inst.LoadIcon_ArenaRank(rewardIndex_);
            _imgArenaRankIcon.sprite = imageSprite_;

            if (null == imageSprite_)
            {
                _imgArenaRankIcon.gameObject.Hide();
            }
            else
            {
                _imgArenaRankIcon.gameObject.Show();
            }
        }

        private void SetWinCount(int VictoryCount_)
        {
            _txtWinValue.text = VictoryCount_.ToString("###,##0");
        }

        private void SetSuccessiveCount(int SuccessiveVictoryCount_)
        {
            _txtSuccessiveValue.text = SuccessiveVictoryCount_.ToString("###,##0");
        }

        private void SetCompeteRank(long Rank_)
        {
            long recvRank_ = Rank_ + 1;
            if (RANK_EXCEPTION <= recvRank_)
            {
                _txtCompeteRank.text = "-" + TableManager.inst.GetTxtMessage(20251);
            }
            else
            {
                _txtCompeteRank.text = recvRank_.ToString("###,##0") + TableManager.inst.GetTxtMessage(20251);
            }
        }

        private void SetCompeteCount(int PlayCount_)
        {
            _txtCompeteValue.text = PlayCount_.ToString("###,##0");
        }

        private void SetCompetePercent(int PlayCount_, long CurRank_, long MaxRank_)
        {
            if (PlayCount_ == NONE_JOIN_PLAYER)
            {
                _txtCompetePercent.text = "(-)";
                return;
            }

            long recvRank_ = CurRank_ + 1;
            double recvPercentage_ = MathUtility.GetRanking(recvRank_, MaxRank_) * 100;
            _txtCompetePercent.text = "(" + recvPercentage_ + "%)";
        }

        private void SetJoinIcon(long CurRank_)
        {
            // Unlike SetRankIcon, a missing sprite here is assigned as is and the image stays
            // visible.
            int rewardIndex_ = GetJoinIndex(CurRank_);
            _imgArenaPlayIcon.sprite = AssetManager.inst.LoadIcon_ArenaJoin(rewardIndex_);
        }

        private void SetArenaEndTime(DateTime EndTime_)
        {
            // The difference is taken before the comparison, but it is used only when the end is
            // still ahead.
            TimeSpan diff_ = EndTime_ - DateTime.Now;

            //종료일을 넘어간 경우
            if (EndTime_ < DateTime.Now)
            {
                //남은 시간 : 정산중
                _txtArenaNotice.text = TableManager.inst.GetTxtMessage(20986);
            }
            else
            {
                // Shows days and hours only, each with at least two digits and a table suffix. For
                // example, 3 days 5 hours 40 minutes left reads "03" + suffix + " 05" + suffix.
                // Minutes are dropped, and 120 days still shows all three digits.
                StringBuilder stb_ = new StringBuilder();
                stb_.Append(diff_.Days.ToString("00"));
                stb_.Append(TableManager.inst.GetTxtMessage(20307));
                stb_.Append(" ");
                stb_.Append(diff_.Hours.ToString("00"));
                stb_.Append(TableManager.inst.GetTxtMessage(20264));

                _txtArenaNotice.text = stb_.ToString();
            }
        }

        private void SetArenaEndTimeBar(DateTime StartTime_, DateTime EndTime_)
        {
            TimeSpan totalDiff_ = EndTime_ - StartTime_;
            TimeSpan curTime = EndTime_ - DateTime.Now;

            // Fraction of the season still remaining. For a 10-day season with 2.5 days left this
            // is 60 / 240 = 0.25. After the end the value is negative, and the slider clamps it to
            // its minimum.
            _sldArenaNotice.value = (float)curTime.TotalHours / (float)totalDiff_.TotalHours;
        }

        private void SetArenaSeasonEnd(DateTime EndTime_)
        {
            if (EndTime_ < DateTime.Now)
            {
                // Battles cannot be started once the season end time has passed locally.
                _btnBattleReady.DisableEx();
            }
            else
            {
                _btnBattleReady.EnableEx();
            }
        }

        private void SetBattleReward(bool ActiveBattleReward_)
        {
            int index_ = (int)eArenaReward.Battle;
            // The flag is stored before the UI changes because SetNewMark and SetObscuredPrefs
            // below read both reward slots.
            _arrIsReward[index_] = ActiveBattleReward_;

            if (false == ActiveBattleReward_)
            {
                _arrBtnReward[index_].DisableEx();
                _arrTmRewardBadge[index_].Hide();
            }
            else
            {
                _arrBtnReward[index_].EnableEx();
                _arrTmRewardBadge[index_].Show();
            }

            SetNewMark();
            SetObscuredPrefs();
        }

        private void SetPlayReward(bool ActivePlayReward_)
        {
            int index_ = (int)eArenaReward.Play;
            _arrIsReward[index_] = ActivePlayReward_;

            if (false == ActivePlayReward_)
            {
                _arrBtnReward[index_].DisableEx();
                _arrTmRewardBadge[index_].Hide();
            }
            else
            {
                _arrBtnReward[index_].EnableEx();
                _arrTmRewardBadge[index_].Show();
            }

            SetNewMark();
            SetObscuredPrefs();
        }

        private void SetNewMark()
        {
            if (_arrIsReward[(int)eArenaReward.Battle] == false
                && _arrIsReward[(int)eArenaReward.Play] == false)
            {
                // With no pending rewards only the arena PvP mark is cleared; the lobby PvP mark
                // is left untouched here.
                DataManager.inst.SetNewMark_PvP(ePvPMain.Arean, false);
            }
            else
            {
                // Any pending reward raises both the lobby PvP mark and the arena mark inside the
                // PvP menu.
                DataManager.inst.SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                DataManager.inst.SetNewMark_PvP(ePvPMain.Arean, true);
            }
        }

        private void SetObscuredPrefs()
        {
            // Builds "time,battle,play" from local time plus both flags. Booleans append as "True"
            // or "False", and the time text follows the current culture.
            StringBuilder stb_ = new StringBuilder();
            stb_.Append(DateTime.Now.ToString());
            stb_.Append(",");
            stb_.Append(_arrIsReward[(int)eArenaReward.Battle]);
            stb_.Append(",");
            stb_.Append(_arrIsReward[(int)eArenaReward.Play]);

            DataManager.inst.SetObscuredPrefs(eObscuredPrefs.ArenaMyInfo, stb_.ToString());
        }

        //Top Reward은 서버와 연동하지 않음
        public void OnValueChanged_TglHighRank(bool IsSelect_)
        {
            // Skips only a deselect event fired while InitView is not running. Other events,
            // including deselects during InitView, go on to the checks below.
            if (false == IsSelect_ && false == _isInitView)
            {
                return;
            }

            // Already on a battle or play list, so there is nothing to switch.
            if (_CurArenaRank == eArenaRank.BattleRank || _CurArenaRank == eArenaRank.PlayRank)
            {
                return;
            }

            // Coming back from friends or hall of fame, the last chosen sub-tab is redrawn from
            // its cache without any request.
            if (_CurHighRank == eArenaHighRank.Battle)
            {
                InitArenaList(_dicEntry[eArenaRank.BattleRank], eArenaRank.BattleRank, false);
            }
            else if (_CurHighRank == eArenaHighRank.Play)
            {
                InitArenaList(_dicEntry[eArenaRank.PlayRank], eArenaRank.PlayRank, false);
            }
        }

        public void OnValueChanged_TglBattleRank(bool IsSelect_)
        {
            // Ignored while a packet is in flight, so the view never changes under a pending
            // reply, and ignored when the battle sub-tab is already active.
            if (false == IsSelect_ || NetworkManager.inst.IsSendingPacket || _CurHighRank == eArenaHighRank.Battle)
            {
                return;
            }

            _CurArenaRank = eArenaRank.BattleRank;
            _CurHighRank = eArenaHighRank.Battle;
            // The battle list is always drawn from cache; SetUp fills it from DataManager's stored
            // reply.
            InitArenaList(_dicEntry[eArenaRank.BattleRank], eArenaRank.BattleRank, false);
        }
        public void OnValueChanged_TglPlayRank(bool IsSelect_)
        {
            if (false == IsSelect_ || NetworkManager.inst.IsSendingPacket || _CurHighRank == eArenaHighRank.Play)
            {
                return;
            }

            _CurArenaRank = eArenaRank.PlayRank;
            _CurHighRank = eArenaHighRank.Play;
            // The play ranking is requested only the first time. Afterwards PanelPvpMain reports a
            // recorded reply and the cache is redrawn.
            if (UIManager.inst.CanvasLobby.PanelPvpMain.GetArenaPacket(eArenaRank.PlayRank))
            {
                InitArenaList(_dicEntry[eArenaRank.PlayRank], eArenaRank.PlayRank, false);
            }
            else
            {
                SendPkt_ArenaPlayRankList();
            }
        }

        public void OnValueChanged_TglFriend(bool IsSelect_)
        {
            if (false == IsSelect_ || NetworkManager.inst.IsSendingPacket || _CurArenaRank == eArenaRank.FriendRank)
            {
                return;
            }

            // The current kind is set before any request is sent, so a scroll-end check in
            // MainUpdate during the wait uses the friend slot.
            _CurArenaRank = eArenaRank.FriendRank;

            if (UIManager.inst.CanvasLobby.PanelPvpMain.GetArenaPacket(eArenaRank.FriendRank))
            {
                InitArenaList(_dicEntry[eArenaRank.FriendRank], eArenaRank.FriendRank, false);
            }
            else
            {
                SendPkt_ArenaFriendRankList();
            }
        }

        public void OnValueChanged_TglHonor(bool IsSelect_)
        {
            if (false == IsSelect_ || NetworkManager.inst.IsSendingPacket)
            {
                return;
            }

            // Already on either hall-of-fame list, so re-selecting the tab does nothing.
            if (_CurArenaRank == eArenaRank.HOFPrevious || _CurArenaRank == eArenaRank.HOFRank)
            {
                return;
            }

            if (_CurHOFSub == eArenaHOFSubType.HOFPrevious)
            {
                // Reopens the remembered HOF sub-tab. The previous-season list is requested only
                // when no reply for it has been recorded.
                _CurArenaRank = eArenaRank.HOFPrevious;

                if (UIManager.inst.CanvasLobby.PanelPvpMain.GetArenaPacket(eArenaRank.HOFPrevious))
                {
                    InitArenaList(_dicEntry[eArenaRank.HOFPrevious], eArenaRank.HOFPrevious, false);
                }
                else
                {
                    SendPkt_ArenaHOFPreviousRankList();
                }
            }
            else
            {
                // The current hall of fame is redrawn from cache here without a request, even if
                // it is empty. Its first page then comes from MainUpdate paging, since InitData
                // unlocked this kind.
                _CurArenaRank = eArenaRank.HOFRank;
                InitArenaList(_dicEntry[eArenaRank.HOFRank], eArenaRank.HOFRank, false);
            }
        }

        public void OnValueChanged_TglHOFSub(bool IsSelect_, eArenaHOFSubType type_)
        {
            if (false == IsSelect_ || NetworkManager.inst.IsSendingPacket)
            {
                return;
            }

            // Remembered even when the list does not change, so OnValueChanged_TglHonor reopens
            // this sub-tab later.
            _CurHOFSub = type_;

            if (type_ == eArenaHOFSubType.HOFPrevious && _CurArenaRank != eArenaRank.HOFPrevious) //이전 시즌 명예의 전당
            {
                _CurArenaRank = eArenaRank.HOFPrevious;
                // Switching to the previous season always redraws from cache without checking for
                // a recorded reply.
                InitArenaList(_dicEntry[eArenaRank.HOFPrevious], eArenaRank.HOFPrevious, false);
            }
            else if (type_ == eArenaHOFSubType.HOF && _CurArenaRank != eArenaRank.HOFRank) //현재 시즌 명예의 전당
            {
                _CurArenaRank = eArenaRank.HOFRank;

                if (UIManager.inst.CanvasLobby.PanelPvpMain.GetArenaPacket(eArenaRank.HOFRank))
                {
                    InitArenaList(_dicEntry[eArenaRank.HOFRank], eArenaRank.HOFRank, false);
                }
                else
                {
                    SendPkt_ArenaHOFRankList();
                }
            }
        }

        public void OnClick_BtnWinInfo()
        {
            UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ArenaReward);
        }

        public void OnClick_BtnWinReward()
        {
            // A click while any packet is in flight is dropped rather than queued.
            if(NetworkManager.inst.IsSendingPacket == true)
            {
                return;
            }

            SendPkt_ArenaBattleReward();
        }

        public void OnClick_BtnCompeteInfo()
        {
            UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ArenaReward);
        }

        public void OnClick_BtnCompeteReward()
        {
            if (NetworkManager.inst.IsSendingPacket == true)
            {
                return;
            }

            SendPkt_ArenaPlayReward();
        }

        public void OnClick_BtnStart()
        {
            // Skill storage data loads first and item storage second. The stage start panel opens
            // only after both callbacks have run.
            DataManager.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, delegate()
            {
                DataManager.inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage, delegate()
                {
                    int stageIndex_ = TableManager.inst.ZONE_INFO_ARENA.GetArenaStageIndex();
                    StageInfoData info_ = TableManager.inst.STAGE_INFO.GetStageInfoData(stageIndex_);
                    // If the arena stage index has no stage data, nothing opens and the scroll
                    // position is kept.
                    if (null != info_)
                    {
                        UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.StageStart, info_);
                        _ReuseScroll.ClearScrollBarValue();
                    }
                });
            });
        }

        private void OnClick_BtnHelpMain()
        {
            // Opens the help panel with fixed arguments that select this panel's help content.
            UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 5500, true);
        }
    }
}
