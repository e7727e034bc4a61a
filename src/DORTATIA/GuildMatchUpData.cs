/*
 * Holds the client-side state for the guild match-up screens. It tracks which top, entry and
 * hall-of-fame toggle is selected, the last waiting-room result packet, the season and top-ranker
 * timestamps, and the member, guild, hall-of-fame and opponent lists each tab draws from. Every
 * field is exposed through a property with a plain get and set, so callers read and replace whole
 * objects and no method here orders or checks those calls. Two _BackUp properties hold list
 * objects separate from the guild rank and current hall-of-fame lists. The class also maps a
 * zero-based rank to a row of the arena rank reward table, and a member rank to an icon name.
 */
using UnityEngine;
using Packet;
using Packet.Data;
using Packet.DataType;

using VELDANIA;
using System;

namespace DORTATIA
{
    public class GuildMatchUpData
    {
        // 길드전 메인 화면의 토글 전환
        private GUILDMATCHUP_TOGGLE                     currentTopToggle;
        // 길드전 우측 배틀신청/플레이 버튼을 좌우로 스와이프 시키는 준비단계의 토글 
        private GUILDMATCHUP_ENTRY_TOGGLE_MODE          currentEntryToggleMode;
        // 길드전 명예의 전당 토글 
        private GUILDMATCHUP_HOF_TOGGLE_MODE            currentHOFToggleMode;

        // 서버데이터 패킷 수신 타이밍
        private float                                   fRecieveDataTime;

        // 길드전 대기 화면 서버 패킷 정보
        private PKTGuildMatchUpMyInfoLoadResult         matchUpMyInfoLoad = new PKTGuildMatchUpMyInfoLoadResult();

        // 시즌 계산 타임
        private DateTime                                seasonCalculateTime = DateTime.MinValue;

        // 상위 랭커 리스트 갱신 시간
        private DateTime                                topRankerListUpdateDateTime = DateTime.MinValue;

        // GUILD_TOGGLE.MY_GUILD_MEMBER							
        // 우리 길드원의 시즌 랭킹 정보				
        private GuildMatchUpOpponentSummaryDataList     myGuildMemberSeasonRankInfo = new GuildMatchUpOpponentSummaryDataList();
        /// <summary>
        /// Neither accessor checks or converts anything, so whatever a caller assigns, including
        /// null for a reference type, is exactly what every later read returns in place of the
        /// instance built here.
        /// </summary>
        public GuildMatchUpOpponentSummaryDataList MYGUILDMEMBER_SEASONRANK
        {
            get { return myGuildMemberSeasonRankInfo; }
            set { myGuildMemberSeasonRankInfo = value; }
        }
        // 우리 길드원의 일일 랭킹 정보				
        private GuildMatchUpOpponentSummaryDataList     myGuildMemberDailyRankInfo = new GuildMatchUpOpponentSummaryDataList();
        public GuildMatchUpOpponentSummaryDataList MYGUILDMEMBER_DAILYRANK
        {
            get { return myGuildMemberDailyRankInfo; }
            set { myGuildMemberDailyRankInfo = value; }
        }

        // GUILD_TOGGLE.GUILD_RANK
        // 길드전 랭킹 정보				
        private GuildMatchUpOpponentGuildSummaryDataList    guildMatchUpRankInfo = new GuildMatchUpOpponentGuildSummaryDataList();
        public GuildMatchUpOpponentGuildSummaryDataList MATCHUP_GUILDRANK
        {
            get { return guildMatchUpRankInfo; }
            set { guildMatchUpRankInfo = value; }
        }
        // 길드전 랭킹 정보				
        private GuildMatchUpOpponentGuildSummaryDataList    guildMatchUpRankInfo_BackUp = new GuildMatchUpOpponentGuildSummaryDataList();
        /// <summary>
        /// Kept as a separate object from MATCHUP_GUILDRANK, and nothing in this class moves data
        /// between the two, so callers decide when each one is filled.
        /// </summary>
        public GuildMatchUpOpponentGuildSummaryDataList MATCHUP_GUILDRANK_BACKUP
        {
            get { return guildMatchUpRankInfo_BackUp; }
            set { guildMatchUpRankInfo_BackUp = value; }
        }

        // GUILD_TOGGLE.GUILD_HOF
        // 길드전 명예의 전당 현재 랭킹 TOP3 
        private GuildMatchUpOpponentGuildSummaryDataList    guildHOFRank = new GuildMatchUpOpponentGuildSummaryDataList();
        public GuildMatchUpOpponentGuildSummaryDataList GUILDHOF_RANK
        {
            get { return guildHOFRank; }
            set { guildHOFRank = value; }
        }
        // 길드전 명예의 전당 전시즌 랭킹 TOP3 
        private GuildMatchUpOpponentGuildSummaryDataList    guildHOFPrevRank = new GuildMatchUpOpponentGuildSummaryDataList();
        public GuildMatchUpOpponentGuildSummaryDataList GUILDHOF_PREVRANK
        {
            get { return guildHOFPrevRank; }
            set { guildHOFPrevRank = value; }
        }
        // 길드전 명예의 전당 현재 랭킹 TOP3 
        private GuildMatchUpOpponentGuildSummaryDataList    guildHOFRank_BackUp = new GuildMatchUpOpponentGuildSummaryDataList();
        /// <summary>
        /// Separate from GUILDHOF_RANK in the same way; this class never copies one into the other.
        /// </summary>
        public GuildMatchUpOpponentGuildSummaryDataList GUILDHOF_RANK_BACKUP
        {
            get { return guildHOFRank_BackUp; }
            set { guildHOFRank_BackUp = value; }
        }

        // 같은 조의 다른 길드
        private GuildMatchUpOpponentDataList                guildMatchUpVSInfo = new GuildMatchUpOpponentDataList();
        public GuildMatchUpOpponentDataList GUILDMATCHUP_VSINFO
        {
            get { return guildMatchUpVSInfo; }
            set { guildMatchUpVSInfo = value; }
        }

        // 준비/플레이 길드정보
        private GuildMatchUpOpponentBattleData  myGuildMatchUpBattleInfo = new GuildMatchUpOpponentBattleData();
        public GuildMatchUpOpponentBattleData MYGUILDMATCHUP_BATTLEINFO
        {
            get { return myGuildMatchUpBattleInfo; }
            set { myGuildMatchUpBattleInfo = value; }
        }
        private GuildMatchUpOpponentBattleData  opponentGuildMatchUpBattleInfo = new GuildMatchUpOpponentBattleData();
        public GuildMatchUpOpponentBattleData OPPONENTMATCHUP_BATTLEINFO
        {
            get { return opponentGuildMatchUpBattleInfo; }
            set { opponentGuildMatchUpBattleInfo = value; }
        }


        /// <summary>
        /// The three toggle fields are not assigned here, so each starts at its enum's zero value
        /// until a caller sets it.
        /// </summary>
        public GuildMatchUpData()
        {
            fRecieveDataTime = 0f;
        }

        // 길드전 명예의전당 탭
        public GUILDMATCHUP_TOGGLE GUILDMATCHUP_TOP_TOGGLE {
            get { return currentTopToggle; }
            set { currentTopToggle = value; }
        }
        // 길드전 대기실 탭
        public GUILDMATCHUP_ENTRY_TOGGLE_MODE GUILDMATCHUP_ENTRY_TOGGLE {
            get { return currentEntryToggleMode; }
            set { currentEntryToggleMode = value; }
        }
        // 길드전 명예의전당 세대별 토글
        public GUILDMATCHUP_HOF_TOGGLE_MODE GUILDMATCHUP_HOF_TOGGLE {
            get { return currentHOFToggleMode; }
            set { currentHOFToggleMode = value; }
        }
        // 서버 데이터 수신시 시간
        public float RECIEVEDATATIME {
            get { return fRecieveDataTime; }
            set { fRecieveDataTime = value; }
        }
        // 길드전 대기실 정보
        public PKTGuildMatchUpMyInfoLoadResult GUILDMATCHUP_MYINFOLOAD {
            get { return matchUpMyInfoLoad; }
            set { matchUpMyInfoLoad = value; }
        }
        //시즌 계산 될 시간
        public DateTime SEASON_CALCULATE_TIME {
            get { return seasonCalculateTime; }
            set { seasonCalculateTime = value; }
        }
        // 상위 랭커 리스트 갱신 시간
        public DateTime TOPRANKERLISTUPDATEDATETIME {
            get { return topRankerListUpdateDateTime; }
            set { topRankerListUpdateDateTime = value; }
        }


        /// <summary>
        /// Returns the index of the first ARENA_RANK_REWARD row whose inclusive More..Less range
        /// holds this rank. Rank rows are compared against the one-based rank, and Percentage rows
        /// against the value from MathUtility.GetRanking. Rows are tested in the table's
        /// enumeration order, so where ranges overlap the first row reached wins. For example,
        /// Rank_ 4 becomes rank 5, which a Rank row with More 4 and Less 10 accepts, returning that
        /// row's index.
        /// </summary>
        public int GetRankIndex(long Rank_, long _PlayerCount = 0)
        {
            // The incoming rank counts from zero while the table ranges count from one, so 0
            // becomes 1.
            long iColiseumRank = Rank_ + 1;
            double fPercent = MathUtility.GetRanking(iColiseumRank, _PlayerCount);

            foreach (var belt_info in MonoSingleton<TableManager, DontDestroyable>.inst.ARENA_RANK_REWARD)
            {
                // Empty table entries are skipped rather than dereferenced.
                if (belt_info.Value == null) continue;
                if (belt_info.Value.ArenaRankType == eArenaRankType.Rank)
                {
                    if (belt_info.Value.More <= iColiseumRank && iColiseumRank <= belt_info.Value.Less)
                        return belt_info.Value.index;
                }
                else if (belt_info.Value.ArenaRankType == eArenaRankType.Percentage)
                {
                    // Both bounds are inclusive, and a percentage that falls in a gap between one
                    // row's Less and the next row's More matches neither row.
                    if (belt_info.Value.More <= fPercent && fPercent <= belt_info.Value.Less)
                        return belt_info.Value.index;
                }
            }

            // When no row matches, or the table has no rows, the result is the table's GetMaxCount
            // value rather than a matched row index.
            return MonoSingleton<TableManager, DontDestroyable>.inst.ARENA_RANK_REWARD.GetMaxCount(); ;
        }

        /// <summary>
        /// Maps a zero-based member rank to an icon name: 0 gives Icon_Common_Rank_04, 1 gives _03
        /// and 2 gives _02. Every other value, including negatives and anything from 3 upward,
        /// falls to the default and gives _01.
        /// </summary>
        public string Get_GuildMember_RankIconName(int Rank)
        {
            string m_TierIconName = string.Empty;
            switch (Rank)
            {
                case 0:
                    {
                        m_TierIconName = "Icon_Common_Rank_04";
                    }
                    break;
                case 1:
                    {
                        m_TierIconName = "Icon_Common_Rank_03";
                    }
                    break;
                case 2:
                    {
                        m_TierIconName = "Icon_Common_Rank_02";
                    }
                    break;
                default:
                    {
                        m_TierIconName = "Icon_Common_Rank_01";
                    }
                    break;
            }
            return m_TierIconName;
        }

        public int GetGuildRankEmblem(long Rank)
        {
            return 0;
        }
    }
}
