using UnityEngine;

namespace DORTATIA
{
	/// <summary>
	/// Debuff that lowers the target's effect accuracy by Act_Value percent of its current total
	/// until Excute restores it.
	/// </summary>
	public class GameActionBuff_DECEFFACC_Per : GameActionBuffBase
	{
		public GameActionBuff_DECEFFACC_Per()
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

			EFF_ACC_SUM _EFF_ACC_SUM = targetBattle.GetEFF_ACC_SUM();
			if (_EFF_ACC_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}
			
			_EFF_ACC_SUM.Calculate();
			float VAL1 = _EFF_ACC_SUM.GetValue();

			if (Act_Value != 0)
			{
				//데미지 배율이 있다면 적용 시킨다.
                AttackValue = VAL1 * (Act_Value * 0.01f);
			}

			// AttackValue holds the removed amount, not damage, and Excute reverses exactly this
			// value.
			// A repeat only refreshes the running debuff, which keeps its own cut: this one is made
			// only when it runs itself, so that its end puts it back.
			BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_1413, inputTarget, targetBattle);
			if (result == BUFF_RETURN.Success)
				_EFF_ACC_SUM.AddReduceValue(AttackValue);
			return result;
		}

        /// <summary>
        /// Undo step: removes the stored effect-accuracy reduction, then plays the end effect.
        /// </summary>
        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle targetBattle = _TargetObject.BATTLE;

                if (targetBattle != null)
                {
                    EFF_ACC_SUM _EFF_ACC_SUM = targetBattle.GetEFF_ACC_SUM();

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
