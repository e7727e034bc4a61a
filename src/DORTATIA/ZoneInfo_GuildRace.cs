/*
 * Reads guild race zone rows of zone index, day type, stage index and description into records
 * keyed by Zone_Index, and returns a record for a zone or null.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ZoneInfo_GuildRaceData
    {
        public int Zone_Index;
        public DAY_TYPE Day_Type;
        public int Stage_Index;
        public string Description;
    }

    public class ZoneInfo_GuildRace : CSVLoader<ZoneInfo_GuildRaceData>
    {
        public ZoneInfo_GuildRace() : 
            base("ZoneInfo_GuildRace", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int index = 0;

            var Data = new ZoneInfo_GuildRaceData();
            // int.Parse throws FormatException for a non-integer zone or stage index, and a
            // repeated Zone_Index makes Add throw.
            Data.Zone_Index = int.Parse(_stat[index++]);
            Data.Day_Type = Util.ParseEnum<DAY_TYPE>(_stat[index++], false, true);
            Data.Stage_Index = int.Parse(_stat[index++]);
            Data.Description = _stat[index++];

            _dictionary.Add(Data.Zone_Index, Data);
        }
     

        //ZoneInfo 데이터 반환.
        public ZoneInfo_GuildRaceData Get_ZoneInfo_GuildRaceData(int ZoneIndex)
        {
            // An unknown ZoneIndex skips the indexer and yields null.
            if (_dictionary.ContainsKey(ZoneIndex))
            {
                return _dictionary[ZoneIndex];
            }
            return null;
        }
    }
}
