/*
 * Lowers a target's BEN_RES_SUM by Act_Value percent of its current value for as long as the
 * debuff runs. Init returns Fail for a missing target or component, Immune for a target with
 * Spell_4307 and Resist when GetEffAcc fails. It adds the reduction only when OverlapTest for
 * Spell_1410 returns Success, and Excute subtracts the same AttackValue and plays the end FX.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_DECRES_BEN_Per : GameActionBuffBase
	{
		public GameActionBuff_DECRES_BEN_Per()
		{
		}

		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;

			if (_TargetObject == null)
			{
                return BUFF_RETURN.Fail;
			}

			Play_StartFX();
            // Start FX has already played by the time immunity or a failed roll ends Init; keep FX
            // waits for the roll to pass.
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


			if (GetEffAcc(Rate, myBattle, targetBattle, weaponGroup) == false)
			{
                return BUFF_RETURN.Resist;
			}

			Play_KeepFX();

			BEN_RES_SUM _BEN_RES_SUM = targetBattle.GetBEN_RES_SUM();
			if (_BEN_RES_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}

			_BEN_RES_SUM.Calculate();
			float VAL1 = _BEN_RES_SUM.GetValue();

            // A BEN total of 60 with Act_Value 30 stores 18. Act_Value 0 leaves the prior
            // AttackValue as the amount that is added and later removed.
            if (Act_Value != 0)
            {
                AttackValue = VAL1 * (Act_Value * 0.01f);
            }

			// The amount is kept in AttackValue for Excute to remove exactly.
			// A repeat only refreshes the running debuff, which keeps its own cut: this one is made
			// only when it runs itself, so that its end puts it back.
			BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_1410, inputTarget, targetBattle);
			if (result == BUFF_RETURN.Success)
				_BEN_RES_SUM.AddReduceValue(AttackValue);
			return result;
		}

        public override void Excute(GameObject input)
        {
            // A missing target or component skips the subtraction, but the end FX still plays.
            if (_TargetObject != null)
            {
                ObjectBattle targetBattle = _TargetObject.BATTLE;

                if (targetBattle != null)
                {
                    BEN_RES_SUM _BEN_RES_SUM = targetBattle.GetBEN_RES_SUM();
                    if (_BEN_RES_SUM != null)
                    {
                        _BEN_RES_SUM.DelReduceValue(AttackValue);
                    }
                }
            }

            Play_EndFX();
        }
	}
}
