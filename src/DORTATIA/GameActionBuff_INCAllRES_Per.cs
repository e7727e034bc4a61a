/*
 * Resistance buff that raises the target's four resistance sums (BEN, JUS, PRO, WIS) by Act_Value
 * percent of each sum's current value. Init looks up all four sums before touching any, computes
 * one amount per sum into the private fields, and adds them only when OverlapTest returns Success
 * for Spell_4407. ReInit adds the stored amounts again on Success. Excute and FinalSteal subtract
 * each stored amount from its own sum, and Excute also plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_INCAllRES_Per : GameActionBuffBase
    {
        /// <summary>
        /// Per-resistance amounts added to the target. They stay set between Init and removal so
        /// that Excute and FinalSteal subtract exactly what was added. Only Init assigns them, and
        /// a new instance starts with all four at 0.
        /// </summary>
        private float Jus_res;
        private float Ben_res;
        private float Pro_res;
        private float Wis_res;

        public GameActionBuff_INCAllRES_Per()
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
            // The effects play before the caster and target lookups, so a Fail returned below
            // still follows a played start effect.
            Play_KeepFX();

            ObjectBattle ob_Base = _baseObject.BATTLE;
            if (ob_Base == null)
                return BUFF_RETURN.Fail;


            ObjectBattle ob = inputTarget.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob_Base.ReCalculate();
            ob.ReCalculate();

            // All four sums must exist before any amount is computed or added. If one is missing,
            // the method returns Fail and no resistance has changed.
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
            // Act_Value is a percentage of each sum's own value: BEN 40 and JUS 20 with Act_Value
            // 10 give Ben_res 4 and Jus_res 2. With Act_Value 0 no field is reassigned, so a new
            // instance would add 0 to each.
            if(Act_Value!=0)
            {
                Ben_res = benvalue * (Act_Value * 0.01f);
            }

            JUSRES.Calculate();
            float juslvalue = JUSRES.GetValue();
            if (Act_Value != 0)
            {
                Jus_res = juslvalue * (Act_Value * 0.01f);
            }

            PRORES.Calculate();
            float prolvalue = PRORES.GetValue();
            if (Act_Value != 0)
            {
                Pro_res = prolvalue * (Act_Value * 0.01f);
            }

            WISRES.Calculate();
            float wislvalue = WISRES.GetValue();
            if (Act_Value != 0)
            {
                Wis_res = wislvalue * (Act_Value * 0.01f);
            }


            // A repeat only refreshes the running buff, which keeps its own amounts: these are added
            // only when this one runs itself, so that its end takes them off again.
            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4407, inputTarget, ob);
            // The four adds happen together or not at all, matching the four removals in Excute
            // and FinalSteal.
            if (result == BUFF_RETURN.Success)
            {
                BENRES.AddincreaseValue(Ben_res);
                JUSRES.AddincreaseValue(Jus_res);
                PRORES.AddincreaseValue(Pro_res);
                WISRES.AddincreaseValue(Wis_res);
            }
            return result;
        }

        /// <summary>
        /// A refresh adds the stored amounts again without recomputing them, and only when this
        /// buff runs itself.
        /// </summary>
        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            // A refresh can replace the target. The stored amounts, computed in Init from the
            // earlier target's sums, are then added to the new target's sums.
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;
            if (_TargetObject == null)
                return BUFF_RETURN.Fail;

            ObjectBattle ob_Base = _baseObject.BATTLE;
            if (ob_Base == null)
                return BUFF_RETURN.Fail;


            ObjectBattle ob = inputTarget.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            ob_Base.ReCalculate();
            ob.ReCalculate();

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

            // Each sum is recalculated here, though none of their values is read.
            BENRES.Calculate();
            JUSRES.Calculate();
            PRORES.Calculate();
            WISRES.Calculate();

            BUFF_RETURN result = OverlapTest(SPELL_TYPE_INDEX.Spell_4407, inputTarget, ob);
            if (result == BUFF_RETURN.Success)
            {
                BENRES.AddincreaseValue(Ben_res);
                JUSRES.AddincreaseValue(Jus_res);
                PRORES.AddincreaseValue(Pro_res);
                WISRES.AddincreaseValue(Wis_res);
            }
            return result;
        }

        /// <summary>
        /// Subtracts the four stored amounts like Excute, without the end effect. Each sum is
        /// checked on its own, so a missing one skips only its own removal.
        /// </summary>
        public override void FinalSteal()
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
        }

        /// <summary>
        /// Makes the same removals as FinalSteal, then plays the end effect. It checks only the
        /// target stored by the last Init or ReInit, not the caster.
        /// </summary>
        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle ob = _TargetObject.BATTLE;
                if(ob!=null)
                {
                    BEN_RES_SUM BENRES = ob.GetBEN_RES_SUM();
                    if(BENRES!=null)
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
