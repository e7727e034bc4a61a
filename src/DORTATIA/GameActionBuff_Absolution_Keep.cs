/*
 * Plays the start and keep effects on a target that has battle data, then leaves the Spell_4301
 * overlap decision to the inherited OverlapTest. Excute plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_Absolution_Keep : GameActionBuffBase
	{
		public override BUFF_RETURN Init (BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;

			if (_TargetObject == null) {
				return BUFF_RETURN.Fail;
			}

			ObjectBattle ObjectBattlePlayer = inputTarget.BATTLE;
			if (ObjectBattlePlayer == null) {
				return BUFF_RETURN.Fail;
			}
			Play_StartFX ();
			Play_KeepFX ();
			return OverlapTest (SPELL_TYPE_INDEX.Spell_4301,inputTarget,ObjectBattlePlayer);
		}
			

		public override void Excute (GameObject input)
		{
			Play_EndFX ();

		}
	}
}
