namespace Packet.Define
{
    /// <summary>
    /// Row width for record reward display.
    /// </summary>
    public static class RecordRewardDefine
    {
        /// <summary>
        /// At most 12 entries are shown on one row.
        /// </summary>
        public const int MAX_LINK_DATA_COUNT = 12; // 기록 완성도 보상 한 줄에 보여줄 수 있는 최대 갯수
    }
}
