/*
 * Popup that shows a guild skill's icon, name, description, required guild level and point cost,
 * and requests the skill's level-up. Init passes a skill index and the current guild level to
 * SetUp. SetUp stores both, along with the skill's two table rows, in fields that the click check
 * and the response handler later read. A level-up click is ignored while a packet is in flight.
 * Otherwise the level and guild points are checked locally before PKTGuildSkill is sent. On
 * success the popup closes, the success popup opens with the same index, and the guild main
 * panel's point and skill display are refreshed.
 */
namespace DORTATIA
{
    using UnityEngine;
    using UnityEngine.UI;
    using Packet;

    public class UIPopup_GuildSkillLevelUp : UIControl
    {
        UnityEngine.UI.Image    _imgIcon        = null;
        UnityEngine.UI.Text     _txtName        = null;
        UnityEngine.UI.Text     _txtDes         = null;
        UnityEngine.UI.Text     _txtTerms       = null;
        UnityEngine.UI.Text     _txtPoint       = null;
        UnityEngine.UI.Button   _btnLevelUp     = null;
        UnityEngine.UI.Button   _btnClose       = null;

        /// <summary>
        /// The skill index and guild level are kept so the click check and the request can use them
        /// after SetUp returns.
        /// </summary>
        int _CurSkillIndex                          = 0;
        int _CurGuildLevel                          = 0;
        GuildInfo_SkillInfoData _GuildSkillInfoData = null;
        Txt_GuildInfo_SkillInfoData _txt_GuildSkillInfoData = null;

        #region init
        protected override void Awake()
        {
            base.Awake();

            _imgIcon        = Find("Panel_Popup/Image_Skill").GetComponent<UnityEngine.UI.Image>();
            _txtName        = Find("Panel_Popup/Text_SkillName").GetComponent<UnityEngine.UI.Text>();
            _txtDes         = Find("Panel_Popup/Text_SkillNotice").GetComponent<UnityEngine.UI.Text>();
            _txtTerms       = Find("Panel_Popup/Text_TermsValue").GetComponent<UnityEngine.UI.Text>();
            _txtPoint       = Find("Panel_Popup/Text_PointValue").GetComponent<UnityEngine.UI.Text>();
            _btnLevelUp     = Find("Panel_Popup/Button_Get").GetComponent<UnityEngine.UI.Button>();
            _btnClose       = Find("Panel_Popup/Button_Cancle").GetComponent<UnityEngine.UI.Button>();  
            
            _btnLevelUp.onClick.AddListener(OnClick_BtnLevelUp);
            _btnClose.onClick.AddListener(OnClick_BtnClose);
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // args_[0] and args_[1] must both be boxed ints.
            int slotIndex_  = (int)args_[0];
            int GuildLevel_ = (int)args_[1];
            SetUp(slotIndex_, GuildLevel_);
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }
        #endregion

        public void SetUp(int SkillIndex_, int CurGuildLevel_)
        {
            _CurSkillIndex = SkillIndex_;
            _CurGuildLevel = CurGuildLevel_;
            _GuildSkillInfoData  = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_SkillInfoData(SkillIndex_);
            _txt_GuildSkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtGuildSkill(SkillIndex_);
            
            // Labels are filled only when both rows exist; otherwise they keep whatever they
            // showed before.
            if (_GuildSkillInfoData != null && _txt_GuildSkillInfoData != null)
            {
                SetGuildSkillIcon(_GuildSkillInfoData.Resource);
                SetGuildSkillName(_txt_GuildSkillInfoData.SkillName);
                SetGuildSkillDes(_txt_GuildSkillInfoData.SkillDes);
                SetGuildSkillTerms(_GuildSkillInfoData.Active_GuildLevel);
                SetNeedGuildPoint(_GuildSkillInfoData.Active_Point);
            }
        }

        void SetGuildSkillIcon(string Resource_)
        {
            _imgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(Resource_);
        }

        void SetGuildSkillName(string Name_)
        {
            _txtName.text = Name_;
        }

        void SetGuildSkillDes(string Des_)
        {
            _txtDes.text = Des_;
        }

        void SetGuildSkillTerms(int Level_)
        {
            string Terms = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20486);
            // Message-table text, a space, then the level formatted by ToStringLevel.
            _txtTerms.text = string.Concat(Terms, " ", Level_.ToStringLevel());
        }

        void SetNeedGuildPoint(int Point_)
        {
            string GuildPoint = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20488);
            // The format groups thousands, so 12345 becomes "12,345" and 0 becomes "0"; the
            // message text follows after a space.
            _txtPoint.text = string.Concat(Point_.ToString("###,##0"), " ", GuildPoint);
        }
        

        bool GuildSkillLevelUpCheck()
        {   // 레벨 달성 확인
            // The level is checked before points, so only the first unmet condition is reported.
            // For example, guild level 3 against a requirement of 5 shows NOT_ENOUGH_GUILD_LEVEL
            // even if points are also short. Both popups reuse the level-up result codes.
            if (_CurGuildLevel < _GuildSkillInfoData.Active_GuildLevel)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildBuffLevelResult(), PKTGuildBuffLevelResult.eResultCode.NOT_ENOUGH_GUILD_LEVEL);
                return false;
            }
            // 포인트 확인
            int GuildPoint = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_POINT;
            // Compares against the locally cached guild point total. Having exactly the cost
            // passes.
            if (GuildPoint < _GuildSkillInfoData.Active_Point)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildBuffLevelResult(), PKTGuildBuffLevelResult.eResultCode.NOT_ENOUGH_GUILD_POINT);
                return false;
            }

            return true;
        }


        #region Network
        void OnClick_BtnLevelUp()
        {           
            // Prevents a second request while any packet is still awaiting its response.
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true)
                return;

            // 조건 확인
            if (GuildSkillLevelUpCheck())
            {
                SendPkt_GuildSkillLevelUp();
            }
        }

        void OnClick_BtnClose()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }

        void SendPkt_GuildSkillLevelUp()
        {
            // The request carries the account credentials and the stored skill index; the guild
            // level is not sent.
            PKTGuildSkill pktGuildSkill = new PKTGuildSkill();
            pktGuildSkill.AccountSN     = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pktGuildSkill.AuthKey       = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pktGuildSkill.SkillIndex    = _CurSkillIndex;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktGuildSkill, RecvPkt_GuildSkillLevelUp);
        }

        void RecvPkt_GuildSkillLevelUp(Packet.Base.IPacket pkt_)
        {
            // The handler casts the response straight to PKTGuildSkillResult.
            PKTGuildSkillResult pktGuildSkillResult = (PKTGuildSkillResult)pkt_;
            PKTGuildSkillResult.eResultCode resultCode = pktGuildSkillResult.ResultCode;

            // On failure the server's code is shown and this popup stays open, so the user can
            // retry.
            if (resultCode != PKTGuildSkillResult.eResultCode.SUCCEED)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pktGuildSkillResult, pktGuildSkillResult.ResultCode);
                return;
            }
            
            /// 팝업 닫기. 그리고 결과창 열기.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
            // The success popup gets the same skill index as its first argument. The guild point
            // comes from the response rather than from the cached total.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildSkillSuccess, _CurSkillIndex);

            
            // 데이터 갱신
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildPoint(pktGuildSkillResult.GuildPoint);

            // 스킬 정보 갱신
            if (_GuildSkillInfoData != null && _txt_GuildSkillInfoData != null)
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.Refresh_Skill(_GuildSkillInfoData, _txt_GuildSkillInfoData);
        }
        #endregion
    }
}
