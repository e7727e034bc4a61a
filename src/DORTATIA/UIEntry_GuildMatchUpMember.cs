/*
 * A row in the guild match-up member list that shows one member's rank emblem and place, portrait,
 * grade, level, name, master mark and honor points, and lets the player visit that member. Awake
 * binds the child widgets and wires the visit button. SetUp stores the member summary and calls
 * Refresh, which fills the widgets from that summary and from shared state in DataManager,
 * TableManager and AssetManager. The button sends a friend-visit request for the stored member. On
 * success the reply loads visit data and opens the visit panel; otherwise it shows a popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Packet;
using Packet.Base;
using Packet.Data;

namespace DORTATIA
{
    public class UIEntry_GuildMatchUpMember : UIControl
    {
        //포지션
        private Image rankEmblem_Image;             //순위 이미지
        private Text rankValue_Text;                //순위 값
        private Image guildMemberFace_Image;        //길드원 캐릭터 이미지
        private Image guildMemberGrade_Image;       //길드원 캐릭터 등급 이미지
        private Image guildMemberShadow_Image;      //길드원 캐릭터 미출전 이미지
        private Image guildMaster_Image;            //길드원 마스터 이미지
        private Text guildMemberName_Text;          //길드원 닉네임 텍스트
        private Text totalHonorTitle_Text;          //길드원 총 영예 타이틀 텍스트
        private Text totalHonorValue_Text;          //길드원 총 영예 적혀있는 텍스트
        private Text currentHonorTitle_Text;        //길드원 현재 영예 타이틀 텍스트
        private Text currentHonorValue_Text;        //길드원 현재 영예 적혀있는 텍스트
        private Button guildMemberView_Button;      //길드원 방문버튼
        private Text charLV_Text;                   //캐릭터 레벨


        //데이터
        private Packet.Data.GuildMatchUpOpponentSummaryData memberInfo = new GuildMatchUpOpponentSummaryData();
        private Int32 charKey;                                 //캐릭터 키
        private Int32 rank;                                    //랭킹값
        private Int32 costumeIndex;                            //코스튬 인덱스
        private String characterName;                          //캐릭터 닉네임
        private Int32 totalHonorScore;                         //총 영예 점수
        private Int32 currentHonorScore;                       //현재 영예 점수

        protected override void Awake()
        {
            base.Awake();

            // Widgets are resolved once here by child path, so Refresh depends on Awake having run
            // first.
            rankEmblem_Image = Find("Image_RankIcon").GetComponent<Image>();
            rankValue_Text = Find("Text_RankValue").GetComponent<Text>();
            guildMemberFace_Image = Find("Image_SkillIllust").GetComponent<Image>();
            guildMemberGrade_Image = Find("Image_SkillIllust/Image_Grade").GetComponent<Image>();
            guildMemberShadow_Image = Find("Image_SkillIllust/Image_Shadow").GetComponent<Image>();
            guildMaster_Image = Find("Group_Name/Image_GuildMasterMark").GetComponent<Image>();
            guildMemberName_Text = Find("Group_Name/Text_Name").GetComponent<Text>();
            currentHonorTitle_Text = Find("Text_GetHonor").GetComponent<Text>();
            currentHonorValue_Text = Find("Text_GetHonorValue").GetComponent<Text>();
            totalHonorTitle_Text = Find("Text_AccrueHonor").GetComponent<Text>();
            totalHonorValue_Text = Find("Text_AccrueHonorValue").GetComponent<Text>();
            guildMemberView_Button = Find("Button_Join").GetComponent<Button>();
            // This listener is the only entry point to the visit request, and it is added once for
            // the life of the row.
            guildMemberView_Button.onClick.AddListener(Send_GuildMember_Visit);
            charLV_Text = Find("Group_Name/Text_Level").GetComponent<Text>();
        }

        void Start()
        {
        }

        void Update()
        {
        }

        public void SetUp(Packet.Data.GuildMatchUpOpponentSummaryData Info)
        {
            // A null argument leaves the previously stored member and its display unchanged.
            if (null == Info)
            {
                return;
            }

            memberInfo = Info;

            Refresh();
        }
        private void Refresh()
        {
            // The entry toggle mode lives in the shared match-up data, so every row reads the same
            // mode. In DAILY_RANK mode the current-honor title and value are hidden; in any other
            // mode they are shown.
            GUILDMATCHUP_ENTRY_TOGGLE_MODE entryToggle = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_ENTRY_TOGGLE;

            if (GUILDMATCHUP_ENTRY_TOGGLE_MODE.DAILY_RANK == entryToggle)
            {
                currentHonorTitle_Text.gameObject.SetActive(false);
                currentHonorValue_Text.gameObject.SetActive(false);
            }
            else
            {
                currentHonorTitle_Text.gameObject.SetActive(true);
                currentHonorValue_Text.gameObject.SetActive(true);
            }
            // The row for the local player is recognised by comparing nicknames, not account
            // numbers. Its visit button is disabled so the player cannot visit themselves.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.NickName.Equals(memberInfo.Nickname))
            {
                guildMemberView_Button.DisableEx();
            }
            else
            {
                guildMemberView_Button.EnableEx();
            }

            // Both titles are filled from the text table by message id, whichever toggle mode is
            // active.
            currentHonorTitle_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25107);
            totalHonorTitle_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25108);

            // The emblem name is chosen by DataManager from the ranking, which is narrowed to int
            // for that call.
            string rankIconName = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.Get_GuildMember_RankIconName((int)memberInfo.Ranking);
            rankEmblem_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_GuildRank_ForMatchUp(rankIconName);

            // Ranking is zero-based, so one is added in long arithmetic for display. For example,
            // Ranking 0 shows "1" followed by the suffix text of message 20251.
            long rankValue = ((long)memberInfo.Ranking+1);
            rankValue_Text.text = rankValue + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20251);

            guildMemberFace_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(memberInfo.CostumeIndex);
            guildMemberGrade_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(memberInfo.CharacterGrade);
            guildMaster_Image.gameObject.SetActive(memberInfo.MasterFlag);
            charLV_Text.text = memberInfo.CharacterLevel.ToStringLevel();
            guildMemberName_Text.text = memberInfo.Nickname;

            // The total-honor field shows DailyHonorPoint and the current-honor field shows
            // SeasonHonorPoint. The format adds group separators from the current culture and
            // keeps at least one digit: 1234567 becomes "1,234,567" and 0 becomes "0".
            totalHonorValue_Text.text = memberInfo.DailyHonorPoint.ToString("###,##0");
            currentHonorValue_Text.text = memberInfo.SeasonHonorPoint.ToString("###,##0");

            // A daily honor of zero or less shows the not-entered shadow over the portrait. Any
            // positive value hides it.
            if(0 >= memberInfo.DailyHonorPoint)
                guildMemberShadow_Image.Show();
            else
                guildMemberShadow_Image.Hide();
        }

        /// <summary>
        /// Presses made while another packet is in flight are dropped, so a double tap cannot send
        /// two visit requests.
        /// </summary>
        void Send_GuildMember_Visit()
        {
            if (true == MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
                return;

            PKTFriendVisit packet = new PKTFriendVisit();
            packet.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // The target is whichever member SetUp stored most recently.
            packet.FriendAccountSN = this.memberInfo.AccountSN;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, Recieve_GuildMember_Vist);

        }

        void Recieve_GuildMember_Vist(Packet.Base.IPacket Pkt)
        {
            // The cast assumes the reply is a PKTFriendVisitResult; any other packet type would
            // throw InvalidCastException here.
            PKTFriendVisitResult packet = (PKTFriendVisitResult)Pkt;
            switch (packet.ResultCode)
            {
                case PKTFriendVisitResult.eResultCode.SUCCEED:
                    {
                        // The account number and nickname are read from memberInfo when the reply
                        // arrives, not when the request was sent.
                        long accountSN = this.memberInfo.AccountSN;
                        string nickName = this.memberInfo.Nickname;
                        // The visit data is stored in DataManager first, and only then is the
                        // VisitMain panel opened.
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetupVisitData(eVisitType.GuildMember, accountSN, nickName, packet);

                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.VisitMain);

                    }
                    break;

                default:
                    {
                        // Every other result code is reported through a one-button popup built
                        // from the packet and its code.
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(Pkt, packet.ResultCode);
                    }
                    break;
            }
        }
    }
}
