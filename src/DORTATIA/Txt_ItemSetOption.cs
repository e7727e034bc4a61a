/*
 * Reads item set option rows: an index, a name, then a fixed run of text lines whose count is
 * Const.ITEM_SET_OPTION_MAX_COUNT, stored under Set_Op_Index.
 */
using System;
using UnityEngine;

namespace DORTATIA
{
    [Serializable]
    public class Txt_ItemSetOptionInfoData
    {
        public int Set_Op_Index;
        public string Set_Op_Name;
        public string[] Set_Op_StringLine;

        public Txt_ItemSetOptionInfoData()
        {
            // This length is what the SetData loop iterates over.
            Set_Op_StringLine = new string[Const.ITEM_SET_OPTION_MAX_COUNT];
        }
    }


    public class Txt_ItemSetOption : CSVLoader<Txt_ItemSetOptionInfoData>
    {
        public Txt_ItemSetOption()
            : base("Txt_ItemSetOption", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] columns_)
        {
            // 값 읽기 시작 //  
            int column = 0;

            Txt_ItemSetOptionInfoData data = new Txt_ItemSetOptionInfoData();

            data.Set_Op_Index = ParseInt(columns_[column++]);
            data.Set_Op_Name = ParseString(columns_[column++], true);

            // Lines are read from column 2 onward, one per slot, so a row needs two plus the slot
            // count columns or indexing throws.
            for (int count = 0; count < data.Set_Op_StringLine.Length; count++)
                data.Set_Op_StringLine[count] = ParseString(columns_[column++], true);


            _dictionary.Add(data.Set_Op_Index, data);
        }
    }
}
