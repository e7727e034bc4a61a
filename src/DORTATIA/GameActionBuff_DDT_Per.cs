/*
 * Builds one hit from the caster's weapon-group damage, passing it through defence, resistance,
 * critical and block, then scales it by Act_Value percent. The result then goes through shields,
 * resilience and reflection, and the target's sleep debuff is cleared. Init returns Block on a
 * miss, then records the target key, and returns Success or Resist from the effect roll. Excute
 * calls the base Excute and AddPoint_GuildRaceMode only when the target still matches that key, is
 * above zero HP and lacks Spell_4308.
 */
using UnityEngine;

namespace DORTATIA
{
    //타입별 데미지 + 퍼센트만큼 데미지 증가
    public class GameActionBuff_DDT_Per : GameActionBuffBase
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

            // On a miss nothing is computed and targetKey is left as it was.
            if (!GetAcc(objectBattle, _TargetObject, objectBattleMonster))
                return BUFF_RETURN.Block;

            AttackValue = objectBattle.GetDamage(weaponGroup);

            DMG_DEF resultDamageDef = objectBattle.GetDamageFinal(AttackValue, objectBattleMonster.GetDEf_SUM(), objectBattleMonster.GetResist(weaponGroup), objectBattleMonster.GetResistPassive(weaponGroup));
            CRI_DMG_Ratio resultCriDamageRatio = objectBattle.GetDamageFinalCri(resultDamageDef);
            AttackValue = objectBattle.GetDamageFinalCriBLK(resultCriDamageRatio, objectBattleMonster.GetBLK_SUM());

            // 물리 명중치 시 블럭 사용
            GetBlk(objectBattle);

            IsCritical(resultCriDamageRatio);

            // Act_Value is a percentage: 150 gives a factor of 1.5, so 200 damage becomes 300.
            // Zero leaves the damage unscaled rather than zeroing it.
            if (Act_Value != 0) 
            {
                AttackValue = AttackValue * (Act_Value * 0.01f);
            }

            AttackValue = BattleShiledTypeProcess(AttackValue, objectBattle, objectBattleMonster);

            AttackValue = Resilience(AttackValue, _baseObject.BATTLE, _TargetObject.BATTLE);

            BattleReflectDamage(AttackValue, objectBattle, objectBattleMonster);

            // Sleep is cleared on every hit that gets past the accuracy check, whatever the later
            // effect roll gives.
            objectBattleMonster.SetClearSleepDeBuff(SKILL_SLOT.Max);

            // Stored so Excute can check that the object it later sees is still this target.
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

            // A target holding Spell_4308 is skipped entirely by Excute.
            if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4308))
                return; 

            int tmpKeyValue = _TargetObject.OBJECTKEY.KEY;

            // A changed key or a dead target means the damage step and the guild race points are
            // skipped.
            if (targetKey == tmpKeyValue && _TargetObject.HP > 0)
            {
                base.Excute(input);
                AddPoint_GuildRaceMode();
            }
        }
    }
}
