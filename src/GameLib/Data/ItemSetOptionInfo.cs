/*
 * Carries one set option: its index and name, ten integer stat bonuses, a per-weapon-group resist
 * array and an item effect index. The single constructor assigns every property and private
 * setters keep the property values fixed afterward, so no instance exists without a full argument
 * list.
 */
namespace GameLib.Data
{
    public class ItemSetOptionInfo
    {
        /// <summary>
        /// Most arguments are adjacent ints in the same order as the properties below, so a swapped
        /// pair still compiles; match positions carefully.
        /// </summary>
        public ItemSetOptionInfo(int setOpIndex, string setOpName, int attackPoint, int defencePoint, int healthPoint, int accuracy, int critical, int criticalDamage, int effectAccuracy, int evasion, int block, int effectResist, int[] weaponGroupResist, int itemEffectIndex)
        {
            Set_Op_Index = setOpIndex;
            Set_Op_Name = setOpName;
            AttackPoint = attackPoint;
            DefencePoint = defencePoint;
            HealthPoint = healthPoint;
            Accuracy = accuracy;
            Critical = critical;
            Critical_Damage = criticalDamage;
            Effect_Accuracy = effectAccuracy;
            Evasion = evasion;
            Block = block;
            Effect_Resist = effectResist;
            // Stores the caller's array reference, so later changes to its elements show through
            // WeaponGroup_Resist.
            WeaponGroup_Resist = weaponGroupResist;
            ItemEffect_Index = itemEffectIndex;
        }

        #region BaseData

        public int Set_Op_Index { get; private set; }       // 장착 옵션 인덱스
        public string Set_Op_Name { get; private set; }     // 장착 옵션 이름

        public int AttackPoint { get; private set; }
        public int DefencePoint { get; private set; }
        public int HealthPoint { get; private set; }
        public int Accuracy { get; private set; }
        public int Critical { get; private set; }
        public int Critical_Damage { get; private set; }
        public int Effect_Accuracy { get; private set; }
        public int Evasion { get; private set; }
        public int Block { get; private set; }
        public int Effect_Resist { get; private set; }
        public int[] WeaponGroup_Resist { get; private set; }
        public int ItemEffect_Index { get; private set; }


        #endregion
    }
}
