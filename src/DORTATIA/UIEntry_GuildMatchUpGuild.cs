/*
 * Shows one guild's row in a guild match-up ranking, either the current ranking or a past
 * season's. Awake caches the row's child widgets and hooks the visit button. SetUp stores the
 * guild summary and the season flag, then Refresh fills every widget from them. Pressing visit
 * sends a guild-visit request for this row's guild. On success the reply opens the guild visit
 * panel; any other result code shows a one-button popup.
 */
using Packet;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIEntry_GuildMatchUpGuild : UIControl
    {
		Image rankEmblem_Image;
        Image guildEmblem_Image;        
		Text guildRank_Text;
        Text guildName_Text;
        Image guildMasterEmblem_Image;
        Text guildMasterName_Text;
        Text earnHonorPoint_Text;
        Button visitGuild_Button;
        Text guildLv_Text;

        #region Fields
        int guildIndex;
        string guildName;
        string guildMasterName;
        int guildEmblemIndex;
        int earnHonorPoint;

        Packet.Data.GuildMatchUpOpponentGuildSummaryData guildInfo;
        #endregion

        bool bSeason = false;

        #region Base
        protected override void Awake()
        {
            base.Awake();

            rankEmblem_Image = Find("Image_RankIcon").GetComponent<Image>();
            guildEmblem_Image = Find("Image_User").GetComponent<Image>();
            guildRank_Text = Find("Text_RankValue").GetComponent<Text>();
            guildName_Text = Find("Text_GuildName").GetComponent<Text>();
            guildMasterEmblem_Image = Find("Group_Name/Image_GuildMasterMark").GetComponent<Image>();
            guildMasterName_Text = Find("Group_Name/Text_Name").GetComponent<Text>();
            earnHonorPoint_Text = Find("Text_AccrueHonorValue").GetComponent<Text>();
            visitGuild_Button = Find("Button_Join").GetComponent<Button>();
            // Send_Visit_Guild reads guildInfo when clicked, so the button always targets the
            // guild from the latest SetUp.
            visitGuild_Button.onClick.AddListener(Send_Visit_Guild);

            guildLv_Text = Find("Group_Name/Text_Level").GetComponent<Text>();

            // Gives guildInfo an empty instance, so it is not null before the first SetUp.
            guildInfo = new Packet.Data.GuildMatchUpOpponentGuildSummaryData();
        }

        void Start()
        {

        }

        void Update()
        {

        }
        #endregion

        /// <summary>
        /// A null Info returns early and keeps the previous data and display, including the
        /// previous bSeason value.
        /// </summary>
        public void SetUp(Packet.Data.GuildMatchUpOpponentGuildSummaryData Info,bool bEntireSeason = false)
        {
            if (Info == null)
                return;

            bSeason = bEntireSeason;
            guildInfo = Info;
			
            // Refresh runs only after both fields are assigned, because it branches on bSeason and
            // reads every field of guildInfo.
            Refresh();
        }

        #region Interface
        void Refresh()
        {
            // In the live ranking the emblem depends on the rank. In season mode GetRankIndex(0,
            // 0) gives every row the same emblem.
            if(!bSeason)
            {
                // Rank 이미지 계산식이 Season과 다른 계산식으로 이루어짐
                int imgidx = MonoSingleton<DataManager>.inst.GUILD_MATCHUP_DATA.GetRankIndex(guildInfo.Ranking, 0);
                rankEmblem_Image.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_ArenaRank(imgidx);

                // Rank 값은 0부터 들어오기 때문에 1을 더해줘야 함. ex) 1 = 2위
                long rankvalue = guildInfo.Ranking + 1;
                guildRank_Text.text = rankvalue + MonoSingleton<TableManager>.inst.GetTxtMessage(20251); // ##위
            }
            else
            {
                // 이전 기록 돌아보기 Season 순위
                int imgidx = MonoSingleton<DataManager>.inst.GUILD_MATCHUP_DATA.GetRankIndex(0, 0);
                rankEmblem_Image.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_ArenaRank(imgidx);                
                // Season ranking is shown as received, with no +1, and uses a different suffix
                // message.
                guildRank_Text.text = guildInfo.Ranking + MonoSingleton<TableManager>.inst.GetTxtMessage(25131);
            }

            sImageData emblem_Image = MonoSingleton<AssetManager>.inst.FindImage_GuildMarkIcon(guildInfo.Emblem);
            guildEmblem_Image.SetSource(emblem_Image);
            guildName_Text.text = guildInfo.GuildName;
            guildMasterName_Text.text = guildInfo.MasterNickname;
            // The format adds thousands separators and keeps at least one digit. 1234567 shows as
            // 1,234,567 and 0 shows as 0.
            earnHonorPoint_Text.text = guildInfo.Score.ToString("###,##0");
            guildLv_Text.text = string.Empty;

            // A row for the player's own guild, matched by GuildSN, gets a disabled visit button.
            // Every other row re-enables it, which matters when a row is reused for a different
            // guild.
            if (MonoSingleton<DataManager>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.GuildSN == guildInfo.GuildSN)
                visitGuild_Button.DisableEx();
            else
                visitGuild_Button.EnableEx();
        }
        #endregion

        void Send_Visit_Guild()
        {
            // Returns without sending while another packet is still in flight, so repeated taps do
            // not send a second visit request.
            if(MonoSingleton<NetworkManager>.inst.IsSendingPacket)
                return;

            PKTGuildVisit packet = new PKTGuildVisit();
            packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            packet.Guild_SN = guildInfo.GuildSN;

            MonoSingleton<NetworkManager>.inst.SendPacket(packet, Recieve_Visit_Guild);
        }

        void Recieve_Visit_Guild(Packet.Base.IPacket Pkt)
        {
            // A direct cast, so a reply of any other packet type throws InvalidCastException here.
            PKTGuildVisitResult packet = (PKTGuildVisitResult)Pkt;

            PKTGuildVisitResult.eResultCode result_code = packet.ResultCode;

            switch (result_code)
            {
                case PKTGuildVisitResult.eResultCode.SUCCEED:                    
                    // The whole result packet goes to the GuildVisit panel as its open argument.
                    MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildVisit, true, packet);                    
                    break;

                default:
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
                    break;
            }
        }
    }
}
