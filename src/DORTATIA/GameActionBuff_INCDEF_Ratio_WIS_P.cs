/*
 * Raises the target's INCDEF_Ratio_WIS_P value by Act_Value while the buff lasts. Init
 * recalculates the source's and the target's battle data and adds the value. Excute removes the
 * same amount and plays the end effect, and Run does nothing and returns true.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_INCDEF_Ratio_WIS_P : GameActionBuffBase
    {
        public GameActionBuff_INCDEF_Ratio_WIS_P( )
        {
        }

        /// <summary>
        /// The start and keep effects are played first, so they run even when a missing battle
        /// object makes this return Fail. The source's data is only recalculated.
        /// </summary>
        public override BUFF_RETURN Init( BaseObject inputBaseObject , BaseObject inputTarget )
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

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

            // Excute uses the same zero test, so every add has a matching subtract. This holds
            // only if Act_Value is the same at both times. Adding 10 and then subtracting 10
            // restores the field exactly.
            if ( Act_Value != 0.0f )
            {
                battle.INCDEF_Ratio_WIS_P += Act_Value;
            }

            return BUFF_RETURN.Success;
        }

        public override bool Run( GameObject inputObject , float deltaTime )
        {
            return true;
        }

        public override void Excute( GameObject input )
        {
            if ( _TargetObject != null )
            {
                ObjectBattle battle = _TargetObject.BATTLE;
                if ( battle != null )
                {
                    if ( Act_Value != 0.0f )
                    {
                        battle.INCDEF_Ratio_WIS_P -= Act_Value;
                    }
                }
            }
            Play_EndFX( );
        }
    }
}
