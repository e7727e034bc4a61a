/*
 * Computes damage and heal resilience and applies them as multipliers. RESIL_SUM and
 * HEAL_RESIL_SUM each read one stat from BaseObject in collect_CHARACTER and add it to their other
 * source fields in Calculate. RESIL_RATIO and HEAL_RESIL_RATIO take an amount and a target
 * resilience through collect and multiply them. These ratio classes take plain floats and hold no
 * reference to the sum classes.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class RESIL_SUM : Battle_SUM
    {
        public ObscuredFloat RESIL_CHARACTER;
        public ObscuredFloat RESIL_ITEM;
        public ObscuredFloat RESIL_SKILL_CARD;
        public ObscuredFloat RESIL_TALENT;
        public ObscuredFloat RESIL_PASSIVE_BUFF;
        public ObscuredFloat RESIL_ACTIVE_BUFF;
        public ObscuredFloat RESIL_ACTIVE_DEBUFF;

        public RESIL_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            RESIL_CHARACTER = _baseObject.Dmg_Resilience;
        }
        
        public override void collect_ITEM()
        {
           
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
            // Unlike the other stat sums, buffs here are added and the debuff is subtracted rather
            // than scaling by ratios; only RESIL_CHARACTER is assigned by this class.
            this.result_Sum_value = (ObscuredFloat)(RESIL_CHARACTER + RESIL_ITEM + RESIL_SKILL_CARD + RESIL_TALENT + RESIL_PASSIVE_BUFF + RESIL_ACTIVE_BUFF - RESIL_ACTIVE_DEBUFF);
        }
    }

    public class HEAL_RESIL_SUM : Battle_SUM
    {
        /// <summary>
        /// Plain floats default to 0, so any field left unset by collect or by outside code adds
        /// nothing; after collect_CHARACTER alone, the result equals Heal_Dmg_Resilience.
        /// </summary>
        public float HEAL_RESIL_CHARACTER;
        public float HEAL_RESIL_ITEM;
        public float HEAL_RESIL_SKILL_CARD;
        public float HEAL_RESIL_TALENT;
        public float HEAL_RESIL_PASSIVE_BUFF;
        public float HEAL_RESIL_ACTIVE_BUFF;
        public float HEAL_RESIL_ACTIVE_DEBUFF;

        public HEAL_RESIL_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            HEAL_RESIL_CHARACTER = _baseObject.Heal_Dmg_Resilience;
        }

        public override void collect_ITEM()
        {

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
            this.result_Sum_value = (ObscuredFloat)(HEAL_RESIL_CHARACTER + HEAL_RESIL_ITEM + HEAL_RESIL_SKILL_CARD + HEAL_RESIL_TALENT + HEAL_RESIL_PASSIVE_BUFF + HEAL_RESIL_ACTIVE_BUFF - HEAL_RESIL_ACTIVE_DEBUFF);
        }
    }

    public class RESIL_RATIO : Battle_SUM
    {
        float Damage;
        float Resilience;

        public RESIL_RATIO()
        {
            
        }

        public void collect(float _damage, float Target_Resilience)
        {
            // Both values are copied, so later changes to the source stats do not reach Calculate
            // until collect is called again.
            this.Damage = _damage;
            this.Resilience = Target_Resilience;
        }


        public override void Calculate()
        {
            // Resilience is a direct multiplier, so 1 leaves damage unchanged and values below 1
            // reduce it; e.g. damage 500 with resilience 0.8 gives 400.
            this.result_Sum_value = (ObscuredFloat)(Damage * Resilience);
        }
    }

    public class HEAL_RESIL_RATIO : Battle_SUM
    {
        float HealDamage;
        float Resilience;

        public HEAL_RESIL_RATIO()
        {

        }

        public void collect(float _Healdamage, float Target_Heal_Resilience)
        {
            this.HealDamage = _Healdamage;
            this.Resilience = Target_Heal_Resilience;
        }


        public override void Calculate()
        {
            // This is the same product applied to healing; e.g. heal 300 with resilience 0.5 gives
            // 150.
            this.result_Sum_value = (ObscuredFloat)(HealDamage * Resilience);
        }
    }
}
