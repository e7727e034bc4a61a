/*
 * Loads accessory option rows into a multi-key loader keyed by slot position and finds the row for
 * a given slot and item grade. Each row has 39 columns: slot, grade and check rate, then twelve
 * stats with three columns each, in Rate, Min, Max order. Rows for several grades can share one
 * slot key. GetData first fetches that slot's list and then searches it for the requested grade.
 */
using UnityEngine;
namespace DORTATIA
{
    public class ItemAccessoriesOptionData
    {
        /// <summary>
        /// Slot_Position starts as None and is replaced by the first column when a row loads.
        /// </summary>
        public eItemSlotType Slot_Position = eItemSlotType.None;
        public int Item_Grade = 0;
        public int Check_Rate = 0;
        public int Accuracy_Rate = 0;
        public int Accuracy_Min = 0;
        public int Accuracy_Max = 0;
        public int Critical_Rate = 0;
        public int Critical_Min = 0;
        public int Critical_Max = 0;
        public int Critical_Damage_Rate = 0;
        public int Critical_Damage_Min = 0;
        public int Critical_Damage_Max = 0;
        public int Effect_Accuracy_Rate = 0;
        public int Effect_Accuracy_Min = 0;
        public int Effect_Accuracy_Max = 0;
        public int Evasion_Rate = 0;
        public int Evasion_Min = 0;
        public int Evasion_Max = 0;
        public int Block_Rate = 0;
        public int Block_Min = 0;
        public int Block_Max = 0;
        public int Effect_Resist_Rate = 0;
        public int Effect_Resist_Min = 0;
        public int Effect_Resist_Max = 0;
        public int Justice_Resist_Rate = 0;
        public int Justice_Resist_Min = 0;
        public int Justice_Resist_Max = 0;
        public int Proprieties_Resist_Rate = 0;
        public int Proprieties_Resist_Min = 0;
        public int Proprieties_Resist_Max = 0;
        public int Benevolence_Resist_Rate = 0;
        public int Benevolence_Resist_Min = 0;
        public int Benevolence_Resist_Max = 0;
        public int Wisdom_Resist_Rate = 0;
        public int Wisdom_Resist_Min = 0;
        public int Wisdom_Resist_Max = 0;
        public int ItemEffect_Rate = 0;
        public int ItemEffect_Min = 0;
        public int ItemEffect_Max = 0;
    }

    public class ItemAccessoriesOption : CSVLoaderMultiKey<ItemAccessoriesOptionData>
    {
        public ItemAccessoriesOption() : base("ItemAccessoriesOption", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Stat k, counted from 0, occupies columns 3+3k to 5+3k. For example, Evasion is stat 4,
        /// so Evasion_Rate is column 15; ItemEffect is stat 11, taking columns 36 to 38. A row with
        /// fewer than 39 cells runs past the end of the array and throws.
        /// </summary>
        public override void SetData(ref string[] column_)
        {
            int iInx = 0;
            ItemAccessoriesOptionData _accessoriesOptionData = new ItemAccessoriesOptionData();

            // The slot enum comes first because it becomes the row's key.
            _accessoriesOptionData.Slot_Position = ParseEnum<eItemSlotType>(column_[iInx++], true);
            _accessoriesOptionData.Item_Grade = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Check_Rate = ParseInt(column_[iInx++]);
            // The twelve stat triples are read in the same order as the fields are declared, so
            // adding a stat needs both a new field and a new read at the matching column.
            _accessoriesOptionData.Accuracy_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Accuracy_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Accuracy_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Critical_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Critical_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Critical_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Critical_Damage_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Critical_Damage_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Critical_Damage_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Effect_Accuracy_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Effect_Accuracy_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Effect_Accuracy_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Evasion_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Evasion_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Evasion_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Block_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Block_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Block_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Effect_Resist_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Effect_Resist_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Effect_Resist_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Justice_Resist_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Justice_Resist_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Justice_Resist_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Proprieties_Resist_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Proprieties_Resist_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Proprieties_Resist_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Benevolence_Resist_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Benevolence_Resist_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Benevolence_Resist_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Wisdom_Resist_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Wisdom_Resist_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.Wisdom_Resist_Max = ParseInt(column_[iInx++]);
            _accessoriesOptionData.ItemEffect_Rate = ParseInt(column_[iInx++]);
            _accessoriesOptionData.ItemEffect_Min = ParseInt(column_[iInx++]);
            _accessoriesOptionData.ItemEffect_Max = ParseInt(column_[iInx++]);

            // The enum is cast to int because the multi-key loader uses integer keys. Rows for the
            // same slot accumulate under one key.
            _dictionary.Add((int)_accessoriesOptionData.Slot_Position, _accessoriesOptionData);
        }

        /// <summary>
        /// The search runs in two steps: the slot picks the list, then the grade picks the row
        /// within it.
        /// </summary>
        public ItemAccessoriesOptionData GetData(eItemSlotType itemSlotType_, int itemGrade_)
        {
            // This calls the base overload that takes an int key. It differs from this method,
            // which takes a slot enum and a grade.
            var _list = GetData((int)itemSlotType_);
            // Bails out with null when the slot has no list or the list is empty, so Find is never
            // called on a missing list.
            if (_list.IsNullOrEmpty() == true)
                return null;

            // Find returns the first row with the requested grade, or null when none matches.
            return _list.Find(data => data.Item_Grade == itemGrade_);
        }
    }
}
