/*
 * Shows the stats and requirements of the guild's next buff level, and requests that level-up from
 * the server. Show calls SetUp each time, which reads the current buff level from DataManager,
 * looks up the next level's table row and fills the texts. The level-up button first checks
 * locally that the guild level and points are enough, then sends a packet. On success, the reply
 * updates the stored guild points and the guild main panel, and closes the popup.
 */
using System.Text;
using Packet;
using Packet.Base;
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{
    public class UIPopup_GuildBuffLevelUp : UIControl
    {

        #region CACHE

        /// <summary>
        /// The indexes 0 to 2 are life, attack and defense, matching the first three BuffStatValue
        /// entries of the table row.
        /// </summary>
        private Text[] _txtBuffStatValue;
        private Text _txtCurBuffLevel;
        private Text _txtNextBuffLevel;
        private Text _txtActiveGuildLevel;
        private Text _txtActiveGuildPoint;

        private Button _btnLevelUp;
        private Button _btnClose;
        #endregion
        #region GUILD_INFO

        /// <summary>
        /// Set in SetUp on every Show and sent as BuffLevel, so the request names the level shown,
        /// not one recomputed at click time.
        /// </summary>
        private int _NextGuildBuffLevel;
        #endregion
        //------------------------------------------------------------------------------------------

        #region UNITY_CALLBACK
        protected override void Awake()
        {
            base.Awake();

            _txtBuffStatValue = new Text[3];
            _txtBuffStatValue[0] = Find("Panel_Popup/Text_LifeValue").GetComponent<Text>();
            _txtBuffStatValue[1] = Find("Panel_Popup/Text_AttackValue").GetComponent<Text>();
            _txtBuffStatValue[2] = Find("Panel_Popup/Text_DefenseValue").GetComponent<Text>();

            _txtCurBuffLevel = Find("Panel_Popup/Text_GuildBuffLevelBefore").GetComponent<Text>();
            _txtNextBuffLevel = Find("Panel_Popup/Text_GuildBuffLevelAfter").GetComponent<Text>();
            _txtActiveGuildLevel = Find("Panel_Popup/Text_TermsValue").GetComponent<Text>();
            _txtActiveGuildPoint = Find("Panel_Popup/Text_PointValue").GetComponent<Text>();

            _btnLevelUp = Find("Panel_Popup/Button_Get").GetComponent<Button>();
            _btnLevelUp.onClick.AddListener(Onclick_BtnLevelUp);

            _btnClose = Find("Panel_Popup/Button_Cancle").GetComponent<Button>();
            _btnClose.onClick.AddListener(OnClick_BtnClose);
        }
        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            SetUp();
        }

        #endregion

        private void SetUp()
        {
            // For example, with a current buff level of 4, the popup describes level 5 and looks
            // up row 5.
            _NextGuildBuffLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL + 1;

            GuildInfo_BuffInfoData guildBuffData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_BuffInfoData(_NextGuildBuffLevel);

            // When there is no row for the next level, nothing is written and the texts keep
            // whatever they held before.
            if (guildBuffData != null)
            {
                // This assumes the row has at least three BuffStatValue entries.
                for (int i = 0; i < 3; i++)
                {
                    SetBuffStatValue(i, guildBuffData);
                }

                SetGuildBuffLevel(_NextGuildBuffLevel);
                SetNeedGuildLevel(guildBuffData);
                SetNeedGuildPoint(guildBuffData);
            }
        }

        private void SetBuffStatValue(int BuffIndex_, GuildInfo_BuffInfoData BuffInfoData_)
        {
            StringBuilder ValueText = new StringBuilder();
            ValueText.Append("( ");
            // The "00" format pads to two digits, so a minimum of 5 and a maximum of 12 give "(
            // 05% ~ 12% )". Larger values print in full.
            ValueText.Append(BuffInfoData_.BuffStatValue[BuffIndex_].MinValue.ToString("00"));
            ValueText.Append("% ~ ");
            ValueText.Append(BuffInfoData_.BuffStatValue[BuffIndex_].MaxValue.ToString("00"));
            ValueText.Append("% )");

            _txtBuffStatValue[BuffIndex_].text = ValueText.ToString();
        }

        private void SetGuildBuffLevel(int NextGuildBuffLevel_)
        {
            // The current level is derived back from the next one, so that both texts come from
            // the same number.
            int curLevel = NextGuildBuffLevel_ - 1;

            _txtCurBuffLevel.text = curLevel.ToStringLevel();
            _txtNextBuffLevel.text = NextGuildBuffLevel_.ToStringLevel();
        }

        private void SetNeedGuildLevel(GuildInfo_BuffInfoData BuffInfoData_)
        {
            string Msg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20486);
            _txtActiveGuildLevel.text = Msg + " " + BuffInfoData_.Need_GuildLevel.ToStringLevel();
        }

        private void SetNeedGuildPoint(GuildInfo_BuffInfoData BuffInfoData_)
        {
            string Msg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20488);
            // The "###,##0" format groups thousands and prints at least one digit, so 12345
            // becomes "12,345" with a comma separator, and 0 becomes "0".
            _txtActiveGuildPoint.text = BuffInfoData_.Need_GuildPoint.ToString("###,##0") + " " + Msg;
        }

        /// <summary>
        /// Recomputes the next level from live data rather than from _NextGuildBuffLevel. Guild
        /// level is checked before points, and only the first shortfall is reported. The popup is
        /// built from a new result packet with a local code, so it reads like the matching server
        /// result.
        /// </summary>
        private bool GuildBuffLevelUpCheck()
        {
            int NextBuffLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL + 1;
            GuildInfo_BuffInfoData GuildBuffInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_BuffInfoData(NextBuffLevel);

            if (GuildBuffInfoData != null)
            {
                int Cur_GuildLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL;
                if (Cur_GuildLevel < GuildBuffInfoData.Need_GuildLevel)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildBuffLevelResult(), PKTGuildBuffLevelResult.eResultCode.NOT_ENOUGH_GUILD_LEVEL);
                    return false;
                }

                int Cur_GuildPoint = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_POINT;
                if (Cur_GuildPoint < GuildBuffInfoData.Need_GuildPoint)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildBuffLevelResult(), PKTGuildBuffLevelResult.eResultCode.NOT_ENOUGH_GUILD_POINT);
                    return false;
                }
            }
            else
            {
                ((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20569));
                return false;
            }

            return true;
        }

        private void Onclick_BtnLevelUp()
        {
            // Clicks are ignored while another packet is in flight, which keeps a double press
            // from sending two requests.
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
                return;

            if (GuildBuffLevelUpCheck())
                SendPkt_GuildBuffLevelUp();
        }

        private void OnClick_BtnClose()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }

        private void SendPkt_GuildBuffLevelUp()
        {
            PKTGuildBuffLevel PACKET = new PKTGuildBuffLevel();
            PACKET.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            PACKET.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            PACKET.BuffLevel = _NextGuildBuffLevel;

            // The reply is delivered to RecvPkt_GuildBuffLevelUp.
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(PACKET, RecvPkt_GuildBuffLevelUp);
        }

        private void RecvPkt_GuildBuffLevelUp(IPacket pkt_)
        {
            // The cast requires the reply to be a PKTGuildBuffLevelResult; any other type would
            // throw here.
            PKTGuildBuffLevelResult RECV_PKT = (PKTGuildBuffLevelResult)pkt_;
            PKTGuildBuffLevelResult.eResultCode eRESULT = RECV_PKT.ResultCode;

            if (eRESULT != PKTGuildBuffLevelResult.eResultCode.SUCCEED)
            {
                // On failure, the server's code is shown and this popup stays open, so the player
                // can retry.
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(RECV_PKT, RECV_PKT.ResultCode);
                return;
            }

            // The GuildPoint in the reply is applied as the guild's stored point value.
            MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.Apply_Point(RECV_PKT.GuildPoint);

            // The panel is given the stored buff level plus one, the level just bought; for
            // example, a stored level of 4 gives 5.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildBuffLevel(MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL + 1);
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildPoint(RECV_PKT.GuildPoint);
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.Refresh_Buff();
            // The popup is closed before the success message, so the message appears over the
            // guild panel.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
            ((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20571));
        }
    }
}
