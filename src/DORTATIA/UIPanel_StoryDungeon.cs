/*
 * Lists the story dungeon stages for the chosen difficulty. Awake binds the difficulty toggles.
 * Load waits for the entry asset to load, then SetUp picks the starting difficulty, turns on its
 * toggle and builds the list. Changing difficulty rebuilds the list through InitStoryDungeon,
 * which reuses the entries it created before. update clears the play counts on every entry when
 * UIManager raises its constraint flag.
 */
namespace DORTATIA
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine.UI;
    using Packet.Define;

    public class UIPanel_StoryDungeon : UIPanel
    {
        #region private variable
        private Transform _tmContent = null;
        private List<UIEntry_StoryDungeonStage> _listEntryStoryDungeon = new List<UIEntry_StoryDungeonStage>();
        /// <summary>
        /// Indexed by the integer value of STAGE_DIFFICULTY. Only the slots for Easy, Normal, Hard
        /// and VeryHard get a toggle; the others stay null.
        /// </summary>
        private Toggle[] _arrTglDifficulty = new Toggle[5];
        private STAGE_DIFFICULTY _curStageDifficulty = STAGE_DIFFICULTY.Easy;
        #endregion

        #region MonoBehavior
        protected override void Awake()
        {
            base.Awake();

            _tmContent = Find("Panel_StoryDungeonList/Mask_StoryDungeonList/Scroll_StoryDungeonList");
            _tmContent.DestroyChildren();

            for (int i = 0; i < _arrTglDifficulty.Length; i++)
            {
                // Declared inside the loop, so each toggle's handler captures its own difficulty
                // and not the last one.
                STAGE_DIFFICULTY type = (STAGE_DIFFICULTY)i;
                string toggleName = string.Empty;
                if (type == STAGE_DIFFICULTY.Easy)
                {
                    toggleName = "Toggle_Easy";
                }
                else if (type == STAGE_DIFFICULTY.Normal)
                {
                    toggleName = "Toggle_Normal";
                }
                else if (type == STAGE_DIFFICULTY.Hard)
                {
                    toggleName = "Toggle_Hard";
                }
                else if (type == STAGE_DIFFICULTY.VeryHard)
                {
                    // VeryHard is bound to the object named Toggle_Hell.
                    toggleName = "Toggle_Hell";
                }
                else
                {
                    continue;
                }

                _arrTglDifficulty[(int)type] = Find<Toggle>("ToggleGroup_StoryDungeonDifficulty/" + toggleName);
                _arrTglDifficulty[(int)type].AddEvent((bool IsSelect_) =>
                {
                    OnClick_TglDifficulty(IsSelect_, type);
                });
            }

            Find<Button>("Button_Help").AddEvent(OnClick_BtnHelpMain);
        }

        public override IEnumerator Load(params object[] args_)
        {
            // The entry asset has to be loaded before SetUp, because InitStoryDungeon creates
            // entries from it.
            yield return StartCoroutine(MonoSingleton<AssetManager>.inst.LoadEntryAsync<UIEntry_StoryDungeonStage>());
            SetUp();
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
            SetNewMark();
        }

        public override void Final(params object[] args_)
        {
            base.Final(args_);
        }

        public void update()
        {
            if (MonoSingleton<UIManager>.inst.IsStoryDungeonConstraint)
            {
                // The flag is reset before the clearing, so each time it is raised the play counts
                // are cleared once.
                MonoSingleton<UIManager>.inst.IsStoryDungeonConstraint = false;

                for (int i = 0; i < _listEntryStoryDungeon.Count; i++)
                {
                    _listEntryStoryDungeon[i].ClearPlayCount();
                }
            }
        }
        #endregion

        #region private method
        private void SetUp()
        {
            // If the flag is set and the current stage is a story dungeon, its difficulty is used.
            // Otherwise the saved last-played stage decides. The first time through, the flag is
            // set for later loads.
            if (MonoSingleton<DataManager>.inst.GetLastPlayStage(eLastPlayStageType.StoryDungeon))
            {
                if (MonoSingleton<DataManager>.inst.CurStageInfoData != null && MonoSingleton<DataManager>.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.StoryDungeon)
                {
                    SetStageDifficulty(false);
                }
                else
                {
                    SetStageDifficulty();
                }
            }
            else
            {
                SetStageDifficulty();
                MonoSingleton<DataManager>.inst.SetLastPlayStage(eLastPlayStageType.StoryDungeon, true);
            }

            SetTglBtn();
            InitStoryDungeon();
        }

        private void SetStageDifficulty(bool IsLogin_ = true)
        {
            if (IsLogin_)
            {
                // When no valid last-played stage is found, the difficulty keeps its current
                // value, Easy by default.
                int stageIndex = MonoSingleton<DataManager>.inst.CurCharacterData.LastPlayStageIndex[1];
                if (stageIndex != Const.INVALIDE_INDEX)
                {
                    StageInfoData stageInfoData = MonoSingleton<TableManager>.inst.GetStageInfoData(stageIndex);
                    if (stageInfoData != null)
                    {
                        _curStageDifficulty = stageInfoData.Stage_Difficult;
                    }
                }
            }
            else
            {
                _curStageDifficulty = MonoSingleton<DataManager>.inst.CurStageInfoData.Stage_Difficult;
            }
        }

        /// <summary>
        /// VeryHard and Hell are skipped, so when the current difficulty is one of them, no toggle
        /// is turned on here. If a toggle's handler runs, it returns at once because the difficulty
        /// already matches.
        /// </summary>
        private void SetTglBtn()
        {
            for (int i = 0; i < _arrTglDifficulty.Length; i++)
            {
                STAGE_DIFFICULTY type = (STAGE_DIFFICULTY)i;
                if (type == STAGE_DIFFICULTY.VeryHard ||
                    type == STAGE_DIFFICULTY.Hell)
                {
                    continue;
                }

                if (type == _curStageDifficulty)
                {
                    _arrTglDifficulty[i].isOn = true;
                }
            }
        }

        private void InitStoryDungeon()
        {
            int storyDungeonCount = MonoSingleton<TableManager>.inst.ZONE_INFO_STORYDUNGEON.GetMaxCount();
            // Zone ids run from 1 to the table count, and zone i is shown by entry i - 1.
            for (int i = 1; i <= storyDungeonCount; i++)
            {
                ZoneInfoData_StoryDungeon tableInfo = MonoSingleton<TableManager>.inst.GetZoneInfoData_StoryDungeon(i);
                if (tableInfo != null)
                {
                    int index = i - 1;
                    // Entries are created only when the list is too short and are reused on later
                    // difficulty changes. They start hidden, so one made for a missing zone id
                    // stays hidden.
                    while (index > (_listEntryStoryDungeon.Count - 1))
                    {
                        UIEntry_StoryDungeonStage entry = MonoSingleton<AssetManager>.inst.InstantEntry<UIEntry_StoryDungeonStage>();
                        entry.ResetTM(_tmContent);
                        entry.Hide();
                        _listEntryStoryDungeon.Add(entry);
                    }

                    // A stage index of 0 means the zone has no stage at this difficulty. For
                    // example, if zone 3 has 0 for Hard, entry 2 is hidden while Hard is chosen.
                    int stageIndex = tableInfo.StageIndex[(int)_curStageDifficulty];
                    if(stageIndex == 0)
                    {
                        if(_listEntryStoryDungeon[index].IsShow)
                        {
                            _listEntryStoryDungeon[index].Hide();
                        }
                        continue;
                    }
                    else
                    {
                        if(_listEntryStoryDungeon[index].IsHide)
                        {
                            _listEntryStoryDungeon[index].Show();
                        }
                    }

                    _listEntryStoryDungeon[index].SetUp(i, stageIndex);
                }
            }
        }

        private void SetNewMark()
        {
            MonoSingleton<DataManager>.inst.SetNewMark_Dungeon(eDungeonMain.StoryDungeon, false);
        }

        private void OnClick_TglDifficulty(bool IsSelect, STAGE_DIFFICULTY type_)
        {
            // Turn-off events are ignored, along with picking the difficulty already shown, so the
            // list is rebuilt only on a real change.
            if (!IsSelect)
            {
                return;
            }

            if (_curStageDifficulty == type_)
            {
                return;
            }

            _curStageDifficulty = type_;
            InitStoryDungeon();
        }
        #endregion

        #region public method
        public void OnClick_BtnHelpMain()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 5200, true);
        }
        #endregion
    }
}
