/*
 * Raises the target's EFF_ACC_SUM by a percentage of its current total while the buff lasts. Init
 * reads the freshly calculated total and turns Act_Value into a flat bonus kept in AttackValue. It
 * adds that bonus only when OverlapTest for Spell_4413 reports Success. ReInit repeats the checks
 * and re-adds the stored AttackValue without recomputing it. FinalSteal and Excute both remove
 * AttackValue from the same sum, and Excute also plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    //命中增加
    public class GameActionBuff_INCEFFACC_Per : GameActionBuffBase
    {
        public GameActionBuff_INCEFFACC_Per( )
        {
        }

        /// <summary>
        /// Returns Fail when the target, either battle object or the sum is missing. On those paths
        /// nothing is added to the sum.
        /// </summary>
        public override BUFF_RETURN Init( BaseObject inputBaseObject , BaseObject inputTarget )
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if ( _TargetObject == null )
            {
                return BUFF_RETURN.Fail;
            }

            Play_StartFX( );
            Play_KeepFX( );
            ObjectBattle baseBattle = _baseObject.BATTLE;
            if ( baseBattle == null )
            {
                return BUFF_RETURN.Fail;
            }

            baseBattle.ReCalculate( );

            ObjectBattle battle = _TargetObject.BATTLE;
            if ( battle == null )
            {
                return BUFF_RETURN.Fail;
            }

            // The target is recalculated before its sum is fetched, so the total read below comes
            // after its stats are refreshed.
            battle.ReCalculate( );

            EFF_ACC_SUM eff_acc_Sum = battle.GetEFF_ACC_SUM( );
            if ( eff_acc_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            // Calculate runs before GetValue, so the percentage is taken from a newly computed
            // total.
            eff_acc_Sum.Calculate( );
            float currValue = eff_acc_Sum.GetValue( );
            // Act_Value is a percentage of the current total. With a total of 80 and Act_Value 25,
            // AttackValue = 80 * (25 * 0.01) = 20. When Act_Value is 0, AttackValue keeps whatever
            // it held before.
            if ( Act_Value != 0 )
            {
                AttackValue = currValue *  ( Act_Value * 0.01f );
            }
            // The bonus is stored separately so DelincreaseValue can take back the same amount.
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4413 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                eff_acc_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Unlike Init, ReInit plays no start or keep effect and does not recompute AttackValue.
        /// The bonus it adds is the one this instance stored during Init.
        /// </summary>
        public override BUFF_RETURN ReInit( BaseObject inputBaseObject , BaseObject inputTarget )
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if ( _TargetObject == null )
            {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle baseBattle = _baseObject.BATTLE;
            if ( baseBattle == null )
            {
                return BUFF_RETURN.Fail;
            }

            baseBattle.ReCalculate( );

            ObjectBattle battle = _TargetObject.BATTLE;
            if ( battle == null )
            {
                return BUFF_RETURN.Fail;
            }

            battle.ReCalculate( );

            EFF_ACC_SUM eff_acc_Sum = battle.GetEFF_ACC_SUM( );
            if ( eff_acc_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            eff_acc_Sum.Calculate( );
            float currValue = eff_acc_Sum.GetValue( );
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4413 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                eff_acc_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Removes the stored AttackValue from the target's sum and plays no effect. It does
        /// nothing when the target, its battle object or the sum is gone.
        /// </summary>
        public override void FinalSteal( )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    EFF_ACC_SUM eff_acc_Sum = battle.GetEFF_ACC_SUM( );
                    if ( eff_acc_Sum != null )
                    {
                        eff_acc_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }
        }

        /// <summary>
        /// Takes off the same AttackValue that Init or ReInit added. The end effect plays even when
        /// the target or its sum can no longer be found.
        /// </summary>
        public override void Excute( GameObject input )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    EFF_ACC_SUM eff_acc_Sum = battle.GetEFF_ACC_SUM( );
                    if ( eff_acc_Sum != null )
                    {
                        eff_acc_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }

            Play_EndFX( );
        }
    }
}
