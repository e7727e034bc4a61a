/*
 * Fills one story-dungeon stage entry in a list. SetUp looks up the stage's table row and text row
 * by stage index. When both exist, it sets the lock overlay, star grade, play-count text,
 * highlight, boss illustration and titles from the account and stage records held by DataManager.
 * Awake must run first, because it caches every child widget into _UIData and wires the two
 * buttons. The highlight reads the lock overlay's active state, so SetLocked has to run before
 * SetPlayCount.
 */
using Packet.Data;
using Packet.Define;
using System;
using UnityEngine;
using UnityEngine.UI;
using static DORTATIA.DataManager;

namespace DORTATIA
{
    /// <summary>
    /// Every private setter dereferences _curStageInfoData, and SetUp only calls them after
    /// checking that it and the text row are non-null.
    /// </summary>
    public class UIEntry_StoryDungeonStage : UIControl
    {
        // VARIABLES
        //---------------------------------------------------------------------
        // private
        private sUIData _UIData;
        /// <summary>
        /// Stage table row for the entry being shown. It is null after a SetUp whose lookup failed,
        /// which is why both click handlers check it.
        /// </summary>
        private StageInfoData _curStageInfoData;
        private Txt_StageInfoData _curTxtStageInfoData;
        /// <summary>
        /// Play-count cap remembered from the last SetPlayCount, so ClearPlayCount can redraw the
        /// text without another table lookup. It is 0 until SetPlayCount has run.
        /// </summary>
        private int _MaxPlayCount;

        //---------------------------------------------------------------------

        // MONOBEHAVIOUR METHODS
        //---------------------------------------------------------------------
        protected override void Awake()
        {
            base.Awake();
            // There are three star images, Image_Star0 to Image_Star2. SetStageGrade writes
            // indices 0 to 2, so this size must match.
            _UIData.arrImgGrade = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                _UIData.arrImgGrade[i] = Find<Image>($"Panel_Star/Image_Star{i}");
            }

            _UIData.tmLocked = Find("Image_Locked");
            _UIData.tmHighlight = Find("Button_StageInfo/Mask_Light");
            _UIData.imgBoss = Find<Image>("Image_StoryDungeonIllust");
            _UIData.txtStageTitle = Find<Text>("Text_StageTitle");
            _UIData.txtSubTitle = Find<Text>("Text_StageSubTitle");
            _UIData.txtPlayCount = Find<Text>("Text_PlayCountValue");
            _UIData.txtPlayCountName = Find<Text>("Text_PlayCount");
            // The label gets its text here. SetCompleteCount may swap it for a different message,
            // and ClearPlayCount puts this one back.
            _UIData.txtPlayCountName.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12162) + " : ";

            // Button_StageInfo opens the skill-use ranking panel, and Button_PopupInfo starts the
            // stage.
            Find<Button>("Button_StageInfo").AddEvent(OnClick_BtnStageSkillRank);
            Find<Button>("Button_PopupInfo").AddEvent(OnClick_BtnStageStart);
        }
        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }
        //---------------------------------------------------------------------

        // PUBLIC METHODS - OVERRIDE
        //---------------------------------------------------------------------
        public void SetUp(int ZoneIndex_, int StageIndex_)
        {
            // Both rows are fetched by stage index. If either is missing, no setter runs and the
            // widgets keep what the previous SetUp drew.
            _curStageInfoData = MonoSingleton<TableManager>.inst.GetStageInfoData(StageIndex_);
            _curTxtStageInfoData = MonoSingleton<TableManager>.inst.GetTxt_StageInfoData(StageIndex_);

            if (_curStageInfoData != null && _curTxtStageInfoData != null)
            {
                // Order matters here: SetPlayCount ends in SetHighlight, which reads the lock
                // overlay state set by this call.
                SetLocked();
                SetStageGrade();
                SetPlayCount();
                SetBossIcon();
                SetTitle();
            }
        }
        public void ClearPlayCount()
        {
            // Only the text is reset. For example, with _MaxPlayCount 5 it shows "00/05" and
            // restores the play-count label; the stored constraint records are not touched.
            _UIData.txtPlayCount.text = "00/" + _MaxPlayCount.ToString("00");
            _UIData.txtPlayCountName.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12162) + " : ";
        }
        //---------------------------------------------------------------------
        // PRIVATE METHODS
        //---------------------------------------------------------------------
        private void SetLocked()
        {
            // The clear-open record is read from the first character in the account list. If the
            // map is null or has no story-dungeon key, the lock overlay keeps its previous state.
            StageClearOpenDataMap Data = MonoSingleton<DataManager>.inst.AccountData.CharacterDataList[0].StageClearOpenDataMap;

            if (Data == null)
                return;

            // Map keys are the stage type's integer value written as a decimal string.
            string key = Convert.ToString((int)eStageType.StoryDungeon);
            if (Data.DataMap.ContainsKey(key))
            {
                StageClearOpenData stageClearOpenData = Data.DataMap[key];

                if (stageClearOpenData != null)
                {
                    StageInfoData tmpStageInfoData = MonoSingleton<TableManager>.inst.GetStageInfoData(stageClearOpenData.ClearOpenStageIndex);
                    // If the furthest-open index has no stage row, the entry is locked outright.
                    if (tmpStageInfoData == null)
                    {
                        _UIData.tmLocked.gameObject.SetActive(true);
                        return;
                    }

                    // Both difficulties pass through the same UIManager conversion so they can be
                    // compared by order.
                    STAGE_DIFFICULTY _Open_Difficulty = MonoSingleton<UIManager>.inst.GetStageDifficulty(tmpStageInfoData.Stage_Difficult);
                    STAGE_DIFFICULTY _You_Wanna_Start_Difficulty_ = MonoSingleton<UIManager>.inst.GetStageDifficulty(_curStageInfoData.Stage_Difficult);

                    // Difficulty decides first only when both the shown stage and the open record
                    // are in zones below 7. Otherwise only the stage indices are compared.
                    if (_curStageInfoData.Zone_Index < 7 && stageClearOpenData.ClearOpenZoneIndex < 7)
                    {
                        // Example: if the open stage has a higher difficulty, the entry unlocks
                        // whatever the indices. At equal difficulty, an open index of 1005 against
                        // this stage's 1003 unlocks it, while an open index of 1002 locks it.
                        if (_Open_Difficulty > _You_Wanna_Start_Difficulty_)
                        {
                            _UIData.tmLocked.gameObject.SetActive(false);
                        }
                        else if (_Open_Difficulty == _You_Wanna_Start_Difficulty_)
                        {
                            if (stageClearOpenData.ClearOpenStageIndex >= _curStageInfoData.Stage_Index)
                            {
                                _UIData.tmLocked.gameObject.SetActive(false);
                            }
                            else
                            {
                                _UIData.tmLocked.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            _UIData.tmLocked.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // In this branch, an entry is open when its stage index is at or below the
                        // furthest open stage index.
                        if (stageClearOpenData.ClearOpenStageIndex >= _curStageInfoData.Stage_Index)
                        {
                            _UIData.tmLocked.gameObject.SetActive(false);
                        }
                        else
                        {
                            _UIData.tmLocked.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
        private void SetStageGrade()
        {
            // With no stage record map, the star colours are left as they were.
            StageDataMap stageDataMap = MonoSingleton<DataManager>.inst.StageData;
            if (stageDataMap == null)
            {
                return;
            }

            // Stage records are keyed by the stage index as a decimal string. A stage with no
            // record falls to the all-dim branch.
            string key = _curStageInfoData.Stage_Index.ToString();
            if (stageDataMap.DataMap.ContainsKey(key))
            {
                StageData stageData = stageDataMap.DataMap[key];
                // Good lights all three stars, Normal lights two and Bad lights one. A stage with
                // no record dims all three (black, alpha 90).
                if (stageData.StageClearTimeGrade == Packet.Define.eStageClearTimeGrade.Good)
                {
                    _UIData.arrImgGrade[0].color = new Color32(255, 255, 255, 255);
                    _UIData.arrImgGrade[1].color = new Color32(255, 255, 255, 255);
                    _UIData.arrImgGrade[2].color = new Color32(255, 255, 255, 255);

                }
                else if (stageData.StageClearTimeGrade == Packet.Define.eStageClearTimeGrade.Normal)
                {
                    _UIData.arrImgGrade[0].color = new Color32(255, 255, 255, 255);
                    _UIData.arrImgGrade[1].color = new Color32(255, 255, 255, 255);
                    _UIData.arrImgGrade[2].color = new Color32(0, 0, 0, 90);
                }
                else if (stageData.StageClearTimeGrade == Packet.Define.eStageClearTimeGrade.Bad)
                {
                    _UIData.arrImgGrade[0].color = new Color32(255, 255, 255, 255);
                    _UIData.arrImgGrade[1].color = new Color32(0, 0, 0, 90);
                    _UIData.arrImgGrade[2].color = new Color32(0, 0, 0, 90);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    _UIData.arrImgGrade[i].color = new Color32(0, 0, 0, 90);
                }
            }
        }
        private void SetPlayCount()
        {
            // With no constraint map, the count text, highlight and replay view are not updated at
            // all.
            StageConstraintDataMap dataMap = MonoSingleton<DataManager>.inst.StageConstraintData;
            if (dataMap == null)
            {
                return;
            }

            int curCount = 0;
            StageConstraintData stageConstraintData = null;
            // The record is keyed by the Play_CountGroup number as a string. Its group id is
            // checked again before it is used.
            if (dataMap.DataMap.ContainsKey(_curStageInfoData.Play_CountGroup.ToString()))
            {
                stageConstraintData = dataMap.DataMap[_curStageInfoData.Play_CountGroup.ToString()];

                if (stageConstraintData.PlayCountGroupId == _curStageInfoData.Play_CountGroup)
                {
                    // The stored count is capped at the table's Play_Count, and the cap is written
                    // back into the shared record, so later readers see the capped value. Example:
                    // stored 7 with Play_Count 5 becomes 5 and shows "05/05".
                    if (stageConstraintData.PlayCount > _curStageInfoData.Play_Count)
                        stageConstraintData.PlayCount = _curStageInfoData.Play_Count;

                    curCount = stageConstraintData.PlayCount;
                }
            }
            // The "00" format pads to two digits, so 3 of 10 gives "03/10"; values of 100 or more
            // print in full. A missing record shows 0 over the cap.
            _UIData.txtPlayCount.text = curCount.ToString("00") + "/" + _curStageInfoData.Play_Count.ToString("00");

            _MaxPlayCount = _curStageInfoData.Play_Count;
            SetHighlight(curCount);
            // This runs last so that, once the cap is reached, it can overwrite the text and label
            // just written.
            SetCompleteCount(stageConstraintData);
        }
        private void SetHighlight(int CurCount_)
        {
            // The highlight is the inverse of the lock overlay: it is hidden on locked entries and
            // shown otherwise.
            if (_UIData.tmLocked.gameObject.activeSelf)
            {
                _UIData.tmHighlight.gameObject.Hide();
            }
            else
            {
                _UIData.tmHighlight.gameObject.Show();
            }
        }
        private void SetCompleteCount(StageConstraintData stageConstraintData_)
        {
            // A null record means the stage's group had no constraint entry, so the normal count
            // stays on screen.
            if (stageConstraintData_ == null)
                return;

            // Stages whose replay price and replay count are both 0 keep the normal count even
            // after their plays are used up.
            if (_curStageInfoData.RePlay_Price == 0 && _curStageInfoData.RePlay_Count == 0)
                return;

            // Once the normal plays are used up, the entry switches to the replay view: label
            // message 12163 and CashReplayCount over RePlay_Count. For example, 1 of 3 shows
            // "01/03".
            if (stageConstraintData_.PlayCount >= _curStageInfoData.Play_Count)
            {
                _UIData.txtPlayCountName.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12163) + " : ";
                string CompleteCount = stageConstraintData_.CashReplayCount.ToString("00");
                string TotalComplete = _curStageInfoData.RePlay_Count.ToString("00");
                _UIData.txtPlayCount.text = CompleteCount + "/" + TotalComplete;
            }
        }
        private void SetBossIcon()
        {
            _UIData.imgBoss.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_StoryDungeonBoss(_curStageInfoData);
        }
        private void SetTitle()
        {
            _UIData.txtStageTitle.text = _curTxtStageInfoData.Stage_Name;
            _UIData.txtSubTitle.text = _curTxtStageInfoData.Stage_SubName;

        }
        //---------------------------------------------------------------------
        private void OnClick_BtnStageSkillRank()
        {
            if (_curStageInfoData == null)
                return;

            // No ranking packet is requested here. The second argument, which the ordeal tower
            // panel fills with a received ranking result, is left null.
            MonoSingleton<UIManager>.inst.OpenPanelEx(eUIPanelType.StageSkillRank, new object[] { _curStageInfoData.Stage_Index, null });
        }
        private void OnClick_BtnStageStart()
        {
            // SkillStorage is loaded first, and ItemStorage is started only from its callback. The
            // stage-start panel opens from the ItemStorage callback, and _curStageInfoData is
            // checked when that callback runs, not at click time.
            MonoSingleton<DataManager>.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage,
                new MovePanel(() =>
                    {
                        MonoSingleton<DataManager>.inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage,
                        new MovePanel(() =>
                            {
                                if (_curStageInfoData != null)
                                {
                                    MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.StageStart, new object[] { _curStageInfoData });
                                }
                            }
                        ));
                    }
                )
            );
        }
        //---------------------------------------------------------------------
        // STRUCT
        //---------------------------------------------------------------------
        private struct sUIData
        {
            /// <summary>
            /// These references are filled once in Awake from fixed child paths, and the setters
            /// assume each one was found.
            /// </summary>
            public Transform tmLocked;
            public Transform tmHighlight;
            public Image[] arrImgGrade;
            public Image imgBoss;
            public Text txtStageTitle;
            public Text txtSubTitle;
            public Text txtPlayCount;
            public Text txtPlayCountName;
        }
        //---------------------------------------------------------------------
    }
}
