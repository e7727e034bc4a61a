/*
 * Sums the effect accuracy stat for a BaseObject. collect_CHARACTER, collect_ITEM and
 * collect_TALENT copy the character, item and talent values. Calculate combines them with the
 * skill card, buff and debuff fields, which no method here assigns. EFF_ACC_Ratio compares the
 * result against a target's final resist.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class EFF_ACC_SUM : Battle_SUM
    {
        public ObscuredInt EFF_ACC_CHARACTER;
        public ObscuredInt EFF_ACC_ITEM;
        public ObscuredFloat EFF_ACC_SKILL_CARD;
        public ObscuredFloat EFF_ACC_TALENT;
        public ObscuredFloat EFF_ACC_PASSIVE_BUFF;
        public ObscuredFloat EFF_ACC_ACTIVE_BUFF;
        public ObscuredFloat EFF_ACC_ACTIVE_DEBUFF;

        public EFF_ACC_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            EFF_ACC_CHARACTER = _baseObject.Effect_Accuracy;
        }
        
        public override void collect_ITEM()
        {
            EFF_ACC_ITEM = _baseObject.EffectAccuracyForItem;
        }
        
        public override void collect_SKILL_CARD()
        {
        }

        public override void collect_TALENT()
        {
            EFF_ACC_TALENT = _baseObject.EffectAccuracyForTalent;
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
            // ratio); e.g. 100 + 20 + 0 + 30 = 150, and a 0.2 debuff alone makes it 120.
            this.result_Sum_value = (ObscuredFloat)((EFF_ACC_CHARACTER + EFF_ACC_ITEM + EFF_ACC_SKILL_CARD + EFF_ACC_TALENT) * (1 + EFF_ACC_PASSIVE_BUFF) * (1 + EFF_ACC_ACTIVE_BUFF) * (1 - EFF_ACC_ACTIVE_DEBUFF));
        }
    }
}
