/*
 * Reads adventure zone name rows keyed by Zone_Index and reports how many rows are stored. The
 * difficulty column goes through ParseEnum, while the tab filter column is parsed as an integer
 * and cast.
 */
namespace DORTATIA
{
    public class Txt_ZoneInfo_AdventureData
    {
        public int Zone_Index;
        public eAdventureZoneDifficulty Zone_Difficult;
        public eAdventureZoneType Show_Index;               //구역 탭 필터 인덱스.
        public string Zone_Name_Main;
        public string Zone_Name_Sub;
    }

    //zoneIndex 별 구역명 테이블.
    public class Txt_ZoneInfo_Adventure : 
        CSVLoader<Txt_ZoneInfo_AdventureData>
    {
        public Txt_ZoneInfo_Adventure()
            : base("Txt_ZoneInfo_Adventure", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] column_)
        {
            int col = 0;

            Txt_ZoneInfo_AdventureData data = new Txt_ZoneInfo_AdventureData();

            data.Zone_Index = ParseInt(column_[col++]);
            data.Zone_Difficult = ParseEnum<eAdventureZoneDifficulty>(column_[col++], true);
            // The cast does no range check, so any integer in this column is kept even if
            // eAdventureZoneType has no member for it.
            data.Show_Index = (eAdventureZoneType)ParseInt(column_[col++]);
            data.Zone_Name_Main = ParseString(column_[col++]);
            data.Zone_Name_Sub = ParseString(column_[col++]);

            _dictionary.Add(data.Zone_Index, data);
        }

        public int GetTxt_ZoneInfoCount()
        {
            return _dictionary.Count;

        }
    }
}
