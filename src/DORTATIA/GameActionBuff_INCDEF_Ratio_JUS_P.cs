/*
 * Applies a flat change to the target's INCDEF_Ratio_JUS_P value for the buff's lifetime. Init
 * refreshes the source's and the target's battle data and adds Act_Value. Excute later subtracts
 * that same Act_Value and plays the end effect, while Run does nothing and returns true.
 */
using UnityEngine;

namespace DORTATIA
{
    //物理防禦
    public class GameActionBuff_INCDEF_Ratio_JUS_P : GameActionBuffBase
    {
        public GameActionBuff_INCDEF_Ratio_JUS_P( )
        {
        }

        /// <summary>
        /// The start and keep effects play before any check, so they still play when Init returns
        /// Fail. The source's battle data is only recalculated here and is not read further.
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

            // Zero is skipped in both Init and Excute, so adding and subtracting stay paired.
            // Act_Value has to hold the same number until Excute. For example, adding 5 here and
            // subtracting 3 there would leave 2 on the field.
            if ( Act_Value != 0.0f )
            {
                battle.INCDEF_Ratio_JUS_P += Act_Value;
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
                        battle.INCDEF_Ratio_JUS_P -= Act_Value;
                    }
                }
            }

            Play_EndFX( );
        }
    }
}
