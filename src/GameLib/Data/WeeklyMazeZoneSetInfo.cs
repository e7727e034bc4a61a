using Packet.DataType;
using Packet.Define;
using System;

namespace GameLib.Data
{
    /// <summary>
    /// 주간 미궁 지역 셋팅 정보
    /// </summary>
    public class WeeklyMazeZoneSetInfo
    {
        public WeeklyMazeZoneSetInfo()
        {
            // Sized at 4 to be indexed by eStageDifficulty. The Initialize loop walks every enum
            // value and skips any, such as Max, that falls outside the array.
            this.StageIndexDifficult = new int[4];
        }

        /// <summary>
        /// 지역 인덱스
        /// </summary>
        public int Zone_Index { get; set; }

        /// <summary>
        /// 게시 비고
        /// </summary>
        public string Des { get; set; }

        /// <summary>
        /// 활성화 타입
        /// </summary>
        public eActive Active_Type { get; set; }

        /// <summary>
        /// eStageDifficulty 인덱스의 스테이지 인덱스
        /// </summary>
        public int[] StageIndexDifficult { get; set; }

        /// <summary>
        /// Initialize clears the contents but does not reallocate, and Active_Type is left
        /// unchanged.
        /// </summary>
        public void Initialize()
        {
            this.Zone_Index = 0;
            this.Des = string.Empty;

            foreach (eStageDifficulty element in Enum.GetValues(typeof(eStageDifficulty)))
            {
                if ((int)element >= StageIndexDifficult.Length)
                    continue;
                StageIndexDifficult[(int)element] = 0;
            }
        }
    }
}
