/*
 * Draws one mail entry in the lobby mail list and handles claiming its reward. SetUp stores the
 * mail, its category and its list index, pulls out the data for each variant flag the mail has
 * set, then fills in the icon, reward icon, friend grade, sender name, message and remaining time.
 * The receive button first checks whether a packet is already being sent. It then runs client-side
 * checks (expiry, reward caps and storage space) and sends a receive packet. For skill select box
 * rewards, those checks and the send are moved into a callback that the skill select popup calls.
 * The server reply either grants the reward or reports an error, and the stored category and index
 * tell the mail panel which entry to remove.
 */
using VELDANIA;
using Packet;
using Packet.Base;
using Packet.DataType;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    //━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━
    //■ 메일 1개 단위 UI
    //━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━
    public class UIEntry_MailOne : UIControl
    {
        #region ▒ 상수 ▒
        //============================================================
        // 시간 표시 0인 경우
        //------------------------------------------------------------
        private static readonly int EMPTY_TIME = 0;

        /// <summary>
        /// The resolved select box index must be greater than this value before OnClick_BtnReward
        /// opens the skill select popup; otherwise the click does nothing.
        /// </summary>
        private static readonly int NONE_SKILL_SELECT_BOX_INDEX = 0;
        #endregion

        #region ▒ 메일의 변수 ▒
        //============================================================
        // UI 모음
        //------------------------------------------------------------
        private        sMailUI            _MailUI = new sMailUI();

        //============================================================
        // UI 모음
        //------------------------------------------------------------
        struct sMailUI
        {
            /// <summary>
            /// Widget references are looked up once in Awake from fixed child paths, and every Set
            /// method writes through them, so those paths must match the entry's hierarchy.
            /// </summary>
            public Image imgIllust;
            /// <summary>
            /// The grade badge sits under the illustration object; it is shown only for friend mail
            /// and hidden for every other kind.
            /// </summary>
            public Image imgGrade;
            public Image imgReward;
            public Text txtName;
            public Text txtMsg;
            /// <summary>
            /// The remaining-time label shows either a day/hour/minute countdown or a text-table
            /// message for mail with no time limit.
            /// </summary>
            public Text txtTime;
        }

        // 메일 정보
        private        cMailData          _MailData      = null;

        // 공용 메일 정보
        private        cMailGlobalData    _MailGlobalData = null;

        // 친구 메일 정보
        private        cMailFriendData    _MailFriendData = null;

        // 상점 패키지 정보
        private        cMailShopPacakgeData _MailShopPackageData = null;

        // 개별 커스텀 메일 정보
        private        cMailCustomData    _MailCustomData = null;

        // 이벤트 메일 정보
        private        cMailEventData     _MailEventData  = null;

        // 메일 대분류
        private        eMailCategory      _CurMailCatergory = eMailCategory.Max;

        // 현재 리스트 표시 상의 엔트리 인덱스
        private        int                _EntryIndex = 0;
        #endregion

        #region ▒ 기본 함수 ▒
        //============================================================
        // 초기화 1
        //------------------------------------------------------------
        protected override void Awake()
        {
            base.Awake();

            _MailUI.imgIllust = Find("Image_SkillIllust").GetComponent<Image>();
            _MailUI.imgGrade = Find("Image_SkillIllust/Image_Grade").GetComponent<Image>();
            _MailUI.imgReward = Find("Button_Reward/Image_icon").GetComponent<Image>();
            _MailUI.txtName = Find("Text_PostName").GetComponent<Text>();
            _MailUI.txtMsg = Find("Text_Messege").GetComponent<Text>();
            _MailUI.txtTime = Find("Text_StorageValue").GetComponent<Text>();

            // The handler is bound once here and reads whatever mail the latest SetUp stored when
            // it is clicked.
            Find("Button_Receive").GetComponent<Button>().AddEvent(this.OnClick_BtnReward);
        }

        //============================================================
        // 메일 세팅 
        //------------------------------------------------------------
        public void SetUp(cMailData MailData_, eMailCategory MailCategory_, int EntryIndex_)
        {
            // SetData must run first, because every Set method below reads _MailData and the
            // variant fields it fills.
            SetData(MailData_, MailCategory_, EntryIndex_);

            SetMailIcon();

            SetMailRewardIcon();

            SetMailFriendGrade();

            SetMailName();

            SetMailMsg();

            SetMailTime();
        }

        //============================================================
        // 데이터 세팅 
        //------------------------------------------------------------
        private void SetData(cMailData MailData_, eMailCategory MailCategory_, int EntryIndex_)
        {
            // The category and entry index are kept only so that MailDestory can be told which
            // list and position to remove after a claim or a failed check.
            _MailData = MailData_;
            _CurMailCatergory = MailCategory_;
            _EntryIndex = EntryIndex_;

            // Each variant getter is called only when its flag is set; fields for the other
            // variants keep whatever they held. The display methods guard each read with the same
            // flag plus a null check.
            if (_MailData.IsGlobalMail)
            {
                _MailGlobalData = _MailData.GetMailGlobalData();
            }

            if (_MailData.IsFriendMail)
            {
                _MailFriendData = _MailData.GetMailFriendData();
            }

            if (_MailData.IsShopPackageMail)
            {
                _MailShopPackageData = _MailData.GetMailShopPackageData();
            }

            if (_MailData.IsCustomMail)
            {
                _MailCustomData = _MailData.GetMailCustomData();
            }

            if (_MailData.IsEventMail)
            {
                _MailEventData = _MailData.GetMailEventData();
            }
        }

        //============================================================
        // 메일 아이콘 이미지 세팅
        //------------------------------------------------------------
        private void SetMailIcon()
        {
            // The icon is picked by the asset manager from the whole mail data object, so every
            // mail kind goes through this one call.
            Extension.SetSource(_MailUI.imgIllust, AssetManager.inst.FindImage_MailIcon(_MailData));
        }

        //============================================================
        // 메일 보상 아이콘 이미지 세팅
        //------------------------------------------------------------
        private void SetMailRewardIcon()
        {
            // Global, shop package, custom and event mail get their reward icon resource from the
            // mail panel, keyed by RewardType. Any other mail uses the RewardIcon of MailInfoData,
            // and if that is null the sprite is left as it was.
            if (_MailData.IsGlobalMail || _MailData.IsShopPackageMail || _MailData.IsCustomMail || _MailData.IsEventMail)
            {
                // 공용 메일 보상 이미지는 서버가 아닌 클라이언트에서 정의한다
                string iconRes = UIManager.inst.CanvasLobby.PanelMailMain.GetMailGlobalResource(_MailData.RewardType);
                _MailUI.imgReward.sprite = AssetManager.inst.LoadIcon_Reward(iconRes);
            }
            else if (_MailData.MailInfoData != null)
            {
                _MailUI.imgReward.sprite = AssetManager.inst.LoadIcon_Reward(_MailData.MailInfoData.RewardIcon);
            }
        }

        //============================================================
        // 친구 등급 세팅
        //------------------------------------------------------------
        private void SetMailFriendGrade()
        {
            // For friend mail the badge is set and shown only when friend data exists; if that
            // data is null, the badge keeps its previous sprite and visibility.
            if (_MailData.IsFriendMail == true)
            {
                if (_MailFriendData != null)
                {
                    _MailUI.imgGrade.sprite = AssetManager.inst.LoadIcon_CharacterGrade(_MailFriendData.CharGrade);
                    _MailUI.imgGrade.gameObject.Show();
                }
            }
            else
            {
                _MailUI.imgGrade.gameObject.Hide();
            }
        }

        //============================================================
        // 메일 보낸 사람 세팅
        //------------------------------------------------------------
        private void SetMailName()
        {
            // Branches are tried in a fixed order: friend, global, shop package, custom, event,
            // then table text. A mail with several flags takes the first matching title, and if
            // the matching variant's data is null the label is left unchanged.
            if (_MailData.IsFriendMail == true)
            {
                if (_MailFriendData != null)
                {
                    _MailUI.txtName.text = _MailFriendData.FriendNickName;
                }
            }
            else if (_MailData.IsGlobalMail == true)
            {
                if (_MailGlobalData != null)
                {
                    _MailUI.txtName.text = _MailGlobalData.MailTitle;
                }
            }
            else if (_MailData.IsShopPackageMail == true)
            {
                if (_MailShopPackageData != null)
                {
                    _MailUI.txtName.text = _MailShopPackageData.MailTitle;
                }
            }
            else if (_MailData.IsCustomMail == true)
            {
                if (_MailCustomData != null)
                {
                    _MailUI.txtName.text = _MailCustomData.MailTitle;
                }
            }
            else if (_MailData.IsEventMail == true)
            {
                if (_MailEventData != null)
                {
                    _MailUI.txtName.text = "이벤트 보상"; // 이벤트 타이틀로 입력시 길이 초과 문제 발생하여 임시 작업
                }
            }
            else if (_MailData.MailTxtInfoData != null)
            {
                // Mail with no variant flag falls back to the name from the text table data, when
                // present.
                _MailUI.txtName.text = _MailData.MailTxtInfoData.Name;
            }
        }

        //============================================================
        // 메일 내용
        //------------------------------------------------------------
        private void SetMailMsg()
        {
            // This follows the same order as SetMailName without the friend branch, so friend mail
            // takes its message from MailTxtInfoData, if present.
            if (_MailData.IsGlobalMail == true)
            {
                if (_MailGlobalData != null)
                {
                    _MailUI.txtMsg.text = _MailGlobalData.MailMessage;
                }
            }
            else if (_MailData.IsShopPackageMail == true)
            {
                if (_MailShopPackageData != null)
                {
                    _MailUI.txtMsg.text = _MailShopPackageData.MailMessage;
                }
            }
            else if (_MailData.IsCustomMail == true)
            {
                if (_MailCustomData != null)
                {
                    _MailUI.txtMsg.text = _MailCustomData.MailMessage;
                }
            }
            else if (_MailData.IsEventMail == true)
            {
                if (_MailEventData != null)
                {
                    _MailUI.txtMsg.text = _MailEventData.MailMessage;
                }
            }
            else if (_MailData.MailTxtInfoData != null)
            {
                _MailUI.txtMsg.text = _MailData.MailTxtInfoData.Message;
            }
        }

        //============================================================
        // 메일 남은 시간 확인
        //------------------------------------------------------------
        private void SetMailTime()
        {

            // A mail whose expiration falls on the same day as this far-future date is treated as
            // having no time limit. The comparison is by day, so any time on that date qualifies.
            DateTime expiration = DateUtility.XMLSafeConvertToDateTime(DateTime.Parse("3000-01-01"), false);
            bool IsUnlimitedMailPeriod = DateUtility.IsSameDay(_MailData.ExpirationDateTime, expiration);

            if (IsUnlimitedMailPeriod == true)
            {
                // Mail with no time limit shows a fixed text-table message instead of a countdown.
                _MailUI.txtTime.text = TableManager.inst.GetTxtMessage(20723);
            }
            else
            {
                // The span is measured against local DateTime.Now. Days, Hours and Minutes are the
                // components of the span, not totals, so 2 days, 3 hours and 5 minutes gives
                // day=2, hour=3 and min=5.
                TimeSpan diff = _MailData.ExpirationDateTime - DateTime.Now;
                int day = diff.Days;
                int hour = diff.Hours;
                int min = diff.Minutes;

                // Example: day=2, hour=3, min=5 builds "2" plus the day label, " 3" plus the hour
                // label and " 5" plus the minute label. Smaller units always follow the largest
                // non-zero one, even when they are zero.
                if (day > EMPTY_TIME)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(day.ToString());
                    sb.Append(TableManager.inst.GetTxtMessage(20307));  // 일
                    sb.Append(" ");
                    sb.Append(hour.ToString());
                    sb.Append(TableManager.inst.GetTxtMessage(20308)); // 시간
                    sb.Append(" ");
                    sb.Append(min.ToString());
                    sb.Append(TableManager.inst.GetTxtMessage(20309)); // 분
                    _MailUI.txtTime.text = sb.ToString();
                }
                else if (hour > EMPTY_TIME)
                {
                    // With less than a day left, only hours and minutes are shown; 4 hours and 0
                    // minutes gives "4" plus the hour label and " 0" plus the minute label.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(hour.ToString());
                    sb.Append(TableManager.inst.GetTxtMessage(20308)); // 시간
                    sb.Append(" ");
                    sb.Append(min.ToString());
                    sb.Append(TableManager.inst.GetTxtMessage(20309)); // 분
                    _MailUI.txtTime.text = sb.ToString();
                }
                else if (min > EMPTY_TIME)
                {
                    // With under an hour left, only minutes are shown, such as "12" plus the
                    // minute label.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(min.ToString());
                    sb.Append(TableManager.inst.GetTxtMessage(20309)); // 분
                    _MailUI.txtTime.text = sb.ToString();
                }
                else
                {
                    // Under a minute left, or a span already past expiry where every component is
                    // zero or negative, shows "01" with the minute label instead of zero.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("01");
                    sb.Append(TableManager.inst.GetTxtMessage(20309)); // 분
                    _MailUI.txtTime.text = sb.ToString();
                }
            }
        }

        //============================================================
        // 메일 수령 패킷 보내기전 메일 정보 체크
        //------------------------------------------------------------
        private bool CheckMailReceivePacket()
        {
            // 잘못된 메일
            if (_MailData.ExpirationDateTime == DateTime.MinValue)
            {
                // A mail whose expiration was never set (DateTime.MinValue) is removed from the
                // list and reported through the receive result popup as INVALID_MAIL, without
                // contacting the server.
                UIManager.inst.CanvasLobby.PanelMailMain.MailDestory(_MailData, _CurMailCatergory, _EntryIndex);
                UIManager.inst.CanvasLobby.ShowOneButtonPopup<PKTMailReceiveResult.eResultCode>(new PKTMailReceiveResult(), PKTMailReceiveResult.eResultCode.INVALID_MAIL);
                return false;
            }

            // 시간 제한 체크
            TimeSpan diff = _MailData.ExpirationDateTime - DateTime.Now;
            // All three components must be zero or below. A mail with 30 seconds left gives (0, 0,
            // 0) and counts as expired, while one with 1 minute left passes; after expiry the
            // components are negative and also fail.
            if (diff.Days <= 0 && diff.Hours <= 0 && diff.Minutes <= 0)
            {
                // Expired mail is removed locally and a text-table message is shown; no packet is
                // sent.
                UIManager.inst.CanvasLobby.PanelMailMain.MailDestory(_MailData, _CurMailCatergory, _EntryIndex);
                UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20619));
                return false;
            }

            // 메일 보상 타입별 보상 체크
            switch (_MailData.RewardType)
            {
                // Each currency case refuses the claim when the current amount plus RewardValue
                // would exceed a fixed cap. For example, gold 99,999,950 plus a reward of 100
                // gives 100,000,050, which is above 100,000,000, so a popup is shown and false is
                // returned.
                case eRewardType.Gold:
                    {
                        int curGold = DataManager.inst.CurGold;
                        if ((curGold + _MailData.RewardValue) > 100000000)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20784));
                            return false;
                        }
                    }
                    break;

                case eRewardType.Cash:
                    {
                        int curCash = DataManager.inst.CurCash;
                        if ((curCash + _MailData.RewardValue) > 100000000)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20785));
                            return false;
                        }
                    }
                    break;

                // Friendship points are capped at 500. With 450 held, a reward of 60 gives 510 and
                // is refused, while a reward of 50 gives exactly 500 and passes, because the test
                // is strictly greater than.
                case eRewardType.FriendshipPoint:
                    {
                        int curFriendshipPoint = DataManager.inst.CurFriendShipPoint;
                        if ((curFriendshipPoint + _MailData.RewardValue) > 500)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20786));
                            return false;
                        }
                    }
                    break;

                case eRewardType.ContributePoint:
                    {
                        int curContributePoint = DataManager.inst.CurGuildContributePoint;
                        if ((curContributePoint + _MailData.RewardValue) > 100000000)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20982));
                            return false;
                        }
                    }
                    break;

                // Power rewards read the count from a fixed slot of StagePowerDataList.DataList:
                // slot 0 here, then slots 1 to 4 in the next four cases, each with its own cap and
                // message.
                case eRewardType.AdventurePower:
                    {
                        int curStagePower = DataManager.inst.AccountData.AccountInfoData.StagePowerDataList.DataList[0].StagePowerCount;
                        // Example: 995 plus a reward of 5 gives 1,000, which is above 999, so the
                        // claim is refused; 994 plus 5 gives 999 and passes.
                        if ((curStagePower + _MailData.RewardValue) > 999)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20787));
                            return false;
                        }
                    }
                    break;

                case eRewardType.DungeonPower:
                    {
                        int curStagePower = DataManager.inst.AccountData.AccountInfoData.StagePowerDataList.DataList[1].StagePowerCount;
                        if ((curStagePower + _MailData.RewardValue) > 999)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20788));
                            return false;
                        }
                    }
                    break;

                case eRewardType.ArenaPower:
                    {
                        int curStagePower = DataManager.inst.AccountData.AccountInfoData.StagePowerDataList.DataList[2].StagePowerCount;
                        if ((curStagePower + _MailData.RewardValue) > 999)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20789));
                            return false;
                        }
                    }
                    break;

                // This case and the next one use a cap of 250 instead of 999.
                case eRewardType.GuildRacePower:
                    {
                        int curStagePower = DataManager.inst.AccountData.AccountInfoData.StagePowerDataList.DataList[3].StagePowerCount;
                        if ((curStagePower + _MailData.RewardValue) > 250)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20790));
                            return false;
                        }
                    }
                    break;

                case eRewardType.GuildMatchUpPower:
                    {
                        int curStagePower = DataManager.inst.AccountData.AccountInfoData.StagePowerDataList.DataList[4].StagePowerCount;
                        if ((curStagePower + _MailData.RewardValue) > 250)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20791));
                            return false;
                        }
                    }
                    break;

                // All three skill reward kinds need at least one free skill storage slot. A full
                // storage (current count equal to or above max) blocks the claim, and RewardValue
                // is not used in this test.
                case eRewardType.SkillSelectBox:
                case eRewardType.SkillRandomBox:
                case eRewardType.SkillFixed:
                    {
                        int curCount = DataManager.inst.CurSkillStorageCount;
                        int maxCount = DataManager.inst.MaxSkillStorageCount;

                        if (curCount >= maxCount)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20792));
                            return false;
                        }
                    }
                    break;

                // Item rewards apply the same one-free-slot rule to item storage.
                case eRewardType.ItemRandomBox:
                case eRewardType.ItemFixed:
                    {
                        int curCount = DataManager.inst.CurItemStorageCount;
                        int maxCount = DataManager.inst.MaxItemStorageCount;
                        if (curCount >= maxCount)
                        {
                            UIManager.inst.CanvasLobby.ShowOneButtonPopup(TableManager.inst.GetTxtMessage(20793));
                            return false;
                        }
                    }
                    break;
            }
            // Reward types with no case above pass with no client-side check.
            return true;
        }
        #endregion

        #region ▒ 버튼 이벤트 함수 ▒
        //============================================================
        // 보상 버튼 클릭
        //------------------------------------------------------------
        public void OnClick_BtnReward()
        {
            // The click is dropped whenever NetworkManager reports a packet being sent, so no
            // second receive request starts from this entry while one is pending.
            if (NetworkManager.inst.IsSendingPacket)
            {
                // 난타 방지
                return;
            }

            // Skill select box rewards need a skill choice before the send, so the receive goes
            // through the skill select popup instead of being sent directly.
            if (_MailData.RewardType == eRewardType.SkillSelectBox)
            {
                // RewardValue is the default box index. For mail that is not global, shop package
                // or custom and that has MailInfoData, the index from the matching reward table
                // row replaces it when that row exists.
                int selectBoxIndex = _MailData.RewardValue;
                if(_MailData.IsGlobalMail == false && _MailData.IsShopPackageMail == false 
                    && _MailData.IsCustomMail == false && _MailData.MailInfoData != null)
                {
                    RewardInfoData rewardInfo = TableManager.inst.GetRewardInfoData(_MailData.MailInfoData.RewardIndex);
                    if (rewardInfo != null)
                    {
                        selectBoxIndex = rewardInfo.Skill_SelectBox_Index;
                    }
                }

                // 선택 팝업으로 이동할때 패킷 보낸다
                if (selectBoxIndex > NONE_SKILL_SELECT_BOX_INDEX)
                {
                    // The checks and the send run inside this callback, that is, when the popup
                    // passes back a chosen skill index, so expiry and storage are tested at that
                    // moment and not when the popup opens.
                    UIPopup_SkillSelect.SendPktMailReceive SendPkt = new UIPopup_SkillSelect.SendPktMailReceive(SelectSkillIndex_ =>
                    {
                        if (CheckMailReceivePacket())
                        {
                            this.SendPkt_MailReceive(SelectSkillIndex_);
                        }
                    });

                    // The popup receives the box index and the callback; after a successful reply,
                    // RecvPkt_MailReceive closes it if it is still showing.
                    UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.SkillSelect, selectBoxIndex, SendPkt);
                }
            }
            else
            {
                // Every other reward type runs the checks now and sends with the default skill
                // index of 0.
                if (CheckMailReceivePacket())
                {
                    this.SendPkt_MailReceive();
                }
            }
        }

        //============================================================
        // 메일 수령 패킷 보내기
        //------------------------------------------------------------
        private void SendPkt_MailReceive(int SelectSkillIndex_ = 0)
        {
            // The request carries the account serial, the auth key, the mail serial and the chosen
            // skill index, and it registers RecvPkt_MailReceive as the reply handler.
            PKTMailReceive sendPacket = new PKTMailReceive();
            sendPacket.AccountSN = DataManager.inst.AccountSN;
            sendPacket.AuthKey = DataManager.inst.AuthKey;
            sendPacket.MailSN = _MailData.MailSN;
            sendPacket.SelectSkillIndex = SelectSkillIndex_;
            NetworkManager.inst.SendPacket(sendPacket, RecvPkt_MailReceive);
        }

        //============================================================
        // 메일 수령 패킷 받기
        //------------------------------------------------------------
        private void RecvPkt_MailReceive(IPacket pkt_)
        {
            // The reply is cast directly, so this handler expects only the receive result packet
            // type.
            PKTMailReceiveResult recvPacket = (PKTMailReceiveResult)(pkt_);

            switch (recvPacket.ResultCode)
            {
                case PKTMailReceiveResult.eResultCode.SUCCEED:
                    {
                        // 스킬 셀렉팝업
                        if (UIManager.inst.IsExistPopup(eUIPopupType.SkillSelect) && UIManager.inst.CanvasLobby.PopupSkillSelect.IsShow)
                        {
                            // The popup is closed only when a skill select popup exists and is
                            // showing; ClosePopup itself is called without naming a type.
                            UIManager.inst.CanvasLobby.ClosePopup();
                        }

                        // 메일 리스폰
                        UIManager.inst.CanvasLobby.PanelMailMain.MailReceive(recvPacket, _MailData);
                        // MailReceive is given the reply and the mail before MailDestory removes
                        // the entry at the stored category and index. The _MailData reference is
                        // still read afterwards for the title below.
                        UIManager.inst.CanvasLobby.PanelMailMain.MailDestory(_MailData, _CurMailCatergory, _EntryIndex);

                        // Mission data from the reply is applied after the mail panel has been
                        // updated.
                        DataManager.inst.SetMissionData(recvPacket.MissionDataList);

                        // The title for the chat messages follows the SetMailName order without
                        // the friend branch, and it uses the event mail's own MailTitle. If
                        // nothing matches, it stays empty.
                        string mailTitle = string.Empty;

                        if (_MailData.IsGlobalMail)
                        {
                            mailTitle = _MailGlobalData.MailTitle;
                        }
                        else if (_MailData.IsShopPackageMail)
                        {
                            mailTitle = _MailShopPackageData.MailTitle;
                        }
                        else if (_MailData.IsCustomMail)
                        {
                            mailTitle = _MailCustomData.MailTitle;
                        }
                        else if (_MailData.IsEventMail)
                        {
                            mailTitle = _MailEventData.MailTitle;
                        }
                        else if (_MailData.MailTxtInfoData != null)
                        {
                            mailTitle = _MailData.MailTxtInfoData.Name;
                        }

                        // 시스템 메시지
                        for (int i = 0; i < recvPacket.SkillStorageSlotDataList.Count; i++)
                        {
                            // Slots with an id of -1 or lower are skipped; every other skill slot
                            // posts one system chat link carrying the skill index and the mail
                            // title.
                            if(recvPacket.SkillStorageSlotDataList[i].SkillStorageSlotId > -1)
                            {
                                DataManager.inst.SetLinkMsg(eChatSystemMsg.Post, eChatInfo.Skill, recvPacket.SkillStorageSlotDataList[i].SkillData.SkillIndex, mailTitle);
                            }
                        }

                        for (int i = 0; i < recvPacket.ItemStorageSlotDataList.Count; i++)
                        {
                            // Item slots follow the same rule and post item links.
                            if (recvPacket.ItemStorageSlotDataList[i].ItemStorageSlotId > -1)
                            {
                                DataManager.inst.SetLinkMsg(eChatSystemMsg.Post, eChatInfo.Item, recvPacket.ItemStorageSlotDataList[i].ItemData.ItemIndex, mailTitle);
                            }
                        }
                    }
                    break;
                case PKTMailReceiveResult.eResultCode.INVALID_MAIL:
                    {
                        // An invalid mail is removed from the list before the result popup
                        // appears.
                        UIManager.inst.CanvasLobby.PanelMailMain.MailDestory(_MailData, _CurMailCatergory, _EntryIndex);
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup<PKTMailReceiveResult.eResultCode>(recvPacket, recvPacket.ResultCode);
                    }
                    break;

                case PKTMailReceiveResult.eResultCode.INVALID_CONTRIBUTE_POINT: // 길드 메일 전용 에러
                case PKTMailReceiveResult.eResultCode.NOT_GUILD_MEMBER: // 길드 메일 전용 에러
                    {
                        // Both guild errors clear the local guild data first, then remove the mail
                        // and show the result popup.
                        DataManager.inst.GuildDataClear(false);

                        UIManager.inst.CanvasLobby.PanelMailMain.MailDestory(_MailData, _CurMailCatergory, _EntryIndex);
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup<PKTMailReceiveResult.eResultCode>(recvPacket, recvPacket.ResultCode);
                    }                    
                    break;

                default:
                    {
                        // Other result codes only show the popup, and the entry is left in the
                        // list.
                        UIManager.inst.CanvasLobby.ShowOneButtonPopup<PKTMailReceiveResult.eResultCode>(recvPacket, recvPacket.ResultCode);
                    }
                    break;
            }
        }
        #endregion
    }
}
