/*
 * Holds per-grade item settings: the experience and reinforce prices a target needs, upgrade
 * arrays for weapon, armor and accessories, and a promotion price. The four arrays are stored by
 * reference and every setter is public, so callers can change them after construction.
 */
namespace GameLib.Data
{
    public class ItemContentsInfo
    {
        public ItemContentsInfo(int itemGrade,
            int targetNeedExp,
            int[] targetReinforcePrices,
            int[] weaponUpgrade,
            int[] armorUpgrade,
            int[] accessoriesUpgrade,
            int promotionPrice)
        {
            Item_Grade = itemGrade;
            Target_Need_Exp = targetNeedExp;
            Target_Reinforce_Prices = targetReinforcePrices;
            Weapon_Upgrade = weaponUpgrade;
            Armor_Upgrade = armorUpgrade;
            Accessories_Upgrade = accessoriesUpgrade;
            Promotion_Price = promotionPrice;
        }

        public int Item_Grade { get; set; }
        public int Target_Need_Exp { get; set; }
        public int[] Target_Reinforce_Prices { get; set; }
        public int[] Weapon_Upgrade { get; set; }
        public int[] Armor_Upgrade { get; set; }
        public int[] Accessories_Upgrade { get; set; }
        public int Promotion_Price { get; set; }
    }
}
