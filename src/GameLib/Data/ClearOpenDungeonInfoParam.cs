/*
 * Pairs a zone index with a stage index, both zeroed by Initialize at construction and again
 * whenever Initialize is called to reuse the instance.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class ClearOpenDungeonInfoParam
    {
        public ClearOpenDungeonInfoParam()
        {
            Initialize();
        }
        
        public int ZoneIndex { get; set; }           // 열린 지역 인덱스

        public int StageIndex { get; set; }          // 스테이지 인덱스

        public void Initialize()
        {
            ZoneIndex = 0;

            StageIndex = 0;
        }
    }
}
