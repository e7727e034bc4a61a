/*
 * Shows one row of a guild list, either a join request the account has already sent or a
 * recommended guild, and runs that row's join, free-join, cancel and visit actions. SetUp fills
 * the row from one of two data shapes and stores the row type, and every later branch reads that
 * type to choose the data object and the visible button. Selection is shared with the guild main
 * panel, which keeps the selected guild serial and the selected entry for each row type. Clicks
 * run local checks and send a packet. The result callback updates account guild data and the main
 * panel, and some results start a full guild data reload.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Packet;
using Packet.Base;
using Packet.Data;

namespace DORTATIA
{
    public class UIEntry_GuildRequest : UIControl
    {
        /// <summary>
        /// Child widget references, looked up once in Awake by child object name. The setters below
        /// use them without null checks, so each named child must exist in the row prefab.
        /// </summary>
        struct sUIData
        {
            public Transform tmSelectFrame;
            public Transform tmFreeJoinMark;
            public Image imgGuildEmblem;
            public Text txtGuildName;
            public Text txtGuildMasterName;
            public Text txtGuildLevel;
            public Text txtGuildMemberCount;

            public Button[] arrBtnState;
            public Button btnVisit;
        }

        int _itemIdx;
        sUIData _UIData;
        /// <summary>
        /// Row type. Request rows read _GuildRequestData and Recommend rows read _GuildListData.
        /// Every branch that needs a guild serial picks the data object by this value.
        /// </summary>
        eGuildRequest _eGuildRequest;
        cGuildRequestData _GuildRequestData;
        cGuildListData _GuildListData;
        /// <summary>
        /// Set to true just before a reload that follows an error result. RecvPkt_GuildDataLoad
        /// then skips its message 20573, so only the error popup is shown. Show resets it to false.
        /// </summary>
        bool _isGuildDataLoad;

        /// <summary>
        /// Caches the widgets and wires the clicks. The row's own Button selects the row, Visit
        /// sends a visit packet, and all state buttons share OnClick_BtnState, which picks its
        /// action from the row type and the free-join flag rather than from the button pressed.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _UIData.tmSelectFrame = Find("Image_Select");
            _UIData.tmFreeJoinMark = Find("Image_FreeJoin");
            _UIData.imgGuildEmblem = Find("Image_Illust").GetComponent<Image>();
            _UIData.txtGuildName = Find("Text_GuildName").GetComponent<Text>();
            _UIData.txtGuildMasterName = Find("Text_GuildMasterName").GetComponent<Text>();
            _UIData.txtGuildLevel = Find("Text_Level").GetComponent<Text>();
            _UIData.txtGuildMemberCount = Find("Text_GuildMember").GetComponent<Text>();

            _UIData.btnVisit = Find("Button_Visit").GetComponent<Button>();
            _UIData.btnVisit.AddEvent(OnClick_BtnVisit);

            this.GetComponent<Button>().AddEvent(OnClick_BtnSelect);

            // Indexed by eGuildRequestBtnState, so Join, FreeJoin and Cancel must each be
            // assigned below. The registration loop dereferences every slot, so any enum value
            // below Max without a button here throws in Awake.
            _UIData.arrBtnState = new Button[(int)eGuildRequestBtnState.Max];

            _UIData.arrBtnState[(int)eGuildRequestBtnState.Join] = Find("Button_Join").GetComponent<Button>();
            _UIData.arrBtnState[(int)eGuildRequestBtnState.FreeJoin] = Find("Button_FreeJoin").GetComponent<Button>();
            _UIData.arrBtnState[(int)eGuildRequestBtnState.Cancel] = Find("Button_Cancel").GetComponent<Button>();

            // The array length is eGuildRequestBtnState.Max, so this loop covers the same slots
            // that SetBtnState later toggles.
            for (int i = 0; i < _UIData.arrBtnState.Length; i++)
            {
                _UIData.arrBtnState[i].AddEvent(OnClick_BtnState);
            }
        }

        /// <summary>
        /// Resets the reload flag each time the row is shown, so a reload that an earlier error
        /// started does not hide the success message of a later free join.
        /// </summary>
        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            _isGuildDataLoad = false;
        }

        /// <summary>
        /// Fills a pending-request row. The row type is stored first because SetSelectFrame and
        /// SetBtnState both branch on it. This data has no free-join flag, so the mark is hidden
        /// and false is passed; for Request rows SetBtnState ignores the flag and shows Cancel.
        /// </summary>
        public void SetUp(int itemIdx_, eGuildRequest RequestType_, cGuildRequestData GuildRequestData_)
        {
            _itemIdx = itemIdx_;
            _eGuildRequest = RequestType_;
            _GuildRequestData = GuildRequestData_;

            SetSelectFrame(_GuildRequestData.GUILD_SN);
            SetFreeJoinMark(false);
            SetGuildEmblem(_GuildRequestData.GUILD_EMBLEM);
            SetGuildName(_GuildRequestData.GUILD_NAME);
            SetGuildMasterName(_GuildRequestData.GUILD_MASTER_NAME);
            SetGuildLevel(_GuildRequestData.GUILD_LEVEL);
            SetGuildMemberCount(_GuildRequestData.GUILD_MEMBER_COUNT);

            SetBtnState(false);
        }

        /// <summary>
        /// Fills a recommended-guild row. FREE_JOIN sets both the free-join mark and whether Join
        /// or FreeJoin is the visible button.
        /// </summary>
        public void SetUp(int itemIdx_, eGuildRequest RequestType_, cGuildListData GuildListData_)
        {
            _itemIdx = itemIdx_;
            _eGuildRequest = RequestType_;
            _GuildListData = GuildListData_;

            SetSelectFrame(_GuildListData.GUILD_SN);
            SetFreeJoinMark(_GuildListData.FREE_JOIN);
            SetGuildEmblem(_GuildListData.EMBLEM);
            SetGuildName(_GuildListData.GUILD_NAME);
            SetGuildMasterName(GuildListData_.GUILD_MASTER_NAME);
            SetGuildLevel(GuildListData_.GUILD_LEVEL);
            SetGuildMemberCount(GuildListData_.GUILD_MEMBER_COUNT);

            SetBtnState(GuildListData_.FREE_JOIN);
        }

        /// <summary>
        /// Hides only the frame. The panel's stored selected serial and entry stay as they were.
        /// </summary>
        public void DisableSelectFrame()
        {
            _UIData.tmSelectFrame.gameObject.Hide();
        }

        public cGuildRequestData GetGuildRequestData()  { return _GuildRequestData; }
        public cGuildListData GetGuildListData()        { return _GuildListData; }

        /// <summary>
        /// Restores the selection highlight after SetUp. It compares this guild's serial with the
        /// one the main panel stores for the same row type, and on a match shows the frame and
        /// registers this entry as the selected one, so a later click on another row can hide it.
        /// Example: the panel stores 1005 for Recommend; the row for 1005 shows its frame and every
        /// other Recommend row hides it. For any other row type the frame is left as it was.
        /// </summary>
        void SetSelectFrame(long GuildSN_)
        {
            if (_eGuildRequest == eGuildRequest.Recommend)
            {
                long beforeGuildSN = UIManager.inst.CanvasLobby.PanelGuildMain.GetGuildRequestSN(_eGuildRequest);
                bool isSet = beforeGuildSN == GuildSN_;

                _UIData.tmSelectFrame.gameObject.SetActive(isSet);

                if (isSet)
                    UIManager.inst.CanvasLobby.PanelGuildMain.SetEntryGuildRequest(eGuildRequest.Recommend, this);
            }
            else if(_eGuildRequest == eGuildRequest.Request)
            {
                long beforeGuildSN = UIManager.inst.CanvasLobby.PanelGuildMain.GetGuildRequestSN(_eGuildRequest);
                bool isSet = beforeGuildSN == GuildSN_;

                _UIData.tmSelectFrame.gameObject.SetActive(isSet);

                if (isSet)
                    UIManager.inst.CanvasLobby.PanelGuildMain.SetEntryGuildRequest(eGuildRequest.Request, this);
            }
        }

        void SetFreeJoinMark(bool IsFreeJoin_)
        {
            _UIData.tmFreeJoinMark.gameObject.SetActive(IsFreeJoin_);
        }

        void SetGuildEmblem(int GuildEmblem_)
        {
            sImageData img = AssetManager.inst.FindImage_GuildMarkIcon(GuildEmblem_);

            _UIData.imgGuildEmblem.SetSource(img);
        }

        void SetGuildName(string GuildName_)
        {
            _UIData.txtGuildName.text = GuildName_;
        }

        void SetGuildMasterName(string GuildMasterName_)
        {
            _UIData.txtGuildMasterName.text = GuildMasterName_;
        }

        void SetGuildLevel(int GuildLevel_)
        {
            _UIData.txtGuildLevel.text = GuildLevel_.ToStringLevel();
        }

        /// <summary>
        /// Shows the member count over the table maximum, each padded to at least two digits. For
        /// example, 7 members with a maximum of 30 gives "07 / 30", and values of 100 or more print
        /// in full.
        /// </summary>
        void SetGuildMemberCount(int GuildMemberCount_)
        {
            int guildCountValue = TableManager.inst.GetGuildInfo_InfoData().MaxCount;

            _UIData.txtGuildMemberCount.text = GuildMemberCount_.ToString("00") + " / " + guildCountValue.ToString("00");
        }

        /// <summary>
        /// Leaves exactly one state button active. Request rows show Cancel, and Recommend rows
        /// show Join or FreeJoin depending on the flag. For any other row type the buttons keep
        /// their previous state.
        /// </summary>
        void SetBtnState(bool isFreeJoin_)
        {
            if (_eGuildRequest == eGuildRequest.Request)
            {
                for (int i = 0; i < (int)eGuildRequestBtnState.Max; i++)
                {
                    bool isSet = i == (int)eGuildRequestBtnState.Cancel;

                    _UIData.arrBtnState[i].gameObject.SetActive(isSet);
                }
            }
            else if (_eGuildRequest == eGuildRequest.Recommend)
            {
                if (isFreeJoin_ == false)
                {
                    for (int i = 0; i < (int)eGuildRequestBtnState.Max; i++)
                    {
                        bool isSet = i == (int)eGuildRequestBtnState.Join;

                        _UIData.arrBtnState[i].gameObject.SetActive(isSet);
                    }
                }
                else
                {
                    for (int i = 0; i < (int)eGuildRequestBtnState.Max; i++)
                    {
                        bool isSet = i == (int)eGuildRequestBtnState.FreeJoin;

                        _UIData.arrBtnState[i].gameObject.SetActive(isSet);
                    }
                }
            }
        }

        /// <summary>
        /// Checks run on the client before a join request. The first failure shows a popup and
        /// returns false. The rejoin cooldown comes first, then a request already pending for this
        /// same guild (message 20572), then the pending-request limit.
        /// </summary>
        bool GuildJoinCheck()
        {
            # region Error - NETWORK_ERROR_CODE_GUILD_UNDER_DROP_OUT_DATETIME

            DateTime dropoutTime = DataManager.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_DROPOUT_TIME;

            // The cooldown ends Rejoin_Time hours after the dropout. For example, a dropout at
            // 10:00 with Rejoin_Time 24 blocks joining until 10:00 the next day.
            dropoutTime = dropoutTime.AddHours(TableManager.inst.GetGuildInfo_InfoData().Rejoin_Time);

            if (dropoutTime > DateTime.Now)
            {
                // The result packet is created locally only so the popup can show the same text as
                // the matching server result code.
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildJoinResult(), PKTGuildJoinResult.eResultCode.GUILD_UNDER_DROP_OUT_DATETIME);

                return false;
            }

            #endregion

            #region Error - NETWORK_ERROR_CODE_GUILD_REQUEST_JOIN_MAX_COUNT

            for (int i = 0; i < DataManager.inst.LIST_GUILD_REQUEST_DATA.Count; ++i)
            {
                cGuildRequestData RequestData = DataManager.inst.LIST_GUILD_REQUEST_DATA[i];

                if (RequestData.GUILD_SN == _GuildListData.GUILD_SN)
                {
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20572));

                    return false;
                }
            }

            // The limit check passes only below the limit. With a limit of 3, three pending
            // requests block the join and two let it through. Because the duplicate check runs
            // first, a second request to the same guild shows 20572 rather than the limit message.
            int requestListCount = DataManager.inst.LIST_GUILD_REQUEST_DATA.Count;
            int limitRequestCount = DataManager.inst.LimitGuildJoinCount;

            if (requestListCount >= limitRequestCount)
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildJoinResult(), PKTGuildJoinResult.eResultCode.GUILD_REQUEST_JOIN_MAX_COUNT);

                return false;
            }

            #endregion

            return true;
        }

        /// <summary>
        /// A free join checks only the rejoin cooldown. It does not look at pending requests or
        /// their count.
        /// </summary>
        bool GuildFreeJoinCheck()
        {
            # region Error - NETWORK_ERROR_CODE_GUILD_UNDER_DROP_OUT_DATETIME

            DateTime dropoutTime = DataManager.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_DROPOUT_TIME;

            dropoutTime = dropoutTime.AddHours(TableManager.inst.GetGuildInfo_InfoData().Rejoin_Time);

            if (dropoutTime > DateTime.Now)
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildFreeJoinResult(), PKTGuildFreeJoinResult.eResultCode.GUILD_UNDER_DROP_OUT_DATETIME);

                return false;
            }

            #endregion

            return true;
        }

        # region - OnClick -

        /// <summary>
        /// Moves the selection for this row type. It hides the frame on the entry the panel had
        /// selected, stores this guild's serial and this entry, then shows its own frame. The
        /// stored serial is what SetSelectFrame compares against when rows are set up again, so the
        /// highlight survives a rebuild. Reading another instance's private _UIData is allowed
        /// because both are the same class.
        /// </summary>
        void OnClick_BtnSelect()
        {
            UIEntry_GuildRequest GuildRequest = UIManager.inst.CanvasLobby.PanelGuildMain.GetEntryGuildRequest(_eGuildRequest);

            if (null != GuildRequest)
                GuildRequest._UIData.tmSelectFrame.gameObject.Hide();

            if (_eGuildRequest == eGuildRequest.Recommend)
                UIManager.inst.CanvasLobby.PanelGuildMain.SetGuildRequestSN(_eGuildRequest, _GuildListData.GUILD_SN);
            else if(_eGuildRequest == eGuildRequest.Request)
                UIManager.inst.CanvasLobby.PanelGuildMain.SetGuildRequestSN(_eGuildRequest, _GuildRequestData.GUILD_SN);

            UIManager.inst.CanvasLobby.PanelGuildMain.SetEntryGuildRequest(_eGuildRequest, this);

            _UIData.tmSelectFrame.gameObject.Show();
        }

        void OnClick_BtnVisit()
        {
            // Ignores the click while a packet is in flight, so repeated taps do not queue
            // duplicate requests.
            if (NetworkManager.inst.IsSendingPacket)
                return;

            SendPkt_GuildVisit();
        }

        /// <summary>
        /// The action depends only on the row type and FREE_JOIN. This matches the button shown,
        /// because SetBtnState makes only that one button visible.
        /// </summary>
        void OnClick_BtnState()
        {
            if (NetworkManager.inst.IsSendingPacket)
                return;

            if (_eGuildRequest == eGuildRequest.Request)
            {
                SendPkt_GuildJoinCancel();
            }
            else if (_eGuildRequest == eGuildRequest.Recommend)
            {
                if (_GuildListData.FREE_JOIN == false)
                {
                    if (GuildJoinCheck())
                        SendPkt_GuildJoin();
                }
                else
                {
                    if (GuildFreeJoinCheck())
                        SendPkt_GuildFreeJoin();
                }
            }
        }

        #endregion

        # region - PKT -

        /// <summary>
        /// Takes the guild serial from whichever data object matches the row type. Any other row
        /// type leaves Guild_SN at its default.
        /// </summary>
        void SendPkt_GuildVisit()
        {
            PKTGuildVisit pkt = new PKTGuildVisit();

            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;

            if (_eGuildRequest == eGuildRequest.Request)
            {
                pkt.Guild_SN = _GuildRequestData.GUILD_SN;
            }
            else if (_eGuildRequest == eGuildRequest.Recommend)
            {
                pkt.Guild_SN = _GuildListData.GUILD_SN;
            }

            NetworkManager.inst.SendPacket(pkt, RecvPkt_GuildVisit);
        }

        /// <summary>
        /// On success, opens the visit panel and passes the row type and the matching data object.
        /// On failure it shows the server result popup.
        /// </summary>
        void RecvPkt_GuildVisit(IPacket pkt_)
        {
            PKTGuildVisitResult pktRecv = (PKTGuildVisitResult)pkt_;

            var result = pktRecv.ResultCode;

            if (result != PKTGuildVisitResult.eResultCode.SUCCEED)
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                return;
            }

            if (_eGuildRequest == eGuildRequest.Request)
                UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildVisit, false, pktRecv, _eGuildRequest, _GuildRequestData);
            else if (_eGuildRequest == eGuildRequest.Recommend)
                UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildVisit, false, pktRecv, _eGuildRequest, _GuildListData);
        }

        /// <summary>
        /// Cancel is only reached from Request rows, so the serial always comes from the request
        /// data.
        /// </summary>
        void SendPkt_GuildJoinCancel()
        {
            PKTGuildJoinCancel pkt = new PKTGuildJoinCancel();

            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;
            pkt.GulildSN = _GuildRequestData.GUILD_SN;

            NetworkManager.inst.SendPacket(pkt, RecvPkt_GuildJoinCancel);
        }

        /// <summary>
        /// Success removes the row from the panel's Request list and shows the result popup. The
        /// three case labels CANNOT_FIND_GUILD_DATA_INFO, CANNOT_DELETE_GUILD_JOIN and
        /// CANNOT_DELETE_GUILD_REQUEST share one block that removes the row in the same way.
        /// ALREADY_GUILD_JOIN sets the reload flag and reloads guild data. Any other code only
        /// shows its popup.
        /// </summary>
        void RecvPkt_GuildJoinCancel(IPacket pkt_)
        {
            PKTGuildJoinCancelResult pktRecv = (PKTGuildJoinCancelResult)pkt_;

            switch (pktRecv.ResultCode)
            {
                # region Error - NETWORK_ERROR_CODE_NONE

                case PKTGuildJoinCancelResult.eResultCode.SUCCEED:
                    {
                        UIManager.inst.CanvasLobby.PanelGuildMain.GuildRequestDelete(eGuildRequest.Request, _GuildRequestData);

                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    }
                    break;

                # endregion

                # region Error - NETWORK_ERROR_CODE_CANNOT_FIND_GUILD_DATA_INFO

                //---------------------------
                // 해당 길드 데이터가 없는 경우
                //---------------------------
                //- 가입을 하는 와중에 Local DB Delete를 진행하거나 해서 해당 길드정보가 없을 때 발생
                //- 해당 길드정보가 DB에 없기때문에 SelectGuildRequest list에서 UI만 Delete
                case PKTGuildJoinCancelResult.eResultCode.CANNOT_FIND_GUILD_DATA_INFO:

                # endregion

                # region Error - NETWORK_ERROR_CODE_CANNOT_DELETE_GUILD_JOIN

                //----------------------------
                // Request 혹은 Join 불일치일때 (의미없음 - 버그)
                //----------------------------
                //- 일종의 예외처리로 Client에서는 의미없음.
                //- 로컬UI Delete
                case PKTGuildJoinCancelResult.eResultCode.CANNOT_DELETE_GUILD_JOIN:

                # endregion

                # region Error - NETWORK_ERROR_CODE_CANNOT_DELETE_GUILD_REQUEST

                //--------------------------------
                // 처리되지 않은 가입 요청일때 (의미 없음 - 버그)
                //--------------------------------
                //- Request, Join 모두 Local-List에 가지고 있는 Data
                //- 정상적인 실행이라면 Server-false까지는 안옴.
                //- 로컬UI Delete
                case PKTGuildJoinCancelResult.eResultCode.CANNOT_DELETE_GUILD_REQUEST:
                    {
                        UIManager.inst.CanvasLobby.PanelGuildMain.GuildRequestDelete(eGuildRequest.Request, _GuildRequestData);

                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    }
                    break;

                # endregion

                # region Error - NETWORK_ERROR_CODE_ALREADY_GUILD_JOIN

                //------------------------
                // 취소를 하고 있는 동안 상대가 수락했을 때 (정상)
                //------------------------
                //- Client 취소 -> Server 삭제 -> Client 답장 전달 -> Server 갱신 -> Client 갱신정보 수신
                //- Client 취소 -> Server 갱신 -> Client 답장 전달 -> Server 삭제 -> Client 삭제정보 수신
                case PKTGuildJoinCancelResult.eResultCode.ALREADY_GUILD_JOIN:
                    {
                        // The flag must be set before the reload is sent, so the reload callback
                        // shows no second message on top of this popup.
                        _isGuildDataLoad = true;
                        SendPkt_GuildDataLoad();

                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    }
                    break;

                # endregion

                # region Error - NETWORK_ERROR_CODE_ETC

                default:
                    {
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    }
                    break;

                # endregion
            }
        }

        /// <summary>
        /// Copies the cached list entry into the packet's GuildListData. The member count is not
        /// among the copied fields.
        /// </summary>
        void SendPkt_GuildJoin()
        {
            PKTGuildJoin pkt = new PKTGuildJoin();

            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;

            GuildListData guildListData = new GuildListData();

            guildListData.Guild_SN = _GuildListData.GUILD_SN;
            guildListData.GuildName = _GuildListData.GUILD_NAME;
            guildListData.Emblem = _GuildListData.EMBLEM;
            guildListData.FreeJoin = _GuildListData.FREE_JOIN;
            guildListData.GuildMasterName = _GuildListData.GUILD_MASTER_NAME;
            guildListData.Level = _GuildListData.GUILD_LEVEL;

            pkt.GuildListData = guildListData;

            NetworkManager.inst.SendPacket(pkt, RecvPkt_GuildJoin);
        }

        /// <summary>
        /// On success, stores the guild serial returned by the server and adds the returned request
        /// to the panel's Request list under this guild's serial. It then removes this guild from
        /// this row's list, passing null for request data so the list data identifies it, and shows
        /// the result popup. OHTER_GUILD_MEMBER reloads guild data with the flag set.
        /// </summary>
        void RecvPkt_GuildJoin(IPacket pkt_)
        {
            PKTGuildJoinResult pktRecv = (PKTGuildJoinResult)pkt_;

            switch (pktRecv.ResultCode)
            {
                # region Error - NETWORK_ERROR_CODE_NONE

                case PKTGuildJoinResult.eResultCode.SUCCEED:
                    {
                        DataManager.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(pktRecv.Guild_SN);
                        UIManager.inst.CanvasLobby.PanelGuildMain.GuildRequestAdd(eGuildRequest.Request, _GuildListData.GUILD_SN, pktRecv.GuildRequestData);
                        UIManager.inst.CanvasLobby.PanelGuildMain.GuildRequestDelete(_eGuildRequest, null, _GuildListData);

                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    }
                    break;

                # endregion

                # region Error - NETWORK_ERROR_CODE_OHTER_GUILD_MEMBER

                //------------------------
                // 길드에 소속되어 있을때
                //------------------------
                case PKTGuildJoinResult.eResultCode.OHTER_GUILD_MEMBER:
                    {
                        _isGuildDataLoad = true;
                        SendPkt_GuildDataLoad();

                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    }
                    break;

                # endregion

                # region Error - NETWORK_ERROR_CODE_ETC

                default:
                    {
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    }
                    break;

                # endregion
            }
        }

        void SendPkt_GuildFreeJoin()
        {
            PKTGuildFreeJoin pkt = new PKTGuildFreeJoin();

            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;
            pkt.GuildSN = _GuildListData.GUILD_SN;

            NetworkManager.inst.SendPacket(pkt, RecvPkt_GuildFreeJoin);
        }

        /// <summary>
        /// Success applies the returned account guild info and reloads without touching the flag.
        /// The flag is normally still false from Show, so message 20573 from the reload callback is
        /// the only confirmation; no result popup is shown here. OHTER_GUILD_MEMBER sets the flag
        /// before reloading.
        /// </summary>
        void RecvPkt_GuildFreeJoin(IPacket pkt_)
        {
            PKTGuildFreeJoinResult pktRecv = (PKTGuildFreeJoinResult)pkt_;

            switch (pktRecv.ResultCode)
            {
                # region Error - NETWORK_ERROR_CODE_NONE

                case PKTGuildFreeJoinResult.eResultCode.SUCCEED:
                    {
                        DataManager.inst.ACCOUNT_GUILD_INFO_DATA.Apply(pktRecv.AccountGuildInfoData);

                        SendPkt_GuildDataLoad();
                    }
                    break;

                # endregion

                # region Error - NETWORK_ERROR_CODE_OHTER_GUILD_MEMBER

                //------------------------
                // 길드에 소속되어 있을때
                //------------------------
                case PKTGuildFreeJoinResult.eResultCode.OHTER_GUILD_MEMBER:
                    {
                        _isGuildDataLoad = true;
                        SendPkt_GuildDataLoad();

                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    }
                    break;

                # endregion

                default:
                    {
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    }
                    break;
            }
        }

        /// <summary>
        /// The request carries only the account serial and auth key. The server returns the
        /// account's current guild state.
        /// </summary>
        void SendPkt_GuildDataLoad()
        {
            PKTGuildDataLoad pkt = new PKTGuildDataLoad();

            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;

            NetworkManager.inst.SendPacket(pkt, RecvPkt_GuildDataLoad);
        }

        /// <summary>
        /// On success it applies, in order, the guild serial, the attendance reward time set to the
        /// current local time, and the full account guild info. It then rebuilds the main panel and
        /// passes it the result. Message 20573 is shown only when the reload was not started by an
        /// error path.
        /// </summary>
        void RecvPkt_GuildDataLoad(IPacket pkt_)
        {
            PKTGuildDataLoadResult pktRecv = (PKTGuildDataLoadResult)pkt_;

            var result = pktRecv.ResultCode;

            if (result != PKTGuildDataLoadResult.eResultCode.SUCCEED)
            {
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                return;
            }

            DataManager.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(pktRecv.Guild_SN);
            DataManager.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildAttendanceReward(DateTime.Now);
            DataManager.inst.ACCOUNT_GUILD_INFO_DATA.Apply(pktRecv.AccountGuildInfoData);

            UIManager.inst.CanvasLobby.PanelGuildMain.SetUp(false);
            UIManager.inst.CanvasLobby.PanelGuildMain.SetGuildDataLoad(pktRecv, true);

            if (_isGuildDataLoad == false)
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20573));
        }

        # endregion
    }
}
