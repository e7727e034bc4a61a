/*
 * A list entry for one friend shows the friend's illustration, rank icon, level, nickname and time
 * since last login, and offers delete, visit and friendship-point buttons. SetUp stores the index
 * and friend type, reads the friend record from DataManager's game-friend list, then fills each
 * widget, while Apply refreshes only the record and the point button. Each button sends a request
 * packet through NetworkManager with a matching receive callback. The shared _IsPacket flag makes
 * those buttons ignore clicks until that callback clears it. On success the receive handlers
 * update DataManager and the lobby panels; otherwise they show popups built from the result code.
 */
namespace DORTATIA
{
    using VELDANIA;
    using Packet;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIEntry_FriendOne : UIControl
    {
        /// <summary>
        /// Zero threshold that SetConnect compares against the day, hour and minute parts of the
        /// elapsed time.
        /// </summary>
        private static readonly int EMPTY_TIME = 0;

        /// <summary>
        /// Filled by SetFriendData only when the friend type is Game; every display setter, button
        /// handler and packet reads it.
        /// </summary>
        private cFriendData _FriendData;

        private sUIData _UIData;

        /// <summary>
        /// Position in DataManager.ListGameFriend; it is also passed to SetupVisitData and used to
        /// write the new gift date back into that list.
        /// </summary>
        private int _CurIndex;

        /// <summary>
        /// True while a request sent from this entry awaits its reply; each receive handler sets it
        /// back to false at its end, whatever the result code.
        /// </summary>
        private bool _IsPacket;

        private eFriendType _CurFriendType;

        public int CurIndex
        {
            get
            {
                return this._CurIndex;
            }
            // The setter discards its value, so _CurIndex changes only through SetUp.
            private set
            {
            }
        }

        /// <summary>
        /// Caches the child widgets by path under this entry and wires the three buttons to their
        /// click handlers; for example, the rank image is found under Image_Illust.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this._UIData.imgIlust = this.Find("Image_Illust").GetComponent<Image>();
            this._UIData.imgRank = this.Find("Image_Illust/Image_Rank").GetComponent<Image>();
            this._UIData.txtLevel = this.Find("Text_Level").GetComponent<Text>();
            this._UIData.txtName = this.Find("Text_Name").GetComponent<Text>();
            this._UIData.txtConnect = this.Find("Text_Login").GetComponent<Text>();
            this._UIData.btnDelete = this.Find("Button_Delete").GetComponent<Button>();
            this._UIData.btnVisit = this.Find("Button_Visit").GetComponent<Button>();
            this._UIData.btnFriendShipPoint = this.Find("Button_Honor").GetComponent<Button>();
            this._UIData.btnDelete.onClick.AddListener(delegate {
                this.OnClick_BtnDelete();
            });
            this._UIData.btnVisit.onClick.AddListener(delegate {
                this.OnClick_BtnVisit();
            });
            this._UIData.btnFriendShipPoint.onClick.AddListener(delegate {
                this.OnClick_BtnFriendShipPoint();
            });
        }

        public override void Show()
        {
            base.Show();
            this.SetSizeDeltaToOne();
        }

        /// <summary>
        /// SetFriendData has to run first, because every setter after it reads _FriendData.
        /// </summary>
        public void SetUp(int index_, eFriendType friendType_)
        {
            this._CurIndex = index_;
            this._CurFriendType = friendType_;
            this.SetFriendData();
            this.SetCharIcon();
            this.SetCharRank();
            this.SetLevel();
            this.SetName();
            this.SetConnect();
            this.SetFriendShipPoint();
        }

        /// <summary>
        /// Re-reads the record and refreshes only the point button, leaving icons and labels as
        /// SetUp left them.
        /// </summary>
        public void Apply()
        {
            this.SetFriendData();
            this.SetFriendShipPoint();
        }

        private void SetFriendData()
        {
            if (this._CurFriendType == eFriendType.Game)
            {
                this._FriendData = MonoSingleton<DataManager, DontDestroyable>.inst.ListGameFriend[this._CurIndex];
            }
        }

        private void SetCharIcon()
        {
            this._UIData.imgIlust.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(this._FriendData.FRIEND_SUMMARY_DATA.CostumeIndex);
        }

        private void SetCharRank()
        {
            this._UIData.imgRank.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(this._FriendData.FRIEND_SUMMARY_DATA.CharacterGrade);
        }

        private void SetLevel()
        {
            this._UIData.txtLevel.text = this._FriendData.FRIEND_SUMMARY_DATA.Level.ToStringLevel();
        }

        private void SetName()
        {
            this._UIData.txtName.text = this._FriendData.FRIEND_SUMMARY_DATA.NickName;
        }

        private void SetConnect()
        {
            // Days, Hours and Minutes are the parts of the span, not totals, so the first positive
            // unit is shown. For example, 2 days 5 hours gives "2" plus message 20213, and 3 hours
            // 40 minutes gives "3" plus 20214. Under one minute falls to the last branch and shows
            // "1" plus the minute text 20215. A login time later than now gives negative parts and
            // also reaches that branch.
            TimeSpan span = DateTime.Now - this._FriendData.FRIEND_SUMMARY_DATA.LoginDateTime;
            int days = span.Days;
            int hours = span.Hours;
            int minutes = span.Minutes;
            string str = string.Empty;
            if (days > EMPTY_TIME)
            {
                string txtMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20213);
                str = days.ToString() + txtMessage;
            }
            else if (hours > EMPTY_TIME)
            {
                string text2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20214);
                str = hours.ToString() + text2;
            }
            else if (minutes > EMPTY_TIME)
            {
                string text3 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20215);
                str = minutes.ToString() + text3;
            }
            else
            {
                string text4 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20215);
                str = "1" + text4;
            }
            // Message 20212 is put before the unit text, with a space between them.
            string str2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20212);
            this._UIData.txtConnect.text = str2 + " " + str;
        }

        private void SetFriendShipPoint()
        {
            // The button is disabled when IsSameDay reports that the last gift date and now fall
            // on the same day, and enabled otherwise.
            if (DateUtility.IsSameDay(this._FriendData.PointSendDateTime, DateTime.Now))
            {
                this._UIData.btnFriendShipPoint.DisableEx();
            }
            else
            {
                this._UIData.btnFriendShipPoint.EnableEx();
            }
        }

        /// <summary>
        /// Returns true only when the gift may be sent at once. If a gift was already sent today,
        /// it shows the INTERVAL_ERROR popup and returns false. If CurFriendShipPoint is 500 or
        /// more, it shows a confirmation popup whose accept callback sends the packet and sets
        /// _IsPacket itself. It then returns false, so the click handler does not send a second
        /// request.
        /// </summary>
        private bool FriendShipPointCheck()
        {
            if (DateUtility.IsSameDay(this._FriendData.PointSendDateTime, DateTime.Now))
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTFriendGiftPointsResult.eResultCode>(new PKTFriendGiftPointsResult(), PKTFriendGiftPointsResult.eResultCode.INTERVAL_ERROR, null, null, null);
                return false;
            }
            if (MonoSingleton<DataManager, DontDestroyable>.inst.CurFriendShipPoint >= 500)
            {
                string txtMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20872);
                string str2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20873);
                string str3 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12095);
                string str4 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20874);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowTwoButtonPopup(str2, txtMessage, str3, null, str4, delegate {
                    this.SendPkt_FriendShipPoint();
                    this._IsPacket = true;
                });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks for confirmation first. The text is the quoted nickname, a space, message 20217, a
        /// newline and message 20218. _IsPacket is set only inside the confirm callback, so
        /// cancelling leaves the buttons usable.
        /// </summary>
        public void OnClick_BtnDelete()
        {
            if (!this._IsPacket)
            {
                string txtMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20217);
                string str2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20218);
                string key = "\"" + this._FriendData.FRIEND_SUMMARY_DATA.NickName + "\"" + " " + txtMessage + "\n" + str2;
                string str4 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20216);
                string str5 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20219);
                string str6 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12095);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowTwoButtonPopup(key, str4, str6, null, str5, delegate {
                    this.SendPkt_FriendDelete();
                    this._IsPacket = true;
                });
            }
        }

        /// <summary>
        /// Sends the visit request at once, with no confirmation popup.
        /// </summary>
        public void OnClick_BtnVisit()
        {
            if (!this._IsPacket)
            {
                this.SendPkt_FriendVisit();
                this._IsPacket = true;
            }
        }

        public void OnClick_BtnFriendShipPoint()
        {
            // The && short-circuits: while a request is pending, FriendShipPointCheck and its
            // popups are skipped.
            if (!this._IsPacket && this.FriendShipPointCheck())
            {
                this.SendPkt_FriendShipPoint();
                this._IsPacket = true;
            }
        }

        /// <summary>
        /// All three request packets carry the player's AccountSN and AuthKey plus the friend's
        /// AccountSN; NetworkManager routes the reply to the matching receive handler.
        /// </summary>
        private void SendPkt_FriendDelete()
        {
            PKTFriendDelete packet = new PKTFriendDelete {
                AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN,
                AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey,
                FriendAccountSN = this._FriendData.FRIEND_SUMMARY_DATA.AccountSN
            };
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, new Action<Packet.Base.IPacket>(this.RecvPkt_FriendDelete));
        }

        private void RecvPkt_FriendDelete(Packet.Base.IPacket pkt_)
        {
            PKTFriendDeleteResult result = (PKTFriendDeleteResult) pkt_;
            switch (result.ResultCode)
            {
            case PKTFriendDeleteResult.eResultCode.SUCCEED:
                // On success, removes any chat friend request for this friend's account and asks
                // PanelFriendMain to drop this record from the list for the current friend type.
                MonoSingleton<DataManager, DontDestroyable>.inst.RemoveChatFriendRequest(this._FriendData.FRIEND_SUMMARY_DATA.AccountSN);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelFriendMain.FriendDelete(this._CurFriendType, this._FriendData);
                break;

            // DELECT_COUNT_MAX gets its own popup built from messages 20220, 20216 and 12069,
            // instead of the generic result-code popup.
            case PKTFriendDeleteResult.eResultCode.DELECT_COUNT_MAX:
            {
                string txtMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20220);
                string str2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20216);
                string str3 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12069);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(txtMessage, str2, str3, null);
                break;
            }
            default:
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTFriendDeleteResult.eResultCode>(result, result.ResultCode, null, null, null);
                break;
            }
            // Cleared after every outcome so the entry accepts clicks again.
            this._IsPacket = false;
        }

        /// <summary>
        /// Same request fields as the delete packet; the reply goes to RecvPkt_FriendVisit.
        /// </summary>
        private void SendPkt_FriendVisit()
        {
            PKTFriendVisit packet = new PKTFriendVisit {
                AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN,
                AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey,
                FriendAccountSN = this._FriendData.FRIEND_SUMMARY_DATA.AccountSN
            };
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, new Action<Packet.Base.IPacket>(this.RecvPkt_FriendVisit));
        }

        private void RecvPkt_FriendVisit(Packet.Base.IPacket pkt_)
        {
            PKTFriendVisitResult result = (PKTFriendVisitResult) pkt_;
            switch (result.ResultCode)
            {
            case PKTFriendVisitResult.eResultCode.SUCCEED:
            {
                string nickName = this._FriendData.FRIEND_SUMMARY_DATA.NickName;
                // The visit data is prepared from the index, nickname and result before the
                // VisitMain panel opens.
                MonoSingleton<DataManager, DontDestroyable>.inst.SetupVisitData(eVisitType.Friend, this._CurIndex, nickName, result);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.VisitMain, new object[0]);
                break;
            }
            // When the target is sanctioned, expelled or has ended membership, a two-button popup
            // appears whose extra button (text 20953) sends a delete request for this friend.
            case PKTFriendVisitResult.eResultCode.TARGET_SANCTIONS:
            case PKTFriendVisitResult.eResultCode.TARGET_PERMANENT_EXPULSION:
            case PKTFriendVisitResult.eResultCode.TARGET_TERMINATE_MEMBERSHIP:
            {
                string txtMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20953);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowTwoButtonPopup<PKTFriendVisitResult.eResultCode>(result, result.ResultCode, null, null, null, txtMessage, delegate {
                    this.SendPkt_FriendDelete();
                });
                break;
            }
            default:
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTFriendVisitResult.eResultCode>(result, result.ResultCode, null, null, null);
                break;
            }
            this._IsPacket = false;
        }

        /// <summary>
        /// Same request fields as the other packets; the reply goes to RecvPkt_FriendShipPoint.
        /// </summary>
        private void SendPkt_FriendShipPoint()
        {
            PKTFriendGiftPoints packet = new PKTFriendGiftPoints {
                AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN,
                AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey,
                FriendAccountSN = this._FriendData.FRIEND_SUMMARY_DATA.AccountSN
            };
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, new Action<Packet.Base.IPacket>(this.RecvPkt_FriendShipPoint));
        }

        private void RecvPkt_FriendShipPoint(Packet.Base.IPacket pkt_)
        {
            PKTFriendGiftPointsResult result = (PKTFriendGiftPointsResult) pkt_;
            switch (result.ResultCode)
            {
            case PKTFriendGiftPointsResult.eResultCode.SUCCEED:
                // Applies the new point total. It then writes GiftDateTime into both the
                // DataManager list entry and the local record, so a later Apply or SetUp sees the
                // same date. After that it re-disables the button through SetFriendShipPoint,
                // updates the new mark and mission data, and shows message 20538.
                MonoSingleton<GameManager, DontDestroyable>.inst.UpdateFriendShipPoint(result.FriendshipPoint);
                MonoSingleton<DataManager, DontDestroyable>.inst.ListGameFriend[this._CurIndex].PointSendDateTime = result.GiftDateTime;
                this._FriendData.PointSendDateTime = result.GiftDateTime;
                this.SetFriendShipPoint();
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelFriendMain.SetNewMark_Game();
                MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(result.MissionDataList);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20538), null, null, null);
                break;

            // Same handling as the visit reply: the extra popup button offers to delete this
            // friend.
            case PKTFriendGiftPointsResult.eResultCode.TARGET_SANCTIONS:
            case PKTFriendGiftPointsResult.eResultCode.TARGET_PERMANENT_EXPULSION:
            case PKTFriendGiftPointsResult.eResultCode.TARGET_TERMINATE_MEMBERSHIP:
            {
                string txtMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20953);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowTwoButtonPopup<PKTFriendGiftPointsResult.eResultCode>(result, result.ResultCode, null, null, null, txtMessage, delegate {
                    this.SendPkt_FriendDelete();
                });
                break;
            }
            default:
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTFriendGiftPointsResult.eResultCode>(result, result.ResultCode, null, null, null);
                break;
            }
            this._IsPacket = false;
        }
        /// <summary>
        /// Holds the widget references cached in Awake. It is a struct kept in a field, so each
        /// assignment through this._UIData changes that field in place.
        /// </summary>
        private struct sUIData
        {
            public Image imgIlust;
            public Image imgRank;
            public Text txtLevel;
            public Text txtName;
            public Text txtConnect;
            public Button btnDelete;
            public Button btnVisit;
            public Button btnFriendShipPoint;
        }
    }
}
