/*
 * Applies a percentage cut to a target's evasion total for as long as the buff lasts, then gives
 * the cut back when it ends. Init runs the immunity check, the effect-accuracy roll and the
 * overlap test in that order. It adds the reduction to the EVA_SUM only when the overlap test
 * reports Success. Excute later removes the same AttackValue, so that value must not change
 * between the two calls.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameACtionBuff_DECEVA_Per : GameActionBuffBase
    {
        public GameACtionBuff_DECEVA_Per()
        {

        }
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
            {
                return BUFF_RETURN.Fail;
            }
            Play_StartFX();

            // Start FX has already played at this point, so an immune target still shows the
            // opening effect.
            if ( _TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4307))
            {
                return BUFF_RETURN.Immune;
            }

            ObjectBattle myBattle = _baseObject.BATTLE;
            if (myBattle == null) { return BUFF_RETURN.Fail; }

            ObjectBattle TargetBattle = inputTarget.BATTLE;
            if (TargetBattle == null) { return BUFF_RETURN.Fail; }
            // Both sides are recalculated before the accuracy roll so that the roll reads current
            // stats.
            myBattle.ReCalculate();
            TargetBattle.ReCalculate();

            if (!GetEffAcc(Rate, myBattle, TargetBattle, weaponGroup))
                return BUFF_RETURN.Resist;

            // 이제 이팩트를 발생시킨다.
            Play_KeepFX();

            EVA_SUM eva = TargetBattle.GetEVA_SUM();
            if (eva == null) { return BUFF_RETURN.Fail; }

            eva.Calculate();
            float eva_value = eva.GetValue();

            // Act_Value is a percentage of current evasion. With evasion 200 and Act_Value 15,
            // AttackValue becomes 200 × 0.15 = 30. When Act_Value is zero, AttackValue keeps
            // whatever it already held.
            if( Act_Value != 0.0f )
            {
                AttackValue = eva_value * (Act_Value * 0.01f);
            }

            // A repeat only refreshes the running debuff, which keeps its own cut: this one is made
            // only when it runs itself, so that its end puts it back.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_1404, inputTarget, TargetBattle);
            if (result == BUFF_RETURN.Success)
                eva.AddReduceValue(AttackValue);
            return result;
        }


        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle TargetBattle = _TargetObject.BATTLE;
                if (TargetBattle != null)
                {
                    EVA_SUM def = TargetBattle.GetEVA_SUM();
                    if (def != null)
                    {
                        // Subtracts the same AttackValue that Init passed to AddReduceValue,
                        // restoring the evasion total.
                        def.DelReduceValue(AttackValue);
                    }
                }
            }
            Play_EndFX();
        }
    }
}
