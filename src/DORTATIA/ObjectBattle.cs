/*
 * Holds the battle numbers of one character or monster and runs the combat formulas between it and
 * a target. Awake builds the stat sums from the sibling BaseObject, plus one reusable instance of
 * each formula step. Start caches the ObjectProcess; the buff, passive and buff-clearing methods
 * forward to it and answer false, zero or null when it is missing. A hit is resolved in steps
 * whose types chain together. GetDamage gives raw attack, GetDamageFinal applies the target's
 * defence and resistance, GetDamageFinalCri or its normal-attack form applies critical, and
 * GetDamageFinalCriBLK applies the target's block.
 */
using Packet.DataType;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DORTATIA
{
    /// <summary>
    /// 캐릭터나 몬스터에게 붙는 전투능력치 
    /// </summary>
    public class ObjectBattle : MonoBehaviour  
    {
        /// <summary>
        /// Nothing in this class assigns these four; GetResistPassive maps an eWeaponGroup to one
        /// of them.
        /// </summary>
        public float INCDEF_Ratio_JUS_P { get; set; }    //정의 저항력률
        public float INCDEF_Ratio_WIS_P { get; set; }    //예지 저항력률
        public float INCDEF_Ratio_BEN_P { get; set; }    //자비 저항력률
        public float INCDEF_Ratio_PRO_P { get; set; }    //예의 저항력률

        /// <summary>
        /// GetAttackValuePassive maps an eWeaponGroup to one of these four, and GetDamage adds that
        /// value to the attack sum.
        /// </summary>
        public float INCATK_Per_JUS_P { get; set; }      //정의 능력치
        public float INCATK_Per_WIS_P { get; set; }      //예지 능력치
        public float INCATK_Per_BEN_P { get; set; }      //자비 능력치
        public float INCATK_Per_PRO_P { get; set; }      //예의 능력치

        /// <summary>
        /// Returned as is by GetSkillCriticalPassive; the critical formulas in this class read the
        /// CRI sums instead.
        /// </summary>
        public float UseSkill_INCCritical_P { get; set; }


        BaseObject _baseObject;
        /// <summary>
        /// Filled in Start, not Awake, so buff queries made before Start find it null and get the
        /// default answers.
        /// </summary>
        ObjectProcess _objectProcess;

        /// <summary>
        /// Awake adds the sums in a fixed order, and the getters below read them back by position:
        /// 0 ACC, 1 EVA, 2 ATK, 3 DEF, 4 JUS, 5 PRO, 6 BEN, 7 WIS, 8 CRI, 9 CRI_DMG, 10 BLK, 11
        /// EFF_ACC, 12 EFF_RES, 13 CRI for normal attacks, 14 RESIL, 15 HEAL_RESIL.
        /// </summary>
        List<Battle_SUM> _baseBattleValue;        
        /// <summary>
        /// One reusable instance per formula step. Each call collects into and recalculates the
        /// same object, so a returned step object reflects only the latest call on this
        /// ObjectBattle.
        /// </summary>
        ACC_RATIO _ACC_RATIO;        
        DMG_RAN _DMG_RAN;
        FINAL_DEF _FINAL_DEF;
        DEF_Ratio _DEF_RATIO;
        DMG_DEF _DMG_DEF;
        CRI_RATIO _CRI_RATIO;
        CRI_DMG_Ratio _DMG_CRI_RATIO;
        BLK_Ratio _BLK_RATIO;
        BLK_BLK _BLK_BLK;

        Final_RES _FINAL_RES;
        EFF_ACC_Ratio _EFFACC_RATIO;

        RESIL_RATIO _RESIL_RATIO;
        HEAL_RESIL_RATIO _HEAL_RESIL_RATIO;

        // Use this for initialization
        void Awake()
        {           
            _baseBattleValue = new List<Battle_SUM>();
            _ACC_RATIO = new ACC_RATIO();
            _DMG_RAN = new DMG_RAN();
            _FINAL_DEF = new FINAL_DEF();
            _DEF_RATIO = new DEF_Ratio();
            _DMG_DEF = new DMG_DEF();
            _CRI_RATIO = new CRI_RATIO(); 
            _DMG_CRI_RATIO = new CRI_DMG_Ratio();
            _BLK_RATIO = new BLK_Ratio();
            _BLK_BLK = new BLK_BLK();
            _FINAL_RES = new Final_RES();
            _EFFACC_RATIO = new EFF_ACC_Ratio();

            _RESIL_RATIO = new RESIL_RATIO();
            _HEAL_RESIL_RATIO = new HEAL_RESIL_RATIO();

            // GetComponent gives null when no BaseObject is attached, and that null is what every
            // sum below receives.
            BaseObject baseObject = this.GetComponent<BaseObject>();

            // The Add order below is the index layout that the getters and damage methods rely on;
            // inserting or reordering an entry shifts every later index.
            _baseBattleValue.Add(new ACC_SUM(baseObject));
            _baseBattleValue.Add(new EVA_SUM(baseObject));
            _baseBattleValue.Add(new ATK_SUM(baseObject));
            
            _baseBattleValue.Add(new DEF_SUM(baseObject));
            _baseBattleValue.Add(new JUS_RES_SUM(baseObject));
            _baseBattleValue.Add(new PRO_RES_SUM(baseObject));
            _baseBattleValue.Add(new BEN_RES_SUM(baseObject));
            _baseBattleValue.Add(new WIS_RES_SUM(baseObject));

            _baseBattleValue.Add(new CRI_SUM(baseObject));
            _baseBattleValue.Add(new CRI_DMG_SUM(baseObject));
            _baseBattleValue.Add(new BLK_SUM(baseObject));

            _baseBattleValue.Add(new EFF_ACC_SUM(baseObject));
            _baseBattleValue.Add(new EFF_RES_SUM(baseObject));

            // This is a separate CRI_SUM instance from the one at index 8, so the two critical
            // paths hold their own values.
            _baseBattleValue.Add(new CRI_SUM(baseObject));
            _baseBattleValue.Add(new RESIL_SUM(baseObject));
            _baseBattleValue.Add(new HEAL_RESIL_SUM(baseObject));
        }

        // Use this for initialization
        void Start()
        {
            //Character 
            _objectProcess = this.GetComponent<ObjectProcess>();           
        }
        /// <summary>
        /// Each wrapper from here to SetClearSleepDeBuff checks _objectProcess first. An object
        /// with no ObjectProcess, or one whose Start has not yet run, reports no buffs and ignores
        /// clear requests.
        /// </summary>
        public bool IsBuff(SPELL_TYPE_INDEX inputSpellTypeINdex)
        {
            if (null == _objectProcess)
            {
                return false;
            }
            return _objectProcess.IsBuff(inputSpellTypeINdex);
        }
        public IGameAction GetBuff(SPELL_TYPE_INDEX inputSpellTypeINdex)
        {
            if (null == _objectProcess)
            {
                return null;
            }
            return _objectProcess.GetBuff(inputSpellTypeINdex);
        }
        public IGameAction GetBuff(out int buffcount, SPELL_TYPE_INDEX inputSpellTypeINdex)
        {
            if (null == _objectProcess)
            {
                // An out parameter must be assigned before returning, so the count is set to zero
                // on the null path.
                buffcount = 0;
                return null;
            }
            return _objectProcess.GetBuff(out buffcount, inputSpellTypeINdex);
        }
        public bool IsBuff(int inputSpellBuffIndex)
        {
            if (null == _objectProcess)
            {
                return false;
            }
            return _objectProcess.IsBuff(inputSpellBuffIndex);
        }
        public bool IsPassive(SPELL_TYPE_INDEX inputSpellTypeINdex)
        {
            if (null == _objectProcess)
            {
                return false;
            }
            return _objectProcess.IsPassive(inputSpellTypeINdex);
        }
        public IGameAction GetPassive(SPELL_TYPE_INDEX inputSpellTypeINdex)
        {
            if (null == _objectProcess)
            {
                return null;
            }

            return _objectProcess.GetPassive(inputSpellTypeINdex);
        }
        
        
        public int IsBeneficialBuffCount()
        {
            if (null == _objectProcess)
            {
                return 0;
            }

            return _objectProcess.IsBeneficialBuffCount();
        }
        public int IsHarmBuffCount()
        {
            if (null == _objectProcess)
            {
                return 0;
            }

            return _objectProcess.IsHarmBuffCount();
        }
        public void SetClearBuff(int buffCount, string attackSpellName) 
        {
            if (null == _objectProcess)
            {
                return;
            }
             _objectProcess.SetClearBuff(buffCount, attackSpellName);
        }        
        public void SetClearDeBuff(int buffCount, string attackSpellName) 
        {
            if (null == _objectProcess)
            {
                return;
            }
             _objectProcess.SetClearDeBuff(buffCount, attackSpellName);
        }
        /// <summary>
        /// Returns null, not an empty list, when there is no ObjectProcess, so a caller that loops
        /// over the result has to check for null.
        /// </summary>
        public List<GameActionBuffBase> SetStealBuff(int buffCount)
        {
            if (null == _objectProcess)
            {
                return null;
            }
            return _objectProcess.SetStealBuff(buffCount);
        }
        public void SetClearBuff_Healtype(int buffCount, string attackSpellName)
        {
            if (null == _objectProcess)
            {
                return;
            }
            _objectProcess.SetClearBuff_Healtype(buffCount, attackSpellName);
            
        }
        public void SetClearBuff_protect(int buffCount, string attackSpellName)
        {
            if (null == _objectProcess)
            {
                return;
            }
                        
            _objectProcess.SetClearBuff_protect(buffCount, attackSpellName);
        }
        public void SetClearBuff_Strongtype(int buffCount, string attackSpellName)
        {
            if (null == _objectProcess)
            {
                return;
            }
            _objectProcess.SetClearBuff_Strongtype(buffCount, attackSpellName);            
        }
        public void SetClearDemageDeBuff(int DebuffCount, string attackSpellName)
        {
            if (null == _objectProcess)
            {
                return;
            }

            _objectProcess.SetClearDemageDeBuff(DebuffCount, attackSpellName);            
        }
        public void SetClearDeBuffLimit(int DebuffCount, string attackSpellName)
        {
            if (null == _objectProcess)
            {
                return;
            }
            _objectProcess.SetClearDeBuffLimit(DebuffCount, attackSpellName);
            
        }
        public void SetClearDeBuffWeaken(int DebuffCount, string attackSpellName)
        {
            if (null == _objectProcess)
            {
                return;
            }
            _objectProcess.SetClearDeBuffWeaken(DebuffCount, attackSpellName);
            
        }

        public int GetBuffCount(SPELL_TYPE_INDEX inputSpellTypeINdex)
        {
            if (null == _objectProcess)
            {
                return 0;
            }

            return _objectProcess.GetBuffCount(inputSpellTypeINdex);
        }


        public void SetClearSleepDeBuff(SKILL_SLOT slot = SKILL_SLOT.Max)
        {
            if (null == _objectProcess)
            {
                return;
            }
            _objectProcess.SetClearSleepDeBuff(slot);
        }
        
        
        
        /// <summary>
        /// The getters cast the entry at its fixed Awake index. Any of them called before Awake
        /// throws, because the list is still null.
        /// </summary>
        public ATK_SUM GetATK_SUM()
        {
            return (ATK_SUM)_baseBattleValue[2];
        }
        public EVA_SUM GetEVA_SUM()
        {
            return (EVA_SUM)_baseBattleValue[1];
        }
        public DEF_SUM GetDEf_SUM()
        {
            return (DEF_SUM)_baseBattleValue[3];
        }
        public ACC_SUM GetACC_SUM()
        {
            return (ACC_SUM)_baseBattleValue[0];
        }
        public CRI_SUM GetCRI_SUM()
        {
            return (CRI_SUM)_baseBattleValue[8];
        }

        /// <summary>
        /// Reads index 13, the second CRI_SUM, rather than index 8, which the skill critical path
        /// uses.
        /// </summary>
        public CRI_SUM GetCRI_SUM_NormalAttack()
        {
            return (CRI_SUM)_baseBattleValue[13];
        }
        
        public BLK_SUM GetBLK_SUM()
        {
            return (BLK_SUM)_baseBattleValue[10];
        }
        public JUS_RES_SUM GetJUS_RES_SUM()
        {
            return (JUS_RES_SUM)_baseBattleValue[4];
        }
        public PRO_RES_SUM GetPRO_RES_SUM()
        {
            return (PRO_RES_SUM)_baseBattleValue[5];
        }
        public BEN_RES_SUM GetBEN_RES_SUM()
        {
            return (BEN_RES_SUM)_baseBattleValue[6];
        }
        public WIS_RES_SUM GetWIS_RES_SUM()
        {
            return (WIS_RES_SUM)_baseBattleValue[7];
        }
        public EFF_RES_SUM GetEFF_RES_SUM() 
        {
            return (EFF_RES_SUM)_baseBattleValue[12];
        }
        public EFF_ACC_SUM GetEFF_ACC_SUM()
        {
            return (EFF_ACC_SUM)_baseBattleValue[11];
        }
        public RESIL_SUM GetRESIL_SUM()
        {
            return (RESIL_SUM)_baseBattleValue[14];
        }
        public HEAL_RESIL_SUM GetHEAL_RESIL_SUM()
        {
            return (HEAL_RESIL_SUM)_baseBattleValue[15];
        }

        /// <summary>
        /// These hand out this object's own step instances so another ObjectBattle can fill them;
        /// GetEffectACC collects into the target's Final_RES this way.
        /// </summary>
        public DEF_Ratio GetDEF_Ratio()
        {
            return _DEF_RATIO;
        }

        public Final_RES GetFianl_RES()
        {
            return _FINAL_RES;
        }

        public BLK_Ratio Get_BLK_Ratio()
        {
            return _BLK_RATIO;
        }
        public BLK_BLK Get_BLK_BLK()
        {
            return _BLK_BLK;
        }

        /// <summary>
        /// Maps a weapon group to this object's resistance sum by reading GetValue without
        /// recalculating, so the result is from the last ReCalculate or Calculate. Any group
        /// outside the four listed falls through to 0.
        /// </summary>
        public float GetResist(eWeaponGroup inputWeaponType)
        {
            switch (inputWeaponType)
            {
                case eWeaponGroup.Benevolence:
                    return GetBEN_RES_SUM().GetValue();                    
                case eWeaponGroup.Justice:
                    return GetJUS_RES_SUM().GetValue();                    
                case eWeaponGroup.Proprieties:
                    return GetPRO_RES_SUM().GetValue();                   
                case eWeaponGroup.Wisdom:
                    return GetWIS_RES_SUM().GetValue();                    
            }

            return 0f;
        }

        /// <summary>
        /// Same mapping as GetResist, but to the passive ratio properties; any unlisted group gives
        /// 0.
        /// </summary>
        public float GetResistPassive(eWeaponGroup inputWeaponType)
        {
            switch (inputWeaponType)
            {
                case eWeaponGroup.Benevolence:
                    return INCDEF_Ratio_BEN_P;                    
                case eWeaponGroup.Justice:
                    return INCDEF_Ratio_JUS_P;                    
                case eWeaponGroup.Proprieties:
                    return INCDEF_Ratio_PRO_P;                    
                case eWeaponGroup.Wisdom:
                    return INCDEF_Ratio_WIS_P;                    
            }

            return 0f;
        }
        public float GetAttackValuePassive(eWeaponGroup inputWeaponType)
        {
            switch (inputWeaponType)
            {
                case eWeaponGroup.Benevolence:
                    return INCATK_Per_BEN_P;
                case eWeaponGroup.Justice:
                    return INCATK_Per_JUS_P;
                case eWeaponGroup.Proprieties:
                    return INCATK_Per_PRO_P;
                case eWeaponGroup.Wisdom:
                    return INCATK_Per_WIS_P;
            }

            return 0f;
        }

        // 사용스킬 치명타 패시브 확인
        public float GetSkillCriticalPassive()
        {
            return UseSkill_INCCritical_P;
        }


        /// <summary>
        /// 모든 버프 다시 계산한다 
        /// </summary>
        public void ReCalculate()
        {
            // Runs collectValue before Calculate on each sum in list order, so every sum gathers
            // its inputs before it computes; both CRI_SUM entries are refreshed.
            Battle_SUM tmp = null;
            for (int i = 0; i < _baseBattleValue.Count; i++)
            {
                tmp = _baseBattleValue[i];
                tmp.collectValue();
                tmp.Calculate();
            }
        }
        /// <summary>
        /// inputEnermyEVA 와 공격 명중체크 한다 명중했으면 true 
        /// </summary>
        /// <param name="inputEnermyEVA"></param>
        /// <returns></returns>
        public bool IsACC(EVA_SUM inputEnermyEVA)
        {
            // The ratio is rebuilt on every call from this object's accuracy and the target's
            // evasion.
            ACC_SUM acc = ((ACC_SUM)_baseBattleValue[0]);
            _ACC_RATIO.collect(acc, inputEnermyEVA);
            _ACC_RATIO.Calculate();

            float accRatio = _ACC_RATIO.GetValue();
            // Random.Range with int arguments excludes the upper bound, so the roll is a whole
            // number from 1 to 100. With accRatio 75, rolls 1 to 75 hit, a 75 percent chance. A
            // ratio of 100 or more always hits, and one below 1 never does.
            float randomRatio = UnityEngine.Random.Range(1, 101);
            if (accRatio >= randomRatio)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 공격 패시브를 더한 데미지 구하기
        /// </summary>
        /// <param name="weaponGroup"></param>
        /// <returns></returns>
        public float GetDamage(eWeaponGroup weaponGroup)
        {
            // Only Calculate runs on the ATK sum, not collectValue, so it reuses the inputs
            // gathered by the last ReCalculate.
            _baseBattleValue[2].Calculate();
            float damage = _baseBattleValue[2].GetValue() + GetAttackValuePassive(weaponGroup);            

            // Damage is floored at 1. ATK 10 with a passive of -15 gives -5, which returns 1, and
            // exactly 0 also returns 1.
            if (damage <= 0)
            {
                return 1;
            }
            else
            {
                return damage;
            }            
        }

        /// <summary>
        /// 최종 데미지만 구함
        /// </summary>
        /// <param name="inputDadame"></param>
        /// <param name="inputTargetDEF_SUM"></param>
        /// <param name="targetresistSum"></param>
        /// <param name="passiveResistDEF_RATIO"></param>
        /// <returns></returns>
        public DMG_DEF GetDamageFinal(float inputDadame, DEF_SUM inputTargetDEF_SUM, float targetresistSum, float passiveResistDEF_RATIO)
        {
            // The steps here are this object's own, but the defence comes from the target's
            // DEF_SUM and the resist value passed in. The order matters: DEF_Ratio needs FINAL_DEF
            // calculated first, and DMG_DEF needs both DMG_RAN and DEF_Ratio.
            _DMG_RAN.collect(inputDadame);
            _DMG_RAN.Calculate();            
            _FINAL_DEF.collect(inputTargetDEF_SUM, targetresistSum);
            _FINAL_DEF.Calculate();
            _DEF_RATIO.collect(_FINAL_DEF);
            _DEF_RATIO.Calculate();
            // The passive resist is added right before DMG_DEF is computed, and the same amount
            // goes to DelincreaseValue right after. Calculate runs before the add on every call.
            _DEF_RATIO.AddincreaseValue(passiveResistDEF_RATIO);
            _DMG_DEF.collect(_DMG_RAN, _DEF_RATIO);
            _DMG_DEF.Calculate();
            _DEF_RATIO.DelincreaseValue(passiveResistDEF_RATIO);
            // The same _DMG_DEF instance is returned each time, so a caller holding it will see it
            // refilled by the next GetDamageFinal on this object.
            return _DMG_DEF;
        }

        /// <summary>
        /// 최종 데미지와 크리티컬 내용만 적용됨
        /// </summary>
        /// <param name="dmgDEF"></param>
        /// <returns></returns>
        public CRI_DMG_Ratio GetDamageFinalCri(DMG_DEF dmgDEF)
        {
            // Skill attacks take critical chance from index 8 and share index 9, the critical
            // damage sum, with the normal-attack path.
            CRI_SUM cri_sum = (CRI_SUM)_baseBattleValue[8];
            CRI_DMG_SUM cri_Dmg_sum = (CRI_DMG_SUM)_baseBattleValue[9];
            
            _CRI_RATIO.collect(cri_sum);           
            _CRI_RATIO.Calculate();      

            // _CRI_RATIO has to be calculated before this collect, because it is one of the inputs
            // to the critical damage step.
            _DMG_CRI_RATIO.collect(dmgDEF, _CRI_RATIO, cri_Dmg_sum);
            _DMG_CRI_RATIO.Calculate();

            return _DMG_CRI_RATIO;
        }
        
        /// <summary>
        /// 기본공격의 최종 데미지와 크리티컬 내용만 적용됨
        /// </summary>
        /// <param name="dmgDEF"></param>
        /// <returns></returns>
        public CRI_DMG_Ratio GetDamageFinalCriForNormalAttack(DMG_DEF dmgDEF)
        {
            // Differs from GetDamageFinalCri only in reading index 13 for the critical chance.
            CRI_SUM cri_sum = (CRI_SUM)_baseBattleValue[13];
            CRI_DMG_SUM cri_Dmg_sum = (CRI_DMG_SUM)_baseBattleValue[9];

            _CRI_RATIO.collect(cri_sum);
            _CRI_RATIO.Calculate();

            _DMG_CRI_RATIO.collect(dmgDEF, _CRI_RATIO, cri_Dmg_sum);
            _DMG_CRI_RATIO.Calculate();
            return _DMG_CRI_RATIO;
        }
        /// <summary>
        /// 최종 데미지 크리 Targetblksum 방어력 계산한다
        /// </summary>
        /// <param name="criDMGratio"></param>
        /// <param name="Targetblksum"></param>
        /// <returns></returns>
        public float GetDamageFinalCriBLK(CRI_DMG_Ratio criDMGratio, BLK_SUM Targetblksum)
        {
            // The block ratio comes from the target's BLK_SUM and is then combined with the
            // critical-adjusted result. The float returned is the value of this last step in the
            // chain.
            _BLK_RATIO.collect(Targetblksum);
            _BLK_RATIO.Calculate();
            _BLK_BLK.collect(criDMGratio, _BLK_RATIO);
            _BLK_BLK.Calculate();
                      
            return _BLK_BLK.GetValue();
        }


        // 39.절대방어 Keep
        public float GetAbsolutionKeep(float inputDamage, ObjectBattle targetObjectBattle)
        {
            // With no target the damage passes through; while the target carries the Spell_4301
            // buff, every hit becomes 0.
            if (null == targetObjectBattle) 
            {
                return inputDamage;
            }
            //targetObjectBattle-> +divineshield Skill 사용 확인
            bool _AbsolutionKeepbuffApply = targetObjectBattle.IsBuff(SPELL_TYPE_INDEX.Spell_4301);
            //사용시 0 return
            if (_AbsolutionKeepbuffApply)
            {
                return 0f;
            }

            return inputDamage;
        }
        //50.보호막 keep
        public float GetProtectionKeep(float inputDamage, ObjectBattle targetObjectBattle)
        {
            if (null == targetObjectBattle)
            {
                return inputDamage;
            }

            // While the target carries Spell_4302, each call decrements PROTECT_COUNT and cuts the
            // hit to exactly 1, whatever its size.
            GameActionBuffBase buffBase = targetObjectBattle.GetBuff(SPELL_TYPE_INDEX.Spell_4302) as GameActionBuffBase;
            if (null != buffBase)
            {
                buffBase.PROTECT_COUNT--;

                return 1f;
            }

            return inputDamage;
        }
        //51.보호벽 keep
        public float GetShieldKeep(float inputDamage, ObjectBattle targetObjectBattle)
        {
            if (null == targetObjectBattle)
            {
                return inputDamage;
            }

            GameActionBuffBase buffBase = targetObjectBattle.GetBuff(SPELL_TYPE_INDEX.Spell_4303) as GameActionBuffBase;
            if (null == buffBase)
            {
                return inputDamage;
            }

            // The shield soaks up to SHIELD_HP. Damage 30 on a 50 shield leaves 20 and returns 0.
            // Damage 70 on a 50 shield empties it and returns the 20 overflow. An emptied shield
            // that is still present passes the full damage.
            float diff = inputDamage - buffBase.SHIELD_HP;
            if (diff >= 0f)
            {
                buffBase.SHIELD_HP = 0f;
                return diff;
            }

            buffBase.SHIELD_HP -= inputDamage;
            return 0f;
        }
        //51.보호벽 keep
        public float GetShieldKeep2(float inputDamage, ObjectBattle targetObjectBattle)
        {
            if (null == targetObjectBattle)
            {
                return inputDamage;
            }

            // Same absorption rule as GetShieldKeep but for the Spell_4304 buff, so the two
            // shields are drained independently.
            GameActionBuffBase buffBase = targetObjectBattle.GetBuff(SPELL_TYPE_INDEX.Spell_4304) as GameActionBuffBase;
            if (null == buffBase)
            {
                return inputDamage;
            }

            float diff = inputDamage - buffBase.SHIELD_HP;
            if (diff >= 0f)
            {
                buffBase.SHIELD_HP = 0f;
                return diff;
            }

            buffBase.SHIELD_HP -= inputDamage;
            return 0f;
        }

        // 최종 효과 확률
        public float GetEffectACC(ObjectBattle targetObjectBattle, eWeaponGroup inputWeaponType)
        {
            if (null == targetObjectBattle)
            {
                return 0f;
            }
            // These steps read and write the target's objects: its EFF_RES_SUM is recalculated,
            // and its own Final_RES is filled with that sum and its group resistance.
            EFF_RES_SUM eFF_RES_SUM = targetObjectBattle.GetEFF_RES_SUM();
            if (null == eFF_RES_SUM)
            {
                return 0f;
            }
            eFF_RES_SUM.Calculate();

            Final_RES finalRES = targetObjectBattle.GetFianl_RES();
            if (null == finalRES)
            {
                return 0f;
            }

            finalRES.collect(eFF_RES_SUM, targetObjectBattle.GetResist(inputWeaponType));
            finalRES.Calculate();
                        

            EFF_ACC_SUM eFF_ACC_SUM = GetEFF_ACC_SUM();

            // Only this final step uses this object's EFF_ACC_SUM and _EFFACC_RATIO. The rate is 0
            // when the target or any of its pieces is missing.
            _EFFACC_RATIO.collect(eFF_ACC_SUM, finalRES);
            _EFFACC_RATIO.Calculate();

            float rate = _EFFACC_RATIO.GetValue();
            return rate;

        }
        //최종 효과 발동 여부
        public bool IsGetEffectAcc(int rate, float EffectAcc)
        {
            // Both inputs are percentages, and the roll is 1 to 10000 inclusive. For example, rate
            // 50 and EffectAcc 80 give 50 × 80 = 4000, which is compared with the roll.
            float ratio1 = rate * EffectAcc;

            // Because the int-bounded roll never exceeds 10000, a product of 10000 or more always
            // triggers and one below 1 never does.
            float ratio2 = UnityEngine.Random.Range(1, 10001);
            if (ratio1 >= ratio2)
            {
                return true;
            }
            return false;
        }

       


        /// <summary>
        /// 진짜 들어간 데미지에 대한 회복계산 function float inputHealvalue
        /// </summary>
        public float GetResilience(float _originalDamage, ObjectBattle targetObjectBattle)
        {
            float _basedamage = _originalDamage;

            if (null == targetObjectBattle)
            {
                return _originalDamage;
            }

            
            // The resilience sum is read from the target, while the ratio object is this one's.
            // With no target or no sum, the damage comes back unchanged.
            RESIL_SUM resilSUM = targetObjectBattle.GetRESIL_SUM();
            if (null == resilSUM)
            {
                return _originalDamage;
            }
            // Calculate runs without collectValue, so the sum uses the inputs from its last
            // collection.
            resilSUM.Calculate();

            _RESIL_RATIO.collect(_basedamage, resilSUM.GetValue());
            _RESIL_RATIO.Calculate();
            _basedamage = _RESIL_RATIO.GetValue();

            return _basedamage;
        }

        /// <summary>
        /// 드레인 대한 회복계산 function float inputHealvalue
        /// </summary>
        public float GetHealResilience(float _originalHealDamage, ObjectBattle targetObjectBattle)
        {
            float _basedamage = _originalHealDamage;

            if (null == targetObjectBattle)
            {
                return _originalHealDamage;
            }

            // Same flow as GetResilience, but with the target's heal resilience sum and this
            // object's _HEAL_RESIL_RATIO.
            HEAL_RESIL_SUM resilSUM = targetObjectBattle.GetHEAL_RESIL_SUM();
            if (null == resilSUM)
            {
                return _originalHealDamage;
            }
            resilSUM.Calculate();


            _HEAL_RESIL_RATIO.collect(_basedamage, resilSUM.GetValue());
            _HEAL_RESIL_RATIO.Calculate();
            _basedamage = _HEAL_RESIL_RATIO.GetValue();

            return _basedamage;
        }
    }
}
