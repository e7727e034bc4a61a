/*
 * Loads item evolution rows of eight integer columns into a dictionary keyed by Target_Item_Index.
 * Each row describes a target item and grade, a material item, grade and count, a price, and the
 * item and count that result.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ItemEvolutionInfoData
    {
        public int Target_Item_Index = 0;
        public int Target_Item_Grade = 0;
        public int Material_Item_Index = 0;
        public int Material_Item_Grade = 0;
        public int Material_Count = 0;
        public int Evolution_Price = 0;
        public int Create_Item_Index = 0;
        public int Create_Count = 0;
    }

    public class ItemEvolutionInfo : CSVLoader<ItemEvolutionInfoData>
    {
        public ItemEvolutionInfo() : base("ItemEvolutionInfo", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            ItemEvolutionInfoData _pData = new ItemEvolutionInfoData();
            _pData.Target_Item_Index = int.Parse (_stat[iIndex++]);
            _pData.Target_Item_Grade = int.Parse (_stat[iIndex++]);
            _pData.Material_Item_Index = int.Parse (_stat[iIndex++]);
            _pData.Material_Item_Grade = int.Parse (_stat[iIndex++]);
            _pData.Material_Count = int.Parse (_stat[iIndex++]);
            _pData.Evolution_Price = int.Parse (_stat[iIndex++]);
            _pData.Create_Item_Index = int.Parse (_stat[iIndex++]);
            _pData.Create_Count = int.Parse (_stat[iIndex++]);
            
            // The key is the target item index alone, so each target item can have only one
            // evolution row; a second row for it makes Add throw.
            _dictionary.Add(_pData.Target_Item_Index, _pData);
        }
    }
}
