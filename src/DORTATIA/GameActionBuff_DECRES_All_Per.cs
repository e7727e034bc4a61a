/*
 * Lowers four resistance totals of a target, BEN, JUS, PRO and WIS, each by Act_Value percent of
 * its own current value, and restores them when the debuff ends. Init fetches and null-checks all
 * four totals before OverlapTest for Spell_1407, so a failure there changes none of them. Only
 * after Success does it compute each amount, store it in its own field and add it as a reduction.
 * Excute removes each stored field from the matching total, so the fields must stay untouched
 * between the two calls.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_DECRES_All_Per : GameActionBuffBase
	{
		/// <summary>
		/// These are the per-resistance amounts added by Init, and Excute subtracts exactly these
		/// values. They start at 0 on a new instance.
		/// </summary>
		private float Jus_res;
		private float Ben_res;
		private float Pro_res;
		private float Wis_res;

		public GameActionBuff_DECRES_All_Per()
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

			BEN_RES_SUM _BEN_RES_SUM = targetBattle.GetBEN_RES_SUM();
			if (_BEN_RES_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}

			JUS_RES_SUM _JUS_RES_SUM = targetBattle.GetJUS_RES_SUM();
			if (_JUS_RES_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}

			PRO_RES_SUM _PRO_RES_SUM = targetBattle.GetPRO_RES_SUM();
			if (_PRO_RES_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}

			WIS_RES_SUM _WIS_RES_SUM = targetBattle.GetWIS_RES_SUM();
			if (_WIS_RES_SUM == null)
			{
                return BUFF_RETURN.Fail;
			}

			// A repeat only refreshes the running debuff, which keeps its own cuts: these are made
			// only when it runs itself, so that its end puts them back.
			BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_1407, inputTarget, targetBattle);
			// The amounts are computed only after OverlapTest succeeds, so a non-Success result
			// leaves all four fields as they were.
			if (result != BUFF_RETURN.Success)
			{
                return result;
			}

			_BEN_RES_SUM.Calculate();
			float VAL1 = _BEN_RES_SUM.GetValue();

			// A BEN total of 50 with Act_Value 10 stores 5. With Act_Value 0 the field keeps its
			// prior value (0 on a fresh instance), and that value is still added.
			if (Act_Value != 0)
			{
                Ben_res = VAL1 * (Act_Value * 0.01f);
			}
			_BEN_RES_SUM.AddReduceValue(Ben_res);

			_JUS_RES_SUM.Calculate();
			float VAL2 = _JUS_RES_SUM.GetValue();
			
			if (Act_Value != 0)
			{
				Jus_res = VAL2 * (Act_Value * 0.01f);
			}
			_JUS_RES_SUM.AddReduceValue(Jus_res);
			
			_PRO_RES_SUM.Calculate();
			float VAL3 = _PRO_RES_SUM.GetValue();
			
			if (Act_Value != 0)
			{
				Pro_res = VAL3 * (Act_Value * 0.01f);
			}
			_PRO_RES_SUM.AddReduceValue(Pro_res);
			
			_WIS_RES_SUM.Calculate();
			float VAL4 = _WIS_RES_SUM.GetValue();
			
			if (Act_Value != 0)
			{
				Wis_res = VAL4 * (Act_Value * 0.01f);
			}
			_WIS_RES_SUM.AddReduceValue(Wis_res);

            return result;
		}

        public override void Excute(GameObject input)
        {
            // Each total is restored independently: a missing one is skipped without affecting the
            // others, and the end FX plays in every case.
            if (_TargetObject != null)
            {
                ObjectBattle targetBattle = _TargetObject.BATTLE;

                if (targetBattle != null)
                {
                    BEN_RES_SUM _BEN_RES_SUM = targetBattle.GetBEN_RES_SUM();
                    if (_BEN_RES_SUM != null)
                    {
                        _BEN_RES_SUM.DelReduceValue(Ben_res);
                    }

                    JUS_RES_SUM _JUS_RES_SUM = targetBattle.GetJUS_RES_SUM();
                    if (_JUS_RES_SUM != null)
                    {
                        _JUS_RES_SUM.DelReduceValue(Jus_res);
                    }

                    PRO_RES_SUM _PRO_RES_SUM = targetBattle.GetPRO_RES_SUM();
                    if (_PRO_RES_SUM != null)
                    {
                        _PRO_RES_SUM.DelReduceValue(Pro_res);
                    }

                    WIS_RES_SUM _WIS_RES_SUM = targetBattle.GetWIS_RES_SUM();
                    if (_WIS_RES_SUM != null)
                    {
                        _WIS_RES_SUM.DelReduceValue(Wis_res);
                    }
                }
            }

            Play_EndFX();
        }
	}
}
