/*
 * Turns an accuracy total minus an evasion total into a hit percentage; collect must store both
 * totals before Calculate reads them.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class ACC_RATIO : Battle_SUM
    {
        public ACC_SUM Acc_Sum;
        public EVA_SUM Eva_Sum;

        public void collect(ACC_SUM acc, EVA_SUM eva)
        {
            Acc_Sum = acc;
            Eva_Sum = eva;
        }

        public override void Calculate()
        {
            float result = Acc_Sum.GetValue() - Eva_Sum.GetValue();

            if (result >= 1.0f)
            {
                result_Sum_value = 100.0f;
            }
            else
            {
                // A difference of 1 or more gives 100; any other difference goes through its
                // absolute value, so -1000 gives 100 - 1000 / 4300 * 100 ≈ 76.74.
                float unit = Mathf.Abs(result);
                result_Sum_value = 100 - (unit / (2500 + (unit * 1.8f)) * 100);
            }
        }


    }
}
