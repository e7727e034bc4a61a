/*
 * Raises the target's WIS_RES_SUM by a percentage of its current total while the buff lasts. Init
 * computes a flat AttackValue from Act_Value and adds it only when OverlapTest for Spell_4411
 * succeeds. ReInit repeats the checks and re-adds the stored AttackValue, without effects or
 * recomputation. FinalSteal and Excute each remove AttackValue from the sum, and Excute then plays
 * the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    //慧眼性格抗性
    public class GameActionBuff_INCRES_WIS_Per : GameActionBuffBase
    {
        public GameActionBuff_INCRES_WIS_Per( )
        {
        }

        /// <summary>
        /// Returns Fail with the sum unchanged when the target, either battle object or the sum is
        /// missing. The effects play only once the target is known.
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

            // The target's stats are refreshed first, so the sum read below matches them.
            battle.ReCalculate( );

            WIS_RES_SUM wis_Res_Sum = battle.GetWIS_RES_SUM( );
            if ( wis_Res_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            wis_Res_Sum.Calculate( );
            float currValue = wis_Res_Sum.GetValue( );
            // With a total of 90 and Act_Value 10, AttackValue = 90 * (10 * 0.01) = 9. When
            // Act_Value is 0, AttackValue is not reassigned.
            if ( Act_Value != 0 )
            {
                AttackValue = currValue *  ( Act_Value * 0.01f );
            }
            // Removal later uses this same AttackValue.
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4411 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                wis_Res_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// No start or keep effect is played here. The AttackValue stored by Init is reused rather
        /// than taken again from the current total.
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

            WIS_RES_SUM wis_Res_Sum = battle.GetWIS_RES_SUM( );
            if ( wis_Res_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            wis_Res_Sum.Calculate( );
            float currValue = wis_Res_Sum.GetValue( );
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4411 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                wis_Res_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Takes AttackValue off WIS_RES_SUM with no effect. Each missing target, battle object or
        /// sum turns it into a no-op.
        /// </summary>
        public override void FinalSteal( )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    WIS_RES_SUM wis_Res_Sum = battle.GetWIS_RES_SUM( );
                    if ( wis_Res_Sum != null )
                    {
                        wis_Res_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }
        }

        /// <summary>
        /// Removes the added AttackValue and plays the end effect, which plays even when the target
        /// or its sum is missing.
        /// </summary>
        public override void Excute( GameObject input )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    WIS_RES_SUM wis_Res_Sum = battle.GetWIS_RES_SUM( );
                    if ( wis_Res_Sum != null )
                    {
                        wis_Res_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }

            Play_EndFX( );
        }
    }
}
