using UnityEngine;

namespace DORTATIA
{
    /// <summary>
    /// Raises accuracy by a percentage of its current total, and takes the same stored amount back
    /// off on end or steal.
    /// </summary>
    public class GameActionBuff_INCACC_Per : GameActionBuffBase
    {
        public GameActionBuff_INCACC_Per()
        { }

        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;
            if (_TargetObject == null)
                return BUFF_RETURN.Fail;

            //버프 같은게 팟팟 나오는 류의 것들이 필요할 것임 아래는 예시임 다른 버프에서는 지워도됨
            //==========
            Play_StartFX();
            Play_KeepFX();

            // Accuracy is read from the target, the unit that gains the bonus.
            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob.ReCalculate();
            ACC_SUM acc = ob.GetACC_SUM();
            if (acc == null)
                return BUFF_RETURN.Fail;

            acc.Calculate();
            float accvalue = acc.GetValue();
            // Worked example: accuracy 200 with Act_Value 15 gives AttackValue 200 * 0.15 = 30. At
            // zero, AttackValue keeps whatever it held before.
            if (Act_Value != 0)
            {
                AttackValue = accvalue * (Act_Value * 0.01f);
            }
            // AttackValue is kept so that Excute and FinalSteal can remove exactly what was added
            // here.
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4403, inputTarget, ob);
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

            Play_StartFX();
            Play_KeepFX();

            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob.ReCalculate();
            ACC_SUM acc = ob.GetACC_SUM();
            if (acc == null)
                return BUFF_RETURN.Fail;

            acc.Calculate();
            float accvalue = acc.GetValue();

            // A refresh adds the stored AttackValue again without recomputing it, and only when
            // this buff runs itself.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4403, inputTarget, ob);
            if (result == BUFF_RETURN.Success)
                acc.AddincreaseValue(AttackValue);
            return result;

        }

        /// <summary>
        /// Removes the bonus from the target, the same unit it was added to.
        /// </summary>
        public override void FinalSteal()
        {
            if (_TargetObject!=null)
            {
                ObjectBattle acc_ob=_TargetObject.BATTLE;
                if (acc_ob != null)
                {
                    ACC_SUM acc = acc_ob.GetACC_SUM();
                    if (acc != null)
                    {
                        acc.DelincreaseValue(AttackValue);
                    }
                }
            }

        }



        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle acc_ob = _TargetObject.BATTLE;
                if (acc_ob != null)
                {
                    ACC_SUM acc = acc_ob.GetACC_SUM();
                    if (acc != null)
                    {
                        acc.DelincreaseValue(AttackValue);
                    }
                }
            }
            Play_EndFX();
        }
    }
}
