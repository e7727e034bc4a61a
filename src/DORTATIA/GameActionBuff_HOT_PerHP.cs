/*
 * Heals the target of a buff at fixed intervals while the buff lasts. Init or ReInit records the
 * caster and the target, starts the effects and recalculates both battle components. It then
 * either refreshes a Spell_4102 buff the target already has, or computes the heal per tick into
 * AttackValue. Run adds up frame time, applies that heal each time the interval passes, and then
 * leaves the duration to the base class.
 */
using System.Xml.Serialization;
using System.Reflection.Emit;

using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class GameActionBuff_HOT_PerHP : GameActionBuffBase
    {
        /// <summary>
        /// Time gathered since the last heal. Run resets it to zero on each tick, so any time
        /// beyond tickTime is dropped and not carried into the next interval.
        /// </summary>
        float tempTickTime;

        public GameActionBuff_HOT_PerHP()
        {
        }


        //객체가 생성 될때 한번 호출 된다.
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
            {
                return BUFF_RETURN.Fail;
            }

            //시작할때 1회 출력

            Play_StartFX();

            //지속되는 이펙트 출력
            Play_KeepFX();

            // The caster's and the target's battle data are both recalculated before OverlapTest2
            // reads the damage and passive values. The start and keep effects have already been
            // played at this point, even if one of these checks returns Fail.
            ObjectBattle dataAction = _baseObject.BATTLE;
            if (dataAction == null)
            {
                return BUFF_RETURN.Fail;
            }
            dataAction.ReCalculate();

            ObjectBattle dataTarget = _TargetObject.BATTLE;
            if (dataTarget == null)
            {
                return BUFF_RETURN.Fail;
            }
            dataTarget.ReCalculate();

            //이미 버프가 걸려 있는지 여부 체크
            return OverlapTest2(SPELL_TYPE_INDEX.Spell_4102, inputTarget, dataAction, dataTarget);
        }

        /// <summary>
        /// Refreshes the existing buff or sizes the heal. If the target already carries a
        /// Spell_4102 buff, that buff's remaining time is set back to this buff's TotalTime and
        /// Already is returned, so no second heal is stacked. Otherwise AttackValue comes from the
        /// target's maximum HP or from the caster's damage, and is then passed through
        /// HealResilience.
        /// </summary>
        public BUFF_RETURN OverlapTest2(SPELL_TYPE_INDEX inputSpellTypeINdex, BaseObject inputTarget, ObjectBattle objectBattle, ObjectBattle objectBattleTarget)
        {

            GameActionBuffBase compareBuff = (GameActionBuffBase)objectBattleTarget.GetBuff(inputSpellTypeINdex);
            if (compareBuff != null)
            {
                //duration time refresh
                compareBuff.delayTime = this.TotalTime;

                return BUFF_RETURN.Already;
            }

            BaseObject baseObject = objectBattleTarget.gameObject.GetComponent<BaseObject>();
            if (baseObject == null)
            {
    
                return BUFF_RETURN.Fail;
            }

            // A nonzero Act_Value is a percentage of the target's MAXHP. With MAXHP 2000 and
            // Act_Value 5 the base heal is 2000 * 0.05 = 100, before the caster's passive bonus is
            // added. With Act_Value 0 the caster's weapon damage is used instead.
            if (this.Act_Value != 0)
            {
                this.AttackValue = (baseObject.MAXHP * (this.Act_Value * 0.01f));

                //패시브 체크
                this.AttackValue += objectBattle.GetAttackValuePassive(weaponGroup);
            }
            else
            {
                this.AttackValue = objectBattle.GetDamage(weaponGroup);
            }

            this.AttackValue = HealResilience(this.AttackValue, objectBattle, objectBattleTarget);

            return BUFF_RETURN.Success;
        }

        //객체가 생성 될때 한번 호출 된다.
        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            // Repeats Init's steps with the overlap check written inline, so a change to the heal
            // rules must be made here as well as in OverlapTest2.
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
            {
                return BUFF_RETURN.Fail;
            }

            //시작할때 1회 출력
            Play_StartFX();

            //지속되는 이펙트 출력
            Play_KeepFX();

            ObjectBattle dataAction = _baseObject.BATTLE;
            if (dataAction == null)
            {
                return BUFF_RETURN.Fail;
            }
            dataAction.ReCalculate();


            ObjectBattle dataTarget = _TargetObject.BATTLE;
            if (dataTarget == null)
            {
                return BUFF_RETURN.Fail;
            }
            dataTarget.ReCalculate();



            //이미 버프가 걸려 있는지 여부 체크
            GameActionBuffBase compareBuff = (GameActionBuffBase)dataTarget.GetBuff(SPELL_TYPE_INDEX.Spell_4102);
            if (compareBuff != null)
            {
                //duration time refresh
                compareBuff.delayTime = this.TotalTime;

                return BUFF_RETURN.Already;
            }


            BaseObject baseObject = dataTarget.gameObject.GetComponent<BaseObject>();
            if (baseObject == null)
            {
    
                return BUFF_RETURN.Fail;
            }

            if (this.Act_Value != 0)
            {
                this.AttackValue = (baseObject.MAXHP * (this.Act_Value * 0.01f));

                //패시브 체크
                this.AttackValue += dataAction.GetAttackValuePassive(weaponGroup);
            }
            else
            {
                this.AttackValue = dataAction.GetDamage(weaponGroup);
            }

            this.AttackValue = HealResilience(this.AttackValue, dataAction, dataTarget);

            //성공.
            return BUFF_RETURN.Success;
        }

        //주기적으로 실행 되는 함수
        public override bool Run(GameObject inputObject, float deltaTime)
        {
            tempTickTime += deltaTime;
            // The comparison is strict. With tickTime 1 and frames of 0.5, the heal fires on the
            // third frame at 1.5, not at 1.0.
            if (tempTickTime > tickTime)
            {
                tempTickTime = 0;

                BaseObject targetObject = inputObject.GetComponent<BaseObject>();
                if (targetObject != null)
                {

                    // The float heal is truncated toward zero and capped at the target's MAXHP, so
                    // an AttackValue of 150.9 heals 150.
                    int healValue = (int)AttackValue;
                    if (healValue > targetObject.MAXHP)
                    {
                        healValue = targetObject.MAXHP;
                    }

                    if (targetObject.BATTLE != null)
                    {
                        // While the target has Spell_1501, each tick heals only 1 point and
                        // returns true at once, which skips base.Run for that frame.
                        if (targetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_1501))
                        {
                            targetObject.SetHeal(1.0f, false);
                            return true;
                        }

                        targetObject.SetHeal(healValue, false);
                    }
                    else
                    {
                        targetObject.SetHeal(healValue, false);
                    }

                }
            }

            // The base class decides whether the buff continues, and its false is passed on to the
            // caller.
            if (!base.Run(inputObject, deltaTime))
            {
                return false;
            }

            return true;
        }

        public override void Excute(GameObject input)
        {
            // Nothing happens when either the input or the stored target is missing; otherwise
            // only the end effect is played.
            if (input == null)
            {
                return;
            }

            if (_TargetObject == null)
            {
                return;
            }




            Play_EndFX();
        }


    }
}
