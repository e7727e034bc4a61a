namespace Packet.Define
{
    /// <summary>
    /// VeryHard is the boss-level mode, in which the boss appears on stage entry.
    /// </summary>
    public enum eStageDifficulty
    {
        Easy = 0, // 쉬움
        Normal = 1, // 보통
        Hard = 2, // 어려움
        VeryHard = 3, // 강마스터(보스급 스테이지, 스테이지 입장 시 보스 바로 등장)
        Max
    }
}
