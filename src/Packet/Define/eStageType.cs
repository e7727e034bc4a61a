namespace Packet.Define
{
    /// <summary>
    /// Values are stored and exchanged; WeeklyMaze 7 stays in place to keep later numbers fixed.
    /// </summary>
    public enum eStageType
    {
        Adventure = 0,      // 모험
        StoryDungeon = 1,   // 파티의 시조
        TabooTower = 2,     // 금단의 마탑
        Arena = 3,          // 아레나
		GuildRace = 4,		// 길드 레이스
		GuildMatchUpWeekdays = 5,	// 길드매치업 평일
		GuildMatchUpWeekend = 6,	// 길드매치업 주말
        WeeklyMaze = 7,     // 주간 미로 (미사용)
        CollectingDungeon = 8,     // 캐릭터 경험치 모으기 던전
		Raid = 9,	//레이드(보스던전)
		CutScene = 10,  // 시네마틱 갯
		ExamTower = 11, // 시험
		OrdealTower = 12, // 시련
		HonorTower = 13, // 명예
        Max
    }
}
