/*
 * Drives the guild management tab of the guild panel: it wires the admin widgets, fills them from
 * a guild data load result and sends admin requests. Awake_Admain must run first, since every
 * other method reads the Text, Button and scroll references it stores in _GuildAdminData.
 * SetUp_Admin fills the header from the packet, but takes the notice, introduction and free-join
 * flag from _GuildInfoData, so that field must already be filled. The shared scroll shows either
 * DataManager's join request list or its member list, chosen by _GuildAdminData.GuildAdminType.
 * Most buttons that send a packet first return if NetworkManager reports a packet in flight.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Packet;
using DataType = Packet.DataType;

namespace DORTATIA {
    public partial class UIPanel_GuildMain : UIPanel {

        private static readonly int MAX_RANDOM_BUFF_VALUE = 5;
        private static readonly float ROLLING_DIRECTION_TIME = 1f;
        private static readonly float RESULT_DIRECTION_TIME = 1f;
        private static readonly int MIN_GUILD_ATTENDANCE_REWARD = 1;
        /// <summary>
        /// Lower bound that SetGuildAdminPoint clamps negative points to before display.
        /// </summary>
        private static readonly int EMPTY_POINT = 0;
        private static readonly int GUILD_SKILL_MIN_LEVEL = 1;
        private static readonly Color ENABLE_RESOURCE_COLOR = new Color32(255, 255, 255, 255);
        private static readonly Color DISABLE_RESOURCE_COLOR = new Color32(55, 55, 55, 255);
        private static readonly Color DISABLE_TEXT_COLOR = new Color32(120, 120, 120, 255);

        private sGuildAdminData _GuildAdminData;
        private DataType.eGuildBuff _CurGuildBuff;
        private float _ElapsedTime = 0f;
        private bool _isBuffDirectionStart = false;

        private sBuffStat[] _BuffStatInfo = new sBuffStat[3];
        private sBuffGroup[] _BuffGroupInfo = new sBuffGroup[3];

        private sGuildHistoryData _GuildHistoryData;
        private Packet.Data.GuildHistoryData _SendPktGuildHistroyData = null;
        private DataType.eGuildHistory _eGuildHistory;

        private sGuildMemberData _GuildMemberData;
        private sGuildInfoData _GuildInfoData;
        private bool _isGuildJoin = false;

        private sEtcRequestData _EtcRequestData;
        private sRequestData _RequestData;
        private sRecommendData _RecommendData;
        private sGuildBriefInfo _GuildBriefInfo;
        private eGuildRequest _curGuildRequestType;
        private UIEntry_GuildRequest[] _arrCurEntryGuildRequest;
        private long[] _arrCurGuildRequestSN;

        private sGuildSearchData _GuildSearchData;

        private sGuildSkillData _GuildSkillData;
        private Dictionary<DataType.eGuildSkill, sSkillInfo> _dicGuildSkillMaxLevel = new Dictionary<DataType.eGuildSkill, sSkillInfo>();
        private Dictionary<DataType.eGuildSkill, sSkillInfo> _dicGuildSkillMinLevel = new Dictionary<DataType.eGuildSkill, sSkillInfo>();

        private static readonly int TOP_GUILD_HISTORY_DATA_LOAD_LAST_INDEX;
        private sEtcMainData _EtcMainData;
        private bool _isGuildSkillDataLoad = false;
        private static readonly float CHECK_GUILD_SKILL_DATA_LOAD = 30f;
        private float _curGuildSkillDataLoadSecond = 0f;
        private float _nextGuildSkillDataLoadSecond;
        private int _curGuildHistoryTotalIndex = 0;
        private int _curGuildHistoryLastIndex;
        private bool _isTopGuildHistoryCheck = false;
        private bool _isLastGuildHistoryCheck = false;

        /// <summary>
        /// True while member entries are in grade-change mode; OnClick_BtnGuildMemberGrade turns it
        /// on, and GuildMemberGradeBackUp and InitAdmin turn it off.
        /// </summary>
        public bool IsGuildMemberGradeState { get; set; }

        #region Guild Admin
        /// <summary>
        /// Only acts for the Request list: the given join entry is removed from the shared
        /// DataManager list, then the scroll and counter are resized to the new count. A call with
        /// eGuildAdmin.Member changes nothing.
        /// </summary>
        public void GuildAdminDelete(eGuildAdmin GuildAdmin_, cGuildJoinData GuildJoinData_) {
            if (GuildAdmin_ == eGuildAdmin.Request) {
                MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_JOIN_DATA.Remove(GuildJoinData_);
                // Refresh gets the count after the removal, so the scroll drops exactly one row;
                // with 3 requests it is resized to 2.
                _GuildAdminData.ReuseScroll.Refresh(MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_JOIN_DATA.Count);
                _GuildAdminData.txtCurRequestCount.text = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_JOIN_DATA.Count.ToString();
            }
        }

        /// <summary>
        /// Leaves grade-change mode and has each pooled entry rebuild its buttons. The flag is
        /// cleared before the loop, so any entry that reads it while rebuilding sees the new state.
        /// Nothing runs when the mode was already off.
        /// </summary>
        public void GuildMemberGradeBackUp() {
            if (IsGuildMemberGradeState) {
                IsGuildMemberGradeState = false;
                // Only pooled rows are visited, which are the RectTransforms the reuse scroll
                // holds, not one per guild member.
                for (int index = 0, count = _GuildAdminData.ReuseScroll.ObjectPoolList.Count; index < count; index++) {
                    RectTransform item = _GuildAdminData.ReuseScroll.ObjectPoolList[index];
                    item.GetComponent<UIEntry_GuildAdmin>().SetGuildMemberBtn();
                }
            }
        }

        public void SetGuildAdminBuffLevel(int BuffLevel_) {
            _GuildAdminData.txtBuffLevel.text = BuffLevel_.ToStringLevel();
        }

        /// <summary>
        /// Looks up every admin widget by its hierarchy path under tmMain and attaches the click
        /// and end-edit handlers. Transform.Find returns null for a missing path, so a renamed
        /// object makes the GetComponent call on that line throw.
        /// </summary>
        private void Awake_Admain() {
            _GuildAdminData.tmAdmin = _EtcMainData.tmMain.Find("Panel_Guild_Admin");
            _GuildAdminData.ReuseScroll = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Group_GuildMemberList").GetComponent<VerticalReuseScroll>();

            _GuildAdminData.txtRequest = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Join/Text_Name").GetComponent<Text>();
            _GuildAdminData.txtCurRequestCount = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Text_Guild_Value").GetComponent<Text>();
            _GuildAdminData.txtMaxRequestCount = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Text_Guild_ValueMAX").GetComponent<Text>();
            _GuildAdminData.txtAutoJoin = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Free/Text_OFF").GetComponent<Text>();
            _GuildAdminData.txtYesterday = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Group_Attend/Text_Guild_YesterdayValue").GetComponent<Text>();
            _GuildAdminData.txtToday = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Group_Attend/Text_Guild_AttendValue").GetComponent<Text>();
            _GuildAdminData.imgSortName = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Name/Image_UpDown").GetComponent<Image>();
            _GuildAdminData.imgSortConnect = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Login/Image_UpDown").GetComponent<Image>();

            _GuildAdminData.btnRequest = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Join").GetComponent<Button>();
            _GuildAdminData.btnSortName = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Name").GetComponent<Button>();
            _GuildAdminData.btnSortConnect = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Login").GetComponent<Button>();
            _GuildAdminData.btnDestory = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Disperse").GetComponent<Button>();
            _GuildAdminData.btnGuildMemberGrade = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Delegate").GetComponent<Button>();
            _GuildAdminData.btnAutoJoin = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Button_Free").GetComponent<Button>();
            _GuildAdminData.btnReward = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Group_Attend/Button_Reward").GetComponent<Button>();
            _GuildAdminData.btnRewardInfo = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageList/Group_Attend/Button_RewardInfo").GetComponent<Button>();
            _GuildAdminData.btnRequest.onClick.AddListener(OnClick_BtnAdminRequest);
            _GuildAdminData.btnSortName.onClick.AddListener(OnClick_BtnAdminSortLevel);
            _GuildAdminData.btnSortConnect.onClick.AddListener(OnClick_BtnAdminSortConnect);
            _GuildAdminData.btnDestory.onClick.AddListener(OnClick_BtnDestory);
            _GuildAdminData.btnGuildMemberGrade.onClick.AddListener(OnClick_BtnGuildMemberGrade);
            _GuildAdminData.btnAutoJoin.onClick.AddListener(OnClick_BtnAutoJoin);
            _GuildAdminData.btnReward.onClick.AddListener(OnClick_BtnReward);
            _GuildAdminData.btnRewardInfo.onClick.AddListener(OnClick_BtnRewardInfo);

            _GuildAdminData.imgEmblem = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Image_Guild_Symbol").GetComponent<Image>();
            _GuildAdminData.txtLevel = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Text_Guild_Level").GetComponent<Text>();
            _GuildAdminData.txtName = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Text_Guild_Name").GetComponent<Text>();
            _GuildAdminData.txtPoint = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Text_Guild_PointValue").GetComponent<Text>();
            _GuildAdminData.txtRank = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Text_Guild_RankValue").GetComponent<Text>();
            _GuildAdminData.txtBuffLevel = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Text_GuildBuffValue").GetComponent<Text>();
            _GuildAdminData.inputNotice = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Mask_GuildNotice/InputField").GetComponent<InputField>();
            _GuildAdminData.inputNotice.onEndEdit.AddListener(OnTxtNoticeEndEdit);
            _GuildAdminData.inputIntroduction = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Mask_GuildMessege/InputField").GetComponent<InputField>();
            _GuildAdminData.inputIntroduction.onEndEdit.AddListener(OnTxtIntroductionEndEdit);
            _GuildAdminData.btnGuildLevelUp = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Button_LevelUp").GetComponent<Button>();
            _GuildAdminData.btnBuffLevelUp = _GuildAdminData.tmAdmin.Find("Panel_Guild_ManageInfo/Button_BuffLevelUp").GetComponent<Button>();
            _GuildAdminData.btnGuildLevelUp.onClick.AddListener(OnClick_BtnGuildLevelUp);
            _GuildAdminData.btnBuffLevelUp.onClick.AddListener(OnClick_BtnBuffLevelUp);

            // The reward button starts disabled, whatever the attendance state.
            _GuildAdminData.btnReward.DisableEx();

            // Limits both fields to 100 characters, the same limit GuildNoticeCheck and
            // GuildIntroductionCheck enforce before sending.
            _GuildAdminData.inputNotice.characterLimit = 100;
            _GuildAdminData.inputIntroduction.characterLimit = 100;
        }

        /// <summary>
        /// Resets both sort toggles to ascending, so the next click on either sort button sorts
        /// descending. It also leaves grade-change mode without rebuilding entries.
        /// </summary>
        private void InitAdmin() {
            _GuildAdminData.imgSortConnect.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _GuildAdminData.IsSortDesc_Connect = false;

            _GuildAdminData.imgSortName.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _GuildAdminData.IsSortDesc_Level = false;

            IsGuildMemberGradeState = false;
        }

        /// <summary>
        /// Fills the header from the packet in order, then the free-join label, the text fields,
        /// the member list and the tab visibility. SetGuildAdminMember sends the join request load,
        /// so calling this also starts a network request.
        /// </summary>
        private void SetUp_Admin(PKTGuildDataLoadResult pkt_) {
            SetGuildAdminEmblem(pkt_.GuildInfoData.Emblem);
            SetGuildAdminLevel(pkt_.GuildInfoData.Level);
            SetGuildAdminBuffLevel(pkt_.GuildInfoData.GuildBuffLevel);
            SetGuildAdminName(pkt_.GuildInfoData.GuildName);
            SetGuildAdminPoint(pkt_.GuildInfoData.GuildPoint);
            SetGuildAdminRank(pkt_.GuildInfoData.Rank);
            SetGuildAdminFreeJoin();
            SetGuildAdminNotice();
            SetGuildAdminMember();
            SetGuildAdminTabBtn();
        }

        private void SetGuildAdminEmblem(int EmblemIndex_) {
            sImageData source = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon(EmblemIndex_);
            _GuildAdminData.imgEmblem.SetSource(source);
        }

        private void SetGuildAdminLevel(int Level_) {
            _GuildAdminData.txtLevel.text = Level_.ToStringLevel();
        }

        private void SetGuildAdminName(string Name_) {
            _GuildAdminData.txtName.text = Name_;
        }

        /// <summary>
        /// Clamps the value to the range 0 to 1,000,000,000 before formatting. The "###,##0"
        /// pattern groups thousands and always prints at least one digit: -5 shows "0", 1234567
        /// shows "1,234,567" and 2000000000 shows "1,000,000,000". The separator follows the
        /// current culture.
        /// </summary>
        private void SetGuildAdminPoint(int Point_) { 
            if (Point_ < EMPTY_POINT) {
                Point_ = EMPTY_POINT;
            } else if (Point_ > 1000000000) {
                Point_ = 1000000000;
            }

            _GuildAdminData.txtPoint.text = Point_.ToString("###,##0");
        }

        private void SetGuildAdminRank(int Rank_) {
            _GuildAdminData.txtRank.text = Rank_.ToString("###,##0");
        }

        /// <summary>
        /// Picks the auto-join label text from the message table by the current IsFreeJoin value,
        /// then inverts that flag on _GuildInfoData.
        /// </summary>
        private void SetGuildAdminFreeJoin() {
            if (!_GuildInfoData.IsFreeJoin) {
                string strMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20472);
                _GuildAdminData.txtAutoJoin.text = strMsg;

                _GuildInfoData.IsFreeJoin = true;
            }
            else {
                string strMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20471);
                _GuildAdminData.txtAutoJoin.text = strMsg;

                _GuildInfoData.IsFreeJoin = false;
            }
        }

        /// <summary>
        /// Copies the stored notice and introduction into the input fields. Setting InputField.text
        /// does not raise onEndEdit, so this does not send the edit packets.
        /// </summary>
        private void SetGuildAdminNotice() {
            _GuildAdminData.inputNotice.text = _GuildInfoData.Notice;
            _GuildAdminData.inputIntroduction.text = _GuildInfoData.Introduction;
        }

        /// <summary>
        /// Forces the Request mode, so OnClick_BtnAdminRequest takes its first branch and asks the
        /// server for the join request list.
        /// </summary>
        private void SetGuildAdminMember() {
            _GuildAdminData.GuildAdminType = eGuildAdmin.Request;
            OnClick_BtnAdminRequest();
        }

        /// <summary>
        /// Rebuilds the reuse scroll for the current GuildAdminType. The scroll calls the lambda
        /// with a row index when it binds a pooled row, so the index reads the live DataManager
        /// list at that moment. Request rows bind cGuildJoinData and member rows bind
        /// cGuildMemberData. Only the member branch updates the maximum count text, which comes
        /// from the guild info table.
        /// </summary>
        private void SetGuildAdminMemberData() {
            UIEntry_GuildAdmin objEntry = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildAdmin>();
            if (_GuildAdminData.GuildAdminType == eGuildAdmin.Request) {
                int requestCount = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_JOIN_DATA.Count;
                _GuildAdminData.ReuseScroll.SetUp(objEntry.GameObject, requestCount, (RectTransform rect_, int index_) => {
                    cGuildJoinData joinData = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_JOIN_DATA[index_];
                    rect_.GetComponent<UIEntry_GuildAdmin>().SetUp(index_, eGuildAdmin.Request, joinData);
                });
                // The count label shows the pending request count in Request mode and the member
                // count in the other branch.
                _GuildAdminData.txtCurRequestCount.text = requestCount.ToString();
            } else {
                int memberCount = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Count;
                _GuildAdminData.ReuseScroll.SetUp(objEntry.GameObject, memberCount, (RectTransform rect_, int index_) => {
                    cGuildMemberData memberData = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA[index_];
                    rect_.GetComponent<UIEntry_GuildAdmin>().SetUp(index_, eGuildAdmin.Member, memberData);
                });
                _GuildAdminData.txtCurRequestCount.text = memberCount.ToString();

                _GuildAdminData.txtMaxRequestCount.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_InfoData().MaxCount.ToString();
            }
        }

        /// <summary>
        /// Shows the fifth tab only for the guild master and hides it for every other grade. It
        /// reads MY_GUILD_MEMBER_DATA without a null check, so that data must be loaded first.
        /// </summary>
        public void SetGuildAdminTabBtn() {
            DataType.eGuildGrade guildGrade = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE;
            if (guildGrade == DataType.eGuildGrade.Master) {
                _EtcMainData.tgTab[4].gameObject.Show();
            } else {
                _EtcMainData.tgTab[4].gameObject.Hide();
            }
        }
       
        /// <summary>
        /// Shows the NOT_GUILD_MASTER popup and returns false only when the member data exists and
        /// its grade is not Master. Otherwise it returns true, including when the member data is
        /// null.
        /// </summary>
        private bool GuildMasterCheck() {
            if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA != null) {
                if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE != DataType.eGuildGrade.Master) {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildMemberGradeResult(), PKTGuildMemberGradeResult.eResultCode.NOT_GUILD_MASTER);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs three checks in order and stops at the first that fails, showing a popup and
        /// returning false: the master grade test as in GuildMasterCheck, a member list holding a
        /// single entry, and the Request list being on screen. Grade changes therefore need the
        /// master with at least one other member and the member list showing.
        /// </summary>
        private bool GuildMasterGradeCheck() {
            if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA != null) {
                if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE != DataType.eGuildGrade.Master) {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildMemberGradeResult(), PKTGuildMemberGradeResult.eResultCode.NOT_GUILD_MASTER);
                    return false;
                }
            }

            if (MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Count == 1) { //자신이 길드 마스터인 경우에는 등급 조절을 할 수 없다.
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20615));
                return false;
            }

            if (_GuildAdminData.GuildAdminType == eGuildAdmin.Request) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20616));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects a notice longer than 100 characters with the MAX_LENGTH_OVER popup, then rejects
        /// one the chat bad-word filter flags. The length test comes first, so an over-long text
        /// never reaches the filter.
        /// </summary>
        private bool GuildNoticeCheck() {
            if (_GuildAdminData.inputNotice.text.Length > 100) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildNoticeResult(), PKTGuildNoticeResult.eResultCode.MAX_LENGTH_OVER);
                return false;
            }

            if (MonoSingleton<TableManager, DontDestroyable>.inst.BAD_WORDS_INFO_CHAT.GetFilterCheck(_GuildAdminData.inputNotice.text)) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20814));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same two tests as GuildNoticeCheck, on the introduction field, with the
        /// introduction result code.
        /// </summary>
        private bool GuildIntroductionCheck() {
            if (_GuildAdminData.inputIntroduction.text.Length > 100) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildIntroductionResult(), PKTGuildIntroductionResult.eResultCode.MAX_LENGTH_OVER);
                return false;
            }

            if (MonoSingleton<TableManager, DontDestroyable>.inst.BAD_WORDS_INFO_CHAT.GetFilterCheck(_GuildAdminData.inputIntroduction.text)) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20814));
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Blocks level-up once the guild level reaches the table's maximum: with a maximum of 10,
        /// level 9 passes and level 10 shows the popup.
        /// </summary>
        private bool GuildLevelUpCheck() {
            int curGuildLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL;
            int maxGuildLevel = MonoSingleton<TableManager, DontDestroyable>.inst.GUILD_INFO_LEVEL.GetMaxCount();
            if (curGuildLevel >= maxGuildLevel) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20778));
                return false;
            }

            return true;
        }

        /// <summary>
        /// In Request mode this asks the server for join requests, after the in-flight packet test
        /// and the master check. In any other mode it sets the button label, switches to Member and
        /// rebuilds the scroll from the local member list without a request.
        /// </summary>
        public void OnClick_BtnAdminRequest() {
            if (_GuildAdminData.GuildAdminType == eGuildAdmin.Request) {
                if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true) {
                    return;
                }

                if (GuildMasterCheck()) {
                    SendPkt_GuildJoinData();
                }
            } else {
                string strMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20462);
                _GuildAdminData.txtRequest.text = strMsg;

                _GuildAdminData.GuildAdminType = eGuildAdmin.Member;
                SetGuildAdminMemberData();
            }
        }

        /// <summary>
        /// Alternates member sort order by level, starting with descending, and turns the arrow
        /// image to match. Only LIST_GUILD_MEMBER_DATA is sorted, so while the Request list is on
        /// screen the rebuilt scroll shows join requests in their own order.
        /// </summary>
        public void OnClick_BtnAdminSortLevel() {
            if (!_GuildAdminData.IsSortDesc_Level) {
                MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Sort(MonoSingleton<DataManager, DontDestroyable>.inst.SortDesc_GuildMemberLevel);
                SetGuildAdminMemberData();

                _GuildAdminData.imgSortName.transform.localRotation = new Quaternion(180, 0, 0, 0);
                _GuildAdminData.IsSortDesc_Level = true;
            } else {
                MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Sort(MonoSingleton<DataManager, DontDestroyable>.inst.SortAsc_GuildMemberLevel);
                SetGuildAdminMemberData();

                _GuildAdminData.imgSortName.transform.localRotation = new Quaternion(0, 0, 0, 0);
                _GuildAdminData.IsSortDesc_Level = false;
            }
        }

        /// <summary>
        /// Same alternation as the level sort, using the connection comparers and the connect
        /// arrow.
        /// </summary>
        public void OnClick_BtnAdminSortConnect() {
            if (!_GuildAdminData.IsSortDesc_Connect) {
                MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Sort(MonoSingleton<DataManager, DontDestroyable>.inst.SortDesc_GuildMemberConnect);
                SetGuildAdminMemberData();

                _GuildAdminData.imgSortConnect.transform.localRotation = new Quaternion(180, 0, 0, 0);
                _GuildAdminData.IsSortDesc_Connect = true;
            } else {
                MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Sort(MonoSingleton<DataManager, DontDestroyable>.inst.SortAsc_GuildMemberConnect);
                SetGuildAdminMemberData();

                _GuildAdminData.imgSortConnect.transform.localRotation = new Quaternion(0, 0, 0, 0);
                _GuildAdminData.IsSortDesc_Connect = false;
            }
        }

        /// <summary>
        /// The in-flight packet test runs only before the confirm popup opens. The master check and
        /// the send run inside the delegate passed last, so the grade is checked again at the
        /// moment that delegate runs.
        /// </summary>
        public void OnClick_BtnDestory() {
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true) {
                return;
            }

            string strMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20577);
            string strMsg1 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20578);
            var OkMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12066);
            var CancelMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12065);
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowTwoButtonPopup(strMsg1, strMsg, OkMsg, null, CancelMsg, delegate () {
                if (GuildMasterCheck()) {
                    SendPkt_GuildDestory();
                }
            });
        }

        /// <summary>
        /// Enters grade-change mode only when it is off and GuildMasterGradeCheck passes. The flag
        /// is set before the loop, so the rebuilt entries see the new state. A second click while
        /// the mode is on does nothing.
        /// </summary>
        public void OnClick_BtnGuildMemberGrade() {
            if (!IsGuildMemberGradeState) {
                if (GuildMasterGradeCheck()) {
                    IsGuildMemberGradeState = true;
                    for (int index = 0, count = _GuildAdminData.ReuseScroll.ObjectPoolList.Count; index < count; index++) {
                        RectTransform item = _GuildAdminData.ReuseScroll.ObjectPoolList[index];
                        item.GetComponent<UIEntry_GuildAdmin>().SetGuildMemberBtn();
                    }
                }
            }
        }

        /// <summary>
        /// Sends the free-join toggle unless another packet is in flight; the label is set
        /// elsewhere, by SetGuildAdminFreeJoin.
        /// </summary>
        public void OnClick_BtnAutoJoin() {
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true) {
                return;
            }

            SendPkt_GuildfreeJoinMode();
        }

        /// <summary>
        /// The popup receives the current guild level as its argument.
        /// </summary>
        public void OnClick_BtnGuildLevelUp() {
            if (GuildLevelUpCheck()) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildLevelUp, MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL);
            }
        }

        public void OnClick_BtnBuffLevelUp() {
            if (GuildBuffLevelUpCheck()) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildBuffLevelUp);
            }
        }

        /// <summary>
        /// Emojis are replaced and written back to the field before the in-flight test, so the
        /// field is cleaned even when no packet is sent. The notice is sent only when
        /// GuildNoticeCheck passes.
        /// </summary>
        private void OnTxtNoticeEndEdit(string value) {
            value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
            _GuildAdminData.inputNotice.text = value;

            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true) {
                return;
            }

            if (GuildNoticeCheck()) {
                SendPkt_GuildNotice();
            }
        }

        /// <summary>
        /// Same cleaning as the notice handler, then the introduction is sent when
        /// GuildIntroductionCheck passes. This handler has no in-flight packet test.
        /// </summary>
        private void OnTxtIntroductionEndEdit(string value) {
            value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
            _GuildAdminData.inputIntroduction.text = value;

            if (GuildIntroductionCheck()) {
                SendPkt_GuildIntroduction();
            }
        }

        /// <summary>
        /// Builds the join request load packet from the session's account number and auth key. The
        /// response is handed to RecvPkt_GuildJoinData as the callback.
        /// </summary>
        private void SendPkt_GuildJoinData() {
            PKTGuildJoinDataLoad pktGuildJoinDataLoad = new PKTGuildJoinDataLoad();
            pktGuildJoinDataLoad.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pktGuildJoinDataLoad.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktGuildJoinDataLoad, RecvPkt_GuildJoinData);
        }
        #endregion
    }
}
