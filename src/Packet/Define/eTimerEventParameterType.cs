namespace Packet.Define
{
    /// <summary>
    /// Timer event ids, grouped by system: arena 0 to 3, match-up 4 to 7, guild race 9 to 11, chat
    /// and server 12 to 23.
    /// </summary>
    public enum eTimerEventParameterType
    {
		ArenaSeasonInfoFirstMake = 0, // 아레나 시즌 정보 생성
		ArenaSeasonInfoUpdate = 1, // 아레나 시즌 정보 업데이트
		ArenaSeasonCalculate = 2, // 아레나 시즌 계산

		ArenaHighRankerSort = 3, // 아레나 상위 랭커 정렬 

		GuildMatchUpSeasonInfoFirstMake = 4,
		TopGuildRankingCalculate = 5,
		GuildMatchUpSeasonCalculate = 6,
		GuildMatchUpTopGuild = 7,

		AdminCommandLoad = 8, // 관리자 명령어 업데이트

		GuildRaceSeasonInfoFirst = 9,
		GuildRaceSeasonInfoUpdate = 10,
		GuildRaceSeasonCalculate = 11,

		ChatClientPlayerConnection = 12, // 게임서버와 채팅서버 연결 확인
		ChatClientPlayerReceive = 13, // 게임서버와 채팅서버 정보 수신 확인
		ChatServerPlayerReceive = 14, // 채팅서버에서 게임서버로 정보 전송 확인
		SayNotice = 15, // 게임서버 실행 중 공지 확인
		ChatServerPlayerConnection = 16, // 채팅서버와 게임서버 연결 확인

		GameServerPlayerConnection = 17,
		GameServerPlayerReceive = 18,

		ServerStateUpdate = 19,

		SystemStats = 20, //게임서버 시스템스텟 체크 (채팅서버에 출력)

		GameServerStats = 21, // 게임서버 동접 체크

		ChatServerPing = 22, // 채팅서버 생존 확인

		SaySystem = 23, // 시스템 메세지 전달 (어드민)

		DropOutGracePeriod = 24, // 길드 탈퇴 유예기간 확인

		ChatPlayerKeepAliveCheck = 25, // 채팅서버 Keepalive 확인

		CustomGoodsExpireDateTimeCheck = 26, // 커스텀 상점 판매 시간 확인

		GameServerReloadSync = 27, // 게임서버 세부 리로드 -> 전체 리로드

		ChatServerReloadSync = 28, // 채팅서버 세부 리로드 -> 전체 리로드

		/// <summary>
		/// Replaces the game server's guild match-up manager; take care with the replace during
		/// sync.
		/// </summary>
		GameServerGuildMatchUpManagerSync = 29,	// 게임서버에 길드매치업 매니저를 갱신하기 위해(replace 위험 주의함)

		UseSkillCount = 30, // 스킬 사용 횟수

		/// <summary>
		/// Runs every minute so CSV edits from the admin tool are applied.
		/// </summary>
		CsvAutoUpdate = 31,	// 1분마다 CSV 자동 갱신(운영자툴에서 CSV 수정시 적용되게)

		OrdealTowerResetGroupFirstMake = 32, // 고통의 마탑 리셋 그룹 최초 생성 (ResetGroupFirstMake)

        OrdealTowerResetGroupUpdate = 33, // 고통의 마탑 리셋 그룹 업데이트 (ResetGroupUpdate)

        Max,
    }
}
