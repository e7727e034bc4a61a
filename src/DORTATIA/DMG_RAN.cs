/*
 * Scales a stored damage value by a random factor between 0.9 and 1.1, so 1000 becomes anything
 * from 900 to 1100.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public class DMG_RAN : Battle_SUM    // 데미지 랜덤
    {
        public float Damage;

        public void collect(float inputattackDamage)
        {
            Damage = inputattackDamage;
        }

        public override void Calculate()
        {
            float Dmg_ran = Random.Range(0.9f,1.1f);

            result_Sum_value = Damage * Dmg_ran;
        }

        // result_Sum_value 변수가 ObscuredFloat 타입이라서 리턴값에서 형변환 해줌
        public override float GetValue()
        {
            // Each call draws a new factor, and this override skips the base reduce and increase
            // amounts and the zero clamp.
            Calculate();
            return result_Sum_value;
        }
    }
}
