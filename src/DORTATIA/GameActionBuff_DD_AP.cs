/*
 * Deals one weapon-group hit in which the target's defence sum is rebuilt from the target and
 * given a 30 percent reduction setting. Normal attacks use their own critical calculation. After
 * block, Act_Value scaling, shields, sleep clearing, resilience and reflection, Init returns
 * Success for any hit that lands. It returns Block on a miss and Fail on a null target or battle
 * component. No Excute override is present, so the base one applies.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
    //타입별 데미지 방어력 원본의 30% 만큼만 깍고 방어함.
    public class GameActionBuff_DD_AP : GameActionBuffBase
    {
        /// <summary>
        /// Rebuilt from the input target on every Init call and used in place of the target's usual
        /// GetDEf_SUM result.
        /// </summary>
        private DEF_SUM resultDEF_SUM;

        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            resultDEF_SUM = new DEF_SUM(inputTarget);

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

            // The values are collected first and the 30 percent setting applied second, both
            // before the sum enters GetDamageFinal.
            resultDEF_SUM.collectValue();
            resultDEF_SUM.Set_ReducePer(30f);

            DMG_DEF resultDamageDef = objectBattle.GetDamageFinal(AttackValue, resultDEF_SUM, objectBattleMonster.GetResist(weaponGroup), objectBattleMonster.GetResistPassive(weaponGroup));

            CRI_DMG_Ratio resultCriDamageRatio;
            // SKILL_ATTRIBUTE.NormalAttack selects the normal-attack critical calculation; every
            // other attribute uses the general one.
            if (SkillAttribute == SKILL_ATTRIBUTE.NormalAttack)
            {
                resultCriDamageRatio = objectBattle.GetDamageFinalCriForNormalAttack(resultDamageDef);
            }
            else
            {
                resultCriDamageRatio = objectBattle.GetDamageFinalCri(resultDamageDef);
            }
            
            AttackValue = objectBattle.GetDamageFinalCriBLK(resultCriDamageRatio, objectBattleMonster.GetBLK_SUM());

            // 물리 명중치 시 블럭 사용
            GetBlk(objectBattle);
            IsCritical(resultCriDamageRatio);

            if (Act_Value != 0)
            {
                AttackValue = AttackValue * (Act_Value * 0.01f);
            }

            AttackValue = BattleShiledTypeProcess(AttackValue, objectBattle, objectBattleMonster);

            // Sleep is cleared before resilience and reflection here, while the DDT actions clear
            // it after reflection.
            objectBattleMonster.SetClearSleepDeBuff(SKILL_SLOT.Max);

            AttackValue = Resilience(AttackValue, objectBattle, objectBattleMonster);

            BattleReflectDamage(AttackValue, objectBattle, objectBattleMonster);

            // There is no effect-accuracy roll, so every hit that lands reports Success.
            return BUFF_RETURN.Success;
        }
    }
}
