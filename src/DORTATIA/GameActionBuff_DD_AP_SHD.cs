/*
 * Deals one weapon-group hit through defence, resistance, critical, block and Act_Value percent
 * scaling. The shield step uses the variant named without the HP shield, and then sleep is
 * cleared, resilience applied and damage reflected. Init returns Fail on a null target or
 * component, Block on a miss, and Success otherwise.
 */
using UnityEngine;

namespace DORTATIA
{
    //타입별 데미지
    public class GameActionBuff_DD_AP_SHD : GameActionBuffBase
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

            if (!GetAcc(objectBattle, _TargetObject, objectBattleMonster))
                return BUFF_RETURN.Block;

            //데미지를 계산
            AttackValue = objectBattle.GetDamage(weaponGroup);

            // The target's ordinary defence sum, resistance and passive resistance all feed the
            // base damage before the critical roll.
            DMG_DEF resultDamageDef = objectBattle.GetDamageFinal(AttackValue, objectBattleMonster.GetDEf_SUM(), objectBattleMonster.GetResist(weaponGroup), objectBattleMonster.GetResistPassive(weaponGroup));
            CRI_DMG_Ratio resultCriDamageRatio = objectBattle.GetDamageFinalCri(resultDamageDef);
            AttackValue = objectBattle.GetDamageFinalCriBLK(resultCriDamageRatio, objectBattleMonster.GetBLK_SUM());

            // 물리 명중치 시 블럭 사용
            GetBlk(objectBattle);

            IsCritical(resultCriDamageRatio);

            if (Act_Value != 0)
            {
                AttackValue = AttackValue * (Act_Value * 0.01f);
            }

            // This call replaces the BattleShiledTypeProcess step that the other damage actions
            // use.
            AttackValue = BattleShiledTypeProcessWithOutHPShield(AttackValue, objectBattle, objectBattleMonster);

            objectBattleMonster.SetClearSleepDeBuff(SKILL_SLOT.Max);

            AttackValue = Resilience(AttackValue, objectBattle, objectBattleMonster);

            BattleReflectDamage(AttackValue, objectBattle, objectBattleMonster);

            // Success follows any landed hit; no effect roll or target key is recorded.
            return BUFF_RETURN.Success;
        }
    }
}
