/*
 * Pre-battle screen for the weekday guild match-up stage, comparing the player with the chosen
 * opponent. Awake caches the name, stat and skill-slot widgets for Group_User and Group_Enemy.
 * Show runs Refresh, which copies the opponent's battle info into the visit data through
 * SetupVisitData and then reads the opponent's totals and skill deck back from VisitData; after
 * that, Show loads the stage table row. The start button checks guild match-up power and enters
 * the base entrance flow. DoProcessBattleStart sends the start packet, and on success the reply
 * handler stores the opponent as arena opponent data and enters battle.
 */
using Packet;
using Data = Packet.Data;
using DataType = Packet.DataType;
using Define = Packet.Define;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPanel_GuildMatchUpStart : UIPanel_StageStartBase
    {
        /// <summary>
        /// Player-side widgets, filled from Group_User in Awake.
        /// </summary>
        private Image _imgMyGuildMark;
        private Text _txtMyLevel;
        private Text _txtMyName;
        private Text _txtMyHealthValue;
        private Text _txtMyAttackValue;
        private Text _txtMyDefenceValue;
        private UIEntry_SkillSlot[] _arrMyActiveSkillSlotEntry;
        private UIEntry_SkillSlot[] _arrMyPassiveSkillSlotEntry;

        /// <summary>
        /// Opponent-side widgets, the same layout found under Group_Enemy.
        /// </summary>
        private Image _imgOppGuildMark;
        private Text _txtOppLevel;
        private Text _txtOppName;
        private Text _txtOppHealthValue;
        private Text _txtOppAttackValue;
        private Text _txtOppDefenceValue;
        private UIEntry_SkillSlot[] _arrOppActiveSkillSlotEntry;
        private UIEntry_SkillSlot[] _arrOppPassiveSkillSlotEntry;

        public UIPanel_GuildMatchUpStart() { }

        protected override void Awake()
        {
            base.Awake();
            Find<Button>("Panel_Start/Button_Help").AddEvent(OnClick_BtnHelpMain);
            Find<Button>("Panel_Start/Button_Start").AddEvent(OnClick_BtnStart);
            // panelTransform is reused for both groups because the relative child paths are the
            // same under each group root.
            Transform panelTransform = _transform.Find("Panel_Start/Group_User");
            _imgMyGuildMark = panelTransform.Find<Image>("Group_Name/Image_GuildMark");
            _txtMyLevel = panelTransform.Find<Text>("Group_Name/Text_Level");
            _txtMyName = panelTransform.Find<Text>("Group_Name/Text_Name");
            _txtMyHealthValue = panelTransform.Find<Text>("Group_CharacterInfo/Text_LifeValue");
            _txtMyAttackValue = panelTransform.Find<Text>("Group_CharacterInfo/Text_AttValue");
            _txtMyDefenceValue = panelTransform.Find<Text>("Group_CharacterInfo/Text_DefValue");
            // Six active slots, "UI_Entry_SkillSlot_01".."06".
            _arrMyActiveSkillSlotEntry = new UIEntry_SkillSlot[6];
            for (int i = 0; i < _arrMyActiveSkillSlotEntry.Length; i++)
                _arrMyActiveSkillSlotEntry[i] = panelTransform.Find<UIEntry_SkillSlot>("Panel_AttackSkill/Mask_AttackSkill/Scroll_AttackSkill/UI_Entry_SkillSlot_" + (i + 1).ToString("00"));
            // Three passive slots, named "UI_Entry_SkillSlot_01" to "03" in the same way.
            _arrMyPassiveSkillSlotEntry = new UIEntry_SkillSlot[3];
            for (int i = 0; i < _arrMyPassiveSkillSlotEntry.Length; i++)
                _arrMyPassiveSkillSlotEntry[i] = panelTransform.Find<UIEntry_SkillSlot>("Panel_PassiveSkill/Mask_PassiveSkill/Scroll_PassiveSkill/UI_Entry_SkillSlot_" + (i + 1).ToString("00"));

            panelTransform = _transform.Find("Panel_Start/Group_Enemy");
            _imgOppGuildMark = panelTransform.Find<Image>("Group_Name/Image_GuildMark");
            _txtOppLevel = panelTransform.Find<Text>("Group_Name/Text_Level");
            _txtOppName = panelTransform.Find<Text>("Group_Name/Text_Name");
            _txtOppHealthValue = panelTransform.Find<Text>("Group_CharacterInfo/Text_LifeValue");
            _txtOppAttackValue = panelTransform.Find<Text>("Group_CharacterInfo/Text_AttValue");
            _txtOppDefenceValue = panelTransform.Find<Text>("Group_CharacterInfo/Text_DefValue");
            _arrOppActiveSkillSlotEntry = new UIEntry_SkillSlot[6];
            for (int i = 0; i < _arrOppActiveSkillSlotEntry.Length; i++)
                _arrOppActiveSkillSlotEntry[i] = panelTransform.Find<UIEntry_SkillSlot>("Panel_AttackSkill/Mask_AttackSkill/Scroll_AttackSkill/UI_Entry_SkillSlot_" + (i + 1).ToString("00"));
            _arrOppPassiveSkillSlotEntry = new UIEntry_SkillSlot[3];
            for (int i = 0; i < _arrOppPassiveSkillSlotEntry.Length; i++)
                _arrOppPassiveSkillSlotEntry[i] = panelTransform.Find<UIEntry_SkillSlot>("Panel_PassiveSkill/Mask_PassiveSkill/Scroll_PassiveSkill/UI_Entry_SkillSlot_" + (i + 1).ToString("00"));
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
            // Clear is empty, so Refresh overwrites only the widgets it reaches. Both sides are
            // drawn before the stage data below is looked up.
            Clear();
            Refresh();

            // This stage row supplies the power requirement in CheckEntrance_GuildMatchUp and is
            // handed to DataManager on a successful start. A missing row stops Show here, after
            // the panel is already refreshed.
            _curStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(Const.GUILDMATCHUP_WEEKDAY_STAGEINDEX);
            if (_curStageInfoData == null)
            {
                return;
            }
            _curTxtStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(_curStageInfoData.Stage_Index);
            if (_curTxtStageInfoData == null)
            {
                return;
            }
        }

        public override void Hide()
        {
            // Undoes the GuildMatchUpOpponent visit type that Refresh registers, before the base
            // hide.
            MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.VisitType = eVisitType.None;
            base.Hide();
        }

        private void Clear()
        {

        }

        private void Refresh()
        {
            PKTGuildMatchUpMyInfoLoadResult result = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD;
            // Without the my-info record nothing is refreshed, not even the visit data.
            if (result == null) return;

            // The opponent's battle info is wrapped in a friend-visit packet for SetupVisitData.
            // The opponent stats and skill deck below are read from VisitData, so this
            // registration must come first.
            PKTFriendVisitResult tempVisit = new PKTFriendVisitResult();
            // The same fixed character target is written into the arena opponent data when the
            // start succeeds.
            tempVisit.CharacterTarget = DataType.eCharacterTarget.Ed;
            tempVisit.CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CharacterGrade;
            tempVisit.CharacterLevel = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CharacterLevel;
            tempVisit.CostumeIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CostumeIndex;
            tempVisit.SkillDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SkillDeckData;
            tempVisit.SkillStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SkillStorageData;
            tempVisit.ItemDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.ItemDeckData;
            tempVisit.ItemStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.ItemStorageData;
            tempVisit.CharacterTalentDataMap = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.CharacterTalentDataMap;
            long sn = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.AccountSN;
            string nickName = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.Nickname;
            MonoSingleton<DataManager, DontDestroyable>.inst.SetupVisitData(eVisitType.GuildMatchUpOpponent, sn, nickName, tempVisit);

            sImageData imageGuildMark = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon(result.GuildEmblem);
            _imgMyGuildMark.SetSource(imageGuildMark);
            // Level and name come from the player's match-up battle info, while the three stat
            // values below come from DataManager's own totals.
            Data.GuildMatchUpOpponentBattleData resultMyInfo = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.MYGUILDMATCHUP_BATTLEINFO;
            _txtMyLevel.text = resultMyInfo.SummaryData.CharacterLevel.ToStringLevel();
            _txtMyName.text = resultMyInfo.SummaryData.Nickname;
            // "###,##0" groups thousands and always prints at least one digit: 12345 gives
            // "12,345" and 0 gives "0".
            _txtMyHealthValue.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalHealth.ToString("###,##0");
            _txtMyAttackValue.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalAttack.ToString("###,##0");
            _txtMyDefenceValue.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalDefence.ToString("###,##0");
            // Null slots keep their previous look until UpdateSkillSlot runs.
            for (int i = 0; i < _arrMyActiveSkillSlotEntry.Length; i++)
            {
                if(MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Active[i] != null)
                    _arrMyActiveSkillSlotEntry[i].Setup(MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Active[i]);
            }
            for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Passive.Length; i++)
            {
                if(MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Passive[i] != null)
                    _arrMyPassiveSkillSlotEntry[i].Setup(MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Passive[i]);
            }
            MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSkillSlot(DataType.eSkillUseType.Active, _arrMyActiveSkillSlotEntry, true);
            MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSkillSlot(DataType.eSkillUseType.Passive, _arrMyPassiveSkillSlotEntry, true);


            // The opponent emblem comes from the OpponentEmblem field of the same my-info record.
            imageGuildMark = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon(result.OpponentEmblem);
            _imgOppGuildMark.SetSource(imageGuildMark);
            _txtOppLevel.text = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CharacterLevel.ToStringLevel();
            _txtOppName.text = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.Nickname;
            // These totals are read from VisitData, which SetupVisitData filled earlier in this
            // method.
            _txtOppHealthValue.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalHealth.ToString("###,##0");
            _txtOppAttackValue.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalAttack.ToString("###,##0");
            _txtOppDefenceValue.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalDefence.ToString("###,##0");

            Data.SkillStorageData skillStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.SkillStorageData;
            Data.SkillDeckData skillDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.SkillDeckData;
            // If either is missing, the opponent's skill slots keep whatever they showed before
            // and the method ends.
            if (skillStorageData == null || skillDeckData == null)
            {
                return;
            }
            Data.SkillDeckSlotData activeSkillSlotData = skillDeckData.ActiveSkillSlotData;
            if (activeSkillSlotData != null)
            {
                for (int i = 0; i < _arrOppActiveSkillSlotEntry.Length; i++)
                {
                    // Deck slots are keyed by the index as a string ("0" to "5"). A missing key
                    // leaves that entry untouched.
                    if (activeSkillSlotData.Slot.ContainsKey(i.ToString()))
                    {
                        cSkillData skillData = new cSkillData();
                        // isLock actually holds IsEnabled, so false means the slot is locked and
                        // true means it is usable.
                        bool isLock = activeSkillSlotData.Slot[i.ToString()].IsEnabled;
                        if (isLock == false)
                        {
                            skillData.SlotState = eSkillSlotState.Lock;
                        }
                        else
                        {
                            int storageSlotId = activeSkillSlotData.Slot[i.ToString()].StorageSlotId;
                            // A storage id of -1 marks a usable slot with no skill placed in it.
                            if (storageSlotId == -1)
                            {
                                skillData.SlotState = eSkillSlotState.Empty;
                            }
                            else
                            {
                                // The storage id is looked up as a string key, so slot "2" holding
                                // StorageSlotId 14 reads storage key "14". An id with no storage
                                // entry is shown as locked.
                                if (skillStorageData.Slot.ContainsKey(storageSlotId.ToString()))
                                {
                                    Data.SkillData tempSkillData = skillStorageData.Slot[storageSlotId.ToString()];
                                    SkillInfoData skillInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(tempSkillData.SkillIndex, tempSkillData.ReinforcementLevel);
                                    // If the table has no row for this skill index and
                                    // reinforcement level, the fresh cSkillData with its default
                                    // state is still passed on.
                                    if (skillInfo != null)
                                    {
                                        skillData.Setup(tempSkillData, storageSlotId);
                                    }
                                }
                                else
                                {
                                    skillData.SlotState = eSkillSlotState.Lock;
                                }
                            }
                        }
                        // Each present key gets a new cSkillData, so nothing from an earlier
                        // refresh carries over into that entry.
                        _arrOppActiveSkillSlotEntry[i].Setup(skillData);
                    }
                }
            }

            Data.SkillDeckSlotData passiveSkillSlotData = skillDeckData.PassiveSkillSlotData;
            if (passiveSkillSlotData != null)
            {
                // The same lock, empty and storage rules as the active block, applied to the three
                // passive entries.
                for (int i = 0; i < _arrOppPassiveSkillSlotEntry.Length; i++)
                {
                    if (passiveSkillSlotData.Slot.ContainsKey(i.ToString()))
                    {
                        cSkillData skillData = new cSkillData();
                        bool isLock = passiveSkillSlotData.Slot[i.ToString()].IsEnabled;
                        if (isLock == false)
                        {
                            skillData.SlotState = eSkillSlotState.Lock;
                        }
                        else
                        {
                            int storageSlotId = passiveSkillSlotData.Slot[i.ToString()].StorageSlotId;
                            if (storageSlotId == -1)
                            {
                                skillData.SlotState = eSkillSlotState.Empty;
                            }
                            else
                            {
                                if (skillStorageData.Slot.ContainsKey(storageSlotId.ToString()))
                                {
                                    Data.SkillData tempSkillData = skillStorageData.Slot[storageSlotId.ToString()];
                                    SkillInfoData skillInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(tempSkillData.SkillIndex, tempSkillData.ReinforcementLevel);
                                    if (skillInfo != null)
                                    {
                                        skillData.Setup(tempSkillData, storageSlotId);
                                    }
                                }
                                else
                                {
                                    skillData.SlotState = eSkillSlotState.Lock;
                                }
                            }
                        }
                        _arrOppPassiveSkillSlotEntry[i].Setup(skillData);
                    }
                }
            }
        }

        private bool CheckEntrance_GuildMatchUp()
        {

            Data.StagePowerData powerData = MonoSingleton<DataManager, DontDestroyable>.inst.GetStagePowerData(Define.eStagePowerType.GuildMatchUpPower);
            // Missing power data lets the check pass. Otherwise a count below the stage's need
            // blocks entry, for example a count of 0 against a need of 1 shows message 25230 and
            // returns false.
            if (powerData != null && powerData.StagePowerCount < _curStageInfoData.Need_GuildMatchUpPower)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25230), null, null, null);
                return false;
            }

            return true;
        }

        protected override IEnumerator DoProcessBattleStart(STAGE_TYPE type_, bool isOverPlay_ = false)
        {
            // Only GuildMatchUpWeekdays sends the start packet; any other stage type ends the
            // coroutine without doing anything.
            switch (type_)
            {
                case STAGE_TYPE.GuildMatchUpWeekdays:
                    SendPkt_GuildMatchUpStart();
                    break;
            }

            yield break;
        }

        private void OnClick_BtnHelpMain()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 5800, true);
        }

        private void OnClick_BtnStart()
        {
            // This reset runs before the power check, so it happens even when entry is refused.
            MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false, null);
            if (CheckEntrance_GuildMatchUp())
                ProcessEntrance_StageEquip();
        }

        /// <summary>
        /// Opens the skill spec panel for the clicked slot's skill data. Neither this handler nor
        /// the passive one is registered in Awake.
        /// </summary>
        public void OnClick_BtnActiveSkillSlot(UIEntry_SkillSlot activeSkillSlot_)
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.SkillSpec, activeSkillSlot_.SkillData, true);
        }

        public void OnClick_BtnPassiveSkillSlot(UIEntry_SkillSlot passiveSkillSlot_)
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.SkillSpec, passiveSkillSlot_.SkillData, true);
        }

        private void SendPkt_GuildMatchUpStart()
        {
            PKTGuildMatchUpStart pkt = new PKTGuildMatchUpStart();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            // The same stage constant that Show uses to load the stage row.
            pkt.StageIndex = Const.GUILDMATCHUP_WEEKDAY_STAGEINDEX;
            pkt.OpponentGuildSN = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.OpponentGuildSN;
            // The opponent account and ranking come from the opponent battle info used in Refresh,
            // so the request names the opponent that was shown.
            pkt.OpponentAccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.AccountSN;
            pkt.OpponentRanking = (int)MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.Ranking;
            pkt.DailyCalculateSequence = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.DailyCalculateSequence;

            // The reply is handled by RecvPkt_GuildMatchUpStart.
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_GuildMatchUpStart);
        }

        private void RecvPkt_GuildMatchUpStart(Packet.Base.IPacket pkt_)
        {
            // A direct cast, so any other packet type here throws instead of yielding null.
            PKTGuildMatchUpStartResult result = (PKTGuildMatchUpStartResult)pkt_;
            switch (result.ResultCode)
            {
                case PKTGuildMatchUpStartResult.eResultCode.SUCCEED:
                    {
                        // The guild opponent is stored in the arena opponent structure. The
                        // arena-only score, count and rank fields are set to 0, and the guild name
                        // is the opponent guild's name.
                        Data.ArenaOpponentData arenaOpponentData = new Data.ArenaOpponentData();
                        arenaOpponentData.SkillDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SkillDeckData;
                        arenaOpponentData.SkillStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SkillStorageData;
                        arenaOpponentData.ItemDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.ItemDeckData;
                        arenaOpponentData.ItemStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.ItemStorageData;
                        arenaOpponentData.CharacterTalentDataMap = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.CharacterTalentDataMap;
                        arenaOpponentData.ArenaOpponentSummaryData.CharacterLevel = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CharacterLevel;
                        arenaOpponentData.ArenaOpponentSummaryData.CharacterTarget = DataType.eCharacterTarget.Ed;
                        arenaOpponentData.ArenaOpponentSummaryData.CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CharacterGrade;
                        arenaOpponentData.ArenaOpponentSummaryData.CostumeIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.CostumeIndex;
                        arenaOpponentData.ArenaOpponentSummaryData.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.AccountSN;
                        arenaOpponentData.ArenaOpponentSummaryData.Nickname = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.OPPONENTMATCHUP_BATTLEINFO.SummaryData.Nickname;
                        arenaOpponentData.ArenaOpponentSummaryData.GuildName = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.OpponentGuildName;
                        arenaOpponentData.ArenaOpponentSummaryData.Score = 0;
                        arenaOpponentData.ArenaOpponentSummaryData.PlayCount = 0;
                        arenaOpponentData.ArenaOpponentSummaryData.VictoryCount = 0; 
                        arenaOpponentData.ArenaOpponentSummaryData.SuccessiveVictoryCount = 0;
                        arenaOpponentData.ArenaOpponentSummaryData.Rank = 0;
                        // The old arena opponent is cleared before the new one is set.
                        MonoSingleton<DataManager, DontDestroyable>.inst.ClearArenaOpponentData();
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetArenaOpponentData(arenaOpponentData);
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(false);

                        if (result.NewMailReceived)
                            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateMail();
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(result.MissionDataList);
                        // Replaces the stored guild match-up power with the value the server
                        // returned.
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Define.eStagePowerType.GuildMatchUpPower, result.StagePowerData);
                        MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX = Const.GUILDMATCHUP_WEEKDAY_STAGEINDEX;
                        // Stores the stage row that Show loaded for the battle that follows.
                        MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = _curStageInfoData;

                        StartCoroutine(ProcessBattleEnter());
                        // The play time is saved as DateTime.Now.ToString(), which uses the
                        // current culture's format.
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetObscuredPrefs(eObscuredPrefs.GuildMatchPlayTime, DateTime.Now.ToString());
                    }
                    break;
                case PKTGuildMatchUpStartResult.eResultCode.NOT_GUILD_MEMBER:
                case PKTGuildMatchUpStartResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
                    // Guild data is cleared only for these two codes before the popup; every other
                    // failure shows the popup alone.
                    MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, null);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, null);
                    break;
            }
        }
    }
}
