/*
 * Critical buff that raises the target's CRI_SUM by Act_Value percent of its current critical
 * value, gated by OverlapTest on Spell_4405. Init stores the amount in the inherited AttackValue
 * and adds it on Success. ReInit adds that stored amount again on Success. Excute and FinalSteal
 * each subtract AttackValue from the target's CRI_SUM, so the removal matches what Init derived.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_INCCritical_Per : GameActionBuffBase
    {
        public GameActionBuff_INCCritical_Per()
        { }


        //최초 사용시 인잇을 불릴 것임 
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
                return BUFF_RETURN.Fail;

            //버프 같은게 팟팟 나오는 류의 것들이 필요할 것임 아래는 예시임 다른 버프에서는 지워도됨
            //==========
            Play_StartFX();
            // The effects play before the caster check, so a caster without BATTLE still shows
            // them even though Init then returns Fail.
            Play_KeepFX();

            ObjectBattle Base_ob = _baseObject.BATTLE;
            if (Base_ob == null)
                return BUFF_RETURN.Fail;

            // The caster is recalculated before the target, though only the target's CRI_SUM is
            // read.
            Base_ob.ReCalculate();

            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob.ReCalculate();
            CRI_SUM acc = ob.GetCRI_SUM();
            if (acc == null)
                return BUFF_RETURN.Fail;

            acc.Calculate();
            float accvalue = acc.GetValue();
            if (Act_Value != 0)
            {
                // Critical 40 with Act_Value 25 stores 40 * 0.25 = 10. At Act_Value 0, AttackValue
                // is not reassigned, and its previous value is what gets added.
                AttackValue = accvalue * (Act_Value * 0.01f);
            }
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4405, inputTarget, ob);
            if (result == BUFF_RETURN.Success)
                acc.AddincreaseValue(AttackValue);
            return result;

        }

        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
                return BUFF_RETURN.Fail;

            ObjectBattle Base_ob = _baseObject.BATTLE;
            if (Base_ob == null)
                return BUFF_RETURN.Fail;

            Base_ob.ReCalculate();

            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob.ReCalculate();
            CRI_SUM acc = ob.GetCRI_SUM();
            if (acc == null)
                return BUFF_RETURN.Fail;

            acc.Calculate();
            float accvalue = acc.GetValue();


            // Success adds the AttackValue stored by Init, not a share of the value just read, so
            // a bonus of 10 stays 10 after the stat changes.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4405, inputTarget, ob);
            if (result == BUFF_RETURN.Success)
                acc.AddincreaseValue(AttackValue);
            return result;

        }

        /// <summary>
        /// Removes the bonus like Excute but without the end effect; a null target, BATTLE or
        /// CRI_SUM skips the removal.
        /// </summary>
        public override void FinalSteal()
        {
            if (_TargetObject != null)
            {
                ObjectBattle ob_critical = _TargetObject.BATTLE;
                if (ob_critical != null)
                {
                    CRI_SUM crital = ob_critical.GetCRI_SUM();
                    if (crital != null)
                    {
                        crital.DelincreaseValue(AttackValue);

                    }
                }
            }

        }



        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle ob_critical = _TargetObject.BATTLE;
                if (ob_critical != null)
                {
                    CRI_SUM crital = ob_critical.GetCRI_SUM();
                    if (crital != null)
                    {
                        crital.DelincreaseValue(AttackValue);

                    }
                }
            }

            Play_EndFX();
        }

    }
}
