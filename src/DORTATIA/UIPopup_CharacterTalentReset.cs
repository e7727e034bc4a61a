/*
 * Shows a popup for resetting the current character's talents, with the reset cost and the points
 * that come back. Show sets the returned-point count from the character level and the active
 * talent type's points. It takes the price from the reset table row for the next reset. Confirm
 * checks cash or gold against that price before sending the reset packet. On success the reply
 * stores the new reset count, both point pools and money, resets the talents, refreshes the talent
 * panel, closes this popup and shows a message; other result codes only show an error popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_CharacterTalentReset : UIControl
    {
        //=============================================
        Image   _imgPriceIcon;
        Text    _txtPriceValue;
        Text    _txtReturnPoint;


        //=============================================
        #region Virtual Functions
        protected override void Awake()
        {
            base.Awake();

            _imgPriceIcon   = this.Find<Image>( "Panel_Popup/Group_Reset/Image_Icon" );
            _txtPriceValue  = this.Find<Text>( "Panel_Popup/Group_Reset/Text" );
            _txtReturnPoint = this.Find<Text>( "Panel_Popup/Text_PointValue" );

            this.Find<Button>( "Panel_Popup/Button_Cancel" ).onClick.AddListener( OnClick_BtnCancle );
            this.Find<Button>( "Panel_Popup/Button_Confirm" ).onClick.AddListener( OnClick_BtnRest );
            
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            SetUp();
        }
        #endregion
        //==========================================
        void SetUp()
        {
            SetReturnPoint();
            SetPrice();
        }



        void SetReturnPoint()
        {
            int totalPoint = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel;
            int point = 0;
            
            // MatchUpTalent reads the guild match-up pool, and every other talent type reads the
            // normal TalentPoint.
            if(MonoSingleton<DataManager, DontDestroyable>.inst.CurTalentType == Packet.DataType.eTalentType.MatchUpTalent )
            {
               point = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.GuildMatchUp_TalentPoint;
            }
            else 
            {
                point = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.TalentPoint;
            }

            // Example: at level 30 with 12 points for the active type, the popup shows 30 - 12 =
            // 18.
            int returnPoint = totalPoint - point;
            _txtReturnPoint.text = returnPoint.ToStringMoney();

        }

        void SetPrice()
        {
            int count = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterTalentResetCount;

            // Rows are keyed by reset number, so count + 1 is the next reset: after 2 resets, row
            // 3 gives the price.
            CharTalentResetInfoData charTalentResetInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCharTalentResetInfoData( count + 1 );
            
            // If there is no row for that number, the icon and the price text keep their previous
            // values.
            if ( charTalentResetInfoData != null )
            {
                _imgPriceIcon.sprite    = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_PriceType( charTalentResetInfoData.PriceType );
                _txtPriceValue.text     = charTalentResetInfoData.PriceValue.ToStringMoney();
            }
        }


        bool TalentResetPacketCheck()
        {
            // Looks up the price row for the next reset, count + 1, using the reset count stored
            // on CurCharacterData.
            int count = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.TalentResetCount;

            CharTalentResetInfoData charTalentResetInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCharTalentResetInfoData( count + 1 );
            
            // A missing row, or a price type other than Cash or Gold, passes the check and lets
            // the packet go out.
            if ( charTalentResetInfoData != null )
            {
                if ( charTalentResetInfoData.PriceType == Packet.DataType.ePriceType.Cash )
                {

                    // Only a balance strictly below the price fails, so having exactly enough cash
                    // passes; on failure a table message is shown.
                    if ( MonoSingleton<DataManager, DontDestroyable>.inst.CurCash < charTalentResetInfoData.PriceValue )
                    {                        
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 20659 ) );
                        return false;
                    }

                }
                else if ( charTalentResetInfoData.PriceType == Packet.DataType.ePriceType.Gold )
                {
                    
                    if ( MonoSingleton<DataManager, DontDestroyable>.inst.CurGold  < charTalentResetInfoData.PriceValue )
                    {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 20658 ) );
                        return false;
                    }
                }
            }

            return true;

        }


        //=============================================
        #region Virtual Functions
        void OnClick_BtnCancle()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup() ;
        }

        void OnClick_BtnRest()
        {
            // The pending-packet guard runs first, then the local price check, so no request goes
            // out while another reply is awaited or when funds are short.
            if ( MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket ) return;
            if ( TalentResetPacketCheck() == false )return;

            SendPkt_CharacterTalentReset();
        }
        #endregion

        #region Send Packet
        void SendPkt_CharacterTalentReset()
        {
            Packet.PKTCharacterTalentReset  pkt = new Packet.PKTCharacterTalentReset();
            pkt.AccountSN           = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey             = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.CharacterSN         = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
            // The reset request names only the current talent type besides the credentials; no
            // price or count is sent.
            pkt.TalentType          = MonoSingleton<DataManager, DontDestroyable>.inst.CurTalentType;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket( pkt , RecvPkt_CharacterTalentReset );
        }

        void RecvPkt_CharacterTalentReset( Packet.Base.IPacket pkt_ )
        {

            Packet.PKTCharacterTalentResetResult pkt = (Packet.PKTCharacterTalentResetResult)pkt_;

            switch ( pkt.ResultCode )
            {
                case Packet.PKTCharacterTalentResetResult.eResultCode.SUCCEED :
                    // Counts, points and money are stored from the reply before
                    // ResetCharacterTalent and the panel refresh run, and the hero talent new mark
                    // is switched on.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Hero( eNewMark_Hero.Talent , true );
                    // This stores the count that SetPrice reads, so the next time the popup opens
                    // it shows the following row's price.
                    MonoSingleton<DataManager, DontDestroyable>.inst.CharacterTalentResetCount = pkt.TalentResetCount;
                    MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.TalentPoint                = pkt.CharacterTalentPoint;
                    MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.GuildMatchUp_TalentPoint   = pkt.CharacterTalentPointMatchUp;
                    MonoSingleton<GameManager, DontDestroyable>.inst.UpdateMoney( pkt.MoneyData );
                    MonoSingleton<DataManager, DontDestroyable>.inst.ResetCharacterTalent( );
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelCharTalent.UpdateTalentReset();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
                    
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 20662 ) );
                    
                    // Chat member information is sent last, after the local talent state has
                    // changed.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
                    break;
                default :
                    // Failure codes change no local state.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup( pkt, pkt.ResultCode );                    
                    break;
            }
            
        }
        #endregion

    }
}
