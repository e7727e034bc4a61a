/*
 * Raises the target's BEN_RES_SUM by a percentage of its current total for the buff's lifetime.
 * Init turns Act_Value into the flat AttackValue and adds it only when OverlapTest for Spell_4410
 * reports Success. ReInit re-adds that stored value after the same checks, without effects or
 * recomputing. FinalSteal and Excute both subtract AttackValue from the sum, and Excute plays the
 * end effect afterwards.
 */
using UnityEngine;

namespace DORTATIA
{
    //善良性格抗性
    public class GameActionBuff_INCRES_BEN_Per : GameActionBuffBase
    {
        public GameActionBuff_INCRES_BEN_Per( )
        {
        }

        /// <summary>
        /// Both battle objects are checked before either is recalculated, so a missing one fails
        /// before any stat refresh. The target's battle data is read through inputTarget, which
        /// here is the same object as _TargetObject.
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

            ObjectBattle battle = inputTarget.BATTLE;
            if ( battle == null )
            {
                return BUFF_RETURN.Fail;
            }

            baseBattle.ReCalculate( );

            battle.ReCalculate( );

            BEN_RES_SUM ben_res_Sum = battle.GetBEN_RES_SUM( );
            if ( ben_res_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            // Calculate runs before GetValue, so the percentage uses a total computed after the
            // recalculation above.
            ben_res_Sum.Calculate( );
            float currValue = ben_res_Sum.GetValue( );
            // With a total of 50 and Act_Value 20, AttackValue = 50 * (20 * 0.01) = 10. An
            // Act_Value of 0 leaves AttackValue as it was.
            if ( Act_Value != 0 )
            {
                AttackValue = currValue *  ( Act_Value * 0.01f );
            }
            // The stored amount must equal what FinalSteal and Excute remove.
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4410 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                ben_res_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Follows the same check order as Init but plays no effect. It reuses AttackValue from
        /// Init instead of deriving a new one from the current total.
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

            ObjectBattle battle = inputTarget.BATTLE;
            if ( battle == null )
            {
                return BUFF_RETURN.Fail;
            }

            baseBattle.ReCalculate( );

            battle.ReCalculate( );

            BEN_RES_SUM ben_res_Sum = battle.GetBEN_RES_SUM( );
            if ( ben_res_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            ben_res_Sum.Calculate( );
            float currValue = ben_res_Sum.GetValue( );
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4410 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                ben_res_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Subtracts the stored amount with no effect. Each missing link (target, battle object or
        /// sum) makes it a no-op.
        /// </summary>
        public override void FinalSteal( )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    BEN_RES_SUM ben_res_Sum = battle.GetBEN_RES_SUM( );
                    if ( ben_res_Sum != null )
                    {
                        ben_res_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }
        }

        /// <summary>
        /// Removes AttackValue to undo the bonus. The end effect still plays when the target or its
        /// sum is missing.
        /// </summary>
        public override void Excute( GameObject input )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    BEN_RES_SUM ben_res_Sum = battle.GetBEN_RES_SUM( );
                    if ( ben_res_Sum != null )
                    {
                        ben_res_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }

            Play_EndFX( );
        }
    }
}
