namespace Packet.Define
{
    /// <summary>
    /// Power types, each with a charge time and cap in StageDefine.
    /// </summary>
    public enum eStagePowerType
    {
        AdventurePower = 0,     // 모험 파워
        DungeonPower = 1,       // 던전 파워
        ArenaPower = 2,         // 아레나 파워
		GuildRacePower = 3,		//길드레이스파워
		GuildMatchUpPower = 4,	// 길드매치업파워
        Max = 5
    }
}
