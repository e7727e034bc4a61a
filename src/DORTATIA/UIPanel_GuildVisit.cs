/*
 * Drives a lobby panel that shows another guild's details to a visiting player and lets them send
 * join, free-join or cancel requests. Init takes the arguments passed when the panel opens, resets
 * the visit state and fills the info and member views from a PKTGuildVisitResult. The skill tab is
 * loaded lazily: the first time it is selected, a packet is sent, and its reply rebuilds a 10-by-4
 * skill grid and four summary slots through the SetUp_Skill chain. Join actions first run
 * client-side checks against DataManager state, then send packets whose replies update GuildMain
 * and may reload the player's own guild data. The class shares state with GuildMain, DataManager
 * and TableManager singletons, and relies on Awake having cached every UI reference before any
 * other method runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using Packet;
using Packet.Base;
using Packet.DataType;
using Packet.Data;

namespace DORTATIA
{
    public class UIPanel_GuildVisit : UIPanel
    {
        /// <summary>
        /// Selects which sub-panel of the info area is visible. The values are used as indexes into
        /// arrTmInfoPanel and arrTglGuildVisitInfo, and Max is only a sentinel that the toggle
        /// handler rejects.
        /// </summary>
        private enum eGuildVisitInfo
        {
            GuildBuff = 0,
            GuildIntro = 1,
            Max = 2,
        }

        /// <summary>
        /// Selects the top-level tab. Values index _arrTglGuildVisitTab, and Max is a sentinel
        /// rejected by the tab handler.
        /// </summary>
        private enum eGuildVisitTab
        {
            GuildInfo = 0,
            GuildSkill = 1,
            Max = 2,
        }

        /// <summary>
        /// Names the positions in Init's args_ array. Index 0 is the bool flag, 1 is the visit
        /// result packet, 2 is the request type as an int, and 3 is the list or request data
        /// object.
        /// </summary>
        private enum eParamsObj
        {
            GuildMemberCheck = 0,
            PKTGuildVisitResult = 1,
            GuildRequestType = 2,
            GuildRequestData = 3,
            Max = 4,
        }

        /// <summary>
        /// Holds the four text widgets of one buff row: the rolled value, the remaining time, the
        /// min-max range and the result-animation value.
        /// </summary>
        private struct sGuildVisitBuffData
        {
            public Text txtBuffValue;

            public Text txtBuffTime;

            public Text txtBuffRendomValue;

            public Text txtBuffDecision;
        }

        /// <summary>
        /// Caches the widgets of the info and member tabs so they are looked up once in Awake. The
        /// two IsSortDesc flags record the current direction of each member sort button and are
        /// flipped on every click.
        /// </summary>
        private struct sGuildVisitData
        {
            public Transform tmMember;

            public VerticalReuseScroll ReuseScroll;

            public Text txtYesterday;

            public Text txtToday;

            public Text txtCurCount;

            public Text txtMaxCount;

            public Image imgSortName;

            public Image imgSortConnect;

            public Button btnSortName;

            public Button btnSortConnect;

            /// <summary>
            /// Starts false, so the first click on the name button sorts descending.
            /// </summary>
            public bool IsSortDesc_Level;

            public bool IsSortDesc_Connect;

            public Transform tmInfo;

            /// <summary>
            /// Holds two entries, indexed by eGuildVisitInfo: the buff group and the introduction
            /// group.
            /// </summary>
            public Transform[] arrTmInfoPanel;

            public Scrollbar sbInfoTabPanel;

            public Image imgEmblem;

            public Text txtBuffLevel;

            public Text txtLevel;

            public Text txtName;

            public Text txtPoint;

            public Text txtRank;

            public Text txtIntroduction;

            /// <summary>
            /// Indexed 0 Join, 1 FreeJoin, 2 Cancel, and SetGuildVisitRequestBtn and the packet
            /// replies rely on this order.
            /// </summary>
            public Button[] arrBtnRequest;

            public Toggle[] arrTglGuildVisitInfo;

            /// <summary>
            /// Holds three rows in the order life, attack, defense, and index j here matches the
            /// key j.ToString() in the buff data map.
            /// </summary>
            public sGuildVisitBuffData[] arrBuffData;
        }

        private struct sGuildVisitSkillData
        {
            public Transform tmSkill;
        }

        /// <summary>
        /// Caches the widgets of the skill tab: the left 10-by-4 grid of skill cells and the right
        /// summary panel.
        /// </summary>
        private struct sGuildSkillData
        {
            public Transform tmSkill;

            public sSkillLeftUIData leftUIData;

            public sSkillRightUIData rightUIData;
        }

        private struct sSkillLeftUIData
        {
            /// <summary>
            /// Indexed [level - 1, skill type], giving 10 rows by 4 columns.
            /// </summary>
            public sSkillLevelUp[,] SkillLevelUpInfo;
        }

        private struct sSkillLevelUp
        {
            public Transform tmLock;

            public Image imgIcon;

            public Image imgCover;

            public Button btnLevelUp;
        }

        private struct sSkillRightUIData
        {
            public Image imgEmblem;

            public Text txtLevel;

            public Text txtName;

            public Text txtPoint;

            public Text txtRank;

            public sSkillSlot[] SkillSlotInfo;

            /// <summary>
            /// Stores the slot colours read from the prefab in Awake_Skill, so enabled slots can be
            /// restored after being greyed out.
            /// </summary>
            public sSkillSlotEnable SkillSlotEnable;
        }

        private struct sSkillSlot
        {
            public Image imgIcon;

            public Image imgCover;

            public Text txtName;

            public Text txtDes;
        }

        private struct sSkillSlotEnable
        {
            public Color32 colorIcon;

            public Color32 colorCover;

            public Color32 colorName;

            public Color32 colorDes;
        }

        /// <summary>
        /// Holds the display data of one skill entry, kept for the summary slots on the right.
        /// </summary>
        private struct sSkillInfo
        {
            public string Resource;

            public string Name;

            public string Des;

            public int SkillLevel;

            public int SkillIndex;
        }

        private sGuildSkillData _GuildSkillData;

        /// <summary>
        /// Lower bound used when clamping the displayed guild point.
        /// </summary>
        private static readonly int EMPTY_POINT = 0;

        /// <summary>
        /// Maps each skill type to the enabled entry written last while SetLeftGuildSkill walks the
        /// grid, and this entry is shown in colour on the right.
        /// </summary>
        private Dictionary<eGuildSkill, sSkillInfo> _dicGuildSkillMaxLevel = new Dictionary<eGuildSkill, sSkillInfo>();

        /// <summary>
        /// Maps each skill type to its level-1 entry, recorded only when that level-1 cell is
        /// locked. It is used as a greyed fallback when the type has no enabled entry.
        /// </summary>
        private Dictionary<eGuildSkill, sSkillInfo> _dicGuildSkillMinLevel = new Dictionary<eGuildSkill, sSkillInfo>();

        /// <summary>
        /// Rebuilt by SetGuildSkillData with keys "1" to "10", one per skill level. Each value
        /// holds four slots keyed "0" to "3" by skill type.
        /// </summary>
        private Dictionary<string, GuildSkillData> _dicGuildSkillData = new Dictionary<string, GuildSkillData>();

        private Toggle[] _arrTglGuildVisitTab;

        private sGuildVisitData _GuildVisitData;

        private sGuildVisitSkillData _GuildVisitSkillData;

        private eGuildVisitTab _curGuildVisitTabType;

        private eGuildVisitInfo _curGuildvisitInfoTabType;

        /// <summary>
        /// Says whether this visit came from the recommended list or from the player's own request
        /// list. Clear sets it to Max, and in that state SetGuildVisitRequestBtn changes no
        /// buttons.
        /// </summary>
        private eGuildRequest _GuildVisitRequestType;

        /// <summary>
        /// Set only for Recommend visits, and it must be non-null for the join and free-join checks
        /// to pass.
        /// </summary>
        private cGuildListData _GuildVisitListData;

        /// <summary>
        /// Set only for Request visits, and it must be non-null for the cancel check to pass.
        /// </summary>
        private cGuildRequestData _GuildVisitRequestData;

        /// <summary>
        /// When true, RecvPkt_GuildDataLoad skips its final message popup. Reply handlers that
        /// already show their own popup set it before reloading.
        /// </summary>
        private bool _isGuildDataLoad;

        /// <summary>
        /// Becomes true after the first successful skill-data reply, so later skill-tab selections
        /// only switch panels.
        /// </summary>
        private bool _isGuildSkillDataLoad;

        /// <summary>
        /// Serial of the guild being visited. It is compared with pending requests and sent in the
        /// skill-load and free-join packets.
        /// </summary>
        private long _GuildVisitSN;

        /// <summary>
        /// Clear resets it to -1, and SetGuildVisitLevel sets it to at least 1.
        /// SetGuildSkillDisable compares it with each skill's Active_GuildLevel.
        /// </summary>
        private int _GuildVisitLevel;

        /// <summary>
        /// Level at which a locked skill is recorded as its type's fallback entry.
        /// </summary>
        private static readonly int GUILD_SKILL_MIN_LEVEL = 1;

        private static readonly Color ENABLE_RESOURCE_COLOR = (Color)new Color32((byte)255, (byte)255, (byte)255, (byte)255);

        private static readonly Color DISABLE_RESOURCE_COLOR = (Color)new Color32((byte)55, (byte)55, (byte)55, (byte)255);

        private static readonly Color DISABLE_TEXT_COLOR = (Color)new Color32((byte)120, (byte)120, (byte)120, (byte)255);

        /// <summary>
        /// Walks all 40 grid cells with one counter. Each time i is a multiple of 4, it moves to
        /// the next row and resets the column to 1, so i=0 maps to row 1 column 1 and i=5 maps to
        /// "Entry_GuildSkill_2/Item_Skill_02/", stored at [1,1].
        /// </summary>
        private void Awake_Skill()
        {
            _GuildSkillData.tmSkill = this.Find("Panel_Guild_Main/Panel_Guild_GuildSkill");
            Transform grid = _GuildSkillData.tmSkill.Find("Panel_Guild_Skill/Group_SkillList/Grid");
            // The array size sets the loop bound below, 10 * 4 = 40 iterations.
            _GuildSkillData.leftUIData.SkillLevelUpInfo = new sSkillLevelUp[10, 4];
            int row = 0;
            int column = 0;
            for (int i = 0; i < _GuildSkillData.leftUIData.SkillLevelUpInfo.Length; i++)
            {
                if (i % 4 == 0)
                {
                    row++;
                    column = 1;
                }
                int rowIndex = row - 1;
                int columnIndex = column - 1;
                string entryPath = "Entry_GuildSkill_" + row + "/";
                string itemPath = entryPath + "Item_Skill_0" + column + "/";
                // Writes the row's level label once for each cell in that row, so four times with
                // the same text.
                grid.Find<Text>("Entry_GuildSkill_" + row + "/Text_Level").text = row.ToStringLevel();
                _GuildSkillData.leftUIData.SkillLevelUpInfo[rowIndex, columnIndex].tmLock = grid.Find(itemPath + "Lock");
                _GuildSkillData.leftUIData.SkillLevelUpInfo[rowIndex, columnIndex].imgIcon = grid.Find(itemPath + "Image_Illust").GetComponent<Image>();
                _GuildSkillData.leftUIData.SkillLevelUpInfo[rowIndex, columnIndex].imgCover = grid.Find(itemPath + "Image_Cover").GetComponent<Image>();
                _GuildSkillData.leftUIData.SkillLevelUpInfo[rowIndex, columnIndex].btnLevelUp = grid.Find(itemPath + "Button_Plus").GetComponent<Button>();
                // Every level-up button starts hidden, and nothing in this panel shows it again.
                _GuildSkillData.leftUIData.SkillLevelUpInfo[rowIndex, columnIndex].btnLevelUp.gameObject.Hide();
                column++;
            }
            Transform info = _GuildSkillData.tmSkill.Find("Panel_Guild_Info");
            _GuildSkillData.rightUIData.imgEmblem = info.Find("Image_Guild_Symbol").GetComponent<Image>();
            _GuildSkillData.rightUIData.txtLevel = info.Find("Text_Guild_Level").GetComponent<Text>();
            _GuildSkillData.rightUIData.txtName = info.Find("Text_Guild_Name").GetComponent<Text>();
            _GuildSkillData.rightUIData.txtPoint = info.Find("Text_Guild_PointValue").GetComponent<Text>();
            _GuildSkillData.rightUIData.txtRank = info.Find("Text_Guild_RankValue").GetComponent<Text>();
            // There are four summary slots, one per skill type, with paths "Skill_Slot_01" to
            // "Skill_Slot_04".
            _GuildSkillData.rightUIData.SkillSlotInfo = new sSkillSlot[4];
            for (int j = 0; j < _GuildSkillData.rightUIData.SkillSlotInfo.Length; j++)
            {
                int slotNumber = j + 1;
                string slotPath = "Skill_Slot_0" + slotNumber;
                _GuildSkillData.rightUIData.SkillSlotInfo[j].imgIcon = info.Find(slotPath + "/Image_Illust").GetComponent<Image>();
                _GuildSkillData.rightUIData.SkillSlotInfo[j].imgCover = info.Find(slotPath + "/Image_Cover").GetComponent<Image>();
                _GuildSkillData.rightUIData.SkillSlotInfo[j].txtName = info.Find(slotPath + "/Text_SkillName").GetComponent<Text>();
                _GuildSkillData.rightUIData.SkillSlotInfo[j].txtDes = info.Find(slotPath + "/Text_SkillText").GetComponent<Text>();
            }
            // Reads the colours from slot 0 as they come from the prefab, before any greying.
            // SetApplyGuildSkill uses them as the enabled colours for every slot.
            _GuildSkillData.rightUIData.SkillSlotEnable.colorIcon = _GuildSkillData.rightUIData.SkillSlotInfo[0].imgIcon.color;
            _GuildSkillData.rightUIData.SkillSlotEnable.colorCover = _GuildSkillData.rightUIData.SkillSlotInfo[0].imgCover.color;
            _GuildSkillData.rightUIData.SkillSlotEnable.colorName = _GuildSkillData.rightUIData.SkillSlotInfo[0].txtName.color;
            _GuildSkillData.rightUIData.SkillSlotEnable.colorDes = _GuildSkillData.rightUIData.SkillSlotInfo[0].txtDes.color;
        }

        /// <summary>
        /// The order matters. The grid data must exist before the left side fills the max and min
        /// dictionaries, and the right side reads those dictionaries.
        /// </summary>
        private void SetUp_Skill(GuildSkillSlotData GuildSkillSlotData_)
        {
            SetGuildSkillData(GuildSkillSlotData_);
            SetUp_SkillLeft();
            SetUp_SkillRight();
        }

        /// <summary>
        /// Empties the per-type summary dictionaries so a new reply cannot keep entries from an
        /// earlier load.
        /// </summary>
        private void Clear_Skill()
        {
            _dicGuildSkillMaxLevel.Clear();
            _dicGuildSkillMinLevel.Clear();
        }

        /// <summary>
        /// Builds a full 10-by-4 table of skill entries, with every cell disabled at first. It then
        /// enables cell (level i, type j) when the server's slot j has a level of at least i. For
        /// example, if the server reports slot "2" at level 3, cells at levels 1 to 3 in column 2
        /// are enabled and levels 4 to 10 stay locked.
        /// </summary>
        private void SetGuildSkillData(GuildSkillSlotData GuildSkillSlotData_)
        {
            // A null reply leaves the previous table untouched.
            if (GuildSkillSlotData_ == null)
            {
                return;
            }
            _dicGuildSkillData.Clear();
            for (int i = 1; i <= 10; i++)
            {
                GuildSkillData guildSkillData = new GuildSkillData();
                for (int j = 0; j < 4; j++)
                {
                    GuildSkill guildSkill = new GuildSkill();
                    guildSkill.Enabled = false;
                    guildSkill.GuildSkillLevel = i;
                    // Asks the skill table for the index of this type at this level, and
                    // SetGuildSkill later uses that index to find the cell's row, column and
                    // resources.
                    guildSkill.GuildSkillIndex = MonoSingleton<TableManager, DontDestroyable>.inst.GUILD_INFO_SKILL.GetGuildSkillIndex((eGuildSkill)j, i);
                    string key = j.ToString();
                    // A new GuildSkillData starts with no key j, so every slot is added once.
                    // SkillLevel is set to the row's level here.
                    if (!guildSkillData.GuildSkillSlotData.Slot.ContainsKey(key))
                    {
                        guildSkillData.SkillLevel = i;
                        guildSkillData.GuildSkillSlotData.Slot.Add(key, guildSkill);
                    }
                    // A slot missing from the reply means the guild has no level in that type, so
                    // every cell in that column stays disabled.
                    if (GuildSkillSlotData_.Slot.ContainsKey(key))
                    {
                        GuildSkill guildSkill2 = GuildSkillSlotData_.Slot[key];
                        if (guildSkillData.GuildSkillSlotData.Slot.ContainsKey(key))
                        {
                            GuildSkill guildSkill3 = guildSkillData.GuildSkillSlotData.Slot[key];
                            if (guildSkill3.GuildSkillLevel <= guildSkill2.GuildSkillLevel)
                            {
                                guildSkill3.Enabled = true;
                            }
                        }
                    }
                }
                if (!_dicGuildSkillData.ContainsKey(i.ToString()))
                {
                    _dicGuildSkillData.Add(i.ToString(), guildSkillData);
                }
            }
        }

        /// <summary>
        /// The left side must run before the right. SetLeftGuildSkill is the only step here that
        /// fills the max and min dictionaries the right side displays.
        /// </summary>
        private void SetUp_SkillLeft()
        {
            SetLeftGuildSkill();
            SetNextSkillLevelUpBtn();
            SetGuildMaster();
        }

        /// <summary>
        /// Sends every cell of the table built by SetGuildSkillData to SetGuildSkill. The key
        /// parses back to the level 1 to 10, and the break only triggers for keys above 10.
        /// </summary>
        private void SetLeftGuildSkill()
        {
            Dictionary<string, GuildSkillData>.Enumerator enumerator = _dicGuildSkillData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int level = int.Parse(enumerator.Current.Key);
                if (level > 10)
                {
                    break;
                }
                Dictionary<string, GuildSkill>.Enumerator enumerator2 = enumerator.Current.Value.GuildSkillSlotData.Slot.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    int skillIndex_ = enumerator2.Current.Value.GuildSkillIndex;
                    bool isEnable_ = enumerator2.Current.Value.Enabled;
                    SetGuildSkill(skillIndex_, isEnable_);
                }
            }
        }

        /// <summary>
        /// Places one skill in the grid using its own table row. The level gives the grid row and
        /// the type gives the column. A locked cell may be shown greyed and may become its type's
        /// level-1 fallback. An unlocked cell is drawn in colour and becomes its type's current
        /// summary entry. If either table lookup returns null, the cell is left as it was.
        /// </summary>
        private void SetGuildSkill(int SkillIndex_, bool IsEnable_)
        {
            GuildInfo_SkillInfoData guildInfo_SkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_SkillInfoData(SkillIndex_);
            Txt_GuildInfo_SkillInfoData txtGuildSkill = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtGuildSkill(SkillIndex_);
            if (guildInfo_SkillInfoData != null && txtGuildSkill != null)
            {
                // Type_Level is 1-based, so level 1 maps to grid row 0.
                int levelIndex = guildInfo_SkillInfoData.Type_Level - 1;
                int typeIndex = (int)guildInfo_SkillInfoData.SkillType;
                if (SetLocked(levelIndex, typeIndex, IsEnable_))
                {
                    SetGuildSkillDisable(levelIndex, typeIndex, guildInfo_SkillInfoData);
                    SetFirstGuildSkillLevelBtn(levelIndex, typeIndex, guildInfo_SkillInfoData);
                    // The value passed as SkillIndex_ is the row's Next_Talent_Index, not the
                    // current skill index.
                    SetGuildSkillMinLevel(guildInfo_SkillInfoData.Next_Talent_Index, guildInfo_SkillInfoData.Type_Level, guildInfo_SkillInfoData.SkillType, guildInfo_SkillInfoData.Resource, txtGuildSkill);
                }
                else
                {
                    // Runs for each enabled cell and overwrites earlier entries of the same type.
                    // The summary therefore holds whichever enabled level is visited last.
                    SetGuildSkillMaxLevel(guildInfo_SkillInfoData.Next_Talent_Index, guildInfo_SkillInfoData.Type_Level, guildInfo_SkillInfoData.SkillType, guildInfo_SkillInfoData.Resource, txtGuildSkill);
                    SetSkillIcon(levelIndex, typeIndex, guildInfo_SkillInfoData.Resource);
                }
            }
        }

        /// <summary>
        /// Shows or hides the cell's lock overlay and returns true when the cell is locked, which
        /// is how SetGuildSkill chooses its branch.
        /// </summary>
        private bool SetLocked(int i, int j, bool IsEnable_)
        {
            if (IsEnable_)
            {
                _GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].tmLock.gameObject.Hide();
            }
            else
            {
                _GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].tmLock.gameObject.Show();
                return true;
            }
            return false;
        }

        /// <summary>
        /// For a locked skill whose required guild level the visited guild has reached, this shows
        /// the icon greyed and removes the lock overlay. For example, at guild level 5 a skill with
        /// Active_GuildLevel 3 is shown greyed, while one with Active_GuildLevel 7 keeps its lock.
        /// </summary>
        private void SetGuildSkillDisable(int i, int j, GuildInfo_SkillInfoData guildSkillInfoData_)
        {
            if (_GuildVisitLevel >= guildSkillInfoData_.Active_GuildLevel)
            {
                _GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(guildSkillInfoData_.Resource);
                _GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgIcon.color = DISABLE_RESOURCE_COLOR;
                _GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgCover.color = DISABLE_RESOURCE_COLOR;
                _GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].tmLock.gameObject.Hide();
            }
        }

        private void SetFirstGuildSkillLevelBtn(int i, int j, GuildInfo_SkillInfoData guildSkillInfoData_)
        {
        }

        /// <summary>
        /// Records the entry only for level-1 rows, and only the first one per type. The right
        /// panel then has something to show, greyed, for a type with no enabled level.
        /// </summary>
        private void SetGuildSkillMinLevel(int SkillIndex_, int SkillLevel_, eGuildSkill eGuildSkill_, string Resource_, Txt_GuildInfo_SkillInfoData txt_GuildSkillInfoData_)
        {
            if (SkillLevel_ == GUILD_SKILL_MIN_LEVEL)
            {
                sSkillInfo value = default(sSkillInfo);
                value.Resource = Resource_;
                value.Name = txt_GuildSkillInfoData_.SkillName;
                value.Des = txt_GuildSkillInfoData_.SkillDes;
                value.SkillLevel = SkillLevel_;
                value.SkillIndex = SkillIndex_;
                if (!_dicGuildSkillMinLevel.ContainsKey(eGuildSkill_))
                {
                    _dicGuildSkillMinLevel.Add(eGuildSkill_, value);
                }
            }
        }

        /// <summary>
        /// Unlike the min entry, this always replaces the stored value, so the latest enabled entry
        /// wins.
        /// </summary>
        private void SetGuildSkillMaxLevel(int SkillIndex_, int SkillLevel_, eGuildSkill eGuildSkill_, string Resource_, Txt_GuildInfo_SkillInfoData txt_GuildSkillInfoData_)
        {
            sSkillInfo value = default(sSkillInfo);
            value.Resource = Resource_;
            value.Name = txt_GuildSkillInfoData_.SkillName;
            value.Des = txt_GuildSkillInfoData_.SkillDes;
            value.SkillLevel = SkillLevel_;
            value.SkillIndex = SkillIndex_;
            if (!_dicGuildSkillMaxLevel.ContainsKey(eGuildSkill_))
            {
                _dicGuildSkillMaxLevel.Add(eGuildSkill_, value);
            }
            else
            {
                _dicGuildSkillMaxLevel[eGuildSkill_] = value;
            }
        }

        /// <summary>
        /// Shows an enabled cell's icon at full colour. The lock overlay was already hidden by
        /// SetLocked.
        /// </summary>
        private void SetSkillIcon(int i, int j, string Resource_)
        {
            _GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(Resource_);
            _GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgIcon.color = ENABLE_RESOURCE_COLOR;
            _GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgCover.color = ENABLE_RESOURCE_COLOR;
        }

        private void SetNextSkillLevelUpBtn()
        {
        }

        private void SetGuildMaster()
        {
        }

        private void SetGuildSkillLevelBtn(GuildInfo_SkillInfoData GuildSkillInfoData_)
        {
        }

        /// <summary>
        /// SetGuildInfo must follow the info-tab fill done by SetGuildVisitDataLoad, because it
        /// copies that panel's current sprite and texts.
        /// </summary>
        private void SetUp_SkillRight()
        {
            SetGuildInfo();
            SetApplyGuildSkill();
        }

        /// <summary>
        /// Mirrors the info tab's emblem, level, name, point and rank into the skill tab's header
        /// by copying the widgets' current values, not by reading packet data.
        /// </summary>
        private void SetGuildInfo()
        {
            _GuildSkillData.rightUIData.imgEmblem.sprite = _GuildVisitData.imgEmblem.sprite;
            _GuildSkillData.rightUIData.txtLevel.text = _GuildVisitData.txtLevel.text;
            _GuildSkillData.rightUIData.txtName.text = _GuildVisitData.txtName.text;
            _GuildSkillData.rightUIData.txtPoint.text = _GuildVisitData.txtPoint.text;
            _GuildSkillData.rightUIData.txtRank.text = _GuildVisitData.txtRank.text;
        }

        /// <summary>
        /// Fills each of the four summary slots by skill type. An enabled entry is shown with the
        /// original prefab colours. If there is none, the level-1 fallback is shown greyed. If
        /// neither dictionary has the type, the slot keeps its previous content.
        /// </summary>
        private void SetApplyGuildSkill()
        {
            for (int i = 0; i < _GuildSkillData.rightUIData.SkillSlotInfo.Length; i++)
            {
                eGuildSkill skillType = (eGuildSkill)i;
                if (_dicGuildSkillMaxLevel.ContainsKey(skillType))
                {
                    sSkillInfo sSkillInfo = _dicGuildSkillMaxLevel[skillType];
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].imgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(sSkillInfo.Resource);
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].txtName.text = sSkillInfo.Name;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].txtDes.text = sSkillInfo.Des;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].imgIcon.color = _GuildSkillData.rightUIData.SkillSlotEnable.colorIcon;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].imgCover.color = _GuildSkillData.rightUIData.SkillSlotEnable.colorCover;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].txtName.color = _GuildSkillData.rightUIData.SkillSlotEnable.colorName;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].txtDes.color = _GuildSkillData.rightUIData.SkillSlotEnable.colorDes;
                }
                else if (_dicGuildSkillMinLevel.ContainsKey(skillType))
                {
                    sSkillInfo sSkillInfo2 = _dicGuildSkillMinLevel[skillType];
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].imgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(sSkillInfo2.Resource);
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].txtName.text = sSkillInfo2.Name;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].txtDes.text = sSkillInfo2.Des;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].imgIcon.color = DISABLE_RESOURCE_COLOR;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].imgCover.color = DISABLE_RESOURCE_COLOR;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].txtName.color = DISABLE_TEXT_COLOR;
                    _GuildSkillData.rightUIData.SkillSlotInfo[i].txtDes.color = DISABLE_TEXT_COLOR;
                }
            }
        }

        /// <summary>
        /// Caches every widget path of the info, member and skill areas. It also binds the tab,
        /// info-tab, sort and request buttons, and sets the initial info sub-tab. Awake_Skill runs
        /// last, after the skill root has been hidden, so the skill tab starts out invisible.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _arrTglGuildVisitTab = new Toggle[2];
            for (int i = 0; i < 2; i++)
            {
                string tabPrefix = "ToggleGroup_Guild/Toggle_GuildTab_0";
                int tabNumber = i + 1;
                string tabPath = tabPrefix + tabNumber.ToString();
                _arrTglGuildVisitTab[i] = this.Find<Toggle>(tabPath);
                // The local copy is captured per iteration, so each toggle's delegate receives its
                // own tab type. Capturing i directly would give every delegate the loop's final
                // value.
                eGuildVisitTab type = (eGuildVisitTab)i;
                _arrTglGuildVisitTab[i].AddEvent(delegate(bool isCheck_)
                {
                    OnValueChanged_TglGuildVisitTab(isCheck_, type);
                });
            }
            _GuildVisitData.tmMember = Find("Panel_Guild_Main/Panel_Guild_Member");
            _GuildVisitData.ReuseScroll = _GuildVisitData.tmMember.Find("Mask_GuildMemberList").GetComponent<VerticalReuseScroll>();
            _GuildVisitData.txtYesterday = _GuildVisitData.tmMember.Find("Group_Attend/Text_Guild_YesterdayValue").GetComponent<Text>();
            _GuildVisitData.txtToday = _GuildVisitData.tmMember.Find("Group_Attend/Text_Guild_AttendValue").GetComponent<Text>();
            _GuildVisitData.txtCurCount = _GuildVisitData.tmMember.Find("Text_Guild_Value").GetComponent<Text>();
            _GuildVisitData.txtMaxCount = _GuildVisitData.tmMember.Find("Text_Guild_ValueMAX").GetComponent<Text>();
            _GuildVisitData.imgSortName = _GuildVisitData.tmMember.Find("Button_Name/Image_UpDown").GetComponent<Image>();
            _GuildVisitData.imgSortConnect = _GuildVisitData.tmMember.Find("Button_Login/Image_UpDown").GetComponent<Image>();
            _GuildVisitData.btnSortName = _GuildVisitData.tmMember.Find("Button_Name").GetComponent<Button>();
            _GuildVisitData.btnSortConnect = _GuildVisitData.tmMember.Find("Button_Login").GetComponent<Button>();
            _GuildVisitData.btnSortName.onClick.AddListener(OnClick_BtnVisitSortLevel);
            _GuildVisitData.btnSortConnect.onClick.AddListener(OnClick_BtnVisitSortConnect);
            _GuildVisitData.tmInfo = Find("Panel_Guild_Main/Panel_Guild_Info");
            _GuildVisitData.imgEmblem = _GuildVisitData.tmInfo.Find("Image_Guild_Symbol").GetComponent<Image>();
            _GuildVisitData.txtBuffLevel = _GuildVisitData.tmInfo.Find("Group_Buff/Text_Title").GetComponent<Text>();
            _GuildVisitData.txtLevel = _GuildVisitData.tmInfo.Find("Text_Guild_Level").GetComponent<Text>();
            _GuildVisitData.txtName = _GuildVisitData.tmInfo.Find("Text_Guild_Name").GetComponent<Text>();
            _GuildVisitData.txtPoint = _GuildVisitData.tmInfo.Find("Text_Guild_PointValue").GetComponent<Text>();
            _GuildVisitData.txtRank = _GuildVisitData.tmInfo.Find("Text_Guild_RankValue").GetComponent<Text>();
            _GuildVisitData.txtIntroduction = _GuildVisitData.tmInfo.Find("Group_GuildInfo/Grid/Text").GetComponent<Text>();
            _GuildVisitData.arrTmInfoPanel = new Transform[2];
            _GuildVisitData.arrTmInfoPanel[0] = _GuildVisitData.tmInfo.Find("Group_Buff");
            _GuildVisitData.arrTmInfoPanel[1] = _GuildVisitData.tmInfo.Find("Group_GuildInfo");
            _GuildVisitData.sbInfoTabPanel = _GuildVisitData.tmInfo.Find<Scrollbar>("Group_GuildInfo/Scrollbar");
            _GuildVisitData.arrTglGuildVisitInfo = new Toggle[2];
            for (int j = 0; j < 2; j++)
            {
                string infoTabPrefix = "ToggleGroup_Info/Toggle_Tab_0";
                int infoTabNumber = j + 1;
                string infoTabPath = infoTabPrefix + infoTabNumber.ToString();
                _GuildVisitData.arrTglGuildVisitInfo[j] = _GuildVisitData.tmInfo.Find<Toggle>(infoTabPath);
                eGuildVisitInfo infoType = (eGuildVisitInfo)j;
                _GuildVisitData.arrTglGuildVisitInfo[j].AddEvent(delegate(bool isCheck_)
                {
                    OnValueChanged_TglGuildVisitInfoTab(isCheck_, infoType);
                });
            }
            // Scrolls the introduction text to the top, a reset that Clear and the info-tab
            // handler repeat.
            _GuildVisitData.sbInfoTabPanel.value = Const.TOPMOST_SCROLL_BAR_VALUE;
            _curGuildvisitInfoTabType = eGuildVisitInfo.GuildBuff;
            // The current type is assigned before isOn is set. If setting isOn raises the toggle
            // handler, it sees no change and returns early.
            _GuildVisitData.arrTglGuildVisitInfo[(int)_curGuildvisitInfoTabType].isOn = true;
            ShowPanelGuildVisitInfo(_curGuildvisitInfoTabType);
            _GuildVisitData.arrBtnRequest = new Button[3];
            _GuildVisitData.arrBtnRequest[0] = _GuildVisitData.tmInfo.Find("Button_Join").GetComponent<Button>();
            _GuildVisitData.arrBtnRequest[1] = _GuildVisitData.tmInfo.Find("Button_FreeJoin").GetComponent<Button>();
            _GuildVisitData.arrBtnRequest[2] = _GuildVisitData.tmInfo.Find("Button_Cancel").GetComponent<Button>();
            for (int k = 0; k < _GuildVisitData.arrBtnRequest.Length; k++)
            {
                // The button at index k raises the eGuildRequestBtnState value k, so the button
                // order and the enum order must match.
                eGuildRequestBtnState requestType = (eGuildRequestBtnState)k;
                _GuildVisitData.arrBtnRequest[k].AddEvent(delegate
                {
                    OnClick_BtnRequest(requestType);
                });
            }
            _GuildVisitData.arrBuffData = new sGuildVisitBuffData[3];
            for (int l = 0; l < _GuildVisitData.arrBuffData.Length; l++)
            {
                // Only indexes 0 to 2 occur, so each row gets one of the three groups.
                Transform buffGroup = null;
                if (l == 0)
                {
                    buffGroup = _GuildVisitData.tmInfo.Find("Group_Buff/Group_Life");
                }
                else if (l == 1)
                {
                    buffGroup = _GuildVisitData.tmInfo.Find("Group_Buff/Group_Attack");
                }
                else if (l == 2)
                {
                    buffGroup = _GuildVisitData.tmInfo.Find("Group_Buff/Group_Defense");
                }
                _GuildVisitData.arrBuffData[l].txtBuffValue = buffGroup.Find<Text>("Text_Buff_Value");
                _GuildVisitData.arrBuffData[l].txtBuffTime = buffGroup.Find<Text>("Text_Buff_Time");
                _GuildVisitData.arrBuffData[l].txtBuffRendomValue = buffGroup.Find<Text>("Text_Value");
                _GuildVisitData.arrBuffData[l].txtBuffDecision = buffGroup.Find<Text>("Group_AnimResult/Text_Ani");
            }
            // Refers to the same object as _GuildSkillData.tmSkill, which Awake_Skill fills next.
            _GuildVisitSkillData.tmSkill = Find("Panel_Guild_Main/Panel_Guild_GuildSkill");
            _GuildVisitSkillData.tmSkill.Hide();
            Awake_Skill();
        }

        /// <summary>
        /// Handles the open arguments in a fixed order. Clear runs first. The request type and list
        /// data are stored next, because SetGuildVisitRequestBtn, called inside
        /// SetGuildVisitDataLoad, reads that stored type. The visit result is applied last. With
        /// fewer than four arguments the request type stays Max, and the join buttons are left as
        /// they were.
        /// </summary>
        public override void Init(params object[] args_)
        {
            base.Init(args_);
            if (args_.Length > 0)
            {
                // args_[0] must be a bool, because the unboxing cast throws otherwise.
                GuildStateClear((bool)args_[0]);
            }
            if (args_.Length > 3)
            {
                SetGuildListData(args_);
            }
            if (args_.Length > 1)
            {
                // A non-packet value at index 1 is ignored, and only the clear and the list data
                // take effect.
                PKTGuildVisitResult pKTGuildVisitResult = args_[1] as PKTGuildVisitResult;
                if (pKTGuildVisitResult != null)
                {
                    SetGuildVisitDataLoad((bool)args_[0], pKTGuildVisitResult);
                }
            }
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }

        /// <summary>
        /// Returns the panel to the info tab with the buff sub-tab and resets all visit state. Both
        /// load flags go back to false, so the skill tab will request fresh data for the next
        /// guild. The level goes to -1, which marks it as not yet set.
        /// </summary>
        private void Clear()
        {
            _curGuildVisitTabType = eGuildVisitTab.GuildInfo;
            _arrTglGuildVisitTab[(int)_curGuildVisitTabType].isOn = true;
            ShowPanelGuildVisit(_curGuildVisitTabType);
            _GuildVisitData.sbInfoTabPanel.value = Const.TOPMOST_SCROLL_BAR_VALUE;
            _curGuildvisitInfoTabType = eGuildVisitInfo.GuildBuff;
            _GuildVisitData.arrTglGuildVisitInfo[(int)_curGuildvisitInfoTabType].isOn = true;
            ShowPanelGuildVisitInfo(_curGuildvisitInfoTabType);
            _GuildVisitRequestType = eGuildRequest.Max;
            if (_GuildVisitListData != null)
            {
                // Zeroes the serial on the objects kept from the previous visit. Init replaces
                // them with new objects when new list data arrives.
                _GuildVisitListData.Apply_GuildSN(0L);
            }
            if (_GuildVisitRequestData != null)
            {
                _GuildVisitRequestData.Apply_GuildSN(0L);
            }
            _GuildVisitSN = 0L;
            _isGuildDataLoad = false;
            _isGuildSkillDataLoad = false;
            _GuildVisitLevel = -1;
        }

        /// <summary>
        /// Resets the panel, and when the flag is false records on GuildMain that a guild visit is
        /// in progress. The lobby character is refreshed either way.
        /// </summary>
        private void GuildStateClear(bool isDirectOpen_)
        {
            Clear();
            if (!isDirectOpen_)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.CurGuildVisit = eGuildVisit.GuildVisit;
            }
            MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.UpdateLobbyCharacter();
        }

        /// <summary>
        /// Runs only when args_[0] is false. It stores a new object copied from args_[3], and the
        /// object type depends on the request type in args_[2]. For other request types nothing is
        /// stored, and the list and request data keep whatever value they had.
        /// </summary>
        private void SetGuildListData(params object[] args_)
        {
            if (!(bool)args_[0])
            {
                // args_[2] is unboxed as an int before the enum cast, so it must be passed as a
                // boxed int.
                _GuildVisitRequestType = (eGuildRequest)(int)args_[2];
                if (_GuildVisitRequestType == eGuildRequest.Recommend)
                {
                    _GuildVisitListData = new cGuildListData();
                    cGuildListData cGuildListData = args_[3] as cGuildListData;
                    if (cGuildListData != null)
                    {
                        _GuildVisitListData.Apply(cGuildListData);
                    }
                }
                else if (_GuildVisitRequestType == eGuildRequest.Request)
                {
                    _GuildVisitRequestData = new cGuildRequestData();
                    cGuildRequestData cGuildRequestData = args_[3] as cGuildRequestData;
                    if (cGuildRequestData != null)
                    {
                        _GuildVisitRequestData.Apply(cGuildRequestData);
                    }
                }
            }
        }

        /// <summary>
        /// Fills every info- and member-tab widget from the visit packet. SetGuildVisitLevel must
        /// run before the skill tab is built, because SetGuildSkillDisable reads _GuildVisitLevel.
        /// </summary>
        private void SetGuildVisitDataLoad(bool isCheckDirect_, PKTGuildVisitResult pkt_)
        {
            SetGuildVisitSN(pkt_.Guild_SN);
            SetGuildVisitRequestBtn(pkt_.GuildInfoData.FreeJoin);
            SetGuildVisitAttendance(pkt_.GuildInfoData.YesterdayAttendanceCount, pkt_.GuildInfoData.TodayAttendanceCount);
            SetGuildVisitEmblem(pkt_.GuildInfoData.Emblem);
            SetGuildVisitBuffLevel(pkt_.GuildInfoData.GuildBuffLevel);
            SetGuildVisitLevel(pkt_.GuildInfoData.Level);
            SetGuildVisitName(pkt_.GuildInfoData.GuildName);
            SetGuildVisitPoint(pkt_.GuildInfoData.GuildPoint);
            SetGuildVisitRank(pkt_.GuildInfoData.Rank);
            SetGuildVisitIntroduction(pkt_.GuildInfoData.Introduction);
            SetGuildVisitBuffData(pkt_.GuildInfoData.GuildBuffLevel, pkt_.GuildBuffDataMap);
            SetGuildVisitMemberData(pkt_.GuildMemberDataMap);
        }

        /// <summary>
        /// Stores the serial here and, if GuildMain exists, also on GuildMain.
        /// </summary>
        private void SetGuildVisitSN(long GuildSN_)
        {
            _GuildVisitSN = GuildSN_;
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.GuildMain))
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildVisitSN = _GuildVisitSN;
            }
        }

        /// <summary>
        /// Picks at most one visible request button. If the player already belongs to a guild, all
        /// three are hidden. A Request visit shows only Cancel (index 2). A Recommend visit shows
        /// FreeJoin (index 1) when the guild allows free joining and Join (index 0) otherwise. Any
        /// other request type leaves the buttons unchanged.
        /// </summary>
        private void SetGuildVisitRequestBtn(bool isFreeJoin_)
        {
            long guild_SN = MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
            if (guild_SN > 0)
            {
                for (int i = 0; i < _GuildVisitData.arrBtnRequest.Length; i++)
                {
                    _GuildVisitData.arrBtnRequest[i].gameObject.Hide();
                }
            }
            else if (_GuildVisitRequestType == eGuildRequest.Request)
            {
                for (int j = 0; j < _GuildVisitData.arrBtnRequest.Length; j++)
                {
                    bool isCancelButton = j == 2;
                    _GuildVisitData.arrBtnRequest[j].gameObject.SetActive(isCancelButton);
                }
            }
            else if (_GuildVisitRequestType == eGuildRequest.Recommend)
            {
                if (isFreeJoin_)
                {
                    for (int k = 0; k < _GuildVisitData.arrBtnRequest.Length; k++)
                    {
                        bool isFreeJoinButton = k == 1;
                        _GuildVisitData.arrBtnRequest[k].gameObject.SetActive(isFreeJoinButton);
                    }
                }
                else
                {
                    for (int l = 0; l < _GuildVisitData.arrBtnRequest.Length; l++)
                    {
                        bool isJoinButton = l == 0;
                        _GuildVisitData.arrBtnRequest[l].gameObject.SetActive(isJoinButton);
                    }
                }
            }
        }

        private void SetGuildVisitAttendance(int YesterdayCount_, int TodayCount_)
        {
            _GuildVisitData.txtYesterday.text = YesterdayCount_.ToStringMoney();
            _GuildVisitData.txtToday.text = TodayCount_.ToStringMoney();
        }

        private void SetGuildVisitEmblem(int EmblemIndex_)
        {
            sImageData sImageData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon(EmblemIndex_);
            _GuildVisitData.imgEmblem.SetSource(sImageData);
        }

        private void SetGuildVisitBuffLevel(int BuffLevel_)
        {
            // Builds the buff title from a table message followed by a space and the formatted
            // level.
            _GuildVisitData.txtBuffLevel.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20502) + " " + BuffLevel_.ToStringLevel();
        }

        /// <summary>
        /// Clamps the level to at least 1, so 0 or a negative value shows and stores as 1.
        /// </summary>
        private void SetGuildVisitLevel(int Level_)
        {
            if (Level_ < 1)
            {
                Level_ = 1;
            }
            _GuildVisitLevel = Level_;
            _GuildVisitData.txtLevel.text = Level_.ToStringLevel();
        }

        private void SetGuildVisitName(string Name_)
        {
            _GuildVisitData.txtName.text = Name_;
        }

        /// <summary>
        /// Clamps the point to the range 0 to 1,000,000,000 before formatting. For example, 1234567
        /// becomes "1,234,567", and 0 prints as "0" because the last digit of the format is a
        /// forced zero.
        /// </summary>
        private void SetGuildVisitPoint(int Point_)
        {
            if (Point_ < EMPTY_POINT)
            {
                Point_ = EMPTY_POINT;
            }
            else if (Point_ > 1000000000)
            {
                Point_ = 1000000000;
            }
            _GuildVisitData.txtPoint.text = Point_.ToString("###,##0");
        }

        private void SetGuildVisitRank(int Rank_)
        {
            // A negative rank is shown as 0.
            Rank_ = ((Rank_ >= 0) ? Rank_ : 0);
            _GuildVisitData.txtRank.text = Rank_.ToString("###,##0");
        }

        private void SetGuildVisitIntroduction(string Introduction_)
        {
            _GuildVisitData.txtIntroduction.text = Introduction_;
        }

        /// <summary>
        /// Fills the three buff rows from the packet's buff map. Level 0 resets every row. For
        /// other levels, each row with an entry shows its value, the remaining time and the table's
        /// min-max range. A row without an entry is reset. If the map is null or the level has no
        /// table row, the rows keep their earlier text.
        /// </summary>
        private void SetGuildVisitBuffData(int buffLevel_, GuildBuffDataMap buffDataMap_)
        {
            if (buffDataMap_ == null)
            {
                return;
            }
            if (buffLevel_ == 0)
            {
                for (int i = 0; i < _GuildVisitData.arrBuffData.Length; i++)
                {
                    ClearGuildBuffStat(i);
                }
            }
            else
            {
                GuildInfo_BuffInfoData guildInfo_BuffInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_BuffInfoData(buffLevel_);
                if (guildInfo_BuffInfoData != null)
                {
                    for (int j = 0; j < _GuildVisitData.arrBuffData.Length; j++)
                    {
                        if (buffDataMap_.DataMap.ContainsKey(j.ToString()))
                        {
                            GuildBuffData guildBuffData = buffDataMap_.DataMap[j.ToString()];
                            if (guildBuffData != null)
                            {
                                _GuildVisitData.arrBuffData[j].txtBuffValue.text = "+" + guildBuffData.BuffValue.ToString() + "%";
                                // The end time is the start plus the level's duration in minutes.
                                // For a start at 10:00, a duration of 180 and the current time
                                // 11:30, the span is 1:30 and the text is "01:30".
                                DateTime dateTime = guildBuffData.StartDateTime.AddMinutes(guildInfo_BuffInfoData.DurationTime);
                                TimeSpan timeSpan = dateTime - DateTime.Now;
                                StringBuilder stringBuilder = new StringBuilder();
                                // Only the hours and minutes components are shown. The days
                                // component is dropped, so a span of 25 hours shows as "01:00".
                                stringBuilder.Append(timeSpan.Hours.ToString("00"));
                                stringBuilder.Append(":");
                                stringBuilder.Append(timeSpan.Minutes.ToString("00"));
                                _GuildVisitData.arrBuffData[j].txtBuffTime.text = stringBuilder.ToString();
                                stringBuilder = new StringBuilder();
                                stringBuilder.Append("(");
                                stringBuilder.Append(guildInfo_BuffInfoData.BuffStatValue[j].MinValue);
                                stringBuilder.Append("% ~ ");
                                stringBuilder.Append(guildInfo_BuffInfoData.BuffStatValue[j].MaxValue);
                                stringBuilder.Append("%)");
                                _GuildVisitData.arrBuffData[j].txtBuffRendomValue.text = stringBuilder.ToString();
                                _GuildVisitData.arrBuffData[j].txtBuffDecision.text = guildBuffData.BuffValue.ToString();
                                // Resets the row once every component is at or below zero. A buff
                                // with 0h 0m 30s left is still shown, and one that expired 30
                                // seconds ago is reset.
                                if (timeSpan.Hours <= 0 && timeSpan.Minutes <= 0 && timeSpan.Seconds <= 0)
                                {
                                    ClearGuildBuffStat(j);
                                }
                            }
                        }
                        else
                        {
                            ClearGuildBuffStat(j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the zero texts used for a missing, expired or level-0 buff.
        /// </summary>
        private void ClearGuildBuffStat(int idx_)
        {
            _GuildVisitData.arrBuffData[idx_].txtBuffValue.text = "+0%";
            _GuildVisitData.arrBuffData[idx_].txtBuffTime.text = "00:00";
            _GuildVisitData.arrBuffData[idx_].txtBuffRendomValue.text = "(0% ~ 0%)";
            _GuildVisitData.arrBuffData[idx_].txtBuffDecision.text = "0";
        }

        /// <summary>
        /// Rebinds the member scroll to DataManager's visit member list. If a map is given,
        /// DataManager rebuilds that list first. A null map rebinds the list as it is, which is
        /// what the sort buttons need. If the entry prefab is not loaded yet, the binding is done
        /// by LoadEntryGuildMember once loading completes.
        /// </summary>
        private void SetGuildVisitMemberData(GuildMemberDataMap GuildMemberDataMap_ = null)
        {
            if (GuildMemberDataMap_ != null)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.MakeGuildVisitMemberData(GuildMemberDataMap_);
            }
            int count = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_VISIT_MEMBER_DATA.Count;
            UIEntry_GuildMember entry = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildMember>();
            if (null == entry)
            {
                StartCoroutine(LoadEntryGuildMember());
            }
            else
            {
                // The scroll calls this delegate for each visible row with a list index. The row
                // reads the list when it is drawn, so it shows the current sort order.
                _GuildVisitData.ReuseScroll.SetUp(entry.GameObject, count, delegate(RectTransform rect_, int index_)
                {
                    cGuildMemberData cGuildMemberData = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_VISIT_MEMBER_DATA[index_];
                    rect_.GetComponent<UIEntry_GuildMember>().SetUp(index_, cGuildMemberData);
                });
                _GuildVisitData.txtCurCount.text = count.ToString();
                // The maximum count comes from the guild info table, not from the visited guild's
                // packet.
                _GuildVisitData.txtMaxCount.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_InfoData().MaxCount.ToString();
            }
        }

        /// <summary>
        /// Waits for the member entry prefab to finish loading, then binds the scroll the same way
        /// SetGuildVisitMemberData does. The list count is read after the wait, so it reflects any
        /// changes made during loading.
        /// </summary>
        private IEnumerator LoadEntryGuildMember()
        {
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildMember>());
            int Count = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_VISIT_MEMBER_DATA.Count;
            UIEntry_GuildMember entry = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildMember>();
            _GuildVisitData.ReuseScroll.SetUp(entry.GameObject, Count, delegate(RectTransform rect_, int index_)
            {
                cGuildMemberData cGuildMemberData = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_VISIT_MEMBER_DATA[index_];
                rect_.GetComponent<UIEntry_GuildMember>().SetUp(index_, cGuildMemberData);
            });
            _GuildVisitData.txtCurCount.text = Count.ToString();
            _GuildVisitData.txtMaxCount.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_InfoData().MaxCount.ToString();
        }

        /// <summary>
        /// The info tab shows both the info and member panels together and hides the skill panel.
        /// The skill tab shows only the skill panel. Max changes nothing.
        /// </summary>
        private void ShowPanelGuildVisit(eGuildVisitTab type_)
        {
            if (type_ == eGuildVisitTab.GuildInfo)
            {
                _GuildVisitData.tmInfo.gameObject.Show();
                _GuildVisitData.tmMember.gameObject.Show();
                _GuildVisitSkillData.tmSkill.gameObject.Hide();
            }
            else if (type_ == eGuildVisitTab.GuildSkill)
            {
                _GuildVisitData.tmInfo.gameObject.Hide();
                _GuildVisitData.tmMember.gameObject.Hide();
                _GuildVisitSkillData.tmSkill.gameObject.Show();
            }
        }

        /// <summary>
        /// Shows only the sub-panel whose index equals the selected type.
        /// </summary>
        private void ShowPanelGuildVisitInfo(eGuildVisitInfo type_)
        {
            for (int i = 0; i < _GuildVisitData.arrTmInfoPanel.Length; i++)
            {
                bool isVisible = i == (int)type_;
                _GuildVisitData.arrTmInfoPanel[i].gameObject.SetActive(isVisible);
            }
        }

        /// <summary>
        /// Runs the client-side checks before a join request, showing a popup for each failure. The
        /// rejoin cooldown must be over: a dropout at 09:00 with a Rejoin_Time of 24 blocks joining
        /// until 09:00 the next day. This guild must not already have a pending request, and the
        /// pending count must be below the account's limit. The last check fails without a popup
        /// when no list data was stored.
        /// </summary>
        private bool GuildJoinCheck()
        {
            DateTime date = MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_DROPOUT_TIME;
            date = date.AddHours(MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_InfoData().Rejoin_Time);
            if (date > DateTime.Now)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildJoinResult(), PKTGuildJoinResult.eResultCode.GUILD_UNDER_DROP_OUT_DATETIME, null, null);
                return false;
            }
            for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_REQUEST_DATA.Count; i++)
            {
                cGuildRequestData cGuildRequestData = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_REQUEST_DATA[i];
                if (cGuildRequestData.GUILD_SN == _GuildVisitSN)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20572));
                    return false;
                }
            }
            int count = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_REQUEST_DATA.Count;
            int limitGuildJoinCount = MonoSingleton<DataManager, DontDestroyable>.inst.LimitGuildJoinCount;
            if (count >= limitGuildJoinCount)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildJoinResult(), PKTGuildJoinResult.eResultCode.GUILD_REQUEST_JOIN_MAX_COUNT, null, null);
                return false;
            }
            if (_GuildVisitListData == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the same checks as GuildJoinCheck except the pending-request limit.
        /// </summary>
        private bool GuildFreeJoinCheck()
        {
            DateTime date = MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_DROPOUT_TIME;
            date = date.AddHours(MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_InfoData().Rejoin_Time);
            if (date > DateTime.Now)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new PKTGuildFreeJoinResult(), PKTGuildFreeJoinResult.eResultCode.GUILD_UNDER_DROP_OUT_DATETIME, null, null);
                return false;
            }
            for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_REQUEST_DATA.Count; i++)
            {
                cGuildRequestData cGuildRequestData = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_REQUEST_DATA[i];
                if (cGuildRequestData.GUILD_SN == _GuildVisitSN)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20572));
                    return false;
                }
            }
            if (_GuildVisitListData == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cancel needs only the stored request data, because its serial is what
        /// SendPkt_GuildJoinCancel sends.
        /// </summary>
        private bool GuildJoinCancelCheck()
        {
            if (_GuildVisitRequestData == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ignores toggle-off events and reselecting the current tab. The info tab switches panels
        /// at once. The skill tab switches at once only if its data is loaded. Otherwise it
        /// requests the data and leaves the panel change to the reply.
        /// </summary>
        private void OnValueChanged_TglGuildVisitTab(bool isCheck_, eGuildVisitTab type_)
        {
            if (isCheck_ && type_ != eGuildVisitTab.Max && _curGuildVisitTabType != type_)
            {
                _curGuildVisitTabType = type_;
                if (_curGuildVisitTabType == eGuildVisitTab.GuildInfo)
                {
                    ShowPanelGuildVisit(_curGuildVisitTabType);
                }
                else if (_curGuildVisitTabType == eGuildVisitTab.GuildSkill)
                {
                    if (!_isGuildSkillDataLoad)
                    {
                        SendPkt_GuildVisitSkillDataLoad();
                    }
                    else
                    {
                        ShowPanelGuildVisit(_curGuildVisitTabType);
                    }
                }
            }
        }

        /// <summary>
        /// Switching sub-tabs also scrolls the introduction text back to the top.
        /// </summary>
        private void OnValueChanged_TglGuildVisitInfoTab(bool isCheck_, eGuildVisitInfo type_)
        {
            if (isCheck_ && type_ != eGuildVisitInfo.Max && _curGuildvisitInfoTabType != type_)
            {
                _curGuildvisitInfoTabType = type_;
                _GuildVisitData.sbInfoTabPanel.value = Const.TOPMOST_SCROLL_BAR_VALUE;
                ShowPanelGuildVisitInfo(_curGuildvisitInfoTabType);
            }
        }

        /// <summary>
        /// Each button passes its own state, and a packet is sent only when the matching check
        /// passes.
        /// </summary>
        private void OnClick_BtnRequest(eGuildRequestBtnState type_)
        {
            switch (type_)
            {
                case eGuildRequestBtnState.Cancel:
                    if (GuildJoinCancelCheck())
                    {
                        SendPkt_GuildJoinCancel();
                    }
                    break;
                case eGuildRequestBtnState.Join:
                    if (GuildJoinCheck())
                    {
                        SendPkt_GuildJoin();
                    }
                    break;
                case eGuildRequestBtnState.FreeJoin:
                    if (GuildFreeJoinCheck())
                    {
                        SendPkt_GuildFreeJoin();
                    }
                    break;
            }
        }

        /// <summary>
        /// Each click alternates the direction: the first sorts by level descending, the next
        /// ascending, and so on. The list is sorted in place and then rebound, and the arrow
        /// image's rotation shows the new direction.
        /// </summary>
        private void OnClick_BtnVisitSortLevel()
        {
            if (!_GuildVisitData.IsSortDesc_Level)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_VISIT_MEMBER_DATA.Sort(MonoSingleton<DataManager, DontDestroyable>.inst.SortDesc_GuildMemberLevel);
                SetGuildVisitMemberData();
                _GuildVisitData.imgSortName.transform.localRotation = new Quaternion(180f, 0f, 0f, 0f);
                _GuildVisitData.IsSortDesc_Level = true;
            }
            else
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_VISIT_MEMBER_DATA.Sort(MonoSingleton<DataManager, DontDestroyable>.inst.SortAsc_GuildMemberLevel);
                SetGuildVisitMemberData();
                _GuildVisitData.imgSortName.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
                _GuildVisitData.IsSortDesc_Level = false;
            }
        }

        /// <summary>
        /// Works like the level sort but uses the connect comparers, with its own direction flag.
        /// </summary>
        private void OnClick_BtnVisitSortConnect()
        {
            if (!_GuildVisitData.IsSortDesc_Connect)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_VISIT_MEMBER_DATA.Sort(MonoSingleton<DataManager, DontDestroyable>.inst.SortDesc_GuildMemberConnect);
                SetGuildVisitMemberData();
                _GuildVisitData.imgSortConnect.transform.localRotation = new Quaternion(180f, 0f, 0f, 0f);
                _GuildVisitData.IsSortDesc_Connect = true;
            }
            else
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_VISIT_MEMBER_DATA.Sort(MonoSingleton<DataManager, DontDestroyable>.inst.SortAsc_GuildMemberConnect);
                SetGuildVisitMemberData();
                _GuildVisitData.imgSortConnect.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
                _GuildVisitData.IsSortDesc_Connect = false;
            }
        }

        /// <summary>
        /// Requests the visited guild's skill slots, identified by the stored guild serial.
        /// </summary>
        private void SendPkt_GuildVisitSkillDataLoad()
        {
            PKTGuildVisitGuildSkillDataLoad pKTGuildVisitGuildSkillDataLoad = new PKTGuildVisitGuildSkillDataLoad();
            pKTGuildVisitGuildSkillDataLoad.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pKTGuildVisitGuildSkillDataLoad.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pKTGuildVisitGuildSkillDataLoad.Guild_SN = _GuildVisitSN;
            pKTGuildVisitGuildSkillDataLoad.LastIndex = 0;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTGuildVisitGuildSkillDataLoad, RecvPkt_GuildVisitSkillDataLoad);
        }

        /// <summary>
        /// Ignores a reply of any other packet type. On success, it clears the old summaries,
        /// rebuilds the skill tab, shows it and marks it loaded. On
        /// CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA it backs out of the panel before showing the
        /// error. Other codes only show a popup.
        /// </summary>
        private void RecvPkt_GuildVisitSkillDataLoad(IPacket pkt_)
        {
            PKTGuildVisitGuildSkillDataLoadResult pKTGuildVisitGuildSkillDataLoadResult = pkt_ as PKTGuildVisitGuildSkillDataLoadResult;
            if (pKTGuildVisitGuildSkillDataLoadResult == null)
            {
                return;
            }
            switch (pKTGuildVisitGuildSkillDataLoadResult.ResultCode)
            {
                case PKTGuildVisitGuildSkillDataLoadResult.eResultCode.SUCCEED:
                    Clear_Skill();
                    SetUp_Skill(pKTGuildVisitGuildSkillDataLoadResult.GuildSkillSlotData);
                    ShowPanelGuildVisit(_curGuildVisitTabType);
                    _isGuildSkillDataLoad = true;
                    break;
                case PKTGuildVisitGuildSkillDataLoadResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pKTGuildVisitGuildSkillDataLoadResult, pKTGuildVisitGuildSkillDataLoadResult.ResultCode, null, null);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pKTGuildVisitGuildSkillDataLoadResult, pKTGuildVisitGuildSkillDataLoadResult.ResultCode, null, null);
                    break;
            }
        }

        /// <summary>
        /// Sends the serial from the stored request data, not _GuildVisitSN.
        /// </summary>
        private void SendPkt_GuildJoinCancel()
        {
            PKTGuildJoinCancel pKTGuildJoinCancel = new PKTGuildJoinCancel();
            pKTGuildJoinCancel.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pKTGuildJoinCancel.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pKTGuildJoinCancel.GulildSN = _GuildVisitRequestData.GUILD_SN;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTGuildJoinCancel, RecvPkt_GuildJoinCancel);
        }

        /// <summary>
        /// Success and the three not-found codes are handled the same way: the request is removed
        /// from GuildMain's request list and Cancel is hidden. ALREADY_GUILD_JOIN sets the load
        /// flag first so the reload does not add a second popup after this one.
        /// </summary>
        private void RecvPkt_GuildJoinCancel(IPacket pkt_)
        {
            PKTGuildJoinCancelResult pKTGuildJoinCancelResult = (PKTGuildJoinCancelResult)pkt_;
            switch (pKTGuildJoinCancelResult.ResultCode)
            {
                case PKTGuildJoinCancelResult.eResultCode.SUCCEED:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildRequestDelete(eGuildRequest.Request, _GuildVisitRequestData);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildJoinCancelResult, pKTGuildJoinCancelResult.ResultCode, null, null);
                    _GuildVisitData.arrBtnRequest[2].gameObject.Hide();
                    break;
                case PKTGuildJoinCancelResult.eResultCode.CANNOT_FIND_GUILD_DATA_INFO:
                case PKTGuildJoinCancelResult.eResultCode.CANNOT_DELETE_GUILD_JOIN:
                case PKTGuildJoinCancelResult.eResultCode.CANNOT_DELETE_GUILD_REQUEST:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildRequestDelete(eGuildRequest.Request, _GuildVisitRequestData);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildJoinCancelResult, pKTGuildJoinCancelResult.ResultCode, null, null);
                    _GuildVisitData.arrBtnRequest[2].gameObject.Hide();
                    break;
                case PKTGuildJoinCancelResult.eResultCode.ALREADY_GUILD_JOIN:
                    _isGuildDataLoad = true;
                    SendPkt_GuildDataLoad();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildJoinCancelResult, pKTGuildJoinCancelResult.ResultCode, null, null);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildJoinCancelResult, pKTGuildJoinCancelResult.ResultCode, null, null);
                    break;
            }
        }

        /// <summary>
        /// Copies the stored recommended-list entry into the join packet, so _GuildVisitListData
        /// must be set. GuildJoinCheck makes sure of that.
        /// </summary>
        private void SendPkt_GuildJoin()
        {
            PKTGuildJoin pKTGuildJoin = new PKTGuildJoin();
            pKTGuildJoin.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pKTGuildJoin.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            GuildListData guildListData = new GuildListData();
            guildListData.Guild_SN = _GuildVisitListData.GUILD_SN;
            guildListData.GuildName = _GuildVisitListData.GUILD_NAME;
            guildListData.Emblem = _GuildVisitListData.EMBLEM;
            guildListData.FreeJoin = _GuildVisitListData.FREE_JOIN;
            guildListData.GuildMasterName = _GuildVisitListData.GUILD_MASTER_NAME;
            guildListData.Level = _GuildVisitListData.GUILD_LEVEL;
            pKTGuildJoin.GuildListData = guildListData;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTGuildJoin, RecvPkt_GuildJoin);
        }

        /// <summary>
        /// On success, it applies the returned guild serial to the account, adds a pending request
        /// to GuildMain and removes this guild from the list the visit came from. Then it hides
        /// Join. OHTER_GUILD_MEMBER reloads guild data with the flag set, so only this reply's
        /// popup is shown.
        /// </summary>
        private void RecvPkt_GuildJoin(IPacket pkt_)
        {
            PKTGuildJoinResult pKTGuildJoinResult = (PKTGuildJoinResult)pkt_;
            switch (pKTGuildJoinResult.ResultCode)
            {
                case PKTGuildJoinResult.eResultCode.SUCCEED:
                    MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(pKTGuildJoinResult.Guild_SN);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildRequestAdd(eGuildRequest.Request, _GuildVisitListData.GUILD_SN, pKTGuildJoinResult.GuildRequestData);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildRequestDelete(_GuildVisitRequestType, null, _GuildVisitListData);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildJoinResult, pKTGuildJoinResult.ResultCode, null, null);
                    _GuildVisitData.arrBtnRequest[0].gameObject.Hide();
                    break;
                case PKTGuildJoinResult.eResultCode.OHTER_GUILD_MEMBER:
                    _isGuildDataLoad = true;
                    SendPkt_GuildDataLoad();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildJoinResult, pKTGuildJoinResult.ResultCode, null, null);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildJoinResult, pKTGuildJoinResult.ResultCode, null, null);
                    break;
            }
        }

        /// <summary>
        /// Free join identifies the guild by the visit serial, unlike Join, which sends the stored
        /// list entry.
        /// </summary>
        private void SendPkt_GuildFreeJoin()
        {
            PKTGuildFreeJoin pKTGuildFreeJoin = new PKTGuildFreeJoin();
            pKTGuildFreeJoin.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pKTGuildFreeJoin.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pKTGuildFreeJoin.GuildSN = _GuildVisitSN;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTGuildFreeJoin, RecvPkt_GuildFreeJoin);
        }

        /// <summary>
        /// On success, it applies the returned account guild info and reloads guild data with the
        /// flag left false. The reload then ends with its own message popup.
        /// </summary>
        private void RecvPkt_GuildFreeJoin(IPacket pkt_)
        {
            PKTGuildFreeJoinResult pKTGuildFreeJoinResult = (PKTGuildFreeJoinResult)pkt_;
            switch (pKTGuildFreeJoinResult.ResultCode)
            {
                case PKTGuildFreeJoinResult.eResultCode.SUCCEED:
                    MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply(pKTGuildFreeJoinResult.AccountGuildInfoData);
                    SendPkt_GuildDataLoad();
                    break;
                case PKTGuildFreeJoinResult.eResultCode.OHTER_GUILD_MEMBER:
                    _isGuildDataLoad = true;
                    SendPkt_GuildDataLoad();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildFreeJoinResult, pKTGuildFreeJoinResult.ResultCode, null, null);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildFreeJoinResult, pKTGuildFreeJoinResult.ResultCode, null, null);
                    break;
            }
        }

        /// <summary>
        /// Requests the player's own guild data. Every join, cancel and free-join path that finds
        /// the player already in a guild ends here.
        /// </summary>
        private void SendPkt_GuildDataLoad()
        {
            PKTGuildDataLoad pKTGuildDataLoad = new PKTGuildDataLoad();
            pKTGuildDataLoad.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pKTGuildDataLoad.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTGuildDataLoad, RecvPkt_GuildDataLoad);
        }

        /// <summary>
        /// On success, it updates the account's guild serial, attendance reward time and guild
        /// info. It then leaves this panel and rebuilds GuildMain from the reply. The message popup
        /// appears only when no reply handler set _isGuildDataLoad before the reload. Any other
        /// result only shows the error popup.
        /// </summary>
        private void RecvPkt_GuildDataLoad(IPacket pkt_)
        {
            PKTGuildDataLoadResult pKTGuildDataLoadResult = (PKTGuildDataLoadResult)pkt_;
            PKTGuildDataLoadResult.eResultCode resultCode = pKTGuildDataLoadResult.ResultCode;
            if (resultCode == PKTGuildDataLoadResult.eResultCode.SUCCEED)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(pKTGuildDataLoadResult.Guild_SN);
                MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildAttendanceReward(DateTime.Now);
                MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply(pKTGuildDataLoadResult.AccountGuildInfoData);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetUp(false);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildDataLoad(pKTGuildDataLoadResult, true);
                if (!_isGuildDataLoad)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20573));
                }
            }
            else
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pKTGuildDataLoadResult, pKTGuildDataLoadResult.ResultCode, null, null);
            }
        }
    }
}
