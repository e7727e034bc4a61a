/*
 * Shows a mission panel with six tabs, and each tab has its own reusable scroll list. Tabs, scroll
 * lists and badges sit in arrays indexed by the integer value of eMissionType, so each mission
 * type value must lie in 0 to 5. Show picks the current type, which a tutorial step can override.
 * It then sorts the mission data, binds every list to its data, selects the tab and updates the
 * badges. Refresh reloads the visible list and any other list flagged in DicMissionRefresh, then
 * clears those flags. A completion popup is shown on request and is hidden after one run of its
 * animation clip.
 */
namespace DORTATIA
{
    using Packet;
    using Packet.DataType;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIPanel_MissionMain : UIPanel
    {
        private sUIComplete _uiComplete;
        private eMissionType _curMissionType;
        /// <summary>
        /// The size 6 matches the loops in Awake, SetPanelShow and SetNewMark.
        /// </summary>
        private Toggle[] _arrTglTab = new Toggle[6];
        private Transform[] _arrTmBadge = new Transform[6];
        private VerticalReuseScroll[] _arrReuseScroll = new VerticalReuseScroll[6];

        protected override void Awake()
        {
            base.Awake();

            this._uiComplete.tmPanel = base.Find("UI_Popup_Mission");
            this._uiComplete.txtMsg = base.Find<Text>("UI_Popup_Mission/Panel_Popup/Text_Body");
            this._uiComplete.tmPanel.gameObject.Hide();

            for (int i = 0; i < 6; ++i)
            {
                string tabTransformPath = "ToggleGroup_Mission/Toggle_Tab_" + i;
                this._arrTglTab[i] = base.Find<Toggle>(tabTransformPath);

                // The value is copied on each pass because the for variable i is shared by all
                // passes. A lambda that captured i would see 6 for every tab.
                eMissionType idx = (eMissionType)i;
                this._arrTglTab[i].AddEvent(isCheck_ => OnValueChanged_TglTab(isCheck_, idx));

                string reuseScrollPath = "Panel_MissionList/Mask_MissionyList_" + i;
                this._arrReuseScroll[i] = base.Find<VerticalReuseScroll>(reuseScrollPath);

                // The badge is the child named "Image_New" under each tab toggle.
                this._arrTmBadge[i] = this._arrTglTab[i].transform.Find("Image_New");
            }
        }

        public override IEnumerator Load(params object[] args_)
        {
            // Loads the mission task entry asset, which SetMissionList later gets through
            // GetEntry.
            yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_MissionTask>(null));
        }

        public override void Show()
        {
            base.Show();

            this.SetSizeDeltaToOne();
            // The previous type is kept unless a tutorial move asks for a set tab. On the first
            // show the field holds enum value 0.
            this._curMissionType = this.GetMissionType();

            // Sorting comes before binding, because the row callbacks index directly into these
            // lists.
            MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionSort();
            this.SetMissionList();
            // Setting isOn fires OnValueChanged_TglTab, but _curMissionType already matches, so
            // the panels are not switched again.
            this.SetCategory();
            this.SetNewMark();
        }

        public override void Hide()
        {
            this._uiComplete.tmPanel.gameObject.Hide();

            base.Hide();
        }

        public void Refresh()
        {
            this.SetNewMark();

            // The visible list is reloaded whether or not it is flagged, as long as its type has
            // data.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.DicMissionData.ContainsKey(this._curMissionType))
            {
                int count = MonoSingleton<DataManager, DontDestroyable>.inst.DicMissionData[this._curMissionType].Count;
                this._arrReuseScroll[(int)this._curMissionType].Refresh(count);
            }
            Dictionary<eMissionType, bool>.Enumerator enumerator = MonoSingleton<DataManager, DontDestroyable>.inst.DicMissionRefresh.GetEnumerator();
            while (enumerator.MoveNext())
            {
                eMissionType idx = enumerator.Current.Key;
                bool state = enumerator.Current.Value;
                // The current type is skipped because it was just reloaded. Other types are
                // reloaded only when their flag is true.
                if ((this._curMissionType != idx) && state)
                {
                    // A flagged type must also have an entry in DicMissionData, or the indexer
                    // throws.
                    int num2 = MonoSingleton<DataManager, DontDestroyable>.inst.DicMissionData[idx].Count;
                    this._arrReuseScroll[(int)idx].Refresh(num2);
                }
            }
            // Flags are cleared only after every flagged list has been reloaded.
            MonoSingleton<DataManager, DontDestroyable>.inst.ClearMissionRefresh();
        }

        public void ShowMissionCompleteMsg(string completeMessage_)
        {
            this._uiComplete.txtMsg.text = completeMessage_;
            // Hiding before showing makes the popup go through its show again, even when it is
            // already open.
            this._uiComplete.tmPanel.gameObject.Hide();
            this._uiComplete.tmPanel.gameObject.Show();

            // Stopping by name before starting leaves only one timer running, so a second message
            // restarts the countdown.
            base.StopCoroutine("StartMissionCompleteMessage");
            base.StartCoroutine("StartMissionCompleteMessage");

            MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(0x4b9);
        }

        public void OnValueChanged_TglTab(bool isCheck_, eMissionType MissionType_)
        {
            // Only a toggle being checked counts; unchecks and re-checks of the current type are
            // ignored.
            if (isCheck_)
            {
                if (this._curMissionType != MissionType_)
                {
                    this._curMissionType = MissionType_;
                    this.SetPanelShow();
                }
            }
        }

        private eMissionType GetMissionType()
        {
            // A tutorial move to the weekly or lifetime missions forces the Weekly or Hero tab.
            // Any other move type keeps the current tab.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.IsPanelMoveState)
            {
                eTutorial_MovePanel eMovePanelType = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.TutorialInfoData.eMovePanelType;
                switch (eMovePanelType)
                {
                    case eTutorial_MovePanel.Mission_Weekly:
                        return eMissionType.Weekly;

                    case eTutorial_MovePanel.Mission_Lifetime:
                        return eMissionType.Hero;
                }
            }
            return this._curMissionType;
        }

        private void SetMissionList()
        {
            // The current list is shown and its scrolling is stopped before the lists are bound.
            this.SetPanelShow();
            Dictionary<eMissionType, List<cMissionData>>.Enumerator enumerator = MonoSingleton<DataManager, DontDestroyable>.inst.DicMissionData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                eMissionType idx = enumerator.Current.Key;
                List<cMissionData> listMissionData = enumerator.Current.Value;
                // One template entry is taken for each mission type and handed to that type's
                // scroll.
                UIEntry_MissionTask entry = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_MissionTask>();
                // listMissionData is declared inside the loop, so each closure keeps its own
                // type's list. The scroll calls it with a row index, for example idx_ 2 binds the
                // third mission.
                this._arrReuseScroll[(int)idx].SetUp(entry.GameObject, listMissionData.Count, delegate (RectTransform rect_, int idx_) {
                    cMissionData data = listMissionData[idx_];
                    rect_.GetComponent<UIEntry_MissionTask>().SetUp(data);
                });
            }
        }

        private void SetPanelShow()
        {
            for (int i = 0; i < 6; i++)
            {
                if (i == (int)this._curMissionType)
                {
                    this._arrReuseScroll[i].gameObject.Show();
                    // Clears any scrolling momentum left over from the previous time the list was
                    // shown.
                    this._arrReuseScroll[i].ClearScrollVelocity();
                }
                else
                {
                    this._arrReuseScroll[i].gameObject.Hide();
                }
            }
        }

        private void SetCategory()
        {
            // Only the matching toggle is switched on, and the loop stops there.
            for (int i = 0; i < this._arrTglTab.Length; i++)
            {
                if (i == (int)this._curMissionType)
                {
                    this._arrTglTab[i].isOn = true;
                    break;
                }
            }
        }

        private void SetNewMark()
        {
            // A type gets a badge if any completed-mission group holds a mission of that type.
            bool[] flagArray = new bool[6];
            Dictionary<int, List<cMissionData>>.Enumerator enumerator = MonoSingleton<DataManager, DontDestroyable>.inst.DicMissionCompleteData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                List<cMissionData> list = enumerator.Current.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    cMissionData data = list[i];
                    flagArray[(int)data.MissionType] = true;
                }
            }
            for (int j = 0; j < flagArray.Length; j++)
            {
                if (flagArray[j])
                {
                    this._arrTmBadge[j].gameObject.Show();
                }
                else
                {
                    this._arrTmBadge[j].gameObject.Hide();
                    // Types with no completed missions also have their new-mark cleared in
                    // DataManager. Types that do have completed missions are not set here.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Mission((eMissionType)j, false);
                }
            }
        }

        private IEnumerator StartMissionCompleteMessage()
        {
            // Waits one run of the panel's animation clip, so the panel needs an Animation
            // component with a clip.
            yield return new WaitForSeconds(this._uiComplete.tmPanel.animation.clip.length);
            this._uiComplete.tmPanel.gameObject.Hide();
        }

        private struct sUIComplete
        {
            public Transform tmPanel;
            public Text txtMsg;
        }
    }
}
