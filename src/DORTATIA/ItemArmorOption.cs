/*
 * Loads armor option rows of 23 integer columns into a dictionary keyed by Item_Grade. Each row
 * has a grade and a check rate, then seven stats of three columns each in Rate, Min, Max order.
 * Armor rows carry no slot column, so each grade has exactly one armor row.
 */
using UnityEngine;
namespace DORTATIA
{
    /// <summary>
    /// Holds the same stat triples as the accessory rows up to Effect_Resist. It lacks the four
    /// named resist stats and ItemEffect, and has no slot position.
    /// </summary>
    public class ItemArmorOptionData
    {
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
    }

    public class ItemArmorOption : CSVLoader<ItemArmorOptionData>
    {
        public ItemArmorOption() : base("ItemArmorOption", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Stat k, counted from 0, occupies columns 2+3k to 4+3k. For example, Evasion_Rate is
        /// column 14 and Effect_Resist_Max is column 22.
        /// </summary>
        public override void SetData(ref string[] column_)
        {
            int iInx = 0;
            ItemArmorOptionData _armorlOptionData = new ItemArmorOptionData();

            _armorlOptionData.Item_Grade = ParseInt(column_[iInx++]);
            _armorlOptionData.Check_Rate = ParseInt(column_[iInx++]);
            _armorlOptionData.Accuracy_Rate = ParseInt(column_[iInx++]);
            _armorlOptionData.Accuracy_Min = ParseInt(column_[iInx++]);
            _armorlOptionData.Accuracy_Max = ParseInt(column_[iInx++]);
            _armorlOptionData.Critical_Rate = ParseInt(column_[iInx++]);
            _armorlOptionData.Critical_Min = ParseInt(column_[iInx++]);
            _armorlOptionData.Critical_Max = ParseInt(column_[iInx++]);
            _armorlOptionData.Critical_Damage_Rate = ParseInt(column_[iInx++]);
            _armorlOptionData.Critical_Damage_Min = ParseInt(column_[iInx++]);
            _armorlOptionData.Critical_Damage_Max = ParseInt(column_[iInx++]);
            _armorlOptionData.Effect_Accuracy_Rate = ParseInt(column_[iInx++]);
            _armorlOptionData.Effect_Accuracy_Min = ParseInt(column_[iInx++]);
            _armorlOptionData.Effect_Accuracy_Max = ParseInt(column_[iInx++]);
            _armorlOptionData.Evasion_Rate = ParseInt(column_[iInx++]);
            _armorlOptionData.Evasion_Min = ParseInt(column_[iInx++]);
            _armorlOptionData.Evasion_Max = ParseInt(column_[iInx++]);
            _armorlOptionData.Block_Rate = ParseInt(column_[iInx++]);
            _armorlOptionData.Block_Min = ParseInt(column_[iInx++]);
            _armorlOptionData.Block_Max = ParseInt(column_[iInx++]);
            _armorlOptionData.Effect_Resist_Rate = ParseInt(column_[iInx++]);
            _armorlOptionData.Effect_Resist_Min = ParseInt(column_[iInx++]);
            _armorlOptionData.Effect_Resist_Max = ParseInt(column_[iInx++]);

            // Keys are grades, so two rows with the same grade make Add throw.
            _dictionary.Add(_armorlOptionData.Item_Grade, _armorlOptionData);
        }
    }
}
