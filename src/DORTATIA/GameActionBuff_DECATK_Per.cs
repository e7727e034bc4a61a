using UnityEngine;

namespace DORTATIA
{
	/// <summary>
	/// Debuff that lowers the target's attack by Act_Value percent of its current total until
	/// Excute restores it.
	/// </summary>
	public class GameACtionBuff_DECATK_Per : GameActionBuffBase
	{
		public GameACtionBuff_DECATK_Per()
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


			// A failed effect roll returns Resist before the stat changes, leaving nothing to
			// undo.
			if (GetEffAcc(Rate, myBattle, targetBattle, weaponGroup) == false)
			{
                return BUFF_RETURN.Resist;
			}

			Play_KeepFX();

			ATK_SUM _ATK_SUM = targetBattle.GetATK_SUM();
			if (_ATK_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}
			
			_ATK_SUM.Calculate();
			// The total is recalculated first, so the percentage is taken from current attack,
			// including earlier reductions.
			float VAL1 = _ATK_SUM.GetValue();

            if (Act_Value != 0)
            {
                AttackValue = VAL1 * (Act_Value * 0.01f);
            }

		    // The amount is kept in AttackValue so that Excute removes the same reduction.
		    // A repeat only refreshes the running debuff, which keeps its own cut: this one is made
		    // only when it runs itself, so that its end puts it back.
		    BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_1401, inputTarget, targetBattle);
		    if (result == BUFF_RETURN.Success)
		        _ATK_SUM.AddReduceValue(AttackValue);
		    return result;
		}

        /// <summary>
        /// Undo step: takes the stored reduction back out of the attack total, then ends the
        /// effect.
        /// </summary>
        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle targetBattle = _TargetObject.BATTLE;

                if (targetBattle != null)
                {
                    ATK_SUM _ATK_SUM = targetBattle.GetATK_SUM();

                    if (_ATK_SUM != null)
                    {
                        _ATK_SUM.DelReduceValue(AttackValue);
                    }
                }
            }

            Play_EndFX();
        }
	}
}
