namespace Packet.Define
{
    /// <summary>
    /// Stage end results; Abusing is its own value, separate from Failure.
    /// </summary>
    public enum eStageStopType
    {
        Succeed = 0,        // 성공
        ForceQuit = 1,      // 강제 종료
        Failure = 2,        // 실패
        Abusing = 3,        // 어뷰징
        Max = 4
    }
}
