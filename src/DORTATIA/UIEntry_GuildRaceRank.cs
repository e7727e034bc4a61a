/*
 * Renders one row of a race ranking list in one of two modes: a guild row filled from
 * GuildSummaryData, or a member row filled from GuildMemberSummaryData. Awake caches the child
 * widgets by path and wires the row's button. SetUP or SetUp stores the data and the mode flag,
 * then Set_Entry_UI runs Init_UI_Before_SetUI to switch the mode-specific widgets before filling
 * images and texts. The same flag later decides whether a click sends a friend-visit or a
 * guild-visit packet, and each reply handler either opens a visit panel or shows a result popup.
 * Rows for the viewer's own guild or own nickname get their visit button disabled.
 */
using UnityEngine.UI;
using Packet.Data;

namespace DORTATIA
{
    //@ UIEntry_GuildRaceRank
    public class UIEntry_GuildRaceRank : UIControl
    {
        /// <summary>
        /// Mode flag: true after SetUp(GuildMemberSummaryData), false after
        /// SetUP(GuildSummaryData). Init_UI_Before_SetUI, Set_Entry_UI and OnClick_Button_Event all
        /// read it, so a click always acts in the mode of the most recent setup call.
        /// </summary>
        bool bGuildMemberRaceRank;

        private Image		siege_Board_Image;

        private Image   	siege_Image_Illust_Image;
        private Image   	siege_Image_Grade_Image;
        private Image       siege_Cover_Image;

        private Text    	siege_GuildName_Text;
        private Text    	siege_Score_Text;

        private Image		siege_Image_RankIcon_Image;
        
        private Button		siege_VisitMember_Button;
        private Text        siege_VisitString_Text;
        private Image		siege_VisitLock_Image;

        private Image       gulidMaster_Emblem_ForGuild_Image;
        private Text        guild_LV_Text;

        private Text    	guildMember_Bottom_Name_Text;

        private Image		rank_Emble_Image;
        private Text    	siege_GuildRank_Text;
        private Text        user_Name_Text;

        private Text        user_Lv_Text;
        private Image       user_GuildMaster_Image;

        private Text        _txtPlayCountTitle;
        private Text        _txtPlayCount;

        /// <summary>
        /// Both data fields start as empty objects, and each setup call replaces only the one for
        /// its own mode; the other keeps whatever it last held.
        /// </summary>
        GuildSummaryData                                guildRaceData = new GuildSummaryData();
        GuildMemberSummaryData                          guildRaceMyGuildMemberData = new GuildMemberSummaryData();

        protected override void Awake()
        {
            base.Awake();

            siege_Board_Image = Find("Image_Board").GetComponent<Image>();

            siege_Image_Illust_Image = Find("Image_Illust").GetComponent<Image>();
            siege_Image_Grade_Image = Find("Image_Illust/Image").GetComponent<Image>();
            siege_Cover_Image = Find("Image_Illust/Cover").GetComponent<Image>();

            siege_GuildName_Text = Find("Text_Name").GetComponent<Text>();
            siege_Score_Text = Find("Text_Score").GetComponent<Text>();

            siege_Image_RankIcon_Image = Find("Image_RankIcon").GetComponent<Image>();
            
            siege_VisitMember_Button = Find("Button_Btn1").GetComponent<Button>();
            // Registered once here. The handler checks the mode flag at click time, so calling
            // SetUp again on the same row needs no new listener.
            siege_VisitMember_Button.onClick.AddListener(OnClick_Button_Event);
            siege_VisitString_Text = Find("Button_Btn1/Text_Visit").GetComponent<Text>();
            siege_VisitLock_Image = Find("Button_Btn1/Image_Locked").GetComponent<Image>();

            gulidMaster_Emblem_ForGuild_Image = Find("Image_GuildMasterMark").GetComponent<Image>();
            guild_LV_Text = Find("Text_Level").GetComponent<Text>();

            guildMember_Bottom_Name_Text = Find("Text_Bottom_Name").GetComponent<Text>();

            // Uses the same child path as siege_Image_RankIcon_Image, so both fields refer to one
            // Image. Set_Entry_UI assigns the rank sprite through this field.
            rank_Emble_Image = Find("Image_RankIcon").GetComponent<Image>();
            siege_GuildRank_Text = Find("Text_RankValue").GetComponent<Text>();
            user_Name_Text = Find("Group_CharacterName/Text_UserName").GetComponent<Text>();

            user_Lv_Text = Find("Text_UserLevel").GetComponent<Text>();
            user_GuildMaster_Image = Find("Group_CharacterName/Image_UserGuildMasterMark").GetComponent<Image>();

            // Play-count title and value. Set_Entry_UI shows them only in member mode and hides
            // them in guild mode.
            _txtPlayCountTitle = this.Find<Text>("Text_JoinPoint");
            _txtPlayCount = this.Find<Text>("Text_JoinPointValue");
        }

        /// <summary>
        /// Guild-row entry point. The flag must be cleared before Set_Entry_UI runs, because
        /// Init_UI_Before_SetUI and the fill branch both read it.
        /// </summary>
        public void SetUP(GuildSummaryData GuildData)
        {
            bGuildMemberRaceRank = false;
            guildRaceData = GuildData;
            Set_Entry_UI();
        }

        /// <summary>
        /// Member-row entry point. It sets the flag first for the same reason as SetUP.
        /// </summary>
        public void SetUp (GuildMemberSummaryData MemberData)
        {
            bGuildMemberRaceRank = true;
            guildRaceMyGuildMemberData = MemberData;
            Set_Entry_UI();
        }

        /// <summary>
        /// Init_UI_Before_SetUI must run first. It sets the baseline visibility for the mode, and
        /// the branch below then overrides some of it, for example the master mark and the bottom
        /// name label.
        /// </summary>
        private void Set_Entry_UI()
        {
            Init_UI_Before_SetUI();

            if (bGuildMemberRaceRank)
            {
                siege_Image_Illust_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(guildRaceMyGuildMemberData.CostumeIndex);
                siege_Image_Grade_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(guildRaceMyGuildMemberData.CharacterGrade);
                siege_Image_Grade_Image.gameObject.SetActive(true);

                // The icon lookup gets Rank - 1, clamped at 0. Rank 3 reads entry 2, while rank 0
                // or a negative rank reads entry 0, the same as rank 1.
                int rankValue       = guildRaceMyGuildMemberData.Rank - 1;
                if (rankValue < 0)
                {
                    rankValue = 0;
                }

                string sRankIconName = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.Get_GuildMember_RankIconName(rankValue);
                rank_Emble_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_GuildRank_ForMatchUp(sRankIconName);

                // The format "###,##0" groups thousands and always prints at least one digit: 1234
                // becomes "1,234" (with the culture's separator) and 0 becomes "0". A table
                // message is appended as a suffix.
                siege_GuildRank_Text.text = guildRaceMyGuildMemberData.Rank.ToString("###,##0") + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20251);
                siege_Score_Text.text = guildRaceMyGuildMemberData.Score.ToString("###,##0") + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20267);
                _txtPlayCountTitle.Show();
                _txtPlayCount.Show();
                _txtPlayCount.text = guildRaceMyGuildMemberData.PlayCount.ToStringMoney() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25279);
                user_Name_Text.text = guildRaceMyGuildMemberData.NickName;
                siege_VisitString_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20422);
                siege_VisitLock_Image.gameObject.SetActive(false);

                // Overrides the unconditional show in Init_UI_Before_SetUI, so the mark stays
                // visible only for a Master grade.
                if (guildRaceMyGuildMemberData.GuildGrade == Packet.DataType.eGuildGrade.Master)
                {
                    user_GuildMaster_Image.gameObject.SetActive(true);
                }
                else
                {
                    user_GuildMaster_Image.gameObject.SetActive(false);
                }
                // The viewer's own row is detected by an ordinal, case-sensitive nickname match,
                // not by account SN.
                if (MonoSingleton<DataManager, DontDestroyable>.inst.NickName.Equals(guildRaceMyGuildMemberData.NickName))
                {
                    siege_VisitMember_Button.DisableEx();
                }
                else
                {
                    siege_VisitMember_Button.EnableEx();
                }
                user_Lv_Text.text = guildRaceMyGuildMemberData.Level.ToStringLevel();
                // The bottom name label is used only in guild mode, where it shows the guild
                // master's name.
                guildMember_Bottom_Name_Text.gameObject.SetActive(false);
            }
            else
            {
                // The guild emblem takes the illustration slot that member rows use for the
                // costume icon. The grade overlay is hidden because guilds have no character
                // grade.
                var image_info = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon(guildRaceData.Emblem);
                siege_Image_Illust_Image.SetSource(image_info);

                siege_Image_Grade_Image.gameObject.SetActive(false);

                // Rank is cast to int, then gets the same minus-one-and-clamp step as member rows.
                // Both modes use the same icon-name lookup.
                int rankValue       = (int)(guildRaceData.Rank) - 1;

                if (rankValue < 0)
                {
                    rankValue = 0;
                }

                string sRankIconName = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.Get_GuildMember_RankIconName(rankValue);
                rank_Emble_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_GuildRank_ForMatchUp(sRankIconName);

                siege_GuildRank_Text.text = guildRaceData.Rank.ToString("###,##0") + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20251);
                siege_Score_Text.text = guildRaceData.Score.ToString("###,##0") + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20267);
                // Hidden explicitly because an earlier member-mode setup on this same row shows
                // them.
                _txtPlayCountTitle.Hide();
                _txtPlayCount.Hide();

                guild_LV_Text.text = guildRaceData.Level.ToStringLevel();
                siege_GuildName_Text.text = guildRaceData.GuildName;
                siege_VisitString_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20422);

                // The viewer's own guild is recognised by a Guild_SN match, and its visit button
                // is disabled.
                if (MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN == guildRaceData.Guild_SN)
                {
                    siege_VisitMember_Button.DisableEx();
                }
                else
                {
                    siege_VisitMember_Button.EnableEx();
                }

                siege_VisitLock_Image.gameObject.SetActive(false);

                gulidMaster_Emblem_ForGuild_Image.gameObject.SetActive(true);
                guild_LV_Text.gameObject.SetActive(true);

                // Shows the guild master's name under a guild row. Member mode hides this label
                // instead.
                guildMember_Bottom_Name_Text.text = guildRaceData.GuildMasterName;
                guildMember_Bottom_Name_Text.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Switches two mutually exclusive widget groups: guild name, guild level and master emblem
        /// for guild rows, and user name, user level and master mark for member rows. It reads the
        /// mode flag, so the flag must already be set.
        /// </summary>
        private void Init_UI_Before_SetUI()
        {
            if (bGuildMemberRaceRank)
            {
                siege_GuildName_Text.gameObject.SetActive(false);
                guild_LV_Text.gameObject.SetActive(false);
                gulidMaster_Emblem_ForGuild_Image.gameObject.SetActive(false);

                user_Name_Text.gameObject.SetActive(true);
                user_Lv_Text.gameObject.SetActive(true);
                user_GuildMaster_Image.gameObject.SetActive(true);
            }
            else
            {
                siege_GuildName_Text.gameObject.SetActive(true);
                guild_LV_Text.gameObject.SetActive(true);
                gulidMaster_Emblem_ForGuild_Image.gameObject.SetActive(true);

                user_Name_Text.gameObject.SetActive(false);
                user_Lv_Text.gameObject.SetActive(false);
                user_GuildMaster_Image.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Called from the button listener added in Awake. It routes to the visit request for the
        /// current mode.
        /// </summary>
        public void OnClick_Button_Event()
        {
            if (bGuildMemberRaceRank)
            {
                Send_Visit_GuildMember();
            }
            else
            {
                Send_Visit_GuildMain();
            }
        }

        private void Send_Visit_GuildMember()
        {
            // While any packet is in flight, the click is silently dropped rather than queued.
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
            {
                return;
            }

            // Builds the friend-visit request from the viewer's own AccountSN and AuthKey plus the
            // shown member's account SN.
            var PKT = new Packet.PKTFriendVisit();
            PKT.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            PKT.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            PKT.FriendAccountSN = guildRaceMyGuildMemberData.Account_SN;
            
            // The reply is delivered to Recv_Visit_GuildMember.
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(PKT, Recv_Visit_GuildMember);
        }
        
        private void Recv_Visit_GuildMember(Packet.Base.IPacket pkt)
        {
            // The cast expects a PKTFriendVisitResult; any other packet type would throw
            // InvalidCastException.
            var Recv = (Packet.PKTFriendVisitResult)pkt;

            switch (Recv.ResultCode)
            {
                case Packet.PKTFriendVisitResult.eResultCode.SUCCEED:
                {
                    // Reads the member data field at reply time, so a setup call made between send
                    // and reply changes which account and nickname are stored. Visit data is
                    // stored before the VisitMain panel is opened.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetupVisitData(eVisitType.GuildMember, guildRaceMyGuildMemberData.Account_SN, guildRaceMyGuildMemberData.NickName, Recv);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.VisitMain);

                    break;
                }

                default:
                {
                    // Any result other than SUCCEED shows a one-button popup built from the packet
                    // and its result code.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pkt, Recv.ResultCode);
                    break;
                }
            }
        }

        /// <summary>
        /// Same in-flight guard and credential fields as the member path, but it targets the shown
        /// guild's Guild_SN.
        /// </summary>
        private void Send_Visit_GuildMain()
        {
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
            {
                return;
            }

            var PKT = new Packet.PKTGuildVisit();
            PKT.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            PKT.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            PKT.Guild_SN = guildRaceData.Guild_SN;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(PKT, RecvPkt_GuildVisit);
        }

        void RecvPkt_GuildVisit(Packet.Base.IPacket pkt)
        {
            var recv = (Packet.PKTGuildVisitResult)pkt;

            switch (recv.ResultCode)
            {
                case Packet.PKTGuildVisitResult.eResultCode.SUCCEED:
                    // On success the reply itself is passed to the GuildVisit panel. Unlike the
                    // member path, no visit data is stored first.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildVisit, true, recv);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pkt, recv.ResultCode);
                    break;
            }
        }

    
    } // End of UIEntry_GuildRaceRank
}
