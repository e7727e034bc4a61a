/*
 * Reads ordeal tower rows of four integer columns, zone, reset group, floor and floor stage, into
 * a multi-key loader keyed by Zone_Index.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ZoneInfo_OrdealTowerData
    {
        public int Zone_Index;
        public int Reset_Group;
        public int Floor_Index;
        public int Floor_Stage_Index;
    }


    public class ZoneInfo_OrdealTower : CSVLoaderMultiKey<ZoneInfo_OrdealTowerData>
    {
        public ZoneInfo_OrdealTower() : 
            base("ZoneInfo_OrdealTower", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] columns_)
        {
            int columns = 0;

            ZoneInfo_OrdealTowerData data = new ZoneInfo_OrdealTowerData();
            // Columns are positional, so a row with fewer than four columns throws
            // IndexOutOfRangeException; the key is Zone_Index alone.
            data.Zone_Index = ParseInt(columns_[columns++]);
            data.Reset_Group = ParseInt(columns_[columns++]);
            data.Floor_Index = ParseInt(columns_[columns++]);
            data.Floor_Stage_Index = ParseInt(columns_[columns++]);

            _dictionary.Add(data.Zone_Index, data);
        }
    }
}
