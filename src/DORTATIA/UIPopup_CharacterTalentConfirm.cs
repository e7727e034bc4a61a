/*
 * Shows a confirmation popup for one character talent and, on OK, asks the server to apply it.
 * Init receives the talent data as its first argument, and Show fills the icon, name, description
 * and point cost from that data. OK sends the talent packet with the account credentials and the
 * current talent type. On success the reply updates cash, talent points and the selected talent,
 * swaps this popup for the result popup and sends a chat member update; any other result code
 * shows an error popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_CharacterTalentConfirm : UIControl
    {
        //===============================================
        Image   _imgTalentIcon;
        Text    _txtTalentName;
        Text    _txtTalentDes;
        Text    _txtNeededPoints;
        Button  _btnCancel;
        Button  _btnOk;
        //===============================================
        CharacterTalentData     _talentData;
        Txt_Character_TalentData  _txt_talentData;

        //===============================================
        #region Virtual Functions
        protected override void Awake()
        {
            base.Awake();

            // The child paths are fixed, and Awake caches these components once so Show can refill
            // them each time the popup opens.
            _imgTalentIcon      = Find("Panel_Popup/Image_Skill").GetComponent< Image >();
            _txtTalentName      = Find("Panel_Popup/Text_SkillName").GetComponent< Text >();
            _txtTalentDes       = Find("Panel_Popup/Text_SkillNotice").GetComponent< Text >();
            _txtNeededPoints    = Find("Panel_Popup/Text_PointValue").GetComponent< Text >();

            _btnCancel  = Find("Panel_Popup/Button_Cancle").GetComponent<Button>();
            _btnOk      = Find("Panel_Popup/Button_Get").GetComponent<Button>();

            _btnCancel.onClick.AddListener   ( OnClick_BtnCancel );
            _btnOk.onClick.AddListener       ( OnClick_BtnOk );

        }

        public override void Init( params object[] args_ )
        {
            base.Init( args_ );

            // With no arguments, both fields keep whatever they held before, so Show relies on an
            // earlier Init having set _talentData.
            if ( args_.IsNullOrEmpty() == false )
            {
                _talentData = args_[0] as CharacterTalentData;
                _txt_talentData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_CharacterTalentData( _talentData.Talent_Index );
            }
            
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            SetTalentInfo();

        }
        #endregion

        void SetTalentInfo()
        {
            _imgTalentIcon.sprite       = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterTalent( _talentData );
            _txtTalentName.text         = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_CharacterTalentData( _talentData.Talent_Index).Name;
            _txtTalentDes.text          = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_CharacterTalentData( _talentData.Talent_Index) .Description;
            _txtNeededPoints.text       = _talentData.Active_Point.ToStringMoney() +" Points" ; 
        }


        void SendPkt_CharacterTalent()
        {
            Packet.PKTCharacterTalent pkt = new Packet.PKTCharacterTalent();
            pkt.AccountSN               = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey                 = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.CharacterSN             = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
            // CharacterTalentType is the talent's own type from its data, while TalentType is the
            // current talent type held by DataManager; the server receives both.
            pkt.CharacterTalentType     = _talentData.Type;
            pkt.TalentType              = MonoSingleton<DataManager, DontDestroyable>.inst.CurTalentType;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket( pkt, RecvPkt_CharacterTalent );
                
        }


        void RecvPkt_CharacterTalent( Packet.Base.IPacket pkt_ )
        {
            Packet.PKTCharacterTalentResult pkt = (Packet.PKTCharacterTalentResult)pkt_;

            switch ( pkt.ResultCode )
            {
                case Packet.PKTCharacterTalentResult.eResultCode.SUCCEED:                        
                    MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(pkt.Cash);
                    // Both point pools are refreshed from the reply, because it carries the normal
                    // count and the match-up count together.
                    MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCharacterTalentPoint( pkt.CharacterTalentPoint , pkt.CharacterTalentPointMatchUp);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetCurTalentIndex( _talentData.Type , _talentData.Talent_Index);
                    // The confirm popup is closed before the result popup opens, and the same
                    // talent data is passed on to it.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterTalentResult, _talentData );
                    MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
                    break;
                default:
                    // Any code other than SUCCEED leaves local state unchanged and only reports
                    // the result.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( pkt, pkt.ResultCode );
                    break;
            }
            
        }


        //=============================================================
        #region Virtual Functions
        public void OnClick_BtnCancel()
        {
            // Cancel is ignored while any packet is pending, matching the guard on OK.
            if ( MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket ) return;
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }

        public void OnClick_BtnOk()
        {
            // The guard keeps a second click from sending a duplicate request before the reply
            // arrives.
            if ( MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket ) return;
            SendPkt_CharacterTalent();
        }
        #endregion

     

    }
}
