/*
 * Loads the ItemSetOption table into ItemSetOptionInfoData records keyed by the set-option index.
 * A row is the index, a name, fourteen integer stat columns and an item-effect index, seventeen
 * cells in all, read in file order. The data class is marked [Serializable] so serializers accept
 * it as a whole.
 */
using System;
using UnityEngine;

namespace DORTATIA
{
    [Serializable]
    public class ItemSetOptionInfoData
    {
        // Set-Option 인덱스, 이름
        public int Set_Op_Index;
        public string Set_Op_Name;

        // 능력치[무기, 방어구, 장신구] 공통 Option
        public int AttackPoint;
        public int DefencePoint;
        public int HealthPoint;

        public int Accuracy;
        public int Critical;
        public int Critical_Damage;
        public int Effect_Accuracy;
        public int Evasion;
        public int Block;
        public int Effect_Resist;
        public int Justice_Resist;
        public int Proprieties_Resist;
        public int Benevolence_Resist;
        public int Wisdom_Resist;

        public int ItemEffect_Index;

        public ItemSetOptionInfoData()
        {
        }
    }

    public class ItemSetOption : CSVLoader<ItemSetOptionInfoData>
    {
        public ItemSetOption()
            : base("ItemSetOption", "Data/BaseLoadInfo")
        {
        }
        public override void SetData(ref string[] _stat)
        {
            int idx = 0;

            // 해당 자료형 객체 생성.
            ItemSetOptionInfoData TempData = new ItemSetOptionInfoData();

            // Uses int.Parse directly rather than the ParseInt helper, so an empty or non-numeric
            // cell here throws a FormatException.
            TempData.Set_Op_Index = int.Parse(_stat[idx++]);

            // The name is kept as the raw cell text, with no trimming or conversion.
            TempData.Set_Op_Name = _stat[idx++];
            TempData.AttackPoint = int.Parse(_stat[idx++]);
            TempData.DefencePoint = int.Parse(_stat[idx++]);
            TempData.HealthPoint = int.Parse(_stat[idx++]);

            TempData.Accuracy = int.Parse(_stat[idx++]);
            TempData.Critical = int.Parse(_stat[idx++]);
            TempData.Critical_Damage = int.Parse(_stat[idx++]);
            TempData.Effect_Accuracy = int.Parse(_stat[idx++]);
            TempData.Evasion = int.Parse(_stat[idx++]);
            TempData.Block = int.Parse(_stat[idx++]);
            TempData.Effect_Resist = int.Parse(_stat[idx++]);
            TempData.Justice_Resist = int.Parse(_stat[idx++]);
            TempData.Proprieties_Resist = int.Parse(_stat[idx++]);
            TempData.Benevolence_Resist = int.Parse(_stat[idx++]);
            TempData.Wisdom_Resist = int.Parse(_stat[idx++]);
            TempData.ItemEffect_Index = int.Parse(_stat[idx++]);

            // csv 파일 읽은대로 객체를 리스트에 추가.
            _dictionary.Add(TempData.Set_Op_Index, TempData);
        }
    }
}
