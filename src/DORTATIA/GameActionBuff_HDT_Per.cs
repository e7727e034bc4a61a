/*
 * Holds a heal on the target that lands once, in Excute. Init sets AttackValue from the caster's
 * GetDamage, scaled by Act_Value percent and passed through HealResilience. ReInit only refreshes
 * stats and reruns OverlapTest, keeping the value already stored. Each frame, Run checks the
 * target's HP percent against Spell_Value. While it is below, Run recomputes AttackValue and sets
 * delayTime to 0 before base.Run.
 */
using UnityEngine;


namespace DORTATIA
{
    //利用全体的恢复属性比参照恢复	
    public class GameActionBuff_HDT_Per : GameActionBuffBase
    {
        //-------------------------------------------------
        public GameActionBuff_HDT_Per()
        {

        }
        //-------------------------------------------------
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null) return BUFF_RETURN.Fail;

            Play_StartFX();

            Play_KeepFX();

            ObjectBattle baseObj = _baseObject.BATTLE;
            if (baseObj == null) return BUFF_RETURN.Fail;

            ObjectBattle target = _TargetObject.BATTLE;
            if (target == null) return BUFF_RETURN.Fail;

            baseObj.ReCalculate();
            target.ReCalculate();

            AttackValue = baseObj.GetDamage(weaponGroup);
            if (Act_Value != 0)
            {
                AttackValue = AttackValue * (Act_Value * 0.01f);
            }
            AttackValue = HealResilience(AttackValue, baseObj, target);

            return OverlapTest(SPELL_TYPE_INDEX.Spell_4201, inputTarget, target);
        }
        /// <summary>
        /// No FX play here, and AttackValue is left as Init set it, so a refresh does not pick up
        /// changed caster stats.
        /// </summary>
        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null) return BUFF_RETURN.Fail;

            ObjectBattle baseObj = _baseObject.BATTLE;
            if (baseObj == null) return BUFF_RETURN.Fail;

            ObjectBattle target = _TargetObject.BATTLE;
            if (target == null) return BUFF_RETURN.Fail;

            baseObj.ReCalculate();
            target.ReCalculate();

            return OverlapTest(SPELL_TYPE_INDEX.Spell_4201, inputTarget,target);
        }

        public override bool Run(GameObject inputObject, float deltaTime)
        {
            if (GetHPLow())
            {
                delayTime = (0.0f);
            }

            if (!base.Run(inputObject, deltaTime)) return false;

            return true;
        }

        private bool GetHPLow()
        {
            if (_TargetObject == null) return false;

            // HP 300 of MAXHP 1000 gives 30, which is below a Spell_Value of 40 and so counts as
            // low.
            float tempC = ((float)_TargetObject.HP) / (float)_TargetObject.MAXHP * 100;

            if (tempC < Spell_Value)
            {
                if (_TargetObject.BATTLE != null)
                {
                    // This recompute reads GetDamage from the target's own ObjectBattle. It
                    // repeats on every frame the ratio stays low, so Excute heals with the value
                    // from the last such frame.
                    AttackValue = _TargetObject.BATTLE.GetDamage(weaponGroup);
                    if (Act_Value != 0)
                    {
                        AttackValue = AttackValue * (Act_Value * 0.01f);
                    }
                    AttackValue = HealResilience(AttackValue, _baseObject.BATTLE, _TargetObject.BATTLE);
                }

                return true;
            }

            return false;
        }
        // 真实血量
        public override void Excute(GameObject inputObject)
        {
            // The end effect plays before the null check, so it shows even when there is no target
            // to heal.
            Play_EndFX();
            if (_TargetObject == null) return;
            // The heal is truncated to an int and capped at MAXHP. Under Spell_1501 the heal is 1
            // instead.
            int healValue = (int)AttackValue;
            if (healValue > _TargetObject.MAXHP)
            {
                healValue = _TargetObject.MAXHP;
            }
            if (_TargetObject.BATTLE != null)
            {
                if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_1501))
                {
                    _TargetObject.SetHeal(1,false);
                    return;
                }
                _TargetObject.SetHeal(healValue, false);
            }
            else
            {
                _TargetObject.SetHeal(healValue, false);
            }
        }
    }
}
