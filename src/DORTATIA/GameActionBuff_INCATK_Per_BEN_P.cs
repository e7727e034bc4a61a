/*
 * Attack buff that adds a share of the target's current attack into the target's INCATK_Per_BEN_P
 * total rather than into ATK_SUM. Init runs no overlap check, so each successful Init adds once.
 * Excute subtracts the same stored AttackValue and plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_INCATK_Per_BEN_P : GameActionBuffBase
    {
        public GameActionBuff_INCATK_Per_BEN_P()
        { }

        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;
            //버프 같은게 팟팟 나오는 류의 것들이 필요할 것임 아래는 예시임 다른 버프에서는 지워도됨
            //==========
            Play_StartFX();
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
            atk.Calculate();
            // Act_Value is a percentage, but 0 means the whole value: attack 200 adds 30 at
            // Act_Value 15 and 200 at Act_Value 0.
            if (Act_Value != 0)
            {
                AttackValue = atk.GetValue() * (Act_Value * 0.01f);
            }
            else
            {
                AttackValue = atk.GetValue();
            }
            ob.INCATK_Per_BEN_P += AttackValue;

            return BUFF_RETURN.Success;




        }

        /// <summary>
        /// Does no per-frame work and returns true on every call.
        /// </summary>
        public override bool Run(GameObject inputObject, float deltaTime)
        {
            return true;
        }



        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle ob = _TargetObject.BATTLE;
                if (ob != null)
                {
                    // Removes exactly what Init added, using the stored AttackValue rather than
                    // the current attack.
                    ob.INCATK_Per_BEN_P -= AttackValue;
                }
            }

            Play_EndFX();
        }

    }
}
