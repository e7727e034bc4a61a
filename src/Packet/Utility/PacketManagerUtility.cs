/*
 * Registers the game's packet types with a packet manager in two passes. The first pass builds one
 * new instance of every PKT class and passes it to AddPacketCreator. The second pass passes the
 * matching ePacketId values to AddPacketConstraintInfo, each with two boolean flags that the
 * inline comments label clientCheck and activity. Both passes cover the same 397 entries in the
 * same order, mostly a request followed by its Result, so a new packet type needs one line in each
 * block. The manager passed in is the only state touched, and nothing here prevents a second call
 * from repeating every registration.
 */
using Packet.Base;

namespace Packet.Utility
{
    /// <summary>
    /// Static and field-free, so it carries no state between calls and every effect of Initialize
    /// lands on the manager argument. Packet.Base is the only import, so the PKT classes and
    /// ePacketId must resolve from that namespace, from Packet.Utility, or from the enclosing
    /// Packet namespace.
    /// </summary>
    public static class PacketManagerUtility
    {
        /// <summary>
        /// Takes the manager by ref but never assigns packetManager, so the caller's variable still
        /// refers to the same object afterwards. Because the parameter is ref, the argument must be
        /// an assignable variable declared exactly as IPacketManager; a property, or a local typed
        /// as a concrete manager class, does not compile here until it is copied into such a
        /// variable. A null manager throws NullReferenceException on the first AddPacketCreator
        /// call, before anything is registered.
        /// </summary>
        public static void Initialize(ref IPacketManager packetManager)
        {
            // Creator block: each line constructs a fresh PKT object with its parameterless
            // constructor and hands it to the manager, keeping no reference here. The constraint
            // block below repeats these 397 types as ePacketId values in exactly this order. When
            // inserting, moving or removing a type, change both blocks at matching positions so
            // the two lists can still be compared side by side.
            packetManager.AddPacketCreator(new PKTChatLogin());
            packetManager.AddPacketCreator(new PKTChatLoginResult());
            packetManager.AddPacketCreator(new PKTChatRoomChange());
            packetManager.AddPacketCreator(new PKTChatRoomChangeResult());
            // The say group has three entries, not two. PKTSayNotifyResult is registered without
            // any PKTSayNotify request class anywhere in the method, so it stands alone after the
            // PKTSay and PKTSayResult pair. Do not assume that every Result class here has a
            // request partner.
            packetManager.AddPacketCreator(new PKTSay());
            packetManager.AddPacketCreator(new PKTSayResult());
            packetManager.AddPacketCreator(new PKTSayNotifyResult());
            // The list returns to strict request-then-Result pairs for game login, account data
            // load, character creation and account check. The constraint block gives these four
            // pairs different activity flags, so their order is also the order to follow when
            // scanning for the matching flag lines.
            packetManager.AddPacketCreator(new PKTGameLogin());
            packetManager.AddPacketCreator(new PKTGameLoginResult());
            packetManager.AddPacketCreator(new PKTAccountDataLoad());
            packetManager.AddPacketCreator(new PKTAccountDataLoadResult());
            packetManager.AddPacketCreator(new PKTCharacterCreate());
            packetManager.AddPacketCreator(new PKTCharacterCreateResult());
            packetManager.AddPacketCreator(new PKTAccountCheck());
            packetManager.AddPacketCreator(new PKTAccountCheckResult());
            // Content modes each take four entries, a Start pair then a Stop pair. Adventure comes
            // first here. Story dungeon, taboo tower, collecting dungeon, arena, guild race,
            // weekly maze, raid and cut scene follow further down. Guild match up gets its own
            // Start and Stop pairs much later, and the exam, ordeal and honor towers close the
            // list.
            packetManager.AddPacketCreator(new PKTAdventureStart());
            packetManager.AddPacketCreator(new PKTAdventureStartResult());
            packetManager.AddPacketCreator(new PKTAdventureStop());
            packetManager.AddPacketCreator(new PKTAdventureStopResult());
            // Equipment and deck editing come as five pairs: item equip and unequip, skill equip
            // and unequip, and deck slot change. The related deck slot move, all-unequip and
            // change-lock pairs are registered far later, next to unrelated packets, so search by
            // name rather than by neighbourhood when looking for them.
            packetManager.AddPacketCreator(new PKTItemEquip());
            packetManager.AddPacketCreator(new PKTItemEquipResult());
            packetManager.AddPacketCreator(new PKTItemUnequip());
            packetManager.AddPacketCreator(new PKTItemUnequipResult());
            packetManager.AddPacketCreator(new PKTSkillEquip());
            packetManager.AddPacketCreator(new PKTSkillEquipResult());
            packetManager.AddPacketCreator(new PKTSkillUnequip());
            packetManager.AddPacketCreator(new PKTSkillUnequipResult());
            packetManager.AddPacketCreator(new PKTSkillDeckSlotChange());
            packetManager.AddPacketCreator(new PKTSkillDeckSlotChangeResult());
            // Seven friend pairs run from request through accept standby list. More friend packets
            // appear further down in two other places: info, find by nickname, gift points, visit
            // and the skill and item lists in one cluster, and gift points all on its own.
            packetManager.AddPacketCreator(new PKTFriendRequest());
            packetManager.AddPacketCreator(new PKTFriendRequestResult());
            packetManager.AddPacketCreator(new PKTFriendAccept());
            packetManager.AddPacketCreator(new PKTFriendAcceptResult());
            packetManager.AddPacketCreator(new PKTFriendDeny());
            packetManager.AddPacketCreator(new PKTFriendDenyResult());
            packetManager.AddPacketCreator(new PKTFriendRecommendList());
            packetManager.AddPacketCreator(new PKTFriendRecommendListResult());
            packetManager.AddPacketCreator(new PKTFriendRequestList());
            packetManager.AddPacketCreator(new PKTFriendRequestListResult());
            packetManager.AddPacketCreator(new PKTFriendDelete());
            packetManager.AddPacketCreator(new PKTFriendDeleteResult());
            packetManager.AddPacketCreator(new PKTFriendAcceptStandbyList());
            packetManager.AddPacketCreator(new PKTFriendAcceptStandbyListResult());
            // Six pairs cover selling, storage slot extension and reinforcement, with item and
            // skill alternating in each case. The same item-then-skill alternation recurs in later
            // groups such as change, storage data load, record list load and record data load.
            packetManager.AddPacketCreator(new PKTItemSell());
            packetManager.AddPacketCreator(new PKTItemSellResult());
            packetManager.AddPacketCreator(new PKTSkillSell());
            packetManager.AddPacketCreator(new PKTSkillSellResult());
            packetManager.AddPacketCreator(new PKTItemStorageSlotCountExtend());
            packetManager.AddPacketCreator(new PKTItemStorageSlotCountExtendResult());
            packetManager.AddPacketCreator(new PKTSkillStorageSlotCountExtend());
            packetManager.AddPacketCreator(new PKTSkillStorageSlotCountExtendResult());
            packetManager.AddPacketCreator(new PKTItemReinforce());
            packetManager.AddPacketCreator(new PKTItemReinforceResult());
            packetManager.AddPacketCreator(new PKTSkillReinforce());
            packetManager.AddPacketCreator(new PKTSkillReinforceResult());
            // Mail receive sits between reinforcement and the skill synthesis, transcend,
            // evolution and ultimate reinforce pairs. Mail list and mail receive all are
            // registered much later, so the mail packets are not contiguous.
            packetManager.AddPacketCreator(new PKTMailReceive());
            packetManager.AddPacketCreator(new PKTMailReceiveResult());
            packetManager.AddPacketCreator(new PKTSkillSynthesis());
            packetManager.AddPacketCreator(new PKTSkillSynthesisResult());
            packetManager.AddPacketCreator(new PKTSkillTranscend());
            packetManager.AddPacketCreator(new PKTSkillTranscendResult());
            packetManager.AddPacketCreator(new PKTSkillEvolution());
            packetManager.AddPacketCreator(new PKTSkillEvolutionResult());
            packetManager.AddPacketCreator(new PKTSkillUltimateReinforce());
            packetManager.AddPacketCreator(new PKTSkillUltimateReinforceResult());
            // Story dungeon, taboo tower and collecting dungeon each add a Start pair and a Stop
            // pair, twelve entries in all. The collecting dungeon list pair is registered
            // separately, after the skill deck slot move pair.
            packetManager.AddPacketCreator(new PKTStoryDungeonStart());
            packetManager.AddPacketCreator(new PKTStoryDungeonStartResult());
            packetManager.AddPacketCreator(new PKTStoryDungeonStop());
            packetManager.AddPacketCreator(new PKTStoryDungeonStopResult());
            packetManager.AddPacketCreator(new PKTTabooTowerStart());
            packetManager.AddPacketCreator(new PKTTabooTowerStartResult());
            packetManager.AddPacketCreator(new PKTTabooTowerStop());
            packetManager.AddPacketCreator(new PKTTabooTowerStopResult());
            packetManager.AddPacketCreator(new PKTCollectingDungeonStart());
            packetManager.AddPacketCreator(new PKTCollectingDungeonStartResult());
            packetManager.AddPacketCreator(new PKTCollectingDungeonStop());
            packetManager.AddPacketCreator(new PKTCollectingDungeonStopResult());
            // Arena Start and Stop pairs. The arena rank lists, hall of fame, my-info load,
            // rewards, friend rank list, opponent visit and opponent lists are scattered through
            // later groups rather than kept here.
            packetManager.AddPacketCreator(new PKTArenaStart());
            packetManager.AddPacketCreator(new PKTArenaStartResult());
            packetManager.AddPacketCreator(new PKTArenaStop());
            packetManager.AddPacketCreator(new PKTArenaStopResult());
            // Guild race Start and Stop pairs come first, followed by four guild match up pairs:
            // previous-season hall of fame list, opponent member list, battle opponent select and
            // weekend stop. The rest of the guild match up packets are registered near the coupon
            // pair and again near the history packets further down.
            packetManager.AddPacketCreator(new PKTGuildRaceStart());
            packetManager.AddPacketCreator(new PKTGuildRaceStartResult());
            packetManager.AddPacketCreator(new PKTGuildRaceStop());
            packetManager.AddPacketCreator(new PKTGuildRaceStopResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpHOFPreviousSeasonList());
            packetManager.AddPacketCreator(new PKTGuildMatchUpHOFPreviousSeasonListResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpOpponentGuildMemberList());
            packetManager.AddPacketCreator(new PKTGuildMatchUpOpponentGuildMemberListResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpBattleOpponentSelect());
            packetManager.AddPacketCreator(new PKTGuildMatchUpBattleOpponentSelectResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpWeekendStop());
            packetManager.AddPacketCreator(new PKTGuildMatchUpWeekendStopResult());
            // Weekly maze, raid and cut scene each register a Start pair then a Stop pair, twelve
            // entries that continue the four-per-mode layout of the earlier content modes.
            packetManager.AddPacketCreator(new PKTWeeklyMazeStart());
            packetManager.AddPacketCreator(new PKTWeeklyMazeStartResult());
            packetManager.AddPacketCreator(new PKTWeeklyMazeStop());
            packetManager.AddPacketCreator(new PKTWeeklyMazeStopResult());
            packetManager.AddPacketCreator(new PKTRaidStart());
            packetManager.AddPacketCreator(new PKTRaidStartResult());
            packetManager.AddPacketCreator(new PKTRaidStop());
            packetManager.AddPacketCreator(new PKTRaidStopResult());
            packetManager.AddPacketCreator(new PKTCutSceneStart());
            packetManager.AddPacketCreator(new PKTCutSceneStartResult());
            packetManager.AddPacketCreator(new PKTCutSceneStop());
            packetManager.AddPacketCreator(new PKTCutSceneStopResult());
            // A mixed run of six pairs: daily reward check, mail list, item promotion, mission
            // complete, item evolution and skill craft. Skill evolution and skill synthesis were
            // registered earlier, so similar operations for items and skills are not adjacent.
            packetManager.AddPacketCreator(new PKTDailyRewardCheck());
            packetManager.AddPacketCreator(new PKTDailyRewardCheckResult());
            packetManager.AddPacketCreator(new PKTMailList());
            packetManager.AddPacketCreator(new PKTMailListResult());
            packetManager.AddPacketCreator(new PKTItemPromotion());
            packetManager.AddPacketCreator(new PKTItemPromotionResult());
            packetManager.AddPacketCreator(new PKTMissionComplete());
            packetManager.AddPacketCreator(new PKTMissionCompleteResult());
            packetManager.AddPacketCreator(new PKTItemEvolution());
            packetManager.AddPacketCreator(new PKTItemEvolutionResult());
            packetManager.AddPacketCreator(new PKTSkillCraft());
            packetManager.AddPacketCreator(new PKTSkillCraftResult());
            // Cheat receive, nickname check and update, item and skill change, and character
            // talent and talent reset register here as seven ordinary pairs. Nickname create is
            // registered far later, beside crypto key create, not with these nickname pairs.
            packetManager.AddPacketCreator(new PKTCheatReceive());
            packetManager.AddPacketCreator(new PKTCheatReceiveResult());
            packetManager.AddPacketCreator(new PKTNickNameCheck());
            packetManager.AddPacketCreator(new PKTNickNameCheckResult());
            packetManager.AddPacketCreator(new PKTNickNameUpdate());
            packetManager.AddPacketCreator(new PKTNickNameUpdateResult());
            packetManager.AddPacketCreator(new PKTItemChange());
            packetManager.AddPacketCreator(new PKTItemChangeResult());
            packetManager.AddPacketCreator(new PKTSkillChange());
            packetManager.AddPacketCreator(new PKTSkillChangeResult());
            packetManager.AddPacketCreator(new PKTCharacterTalent());
            packetManager.AddPacketCreator(new PKTCharacterTalentResult());
            packetManager.AddPacketCreator(new PKTCharacterTalentReset());
            packetManager.AddPacketCreator(new PKTCharacterTalentResetResult());
            // The second cluster of friend packets has six pairs: info, find by nickname, gift
            // points, visit, skill list and item list. The gift points all pair follows later,
            // after the guild history data load pair.
            packetManager.AddPacketCreator(new PKTFriendInfo());
            packetManager.AddPacketCreator(new PKTFriendInfoResult());
            packetManager.AddPacketCreator(new PKTFriendFindByNickname());
            packetManager.AddPacketCreator(new PKTFriendFindByNicknameResult());
            packetManager.AddPacketCreator(new PKTFriendGiftPoints());
            packetManager.AddPacketCreator(new PKTFriendGiftPointsResult());
            packetManager.AddPacketCreator(new PKTFriendVisit());
            packetManager.AddPacketCreator(new PKTFriendVisitResult());
            packetManager.AddPacketCreator(new PKTFriendSkillList());
            packetManager.AddPacketCreator(new PKTFriendSkillListResult());
            packetManager.AddPacketCreator(new PKTFriendItemList());
            packetManager.AddPacketCreator(new PKTFriendItemListResult());
            // The arena list group has four pairs: battle rank list, play rank list, the
            // PKTArenaHOF pair and my-info load. Deck slot move and collecting dungeon list follow
            // before the guild creation packets begin.
            packetManager.AddPacketCreator(new PKTArenaBattleRankList());
            packetManager.AddPacketCreator(new PKTArenaBattleRankListResult());
            packetManager.AddPacketCreator(new PKTArenaPlayRankList());
            packetManager.AddPacketCreator(new PKTArenaPlayRankListResult());
            packetManager.AddPacketCreator(new PKTArenaHOF());
            packetManager.AddPacketCreator(new PKTArenaHOFResult());
            packetManager.AddPacketCreator(new PKTArenaMyInfoLoad());
            packetManager.AddPacketCreator(new PKTArenaMyInfoLoadResult());
            packetManager.AddPacketCreator(new PKTSkillDeckSlotMove());
            packetManager.AddPacketCreator(new PKTSkillDeckSlotMoveResult());
            packetManager.AddPacketCreator(new PKTCollectingDungeonList());
            packetManager.AddPacketCreator(new PKTCollectingDungeonListResult());
            // The first guild management pairs are create, destroy, name repetition check and data
            // load. Guild packets continue across many later groups, including join, history,
            // attendance, notice, skill, buff, level and the guild chat login pair.
            packetManager.AddPacketCreator(new PKTGuildCreate());
            packetManager.AddPacketCreator(new PKTGuildCreateResult());
            packetManager.AddPacketCreator(new PKTGuildDestroy());
            packetManager.AddPacketCreator(new PKTGuildDestroyResult());
            packetManager.AddPacketCreator(new PKTGuildNameCheckRepetition());
            packetManager.AddPacketCreator(new PKTGuildNameCheckRepetitionResult());
            packetManager.AddPacketCreator(new PKTGuildDataLoad());
            packetManager.AddPacketCreator(new PKTGuildDataLoadResult());
            // Arena battle and play reward pairs, then arena friend rank list and mail receive
            // all. Each is an ordinary request-then-Result pair.
            packetManager.AddPacketCreator(new PKTArenaBattleReward());
            packetManager.AddPacketCreator(new PKTArenaBattleRewardResult());
            packetManager.AddPacketCreator(new PKTArenaPlayReward());
            packetManager.AddPacketCreator(new PKTArenaPlayRewardResult());
            packetManager.AddPacketCreator(new PKTArenaFriendRankList());
            packetManager.AddPacketCreator(new PKTArenaFriendRankListResult());
            packetManager.AddPacketCreator(new PKTMailReceiveAll());
            packetManager.AddPacketCreator(new PKTMailReceiveAllResult());
            // Five data-load style pairs: item storage, skill storage, guild join, guild history
            // and friend gift points all. They are followed by item and skill record list loads
            // and the three arena opponent pairs.
            packetManager.AddPacketCreator(new PKTItemStorageDataLoad());
            packetManager.AddPacketCreator(new PKTItemStorageDataLoadResult());
            packetManager.AddPacketCreator(new PKTSkillStorageDataLoad());
            packetManager.AddPacketCreator(new PKTSkillStorageDataLoadResult());
            packetManager.AddPacketCreator(new PKTGuildJoinDataLoad());
            packetManager.AddPacketCreator(new PKTGuildJoinDataLoadResult());
            packetManager.AddPacketCreator(new PKTGuildHistoryDataLoad());
            packetManager.AddPacketCreator(new PKTGuildHistoryDataLoadResult());
            packetManager.AddPacketCreator(new PKTFriendGiftPointsAll());
            packetManager.AddPacketCreator(new PKTFriendGiftPointsAllResult());
            packetManager.AddPacketCreator(new PKTItemRecordListLoad());
            packetManager.AddPacketCreator(new PKTItemRecordListLoadResult());
            packetManager.AddPacketCreator(new PKTSkillRecordListLoad());
            packetManager.AddPacketCreator(new PKTSkillRecordListLoadResult());
            packetManager.AddPacketCreator(new PKTArenaOpponentVisit());
            packetManager.AddPacketCreator(new PKTArenaOpponentVisitResult());
            packetManager.AddPacketCreator(new PKTArenaOpponentSkillList());
            packetManager.AddPacketCreator(new PKTArenaOpponentSkillListResult());
            packetManager.AddPacketCreator(new PKTArenaOpponentItemList());
            packetManager.AddPacketCreator(new PKTArenaOpponentItemListResult());
            // Six guild membership pairs run without interruption: join, free join, drop out,
            // force drop out, member grade and join permit. Then the guild find-name-info pair
            // comes before costume buying breaks the guild run.
            packetManager.AddPacketCreator(new PKTGuildJoin());
            packetManager.AddPacketCreator(new PKTGuildJoinResult());
            packetManager.AddPacketCreator(new PKTGuildFreeJoin());
            packetManager.AddPacketCreator(new PKTGuildFreeJoinResult());
            packetManager.AddPacketCreator(new PKTGuildDropOut());
            packetManager.AddPacketCreator(new PKTGuildDropOutResult());
            packetManager.AddPacketCreator(new PKTGuildForceDropOut());
            packetManager.AddPacketCreator(new PKTGuildForceDropOutResult());
            packetManager.AddPacketCreator(new PKTGuildMemberGrade());
            packetManager.AddPacketCreator(new PKTGuildMemberGradeResult());
            packetManager.AddPacketCreator(new PKTGuildJoinPermit());
            packetManager.AddPacketCreator(new PKTGuildJoinPermitResult());
            packetManager.AddPacketCreator(new PKTGuildFindNameInfo());
            packetManager.AddPacketCreator(new PKTGuildFindNameInfoResult());
            // Costume buy and change pairs sit between guild packets. Guild join cancel and reject
            // follow, then goods buy and guild recommendation search. Related names are
            // interleaved here, so check each line before assuming the group's theme.
            packetManager.AddPacketCreator(new PKTCostumeBuy());
            packetManager.AddPacketCreator(new PKTCostumeBuyResult());
            packetManager.AddPacketCreator(new PKTCostumeChange());
            packetManager.AddPacketCreator(new PKTCostumeChangeResult());
            packetManager.AddPacketCreator(new PKTGuildJoinCancel());
            packetManager.AddPacketCreator(new PKTGuildJoinCancelResult());
            packetManager.AddPacketCreator(new PKTGuildJoinReject());
            packetManager.AddPacketCreator(new PKTGuildJoinRejectResult());
            packetManager.AddPacketCreator(new PKTGoodsBuy());
            packetManager.AddPacketCreator(new PKTGoodsBuyResult());
            packetManager.AddPacketCreator(new PKTGuildRecommendationSearch());
            packetManager.AddPacketCreator(new PKTGuildRecommendationSearchResult());
            // Character revival is placed between guild packets. After it come guild request data
            // load, free join mode, visit, member visit, member skill and item lists, and guild
            // history, all as ordinary pairs.
            packetManager.AddPacketCreator(new PKTCharacterRevival());
            packetManager.AddPacketCreator(new PKTCharacterRevivalResult());
            packetManager.AddPacketCreator(new PKTGuildRequestDataLoad());
            packetManager.AddPacketCreator(new PKTGuildRequestDataLoadResult());
            packetManager.AddPacketCreator(new PKTGuildFreeJoinMode());
            packetManager.AddPacketCreator(new PKTGuildFreeJoinModeResult());
            packetManager.AddPacketCreator(new PKTGuildVisit());
            packetManager.AddPacketCreator(new PKTGuildVisitResult());
            packetManager.AddPacketCreator(new PKTGuildMemberVisit());
            packetManager.AddPacketCreator(new PKTGuildMemberVisitResult());
            packetManager.AddPacketCreator(new PKTGuildMemberSkillList());
            packetManager.AddPacketCreator(new PKTGuildMemberSkillListResult());
            packetManager.AddPacketCreator(new PKTGuildMemberItemList());
            packetManager.AddPacketCreator(new PKTGuildMemberItemListResult());
            packetManager.AddPacketCreator(new PKTGuildHistory());
            packetManager.AddPacketCreator(new PKTGuildHistoryResult());
            // Guild attendance and attendance reward pairs, then the story grid reward receive
            // pair between them and the guild notice, introduction and skill pairs.
            packetManager.AddPacketCreator(new PKTGuildAttendance());
            packetManager.AddPacketCreator(new PKTGuildAttendanceResult());
            packetManager.AddPacketCreator(new PKTGuildAttendanceReward());
            packetManager.AddPacketCreator(new PKTGuildAttendanceRewardResult());
            packetManager.AddPacketCreator(new PKTStoryGridRewardReceive());
            packetManager.AddPacketCreator(new PKTStoryGridRewardReceiveResult());
            packetManager.AddPacketCreator(new PKTGuildNotice());
            packetManager.AddPacketCreator(new PKTGuildNoticeResult());
            packetManager.AddPacketCreator(new PKTGuildIntroduction());
            packetManager.AddPacketCreator(new PKTGuildIntroductionResult());
            packetManager.AddPacketCreator(new PKTGuildSkill());
            packetManager.AddPacketCreator(new PKTGuildSkillResult());
            // The only place where pairs are interleaved rather than listed back to back. The
            // order is GuildBuffLevel, GuildBuff, GuildBuffResult, then GuildBuffLevelResult, so
            // the buff-level pair wraps around the buff pair. The constraint block keeps this same
            // four-line order.
            packetManager.AddPacketCreator(new PKTGuildBuffLevel());
            packetManager.AddPacketCreator(new PKTGuildBuff());
            packetManager.AddPacketCreator(new PKTGuildBuffResult());
            packetManager.AddPacketCreator(new PKTGuildBuffLevelResult());
            packetManager.AddPacketCreator(new PKTGuildLevel());
            packetManager.AddPacketCreator(new PKTGuildLevelResult());
            // The second guild match up cluster has my-info load, guild ranking list, member
            // season ranking list, and the Start and Stop pairs. Coupon use is wedged in before
            // the daily reward receive, hall of fame list, season reward receive and member daily
            // ranking list pairs.
            packetManager.AddPacketCreator(new PKTGuildMatchUpMyInfoLoad());
            packetManager.AddPacketCreator(new PKTGuildMatchUpMyInfoLoadResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpGuildRankingList());
            packetManager.AddPacketCreator(new PKTGuildMatchUpGuildRankingListResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpMemberSeasonRankingList());
            packetManager.AddPacketCreator(new PKTGuildMatchUpMemberSeasonRankingListResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpStart());
            packetManager.AddPacketCreator(new PKTGuildMatchUpStartResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpStop());
            packetManager.AddPacketCreator(new PKTGuildMatchUpStopResult());
            packetManager.AddPacketCreator(new PKTCouponUse());
            packetManager.AddPacketCreator(new PKTCouponUseResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpDailyRewardReceive());
            packetManager.AddPacketCreator(new PKTGuildMatchUpDailyRewardReceiveResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpHOFList());
            packetManager.AddPacketCreator(new PKTGuildMatchUpHOFListResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpSeasonRewardReceive());
            packetManager.AddPacketCreator(new PKTGuildMatchUpSeasonRewardReceiveResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpMemberDailyRankingList());
            packetManager.AddPacketCreator(new PKTGuildMatchUpMemberDailyRankingListResult());
            // Crypto key create comes before nickname create and a run of data loads: mission,
            // stage constraint, stage, item record, skill record and story grid. In the constraint
            // block the crypto key pair is the first one given false for clientCheck.
            packetManager.AddPacketCreator(new PKTCryptoKeyCreate());
            packetManager.AddPacketCreator(new PKTCryptoKeyCreateResult());
            packetManager.AddPacketCreator(new PKTNickNameCreate());
            packetManager.AddPacketCreator(new PKTNickNameCreateResult());
            packetManager.AddPacketCreator(new PKTMissionDataLoad());
            packetManager.AddPacketCreator(new PKTMissionDataLoadResult());
            packetManager.AddPacketCreator(new PKTStageConstraintDataLoad());
            packetManager.AddPacketCreator(new PKTStageConstraintDataLoadResult());
            packetManager.AddPacketCreator(new PKTStageDataLoad());
            packetManager.AddPacketCreator(new PKTStageDataLoadResult());
            packetManager.AddPacketCreator(new PKTItemRecordDataLoad());
            packetManager.AddPacketCreator(new PKTItemRecordDataLoadResult());
            packetManager.AddPacketCreator(new PKTSkillRecordDataLoad());
            packetManager.AddPacketCreator(new PKTSkillRecordDataLoadResult());
            packetManager.AddPacketCreator(new PKTStoryGridDataLoad());
            packetManager.AddPacketCreator(new PKTStoryGridDataLoadResult());
            // Guild chat login, then guild race guild rank load, guild member rank load and reward
            // receive. These guild race pairs are separate from the guild race Start and Stop
            // pairs registered near the arena.
            packetManager.AddPacketCreator(new PKTGuildChatLogin());
            packetManager.AddPacketCreator(new PKTGuildChatLoginResult());
            packetManager.AddPacketCreator(new PKTGuildRaceGuildRankLoad());
            packetManager.AddPacketCreator(new PKTGuildRaceGuildRankLoadResult());
            packetManager.AddPacketCreator(new PKTGuildRaceGuildMemberRankLoad());
            packetManager.AddPacketCreator(new PKTGuildRaceGuildMemberRankLoadResult());
            packetManager.AddPacketCreator(new PKTGuildRaceRewardReceive());
            packetManager.AddPacketCreator(new PKTGuildRaceRewardReceiveResult());
            // PKTSayRelay is the second entry without a request partner. The text command execute
            // pair follows it, then two guild race data load pairs.
            packetManager.AddPacketCreator(new PKTSayRelay());
            packetManager.AddPacketCreator(new PKTTextCommandExecute());
            packetManager.AddPacketCreator(new PKTTextCommandExecuteResult());
            packetManager.AddPacketCreator(new PKTGuildRaceMyGuildDataLoad());
            packetManager.AddPacketCreator(new PKTGuildRaceMyGuildDataLoadResult());
            packetManager.AddPacketCreator(new PKTGuildRaceCastellanDataLoad());
            packetManager.AddPacketCreator(new PKTGuildRaceCastellanDataLoadResult());
            // PKTDisconnectNotifyResult is registered alone, with no request class. After it come
            // the tutorial data update and arena previous-season hall of fame list pairs.
            packetManager.AddPacketCreator(new PKTDisconnectNotifyResult());
            packetManager.AddPacketCreator(new PKTTutorialDataUpdate());
            packetManager.AddPacketCreator(new PKTTutorialDataUpdateResult());
            packetManager.AddPacketCreator(new PKTArenaHOFPreviousSeasonList());
            packetManager.AddPacketCreator(new PKTArenaHOFPreviousSeasonListResult());
            // Game security, platform authenticate, game drop out, and two cookie-related pairs
            // (cookie check and cookie seed create) follow one another. Except for game drop out,
            // the constraint block gives these pairs false for activity, and for some of them
            // false for clientCheck as well.
            packetManager.AddPacketCreator(new PKTGameSecurity());
            packetManager.AddPacketCreator(new PKTGameSecurityResult());
            packetManager.AddPacketCreator(new PKTPlatformAuthenticate());
            packetManager.AddPacketCreator(new PKTPlatformAuthenticateResult());
            packetManager.AddPacketCreator(new PKTGameDropOut());
            packetManager.AddPacketCreator(new PKTGameDropOutResult());
            packetManager.AddPacketCreator(new PKTXignCodeCookieCheck());
            packetManager.AddPacketCreator(new PKTXignCodeCookieCheckResult());
            packetManager.AddPacketCreator(new PKTXignCodeCookieSeedCreate());
            packetManager.AddPacketCreator(new PKTXignCodeCookieSeedCreateResult());
            // Billing transaction request, push alarm change and verify receipt are three ordinary
            // pairs, followed by the chat crypto key create pair.
            packetManager.AddPacketCreator(new PKTBillingTransactionRequest());
            packetManager.AddPacketCreator(new PKTBillingTransactionRequestResult());
            packetManager.AddPacketCreator(new PKTPushAlarmChange());
            packetManager.AddPacketCreator(new PKTPushAlarmChangeResult());
            packetManager.AddPacketCreator(new PKTVerifyReceipt());
            packetManager.AddPacketCreator(new PKTVerifyReceiptResult());
            packetManager.AddPacketCreator(new PKTChatCryptoKeyCreate());
            packetManager.AddPacketCreator(new PKTChatCryptoKeyCreateResult());
            // Custom shop open, shop sync check and custom goods buy pairs. Goods buy without the
            // Custom prefix is a separate pair registered much earlier.
            packetManager.AddPacketCreator(new PKTCustomShopOpen());
            packetManager.AddPacketCreator(new PKTCustomShopOpenResult());
            packetManager.AddPacketCreator(new PKTCustomShopSynCheck());
            packetManager.AddPacketCreator(new PKTCustomShopSynCheckResult());
            packetManager.AddPacketCreator(new PKTCustomGoodsBuy());
            packetManager.AddPacketCreator(new PKTCustomGoodsBuyResult());
            // Costume data load, guild skill data load and visited guild skill data load. Then the
            // skill and item all-unequip pairs and the real time event sync check pair.
            packetManager.AddPacketCreator(new PKTCostumeDataLoad());
            packetManager.AddPacketCreator(new PKTCostumeDataLoadResult());
            packetManager.AddPacketCreator(new PKTGuildSkillDataLoad());
            packetManager.AddPacketCreator(new PKTGuildSkillDataLoadResult());
            packetManager.AddPacketCreator(new PKTGuildVisitGuildSkillDataLoad());
            packetManager.AddPacketCreator(new PKTGuildVisitGuildSkillDataLoadResult());
            packetManager.AddPacketCreator(new PKTSkillAllUnequip());
            packetManager.AddPacketCreator(new PKTSkillAllUnequipResult());
            packetManager.AddPacketCreator(new PKTItemAllUnequip());
            packetManager.AddPacketCreator(new PKTItemAllUnequipResult());
            packetManager.AddPacketCreator(new PKTRealTimeEventSyncCheck());
            packetManager.AddPacketCreator(new PKTRealTimeEventSyncCheckResult());
            // PKTSaySystemNotifyResult is the third lone Result entry. It is immediately followed
            // by the chat member information change pair.
            packetManager.AddPacketCreator(new PKTSaySystemNotifyResult());
            packetManager.AddPacketCreator(new PKTChatMemberInformationChange());
            packetManager.AddPacketCreator(new PKTChatMemberInformationChangeResult());
            // Platform linking, withdraw secession, game data check, platform linked check and
            // chat ping are five ordinary pairs.
            packetManager.AddPacketCreator(new PKTPlatformLinking());
            packetManager.AddPacketCreator(new PKTPlatformLinkingResult());
            packetManager.AddPacketCreator(new PKTWithdrawSecession());
            packetManager.AddPacketCreator(new PKTWithdrawSecessionResult());
            packetManager.AddPacketCreator(new PKTGameDataCheck());
            packetManager.AddPacketCreator(new PKTGameDataCheckResult());
            packetManager.AddPacketCreator(new PKTPlatformLinkedCheck());
            packetManager.AddPacketCreator(new PKTPlatformLinkedCheckResult());
            packetManager.AddPacketCreator(new PKTChatPing());
            packetManager.AddPacketCreator(new PKTChatPingResult());
            // Skill re-synthesis, guild match up deck initialize, event attendance, and the skill
            // and item change lock pairs. Re-synthesis is registered here, far from the original
            // skill synthesis pair.
            packetManager.AddPacketCreator(new PKTSkillReSynthesis());
            packetManager.AddPacketCreator(new PKTSkillReSynthesisResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpDeckInitialize());
            packetManager.AddPacketCreator(new PKTGuildMatchUpDeckInitializeResult());
            packetManager.AddPacketCreator(new PKTEventAttendance());
            packetManager.AddPacketCreator(new PKTEventAttendanceResult());
            packetManager.AddPacketCreator(new PKTSkillChangeLock());
            packetManager.AddPacketCreator(new PKTSkillChangeLockResult());
            packetManager.AddPacketCreator(new PKTItemChangeLock());
            packetManager.AddPacketCreator(new PKTItemChangeLockResult());
            // Chat guild destroy, force drop out and drop out pairs, then PKTChatGuildDropOutRelay
            // alone. That makes five lone entries in total across the block, so 397 entries are
            // five singles plus request-and-Result pairs.
            packetManager.AddPacketCreator(new PKTChatGuildDestroy());
            packetManager.AddPacketCreator(new PKTChatGuildDestroyResult());
            packetManager.AddPacketCreator(new PKTChatGuildForceDropOut());
            packetManager.AddPacketCreator(new PKTChatGuildForceDropOutResult());
            packetManager.AddPacketCreator(new PKTChatGuildDropOut());
            packetManager.AddPacketCreator(new PKTChatGuildDropOutResult());
            packetManager.AddPacketCreator(new PKTChatGuildDropOutRelay());
            // Guild match up history, skill use ranking, match up history battle data, record all
            // data load and record reward receive are ordinary pairs.
            packetManager.AddPacketCreator(new PKTGuildMatchUpHistory());
            packetManager.AddPacketCreator(new PKTGuildMatchUpHistoryResult());
            packetManager.AddPacketCreator(new PKTSkillUseRanking());
            packetManager.AddPacketCreator(new PKTSkillUseRankingResult());
            packetManager.AddPacketCreator(new PKTGuildMatchUpHistoryBattleData());
            packetManager.AddPacketCreator(new PKTGuildMatchUpHistoryBattleDataResult());
            packetManager.AddPacketCreator(new PKTRecordAllDataLoad());
            packetManager.AddPacketCreator(new PKTRecordAllDataLoadResult());
            packetManager.AddPacketCreator(new PKTRecordRewardReceive());
            packetManager.AddPacketCreator(new PKTRecordRewardReceiveResult());
            // Exam, ordeal and honor towers each add a Start pair and a Stop pair. The list ends
            // with the reset group tower my-info load pair, the final entry that the constraint
            // block mirrors last.
            packetManager.AddPacketCreator(new PKTExamTowerStart());
            packetManager.AddPacketCreator(new PKTExamTowerStartResult());
            packetManager.AddPacketCreator(new PKTExamTowerStop());
            packetManager.AddPacketCreator(new PKTExamTowerStopResult());
            packetManager.AddPacketCreator(new PKTOrdealTowerStart());
            packetManager.AddPacketCreator(new PKTOrdealTowerStartResult());
            packetManager.AddPacketCreator(new PKTOrdealTowerStop());
            packetManager.AddPacketCreator(new PKTOrdealTowerStopResult());
            packetManager.AddPacketCreator(new PKTHonorTowerStart());
            packetManager.AddPacketCreator(new PKTHonorTowerStartResult());
            packetManager.AddPacketCreator(new PKTHonorTowerStop());
            packetManager.AddPacketCreator(new PKTHonorTowerStopResult());
            packetManager.AddPacketCreator(new PKTResetGroupTowerMyInfoLoad());
            packetManager.AddPacketCreator(new PKTResetGroupTowerMyInfoLoadResult());
            // Constraint block: each line passes an ePacketId with the two flags, in the same
            // order as the creator block. Every line states both flags explicitly, and in every
            // request-and-Result pair here both members receive the same two values, so a new
            // pair's Result line should copy its request's flags. This opening run, from chat
            // login through account data load, is clientCheck true and activity false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatLogin, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatLoginResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatRoomChange, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatRoomChangeResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSay, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSayResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSayNotifyResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGameLogin, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGameLoginResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTAccountDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTAccountDataLoadResult, true /*clientCheck*/, false /*activity*/);
            // Character creation breaks the surrounding pattern with activity true. The account
            // check pair right after it returns to activity false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCharacterCreate, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCharacterCreateResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTAccountCheck, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTAccountCheckResult, true /*clientCheck*/, false /*activity*/);
            // Adventure shows that flags are chosen per id rather than per mode. The Start pair
            // gets activity false, while the Stop pair just below gets activity true. Arena
            // follows the same split, but most other modes give Start and Stop the same value.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTAdventureStart, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTAdventureStartResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTAdventureStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTAdventureStopResult, true /*clientCheck*/, true /*activity*/);
            // Sixteen entries of equip, unequip and deck slot change plus friend request, accept
            // and deny. All of them take clientCheck true and activity true.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemEquip, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemEquipResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemUnequip, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemUnequipResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillEquip, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillEquipResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillUnequip, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillUnequipResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillDeckSlotChange, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillDeckSlotChangeResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendRequest, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendRequestResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendAccept, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendAcceptResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendDeny, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendDenyResult, true /*clientCheck*/, true /*activity*/);
            // Within the friend group, recommend list, request list and accept standby list take
            // activity false, while the delete pair between them takes true. So the activity value
            // switches every few lines here.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendRecommendList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendRecommendListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendRequestList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendRequestListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendDelete, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendDeleteResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendAcceptStandbyList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendAcceptStandbyListResult, true /*clientCheck*/, false /*activity*/);
            // A run of 34 entries is all clientCheck true and activity true. It covers selling,
            // slot extension, reinforcement, mail receive, skill synthesis through ultimate
            // reinforce, and Start and Stop for story dungeon, taboo tower and collecting dungeon.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemSell, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemSellResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillSell, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillSellResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemStorageSlotCountExtend, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemStorageSlotCountExtendResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillStorageSlotCountExtend, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillStorageSlotCountExtendResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemReinforce, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemReinforceResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillReinforce, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillReinforceResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMailReceive, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMailReceiveResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillSynthesis, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillSynthesisResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillTranscend, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillTranscendResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillEvolution, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillEvolutionResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillUltimateReinforce, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillUltimateReinforceResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStoryDungeonStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStoryDungeonStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStoryDungeonStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStoryDungeonStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTTabooTowerStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTTabooTowerStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTTabooTowerStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTTabooTowerStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCollectingDungeonStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCollectingDungeonStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCollectingDungeonStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCollectingDungeonStopResult, true /*clientCheck*/, true /*activity*/);
            // Arena Start takes activity false and arena Stop takes true, the same split seen with
            // adventure.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaStart, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaStartResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaStopResult, true /*clientCheck*/, true /*activity*/);
            // Twenty-six entries all take activity true. They include guild race Start and Stop,
            // weekly maze, raid, cut scene, daily reward check, and the guild match up
            // previous-season hall of fame list and opponent member list. Those two list pairs
            // differ from the later match up ranking and PKTGuildMatchUpHOFList pairs, which take
            // false, so do not infer the value from a name.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpHOFPreviousSeasonList, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpHOFPreviousSeasonListResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpOpponentGuildMemberList, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpOpponentGuildMemberListResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpBattleOpponentSelect, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpBattleOpponentSelectResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpWeekendStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpWeekendStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTWeeklyMazeStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTWeeklyMazeStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTWeeklyMazeStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTWeeklyMazeStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRaidStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRaidStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRaidStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRaidStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCutSceneStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCutSceneStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCutSceneStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCutSceneStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTDailyRewardCheck, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTDailyRewardCheckResult, true /*clientCheck*/, true /*activity*/);
            // Mail list takes activity false. Item promotion, mission complete, item evolution and
            // skill craft after it take true.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMailList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMailListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemPromotion, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemPromotionResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMissionComplete, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMissionCompleteResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemEvolution, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemEvolutionResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillCraft, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillCraftResult, true /*clientCheck*/, true /*activity*/);
            // Cheat receive and nickname check take activity false. Nickname update then takes
            // true, as do the item change, skill change, talent and talent reset pairs that
            // follow.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCheatReceive, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCheatReceiveResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTNickNameCheck, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTNickNameCheckResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTNickNameUpdate, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTNickNameUpdateResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemChange, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemChangeResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillChange, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillChangeResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCharacterTalent, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCharacterTalentResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCharacterTalentReset, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCharacterTalentResetResult, true /*clientCheck*/, true /*activity*/);
            // Friend info and find by nickname take activity false. Gift points takes true. Then
            // friend visit, the friend skill and item lists, the arena rank lists, PKTArenaHOF and
            // arena my-info load all take false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendInfo, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendInfoResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendFindByNickname, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendFindByNicknameResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendGiftPoints, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendGiftPointsResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendVisit, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendVisitResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendSkillList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendSkillListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendItemList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendItemListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaBattleRankList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaBattleRankListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaPlayRankList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaPlayRankListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaHOF, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaHOFResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaMyInfoLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaMyInfoLoadResult, true /*clientCheck*/, false /*activity*/);
            // Deck slot move takes activity true, like deck slot change earlier. Collecting
            // dungeon list takes false, unlike the collecting dungeon Start and Stop pairs.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillDeckSlotMove, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillDeckSlotMoveResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCollectingDungeonList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCollectingDungeonListResult, true /*clientCheck*/, false /*activity*/);
            // Guild create and destroy take activity true. Guild name repetition check and guild
            // data load take false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildCreate, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildCreateResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildDestroy, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildDestroyResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildNameCheckRepetition, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildNameCheckRepetitionResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildDataLoadResult, true /*clientCheck*/, false /*activity*/);
            // Arena battle and play rewards take activity true. Arena friend rank list takes
            // false, and mail receive all takes true, matching single mail receive.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaBattleReward, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaBattleRewardResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaPlayReward, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaPlayRewardResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaFriendRankList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaFriendRankListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMailReceiveAll, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMailReceiveAllResult, true /*clientCheck*/, true /*activity*/);
            // Eight data-load entries (item storage, skill storage, guild join and guild history)
            // take activity false. Gift points all takes true. Then the item and skill record list
            // loads and the three arena opponent pairs return to false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemStorageDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemStorageDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillStorageDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillStorageDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoinDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoinDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildHistoryDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildHistoryDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendGiftPointsAll, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTFriendGiftPointsAllResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemRecordListLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemRecordListLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillRecordListLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillRecordListLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaOpponentVisit, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaOpponentVisitResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaOpponentSkillList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaOpponentSkillListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaOpponentItemList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaOpponentItemListResult, true /*clientCheck*/, false /*activity*/);
            // Twelve guild membership entries all take activity true: join, free join, drop out,
            // force drop out, member grade and join permit.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoin, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoinResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildFreeJoin, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildFreeJoinResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildDropOut, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildDropOutResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildForceDropOut, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildForceDropOutResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMemberGrade, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMemberGradeResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoinPermit, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoinPermitResult, true /*clientCheck*/, true /*activity*/);
            // Guild find-name-info takes activity false. Costume buy and change, guild join cancel
            // and reject, and goods buy then take true.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildFindNameInfo, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildFindNameInfoResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCostumeBuy, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCostumeBuyResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCostumeChange, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCostumeChangeResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoinCancel, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoinCancelResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoinReject, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildJoinRejectResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGoodsBuy, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGoodsBuyResult, true /*clientCheck*/, true /*activity*/);
            // Recommendation search takes activity false, revival true, request data load false
            // and free join mode true. Each pair flips the value relative to the one before it.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRecommendationSearch, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRecommendationSearchResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCharacterRevival, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCharacterRevivalResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRequestDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRequestDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildFreeJoinMode, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildFreeJoinModeResult, true /*clientCheck*/, true /*activity*/);
            // Ten entries take activity false: guild visit, member visit, member skill and item
            // lists, and guild history.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildVisit, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildVisitResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMemberVisit, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMemberVisitResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMemberSkillList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMemberSkillListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMemberItemList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMemberItemListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildHistory, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildHistoryResult, true /*clientCheck*/, false /*activity*/);
            // Eighteen entries take activity true, from guild attendance through guild level,
            // including the story grid reward receive pair between the guild lines.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildAttendance, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildAttendanceResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildAttendanceReward, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildAttendanceRewardResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStoryGridRewardReceive, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStoryGridRewardReceiveResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildNotice, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildNoticeResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildIntroduction, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildIntroductionResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildSkill, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildSkillResult, true /*clientCheck*/, true /*activity*/);
            // The interleaved buff lines keep the creator block's order: GuildBuffLevel,
            // GuildBuff, GuildBuffResult, GuildBuffLevelResult. All four carry identical flags, so
            // their order inside this group does not change which values any id receives.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildBuffLevel, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildBuff, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildBuffResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildBuffLevelResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildLevel, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildLevelResult, true /*clientCheck*/, true /*activity*/);
            // Guild match up flags alternate by entry. My-info load and the two ranking lists are
            // false. Start, Stop, coupon use and daily reward receive are true.
            // PKTGuildMatchUpHOFList is false, season reward receive is true, and member daily
            // ranking list is false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpMyInfoLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpMyInfoLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpGuildRankingList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpGuildRankingListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpMemberSeasonRankingList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpMemberSeasonRankingListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCouponUse, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCouponUseResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpDailyRewardReceive, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpDailyRewardReceiveResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpHOFList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpHOFListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpSeasonRewardReceive, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpSeasonRewardReceiveResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpMemberDailyRankingList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpMemberDailyRankingListResult, true /*clientCheck*/, false /*activity*/);
            // The crypto key create pair is the first with clientCheck false, and it also takes
            // activity false. Every entry above this point is clientCheck true. Across the whole
            // block, 15 entries are clientCheck false and all the rest are true.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCryptoKeyCreate, false /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCryptoKeyCreateResult, false /*clientCheck*/, false /*activity*/);
            // Nickname create takes true for both flags, matching nickname update but not nickname
            // check.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTNickNameCreate, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTNickNameCreateResult, true /*clientCheck*/, true /*activity*/);
            // Eighteen entries take clientCheck true and activity false: the mission, stage
            // constraint, stage, item record, skill record and story grid data loads, guild chat
            // login, and the two guild race rank loads.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMissionDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTMissionDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStageConstraintDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStageConstraintDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStageDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStageDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemRecordDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemRecordDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillRecordDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillRecordDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStoryGridDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTStoryGridDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildChatLogin, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildChatLoginResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceGuildRankLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceGuildRankLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceGuildMemberRankLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceGuildMemberRankLoadResult, true /*clientCheck*/, false /*activity*/);
            // Guild race reward receive takes activity true, in line with the other reward-receive
            // pairs in this block.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceRewardReceive, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceRewardReceiveResult, true /*clientCheck*/, true /*activity*/);
            // The single PKTSayRelay and the text command execute pair take false for both flags.
            // They are three of the 15 clientCheck-false entries.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSayRelay, false /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTTextCommandExecute, false /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTTextCommandExecuteResult, false /*clientCheck*/, false /*activity*/);
            // The guild race my-guild and castellan data loads take clientCheck true and activity
            // false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceMyGuildDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceMyGuildDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceCastellanDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildRaceCastellanDataLoadResult, true /*clientCheck*/, false /*activity*/);
            // PKTDisconnectNotifyResult takes false for both flags, like PKTSayRelay. It differs
            // from PKTSayNotifyResult and PKTSaySystemNotifyResult, which are clientCheck true.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTDisconnectNotifyResult, false /*clientCheck*/, false /*activity*/);
            // Tutorial data update takes true for both flags. The arena previous-season hall of
            // fame list and game security pairs after it take clientCheck true and activity false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTTutorialDataUpdate, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTTutorialDataUpdateResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaHOFPreviousSeasonList, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTArenaHOFPreviousSeasonListResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGameSecurity, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGameSecurityResult, true /*clientCheck*/, false /*activity*/);
            // Platform authenticate takes false for both flags, while platform linking and linked
            // check later keep clientCheck true.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTPlatformAuthenticate, false /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTPlatformAuthenticateResult, false /*clientCheck*/, false /*activity*/);
            // Game drop out takes true for both flags, matching withdraw secession further down.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGameDropOut, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGameDropOutResult, true /*clientCheck*/, true /*activity*/);
            // The cookie check and cookie seed create pairs, four entries, all take false for both
            // flags.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTXignCodeCookieCheck, false /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTXignCodeCookieCheckResult, false /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTXignCodeCookieSeedCreate, false /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTXignCodeCookieSeedCreateResult, false /*clientCheck*/, false /*activity*/);
            // Billing transaction request, push alarm change and verify receipt take true for both
            // flags.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTBillingTransactionRequest, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTBillingTransactionRequestResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTPushAlarmChange, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTPushAlarmChangeResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTVerifyReceipt, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTVerifyReceiptResult, true /*clientCheck*/, true /*activity*/);
            // Chat crypto key create takes false for both flags, the same as the game-side crypto
            // key create pair. These two pairs are the only key-creation entries in the block.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatCryptoKeyCreate, false /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatCryptoKeyCreateResult, false /*clientCheck*/, false /*activity*/);
            // The three custom shop pairs take true for both flags, the same as goods buy.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCustomShopOpen, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCustomShopOpenResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCustomShopSynCheck, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCustomShopSynCheckResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCustomGoodsBuy, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCustomGoodsBuyResult, true /*clientCheck*/, true /*activity*/);
            // Costume data load, guild skill data load and visited guild skill data load take
            // clientCheck true and activity false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCostumeDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTCostumeDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildSkillDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildSkillDataLoadResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildVisitGuildSkillDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildVisitGuildSkillDataLoadResult, true /*clientCheck*/, false /*activity*/);
            // Skill and item all-unequip take activity true, matching single unequip. Real time
            // event sync check also takes true.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillAllUnequip, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillAllUnequipResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemAllUnequip, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemAllUnequipResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRealTimeEventSyncCheck, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRealTimeEventSyncCheckResult, true /*clientCheck*/, true /*activity*/);
            // PKTSaySystemNotifyResult and the chat member information change pair take
            // clientCheck true and activity false, the same as PKTSayNotifyResult.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSaySystemNotifyResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatMemberInformationChange, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatMemberInformationChangeResult, true /*clientCheck*/, false /*activity*/);
            // Platform linking, withdraw secession and game data check take true for both flags.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTPlatformLinking, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTPlatformLinkingResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTWithdrawSecession, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTWithdrawSecessionResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGameDataCheck, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGameDataCheckResult, true /*clientCheck*/, true /*activity*/);
            // Eight entries take clientCheck true and activity false: platform linked check, chat
            // ping, skill re-synthesis and guild match up deck initialize. Re-synthesis therefore
            // differs from skill synthesis, which takes activity true.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTPlatformLinkedCheck, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTPlatformLinkedCheckResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatPing, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatPingResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillReSynthesis, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillReSynthesisResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpDeckInitialize, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpDeckInitializeResult, true /*clientCheck*/, false /*activity*/);
            // Event attendance takes true for both flags, like guild attendance.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTEventAttendance, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTEventAttendanceResult, true /*clientCheck*/, true /*activity*/);
            // The skill and item change lock pairs take activity false, unlike the skill and item
            // change pairs, which take true.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillChangeLock, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillChangeLockResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemChangeLock, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTItemChangeLockResult, true /*clientCheck*/, false /*activity*/);
            // The chat guild destroy, force drop out and drop out pairs take clientCheck true and
            // activity false. The following single relay entry is the last of the 15
            // clientCheck-false ids.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatGuildDestroy, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatGuildDestroyResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatGuildForceDropOut, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatGuildForceDropOutResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatGuildDropOut, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatGuildDropOutResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTChatGuildDropOutRelay, false /*clientCheck*/, false /*activity*/);
            // Match up history, skill use ranking, history battle data and record all data load
            // take clientCheck true and activity false.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpHistory, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpHistoryResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillUseRanking, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTSkillUseRankingResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpHistoryBattleData, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTGuildMatchUpHistoryBattleDataResult, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRecordAllDataLoad, true /*clientCheck*/, false /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRecordAllDataLoadResult, true /*clientCheck*/, false /*activity*/);
            // The final sixteen entries all take true for both flags. They are record reward
            // receive, the Start and Stop pairs for the exam, ordeal and honor towers, and the
            // tower my-info load.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRecordRewardReceive, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTRecordRewardReceiveResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTExamTowerStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTExamTowerStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTExamTowerStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTExamTowerStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTOrdealTowerStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTOrdealTowerStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTOrdealTowerStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTOrdealTowerStopResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTHonorTowerStart, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTHonorTowerStartResult, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTHonorTowerStop, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTHonorTowerStopResult, true /*clientCheck*/, true /*activity*/);
            // The reset group tower my-info load pair takes activity true, unlike arena my-info
            // load and guild match up my-info load, which take false. Names alone do not predict
            // the flags, so check this list when adding a similar load packet.
            packetManager.AddPacketConstraintInfo(ePacketId.PKTResetGroupTowerMyInfoLoad, true /*clientCheck*/, true /*activity*/);
            packetManager.AddPacketConstraintInfo(ePacketId.PKTResetGroupTowerMyInfoLoadResult, true /*clientCheck*/, true /*activity*/);
        }
    }
}
