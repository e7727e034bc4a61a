/*
 * Defense-ratio buff that adds Act_Value as it stands, with no percentage applied, to the target's
 * INCDEF_Ratio_BEN_P in Init, and subtracts it again in Excute. There is no overlap check, so each
 * successful Init adds once.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_INCDEF_Ratio_BEN_P : GameActionBuffBase
    {
        public GameActionBuff_INCDEF_Ratio_BEN_P()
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

            // Act_Value 8 adds 8 here. Excute uses the same nonzero condition, so a zero Act_Value
            // changes nothing either way.
            if (Act_Value != 0)
            {
                ob.INCDEF_Ratio_BEN_P += Act_Value;
            }

            return BUFF_RETURN.Success;




        }

        /// <summary>
        /// No per-frame work; returns true on each call.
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
                if (ob != null&&Act_Value !=0)
                {
                    ob.INCDEF_Ratio_BEN_P -= Act_Value;
                }
            }

            Play_EndFX();
        }

    }
}
