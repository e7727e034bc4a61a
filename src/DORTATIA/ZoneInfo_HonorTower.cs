/*
 * Reads honor tower rows of four integer columns, zone, reset group, floor and floor stage, into a
 * multi-key loader keyed by Zone_Index.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ZoneInfo_HonorTowerData
    {
        public int Zone_Index;
        public int Reset_Group;
        public int Floor_Index;
        public int Floor_Stage_Index;
    }

    public class ZoneInfo_HonorTower : CSVLoaderMultiKey<ZoneInfo_HonorTowerData>
    {
        public ZoneInfo_HonorTower()
            : base("ZoneInfo_HonorTower", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] columns_)
        {
            int columns = 0;

            ZoneInfo_HonorTowerData data = new ZoneInfo_HonorTowerData();
            data.Zone_Index = ParseInt(columns_[columns++]);
            data.Reset_Group = ParseInt(columns_[columns++]);
            data.Floor_Index = ParseInt(columns_[columns++]);
            data.Floor_Stage_Index = ParseInt(columns_[columns++]);

            // Reset_Group and Floor_Index stay on the record only; neither is part of the key.
            _dictionary.Add(data.Zone_Index, data);
        }
    }
}
