namespace Packet.Define
{
    /// <summary>
    /// Triggers for stage activity.
    /// </summary>
    public enum eActiveType
    {
        Open = 0, // 입장
        StageClear = 1, // ClearCount 변경 시
        Max
    }
}
