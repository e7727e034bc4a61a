/*
 * Grants a shield whose hit points are Act_Value percent of the summed attack value of the battle
 * data passed in, which Init and ReInit take from the target. OverlapTest replaces the shield on
 * an existing Spell_4303 buff and resets its timer. OverlapTest2, reached through ReInit, adds to
 * the existing shield instead. The field resultATK carries a shield amount between calls:
 * OverlapTest stores the scaled shield in it, and FinalSteal moves the remaining shield into it.
 * Run ends the buff once the shield is used up.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_ATK_Shield_Keep : GameActionBuffBase
	{
	    /// <summary>
	    /// Holds the scaled shield amount after OverlapTest and the leftover shield after
	    /// FinalSteal. OverlapTest2 adds this amount to an existing shield.
	    /// </summary>
	    private float resultATK;
		public override BUFF_RETURN Init (BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;

			if (_TargetObject == null) {
				return BUFF_RETURN.Fail;
			}

			Play_StartFX ();

			ObjectBattle ObjectBattleMonster = _baseObject.BATTLE;
			if (ObjectBattleMonster == null) {
				return BUFF_RETURN.Fail;
			}

			ObjectBattle ObjectBattleMine = inputTarget.BATTLE;
			if (ObjectBattleMine == null) {
                return BUFF_RETURN.Fail;
			}
			return OverlapTest (SPELL_TYPE_INDEX.Spell_4303,inputTarget,ObjectBattleMine);
		}

	    public override BUFF_RETURN OverlapTest(SPELL_TYPE_INDEX inputSpellTypeINdex,BaseObject inputTarget,ObjectBattle objectBattleMonster)
	    {
	        GameActionBuffBase  passivebuff=(GameActionBuffBase)objectBattleMonster.GetBuff(SPELL_TYPE_INDEX.Spell_4303);
	        if(passivebuff!=null)
	        {
	            passivebuff.delayTime=TotalTime;
	            ATK_SUM Value=objectBattleMonster.GetATK_SUM();
	            // collectValue runs before Calculate, in the same order as on the new-shield path,
	            // before GetValue reads the total.
	            Value.collectValue();
                Value.Calculate();
	            resultATK = Value.GetValue();
                // With a total attack of 200 and Act_Value 50, the shield is 200 × 0.5 = 100. The
                // chained assignment also leaves resultATK at 100, not at the raw 200.
                resultATK = passivebuff.SHIELD_HP = resultATK * (Act_Value * 0.01f);
	            inputTarget.StartSpell(SPELL_INDEX, passivebuff.delayTime, passivebuff.buffKey);
	            return BUFF_RETURN.Already;
	        }
	        Play_KeepFX();
	        ATK_SUM inValue=objectBattleMonster.GetATK_SUM();
            inValue.collectValue();
            inValue.Calculate();
            resultATK = inValue.GetValue();
	        // On this path resultATK keeps the unscaled attack, and only SHIELD_HP holds the
	        // percentage.
	        SHIELD_HP =  resultATK * (Act_Value * 0.01f); 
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

            ObjectBattle ObjectBattleMonster = _baseObject.BATTLE;
            if (ObjectBattleMonster == null)
            {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle ObjectBattleMine = inputTarget.BATTLE;
            if (ObjectBattleMine == null)
            {
                return BUFF_RETURN.Fail;
            }
            return OverlapTest2(SPELL_TYPE_INDEX.Spell_4303, inputTarget, ObjectBattleMine);
        }
        /// <summary>
        /// Unlike OverlapTest, this neither resets the timer nor restarts the spell on an existing
        /// buff. It only tops up the shield.
        /// </summary>
        public  BUFF_RETURN OverlapTest2(SPELL_TYPE_INDEX inputSpellTypeINdex, BaseObject inputTarget, ObjectBattle objectBattleMonster)
        {
            GameActionBuffBase passivebuff = (GameActionBuffBase)objectBattleMonster.GetBuff(SPELL_TYPE_INDEX.Spell_4303);
            if (passivebuff != null)
            {
                // With an existing shield of 100 and resultATK at 40, the shield becomes 140. If
                // resultATK was never set, it adds 0.
                passivebuff.SHIELD_HP =resultATK +  passivebuff.SHIELD_HP;
                return BUFF_RETURN.Already;
            }
           
            ATK_SUM inValue = objectBattleMonster.GetATK_SUM();
            inValue.collectValue();
            inValue.Calculate();
            // On this path a new shield gets the Act_Value percentage of the attack value.
            float shieldValue = inValue.GetValue() * (Act_Value * 0.01f);
            SHIELD_HP = shieldValue;
            return BUFF_RETURN.Success;
        }

        /// <summary>
        /// The remaining shield is handed to resultATK and the shield is emptied, so a later
        /// OverlapTest2 can add that amount elsewhere.
        /// </summary>
        public override void FinalSteal()
        {
            resultATK = SHIELD_HP;
            SHIELD_HP = 0;
        }
            
        public override bool Run(GameObject inputObject, float deltaTime) {
            // A spent shield forces delayTime to 0 before the base Run, so the buff ends on the
            // same tick the shield reaches 0.
            if (SHIELD_HP <= 0) {
                delayTime = 0;
            }
            if (!base.Run (inputObject, deltaTime)) {
                return false;
            }
            return true;
        }
			


		public override void Excute (GameObject input)
		{
			Play_EndFX ();
		}
	}
}
