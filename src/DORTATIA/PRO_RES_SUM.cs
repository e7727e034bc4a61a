/*
 * Builds a resistance total for a BaseObject from its base and item resist values. The collect
 * steps copy these in, and Battle_SUM.collectValue runs them before Calculate. Calculate then
 * scales the sum by passive, buff and debuff ratios.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class PRO_RES_SUM : Battle_SUM    // 속성 저항
    {
        public ObscuredInt PRO_RES_CHARACTER;   //캐릭터 
        public ObscuredInt PRO_RES_ITEM;   //2         장비
        /// <summary>
        /// No collect step here gives the skill card and ratio fields a value.
        /// </summary>
        public ObscuredFloat PRO_RES_SKILL_CARD;   //  스킬(카드)
        public ObscuredFloat PRO_RES_PASSIVE_BUFF;  //1  초월(패시브)
        public ObscuredFloat PRO_RES_ACTIVE_BUFF;     //1  액티브(버프)
        public ObscuredFloat PRO_RES_ACTIVE_DEBUFF;   //   액티브(디버프)

        public PRO_RES_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }
        public override void collect_CHARACTER()
        {
            PRO_RES_CHARACTER = _baseObject.Proprieties_Resist;
        }

        public override void collect_ITEM()
        {
            PRO_RES_ITEM = _baseObject.ProprietiesResistForItem;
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

            // Example: 60 + 40 = 100, with passive 0.05, buff 0.1 and debuff 0.2, gives 100 * 1.05
            // * 1.1 * 0.8 = 92.4.
            result_Sum_value = ((int)PRO_RES_CHARACTER + (int)PRO_RES_ITEM + (float)PRO_RES_SKILL_CARD) *
                (1.0f + (float)PRO_RES_PASSIVE_BUFF) *
                (1.0f + (float)PRO_RES_ACTIVE_BUFF) *
                (1.0f - (float)PRO_RES_ACTIVE_DEBUFF);

        }


    }
}
