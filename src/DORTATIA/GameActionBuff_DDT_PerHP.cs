/*
 * Builds a hit whose base comes from the caster's own HP when Act_Value and that HP share are
 * non-zero, and from ordinary weapon-group damage otherwise. The hit then runs the same defence,
 * critical, block, shield, resilience and reflection chain as the other damage actions, and clears
 * the target's sleep debuff. Init returns Fail for missing components, then Success or Resist from
 * the effect roll, after recording the target key. Excute applies the base step and guild race
 * points only for the same living target without Spell_4308.
 */
using UnityEngine;

namespace DORTATIA
{
    //HP N %만큼 무기속성별 데미지
    public class GameActionBuff_DDT_PerHP : GameActionBuffBase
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

            // The HP used is the caster's, read from the BaseObject on the caster battle
            // component's GameObject. If that BaseObject is missing, Init returns Fail.
            BaseObject baseObject = objectBattle.gameObject.GetComponent<BaseObject>();
            if (baseObject == null)
                return BUFF_RETURN.Fail;

            //데미지를 계산
            float tmpHp = baseObject.HP * 0.3f;

            // With HP 1000 and Act_Value 50, the base is 1000 * 0.3 * 0.5 = 150 plus the passive
            // attack value. If either factor is zero, GetDamage is used instead.
            if (Act_Value != 0 && tmpHp != 0)
            {
                AttackValue = tmpHp * (Act_Value * 0.01f);
                AttackValue += objectBattle.GetAttackValuePassive(weaponGroup);
            }
            else
            {
                AttackValue = objectBattle.GetDamage(weaponGroup);
            }

            // Unlike the other damage actions here, no accuracy check runs before the damage, so
            // this action never returns Block.
            DMG_DEF resultDamageDef = objectBattle.GetDamageFinal(AttackValue, objectBattleMonster.GetDEf_SUM(), objectBattleMonster.GetResist(weaponGroup), objectBattleMonster.GetResistPassive(weaponGroup));
            CRI_DMG_Ratio resultCriDamageRatio = objectBattle.GetDamageFinalCri(resultDamageDef);
            AttackValue = objectBattle.GetDamageFinalCriBLK(resultCriDamageRatio, objectBattleMonster.GetBLK_SUM());

            // 물리 명중치 시 블럭 사용
            GetBlk(objectBattle);

            IsCritical(resultCriDamageRatio);

            // Act_Value scales again after critical and block, so with 50 the final value is half
            // of what the 150-based chain produced.
            if (Act_Value != 0)
            {
                AttackValue = AttackValue * (Act_Value * 0.01f);
            }

            AttackValue = BattleShiledTypeProcess(AttackValue, objectBattle, objectBattleMonster);

            AttackValue = Resilience(AttackValue, _baseObject.BATTLE, _TargetObject.BATTLE);

            BattleReflectDamage(AttackValue, objectBattle, objectBattleMonster);

            objectBattleMonster.SetClearSleepDeBuff(SKILL_SLOT.Max);

            // Recorded for Excute's same-target check.
            targetKey = _TargetObject.OBJECTKEY.KEY;
            if (GetEffAcc(Rate, objectBattle, objectBattleMonster, weaponGroup))
                 return BUFF_RETURN.Success;

            return BUFF_RETURN.Resist;
        }

        public override void Excute(GameObject input)
        {
            if (input == null)
                return;

            if (_baseObject == null)
                return;

            if (_TargetObject == null)
                return;

            // Spell_4308 on the target blocks Excute from doing anything.
            if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4308))
                return; 

            int tmpKeyValue = _TargetObject.OBJECTKEY.KEY;

            // Only the same target with HP above zero receives the base Excute and the guild race
            // points.
            if (targetKey == tmpKeyValue && _TargetObject.HP > 0)
            {
                base.Excute(input);
                AddPoint_GuildRaceMode();
            }
        }
    }
}
