/*
 * Fills a profile popup for a chat speaker from the chat notify packet passed to Init, and handles
 * its friend, block, visit and close buttons. Init stores the packet only if args_[0] is a
 * PKTSayNotifyResult, and only then fills the widgets from it. The friend and visit buttons each
 * send a request with the player's own account number and auth key plus the speaker's account
 * number. Each response comes back to the matching Recv handler. Blocking changes only
 * DataManager's local block list and sends no packet here.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet;

namespace DORTATIA
{
    /// <summary>
    /// Chat캐릭터 프로필 팝업
    /// </summary>
    public class UIPopup_ChatCharacterInfo : UIControl
    {
        /// <summary>
        /// The button handlers dereference this without a null check, so Init must have stored a
        /// packet before any button is used.
        /// </summary>
        private PKTSayNotifyResult _pktSayNotifyResult;

        private Image _imgCostume;
        private Image _imgCharGrade;
        private Text _txtCostumeName;
        private Text _txtLevel;
        private Text _txtNickName;
        private Text _txtBlock;
        private Button _btnFriend;
        private Transform _tmVisitBtnBack;


        protected override void Awake()
        {
            base.Awake();

            _imgCostume     = Find<Image>("Panel_Popup/CharacterCostume/Image_Illust");
            _imgCharGrade   = Find<Image>("Panel_Popup/CharacterCostume/Image_Rank");
            _txtCostumeName = Find<Text>("Panel_Popup/CharacterCostume/Text_CostumeName");
            _txtLevel       = Find<Text>("Panel_Popup/Text_Level");
            _txtNickName    = Find<Text>("Panel_Popup/Text_Name");
            _txtBlock       = Find<Text>("Panel_Popup/Button_Block/Text");

            _btnFriend      = Find<Button>("Panel_Popup/Button_Friend");
            _btnFriend.AddEvent(OnClick_BtnFriend);

            Find<Button>("Panel_Popup/Button_Visit").AddEvent(OnClick_BtnVisit);
            Find<Button>("Panel_Popup/Button_Block").AddEvent(OnClick_BtnBlock);
            Find<Button>("Panel_Popup/Button_Close").AddEvent(OnClick_BtnClose);
            _tmVisitBtnBack = Find("Panel_Popup/Image_Button_Visit_Shadow");
            // The visit shadow starts hidden; SetVisitBtn shows it only while IsInstantScene
            // reports the Battle scene.
            this._tmVisitBtnBack.Hide();
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // An empty argument list, or a first argument of another type, skips all setters and
            // leaves values from any earlier Init on screen.
            if (false == args_.IsNullOrEmpty() &&
                true == SetData(args_))
            {                
                SetFriendRequest();
                SetBlock();
                SetCostume();
                SetCharGrade();
                SetCharLevel();
                SetCharNickName();
                SetVisitBtn();
            }
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }
        
        private bool SetData(params object[] args_)
        {
            // The 'as' cast yields null for any other type, which turns into a false return.
            _pktSayNotifyResult = args_[0] as PKTSayNotifyResult;
            if (_pktSayNotifyResult == null)
                return false;

            return true;
        }

        private void SetFriendRequest()
        {
            // The friend button is hidden once a request to this account is already recorded in
            // DataManager.
            _btnFriend.Active(!MonoSingleton<DataManager>.inst.IsExistChatFriendRequest(_pktSayNotifyResult.AccountSN));
        }
        private void SetBlock()
        {
            // The label depends on whether the account is in the block list; OnClick_BtnBlock
            // switches between the same two messages after toggling.
            if(MonoSingleton<DataManager>.inst.IsExistBlock(_pktSayNotifyResult.AccountSN))
            {
                _txtBlock.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20885);
            }
            else
            {
                _txtBlock.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20884);
            }
        }

        private void SetCostume()
        {
            _imgCostume.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Costume(_pktSayNotifyResult.CostumeIndex);

            var ctis = MonoSingleton<TableManager>.inst.GetTxtCostumeInfoData(_pktSayNotifyResult.CostumeIndex);
            // If no costume text entry is found, the name keeps its previous text while the
            // illustration is still replaced.
            if(ctis != null)
            {
                _txtCostumeName.text = ctis.Name;
            }
        }
        private void SetCharGrade()
        {
            _imgCharGrade.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_CharacterGrade(_pktSayNotifyResult.CharacterGrade);
        }
        private void SetCharLevel()
        {
            _txtLevel.text = _pktSayNotifyResult.CharacterLevel.ToStringLevel();
        }
        private void SetCharNickName()
        {
            _txtNickName.text = _pktSayNotifyResult.NickName;
        }
        private void SetVisitBtn()
        {
            _tmVisitBtnBack.SetActive(MonoSingleton<UIManager>.inst.IsInstantScene(eSceneType.Battle));
        }


        private void OnClick_BtnClose()
        {
            MonoSingleton<UIManager>.inst.ClosePopup();
        }

        private void OnClick_BtnFriend()
        {
            // Ignored while another packet is in flight, so repeated taps cannot send duplicate
            // requests.
            if(true == MonoSingleton<NetworkManager>.inst.IsSendingPacket)
                return;

            SendPkt_FriendRequest();
        }
        private void OnClick_BtnBlock()
        {
            // Toggles the local block state: it unblocks or blocks, shows a one-button message,
            // and swaps the label to match the new state.
            if (MonoSingleton<DataManager>.inst.IsExistBlock(_pktSayNotifyResult.AccountSN))
            {
                MonoSingleton<DataManager>.inst.RemoveChatBlock(_pktSayNotifyResult.AccountSN);
                MonoSingleton<UIManager>.inst.ShowPopup_OneButton(MonoSingleton<TableManager>.inst.GetTxtMessage(20888), null, null, null);
                _txtBlock.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20884);
            }
            else
            {
                MonoSingleton<DataManager>.inst.AddChatBlock(_pktSayNotifyResult.AccountSN, _pktSayNotifyResult.NickName);
                MonoSingleton<UIManager>.inst.ShowPopup_OneButton(MonoSingleton<TableManager>.inst.GetTxtMessage(20887), null, null, null);
                _txtBlock.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20885);
            }            
        }
        private void OnClick_BtnVisit()
        {
            // Visiting is refused during the Battle scene, the same condition under which
            // SetVisitBtn shows the shadow over the button.
            if(MonoSingleton<NetworkManager>.inst.IsSendingPacket || 
               MonoSingleton<UIManager>.inst.IsInstantScene(eSceneType.Battle))
                return;

            SendPkt_FriendVisit();
        }

        #region Send Packet
        /// <summary>
        /// Builds the request from the player's own account number and auth key and the speaker's
        /// account number; the reply goes to RecvPkt_FriendRequest.
        /// </summary>
        private void SendPkt_FriendRequest()
        {
            PKTFriendRequest packet = new PKTFriendRequest();
            packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            packet.FriendAccountSN = _pktSayNotifyResult.AccountSN;

            MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_FriendRequest);
        }
        #endregion
        #region Recv Packet
        private void RecvPkt_FriendRequest(Packet.Base.IPacket pkt_)
        {
            // A response of any other type is dropped silently.
            PKTFriendRequestResult packet = pkt_ as PKTFriendRequestResult;
            if (null == packet)
                return;

            switch (packet.ResultCode)
            {
                case PKTFriendRequestResult.eResultCode.SUCCEED:
                    {
                        MonoSingleton<UIManager>.inst.ShowPopup_OneButton(MonoSingleton<TableManager>.inst.GetTxtMessage(20545), null, null, null);

                        MonoSingleton<DataManager>.inst.AddChatFriendRequest(_pktSayNotifyResult.AccountSN, _pktSayNotifyResult.NickName);
                        _btnFriend.DisableEx();
                    }
                    break;
                // For local state these four codes are handled like success: the request is
                // recorded and the button disabled so it cannot be resent, but the popup shows the
                // result-code message instead.
                case PKTFriendRequestResult.eResultCode.TARGET_FRIEND_LIST_MAX:
                case PKTFriendRequestResult.eResultCode.TARGET_IS_A_FRIEND:
                case PKTFriendRequestResult.eResultCode.FIND_IN_ACCEPT_STANDBYLIST:
                case PKTFriendRequestResult.eResultCode.FIND_IN_MY_ACCEPT_STANDBYLIST:
                    {
                        MonoSingleton<UIManager>.inst.ShowPopup_OneButton<PKTFriendRequestResult.eResultCode>(packet, packet.ResultCode, null, null, null);

                        MonoSingleton<DataManager>.inst.AddChatFriendRequest(_pktSayNotifyResult.AccountSN, _pktSayNotifyResult.NickName);
                        _btnFriend.DisableEx();
                    }
                    break;
                // Any other code only shows its message, and the button stays usable for another
                // try.
                default:
                    MonoSingleton<UIManager>.inst.ShowPopup_OneButton<PKTFriendRequestResult.eResultCode>(packet, packet.ResultCode, null, null, null);
                    break;
            }
        }

        /// <summary>
        /// Carries the same fields as the friend request; the reply goes to RecvPkt_FriendVisit.
        /// </summary>
        private void SendPkt_FriendVisit()
        {
            PKTFriendVisit packet = new PKTFriendVisit();
            packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            packet.FriendAccountSN = _pktSayNotifyResult.AccountSN;

            MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_FriendVisit);
        }
        private void RecvPkt_FriendVisit(Packet.Base.IPacket pkt_)
        {
            PKTFriendVisitResult packet = pkt_ as PKTFriendVisitResult;
            if (null == packet)
                return;

            switch(packet.ResultCode)
            {
                case PKTFriendVisitResult.eResultCode.SUCCEED:
                    {
                        // The visit data is stored first; then the lobby's popup is closed and the
                        // visit main panel is opened.
                        MonoSingleton<DataManager>.inst.SetupVisitData(eVisitType.Somebody, _pktSayNotifyResult.AccountSN, _pktSayNotifyResult.NickName, packet);

                        MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
                        MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.VisitMain);
                    }
                    break;
                default:
                    // Failures are shown through CanvasLobby's popup method rather than
                    // UIManager's, unlike the friend request handler.
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup<PKTFriendVisitResult.eResultCode>(packet, packet.ResultCode, null, null, null);
                    break;
            }
        }
        #endregion
    }
}
