/*
 * Raises the target's EFF_RES_SUM by a percentage of its current total for the buff's lifetime.
 * Init computes that bonus once into AttackValue and adds it only when OverlapTest for Spell_4412
 * reports Success. ReInit replays the start and keep effects, repeats the checks and re-adds the
 * stored AttackValue without recomputing it. FinalSteal removes AttackValue silently. Excute
 * removes the same amount and then plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    //抗暈增加
    public class GameActionBuff_INCEFFRES_Per : GameActionBuffBase
    {
        public GameActionBuff_INCEFFRES_Per( )
        {
        }

        /// <summary>
        /// Fails without touching the sum when the target, either battle object or the sum is
        /// missing. The effects play only after the target check has passed.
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

            // The target is refreshed before its sum is read, so the percentage comes from its
            // current stats.
            battle.ReCalculate( );

            EFF_RES_SUM eff_res_Sum = battle.GetEFF_RES_SUM( );
            if ( eff_res_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            eff_res_Sum.Calculate( );
            float currValue = eff_res_Sum.GetValue( );
            // Worked example: a total of 60 and Act_Value 10 give AttackValue = 60 * (10 * 0.01) =
            // 6. When Act_Value is 0, AttackValue is left unchanged.
            if ( Act_Value != 0 )
            {
                AttackValue = currValue *  ( Act_Value * 0.01f );
            }
            // This amount must match the DelincreaseValue in FinalSteal and Excute.
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4412 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                eff_res_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Plays the start and keep effects again, unlike the ReInit of the accuracy and evasion
        /// buffs. It keeps the AttackValue from Init rather than computing a new one from the
        /// refreshed total.
        /// </summary>
        public override BUFF_RETURN ReInit( BaseObject inputBaseObject , BaseObject inputTarget )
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

            battle.ReCalculate( );

            EFF_RES_SUM eff_res_Sum = battle.GetEFF_RES_SUM( );
            if ( eff_res_Sum == null )
            {
                return BUFF_RETURN.Fail;
            }

            eff_res_Sum.Calculate( );
            float currValue = eff_res_Sum.GetValue( );
            BUFF_RETURN result = OverlapTest( SPELL_TYPE_INDEX.Spell_4412 , inputTarget , battle );
            if ( result == BUFF_RETURN.Success )
            {
                eff_res_Sum.AddincreaseValue( AttackValue );
            }
            return result;
        }

        /// <summary>
        /// Subtracts the stored bonus from the target's sum without any effect. It is skipped when
        /// the target, its battle object or the sum is missing.
        /// </summary>
        public override void FinalSteal( )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    EFF_RES_SUM eff_res_Sum = battle.GetEFF_RES_SUM( );
                    if ( eff_res_Sum != null )
                    {
                        eff_res_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }
        }

        /// <summary>
        /// Removes the same AttackValue that was added. The end effect is played whether or not the
        /// sum was found.
        /// </summary>
        public override void Excute( GameObject input )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    EFF_RES_SUM eff_res_Sum = battle.GetEFF_RES_SUM( );
                    if ( eff_res_Sum != null )
                    {
                        eff_res_Sum.DelincreaseValue( AttackValue );
                    }
                }
            }

            Play_EndFX( );
        }
    }
}
