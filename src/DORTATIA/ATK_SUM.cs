/*
 * Builds an attack total for one BaseObject from its base, costume, item, skill base, talent and
 * guild buff values. Battle_SUM.collectValue runs the collect steps that read these values before
 * it runs Calculate. Calculate combines only what those steps last stored.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class ATK_SUM : Battle_SUM    // 공격력
    {
        public ObscuredFloat ATK_CHARACTER;    //2    캐릭터  
        public ObscuredFloat ATK_ITEM;   //2         장비
        public ObscuredFloat ATK_SKILL_CARD;   //  스킬(카드)
        public ObscuredFloat ATK_TALENT;       //2 재능
        public ObscuredFloat ATK_GUILD_BUFF;        //   길드버프
        public ObscuredFloat ATK_PASSIVE_BUFF;  //1  초월(패시브)
        public ObscuredFloat ATK_ACTIVE_BUFF;     //1  액티브(버프)
        public ObscuredFloat ATK_ACTIVE_DEBUFF;   //   액티브(디버프)

        public ATK_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            // Base attack and costume attack are added into one character value, with the int part
            // cast to float first.
            ATK_CHARACTER = (ObscuredFloat)((int)_baseObject.AttackPoint + (float)_baseObject.AttackPointForCostume);
        }

        public override void collect_ITEM()
        {
            ATK_ITEM = _baseObject.AttackPointForItem;
        }

        public override void collect_SKILL_CARD()
        {
            ATK_SKILL_CARD = _baseObject.AttackPointForSkillBase;
        }

        public override void collect_TALENT()
        {
            // 재능
            ATK_TALENT = _baseObject.AttackPointForTalent;
        }

        public override void collect_GUILD_BUFF()
        {
            // The guild buff value is used in Calculate as a ratio added to 1, not as a flat
            // amount.
            ATK_GUILD_BUFF = _baseObject.AttackPointForGuildBuff;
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
            // Example: flat parts summing to 500, with guild buff 0.1 and the other ratios 0, give
            // 500 * 1.1 = 550; a debuff of 1 makes the result 0.
            result_Sum_value = ((float)ATK_CHARACTER + (float)ATK_ITEM + (float)ATK_SKILL_CARD + (float)ATK_TALENT) * 
                (1.0f + (float)ATK_GUILD_BUFF) * 
                (1.0f + (float)ATK_PASSIVE_BUFF) * 
                (1.0f + (float)ATK_ACTIVE_BUFF) * 
                (1.0f - (float)ATK_ACTIVE_DEBUFF);

        }


    }
}
