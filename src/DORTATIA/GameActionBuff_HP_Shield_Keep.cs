/*
 * Puts a shield based on HP onto the target of a buff. Init adds the target's HealthPoint and
 * HealthPointForSkillBase into resultATK and scales the sum by Act_Value percent. It writes the
 * shield to this buff, or to the target's existing Spell_4304 buff if there is one. ReInit adds
 * resultATK onto an existing buff's shield and extends its time. FinalSteal moves the remaining
 * shield into resultATK, and Run clears the duration once the shield is used up.
 */
using System.Xml.Serialization;
using System.Reflection.Emit;

using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class GameActionBuff_HP_Shield_Keep : GameActionBuffBase
    {
        /// <summary>
        /// Holds the unscaled sum of the target's HP values from Init, or the shield left over
        /// after FinalSteal. ReInit adds this value itself, not a percentage of it, to an existing
        /// shield.
        /// </summary>
        float resultATK;

        public GameActionBuff_HP_Shield_Keep()
        {
        }
        // Buff 를 시전 한 object 와 이를 적용 받는 target 2가지의 정보가 온다

        //객체가 생성 될때 한번 호출 된다.
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            //초기화.
            BaseObject baseObject;

            int ATKValueB = 0;
            float ATKValue = 0;

            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
            {
                return BUFF_RETURN.Fail;
            }

            //시작할때 1회 출력
            Play_StartFX();

            ObjectBattle dataAction = _baseObject.BATTLE;
            if (dataAction == null)
            {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle dataTarget = inputTarget.BATTLE;
            if (dataTarget == null)
            {
                return BUFF_RETURN.Fail;
            }


            //이미 버프가 걸려 있는지 여부 체크
            GameActionBuffBase compareBuff = (GameActionBuffBase)dataTarget.GetBuff(SPELL_TYPE_INDEX.Spell_4304);
            // An existing Spell_4304 buff has its time reset to this buff's TotalTime, and its
            // shield is replaced by the new amount rather than added to.
            if (compareBuff != null)
            {
                //duration time refresh
                compareBuff.delayTime = this.TotalTime;


                // If the target has no BaseObject, both values stay 0 and the shield becomes 0.
                baseObject = inputTarget.GetComponent<BaseObject>();
                if (baseObject != null)
                {
                    ATKValueB = (int)baseObject.HealthPoint;
                    ATKValue = (float)baseObject.HealthPointForSkillBase;
                }

                // HealthPoint is truncated to int before the sum. With HealthPoint 800.7,
                // HealthPointForSkillBase 200 and Act_Value 30, resultATK is 1000 and the shield
                // is 300.
                resultATK = ATKValue + ATKValueB;

                // 수치 추가
                compareBuff.SHIELD_HP = resultATK * (this.Act_Value * 0.01f);

                return BUFF_RETURN.Already;
            }
            else
            {
                //지속되는 이펙트 출력
                Play_KeepFX();

                baseObject = inputTarget.GetComponent<BaseObject>();
                if (baseObject != null)
                {
                    ATKValueB = (int)baseObject.HealthPoint;
                    ATKValue = (float)baseObject.HealthPointForSkillBase;
                }

                resultATK = ATKValue + ATKValueB;

                SHIELD_HP = resultATK * (this.Act_Value * 0.01f);
            }

            //성공.
            return BUFF_RETURN.Success;
        }

        //객체가 생성 될때 한번 호출 된다.
        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
            {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle dataAction = _baseObject.BATTLE;
            if (dataAction == null)
            {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle dataTarget = inputTarget.BATTLE;
            if (dataTarget == null)
            {
                return BUFF_RETURN.Fail;
            }



            //이미 버프가 걸려 있는지 여부 체크
            GameActionBuffBase compareBuff = (GameActionBuffBase)dataTarget.GetBuff(SPELL_TYPE_INDEX.Spell_4304);
            // Unlike Init, this path adds this buff's delayTime to the existing one, adds
            // resultATK to the existing shield, and plays no effects. Without an existing buff it
            // returns Success and sets no shield.
            if (compareBuff != null)
            {
                //duration time refresh
                compareBuff.delayTime = compareBuff.delayTime + delayTime;

                compareBuff.SHIELD_HP = compareBuff.SHIELD_HP + resultATK;

                return BUFF_RETURN.Already;
            }

            return BUFF_RETURN.Success;



        }

        public override void FinalSteal()
        {
            // Hands the remaining shield to resultATK and empties SHIELD_HP, which makes the next
            // Run clear delayTime.
            resultATK = SHIELD_HP;
            SHIELD_HP = 0;
        }

        //주기적으로 실행 되는 함수
        public override bool Run(GameObject inputObject, float deltaTime)
        {
            // An empty or negative shield sets delayTime to 0 before base.Run, so the buff's
            // duration is cleared once the shield is gone.
            if (SHIELD_HP <= 0)
            {
                //레벨 다운후 스킬 사용했다 취소 풀림.
                delayTime = 0;
            }

            if (!base.Run(inputObject, deltaTime))
            {
                return false;
            }

            return true;

        }

  


        public override void Excute(GameObject input)
        {
            // Ending the buff only plays the end effect; the shield value is left as it is.
            Play_EndFX();
        }





    }
}
