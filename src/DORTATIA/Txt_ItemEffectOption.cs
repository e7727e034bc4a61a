/*
 * Reads item effect option rows of three columns, effect index, name and description, into records
 * keyed by ItemEffectIndex; this class adds no lookup of its own, so reads go through the base
 * loader.
 */
using System;
using UnityEngine;

namespace DORTATIA
{
    [Serializable]
    public class Txt_ItemEffectOptionInfoData
    {
        public int ItemEffectIndex;
        public string ItemEffect_Name;
        public string ItemEffect_Des;
    }


    public class Txt_ItemEffectOption : CSVLoader<Txt_ItemEffectOptionInfoData>
    {
        public Txt_ItemEffectOption()
            : base("Txt_ItemEffectOption", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] column_)
        {
            // 값 읽기 시작 //  
            int index = 0;

            Txt_ItemEffectOptionInfoData data = new Txt_ItemEffectOptionInfoData();

            data.ItemEffectIndex = ParseInt(column_[index++]);
            data.ItemEffect_Name = ParseString(column_[index++]);
            data.ItemEffect_Des = ParseString(column_[index++]);

            // A second row with the same ItemEffectIndex makes this Add throw ArgumentException.
            _dictionary.Add(data.ItemEffectIndex, data);
        }
    }
}
