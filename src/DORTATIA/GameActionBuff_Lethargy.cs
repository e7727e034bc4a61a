/*
 * Applies the Spell_1306 debuff, which adds Act_Value to the target's skill time through
 * Insert_AddTime_To_SkillInfo; Excute later calls Release_AddTime_InSkillInfo on the target. Init
 * first refreshes the spell effect if the debuff already exists. It then stops on immunity buffs
 * 4306 or 4314, a percent roll against passive 11106, or a failed effect-accuracy roll. An
 * existing debuff only has its timer reset to TotalTime and returns Already, so the time is never
 * added twice.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_Lethargy : GameActionBuffBase
	{
		private GameObject _baseGameObject = null;
		private BaseObject _baseObject = null;
		
		public GameActionBuff_Lethargy()
		{ }
		float[] _coolTimeBackUp = new float[6];
		
		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_baseGameObject = inputBaseObject.gameObject;
			_TargetObject = inputTarget;
			if (_TargetObject == null)
			{
				return BUFF_RETURN.Fail;
			}			
			if (_baseObject.BATTLE == null)
			{
				return BUFF_RETURN.Fail;
			}
			if (inputTarget.BATTLE == null)
			{
				return BUFF_RETURN.Fail;
			}
			
			_baseObject.BATTLE.ReCalculate();
			inputTarget.BATTLE.ReCalculate();			
		
			IGameAction tmpOverlap = inputTarget.BATTLE.GetBuff(SPELL_TYPE_INDEX.Spell_1306);
			if (tmpOverlap == null)
			{			
				Play_StartFX();
			}
			else
			{
				Update_SpellFX();
			}
			
			// 면역체크
			if(_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4306))
			{
				return BUFF_RETURN.Immune;
			}
			
			if(_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4314))
			{
				return BUFF_RETURN.Immune;
			}
			
			GameActionBuffBase tmpPassive = (GameActionBuffBase)_TargetObject.BATTLE.GetPassive(SPELL_TYPE_INDEX.Spell_11106);
			if(tmpPassive != null)
			{
				// Integer Random.Range excludes the maximum, so the roll is 1 to 100; a passive
				// Act_Value of 30 blocks the debuff on rolls 1 to 30, a 30% chance.
				float tmpIssueResult = UnityEngine.Random.Range(1, 101);
				if (tmpPassive.Act_Value >= tmpIssueResult)
				{
					return BUFF_RETURN.Immune;
				}
			}
			
			// 명중체크
			if (!GetEffAcc(this.Rate, _baseObject.BATTLE, inputTarget.BATTLE, weaponGroup))
			{
				return BUFF_RETURN.Resist;
			}

			Play_KeepFX();
			
			if (tmpOverlap != null)
			{
				tmpOverlap.delayTime = TotalTime;
				return BUFF_RETURN.Already;	
			}
			else
			{
				_TargetObject.Insert_AddTime_To_SkillInfo(SPELL_TYPE_INDEX.Spell_1306, Act_Value, true);//쿨타임 증가
			}
			return BUFF_RETURN.Success;
		}
		
		private void Awake()
		{
		}
		
		public override void Final()
		{
		}		
		
		public override void Excute(GameObject input) 
		{
			if ( input == null )
			{
				return;
			}

			Play_EndFX();
			
			// 버프가 끝났을때 처리
			if (_TargetObject != null)
			{
				_TargetObject.Release_AddTime_InSkillInfo();
			}
			
			return;
		}
		
	}

}
