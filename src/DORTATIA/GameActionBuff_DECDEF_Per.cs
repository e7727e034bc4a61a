using UnityEngine;

namespace DORTATIA
{
	/// <summary>
	/// Debuff that lowers the target's defense by Act_Value percent of its current total until
	/// Excute restores it.
	/// </summary>
	public class GameActionBuff_DECDEF_Per : GameActionBuffBase
	{
		public GameActionBuff_DECDEF_Per()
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
            if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4307)) return BUFF_RETURN.Immune;

            ObjectBattle myBattle = _baseObject.BATTLE;
			if (myBattle == null)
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


			// A failed effect roll returns Resist before the stat changes, leaving nothing to
			// undo.
			if (GetEffAcc(Rate, myBattle, targetBattle, weaponGroup) == false)
			{
                return BUFF_RETURN.Resist;
			}

			Play_KeepFX();

			DEF_SUM _DEF_SUM = targetBattle.GetDEf_SUM();
			if (_DEF_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}
			
			_DEF_SUM.Calculate();
			float VAL1 = _DEF_SUM.GetValue();

            if (Act_Value != 0)
            {
                // Example: defense 200 with Act_Value 20 stores a reduction of 40.
                AttackValue = VAL1 * (Act_Value * 0.01f);
            }

			// Damage skills read GetDEf_SUM, so this reduction affects every later hit until
			// expiry.
			// A repeat only refreshes the running debuff, which keeps its own cut: this one is made
			// only when it runs itself, so that its end puts it back.
			BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_1402, inputTarget, targetBattle);
			if (result == BUFF_RETURN.Success)
				_DEF_SUM.AddReduceValue(AttackValue);
			return result;
		}

        /// <summary>
        /// Undo step: removes the stored defense reduction, then plays the end effect.
        /// </summary>
        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle targetBattle = _TargetObject.BATTLE;

                if (targetBattle != null)
                {
                    DEF_SUM _DEF_SUM = targetBattle.GetDEf_SUM();

                    if (_DEF_SUM != null)
                    {
                        _DEF_SUM.DelReduceValue(AttackValue);
                    }
                }
            }

            Play_EndFX();
        }
	}
}
