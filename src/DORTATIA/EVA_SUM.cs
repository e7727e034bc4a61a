/*
 * Builds an evasion total for a BaseObject from its base and item evasion, which the collect steps
 * read as integers. Calculate scales their sum by passive, buff and debuff ratios.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class EVA_SUM : Battle_SUM    // 회피율
    {
        public ObscuredInt EVA_CHARACTER;   //2    캐릭터
        public ObscuredInt EVA_ITEM;   //2         장비
        /// <summary>
        /// No collect step here writes the skill card or ratio fields; only values that other code
        /// sets affect Calculate.
        /// </summary>
        public ObscuredFloat EVA_SKILL_CARD;   //  스킬(카드)
        public ObscuredFloat EVA_PASSIVE_BUFF;  //1  초월(패시브)
        public ObscuredFloat EVA_ACTIVE_BUFF;     //1  액티브(버프 + 디버프 )
        public ObscuredFloat EVA_ACTIVE_DEBUFF;   //   액티브(버프 + 디버프 )

        public EVA_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            EVA_CHARACTER = _baseObject.Evasion;
        }

        // 아이템
        public override void collect_ITEM()
        {
            EVA_ITEM = _baseObject.EvasionForItem;
        }

        public override void collect_SKILL_CARD()
        {
        }

        public override void collect_TALENT()
        {
            // 재능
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
            // Example: 30 + 20 = 50, with passive 0.1 and the other ratios 0, gives 55; ACC_RATIO
            // subtracts this total from accuracy.
            result_Sum_value = ((int)EVA_CHARACTER + (int)EVA_ITEM + (float)EVA_SKILL_CARD) *
                (1.0f + (float)EVA_PASSIVE_BUFF) *
                (1.0f + (float)EVA_ACTIVE_BUFF) *
                (1.0f - (float)EVA_ACTIVE_DEBUFF);
            
        }


    }
}
