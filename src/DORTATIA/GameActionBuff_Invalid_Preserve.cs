/*
 * Places a buff that changes no stat in this class on the target, provided the source passes
 * GetEffAcc. OverlapTest for Spell_1502 decides the result, and Excute just plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_Invalid_Preserve : GameActionBuffBase
	{
		public GameActionBuff_Invalid_Preserve()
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

			// When the roll fails, Init returns Resist with only the start effect shown. The keep
			// effect plays only on the path that reaches OverlapTest.
			if ( !GetEffAcc( Rate , baseBattle , battle , weaponGroup ) )
			{
				return BUFF_RETURN.Resist;
			}

			Play_KeepFX( );
			return OverlapTest( SPELL_TYPE_INDEX.Spell_1502 , inputTarget , battle );
		}

		public override void Excute( GameObject input )
		{
			Play_EndFX( );
		}
	}

}
