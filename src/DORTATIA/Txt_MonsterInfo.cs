/*
 * Reads monster text rows of index, name, icon, group name and description, keeping the four text
 * columns as split, and looks records up by Index.
 */
using UnityEngine;

namespace DORTATIA
{
    public class Txt_MonsterInfoData
    {
        public int Index;
        public string Name;
        public string Icon;
        public string Group_Name;
        public string Des;
    }

    public class Txt_MonsterInfo : CSVLoader<Txt_MonsterInfoData>
    {
        public Txt_MonsterInfo()
            : base("Txt_MonsterInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] stat_)
        {
            int col = 0;

            Txt_MonsterInfoData data = new Txt_MonsterInfoData();
            // int.Parse throws FormatException on a non-integer index; a row under five columns
            // throws IndexOutOfRangeException.
            data.Index = int.Parse(stat_[col++]);
            data.Name = stat_[col++];
            data.Icon = stat_[col++];
            data.Group_Name = stat_[col++];
            data.Des = stat_[col++];

            _dictionary.Add(data.Index, data);
        }

        public Txt_MonsterInfoData GetTxt_MonsterInfoData(int index)
        {
            Txt_MonsterInfoData data;
            // An unknown index fails ContainsKey and falls through to null.
            if (_dictionary.ContainsKey(index) && _dictionary.TryGetValue(index, out data))
                return data;

            return null;
        }
    }
}
