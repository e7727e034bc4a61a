/*
 * Renders one row of the friend screen, either a pending request to the local player or a
 * recommended player, and sends the matching friend packet when a button is pressed. SetUp picks
 * the row's data from a DataManager list by index and mask type. It then fills the icon, grade,
 * level, name, last-login text and button labels, and fixes whether the second button invites or
 * declines. Each button handler sends one packet with the local account serial and auth key. The
 * reply callback reads the row's stored data to update the friend panel and show a popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using Packet;
using Packet.Base;

namespace DORTATIA
{
    public class UIEntry_FriendInvite : UIControl
    {
        /// <summary>
        /// Holds the child widgets looked up once in Awake; btnInvite is the second button, which
        /// either sends a request or declines depending on _IsInvite, and txtInvite is its label.
        /// </summary>
        struct sUIData
        {
            public Image   imgIlust;
            public Image   imgRank;
            public Text    txtLevel;
            public Text    txtName;
            public Text    txtConnect;
            public Button  btnAccept;
            public Button  btnInvite;
            public Text    txtInvite;
        }

        /// <summary>
        /// Row data chosen in SetFriendData; the reply handlers read this field again when the
        /// server answers, so it must still describe the row that sent the request.
        /// </summary>
        cFriendSummaryData _FriendSummaryData;
        sUIData _UIData;
        /// <summary>
        /// Position in whichever DataManager list _CurMaskType selects.
        /// </summary>
        int _CurIndex;

        /// <summary>
        /// True for a recommended player, where the second button sends a friend request; false for
        /// a pending request, where it declines.
        /// </summary>
        bool           _IsInvite;
        eFriendMaskType    _CurMaskType;

        /// <summary>
        /// Threshold for the last-login units: a unit is shown only when it is greater than this.
        /// </summary>
        static readonly int EMPTY_TIME = 0;

        //------------------------------------------------------------------------------
        // Awake
        //------------------------------------------------------------------------------
        protected override void Awake()
        {
            base.Awake ();

            _UIData.imgIlust = Find("Image_Illust").GetComponent<Image>();
            _UIData.imgRank = Find("Image_Illust/Image_Rank").GetComponent<Image>();
            _UIData.txtLevel = Find("Text_Level").GetComponent<Text>();
            _UIData.txtName = Find("Text_Name").GetComponent<Text>();
            _UIData.txtConnect = Find("Text_Login").GetComponent<Text>();
            _UIData.btnAccept = Find("Button_Accept").GetComponent<Button>();
            // The second button is routed to OnClick_BtnInvite, which chooses request or decline
            // from _IsInvite at click time.
            _UIData.btnInvite = Find("Button_Refuse").GetComponent<Button>();
            
            _UIData.btnAccept.onClick.AddListener(() => { OnClick_BtnAccept(); });
            _UIData.btnInvite.onClick.AddListener(() => { OnClick_BtnInvite(); });

            _UIData.txtInvite = Find("Button_Refuse/Text_Refuse").GetComponent<Text>();
        }
        
        //------------------------------------------------------------------------------
        // Show
        //------------------------------------------------------------------------------
        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }

        //------------------------------------------------------------------------------
        // SetUp
        //------------------------------------------------------------------------------
        public void SetUp(int index_, eFriendMaskType MaskType_)
        {
            _CurIndex = index_;
            _CurMaskType = MaskType_;

            // Must run before the rest of SetUp and before any button is used, since every display
            // step and packet reads the data loaded here.
            SetFriendData();

            // 캐릭터 이미지
            SetCharIcon();

            // 캐릭터 등급
            SetCharRank();

            // 레벨
            SetLevel();

            // 이름
            SetName();

            // 접속 시간
            SetConnect();

            // 초대 하기
            SetInvite();
        }

        /// <summary>
        /// Copies one entry from the list matching the mask type; for any other mask type neither
        /// branch runs, so the previous data and _IsInvite remain, or stay null and false on a
        /// first call. The index must be within the chosen list or the indexer throws.
        /// </summary>
        void SetFriendData()
        {
            //수락 대기중
            if (_CurMaskType == eFriendMaskType.WaitAccept) 
            {
                _FriendSummaryData = MonoSingleton<DataManager>.inst.ListAcceptStandby[_CurIndex];
                _IsInvite = false;
            }
            //초대 목록
            else if (_CurMaskType == eFriendMaskType.Recommend)
            {
                _FriendSummaryData = MonoSingleton<DataManager>.inst.ListRecommend[_CurIndex];
                _IsInvite = true;
            }
        }

        void SetCharIcon()
        {            
            _UIData.imgIlust.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Costume(_FriendSummaryData.CostumeIndex);
        }

        void SetCharRank()
        {
            _UIData.imgRank.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_CharacterGrade(_FriendSummaryData.CharacterGrade);
        }


        void SetLevel()
        {
            _UIData.txtLevel.text = _FriendSummaryData.Level.ToStringLevel();
        }

        void SetName()
        {
            _UIData.txtName.text = _FriendSummaryData.NickName;
        }

        void SetConnect()
        {
            // Elapsed time since the friend's last login against the local clock; only the largest
            // nonzero unit is shown. Example: 2 days 5 hours ago gives Days 2 and the text "2"
            // plus the day suffix, with hours dropped; 3 hours 40 minutes gives "3" plus the hour
            // suffix.
            TimeSpan loginTime = DateTime.Now - _FriendSummaryData.LoginDateTime;
            int day = loginTime.Days;
            int hour = loginTime.Hours;
            int minute = loginTime.Minutes;

            string dayText = string.Empty;
            if (day > EMPTY_TIME)
            {
                string value = MonoSingleton<TableManager>.inst.GetTxtMessage(20213); // 일 전
                dayText = day.ToString() + value;
            }
            else if (hour > EMPTY_TIME)
            {
                string value = MonoSingleton<TableManager>.inst.GetTxtMessage(20214); // 시간 전
                dayText = hour.ToString() + value;
            }
            else if (minute > EMPTY_TIME)
            {
                string value = MonoSingleton<TableManager>.inst.GetTxtMessage(20215); // 분 전
                dayText = minute.ToString() + value;
            }
            else
            {
                // Under one minute, and also when the login time is ahead of the local clock so
                // every unit is zero or negative, the text is rounded up to 1 minute.
                string value = MonoSingleton<TableManager>.inst.GetTxtMessage(20215); // 분 전
                dayText = "1" + value;
            }

            string message = MonoSingleton<TableManager>.inst.GetTxtMessage(20212); // 접속
            // The final label is the prefix message, a space, then the elapsed text.
            _UIData.txtConnect.text = message + " " + dayText;
        }

        void SetInvite()
        {
            // Pending rows show the accept button, and the second button then declines;
            // recommended rows hide the accept button, and the second button then sends a request,
            // each with its own table label.
            if (_IsInvite == false)
            {
                _UIData.btnAccept.gameObject.Show();
                _UIData.txtInvite.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20542); //수락
            }
            else
            {
                _UIData.btnAccept.gameObject.Hide();
                _UIData.txtInvite.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20543); // 초대
            }
        }
        //------------------------------------------------------------------------------
        // Btn
        //------------------------------------------------------------------------------
        bool FriendAcceptCheck()
        {
            int friendCount = MonoSingleton<DataManager>.inst.ListGameFriend.Count;
            // Accepting is refused locally once the friend list holds 50 or more entries; a popup
            // is shown instead and no packet is sent.
            if (friendCount >= 50)         //친구 최대 인원 넘어감
            {
                string title = MonoSingleton<TableManager>.inst.GetTxtMessage(20225);
                string message = MonoSingleton<TableManager>.inst.GetTxtMessage(20224);

                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(title, message, null, null);
				
                return false;
            }

            return true;
        }

        public void OnClick_BtnAccept()
        {
            // Ignores clicks while another packet is in flight, so a repeated tap does not send a
            // second request.
            if (true == MonoSingleton<NetworkManager>.inst.IsSendingPacket)
                return;

            if (FriendAcceptCheck())
            {
                SendPkt_FriendAccept();
            }
        }

        public void OnClick_BtnInvite()
        {
            if (true == MonoSingleton<NetworkManager>.inst.IsSendingPacket)
                return;

            // The same button covers two actions: a request for recommended rows, a decline for
            // pending rows.
            if (true == _IsInvite)
            {
                SendPkt_FriendRequest();
            }
            else
            {
                SendPkt_FriendDeny();
            }
        }

        void SendPkt_FriendAccept()
        {
            // The packet identifies the local account by its serial and auth key and the target by
            // the row's account serial; the reply comes back to RecvPkt_FriendAccept.
            PKTFriendAccept sendPakcet = new PKTFriendAccept();
            sendPakcet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;                       
            sendPakcet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            sendPakcet.FriendAccountSN = _FriendSummaryData.AccountSN;

            MonoSingleton<NetworkManager>.inst.SendPacket(sendPakcet, RecvPkt_FriendAccept);
        }

        void RecvPkt_FriendAccept(IPacket pkt_)
        {
            // The cast assumes NetworkManager hands this callback the result type paired with the
            // accept request.
            PKTFriendAcceptResult recvPacekt = (PKTFriendAcceptResult)pkt_;
            PKTFriendAcceptResult.eResultCode resultCode = recvPacekt.ResultCode;

            switch (resultCode)
            {
                case PKTFriendAcceptResult.eResultCode.SUCCEED:
                    {
                        // On success the friend is first added to the friend list with the
                        // server's previous delete time, then the row is removed from the list for
                        // the current mask type.
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelFriendMain.FriendAdd(_CurMaskType, _FriendSummaryData, recvPacekt.PrevDeleteDateTime);
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelFriendMain.FriendDelete(_CurMaskType, _FriendSummaryData);

                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20544), null, null, null);
                    }
                    break;
				
				default:
                    {
                        // Any other result code is handed, with the packet, to the lobby's result
                        // popup.
                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(recvPacekt, recvPacekt.ResultCode);
                    }
                    break;
            }
        }

        void SendPkt_FriendDeny()
        {
            PKTFriendDeny sendPakcet = new PKTFriendDeny();
            sendPakcet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;                       
            sendPakcet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            sendPakcet.FriendAccountSN = _FriendSummaryData.AccountSN;

            MonoSingleton<NetworkManager>.inst.SendPacket(sendPakcet, RecvPkt_FriendDeny);
        }

        void RecvPkt_FriendDeny(IPacket pkt_)
        {
            PKTFriendDenyResult recvPacekt = (PKTFriendDenyResult)pkt_;
            PKTFriendDenyResult.eResultCode resultCode = recvPacekt.ResultCode;

            switch (resultCode)
            {
                case PKTFriendDenyResult.eResultCode.SUCCEED:
                    {
                        // A successful decline only removes the row; no friend is added.
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelFriendMain.FriendDelete(_CurMaskType, _FriendSummaryData);

                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20546), null, null, null);
                    }
                    break;
				
				default:
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(recvPacekt, recvPacekt.ResultCode);
                    }
                    break;
            }
        }

        void SendPkt_FriendRequest()
        {
            PKTFriendRequest sendPakcet = new PKTFriendRequest();
            sendPakcet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;                       
            sendPakcet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            sendPakcet.FriendAccountSN = _FriendSummaryData.AccountSN;

            MonoSingleton<NetworkManager>.inst.SendPacket(sendPakcet, RecvPkt_FriendRequest);
        }

        void RecvPkt_FriendRequest(IPacket pkt_)
        {
            PKTFriendRequestResult recvPacekt = (PKTFriendRequestResult)pkt_;

            switch (recvPacekt.ResultCode)
            {
			    case PKTFriendRequestResult.eResultCode.SUCCEED:
                {
                    MonoSingleton<UIManager>.inst.CanvasLobby.PanelFriendMain.FriendDelete(_CurMaskType, _FriendSummaryData);
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20545), null, null, null);
                }
                break;

                // These three results also remove the row from the current list, as on success,
                // but show the server's result popup instead of the success message.
                case PKTFriendRequestResult.eResultCode.TARGET_FRIEND_LIST_MAX:
                case PKTFriendRequestResult.eResultCode.TARGET_IS_A_FRIEND:
                case PKTFriendRequestResult.eResultCode.FIND_IN_ACCEPT_STANDBYLIST:
                {
                    MonoSingleton<UIManager>.inst.CanvasLobby.PanelFriendMain.FriendDelete(_CurMaskType, _FriendSummaryData);
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(recvPacekt, recvPacekt.ResultCode);
                }
                break;

                default:
                {
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(recvPacekt, recvPacekt.ResultCode);
                }
                break;
            }
        }
    }
}
