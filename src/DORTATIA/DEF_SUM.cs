/*
 * Builds a defense total for a BaseObject, then applies a percent reduction when one has been set
 * and a global resilience multiplier read from DataManager. Calculate recomputes the base from the
 * fields the collect steps last wrote. Each call therefore applies the reduction once to a fresh
 * value instead of compounding it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class DEF_SUM : Battle_SUM    // 방어력
    {
        public ObscuredFloat DEF_CHARACTER;   //2    캐릭터  
        public ObscuredFloat DEF_ITEM;   //2         장비
        public ObscuredFloat DEF_SKILL_CARD;   //  스킬(카드)
        public ObscuredFloat DEF_TALENT;       //2 재능
        public ObscuredFloat DEF_GUILD_BUFF;        //   길드버프
        public ObscuredFloat DEF_PASSIVE_BUFF;  //1  초월(패시브)
        public ObscuredFloat DEF_ACTIVE_BUFF;     //1  액티브(버프)
        public ObscuredFloat DEF_ACTIVE_DEBUFF;   //   액티브(디버프)
    

        public DEF_SUM(BaseObject inputObject)
        {
            _baseObject = inputObject;
        }

        public override void collect_CHARACTER()
        {
            // Base defense and costume defense are merged into one character value.
            DEF_CHARACTER = (ObscuredFloat)((int)_baseObject.DefencePoint + (float)_baseObject.DefencePointForCostume);
        }

        public override void collect_ITEM()
        {
            DEF_ITEM = _baseObject.DefencePointForItem;
        }

        public override void collect_SKILL_CARD()
        {
            DEF_SKILL_CARD = _baseObject.DefencePointForSkillBase;
        }

        public override void collect_TALENT()
        {
            DEF_TALENT = _baseObject.DefencePointForTalent;
        }

        public override void collect_GUILD_BUFF()
        {
            DEF_GUILD_BUFF = _baseObject.DefencePointForGuildBuff;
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

            // Guild buff, passive, buff and debuff act as ratios on the sum of the flat parts.
            result_Sum_value = ((float)DEF_CHARACTER + (float)DEF_ITEM + (float)DEF_SKILL_CARD + (float)DEF_TALENT) *
                (1.0f + (float)DEF_GUILD_BUFF) *
                (1.0f + (float)DEF_PASSIVE_BUFF) *
                (1.0f + (float)DEF_ACTIVE_BUFF) *
                (1.0f - (float)DEF_ACTIVE_DEBUFF);

            float Factor = 1.0f;
            // 방어력 감소 
            if (inputReducePercent > 0)
            {
                // 감소율이 적용된 수치를 가져옴.
                // inputReducePercent 가 Set되지않으면 0 값이 Set 되기 때문에 
                // 0보다 크면, 0이 아니라고 판단해 줌. 즉 감소율이 Set된 상태인지 체크해주는 역활을 ReducePercent이 0보다 큰 경우로 체크해 줌.
                Calculate_ReducePer();
            }

            // Resilience only raises defense, because values up to 1 leave the factor at 1.
            // Example: a base of 200 with a 25 percent reduction gives 150, and resilience 1.2
            // turns that into 180; resilience 0.8 leaves 150.
            float DEF_Resilience = MonoSingleton<DataManager, DontDestroyable>.inst.DEF_Resilience;
            
                if (DEF_Resilience <= 1.0f)
                    Factor = 1.0f;
                else
                    Factor = DEF_Resilience;

            result_Sum_value = (float)result_Sum_value * Factor;          
        }
    }
}
