/*
 * Holds the current character's stats and progression on the DataManager singleton. Base stats
 * come from the grow table for the character's level. Each bonus source (skill, item, talent,
 * costume, guild buff) keeps its own value, and the Total* properties combine them through
 * CalcTotalStat; the *_UI properties pass those totals through display conversions. Experience and
 * gold earned in a stage add to the Stage_Collect_* counters, and a level-up reruns
 * UpdateCharacterStatAll. Talent choices live in dictionaries keyed by the talent enum's name, and
 * CurTalentType picks the guild match-up set or the normal set. A second partial block records
 * paging progress for each ePacketDataLoad kind, so a load request goes out only while that kind
 * has no recorded entry.
 */
using System.Collections;
using System.Collections.Generic;
using Packet;
using UnityEngine;
using Packet.Data;
using Packet.DataType;

namespace DORTATIA
{
    public partial class DataManager : MonoManager<DataManager, DontDestroyable>
    {
        /// <summary>
        /// 길드 버프에 의해서 상승된 체력(퍼센트)
        /// </summary>
        public float HealthPointForGuildBuff
        {
            get
            {
                // Not cached: each read calls GetGuildBuffStatValue for the HP buff kind, so the
                // value follows the guild buff data at the moment it is read.
                return GetGuildBuffStatValue(eGuildBuff.HP);
            }
        }

        /// <summary>
        /// 길드 버프에 의해서 상승된 공격력(퍼센트)
        /// </summary>
        public float AttackPointForGuildBuff
        {
            get
            {
                return GetGuildBuffStatValue(eGuildBuff.ATK);
            }
        }

        /// <summary>
        /// 길드 버프에 의해서 상승된 방어력(퍼센트)
        /// </summary>
        public float DefencePointForGuildBuff
        {
            get
            {
                return GetGuildBuffStatValue(eGuildBuff.DEF);
            }
        }

        /// <summary>
        /// Gives direct access to the backing field; assigning it does not recompute any stat, so
        /// callers must run UpdateCharacterStatAll themselves when the new data should affect
        /// totals.
        /// </summary>
        public CharacterData CHARACTER_DATA
        {
            get { return _curCharacterDataRaw; }
            set { _curCharacterDataRaw = value; }
        }

        /// <summary>
        /// 스테이지 모드에서 현재 플레이 중인 존 정보
        /// </summary>
        public int ZONE_INDEX { get; set; }
        /// <summary>
        /// 스테이지 모드에서 현재 플레이 중인 스테이지 정보
        /// </summary>
        public int STAGE_INDEX { get; set; }
        /// <summary>
        /// 스테이지 이동 전에 담음 스테이지 소환 이펙트 정보
        /// </summary>
        public string NEXT_MAP_NAME { get; set; }
        /// <summary>
        /// 스테이지에서 획득 경험치(스테이지 종료시 UI에 표시하기 위한 용도)
        /// </summary>
        public int Stage_Collect_EXP { get; set; }
        /// <summary>
        /// 스테이지에서 획득 GOLD(스테이지 종료시 UI에 표시하기 위한 용도)
        /// </summary>
        public int Stage_Collect_GOLD { get; set; }

        // 총 체력
        public int TotalHealth
        {
            // CalcTotalStat takes its sources in a fixed order: base, skill, item, talent,
            // costume, guild buff. The guild buff value is a percentage, unlike the flat values
            // before it.
            get { return CalcTotalStat(HealthPoint, HealthPointForSkill, HealthPointForItem, HealthPointForTalent, HealthPointForCostume, HealthPointForGuildBuff); }
        }

        // 총 공격력
        public int TotalAttack
        {
            get { return CalcTotalStat(AttackPoint, AttackPointForSkill, AttackPointForItem, AttackPointForTalent, AttackPointForCostume, AttackPointForGuildBuff); }
        }

        // 총 방어력
        public int TotalDefence
        {
            get { return CalcTotalStat(DefencePoint, DefencePointForSkill, DefencePointForItem, DefencePointForTalent, DefencePointForCostume, DefencePointForGuildBuff); }
        }

        // 총 명중
        public int TotalAccuracy
        {
            // Accuracy has no skill, costume or guild buff source, so zeros fill those positions
            // in the fixed argument order.
            get { return CalcTotalStat(Accuracy, 0, AccuracyForItem, AccuracyForTalent, 0, 0); }
        }

        // 총 치명타
        public int TotalCritical
        {
            get { return CalcTotalStat(Critical, 0, CriticalForItem, CriticalForTalent, 0, 0); }
        }

        // 총 치명타 피해량
        public int TotalCriticalDamage
        {
            // Critical damage draws only on the base and item sources; every other position is
            // zero.
            get { return CalcTotalStat(CriticalDamage, 0, CriticalDamageForItem, 0, 0, 0); }
        }

        // 총 효과 적중
        public int TotalEffectAccuracy
        {
            get { return CalcTotalStat(EffectAccuracy, 0, EffectAccuracyForItem, EffectAccuracyForTalent, 0, 0); }
        }

        // 총 회피
        public int TotalEvasion
        {
            // This three-argument CalcTotalStat form serves stats that have only a base and an
            // item source; the zero fills the skill position.
            get { return CalcTotalStat(Evasion, 0, EvasionForItem); }
        }

        // 총 차단
        public int TotalBlock
        {
            get { return CalcTotalStat(Block, 0, BlockForItem); }
        }

        // 총 효과 저항
        public int TotalEffectResist
        {
            get { return CalcTotalStat(EffectResist, 0, EffectResistForItem); }
        }

        // 정의 저항
        public int TotalJusticeResist
        {
            get { return CalcTotalStat(JusticeResist, 0, JusticeResistForItem); }
        }

        // 의리 저항
        public int TotalProprietiesResist
        {
            get { return CalcTotalStat(ProprietiesResist, 0, ProprietiesResistForItem); }
        }

        // 인내 저항
        public int TotalBenevolenceResist
        {
            get { return CalcTotalStat(BenevolenceResist, 0, BenevolenceResistForItem); }
        }

        // 용기 저항
        public int TotalWisdomResist
        {
            get { return CalcTotalStat(WisdomResist, 0, WisdomResistForItem); }
        }

        // 총 치명타(UI에 표시되는 것)
        public float TotalCritical_UI
        {
            // The UI form is a float produced by CalcCritical_UI from the integer total, so it can
            // carry a fractional display value.
            get { return CalcCritical_UI(TotalCritical); }
        }

        // 총 치명타 피해량 (UI에 표시되는 것)
        public int TotalCriticalDamage_UI
        {
            get { return CalcCriticalDamage_UI(TotalCriticalDamage); }
        }

        // 총 차단 (UI에 표시되는 것)   Note : 표시 용도는 양산, 실 사용은 Pattern에서 처리
        public int TotalBlock_UI
        {
            // Unlike the other *_UI properties, the block total is passed through without any
            // conversion.
            get { return TotalBlock; }
        }

        // 총 정의 저항(UI에 표시되는 것)
        public int TotalJusticeResist_UI
        {
            get
            {
                // Each of the four resist UI properties runs its integer total through the same
                // CalcTotalStat_Resist_UI conversion.
                return CalcTotalStat_Resist_UI(TotalJusticeResist);
            }
        }

        // 총 의리 저항(UI에 표시되는 것)
        public int TotalProprietiesResist_UI
        {
            get
            {
                return CalcTotalStat_Resist_UI(TotalProprietiesResist);
            }
        }

        // 총 인내 저항(UI에 표시되는 것)
        public int TotalBenevolenceResist_UI
        {
            get
            {
                return CalcTotalStat_Resist_UI(TotalBenevolenceResist);
            }
        }

        // 총 용기 저항(UI에 표시되는 것)
        public int TotalWisdomResist_UI
        {
            get
            {
                return CalcTotalStat_Resist_UI(TotalWisdomResist);
            }
        }

        /// <summary>
        /// Refreshes every stored stat source from current data, with one call for each of base,
        /// skill, item, talent and costume. Guild buff values are not stored here, because their
        /// properties read them live.
        /// </summary>
        public void UpdateCharacterStatAll()
        {
            UpdateStatForBase();
            UpdateStatForSkill();
            UpdateStatForItem();
            UpdateStatForTalent();
            UpdateStatForCostume();
        }

        /// <summary>
        /// 베이스 스탯 업데이트
        /// </summary>
        public void UpdateStatForBase()
        {
            // Base stats are looked up by the current level. The result is used without a null
            // check, so the grow table must have a row for every level the character can reach.
            CharacterGrowInfoData cData = TableManager.inst.GetCharacterGrowInfoData(CurCharacterData.Level);

            HealthPoint = cData.HealthPoint;
            AttackPoint = cData.AttackPoint;
            DefencePoint = cData.DefencePoint;
            Accuracy = cData.Accuracy;
            Critical = cData.Critical;
            CriticalDamage = cData.Critical_Damage;
            EffectAccuracy = cData.Effect_Accuracy;
            Evasion = cData.Evasion;
            Block = cData.Block;
            EffectResist = cData.Effect_Resist;
            JusticeResist = cData.Justice_Resist;
            ProprietiesResist = cData.Proprieties_Resist;
            BenevolenceResist = cData.Benevolence_Resist;
            WisdomResist = cData.Wisdom_Resist;

            // Resilience values come from the set table keyed by the character's IndexType; when
            // no row exists, the four resilience fields keep their previous values.
            CharacterSetInfoData data = TableManager.inst.GetCharacterSetInfoData((int)CurCharacterData.IndexType);
            if (data != null)
            {
                Dmg_Resilience = data.Dmg_Resilience;
                Heal_Dmg_Resilience = data.Heal_Dmg_Resilience;
                HP_Resilience = data.HP_Resilience;
                DEF_Resilience = data.DEF_Resilience;
            }
        }

        /// <summary>
        /// 달란트 때문에 증가되는 스탯 업데이트
        /// </summary>
        public void UpdateStatForTalent()
        {
            // Each field receives the table value of the talent currently selected for its kind,
            // or 0 when none is selected; see GetCurTalentValue.
            HealthPointForTalent = GetCurTalentValue(eCharacterTalent.INCHP);
            AttackPointForTalent = GetCurTalentValue(eCharacterTalent.INCATK);
            DefencePointForTalent = GetCurTalentValue(eCharacterTalent.INCDEF);
            AccuracyForTalent = GetCurTalentValue(eCharacterTalent.INCACC);
            CriticalForTalent = GetCurTalentValue(eCharacterTalent.INCCritical);
            EffectAccuracyForTalent = GetCurTalentValue(eCharacterTalent.INCEFFACC);
        }

        //슬롯 인덱스에 따른 스킬 인덱스 리턴
        public int GetCharacterSkillIndex(int slotIndex_)
        {
            // Only the upper bound is tested, so slotIndex_ must be non-negative; indices at or
            // past the array length return Const.SKILL_EMPTY_INDEX.
            if (slotIndex_ < CurSkillSlotData_Active.Length)
            {
                return CurSkillSlotData_Active[slotIndex_].SkillIndex;
            }
            else
            {
                return Const.SKILL_EMPTY_INDEX;
            }
        }

        //슬롯 인덱스에 따른 스킬 강화 숫자 리턴
        public int GetCharacterSkillReinforce(int slotIndex_)
        {
            // An index out of range returns Const.SKILL_EMPTY_INDEX here as well, the same
            // constant used by the index getter.
            if (slotIndex_ < CurSkillSlotData_Active.Length)
            {
                return CurSkillSlotData_Active[slotIndex_].ReinforcementLevel;
            }
            else
            {
                return Const.SKILL_EMPTY_INDEX;
            }
        }

        //슬롯 인덱스에 따른 패시브 스킬 인덱스 리턴
        public int GetCharacterPassiveSkillIndex(int slotIndex_)
        {
            if (slotIndex_ < CurSkillSlotData_Passive.Length)
            {
                return CurSkillSlotData_Passive[slotIndex_].SkillIndex;
            }
            else
            {
                return Const.SKILL_EMPTY_INDEX;
            }
        }

        //슬롯 인덱스에 따른 패시브 스킬 강화 숫자 리턴
        public int GetCharacterPassiveSkillReinforce(int slotIndex_)
        {
            if (slotIndex_ < CurSkillSlotData_Passive.Length)
            {
                // A stored level above the slot's MaxReinforce is reported as 0 rather than
                // capped. For example, with MaxReinforce 5, a stored 7 yields 0 while 5 yields 5.
                if (CurSkillSlotData_Passive[slotIndex_].ReinforcementLevel > CurSkillSlotData_Passive[slotIndex_].MaxReinforce)
                {
                    return 0;
                }
                else
                {
                    return CurSkillSlotData_Passive[slotIndex_].ReinforcementLevel;
                }
            }
            else
            {
                return Const.SKILL_EMPTY_INDEX;
            }
        }

        //슬롯 인덱스에 따른 스킬 슬롯이 비어 있는지 리턴
        public bool CheckEmptySkillSlot(eSkillUseType skillType_, int slotIndex_)
        {
            // While friend help is active, emptiness is read from the friend's skill deck instead
            // of the player's arrays. The result is true only when the slot exists, is enabled and
            // has a negative StorageSlotId; null deck data or any other case yields false.
            if( GameObjectManager.inst.IS_ACTIVE_FRIEND)
            {
                SkillDeckData sdData = DataManager.inst.FRIEND_HELP_DATA.SKILL_DECK_DATA;
                if( sdData != null)
                {
                    SkillDeckSlotData tempSlotData = new SkillDeckSlotData();
                    if( skillType_ == eSkillUseType.Active)
                    {
                        tempSlotData = sdData.ActiveSkillSlotData;
                    }
                    else
                    {
                        tempSlotData = sdData.PassiveSkillSlotData;
                    }
                    // Deck slots are keyed by the slot index written as a decimal string, so slot
                    // 2 is looked up under "2".
                    DeckSlotData dsData = tempSlotData.Slot[slotIndex_.ToString()];
                    if( dsData != null)
                    {
                        if( dsData.IsEnabled)
                        {
                            if( dsData.StorageSlotId < 0)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }

            // Outside friend mode the local Active or Passive array is chosen by skill type, and
            // IsSlotState_Empty decides the result. An index past the array counts as not empty.
            cSkillData[] SkillSlot = null;
            if (skillType_ == eSkillUseType.Active)
            {
                SkillSlot = CurSkillSlotData_Active;
            }
            else if (skillType_ == eSkillUseType.Passive)
            {
                SkillSlot = CurSkillSlotData_Passive;
            }

            if (slotIndex_ < SkillSlot.Length)
            {
                if (SkillSlot[slotIndex_].IsSlotState_Empty)  //스킬이 비어있으면 
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        // 경험치 얻기
        public bool SetAddExp(int exp_)
        {
            // The stage counter grows on every call, in friend mode and at max level too, because
            // it feeds the end-of-stage display.
            Stage_Collect_EXP += exp_;
            if (GameObjectManager.inst.IS_ACTIVE_FRIEND == false)
            {
                // Experience needed to reach the next level. A 0 means the table has no next
                // level, so the method returns false and leaves CharacterExp unchanged.
                int maxExp = TableManager.inst.CHAR_EXP.GetCharExpforLevel(CharacterLevel + 1);

                if (maxExp == 0)                            //제일 마지막 레벨이라면 다음 레벨 경험치를 GET 할 수 없다.
                {
                    return false;
                }

                // Worked case: CharacterExp 80, exp_ 50, maxExp 100 gives remainEXP 30, the level
                // rises by one and CharacterExp becomes 30. Only one level is gained per call,
                // even when the remainder exceeds the next threshold.
                if (maxExp <= CharacterExp + exp_)          //레벨업
                {
                    int remainEXP = CharacterExp + exp_ - maxExp;
                    if (remainEXP > 0)
                    {
                        CharacterExp = remainEXP;
                    }
                    else
                    {
                        CharacterExp = 0;
                    }
                    CharacterLevel++;

                    // The threshold is read again for the level just reached, and stats are
                    // recomputed only when the table has a non-zero entry for it.
                    maxExp = TableManager.inst.CHAR_EXP.GetCharExpforLevel(CharacterLevel);
                    if (maxExp != 0)
                    {
                        UpdateCharacterStatAll();    //진짜로 레벨업 되었을 때만
                    }

                    // True is returned only on a level-up; every other path ends with false.
                    return true;
                }
                else              //현재 상태 유지
                {
                    CharacterExp += exp_;
                }
            }
            else
            {
                // In friend mode the experience is held in FriendEarnExp and applied later by
                // Add_FriendEarn_Exp.
                FriendEarnExp += exp_;
            }

            return false;
        }


        /// <summary>
        /// Coroutine that applies the deferred FriendEarnExp with the same single-level rule as
        /// SetAddExp. On a real level-up it plays the level-up effect, refills HP and updates the
        /// battle HUD, and it clears FriendEarnExp at the end. At max level it exits at once,
        /// leaving FriendEarnExp and the HUD unchanged.
        /// </summary>
        public IEnumerator Add_FriendEarn_Exp()
        {

            int maxExp = TableManager.inst.CHAR_EXP.GetCharExpforLevel(CharacterLevel + 1);

            if (maxExp == 0)                            //제일 마지막 레벨이라면 다음 레벨 경험치를 GET 할 수 없다.
            {
                yield break;
            }

            if (maxExp <= CharacterExp + FriendEarnExp)          //레벨업
            {
                int remainEXP = CharacterExp + FriendEarnExp - maxExp;
                if (remainEXP > 0)
                {
                    CharacterExp = remainEXP;
                }
                else
                {
                    CharacterExp = 0;
                }
                CharacterLevel++;

                maxExp = TableManager.inst.CHAR_EXP.GetCharExpforLevel(CharacterLevel);
                if (maxExp != 0)
                {
                    UpdateCharacterStatAll();    //진짜로 레벨업 되었을 때만

                    var Manager = GameObjectManager.inst;
                    var HeroGameObject = GameObjectManager.inst.MY_CHARACTER;
                    if (HeroGameObject != null)
                    {
                        // Waits for the effect coroutine to finish before HP is reset, so the
                        // refill happens after the effect has loaded.
                        yield return Manager.StartCoroutine(Manager.ShowLoadEffect((returnMonObject) =>
                            {
                            }, "LevelUp_01", HeroGameObject.transform.position, HeroGameObject.transform.rotation));
                    }

                    CharacterObject HeroCharObj = HeroGameObject != null ? HeroGameObject.GetComponent<CharacterObject>() : null;
                    if (HeroCharObj != null)
                    {
                        // Flat sources are summed, then scaled by one plus the guild buff, which
                        // is used as a fraction here. For example, (1000 + 100 + 200 + 50) * (1 +
                        // 0.1) = 1485. Each int cast truncates, and HP and MAXHP both get the
                        // result, which is a full heal.
                        int tempHP = (int)((HealthPoint + (int)HeroCharObj.HealthPointForSkillBase + (int)HeroCharObj.HealthPointForItem + (int)HeroCharObj.HealthPointForTalent) * (1 + HeroCharObj.HealthPointForGuildBuff));
                        HeroCharObj.HP = tempHP;
                        HeroCharObj.MAXHP = tempHP;
                        UIManager.inst.CanvasBattle.SetCharHP(HeroCharObj.aspBase.HP, HeroCharObj.aspBase.MAXHP);
                    }
                }
            }
            else              //현재 상태 유지
            {
                CharacterExp += FriendEarnExp;    // 경험치 얻기
            }
            // The HUD refresh runs whether or not a level-up happened.
            UIManager.inst.CanvasBattle.PanelStageHUD.SetCharInfo(DataManager.inst.NickName, DataManager.inst.CharacterLevel);
            UIManager.inst.CanvasBattle.PanelStageHUD.SetCharExp();
            // Cleared so the same earned amount is never applied twice.
            FriendEarnExp = 0;
            yield return null;
        }

        //골드 얻기
        public void SetAddGold(int goldValue)
        {
            // The collected total is capped at the stage's total gold. For example, with a stage
            // total of 500, 480 collected and 40 added, the sum of 520 is clamped to 500. The cap
            // applies only when a stage controller exists.
            Stage_Collect_GOLD += goldValue;
            StageController tempStageCtrl = GameObjectManager.inst.GetStageContrl();
            if (tempStageCtrl != null)
            {
                if (tempStageCtrl.Get_Gold() <= Stage_Collect_GOLD)     //획득골드가 Stage의 총 골드양이 넘어가는 경우
                    Stage_Collect_GOLD = tempStageCtrl.Get_Gold();
            }
        }

        /// <summary>
        /// When IsUnvisited is true, the talent is read from the player's own data, using the
        /// match-up or normal dictionary chosen by CurTalentType. Otherwise it is read from
        /// _visitData's map. Keys are enum names such as "INCHP", and null is returned when there
        /// is no entry or no map.
        /// </summary>
        public CharacterTalentData GetCurTalentData(Packet.DataType.eCharacterTalent type_)
        {
            int talentIndex = -1;

            if (IsUnvisited)
            {
                if (DataManager.inst.CurTalentType == eTalentType.MatchUpTalent)
                {
                    if (_curCharacterData.GuildMatchUp_DictTalent.TryGetValue(type_.ToString(), out talentIndex))
                    {
                        return TableManager.inst.GetCharacterTalentData(talentIndex);
                    }
                }
                else
                {
                    if (_curCharacterData.DictTalent.TryGetValue(type_.ToString(), out talentIndex))
                    {
                        return TableManager.inst.GetCharacterTalentData(talentIndex);
                    }
                }
            }
            else
            {
                if (_visitData.CharacterTalentDataMap != null)
                {
                    if (_visitData.CharacterTalentDataMap.DataMap.TryGetValue(type_.ToString(), out talentIndex))
                    {
                        return TableManager.inst.GetCharacterTalentData(talentIndex);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Writes the chosen index into the dictionary selected by CurTalentType, overwriting any
        /// earlier choice. If the table has no row for the index, the dictionary still changes but
        /// the stat field keeps its old value.
        /// </summary>
        public void SetCurTalentIndex(Packet.DataType.eCharacterTalent characterTalent_, int talentIndex_)
        {
            if (DataManager.inst.CurTalentType == eTalentType.MatchUpTalent)
            {
                _curCharacterData.GuildMatchUp_DictTalent[characterTalent_.ToString()] = talentIndex_;
            }
            else
            {
                _curCharacterData.DictTalent[characterTalent_.ToString()] = talentIndex_;
            }

            CharacterTalentData talentData = TableManager.inst.GetCharacterTalentData(talentIndex_);
            if (talentData == null)
                return;

            // Only these six talent kinds feed a stat field; any other kind changes the dictionary
            // alone.
            switch (characterTalent_)
            {
                case eCharacterTalent.INCHP: HealthPointForTalent = talentData.Type_Value; break;
                case eCharacterTalent.INCATK: AttackPointForTalent = talentData.Type_Value; break;
                case eCharacterTalent.INCDEF: DefencePointForTalent = talentData.Type_Value; break;

                case eCharacterTalent.INCACC: AccuracyForTalent = talentData.Type_Value; break;
                case eCharacterTalent.INCCritical: CriticalForTalent = talentData.Type_Value; break;
                case eCharacterTalent.INCEFFACC: EffectAccuracyForTalent = talentData.Type_Value; break;
            }
        }

        /// <summary>
        /// Yields 0 when no talent is selected for the kind or the selected index has no table row.
        /// </summary>
        public float GetCurTalentValue(Packet.DataType.eCharacterTalent type_)
        {
            CharacterTalentData talentData = GetCurTalentData(type_);
            if (talentData != null)
            {
                return talentData.Type_Value;
            }

            return 0;
        }

        /// <summary>
        /// Zeroes all six talent stat fields but clears only the dictionary for the current
        /// CurTalentType, so the other talent set survives.
        /// </summary>
        public void ResetCharacterTalent()
        {
            HealthPointForTalent = 0;
            AttackPointForTalent = 0;
            DefencePointForTalent = 0;

            AccuracyForTalent = 0;
            CriticalForTalent = 0;
            EffectAccuracyForTalent = 0;
            if (DataManager.inst.CurTalentType == eTalentType.MatchUpTalent)
            {
                _curCharacterData.GuildMatchUp_DictTalent.Clear();
            }
            else
            {
                _curCharacterData.DictTalent.Clear();
            }
        }

        //자동 전투 ON/OFF
        public void SetCombatAuto(STAGE_TYPE StageType, bool bActive)
        {
            // Only stage types 0 through 13 are stored; any other value is ignored without an
            // error. The flag is cached in the array and also saved through GameOptions.
            if ((int)StageType >= 0 && (int)StageType < 14)
            {
                combatAutoActiveArrayFlag[(int)StageType] = bActive;
                GameOptions.inst.SaveCombatAuto(StageType, bActive);
            }
        }
        // 현재 스테이지의 자동 전투 리턴
        public bool GetCombatAuto(STAGE_TYPE StageType)
        {
            if ((int)StageType >= 0 && (int)StageType < 14)
            {
                // The saved value wins: the cached flag is overwritten with what GameOptions
                // loads, so each read leaves the array matching storage.
                bool flag = GameOptions.inst.LoadCombatAuto(StageType);

                if (combatAutoActiveArrayFlag[(int)StageType] != flag)
                {
                    combatAutoActiveArrayFlag[(int)StageType] = flag;
                }
                return combatAutoActiveArrayFlag[(int)StageType];
            }
            return false;
        }

        //자동 전투 ON/OFF
        public void SetCombatAutoWithSkill(STAGE_TYPE StageType, bool bActive)
        {
            // Same range rule and save behavior as SetCombatAuto, kept in a separate array and
            // save slot for auto combat with skills.
            if ((int)StageType >= 0 && (int)StageType < 14)
            {
                combatAutoWithSkillArrayFlag[(int)StageType] = bActive;
                GameOptions.inst.SaveCombatAutoWithSkill(StageType, bActive);
            }
        }
        // 현재 스테이지의 자동 전투 리턴
        public bool GetCombatAutoWithSkill(STAGE_TYPE StageType)
        {
            if ((int)StageType >= 0 && (int)StageType < 14)
            {
                // As in GetCombatAuto, the loaded value replaces the cached flag before it is
                // returned.
                bool flag = GameOptions.inst.LoadCombatAutoWithSkill(StageType);

                if (combatAutoWithSkillArrayFlag[(int)StageType] != flag)
                {
                    combatAutoWithSkillArrayFlag[(int)StageType] = flag;
                }

                return combatAutoWithSkillArrayFlag[(int)StageType];
            }
            return false;
        }

        public eCharacterTalent GetCharacterTalent(string str)
        {
            // Names must match the enum names exactly, including case. Empty or unrecognized
            // strings return eCharacterTalent.Max.
            if (str.Length <= 0)
                return eCharacterTalent.Max;

            if (str.Equals("INCHP"))
                return eCharacterTalent.INCHP;
            else if (str.Equals("INCATK"))
                return eCharacterTalent.INCATK;
            else if (str.Equals("INCDEF"))
                return eCharacterTalent.INCDEF;
            else if (str.Equals("INCACC"))
                return eCharacterTalent.INCACC;
            else if (str.Equals("INCCritical"))
                return eCharacterTalent.INCCritical;
            else if (str.Equals("INCEFFACC"))
                return eCharacterTalent.INCEFFACC;

            return eCharacterTalent.Max;
        }
        // 강화 창에서 스킬 컬러에 Set 할 데이터 설정
        public void SetSlotSkillindex(SKILL_SLOT slot, int skillindex)
        {
            // The slot enum's integer value is used directly as the index into the active slot
            // array.
            CurSkillSlotData_Active[(int)slot].SkillIndex = skillindex;
        }

        public void SetSlotPassiveSkillindex(PASSIVE_SKILL_SLOT slot, int skillindex)
        {
            CurSkillSlotData_Passive[(int)slot].SkillIndex = skillindex;
        }

        /// <summary>
        /// 대표 캐릭터 변경
        /// 0: 각성수련
        /// 1: 쿵후신동
        /// 2: 검좌
        /// 3: 본진
        /// </summary>
        public void GetCharacterSet()
        {
            // Steps to the next representative character and wraps to 0 once the index reaches
            // eIndexType.Max, so the last valid index is followed by 0.
            currentCharacterindex++;

            if (currentCharacterindex >= (int)eIndexType.Max)
                currentCharacterindex = 0;
        }
    }
    public partial class DataManager
    {
        /// <summary>
        /// Records the load kind and callback in shared fields that AddPacketDataLoad and the
        /// SendPkt methods read later. GuildSkill progress is dropped first, so it is always
        /// requested again. For any kind already recorded, no packet is sent and the callback runs
        /// at once.
        /// </summary>
        public void StartPacketDataLoad(ePacketDataLoad packetDataLoadType_, MovePanel callback_ = null)
        {
            _curPacketDataLoadType = packetDataLoadType_;
            _funcMovePanel = callback_;

            ClearPacketData(packetDataLoadType_);

            if (!_dicPacketDataLoad.ContainsKey(packetDataLoadType_))
            {
                // Kinds not listed here send nothing, and the callback is not invoked in that
                // case.
                switch (_curPacketDataLoadType)
                {
                    case ePacketDataLoad.SkillStorage: SendPkt_SkillStorageDataLoad(); break;
                    case ePacketDataLoad.ItemStorage: SendPkt_ItemStorageDataLoad(); break;
                    case ePacketDataLoad.StageData: SendPkt_StageDataLoad(); break;
                    case ePacketDataLoad.StageConstrain: SendPkt_StageConstraintDataLoad(); break;
                    case ePacketDataLoad.StoryGrid: SendPkt_StoryGridDataLoad(); break;
                    case ePacketDataLoad.Costume: SendPkt_CustomeDataLoad(); break;
                    case ePacketDataLoad.GuildSkill: SendPkt_GuildSkillDataLoad(); break;
                }
            }
            else
            {
                if (_funcMovePanel != null)
                {
                    _funcMovePanel();
                }
            }
        }
        /// <summary>
        /// Only GuildSkill entries are removed; every other kind keeps its recorded progress.
        /// </summary>
        void ClearPacketData(ePacketDataLoad packetDataLoadType_)
        {
            switch (packetDataLoadType_)
            {
                case ePacketDataLoad.GuildSkill:
                    if (_dicPacketDataLoad.ContainsKey(packetDataLoadType_))
                        _dicPacketDataLoad.Remove(packetDataLoadType_);
                    break;
            }
        }

        /// <summary>
        /// Stores paging progress under _curPacketDataLoadType, so StartPacketDataLoad must have
        /// set the kind first. The load is finished when TotalIndex_ &lt;= LastIndex_: total 120
        /// with last 100 is unfinished, while total 120 with last 120 is finished.
        /// </summary>
        void AddPacketDataLoad(int TotalIndex_, int LastIndex_)
        {
            if (!_dicPacketDataLoad.ContainsKey(_curPacketDataLoadType))
            {
                cPacketDataLoadInfo info = new cPacketDataLoadInfo();

                info._totalIndex = TotalIndex_;
                info._lastIndex = LastIndex_;
                info._isDataLoadEnd = TotalIndex_ > LastIndex_ ? false : true;

                _dicPacketDataLoad.Add(_curPacketDataLoadType, info);
            }
            else
            {
                _dicPacketDataLoad[_curPacketDataLoadType]._totalIndex = TotalIndex_;
                _dicPacketDataLoad[_curPacketDataLoadType]._lastIndex = LastIndex_;
                _dicPacketDataLoad[_curPacketDataLoadType]._isDataLoadEnd = TotalIndex_ > LastIndex_ ? false : true;
            }
        }

        /// <summary>
        /// True only when the kind has an entry that is not finished; a kind with no entry also
        /// returns false.
        /// </summary>
        bool CheckSendPacket(ePacketDataLoad packetDataLoadType_)
        {
            if (_dicPacketDataLoad.ContainsKey(packetDataLoadType_))
            {
                if (_dicPacketDataLoad[packetDataLoadType_]._isDataLoadEnd)
                    return false;
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// 스킬 창고 데이터 패킷
        /// </summary>
        void SendPkt_SkillStorageDataLoad()
        {
            // LastIndex continues from recorded progress, or START_LAST_INDEX on the first
            // request; the reply is handled by RecvPkt_SkillStorageDataLoad.
            PKTSkillStorageDataLoad sendData = new PKTSkillStorageDataLoad();

            sendData.AccountSN = DataManager.inst.AccountSN;
            sendData.AuthKey = DataManager.inst.AuthKey;
            if (_dicPacketDataLoad.ContainsKey(_curPacketDataLoadType))
            {
                sendData.LastIndex = _dicPacketDataLoad[_curPacketDataLoadType]._lastIndex;
            }
            else
                sendData.LastIndex = START_LAST_INDEX;

            NetworkManager.inst.SendPacket(sendData, RecvPkt_SkillStorageDataLoad);
        }
    }
}
