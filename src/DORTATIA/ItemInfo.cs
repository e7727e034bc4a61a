/*
 * Turns each row of the ItemInfo table into an ItemInfoData and stores it keyed by its index
 * column. The base loader is given the table name and the Data/BaseLoadInfo path, and SetData
 * handles one row per call. Cells are read strictly left to right through a running counter, so
 * the column order in the file must match the order of the assignments below.
 */
using Packet;

namespace DORTATIA
{
    public class ItemInfo : CSVLoader<ItemInfoData>
    {
        public ItemInfo()
            : base("ItemInfo", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] column_)
        {
            int i = 0;
            ItemInfoData newData = new ItemInfoData();
            newData.index = ParseInt(column_[i++]);
            // Column 1 is stepped over without being stored, so CharacterRank comes from column 2.
            // Removing this line would shift every later field by one column.
            i++;
            newData.CharacterRank = ParseEnum<eItemCharacterRank>(column_[i++], true);
            newData.Item_Grade = ParseInt(column_[i++]);
            newData.eItem_Type = ParseEnum<Packet.DataType.eItemType>(column_[i++], true);
            newData.eSlot_Position = ParseEnum<eItemSlotType>(column_[i++], true);
            newData.Material_Type = ParseEnum<Packet.DataType.eItemMaterialType>(column_[i++], true);
            newData.Sell_Price = ParseInt(column_[i++]);
            newData.Max_StackCount = ParseInt(column_[i++]);
            newData.Max_Reinforce = ParseInt(column_[i++]);
            newData.Max_UltimateReinforce = ParseInt(column_[i++]);
            newData.Reinforce_Exp_Ratio = ParseInt(column_[i++]);
            newData.Min_WeaponAttackPoint = ParseInt(column_[i++]);
            newData.Max_WeaponAttackPoint = ParseInt(column_[i++]);
            newData.Min_DefencePoint = ParseInt(column_[i++]);
            newData.Max_DefencePoint = ParseInt(column_[i++]);
            newData.Min_HealthPoint = ParseInt(column_[i++]);
            newData.Max_HealthPoint = ParseInt(column_[i++]);
            newData.Sub_Option_Count = ParseInt(column_[i++]);
            newData.Set_Index = ParseInt(column_[i++]);
            _dictionary.Add(newData.index, newData);
        }
    }
}
