/*
 * Reads arena rows of stage index and description keyed by StageIndex and reports one stage index
 * from them.
 */
namespace DORTATIA
{
    public class ZoneInfo_ArenaInfo
    {
        public int StageIndex;
        public string Des;
    }

    public class ZoneInfo_Arena : CSVLoader<ZoneInfo_ArenaInfo>
    {
        public ZoneInfo_Arena()
            : base("ZoneInfo_Arena", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int column = 0;

            ZoneInfo_ArenaInfo data = new ZoneInfo_ArenaInfo();
            // int.Parse throws FormatException on a non-integer stage index.
            data.StageIndex = int.Parse(_stat[column++]);
            data.Des = _stat[column++];

            _dictionary.Add(data.StageIndex, data );
        }

        /// <summary>
        /// 아레나 스테이지 인덱스를 반환 합니다.
        /// </summary>
        /// <returns></returns>
        public int GetArenaStageIndex()
        {
            //아레나 인덱스는 하나만 존재함으로 첫번째 인덱스를 반환합니다.
            foreach (var i in _dictionary)
                return i.Key;
         

            // Reached only when the dictionary is empty; otherwise the loop above returns the
            // first key enumeration yields.
            return 0;
        }
    }
}
