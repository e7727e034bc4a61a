/*
 * Heals the target once, inside Init, by Act_Value percent of its own MAXHP, truncated, capped at
 * MAXHP and passed through HealResilience. Excute only plays the end effect. Under Spell_1501 the
 * heal is 1 and Init returns Fail.
 */
using UnityEngine;

namespace DORTATIA
{
    //属性恢复补正幅度%
    public class GameActionBuff_DH_PerHP : GameActionBuffBase
    {
        public GameActionBuff_DH_PerHP()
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

            float maxHp = inputTarget.MAXHP;

            Play_StartFX();

            Play_KeepFX();

            AttackValue = maxHp * (Act_Value * 0.01f);

            int healValue = (int)AttackValue;
            // The cap only acts once Act_Value passes 100: MAXHP 2000 with Act_Value 150 gives
            // 3000, cut back to 2000, while Act_Value 15 gives 300 and no cap.
            if (healValue > _TargetObject.MAXHP)
            {
                healValue = _TargetObject.MAXHP;
            }

            // 治疗力\治疗抗性	
            AttackValue = HealResilience(healValue, _baseObject.BATTLE, _TargetObject.BATTLE);

            if (target.IsBuff(SPELL_TYPE_INDEX.Spell_1501))
            {
                _TargetObject.SetHeal(1, false);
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
