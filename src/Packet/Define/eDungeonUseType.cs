namespace Packet.Define
{
    /// <summary>
    /// Monday through Sunday are numbered 2 to 8, so they do not match System.DayOfWeek.
    /// </summary>
    public enum eDungeonUseType
    {
        Disable = 0, // 사용 금지
        Always = 1, // 항시사용
        Monday = 2, // 월요일
        Tuesday = 3, // 화요일
        Wednesday = 4, // 수요일
        Thursday = 5, // 목요일
        Friday = 6, // 금요일
        Saturday = 7, // 토요일
        Sunday = 8, // 일요일
        Season = 9, // 시즌제
        Max = 10,
    }
}
