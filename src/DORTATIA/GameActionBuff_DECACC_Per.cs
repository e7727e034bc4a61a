using UnityEngine;

namespace DORTATIA
{
	/// <summary>
	/// Debuff that lowers the target's accuracy by Act_Value percent of its current total until
	/// Excute restores it.
	/// </summary>
	public class GameActionBuff_DECACC_Per : GameActionBuffBase
	{
		public GameActionBuff_DECACC_Per()
		{
			
		}
		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;

			if( _TargetObject == null)
			{
                return BUFF_RETURN.Fail;
			}

			Play_StartFX();

            // The immunity check reads _TargetObject.BATTLE before it is null-checked below.
            if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4307)) return BUFF_RETURN.Immune;

            ObjectBattle myBattle = _baseObject.BATTLE;
			if(myBattle == null)
			{
                return BUFF_RETURN.Fail;
			}

			ObjectBattle targetBattle = inputTarget.BATTLE;
			if (targetBattle == null)
			{
                return BUFF_RETURN.Fail;
			}

			myBattle.ReCalculate();
			targetBattle.ReCalculate();


			// A failed effect roll returns Resist before any stat is touched, so Excute has
			// nothing to undo.
			if (GetEffAcc(Rate, myBattle, targetBattle, weaponGroup) == false)
			{
                return BUFF_RETURN.Resist;
			}
			
			Play_KeepFX();

			ACC_SUM _ACC_SUM = targetBattle.GetACC_SUM();
			if (_ACC_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}
			
			_ACC_SUM.Calculate();
			float VAL1 = _ACC_SUM.GetValue();

            if (Act_Value != 0)
            {
                AttackValue = VAL1 * (Act_Value * 0.01f);
            }

			// AttackValue keeps the exact amount removed so that Excute can add back the same
			// value.
			// A repeat only refreshes the running debuff, which keeps its own cut: this one is made
			// only when it runs itself, so that its end puts it back.
			BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_1403, inputTarget, targetBattle);
			if (result == BUFF_RETURN.Success)
				_ACC_SUM.AddReduceValue(AttackValue);
			return result;
		}

        /// <summary>
        /// Undo step: removes the stored reduction, then plays the end effect even if the target is
        /// gone.
        /// </summary>
        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle targetBattle = _TargetObject.BATTLE;

                if (targetBattle != null)
                {
                    ACC_SUM _ACC_SUM = targetBattle.GetACC_SUM();

                    if (_ACC_SUM != null)
                    {
                        _ACC_SUM.DelReduceValue(AttackValue);
                    }
                }
            }

            Play_EndFX();
        }
	}
}
