/*
 * Shows one round of a guild match-up battle history as two player slots with a round label. Awake
 * builds the slots from Group_1 and Group_2, and each slot's visit button is tied to the
 * eGuildMatchTarget cast from its index. SetUp stores the history data, the history day and the
 * strategy. It then fills each slot through GetUserData, which swaps the two sides in defence
 * mode, and finally sets the result icons and the round text. A visit click maps the slot to a
 * target, requests that player's battle data, and on success opens the visit panel.
 * NOT_GUILD_MEMBER instead shows a popup whose button clears guild data and returns to the lobby.
 */
using Packet;
using Packet.Define;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIEntry_GuildMatchUpHistory : UIControl
    {
        /// <summary>
        /// Holds the widgets of one player slot. The fields are component references, so a copy of
        /// this struct still writes to the same widgets.
        /// </summary>
        private struct sUIUser
        {
            public Image imgCostume;
            public Image imgGrade;
            public Text txtLevel;
            public Text txtName;
            public Image imgResult;
            public Button btnVisit;
        }

        private struct sUIView
        {
            public sUIUser[] arrUIUser;
            public Text txtRound;
        }

        private sUIView _uiView;
        private eMatchHistory _curMatchHistoryType;
        private eStrategy _curStrategyType;
        private eGuildMatchTarget _curGuildMatchTarget;
        /// <summary>
        /// Starts as an empty instance and is replaced by each SetUp. The response handler reads it
        /// later, so it must still hold the data the request was built from.
        /// </summary>
        private cMatchHistoryData _matchHistoryData = new cMatchHistoryData();

        protected override void Awake()
        {
            base.Awake();

            // There are exactly two slots. UpdateResult indexes 0 and 1 directly, so the slot
            // count and the Group_1/Group_2 objects must stay in step.
            _uiView.arrUIUser = new sUIUser[2];

            for (int i = 0; i < _uiView.arrUIUser.Length; ++i)
            {
                Transform tmUser = Find("Group_" + (i + 1).ToString());
                // Assigning through the array element changes the stored struct in place. A local
                // copy of the struct would be thrown away.
                _uiView.arrUIUser[i].imgCostume = tmUser.Find<Image>("Image_SkillIllust");
                _uiView.arrUIUser[i].imgGrade = tmUser.Find<Image>("Image_SkillIllust/Image_Grade");
                _uiView.arrUIUser[i].txtLevel = tmUser.Find<Text>("Text_Level");
                _uiView.arrUIUser[i].txtName = tmUser.Find<Text>("Group_Name/Text_Name");
                _uiView.arrUIUser[i].imgResult = tmUser.Find<Image>("Image_Icon");
                _uiView.arrUIUser[i].btnVisit = tmUser.Find<Button>("Button_Join");
                // A fresh local on each pass is needed because the lambda captures variables.
                // Capturing i, which the for loop shares across passes, would make both buttons
                // see its final value, 2.
                eGuildMatchTarget _curGuildTargetType = (eGuildMatchTarget)i;
                _uiView.arrUIUser[i].btnVisit.AddEvent(() => OnClick_BtnVisit(_curGuildTargetType));
            }

            _uiView.txtRound = Find<Text>("Text_Round");
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }

        /// <summary>
        /// Each slot is refreshed in turn from the matching user data, and then the shared result
        /// icons and the round label are set. This relies on the strategy already being stored,
        /// because GetUserData and UpdateResult both read _curStrategyType.
        /// </summary>
        public void SetUp(cMatchHistoryData matchHistoryData_,
                          eMatchHistory matchHistoryType_,
                          eStrategy strategyType_,
                          int round_)
        {
            _matchHistoryData = matchHistoryData_;
            _curMatchHistoryType = matchHistoryType_;
            _curStrategyType = strategyType_;

            for (int i = 0; i < _uiView.arrUIUser.Length; ++i)
            {
                sUIUser uiUser = _uiView.arrUIUser[i];
                sUserData userData = GetUserData(i);

                UpdateCostume(uiUser, userData);
                UpdateGrade(uiUser, userData);
                UpdateLevel(uiUser, userData);
                UpdateName(uiUser, userData);
                UpdateVisit(uiUser, userData);
            }

            // The stop type comes from matchHistoryData_, the same object just stored in
            // _matchHistoryData.
            UpdateResult(matchHistoryData_.StageStopType);
            UpdateRound(round_);
        }

        /// <summary>
        /// In defence history the data's My and Opponent entries are swapped, so the left slot
        /// always shows the same side in both modes.
        /// </summary>
        private sUserData GetUserData(int guildMatchTargetIdx_)
        {
            if (_curStrategyType == eStrategy.Defence)
            {
                // Any index other than Opponent maps to Opponent, and Opponent maps to My.
                int reverseIdx = guildMatchTargetIdx_ == (int)eGuildMatchTarget.Opponent ? (int)eGuildMatchTarget.My : (int)eGuildMatchTarget.Opponent;
                return _matchHistoryData.GetUserData(reverseIdx);
            }
            return _matchHistoryData.GetUserData(guildMatchTargetIdx_);
        }

        private void UpdateCostume(sUIUser uiUser_, sUserData userData_)
        {
            uiUser_.imgCostume.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Costume(userData_.CostumeIdx);
        }

        private void UpdateGrade(sUIUser uiUser_, sUserData userData_)
        {
            uiUser_.imgGrade.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_CharacterGrade(userData_.CharGradeType);
        }

        private void UpdateLevel(sUIUser user_, sUserData userData_)
        {
            user_.txtLevel.text = userData_.CharLevel.ToStringLevel();
        }

        private void UpdateName(sUIUser user_, sUserData userData_)
        {
            user_.txtName.text = userData_.NickName;
        }

        private void UpdateResult(eStageStopType stageStopType_)
        {
            // Any stop type other than Succeed counts as a loss. In Attack, Succeed gives slot 0
            // the success icon and slot 1 the failure icon. Defence mirrors this, and any other
            // strategy leaves both icons unchanged.
            if (_curStrategyType == eStrategy.Attack)
            {
                if (stageStopType_ == eStageStopType.Succeed)
                {
                    _uiView.arrUIUser[0].imgResult.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_GuildMatchResult(eStageStopType.Succeed);
                    _uiView.arrUIUser[1].imgResult.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_GuildMatchResult(eStageStopType.Failure);
                }
                else
                {
                    _uiView.arrUIUser[0].imgResult.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_GuildMatchResult(eStageStopType.Failure);
                    _uiView.arrUIUser[1].imgResult.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_GuildMatchResult(eStageStopType.Succeed);
                }
            }
            else if (_curStrategyType == eStrategy.Defence)
            {
                if (stageStopType_ == eStageStopType.Succeed)
                {
                    _uiView.arrUIUser[1].imgResult.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_GuildMatchResult(eStageStopType.Succeed);
                    _uiView.arrUIUser[0].imgResult.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_GuildMatchResult(eStageStopType.Failure);
                }
                else
                {
                    _uiView.arrUIUser[1].imgResult.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_GuildMatchResult(eStageStopType.Failure);
                    _uiView.arrUIUser[0].imgResult.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_GuildMatchResult(eStageStopType.Succeed);
                }
            }
        }

        private void UpdateVisit(sUIUser uiUser_, sUserData userData_)
        {
            // Hides the visit button on whichever slot shows the player's own account, so a player
            // cannot request their own battle data.
            uiUser_.btnVisit.Active(userData_.AccountSN != MonoSingleton<DataManager>.inst.AccountSN);
        }

        private void UpdateRound(int round_)
        {
            // The round number is appended after the table message. Round 3 gives that message
            // followed by 3.
            _uiView.txtRound.text = MonoSingleton<TableManager>.inst.GetTxtMessage(25266) + round_;
        }

        private void OnClick_BtnVisit(eGuildMatchTarget guildTargetType_)
        {
            // The stored target is what the response handler uses to pick the user data for the
            // visit. A later click overwrites it.
            if (_curStrategyType == eStrategy.Attack)
                _curGuildMatchTarget = guildTargetType_;
            else if (_curStrategyType == eStrategy.Defence)
                _curGuildMatchTarget = guildTargetType_ == eGuildMatchTarget.My ? eGuildMatchTarget.Opponent : eGuildMatchTarget.My;

            SendPkt_GuildMatchUpHistoryBattleData(_curGuildMatchTarget);
        }

        private void SendPkt_GuildMatchUpHistoryBattleData(eGuildMatchTarget guildTargetType_)
        {
            PKTGuildMatchUpHistoryBattleData pkt = new PKTGuildMatchUpHistoryBattleData();
            pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            // Any strategy other than Attack is sent as the Defense history type, and any history
            // day other than Today is sent as Yesterday.
            pkt.GuildMatchUpHistoryType = _curStrategyType == eStrategy.Attack ? Packet.DataType.eGuildMatchUpHistoryType.Atteck : Packet.DataType.eGuildMatchUpHistoryType.Defense;
            pkt.GuildMatchUpHistoryTime = _curMatchHistoryType == eMatchHistory.Today ? Packet.DataType.eGuildMatchUpHistoryTime.Today : Packet.DataType.eGuildMatchUpHistoryTime.Yesterday;
            // Reads the unswapped data with the already-flipped target index, so no second mapping
            // is applied here.
            pkt.TargetAccountSN = _matchHistoryData.GetUserData((int)guildTargetType_).AccountSN;

            MonoSingleton<NetworkManager>.inst.SendPacket(pkt, RecvPkt_GuildMatchUpHistoryBattleData);
        }

        private void RecvPkt_GuildMatchUpHistoryBattleData(Packet.Base.IPacket pkt_)
        {
            // The as cast yields null for any other packet type, and the handler then does
            // nothing.
            var tmp = pkt_ as PKTGuildMatchUpHistoryBattleDataResult;
            if (tmp == null) return;

            switch (tmp.ResultCode)
            {
                case PKTGuildMatchUpHistoryBattleDataResult.eResultCode.SUCCEED:
                    {
                        // The visit flag and the visit data are set before the VisitMain panel
                        // opens, and the history popup is closed first.
                        MonoSingleton<DataManager>.inst.IsGuildMatchHistoryVisit = true;
                        MonoSingleton<UIManager>.inst.ClosePopup();
                        MonoSingleton<DataManager>.inst.SetupVisitData(eVisitType.GuildMatchUpHistory,
                                                                       _matchHistoryData.GetUserData((int)_curGuildMatchTarget),
                                                                       tmp);
                        MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.VisitMain);
                    }
                    break;

                case PKTGuildMatchUpHistoryBattleDataResult.eResultCode.NOT_GUILD_MEMBER:
                    {
                        // The popup's button runs this callback: it clears the local guild data,
                        // closes the popup and moves to the lobby main screen.
                        System.Action endCallback = () =>
                        {
                            MonoSingleton<DataManager>.inst.GuildDataClear(false);
                            MonoSingleton<UIManager>.inst.ClosePopup();
                            MonoSingleton<UIManager>.inst.CanvasLobby.MoveToLobbyMain();
                        };
                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(tmp, tmp.ResultCode, actOnClickBtn_: endCallback);
                    }
                    break;

                default:
                    // Other result codes show the popup on the current canvas rather than on the
                    // lobby canvas.
                    MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(tmp, tmp.ResultCode);
                    break;
            }
        }
    }

}
