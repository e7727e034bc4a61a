/*
 * Defense buff that raises the target's DEF_SUM by Act_Value percent of its current defense, gated
 * by OverlapTest on Spell_4402. The amount is derived once in Init into the inherited AttackValue.
 * Both Init and ReInit add it only on Success, and Excute and FinalSteal subtract that same amount
 * from the target's DEF_SUM.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_INCDEF_Per : GameActionBuffBase
    {
        public GameActionBuff_INCDEF_Per()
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
            // Start and keep effects come after the target check but before the caster and DEF_SUM
            // checks, so those later failures still follow played effects.
            Play_KeepFX();

            ObjectBattle ob_Base = _baseObject.BATTLE;
            if (ob_Base == null)
                return BUFF_RETURN.Fail;
            ob_Base.ReCalculate();

            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob.ReCalculate();
            DEF_SUM acc = ob.GetDEf_SUM();
            if (acc == null)
                return BUFF_RETURN.Fail;

            acc.Calculate();
            float accvalue = acc.GetValue();
            if (Act_Value != 0)
            {
                // Defense 120 with Act_Value 10 stores 12, raising the sum by 12 on Success. At
                // Act_Value 0, AttackValue keeps its earlier value.
                AttackValue = accvalue * (Act_Value * 0.01f);
            }
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4402, inputTarget, ob);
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

            ObjectBattle ob_Base = _baseObject.BATTLE;
            if (ob_Base == null)
                return BUFF_RETURN.Fail;
            ob_Base.ReCalculate();

            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob.ReCalculate();
            DEF_SUM acc = ob.GetDEf_SUM();
            if (acc == null)
                return BUFF_RETURN.Fail;

            acc.Calculate();
            // Only the stored AttackValue is added on Success: a defense read here as 150 still
            // adds the 12 from Init.
            float accvalue = acc.GetValue();
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4402, inputTarget, ob);
            if (result == BUFF_RETURN.Success)
                acc.AddincreaseValue(AttackValue);
            return result;
        }

        /// <summary>
        /// Mirrors Excute's removal without the end effect. Either method takes off the stored
        /// AttackValue, and a null anywhere along the target chain skips it.
        /// </summary>
        public override void FinalSteal()
        {
            if (_TargetObject != null)
            {
                ObjectBattle ob_dem = _TargetObject.BATTLE;
                if (ob_dem != null)
                {
                    DEF_SUM Def = ob_dem.GetDEf_SUM();
                    if (Def != null)
                    {
                        Def.DelincreaseValue(AttackValue);
                    }
                }
            }
        }

        /// <summary>
        /// The end effect plays whether or not the removal found a target, BATTLE and DEF_SUM.
        /// </summary>
        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle ob_dem = _TargetObject.BATTLE;
                if (ob_dem != null)
                {
                    DEF_SUM Def = ob_dem.GetDEf_SUM();
                    if (Def != null)
                    {
                        Def.DelincreaseValue(AttackValue);
                    }
                }
            }

            Play_EndFX();
        }

    }
}
