/*
 * Shows a guild level-up confirmation. Init takes the current level from args_[0], derives the
 * next level and the points it needs from the level table, and fills three texts. A click on level
 * up is ignored while a packet is in flight; otherwise it checks grade and guild points locally
 * before sending the target level. On success it updates the guild main panel's level and points,
 * closes, shows a message and posts a system history entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Packet;
using Packet.DataType;
using Packet.Base;

namespace DORTATIA
{    
    public class UIPopup_GuildLevelUp : UIControl
    {
        //---------------------------------------------------------------------------------------------
        // Value : Text
        private Text _txtCurLevel = null;
        private Text _txtNextLevel = null;
        private Text _txtNeedPoint = null;

        // Value : Button
        private Button _btnClose = null;
        private Button _btnLevelUp = null;

        // Var
        private int _CurGuildLevel = 0;
        private int _NextGuildLevel = 0;
        private int _NeedPoint = 0;
        //---------------------------------------------------------------------------------------------
        // Main Functions
        //---------------------------------------------------------------------------------------------
        protected override void Awake()
        {
            base.Awake();

            // Set Text & Button
            _txtCurLevel = Find("Panel_Popup/Text_Before").GetComponent<Text>();
            _txtNextLevel = Find("Panel_Popup/Text_After").GetComponent<Text>();
            _txtNeedPoint = Find("Panel_Popup/Text_PointValue").GetComponent<Text>();

            _btnClose = Find("Panel_Popup/Button_Cancle").GetComponent<Button>();
            _btnLevelUp = Find("Panel_Popup/Button_LevelUp").GetComponent<Button>();

            // EventTrigger & Add Listener
            _btnClose.onClick.AddListener(() => OnClick_BtnClose());
            _btnLevelUp.onClick.AddListener(() => OnClick_BtnLevelUp());

            string LocalString = MonoSingleton<TableManager>.inst.GetTxtMessage(20477);
            Text txtNeedPoint = Find("Panel_Popup/Text_Point").GetComponent<Text>();
            // The static label gets its localized text once, with " : " appended, while the point
            // value itself goes in _txtNeedPoint.
            txtNeedPoint.text = LocalString + " : ";
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // The reset matters for _NeedPoint. SetData always overwrites both levels, but it sets
            // the point cost only when the next level's table row exists.
            _CurGuildLevel = 0;
            _NextGuildLevel = 0;
            _NeedPoint = 0;
            // args_[0] must be a boxed int, or the cast throws. Init has to run before a level-up
            // click, or the request would go out for level 0.
            int GuildLevel = (int)args_[0];
            SetUp(GuildLevel);
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }
        //---------------------------------------------------------------------------------------------
        // Function
        //---------------------------------------------------------------------------------------------
        private void SetUp(int GuildLevel_)
        {
            SetData(GuildLevel_);
            SetCurLevel();
            SetNextLevel();
            SetNeedPoint();
        }

        private void SetData(int GuildLevel_)
        {
            _CurGuildLevel = GuildLevel_;
            // For example, current level 3 gives next level 4, and the cost comes from row 4. If
            // that row is missing, _NeedPoint stays 0, "0" is shown and the point check passes.
            _NextGuildLevel = GuildLevel_ + 1;

            GuildInfo_LevelInfoData GuildLevelData = MonoSingleton<TableManager>.inst.GetGuildInfo_LevelInfoData(_NextGuildLevel);
            if (GuildLevelData != null)
            {
                _NeedPoint = GuildLevelData.Need_GuildPoint;
            }
        }

        private void SetCurLevel()
        {
            string LocalString = MonoSingleton<TableManager>.inst.GetTxtMessage(20476);
            // Both level texts use the number followed by the same localized word, for example "3
            // " plus the text of message 20476.
            _txtCurLevel.text = _CurGuildLevel.ToString() + " " + LocalString;
        }

        private void SetNextLevel()
        {
            string LocalString = MonoSingleton<TableManager>.inst.GetTxtMessage(20476);
            _txtNextLevel.text = _NextGuildLevel.ToString() + " " + LocalString;
        }

        private void SetNeedPoint()
        {
            _txtNeedPoint.text = _NeedPoint.ToString();
        }
        //---------------------------------------------------------------------------------------------
        // OnClick Function
        //---------------------------------------------------------------------------------------------
        // Check
        private bool GuildLevelUpCheck()
        {
            // The grade check is skipped when no member data is loaded, so only a loaded
            // non-Master is rejected here.
            if (MonoSingleton<DataManager>.inst.MY_GUILD_MEMBER_DATA != null && MonoSingleton<DataManager>.inst.MY_GUILD_MEMBER_DATA.GRADE != Packet.DataType.eGuildGrade.Master)
            {
                // A code from another result type is reused only to pick the popup's message.
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildMemberGradeResult(), PKTGuildMemberGradeResult.eResultCode.NOT_GUILD_MASTER);
                return false;
            }

            int CurGuildPoint = MonoSingleton<DataManager>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_POINT;
            // Suppose the guild has 500 points and 800 are needed: the request is rejected. Equal
            // amounts pass.
            if (CurGuildPoint < _NeedPoint)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildBuffLevelResult(), PKTGuildBuffLevelResult.eResultCode.NOT_ENOUGH_GUILD_POINT);
                return false;
            }

            return true;
        }
        // OnClick_Event
        public void OnClick_BtnClose()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
        }
        public void OnClick_BtnLevelUp()
        {
            // Clicks are dropped while any request is in flight, so repeated clicks cannot send a
            // second level-up.
            if (MonoSingleton<NetworkManager>.inst.IsSendingPacket)
            {
                return;
            }

            if (GuildLevelUpCheck())
            {
                SendPkt_GuildLevelUp();
            }
        }
        //---------------------------------------------------------------------------------------------
        // Send & Recv Function
        //---------------------------------------------------------------------------------------------
        // GuildLevelUp
        private void SendPkt_GuildLevelUp()
        {
            PKTGuildLevel SendPacket = new PKTGuildLevel();
            SendPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            SendPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            // The target level is sent, not the current one.
            SendPacket.Level = _NextGuildLevel;

            MonoSingleton<NetworkManager>.inst.SendPacket(SendPacket, RecvPkt_GuildLevelUp);
        }
        private void RecvPkt_GuildLevelUp(IPacket pkt_)
        {
            PKTGuildLevelResult RecvPacket = (PKTGuildLevelResult)pkt_;

            PKTGuildLevelResult.eResultCode ResultCode = RecvPacket.ResultCode;
            if (ResultCode == PKTGuildLevelResult.eResultCode.SUCCEED)
            {
                // The level comes from the local _NextGuildLevel, while the points come from the
                // server's reply. The popup is closed before the success message so the message is
                // not closed with it.
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelGuildMain.SetGuildLevel(_NextGuildLevel);
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelGuildMain.SetGuildPoint(RecvPacket.GuildPoint);
                MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20563));
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelGuildMain.SendPktGuildHistory(eGuildHistory.System, eGuildSystemMessage.GuildLevelUp);
            }
            else
            {
                // The failure code is handed to the popup, which picks the message from this
                // result type.
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(RecvPacket, RecvPacket.ResultCode);
            }
        }
    }
}
