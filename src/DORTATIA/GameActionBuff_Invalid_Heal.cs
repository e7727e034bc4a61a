/*
 * Places a buff that changes no stat in this class on the target, provided the source's GetEffAcc
 * roll succeeds. The buff is registered through OverlapTest for Spell_1501, and Excute only plays
 * the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_Invalid_Heal : GameActionBuffBase
	{
		public GameActionBuff_Invalid_Heal()
		{
		}

		public override BUFF_RETURN Init( BaseObject inputBaseObject , BaseObject inputTarget )
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;
			if ( _TargetObject == null )
			{
				return BUFF_RETURN.Fail;
			}

			Play_StartFX( );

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

			// A failed roll returns Resist after the start effect has played. The keep effect and
			// OverlapTest are then skipped.
			if ( !GetEffAcc( Rate , baseBattle , battle , weaponGroup ) )
			{
				return BUFF_RETURN.Resist;
			}

			Play_KeepFX( );
			return OverlapTest( SPELL_TYPE_INDEX.Spell_1501 , inputTarget , battle );
		}

		public override void Excute( GameObject input )
		{
			Play_EndFX( );
		}
	}

}
