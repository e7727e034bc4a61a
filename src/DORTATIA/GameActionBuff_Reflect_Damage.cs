/*
 * Init and ReInit both check that caster and target exist with battle components, then recalculate
 * both sides' battle stats and return Success. ReInit does this without calling the effect
 * coroutines.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_Reflect_Damage : GameActionBuffBase
	{
		public GameActionBuff_Reflect_Damage()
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
			// The caster is recalculated before the target's battle component is checked, so a
			// Fail from the target check still leaves the caster recalculated.
			objectBattlePlayer.ReCalculate();	
			
			ObjectBattle objectBattleMonster = _TargetObject.BATTLE;
			if (objectBattleMonster == null)
			{
				return BUFF_RETURN.Fail;
			}
			objectBattleMonster.ReCalculate();
			return BUFF_RETURN.Success;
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
			
			ObjectBattle objectBattleMonster = _TargetObject.BATTLE;
			if (objectBattleMonster == null)
			{
				return BUFF_RETURN.Fail;
			}
			
			objectBattlePlayer.ReCalculate();
			objectBattleMonster.ReCalculate();
			return BUFF_RETURN.Success;
		}			
		
		public override void Excute(GameObject input)
		{
			Play_EndFX();
		}
		
	}

}
