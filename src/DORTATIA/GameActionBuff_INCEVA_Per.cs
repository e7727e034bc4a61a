/*
 * Raises the target's EVA_SUM by a percentage of its current total while the buff lasts. Init
 * turns Act_Value into a flat AttackValue and adds it only when OverlapTest for Spell_4404
 * succeeds. ReInit checks the same objects and re-adds that stored amount, and plays no effects.
 * FinalSteal and Excute each take AttackValue back off the sum, and Excute also plays the end
 * effect.
 */
using UnityEngine;

namespace DORTATIA
{
    //閃避增加
    public class GameActionBuff_INCEVA_Per : GameActionBuffBase
    {
        public GameActionBuff_INCEVA_Per( )
        {
        }

        /// <summary>
        /// Missing the target, either battle object or the sum returns Fail, and the sum is not
        /// changed on any of those paths.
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

            // The target's stats are recalculated before EVA_SUM is fetched, so the total reflects
            // them.
            battle.ReCalculate( );

            EVA_SUM eva_sum = battle.GetEVA_SUM( );
            if ( eva_sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            eva_sum.Calculate( );
            float currValue = eva_sum.GetValue( );
            // For a total of 40 and Act_Value 50, AttackValue = 40 * (50 * 0.01) = 20. When
            // Act_Value is 0, the previous AttackValue is kept.
            if ( Act_Value != 0 )
            {
                AttackValue = currValue *  ( Act_Value * 0.01f );
            }
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4404 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                eva_sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// No effects play here, and AttackValue is not recomputed. The amount added on success is
        /// the one this instance stored during Init.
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

            EVA_SUM eva_sum = battle.GetEVA_SUM( );
            if ( eva_sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            eva_sum.Calculate( );
            float currValue = eva_sum.GetValue( );
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4404 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                eva_sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Takes the stored AttackValue off EVA_SUM without playing anything. It does nothing when
        /// the target, its battle object or the sum is missing.
        /// </summary>
        public override void FinalSteal( )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    EVA_SUM eva_sum = battle.GetEVA_SUM( );
                    if ( eva_sum != null )
                    {
                        eva_sum.DelincreaseValue( AttackValue );
                    }
                }
            }
        }

        /// <summary>
        /// Removes the same AttackValue and then plays the end effect, which plays even if the sum
        /// could not be reached.
        /// </summary>
        public override void Excute( GameObject input )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    EVA_SUM eva_sum = battle.GetEVA_SUM( );
                    if ( eva_sum != null )
                    {
                        eva_sum.DelincreaseValue( AttackValue );
                    }
                }
            }

            Play_EndFX( );
        }
    }
}
