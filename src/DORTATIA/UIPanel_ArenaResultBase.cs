/*
 * Shows the arena or guild match-up result screen and sends the player back to the lobby after a
 * battle. Awake finds the labels and the four buttons under Panel_Left. It sets the label texts
 * from table messages for the current stage type. A button click resets per-stage data and stores
 * the chosen action. It then runs a chain of requests to the server, and each reply handler sends
 * the next request or loads the lobby scene with a chosen first panel. Arena goes: my info, then
 * the battle rank list, then an optional opponent visit. Guild match-up goes: my info, then the
 * member season ranking. Any failed reply shows a popup and ends the chain.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet.Data;
using Packet.DataType;
using Packet;



namespace DORTATIA
{
    /// <summary>
    /// Shared base for the win and lose panels. Subclasses fill in the score and time texts; the
    /// button flow lives here.
    /// </summary>
    public abstract class UIPanel_ArenaResultBase : UIPanel_StageResultBase
    {
        /// <summary>
        /// Effect object under the victory image. Awake hides it and only the win panel shows it,
        /// so the lose panel never displays it. It may be null if the path is missing, which is why
        /// every use is guarded.
        /// </summary>
        protected Transform _tmArenaWinFX;

        protected Text _txtTotalScore;
        protected Text _txtAcquiredScore;
        protected Text _txtPlayTime;

        /// <summary>
        /// Index 0 = Main (Lobby), 1 = Arena (Stage), 2 = Visit, 3 = Restart (Quick). Each button
        /// passes its own enum value to OnClick_BtnResultState.
        /// </summary>
        protected Button[] _arrBtnState;
        /// <summary>
        /// Set by the click handler and read again by the asynchronous reply handlers to decide
        /// where the chain ends. It must be stored before any request is sent.
        /// </summary>
        protected eArenaResultStateBtn _curResultStateBtnType;



        protected override void Awake()
        {
            base.Awake();

            // All later lookups are relative to this panel, so a renamed child path breaks the
            // matching field or label.
            Transform leftPanel = Find("Panel_Left");

            _tmArenaWinFX = leftPanel.Find("Ani_StarGroup/Image_Victory/FX");
            // The effect path is optional here, unlike the button paths, which are used without a
            // null check.
            if (null != _tmArenaWinFX)
            {
                _tmArenaWinFX.gameObject.Hide();
            }

            _txtTotalScore = leftPanel.Find<Text>("Group_Score/Text_TotalScoreValue");
            _txtAcquiredScore = leftPanel.Find<Text>("Group_Point/Text_AddScoreValue");

            _arrBtnState = new Button[4];
            _arrBtnState[0] = leftPanel.Find<Button>("Button_Main");
            _arrBtnState[1] = leftPanel.Find<Button>("Button_Arena");
            _arrBtnState[2] = leftPanel.Find<Button>("Button_Visit");
            _arrBtnState[3] = leftPanel.Find<Button>("Button_Restart");
            _arrBtnState[0].AddEvent(delegate () { OnClick_BtnResultState(eArenaResultStateBtn.Lobby); });
            _arrBtnState[1].AddEvent(delegate () { OnClick_BtnResultState(eArenaResultStateBtn.Stage); });
            _arrBtnState[2].AddEvent(delegate () { OnClick_BtnResultState(eArenaResultStateBtn.Visit); });
            _arrBtnState[3].AddEvent(delegate () { OnClick_BtnResultState(eArenaResultStateBtn.Quick); });

            // Only Arena and GuildMatchUpWeekdays get their labels rewritten. For any other stage
            // type, the prefab's own texts stay on the score labels and buttons.
            switch (DataManager.inst.CurStageInfoData.Stage_Type)
            {
                case STAGE_TYPE.Arena:
                    {
                        leftPanel.Find<Text>("Group_Score/Text_TotalScore").text = TableManager.inst.GetTxtMessage(20268) + " : ";
                        leftPanel.Find<Text>("Group_Point/Text_AddScore").text = TableManager.inst.GetTxtMessage(20269) + " : ";

                        leftPanel.Find<Text>("Button_Main/Text").text = TableManager.inst.GetTxtMessage(20516);
                        leftPanel.Find<Text>("Button_Arena/Text").text = TableManager.inst.GetTxtMessage(12050);
                        leftPanel.Find<Text>("Button_Visit/Text").text = TableManager.inst.GetTxtMessage(20518);
                        leftPanel.Find<Text>("Button_Restart/Text").text = TableManager.inst.GetTxtMessage(20517);
                    }
                    break;

                case STAGE_TYPE.GuildMatchUpWeekdays:
                    {
                        leftPanel.Find<Text>("Group_Score/Text_TotalScore").text = TableManager.inst.GetTxtMessage(25148) + " : ";
                        leftPanel.Find<Text>("Group_Point/Text_AddScore").text = TableManager.inst.GetTxtMessage(25149) + " : ";

                        leftPanel.Find<Text>("Button_Main/Text").text = TableManager.inst.GetTxtMessage(20516);
                        leftPanel.Find<Text>("Button_Arena/Text").text = TableManager.inst.GetTxtMessage(25138);
                        leftPanel.Find<Text>("Button_Visit/Text").text = TableManager.inst.GetTxtMessage(20518);
                        leftPanel.Find<Text>("Button_Restart/Text").text = TableManager.inst.GetTxtMessage(25183);
                    }
                    break;
            }

            // 공통            
            leftPanel.Find<Text>("Group_Time/Text_Time").text = TableManager.inst.GetTxtMessage(25199);
            // The time label is filled by the subclass Setup, so this lookup must run in Awake
            // before Init.
            _txtPlayTime = leftPanel.Find<Text>("Group_Time/Text_TimeValue");
        }

        /// <summary>
        /// Lobby loads the scene at once with no server call. The other three actions need fresh
        /// arena data first, so they all start the SendPkt_ArenaMyInfo chain, and the stored button
        /// type picks the final destination later.
        /// </summary>
        void ProcessResult_Arena()
        {
            switch (_curResultStateBtnType)
            {
                case eArenaResultStateBtn.Lobby:
                    {
                        // Puts deck, talent and visit state back to their normal values, so the
                        // lobby does not open in a battle-specific or visiting mode.
                        DataManager.inst.SetCurDeckType(eDeckType.NormalDeck, -1);
                        DataManager.inst.SetCurTalentType(eTalentType.NormalTalent);
                        DataManager.inst.VisitData.VisitType = eVisitType.None;

                        UIManager.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
                        SceneManager.inst.LoadScene(eSceneType.Lobby);
                    }
                    break;

                case eArenaResultStateBtn.Stage:
                case eArenaResultStateBtn.Visit:
                case eArenaResultStateBtn.Quick:
                    {
                        SendPkt_ArenaMyInfo();
                    }
                    break;
            }
        }





        /// <summary>
        /// Same split as ProcessResult_Arena. Lobby leaves directly, and Stage, Visit and Quick
        /// first reload guild match-up info through SendPkt_GuildMatchUpMyInfoLoad.
        /// </summary>
        void ProcessResult_GuildMatchUp()
        {
            switch (_curResultStateBtnType)
            {
                case eArenaResultStateBtn.Lobby:
                    {
                        DataManager.inst.SetCurDeckType(eDeckType.NormalDeck, -1);
                        DataManager.inst.SetCurTalentType(eTalentType.NormalTalent);
                        DataManager.inst.VisitData.VisitType = eVisitType.None;

                        UIManager.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
                        SceneManager.inst.LoadScene(eSceneType.Lobby);
                    }
                    break;

                case eArenaResultStateBtn.Stage:
                case eArenaResultStateBtn.Visit:
                case eArenaResultStateBtn.Quick:
                    {
                        SendPkt_GuildMatchUpMyInfoLoad();
                    }
                    break;
            }
        }




        #region UI_CALLBACK

        /// <summary>
        /// Entry point for all four buttons. Clicking again while a request is in flight overwrites
        /// _curResultStateBtnType, so the reply that arrives later follows the newest choice.
        /// </summary>
        public void OnClick_BtnResultState(eArenaResultStateBtn type_)
        {
            // Clears the stage's collected EXP and gold and drops the borrowed friend data before
            // leaving the result screen.
            DataManager.inst.Stage_Collect_EXP = 0;
            DataManager.inst.Stage_Collect_GOLD = 0;

            DataManager.inst.FRIEND_HELP_DATA.ReleaseFriendData();

            // Copies the panel's own stage info back into DataManager. The stage-type switch
            // below, and the subclasses' checks, then read the stage that produced this result.
            DataManager.inst.CurStageInfoData = _curStageInfoData;

            _curResultStateBtnType = type_;

            // Stage types other than these two do nothing on click.
            switch (DataManager.inst.CurStageInfoData.Stage_Type)
            {
                case STAGE_TYPE.Arena:
                    {
                        ProcessResult_Arena();
                    }
                    break;
                case STAGE_TYPE.GuildMatchUpWeekdays:
                    {
                        ProcessResult_GuildMatchUp();
                    }
                    break;
            }
        }
        #endregion



        #region PACKET

        /// <summary>
        /// First step of the arena chain. It sends only the account identity, and the reply
        /// callback continues the flow.
        /// </summary>
        void SendPkt_ArenaMyInfo()
        {
            PKTArenaMyInfoLoad send = new PKTArenaMyInfoLoad();
            send.AccountSN = DataManager.inst.AccountSN;
            send.AuthKey = DataManager.inst.AuthKey;

            NetworkManager.inst.SendPacket(send, RecvPkt_ArenaMyInfo);
        }

        /// <summary>
        /// On success, stores my arena info, runs the native ten-win check, and then asks for the
        /// rank list. On failure, shows the server error popup, and no scene is loaded.
        /// </summary>
        private void RecvPkt_ArenaMyInfo(Packet.Base.IPacket pkt_)
        {
            PKTArenaMyInfoLoadResult result = (PKTArenaMyInfoLoadResult)pkt_;
            switch (result.ResultCode)
            {
                case PKTArenaMyInfoLoadResult.eResultCode.SUCCEED:
                    {
                        DataManager.inst.SetPKTArenaMyInfoLoadResult(result);

                        // arena 10 Winning Streak. 목표 달성 체크
                        if (result.SuccessiveVictoryCount >= 10)
                        {
                            NativeManager.inst.Arena10Win();
                        }

                        SendPkt_ArenaBattleRankList();
                    }
                    break;

                default:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, result.ResultCode);
                    }
                    break;
            }
        }

        /// <summary>
        /// Second arena step. It asks for the top 50 entries starting at rank 0.
        /// </summary>
        private void SendPkt_ArenaBattleRankList()
        {
            PKTArenaBattleRankList send = new PKTArenaBattleRankList();
            send.AccountSN = DataManager.inst.AccountSN;
            send.AuthKey = DataManager.inst.AuthKey;
            send.FindStartRank = 0;
            send.FindCount = 50;
            // Sends the last stored update time for the battle ranking, which the success handler
            // below refreshes from the reply.
            send.TopRankerListUpdateDateTime = DataManager.inst.GetArenaRankUpdateTime(eArenaRank.BattleRank);

            NetworkManager.inst.SendPacket(send, RecvPkt_ArenaBattleRankList);
        }

        /// <summary>
        /// Final branch of the arena flow. Stage opens the Arena panel. Quick sets
        /// IsStageClearQuick and opens StageStart. Visit needs one more request. Lobby never
        /// arrives here, because ProcessResult_Arena loads the scene itself for Lobby.
        /// </summary>
        private void RecvPkt_ArenaBattleRankList(Packet.Base.IPacket pkt_)
        {
            PKTArenaBattleRankListResult result = (PKTArenaBattleRankListResult)pkt_;
            switch (result.ResultCode)
            {
                case PKTArenaBattleRankListResult.eResultCode.SUCCEED:
                    {
                        // The update time is saved before the list, so the next
                        // SendPkt_ArenaBattleRankList sends this reply's timestamp.
                        DataManager.inst.SetArenaRankUpdateTime(eArenaRank.BattleRank, result.TopRankerListUpdateDateTime);
                        DataManager.inst.SetPKTArenaBattleRankListResult(result);

                        switch (_curResultStateBtnType)
                        {
                            case eArenaResultStateBtn.Lobby:
                                break;

                            case eArenaResultStateBtn.Stage:
                                {
                                    UIManager.inst.FirstLobbyPanel = eUIPanelType.Arena;
                                    SceneManager.inst.LoadScene(eSceneType.Lobby);
                                }
                                break;

                            case eArenaResultStateBtn.Quick:
                                {
                                    DataManager.inst.IsStageClearQuick = true;
                                    UIManager.inst.FirstLobbyPanel = eUIPanelType.StageStart;
                                    SceneManager.inst.LoadScene(eSceneType.Lobby);
                                }
                                break;

                            case eArenaResultStateBtn.Visit:
                                {
                                    SendPkt_ArenaOpponentVisit();
                                }
                                break;
                        }
                    }
                    break;

                default:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, result.ResultCode);
                    }
                    break;
            }
        }

        /// <summary>
        /// Visits the opponent of the finished arena battle. It uses the account SN held in
        /// ArenaOpponentDataRaw, so that data must still be present when Visit is chosen.
        /// </summary>
        private void SendPkt_ArenaOpponentVisit()
        {
            PKTFriendVisit send = new PKTFriendVisit();
            send.AccountSN = DataManager.inst.AccountSN;
            send.AuthKey = DataManager.inst.AuthKey;
            send.FriendAccountSN = DataManager.inst.ArenaOpponentDataRaw.ArenaOpponentSummaryData.AccountSN;

            NetworkManager.inst.SendPacket(send, RecvPkt_ArenaOpponentVisit);
        }

        /// <summary>
        /// On success, builds visit data from the stored opponent summary and this reply, then
        /// opens VisitMain in the lobby.
        /// </summary>
        private void RecvPkt_ArenaOpponentVisit(Packet.Base.IPacket pkt_)
        {
            PKTFriendVisitResult result = (PKTFriendVisitResult)pkt_;
            switch (result.ResultCode)
            {
                case PKTFriendVisitResult.eResultCode.SUCCEED:
                    {
                        ArenaOpponentSummaryData targetInfo = DataManager.inst.ArenaOpponentDataRaw.ArenaOpponentSummaryData;
                        DataManager.inst.SetupVisitData(eVisitType.ArenaOpponent, targetInfo.AccountSN, targetInfo.Nickname, result);
                        UIManager.inst.FirstLobbyPanel = eUIPanelType.VisitMain;
                        SceneManager.inst.LoadScene(eSceneType.Lobby);
                    }
                    break;

                default:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, result.ResultCode);
                    }
                    break;
            }
        }


        // 길드 대전 첫 리트라이 보낼 데이터 송수신
        void SendPkt_GuildMatchUpMyInfoLoad()
        {
            PKTGuildMatchUpMyInfoLoad send = new PKTGuildMatchUpMyInfoLoad();
            send.AccountSN = DataManager.inst.AccountSN;
            send.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(send, RecvPkt_GuildMatchUpMyInfoLoad);
        }

        /// <summary>
        /// First guild step. On success, it caches my match-up info, records Time.time as the
        /// receive time and sends the season ranking request. BREAK_TIME shows a fixed message
        /// instead of the server error. Missing guild data or lost membership clears the local
        /// guild data before the popup.
        /// </summary>
        void RecvPkt_GuildMatchUpMyInfoLoad(Packet.Base.IPacket pkt_)
        {
            PKTGuildMatchUpMyInfoLoadResult result = (PKTGuildMatchUpMyInfoLoadResult)pkt_;

            switch (result.ResultCode)
            {
                case PKTGuildMatchUpMyInfoLoadResult.eResultCode.SUCCEED:
                    {
                        // A zero or negative point value leaves the stored contribution points
                        // unchanged. Only a positive value replaces them.
                        if (result.GuildContributePoint > 0)
                        {
                            DataManager.inst.CurGuildContributePoint = result.GuildContributePoint;
                        }
                        DataManager.inst.GUILD_MATCHUP_DATA.RECIEVEDATATIME = Time.time;
                        DataManager.inst.GUILDMASTERNICKNAME = result.GuildMasterNickname;
                        DataManager.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD = result;
                        Send_GuildMatchUpMemberSeasonRankingList();
                        // Season start and end are kept in obscured prefs as DateTime.ToString()
                        // text.
                        DataManager.inst.SetObscuredPrefs(eObscuredPrefs.GuildMatchSeasonStartTime, result.SeasonStartDateTime.ToString());
                        DataManager.inst.SetObscuredPrefs(eObscuredPrefs.GuildMatchSeasonCloseTime, result.SeasonEndDateTime.ToString());
                    }
                    break;

                case PKTGuildMatchUpMyInfoLoadResult.eResultCode.BREAK_TIME:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(DataManager.inst.GetGuildMatchUp_TxtMessage(25170));
                    }
                    break;

                case PKTGuildMatchUpMyInfoLoadResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
                case PKTGuildMatchUpMyInfoLoadResult.eResultCode.NOT_GUILD_MEMBER:
                    {
                        DataManager.inst.GuildDataClear(false);
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, result.ResultCode);
                    }
                    break;

                default:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, result.ResultCode);
                    }
                    break;
            }
        }

        //시즌 길드 멤버 랭킹
        void Send_GuildMatchUpMemberSeasonRankingList()
        {
            // Second guild step. It requests the first 50 member season ranks, keyed by the guild
            // master nickname saved by the previous reply.
            PKTGuildMatchUpMemberSeasonRankingList Pkt = new PKTGuildMatchUpMemberSeasonRankingList();
            Pkt.AccountSN = DataManager.inst.AccountSN;
            Pkt.AuthKey = DataManager.inst.AuthKey;
            Pkt.FindStartRank = 0;
            Pkt.FindCount = 50;
            Pkt.GuildMasterNickName = DataManager.inst.GUILDMASTERNICKNAME;
            NetworkManager.inst.SendPacket(Pkt, Recv_GuildMatchUpMemberSeasonRankingList);
        }

        /// <summary>
        /// Stores the ranking and presets the match-up screen's toggles to entry status, season
        /// rank and last season before any lobby load. Then it branches on the stored button type.
        /// </summary>
        void Recv_GuildMatchUpMemberSeasonRankingList(Packet.Base.IPacket Pkt)
        {
            PKTGuildMatchUpMemberSeasonRankingListResult result = (PKTGuildMatchUpMemberSeasonRankingListResult)Pkt;
            switch (result.ResultCode)
            {
                case PKTGuildMatchUpMemberSeasonRankingListResult.eResultCode.SUCCEED:
                    {
                        DataManager.inst.GUILD_MATCHUP_DATA.MYGUILDMEMBER_SEASONRANK = result.GuildMamberRankingList;
                        DataManager.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_TOP_TOGGLE = GUILDMATCHUP_TOGGLE.ENTRY_STATUS;
                        DataManager.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_ENTRY_TOGGLE = GUILDMATCHUP_ENTRY_TOGGLE_MODE.SEASON_RANK;
                        DataManager.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_HOF_TOGGLE = GUILDMATCHUP_HOF_TOGGLE_MODE.LAST_SEASON;
                        switch (_curResultStateBtnType)
                        {
                            case eArenaResultStateBtn.Stage:
                                {
                                    DataManager.inst.VisitData.VisitType = eVisitType.None;
                                    UIManager.inst.FirstLobbyPanel = eUIPanelType.GuildMatchUp;
                                    SceneManager.inst.LoadScene(eSceneType.Lobby);
                                }
                                break;

                            case eArenaResultStateBtn.Visit:
                                {
                                    // No visit request is sent for a guild opponent. A visit
                                    // result is built locally from the stored opponent battle
                                    // info, so SetupVisitData gets the same packet type as the
                                    // arena visit path.
                                    PKTFriendVisitResult visitData = new PKTFriendVisitResult();
                                    // The character target is always Ed here, whatever the
                                    // opponent uses.
                                    visitData.CharacterTarget = eCharacterTarget.Ed;
                                    visitData.CharacterGrade = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CharacterGrade;
                                    visitData.CharacterLevel = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CharacterLevel;
                                    visitData.CostumeIndex = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CostumeIndex;
                                    visitData.SkillDeckData = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SkillDeckData;
                                    visitData.SkillStorageData = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SkillStorageData;
                                    visitData.ItemDeckData = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.ItemDeckData;
                                    visitData.ItemStorageData = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.ItemStorageData;
                                    visitData.CharacterTalentDataMap = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.CharacterTalentDataMap;
                                    long targetAccountSn = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.AccountSN;
                                    string targetNickname = DataManager.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.Nickname;
                                    DataManager.inst.SetupVisitData(eVisitType.GuildMatchUpOpponent, targetAccountSn, targetNickname, visitData);
                                    UIManager.inst.FirstLobbyPanel = eUIPanelType.VisitMain;
                                    SceneManager.inst.LoadScene(eSceneType.Lobby);
                                }
                                break;
                            // Quick returns to the opponent selection panel instead of restarting
                            // a stage directly.
                            case eArenaResultStateBtn.Quick:
                                {
                                    DataManager.inst.VisitData.VisitType = eVisitType.None;
                                    UIManager.inst.FirstLobbyPanel = eUIPanelType.GuildMatchUpSelect;
                                    SceneManager.inst.LoadScene(eSceneType.Lobby);
                                }
                                break;
                        }
                    }
                    break;

                default:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(Pkt, result.ResultCode);
                    }
                    break;
            }
        }

        #endregion
    }
}
