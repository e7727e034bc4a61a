/*
 * Heals over time. Init stores a per-tick heal in AttackValue from the caster's GetDamage, scaled
 * by Act_Value percent and passed through HealResilience. Run applies it each time the gathered
 * frame time passes tickTime. ReInit repeats Init in full, FX included, so a refresh recomputes
 * the heal from current stats. Excute only plays the end effect and adds no final heal.
 */
using UnityEngine;


namespace DORTATIA
{
    //利用全体的恢复属性比参照恢复	
    public class GameActionBuff_HOT_Per : GameActionBuffBase
    {
        private float tempTickTime = 0.0f;
        //-------------------------------------------------
        public GameActionBuff_HOT_Per()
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

            return OverlapTest(SPELL_TYPE_INDEX.Spell_4101, inputTarget, target);
        }
        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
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

            return OverlapTest(SPELL_TYPE_INDEX.Spell_4101, inputTarget, target);
        }
        public override bool Run(GameObject inputObject, float deltaTime)
        {
            tempTickTime += deltaTime;

            // The strict comparison and the reset to 0 drop the overshoot: tickTime 2.0 with
            // 0.75-second frames fires on the third frame at 2.25 and loses the 0.25.
            if (tempTickTime > tickTime)
            {
                tempTickTime = 0.0f;

                // The heal goes to the BaseObject on the GameObject passed to Run, not to
                // _TargetObject. Without that component the tick passes with no heal.
                BaseObject inputObjectBase = inputObject.GetComponent<BaseObject>();

                if (inputObjectBase != null)
                {
                    // The heal is truncated and capped at that object's MAXHP: 180.9 heals 180.
                    int healValue = (int)AttackValue;
                    if (healValue > inputObjectBase.MAXHP)
                    {
                        healValue = inputObjectBase.MAXHP;
                    }
                    if (inputObjectBase.BATTLE != null)
                    {
                        // Under Spell_1501 the tick heals 1 and returns true at once, so base.Run
                        // is skipped for this frame.
                        if (inputObjectBase.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_1501))
                        {
                            inputObjectBase.SetHeal(1f, false);
                            return true;
                        }
                        inputObjectBase.SetHeal((int)healValue, false);
                    }
                    else
                    {
                        inputObjectBase.SetHeal((int)healValue, false);
                    }
                }
            }

            // Outside a tick, or after a normal heal, whatever base.Run returns is passed on as
            // Run's result.
            if (!base.Run(inputObject, deltaTime)) return false;

            return true;
        }
        public override void Excute(GameObject input)
        {
            // A null input skips the end effect.
            if (input == null) return;

            Play_EndFX();
        }
    }
}
