/*
 * Removes damage-type debuffs from the target through SetClearDemageDeBuff, with Act_Value
 * truncated to an int as the count. There is no accuracy roll. The start and keep effects play
 * before the battle-data checks. The Play_StartFX coroutine loads the pooled start effect,
 * attaches it for a positive delayTime, and starts the spell on the target. It first confirms that
 * the target's key did not change while loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_ClearDEB_Damage : GameActionBuffBase
	{
		public override BUFF_RETURN Init (BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;

			if (_TargetObject == null) {
				return BUFF_RETURN.Fail;
			}

			Play_StartFX ();

			Play_KeepFX ();
			ObjectBattle ObjectBattleMonster = _baseObject.BATTLE;
			if (ObjectBattleMonster == null) {
                return BUFF_RETURN.Fail;
			}
			ObjectBattle ObjectBattlePlayer = inputTarget.BATTLE;
			if (ObjectBattlePlayer == null) {
                return BUFF_RETURN.Fail;
			}

			ObjectBattleMonster.ReCalculate ();
			ObjectBattlePlayer.ReCalculate ();
			// A fractional Act_Value is truncated, so 3.7 passes 3.
			ObjectBattlePlayer.SetClearDemageDeBuff ((int)Act_Value,spellName);
			return BUFF_RETURN.Success;
		}

		public override IEnumerator Play_StartFX ()
		{
			if (_TargetObject == null) {
				yield break;
			}
			// Captured before the yield so the check after the load can detect a target whose key
			// changed.
			int TargetKey = _TargetObject.OBJECTKEY.KEY;
			GameObjectManager Manager = MonoSingleton<GameObjectManager,DontDestroyable>.inst;
			Transform trans = GameUtil.GetNodeTransform (_TargetObject.gameObject, ResourcePosition_StartFX);
			GameObjectEffectPoolData effectObject = null;
			yield return Manager.StartCoroutine (Manager.ShowLoadEffectPoolData ((GameObjectEffectPoolData returnGamebject) => {
				effectObject = returnGamebject;
				return;
			}, StartFX, trans,trans.rotation));
			if (effectObject != null) {
				// The effect is ended immediately when the buff has no duration. Otherwise it
				// becomes effectStartFX under the target node.
				if (delayTime <= 0) {
					EndEffect (effectObject);
				} else {
					effectStartFX = effectObject;
					effectStartFX._gameObject.transform.parent = trans;
					effectStartFX._gameObject.transform.localPosition.Set (0, 0, 0);
				}
			}
			if (TargetKey != _TargetObject.OBJECTKEY.KEY) {
				yield break;
			}
			// For a spell that is not beneficial, debuff immunity on the target zeroes the
			// duration passed to StartSpell.
			if (SpellEffectType != SPELL_EFFECT_TYPE.Beneficial && _TargetObject.AllDebuffImmune == ALL_DEBUFF_IMMUNE.Immune) {
				delayTime = 0;
			}
			_TargetObject.StartSpell (SPELL_INDEX, delayTime,buffKey);
		}
		public override void Excute (GameObject input)
		{
			Play_EndFX ();
		}
	}
}
