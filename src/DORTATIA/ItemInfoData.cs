/*
 * Declares a serializable item record with enum and integer fields. Its enum fields start at
 * Norank, Max, None and Max, and its numbers at zero, until something assigns them.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
    [System.Serializable]
    public class ItemInfoData
    {
        public int index = 0;
        public int Item_Grade = 0;
        public eItemCharacterRank CharacterRank = eItemCharacterRank.Norank;
        public eItemType eItem_Type = eItemType.Max;
        public eItemSlotType eSlot_Position = eItemSlotType.None;
        public eItemMaterialType Material_Type = eItemMaterialType.Max;
        public int Sell_Price = 0;
        public int Max_StackCount = 0;
        public int Max_Reinforce = 0;
        public int Max_UltimateReinforce = 0;
        public int Reinforce_Exp_Ratio = 0;
        /// <summary>
        /// Weapon attack, defence and health are each stored as a min/max pair of integers.
        /// </summary>
        public int Min_WeaponAttackPoint = 0;
        public int Max_WeaponAttackPoint = 0;
        public int Min_DefencePoint = 0;
        public int Max_DefencePoint = 0;
        public int Min_HealthPoint = 0;
        public int Max_HealthPoint = 0;
        public int Sub_Option_Count = 0;
        public int Set_Index = 0;
    }
}
