/*
 * Removes buffs from a target once the effect-accuracy roll passes. The truncated Act_Value is
 * passed as the count together with spellName. A Resist result leaves the target untouched. The
 * Play_StartFX coroutine loads the start effect, keeps it attached to the target node while the
 * buff has a duration, and then starts the spell on the target. Before starting the spell, it
 * confirms that the object still has the key it had before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_ClearBUF : GameActionBuffBase
	{
		public override BUFF_RETURN Init (BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;

			if (_TargetObject == null) {
				return BUFF_RETURN.Fail;
			}

			Play_StartFX ();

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
			if (!GetEffAcc(Rate, ObjectBattleMonster, ObjectBattlePlayer, weaponGroup)) {
				return BUFF_RETURN.Resist;
			}
			Play_KeepFX ();
			// The cast to int drops any fraction, so an Act_Value of 2.9 gives a count of 2.
			ObjectBattlePlayer.SetClearBuff ((int)Act_Value,spellName);
			return BUFF_RETURN.Success;
		}

		public override IEnumerator Play_StartFX ()
		{
			if (_TargetObject == null) {
				yield break;
			}
			// The key is read before the asynchronous load so that the check after the load can
			// detect a target object whose key changed meanwhile.
			int TargetKey = _TargetObject.OBJECTKEY.KEY;

			GameObjectManager Manager = MonoSingleton<GameObjectManager,DontDestroyable>.inst;
			Transform trans = GameUtil.GetNodeTransform (_TargetObject.gameObject, ResourcePosition_StartFX);
			GameObjectEffectPoolData effectObject = null;
			yield return Manager.StartCoroutine (Manager.ShowLoadEffectPoolData ((GameObjectEffectPoolData returnGamebject) => {
				effectObject = returnGamebject;
				return;
			}, StartFX, trans,trans.rotation));
			if (effectObject != null) {
				// An effect with no remaining duration is released at once rather than parented to
				// the target.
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
			// A non-beneficial spell on an all-debuff-immune target still starts, but with zero
			// duration.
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
