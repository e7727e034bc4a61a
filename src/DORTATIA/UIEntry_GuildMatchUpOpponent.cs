/*
 * A row in the guild match-up opponent list that shows one opponent's rank, portrait, grade,
 * level, name, master mark, season honor and remaining challenge count, with a button that picks
 * this opponent for battle. Awake binds the widgets, wires the button and creates an empty data
 * object. SetUp replaces that object and calls Refresh. Selecting sends an opponent-select packet
 * built from the opponent's identity and the player's daily calculation sequence. A successful
 * reply stores both sides' battle data, loads skill storage and then item storage, and opens the
 * match-up start panel for a fixed stage. Failures show a popup, and some codes first reset shared
 * match-up or guild data.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet.Data;
using Packet;
using Packet.Base;

namespace DORTATIA
{
    public class UIEntry_GuildMatchUpOpponent : UIControl
    {
        //포지션
        private Image vsGuildMemberFace_Image;              //상대 대전 캐릭터 이미지
        private Image vsGuildMemberGrade_Image;             //상대 대전 캐릭터 등급 이미지
        private Image vsGuildMemberRank_Image;              //상대 대전 캐릭터 순위 이미지
        private Text vsGuildMemberRankValue_Text;           //상대 대전 캐릭터 순위 텍스트
        private Text vsGuildMemberLv_Text;                  //상대 대전 캐릭터 레벨
        private Image vsGuildMember_Master_Image;           //상대 대전 캐릭터 마스터 이미지
        private Text vsGuildMemberName_Text;                //상대 대전 캐릭터 이름 텍스트
        private Text vsGuildMember_TotalHonorTitle_Text;    //상대 대전 캐릭터 총 영예 타이틀 텍스트
        private Text vsGuildMember_TotalHonor_Text;         //상대 대전 캐릭터 총 영예 텍스트
        private Button vsGuildMemberSelect_Button;          //상대 대전 캐릭터 선택하기 버튼
        private Text vsGuildMemberSelect_Btn_Text;          //상대 대전 캐릭터 선택하기 버튼 텍스트

        private Text enableBattleTitle_Text;                //남은 도전 횟수 타이틀 텍스트
        private Text enableBattleCount_Text;                //남은 도전 횟수 텍스트

        private Image disable_Battle_Image;                 //도전 불가 여부
        private Text disable_Battle_Text;                   //도전 불가 텍스트

        //데이터
        private Packet.Data.GuildMatchUpOpponentData guildMatchUpInfo;

        protected override void  Awake()
        {
            base.Awake();

            vsGuildMemberFace_Image = Find("Image_SkillIllust").GetComponent<Image>();
            vsGuildMemberGrade_Image = Find("Image_SkillIllust/Image_Grade").GetComponent<Image>();
            vsGuildMemberRank_Image = Find("Image_RankIcon").GetComponent<Image>();
            vsGuildMemberRankValue_Text = Find("Text_RankValue").GetComponent<Text>();
            vsGuildMemberLv_Text = Find("Group_Name/Text_Level").GetComponent<Text>();
            vsGuildMember_Master_Image = Find("Group_Name/Image_GuildMasterMark").GetComponent<Image>();
            vsGuildMemberName_Text = Find("Group_Name/Text_Name").GetComponent<Text>();
            vsGuildMember_TotalHonorTitle_Text = Find("Text_AccrueHonor").GetComponent<Text>();
            vsGuildMember_TotalHonor_Text = Find("Text_AccrueHonorValue").GetComponent<Text>();
            vsGuildMemberSelect_Button = Find("Button_Battle").GetComponent<Button>();
            vsGuildMemberSelect_Button.onClick.AddListener(Send_ChooseChar_Info);
            vsGuildMemberSelect_Btn_Text = Find("Button_Battle/Text").GetComponent<Text>();

            enableBattleTitle_Text = Find("Text_Acount").GetComponent<Text>();
            enableBattleCount_Text = Find("Text_AcountValue").GetComponent<Text>();

            disable_Battle_Image = Find("Group_Wait").GetComponent<Image>();
            disable_Battle_Text = Find("Group_Wait/Text_Wait").GetComponent<Text>();

            // Starting with an empty instance means guildMatchUpInfo itself is never null, even if
            // SetUp is never called.
            guildMatchUpInfo = new GuildMatchUpOpponentData();
        }

        void Start()
        {
        }

        void Update()
        {
        }

        public void SetUp(Packet.Data.GuildMatchUpOpponentData Info)
        {
            // A null argument keeps the previous opponent and its display unchanged.
            if (null == Info)
            {
                return;
            }

            guildMatchUpInfo = Info;

            Refresh();
        }

        private void Refresh()
        {
            // The title, button and challenge labels all come from the text table by message id.
            vsGuildMember_TotalHonorTitle_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25107);
            vsGuildMemberSelect_Btn_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25193);
            enableBattleTitle_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25192);
            string matchUpMemberRankIconName = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.Get_GuildMember_RankIconName((int)guildMatchUpInfo.GuildMatchUpOpponentSummeryData.Ranking);
            vsGuildMemberRank_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_GuildRank_ForMatchUp(matchUpMemberRankIconName);
            // Ranking is zero-based, so Ranking 2 is displayed as "3" followed by the suffix of
            // message 20251.
            long matchUpMemberRankValue = ((long)guildMatchUpInfo.GuildMatchUpOpponentSummeryData.Ranking+1);
            vsGuildMemberRankValue_Text.text = matchUpMemberRankValue + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20251);
            vsGuildMemberFace_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(guildMatchUpInfo.GuildMatchUpOpponentSummeryData.CostumeIndex);
            vsGuildMemberGrade_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(guildMatchUpInfo.GuildMatchUpOpponentSummeryData.CharacterGrade);
            vsGuildMemberName_Text.text = guildMatchUpInfo.GuildMatchUpOpponentSummeryData.Nickname;
            vsGuildMemberLv_Text.text = guildMatchUpInfo.GuildMatchUpOpponentSummeryData.CharacterLevel.ToStringLevel();
            vsGuildMember_Master_Image.gameObject.SetActive(guildMatchUpInfo.GuildMatchUpOpponentSummeryData.MasterFlag);
            // Season honor is written with plain ToString and no group separators: 1234567 stays
            // "1234567", unlike the formatted values in the member row.
            vsGuildMember_TotalHonor_Text.text = guildMatchUpInfo.GuildMatchUpOpponentSummeryData.SeasonHonorPoint.ToString();
            // The remaining challenge text is DefenceCount, a space, then the unit text of message
            // 20253. For example, a count of 3 gives "3 " followed by that unit.
            enableBattleCount_Text.text = guildMatchUpInfo.DefenceCount + " " + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20253);
        }

        private void Send_ChooseChar_Info()
        {
            // A press is ignored while another packet is being sent, so only one selection request
            // can be in flight from this row.
            if (true == MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
                return;

            PKTGuildMatchUpBattleOpponentSelect packet = new PKTGuildMatchUpBattleOpponentSelect();
            packet.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            packet.SelectOpponentAccountSN = guildMatchUpInfo.GuildMatchUpOpponentSummeryData.AccountSN;
            // The opponent's ranking is narrowed to int for the packet and sent alongside the
            // account number and master flag.
            packet.SelectOpponentRanking = (int)guildMatchUpInfo.GuildMatchUpOpponentSummeryData.Ranking;
            // The daily calculation sequence comes from the player's own loaded match-up info. A
            // mismatch on the server comes back as INVALID_MATCH_UP_SEQUENCE_NO, which is handled
            // below.
            packet.DailyCalculateSequence = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.DailyCalculateSequence;
            packet.IsTargetMaster = guildMatchUpInfo.GuildMatchUpOpponentSummeryData.MasterFlag;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, Recieve_ChooseChar_Info);
        }


        private void Recieve_ChooseChar_Info(Packet.Base.IPacket Pkt)
        {
            // The cast assumes the reply type; any other packet type throws InvalidCastException.
            PKTGuildMatchUpBattleOpponentSelectResult packet = (PKTGuildMatchUpBattleOpponentSelectResult)Pkt;

            switch (packet.ResultCode)
            {
                case PKTGuildMatchUpBattleOpponentSelectResult.eResultCode.SUCCEED:
                    // Both sides' battle data are stored in the shared match-up data before any
                    // storage load starts.
                    MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.MYGUILDMATCHUP_BATTLEINFO = packet.MyBattleData;
                    MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO = packet.OpponentBattleData;

                    // The loads are nested so that item storage loads only after skill storage
                    // finishes, and the start panel opens only after both have finished.
                    MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, delegate()
                    {
                        MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage, delegate()
                        {
                            //주간 대전 던전을 실행한다.
                            int stageID = Const.GUILDMATCHUP_WEEKDAY_STAGEINDEX;
                            // The stage id is a fixed constant. If the stage table has no entry
                            // for it, nothing opens and no message is shown.
                            StageInfoData stageInfo = MonoSingleton<TableManager, DontDestroyable>.inst.STAGE_INFO.GetStageInfoData(stageID);

                            if (null != stageInfo)
                            {
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildMatchUpStart, stageInfo);
                            }
                        });
                    });
                    break;

                case PKTGuildMatchUpBattleOpponentSelectResult.eResultCode.INVALID_MATCH_UP_SEQUENCE_NO:
                    {
                        // Besides the popup, a sequence mismatch sets RECIEVEDATATIME in the
                        // shared match-up data to 0.
                        MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.RECIEVEDATATIME = 0f;
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(Pkt, packet.ResultCode);

                    }
                    break;
                case PKTGuildMatchUpBattleOpponentSelectResult.eResultCode.NOT_GUILD_MEMBER:    //길드원이 아닙니다?
                case PKTGuildMatchUpBattleOpponentSelectResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:      //배분정보가 없음.
                    {
                        // Both codes clear the stored guild data with GuildDataClear(false) before
                        // the popup is shown.
                        MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(Pkt, packet.ResultCode);
                    }
                    break;

                default:
                    {
                        // Any other result code only shows the one-button popup.
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(Pkt, packet.ResultCode);
                    }
                    break;
            }
        }
    }
}
