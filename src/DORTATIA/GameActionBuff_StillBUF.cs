/*
 * Steals buffs from the target onto the caster. Init checks the caster's battle and process
 * components and the target's battle component, then rolls effect accuracy. It asks the target's
 * battle component to steal, passing Act_Value as a count. Each returned buff is pointed at the
 * caster, re-initialized with the caster as both source and target, and queued on the caster's
 * process when that succeeds. Play_StartFX, run as a coroutine, attaches the start effect to the
 * target and then starts the spell there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DORTATIA
{
	public class GameActionBuff_StillBUF : GameActionBuffBase
	{
		private GameObject _baseGameObject = null;
		private BaseObject _baseObject = null;
		private List<GameActionBuffBase> _stealBuffs = null;
		
		public GameActionBuff_StillBUF()
		{ }
		
		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;
			_baseGameObject = inputBaseObject.gameObject;
			
			if (_TargetObject == null)
			{
				return BUFF_RETURN.Fail;
			}
			 
			Play_StartFX();
			
			ObjectBattle objectBattlePlayer = _baseObject.BATTLE;
			if (objectBattlePlayer == null)
			{
				return BUFF_RETURN.Fail;
			}
						
			ObjectProcess objectProcessPlayer = _baseObject.PROCESS;
			if (objectProcessPlayer == null)
			{
				return BUFF_RETURN.Fail;
			}
			
			ObjectBattle objectBattleMonster = inputTarget.BATTLE;
			if (objectBattleMonster == null)
			{
				return BUFF_RETURN.Fail;
			}
			
			// 명중체크
			if (!GetEffAcc(Rate, objectBattlePlayer, objectBattleMonster, weaponGroup))
			{
				return BUFF_RETURN.Resist;
			}
			
			Play_KeepFX();
			// 버프스틸
			if (Act_Value > 0)
			{
				// Act_Value is truncated to an int count; at 0 or below the list stays null and
				// the loop does nothing.
				_stealBuffs = objectBattleMonster.SetStealBuff((int)Act_Value);
			}
			
			for (int i = 0 ; _stealBuffs != null && i < _stealBuffs.Count ; ++i )
			{
				_stealBuffs[i]._TargetObject = this._baseObject;
				if (_stealBuffs[i].ReInit(inputBaseObject, inputBaseObject) == BUFF_RETURN.Success)
				{
					objectProcessPlayer.AddImmediateGameAction(_stealBuffs[i], true);
				}
				
				// The steal text shows on the target for every returned buff, including ones whose
				// ReInit did not succeed.
				_TargetObject.playSpellTextUI_ForHarm(_stealBuffs[i].SPELL_INDEX, spellName);
			}
			
			// Cleared so this action holds no references to the stolen buffs after Init.
			_stealBuffs = null;
			
			return BUFF_RETURN.Success;
		}

		
		public override System.Collections.IEnumerator Play_StartFX()
		{
			if (_TargetObject == null)
			{
				yield break;
			}

			// The key is captured before the load wait and compared afterwards, so the spell is
			// not started if the target's key changed in the meantime.
			int TargetKey = _TargetObject.OBJECTKEY.KEY;
			var Manager  = GameObjectManager.inst;
			
			Transform trans = GameUtil.GetNodeTransform(_TargetObject.gameObject, ResourcePosition_StartFX);
			GameObjectEffectPoolData effectObject = null;
			yield return Manager.StartCoroutine(Manager.ShowLoadEffectPoolData((GameObjectEffectPoolData returnGamebject) =>
			{
				effectObject = returnGamebject;
			}, StartFX, trans, trans.rotation));
			if (effectObject != null )
			{
				
				
				// With no time remaining, the effect is released at once instead of being kept on
				// the target.
				if( delayTime <= 0 )
				{
					EndEffect(effectObject);
				}
				else
				{
					effectStartFX = effectObject;
					effectStartFX._gameObject.transform.parent = trans;
					effectStartFX._gameObject.transform.localPosition.Set(0, 0, 0);	
				}
			}			
			
			if( TargetKey != _TargetObject.OBJECTKEY.KEY )
			{
				yield break;
			}
			
			if(SpellEffectType != SPELL_EFFECT_TYPE.Beneficial)
			{
				// Against a target immune to all debuffs, harmful spells start with zero duration.
				if(_TargetObject.AllDebuffImmune == ALL_DEBUFF_IMMUNE.Immune)
				{
					delayTime = 0;
				}
			}
			_TargetObject.StartSpell( SPELL_INDEX, delayTime, buffKey );
		}
		
		private void Awake()
		{
		}
		
		public override void Final()
		{
		}
		
		public override void Excute(GameObject input)
		{
			Play_EndFX();
		}
	}

}
