/*
 * Raises the target's normal-attack critical total. Init recalculates both sides' stats,
 * recomputes that total and adds Act_Value, unscaled, to its increase value. A missing battle
 * component or critical total returns Fail.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_UseNAttack_INCCritical_P : GameActionBuffBase
	{

		public GameActionBuff_UseNAttack_INCCritical_P()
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
			
			CRI_SUM criSum = objectBattleMonster.GetCRI_SUM_NormalAttack();
			if (criSum == null)
			{
				return BUFF_RETURN.Fail;
			}
			criSum.Calculate();
			float preCalcValue = criSum.GetValue();
			criSum.AddincreaseValue(Act_Value);
			
			return BUFF_RETURN.Success;
		}
		
		public override void Excute(GameObject input)
		{
			Play_EndFX();
		}
	}
	
}
