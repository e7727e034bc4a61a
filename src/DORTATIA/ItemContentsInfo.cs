/*
 * Loads per-grade item rows of 21 integer columns into a dictionary keyed by Item_Grade. The first
 * five columns are scalars, followed by three five-value upgrade arrays for weapon, armor and
 * accessories, and finally the promotion price. The reads are sequential, so each array's length
 * decides where the next group of columns begins.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ItemContentsInfoData
    {
        public int Item_Grade = 0;
        public int Target_Need_Exp = 0;
        public int Weapon_Target_Reinforce_Price = 0;
        public int Armor_Target_Reinforce_Price = 0;
        public int Accessories_Target_Reinforce_Price = 0;
        /// <summary>
        /// The three arrays stay null until a row is loaded and each is then filled with exactly
        /// five values.
        /// </summary>
        public int[] Weapon_Upgrade = null;
        public int[] Armor_Upgrade = null;
        public int[] Accessories_Upgrade = null;
        public int Promotion_Price = 0;
    }

    public class ItemContentsInfo : CSVLoader<ItemContentsInfoData>
    {
        public ItemContentsInfo() : base("ItemContentsInfo", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] column_)
        {
            int iInx = 0;
            ItemContentsInfoData _itemContentsInfoData = new ItemContentsInfoData();

            _itemContentsInfoData.Item_Grade = ParseInt(column_[iInx++]);
            _itemContentsInfoData.Target_Need_Exp = ParseInt(column_[iInx++]);
            _itemContentsInfoData.Weapon_Target_Reinforce_Price = ParseInt(column_[iInx++]);
            _itemContentsInfoData.Armor_Target_Reinforce_Price = ParseInt(column_[iInx++]);
            _itemContentsInfoData.Accessories_Target_Reinforce_Price = ParseInt(column_[iInx++]);

            //지정 숫자 5 고정이 변하면 여기를 변경하세요
            _itemContentsInfoData.Weapon_Upgrade = new int[5];
            // The loops run over the array length, so changing any allocated size shifts every
            // later column. With sizes of 5, the weapon values come from columns 5 to 9, armor
            // from 10 to 14, accessories from 15 to 19, and Promotion_Price from column 20.
            for (int i = 0; i < _itemContentsInfoData.Weapon_Upgrade.Length; i++)
            {
                _itemContentsInfoData.Weapon_Upgrade[i] = ParseInt(column_[iInx++]);
            }
            //지정 숫자 5 고정이 변하면 여기를 변경하세요
            _itemContentsInfoData.Armor_Upgrade = new int[5];
            for (int i = 0; i < _itemContentsInfoData.Armor_Upgrade.Length; i++)
            {
                _itemContentsInfoData.Armor_Upgrade[i] = ParseInt(column_[iInx++]);
            }
            //지정 숫자 5 고정이 변하면 여기를 변경하세요
            _itemContentsInfoData.Accessories_Upgrade = new int[5];
            for (int i = 0; i < _itemContentsInfoData.Accessories_Upgrade.Length; i++)
            {
                _itemContentsInfoData.Accessories_Upgrade[i] = ParseInt(column_[iInx++]);
            }
            _itemContentsInfoData.Promotion_Price = ParseInt(column_[iInx++]);

            // A repeated grade makes Add throw.
            _dictionary.Add(_itemContentsInfoData.Item_Grade, _itemContentsInfoData);
        }
    }
}
