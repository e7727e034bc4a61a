/*
 * Builds an accuracy total for one BaseObject: the collect steps copy its base, item and talent
 * accuracy into obscured fields, and Calculate combines them. Calculate reads only the stored
 * fields, so the collect steps, as Battle_SUM.collectValue runs them, must come first for current
 * values.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class ACC_SUM : Battle_SUM    // 명중률
    {
        public ObscuredInt ACC_CHARACTER;   //2    캐릭터 
        public ObscuredInt ACC_ITEM;   //2         장비
        /// <summary>
        /// No collect step here assigns the skill card, passive, buff or debuff fields; they hold
        /// only what other code writes to them.
        /// </summary>
        public ObscuredFloat ACC_SKILL_CARD;   //  스킬(카드)
        public ObscuredFloat ACC_TALENT;       //2 재능
        public ObscuredFloat ACC_PASSIVE_BUFF_RATIO;  //1  초월(패시브)
        public ObscuredFloat ACC_ACTIVE_BUFF_SUM;     //1  액티브(버프 + 디버프 )
        public ObscuredFloat ACC_ACTIVE_DEBUFF_SUM;   //   액티브(버프 + 디버프 )

        public ACC_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            ACC_CHARACTER = _baseObject.Accuracy;
        }

        public override void collect_ITEM()
        {
            ACC_ITEM = _baseObject.AccuracyForItem;
        }

        public override void collect_SKILL_CARD()
        {
        }

        public override void collect_TALENT()
        {
            ACC_TALENT = _baseObject.AccuracyForTalent;
        }

        public override void collect_GUILD_BUFF()
        {
            // 길드 버프
        }

        public override void collect_PASSIVE_BUFF_RATIO()
        {
            // 초월(패시브)
        }

        public override void collect_ACTIVE_BUFF_SUM()
        {
            // 액티브(버프)
        }

        public override void collect_ACTIVE_DEBUFF_SUM()
        {
           // 액티브(디버프)
        }

        public override void Calculate()
        {            
            // Flat parts are summed, then scaled by each ratio: 100 + 20 + 0 + 5 = 125, times 1.1,
            // 1.2 and 0.95, gives 156.75.
            result_Sum_value = ((int)ACC_CHARACTER + (int)ACC_ITEM + (float)ACC_SKILL_CARD + (float)ACC_TALENT) *
                 (1.0f + (float)ACC_PASSIVE_BUFF_RATIO) *
                 (1.0f + (float)ACC_ACTIVE_BUFF_SUM) *
                 (1.0f - (float)ACC_ACTIVE_DEBUFF_SUM);
            
        }
    }
}
