/*
 * Holds a heal on the target that lands once, in Excute. Init bases AttackValue on Act_Value
 * percent of the target's MAXHP plus the caster's passive attack value. When either factor is 0 it
 * falls back to the caster's GetDamage, then applies HealResilience. ReInit refreshes stats and
 * reruns OverlapTest without touching the value. While the target's HP percent is below
 * Spell_Value, Run replaces AttackValue and sets delayTime to 0 before base.Run.
 */
using UnityEngine;


namespace DORTATIA
{
    //利用全体的恢复属性比参照恢复	
    public class GameActionBuff_HDT_PerHP : GameActionBuffBase
    {
        //-------------------------------------------------
        public GameActionBuff_HDT_PerHP()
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

            // The target's BaseObject comes from the ObjectBattle's game object, and Init fails
            // without it. Unlike ReInit, Init calls no ReCalculate before reading stats.
            BaseObject _baseObject2 = target.gameObject.GetComponent<BaseObject>();
            if (_baseObject2 == null) return BUFF_RETURN.Fail;

            float maxHP = _baseObject2.MAXHP;

            // MAXHP 4000 with Act_Value 10 gives 400 plus the passive value. A target with MAXHP 0
            // takes the GetDamage path instead.
            if (Act_Value != 0 && maxHP != 0)
            {
                AttackValue = maxHP * (Act_Value * 0.01f);
                AttackValue += baseObj.GetAttackValuePassive(weaponGroup);
            }
            else
            {
                AttackValue = baseObj.GetDamage(weaponGroup);   // 行动力攻击力（武器）
            }

            AttackValue = HealResilience(AttackValue, baseObj, target);

            return OverlapTest(SPELL_TYPE_INDEX.Spell_4202, inputTarget, target);
        }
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

            return OverlapTest(SPELL_TYPE_INDEX.Spell_4202, inputTarget,target);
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

            float tempC = ((float)_TargetObject.HP) / (float)_TargetObject.MAXHP * 100.0f;

            if (tempC < Spell_Value)
            {
                if (_TargetObject.BATTLE != null)
                {
                    // The low-HP value is a flat 20 percent of MAXHP with no HealResilience step:
                    // MAXHP 5000 gives 1000.
                    AttackValue = _TargetObject.MAXHP * 0.2f;
                }

                return true;
            }

            return false;
        }

        // 真实血量
        public override void Excute(GameObject inputObject)
        {
            // A null target returns here before the end effect plays, so no end effect shows.
            if (_TargetObject == null) return;

            Play_EndFX();

            // The heal is truncated to an int and capped at MAXHP: a stored 1250.7 heals 1250.
            // Under Spell_1501 the heal is 1.
            int healValue = (int)AttackValue;
            if (healValue > _TargetObject.MAXHP)
            {
                healValue = _TargetObject.MAXHP;
            }
            if (_TargetObject.BATTLE != null)
            {
                if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_1501))
                {
                    _TargetObject.SetHeal(1, false);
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
