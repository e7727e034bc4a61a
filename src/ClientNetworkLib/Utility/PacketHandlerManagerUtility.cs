/*
 * Fills a client packet handler manager so that each listed server result id is paired with a
 * handler object meant to process it. One static method makes a fixed run of Add calls. Each call
 * builds a new handler instance and passes it, with its id, to the manager the caller supplied.
 * Chat ids (chat login, say, chat ping, chat guild notices) and game ids all go into that same
 * manager. The pairs only exist in the manager after this method has run, so callers need to
 * invoke it before relying on the manager for any of these ids.
 */
using Network.Base;
using ClientNetworkLib.PacketHandler;

namespace ClientNetworkLib.Utility
{
    /// <summary>
    /// Holds no state of its own. Everything it produces goes into the manager argument, so calling
    /// it has no effect beyond the Add calls made on that object.
    /// </summary>
    public static class PacketHandlerManagerUtility
    {
        /// <summary>
        /// The ref modifier would let the method replace the caller's variable, but the body only
        /// calls Add and never assigns the parameter, so the caller's variable still holds the same
        /// object afterwards. Callers must still pass an assignable variable, not an expression. A
        /// null manager makes the first Add call throw NullReferenceException before anything is
        /// registered. Calling Initialize twice on one manager repeats all 198 Add calls with fresh
        /// handler objects for ids already added; whether that replaces, duplicates or throws is
        /// decided by the manager's Add.
        /// </summary>
        public static void Initialize(ref IPacketHandlerManager packetHandlerManager)
        {
            // Chat-side results come first. Each handler is built with a parameterless
            // constructor, so a handler class added here needs one. Along the list, an id is
            // paired with the class whose name is the id name plus Handler, and a new entry should
            // keep that pairing so an id reaches the intended class.
            packetHandlerManager.Add(Packet.ePacketId.PKTChatLoginResult, new PKTChatLoginResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTChatRoomChangeResult, new PKTChatRoomChangeResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSayResult, new PKTSayResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSayNotifyResult, new PKTSayNotifyResultHandler());
            // Game login and account setup results. Everything in this list is keyed by
            // Packet.ePacketId alone, so nothing here records which connection, chat or game, a
            // result arrived on.
            packetHandlerManager.Add(Packet.ePacketId.PKTGameLoginResult, new PKTGameLoginResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTAccountDataLoadResult, new PKTAccountDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCharacterCreateResult, new PKTCharacterCreateResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTAccountCheckResult, new PKTAccountCheckResultHandler());
            // Start and stop results for a content mode sit on adjacent lines, here and for the
            // dungeon, tower, arena, race, maze, raid and cut-scene modes further down. Adding,
            // removing or renaming a mode means editing both lines together, or one half of the
            // session is left with no handler from this method.
            packetHandlerManager.Add(Packet.ePacketId.PKTAdventureStartResult, new PKTAdventureStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTAdventureStopResult, new PKTAdventureStopResultHandler());
            // Equip and unequip results for items and skills, plus skill deck slot changes. The
            // all-unequip variants and the deck slot move are separate ids registered later, each
            // with its own handler class.
            packetHandlerManager.Add(Packet.ePacketId.PKTItemEquipResult, new PKTItemEquipResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTItemUnequipResult, new PKTItemUnequipResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillEquipResult, new PKTSkillEquipResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillUnequipResult, new PKTSkillUnequipResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillDeckSlotChangeResult, new PKTSkillDeckSlotChangeResultHandler());
            // First friend block: request, accept, deny, listings and delete. More friend results
            // (info, nickname search, gift points, gift-all, visit, and the friend's skill and
            // item lists) appear further down, so a search for every friend handler must cover
            // both places.
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendRequestResult, new PKTFriendRequestResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendAcceptResult, new PKTFriendAcceptResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendDenyResult, new PKTFriendDenyResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendRecommendListResult, new PKTFriendRecommendListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendRequestListResult, new PKTFriendRequestListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendDeleteResult, new PKTFriendDeleteResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendAcceptStandbyListResult, new PKTFriendAcceptStandbyListResultHandler());
            // Item and skill versions of selling and storage slot extension use separate ids and
            // separate handler classes, even where the two operations mirror each other.
            packetHandlerManager.Add(Packet.ePacketId.PKTItemSellResult, new PKTItemSellResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillSellResult, new PKTSkillSellResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTItemStorageSlotCountExtendResult, new PKTItemStorageSlotCountExtendResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillStorageSlotCountExtendResult, new PKTSkillStorageSlotCountExtendResultHandler());
            // Growth results. Receive-all mail is a different id registered later, so the single
            // mail receive handler here does not cover it.
            packetHandlerManager.Add(Packet.ePacketId.PKTItemReinforceResult, new PKTItemReinforceResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillReinforceResult, new PKTSkillReinforceResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTMailReceiveResult, new PKTMailReceiveResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillSynthesisResult, new PKTSkillSynthesisResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillTranscendResult, new PKTSkillTranscendResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillEvolutionResult, new PKTSkillEvolutionResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillUltimateReinforceResult, new PKTSkillUltimateReinforceResultHandler());
            // Start and stop pairs for story dungeon, taboo tower, collecting dungeon, arena and
            // guild race, in that order.
            packetHandlerManager.Add(Packet.ePacketId.PKTStoryDungeonStartResult, new PKTStoryDungeonStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTStoryDungeonStopResult, new PKTStoryDungeonStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTTabooTowerStartResult, new PKTTabooTowerStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTTabooTowerStopResult, new PKTTabooTowerStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCollectingDungeonStartResult, new PKTCollectingDungeonStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCollectingDungeonStopResult, new PKTCollectingDungeonStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaStartResult, new PKTArenaStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaStopResult, new PKTArenaStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildRaceStartResult, new PKTGuildRaceStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildRaceStopResult, new PKTGuildRaceStopResultHandler());
            // Guild match-up results are split up. These four sit between the race and maze pairs,
            // while the match-up info load, rankings, start and stop, rewards, HOF list, deck
            // initialize and history ids come later, so check every block before deciding a
            // match-up id has no handler.
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpHOFPreviousSeasonListResult, new PKTGuildMatchUpHOFPreviousSeasonListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpOpponentGuildMemberListResult, new PKTGuildMatchUpOpponentGuildMemberListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpBattleOpponentSelectResult, new PKTGuildMatchUpBattleOpponentSelectResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpWeekendStopResult, new PKTGuildMatchUpWeekendStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTWeeklyMazeStartResult, new PKTWeeklyMazeStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTWeeklyMazeStopResult, new PKTWeeklyMazeStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTRaidStartResult, new PKTRaidStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTRaidStopResult, new PKTRaidStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCutSceneStartResult, new PKTCutSceneStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCutSceneStopResult, new PKTCutSceneStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTDailyRewardCheckResult, new PKTDailyRewardCheckResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTMailListResult, new PKTMailListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTItemPromotionResult, new PKTItemPromotionResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTMissionCompleteResult, new PKTMissionCompleteResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTItemEvolutionResult, new PKTItemEvolutionResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillCraftResult, new PKTSkillCraftResultHandler());
            // The cheat receive handler is registered with no condition around it, so it is
            // present in any manager this method fills.
            packetHandlerManager.Add(Packet.ePacketId.PKTCheatReceiveResult, new PKTCheatReceiveResultHandler());
            // Nickname check and update results. Nickname creation is a different id, registered
            // later next to the mission and stage data loads.
            packetHandlerManager.Add(Packet.ePacketId.PKTNickNameCheckResult, new PKTNickNameCheckResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTNickNameUpdateResult, new PKTNickNameUpdateResultHandler());
            // Item and skill change results. The change-lock results further down are distinct ids
            // with their own handlers, so a lock response never reaches these two.
            packetHandlerManager.Add(Packet.ePacketId.PKTItemChangeResult, new PKTItemChangeResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillChangeResult, new PKTSkillChangeResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCharacterTalentResult, new PKTCharacterTalentResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCharacterTalentResetResult, new PKTCharacterTalentResetResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendInfoResult, new PKTFriendInfoResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendFindByNicknameResult, new PKTFriendFindByNicknameResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendGiftPointsResult, new PKTFriendGiftPointsResultHandler());
            // Friend visit and the friend's skill and item lists form one of three parallel sets.
            // The arena opponent set and the guild member set follow the same shape with their own
            // ids and handler classes, so a change to how one set is handled has to be repeated in
            // the others by hand.
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendVisitResult, new PKTFriendVisitResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendSkillListResult, new PKTFriendSkillListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendItemListResult, new PKTFriendItemListResultHandler());
            // Arena rankings, HOF and my-info load. Friend ranking, battle and play rewards, and
            // the previous-season HOF list are separate ids registered later.
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaBattleRankListResult, new PKTArenaBattleRankListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaPlayRankListResult, new PKTArenaPlayRankListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaHOFResult, new PKTArenaHOFResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaMyInfoLoadResult, new PKTArenaMyInfoLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillDeckSlotMoveResult, new PKTSkillDeckSlotMoveResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCollectingDungeonListResult, new PKTCollectingDungeonListResultHandler());
            // Guild creation, removal, name repetition check and guild data load. Each join,
            // membership and guild-setting id further down needs its own handler; none of these
            // four stands in for them.
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildCreateResult, new PKTGuildCreateResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildDestroyResult, new PKTGuildDestroyResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildNameCheckRepetitionResult, new PKTGuildNameCheckRepetitionResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildDataLoadResult, new PKTGuildDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaBattleRewardResult, new PKTArenaBattleRewardResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaPlayRewardResult, new PKTArenaPlayRewardResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaFriendRankListResult, new PKTArenaFriendRankListResultHandler());
            // Receive-all mail and the storage data loads. Item and skill storage loads are
            // different ids, so each storage kind must be registered on its own.
            packetHandlerManager.Add(Packet.ePacketId.PKTMailReceiveAllResult, new PKTMailReceiveAllResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTItemStorageDataLoadResult, new PKTItemStorageDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillStorageDataLoadResult, new PKTSkillStorageDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildJoinDataLoadResult, new PKTGuildJoinDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildHistoryDataLoadResult, new PKTGuildHistoryDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTFriendGiftPointsAllResult, new PKTFriendGiftPointsAllResultHandler());
            // Record list loads are separate from the record data loads registered later and from
            // the all-records load and record reward near the end; each of these ids has its own
            // handler class.
            packetHandlerManager.Add(Packet.ePacketId.PKTItemRecordListLoadResult, new PKTItemRecordListLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillRecordListLoadResult, new PKTSkillRecordListLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaOpponentVisitResult, new PKTArenaOpponentVisitResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaOpponentSkillListResult, new PKTArenaOpponentSkillListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaOpponentItemListResult, new PKTArenaOpponentItemListResultHandler());
            // Guild membership results, including forced drop out and grade changes. The chat
            // connection has its own guild destroy and drop-out ids later, handled apart from
            // these.
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildJoinResult, new PKTGuildJoinResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildFreeJoinResult, new PKTGuildFreeJoinResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildDropOutResult, new PKTGuildDropOutResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildForceDropOutResult, new PKTGuildForceDropOutResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMemberGradeResult, new PKTGuildMemberGradeResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildJoinPermitResult, new PKTGuildJoinPermitResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildFindNameInfoResult, new PKTGuildFindNameInfoResultHandler());
            // Costume buy and change. Costume data load is a separate id registered further down.
            packetHandlerManager.Add(Packet.ePacketId.PKTCostumeBuyResult, new PKTCostumeBuyResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCostumeChangeResult, new PKTCostumeChangeResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildJoinCancelResult, new PKTGuildJoinCancelResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildJoinRejectResult, new PKTGuildJoinRejectResultHandler());
            // Goods buy is distinct from the custom shop goods buy registered later; a purchase
            // result is handled by whichever class matches the id the server sends.
            packetHandlerManager.Add(Packet.ePacketId.PKTGoodsBuyResult, new PKTGoodsBuyResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildRecommendationSearchResult, new PKTGuildRecommendationSearchResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCharacterRevivalResult, new PKTCharacterRevivalResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildRequestDataLoadResult, new PKTGuildRequestDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildFreeJoinModeResult, new PKTGuildFreeJoinModeResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildVisitResult, new PKTGuildVisitResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMemberVisitResult, new PKTGuildMemberVisitResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMemberSkillListResult, new PKTGuildMemberSkillListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMemberItemListResult, new PKTGuildMemberItemListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildHistoryResult, new PKTGuildHistoryResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildAttendanceResult, new PKTGuildAttendanceResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildAttendanceRewardResult, new PKTGuildAttendanceRewardResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTStoryGridRewardReceiveResult, new PKTStoryGridRewardReceiveResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildNoticeResult, new PKTGuildNoticeResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildIntroductionResult, new PKTGuildIntroductionResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildSkillResult, new PKTGuildSkillResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildBuffResult, new PKTGuildBuffResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildBuffLevelResult, new PKTGuildBuffLevelResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildLevelResult, new PKTGuildLevelResultHandler());
            // Second guild match-up block: info load, rankings, start and stop, coupon use between
            // them, then daily and season rewards and the HOF list.
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpMyInfoLoadResult, new PKTGuildMatchUpMyInfoLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpGuildRankingListResult, new PKTGuildMatchUpGuildRankingListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpMemberSeasonRankingListResult, new PKTGuildMatchUpMemberSeasonRankingListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpStartResult, new PKTGuildMatchUpStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpStopResult, new PKTGuildMatchUpStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCouponUseResult, new PKTCouponUseResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpDailyRewardReceiveResult, new PKTGuildMatchUpDailyRewardReceiveResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpHOFListResult, new PKTGuildMatchUpHOFListResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpSeasonRewardReceiveResult, new PKTGuildMatchUpSeasonRewardReceiveResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpMemberDailyRankingListResult, new PKTGuildMatchUpMemberDailyRankingListResultHandler());
            // Crypto key creation for the game side. The chat side uses its own crypto key id,
            // registered later, with a separate handler class.
            packetHandlerManager.Add(Packet.ePacketId.PKTCryptoKeyCreateResult, new PKTCryptoKeyCreateResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTNickNameCreateResult, new PKTNickNameCreateResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTMissionDataLoadResult, new PKTMissionDataLoadResultHandler());
            // Stage and stage-constraint data loads sit next to mission data load and nickname
            // creation; all are data-load style ids with one handler each.
            packetHandlerManager.Add(Packet.ePacketId.PKTStageConstraintDataLoadResult, new PKTStageConstraintDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTStageDataLoadResult, new PKTStageDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTItemRecordDataLoadResult, new PKTItemRecordDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillRecordDataLoadResult, new PKTSkillRecordDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTStoryGridDataLoadResult, new PKTStoryGridDataLoadResultHandler());
            // Guild chat login is a different id from the chat login at the top of the list, so
            // both need entries.
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildChatLoginResult, new PKTGuildChatLoginResultHandler());
            // Guild race rank, member rank, reward and own-guild and castellan data loads; the
            // race start and stop pair is registered earlier.
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildRaceGuildRankLoadResult, new PKTGuildRaceGuildRankLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildRaceGuildMemberRankLoadResult, new PKTGuildRaceGuildMemberRankLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildRaceRewardReceiveResult, new PKTGuildRaceRewardReceiveResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildRaceMyGuildDataLoadResult, new PKTGuildRaceMyGuildDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildRaceCastellanDataLoadResult, new PKTGuildRaceCastellanDataLoadResultHandler());
            // Disconnect notification and tutorial data update go into the same manager as the
            // request results.
            packetHandlerManager.Add(Packet.ePacketId.PKTDisconnectNotifyResult, new PKTDisconnectNotifyResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTTutorialDataUpdateResult, new PKTTutorialDataUpdateResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTArenaHOFPreviousSeasonListResult, new PKTArenaHOFPreviousSeasonListResultHandler());
            // Security, platform authentication, account drop out, and the cookie check and cookie
            // seed creation ids.
            packetHandlerManager.Add(Packet.ePacketId.PKTGameSecurityResult, new PKTGameSecurityResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTPlatformAuthenticateResult, new PKTPlatformAuthenticateResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGameDropOutResult, new PKTGameDropOutResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTXignCodeCookieCheckResult, new PKTXignCodeCookieCheckResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTXignCodeCookieSeedCreateResult, new PKTXignCodeCookieSeedCreateResultHandler());
            // Billing transaction request, push alarm change and receipt verification results.
            packetHandlerManager.Add(Packet.ePacketId.PKTBillingTransactionRequestResult, new PKTBillingTransactionRequestResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTPushAlarmChangeResult, new PKTPushAlarmChangeResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTVerifyReceiptResult, new PKTVerifyReceiptResultHandler());
            // Chat crypto key creation, then the custom shop open, sync check and goods buy
            // results.
            packetHandlerManager.Add(Packet.ePacketId.PKTChatCryptoKeyCreateResult, new PKTChatCryptoKeyCreateResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCustomShopOpenResult, new PKTCustomShopOpenResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCustomShopSynCheckResult, new PKTCustomShopSynCheckResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTCustomGoodsBuyResult, new PKTCustomGoodsBuyResultHandler());
            // Costume and guild skill data loads; the visit variant of guild skill data is its own
            // id, separate from loading one's own guild.
            packetHandlerManager.Add(Packet.ePacketId.PKTCostumeDataLoadResult, new PKTCostumeDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildSkillDataLoadResult, new PKTGuildSkillDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildVisitGuildSkillDataLoadResult, new PKTGuildVisitGuildSkillDataLoadResultHandler());
            // All-unequip results for skills and items, distinct from the single equip and unequip
            // ids near the top.
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillAllUnequipResult, new PKTSkillAllUnequipResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTItemAllUnequipResult, new PKTItemAllUnequipResultHandler());
            // Real-time event sync check, system-wide say notification and chat member information
            // change.
            packetHandlerManager.Add(Packet.ePacketId.PKTRealTimeEventSyncCheckResult, new PKTRealTimeEventSyncCheckResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSaySystemNotifyResult, new PKTSaySystemNotifyResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTChatMemberInformationChangeResult, new PKTChatMemberInformationChangeResultHandler());
            // Platform linking, account withdrawal, game data check and platform-linked check
            // results.
            packetHandlerManager.Add(Packet.ePacketId.PKTPlatformLinkingResult, new PKTPlatformLinkingResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTWithdrawSecessionResult, new PKTWithdrawSecessionResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGameDataCheckResult, new PKTGameDataCheckResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTPlatformLinkedCheckResult, new PKTPlatformLinkedCheckResultHandler());
            // Chat ping is registered like any other result id. Skill re-synthesis is separate
            // from the synthesis id registered earlier.
            packetHandlerManager.Add(Packet.ePacketId.PKTChatPingResult, new PKTChatPingResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillReSynthesisResult, new PKTSkillReSynthesisResultHandler());
            // Match-up deck initialize, event attendance and the skill and item change-lock
            // results.
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpDeckInitializeResult, new PKTGuildMatchUpDeckInitializeResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTEventAttendanceResult, new PKTEventAttendanceResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillChangeLockResult, new PKTSkillChangeLockResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTItemChangeLockResult, new PKTItemChangeLockResultHandler());
            // Chat-side guild destroy, forced drop out and drop out use their own ids, apart from
            // the guild results registered earlier, so each connection's notice has a handler.
            packetHandlerManager.Add(Packet.ePacketId.PKTChatGuildDestroyResult, new PKTChatGuildDestroyResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTChatGuildForceDropOutResult, new PKTChatGuildForceDropOutResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTChatGuildDropOutResult, new PKTChatGuildDropOutResultHandler());
            // Match-up history, skill use ranking, history battle data, and the all-records load
            // and reward receive results.
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpHistoryResult, new PKTGuildMatchUpHistoryResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTSkillUseRankingResult, new PKTSkillUseRankingResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTGuildMatchUpHistoryBattleDataResult, new PKTGuildMatchUpHistoryBattleDataResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTRecordAllDataLoadResult, new PKTRecordAllDataLoadResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTRecordRewardReceiveResult, new PKTRecordRewardReceiveResultHandler());
            // Start and stop pairs for three more tower modes, kept adjacent like the earlier
            // pairs.
            packetHandlerManager.Add(Packet.ePacketId.PKTExamTowerStartResult, new PKTExamTowerStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTExamTowerStopResult, new PKTExamTowerStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTOrdealTowerStartResult, new PKTOrdealTowerStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTOrdealTowerStopResult, new PKTOrdealTowerStopResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTHonorTowerStartResult, new PKTHonorTowerStartResultHandler());
            packetHandlerManager.Add(Packet.ePacketId.PKTHonorTowerStopResult, new PKTHonorTowerStopResultHandler());
            // Last registration. The tower my-info load is a single id, not a start and stop pair.
            // Nothing in this method depends on the position of a line, so new ids can be appended
            // after it.
            packetHandlerManager.Add(Packet.ePacketId.PKTResetGroupTowerMyInfoLoadResult, new PKTResetGroupTowerMyInfoLoadResultHandler());
        }
    }
}
