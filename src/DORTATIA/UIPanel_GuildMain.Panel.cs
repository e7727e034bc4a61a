/*
 * Drives the guild main screen by building the five tab toggles, switching which sub-panel is
 * visible for each tab, and filling the guild skill view from the skill-level dictionaries and the
 * shared DataManager, TableManager and NetworkManager singletons. Init expects a bool and a
 * PKTGuildDataLoadResult in args_, and it runs Clear, the per-area Init methods, SetUp and then
 * the first data load, in that order. Tabs that need server data (Skill, Search, History) turn all
 * tab toggles off through SetPacketException(false) before sending, and the Skill load callback
 * and the Search response turn them back on. MainUpdate polls every frame to expire the cached
 * skill data and to page the history list as the user scrolls. Leaving the guild goes through a
 * confirm popup, a drop-out packet and a result handler that resets panel and DataManager state.
 */
namespace DORTATIA
{
    using Packet;
    using Packet.Base;
    using Packet.Data;
    using Packet.DataType;
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public partial class UIPanel_GuildMain : UIPanel
    {
        /// <summary>
        /// Hides every level-up button when the local member is not the guild master, so only the
        /// master sees them. The loop treats the 2D SkillLevelUpInfo as rows of four: its Length
        /// counts all cells, and the row advances each time i is a multiple of 4. For example, i =
        /// 0 maps to [0,0], i = 3 to [0,3] and i = 4 to [1,0].
        /// </summary>
        private void SetGuildMaster()
        {
            if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE != Packet.DataType.eGuildGrade.Master)
            {
                int rowCount = 0;
                int columnCount = 0;
                for (int i = 0; i < this._GuildSkillData.leftUIData.SkillLevelUpInfo.Length; i++)
                {
                    // Starting a new row resets the column counter to 1, so the column index below
                    // becomes 0 for the first cell of each row.
                    if ((i % 4) == 0)
                    {
                        rowCount++;
                        columnCount = 1;
                    }
                    int index = rowCount - 1;
                    int column = columnCount - 1;
                    this._GuildSkillData.leftUIData.SkillLevelUpInfo[index, column].btnLevelUp.gameObject.Hide();
                    columnCount++;
                }
            }
        }

        /// <summary>
        /// Updates the level-up buttons after one skill step is handled. It hides the button for
        /// that step, found by its level row and skill-type column, then looks up the next talent
        /// in the table. If the next step exists, has a level of at most 10, and the guild level
        /// has reached it, that step's button is shown. For example, a step with Type_Level 3 and
        /// SkillType 2 hides [2,2], and if the next step is level 4 and the guild level is at least
        /// 4, its button is shown.
        /// </summary>
        private void SetGuildSkillLevelBtn(GuildInfo_SkillInfoData GuildSkillInfoData_)
        {
            // Type_Level starts at 1, so subtracting 1 gives the zero-based row. The enum value of
            // SkillType is used directly as the column.
            int index = GuildSkillInfoData_.Type_Level - 1;
            int typeIndex = (int) GuildSkillInfoData_.SkillType;
            this._GuildSkillData.leftUIData.SkillLevelUpInfo[index, typeIndex].btnLevelUp.gameObject.Hide();
            GuildInfo_SkillInfoData guildInfo_SkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_SkillInfoData(GuildSkillInfoData_.Next_Talent_Index);
            // A null result means there is no next talent, and the level cap of 10 keeps the row
            // index inside the button grid. In both cases no button is shown.
            if ((guildInfo_SkillInfoData != null) && (guildInfo_SkillInfoData.Type_Level <= 10))
            {
                int curGuildLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL;
                if (curGuildLevel >= guildInfo_SkillInfoData.Type_Level)
                {
                    index = guildInfo_SkillInfoData.Type_Level - 1;
                    typeIndex = (int) guildInfo_SkillInfoData.SkillType;
                    this._GuildSkillData.leftUIData.SkillLevelUpInfo[index, typeIndex].btnLevelUp.gameObject.Show();
                }
            }
        }

        /// <summary>
        /// Fills the right-hand skill page. The guild header is copied first, and the applied-skill
        /// slots are filled after it.
        /// </summary>
        private void SetUp_SkillRight()
        {
            this.SetGuildInfo();
            this.SetApplyGuildSkill();
        }

        /// <summary>
        /// Copies the emblem and texts already on the info panel instead of reading them from data
        /// again, so it shows whatever the info panel last displayed.
        /// </summary>
        private void SetGuildInfo()
        {
            this._GuildSkillData.rightUIData.imgEmblem.sprite = this._GuildInfoData.imgEmblem.sprite;
            this._GuildSkillData.rightUIData.txtLevel.text = this._GuildInfoData.txtLevel.text;
            this._GuildSkillData.rightUIData.txtName.text = this._GuildInfoData.txtName.text;
            this._GuildSkillData.rightUIData.txtPoint.text = this._GuildInfoData.txtPoint.text;
            this._GuildSkillData.rightUIData.txtRank.text = this._GuildInfoData.txtRank.text;
        }

        /// <summary>
        /// Fills each right-hand skill slot, using the slot index cast to eGuildSkill as the key. A
        /// skill found in the max-level dictionary is shown with the enabled colours. If it is only
        /// in the min-level dictionary, it is shown greyed with the disable colours. A slot found
        /// in neither keeps its earlier sprite, text and colours.
        /// </summary>
        private void SetApplyGuildSkill()
        {
            for (int i = 0; i < this._GuildSkillData.rightUIData.SkillSlotInfo.Length; i++)
            {
                Packet.DataType.eGuildSkill key = (Packet.DataType.eGuildSkill) i;
                if (this._dicGuildSkillMaxLevel.ContainsKey(key))
                {
                    sSkillInfo info = this._dicGuildSkillMaxLevel[key];
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].imgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(info.Resource);
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].txtName.text = info.Name;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].txtDes.text = info.Des;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].imgIcon.color = this._GuildSkillData.rightUIData.SkillSlotEnable.colorIcon;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].imgCover.color = this._GuildSkillData.rightUIData.SkillSlotEnable.colorCover;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].txtName.color = this._GuildSkillData.rightUIData.SkillSlotEnable.colorName;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].txtDes.color = this._GuildSkillData.rightUIData.SkillSlotEnable.colorDes;
                }
                else if (this._dicGuildSkillMinLevel.ContainsKey(key))
                {
                    sSkillInfo info2 = this._dicGuildSkillMinLevel[key];
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].imgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(info2.Resource);
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].txtName.text = info2.Name;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].txtDes.text = info2.Des;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].imgIcon.color = DISABLE_RESOURCE_COLOR;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].imgCover.color = DISABLE_RESOURCE_COLOR;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].txtName.color = DISABLE_TEXT_COLOR;
                    this._GuildSkillData.rightUIData.SkillSlotInfo[i].txtDes.color = DISABLE_TEXT_COLOR;
                }
            }
        }

        /// <summary>
        /// Opens the level-up popup for a clicked skill button and passes the skill index and the
        /// current guild level. A skill type that already has a max-level entry uses that entry's
        /// SkillIndex. Otherwise the popup opens only when the step after SkillLevel_ is
        /// GUILD_SKILL_MIN_LEVEL and the skill data has a slot for this type. In any other case the
        /// click does nothing.
        /// </summary>
        private void OnClick_BtnLevelUp(int SkillLevel_, int GuildSkillType_)
        {
            if (this._dicGuildSkillMaxLevel.ContainsKey((Packet.DataType.eGuildSkill) GuildSkillType_))
            {
                int skillIndex = this._dicGuildSkillMaxLevel[(Packet.DataType.eGuildSkill) GuildSkillType_].SkillIndex;
                int curGuildLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL;
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildSkillLevelUp, new object[] { skillIndex, curGuildLevel });
            }
            else
            {
                int nextLevel = SkillLevel_ + 1;
                // DIC_GUILD_SKILL_DATA and its Slot map are keyed by strings, so the level and
                // type numbers are turned into strings for lookup, and each lookup is checked with
                // ContainsKey before indexing.
                if ((nextLevel == GUILD_SKILL_MIN_LEVEL) && MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_SKILL_DATA.ContainsKey(nextLevel.ToString()))
                {
                    GuildSkillSlotData guildSkillSlotData = MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_SKILL_DATA[nextLevel.ToString()].GuildSkillSlotData;
                    if (guildSkillSlotData.Slot.ContainsKey(GuildSkillType_.ToString()))
                    {
                        int guildSkillIndex = guildSkillSlotData.Slot[GuildSkillType_.ToString()].GuildSkillIndex;
                        int guildLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL;
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildSkillLevelUp, new object[] { guildSkillIndex, guildLevel });
                    }
                }
            }
        }

        /// <summary>
        /// Holds the tab currently shown. PanelShow and SetTabBtn set it, and it is used to ignore
        /// re-selecting the same tab and to gate history paging.
        /// </summary>
        public eGuildMain CurGuildMainType { get; set; }

        /// <summary>
        /// Clear resets this to GuildMain.
        /// </summary>
        public eGuildVisit CurGuildVisit { get; set; }

        /// <summary>
        /// Clear resets this to 0.
        /// </summary>
        public long GuildVisitSN { get; set; }

        /// <summary>
        /// Runs the local Init first, which finds the tab toggles and main transform, and then the
        /// per-area Awake methods in a fixed order.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this.Init();
            this.Awake_Request();
            this.Awake_Main();
            this.Awake_Buff();
            this.Awake_Skill();
            this.Awake_Search();
            this.Awake_History();
            this.Awake_Admain();
        }

        /// <summary>
        /// Runs every frame: the main and buff updates, then the skill-cache timer, then the
        /// history paging check.
        /// </summary>
        public override void MainUpdate()
        {
            base.MainUpdate();
            this.Update_Main();
            this.Update_Buff();
            this.GuildSkillDataLoadCheck();
            this.GuildHistoryScrollCheck();
        }

        /// <summary>
        /// Loads the guild list-entry prefabs one after another. Each yield waits for the previous
        /// load to finish before the next starts.
        /// </summary>
        public override IEnumerator Load(params object[] args_)
        {
            yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildAdmin>(null));
            yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildAttendance>(null));
            yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildEmblem>(null));
            yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildHistory>(null));
            yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildMember>(null));
            yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildRequest>(null));
            yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildSearch>(null));
            yield break;
        }

        /// <summary>
        /// args_[0] must be a bool (request mode or main mode) and args_[1] a
        /// PKTGuildDataLoadResult. The casts throw if either is missing or of another type. Clear
        /// runs before the per-area inits so that the visit and skill-cache state start fresh.
        /// </summary>
        public override void Init(params object[] args_)
        {
            base.Init(args_);
            this.Clear();
            this.InitRequest();
            this.InitMain();
            this.InitSearch();
            this.InitHistory();
            this.InitAdmin();
            this.SetUp((bool) args_[0]);
            this.SetGuildDataLoad((PKTGuildDataLoadResult) args_[1], false);
        }

        /// <summary>
        /// Sets the size delta after the base Show has made the panel visible.
        /// </summary>
        public override void Show()
        {
            base.Show();
            this.SetSizeDeltaToOne();
        }

        /// <summary>
        /// In request mode, shows the request area with either the recommend or the request scroll,
        /// depending on _curGuildRequestType, and hides the main area. Otherwise it shows the main
        /// area and the sub-panel for CurGuildMainType.
        /// </summary>
        public void SetUp(bool IsRequest_)
        {
            if (IsRequest_)
            {
                this._EtcRequestData.tmRequest.gameObject.Show();
                if (this._curGuildRequestType == eGuildRequest.Recommend)
                {
                    this._RecommendData.ReuseScroll.gameObject.Show();
                    this._RequestData.ReuseScroll.gameObject.Hide();
                }
                else
                {
                    this._RecommendData.ReuseScroll.gameObject.Hide();
                    this._RequestData.ReuseScroll.gameObject.Show();
                }
                this._EtcMainData.tmMain.gameObject.Hide();
            }
            else
            {
                this._EtcRequestData.tmRequest.gameObject.Hide();
                this._EtcMainData.tmMain.gameObject.Show();
                this.PanelShow(this.CurGuildMainType);
            }
        }

        /// <summary>
        /// Records the tab first, then turns on only the matching toggle and shows its panel. If a
        /// toggle's value-change listener fires here, OnValueChanged_TabBtnMain finds the type
        /// already current and does not repeat PanelShow.
        /// </summary>
        public void SetTabBtn(eGuildMain eGuildMain_)
        {
            this.CurGuildMainType = eGuildMain_;
            for (int i = 0; i < this._EtcMainData.tgTab.Length; i++)
            {
                // The toggle order is taken to match the eGuildMain enum values, so index i is
                // compared with the enum's integer value.
                if (i == ((int) eGuildMain_))
                {
                    this._EtcMainData.tgTab[i].isOn = true;
                    this.PanelShow(this.CurGuildMainType);
                }
                else
                {
                    this._EtcMainData.tgTab[i].isOn = false;
                }
            }
        }

        /// <summary>
        /// The guild master cannot drop out, so the button is disabled for the master and enabled
        /// for every other grade.
        /// </summary>
        public void SetGuildDropOutBtn()
        {
            Packet.DataType.eGuildGrade grade = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE;
            if (grade == Packet.DataType.eGuildGrade.Master)
            {
                this._EtcMainData.btnGuildDropOut.DisableEx();
            }
            else
            {
                this._EtcMainData.btnGuildDropOut.EnableEx();
            }
        }

        /// <summary>
        /// Refreshes both the main member list and the admin member list from current data.
        /// </summary>
        public void SetGuildMemberReset()
        {
            this.SetGuildMainMemberData(eGuildRefresh.None, null);
            this.SetGuildAdminMemberData();
        }

        /// <summary>
        /// Empties the three search and history input fields and returns to the Info tab. The
        /// drop-out result handler calls this when the player leaves the guild.
        /// </summary>
        public void GuildDataClear()
        {
            this._RecommendData.inputSearch.text = string.Empty;
            this._GuildHistoryData.inputText.text = string.Empty;
            this._GuildSearchData.inputSearch.text = string.Empty;
            this.SetTabBtn(eGuildMain.Info);
        }

        /// <summary>
        /// Turns all tab toggles on or off together. It is passed false while a request is in
        /// flight so the user cannot switch tabs mid-request.
        /// </summary>
        public void SetPacketException(bool IsPacket_)
        {
            for (int i = 0; i < this._EtcMainData.tgTab.Length; i++)
            {
                this._EtcMainData.tgTab[i].interactable = IsPacket_;
            }
        }

        /// <summary>
        /// Builds the five tab toggles from the hierarchy and wires their listeners, the badges on
        /// the Info and Admin tabs, and the drop-out and help buttons.
        /// </summary>
        private void Init()
        {
            base.animation.playAutomatically = false;
            this._EtcMainData.tmMain = base.Find("Panel_GuildMain");
            this._EtcMainData.tgTab = new Toggle[5];
            this._EtcMainData.tgBadge = new Transform[5];
            // The count of 5 must match the number of eGuildMain values used by PanelShow and the
            // tab objects under ToggleGroup_Guild.
            for (int i = 0; i < 5; i++)
            {
                // type is declared inside the loop, so each listener closure captures its own tab
                // value rather than the final loop value.
                eGuildMain type = (eGuildMain) i;
                string str = "ToggleGroup_Guild/" + "Toggle_GuildTab_0";
                // Toggle names are 1-based. For example, i = 0 finds
                // "ToggleGroup_Guild/Toggle_GuildTab_01" and i = 4 finds "Toggle_GuildTab_05".
                this._EtcMainData.tgTab[i] = this._EtcMainData.tmMain.Find(str + (i + 1)).GetComponent<Toggle>();
                this._EtcMainData.tgTab[i].AddEvent(delegate (bool isCheck_) {
                    this.OnValueChanged_TabBtnMain(isCheck_, type);
                });
                // Only the Info and Admin tabs get a badge, which starts hidden. The other tgBadge
                // entries stay null.
                if ((type == eGuildMain.Info) || (type == eGuildMain.Admin))
                {
                    this._EtcMainData.tgBadge[i] = this._EtcMainData.tgTab[i].transform.Find("Image_New");
                    this._EtcMainData.tgBadge[i].gameObject.Hide();
                }
            }
            this._EtcMainData.btnGuildDropOut = this._EtcMainData.tmMain.Find("Button_DropOut").GetComponent<Button>();
            this._EtcMainData.btnGuildDropOut.onClick.AddListener(new UnityAction(this.OnClick_BtnGuildDropOut));
            this.Find<Button>("Button_Help").AddEvent(new System.Action(this.OnClick_BtnHelpMain));
        }

        /// <summary>
        /// Resets the visit target and the skill-cache flag and timer. This makes the next Skill
        /// tab visit request fresh data.
        /// </summary>
        private void Clear()
        {
            this.CurGuildVisit = eGuildVisit.GuildMain;
            this.GuildVisitSN = 0L;
            this._isGuildSkillDataLoad = false;
            this._curGuildSkillDataLoadSecond = 0f;
        }

        /// <summary>
        /// Switches the visible sub-panel for the given tab. The tab is recorded at once, but the
        /// Skill (when not cached) and Search panels only appear after their data arrives. History
        /// sends its first page request here.
        /// </summary>
        private void PanelShow(eGuildMain GuildMainType_)
        {
            this.CurGuildMainType = GuildMainType_;
            switch (this.CurGuildMainType)
            {
                case eGuildMain.Info:
                    this._GuildMemberData.tmMember.gameObject.Show();
                    this._GuildInfoData.tmInfo.gameObject.Show();
                    this._GuildSkillData.tmSkill.gameObject.Hide();
                    this._GuildSearchData.tmSearch.gameObject.Hide();
                    this._GuildHistoryData.tmHistory.gameObject.Hide();
                    this._GuildAdminData.tmAdmin.gameObject.Hide();
                    break;

                case eGuildMain.Skill:
                    // The skill data is not cached, so it is requested through the DataManager. If
                    // a packet is already being sent, nothing is requested and the visible panels
                    // do not change.
                    if (!this._isGuildSkillDataLoad)
                    {
                        if (!MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
                        {
                            this.SetPacketException(false);
                            // The load callback swaps the panels, builds the skill view, turns the
                            // tabs back on, and marks the data as cached with its expiry timer
                            // reset to 0.
                            MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad(ePacketDataLoad.GuildSkill, () => {
                                this._GuildMemberData.tmMember.gameObject.Hide();
                                this._GuildInfoData.tmInfo.gameObject.Hide();
                                this._GuildSkillData.tmSkill.gameObject.Show();
                                this._GuildSearchData.tmSearch.gameObject.Hide();
                                this._GuildHistoryData.tmHistory.gameObject.Hide();
                                this._GuildAdminData.tmAdmin.gameObject.Hide();
                                this.SetUp_Skill();
                                this.SetPacketException(true);
                                this._isGuildSkillDataLoad = true;
                                this._curGuildSkillDataLoadSecond = 0f;
                            });
                        }
                        break;
                    }
                    // The data is cached, so the skill panel is shown and rebuilt at once without
                    // a request.
                    this._GuildMemberData.tmMember.gameObject.Hide();
                    this._GuildInfoData.tmInfo.gameObject.Hide();
                    this._GuildSkillData.tmSkill.gameObject.Show();
                    this._GuildSearchData.tmSearch.gameObject.Hide();
                    this._GuildHistoryData.tmHistory.gameObject.Hide();
                    this._GuildAdminData.tmAdmin.gameObject.Hide();
                    this.SetUp_Skill();
                    break;

                // The panel switch happens in RecvPkt_GuildRecommend once the result arrives, not
                // here.
                case eGuildMain.Search:
                    if (!MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
                    {
                        this.SetPacketException(false);
                        this.SendPkt_GuildRecommend();
                    }
                    break;

                // Resets the paging state to the top page before loading. The flags start false
                // and the total index starts at 0, so GuildHistoryScrollCheck pages nothing until
                // they change.
                case eGuildMain.History:
                    this.SetPacketException(false);
                    this._isTopGuildHistoryCheck = false;
                    this._isLastGuildHistoryCheck = false;
                    this._curGuildHistoryTotalIndex = 0;
                    this._curGuildHistoryLastIndex = TOP_GUILD_HISTORY_DATA_LOAD_LAST_INDEX;
                    this.SendPkt_GuildHistoryDataLoad(TOP_GUILD_HISTORY_DATA_LOAD_LAST_INDEX);
                    break;

                case eGuildMain.Admin:
                    this._GuildMemberData.tmMember.gameObject.Hide();
                    this._GuildInfoData.tmInfo.gameObject.Hide();
                    this._GuildSkillData.tmSkill.gameObject.Hide();
                    this._GuildSearchData.tmSearch.gameObject.Hide();
                    this._GuildHistoryData.tmHistory.gameObject.Hide();
                    this._GuildAdminData.tmAdmin.gameObject.Show();
                    break;
            }
        }

        /// <summary>
        /// The search view shows the info panel together with the search panel and hides the
        /// others.
        /// </summary>
        private void PanelShow_GuildSearch()
        {
            this._GuildMemberData.tmMember.gameObject.Hide();
            this._GuildInfoData.tmInfo.gameObject.Show();
            this._GuildSkillData.tmSkill.gameObject.Hide();
            this._GuildSearchData.tmSearch.gameObject.Show();
            this._GuildHistoryData.tmHistory.gameObject.Hide();
            this._GuildAdminData.tmAdmin.gameObject.Hide();
        }

        private void PanelShow_GuildHistory()
        {
            this._GuildMemberData.tmMember.gameObject.Hide();
            this._GuildInfoData.tmInfo.gameObject.Hide();
            this._GuildSkillData.tmSkill.gameObject.Hide();
            this._GuildSearchData.tmSearch.gameObject.Hide();
            this._GuildHistoryData.tmHistory.gameObject.Show();
            this._GuildAdminData.tmAdmin.gameObject.Hide();
        }

        /// <summary>
        /// While skill data is cached, counts whole seconds of real time, which is not affected by
        /// time scale. Once the count exceeds CHECK_GUILD_SKILL_DATA_LOAD, the cache flag clears so
        /// the next Skill visit reloads. The comparison runs before the increment, so the flag
        /// clears on the tick where the count is CHECK_GUILD_SKILL_DATA_LOAD + 1.
        /// </summary>
        private void GuildSkillDataLoadCheck()
        {
            if (this._isGuildSkillDataLoad)
            {
                int curSecond = (int) Time.realtimeSinceStartup;
                // Counts once per change in the integer second, not once per frame. The second
                // value is stored every frame below so that the next change can be detected.
                if (curSecond != this._nextGuildSkillDataLoadSecond)
                {
                    if (this._curGuildSkillDataLoadSecond > CHECK_GUILD_SKILL_DATA_LOAD)
                    {
                        this._isGuildSkillDataLoad = false;
                    }
                    this._curGuildSkillDataLoadSecond += 1f;
                }
                this._nextGuildSkillDataLoadSecond = curSecond;
            }
        }

        /// <summary>
        /// Pages the history list while the History tab is open and no packet is in flight.
        /// Scrolling toward the end at the scroll end loads the next window. Scrolling back at the
        /// top, after a forward load, loads the previous window.
        /// </summary>
        private void GuildHistoryScrollCheck()
        {
            if ((this.CurGuildMainType == eGuildMain.History) && !MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
            {
                if (this._GuildHistoryData.ReuseScroll.Velocity.y > 0f)
                {
                    if ((!this._isLastGuildHistoryCheck && (this._curGuildHistoryLastIndex < this._curGuildHistoryTotalIndex)) && this._GuildHistoryData.ReuseScroll.GetScrollEnd())
                    {
                        // The window moves forward by the number of entries currently loaded. For
                        // example, with 20 entries loaded and the last index at
                        // TOP_GUILD_HISTORY_DATA_LOAD_LAST_INDEX, the next request uses that value
                        // plus 20. Backward paging is enabled from then on.
                        this._curGuildHistoryLastIndex += MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_HISTORY_DATA.Count;
                        this._isTopGuildHistoryCheck = true;
                        this.SendPkt_GuildHistoryDataLoad(this._curGuildHistoryLastIndex);
                    }
                }
                else if (((this._GuildHistoryData.ReuseScroll.Velocity.y < 0f) && this._isTopGuildHistoryCheck) && ((this._curGuildHistoryLastIndex > 0) && this._GuildHistoryData.ReuseScroll.GetScrollTop()))
                {
                    // Moves back by the loaded count. If that goes below the top index, it clamps
                    // to the top index and turns off further backward paging. Clearing the
                    // last-page flag allows forward paging again.
                    this._curGuildHistoryLastIndex -= MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_HISTORY_DATA.Count;
                    if (this._curGuildHistoryLastIndex < TOP_GUILD_HISTORY_DATA_LOAD_LAST_INDEX)
                    {
                        this._curGuildHistoryLastIndex = TOP_GUILD_HISTORY_DATA_LOAD_LAST_INDEX;
                        this._isTopGuildHistoryCheck = false;
                    }
                    this._isLastGuildHistoryCheck = false;
                    this.SendPkt_GuildHistoryDataLoad(this._curGuildHistoryLastIndex);
                }
            }
        }

        /// <summary>
        /// Returns true when there is no member data or the grade is not Master. For the master, it
        /// shows the GUILD_MASTER_GRADE result popup and returns false, so no drop-out packet is
        /// sent.
        /// </summary>
        private bool GuildDropOutCheck()
        {
            if ((MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA != null) && (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE == Packet.DataType.eGuildGrade.Master))
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildDropOutResult.eResultCode>(new PKTGuildDropOutResult(), PKTGuildDropOutResult.eResultCode.GUILD_MASTER_GRADE, null, null, null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ignores deselect events, clicks while a packet is in flight, and re-selecting the
        /// current tab. Only a real change of tab calls PanelShow.
        /// </summary>
        public void OnValueChanged_TabBtnMain(bool IsSelect_, eGuildMain GuildMainType_)
        {
            if (IsSelect_)
            {
                if (!MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket && (this.CurGuildMainType != GuildMainType_))
                {
                    this.PanelShow(GuildMainType_);
                }
            }
        }

        /// <summary>
        /// Opens a two-button confirm popup unless a packet is in flight or the buff direction is
        /// running. The grade check runs inside the confirm callback, so the grade is read again
        /// when the player confirms.
        /// </summary>
        public void OnClick_BtnGuildDropOut()
        {
            if (!MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket && !this._isBuffDirectionStart)
            {
                string txtMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x4fcc);
                string str2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x5060);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowTwoButtonPopup(str2, txtMessage, MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x2f22), null, MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x2f21), delegate {
                    if (this.GuildDropOutCheck())
                    {
                        this.SendPkt_GuildDropOut();
                    }
                });
            }
        }

        /// <summary>
        /// Blocked while the buff direction is running. Otherwise it opens the help panel with
        /// fixed arguments.
        /// </summary>
        private void OnClick_BtnHelpMain()
        {
            if (!this._isBuffDirectionStart)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, new object[] { 0x1130, true });
            }
        }

        /// <summary>
        /// Sends the drop-out request with the account credentials and the current guild SN. The
        /// reply goes to RecvPkt_GuildDropOut.
        /// </summary>
        private void SendPkt_GuildDropOut()
        {
            PKTGuildDropOut dropOut = new PKTGuildDropOut();
            dropOut.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            dropOut.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            dropOut.GuildSN = MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(dropOut, new System.Action<IPacket>(this.RecvPkt_GuildDropOut));
        }

        /// <summary>
        /// On success, the guild SN and the drop-out and destroy times from the result are applied.
        /// Panel and DataManager guild state are then cleared, the lobby main opens, and chat is
        /// told about the drop-out. NOT_GUILD_MEMBER and CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA are
        /// handled as already out: the same cleanup runs without applying result values, and the
        /// result-code popup is shown. Any other code only shows its popup, and the player stays in
        /// the guild screen.
        /// </summary>
        private void RecvPkt_GuildDropOut(IPacket pkt_)
        {
            PKTGuildDropOutResult result = (PKTGuildDropOutResult) pkt_;
            switch (result.ResultCode)
            {
                case PKTGuildDropOutResult.eResultCode.SUCCEED:
                    MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(result.Guild_SN);
                    MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildDropOut(result.GuildDropOutDateTime);
                    MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildDestroy(result.GuildDestroyDateTime);
                    this.GuildDataClear();
                    MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.MoveToLobbyMain();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x504c), null, null, null);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatGuildDropOut();
                    break;

                case PKTGuildDropOutResult.eResultCode.NOT_GUILD_MEMBER:
                    this.GuildDataClear();
                    MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.MoveToLobbyMain();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, null);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatGuildDropOut();
                    break;

                case PKTGuildDropOutResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
                    this.GuildDataClear();
                    MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.MoveToLobbyMain();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, null);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatGuildDropOut();
                    break;

                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, null);
                    break;
            }
        }

        /// <summary>
        /// Requests the recommended guild list. The reply goes to RecvPkt_GuildRecommend.
        /// </summary>
        private void SendPkt_GuildRecommend()
        {
            PKTGuildRecommendationSearch search = new PKTGuildRecommendationSearch();
            search.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            search.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(search, new System.Action<IPacket>(this.RecvPkt_GuildRecommend));
        }

        /// <summary>
        /// On success, builds the guild list data in the DataManager from the result, fills the
        /// list UI from it, and then shows the search view. On failure, the result-code popup is
        /// shown. The tabs are turned back on in both cases.
        /// </summary>
        private void RecvPkt_GuildRecommend(IPacket pkt_)
        {
            PKTGuildRecommendationSearchResult result = (PKTGuildRecommendationSearchResult) pkt_;
            if (PKTGuildRecommendationSearchResult.eResultCode.SUCCEED == result.ResultCode)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.MakeGuildListData(result.SendGuildListDataList, result.SendGuildSkillSlotDataMap);
                this.SetGuildListData();
                this.PanelShow_GuildSearch();
            }
            else
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, null);
            }
            this.SetPacketException(true);
        }

        /// <summary>
        /// Requests the history window that ends at lastIndex_. The reply goes to
        /// RecvPkt_GuildHistoryDataLoad.
        /// </summary>
        private void SendPkt_GuildHistoryDataLoad(int lastIndex_)
        {
            PKTGuildHistoryDataLoad load = new PKTGuildHistoryDataLoad();
            load.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            load.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            load.LastIndex = lastIndex_;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(load, new System.Action<IPacket>(this.RecvPkt_GuildHistoryDataLoad));
        }
    }
}
