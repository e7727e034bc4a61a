/*
 * Drives the ordeal tower view of an exam-tower panel. SetUp takes the panel's view structs,
 * resolves the current character's start floor, and loads the floor list, enemy rows and stage
 * rows for it. It then fills the background, enemy character, stage, reward and ready-button
 * widgets. All loaded rows live in the _stageInfo struct; the floor buttons move its current entry
 * along the floor list, and Refresh then reloads the rows for the new floor. Enemy stats come from
 * two passes sharing arrays: equipped skills add bonuses into _arrCharStatSkill, then
 * UpdateCharStat folds them into _arrChatStat, which the detail popup reads.
 */
using Packet;
using Packet.Base;
using Packet.Data;
using Packet.DataType;
using Packet.Define;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DORTATIA
{
    /// <summary>
    /// Works only on the view structs handed in through SetUp. Every public click handler relies on
    /// SetUp having run first.
    /// </summary>
    public class UIPanel_OrdealTowerData : iExamTower
    {
        // VARIABLES
        //---------------------------------------------------------------------
        // private
        private sStageInfo _stageInfo;
        /// <summary>
        /// The view handed in by SetUp, reused by Refresh so that floor moves redraw the same
        /// widgets.
        /// </summary>
        private UIPanel_ExamTower.sUIView _uiView;
        /// <summary>
        /// Final HP, ATK and DEF of the floor's enemy, indexed by eCharStat cast to int, so those
        /// three values must lie in 0 to 2. OnClick_BtnDetailInfo reads this array.
        /// </summary>
        private int[] _arrChatStat = new int[3];
        /// <summary>
        /// Running per-stat sums of skill bonuses. The equip-skill passes add into it, so it must
        /// be zeroed before each redraw or the previous floor's bonuses would stay in the totals.
        /// </summary>
        private float[] _arrCharStatSkill = new float[3];
        //---------------------------------------------------------------------

        // CONSTRUCTORS
        //---------------------------------------------------------------------
        public UIPanel_OrdealTowerData() { }
        //---------------------------------------------------------------------

        // PUBLIC METHODS - OVERRIDE
        //---------------------------------------------------------------------
        public void SetUp(UIPanel_ExamTower.sUIView uiView_)
        {
            // The view is stored before any update because Refresh reuses it later.
            _uiView = uiView_;
            // Resets the _stageInfo indices to -1 and its rows to null, and zeroes both stat
            // arrays, before loading.
            ClearData();

            // If any lookup in the chain fails, no widget is touched.
            if (UpdateData())
            {
                // The widget updates run only here, after every row has been loaded, since they
                // read those rows.
                UpdateBackground(_uiView.imgBackground);
                UpdateCharInfo(_uiView.uiCharView);
                UpdateStageInfo(_uiView.uiStageView);
                UpdateRewardInfo(_uiView.uiRewardView);
                UpdateActiveBtn(_uiView.uiBtnView);
            }
        }
        //---------------------------------------------------------------------

        // PUBLIC METHODS
        //---------------------------------------------------------------------
        public bool CheckPrevFloor()
        {
            // Example: current index 0 gives n = -1. A move is allowed only when n is at least
            // Const.MIN_TOWER_INDEX.
            int n = (_stageInfo.curOrdealTowerIndex - 1);
            if (n < Const.MIN_TOWER_INDEX)
            {
                return false;
            }
            return true;
        }
        public bool CheckNextFloor()
        {
            // Example: with 10 floors and current index 9, n is 10, which is not below Count, so
            // there is no next floor.
            int n = (_stageInfo.curOrdealTowerIndex + 1);
            if (n >= _stageInfo.listOrdealTowerTableData.Count)
            {
                return false;
            }
            return true;
        }
        private void Refresh()
        {
            // The floor move has already replaced curOrdealTowerTableData, and its stage index
            // drives both lookups below.
            int stageIndex = _stageInfo.curOrdealTowerTableData.Floor_Stage_Index;

            // If either lookup fails, the widgets are not redrawn.
            if (UpdateDungeonEnemyTableData(stageIndex) &&
                UpdateStageInfoTableData(stageIndex))
            {
                // Skill bonuses are zeroed before UpdateCharInfo adds them again for the new
                // enemy. The background is not redrawn because it comes from a fixed path.
                ClearCharStat();

                UpdateCharInfo(_uiView.uiCharView);
                UpdateStageInfo(_uiView.uiStageView);
                UpdateRewardInfo(_uiView.uiRewardView);
                UpdateActiveBtn(_uiView.uiBtnView);
            }
        }
        //---------------------------------------------------------------------

        // PRIVATE METHODS
        //---------------------------------------------------------------------
        private void ClearData()
        {
            // Because _stageInfo is a struct field and not a local copy, Clear resets it in place.
            _stageInfo.Clear();
            ClearCharStat();
        }
        private void ClearCharStat()
        {
            for (int i = 0; i < _arrChatStat.Length; i++)
            {
                _arrChatStat[i] = 0;
            }

            for (int i = 0; i < _arrCharStatSkill.Length; i++)
            {
                _arrCharStatSkill[i] = 0.0f;
            }
        }
        private bool UpdateData()
        {
            // The order is required. The start floor must be known before the floor list is
            // fetched, and the start stage index before the enemy and stage rows; the first
            // failure stops the chain.
            if (!UpdateStageClearOpenData())
            {
                return false;
            }

            if (!UpdateOrdealTowerTableData())
            {
                return false;
            }

            // Enemy and stage rows are loaded for the start floor, so the first view always shows
            // that floor.
            if (!UpdateDungeonEnemyTableData(_stageInfo.startStageIndex))
            {
                return false;
            }

            if (!UpdateStageInfoTableData(_stageInfo.startStageIndex))
            {
                return false;
            }

            return true;
        }
        private bool UpdateStageClearOpenData()
        {
            // Uses the character record whose CharacterIndex matches DataManager's current index.
            // No match fails the whole SetUp.
            CharacterData characterData = MonoSingleton<DataManager>.inst.AccountData.CharacterDataList.Find(
                (Packet.Data.CharacterData data) =>
            {
                return (data.CharacterIndex == MonoSingleton<DataManager>.inst.CurCharacterIndex);
            });

            if (characterData == null)
            {
                return false;
            }

            // The clear map is keyed by the clear-open stage type's integer value written as a string.
            string key = Convert.ToString((int)eClearOpenStageType.OrdealTower);
            // If there is no ordeal tower entry, the start indices stay at -1 from Clear and true
            // is still returned; the later table lookups then receive -1.
            if (characterData.StageClearOpenDataMap.DataMap.ContainsKey(key))
            {
                StageClearOpenData stageClearOpenData = characterData.StageClearOpenDataMap.DataMap[key];

                // When GetLastOrdealTowerFloor returns true, it has written the start zone and
                // stage through the ref fields, and the tower counts as fully cleared. Otherwise
                // the record's own zone and stage become the start.
                if (MonoSingleton<GameManager>.inst.GetLastOrdealTowerFloor(stageClearOpenData.ClearOpenZoneIndex, stageClearOpenData.ClearOpenStageIndex, ref _stageInfo.startZoneIndex, ref _stageInfo.startStageIndex))
                {
                    _stageInfo.isAllStageClear = true;
                }
                else
                {
                    _stageInfo.isAllStageClear = false;
                    _stageInfo.startZoneIndex = stageClearOpenData.ClearOpenZoneIndex;
                    _stageInfo.startStageIndex = stageClearOpenData.ClearOpenStageIndex;
                }
            }

            return true;
        }
        private bool UpdateOrdealTowerTableData()
        {
            // The loop picks the entry whose Floor_Stage_Index equals the start stage and records
            // its position. Example: floors with stage indices 301, 302 and 303 and a start stage
            // of 302 give index 1.
            _stageInfo.listOrdealTowerTableData = MonoSingleton<TableManager>.inst.GetZoneInfo_OrdealTowerData(_stageInfo.startZoneIndex, _stageInfo.startStageIndex);
            if (!_stageInfo.listOrdealTowerTableData.IsNullOrEmpty())
            {
                for (int i = 0; i < _stageInfo.listOrdealTowerTableData.Count; i++)
                {
                    if (_stageInfo.startStageIndex == _stageInfo.listOrdealTowerTableData[i].Floor_Stage_Index)
                    {
                        _stageInfo.curOrdealTowerIndex = i;
                        _stageInfo.curOrdealTowerTableData = _stageInfo.listOrdealTowerTableData[i];
                        break;
                    }
                }
            }

            // Enemy rows are fetched here as well, so the null check below covers them.
            _stageInfo.dungeon_EnemyInfoData = MonoSingleton<TableManager>.inst.Get_Dungeon_EnemyData(_stageInfo.startStageIndex);
            _stageInfo.txt_Dungeon_EnemyInfoData = MonoSingleton<TableManager>.inst.GetTxt_Dungeon_EnemyData(_stageInfo.startStageIndex);

            // If no floor matched the start stage, curOrdealTowerTableData stays null and the load
            // fails.
            if (_stageInfo.listOrdealTowerTableData == null ||
                _stageInfo.curOrdealTowerTableData == null ||
                _stageInfo.dungeon_EnemyInfoData == null ||
                _stageInfo.txt_Dungeon_EnemyInfoData == null)
            {
                return false;
            }

            return true;
        }
        private bool UpdateDungeonEnemyTableData(int findStageIndex_)
        {
            // Both rows are overwritten even when a lookup fails, so a null result also replaces
            // the previous floor's row.
            _stageInfo.dungeon_EnemyInfoData = MonoSingleton<TableManager>.inst.Get_Dungeon_EnemyData(findStageIndex_);
            _stageInfo.txt_Dungeon_EnemyInfoData = MonoSingleton<TableManager>.inst.GetTxt_Dungeon_EnemyData(findStageIndex_);

            if (_stageInfo.dungeon_EnemyInfoData == null ||
                _stageInfo.txt_Dungeon_EnemyInfoData == null)
            {
                return false;
            }

            return true;
        }
        private bool UpdateStageInfoTableData(int findStageIndex_)
        {
            // These rows feed the stage text, the start button's check and the ranking check.
            _stageInfo.stageInfoData = MonoSingleton<TableManager>.inst.GetStageInfoData(findStageIndex_);
            _stageInfo.txt_StageInfoData = MonoSingleton<TableManager>.inst.GetTxt_StageInfoData(findStageIndex_);

            if (_stageInfo.stageInfoData == null ||
                _stageInfo.txt_StageInfoData == null)
            {
                return false;
            }

            return true;
        }
        private void UpdateBackground(Image imgBackground_)
        {
            imgBackground_.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_ExamTowerMainIcon(Const.PATH_BG_DUNGEON_ORDEAL_TOWER);
        }
        private void UpdateCharInfo(UIPanel_ExamTower.sUICharView uiCharView_)
        {
            // Skills must be applied before stats, because UpdateCharStat reads the bonuses the
            // skill passes add.
            UpdateCharEquipSkill(uiCharView_);
            UpdateCharStat(uiCharView_);
        }

        // CHAR EQUIP SKILL
        //---------------------------------------------------------------------
        private void UpdateCharEquipSkill(UIPanel_ExamTower.sUICharView uiCharView_)
        {
            UpdateCharEquipActiveSkill(uiCharView_);
            UpdateCharEquipPassiveSkill(uiCharView_);
        }
        private void UpdateCharEquipActiveSkill(UIPanel_ExamTower.sUICharView uiCharView_)
        {
            // The slot count comes from the view, so the enemy row's arrActiveSkill must have at
            // least that many entries. An index at or below Const.SKILL_EMPTY_INDEX shows a locked
            // slot.
            for (int i = 0; i < uiCharView_.arrEquipActiveSkill.Length; i++)
            {
                cSkillData skillData = new cSkillData();
                skillData.Init();

                int slotIdx = _stageInfo.dungeon_EnemyInfoData.arrActiveSkill[i];
                if (slotIdx <= Const.SKILL_EMPTY_INDEX)
                {
                    skillData.SlotState = eSkillSlotState.Lock;
                }
                else
                {
                    // The skill row is looked up with 0 as the second argument. Its HP, ATK and
                    // DEF contributions at TotalLevel are added to the running sums; a missing row
                    // still shows as equipped but adds nothing.
                    skillData.Setup(MonoSingleton<TableManager>.inst.GetSkillInfoData(slotIdx, 0));
                    skillData.SlotState = eSkillSlotState.Equip;
                    
                    if (skillData.SkillInfoData != null)
                    {
                        _arrCharStatSkill[(int)(eCharStat.HP)] += MonoSingleton<DataManager>.inst.CalcHealthForSkill(skillData.SkillInfoData, skillData.TotalLevel);
                        _arrCharStatSkill[(int)(eCharStat.ATK)] += MonoSingleton<DataManager>.inst.CalcAttackForSkill(skillData.SkillInfoData, skillData.TotalLevel);
                        _arrCharStatSkill[(int)(eCharStat.DEF)] += MonoSingleton<DataManager>.inst.CalcDefenceForSkill(skillData.SkillInfoData, skillData.TotalLevel);
                    }
                }

                uiCharView_.arrEquipActiveSkill[i].Setup(skillData);
                uiCharView_.arrEquipActiveSkill[i].ActiveSkillLevel(false);
            }
        }
        private void UpdateCharEquipPassiveSkill(UIPanel_ExamTower.sUICharView uiCharView_)
        {
            for (int i = 0; i < uiCharView_.arrEquipPassiveSkill.Length; i++)
            {
                cSkillData skillData = new cSkillData();
                skillData.Init();

                // Same scheme as the active skills, but using arrPassiveSkill. Both passes add
                // into the same sums, so each stat bonus is the total over all equipped active and
                // passive skills.
                int skillIndex = _stageInfo.dungeon_EnemyInfoData.arrPassiveSkill[i];
                if (skillIndex <= Const.SKILL_EMPTY_INDEX)
                {
                    skillData.SlotState = eSkillSlotState.Lock;
                }
                else
                {
                    skillData.Setup(MonoSingleton<TableManager>.inst.GetSkillInfoData(skillIndex, 0));
                    skillData.SlotState = eSkillSlotState.Equip;

                    if (skillData.SkillInfoData != null)
                    {
                        _arrCharStatSkill[(int)(eCharStat.HP)] += MonoSingleton<DataManager>.inst.CalcHealthForSkill(skillData.SkillInfoData, skillData.TotalLevel);
                        _arrCharStatSkill[(int)(eCharStat.ATK)] += MonoSingleton<DataManager>.inst.CalcAttackForSkill(skillData.SkillInfoData, skillData.TotalLevel);
                        _arrCharStatSkill[(int)(eCharStat.DEF)] += MonoSingleton<DataManager>.inst.CalcDefenceForSkill(skillData.SkillInfoData, skillData.TotalLevel);
                    }
                }

                uiCharView_.arrEquipPassiveSkill[i].Setup(skillData);
                uiCharView_.arrEquipPassiveSkill[i].ActiveSkillLevel(false);
            }
        }
        //---------------------------------------------------------------------

        // CHAR STAT
        //---------------------------------------------------------------------
        private void UpdateCharStat(UIPanel_ExamTower.sUICharView uiCharView_)
        {
            // Level and name come from the enemy text row, and the base stats from the enemy data
            // row.
            uiCharView_.txtLevel.text = _stageInfo.txt_Dungeon_EnemyInfoData.Character_Level.ToString();
            uiCharView_.txtName.text = _stageInfo.txt_Dungeon_EnemyInfoData.Character_Name;

            // The skill sums go in as the second CalcTotalStat argument. If the default costume is
            // found, its HP, ATK and DEF go in as the fifth argument; otherwise that argument is
            // 0.
            CostumeInfoData costumeInfoData = MonoSingleton<TableManager>.inst.GetCostumeInfoData(_stageInfo.dungeon_EnemyInfoData.Default_Costume);
            if (costumeInfoData != null)
            {
                _arrChatStat[(int)(eCharStat.HP)] = MonoSingleton<DataManager>.inst.CalcTotalStat(_stageInfo.dungeon_EnemyInfoData.HealthPoint, _arrCharStatSkill[(int)(eCharStat.HP)], 0.0f, 0.0f, costumeInfoData.HealthPoint, 0.0f);
                _arrChatStat[(int)(eCharStat.ATK)] = MonoSingleton<DataManager>.inst.CalcTotalStat(_stageInfo.dungeon_EnemyInfoData.AttackPoint, _arrCharStatSkill[(int)(eCharStat.ATK)], 0.0f, 0.0f, costumeInfoData.AttackPoint, 0.0f);
                _arrChatStat[(int)(eCharStat.DEF)] = MonoSingleton<DataManager>.inst.CalcTotalStat(_stageInfo.dungeon_EnemyInfoData.DefencePoint, _arrCharStatSkill[(int)(eCharStat.DEF)], 0.0f, 0.0f, costumeInfoData.DefencePoint, 0.0f);
            }
            else
            {
                _arrChatStat[(int)(eCharStat.HP)] = MonoSingleton<DataManager>.inst.CalcTotalStat(_stageInfo.dungeon_EnemyInfoData.HealthPoint, _arrCharStatSkill[(int)(eCharStat.HP)], 0.0f, 0.0f, 0.0f, 0.0f);
                _arrChatStat[(int)(eCharStat.ATK)] = MonoSingleton<DataManager>.inst.CalcTotalStat(_stageInfo.dungeon_EnemyInfoData.AttackPoint, _arrCharStatSkill[(int)(eCharStat.ATK)], 0.0f, 0.0f, 0.0f, 0.0f);
                _arrChatStat[(int)(eCharStat.DEF)] = MonoSingleton<DataManager>.inst.CalcTotalStat(_stageInfo.dungeon_EnemyInfoData.DefencePoint, _arrCharStatSkill[(int)(eCharStat.DEF)], 0.0f, 0.0f, 0.0f, 0.0f);
            }

            // The totals are kept in _arrChatStat so the detail popup shows the same numbers as
            // the panel.
            uiCharView_.txtHealth.text = _arrChatStat[(int)(eCharStat.HP)].ToString();
            uiCharView_.txtAttack.text = _arrChatStat[(int)(eCharStat.ATK)].ToString();
            uiCharView_.txtDefence.text = _arrChatStat[(int)(eCharStat.DEF)].ToString();
        }
        //---------------------------------------------------------------------

        // STAGE INFO
        //---------------------------------------------------------------------
        private void UpdateStageInfo(UIPanel_ExamTower.sUIStageView uiStageView_)
        {
            // Name and description come from the text row of the viewed floor's stage.
            uiStageView_.txtName.text = _stageInfo.txt_StageInfoData.Stage_Name;
            uiStageView_.txtDes.text = _stageInfo.txt_StageInfoData.Stage_Des;
        }
        //---------------------------------------------------------------------

        // REWARD INFO
        //---------------------------------------------------------------------
        private void UpdateRewardInfo(UIPanel_ExamTower.sUIRewardView uiRewardView_)
        {
            // The reward row is keyed by the current floor's stage index. Only the first icon and
            // text entry are shown, and a missing row leaves the previous reward on screen.
            Txt_StageRewardInfoData stageRewardData = MonoSingleton<TableManager>.inst.TXT_STAGE_REWARD_INFO.GetData(_stageInfo.curOrdealTowerTableData.Floor_Stage_Index);
            if (stageRewardData != null)
            {
                uiRewardView_.imgIcon.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Reward(stageRewardData.RewardIcon[0]);
                uiRewardView_.txtName.text = stageRewardData.RewardText[0];
            }
        }
        //---------------------------------------------------------------------

        // ACTIVE BTN
        //---------------------------------------------------------------------
        private void UpdateActiveBtn(UIPanel_ExamTower.sUIBtnView uiBtnView_)
        {
            // The ready button appears only on the start floor of a tower that is not fully
            // cleared. Example: after moving one floor up, Floor_Stage_Index no longer equals
            // startStageIndex, so the button hides.
            if (_stageInfo.isAllStageClear == false &&
                _stageInfo.startZoneIndex == _stageInfo.curOrdealTowerTableData.Zone_Index &&
                _stageInfo.startStageIndex == _stageInfo.curOrdealTowerTableData.Floor_Stage_Index)
            {
                uiBtnView_.btnReady.Show();
            }
            else
            {
                uiBtnView_.btnReady.Hide();
            }
        }
        //---------------------------------------------------------------------

        // ORDEAL TOWER MOVE
        //---------------------------------------------------------------------
        private bool UpdatePrevFloorOrdealTowerTableData()
        {
            // The index and entry are saved so that a move producing a null entry can be undone.
            int saveOrdealTowerIndex = _stageInfo.curOrdealTowerIndex;
            ZoneInfo_OrdealTowerData saveOrdealTowerData = _stageInfo.curOrdealTowerTableData;

            // The index is decremented only when above 0, and the range check guards the list
            // read.
            if(_stageInfo.curOrdealTowerIndex > 0)
            {
                _stageInfo.curOrdealTowerIndex--;
                if(_stageInfo.curOrdealTowerIndex < _stageInfo.listOrdealTowerTableData.Count)
                {
                    _stageInfo.curOrdealTowerTableData = _stageInfo.listOrdealTowerTableData[_stageInfo.curOrdealTowerIndex];
                }
            }

            if(_stageInfo.curOrdealTowerTableData == null)
            {
                _stageInfo.curOrdealTowerIndex = saveOrdealTowerIndex;
                _stageInfo.curOrdealTowerTableData = saveOrdealTowerData;
                return false;
            }

            return true;
        }
        private bool UpdateNextFloorOrdealTowerTableData()
        {
            int saveOrdealTowerIndex = _stageInfo.curOrdealTowerIndex;
            ZoneInfo_OrdealTowerData saveOrdealTowerData = _stageInfo.curOrdealTowerTableData;

            // The index moves only from a matched floor; -1 left by Clear means none was matched.
            if (_stageInfo.curOrdealTowerIndex >= 0)
            {
                _stageInfo.curOrdealTowerIndex++;
                if (_stageInfo.curOrdealTowerIndex < _stageInfo.listOrdealTowerTableData.Count)
                {
                    _stageInfo.curOrdealTowerTableData = _stageInfo.listOrdealTowerTableData[_stageInfo.curOrdealTowerIndex];
                }
            }

            if (_stageInfo.curOrdealTowerTableData == null)
            {
                _stageInfo.curOrdealTowerIndex = saveOrdealTowerIndex;
                _stageInfo.curOrdealTowerTableData = saveOrdealTowerData;
                return false;
            }

            return true;
        }
        //---------------------------------------------------------------------

        // ONCLICK
        //---------------------------------------------------------------------
        public void OnClick_BtnHelpMain()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, new object[] { 6000, true });
        }
        public void OnClick_BtnDetailInfo()
        {
            // The popup receives the enemy rows and the three totals from the last UpdateCharStat,
            // in HP, ATK, DEF order.
            if (_stageInfo.dungeon_EnemyInfoData == null)
            {
                return;
            }

            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterStatus,
                new object[]
                {
                    _stageInfo.dungeon_EnemyInfoData,
                    _stageInfo.txt_Dungeon_EnemyInfoData,
                    _arrChatStat[(int)(eCharStat.HP)],
                    _arrChatStat[(int)(eCharStat.ATK)],
                    _arrChatStat[(int)(eCharStat.DEF)]
                }
            );
        }
        public void OnClick_BtnSkillRank()
        {
            // The packet reads the current floor's stage index, so both rows must be loaded before
            // it is sent.
            if (_stageInfo.stageInfoData == null ||
                _stageInfo.curOrdealTowerTableData == null)
            {
                return;
            }

            // Only active-skill usage is requested.
            SendPkt_SkillUseRanking(eSkillUseType.Active);
        }
        public void OnClick_BtnPrevFloor()
        {
            if (!CheckPrevFloor())
            {
                return;
            }

            // The move undoes itself when it produces no entry. Refresh runs only after a
            // successful move.
            if (!UpdatePrevFloorOrdealTowerTableData())
            {
                return;
            }

            Refresh();
        }
        public void OnClick_BtnNextFloor()
        {
            if (!CheckNextFloor())
            {
                return;
            }

            if (!UpdateNextFloorOrdealTowerTableData())
            {
                return;
            }

            Refresh();
        }
        public void OnClick_BtnStart()
        {
            if (_stageInfo.stageInfoData == null)
            {
                return;
            }

            // As with the story entry, SkillStorage loads first and ItemStorage only from its
            // callback. The panel receives whatever stageInfoData holds when the last callback
            // runs, which after a floor move is the new floor's row.
            MonoSingleton<DataManager>.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, 
                new DataManager.MovePanel(() =>
                    {
                        MonoSingleton<DataManager>.inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage, 
                            new DataManager.MovePanel(() =>
                                {
                                    MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.StageStart, new object[] { _stageInfo.stageInfoData });
                                }
                            )
                        );
                    }
                )
            );
        }
        //---------------------------------------------------------------------

        // PACKET
        //---------------------------------------------------------------------
        private void SendPkt_SkillUseRanking(eSkillUseType skillUseType_)
        {
            PKTSkillUseRanking packet = new PKTSkillUseRanking();
            // The request carries DataManager's account serial and auth key along with the viewed
            // floor's stage index.
            packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            packet.StageIndex = _stageInfo.curOrdealTowerTableData.Floor_Stage_Index;
            packet.SkillUseType = skillUseType_;
            packet.LimitCount = Const.MAX_SKILL_USE_RANKING_COUNT;

            MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_SkillUseRanking);
        }
        private void RecvPkt_SkillUseRanking(IPacket pkt_)
        {
            // On success, the ranking panel opens with the stage index read from the current floor
            // when the reply arrives, plus the result itself. Any other code shows a one-button
            // popup built from the result.
            PKTSkillUseRankingResult rank = (PKTSkillUseRankingResult)pkt_;

            switch (rank.ResultCode)
            {
                case PKTSkillUseRankingResult.eResultCode.SUCCEED:
                    MonoSingleton<UIManager>.inst.OpenPanelEx(eUIPanelType.StageSkillRank, new object[] { _stageInfo.curOrdealTowerTableData.Floor_Stage_Index, rank });
                    break;
                default:
                    MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup<PKTSkillUseRankingResult.eResultCode>(rank, rank.ResultCode, null, null, null);
                    break;
            }
        }
        //---------------------------------------------------------------------

        // STRUCT
        //---------------------------------------------------------------------
        private struct sStageInfo
        {
            /// <summary>
            /// Start floor, taken from the clear-open record or from GetLastOrdealTowerFloor; -1
            /// after Clear.
            /// </summary>
            public int startZoneIndex;
            public int startStageIndex;
            /// <summary>
            /// True when GetLastOrdealTowerFloor reported the tower finished, which keeps the ready
            /// button hidden on every floor.
            /// </summary>
            public bool isAllStageClear;
            public List<ZoneInfo_OrdealTowerData> listOrdealTowerTableData;
            /// <summary>
            /// The floor currently viewed and its position in the list. The floor buttons move
            /// both; they are null and -1 until a floor matches.
            /// </summary>
            public ZoneInfo_OrdealTowerData curOrdealTowerTableData;
            public int curOrdealTowerIndex;
            /// <summary>
            /// Rows for the viewed floor's stage, replaced on each successful Refresh.
            /// </summary>
            public Dungeon_EnemyInfoData dungeon_EnemyInfoData;
            public Txt_Dungeon_EnemyInfoData txt_Dungeon_EnemyInfoData;
            public StageInfoData stageInfoData;
            public Txt_StageInfoData txt_StageInfoData;

            /// <summary>
            /// Clear leaves listOrdealTowerTableData as is; UpdateOrdealTowerTableData assigns it
            /// again during SetUp.
            /// </summary>
            public void Clear()
            {
                startZoneIndex = -1;
                startStageIndex = -1;
                isAllStageClear = false;
                curOrdealTowerTableData = null;
                curOrdealTowerIndex = -1;
                dungeon_EnemyInfoData = null;
                txt_Dungeon_EnemyInfoData = null;
                stageInfoData = null;
                txt_StageInfoData = null;
            }
        }
        //---------------------------------------------------------------------
    }


}
