/*
 * Defines the shared base for the stat totals: eight collect steps that subclasses override to
 * copy values from a BaseObject, a Calculate step that writes result_Sum_value, and flat and
 * percent adjustments applied on top. collectValue runs the collect steps in a fixed order, then
 * Calculate, then returns GetValue, which adds the flat adjustments and clamps at zero.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class Battle_SUM
    {
        public BaseObject _baseObject;
        public ObscuredFloat result_Sum_value = 0.0f;
        /// <summary>
        /// GetValue subtracts and adds these flat amounts on top of the calculated result; they
        /// persist across Calculate calls until the Add, Del or Set methods change them.
        /// </summary>
        public ObscuredFloat reduce_value = 0.0f;
        public ObscuredFloat increase_value = 0.0f;
        public ObscuredFloat inputReducePercent = 0.0f;


        /// <summary>
        /// Subclass constructors chain to this parameterless constructor implicitly and assign
        /// _baseObject themselves.
        /// </summary>
        public Battle_SUM() { }

        public Battle_SUM(BaseObject inputObject)
        {
        }
        public virtual void collect_CHARACTER() { }
        public virtual void collect_ITEM() { }
        public virtual void collect_SKILL_CARD() { }
        public virtual void collect_TALENT() { }
        public virtual void collect_GUILD_BUFF() { }
        public virtual void collect_PASSIVE_BUFF_RATIO() { }
        public virtual void collect_ACTIVE_BUFF_SUM() { }
        public virtual void collect_ACTIVE_DEBUFF_SUM() { }

        public virtual float collectValue()
        {
            collect_CHARACTER();
            collect_ITEM();
            collect_SKILL_CARD();
            collect_TALENT();
            collect_GUILD_BUFF();
            collect_PASSIVE_BUFF_RATIO();
            collect_ACTIVE_BUFF_SUM();
            collect_ACTIVE_DEBUFF_SUM();
            Calculate();

            return GetValue();
        }

        public virtual void Calculate() {
            collect_CHARACTER();
            collect_ITEM();
            collect_SKILL_CARD();
            collect_TALENT();
            collect_GUILD_BUFF();
            collect_PASSIVE_BUFF_RATIO();
            collect_ACTIVE_BUFF_SUM();
            collect_ACTIVE_DEBUFF_SUM();
        }

        // 감소율수치 계산 두번 이상 하지말것.
        public virtual float Calculate_ReducePer()
        {
            float fReducePer = 100.0f - inputReducePercent;
            // The percent applies to the current stored result, so 30 turns 100 into 70; a value
            // above 100 makes the result negative before GetValue clamps it.
            result_Sum_value = (float)result_Sum_value * (fReducePer * 0.01f);

            return result_Sum_value;
        }

        public virtual float GetValue() {
            // Example: result 100, reduce 30 and increase 10 give 80; result 20 with reduce 30
            // gives 0.
            float value = (float)result_Sum_value - (float)reduce_value + (float)increase_value;

            if (value <= 0)
                return 0;

            return value;
        }

        public virtual void AddReduceValue(float reduceValue) { reduce_value += reduceValue; }
        public virtual void DelReduceValue(float reduceValue) { reduce_value -= reduceValue; }
        public virtual void SetReduceValue(float reduceValue) { reduce_value = reduceValue; }

        public virtual void AddincreaseValue(float increaseValue) { increase_value += increaseValue; }
        public virtual void DelincreaseValue(float increaseValue) { increase_value -= increaseValue; }
        public virtual void SetincreaseValue(float increaseValue) { increase_value = increaseValue; }

        public virtual void Set_ReducePer(float inputReducePercent) { this.inputReducePercent = inputReducePercent; }
    }
}
