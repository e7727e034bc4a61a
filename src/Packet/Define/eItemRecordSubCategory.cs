/*
 * Item record subcategories, each prefixed by its eItemRecordCategory name and numbered in one
 * unbroken run from 0, so Max 23 is the count.
 */
namespace Packet.Define
{
    public enum eItemRecordSubCategory
    {
        Special1_All = 0,
        Special1_Weapon = 1,
        Special1_Armor = 2,
        Special1_Accessory = 3,
        Special2_All = 4,
        Special2_Weapon = 5,
        Special2_Armor = 6,
        Special2_Accessory = 7,
        /// <summary>
        /// The weapon, armor and accessory blocks hold six, three and four entries, the same
        /// numbers as the weapon, armor and accessory slot counts in CharacterDefine.
        /// </summary>
        Weapon_ArcaneSword = 8, 
        Weapon_PsychicBow = 9,
        Weapon_BlazePistol = 10, 
        Weapon_MentalStaff = 11,
        Weapon_DualBlade = 12,
        Weapon_EnergyGauntlet = 13, 
        Armor_Helmet = 14, 
        Armor_Armor = 15, 
        Armor_Glove = 16,
        Accessories_Accessories1 = 17, 
        Accessories_Accessories2 = 18, 
        Accessories_Accessories3 = 19,
        Accessories_Accessories4 = 20,
        Material_Reinforce = 21,
        Material_Etc = 22,
        Max = 23,
    }
}
