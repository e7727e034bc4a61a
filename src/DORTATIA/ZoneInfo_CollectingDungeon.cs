/*
 * Reads collecting dungeon rows of zone index, description, use type and four stage indices into
 * records keyed by ZoneIndex, and exposes the dictionary's enumerator.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
    public class ZoneInfo_CollectingDungeonInfoData
    {
        public int ZoneIndex;
        public string Des;
        public eUseType UseType;
        public int[] StageIndex;
    }

   

    public class ZoneInfo_CollectingDungeon : CSVLoader<ZoneInfo_CollectingDungeonInfoData>
    {
        public ZoneInfo_CollectingDungeon() : base("ZoneInfo_CollectingDungeon", "Data/BaseLoadInfo")
        {}

        public override void SetData(ref string[] _stat)
        {
            int index = 0;

            var Data = new ZoneInfo_CollectingDungeonInfoData();
            Data.ZoneIndex = int.Parse(_stat[index++]);
            Data.Des = _stat[index++];
            Data.UseType = Util.ParseEnum<eUseType>(_stat[index++], false, true);
            // Four stage columns follow, 3 through 6; each goes through int.Parse, so a blank or
            // non-numeric cell throws FormatException.
            Data.StageIndex = new int[4];
            for (int i = 0; i < Data.StageIndex.Length; i++)
                Data.StageIndex[i] = int.Parse(_stat[index++]);

            _dictionary.Add(Data.ZoneIndex, Data);
        }

        /// <summary>
        /// A public GetEnumerator lets foreach run over the loader directly; changing the table
        /// while enumerating makes the enumerator throw InvalidOperationException.
        /// </summary>
        public Dictionary<int, ZoneInfo_CollectingDungeonInfoData>.Enumerator GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }
    }
}
