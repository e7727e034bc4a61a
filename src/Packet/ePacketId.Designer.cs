namespace Packet
{
    public enum ePacketId
    {
        PKTChatLogin = 1, // 채팅 서버 로그인
        PKTChatLoginResult = 2, // PKTChatLogin에 대한 응답 패킷
        PKTChatRoomChange = 3, // 채팅 방 변경
        PKTChatRoomChangeResult = 4, // PKTChatRoomChange에 대한 응답 패킷
        PKTSay = 5,
        PKTSayResult = 6, // PKTSay에 대한 응답 패킷
        PKTSayNotifyResult = 7, // PKTSay에 대한 Relay 패킷
        PKTGameLogin = 8,
        PKTGameLoginResult = 9, // PKTGameLogin에 대한 응답 패킷
        PKTAccountDataLoad = 12,
        PKTAccountDataLoadResult = 13, // PKTAccountDataLoad에 대한 응답 패킷
        PKTCharacterCreate = 16,
        PKTCharacterCreateResult = 17, // PKTCharacterCreate에 대한 응답 패킷
        PKTAccountCheck = 18, // 게임 계정 존재 여부 체크 (GM pl에서 사용)
        PKTAccountCheckResult = 19, // PKTAccountCheck에 대한 응답 패킷
        PKTAdventureStart = 22,
        PKTAdventureStartResult = 23, // PKTAdventureStart에 대한 응답 패킷
        PKTAdventureStop = 24,
        PKTAdventureStopResult = 25, // PKTAdventureStop에 대한 응답 패킷
        PKTItemEquip = 26,
        PKTItemEquipResult = 27, // PKTItemEquip에 대한 응답 패킷
        PKTItemUnequip = 28,
        PKTItemUnequipResult = 29, // PKTItemUnequip에 대한 응답 패킷
        PKTSkillEquip = 30,
        PKTSkillEquipResult = 31, // PKTSkillEquip에 대한 응답 패킷
        PKTSkillUnequip = 32,
        PKTSkillUnequipResult = 33, // PKTSkillUnequip에 대한 응답 패킷
        PKTSkillDeckSlotChange = 34,
        PKTSkillDeckSlotChangeResult = 35, // PKTSkillDeckSlotChange에 대한 응답 패킷
        PKTFriendRequest = 36,
        PKTFriendRequestResult = 37, // PKTFriendRequest에 대한 응답 패킷
        PKTFriendAccept = 38,
        PKTFriendAcceptResult = 39, // PKTFriendAccept에 대한 응답 패킷
        PKTFriendDeny = 40,
        PKTFriendDenyResult = 41, // PKTFriendDeny에 대한 응답 패킷
        PKTFriendRecommendList = 46,
        PKTFriendRecommendListResult = 47, // PKTFriendRecommendList에 대한 응답 패킷
        PKTFriendRequestList = 48,
        PKTFriendRequestListResult = 49, // PKTFriendRequestList에 대한 응답 패킷
        PKTFriendDelete = 50,
        PKTFriendDeleteResult = 51, // PKTFriendDelete에 대한 응답 패킷
        PKTFriendAcceptStandbyList = 52,
        PKTFriendAcceptStandbyListResult = 53, // PKTFriendAcceptStandbyList에 대한 응답 패킷
        PKTItemSell = 54,
        PKTItemSellResult = 55, // PKTItemSell에 대한 응답 패킷
        PKTSkillSell = 56,
        PKTSkillSellResult = 57, // PKTSkillSell에 대한 응답 패킷
        PKTItemStorageSlotCountExtend = 58,
        PKTItemStorageSlotCountExtendResult = 59, // PKTItemStorageSlotCountExtend에 대한 응답 패킷
        PKTSkillStorageSlotCountExtend = 60,
        PKTSkillStorageSlotCountExtendResult = 61, // PKTSkillStorageSlotCountExtend에 대한 응답 패킷
        PKTItemReinforce = 62,
        PKTItemReinforceResult = 63, // PKTItemReinforce에 대한 응답 패킷
        PKTSkillReinforce = 64,
        PKTSkillReinforceResult = 65, // PKTSkillReinforce에 대한 응답 패킷
        PKTMailReceive = 66,
        PKTMailReceiveResult = 67, // PKTMailReceive에 대한 응답 패킷
        PKTSkillSynthesis = 68,
        PKTSkillSynthesisResult = 69, // PKTSkillSynthesis에 대한 응답 패킷
        PKTSkillTranscend = 70,
        PKTSkillTranscendResult = 71, // PKTSkillTranscend에 대한 응답 패킷
        PKTSkillEvolution = 72,
        PKTSkillEvolutionResult = 73, // PKTSkillEvolution에 대한 응답 패킷
        PKTSkillUltimateReinforce = 74,
        PKTSkillUltimateReinforceResult = 75, // PKTSkillUltimateReinforce에 대한 응답 패킷

        PKTStoryDungeonStart = 76,
        PKTStoryDungeonStartResult = 77, // PKTStoryDungeonStart에 대한 응답 패킷
        PKTStoryDungeonStop = 78,
        PKTStoryDungeonStopResult = 79, // PKTStoryDungeonStop에 대한 응답 패킷

        PKTTabooTowerStart = 80,
        PKTTabooTowerStartResult = 81, // PKTTabooTowerStart에 대한 응답 패킷
        PKTTabooTowerStop = 82,
        PKTTabooTowerStopResult = 83, // PKTTabooTowerStop에 대한 응답 패킷

        PKTCollectingDungeonStart = 84,
        PKTCollectingDungeonStartResult = 85, // PKTCollectingDungeonStart에 대한 응답 패킷
        PKTCollectingDungeonStop = 86,
        PKTCollectingDungeonStopResult = 87, // PKTCollectingDungeonStop에 대한 응답 패킷

        PKTArenaStart = 88,
        PKTArenaStartResult = 89, // PKTArenaStart에 대한 응답 패킷
        PKTArenaStop = 90,
        PKTArenaStopResult = 91, // PKTArenaStop에 대한 응답 패킷

        PKTGuildRaceStart = 92,
        PKTGuildRaceStartResult = 93, // PKTGuildRaceStart에 대한 응답 패킷
        PKTGuildRaceStop = 94,
        PKTGuildRaceStopResult = 95, // PKTGuildRaceStop에 대한 응답 패킷

        PKTGuildMatchUpHOFPreviousSeasonList = 96,
        PKTGuildMatchUpHOFPreviousSeasonListResult = 97,
        PKTGuildMatchUpOpponentGuildMemberList = 98,
        PKTGuildMatchUpOpponentGuildMemberListResult = 99,
        PKTGuildMatchUpBattleOpponentSelect = 100,
        PKTGuildMatchUpBattleOpponentSelectResult = 101,
        PKTGuildMatchUpWeekendStop = 102,
        PKTGuildMatchUpWeekendStopResult = 103,

        PKTWeeklyMazeStart = 104,
        PKTWeeklyMazeStartResult = 105, // PKTWeeklyMazeStart에 대한 응답 패킷
        PKTWeeklyMazeStop = 106, 
        PKTWeeklyMazeStopResult = 107, // PKTWeeklyMazeStop에 대한 응답 패킷

        PKTRaidStart = 108,
        PKTRaidStartResult = 109, // PKTRaidStart에 대한 응답 패킷
        PKTRaidStop = 110,
        PKTRaidStopResult = 111, // PKTRaidStop에 대한 응답 패킷

        PKTCutSceneStart = 112,
        PKTCutSceneStartResult = 113, // PKTCutSceneStart에 대한 응답 패킷
        PKTCutSceneStop = 114,
        PKTCutSceneStopResult = 115, // PKTCutSceneStop에 대한 응답 패킷

        PKTDailyRewardCheck = 116,
        PKTDailyRewardCheckResult = 117, // PKTDailyRewardCheck에 대한 응답 패킷

        PKTMailList = 118,
        PKTMailListResult = 119, // PKTMailList에 대한 응답 패킷

        PKTItemPromotion = 120,
        PKTItemPromotionResult = 121, // PKTItemPromotion에 대한 응답 패킷

        PKTMissionComplete = 122,
        PKTMissionCompleteResult = 123, // PKTMissionComplete에 대한 응답 패킷

        PKTItemEvolution = 124,
        PKTItemEvolutionResult = 125, // PKTItemEvolution에 대한 응답 패킷

        PKTSkillCraft = 126,
        PKTSkillCraftResult = 127, // PKTSkillCraft에 대한 응답 패킷

        PKTCheatReceive = 128,
        PKTCheatReceiveResult = 129, // PKTCheatReceive에 대한 응답 패킷

        PKTNickNameCheck = 130,
        PKTNickNameCheckResult = 131, // PKTNickNameCheck에 대한 응답 패킷

        PKTNickNameUpdate = 132,
        PKTNickNameUpdateResult = 133, // PKTNickNameUpdate에 대한 응답 패킷

        PKTItemChange = 134,
        PKTItemChangeResult = 135, // PKTItemChange에 대한 응답 패킷

        PKTSkillChange = 136,
        PKTSkillChangeResult = 137, // PKTSkillChange에 대한 응답 패킷

        PKTCharacterTalent = 138,
        PKTCharacterTalentResult = 139, // PKTCharacterTalent에 대한 응답 패킷

        PKTCharacterTalentReset = 140,
        PKTCharacterTalentResetResult = 141, // PKTCharacterTalentReset에 대한 응답 패킷

        PKTFriendInfo = 142,
        PKTFriendInfoResult = 143, // PKTFriendInfo에 대한 응답 패킷

        PKTFriendFindByNickname = 144,
        PKTFriendFindByNicknameResult = 145, // PKTFriendFindByNickname에 대한 응답 패킷

        PKTFriendGiftPoints = 146,
        PKTFriendGiftPointsResult = 147, // PKTFriendGiftPoints에 대한 응답 패킷

        PKTFriendVisit = 148,	// 용병 페이지 친구방문
        PKTFriendVisitResult = 149,	// PKTFriendVisit에 대한 응답 패킷

        PKTFriendSkillList = 150,	// 용병 페이지 친구스킬정보 읽기
        PKTFriendSkillListResult = 151,	// PKTFriendSkillList에 대한 응답 패킷

        PKTFriendItemList = 152,	// 용병 페이지 친구아이템 정보 읽기
        PKTFriendItemListResult = 153,	// PKTFriendItemList에 대한 응답 패킷

        PKTArenaBattleRankList = 154,
        PKTArenaBattleRankListResult = 155, // PKTArenaBattleRankList에 대한 응답 패킷

        PKTArenaPlayRankList = 156,
        PKTArenaPlayRankListResult = 157, // PKTArenaPlayRankList에 대한 응답 패킷

        PKTArenaHOF = 158,
        PKTArenaHOFResult = 159, // PKTArenaHOF에 대한 응답 패킷

        PKTArenaMyInfoLoad = 160,
        PKTArenaMyInfoLoadResult = 161, // PKTArenaMyInfoLoad에 대한 응답 패킷

        PKTSkillDeckSlotMove = 162,
        PKTSkillDeckSlotMoveResult = 163, // PKTSkillDeckSlotMove에 대한 응답 패킷

        PKTCollectingDungeonList = 164,
        PKTCollectingDungeonListResult = 165, // PKTCollectingDungeonList에 대한 응답 패킷

        PKTGuildCreate = 166,
        PKTGuildCreateResult = 167, // PKTGuildCreate에 대한 응답 패킷
        PKTGuildDestroy = 168,
        PKTGuildDestroyResult = 169, // PKTGuildDestroy에 대한 응답 패킷

        PKTGuildNameCheckRepetition = 170,
        PKTGuildNameCheckRepetitionResult = 171, // PKTGuildNameCheckRepetition에 대한 응답 패킷

        PKTGuildDataLoad = 172,
        PKTGuildDataLoadResult = 173, // PKTGuildDataLoad에 대한 응답 패킷

        PKTArenaBattleReward = 174,
        PKTArenaBattleRewardResult = 175, // PKTArenaBattleReward에 대한 응답 패킷

        PKTArenaPlayReward = 176,
        PKTArenaPlayRewardResult = 177, // PKTArenaPlayReward에 대한 응답 패킷

        PKTArenaFriendRankList = 178,
        PKTArenaFriendRankListResult = 179, // PKTArenaFriendRankList에 대한 응답 패킷

        PKTMailReceiveAll = 180,
        PKTMailReceiveAllResult = 181, // PKTMailReceiveAll에 대한 응답 패킷

        PKTItemStorageDataLoad = 182,
        PKTItemStorageDataLoadResult = 183, // PKTItemStorageDataLoad에 대한 응답 패킷

        PKTSkillStorageDataLoad = 184,
        PKTSkillStorageDataLoadResult = 185, // PKTSkillStorageDataLoad에 대한 응답 패킷

        PKTGuildJoinDataLoad = 186,
        PKTGuildJoinDataLoadResult = 187, // PKTGuildJoinDataLoad에 대한 응답 패킷

        PKTGuildHistoryDataLoad = 190,
        PKTGuildHistoryDataLoadResult = 191, // PKTGuildHistoryDataLoad에 대한 응답 패킷

        PKTFriendGiftPointsAll = 192,
        PKTFriendGiftPointsAllResult = 193, // PKTFriendGiftPointsAll에 대한 응답 패킷

        PKTItemRecordListLoad = 194,
        PKTItemRecordListLoadResult = 195, // PKTItemRecordListLoad에 대한 응답 패킷

        PKTSkillRecordListLoad = 196,
        PKTSkillRecordListLoadResult = 197, // PKTSkillRecordListLoad에 대한 응답 패킷

        PKTArenaOpponentVisit = 198,
        PKTArenaOpponentVisitResult = 199, // PKTArenaOpponentVisit에 대한 응답 패킷

        PKTArenaOpponentSkillList = 200,
        PKTArenaOpponentSkillListResult = 201, // PKTArenaOpponentSkillList에 대한 응답 패킷

        PKTArenaOpponentItemList = 202,
        PKTArenaOpponentItemListResult = 203, // PKTArenaOpponentItemList에 대한 응답 패킷

        PKTGuildJoin = 204,
        PKTGuildJoinResult = 205,	// PKTGuildJoin에 대한 응답 패킷

        PKTGuildFreeJoin = 206,
        PKTGuildFreeJoinResult = 207,	// PKTGuildFreeJoin에 대한 응답 패킷

        PKTGuildDropOut = 208,
        PKTGuildDropOutResult = 209,	// PKTGuildDropOut에 대한 응답 패킷

        PKTGuildForceDropOut = 210,
        PKTGuildForceDropOutResult = 211,	// PKTGuildForceDropOut에 대한 응답 패킷

        PKTGuildMemberGrade = 212,
        PKTGuildMemberGradeResult = 213,	// PKTGuildMemberGrade에 대한 응답 패킷

        PKTGuildJoinPermit = 214,
        PKTGuildJoinPermitResult = 215,	// PKTGuildJoinPermit에 대한 응답 패킷

        PKTGuildFindNameInfo = 216,
        PKTGuildFindNameInfoResult = 217,	// PKTGuildFindNameInfo에 대한 응답 패킷

        PKTCostumeBuy = 218,
        PKTCostumeBuyResult = 219,	// PKTCostumeBuy에 대한 응답 패킷

        PKTCostumeChange = 220,
        PKTCostumeChangeResult = 221,	// PKTCostumeChange에 대한 응답 패킷

        PKTGuildJoinCancel = 222,
        PKTGuildJoinCancelResult = 223,	// PKTGuildJoinCancel에 대한 응답 패킷

        PKTGuildJoinReject = 224,
        PKTGuildJoinRejectResult = 225,	// PKTGuildJoinReject에 대한 응답 패킷

        PKTGoodsBuy = 226,
        PKTGoodsBuyResult = 227,	// PKTGoodsBuy에 대한 응답 패킷

        PKTGuildRecommendationSearch = 228,
        PKTGuildRecommendationSearchResult = 229,	// PKTGuildRecommendationSearch에 대한 응답 패킷

        PKTCharacterRevival = 230,
        PKTCharacterRevivalResult = 231,	// PKTCharacterRevival에 대한 응답 패킷

        PKTGuildRequestDataLoad = 232,
        PKTGuildRequestDataLoadResult = 233,	// PKTGuildRequestDataLoad에 대한 응답 패킷

        PKTGuildFreeJoinMode = 234,
        PKTGuildFreeJoinModeResult = 235,	// PKTGuildFreeJoinMode에 대한 응답 패킷

        PKTGuildVisit = 236,
        PKTGuildVisitResult = 237,	// PKTGuildVisit에 대한 응답 패킷

        PKTGuildMemberVisit = 238,
        PKTGuildMemberVisitResult = 239,	// PKTGuildMemberVisit에 대한 응답 패킷

        PKTGuildMemberSkillList = 240,
        PKTGuildMemberSkillListResult = 241,	// PKTGuildMemberSkillList에 대한 응답 패킷

        PKTGuildMemberItemList = 242,
        PKTGuildMemberItemListResult = 243,	// PKTGuildMemberItemList에 대한 응답 패킷

        PKTGuildHistory = 244,
        PKTGuildHistoryResult = 245,	// PKTGuildHistory에 대한 응답 패킷

        PKTGuildAttendance = 246,
        PKTGuildAttendanceResult = 247,	// PKTGuildAttendance에 대한 응답 패킷

        PKTGuildAttendanceReward = 248,
        PKTGuildAttendanceRewardResult = 249,	// PKTGuildAttendanceReward에 대한 응답 패킷

        PKTStoryGridRewardReceive = 250,
        PKTStoryGridRewardReceiveResult = 251,	// PKTStoryGridRewardReceive에 대한 응답 패킷

        PKTGuildNotice = 252,
        PKTGuildNoticeResult = 253,	// PKTGuildNotice에 대한 응답 패킷

        PKTGuildIntroduction = 254,
        PKTGuildIntroductionResult = 255,	// PKTGuildIntroduction에 대한 응답 패킷

        PKTGuildSkill = 256,
        PKTGuildSkillResult = 257,	// PKTGuildSkill에 대한 응답 패킷
        PKTGuildBuffLevel = 260,
        PKTGuildBuff = 258,
        PKTGuildBuffResult = 259,	// PKTGuildBuff에 대한 응답 패킷

        PKTGuildBuffLevelResult = 261,	// PKTGuildBuffLevel에 대한 응답 패킷

        PKTGuildLevel = 262,
        PKTGuildLevelResult = 263,	// PKTGuildLevel에 대한 응답 패킷

        PKTGuildMatchUpMyInfoLoad = 264,
        PKTGuildMatchUpMyInfoLoadResult = 265,	// PKTGuildMatchUpMyInfoLoad에 대한 응답 패킷

        PKTGuildMatchUpGuildRankingList = 266,
        PKTGuildMatchUpGuildRankingListResult = 267,	// PKTGuildMatchUpGuildRankingList에 대한 응답 패킷

        PKTGuildMatchUpMemberSeasonRankingList = 268,
        PKTGuildMatchUpMemberSeasonRankingListResult = 269,	// PKTGuildMatchUpMemberSeasonRankingList에 대한 응답 패킷

        PKTGuildMatchUpStart = 270,
        PKTGuildMatchUpStartResult = 271,	// PKTGuildMatchUpStart에 대한 응답 패킷

        PKTGuildMatchUpStop = 272,
        PKTGuildMatchUpStopResult = 273,	// PKTGuildMatchUpStop에 대한 응답 패킷

        PKTCouponUse = 274,
        PKTCouponUseResult = 275, // PKTCouponUse에 대한 응답 패킷

        PKTGuildMatchUpDailyRewardReceive = 276,
        PKTGuildMatchUpDailyRewardReceiveResult = 277,	// PKTGuildMatchUpDailyRewardReceive에 대한 응답 패킷

        PKTGuildMatchUpHOFList = 278,
        PKTGuildMatchUpHOFListResult = 279,	// PKTGuildMatchUpHOFList에 대한 응답 패킷

        PKTGuildMatchUpSeasonRewardReceive = 280,
        PKTGuildMatchUpSeasonRewardReceiveResult = 281,	// PKTGuildMatchUpSeasonRewardReceive에 대한 응답 패킷

        PKTGuildMatchUpMemberDailyRankingList = 282,
        PKTGuildMatchUpMemberDailyRankingListResult = 283,	// PKTGuildMatchUpMemberDailyRankingList에 대한 응답 패킷

        PKTCryptoKeyCreate = 284,
        PKTCryptoKeyCreateResult = 285, // PKTCryptoKeyCreate에 대한 응답 패킷
        PKTNickNameCreate = 286,
        PKTNickNameCreateResult = 287, // PKTNickNameCreate에 대한 응답 패킷
        PKTMissionDataLoad = 288,
        PKTMissionDataLoadResult = 289,     // PKTMissionDataLoad에 대한 응답 패킷

        PKTStageConstraintDataLoad = 290,
        PKTStageConstraintDataLoadResult = 291,     // PKTStageConstraintDataLoad에 대한 응답 패킷
        PKTStageDataLoad = 292,
        PKTStageDataLoadResult = 293,     // PKTStageDataLoad에 대한 응답 패킷
        PKTItemRecordDataLoad = 294,
        PKTItemRecordDataLoadResult = 295,     // PKTItemRecordDataLoad에 대한 응답 패킷
        PKTSkillRecordDataLoad = 296,
        PKTSkillRecordDataLoadResult = 297,     // PKTSkillRecordDataLoad에 대한 응답 패킷

        PKTStoryGridDataLoad = 298,
        PKTStoryGridDataLoadResult = 299,     // PKTStoryGridDataLoad에 대한 응답 패킷

        PKTGuildChatLogin = 300, // Guild 채팅 서버 로그인
        PKTGuildChatLoginResult = 301, // PKTGuildChatLogin에 대한 응답 패킷

        PKTGuildRaceGuildRankLoad = 302, // 길드 레이스 길드랭킹보드 읽기
        PKTGuildRaceGuildRankLoadResult = 303, // PKTGuildRaceGuildRankLoad에 대한 응답 패킷

        PKTGuildRaceGuildMemberRankLoad = 304, // 길드 레이스 길드 멤버랭킹보드 읽기
        PKTGuildRaceGuildMemberRankLoadResult = 305, // PKTGuildRaceGuildMemberRankLoad에 대한 응답 패킷

        PKTGuildRaceRewardReceive = 306, // 길드 챔피언쉽 보상받기
        PKTGuildRaceRewardReceiveResult = 307, // PKTGuildRaceRewardReceive에 대한 응답 패킷

        PKTSayRelay = 308, // PKTSay에 대한 Relay 패킷

        PKTTextCommandExecute = 309, // 텍스트 명령 실행
        PKTTextCommandExecuteResult = 310, // PKTTextCommandExecute에 대한 응답 패킷

        PKTGuildRaceMyGuildDataLoad = 311,
        PKTGuildRaceMyGuildDataLoadResult = 312, // PKTGuildRaceMyGuildDataLoad에 대한 응답 패킷

        PKTGuildRaceCastellanDataLoad = 313,
        PKTGuildRaceCastellanDataLoadResult = 314, // PKTGuildRaceCastellanDataLoad에 대한 응답 패킷

        PKTDisconnectNotifyResult = 315,

        PKTTutorialDataUpdate = 316, // 튜토리얼 데이터 갱신
        PKTTutorialDataUpdateResult = 317, // PKTTutorialDataUpdate에 대한 응답 패킷

        PKTArenaHOFPreviousSeasonList = 318, // PKTArenaHOFPreviousSeasonList
        PKTArenaHOFPreviousSeasonListResult = 319, // PKTArenaHOFPreviousSeasonList에 대한 응답 패킷

        PKTGameSecurity = 320,
        PKTGameSecurityResult = 321,

        #region Platform
        PKTPlatformAuthenticate = 322,
        PKTPlatformAuthenticateResult = 323,
        #endregion

        #region Logout
        PKTGameDropOut = 324,           // 명시적 로그아웃(클라이언트 요청)
        PKTGameDropOutResult = 325,     // PKTGameDropOut 에 대한 응답 패킷
        #endregion

        PKTXignCodeCookieCheck = 326, // XignCode Cookie Check
        PKTXignCodeCookieCheckResult = 327, // PKTXignCodeCookieCheck에 대한 응답 패킷
        PKTXignCodeCookieSeedCreate = 328, // XignCode Cookie Seed
        PKTXignCodeCookieSeedCreateResult = 329, // PKTXignCodeCookieSeedCreate에 대한 응답 패킷

        #region Billing

        PKTBillingTransactionRequest = 330,         // 거래 시작
        PKTBillingTransactionRequestResult = 331,    // PKTBillingTransactionRequest 에 대한 응답 패킷
        PKTPushAlarmChange = 332,                   // 알림 설정 변경
        PKTPushAlarmChangeResult = 333,             // PKTPushAlarmChange 에 대한 응답 패킷
        PKTVerifyReceipt = 334,
        PKTVerifyReceiptResult = 335,               // PKTVerifyReceipt 에 대한 응답 패킷

        #endregion

        #region Encrypted Chat
        PKTChatCryptoKeyCreate = 336, // Chat Crypto Key
        PKTChatCryptoKeyCreateResult = 337,
        #endregion

        #region CustomShop
        PKTCustomShopOpen = 338,   //커스텀 상점 오픈
        PKTCustomShopOpenResult = 339,

        PKTCustomShopSynCheck = 340,   //커스텀 상점 데이터 체크
        PKTCustomShopSynCheckResult = 341,

        PKTCustomGoodsBuy = 342,   //커스텀 상점 구매
        PKTCustomGoodsBuyResult = 343,
        #endregion

        PKTCostumeDataLoad = 344,
        PKTCostumeDataLoadResult = 345,

        PKTGuildSkillDataLoad = 346,
        PKTGuildSkillDataLoadResult = 347,

        PKTGuildVisitGuildSkillDataLoad = 348,
        PKTGuildVisitGuildSkillDataLoadResult = 349,

        PKTSkillAllUnequip = 350,
        PKTSkillAllUnequipResult = 351,

        PKTItemAllUnequip = 352,
        PKTItemAllUnequipResult = 353,

        #region RealTimeEvent
        PKTRealTimeEventSyncCheck = 354,
        PKTRealTimeEventSyncCheckResult = 355,
        #endregion 

        PKTSaySystemNotifyResult = 356, // PKTSay에 대한 System Notify Relay 패킷

        PKTChatMemberInformationChange = 357,
        PKTChatMemberInformationChangeResult = 358,

        PKTPlatformLinking = 359, //플랫폼 연계
        PKTPlatformLinkingResult = 360,

        PKTWithdrawSecession = 361, //회원 탈퇴
        PKTWithdrawSecessionResult = 362,


        PKTGameDataCheck = 363,
        PKTGameDataCheckResult = 364,

        PKTPlatformLinkedCheck = 365,
        PKTPlatformLinkedCheckResult = 366,

        /// <summary>
        /// 채팅 서버 alive 패킷
        /// </summary>
        PKTChatPing = 367,
        PKTChatPingResult = 368,

        PKTSkillReSynthesis = 369,
        PKTSkillReSynthesisResult = 370,

        PKTGuildMatchUpDeckInitialize = 371,
        PKTGuildMatchUpDeckInitializeResult = 372,

        PKTEventAttendance = 373,
        PKTEventAttendanceResult = 374,

        PKTSkillChangeLock = 375,
        PKTSkillChangeLockResult = 376,

        PKTItemChangeLock = 377,
        PKTItemChangeLockResult = 378,

        PKTChatGuildDestroy = 379,
        PKTChatGuildDestroyResult = 380,

        PKTChatGuildForceDropOut = 381,
        PKTChatGuildForceDropOutResult = 382,

        PKTChatGuildDropOut = 383,
        PKTChatGuildDropOutResult = 384,

        PKTChatGuildDropOutRelay = 385,

        PKTGuildMatchUpHistory = 386,
        PKTGuildMatchUpHistoryResult = 387,

        PKTSkillUseRanking = 388,
        PKTSkillUseRankingResult = 389,

        PKTGuildMatchUpHistoryBattleData = 390,
        PKTGuildMatchUpHistoryBattleDataResult = 391,

        #region ContinuousEvent
        PKTRecordAllDataLoad = 392,
        PKTRecordAllDataLoadResult = 393,

        PKTRecordRewardReceive = 394,
        PKTRecordRewardReceiveResult = 395,
        #endregion 

        #region ExamTower
        PKTExamTowerStart = 396,
        PKTExamTowerStartResult = 397,
        PKTExamTowerStop = 398,
        PKTExamTowerStopResult = 399,
        #endregion

        #region OrdealTower
        PKTOrdealTowerStart = 400,
        PKTOrdealTowerStartResult = 401,
        PKTOrdealTowerStop = 402,
        PKTOrdealTowerStopResult = 403,
        #endregion

        #region HonorTower
        PKTHonorTowerStart = 404,
        PKTHonorTowerStartResult = 405,
        PKTHonorTowerStop = 406,
        PKTHonorTowerStopResult = 407,
        #endregion

        #region ResetGroupTower
        PKTResetGroupTowerMyInfoLoad = 408,
        PKTResetGroupTowerMyInfoLoadResult = 409,
        #endregion


        Max,
    }
}
