/*
 * Reads exam tower rows of zone, floor and stage index into a multi-key loader keyed by
 * Zone_Index, and as a side effect raises the DataManager's maximum zone and stage indices to the
 * largest values seen.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ZoneInfo_ExamTowerData
    {
        public int Zone_Index;
        public int Floor_Index;
        public int Floor_Stage_Index;
    }


    public class ZoneInfo_ExamTower : CSVLoaderMultiKey<ZoneInfo_ExamTowerData>
    {
        public ZoneInfo_ExamTower() : 
            base("ZoneInfo_ExamTower", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] columns_)
        {
            int columns = 0;

            ZoneInfo_ExamTowerData data = new ZoneInfo_ExamTowerData();
            data.Zone_Index = ParseInt(columns_[columns++]);
            data.Floor_Index = ParseInt(columns_[columns++]);
            data.Floor_Stage_Index = ParseInt(columns_[columns++]);

            // These checks only raise the stored maxima: stage values 10, 30, 20 leave
            // MaxExamTowerStageIndex at 30, unless it already held more.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerZoneIndex < data.Zone_Index)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerZoneIndex = data.Zone_Index;
            }

            if (MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerStageIndex < data.Floor_Stage_Index)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerStageIndex = data.Floor_Stage_Index;
            }  


            _dictionary.Add(data.Zone_Index, data);
        }
    }
}
