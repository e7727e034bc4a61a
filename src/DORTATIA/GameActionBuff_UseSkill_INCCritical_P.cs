/*
 * Raises the target's critical total by a percentage of its current value. Init recalculates both
 * sides' stats, recomputes the total and adds Act_Value percent of it to the increase value.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_UseSkill_INCCritical_P : GameActionBuffBase
	{
		public GameActionBuff_UseSkill_INCCritical_P()
		{ }
		
		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;

		  Play_StartFX();
		  Play_KeepFX();
			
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
			
			CRI_SUM criSum = objectBattleMonster.GetCRI_SUM();
			if (criSum == null)
			{
				return BUFF_RETURN.Fail;
			}
			criSum.Calculate();
			float preCalcValue = criSum.GetValue();
			if( Act_Value != 0 )
			{
				// For example, a total of 20 with Act_Value 50 adds 20 * 0.5 = 10; with Act_Value
				// 0, AttackValue keeps whatever it held before.
				AttackValue = preCalcValue * (Act_Value * 0.01f);
			}
			criSum.AddincreaseValue(AttackValue);
			
			return BUFF_RETURN.Success;
		}
		
		public override void Excute(GameObject input)
		{
			Play_EndFX();
		}
		
	}
	
}
