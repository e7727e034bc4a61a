/*
 * Holds a mission's date type, mission index, linked quest index and description; the one
 * constructor sets all four and private setters keep them read-only, so a changed mission needs a
 * new instance.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class MissionInfo
    {
        public MissionInfo(eMissionDateType missionDateType, int missionIndex, int questIndex, string des)
        {
            MissionDateType = missionDateType;
            Mission_Index = missionIndex;
            Quest_Index = questIndex;
            Des = des;
        }

        #region BaseData	

        public eMissionDateType MissionDateType { get; private set; }	// 미션 타입

        public int Mission_Index { get; private set; }	                // 미션 인덱스

        public int Quest_Index { get; private set; }	                // 연결할 미션 퀘스트 인덱스

        public string Des { get; private set; }	                        // 설명

        #endregion
    }
}
