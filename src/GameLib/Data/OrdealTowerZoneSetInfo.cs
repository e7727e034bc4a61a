/*
 * Places one stage within a tower layout by zone index, reset group, floor index and stage index
 * inside that floor, plus a description. The constructor runs Initialize, which zeroes the numbers
 * and empties the description; public setters let callers fill the rest.
 */
namespace GameLib.Data
{
    public class OrdealTowerZoneSetInfo
    {
        public OrdealTowerZoneSetInfo()
        {
            Initialize();
        }

        #region BaseData

        public int Zone_Index { get; set; }	        // 지역 인덱스

        public int Reset_Group { get; set; }	        // 스테이지 초기화 그룹

        public int Floor_Index { get; set; }	        // 층 인덱스

        public int Floor_Stage_Index { get; set; }	    // 층 내부 스테이지 인덱스

        public string Des { get; set; }	                // 설명

        #endregion


        public void Initialize()
        {
            Zone_Index = 0;

            Reset_Group = 0;

            Floor_Index = 0;

            Floor_Stage_Index = 0;

            Des = string.Empty;
        }
    }
}
