/*
 * Deals one weapon-group hit, forcing a full critical when the target's HP percentage is at or
 * below Spell_Value. Otherwise the rolled critical is used. Both branches apply block and
 * Act_Value percent scaling, and the shared tail applies shields, sleep clearing, resilience and
 * reflection. Init returns Fail for a null target or component, Block on a miss, and Success
 * otherwise.
 */
using UnityEngine;

namespace DORTATIA
{
    //몬스터 HP N 이하 시 타입별 데미지 - 몹 버프에 time_bonus_near 로 하면 보석효과 적용됨
    public class GameActionBuff_DD_CRIHP : GameActionBuffBase
    {
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
                return BUFF_RETURN.Fail;

            Play_StartFX();
            Play_KeepFX();

            ObjectBattle objectBattle = _baseObject.BATTLE;
            if (objectBattle == null)
                return BUFF_RETURN.Fail;

            ObjectBattle objectBattleMonster = inputTarget.BATTLE;
            if (objectBattleMonster == null)
                return BUFF_RETURN.Fail;

            objectBattle.ReCalculate();
            objectBattleMonster.ReCalculate();

            // A miss returns Block before any damage or critical is computed.
            if (!GetAcc(objectBattle, _TargetObject, objectBattleMonster))
                return BUFF_RETURN.Block;

            //데미지를 계산
            AttackValue = objectBattle.GetDamage(weaponGroup);
            
            DMG_DEF resultDamageDef = objectBattle.GetDamageFinal(AttackValue, objectBattleMonster.GetDEf_SUM(), objectBattleMonster.GetResist(weaponGroup), objectBattleMonster.GetResistPassive(weaponGroup));

            // The rolled ratio is computed before the HP check so both branches can reuse its
            // damage_def and cri_damage_sum.
            CRI_DMG_Ratio tempCriDamageRatio = objectBattle.GetDamageFinalCri(resultDamageDef);

            BaseObject tmpMonster = objectBattleMonster.gameObject.GetComponent<BaseObject>();
            // With no BaseObject, AttackValue stays the raw GetDamage value, without defence,
            // critical or block.
            if (tmpMonster != null)
            {
                //몬스터의 체력이 인자값 퍼센트 이하 시
                float tmpMonsterHpPer = (float)tmpMonster.HP / tmpMonster.MAXHP * 100f;
                // HP 250 of MAXHP 1000 gives 25, so a Spell_Value of 30 takes the forced branch; a
                // value equal to Spell_Value also takes it.
                if (tmpMonsterHpPer <= Spell_Value)
                {
                    //치명타 Damage값 적용
                    CRI_DMG_Ratio resultCriDamageRatio = new CRI_DMG_Ratio();
                    resultCriDamageRatio.damage_def = tempCriDamageRatio.damage_def;
                    // Forcing cri_ratio to 100 before Calculate makes the copied ratio a certain
                    // critical.
                    resultCriDamageRatio.cri_ratio = 100f;
                    resultCriDamageRatio.cri_damage_sum = tempCriDamageRatio.cri_damage_sum;
                    resultCriDamageRatio.Calculate();
                
                    AttackValue = objectBattle.GetDamageFinalCriBLK(resultCriDamageRatio, objectBattleMonster.GetBLK_SUM());

                    // 물리 명중치 시 블럭 사용
                    GetBlk(objectBattle);

                    //강제로 치명타 공격임..
                    isCritical = true;

                    // Act_Value is a percentage on both branches, so 120 multiplies the blocked
                    // damage by 1.2.
                    if (Act_Value != 0)
                    {
                        AttackValue = AttackValue * (Act_Value * 0.01f);
                    }

                }
                else
                {
                    // The ordinary path flags a rolled critical through IsCritical below.
                    tempCriDamageRatio.Calculate();
                    AttackValue = objectBattle.GetDamageFinalCriBLK(tempCriDamageRatio, objectBattleMonster.GetBLK_SUM());

                    // 물리 명중치 시 블럭 사용
                    GetBlk(objectBattle);

                    IsCritical(tempCriDamageRatio);

                    if (Act_Value != 0)
                    {
                        AttackValue = AttackValue * (Act_Value * 0.01f);
                    }

                }
            }          

            // The tail runs on whatever AttackValue holds, including the raw GetDamage value when
            // no BaseObject was found.
            AttackValue = BattleShiledTypeProcess(AttackValue, objectBattle, objectBattleMonster);

            objectBattleMonster.SetClearSleepDeBuff(SKILL_SLOT.Max);

            AttackValue = Resilience(AttackValue, objectBattle, objectBattleMonster);

            BattleReflectDamage(AttackValue, objectBattle, objectBattleMonster);

            // Any landed hit returns Success, since no effect roll follows.
            return BUFF_RETURN.Success;
        }

    }
}
