/*
 * Loads the taboo tower zone table, one row per floor stage, and answers lookups between floor
 * indices and stage indices. GetData hands back the rows of a zone as a list. The search methods
 * walk zones 1 through a caller-given maximum in order, so the first matching row wins.
 */
using System.Collections.Generic;

namespace DORTATIA
{
    public class ZoneInfoData_TabooTower
    {
        public int Zone_Index;

        public int Floor_Index;

        public int Floor_Stage_Index;

        public string Des;
    }

    public class ZoneInfo_TabooTower : CSVLoaderMultiKey<ZoneInfoData_TabooTower>
    {
        public ZoneInfo_TabooTower() : base("ZoneInfo_TabooTower", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int index = 0;

            ZoneInfoData_TabooTower zoneInfo = new ZoneInfoData_TabooTower();
            // Columns are read in the order zone, floor, floor stage, then description.
            zoneInfo.Zone_Index = int.Parse(_stat[index++]);
            zoneInfo.Floor_Index = int.Parse(_stat[index++]);
            zoneInfo.Floor_Stage_Index = int.Parse(_stat[index++]);
            zoneInfo.Des = _stat[index++];
            _dictionary.Add(zoneInfo.Zone_Index, zoneInfo);
        }

        public List<ZoneInfoData_TabooTower> GetZoneInfoData(int ZoneIndex)
        {
            // Passes GetData's list for the zone straight through, or null when there is none.
            List<ZoneInfoData_TabooTower> zoneInfoData = GetData(ZoneIndex);
            if (zoneInfoData != null)
                return zoneInfoData;
            return null;
        }

        // 클리어한 FloorStageIndex -> FloorIndex
        public int GetClearFloorIndex(int MaxZoneIndex, int iFloorStageIndex)
        {
            // Zones are scanned from 1 up to MaxZoneIndex inclusive. The result is 0 when
            // MaxZoneIndex is below 1 or no row holds the stage index. For example, if stage 305
            // sits in zone 2's list, that row's floor is returned.
            for (int i = 1; i <= MaxZoneIndex; i++)
            {
                List<ZoneInfoData_TabooTower> zoneInfoData = GetData(i);
                for (int j = 0, cnt = zoneInfoData.Count; j < cnt; j++)
                {
                    if (iFloorStageIndex == zoneInfoData[j].Floor_Stage_Index)
                    {
                        return zoneInfoData[j].Floor_Index;
                    }
                }
            }
            return 0;
        }

        // 현재 진행할 FloorIndex -> FloorStageIndex
        public int GetClearStageIndex(int MaxZoneIndex, int FloorIndex)
        {
            // This is the same scan as GetClearFloorIndex but matched on floor, and 0 means no row
            // was found.
            for (int i = 1; i <= MaxZoneIndex; i++)
            {
                List<ZoneInfoData_TabooTower> zoneInfoData = GetData(i);
                for (int j = 0, cnt = zoneInfoData.Count; j < cnt; j++)
                {
                    if (FloorIndex == zoneInfoData[j].Floor_Index)
                    {
                        return zoneInfoData[j].Floor_Stage_Index;
                    }
                }
            }
            return 0;
        }

        // LastZoneIndex 로 Last FloorIndex 와 LastStageIndex 을 알아낸다.
        public void GetLastZoneInfoData(int LastZoneIndex, ref int LastFloorIndex, ref int LastStageIndex)
        {
            List<ZoneInfoData_TabooTower> zoneInfoData = GetData(LastZoneIndex);
            if (zoneInfoData != null)
            {
                // Only the final row of the zone's list is read. For an empty list, last is -1,
                // and both ref values keep whatever the caller passed in.
                int last = zoneInfoData.Count - 1;
                if (last >= 0 && last < zoneInfoData.Count)
                {
                    LastFloorIndex = zoneInfoData[last].Floor_Index;
                    LastStageIndex = zoneInfoData[last].Floor_Stage_Index;
                }
            }
        }
    }
}
