/*
 * Applies a flat change to the target's INCDEF_Ratio_PRO_P value while the buff lasts. Init
 * recalculates the source's and the target's battle data, then adds Act_Value. Excute subtracts
 * the same Act_Value and plays the end effect, and Run does nothing and returns true.
 */
using UnityEngine;

namespace DORTATIA
{
    //法術防禦
    public class GameActionBuff_INCDEF_Ratio_PRO_P : GameActionBuffBase
    {
        public GameActionBuff_INCDEF_Ratio_PRO_P( )
        {
        }

        /// <summary>
        /// Both effects play before the battle objects are checked, so a Fail return still leaves
        /// them played. The source is recalculated but not otherwise used.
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

            // The same non-zero test guards the subtraction in Excute. Act_Value must not change
            // between the two calls, or the field drifts: adding 4 and later subtracting 6 leaves
            // it 2 lower than before.
            if ( Act_Value != 0.0f )
            {
                battle.INCDEF_Ratio_PRO_P += Act_Value;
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
                        battle.INCDEF_Ratio_PRO_P -= Act_Value;
                    }
                }
            }

            Play_EndFX( );
        }
    }
}
