using UnityEngine;

namespace DORTATIA
{
    // 属性-免疫减伤幅度%（法师）
    public class GameActionBuff_DECRES_JUS_Per : GameActionBuffBase
    {
        //-------------------------------------------------
        public GameActionBuff_DECRES_JUS_Per()
        {

        }
        //-------------------------------------------------
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null) return BUFF_RETURN.Fail;

            Play_StartFX();

            // A target under Spell_4307 reports Immune before any stat is read, although the start
            // effect has already played.
            if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4307))
            {
                return BUFF_RETURN.Immune;
            }

            ObjectBattle baseObj = _baseObject.BATTLE;
            if (baseObj == null) return BUFF_RETURN.Fail;

            ObjectBattle target = inputTarget.BATTLE;
            if (target == null) return BUFF_RETURN.Fail;

            // Both sides are recalculated first so that the accuracy roll and the resistance total
            // below use current stats.
            baseObj.ReCalculate();
            target.ReCalculate();

            if (!GetEffAcc(Rate, baseObj, target, weaponGroup))
                return BUFF_RETURN.Resist;

            Play_KeepFX();

            JUS_RES_SUM jus_res_sum = target.GetJUS_RES_SUM();
            if (jus_res_sum == null) return BUFF_RETURN.Fail;
            jus_res_sum.Calculate();

            float inputValue = jus_res_sum.GetValue();

            // When Act_Value is 0, AttackValue keeps its earlier value. For example, a total of
            // 200 with Act_Value 15 gives a cut of 30.
            if (Act_Value != 0)
                AttackValue = inputValue * (Act_Value * 0.01f);

            // Excute removes exactly this stored AttackValue. It must stay unchanged until expiry,
            // or the target's resistance will not return to its earlier total.
            // A repeat only refreshes the running debuff, which keeps its own cut: this one is made
            // only when it runs itself, so that its end puts it back.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_1408, inputTarget, target);
            if (result == BUFF_RETURN.Success)
                jus_res_sum.AddReduceValue(AttackValue);
            return result;
        }
        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle target = _TargetObject.BATTLE;
                if (target != null)
                {
                    JUS_RES_SUM jus_res_sum = target.GetJUS_RES_SUM();
                    if (jus_res_sum != null)
                    {
                        jus_res_sum.DelReduceValue(AttackValue);
                    }
                }
            }

            Play_EndFX();
        }
    }
}
