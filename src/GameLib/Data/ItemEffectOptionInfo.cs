/*
 * Holds one item effect row: index and name, when it activates and at what rate, which targets and
 * how many it applies to, the spell it uses, a value and a duration. Every value comes from the
 * constructor and none can change afterward, since setters are private.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class ItemEffectOptionInfo
    {
        /// <summary>
        /// All values are stored unchecked; rate, target count and duration keep whatever zero or
        /// negative value is passed.
        /// </summary>
        public ItemEffectOptionInfo(int itemEffectIndex, 
            string itemEffectName,
            eItemEffectActiveType effectActiveType,
            int effectRate,
            eSpellApplyTarget applyTarget,
            int targetCount,
            int spellIndex,
            int value,
            int effectDuration)
        {
            ItemEffect_Index    = itemEffectIndex;
            ItemEffect_Name     = itemEffectName;
            Effect_ActiveType   = effectActiveType;
            Effect_Rate         = effectRate;
            ApplyTarget         = applyTarget;
            TargetCount         = targetCount;
            Spell_Index         = spellIndex;
            Value               = value;
            Effect_Duration     = effectDuration;
        }

        public int ItemEffect_Index { get; private set; }
        public string ItemEffect_Name { get; private set; }
        public eItemEffectActiveType Effect_ActiveType { get; private set; }
        public int Effect_Rate { get; private set; }
        public eSpellApplyTarget ApplyTarget { get; private set; }
        public int TargetCount { get; private set; }
        public int Spell_Index { get; private set; }
        public int Value { get; private set; }
        public int Effect_Duration { get; private set; }
    }
}
