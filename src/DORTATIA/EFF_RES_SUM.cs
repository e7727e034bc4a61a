/*
 * Computes effect resistance and, from it, the chance that an effect lands. EFF_RES_SUM gathers
 * the character and item resist stats from BaseObject. Final_RES blends that result with a
 * separate resist value that is passed in. EFF_ACC_Ratio compares an EFF_ACC_SUM against the
 * Final_RES to produce a percent. Each stage reads the previous one through GetValue, so earlier
 * stages must be calculated first.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class EFF_RES_SUM : Battle_SUM
    {
        public ObscuredInt EFF_RES_CHARACTER;
        public ObscuredInt EFF_RES_ITEM;
        public ObscuredFloat EFF_RES_SKILL_CARD;
        public ObscuredFloat EFF_RES_PASSIVE_BUFF;
        public ObscuredFloat EFF_RES_ACTIVE_BUFF;
        public ObscuredFloat EFF_RES_ACTIVE_DEBUFF;

        public EFF_RES_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            EFF_RES_CHARACTER = _baseObject.Effect_Resist;
        }
        
        public override void collect_ITEM()
        {
            EFF_RES_ITEM = _baseObject.EffectResistForItem;
        }
        
        public override void collect_SKILL_CARD()
        {
            
        }

        public override void collect_TALENT()
        {
           
        }

        public override void collect_GUILD_BUFF()
        {
            
        }

        public override void collect_PASSIVE_BUFF_RATIO()
        {
            
        }

        public override void collect_ACTIVE_BUFF_SUM()
        {
            
        }

        public override void collect_ACTIVE_DEBUFF_SUM()
        {
            
        }

        public override void Calculate()
        {
            this.result_Sum_value = (ObscuredFloat)((EFF_RES_CHARACTER + EFF_RES_ITEM + EFF_RES_SKILL_CARD) * (1 + EFF_RES_PASSIVE_BUFF) * (1 + EFF_RES_ACTIVE_BUFF) * (1 - EFF_RES_ACTIVE_DEBUFF));
        }
    }

    public class Final_RES : Battle_SUM
    {
        EFF_RES_SUM effectRES;
        float resistSum;
        public Final_RES()
        {
          
        }

        public void collect(EFF_RES_SUM eff_res, float resist)
        {
            effectRES = eff_res;
            resistSum = resist;
        }

        public override void Calculate()
        {
            // Without a collected EFF_RES_SUM, the previous result is left as it was.
            if (effectRES != null)
            {
                // The blend is weighted 70/30; e.g. effect resist 200 and resist 100 give 140 + 30
                // = 170.
                this.result_Sum_value = (ObscuredFloat)((this.effectRES.GetValue() * 0.7f) + (resistSum * 0.3f));
            }
        }
    }

    public class EFF_ACC_Ratio : Battle_SUM
    {
        EFF_ACC_SUM effectRESSum;
        Final_RES finalRES;

        public EFF_ACC_Ratio()
        {
            
        }

        public void collect(EFF_ACC_SUM inputEFFRES, Final_RES iputFinalRES)
        {
            this.effectRESSum = inputEFFRES;
            this.finalRES = iputFinalRES;
        }

        public override void Calculate()
        {
            float a = effectRESSum.GetValue() - finalRES.GetValue();
            // Accuracy strictly above final resist gives 100; equal values fall to the else
            // branch, where a difference of 0 also yields 100.
            if (a > 0)
            {
                this.result_Sum_value = (ObscuredFloat)100f;
            }
            else
            {
                // With d = |effectRESSum − finalRES|, the chance is 100 − d / (2500 + 1.8d) × 100,
                // which falls toward about 44.4 as d grows; e.g. accuracy 150 against resist 170
                // gives d = 20 and 100 − 20 / 2536 × 100 ≈ 99.2.
                this.result_Sum_value = (ObscuredFloat)(100 - (Mathf.Abs(effectRESSum.GetValue() - finalRES.GetValue()) / (2500 + Mathf.Abs(effectRESSum.GetValue() - finalRES.GetValue()) * 1.8f)) * 100);
            }
        }
    }
}
