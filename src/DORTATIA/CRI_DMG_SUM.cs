/*
 * Computes critical damage and block values and chains them into a per-hit result. CRI_DMG_SUM and
 * BLK_SUM copy character and item stats from their BaseObject in the collect_ overrides, then
 * combine them in Calculate. CRI_DMG_Ratio takes a defense-stage damage, a crit chance and a
 * crit-damage sum, and rolls whether the hit crits. BLK_Ratio turns a block sum into a percent,
 * and BLK_BLK rolls a block on top of the crit result. Each stage must be collected and calculated
 * before the next one reads it through GetValue.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class CRI_DMG_SUM : Battle_SUM
    {
        public ObscuredInt CRI_DMG_CHARACTER;
        public ObscuredInt CRI_DMG_ITEM;
        /// <summary>
        /// No collect method in this class assigns this field or the three below, so Calculate uses
        /// whatever value they hold when it runs.
        /// </summary>
        public ObscuredFloat CRI_DMG_SKILL_CARD;
        public ObscuredFloat CRI_DMG_PASSIVE_BUFF;
        public ObscuredFloat CRI_DMG_ACTIVE_BUFF;
        public ObscuredFloat CRI_DMG_ACTIVE_DEBUFF;

        public CRI_DMG_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            CRI_DMG_CHARACTER = _baseObject.Critical_Damage;
        }
        
        public override void collect_ITEM()
        {
            CRI_DMG_ITEM = _baseObject.CriticalDamageForItem;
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
            // Flat sources add first, then each buff scales by (1 + ratio) and the debuff by (1 -
            // ratio); e.g. character 50, item 20, skill 0, passive 0.1 and the others 0 give 70 ×
            // 1.1 = 77.
            this.result_Sum_value = (ObscuredFloat)((CRI_DMG_CHARACTER + CRI_DMG_ITEM + CRI_DMG_SKILL_CARD) * (1 + CRI_DMG_PASSIVE_BUFF) * (1 + CRI_DMG_ACTIVE_BUFF) * (1 - CRI_DMG_ACTIVE_DEBUFF));
        }
    }

    public class CRI_DMG_Ratio : Battle_SUM
    {
        public bool bCritical = false;
        public float damage_def = 0f;
        public float cri_ratio = 0f;
        public float cri_damage_sum = 0f;
        public CRI_DMG_Ratio()
        {
           

        }

        public void collect(DMG_DEF damage, CRI_RATIO ratio, CRI_DMG_SUM cridamage)
        {
            // The three stage values are copied as floats, so later changes to those objects do
            // not reach this class until collect is called again.
            this.damage_def = damage.GetValue();
            this.cri_ratio = ratio.GetValue();
            this.cri_damage_sum = cridamage.GetValue();
        }


        public override void Calculate()
        {
            // Crit damage is a 150% base plus cri_damage_sum percentage points; e.g. damage_def
            // 200 with cri_damage_sum 30 gives 200 × 180 / 100 = 360.
            this.result_Sum_value = (ObscuredFloat)(damage_def * ((150f + cri_damage_sum) / 100f));
        }

        public override float GetValue()
        {
            // The int overload of Random.Range excludes the upper bound, so the roll runs from 1
            // to 100 and cri_ratio acts as a percent: 25 crits on rolls 1–25, 100 or more always
            // crits, and 0 or less never does.
            float num_random = UnityEngine.Random.Range(1, 101);

            if (cri_ratio >= num_random)
            {
                this.bCritical = true;
                // Returns whatever the last Calculate stored, so Calculate must run after collect;
                // each call rolls again and overwrites bCritical.
                return (float)this.result_Sum_value;
            }
            else
            {
                this.bCritical = false;
                return this.damage_def;
            }
        }

    }

    public class DMG_CRi : Battle_SUM
    {

        public DMG_CRi()
        {
        }

        
    }

    public class BLK_SUM : Battle_SUM
    {
        public ObscuredInt BLK_CHARACTER;
        public ObscuredInt BLK_ITEM;
        public ObscuredFloat BLK_SKILL_CARD;
        public ObscuredFloat BLK_PASSIVE_BUFF;
        public ObscuredFloat BLK_ACTIVE_BUFF;
        public ObscuredFloat BLK_ACTIVE_DEBUFF;

        public BLK_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            BLK_CHARACTER = _baseObject.Block;
            if (BLK_CHARACTER <= 0)
            {
                BLK_CHARACTER = 1;  //보정처리
            }
        }
        
        public override void collect_ITEM()
        {
            BLK_ITEM = _baseObject.BlockForItem;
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
            this.result_Sum_value = (ObscuredFloat)((BLK_CHARACTER + BLK_ITEM + BLK_SKILL_CARD) * (1 + BLK_PASSIVE_BUFF) * (1 + BLK_ACTIVE_BUFF) * (1 - BLK_ACTIVE_DEBUFF));
        }
    }

    public class BLK_Ratio : Battle_SUM
    {
        BLK_SUM blk_sum;

        public BLK_Ratio()
        {
           
        }

        public void collect(BLK_SUM inputBLK)
        {
            // Collecting and calculating the sum here means the kept reference already holds a
            // current result when Calculate reads it.
            inputBLK.collectValue();
            inputBLK.Calculate();
            this.blk_sum = inputBLK;
        }


        public override void Calculate()
        {
            // With B as the block sum, the percent (50 + 0.8B) / (1000 + 2.5B) × 100 rises with B
            // and levels off toward 32; e.g. B = 1 gives about 5.07, and B = 1000 gives 850 / 3500
            // × 100 ≈ 24.3.
            this.result_Sum_value = (ObscuredFloat)((50 + (blk_sum.GetValue() * 0.8f)) / (1000 + (blk_sum.GetValue() * 2.5f)) * 100);
        }
    }

    public class BLK_BLK : Battle_SUM
    {
        public bool bIsBLK = false;
        CRI_DMG_Ratio cridamageratio;
        BLK_Ratio BLKration;

        public BLK_BLK()
        {
           
        }

        public void collect(CRI_DMG_Ratio inputCRIDMARATIO, BLK_Ratio blkratio)
        {
            this.cridamageratio = inputCRIDMARATIO;
            this.BLKration = blkratio;
        }


        public override float GetValue()
        {
            float num_random = UnityEngine.Random.Range(1, 101);
            // This is the same 1–100 percent roll as the critical check, made against the block
            // percent, so BLK_Ratio must have been calculated first.
            if (BLKration.GetValue() >= num_random)
            {
                this.bIsBLK = true;
                // cridamageratio.GetValue makes its own independent critical roll and sets its own
                // bCritical, so a hit can be both critical and blocked; a block halves whatever
                // that call returns.
                return (float)cridamageratio.GetValue() / 2;
            }
            else
            {
                this.bIsBLK = false;
                return (float)cridamageratio.GetValue();
            }
        }
    }

    public class BLK_rest : Battle_SUM
    {
        public BLK_rest()
        {
        }

       
    }
}
