/*
 * Keeps the client's mission lists and the boolean "new" badge flags that light up lobby and menu
 * buttons. Mission entries are built from the mission tables, grouped by mission type in
 * _dicMissionData, and later overwritten with server progress by SetMissionData or
 * SetMissionComplete. Entries whose progress reaches the quest's Progress_Count go into
 * _dicMissionCompleteData, keyed by quest index, and switch on the lobby and per-type mission
 * badges. The badge setters and getters share one pattern: the enum value is used as an index into
 * a bool array, and anything past the array's end is ignored. At login, MakeNewData sets guild,
 * guild-match and arena badges, partly from values kept in per-account ObscuredPrefs.
 */
namespace DORTATIA
{
    using VELDANIA;
    using CodeStage.AntiCheat.ObscuredTypes;
    using Packet;
    using Packet.Data;
    using Packet.DataType;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;

    public partial class DataManager : MonoManager<DataManager, DontDestroyable>
    {
        /// <summary>
        /// Merges server progress into the table-built entries. Each server record is matched to a
        /// local entry of the same mission type by quest index rather than by mission index, so if
        /// two entries share a quest index, only the first one in list order is updated. Server
        /// records whose type has no list are skipped. A null argument leaves every entry as it
        /// was.
        /// </summary>
        public void SetMissionData(MissionDataList MissionDataList_)
        {
            if (MissionDataList_ == null)
            {
                return;
            }
            for (int i = 0; i < MissionDataList_.Count; i++)
            {
                // The quest index is looked up once per server record and compared with each local
                // entry's quest index below; a record with no table row gets -1.
                int questIndex = this.GetQuestIndex(MissionDataList_[i].MissionType, MissionDataList_[i].MissionIndex);
                eMissionType missionType = MissionDataList_[i].MissionType;
                if (this._dicMissionData.ContainsKey(missionType))
                {
                    List<cMissionData> list = this._dicMissionData[missionType];
                    for (int j = 0; j < list.Count; j++)
                    {
                        int num4 = this.GetQuestIndex(list[j].MissionType, list[j].MissionIndex);
                        if (questIndex == num4)
                        {
                            // SetUp must run before AddMissionComplete, because the completion
                            // check reads the Value that SetUp has just copied in.
                            list[j].SetUp(MissionDataList_[i]);
                            this.AddMissionComplete(questIndex, list[j]);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies server progress after a mission is finished and decides whether
        /// DeleteMissionData_ should leave the complete lists. Every mission type that appears in
        /// the batch is marked for refresh in _dicMissionRefresh. DeleteMissionData_ is removed
        /// from _dicMissionCompleteData unless its updated entry still meets its Progress_Count.
        /// Any entry that fails MissionTableCheck also causes DeleteMissionData_ to be dropped from
        /// its mission list.
        /// </summary>
        public void SetMissionComplete(cMissionData DeleteMissionData_, MissionDataList MissionDataList_)
        {
            if (MissionDataList_ == null)
            {
                return;
            }
            // Stays true, so the completed entry is removed, unless the matching local entry is
            // found still at or above Progress_Count after the update.
            bool flag = true;
            // The current weekly type is read once, so every record in this batch is checked
            // against the same week.
            eMissionWeekly missionWeeklyType = this.GetMissionWeeklyType();
            // Collects entries to drop from _dicMissionData. It is filled with DeleteMissionData_
            // itself, once for each failed table check.
            List<cMissionData> list = new List<cMissionData>();
            for (int i = 0; i < MissionDataList_.Count; i++)
            {
                eMissionType missionType = MissionDataList_[i].MissionType;
                if (this._dicMissionData.ContainsKey(missionType))
                {
                    // Sets the refresh flag for this type whether or not any entry in its list
                    // matches, and adds the key on first use.
                    if (this._dicMissionRefresh.ContainsKey(missionType))
                    {
                        this._dicMissionRefresh[missionType] = true;
                    }
                    else
                    {
                        this._dicMissionRefresh.Add(missionType, true);
                    }
                    List<cMissionData> list2 = this._dicMissionData[missionType];
                    for (int j = 0; j < list2.Count; j++)
                    {
                        // Both quest indexes are recomputed on every inner pass. Entries are
                        // matched by quest index, as in SetMissionData.
                        int num4 = this.GetQuestIndex(MissionDataList_[i].MissionType, MissionDataList_[i].MissionIndex);
                        int num5 = this.GetQuestIndex(list2[j].MissionType, list2[j].MissionIndex);
                        // A record whose reward was already received only has its data copied. It
                        // never goes through AddMissionComplete, which would ignore it anyway.
                        if (MissionDataList_[i].ReceivedReward)
                        {
                            if (num4 == num5)
                            {
                                list2[j].SetUp(MissionDataList_[i]);
                            }
                        }
                        else if (num4 == num5)
                        {
                            if (this.MissionTableCheck(MissionDataList_[i], missionWeeklyType))
                            {
                                list2[j].SetUp(MissionDataList_[i]);
                                // The completed mission is identified by type plus mission index,
                                // not by reference. If its new Value still reaches Progress_Count,
                                // for example Value 10 against Progress_Count 10, flag becomes
                                // false and the entry stays in the complete list.
                                if (this.IsEqualMissionData(list2[j], DeleteMissionData_))
                                {
                                    QuestInfoData questInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetQuestInfoData(num5, list2[j].QuestStepID);
                                    if ((questInfoData != null) && (list2[j].Value >= questInfoData.Progress_Count))
                                    {
                                        flag = false;
                                    }
                                }
                                this.AddMissionComplete(num4, list2[j]);
                            }
                            else
                            {
                                // A record that is not active today or this week, or whose quest
                                // step has no QuestInfoData, leads to removal of the finished
                                // mission's entry.
                                list.Add(DeleteMissionData_);
                            }
                        }
                    }
                }
            }
            // Only the first collected entry is removed. Because every item added is
            // DeleteMissionData_, one removal covers them all.
            if (list.Count > 0)
            {
                this.RemoveMissionData(list[0]);
            }
            if (flag)
            {
                // The quest index is taken from DeleteMissionData_'s own type and mission index,
                // so it finds the same key under which AddMissionComplete filed it.
                int num6 = this.GetQuestIndex(DeleteMissionData_.MissionType, DeleteMissionData_.MissionIndex);
                this.DeleteMissionComplete(num6, DeleteMissionData_);
            }
        }

        /// <summary>
        /// Orders every mission-type list for display. Each entry gets a CumulativeValue first, and
        /// each list is then sorted by that value from highest to lowest. Entries whose quest index
        /// is at or below EMPTY_QUEST_INDEX keep whatever CumulativeValue they already had.
        /// </summary>
        public void SetMissionSort()
        {
            Dictionary<eMissionType, List<cMissionData>>.Enumerator enumerator = this._dicMissionData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                List<cMissionData> list = enumerator.Current.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    int questIndex = this.GetQuestIndex(list[i].MissionType, list[i].MissionIndex);
                    if (questIndex <= EMPTY_QUEST_INDEX)
                    {
                        continue;
                    }
                    if (list[i].ReceivedReward)
                    {
                        // Entries whose reward is already received get the fixed
                        // CLEAR_CUMULATIVEVALUE, so their sort position does not depend on their
                        // progress.
                        list[i].CumulativeValue = CLEAR_CUMULATIVEVALUE;
                        continue;
                    }
                    QuestInfoData questInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetQuestInfoData(questIndex, list[i].QuestStepID);
                    if (questInfoData != null)
                    {
                        // Progress as a percentage. For example, Value 3 with Progress_Count 4
                        // gives 75. This is float division, so a Progress_Count of 0 yields
                        // infinity or NaN instead of throwing. If no QuestInfoData is found, the
                        // old value is kept.
                        list[i].CumulativeValue = (((float)list[i].Value) / ((float)questInfoData.Progress_Count)) * 100f;
                    }
                }
                // The sort runs once per list, after all entries in that list have their
                // CumulativeValue set.
                list.Sort(new Comparison<cMissionData>(this.MissionCumulativeValueReverse));
            }
        }

        /// <summary>
        /// Maps a mission type and table index to the quest index in that type's mission table. It
        /// returns -1 when the row is missing or the type has no case here. For example, a Weekly
        /// mission whose row has QuestIndex 12 returns 12.
        /// </summary>
        public int GetQuestIndex(eMissionType MissionType_, int MissionIndex_)
        {
            int questIndex = -1;
            switch (MissionType_)
            {
                case eMissionType.Daily:
                    {
                        MissionInfo_DailyData missionDailyData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionDailyData(MissionIndex_);
                        if (missionDailyData != null)
                        {
                            questIndex = missionDailyData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Weekly:
                    {
                        MissionInfo_WeeklyData missionWeeklyData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionWeeklyData(MissionIndex_);
                        if (missionWeeklyData != null)
                        {
                            questIndex = missionWeeklyData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Hero:
                    {
                        MissionInfo_HeroData missionHeroData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionHeroData(MissionIndex_);
                        if (missionHeroData != null)
                        {
                            questIndex = missionHeroData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Skill:
                    {
                        MissionInfo_SkillData missionSkillData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionSkillData(MissionIndex_);
                        if (missionSkillData != null)
                        {
                            questIndex = missionSkillData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Item:
                    {
                        MissionInfo_ItemData missionItemData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionItemData(MissionIndex_);
                        if (missionItemData != null)
                        {
                            questIndex = missionItemData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Social:
                    {
                        MissionInfo_SocialData missionSocialData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionSocialData(MissionIndex_);
                        if (missionSocialData != null)
                        {
                            questIndex = missionSocialData.QuestIndex;
                        }
                        break;
                    }
            }
            return questIndex;
        }

        /// <summary>
        /// Comparison for List.Sort. It puts higher CumulativeValue first by comparing Target_ to
        /// Source_, then breaks ties by ascending MissionIndex. For example, values 80 and 50 sort
        /// as 80, 50, and two entries at 50 with indexes 7 and 3 sort as 3, 7.
        /// </summary>
        public int MissionCumulativeValueReverse(cMissionData Source_, cMissionData Target_)
        {
            int num = Target_.CumulativeValue.CompareTo(Source_.CumulativeValue);
            if (num == 0)
            {
                return Source_.MissionIndex.CompareTo(Target_.MissionIndex);
            }
            return num;
        }

        /// <summary>
        /// Creates the three mission dictionaries empty and records the current local time in
        /// _missionPresentTime. It must run before MakeMissionTableData, which only clears these
        /// dictionaries and never creates them.
        /// </summary>
        private void InitMissionData()
        {
            this._dicMissionRefresh = new Dictionary<eMissionType, bool>();
            this._dicMissionData = new Dictionary<eMissionType, List<cMissionData>>();
            this._dicMissionCompleteData = new Dictionary<int, List<cMissionData>>();
            this._missionPresentTime = System.DateTime.Now;
        }
        /// <summary>
        /// MissionData를 생성한다.
        /// </summary>
        //------------------------------------------------------------------------------
        private void MakeMissionTableData()
        {
            // All three maps are cleared together, so refresh flags and complete entries from an
            // earlier build never point at entries that are no longer in _dicMissionData.
            this._dicMissionRefresh.Clear();
            this._dicMissionData.Clear();
            this._dicMissionCompleteData.Clear();
            // One builder runs for each of the six mission tables, each adding fresh entries
            // through AddMissionData.
            this.MakeMissionDailyTableData();
            this.MakeMissionWeeklyTableData();
            this.MakeMissionHeroTableData();
            this.MakeMissionSkillTableData();
            this.MakeMissionItemTableData();
            this.MakeMissionSocialTableData();
        }

        //------------------------------------------------------------------------------
        private void MakeMissionDailyTableData()
        {
            // Table rows are fetched by ids 1 to GetMaxCount, so a maxCount of 5 asks for ids 1
            // through 5, and missing ids are skipped.
            int maxCount = MonoSingleton<TableManager, DontDestroyable>.inst.MISSION_DAILY.GetMaxCount();
            for (int i = 0; i < maxCount; i++)
            {
                MissionInfo_DailyData missionDailyData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionDailyData(i + 1);
                if (missionDailyData != null)
                {
                    // A day-specific mission is kept only when its DayType's numeric value equals
                    // today's DayOfWeek, where Sunday is 0 and Saturday is 6. On a Monday (1),
                    // only rows with DayType value 1, plus EveryDay rows, are added.
                    if (missionDailyData.DayType != eMissionDaily.EveryDay)
                    {
                        if ((int)missionDailyData.DayType != (int)System.DateTime.Now.DayOfWeek)
                        {
                            continue;
                        }
                    }
                    cMissionData item = new cMissionData();
                    item.SetUp(eMissionType.Daily, missionDailyData.MissionIndex);
                    this.AddMissionData(item);
                }
            }
        }

        //------------------------------------------------------------------------------
        private void MakeMissionWeeklyTableData()
        {
            // The weekly type is computed once before the loop. A row is kept if it is EveryWeek
            // or matches this value.
            eMissionWeekly missionWeeklyType = this.GetMissionWeeklyType();
            int maxCount = MonoSingleton<TableManager, DontDestroyable>.inst.MISSION_WEEKLY.GetMaxCount();
            for (int i = 0; i < maxCount; i++)
            {
                MissionInfo_WeeklyData missionWeeklyData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionWeeklyData(i + 1);
                if ((missionWeeklyData != null) && ((missionWeeklyData.WeeklyType == eMissionWeekly.EveryWeek) || (missionWeeklyData.WeeklyType == missionWeeklyType)))
                {
                    cMissionData item = new cMissionData();
                    item.SetUp(eMissionType.Weekly, missionWeeklyData.MissionIndex);
                    this.AddMissionData(item);
                }
            }
        }

        //------------------------------------------------------------------------------
        private void MakeMissionHeroTableData()
        {
            // Hero, Skill, Item and Social missions have no day or week filter, so every existing
            // row from 1 to maxCount becomes an entry.
            int maxCount = MonoSingleton<TableManager, DontDestroyable>.inst.MISSION_HERO.GetMaxCount();
            for (int i = 0; i < maxCount; i++)
            {
                MissionInfo_HeroData missionHeroData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionHeroData(i + 1);
                if (missionHeroData != null)
                {
                    cMissionData item = new cMissionData();
                    item.SetUp(eMissionType.Hero, missionHeroData.MissionIndex);
                    this.AddMissionData(item);
                }
            }
        }

        //------------------------------------------------------------------------------
        private void MakeMissionSkillTableData()
        {
            int maxCount = MonoSingleton<TableManager, DontDestroyable>.inst.MISSION_SKILL.GetMaxCount();
            for (int i = 0; i < maxCount; i++)
            {
                MissionInfo_SkillData missionSkillData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionSkillData(i + 1);
                if (missionSkillData != null)
                {
                    cMissionData item = new cMissionData();
                    item.SetUp(eMissionType.Skill, missionSkillData.MissionIndex);
                    this.AddMissionData(item);
                }
            }
        }

        //------------------------------------------------------------------------------
        private void MakeMissionItemTableData()
        {
            int maxCount = MonoSingleton<TableManager, DontDestroyable>.inst.MISSION_ITEM.GetMaxCount();
            for (int i = 0; i < maxCount; i++)
            {
                MissionInfo_ItemData missionItemData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionItemData(i + 1);
                if (missionItemData != null)
                {
                    cMissionData item = new cMissionData();
                    item.SetUp(eMissionType.Item, missionItemData.MissionIndex);
                    this.AddMissionData(item);
                }
            }
        }

        //------------------------------------------------------------------------------
        private void MakeMissionSocialTableData()
        {
            int maxCount = MonoSingleton<TableManager, DontDestroyable>.inst.MISSION_SOCIAL.GetMaxCount();
            for (int i = 0; i < maxCount; i++)
            {
                MissionInfo_SocialData missionSocialData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionSocialData(i + 1);
                if (missionSocialData != null)
                {
                    cMissionData item = new cMissionData();
                    item.SetUp(eMissionType.Social, missionSocialData.MissionIndex);
                    this.AddMissionData(item);
                }
            }
        }

        //------------------------------------------------------------------------------
        private bool MissionTableCheck(MissionData MissionData_, eMissionWeekly WeeklyType_)
        {
            // It stays -1 when the table row is missing or the type is unhandled. In that case the
            // final lookup is made with -1, and the result is false unless the quest table has
            // data for that index.
            int questIndex = -1;
            switch (MissionData_.MissionType)
            {
                case eMissionType.Daily:
                    {
                        MissionInfo_DailyData missionDailyData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionDailyData(MissionData_.MissionIndex);
                        if (missionDailyData != null)
                        {
                            // This is the same day rule used by MakeMissionDailyTableData, so a
                            // daily record that was not built today is rejected here.
                            if ((missionDailyData.DayType != eMissionDaily.EveryDay) && ((int)missionDailyData.DayType != (int)System.DateTime.Now.DayOfWeek))
                            {
                                return false;
                            }
                            questIndex = missionDailyData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Weekly:
                    {
                        MissionInfo_WeeklyData missionWeeklyData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionWeeklyData(MissionData_.MissionIndex);
                        if (missionWeeklyData != null)
                        {
                            // The week is taken from the caller's WeeklyType_ argument, not
                            // recomputed, so the check matches the week that SetMissionComplete
                            // read at its start.
                            if ((missionWeeklyData.WeeklyType != eMissionWeekly.EveryWeek) && (missionWeeklyData.WeeklyType != WeeklyType_))
                            {
                                return false;
                            }
                            questIndex = missionWeeklyData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Hero:
                    {
                        MissionInfo_HeroData missionHeroData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionHeroData(MissionData_.MissionIndex);
                        if (missionHeroData != null)
                        {
                            questIndex = missionHeroData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Skill:
                    {
                        MissionInfo_SkillData missionSkillData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionSkillData(MissionData_.MissionIndex);
                        if (missionSkillData != null)
                        {
                            questIndex = missionSkillData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Item:
                    {
                        MissionInfo_ItemData missionItemData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionItemData(MissionData_.MissionIndex);
                        if (missionItemData != null)
                        {
                            questIndex = missionItemData.QuestIndex;
                        }
                        break;
                    }
                case eMissionType.Social:
                    {
                        MissionInfo_SocialData missionSocialData = MonoSingleton<TableManager, DontDestroyable>.inst.GetMissionSocialData(MissionData_.MissionIndex);
                        if (missionSocialData != null)
                        {
                            questIndex = missionSocialData.QuestIndex;
                        }
                        break;
                    }
            }
            if (MonoSingleton<TableManager, DontDestroyable>.inst.GetQuestInfoData(questIndex, MissionData_.QuestStepID) == null)
            {
                return false;
            }
            return true;
        }

        //------------------------------------------------------------------------------
        private void RemoveMissionData(cMissionData missionData_)
        {
            if (this._dicMissionData.ContainsKey(missionData_.MissionType))
            {
                this._dicMissionData[missionData_.MissionType].Remove(missionData_);
            }
        }

        //------------------------------------------------------------------------------
        private void AddMissionComplete(int QuestIndex_, cMissionData missionData_)
        {
            if (!missionData_.ReceivedReward)
            {
                QuestInfoData questInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetQuestInfoData(QuestIndex_, missionData_.QuestStepID);
                if ((questInfoData != null) && (missionData_.Value >= questInfoData.Progress_Count))
                {
                    if (!this._dicMissionCompleteData.ContainsKey(QuestIndex_))
                    {
                        // The list for a quest index is created on first use.
                        // DeleteMissionComplete removes it again once it is empty.
                        this._dicMissionCompleteData.Add(QuestIndex_, new List<cMissionData>());
                    }
                    bool flag = false;
                    List<cMissionData> list = this._dicMissionCompleteData[QuestIndex_];
                    for (int i = 0; i < list.Count; i++)
                    {
                        if ((list[i].MissionType == missionData_.MissionType) && (list[i].MissionIndex == missionData_.MissionIndex))
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        this._dicMissionCompleteData[QuestIndex_].Add(missionData_);
                    }

                    // The lobby and per-type mission badges are set even when the entry was
                    // already listed. Nothing here turns them off.
                    this.SetNewMark_Lobby(eNewMark_Lobby.Mission, true);
                    this.SetNewMark_Mission(missionData_.MissionType, true);
                }

            }
        }

        //------------------------------------------------------------------------------
        private void DeleteMissionComplete(int QuestIndex_, cMissionData missionData_)
        {
            if (this._dicMissionCompleteData.ContainsKey(QuestIndex_))
            {
                List<cMissionData> list = this._dicMissionCompleteData[QuestIndex_];
                list.Remove(missionData_);
                if (list.Count == 0)
                {
                    this._dicMissionCompleteData.Remove(QuestIndex_);
                }
            }
        }

        //------------------------------------------------------------------------------
        private bool IsEqualMissionData(cMissionData sourceMissionData_, cMissionData targetMissionData_)
        {
            if ((sourceMissionData_.MissionType == targetMissionData_.MissionType) && (sourceMissionData_.MissionIndex == targetMissionData_.MissionIndex))
            {
                return true;
            }
            return false;
        }

        public int CurSkillCraftBadgeCount
        {
            get { return this._curSkillCraftBadgeCount; }
            set { this._curSkillCraftBadgeCount = value; }
        }

        /// <summary>
        /// Runs the arena reward badge setup at most once, after the stored next-season start time
        /// has passed. It then refreshes the PvP badges on the lobby main and PvP main panels, but
        /// only on panels that currently exist.
        /// </summary>
        public void CheckNewArenaReward()
        {
            if (this._isArenaNewRefresh)
            {
                return;
            }
            // A start time on the same day as DateTime.MinValue is treated as unset, so nothing
            // happens until a real date has been stored.
            if (!DateUtility.IsSameDay(this._dtArenaNextSeasonStartTime, System.DateTime.MinValue) && (this._dtArenaNextSeasonStartTime <= System.DateTime.Now))
            {
                this.InitNewArenaReward();
                if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.LobbyMain))
                {
                    bool isActive_ = this.GetNewMark_Lobby(eNewMark_Lobby.PvP);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Pvp, isActive_);
                }
                if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.PvpMain))
                {
                    bool flag2 = this.GetNewMark_PvP(ePvPMain.Arean);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelPvpMain.SetBadge(ePvPMain.Arean, flag2);
                }
                // Set only after the badges are applied, so the early return above skips every
                // later call.
                this._isArenaNewRefresh = true;
            }
        }

        /// <summary>
        /// Stores a value under a per-account key made of the AccountSN text followed by the enum
        /// name. For example, AccountSN 1234 with GuildJoinTime gives the key "1234GuildJoinTime".
        /// The key is read from the DataManager singleton's AccountSN, and Save is called right
        /// after each write.
        /// </summary>
        public void SetObscuredPrefs(eObscuredPrefs type_, string value_)
        {
            string str = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN.ToString() + type_.ToString();
            ObscuredPrefs.SetString(str, value_);
            ObscuredPrefs.Save();
        }

        /// <summary>
        /// Reads a value using the same per-account key that SetObscuredPrefs builds, so values
        /// saved under one account are not found under another.
        /// </summary>
        public string GetObscuredPrefs(eObscuredPrefs type_)
        {
            string str = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN.ToString() + type_.ToString();
            string str2 = ObscuredPrefs.GetString(str);
            return str2;
        }

        /// <summary>
        /// Writes an empty string for each of the first seven eObscuredPrefs values, chosen by
        /// casting the loop counter, for the current AccountSN only.
        /// </summary>
        public void DeleteDeviceSaveData()
        {
            for (int i = 0; i < 7; i++)
            {
                this.SetObscuredPrefs((eObscuredPrefs)i, string.Empty);
            }
        }

        /// <summary>
        /// This and each NewMark setter and getter below uses the enum value as an array index.
        /// Values at or past the array length are ignored by setters and read as false by getters.
        /// The check only covers the upper end, so a negative value would throw
        /// IndexOutOfRangeException.
        /// </summary>
        public void SetNewMark_Lobby(eNewMark_Lobby type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Lobby.Length)
            {
                _arrIsNewMark_Lobby[num] = isActive_;
            }
        }

        public bool GetNewMark_Lobby(eNewMark_Lobby type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Lobby.Length)
            {
                return _arrIsNewMark_Lobby[num];
            }
            return false;
        }

        public void SetNewMark_Hero(eNewMark_Hero type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Hero.Length)
            {
                _arrIsNewMark_Hero[num] = isActive_;
            }
        }

        public bool GetNewMark_Hero(eNewMark_Hero type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Hero.Length)
            {
                return _arrIsNewMark_Hero[num];
            }
            return false;
        }

        /// <summary>
        /// Turns a skill slot number into a badge slot. Active slots 3, 4 and 5 map to Active_4,
        /// Active_5 and Active_6, and passive slots 7 and 8 map to Passive_2 and Passive_3. Any
        /// other slot or use type stays at Max and changes nothing.
        /// </summary>
        public void SetNewMark_SkillSlot(eSkillUseType skillUseType_, int Slot_, bool isActive_)
        {
            eNewMark_SkillSlot max = eNewMark_SkillSlot.Max;
            if (skillUseType_ == eSkillUseType.Active)
            {
                switch (Slot_)
                {
                    case 3:
                        {
                            max = eNewMark_SkillSlot.Active_4;
                            break;
                        }
                    case 4:
                        {
                            max = eNewMark_SkillSlot.Active_5;
                            break;
                        }
                    case 5:
                        {
                            max = eNewMark_SkillSlot.Active_6;
                            break;
                        }
                }
            }
            else if (skillUseType_ == eSkillUseType.Passive)
            {
                switch (Slot_)
                {
                    case 7:
                        {
                            max = eNewMark_SkillSlot.Passive_2;
                            break;
                        }
                    case 8:
                        {
                            max = eNewMark_SkillSlot.Passive_3;
                            break;
                        }
                }
            }
            if (max != eNewMark_SkillSlot.Max)
            {
                int type_ = (int)max;
                if (type_ < _arrIsNewMark_SkillSlot.Length)
                {
                    _arrIsNewMark_SkillSlot[type_] = isActive_;
                }
            }
        }

        public bool GetNewMark_SkillSlot(eNewMark_SkillSlot type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_SkillSlot.Length)
            {
                return _arrIsNewMark_SkillSlot[num];
            }
            return false;
        }

        /// <summary>
        /// eItemType.Max is rejected by name before the length check, so it is never used as an
        /// index, even if the array is long enough to hold it.
        /// </summary>
        public void SetNewMark_ItemTab(eItemType type_, bool isActive_)
        {
            if (type_ == eItemType.Max)
            {
                return;
            }
            int num = (int)type_;
            if (num < _arrIsNewMark_ItemTab.Length)
            {
                _arrIsNewMark_ItemTab[num] = isActive_;
            }
        }

        public bool GetNewMark_ItemTab(eItemType type_)
        {
            if (type_ == eItemType.Max)
            {
                return false;
            }
            int num = (int)type_;
            if (num < _arrIsNewMark_ItemTab.Length)
            {
                return _arrIsNewMark_ItemTab[num];
            }
            return false;
        }

        public void SetNewMark_Mission(Packet.DataType.eMissionType type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrisNewMark_Mission.Length)
            {
                _arrisNewMark_Mission[num] = isActive_;
            }
        }

        public bool GetNewMark_Mission(eMissionType type_)
        {
            int num = (int)type_;
            if (num < _arrisNewMark_Mission.Length)
            {
                return this._arrisNewMark_Mission[num];
            }
            return false;
        }

        public void SetNewMark_Friend(eNewMark_Friend type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Friend.Length)
            {
                _arrIsNewMark_Friend[num] = isActive_;
            }
        }

        public bool GetNewMark_Friend(eNewMark_Friend type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Friend.Length)
            {
                return _arrIsNewMark_Friend[num];
            }
            return false;
        }

        public void SetNewMark_Post(eMailCategory type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Post.Length)
            {
                _arrIsNewMark_Post[num] = isActive_;
            }
        }

        public bool GetNewMark_Post(eMailCategory type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Post.Length)
            {
                return _arrIsNewMark_Post[num];
            }
            return false;
        }

        public void SetNewMark_RecordSkill(eRecordSkillSubCategory type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_RecordSkill.Length)
            {
                _arrIsNewMark_RecordSkill[num] = isActive_;
            }
        }

        public bool GetNewMark_RecordSkill(eRecordSkillSubCategory type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_RecordSkill.Length)
            {
                return _arrIsNewMark_RecordSkill[num];
            }
            return false;
        }

        public void SetNewMark_RecordItem(eRecordItemSubCategory type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_RecordItem.Length)
            {
                _arrIsNewMark_RecordItem[num] = isActive_;
            }
        }

        public bool GetNewMark_RecordItem(eRecordItemSubCategory type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_RecordItem.Length)
            {
                return _arrIsNewMark_RecordItem[num];
            }
            return false;
        }

        public void SetNewMark_RecordReward(bool isActive_)
        {
            this._isNewMark_RecordReward = isActive_;
        }

        public bool GetNewMark_RecordReward()
        {
            return this._isNewMark_RecordReward;
        }

        /// <summary>
        /// Sets a dungeon badge only the first time a stage is cleared, and only when that clear
        /// opens a stage that belongs to the zone it names. A zone or stage value of 0 means the
        /// clear opens nothing. A stage index already present as a string key in
        /// _stageDataRaw.DataMap means the stage was cleared before, so the call returns early.
        /// </summary>
        public void SetNewMark_Dungeon(eDungeonMain type_, bool isActive_, StageInfoData clearStageInfoData_)
        {
            if (clearStageInfoData_ == null)
            {
                return;
            }
            int clear_Open_StoryDungeonZone_Index = clearStageInfoData_.Clear_Open_StoryDungeonZone_Index;
            int clear_Open_StoryDungeonStage_Index = clearStageInfoData_.Clear_Open_StoryDungeonStage_Index;
            if (((clear_Open_StoryDungeonZone_Index == 0) || (clear_Open_StoryDungeonStage_Index == 0)) || this._stageDataRaw.DataMap.ContainsKey(clearStageInfoData_.Stage_Index.ToString()))
            {
                return;
            }
            ZoneInfoData_StoryDungeon zoneInfoData_StoryDungeon = MonoSingleton<TableManager, DontDestroyable>.inst.GetZoneInfoData_StoryDungeon(clear_Open_StoryDungeonZone_Index);
            if (zoneInfoData_StoryDungeon != null)
            {
                // The opened stage must be listed in the zone's StageIndex array. If the zone row
                // is missing or the stage is not found, no badge changes.
                for (int i = 0; i < zoneInfoData_StoryDungeon.StageIndex.Length; i++)
                {
                    int num3 = zoneInfoData_StoryDungeon.StageIndex[i];
                    if (num3 == clear_Open_StoryDungeonStage_Index)
                    {
                        this.SetNewMark_Lobby(eNewMark_Lobby.Dungeon, true);
                        this.SetNewMark_Dungeon(type_, isActive_);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the dungeon badge flag directly. The overload above calls it after its first-clear
        /// checks.
        /// </summary>
        public void SetNewMark_Dungeon(eDungeonMain type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Dungeon.Length)
            {
                _arrIsNewMark_Dungeon[num] = isActive_;
            }
        }

        public bool GetNewMark_Dungeon(eDungeonMain type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Dungeon.Length)
            {
                return _arrIsNewMark_Dungeon[num];
            }
            return false;
        }

        public void SetNewMark_PvP(ePvPMain type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_PvP.Length)
            {
                _arrIsNewMark_PvP[num] = isActive_;
            }
        }

        public bool GetNewMark_PvP(ePvPMain type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_PvP.Length)
            {
                return _arrIsNewMark_PvP[num];
            }
            return false;
        }

        public void SetNewMark_Guild(eNewMark_Guild type_, bool isActive_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Guild.Length)
            {
                _arrIsNewMark_Guild[num] = isActive_;
            }
        }

        public bool GetNewMark_Guild(eNewMark_Guild type_)
        {
            int num = (int)type_;
            if (num < _arrIsNewMark_Guild.Length)
            {
                return _arrIsNewMark_Guild[num];
            }
            return false;
        }

        //------------------------------------------------------------------------------
        private void InitNewData()
        {
            for (int i = 0; i < 2; i++)
            {
                this.SetDailyRewardDay((eAttendanceEvent)i, -1);
            }
        }

        /// <summary>
        /// 로긴시 갱신되는 new Data
        /// </summary>
        //------------------------------------------------------------------------------
        private void MakeNewData(PKTAccountDataLoadResult pkt_)
        {
            // A null RewardGainedData keeps the previous value. It is still passed as it is to
            // InitNewGuildMatchReward below, which then skips the guild match reward badges.
            if (pkt_.RewardGainedData != null)
            {
                this._rewardGainedData = pkt_.RewardGainedData;
            }
            // The attendance badge is set no matter which content switches are on. The guild match
            // and guild race setups run only when their GameConfig switches are on.
            this.InitNewGuildAttendanceReward(pkt_.IsRewardGuildAttendance);
            if (GameConfig.OpenContents_GuildMatchUp)
            {
                this.InitNewGuildMatchReward(pkt_.RewardGainedData);
            }
            if (GameConfig.OpenContents_GuildRace)
            {
                this.InitNewGuildRaceReward(pkt_.AccountData.AccountInfoData.AccountGuildInfoData);
            }
            // The arena reward setup always runs at login, whether or not CheckNewArenaReward has
            // already run it.
            this.InitNewArenaReward();
        }

        /// <summary>
        /// Sets the guild attendance badges only when the account's guild serial is above 0 and the
        /// server reports the attendance reward flag as true. Otherwise it leaves them unchanged.
        /// </summary>
        private void InitNewGuildAttendanceReward(bool isRewardGuildAttendance_)
        {
            long gUILD_SN = MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
            if (gUILD_SN > 0L)
            {
                if (isRewardGuildAttendance_)
                {
                    this.SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                    this.SetNewMark_Guild(eNewMark_Guild.AttendanceReward, true);
                }
            }
        }

        /// <summary>
        /// Decides the guild match reward badges for accounts with a guild serial above 0. No
        /// badges are set on the day the stored guild join time falls on. No badges are set while
        /// the current time is between the adjustment start and end times. No badges are set when
        /// no valid match play time is stored or rewardGainedData_ is null.
        /// </summary>
        private void InitNewGuildMatchReward(RewardGainedData rewardGainedData_)
        {
            long gUILD_SN = MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
            if (gUILD_SN > 0L)
            {
                string objectPrefs = this.GetObscuredPrefs(eObscuredPrefs.GuildJoinTime);
                if (!Extension.IsNullOrEmptyString(objectPrefs))
                {
                    System.DateTime result = System.DateTime.MinValue;
                    // A join time that cannot be parsed does not block the check. Only a parsed
                    // date on today's calendar day causes the return.
                    if (System.DateTime.TryParse(objectPrefs, out result) && DateUtility.IsSameDay(result, System.DateTime.Now))
                    {
                        return;
                    }
                }
                if (!Util.IsBetweenTime(MonoSingleton<DataManager, DontDestroyable>.inst.GuildMatchUpConfigData.AdjustmentStartTime, MonoSingleton<DataManager, DontDestroyable>.inst.GuildMatchUpConfigData.AdjustmentEndTime))
                {
                    string str2 = this.GetObscuredPrefs(eObscuredPrefs.GuildMatchPlayTime);
                    if (!Extension.IsNullOrEmptyString(str2))
                    {
                        System.DateTime dtPlayTime_ = System.DateTime.MinValue;
                        if ((rewardGainedData_ != null) && System.DateTime.TryParse(str2, out dtPlayTime_))
                        {
                            // Both the daily and season checks get the same stored play time.
                            this.InitNewGuildMatchTodayReward(rewardGainedData_.GuildMatchUpDailyRewardDateTime, dtPlayTime_);
                            this.InitNewGuildMatchSeasonReward(rewardGainedData_.GuildMatchUpSeasonRewardDateTime, dtPlayTime_);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the guild match daily reward badges when the daily reward was not received today.
        /// If the match was played today, the stored GuildMatchMyInfo entry must be dated today and
        /// carry true in its second field. If it was played on another day, the day difference
        /// DateUtility.DateDiff reports between now and the play time must be exactly 1.
        /// </summary>
        private void InitNewGuildMatchTodayReward(System.DateTime dtTodayRewardTime_, System.DateTime dtPlayTime_)
        {
            if (!DateUtility.IsSameDay(dtTodayRewardTime_, System.DateTime.Now))
            {
                if (DateUtility.IsSameDay(dtPlayTime_, System.DateTime.Now))
                {
                    string objectPrefs = this.GetObscuredPrefs(eObscuredPrefs.GuildMatchMyInfo);
                    // An empty stored value splits into a single empty field, so the Length check
                    // below fails and no badge is set.
                    string[] strArray = objectPrefs.Split(new char[] { ',' });
                    if (strArray.Length >= 3)
                    {
                        string str2 = strArray[0];
                        if (!Extension.IsNullOrEmptyString(str2))
                        {
                            System.DateTime time = new System.DateTime();
                            if (System.DateTime.TryParse(str2, out time) && DateUtility.IsSameDay(time, System.DateTime.Now))
                            {
                                bool result = false;
                                // The second comma-separated field must parse as the literal true.
                                // A missing or malformed value counts as false.
                                if (bool.TryParse(strArray[1], out result) && result)
                                {
                                    this.SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                                    this.SetNewMark_Guild(eNewMark_Guild.GuildMatchTodayReward, true);
                                    this.SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                                    this.SetNewMark_PvP(ePvPMain.GuildMatchUp, true);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Only a difference of exactly 1 sets the badges. A difference of 0, or of 2
                    // or more days, leaves them unchanged.
                    int num = DateUtility.DateDiff(DateUtility.eDatePart.Day, System.DateTime.Now, dtPlayTime_);
                    if (num == 1)
                    {
                        this.SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                        this.SetNewMark_Guild(eNewMark_Guild.GuildMatchTodayReward, true);
                        this.SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                        this.SetNewMark_PvP(ePvPMain.GuildMatchUp, true);
                    }
                }
            }
        }
    }
}
