/*
 * Loads the ItemReleaseInfo table. Each row is an item grade followed by release prices for
 * weapon, armor and accessory items, and is stored keyed by the grade.
 */
namespace DORTATIA
{
    public class ItemReleaseInfoData
    {
        public int ItemGrade;
        public int WeaponReleasePrice;
        public int ArmorReleasePrice;
        public int AccessoryReleasePrice;
    }

    public class ItemReleaseInfo : CSVLoader<ItemReleaseInfoData>
    {
        public ItemReleaseInfo()
            : base("ItemReleaseInfo", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Exactly four cells are read. Extra trailing cells are ignored, and a row with fewer than
        /// four raises IndexOutOfRangeException on the array access.
        /// </summary>
        public override void SetData(ref string[] colums_)
        {
            int i = 0;
            ItemReleaseInfoData newData = new ItemReleaseInfoData();
            newData.ItemGrade = ParseInt(colums_[i++]);
            newData.WeaponReleasePrice = ParseInt(colums_[i++]);
            newData.ArmorReleasePrice = ParseInt(colums_[i++]);
            newData.AccessoryReleasePrice = ParseInt(colums_[i++]);
            _dictionary.Add(newData.ItemGrade, newData);
        }
    }
}
