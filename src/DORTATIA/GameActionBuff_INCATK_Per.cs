/*
 * Attack buff that raises the target's ATK_SUM by Act_Value percent of its current attack. Init
 * derives the bonus into the inherited AttackValue and adds it only when OverlapTest returns
 * Success. ReInit adds the same stored amount again on Success without recomputing it. Excute and
 * FinalSteal both subtract AttackValue from the target's ATK_SUM, so the amount stored at Init is
 * the amount removed, and Excute also plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_INCATK_Per : GameActionBuffBase
    {
        public GameActionBuff_INCATK_Per()
        { }


        //최초 사용시 인잇을 불릴 것임 
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;
            if (_TargetObject == null)
                return BUFF_RETURN.Fail;
            //버프 같은게 팟팟 나오는 류의 것들이 필요할 것임 아래는 예시임 다른 버프에서는 지워도됨
            //==========
            Play_StartFX();
            // The effects have already played by the time the caster or target lookups below can
            // fail and return Fail.
            Play_KeepFX();

            ObjectBattle Base = _baseObject.BATTLE;
            if (Base == null)
                return BUFF_RETURN.Fail;

            Base.ReCalculate();


            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob.ReCalculate();
            ATK_SUM atk = ob.GetATK_SUM();
            if (atk == null)
                return BUFF_RETURN.Fail;

            atk.Calculate();
            float atkvalue = atk.GetValue();
            

            if (Act_Value != 0)
            {
                // Act_Value is a percentage: attack 200 with Act_Value 15 gives 200 * 0.15 = 30.
                // With Act_Value 0 this is skipped and AttackValue keeps whatever it already held.
                AttackValue = atkvalue*( Act_Value * 0.01f);
            }
            // A repeat only refreshes the running buff, which keeps its own bonus: this one is added
            // only when it runs itself, so that its end takes it off again.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4401, inputTarget, ob);
            if (result == BUFF_RETURN.Success)
                atk.AddincreaseValue(AttackValue);
            return result;
        }


        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;
            if (_TargetObject == null)
                return BUFF_RETURN.Fail;

            ObjectBattle sg = _baseObject.BATTLE;
            if (sg == null)
                return BUFF_RETURN.Fail;

            sg.ReCalculate();
            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob.ReCalculate();
            ATK_SUM atk = ob.GetATK_SUM();
            if (atk == null)
                return BUFF_RETURN.Fail;

            atk.Calculate();
            float atkvalue = atk.GetValue();
            

            // The target's attack is recalculated above, but on Success this adds the AttackValue
            // that Init stored. If Init stored 30 and attack has since risen to 300, a refresh
            // still adds 30.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4401, inputTarget, ob);
            if (result == BUFF_RETURN.Success)
                atk.AddincreaseValue(AttackValue);
            return result;
        }

        /// <summary>
        /// Removes the bonus the same way as Excute but plays no end effect; a null target, BATTLE
        /// or ATK_SUM skips the removal.
        /// </summary>
        public override void FinalSteal()
        {
            if (_TargetObject != null)
            {
                ObjectBattle ob_acc = _TargetObject.BATTLE;
                if (ob_acc != null)
                {
                    ATK_SUM atk = ob_acc.GetATK_SUM();
                    if (atk != null)
                    {
                        atk.DelincreaseValue(AttackValue);
                    }
                }
            }
        }



        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle ob_atk = _TargetObject.BATTLE;
                if (ob_atk != null)
                {
                    ATK_SUM atk = ob_atk.GetATK_SUM();
                    if (atk != null)
                    {
                        atk.DelincreaseValue(AttackValue);
                    }
                }
            }

            Play_EndFX();
        }

    }
}
