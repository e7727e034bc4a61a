/*
 * Lowers a target's EFF_RES_SUM by Act_Value percent of its current value while the debuff lasts.
 * Init returns Immune for a target with Spell_4307, Resist when GetEffAcc fails and Fail for a
 * missing component. The reduction is added only when OverlapTest for Spell_1412 returns Success,
 * and Excute takes back the same AttackValue before the end FX.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_DECEFFRES_Per : GameActionBuffBase
	{
		public GameActionBuff_DECEFFRES_Per()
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

			// The local _EFF_ACC_SUM holds the target's EFF_RES_SUM, both here and in Excute.
			EFF_RES_SUM _EFF_ACC_SUM = targetBattle.GetEFF_RES_SUM();
			if (_EFF_ACC_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}
			
			_EFF_ACC_SUM.Calculate();
			float VAL1 = _EFF_ACC_SUM.GetValue();

			// A resistance of 80 with Act_Value 20 stores 16. With Act_Value 0 nothing is
			// computed, and the prior AttackValue is used.
			if (Act_Value != 0)
			{
                AttackValue = VAL1 * (Act_Value * 0.01f);
			}

			// The stored amount is what Excute subtracts back when the debuff ends.
			// A repeat only refreshes the running debuff, which keeps its own cut: this one is made
			// only when it runs itself, so that its end puts it back.
			BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_1412, inputTarget, targetBattle);
			if (result == BUFF_RETURN.Success)
				_EFF_ACC_SUM.AddReduceValue(AttackValue);
			return result;
		}

        public override void Excute(GameObject input)
        {
            // Removal is skipped if the target or its components are gone, but the end FX plays
            // regardless.
            if (_TargetObject != null)
            {
                ObjectBattle targetBattle = _TargetObject.BATTLE;

                if (targetBattle != null)
                {
                    EFF_RES_SUM _EFF_ACC_SUM = targetBattle.GetEFF_RES_SUM();

                    if (_EFF_ACC_SUM != null)
                    {
                        _EFF_ACC_SUM.DelReduceValue(AttackValue);
                    }
                }
            }

            Play_EndFX();
        }
	}
}
