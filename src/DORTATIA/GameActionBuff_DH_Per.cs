/*
 * Heals the target once, inside Init, by a share of the caster's damage: GetDamage times Act_Value
 * percent, truncated to an int, capped at the target's MAXHP, then passed through HealResilience.
 * Excute adds no healing and only plays the end effect. Under Spell_1501 the target gets a heal of
 * 1 and Init reports Fail.
 */
using UnityEngine;

namespace DORTATIA
{
    //属性恢复补正幅度%
    public class GameActionBuff_DH_Per : GameActionBuffBase
    {
        public GameActionBuff_DH_Per()
        {

        }
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (inputTarget == null) return BUFF_RETURN.Fail;

            ObjectBattle baseObj = _baseObject.BATTLE;
            if (baseObj == null) return BUFF_RETURN.Fail;

            ObjectBattle target = _TargetObject.BATTLE;
            if (target == null) return BUFF_RETURN.Fail;

            Play_StartFX();

            Play_KeepFX();

            // The caster's ATK_SUM is collected and recalculated before GetDamage. A null ATK_SUM
            // skips this step, and GetDamage still runs.
            ATK_SUM sum = _baseObject.BATTLE.GetATK_SUM();
            if (sum != null)
            {
                sum.collectValue();
                sum.Calculate();
            }

            // GetDamage 250 with Act_Value 40 gives 250 × 0.4 = 100.
            AttackValue = baseObj.GetDamage(weaponGroup) * (Act_Value *0.01f);

            int healValue = (int)AttackValue;
            if (healValue > _TargetObject.MAXHP)
            {
                healValue = _TargetObject.MAXHP;
            }

            // 治疗力\治疗抗性	
            AttackValue = HealResilience(healValue, baseObj, target);

            if (target.IsBuff(SPELL_TYPE_INDEX.Spell_1501))
            {
                _TargetObject.SetHeal(1,false);
                return BUFF_RETURN.Fail;
            }

            _TargetObject.SetHeal(AttackValue, false);

            return BUFF_RETURN.Success;
        }
        public override void Excute(GameObject input)
        {
            Play_EndFX();
        }
    }
}
