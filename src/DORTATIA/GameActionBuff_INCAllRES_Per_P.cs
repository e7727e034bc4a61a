/*
 * Resistance buff that raises the four resistance sums (BEN, JUS, PRO, WIS) by Act_Value percent
 * of each sum's value. It adds each amount directly in Init with no OverlapTest, so every
 * successful Init adds once. Excute is the only removal path in this class: it subtracts the four
 * stored amounts and plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_INCAllRES_Per_P : GameActionBuffBase
    {
        /// <summary>
        /// Stored amounts that Excute subtracts. Each is assigned only in Init and starts at 0 for
        /// a new instance.
        /// </summary>
        private float Jus_res;
        private float Ben_res;
        private float Pro_res;
        private float Wis_res;

        public GameActionBuff_INCAllRES_Per_P()
        { }

        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;
            if (_TargetObject == null)
                return BUFF_RETURN.Fail;
            //버프 같은게 팟팟 나오는 류의 것들이 필요할 것임 아래는 예시임 다른 버프에서는 지워도됨
            //==========
            Play_StartFX();
            Play_KeepFX();

            ObjectBattle ob_Base = _baseObject.BATTLE;
            if (ob_Base == null)
                return BUFF_RETURN.Fail;


            ObjectBattle ob = inputTarget.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob_Base.ReCalculate();
            ob.ReCalculate();

            // All four sums are checked before the first add, so a missing one returns Fail with
            // nothing changed.
            BEN_RES_SUM BENRES = ob.GetBEN_RES_SUM();
            if (BENRES == null)
                return BUFF_RETURN.Fail;

            JUS_RES_SUM JUSRES = ob.GetJUS_RES_SUM();
            if (JUSRES == null)
                return BUFF_RETURN.Fail;

            PRO_RES_SUM PRORES = ob.GetPRO_RES_SUM();
            if (PRORES == null)
                return BUFF_RETURN.Fail;

            WIS_RES_SUM WISRES = ob.GetWIS_RES_SUM();
            if (WISRES == null)
                return BUFF_RETURN.Fail;

            BENRES.Calculate();
            float benvalue = BENRES.GetValue();
            // BEN value 50 at Act_Value 20 gives Ben_res 10, which is added at once. At Act_Value
            // 0 the field keeps its earlier value, so a new instance adds 0.
            if (Act_Value != 0)
            {
                Ben_res = benvalue * (Act_Value * 0.01f);
            }
            BENRES.AddincreaseValue(Ben_res);

            JUSRES.Calculate();
            float juslvalue = JUSRES.GetValue();
            if (Act_Value != 0)
            {
                Jus_res = juslvalue * (Act_Value * 0.01f);
            }
            JUSRES.AddincreaseValue(Jus_res);

            PRORES.Calculate();
            float prolvalue = PRORES.GetValue();
            if (Act_Value != 0)
            {
                Pro_res = prolvalue * (Act_Value * 0.01f);
            }
            PRORES.AddincreaseValue(Pro_res);

            WISRES.Calculate();
            float wislvalue = WISRES.GetValue();
            if (Act_Value != 0)
            {
                Wis_res = wislvalue * (Act_Value * 0.01f);
            }
            WISRES.AddincreaseValue(Wis_res);

            // Success is returned unconditionally once the four adds are done.
            return BUFF_RETURN.Success;
        }

        /// <summary>
        /// Removes each stored amount from its own sum independently; a null sum skips only that
        /// one. The end effect plays even if the target or its BATTLE is gone.
        /// </summary>
        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle ob = _TargetObject.BATTLE;
                if (ob != null)
                {
                    BEN_RES_SUM BENRES = ob.GetBEN_RES_SUM();
                    if (BENRES != null)
                    {
                        BENRES.DelincreaseValue(Ben_res);
                    }

                    JUS_RES_SUM JUSRES = ob.GetJUS_RES_SUM();
                    if (JUSRES != null)
                    {
                        JUSRES.DelincreaseValue(Jus_res);
                    }

                    PRO_RES_SUM PRORES = ob.GetPRO_RES_SUM();
                    if (PRORES != null)
                    {
                        PRORES.DelincreaseValue(Pro_res);
                    }

                    WIS_RES_SUM WISRES = ob.GetWIS_RES_SUM();
                    if (WISRES != null)
                    {
                        WISRES.DelincreaseValue(Wis_res);
                    }
                }
            }

            Play_EndFX();
        }

    }
}
