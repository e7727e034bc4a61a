/*
 * Records gameplay events into time-stamped clusters and passes each event on to StatisticManager
 * for analysis. Only one cluster is open at a time. Make_PlayTraceCluster archives the open
 * cluster into a dictionary under an ever-increasing key, opens a new one, prunes old archived
 * clusters and engages StatisticManager. Make_PlayTraceInfo then stamps each event and appends it
 * to the open cluster. Events that arrive before any cluster is opened, or after
 * ReleaseCurrentInfo, are dropped. The remaining helpers map stage types and damage sources onto
 * the enum kinds that callers use for clusters and events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DORTATIA;

namespace DORTATIA
{
    public class GamePlayTraceManager : MonoManager<GamePlayTraceManager, DontDestroyable>
    {
        public GamePlayTraceManager() { }
        /// <summary>
        /// Archive of closed clusters, keyed by the value taken from keyMakerNum; entries leave it
        /// only through DeleteLegacyClusterInfo.
        /// </summary>
        Dictionary<ulong, GamePlayTraceClusterInfo> entireGamePlayClustInfo = new Dictionary<ulong, GamePlayTraceClusterInfo>();
        /// <summary>
        /// Pre-incremented before use, so the first cluster key is 1 and keys never repeat while
        /// the manager lives.
        /// </summary>
        private ulong keyMakerNum = 0;
        /// <summary>
        /// Cluster that receives events; while it is null, Make_PlayTraceInfo discards everything
        /// it is given.
        /// </summary>
        private GamePlayTraceClusterInfo currentPlayTraceClusterInfo = null;
        
        public override void Initialize() { }
        public override void Terminate() { }

        public void Make_PlayTraceCluster(PLAYCLUSTER_KIND Kind)
        {
            // A NONE request does nothing at all: the open cluster stays open, nothing is pruned
            // and StatisticManager is not engaged.
            if (Kind == PLAYCLUSTER_KIND.NONE)
                return;

            ReleaseCurrentInfo();

            // ReleaseCurrentInfo has just set the field to null, so this block runs on every
            // non-NONE call and the new cluster gets the next key, its kind and a start time.
            if(currentPlayTraceClusterInfo == null)
            {
                currentPlayTraceClusterInfo = new GamePlayTraceClusterInfo();
                currentPlayTraceClusterInfo.SetClustKey(++keyMakerNum);
                currentPlayTraceClusterInfo.SetClustKind(Kind);
                currentPlayTraceClusterInfo.StartTraceTime();                
            }

            // Pruning runs after the previous cluster has been archived, so that cluster is also
            // checked against the age limit.
            DeleteLegacyClusterInfo();

            MonoSingleton<StatisticManager, DontDestroyable>.inst.Engage_StatisticMng();          
        }

        public void Make_PlayTraceInfo(PlayTraceInfo Info)
        {
            if (Info == null)
                return;
            
            if (currentPlayTraceClusterInfo != null)
            {
                // The event is stamped when it is recorded, not when it was created.
                Info.Set_PlayTraceInfoTime();
                currentPlayTraceClusterInfo.AddPlayTraceInfo(Info);

                //통계 분석 프로세싱
                if (Info.Kind == GAMEPLAY_KIND.Tutorial)
                    MonoSingleton<StatisticManager, DontDestroyable>.inst.Tutorial_PlayTrace_Process(Info);
                else
                    MonoSingleton<StatisticManager, DontDestroyable>.inst.Analysis_GamePlayTraceInfo(Info);              
            }
        }

        /// <summary>
        /// The ContainsKey check keeps a cluster from being archived or end-timed twice. In either
        /// case the open cluster is cleared, so later events are dropped until a new cluster is
        /// made.
        /// </summary>
        public void ReleaseCurrentInfo()
        {
            //기존 정보 새로 시작할때 일단 자동 저장시킴.
            if (currentPlayTraceClusterInfo != null && !entireGamePlayClustInfo.ContainsKey(currentPlayTraceClusterInfo.GetClustKey()))
            {
                currentPlayTraceClusterInfo.EndTraceTime();
                entireGamePlayClustInfo.Add(currentPlayTraceClusterInfo.GetClustKey(), currentPlayTraceClusterInfo);
            }

            // 새롭게 실행한 상황
            currentPlayTraceClusterInfo = null;
        }

        /// <summary>
        /// Keys are collected first and removed afterwards, because removing entries from a
        /// Dictionary during its foreach throws InvalidOperationException. Age is counted from each
        /// cluster's start time in Time.time seconds against 900 seconds. A cluster started at 100
        /// s is therefore removed by any call at 1000 s or later. Entries with a null value are
        /// never removed.
        /// </summary>
        public void DeleteLegacyClusterInfo()
        {
            //15분 이전 기록은 모두 삭제
            List<UInt64> clusterKeyInfo = new List<UInt64>();
            foreach (KeyValuePair<UInt64, GamePlayTraceClusterInfo> pair in entireGamePlayClustInfo)
            {
                if (pair.Value != null)
                {
                    // Despite the name, the value is elapsed seconds, not minutes.
                    float remainMinute = Time.time - pair.Value.GetStartTraceTime();
                    if (remainMinute >= (60.0f * 15))
                        clusterKeyInfo.Add(pair.Key);
                }
            }

            if (clusterKeyInfo.Count > 0)
            {
                for (int i = 0; i < clusterKeyInfo.Count; i++)
                {
                    if (entireGamePlayClustInfo.ContainsKey(clusterKeyInfo[i]))
                        entireGamePlayClustInfo.Remove(clusterKeyInfo[i]);
                }
            }
        }

        /// <summary>
        /// Returns the open cluster, or null when none is open.
        /// </summary>
        public GamePlayTraceClusterInfo GetCurrentTraceClusterInfo()
        {
            if (currentPlayTraceClusterInfo != null)
                return currentPlayTraceClusterInfo;

            return null;
        }

        

        //Get Helper

        public GAMEPLAY_KIND Get_GamePlayKind_By_StageType(bool Reverse = false)
        {
            // Returns NONE when there is no current stage data. The three tower stage types map to
            // *_END members and the others to *_START members. Reverse adds one to the enum value,
            // which gives the member declared next; for example, Adventure with Reverse gives the
            // member after ADVENTURE_START. Reverse is also applied when no case matched, so an
            // unlisted type then yields the member after NONE.
            GAMEPLAY_KIND Kind = GAMEPLAY_KIND.NONE;
            StageInfoData StageInfo = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
            if (StageInfo != null)
            {
                STAGE_TYPE Type = StageInfo.Stage_Type;
                switch (Type)
                {
                    case STAGE_TYPE.Adventure:
                        Kind = GAMEPLAY_KIND.ADVENTURE_START;
                        break;
                    case STAGE_TYPE.StoryDungeon:
                        Kind = GAMEPLAY_KIND.STORYDUNGEON_START;
                        break;
                    case STAGE_TYPE.TabooTower:
                        Kind = GAMEPLAY_KIND.UNLIMITED_DUNGEON_START;
                        break;
                    case STAGE_TYPE.ExamTower:
                        Kind = GAMEPLAY_KIND.EXAM_TOWER_END;
                        break;
                    case STAGE_TYPE.OrdealTower:
                        Kind = GAMEPLAY_KIND.ORDEAL_TOWER_END;
                        break;
                    case STAGE_TYPE.HonorTower:
                        Kind = GAMEPLAY_KIND.HONOR_TOWER_END;
                        break;
                    case STAGE_TYPE.Arena:
                        Kind = GAMEPLAY_KIND.ARENA_START;
                        break;
                    case STAGE_TYPE.GuildRace:
                        Kind = GAMEPLAY_KIND.GUILDWAR_START;
                        break;
                    case STAGE_TYPE.GuildMatchUpWeekdays:
                        Kind = GAMEPLAY_KIND.GUILD_WARS_WEEKDAYS_START;
                        break;
                    case STAGE_TYPE.GuildMatchUpWeekend:
                        Kind = GAMEPLAY_KIND.GUILD_WARS_WEEKEND_START;
                        break;
                    case STAGE_TYPE.WeeklyMaze:
                        Kind = GAMEPLAY_KIND.WEEKLYMAZE_START;
                        break;
                    case STAGE_TYPE.CollectingDungeon:
                        Kind = GAMEPLAY_KIND.COLLECTING_DUNGEON_START;
                        break;
                    case STAGE_TYPE.Raid:
                        Kind = GAMEPLAY_KIND.RAID_START;
                        break;
                    case STAGE_TYPE.CutScene:
                        Kind = GAMEPLAY_KIND.CUTSCENE_START;
                        break;
                }

                if (Reverse)
                    Kind = Kind+1;
            }

            return Kind;
        }

        /// <summary>
        /// Stage types without a case, including the three tower types, give NONE, and
        /// Make_PlayTraceCluster ignores NONE, so those stages never open a cluster.
        /// </summary>
        public PLAYCLUSTER_KIND Get_PlayCluster_Kind(STAGE_TYPE Type)
        {
            PLAYCLUSTER_KIND Kind = PLAYCLUSTER_KIND.NONE;

            switch (Type)
            {
                case STAGE_TYPE.Adventure:
                    Kind = PLAYCLUSTER_KIND.ADVENTURE;
                    break;
                case STAGE_TYPE.Arena:
                    Kind = PLAYCLUSTER_KIND.ARENA;
                    break;
                case STAGE_TYPE.StoryDungeon:
                    Kind = PLAYCLUSTER_KIND.STORY_DUNGEON;
                    break;
                case STAGE_TYPE.TabooTower:
                    Kind = PLAYCLUSTER_KIND.UNLIMITE_DUNGEON;
                    break;
                case STAGE_TYPE.GuildRace:
                    Kind = PLAYCLUSTER_KIND.GUILD_WARS;
                    break;
                case STAGE_TYPE.GuildMatchUpWeekdays:
                    Kind = PLAYCLUSTER_KIND.GUILD_WARS_WEEKDAYS;
                    break;
                case STAGE_TYPE.GuildMatchUpWeekend:
                    Kind = PLAYCLUSTER_KIND.GUILD_WARS_WEEKEND;
                    break;
                case STAGE_TYPE.WeeklyMaze:
                    Kind = PLAYCLUSTER_KIND.WEEKLYMAZE;
                    break;
                case STAGE_TYPE.Raid:
                    Kind = PLAYCLUSTER_KIND.RAID;
                    break;
                case STAGE_TYPE.CollectingDungeon:
                    Kind = PLAYCLUSTER_KIND.COLLECTING_DUNGEON;
                    break;
                case STAGE_TYPE.CutScene:
                    Kind = PLAYCLUSTER_KIND.CUTSCENE;
                    break;

            }

            return Kind;
        }

        /// <summary>
        /// Chooses the damage event kind from the attacker's object kind and whether the target is
        /// a monster; attacker kinds other than the three listed give NONE.
        /// </summary>
        public GAMEPLAY_KIND Get_GamePlayKind_ByHitDamage(OBJECT_KIND Kind, bool bMonster)
        {
            GAMEPLAY_KIND Type = GAMEPLAY_KIND.NONE;

            switch (Kind)
            {
                case OBJECT_KIND.HERO:
                    if(bMonster)
                        Type = GAMEPLAY_KIND.HERO_DAMAGE_TO_MON;
                    else
                        Type = GAMEPLAY_KIND.HERO_DAMAGE_TO_CHAR;
                    break;

                case OBJECT_KIND.OTHER_COOP:
                    if (bMonster)
                        Type = GAMEPLAY_KIND.COOP_DAMAGE_TO_MON;
                    else
                        Type = GAMEPLAY_KIND.COOP_DAMAGE_TO_CHAR;
                    break;

                case OBJECT_KIND.OTHER_PVP:
                    if (bMonster)
                        Type = GAMEPLAY_KIND.PVP_DAMAGE_TO_MON;
                    else
                        Type = GAMEPLAY_KIND.PVP_DAMAGE_TO_CHAR;
                    break;
            }

            return Type;
        }

    }
}
