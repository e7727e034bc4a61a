/*
 * Shield buff that holds a block count. Init and ReInit set PROTECT_COUNT from Act_Value and
 * return the result of OverlapTest for Spell_4302. Run forces the remaining time to zero once the
 * count reaches zero, so the base timer calls Excute and ends the buff on that same call.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_Protection_Keep : GameActionBuffBase
	{
		 public GameActionBuff_Protection_Keep()
		{ }
		
		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;
			if (_TargetObject == null)
			{
				return BUFF_RETURN.Fail;	
			}
			 
			Play_StartFX();
			Play_KeepFX();
			
			ObjectBattle objectBattlePlayer = _baseObject.BATTLE;
			if (objectBattlePlayer == null)
			{
				return BUFF_RETURN.Fail;
			}
			ObjectBattle objectBattleMonster = inputTarget.BATTLE;
			if (objectBattleMonster == null)
			{
				return BUFF_RETURN.Fail;
			}
			
			
			// 방어막중첩
			PROTECT_COUNT = (int)Act_Value;

			return OverlapTest(SPELL_TYPE_INDEX.Spell_4302,  inputTarget, objectBattleMonster);
		}
		
		public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;			
			if (_TargetObject == null)
			{
				return BUFF_RETURN.Fail;
			}
			
			ObjectBattle objectBattlePlayer = _baseObject.BATTLE;
			if (objectBattlePlayer == null)
			{
				return BUFF_RETURN.Fail;
			}
	
			
			// 방어막중첩
			PROTECT_COUNT = (int)Act_Value;

			return OverlapTest(SPELL_TYPE_INDEX.Spell_4302,  inputTarget, objectBattlePlayer);
		}			
		
		public virtual void FinalSteal()
		{
			// Writes the remaining blocks back into Act_Value, so a later Init or ReInit starts
			// from that count rather than the original one.
			Act_Value = PROTECT_COUNT;
		}
		public override bool Run(GameObject inputObject, float deltaTime)
		{	
			if (PROTECT_COUNT <= 0)
			{
				delayTime = 0;
			}			
			if (!base.Run(inputObject, deltaTime))
			{
				return false;
			}			
			return true;
		}

		public override void Excute(GameObject input)
		{
			Play_EndFX();
		}
	}

}
