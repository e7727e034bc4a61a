/*
 * Loads the ItemWeaponOption table into ItemWeaponOptionData records keyed by item grade. After
 * the grade and Check_Rate, a row holds four stat groups: accuracy, critical, critical damage and
 * effect accuracy. Each group is a rate followed by a minimum and a maximum, giving fourteen
 * integer cells in all.
 */
namespace DORTATIA
{
    public class ItemWeaponOptionData
    {
        public int Item_Grade;
        public int Check_Rate;
        public int Weapon_Accuracy_Rate;
        public int Weapon_Accuracy_Min;
        public int Weapon_Accuracy_Max;
        public int Weapon_Critical_Rate;
        public int Weapon_Critical_Min;
        public int Weapon_Critical_Max;
        public int Weapon_Critical_Damage_Rate;
        public int Weapon_Critical_Damage_Min;
        public int Weapon_Critical_Damage_Max;
        public int Weapon_Effect_Accuracy_Rate;
        public int Weapon_Effect_Accuracy_Min;
        public int Weapon_Effect_Accuracy_Max;
    }

    public class ItemWeaponOption : CSVLoader<ItemWeaponOptionData>
    {
        public ItemWeaponOption()
            : base("ItemWeaponOption", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Every cell here goes through the base loader's ParseInt, unlike the loaders that call
        /// int.Parse directly.
        /// </summary>
        public override void SetData(ref string[] column_)
        {
            int i = 0;
            ItemWeaponOptionData newData = new ItemWeaponOptionData();
            // Each group is read as rate, min, max. A new group has to be added as three
            // consecutive cells in that order, or every later column will be misread.
            newData.Item_Grade = ParseInt(column_[i++]);
            newData.Check_Rate = ParseInt(column_[i++]);
            newData.Weapon_Accuracy_Rate = ParseInt(column_[i++]);
            newData.Weapon_Accuracy_Min = ParseInt(column_[i++]);
            newData.Weapon_Accuracy_Max = ParseInt(column_[i++]);
            newData.Weapon_Critical_Rate = ParseInt(column_[i++]);
            newData.Weapon_Critical_Min = ParseInt(column_[i++]);
            newData.Weapon_Critical_Max = ParseInt(column_[i++]);
            newData.Weapon_Critical_Damage_Rate = ParseInt(column_[i++]);
            newData.Weapon_Critical_Damage_Min = ParseInt(column_[i++]);
            newData.Weapon_Critical_Damage_Max = ParseInt(column_[i++]);
            newData.Weapon_Effect_Accuracy_Rate = ParseInt(column_[i++]);
            newData.Weapon_Effect_Accuracy_Min = ParseInt(column_[i++]);
            newData.Weapon_Effect_Accuracy_Max = ParseInt(column_[i++]);
            _dictionary.Add(newData.Item_Grade, newData);
        }

    }
}
