/*
 * Reads adventure zone rows into records keyed by Zone_Index, each with difficulty, tab type, act,
 * sub zone and fifteen stage indices, and offers two lookups over them.
 */
namespace DORTATIA
{
    public class ZoneInfoData_Adventure
    {
        public int Zone_Index;
        public eAdventureZoneDifficulty Zone_Difficulty;
        public eAdventureZoneType Show_Index;
        public eStoryActType Show_Act;
        public int Sub_Zone_Index;
        public int[] Stage_Index;
    }

    public class ZoneInfo_Adventure : CSVLoader<ZoneInfoData_Adventure>
    {
        public ZoneInfo_Adventure():
            base("ZoneInfo_Adventure","Data/BaseLoadInfo")
        {
        
        }

        public override void SetData(ref string[] column_)
        {
            int col = 0;

            ZoneInfoData_Adventure data = new ZoneInfoData_Adventure();
            
            data.Zone_Index = ParseInt(column_[col++]);
            data.Zone_Difficulty = ParseEnum<eAdventureZoneDifficulty>(column_[col++], true);
            data.Show_Index = (eAdventureZoneType)ParseInt(column_[col++]);
            data.Show_Act = (eStoryActType)ParseInt(column_[col++]);
            data.Sub_Zone_Index = ParseInt(column_[col++]);
            // Column 5 is skipped, so the fifteen stage indices come from columns 6 through 20 and
            // a row needs at least 21 columns.
            col++;

            data.Stage_Index = new int[15];
            for (int i = 0; i < data.Stage_Index.Length; i++)
            {
                data.Stage_Index[i] = ParseInt(column_[col++]);
            }

            // 던젼의 난이도가 많음.
            _dictionary.Add(data.Zone_Index, data);
        }


        //구역타입과 난이도로 리스트 가져오기.
        public ZoneInfoData_Adventure GetTypeZoneList(eAdventureZoneDifficulty difficultyType_, eAdventureZoneType showIndex_)
        {
            // Both difficulty and tab type must match; the record comes from the Value of the pair
            // Find returns.
            var zoneInfo = _dictionary.Find(data => data.Value.Zone_Difficulty == difficultyType_ && data.Value.Show_Index == showIndex_);
            return zoneInfo.Value;
        }

        //endless몬 존 인덱스 가져오기.
        public ZoneInfoData_Adventure GetLastZoneInfoData()
        {
            int infoCount = _dictionary.Count;
            // The entry count serves as the key, so with 20 rows keyed 1 to 20 this returns key
            // 20, while keys 0 to 19 give null.
            if (_dictionary.ContainsKey(infoCount))
            {
                ZoneInfoData_Adventure data = _dictionary[infoCount];
                return data;
            }

            return null;
        }
    }
}
