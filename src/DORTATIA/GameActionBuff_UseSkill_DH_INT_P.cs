/*
 * Heals over time. Init checks both battle components, recalculates stats and stores Act_Value as
 * AttackValue. Each KeepExcute call then heals the target by that flat amount while the target
 * exists.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_UseSkill_DH_INT_P : GameActionBuffBase
	{

		public GameActionBuff_UseSkill_DH_INT_P()
		{ }
		
		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;
			
			ObjectBattle objectBattlePlayer = _baseObject.BATTLE;
			if (objectBattlePlayer == null)
			{
				return BUFF_RETURN.Fail;
			}
			objectBattlePlayer.ReCalculate();	
						
			ObjectBattle objectBattleMonster = _TargetObject.BATTLE;
			if (objectBattleMonster == null)
			{
				return BUFF_RETURN.Fail;
			}
			objectBattleMonster.ReCalculate();	
			
			AttackValue = Act_Value;
			
			return BUFF_RETURN.Success;
		}
		
		public override void KeepExcute(GameObject input)
		{
			if( _TargetObject == null)
			{
				return;
			}
			
			// The amount is fixed at Init, so stat changes afterwards do not alter it.
			_TargetObject.SetHeal(AttackValue, false);
		}		
		
		public override void Excute(GameObject input)
		{
			Play_EndFX();
		}
	}
	
}
