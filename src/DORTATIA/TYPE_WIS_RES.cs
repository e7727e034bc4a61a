/*
 * Holds one more resistance total and the steps that turn stat totals into combat results.
 * FINAL_DEF blends a DEF_SUM total with a resistance value, and DEF_Ratio turns that blend into a
 * mitigation percent. DMG_DEF takes that percent off a randomized DMG_RAN damage, while CRI_SUM
 * and CRI_RATIO turn critical stats into a percent. Each step's collect copies numbers from the
 * step before it, so the earlier Calculate must already have run.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class WIS_RES_SUM : Battle_SUM    // 지혜 저항
    {
        public ObscuredInt WIS_RES_CHARACTER;   //2    캐릭터 
        public ObscuredInt WIS_RES_ITEM;   //2         장비
        /// <summary>
        /// As in the other resistance totals, no collect step here sets the skill card or ratio
        /// fields.
        /// </summary>
        public ObscuredFloat WIS_RES_SKILL_CARD;   //  스킬(카드)
        public ObscuredFloat WIS_RES_PASSIVE_BUFF;  //1  초월(패시브)
        public ObscuredFloat WIS_RES_ACTIVE_BUFF;     //1  액티브(버프)
        public ObscuredFloat WIS_RES_ACTIVE_DEBUFF;   //   액티브(디버프)

        public WIS_RES_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }
        public override void collect_CHARACTER()
        {
            WIS_RES_CHARACTER = _baseObject.Wisdom_Resist;
        }

        public override void collect_ITEM()
        {
            WIS_RES_ITEM = _baseObject.WisdomResistForItem;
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

            // Example: 30 + 10 = 40, with a buff of 0.5 and no other ratios, gives 60.
            result_Sum_value = ((int)WIS_RES_CHARACTER + (int)WIS_RES_ITEM + (float)WIS_RES_SKILL_CARD) *
                (1.0f + (float)WIS_RES_PASSIVE_BUFF) *
                (1.0f + (float)WIS_RES_ACTIVE_BUFF) *
                (1.0f - (float)WIS_RES_ACTIVE_DEBUFF);

        }
    }

    public class FINAL_DEF : Battle_SUM
    {
        DEF_SUM def_sum;
        float resist_sum;

        public void collect(DEF_SUM def, float resistvalue)

        {
            def_sum = def;
            resist_sum = resistvalue;
        }

        public override void Calculate()
        {
            // Recomputing here picks up the DEF_SUM's latest fields and percent reduction without
            // rerunning its collect steps. Example: defense 1000 and resist 200 give 700 + 60 =
            // 760.
            def_sum.Calculate();

            // 인게임
              result_Sum_value = def_sum.GetValue() * 0.7f + resist_sum * 0.3f;
        }
    }

    public class DEF_Ratio : Battle_SUM
    {
        float finalDEF;
        public void collect(FINAL_DEF inputSUM)

        {
            // The value is copied, so a later FINAL_DEF change needs another collect call.
            finalDEF = inputSUM.GetValue();
        }

        /// <summary>
        /// Example: 760 gives 1100 / 4412 * 100 ≈ 24.93, and 0 gives about 4.29; the percent climbs
        /// toward 104.17 and passes 100 near 67000.
        /// </summary>
        public override void Calculate()
        {
            // 인게임
            result_Sum_value = (150 + finalDEF * 1.25f) / (3500 + finalDEF * 1.2f) * 100;
        }
    }

    public class DMG_DEF : Battle_SUM
    {
        float damage;
        float def_ratio;
        public void collect(DMG_RAN damageRandom, DEF_Ratio defense_ratio)

        {
            // DMG_RAN.GetValue draws a fresh random factor, so each collect call fixes one roll.
            damage = damageRandom.GetValue();
            def_ratio = defense_ratio.GetValue();
        }

        public override void Calculate()
        {
            // Example: damage 1000 and a ratio of 24.93 give 1000 - 249.3 = 750.7; a ratio over
            // 100 makes the result negative, and GetValue then returns 0.
            float defmult = damage * (def_ratio * 0.01f);
            result_Sum_value = damage - defmult;
        }
    }


    public class CRI_SUM : Battle_SUM    // 치명타
    {
        public ObscuredInt CRI_CHARACTER;   //2    캐릭터 
        public ObscuredInt CRI_ITEM;   //2         장비
        public ObscuredFloat CRI_SKILL_CARD;   //  스킬(카드)
        public ObscuredFloat CRI_TALENT;       //2 재능
        public ObscuredFloat CRI_PASSIVE_BUFF;  //1  초월(패시브)
        public ObscuredFloat CRI_ACTIVE_BUFF;     //1  액티브(버프)
        public ObscuredFloat CRI_ACTIVE_DEBUFF;   //   액티브(디버프)

        public CRI_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            CRI_CHARACTER = _baseObject.Critical;
        }

        public override void collect_ITEM()
        {
            CRI_ITEM = _baseObject.CriticalForItem;
        }

        public override void collect_SKILL_CARD()
        {
        }

        public override void collect_TALENT()
        {
            CRI_TALENT = _baseObject.CriticalForTalent;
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
            // Base and item critical are integers; the collect steps here do not write the skill
            // card and ratio fields.
            result_Sum_value = ((int)CRI_CHARACTER + (int)CRI_ITEM + (float)CRI_SKILL_CARD + (float)CRI_TALENT) *
                 (1.0f + (float)CRI_PASSIVE_BUFF) *
                 (1.0f + (float)CRI_ACTIVE_BUFF) *
                 (1.0f - (float)CRI_ACTIVE_DEBUFF);
        }
    }

    public class CRI_RATIO : Battle_SUM
    {
        float cri_sum;

        public void collect(CRI_SUM inputSUM)
        {
            cri_sum = inputSUM.GetValue();        
        }

        public override void Calculate()
        {
            // Example: 0 gives 75 / 1500 * 100 = 5, 100 gives 225 / 1950 * 100 ≈ 11.54, and large
            // totals approach 33.33.
            result_Sum_value = (75 + cri_sum * 1.5f) / (1500 + cri_sum * 4.5f) * 100;
        }
    }
}
