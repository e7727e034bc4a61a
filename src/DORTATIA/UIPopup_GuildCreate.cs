/*
 * Runs the guild-creation popup, which collects a name, an introduction, an emblem and a join
 * policy, then creates the guild through chained server requests. Each Show wipes the previous
 * inputs (Clear), then rebuilds the emblem grid and reads the price from tables (SetUp). A name
 * must pass local checks and then a server duplicate check; only a name the server accepted is
 * stored in _GuildName, and creation is refused if the field has changed since. After a successful
 * create, or an OHTER_GUILD_MEMBER result, it requests guild data, then closes the popup and fills
 * the guild main panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Packet;
using Packet.Base;
using Packet.DataType;

namespace DORTATIA
{    
    public class UIPopup_GuildCreate : UIControl
    {
        //---------------------------------------------------------------------------------------------
        // Local Values
        //---------------------------------------------------------------------------------------------
        private static readonly int EMPTY_EMBLEN = 0;
        //---------------------------------------------------------------------------------------------
        // Value : Transform
        private Transform _tmGuildEmblem = null;

        // Value : Text
        private Text _txtCreateMoney = null;

        // Value : Image
        private Image _imgEmblem = null;

        // Value : Button
        private InputField _inputName = null;
        private InputField _inputIntroduction = null;
        private Button _btnNameCheck = null;
        /// <summary>
        /// Index 0 is Allow and index 1 is Refuse, matching _tmAutoJoin, whose entries are the "on"
        /// markers that OnClick_BtnAutoJoin toggles.
        /// </summary>
        private Button[] _btnAutoJoin = new Button[2];
        private Button _btnCreate = null;
        private Button _btnClose = null;

        // Value : Sprite or Image
        private Transform[] _tmAutoJoin = new Transform[2];

        // Var
        private List<UIEntry_GuildEmblem> _listGuildEmblem = new List<UIEntry_GuildEmblem>();
        /// <summary>
        /// Holds the last name the server reported as free, and is empty until
        /// RecvPkt_GuildNameCheck succeeds. GuildCreateCheck clears it again when the field no
        /// longer matches, so every name edit forces a new check.
        /// </summary>
        private string _GuildName = null;
        /// <summary>
        /// Sent as FreeJoin. Clear sets it true, but its next call, OnClick_BtnAutoJoin(Refuse),
        /// sets it false, so every opening starts at Refuse.
        /// </summary>
        private bool _IsFreeJoin = false;
        /// <summary>
        /// 0 means no emblem chosen. Emblem indexes start at 1 (SetGuildEmblem passes i + 1), so
        /// GuildCreateCheck rejects any value &lt;= EMPTY_EMBLEN.
        /// </summary>
        private int _CurEmblemIndex = 0;
        /// <summary>
        /// Read from the guild info table on each Show, shown on the found button and passed to
        /// CheckMoney as the gold cost.
        /// </summary>
        private int _GuildCreatePrice = 0;
        /// <summary>
        /// When true, RecvPkt_GuildDataLoad skips the "created" message. Only the
        /// OHTER_GUILD_MEMBER path sets it, and Clear resets it.
        /// </summary>
        private bool _isGuildDataLoad = false;
        //---------------------------------------------------------------------------------------------
        // Main Functions
        //---------------------------------------------------------------------------------------------
        protected override void Awake()
        {
            base.Awake();

            // Set Transform
            _tmGuildEmblem = Find("Panel_GuildMark/Mask_MarkList/Grid");

            // Set Image
            _imgEmblem = Find("Panel_GuildCreate/Image_GuildMark").GetComponent<Image>();

            // Set InputField & Text & Button
            _inputName = Find("Panel_GuildCreate/InputField_GuildName").GetComponent<InputField>();
             // When editing ends, the text is rewritten through the emoji filter, so the checks
             // and packets that read _inputName.text see the filtered text.
             _inputName.onEndEdit.AddListener(OnInputNameEndEdit);
            _btnNameCheck = Find("Panel_GuildCreate/Button_Overlap").GetComponent<Button>();

            _inputIntroduction = Find("Panel_GuildCreate/InputField_GuildNotice").GetComponent<InputField>();
             _inputIntroduction.onEndEdit.AddListener(OnInputIntroductionEndEdit);
            _btnCreate = Find("Panel_GuildCreate/Button_Found").GetComponent<Button>();
            _txtCreateMoney = Find("Panel_GuildCreate/Button_Found/Text_CostValue").GetComponent<Text>();
            _btnClose = Find("Panel_GuildCreate/Button_Cancle").GetComponent<Button>();

            // The buttons and markers share indexes 0 = Allow and 1 = Refuse, and
            // OnClick_BtnAutoJoin depends on that pairing.
            _btnAutoJoin[0] = Find("Panel_GuildCreate/Button_Allow").GetComponent<Button>();
            _btnAutoJoin[1] = Find("Panel_GuildCreate/Button_Refuse").GetComponent<Button>();
            _tmAutoJoin[0] = Find("Panel_GuildCreate/Button_Allow/Button_Allow_On");
            _tmAutoJoin[1] = Find("Panel_GuildCreate/Button_Refuse/Button_on");

            // EventTrigger & Add Listener
            _btnAutoJoin[0].onClick.AddListener(() => OnClick_BtnAutoJoin(eGuildAutoJoin.Allow));
            _btnAutoJoin[1].onClick.AddListener(() => OnClick_BtnAutoJoin(eGuildAutoJoin.Refuse));
            _btnNameCheck.onClick.AddListener(() => OnClick_BtnNameCheck());
            _btnCreate.onClick.AddListener(() => OnClick_BtnGuildCreate());
            _btnClose.onClick.AddListener(() => OnClick_BtnClose());

            //SetMaxLength
            // 입력 허용하는 Text Max 길이 100으로 수정
            _inputIntroduction.characterLimit = 100;
        }

        /// <summary>
        /// Clear must run before SetUp: it resets the selection and hides the chosen emblem image,
        /// and SetUp then repopulates the grid and price. Because this runs on every Show, nothing
        /// typed in an earlier opening survives.
        /// </summary>
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
            Clear();
            SetUp();
        }

        private void OnInputNameEndEdit(string value)
        {
            // Matches of Util.emojiRegex are replaced with Util.replaceEmoji, and the result is
            // written back into the field.
            value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
            _inputName.text = value;
        }

        private void OnInputIntroductionEndEdit(string value)
        {
            value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
            _inputIntroduction.text = value;
        }

        //---------------------------------------------------------------------------------------------
        // Function
        //---------------------------------------------------------------------------------------------
        public void SetEmblem(GuildInfo_MarkInfoData GuildMarkData_)
        {
            // Null data and re-picking the current emblem are ignored. After Clear the index is 0
            // and table indexes start at 1, so the first pick is always applied.
            if (GuildMarkData_ != null && _CurEmblemIndex != GuildMarkData_.index)
            {
                sImageData ImageSet = MonoSingleton<AssetManager>.inst.FindImage_GuildMarkIcon(GuildMarkData_.index);

                _imgEmblem.SetSource(ImageSet);
                _imgEmblem.gameObject.Show();

                _CurEmblemIndex = GuildMarkData_.index;
            }
        }
        private void SetUp()
        {
            // 길드 마크
            SetGuildEmblem();

            // 길드 생성 비용
            SetGuildCreatePrice();
        }
        /// <summary>
        /// Entries are pooled in _listGuildEmblem. All are hidden, only missing ones are created,
        /// and the first MAXCount are set up and shown. For example, with 5 pooled and a max of 8,
        /// three are instantiated; with a max of 3, entries 3 and 4 stay hidden.
        /// </summary>
        private void SetGuildEmblem()
        {          
            // Entry Hide
            for (int i = 0; i < _listGuildEmblem.Count; ++i)
            {
                _listGuildEmblem[i].Hide();
            }

            // Entry Show
            int MAXCount = MonoSingleton<TableManager>.inst.GUILD_INFO_MARK.GetMaxCount();
            for (int i = 0; i < MAXCount; ++i)
            {
                if (i >= _listGuildEmblem.Count)
                {
                    UIEntry_GuildEmblem CreateEntry = MonoSingleton<AssetManager>.inst.InstantEntry<UIEntry_GuildEmblem>();
                    // SetParent keeps world transform by default, so rotation and scale are reset
                    // afterwards to undo any parent-induced change.
                    CreateEntry.transform.SetParent(_tmGuildEmblem);
                    CreateEntry.transform.ResetRotation();
                    CreateEntry.transform.ResetScale();

                    _listGuildEmblem.Add(CreateEntry);
                }

                // Entry i shows emblem i + 1, because index 0 is reserved for "no emblem".
                int GuildEmblemIndex = i + 1;
                _listGuildEmblem[i].SetUp(GuildEmblemIndex);
                _listGuildEmblem[i].Show();
            }
        }

        private void SetGuildCreatePrice()
        {
            _GuildCreatePrice = MonoSingleton<TableManager>.inst.GetGuildInfo_InfoData().Create_Price;
            // The "###,##0" format groups thousands with the current culture's separator, for
            // example 1500000 gives "1,500,000", and the trailing 0 makes zero print as "0".
            _txtCreateMoney.text = _GuildCreatePrice.ToString("###,##0");
        }
        private void Clear()
        {
            _isGuildDataLoad = false;
            _inputIntroduction.text = string.Empty;
            _inputName.text = string.Empty;
            _GuildName = string.Empty;
            // This value is immediately overwritten by the OnClick_BtnAutoJoin(Refuse) call below.
            _IsFreeJoin = true;
            _CurEmblemIndex = 0;

            _imgEmblem.gameObject.Hide();
            OnClick_BtnAutoJoin(eGuildAutoJoin.Refuse);
        }
        //---------------------------------------------------------------------------------------------
        // OnClick Function
        //---------------------------------------------------------------------------------------------
        // Check
        private bool GuildNameCheck()
        {
            // 길드 이름이 없을 때
            if (string.IsNullOrEmpty(_inputName.text))
            {
                // The checks run in order and stop at the first failure, with one popup each:
                // empty, fewer than 2 characters, more than 8, then the nickname bad-word table.
                // Length counts UTF-16 chars, so "AB" passes and a 9-char name fails.
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20611));
                return false;
            }

           // 길드 이름이 2글자 미만일 때
            if (_inputName.text.Length < 2)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildCreateResult(), PKTGuildCreateResult.eResultCode.GUILD_NAME_MIN_LENGTH_UNDER);
                return false;
            }

            // 길드 이름이 8글자 초과 일 때
            if (_inputName.text.Length > 8)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildCreateResult(), PKTGuildCreateResult.eResultCode.GUILD_NAME_MAX_LENGTH_OVER);
                return false;
            }

            // 부적절한 단어가 포함되어 있을 때
            if (MonoSingleton<TableManager>.inst.BAD_WORDS_INFO_NICKNAME.GetFilterCheck(_inputName.text))
            {
                MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20814));
                return false;
            }

            return true;
        }
        private bool GuildCreateCheck()
        {
            // 길드 이름이 없을 때
            if (string.IsNullOrEmpty(_GuildName))
            {
                // Empty means the server has not confirmed any name since the last Clear or
                // mismatch.
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20565));
                return false;
            }

            // 길드 소개가 없을 때
            if (string.IsNullOrEmpty(_inputIntroduction.text))
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20613));
                return false;
            }

            // 길드 이름이 일치하지 않을 때
            if (string.Equals(_GuildName, _inputName.text) == false)
            {
                // Suppose the server accepted "Alpha" and the user then typed "Alpha2". This
                // clears the confirmed name, so the next attempt stops at the empty-name check
                // until Name Check succeeds again.
                _GuildName = string.Empty;
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20566));
                return false;
            }

            // 길드 이름이 2글자 미만일 때
            if (_GuildName.Length < 2)
            {
                // These bounds repeat GuildNameCheck's. At this point _GuildName equals the field
                // text.
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildCreateResult(), PKTGuildCreateResult.eResultCode.GUILD_NAME_MIN_LENGTH_UNDER);
                return false;
            }

            // 길드 이름이 8글자 초과 일 때
            if (_GuildName.Length > 8)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildCreateResult(), PKTGuildCreateResult.eResultCode.GUILD_NAME_MAX_LENGTH_OVER);
                return false;
            }

            // 길드 소개가 100글자 초과 일 때
            if (_inputIntroduction.text.Length > 100)
            {
                // Awake caps the introduction's characterLimit at 100, which matches this bound.
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildCreateResult(), PKTGuildCreateResult.eResultCode.GUILD_INTRODUCTION_MAX_LENGTH_OVER);
                return false;
            }

            // 부적절한 단어가 포함되어 있을 때
            if (MonoSingleton<TableManager>.inst.BAD_WORDS_INFO_CHAT.GetFilterCheck(_inputIntroduction.text))
            {
                MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20814));
                return false;
            }

            // 길드 엠블럼이 지정되지 않았을 때
            if (_CurEmblemIndex <= EMPTY_EMBLEN)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20567));
                return false;
            }

            // 길드 해산 24시간이 지나지 않았을 때
            DateTime GuildDestroyTime = MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_DESTROY_TIME;
            // Creation is blocked for 24 hours after the recorded destroy time, compared with
            // local DateTime.Now. For example, a guild destroyed at 10:00 allows a new one from
            // 10:00 the next day.
            GuildDestroyTime = GuildDestroyTime.AddHours(24);
            if (GuildDestroyTime > DateTime.Now)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildCreateResult(), PKTGuildCreateResult.eResultCode.NOT_CLEAR_GUILD_DESTROY_DATE_TIME);
                return false;
            }

            // 길드 생성 금액이 모자를 떄
            if (!MonoSingleton<UIManager>.inst.CheckMoney(eMoneyType.Gold, _GuildCreatePrice, MonoSingleton<UIManager>.inst.ClosePopup))
            {
                // No popup is shown here. CheckMoney is given ClosePopup as its callback and
                // handles the shortfall itself. This check runs last, after all local checks pass.
                return false;
            }

            return true;
        }
        
        // OnClick_Event
        public void OnClick_BtnAutoJoin(eGuildAutoJoin AutoJoinType_)
        {
            // Only Allow and Refuse change anything; any other value leaves both the flag and the
            // markers as they were.
            if (AutoJoinType_ == eGuildAutoJoin.Allow)
            {
                _IsFreeJoin = true;

                _tmAutoJoin[0].gameObject.Show();
                _tmAutoJoin[1].gameObject.Hide();
            }
            else if (AutoJoinType_ == eGuildAutoJoin.Refuse)
            {
                _IsFreeJoin = false;

                _tmAutoJoin[0].gameObject.Hide();
                _tmAutoJoin[1].gameObject.Show();
            }
        }
        public void OnClick_BtnNameCheck()
        {
            // Clicks are dropped while a request is in flight, so repeated clicks cannot queue
            // duplicate checks.
            if (MonoSingleton<NetworkManager>.inst.IsSendingPacket)
            {
                return;
            }

            if (GuildNameCheck())
            {
                SendPkt_GuildNameCheck();
            }
        }
        public void OnClick_BtnGuildCreate()
        {
            // This uses the same in-flight guard as the name check, so a second create cannot be
            // sent before the first reply arrives.
            if (MonoSingleton<NetworkManager>.inst.IsSendingPacket)
            {
                return;
            }

            if (GuildCreateCheck())
            {
                SendPkt_GuildCreate();
            }
        }
        public void OnClick_BtnClose()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
        }
        //---------------------------------------------------------------------------------------------
        // Send & Recv Function
        //---------------------------------------------------------------------------------------------
        // GuildNameCheck
        private void SendPkt_GuildNameCheck()
        {
            PKTGuildNameCheckRepetition SendPacket = new PKTGuildNameCheckRepetition();
            SendPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            SendPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            // The raw field text is sent. It has already passed GuildNameCheck.
            SendPacket.GuildName = _inputName.text;

            MonoSingleton<NetworkManager>.inst.SendPacket(SendPacket, RecvPkt_GuildNameCheck);
        }
        private void RecvPkt_GuildNameCheck(IPacket pkt_)
        {
            PKTGuildNameCheckRepetitionResult RecvPacket = (PKTGuildNameCheckRepetitionResult)pkt_;

            PKTGuildNameCheckRepetitionResult.eResultCode ResultCode = RecvPacket.ResultCode;
            if (ResultCode == PKTGuildNameCheckRepetitionResult.eResultCode.SUCCEED)
            {
                // The field text is stored as confirmed. GuildCreateCheck later requires the field
                // to still equal it.
                _GuildName = _inputName.text;
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20564));
            }
            else
            {
                // The failure code is handed to the popup, which picks the message from this
                // result type.
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(RecvPacket, RecvPacket.ResultCode);
            }
        }

        // GuildCreate
        private void SendPkt_GuildCreate()
        {
            PKTGuildCreate SendPacket = new PKTGuildCreate();
            SendPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            SendPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            // This sends _GuildName, which GuildCreateCheck has verified equals the field text.
            SendPacket.GuildName = _GuildName;
            SendPacket.Emblem = _CurEmblemIndex;
            SendPacket.FreeJoin = _IsFreeJoin;
            SendPacket.Introduction = _inputIntroduction.text;

            MonoSingleton<NetworkManager>.inst.SendPacket(SendPacket, RecvPkt_GuildCreate);
        }
        private void RecvPkt_GuildCreate(IPacket pkt_)
        {
            PKTGuildCreateResult RecvPacket = (PKTGuildCreateResult)pkt_;

            switch (RecvPacket.ResultCode)
            {
                case PKTGuildCreateResult.eResultCode.SUCCEED:
                {
                    // The new guild SN, an attendance-reward time of now, the returned guild info
                    // and the new gold total are applied before guild data is requested. The data
                    // load reply then closes this popup.
                    DataManager DataInst = MonoSingleton<DataManager>.inst;

                    DataInst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(RecvPacket.Guild_SN);
                    DataInst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildAttendanceReward(DateTime.Now);
                    DataInst.ACCOUNT_GUILD_INFO_DATA.Apply(RecvPacket.AccountGuildInfoData);
                    MonoSingleton<GameManager>.inst.UpdateGold(RecvPacket.Gold);

                    SendPkt_GuildDataLoad();
                }
                    break;

                case PKTGuildCreateResult.eResultCode.OHTER_GUILD_MEMBER:
                {
                    // Set before the load so its reply skips the "created" message; this path
                    // shows the server's result popup instead.
                    _isGuildDataLoad = true;
                    SendPkt_GuildDataLoad();
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(RecvPacket, RecvPacket.ResultCode);
                }
                break;
                default:
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(RecvPacket, RecvPacket.ResultCode);
                    break;
            }
        }
        // 길드 정보 받아오기 (길드 메인화면으로)
        private void SendPkt_GuildDataLoad()
        {
            PKTGuildDataLoad SendPacket = new PKTGuildDataLoad();
            SendPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            SendPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;

            MonoSingleton<NetworkManager>.inst.SendPacket(SendPacket, RecvPkt_GuildDataLoad);
        }
        private void RecvPkt_GuildDataLoad(IPacket pkt_)
        {
            PKTGuildDataLoadResult RecvPacket = (PKTGuildDataLoadResult)pkt_;

            PKTGuildDataLoadResult.eResultCode ResultCode = RecvPacket.ResultCode;
            // On success, the data is applied, this popup is closed and the guild main panel is
            // set up. Message 20568 appears only when the load followed a successful create.
            if (ResultCode == PKTGuildDataLoadResult.eResultCode.SUCCEED)
            {
                MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.Apply(RecvPacket.AccountGuildInfoData);
                MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelGuildMain.SetUp(false);
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelGuildMain.SetGuildDataLoad(RecvPacket, false);
                if (_isGuildDataLoad == false)
                {
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20568));
                }
            }
            else
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(RecvPacket, RecvPacket.ResultCode);
            }
        }
    }
}
