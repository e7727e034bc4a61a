namespace GameLib.Data
{
    /// <summary>
    /// The constructor calls Initialize, so a new instance starts zeroed with an empty Des.
    /// </summary>
    public class TabooTowerZoneSetInfo
    {
        public TabooTowerZoneSetInfo()
        {
            this.Initialize();
        }

        /// <summary>
        /// 금기의 탑 지역 인덱스
        /// </summary>
        public int Zone_Index { get; set; }

        /// <summary>
        /// 금기의 탑 층 인덱스
        /// </summary>
        public int Floor_Index { get; set; }

        /// <summary>
        /// 금기의 탑 층 스테이지 인덱스
        /// </summary>
        public int Floor_Stage_Index { get; set; }

        /// <summary>
        /// 금기의 탑 지역 비고
        /// </summary>
        public string Des { get; set; }

        public void Initialize()
        {
            this.Zone_Index = 0;
            this.Floor_Index = 0;
            this.Floor_Stage_Index = 0;
            this.Des = string.Empty;
        }
    }
}
