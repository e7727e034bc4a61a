/*
 * Records the zone and stage opened by one clear-open type; Initialize zeros both indices but
 * keeps the type.
 */
using Packet.Define;

namespace Packet.Data
{
    public class StageClearOpenXMLData
    {
        /// <summary>
        /// Runs no Initialize, so every property keeps its zero default.
        /// </summary>
        public StageClearOpenXMLData()
        {
        }

        public StageClearOpenXMLData(Packet.Define.eClearOpenStageType clearOpenStageType)
        {
            ClearOpenStageType = (sbyte)clearOpenStageType;
            Initialize();
        }

        public sbyte ClearOpenStageType { get; set; }
        public int ClearOpenZoneIndex { get; set; }
        public int ClearOpenStageIndex { get; set; }

        public void Initialize()
        {
            ClearOpenZoneIndex = 0;
            ClearOpenStageIndex = 0;
        }
    }
}
