/*
 * Runs the lobby's top bar, which has two halves: Panel_Main over the lobby and Panel_Sub over
 * other panels, each with currency counters, a stage-power counter and timer, tooltips and mail,
 * chat and setting buttons. Awake finds every widget by path and wires the buttons, Init picks the
 * half and the panel type whose power pool is tracked, and Show plus the per-frame Update refresh
 * the values from DataManager. The power, gold and cash buttons open the shop through a chain of
 * server requests: a sync check, an optional goods fetch, then ShopMain opened on the remembered
 * category. The mail button fetches mail before it opens or refreshes the mail panel. Guild race
 * and match-up counts are also checked each frame to set new-marks and to reset the local count
 * when the weekday changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Packet;
using Packet.Base;
using Packet.Data;
using UnityEngine;
using UnityEngine.UI;
using DORTATIA;

namespace DORTATIA
{
    /// <summary>
    /// Every two-slot array here uses index 0 for the Main half and 1 for the Sub half, and the
    /// code casts eTopMenuType straight to these indices, so that enum's Main and Sub must stay in
    /// that order.
    /// </summary>
    public class UIPanel_TopMenu : UIPanel
    {
        /// <summary>
        /// Seconds a currency tooltip stays open after its button is pressed; ToolTipDirection
        /// waits this long before hiding it. The chat line uses Const.CHAT_TOOLTIP_DIRECTION_TIME
        /// instead.
        /// </summary>
        private static readonly float TOOLTIP_DIRECTION_TIME = 5.0f;

        /// <summary>
        /// Column index into _txtToolTip and _btnToolTip. Max sizes those arrays and also stands
        /// for "no tooltip clicked yet" in _CurToolTip and _prevToolTip, so any new kind must be
        /// added before Max.
        /// </summary>
        public enum eToolTip
        {
            StagePower = 0,
            FriendShip,
            Gold,
            Cash,

            Max
        }

        /// <summary>
        /// Chat line state for one half. Array slots follow the widgets found in Awake_Tooltip: 0
        /// is the nickname and 2 to 5 are the first message, first link, last link and last
        /// message; slot 1 gets no widget and no setter touches it. The struct lives in an array,
        /// so fields are written through _curChatToolTip[i] directly; editing a local copy would
        /// not change the stored element.
        /// </summary>
        private struct sChatToolTip
        {
            public Transform tmContent;

            public Image imgGrade;
            public Text[] txtChatMsg;

            public Color[] arrColor;
            public string[] arrMessage;
            public float[] arrWidth;
            public float[] arrPosX;
            public float gradeX;

            public Packet.DataType.eChatMessageType chatType;
        }

        /// <summary>
        /// Floating "+value" effect for one goods kind: the effect root and its value label.
        /// _arrGoodsEvent holds one per eTopMenuEffect value.
        /// </summary>
        private struct sGoodsEvent
        {
            public Transform _tmEffect;
            public Text _txtValue;
        }

        /// <summary>
        /// Shop category kept across the asynchronous shop requests. RecvPkt_ShopSynCheck and
        /// RecvPkt_ShopOpen open ShopMain on it, so it has to be set before SendPkt_ShopSynCheck is
        /// called.
        /// </summary>
        private Packet.Define.eShopCategory _curShopCategoryType;

        /// <summary>
        /// Tooltip labels and their toggle buttons, indexed [half, eToolTip]. The label's parent is
        /// the tooltip panel that gets shown and hidden.
        /// </summary>
        private Text[,] _txtToolTip = new Text[2, (int)eToolTip.Max];
        private Button[,] _btnToolTip = new Button[2, (int)eToolTip.Max];
        /// <summary>
        /// Half and kind of the tooltip that ToolTipDirection handles. It reads them once when it
        /// shows the tooltip and again after the wait when it hides it.
        /// </summary>
        private eTopMenuType _CurPanelTopMenu;
        private eToolTip _CurToolTip = eToolTip.Max;
        /// <summary>
        /// Kind clicked last, so the next click can hide it first; it stays Max until the first
        /// click.
        /// </summary>
        private eToolTip _prevToolTip = eToolTip.Max;

        /// <summary>
        /// One chat line per half. SetChatToolTipData stores the same caller arrays in both
        /// entries.
        /// </summary>
        private sChatToolTip[] _curChatToolTip = new sChatToolTip[2];

        private float _beforeTime;

        /// <summary>
        /// Panel_Main and Panel_Sub roots. ShowTopMenu shows one and hides the other, and
        /// SetGoodsEvent plays only while the Sub root is active.
        /// </summary>
        private Transform[] _tmTopMenuRoot = new Transform[2];

        private Text _txtStagePower_Main;
        private Text _txtStagePowerTime_Main;

        private Text _txtPanelName;
        private Image _imgPoint_Sub;
        private Image _imgStagePower_Sub;
        private Text _txtStagePower_Sub;
        private Text _txtStagePowerTime_Sub;
        /// <summary>
        /// Size and position of the Sub stage-power label as built in the prefab. Awake captures
        /// them so UpdateGuildRaceUI_Sub can restore them after the guild layout was applied.
        /// </summary>
        private Vector2 _vStagePowerSizeDelta;
        private Vector3 _vStagePowerPos;

        private GameObject _panelGoodsAdventurePower;
        private GameObject _panelGoodsGold;
        private GameObject _panelGoodsCash;
        private GameObject _panelGoodsFriendshipPoint;

        /// <summary>
        /// Table limits for each power pool (the Def_* values), loaded in Awake. The caps and
        /// recharge checks read it every frame, so it must be set before the first Update.
        /// </summary>
        private AccountSetInfoData _accountSetInfoData;

        private static readonly int EMPTY_TIME_SECOND = 0;
        /// <summary>
        /// Layout for the Sub stage-power label on guild race and match-up panels, where the timer
        /// is hidden and the label reads "count / max".
        /// </summary>
        private static readonly Vector2 GUILD_RACE_STAGE_POWER_SIZE_DELTA = new Vector2(160f, 50f);
        private static readonly Vector3 GUILD_RACE_STAGE_POWER_POS = new Vector3(28f, 0f, 0f);

        private bool[] _isStagePowerRemainTime = new bool[(int)Packet.Define.eStagePowerType.Max];
        /// <summary>
        /// One fewer than the number of eMoneyType values, so the last enum member has no slot.
        /// Only Gold, Cash and FriendShipPoint are filled in Awake.
        /// </summary>
        private Text[] _txtMoneyData_Main = new Text[System.Enum.GetValues(typeof(eMoneyType)).Length - 1];
        /// <summary>
        /// Sub-half twin of the array above, with the same size and the same three filled slots.
        /// </summary>
        private Text[] _txtMoneyData_Sub = new Text[System.Enum.GetValues(typeof(eMoneyType)).Length - 1];

        /// <summary>
        /// Panel whose power pool the bar tracks, set by Init. It is None until then, which makes
        /// UpdateStagePower do nothing. For StageStart it can hold the panel the stage was entered
        /// from instead.
        /// </summary>
        private eUIPanelType _curLobbyPanelType = eUIPanelType.None;

        /// <summary>
        /// Badge objects per top button for each half. Awake fills only the Mail entries, so
        /// SetBadge works only for buttons whose entries have been assigned.
        /// </summary>
        private Transform[] _tmMainBadge = new Transform[System.Enum.GetValues(typeof(eTopMenuButton)).Length];
        private Transform[] _tmSubBadge = new Transform[System.Enum.GetValues(typeof(eTopMenuButton)).Length];

        private ButtonEx[] _btnMail = new ButtonEx[2];
        private Button[] _btnStagePower = new Button[2];
        private Button[] _btnGold = new Button[2];
        private Button[] _btnCash = new Button[2];

        /// <summary>
        /// Sets the same badge in both halves, so they stay in step whichever half is visible.
        /// </summary>
        public void SetBadge(eTopMenuButton TopMainBtnType_, bool IsActive_)
        {
            _tmMainBadge[(int)TopMainBtnType_].gameObject.SetActive(IsActive_);
            _tmSubBadge[(int)TopMainBtnType_].gameObject.SetActive(IsActive_);
        }

        /// <summary>
        /// Reads and writes the Sub half's title label directly. UpdatePanelName and both
        /// SetPanelName overloads go through it.
        /// </summary>
        public string CurPanelNameText { get { return _txtPanelName.text; } set { _txtPanelName.text = value; } }

        /// <summary>
        /// Sub-half goods panels found in Awake under Panel_Sub, exposed so other code can reach
        /// these objects.
        /// </summary>
        public GameObject PanelGoodsAdventurePower { get { return this._panelGoodsAdventurePower; } }

        public GameObject PanelGoodsGold { get { return this._panelGoodsGold; } }

        public GameObject PanelGoodsCash { get { return this._panelGoodsCash; } }

        public GameObject PanelGoodsFriendshipPoint { get { return this._panelGoodsFriendshipPoint; } }

        /// <summary>
        /// Sends a top-bar button to its action. Passing false for isOnClick_ lets a caller trigger
        /// the action while a popup is open, but the back-button gate still applies. For
        /// StagePower, Gold and Cash, only the shop's category changes when ShopMain is already the
        /// current panel, and no request is sent. Otherwise the category is stored and the request
        /// chain starts. Example: pressing Gold on the lobby sets Gold, sends the sync check, and
        /// ShopMain opens on Gold once the reply arrives.
        /// </summary>
        public void OnClick_BtnTopMenu(eTopMenuButton btnType_, bool isOnClick_ = true)
        {
            if (isOnClick_ && MonoSingleton<GameManager>.inst.IsPopupShow)
                return;

            if (!MonoSingleton<UIManager>.inst.IsEnableBackButton)
                return;

            switch (btnType_)
            {
                case eTopMenuButton.Mail:
                    {
                        this.SendPkt_MailList();
                    }
                    break;
                case eTopMenuButton.Chat:
                    MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ChatMain);
                    break;
                case eTopMenuButton.Setting:
                    MonoSingleton<UIManager>.inst.CanvasLobby.StartPopup(eUIPopupType.LobbyOption);
                    break;
                case eTopMenuButton.StagePower:
                    {
                        if (MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType == eUIPanelType.ShopMain)
                        {
                            MonoSingleton<UIManager>.inst.CanvasLobby.PanelShopMain.UpdateCategory(Packet.Define.eShopCategory.Power);
                        }
                        else
                        {
                            _curShopCategoryType = Packet.Define.eShopCategory.Power;
                            // The category is stored before sending because the reply handlers
                            // read it only later, when the answer arrives.
                            SendPkt_ShopSynCheck();
                        }
                    }
                    break;
                case eTopMenuButton.Gold:
                    {
                        if (MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType == eUIPanelType.ShopMain)
                        {
                            MonoSingleton<UIManager>.inst.CanvasLobby.PanelShopMain.UpdateCategory(Packet.Define.eShopCategory.Gold);
                        }
                        else
                        {
                            _curShopCategoryType = Packet.Define.eShopCategory.Gold;
                            SendPkt_ShopSynCheck();
                        }
                    }
                    break;
                case eTopMenuButton.Cash:
                    {
                        if (MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType == eUIPanelType.ShopMain)
                        {
                            MonoSingleton<UIManager>.inst.CanvasLobby.PanelShopMain.UpdateCategory(Packet.Define.eShopCategory.Cash);
                        }
                        else
                        {
                            _curShopCategoryType = Packet.Define.eShopCategory.Cash;
                            SendPkt_ShopSynCheck();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Asks the server for the mail list with the account serial and auth key. RecvPkt_MailList
        /// handles the reply.
        /// </summary>
        private void SendPkt_MailList()
        {
            Packet.PKTMailList pkt = new Packet.PKTMailList();
            pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;

            var network = MonoSingleton<NetworkManager>.inst;
            network.SendPacket(pkt, RecvPkt_MailList);
        }

        /// <summary>
        /// On success it stores the mail and message data, refreshes the mail panel if it is
        /// current or opens it otherwise, and sets CurMailCount to 0. On any other result code it
        /// clears the tutorial's panel-move state and shows the server result in a one-button
        /// popup.
        /// </summary>
        private void RecvPkt_MailList(Packet.Base.IPacket pkt_)
        {
            Packet.PKTMailListResult result = (Packet.PKTMailListResult)pkt_;
            Packet.PKTMailListResult.eResultCode code = result.ResultCode;

            switch (code)
            {
                case PKTMailListResult.eResultCode.SUCCEED:
                    MonoSingleton<DataManager>.inst.InitMailDataList(false, result.MailDataList, true);
                    MonoSingleton<DataManager>.inst.SetMailMessageData(result.MailMessageDataList);

                    if (MonoSingleton<UIManager>.inst.IsExistPanel_CurPanelCheck(eUIPanelType.MailMain))
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelMailMain.Refresh();
                    }
                    else
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.MailMain);
                    }
                    MonoSingleton<DataManager>.inst.CurMailCount = 0;
                    break;

                default:
                    MonoSingleton<DataManager>.inst.TutorialPanelMoveData.SetPanelMoveState(false);
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// First step of the shop chain: asks the server for the shop's last sync time. It is
        /// public, so another caller can start it, but that caller should set the category first
        /// because the reply reads _curShopCategoryType.
        /// </summary>
        public void SendPkt_ShopSynCheck()
        {
            Packet.PKTCustomShopSynCheck pkt = new Packet.PKTCustomShopSynCheck();
            pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;

            var network = MonoSingleton<NetworkManager>.inst;
            network.SendPacket(pkt, RecvPkt_ShopSynCheck);
        }

        private void RecvPkt_ShopSynCheck(Packet.Base.IPacket pkt_)
        {
            Packet.PKTCustomShopSynCheckResult result = (Packet.PKTCustomShopSynCheckResult)pkt_;
            Packet.PKTCustomShopSynCheckResult.eResultCode code = result.ResultCode;

            switch (code)
            {
                case PKTCustomShopSynCheckResult.eResultCode.SUCCEED:
                    // When DataManager reports that the stored goods list needs refreshing for
                    // this sync time, the goods are fetched first and RecvPkt_ShopOpen opens
                    // ShopMain. Otherwise the stored list is used and the panel opens at once.
                    if (MonoSingleton<DataManager>.inst.IsCheckShopOpenPacket(result.LastSyncDateTime))
                    {
                        SendPkt_ShopOpen();
                    }
                    else
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ShopMain, _curShopCategoryType);
                    }
                    // The new sync time is stored after the check, so IsCheckShopOpenPacket
                    // compares against the value stored before this reply.
                    MonoSingleton<DataManager>.inst.SetShopLastSyncDateTime(result.LastSyncDateTime);
                    break;

                default:
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// Fetches the goods list. The open type and market are fixed to the values set here.
        /// </summary>
        private void SendPkt_ShopOpen()
        {
            Packet.PKTCustomShopOpen pkt = new Packet.PKTCustomShopOpen();
            pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            pkt.ShopOpenType = Packet.Define.eShopOpenType.GoodsShop;
            pkt.MarketType = Packet.DataType.eMarketType.GoogleStore;

            var network = MonoSingleton<NetworkManager>.inst;
            network.SendPacket(pkt, RecvPkt_ShopOpen);
        }

        /// <summary>
        /// On success it updates the VIP grade, replaces the shop list, stores the sync time and
        /// opens ShopMain on the remembered category. On failure only the popup is shown and the
        /// shop stays closed.
        /// </summary>
        private void RecvPkt_ShopOpen(Packet.Base.IPacket pkt_)
        {
            Packet.PKTCustomShopOpenResult result = (Packet.PKTCustomShopOpenResult)pkt_;
            Packet.PKTCustomShopOpenResult.eResultCode code = result.ResultCode;

            switch (code)
            {
                case PKTCustomShopOpenResult.eResultCode.SUCCEED:
                    MonoSingleton<DataManager>.inst.VIPGrade = result.MyVIPGrade;
                    MonoSingleton<DataManager>.inst.InitShopList(result.GoodsList);
                    MonoSingleton<DataManager>.inst.SetShopLastSyncDateTime(result.LastSyncDateTime);
                    MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ShopMain, _curShopCategoryType);
                    break;

                default:
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// The format "###,##0" groups thousands and always prints at least one digit, using the
        /// current culture's separator: 1234567 shows as 1,234,567 and 0 as 0.
        /// </summary>
        public void SetupGold_Main(int gold_) { _txtMoneyData_Main[(int)eMoneyType.Gold].text = gold_.ToString("###,##0"); }

        public void SetupCash_Main(int cash_) { _txtMoneyData_Main[(int)eMoneyType.Cash].text = cash_.ToString("###,##0"); }

        public void SetupFriendShipPoint_Main(int point_) { _txtMoneyData_Main[(int)eMoneyType.FriendShipPoint].text = point_.ToString("###,##0"); }

        /// <summary>
        /// Main-half counter for the first entry of the stage power list, capped at 999 for display
        /// only; the stored count is not changed. A count of 1500 shows as 999.
        /// </summary>
        public void SetupStagePower_Main()
        {
            var curAdvPower = MonoSingleton<DataManager>.inst.AccountData.AccountInfoData.StagePowerDataList.DataList[0].StagePowerCount;
            if (curAdvPower > 999)
                curAdvPower = 999;

            _txtStagePower_Main.text = curAdvPower.ToString();
        }

        /// <summary>
        /// Main-half timer for the same pool, with null checks on the account data. The counter
        /// text is rewritten only when the count is at or below Def_AdventurePower, so above that
        /// limit the 999-capped text from SetupStagePower_Main stays.
        /// </summary>
        private void SetupStagePowerTime_Main()
        {
            if(MonoSingleton<DataManager>.inst.AccountData == null)
                return;

            Packet.Data.AccountInfoData accountInfoData = MonoSingleton<DataManager>.inst.AccountData.AccountInfoData;
            if(accountInfoData == null)
                return;

            var curAdvPower = accountInfoData.StagePowerDataList.DataList[0].StagePowerCount;

            if (curAdvPower <= _accountSetInfoData.Def_AdventurePower)
                _txtStagePower_Main.text = curAdvPower.ToString();

            // There are three cases. If the server gave a remaining time, it is shown as a
            // countdown. With no remaining time and a full pool, the max text is shown. Otherwise
            // the fixed 600 is passed to GetCurrentTime in place of a remaining time.
            if (accountInfoData.StagePowerDataList.DataList[0].StagePowerRemainedTime > EMPTY_TIME_SECOND)
            {
                var min = 0;
                var sec = 0;
                var curTime = accountInfoData.StagePowerDataList.DataList[0].StagePowerRemainedTime;
                // GameUtil.GetCurrentTime takes all three values by ref. The label joins the
                // second and third, each as two digits.
                GameUtil.GetCurrentTime(ref min, ref sec, ref curTime);
                _txtStagePowerTime_Main.text = sec.ToString("00") + " : " + curTime.ToString("00");
            }
            else if (curAdvPower >= _accountSetInfoData.Def_AdventurePower)
            {
                _txtStagePowerTime_Main.text = Const.MAX_STAGE_POWER;
            }
            else
            {
                var min = 0;
                var sec = 0;
                var curTime = 600;
                GameUtil.GetCurrentTime(ref min, ref sec, ref curTime);
                _txtStagePowerTime_Main.text = sec.ToString("00") + " : " + curTime.ToString("00");
            }
        }

        public void SetupGold_Sub(int gold_) { _txtMoneyData_Sub[(int)eMoneyType.Gold].text = gold_.ToString("###,##0"); }

        public void SetupCash_Sub(int cash_) { _txtMoneyData_Sub[(int)eMoneyType.Cash].text = cash_.ToString("###,##0"); }

        /// <summary>
        /// The text shown here comes from UpdatePoint_Sub, which picks friendship or guild
        /// contribute points based on the lobby's current panel.
        /// </summary>
        public void SetupFriendShipPoint_Sub(int point_) { UpdatePoint_Sub(); }

        /// <summary>
        /// Writes the Sub counter and its tooltip text for the pool that belongs to panelType_. It
        /// returns early while a popup-layer panel is current, so the bar keeps its last values
        /// under popups. Arena, dungeon and adventure counts are capped at 999. Guild race and
        /// match-up show "count / max" with the count capped at the table maximum: a count of 7
        /// with a maximum of 5 shows "5 / 5".
        /// </summary>
        public void SetupStagePower_Sub(eUIPanelType panelType_)
        {
            Packet.Data.AccountInfoData accountInfoData = MonoSingleton<DataManager>.inst.AccountData.AccountInfoData;
            if (accountInfoData == null)
                return;

            if (null != MonoSingleton<UIManager>.inst.CanvasLobby.CurPanel &&
                true == MonoSingleton<UIManager>.inst.CanvasLobby.IsCurPanelLayerType_PanelPopup)
                return;

            switch (panelType_)
            {
                case eUIPanelType.PvpMain:
                case eUIPanelType.Arena:
                    {
                        // DataList is indexed by eStagePowerType, so the server list must hold one
                        // entry per pool in that enum's order. The Main half reads index 0
                        // directly.
                        var curArenaPower = accountInfoData.StagePowerDataList.DataList[(int)Packet.Define.eStagePowerType.ArenaPower].StagePowerCount;
                        if (curArenaPower > 999)
                            curArenaPower = 999;

                        _txtStagePower_Sub.text = curArenaPower.ToString();
                        SetToolTipText(eTopMenuType.Sub, eToolTip.StagePower, MonoSingleton<TableManager>.inst.GetTxtMessage(19999));
                    }
                    break;

                case eUIPanelType.GuildRace:
                case eUIPanelType.GuildRaceDetail:
                    {
                        var curGuildRacePower = accountInfoData.StagePowerDataList.DataList[(int)Packet.Define.eStagePowerType.GuildRacePower].StagePowerCount;
                        if (curGuildRacePower > _accountSetInfoData.Def_GuildRacePower)
                            curGuildRacePower = _accountSetInfoData.Def_GuildRacePower;

                        _txtStagePower_Sub.text = curGuildRacePower.ToString() + " / " + _accountSetInfoData.Def_GuildRacePower.ToString();

                        SetToolTipText(eTopMenuType.Sub, eToolTip.StagePower, MonoSingleton<TableManager>.inst.GetTxtMessage(19999));
                    }
                    break;

                case eUIPanelType.GuildMatchUp:
                case eUIPanelType.GuildMatchUpSelect:
                case eUIPanelType.GuildMatchUpStart:
                    {
                        var curGuildMatchUpPower = accountInfoData.StagePowerDataList.DataList[(int)Packet.Define.eStagePowerType.GuildMatchUpPower].StagePowerCount;
                        if (curGuildMatchUpPower > _accountSetInfoData.Def_GuildMatchUpPower)
                            curGuildMatchUpPower = _accountSetInfoData.Def_GuildMatchUpPower;

                        // The match-up label is written only when this stage lookup succeeds;
                        // otherwise the previous text stays. Match-up panels set no tooltip text
                        // here.
                        StageInfoData stageInfoData = MonoSingleton<TableManager>.inst.GetStageInfoData(Const.GUILDMATCHUP_WEEKDAY_STAGEINDEX);
                        if (stageInfoData != null)
                        {
                            _txtStagePower_Sub.text = curGuildMatchUpPower.ToString() + " / " + _accountSetInfoData.Def_GuildMatchUpPower.ToString();
                        }
                    }
                    break;

                case eUIPanelType.DungeonMain:
                case eUIPanelType.StoryDungeon:
                case eUIPanelType.TabooTower:
                case eUIPanelType.CollectingDungeon:
                case eUIPanelType.ExamTower:
                    {
                        var curDungeonPower = accountInfoData.StagePowerDataList.DataList[(int)Packet.Define.eStagePowerType.DungeonPower].StagePowerCount;
                        if (curDungeonPower > 999)
                            curDungeonPower = 999;

                        _txtStagePower_Sub.text = curDungeonPower.ToString();
                        SetToolTipText(eTopMenuType.Sub, eToolTip.StagePower, MonoSingleton<TableManager>.inst.GetTxtMessage(20000));
                    }
                    break;

                default:
                    {
                        var curAdvPower = accountInfoData.StagePowerDataList.DataList[(int)Packet.Define.eStagePowerType.AdventurePower].StagePowerCount;
                        if (curAdvPower > 999)
                            curAdvPower = 999;

                        _txtStagePower_Sub.text = curAdvPower.ToString();
                        SetToolTipText(eTopMenuType.Sub, eToolTip.StagePower, MonoSingleton<TableManager>.inst.GetTxtMessage(20001));
                    }
                    break;
            }
        }

        public void SetupPanelName(string curPanelName_, string prevPanelName_ = null) { this.CurPanelNameText = curPanelName_; }

        /// <summary>
        /// Set when any goods effect starts, and cleared by any of the four hide methods or by
        /// SetGoodsEventHide. One flag covers all four effects.
        /// </summary>
        private bool _isGoodsEventShow;
        /// <summary>
        /// One entry per eTopMenuEffect value, so the members used as indices must map to 0 through
        /// 3.
        /// </summary>
        private sGoodsEvent[] _arrGoodsEvent = new sGoodsEvent[4];

        /// <summary>
        /// Plays the "+value" effect for one goods kind, but only while the Sub half is visible; on
        /// the lobby half nothing happens. The hide is scheduled by name: Invoke calls
        /// "HideGoodsEvent_" plus the enum member's name once the effect's animation clip has
        /// played. Renaming an eTopMenuEffect member or a HideGoodsEvent_ method therefore leaves
        /// the effect showing. Example: Gold with 1500 shows "+" and ToStringMoney(1500), and
        /// HideGoodsEvent_Gold runs when the clip ends.
        /// </summary>
        public void SetGoodsEvent(eTopMenuEffect type_, int value_)
        {
            if (_tmTopMenuRoot[1].gameObject.activeSelf)
            {
                _isGoodsEventShow = true;

                Extension.Show(_arrGoodsEvent[(int)type_]._tmEffect);
                _arrGoodsEvent[(int)type_]._txtValue.text = "+" + Extension.ToStringMoney(value_);

                switch (type_)
                {
                    case eTopMenuEffect.Gold:
                           // PlaySFX returns an enumerator, so it plays only when it is started as
                           // a coroutine on this component.
                           StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((int)eSFXKind.InfoUpdate_Gold, 0f));
                        break;
                    case eTopMenuEffect.Cash:
                           StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((int)eSFXKind.InfoUpdate_Cash, 0f));
                        break;
                    case eTopMenuEffect.FriendShipPoint:
                           StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((int)eSFXKind.InfoUpdate_FriendShipPoint, 0f));
                        break;
                    case eTopMenuEffect.StagePower:
                           StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((int)eSFXKind.InfoUpdate_StagePower, 0f));
                        break;
                }

                Invoke("HideGoodsEvent_" + type_.ToString(), _arrGoodsEvent[(int)type_]._tmEffect.animation.clip.length);
            }
        }

        /// <summary>
        /// Sets the Sub point counter and icon based on the lobby's current panel, not on
        /// _curLobbyPanelType. Guild panels, ShopMain on its contribute-point category and
        /// StageStart for a guild race stage show guild contribute points with their icon; every
        /// other panel shows friendship points. Contribute points are capped at 100000000 before
        /// formatting, so 150000000 is shown as ToStringMoney(100000000).
        /// </summary>
        public void UpdatePoint_Sub()
        {
            switch (MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType)
            {
                case eUIPanelType.GuildRace:
                case eUIPanelType.GuildRaceDetail:
                case eUIPanelType.GuildMatchUp:
                case eUIPanelType.GuildMatchUpSelect:
                case eUIPanelType.GuildMatchUpStart:
                case eUIPanelType.GuildMain:
                case eUIPanelType.GuildVisit:
                    {
                        var curContributePoint = MonoSingleton<DataManager>.inst.CurGuildContributePoint;
                        if (curContributePoint > 100000000)
                            curContributePoint = 100000000;

                        _txtMoneyData_Sub[(int)eMoneyType.FriendShipPoint].text = Extension.ToStringMoney(curContributePoint);
                        _imgPoint_Sub.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_TopMenuPoint(Const.PATH_IMG_CONTRIBUTE_POINT);
                    }
                    break;

                case eUIPanelType.ShopMain:
                    {
                        // IsExistPanel is checked before PanelShopMain is read, so the category is
                        // read only when that panel exists. StageStart below follows the same
                        // pattern.
                        if (true == MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.ShopMain) &&
                            Packet.Define.eShopCategory.ContributePoint == MonoSingleton<UIManager>.inst.CanvasLobby.PanelShopMain.CurCategory)
                        {
                            var curContributePoint = MonoSingleton<DataManager>.inst.CurGuildContributePoint;
                            if (curContributePoint > 100000000)
                                curContributePoint = 100000000;

                            _txtMoneyData_Sub[(int)eMoneyType.FriendShipPoint].text = Extension.ToStringMoney(curContributePoint);
                            _imgPoint_Sub.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_TopMenuPoint(Const.PATH_IMG_CONTRIBUTE_POINT);
                        }
                        else
                        {
                            var curFriendshipPoint = MonoSingleton<DataManager>.inst.CurFriendShipPoint;

                            _txtMoneyData_Sub[(int)eMoneyType.FriendShipPoint].text = Extension.ToStringMoney(curFriendshipPoint);
                            _imgPoint_Sub.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_TopMenuPoint(Const.PATH_IMG_FRIENDSHIP_POINT);
                        }
                    }
                    break;

                case eUIPanelType.StageStart:
                    {
                        if (true == MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.StageStart) &&
                            MonoSingleton<UIManager>.inst.CanvasLobby.PanelStageStart.StageType == STAGE_TYPE.GuildRace)
                        {
                            var curContributePoint = MonoSingleton<DataManager>.inst.CurGuildContributePoint;
                            if (curContributePoint > 100000000)
                                curContributePoint = 100000000;

                            _txtMoneyData_Sub[(int)eMoneyType.FriendShipPoint].text = Extension.ToStringMoney(curContributePoint);
                            _imgPoint_Sub.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_TopMenuPoint(Const.PATH_IMG_CONTRIBUTE_POINT);
                        }
                        else
                        {
                            var curFriendshipPoint = MonoSingleton<DataManager>.inst.CurFriendShipPoint;

                            _txtMoneyData_Sub[(int)eMoneyType.FriendShipPoint].text = Extension.ToStringMoney(curFriendshipPoint);
                            _imgPoint_Sub.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_TopMenuPoint(Const.PATH_IMG_FRIENDSHIP_POINT);
                        }
                    }
                    break;

                default:
                    {
                        var curFriendshipPoint = MonoSingleton<DataManager>.inst.CurFriendShipPoint;

                        _txtMoneyData_Sub[(int)eMoneyType.FriendShipPoint].text = Extension.ToStringMoney(curFriendshipPoint);
                        _imgPoint_Sub.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_TopMenuPoint(Const.PATH_IMG_FRIENDSHIP_POINT);
                    }
                    break;
            }
        }

        /// <summary>
        /// Switches the Sub stage-power label between two layouts based on _curLobbyPanelType.
        /// Guild panels get the fixed size and position with the timer hidden; all others get the
        /// prefab layout captured in Awake with the timer shown.
        /// </summary>
        private void UpdateGuildRaceUI_Sub()
        {
            switch (_curLobbyPanelType)
            {
                case eUIPanelType.GuildRace:
                case eUIPanelType.GuildRaceDetail:
                case eUIPanelType.GuildMatchUp:
                case eUIPanelType.GuildMatchUpSelect:
                case eUIPanelType.GuildMatchUpStart:
                    _txtStagePower_Sub.rectTransform.sizeDelta = GUILD_RACE_STAGE_POWER_SIZE_DELTA;
                    _txtStagePower_Sub.rectTransform.anchoredPosition3D = GUILD_RACE_STAGE_POWER_POS;
                    Extension.Hide(_txtStagePowerTime_Sub.gameObject);
                    break;

                default:
                    _txtStagePower_Sub.rectTransform.sizeDelta = _vStagePowerSizeDelta;
                    _txtStagePower_Sub.rectTransform.anchoredPosition3D = _vStagePowerPos;
                    Extension.Show(_txtStagePowerTime_Sub.gameObject);
                    break;
            }
        }

        /// <summary>
        /// AssetManager picks the icon from the tracked panel type, so it matches the pool that
        /// SetupStagePower_Sub shows.
        /// </summary>
        private void UpdateStagePowerIcon_Sub()
        {
            _imgStagePower_Sub.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_StagePower(_curLobbyPanelType);
        }

        /// <summary>
        /// Sub-half timer for the pool of panelType_. The first switch picks the pool, its table
        /// maximum (rechargeCount) and the time passed when the server gives none (sleepTime, left
        /// at 0 for both guild pools). It also shows the icon's FX child only for the default
        /// adventure pool and hides it for every other pool.
        /// </summary>
        private void SetupStagePowerTime_Sub(eUIPanelType panelType_)
        {
            Packet.Define.eStagePowerType stagePowerType = Packet.Define.eStagePowerType.Max;
            int rechargeCount = 0;
            int sleepTime = 0;    // max sleeptime

            switch (panelType_)
            {
                case eUIPanelType.PvpMain:
                case eUIPanelType.Arena:
                    stagePowerType = Packet.Define.eStagePowerType.ArenaPower;
                    rechargeCount = _accountSetInfoData.Def_ArenaPower;
                    sleepTime = 1800;

                    // FindChild looks for a direct child named FX; if the icon has none, the FX
                    // step is skipped.
                    Transform fxTransform = _imgStagePower_Sub.transform.FindChild("FX");
                    if (null != fxTransform)
                    {
                        Extension.Hide(fxTransform.gameObject);
                    }
                    break;

                case eUIPanelType.DungeonMain:
                case eUIPanelType.StoryDungeon:
                case eUIPanelType.TabooTower:
                case eUIPanelType.CollectingDungeon:
                case eUIPanelType.ExamTower:
                    stagePowerType = Packet.Define.eStagePowerType.DungeonPower;
                    rechargeCount = _accountSetInfoData.Def_DungeonPower;
                    sleepTime = 1800;

                    fxTransform = _imgStagePower_Sub.transform.FindChild("FX");
                    if (null != fxTransform)
                    {
                        Extension.Hide(fxTransform.gameObject);
                    }
                    break;

                case eUIPanelType.GuildRace:
                case eUIPanelType.GuildRaceDetail:
                    stagePowerType = Packet.Define.eStagePowerType.GuildRacePower;
                    rechargeCount = _accountSetInfoData.Def_GuildRacePower;

                    fxTransform = _imgStagePower_Sub.transform.FindChild("FX");
                    if (null != fxTransform)
                    {
                        Extension.Hide(fxTransform.gameObject);
                    }
                    break;

                case eUIPanelType.GuildMatchUp:
                case eUIPanelType.GuildMatchUpSelect:
                case eUIPanelType.GuildMatchUpStart:
                    stagePowerType = Packet.Define.eStagePowerType.GuildMatchUpPower;
                    rechargeCount = _accountSetInfoData.Def_GuildMatchUpPower;

                    fxTransform = _imgStagePower_Sub.transform.FindChild("FX");
                    if (null != fxTransform)
                    {
                        Extension.Hide(fxTransform.gameObject);
                    }
                    break;

                default:
                    stagePowerType = Packet.Define.eStagePowerType.AdventurePower;
                    rechargeCount = _accountSetInfoData.Def_AdventurePower;
                    sleepTime = 600;

                    fxTransform = _imgStagePower_Sub.transform.FindChild("FX");
                    if (null != fxTransform)
                    {
                        Extension.Show(fxTransform.gameObject);
                    }
                    break;
            }

            if (MonoSingleton<DataManager>.inst.AccountData == null)
                return;

            Packet.Data.AccountInfoData accountInfoData = MonoSingleton<DataManager>.inst.AccountData.AccountInfoData;
            if (accountInfoData == null)
                return;

            // Counter text: match-up is left to SetupStagePower_Sub. Guild race and the rest are
            // rewritten only when the count is at or below the maximum, so an over-limit count
            // keeps the capped text that SetupStagePower_Sub wrote earlier in the same frame.
            var curPower = accountInfoData.StagePowerDataList.DataList[(int)stagePowerType].StagePowerCount;
            switch (panelType_)
            {
                case eUIPanelType.GuildMatchUp:
                case eUIPanelType.GuildMatchUpSelect:
                case eUIPanelType.GuildMatchUpStart:
                    break;

                case eUIPanelType.GuildRace:
                case eUIPanelType.GuildRaceDetail:
                    if (curPower <= rechargeCount)
                        _txtStagePower_Sub.text = curPower.ToString() + " / " + _accountSetInfoData.Def_GuildRacePower.ToString();
                    break;

                default:
                    if (curPower <= rechargeCount)
                        _txtStagePower_Sub.text = curPower.ToString();
                    break;
            }

            // With a server remaining time, guild panels show the max text and other panels show a
            // countdown. Without one, a full pool shows the max text, and a pool below its maximum
            // passes sleepTime to GetCurrentTime; for guild pools that value is 0.
            if (accountInfoData.StagePowerDataList.DataList[(int)stagePowerType].StagePowerRemainedTime > EMPTY_TIME_SECOND)
            {
                if (panelType_ == eUIPanelType.GuildRace || panelType_ == eUIPanelType.GuildRaceDetail ||
                    panelType_ == eUIPanelType.GuildMatchUp || panelType_ == eUIPanelType.GuildMatchUpStart || panelType_ == eUIPanelType.GuildMatchUpSelect)
                {
                    _txtStagePowerTime_Sub.text = Const.MAX_STAGE_POWER;
                }
                else
                {
                    var min = 0;
                    var sec = 0;
                    var curTime = accountInfoData.StagePowerDataList.DataList[(int)stagePowerType].StagePowerRemainedTime;
                    GameUtil.GetCurrentTime(ref min, ref sec, ref curTime);
                    _txtStagePowerTime_Sub.text = sec.ToString("00") + " : " + curTime.ToString("00");
                }
            }
            else if (curPower >= rechargeCount)
                _txtStagePowerTime_Sub.text = Const.MAX_STAGE_POWER;
            else
            {
                var min = 0;
                var sec = 0;
                var curTime = sleepTime;
                GameUtil.GetCurrentTime(ref min, ref sec, ref curTime);
                _txtStagePowerTime_Sub.text = sec.ToString("00") + " : " + curTime.ToString("00");
            }
        }

        /// <summary>
        /// Weekday seen at the last check, and the Time.time of the first check. Both guild methods
        /// share these two fields. A value of fSetDayOfWeekTime at or below 0 means no check has
        /// happened yet, and that first call only records today.
        /// </summary>
        public System.DayOfWeek checkDayOfweek;
        public float fSetDayOfWeekTime = 0.0f;
        /// <summary>
        /// Runs every frame from UpdateStagePower while guild race content is open. It first
        /// updates the guild race new-marks from the count, then looks for a weekday change.
        /// Because checkDayOfweek is shared and this method runs before the match-up one, a weekday
        /// change with both pools below their maximum makes this method move checkDayOfweek to
        /// today, and the match-up method then sees no change in that frame.
        /// </summary>
        private void UpdateGuildRaceStagePower()
        {
            List<Packet.Data.StagePowerData> stagePowerDataList = MonoSingleton<DataManager>.inst.AccountData.AccountInfoData.StagePowerDataList.DataList;
            int GuildRacePower = stagePowerDataList[(int)Packet.Define.eStagePowerType.GuildRacePower].StagePowerCount;
            UpdateGuildRaceStagePowerNew(GuildRacePower);

            // When the weekday changes while the pool is below its maximum, the local count is set
            // to 1 and written into account data, so the next frame reads 1. As in the match-up
            // version, checkDayOfweek then moves to today.
            if (GuildRacePower < _accountSetInfoData.Def_GuildRacePower)
            {
                if(fSetDayOfWeekTime <= 0.0f)
                {
                    fSetDayOfWeekTime = Time.time;
                    checkDayOfweek = DateTime.Now.DayOfWeek;
                }
                else
                {
                    DayOfWeek curdatDayOfWeek = DateTime.Now.DayOfWeek;

                    if (checkDayOfweek != curdatDayOfWeek)
                    {
                        if (GuildRacePower > _accountSetInfoData.Def_GuildRacePower)
                        {
                            GuildRacePower = _accountSetInfoData.Def_GuildRacePower;
                        }

                        GuildRacePower = 1;
                        _txtStagePower_Sub.text = GuildRacePower.ToString() + " / " + _accountSetInfoData.Def_GuildRacePower.ToString();
                        stagePowerDataList[(int)Packet.Define.eStagePowerType.GuildRacePower].StagePowerCount = GuildRacePower;
                        checkDayOfweek = curdatDayOfWeek;
                    }
                }
            }
        }

        /// <summary>
        /// When the count is above 0 and the account is in a guild (GUILD_SN above 0), it turns on
        /// the guild race and PvP siege new-marks and sets badges on whichever lobby, guild and PvP
        /// panels exist. A count of 0 clears the play-count mark, and clears the siege mark only
        /// when no guild race reward mark is pending. A positive count without a guild changes
        /// nothing.
        /// </summary>
        private void UpdateGuildRaceStagePowerNew(int stagePower_)
        {
            if (stagePower_ > 0)
            {
                
                long guildSN = MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
                if (guildSN > 0)
                {
                    MonoSingleton<DataManager>.inst.SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                    MonoSingleton<DataManager>.inst.SetNewMark_Guild(eNewMark_Guild.GuildRacePlayCount, true);

                    if (MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.LobbyMain))
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Guild, true);
                    }

                    if (MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.GuildMain))
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelGuildMain.SetNewMark(eNewMark_Guild.GuildRacePlayCount, true);
                    }

                    MonoSingleton<DataManager>.inst.SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                    MonoSingleton<DataManager>.inst.SetNewMark_PvP(ePvPMain.Siege, true);

                    if (MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.LobbyMain))
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Pvp, true);
                    }

                    if (MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.PvpMain))
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelPvpMain.SetBadge(ePvPMain.Siege, true);
                    }
                }
            }
            else
            {
                MonoSingleton<DataManager>.inst.SetNewMark_Guild(eNewMark_Guild.GuildRacePlayCount, false);
                if (MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildRaceReward) == false)
                {
                    MonoSingleton<DataManager>.inst.SetNewMark_PvP(ePvPMain.Siege, false);
                }
            }
        }

        /// <summary>
        /// Match-up twin of UpdateGuildRaceStagePower, using the match-up pool, its table maximum
        /// and the same shared weekday fields. On a weekday change while the pool is below its
        /// maximum, the local count becomes 1 and is written into account data.
        /// </summary>
        private void UpdateGuildMatchUpStagePower()
        {
            List<Packet.Data.StagePowerData> stagePowerDataList = MonoSingleton<DataManager>.inst.AccountData.AccountInfoData.StagePowerDataList.DataList;
            int GuildMatchUpPower = stagePowerDataList[(int)Packet.Define.eStagePowerType.GuildMatchUpPower].StagePowerCount;

            UpdateGuildMatchUpStagePowerNew(GuildMatchUpPower);

            if (GuildMatchUpPower < _accountSetInfoData.Def_GuildMatchUpPower)
            {
                if (fSetDayOfWeekTime <= 0.0f)
                {
                    fSetDayOfWeekTime = Time.time;
                    checkDayOfweek = DateTime.Now.DayOfWeek;
                }
                else
                {
                    DayOfWeek curdatDayOfWeek = DateTime.Now.DayOfWeek;

                    if (checkDayOfweek != curdatDayOfWeek)
                    {
                        if (GuildMatchUpPower > _accountSetInfoData.Def_GuildMatchUpPower)
                        {
                            GuildMatchUpPower = _accountSetInfoData.Def_GuildMatchUpPower;
                        }

                        GuildMatchUpPower = 1;
                        _txtStagePower_Sub.text = GuildMatchUpPower.ToString() + " / " + _accountSetInfoData.Def_GuildMatchUpPower.ToString();
                        stagePowerDataList[(int)Packet.Define.eStagePowerType.GuildMatchUpPower].StagePowerCount = GuildMatchUpPower;
                        checkDayOfweek = curdatDayOfWeek;
                    }
                }
            }
        }

        /// <summary>
        /// Sets match-up marks from the count, the stored guild join time and the hour. With a
        /// count above 0 and a join time that parses to today, the play-count mark is cleared. With
        /// a count above 0 and a join time that is missing, unparsable or not today, a guild member
        /// gets marks and badges only from the BattleStartTime hour on: with a start of 20, a time
        /// of 19:59 gives hour 19 and nothing changes. A count of 0 clears the play-count mark.
        /// </summary>
        private void UpdateGuildMatchUpStagePowerNew(int stagePower_)
        {
            if (stagePower_ > 0)
            {
                bool isFirstJoinToday = false;
                // The join time is kept as a string in ObscuredPrefs and read back with
                // DateTime.TryParse under the current culture, so it must be stored in a format
                // that parses back here.
                string guildJoinTime = MonoSingleton<DataManager>.inst.GetObscuredPrefs(eObscuredPrefs.GuildJoinTime);
                if (!Extension.IsNullOrEmptyString(guildJoinTime))
                {
                    DateTime cmp = DateTime.MinValue;
                    if (DateTime.TryParse(guildJoinTime, out cmp))
                    {
                        if (VELDANIA.DateUtility.IsSameDay(cmp, DateTime.Now))
                        {
                            isFirstJoinToday = true;
                        }
                    }
                }

                if (isFirstJoinToday == false)
                {
                    long guildSN = MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
                    if (guildSN > 0)
                    {
                        // Compares only the hour, so the marks can turn on from the first minute
                        // of the BattleStartTime hour.
                        if (DateTime.Now.Hour >= MonoSingleton<DataManager>.inst.GuildMatchUpConfigData.BattleStartTime)
                        {
                            MonoSingleton<DataManager>.inst.SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                            MonoSingleton<DataManager>.inst.SetNewMark_Guild(eNewMark_Guild.GuildMatchPlayCount, true);

                            if (MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.LobbyMain))
                            {
                                MonoSingleton<UIManager>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Guild, true);
                            }

                            if (MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.GuildMain))
                            {
                                MonoSingleton<UIManager>.inst.CanvasLobby.PanelGuildMain.SetNewMark(eNewMark_Guild.GuildMatchPlayCount, true);
                            }

                            MonoSingleton<DataManager>.inst.SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                            MonoSingleton<DataManager>.inst.SetNewMark_PvP(ePvPMain.GuildMatchUp, true);

                            if (MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.LobbyMain))
                            {
                                MonoSingleton<UIManager>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Pvp, true);
                            }

                            if (MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.PvpMain))
                            {
                                MonoSingleton<UIManager>.inst.CanvasLobby.PanelPvpMain.SetBadge(ePvPMain.GuildMatchUp, true);
                            }
                        }
                    }
                }
                else
                {
                    MonoSingleton<DataManager>.inst.SetNewMark_Guild(eNewMark_Guild.GuildMatchPlayCount, false);
                    // The PvP match-up mark is cleared only when neither today's nor the season's
                    // reward mark is pending, so a pending reward keeps it on.
                    if (MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildMatchTodayReward) == false &&
                        MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildMatchSeasonReward) == false)
                    {
                        MonoSingleton<DataManager>.inst.SetNewMark_PvP(ePvPMain.GuildMatchUp, false);
                    }
                }
            }
            else
            {
                MonoSingleton<DataManager>.inst.SetNewMark_Guild(eNewMark_Guild.GuildMatchPlayCount, false);
                if (MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildMatchTodayReward) == false &&
                    MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildMatchSeasonReward) == false)
                {
                    MonoSingleton<DataManager>.inst.SetNewMark_PvP(ePvPMain.GuildMatchUp, false);
                }
            }
        }

        /// <summary>
        /// Looks the title up in the message table by index, then sets it through the string
        /// overload.
        /// </summary>
        public void SetPanelName(int messageInfoIndex_) { SetPanelName(MonoSingleton<TableManager>.inst.GetTxtMessage(messageInfoIndex_)); }

        public void SetPanelName(string name_) { this.CurPanelNameText = name_; }

        /// <summary>
        /// Sets the Sub title for a panel type. Chat, skill spec, record reward and stage skill
        /// rank keep the current title. Detail panels take their parent panel's name, and a group
        /// of panels supply their own name through GetPanelName. The rest use fixed message
        /// indices, and any type not listed clears the title.
        /// </summary>
        private void UpdatePanelName(eUIPanelType panelType_)
        {
            switch (panelType_)
            {
                case eUIPanelType.ChatMain:
                case eUIPanelType.SkillSpec:
                case eUIPanelType.RecordReward:
                case eUIPanelType.StageSkillRank:
                    break;

                case eUIPanelType.SkillDetail:
                    // GetPanel(SkillMain) has to return an opened panel here, because its name is
                    // read without a check; ItemDetail relies on ItemMain the same way.
                    CurPanelNameText = MonoSingleton<UIManager>.inst.CanvasLobby.GetPanel(eUIPanelType.SkillMain).GetPanelName();
                    break;

                case eUIPanelType.ItemDetail:
                    CurPanelNameText = MonoSingleton<UIManager>.inst.CanvasLobby.GetPanel(eUIPanelType.ItemMain).GetPanelName();
                    break;

                case eUIPanelType.VisitMain:
                case eUIPanelType.SkillMain:
                case eUIPanelType.SkillUpgrade:
                case eUIPanelType.ItemMain:
                case eUIPanelType.ItemUpgrade:
                case eUIPanelType.CharacterTalent:
                case eUIPanelType.StageStart:
                    CurPanelNameText = MonoSingleton<UIManager>.inst.CanvasLobby.GetPanel(panelType_).GetPanelName();
                    break;

                case eUIPanelType.ExamTower:
                    CurPanelNameText = MonoSingleton<UIManager>.inst.CanvasLobby.GetPanel(panelType_).GetPanelName();
                    break;

                case eUIPanelType.CharacterCostume:
                    SetPanelName(20758);
                    break;

                case eUIPanelType.RecordSkill:
                    SetPanelName(12012);
                    break;

                case eUIPanelType.RecordItem:
                    SetPanelName(12011);
                    break;

                case eUIPanelType.MailMain:
                    SetPanelName(20298);
                    break;

                case eUIPanelType.MissionMain:
                    SetPanelName(20280);
                    break;

                case eUIPanelType.DungeonMain:
                    SetPanelName(20167);
                    break;

                case eUIPanelType.AdventureMain:
                    SetPanelName(20008);
                    break;

                case eUIPanelType.StoryDungeon:
                    SetPanelName(20155);
                    break;

                case eUIPanelType.TabooTower:
                    SetPanelName(12049);
                    break;

                case eUIPanelType.CollectingDungeon:
                    SetPanelName(12048);
                    break;

                case eUIPanelType.PvpMain:
                    SetPanelName(20235);
                    break;

                case eUIPanelType.Arena:
                    SetPanelName(12050);
                    break;

                case eUIPanelType.FriendMain:
                    SetPanelName(20201);
                    break;

                case eUIPanelType.GuildMain:
                    SetPanelName(20393);
                    break;

                case eUIPanelType.GuildVisit:
                    SetPanelName(20449);
                    break;

                case eUIPanelType.ShopMain:
                    SetPanelName(20274);
                    break;

                case eUIPanelType.HelpMain:
                    SetPanelName(20768);
                    break;

                case eUIPanelType.GuildRace:
                case eUIPanelType.GuildRaceDetail:
                    SetPanelName(12051);
                    break;

                case eUIPanelType.GuildMatchUp:
                case eUIPanelType.GuildMatchUpSelect:
                case eUIPanelType.GuildMatchUpStart:
                    SetPanelName(25100);
                    break;

                default:
                    CurPanelNameText = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Called by name from the Invoke in SetGoodsEvent, so the suffix must match the
        /// eTopMenuEffect member name. It clears the shared show flag even if another effect is
        /// still playing.
        /// </summary>
        private void HideGoodsEvent_StagePower()
        {
            Extension.Hide(_arrGoodsEvent[(int)eTopMenuEffect.StagePower]._tmEffect);
            _isGoodsEventShow = false;
        }

        /// <summary>
        /// Invoke target for the Gold effect; the same naming rule as HideGoodsEvent_StagePower
        /// applies.
        /// </summary>
        private void HideGoodsEvent_Gold()
        {
            Extension.Hide(_arrGoodsEvent[(int)eTopMenuEffect.Gold]._tmEffect);
            _isGoodsEventShow = false;
        }

        /// <summary>
        /// Invoke target for the Cash effect; the same naming rule applies.
        /// </summary>
        private void HideGoodsEvent_Cash()
        {
            Extension.Hide(_arrGoodsEvent[(int)eTopMenuEffect.Cash]._tmEffect);
            _isGoodsEventShow = false;
        }

        /// <summary>
        /// Invoke target for the FriendShipPoint effect; the same naming rule applies.
        /// </summary>
        private void HideGoodsEvent_FriendShipPoint()
        {
            Extension.Hide(_arrGoodsEvent[(int)eTopMenuEffect.FriendShipPoint]._tmEffect);
            _isGoodsEventShow = false;
        }

        /// <summary>
        /// Back button of the Sub half. It does nothing while back navigation is disabled or a
        /// packet is still waiting for its reply. After moving back it updates the tutorial state.
        /// </summary>
        public void OnClick_BtnBackward()
        {
            if (!MonoSingleton<UIManager>.inst.IsEnableBackButton)
                return;

            if (MonoSingleton<NetworkManager>.inst.IsSendingPacket)
                return;

            MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
            MonoSingleton<DataManager>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
        }

        /// <summary>
        /// Stores the chat line for both halves and restarts its display, so a new line gets the
        /// full display time. StopCoroutine with a string stops only coroutines started with a
        /// string, which is why both calls use the method's name.
        /// </summary>
        public void SetChatToolTip(Packet.DataType.eChatMessageType type_, Color[] arrColor_, string[] arrMessage_, float[] arrWidth_, float[] arrPosX_, float gradeX_)
        {
            SetChatToolTipData(type_, arrColor_, arrMessage_, arrWidth_, arrPosX_, gradeX_);

            StopCoroutine("ChatToolTipDirection");
            StartCoroutine("ChatToolTipDirection");
        }
        #region ToolTip

        #region Awake
        /// <summary>
        /// Finds the tooltip labels, toggle buttons and chat-line widgets under both halves, using
        /// the same relative paths with a Panel_Main/ or Panel_Sub/ prefix, then wires them in
        /// Initialize. The chat line starts hidden, and clicking it hides it.
        /// </summary>
        private void Awake_Tooltip()
        {
            string SubString = string.Empty;

            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                    SubString = "Panel_Main/";
                else if (i == 1)
                    SubString = "Panel_Sub/";

                _txtToolTip[i, (int)eToolTip.StagePower] = Find<Text>(SubString + "Panel_GoodsAdventurePower/Panel_Tooltip/Text");
                _txtToolTip[i, (int)eToolTip.FriendShip] = Find<Text>(SubString + "Panel_GoodsFriendshipPoint/Panel_Tooltip/Text");
                _txtToolTip[i, (int)eToolTip.Gold] = Find<Text>(SubString + "Panel_GoodsGold/Panel_Tooltip/Text");
                _txtToolTip[i, (int)eToolTip.Cash] = Find<Text>(SubString + "Panel_GoodsCash/Panel_Tooltip/Text");

                _btnToolTip[i, (int)eToolTip.StagePower] = Find<Button>(SubString + "Panel_GoodsAdventurePower/Button_TooltipOn");
                _btnToolTip[i, (int)eToolTip.FriendShip] = Find<Button>(SubString + "Panel_GoodsFriendshipPoint/Button_TooltipOn");
                _btnToolTip[i, (int)eToolTip.Gold] = Find<Button>(SubString + "Panel_GoodsGold/Button_TooltipOn");
                _btnToolTip[i, (int)eToolTip.Cash] = Find<Button>(SubString + "Panel_GoodsCash/Button_TooltipOn");

                // Six-slot arrays so that indices 0 and 2 to 5 are in range. SetChatToolTipData
                // later replaces the message, width and position arrays with the caller's, and it
                // is the first place arrColor is set.
                _curChatToolTip[i].txtChatMsg = new Text[6];
                _curChatToolTip[i].arrMessage = new string[6];
                _curChatToolTip[i].arrWidth = new float[6];
                _curChatToolTip[i].arrPosX = new float[6];

                _curChatToolTip[i].tmContent = Find(SubString + "Panel_ChatLine");
                _curChatToolTip[i].tmContent.GetComponent<Button>().AddEvent(OnClick_BtnChatToolTip);
                Extension.Hide(_curChatToolTip[i].tmContent.gameObject);

                // Slot 1 gets no widget, and every setter skips it.
                _curChatToolTip[i].txtChatMsg[0] = _curChatToolTip[i].tmContent.Find<Text>("Content/UI_Entry_Chat/Text_NickName");
                _curChatToolTip[i].txtChatMsg[2] = _curChatToolTip[i].tmContent.Find<Text>("Content/UI_Entry_Chat/Text_MessageFirst");
                _curChatToolTip[i].txtChatMsg[3] = _curChatToolTip[i].tmContent.Find<Text>("Content/UI_Entry_Chat/Text_LinkFirst");
                _curChatToolTip[i].txtChatMsg[4] = _curChatToolTip[i].tmContent.Find<Text>("Content/UI_Entry_Chat/Text_LinkLast");
                _curChatToolTip[i].txtChatMsg[5] = _curChatToolTip[i].tmContent.Find<Text>("Content/UI_Entry_Chat/Text_MessageLast");

                _curChatToolTip[i].imgGrade = _curChatToolTip[i].tmContent.Find<Image>("Content/UI_Entry_Chat/Image_Grade");
            }

            Initialize();
        }

        /// <summary>
        /// Hooks each tooltip button to its own half and kind, and hides every tooltip panel.
        /// keyType and valueType are declared inside the loop, so each lambda captures its own
        /// pair. Capturing the for-loop counters instead would give every button the values left
        /// after the loops end (2 and Max).
        /// </summary>
        private void Initialize()
        {
            for (int ePanelTopMenu_ = 0; ePanelTopMenu_ < 2; ePanelTopMenu_++)
            {
                for (int eToolTip_ = 0; eToolTip_ < (int)eToolTip.Max; eToolTip_++)
                {
                    eTopMenuType      keyType   = (eTopMenuType)ePanelTopMenu_;
                    eToolTip          valueType = (eToolTip)eToolTip_;

                    _btnToolTip[ePanelTopMenu_, eToolTip_].AddEvent(() => OnClick_BtnToolTip(keyType, valueType));

                    // The label's parent is the tooltip panel, so the whole tooltip stays hidden
                    // until its button is pressed.
                    _txtToolTip[ePanelTopMenu_, eToolTip_].transform.parent.gameObject.Hide();
                }
            }
        }

        #endregion

        #region Common Method

        /// <summary>
        /// Sets the tooltip text for one half and kind. SetupStagePower_Sub uses it to describe the
        /// pool that the current panel uses.
        /// </summary>
        private void SetToolTipText(eTopMenuType ePanelTopMenu_, eToolTip eToolTip_, string Message_)
        {
            _txtToolTip[(int)ePanelTopMenu_, (int)eToolTip_].text = Message_;
        }

        /// <summary>
        /// Both entries get the same array references, not copies, so changes a caller makes to
        /// those arrays after this call appear the next time the line is drawn.
        /// </summary>
        private void SetChatToolTipData(Packet.DataType.eChatMessageType type_, Color[] arrColor_, string[] arrMessage_, float[] arrWidth_, float[] arrPosX_, float GradeX_)
        {
            for (int i = 0; i < 2; i++)
            {
                _curChatToolTip[i].chatType = type_;
                _curChatToolTip[i].arrColor = arrColor_;
                _curChatToolTip[i].arrMessage = arrMessage_;
                _curChatToolTip[i].arrWidth = arrWidth_;
                _curChatToolTip[i].arrPosX = arrPosX_;
                _curChatToolTip[i].gradeX = GradeX_;
            }
        }

        #endregion
        #region Method

        /// <summary>
        /// Shows both chat lines, applies colour, text, widths, positions, grade position and part
        /// visibility, waits Const.CHAT_TOOLTIP_DIRECTION_TIME, then hides both. Text has to be set
        /// before widths, because SetChatToolTipWidth trims the first-message text already in the
        /// label. Each helper loops over both halves by itself.
        /// </summary>
        private IEnumerator ChatToolTipDirection()
        {
            for (int i = 0; i < 2; i++)
            {
                Extension.Show(_curChatToolTip[i].tmContent.gameObject);

                SetChatToolTipColor(_curChatToolTip[i].arrColor);
                SetChatToolTipText(_curChatToolTip[i].arrMessage);
                SetChatToolTipWidth(_curChatToolTip[i].arrWidth);
                SetChatToolTipPos(_curChatToolTip[i].arrPosX);
                SetChatToolTipGrade(_curChatToolTip[i].gradeX);
                SetChatToolTipEnable(_curChatToolTip[i].chatType);
            }

            yield return new WaitForSeconds(Const.CHAT_TOOLTIP_DIRECTION_TIME);

            for (int i = 0; i < 2; i++)
            {
                Extension.Hide(_curChatToolTip[i].tmContent.gameObject);
            }
        }

        /// <summary>
        /// Colours the five used parts in both halves from the matching slots of arrColor_, so the
        /// array needs at least six entries.
        /// </summary>
        private void SetChatToolTipColor(Color[] arrColor_)
        {
            for (int i = 0; i < 2; i++)
            {
                _curChatToolTip[i].txtChatMsg[0].color = arrColor_[0];
                _curChatToolTip[i].txtChatMsg[2].color = arrColor_[2];
                _curChatToolTip[i].txtChatMsg[3].color = arrColor_[3];
                _curChatToolTip[i].txtChatMsg[4].color = arrColor_[4];
                _curChatToolTip[i].txtChatMsg[5].color = arrColor_[5];
            }
        }

        private void SetChatToolTipText(string[] arrMessage_)
        {
            for (int i = 0; i < 2; i++)
            {
                _curChatToolTip[i].txtChatMsg[0].text = arrMessage_[0];
                _curChatToolTip[i].txtChatMsg[2].text = arrMessage_[2];
                _curChatToolTip[i].txtChatMsg[3].text = arrMessage_[3];
                _curChatToolTip[i].txtChatMsg[4].text = arrMessage_[4];
                _curChatToolTip[i].txtChatMsg[5].text = arrMessage_[5];
            }
        }

        /// <summary>
        /// Sets each part's width from arrWidth_, using the nickname label's current height for all
        /// five, then trims the first message to fit. Characters are added one at a time until
        /// preferredWidth reaches Const.MAX_CHAT_TOOLBAR_WIDTH, and "..." is added after the
        /// character that reached it. If "abcdef" reaches the limit at "abcd", the label ends as
        /// "abcd..."; a message that never reaches it stays whole, and an empty one stays empty.
        /// </summary>
        private void SetChatToolTipWidth(float[] arrWidth_)
        {
            for (int i = 0; i < 2; i++)
            {
                float height = _curChatToolTip[i].txtChatMsg[0].rectTransform.rect.height;
                _curChatToolTip[i].txtChatMsg[0].rectTransform.sizeDelta = new Vector2(arrWidth_[0], height);
                _curChatToolTip[i].txtChatMsg[2].rectTransform.sizeDelta = new Vector2(arrWidth_[2], height);
                _curChatToolTip[i].txtChatMsg[3].rectTransform.sizeDelta = new Vector2(arrWidth_[3], height);
                _curChatToolTip[i].txtChatMsg[4].rectTransform.sizeDelta = new Vector2(arrWidth_[4], height);
                _curChatToolTip[i].txtChatMsg[5].rectTransform.sizeDelta = new Vector2(arrWidth_[5], height);
                
                //메시지 텍스트 크기
                Text text = _curChatToolTip[i].txtChatMsg[2];
                string message = text.text;
                text.text = string.Empty;

                for (int j = 0; j < message.Length; j++)
                {
                    text.text += message[j];

                    if (text.preferredWidth >= Const.MAX_CHAT_TOOLBAR_WIDTH)
                    {
                        text.text += "...";
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves each part sideways to its slot in arrPosX_, keeping y and z from its current
        /// anchored position.
        /// </summary>
        private void SetChatToolTipPos(float[] arrPosX_)
        {
            for (int i = 0; i < 2; i++)
            {
                Vector3 pos = _curChatToolTip[i].txtChatMsg[0].rectTransform.anchoredPosition3D;
                pos.x = arrPosX_[0];
                _curChatToolTip[i].txtChatMsg[0].rectTransform.anchoredPosition3D = pos;

                pos = _curChatToolTip[i].txtChatMsg[2].rectTransform.anchoredPosition3D;
                pos.x = arrPosX_[2];
                _curChatToolTip[i].txtChatMsg[2].rectTransform.anchoredPosition3D = pos;

                pos = _curChatToolTip[i].txtChatMsg[3].rectTransform.anchoredPosition3D;
                pos.x = arrPosX_[3];
                _curChatToolTip[i].txtChatMsg[3].rectTransform.anchoredPosition3D = pos;

                pos = _curChatToolTip[i].txtChatMsg[4].rectTransform.anchoredPosition3D;
                pos.x = arrPosX_[4];
                _curChatToolTip[i].txtChatMsg[4].rectTransform.anchoredPosition3D = pos;

                pos = _curChatToolTip[i].txtChatMsg[5].rectTransform.anchoredPosition3D;
                pos.x = arrPosX_[5];
                _curChatToolTip[i].txtChatMsg[5].rectTransform.anchoredPosition3D = pos;
            }
        }

        /// <summary>
        /// Moves the grade image sideways to the single x value, keeping its y and z.
        /// </summary>
        private void SetChatToolTipGrade(float GradeX_)
        {
            for (int i = 0; i < 2; i++)
            {
                Vector3 pos = _curChatToolTip[i].imgGrade.rectTransform.anchoredPosition3D;
                pos.x = GradeX_;
                _curChatToolTip[i].imgGrade.rectTransform.anchoredPosition3D = pos;
            }
        }

        /// <summary>
        /// Link messages show all four message parts and the grade image. Notices show only the
        /// nickname label. Every other type shows the nickname and the first message only.
        /// </summary>
        private void SetChatToolTipEnable(Packet.DataType.eChatMessageType type_)
        {
            for (int i = 0; i < 2; i++)
            {
                if (type_ == Packet.DataType.eChatMessageType.Link)
                {
                    Extension.Show(_curChatToolTip[i].txtChatMsg[2].gameObject);
                    Extension.Show(_curChatToolTip[i].txtChatMsg[3].gameObject);
                    Extension.Show(_curChatToolTip[i].txtChatMsg[4].gameObject);
                    Extension.Show(_curChatToolTip[i].txtChatMsg[5].gameObject);
                    Extension.Show(_curChatToolTip[i].imgGrade.gameObject);
                }
                else if (type_ == Packet.DataType.eChatMessageType.Notice)
                {
                    Extension.Hide(_curChatToolTip[i].txtChatMsg[2].gameObject);
                    Extension.Hide(_curChatToolTip[i].txtChatMsg[3].gameObject);
                    Extension.Hide(_curChatToolTip[i].txtChatMsg[4].gameObject);
                    Extension.Hide(_curChatToolTip[i].txtChatMsg[5].gameObject);
                    Extension.Hide(_curChatToolTip[i].imgGrade.gameObject);
                }
                else
                {
                    Extension.Show(_curChatToolTip[i].txtChatMsg[2].gameObject);
                    Extension.Hide(_curChatToolTip[i].txtChatMsg[3].gameObject);
                    Extension.Hide(_curChatToolTip[i].txtChatMsg[4].gameObject);
                    Extension.Hide(_curChatToolTip[i].txtChatMsg[5].gameObject);
                    Extension.Hide(_curChatToolTip[i].imgGrade.gameObject);
                }
            }
        }

        /// <summary>
        /// Shows the tooltip panel picked by the last click, waits TOOLTIP_DIRECTION_TIME, then
        /// hides the one named by the current fields. OnClick_BtnToolTip stops it by name before
        /// restarting it, so only one runs at a time and each click restarts the full wait.
        /// </summary>
        private IEnumerator ToolTipDirection()
        {
            // Needs a prior OnClick_BtnToolTip, because _CurToolTip starts as Max, which lies
            // outside the array's columns.
            _txtToolTip[(int)_CurPanelTopMenu, (int)_CurToolTip].transform.parent.gameObject.Show();

            yield return new WaitForSeconds(TOOLTIP_DIRECTION_TIME);

            _txtToolTip[(int)_CurPanelTopMenu, (int)_CurToolTip].transform.parent.gameObject.Hide();
        }

        #endregion

        #region OnClick Method

        // PanelTopMenu
        private void OnClick_BtnToolTip(eTopMenuType ePanelTopMenu_, eToolTip eToolTip_)
        {
            // The previously clicked kind is hidden in the half that was just clicked, since only
            // that index is used here. The new half and kind are then recorded for
            // ToolTipDirection.
            if (_prevToolTip != eToolTip.Max)
                _txtToolTip[(int)ePanelTopMenu_, (int)_prevToolTip].transform.parent.gameObject.Hide();

            _prevToolTip = eToolTip_;

            _CurPanelTopMenu = ePanelTopMenu_;

            _CurToolTip = eToolTip_;

            StopCoroutine("ToolTipDirection");
            StartCoroutine("ToolTipDirection");
        }

        /// <summary>
        /// Hides the chat line in both halves at once. A running ChatToolTipDirection still reaches
        /// its own hide step later.
        /// </summary>
        private void OnClick_BtnChatToolTip()
        {
            for (int i = 0; i < 2; i++)
            {
                Extension.Hide(_curChatToolTip[i].tmContent.gameObject);
            }
        }

        #endregion
        #endregion

        #region Unity Methods

        /// <summary>
        /// Builds the bar. It finds both halves' widgets by path, wires the buttons of both halves
        /// to OnClick_BtnTopMenu or the back handler, and loads the table limits and goods effects.
        /// It then sets up the tooltips and the mail badge. _accountSetInfoData is loaded here
        /// because the power methods read it on every Update.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            SetSizeDeltaToOne();
            _beforeTime = Time.realtimeSinceStartup;

            _tmTopMenuRoot[0] = Find("Panel_Main");
            _txtStagePower_Main = Find("Panel_Main/Panel_GoodsAdventurePower/Text_Value").GetComponent<Text>();
            _txtStagePowerTime_Main = Find("Panel_Main/Panel_GoodsAdventurePower/Text_StagePowerTime").GetComponent<Text>();
            _txtMoneyData_Main[(int)eMoneyType.Gold] = Find("Panel_Main/Panel_GoodsGold/Text_Value").GetComponent<Text>();
            _txtMoneyData_Main[(int)eMoneyType.Cash] = Find("Panel_Main/Panel_GoodsCash/Text_Value").GetComponent<Text>();
            _txtMoneyData_Main[(int)eMoneyType.FriendShipPoint] = Find("Panel_Main/Panel_GoodsFriendshipPoint/Text_Value").GetComponent<Text>();

            _tmTopMenuRoot[1] = Find("Panel_Sub");

            Find<Button>("Panel_Sub/Button_Back").AddEvent(OnClick_BtnBackward);
            _txtPanelName = Find("Panel_Sub/Text_PanelName").GetComponent<Text>();
            _imgPoint_Sub = Find<Image>("Panel_Sub/Panel_GoodsFriendshipPoint/Icon_Goods");
            _imgStagePower_Sub = Find<Image>("Panel_Sub/Panel_GoodsAdventurePower/Icon_Goods/Image");
            _txtStagePower_Sub = Find("Panel_Sub/Panel_GoodsAdventurePower/Text_Value").GetComponent<Text>();
            _txtStagePowerTime_Sub = Find("Panel_Sub/Panel_GoodsAdventurePower/Text_StagePowerTime").GetComponent<Text>();
            _txtMoneyData_Sub[(int)eMoneyType.Gold] = Find("Panel_Sub/Panel_GoodsGold/Text_Value").GetComponent<Text>();
            _txtMoneyData_Sub[(int)eMoneyType.Cash] = Find("Panel_Sub/Panel_GoodsCash/Text_Value").GetComponent<Text>();
            _txtMoneyData_Sub[(int)eMoneyType.FriendShipPoint] = Find("Panel_Sub/Panel_GoodsFriendshipPoint/Text_Value").GetComponent<Text>();
            _panelGoodsAdventurePower = Find("Panel_Sub/Panel_GoodsAdventurePower").gameObject;
            _panelGoodsGold = Find("Panel_Sub/Panel_GoodsGold").gameObject;
            _panelGoodsCash = Find("Panel_Sub/Panel_GoodsCash").gameObject;
            _panelGoodsFriendshipPoint = Find("Panel_Sub/Panel_GoodsFriendshipPoint").gameObject;
            // Captured before any guild layout is applied, so these are the prefab values that
            // UpdateGuildRaceUI_Sub restores.
            _vStagePowerSizeDelta = _txtStagePower_Sub.rectTransform.sizeDelta;
            _vStagePowerPos = _txtStagePower_Sub.rectTransform.anchoredPosition3D;

            _btnMail[0] = Find("Panel_Main/Button_Mail").GetComponent<ButtonEx>();
            _btnMail[1] = Find("Panel_Sub/Button_Mail").GetComponent<ButtonEx>();
            _btnMail[0].onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.Mail); });
            _btnMail[1].onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.Mail); });

            // Only the Mail badge is wired. Both start hidden, and SetNewMark at the end of Awake
            // turns them on when mail is waiting.
            _tmMainBadge[(int)eTopMenuButton.Mail] = Find("Panel_Main/Button_Mail/Image_New");
            _tmSubBadge[(int)eTopMenuButton.Mail] = Find("Panel_Sub/Button_Mail/Image_New");
            Extension.Hide(_tmMainBadge[(int)eTopMenuButton.Mail].gameObject);
            Extension.Hide(_tmSubBadge[(int)eTopMenuButton.Mail].gameObject);

            Find("Panel_Main/Button_Chat").GetComponent<Button>().onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.Chat); });
            Find("Panel_Sub/Button_Chat").GetComponent<Button>().onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.Chat); });
            Find<Button>("Panel_Main/Button_Setting").AddEvent(() => { OnClick_BtnTopMenu(eTopMenuButton.Setting); });
            Find<Button>("Panel_Sub/Button_Setting").AddEvent(() => { OnClick_BtnTopMenu(eTopMenuButton.Setting); });

            // Plus buttons per half, indexed 0 for Main and 1 for Sub. UpdatePlusButton toggles
            // only the Sub stage-power one.
            _btnStagePower[0] = Find<Button>("Panel_Main/Panel_GoodsAdventurePower/Button_Plus");
            _btnGold[0] = Find<Button>("Panel_Main/Panel_GoodsGold/Button_Plus");
            _btnCash[0] = Find<Button>("Panel_Main/Panel_GoodsCash/Button_Plus");
            _btnStagePower[1] = Find<Button>("Panel_Sub/Panel_GoodsAdventurePower/Button_Plus");
            _btnGold[1] = Find<Button>("Panel_Sub/Panel_GoodsGold/Button_Plus");
            _btnCash[1] = Find<Button>("Panel_Sub/Panel_GoodsCash/Button_Plus");

            _btnStagePower[0].onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.StagePower); });
            _btnGold[0].onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.Gold); });
            _btnCash[0].onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.Cash); });
            _btnStagePower[1].onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.StagePower); });
            _btnGold[1].onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.Gold); });
            _btnCash[1].onClick.AddListener(() => { OnClick_BtnTopMenu(eTopMenuButton.Cash); });

            // Data
            _accountSetInfoData = MonoSingleton<TableManager>.inst.GetAccountSetInfoData();

            // Effect
            _arrGoodsEvent[(int)eTopMenuEffect.StagePower]._tmEffect = Find("Panel_GoodsEvent/Panel_GoodsAdventurePower");
            _arrGoodsEvent[(int)eTopMenuEffect.Gold]._tmEffect = Find("Panel_GoodsEvent/Panel_GoodsGold");
            _arrGoodsEvent[(int)eTopMenuEffect.Cash]._tmEffect = Find("Panel_GoodsEvent/Panel_GoodsCash");
            _arrGoodsEvent[(int)eTopMenuEffect.FriendShipPoint]._tmEffect = Find("Panel_GoodsEvent/Panel_GoodsFriendshipPoint");

            // Each goods effect has its value label at this same path, relative to the effect
            // root.
            string path = "Group_TopGoodsRewardSet/Text_Value";

            // Runs after all four effects are found, because each label is looked up under its
            // effect.
            for (int i = 0; i < _arrGoodsEvent.Length; i++)
            {
                _arrGoodsEvent[i]._txtValue = Extension.Find<Text>(_arrGoodsEvent[i]._tmEffect, path);
            }

            // Awake_Tooltip also calls Initialize, so the tooltip buttons are wired once, here.
            Awake_Tooltip();

            SetNewMark();
        }

        /// <summary>
        /// Refreshes the stage-power counters, timers and guild checks every frame.
        /// UpdateStagePower does nothing until Init has set the panel type.
        /// </summary>
        private void Update()
        {
            UpdateStagePower();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called with the type of the panel being opened as args_[0]. The Main half appears on the
        /// lobby, and on chat when chat was opened from the lobby; every other panel gets the Sub
        /// half. A StageStart opened from anything other than AdventureMain takes the previous
        /// panel's type: a stage started from DungeonMain shows the dungeon pool and the dungeon
        /// title. The title and counter are then refreshed for that type.
        /// </summary>
        public override void Init(params object[] args_)
        {
            eUIPanelType panelType = (eUIPanelType)args_[0];

            if (panelType == eUIPanelType.LobbyMain || (panelType == eUIPanelType.ChatMain && MonoSingleton<UIManager>.inst.CanvasLobby.PrevPanelType == eUIPanelType.LobbyMain))
            {
                ShowTopMenu(eTopMenuType.Main);
            }
            else
            {
                ShowTopMenu(eTopMenuType.Sub);
            }

            if (panelType == eUIPanelType.StageStart && MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPrevPanelType && MonoSingleton<UIManager>.inst.CanvasLobby.PrevPanelType != eUIPanelType.AdventureMain)
            {
                panelType = MonoSingleton<UIManager>.inst.CanvasLobby.PrevPanelType; //어디서 진입했느냐에 따라서 갱신되는 정보를 결정한다.
            }
            _curLobbyPanelType = panelType;

            UpdatePanelName(_curLobbyPanelType);
            SetupStagePower_Sub(_curLobbyPanelType);
        }

        /// <summary>
        /// Refreshes all values each time the bar is shown, and clears any goods effect left
        /// playing from before.
        /// </summary>
        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
            UpdateView();

            SetGoodsEventHide();
        }

        /// <summary>
        /// Shows one half and hides the other. Any value other than Main or Sub changes nothing.
        /// </summary>
        public void ShowTopMenu(eTopMenuType topMenuType_)
        {
            switch (topMenuType_)
            {
                case eTopMenuType.Main:
                    Extension.Show(_tmTopMenuRoot[(int)eTopMenuType.Main].gameObject);
                    Extension.Hide(_tmTopMenuRoot[(int)eTopMenuType.Sub].gameObject);
                    break;

                case eTopMenuType.Sub:
                    Extension.Hide(_tmTopMenuRoot[(int)eTopMenuType.Main].gameObject);
                    Extension.Show(_tmTopMenuRoot[(int)eTopMenuType.Sub].gameObject);
                    break;
            }
        }

        /// <summary>
        /// Refreshes every counter, the plus button, the point icon, the Sub layout and the
        /// stage-power icon from current data. The layout, icon and plus button follow
        /// _curLobbyPanelType, so they match the panel given to the last Init.
        /// </summary>
        private void UpdateView()
        {
            //팝업이 진행중에는 업데이트 하지 않습니다
            if (true == MonoSingleton<UIManager>.inst.CanvasLobby.IsCurPanelLayerType_PanelPopup)
                return;

            UpdateGold();
            UpdateCash();
            UpdateFriendShipPoint();
            UpdateStagePower();
            UpdatePlusButton();
            UpdatePoint_Sub();
            UpdateGuildRaceUI_Sub();
            UpdateStagePowerIcon_Sub();
        }

        /// <summary>
        /// Both halves get the same value, even though only one half is visible at a time.
        /// </summary>
        private void UpdateGold()
        {
            SetupGold_Main(MonoSingleton<DataManager>.inst.CurGold);
            SetupGold_Sub(MonoSingleton<DataManager>.inst.CurGold);
        }

        private void UpdateCash()
        {
            SetupCash_Main(MonoSingleton<DataManager>.inst.CurCash);
            SetupCash_Sub(MonoSingleton<DataManager>.inst.CurCash);
        }

        private void UpdateFriendShipPoint()
        {
            SetupFriendShipPoint_Main(MonoSingleton<DataManager>.inst.CurFriendShipPoint);
            SetupFriendShipPoint_Sub(MonoSingleton<DataManager>.inst.CurFriendShipPoint);
        }

        /// <summary>
        /// Per-frame refresh. It does nothing before Init or while a popup-layer panel is current.
        /// The lobby uses the Main counter and timer, and any other tracked panel uses the Sub pair
        /// for its own pool. The guild checks then run whatever the panel is, each only when its
        /// content is open in GameConfig.
        /// </summary>
        private void UpdateStagePower()
        {
            if (_curLobbyPanelType == eUIPanelType.None)
                return;

            //팝업이 진행중에는 업데이트 하지 않습니다
            if (null != MonoSingleton<UIManager>.inst.CanvasLobby.CurPanel &&
                true == MonoSingleton<UIManager>.inst.CanvasLobby.IsCurPanelLayerType_PanelPopup)
                return;

            if (_curLobbyPanelType == eUIPanelType.LobbyMain)
            {
                SetupStagePower_Main();
                SetupStagePowerTime_Main();
            }
            else
            {
                SetupStagePower_Sub(_curLobbyPanelType);
                SetupStagePowerTime_Sub(_curLobbyPanelType);
            }

            if (GameConfig.OpenContents_GuildRace)
            {
                UpdateGuildRaceStagePower();
            }

            if (GameConfig.OpenContents_GuildMatchUp)
            {
                UpdateGuildMatchUpStagePower();
            }
        }

        /// <summary>
        /// Hides the Sub plus button on arena, dungeon and guild panels, whose pools differ from
        /// the adventure pool. On any other panel the button stays and opens the shop's power
        /// category through OnClick_BtnTopMenu.
        /// </summary>
        private void UpdatePlusButton()
        {
            switch (_curLobbyPanelType)
            {
                case eUIPanelType.DungeonMain:
                case eUIPanelType.StoryDungeon:
                case eUIPanelType.TabooTower:
                case eUIPanelType.CollectingDungeon:
                case eUIPanelType.ExamTower:
                case eUIPanelType.PvpMain:
                case eUIPanelType.Arena:
                case eUIPanelType.GuildRace:
                case eUIPanelType.GuildRaceDetail:
                case eUIPanelType.GuildMatchUp:
                case eUIPanelType.GuildMatchUpSelect:
                case eUIPanelType.GuildMatchUpStart:
                    Extension.Hide(_btnStagePower[(int)eTopMenuType.Sub].gameObject);
                    break;
                default:
                    Extension.Show(_btnStagePower[(int)eTopMenuType.Sub].gameObject);
                    break;
            }
        }

        /// <summary>
        /// Counts waiting mail as CurMailCount plus the stored mail list, and any mail turns the
        /// badge on in both halves. It never turns the badge off, so with no mail it stays as Awake
        /// left it.
        /// </summary>
        private void SetNewMark()
        {
            int totalCount = MonoSingleton<DataManager>.inst.CurMailCount + MonoSingleton<DataManager>.inst.DIC_MAIL_DATA.Count;
            if (totalCount > 0)
            {
                SetBadge(eTopMenuButton.Mail, true);
            }
        }
		/// <summary>
		/// Hides every goods effect that is still active and clears the flag. Nothing is done when
		/// no effect was started since the last hide. Any Invoke already scheduled still runs later
		/// and hides its effect again.
		/// </summary>
		private void SetGoodsEventHide()
		{
			if (!_isGoodsEventShow)
				return;
			
			for(int i = 0; i < _arrGoodsEvent.Length; i++)
			{
				if (_arrGoodsEvent[i]._tmEffect.gameObject.activeSelf)
				{
					Extension.Hide(_arrGoodsEvent[i]._tmEffect.gameObject);
				}
			}
			
			_isGoodsEventShow = false;
		}
		
        #endregion
    }
}
