/*
 * Shows one row of a guild search result and lets the player visit that guild. SetUp copies a
 * guild list entry into widgets cached in Awake. The Visit button sends a visit packet for the
 * stored guild serial, and the result callback opens the visit panel or handles failure. The row
 * has no join or selection actions.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.Base;
using Packet.Data;

namespace DORTATIA
{
    public class UIEntry_GuildSearch : UIControl
    {
        /// <summary>
        /// Child widget references, looked up once in Awake by child object name. Each named child
        /// must exist in the row prefab.
        /// </summary>
        struct sUIData
        {
            public Transform tmFreeJoinMark;
            public Image imgGuildEmblem;
            public Text txtGuildName;
            public Text txtGuildMasterName;
            public Text txtGuildLevel;
            public Button btnVisit;
        }
        
        int                     _itemIdx;
        sUIData                 _UIData;

        cGuildListData          _GuildListData;

        /// <summary>
        /// The Visit button is wired directly through onClick.AddListener, and no other click
        /// handlers are registered.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _UIData.tmFreeJoinMark = Find("Image_FreeJoin");
            _UIData.imgGuildEmblem = Find("Image_Illust").GetComponent<Image>();
            _UIData.txtGuildName = Find("Text_GuildName").GetComponent<Text>();
            _UIData.txtGuildMasterName = Find("Text_GuildMasterName").GetComponent<Text>();
            _UIData.txtGuildLevel = Find("Text_Level").GetComponent<Text>();

            _UIData.btnVisit = Find("Button_Visit").GetComponent<Button>();
            _UIData.btnVisit.onClick.AddListener(OnClick_BtnVisit);
        }

        /// <summary>
        /// Runs the base show and then SetSizeDeltaToOne; unlike a request row, there is no
        /// per-show state to reset.
        /// </summary>
        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }

        public void SetUp(int itemIdx_, cGuildListData GuildListData_)
        {
            _itemIdx = itemIdx_;
            _GuildListData = GuildListData_;
            
            SetFreeJoinMark(_GuildListData.FREE_JOIN);
            SetGuildEmblem(_GuildListData.EMBLEM);
            SetGuildName(_GuildListData.GUILD_NAME);
            SetGuildMasterName(_GuildListData.GUILD_MASTER_NAME);
            SetGuildLevel(_GuildListData.GUILD_LEVEL);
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

        #region OnClick
        /// <summary>
        /// Blocks the visit while any packet is in flight, or while the guild main panel is open
        /// and its buff direction is playing. IsExistPanel is checked first, so PanelGuildMain is
        /// only read when that panel exists.
        /// </summary>
        public void OnClick_BtnVisit()
        {
            if (NetworkManager.inst.IsSendingPacket)
                return;

            // 버프 연출이 재생중
            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.GuildMain) &&
                UIManager.inst.CanvasLobby.PanelGuildMain.IsBuffDirectionStart)
                return;

            SendPkt_GuildVisit();
        }
        #endregion

        # region - PKT -

        void SendPkt_GuildVisit()
        {
            PKTGuildVisit pkt = new PKTGuildVisit();

            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;
            pkt.Guild_SN = _GuildListData.GUILD_SN;

            NetworkManager.inst.SendPacket(pkt, RecvPkt_GuildVisit);
        }

        /// <summary>
        /// Success opens the visit panel with only the result packet. NOT_GUILD_MEMBER clears the
        /// local guild data and the main panel's guild data, steps back one panel, and then shows
        /// the result popup. Other codes only show the popup.
        /// </summary>
        void RecvPkt_GuildVisit(IPacket pkt_)
        {
            PKTGuildVisitResult pktRecv = (PKTGuildVisitResult)pkt_;

            switch (pktRecv.ResultCode)
            {
                case PKTGuildVisitResult.eResultCode.SUCCEED:
                    UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildVisit, true, pktRecv);
                    break;

                case PKTGuildVisitResult.eResultCode.NOT_GUILD_MEMBER:
                    DataManager.inst.GuildDataClear(false);
                    UIManager.inst.CanvasLobby.PanelGuildMain.GuildDataClear();
                    UIManager.inst.CanvasLobby.BackwardPanel();
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    break;

                default:
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    break;
            }
        }

        #endregion
    }
}
