/*
 * Raises the target's PRO_RES_SUM by a percentage of its current total for the buff's lifetime.
 * Init converts Act_Value into a flat AttackValue and adds it only when OverlapTest for Spell_4409
 * reports Success. ReInit adds that stored value again after the same checks, with no effects and
 * no recomputation. FinalSteal and Excute both subtract AttackValue from the sum, and Excute plays
 * the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    //深謀性格抗性
    public class GameActionBuff_INCRES_PRO_Per : GameActionBuffBase
    {
        public GameActionBuff_INCRES_PRO_Per( )
        {
        }

        /// <summary>
        /// Any missing target, battle object or sum returns Fail before the sum is changed. The
        /// start and keep effects wait until the target is confirmed.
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

            // Recalculating the target first means the PRO_RES_SUM total below reflects its
            // current stats.
            battle.ReCalculate( );

            PRO_RES_SUM pro_Res_Sum = battle.GetPRO_RES_SUM( );
            if ( pro_Res_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            pro_Res_Sum.Calculate( );
            float currValue = pro_Res_Sum.GetValue( );
            // With a total of 30 and Act_Value 30, AttackValue = 30 * (30 * 0.01) = 9. When
            // Act_Value is 0, the earlier AttackValue remains.
            if ( Act_Value != 0 )
            {
                AttackValue = currValue *  ( Act_Value * 0.01f );
            }
            // Removal later uses this same AttackValue.
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4409 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                pro_Res_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Plays no effect and leaves AttackValue as Init set it, so the bonus added on success is
        /// the same as the first one.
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

            PRO_RES_SUM pro_Res_Sum = battle.GetPRO_RES_SUM( );
            if ( pro_Res_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            pro_Res_Sum.Calculate( );
            float currValue = pro_Res_Sum.GetValue( );
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4409 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                pro_Res_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Removes the stored AttackValue from PRO_RES_SUM quietly. It does nothing when the
        /// target, its battle object or the sum is missing.
        /// </summary>
        public override void FinalSteal( )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    PRO_RES_SUM pro_Res_Sum = battle.GetPRO_RES_SUM( );
                    if ( pro_Res_Sum != null )
                    {
                        pro_Res_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }
        }

        /// <summary>
        /// Subtracts the same AttackValue that was added, then plays the end effect even if the sum
        /// was not found.
        /// </summary>
        public override void Excute( GameObject input )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    PRO_RES_SUM pro_Res_Sum = battle.GetPRO_RES_SUM( );
                    if ( pro_Res_Sum != null )
                    {
                        pro_Res_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }

            Play_EndFX( );
        }
    }
}
