/*
 * Runs a lobby panel that lists skills by category and sub-category, shows achievement counts and
 * "new" badges, and links to the equipment book, record reward and help panels. Awake wires every
 * toggle group and caches badges and texts. Load then sets up the reusable scroll with a binding
 * callback that reads the current selection, and Show refreshes the list, counts, tabs and badges.
 * The selection is _curCategory plus one remembered sub-category per category, reached through
 * CurSubCategory, and every list or count lookup indexes the data manager's record-skill
 * dictionary with that pair. Hiding the panel clears all skill new flags and marks the panel dirty
 * when any skill was still new, so the next Show rebuilds the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JsonFx.Json;

namespace DORTATIA
{
    public class UIPanel_RecordSkill : UIPanel
    {
        /// <summary>
        /// Category tabs. A toggle's position in this array is cast straight to
        /// eRecordSkillCategory, and UpdateCategoryTab indexes it with (int)_curCategory, so the
        /// order must match the enum.
        /// </summary>
        [SerializeField]
        private Toggle[] _arrTglCategory;
        /// <summary>
        /// Sub-category tabs of each category. Awake hooks toggle k to the k-th enum value of that
        /// category's range, so each array needs at least as many toggles as its range has values.
        /// </summary>
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Special1;
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Special2;
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Normal1;
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Normal2;
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Normal3;

        /// <summary>
        /// Badge transforms parallel to the toggle arrays, one per toggle at the same index, found
        /// as each toggle's "Image_New" child; SetNewMark shows or hides them.
        /// </summary>
        [SerializeField]
        private Transform[] _arrTmCategoryBadge;
        [SerializeField]
        private Transform[] _arrTmSubCategory_Special1Badge;
        [SerializeField]
        private Transform[] _arrTmSubCategory_Special2Badge;
        [SerializeField]
        private Transform[] _arrTmSubCategory_Normal1Badge;
        [SerializeField]
        private Transform[] _arrTmSubCategory_Normal2Badge;
        [SerializeField]
        private Transform[] _arrTmSubCategory_Normal3Badge;
        [SerializeField]
        private Transform _tmGroupRewardBadge;
        [SerializeField]
        private Transform _tmEquipBookBadge;

        [SerializeField]
        private ReuseScroll _reuseScroll;
        [SerializeField]
        private Text _txtAchieve;
        [SerializeField]
        private Text _txtAchieveAll;

        /// <summary>
        /// Current selection. Each category keeps its own sub-category field, so switching back to
        /// a category restores the sub-tab last chosen there.
        /// </summary>
        [SerializeField]
        private eRecordSkillCategory _curCategory;
        [SerializeField]
        private eRecordSkillSubCategory _curSubCategory_Special1;
        [SerializeField]
        private eRecordSkillSubCategory _curSubCategory_Special2;
        [SerializeField]
        private eRecordSkillSubCategory _curSubCategory_Normal1;
        [SerializeField]
        private eRecordSkillSubCategory _curSubCategory_Normal2;
        [SerializeField]
        private eRecordSkillSubCategory _curSubCategory_Normal3;

        [SerializeField]
        private List<UIEntry_SkillEntity> _listSkillView = null;
        [SerializeField]
        private cSkillData _targetSkillData = null;
        [SerializeField]
        private UIEntry_SkillEntity _targetSkillView = null;

        /// <summary>
        /// Stays false until the first Show, so Hide does not clear new flags for a panel that was
        /// never displayed.
        /// </summary>
        bool _isRecordSkillCreate = false;

        /// <summary>
        /// Reads or writes the sub-category field that belongs to _curCategory. For any other
        /// category value the getter returns Max and the setter does nothing.
        /// </summary>
        public eRecordSkillSubCategory CurSubCategory
        {
            get
            {
                switch(_curCategory)
                {
                    case eRecordSkillCategory.Special1:
                        return _curSubCategory_Special1;
                    case eRecordSkillCategory.Special2:
                        return _curSubCategory_Special2;
                    case eRecordSkillCategory.Normal1:
                        return _curSubCategory_Normal1;
                    case eRecordSkillCategory.Normal2:
                        return _curSubCategory_Normal2;
                    case eRecordSkillCategory.Normal3:
                        return _curSubCategory_Normal3;
                    default:
                        return eRecordSkillSubCategory.Max;
                }
            }

            set
            {
                switch (_curCategory)
                {
                    case eRecordSkillCategory.Special1:
                        _curSubCategory_Special1 = value;
                        break;
                    case eRecordSkillCategory.Special2:
                        _curSubCategory_Special2 = value;
                        break;
                    case eRecordSkillCategory.Normal1:
                        _curSubCategory_Normal1 = value;
                        break;
                    case eRecordSkillCategory.Normal2:
                        _curSubCategory_Normal2 = value;
                        break;
                    case eRecordSkillCategory.Normal3:
                        _curSubCategory_Normal3 = value;
                        break;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();

            Transform tglGroupTransform;
            int count;

            // 대분류 토글 설정
            tglGroupTransform = Find("ToggleGroup_SkillClass");
            // Category toggles report their array index, which OnValueChanged_TglCategory casts to
            // the category enum.
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglCategory, tglGroupTransform, (int categoryIndex_) => OnValueChanged_TglCategory(categoryIndex_));

            // Built after InitToggleGroup because the length comes from the toggle array it hands
            // back by ref; a toggle without an "Image_New" child leaves a null slot here.
            _arrTmCategoryBadge = new Transform[_arrTglCategory.Length];
            for (int i = 0; i < _arrTglCategory.Length; i++)
            {
                _arrTmCategoryBadge[i] = _arrTglCategory[i].transform.Find("Image_New");
            }

            // 소분류 토글 설정
            count = 0;

            // The Special1 group is left visible at the end of Awake, matching the default
            // category set below; each of the other groups is hidden once it has been wired.
            tglGroupTransform = Find("ToggleGroup_Special1");
            tglGroupTransform.gameObject.Show();
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Special1, tglGroupTransform);
            // i walks the enum range while count walks the toggle array from 0, pairing toggle 0
            // with Special1_All, toggle 1 with the next value, and so on.
            for (int i = (int)eRecordSkillSubCategory.Special1_All; i <= (int)eRecordSkillSubCategory.Special1_EnergyGauntlet; i++)
            {
                // Copies the loop variable because a C# for-loop variable is shared across
                // iterations; without the copy every listener would see the value left after the
                // loop ended.
                int saveIdx = i;

                // The toggle's on/off argument is ignored; any change reports this fixed
                // sub-category, and the handler's equality check filters out repeats.
                _arrTglSubCategory_Special1[count].AddEvent(isResult_ => OnValueChanged_TglSubCategory(saveIdx));
                count += 1;
            }
            _arrTmSubCategory_Special1Badge = new Transform[_arrTglSubCategory_Special1.Length];
            for (int i = 0; i < _arrTglSubCategory_Special1.Length; i++)
            {
                _arrTmSubCategory_Special1Badge[i] = _arrTglSubCategory_Special1[i].transform.Find("Image_New");
            }

            count = 0;

            tglGroupTransform = Find("ToggleGroup_Special2");
            tglGroupTransform.gameObject.Show();
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Special2, tglGroupTransform);
            for (int i = (int)eRecordSkillSubCategory.Special2_All; i <= (int)eRecordSkillSubCategory.Special2_EnergyGauntlet; i++)
            {
                int saveIdx = i;

                _arrTglSubCategory_Special2[count].AddEvent(isResult_ => OnValueChanged_TglSubCategory(saveIdx));
                count += 1;
            }
            tglGroupTransform.gameObject.Hide();
            _arrTmSubCategory_Special2Badge = new Transform[_arrTglSubCategory_Special2.Length];
            for (int i = 0; i < _arrTglSubCategory_Special2.Length; i++)
            {
                _arrTmSubCategory_Special2Badge[i] = _arrTglSubCategory_Special2[i].transform.Find("Image_New");
            }

            count = 0;

            tglGroupTransform = Find("ToggleGroup_Normal1");
            tglGroupTransform.gameObject.Show();
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Normal1, tglGroupTransform);
            for (int i = (int)eRecordSkillSubCategory.Normal1_ArcaneSword; i <= (int)eRecordSkillSubCategory.Normal1_EnergyGauntlet; i++)
            {
                int saveIdx = i;

                _arrTglSubCategory_Normal1[count].AddEvent(isResult_ => OnValueChanged_TglSubCategory(saveIdx));
                count += 1;
            }
            tglGroupTransform.gameObject.Hide();
            _arrTmSubCategory_Normal1Badge = new Transform[_arrTglSubCategory_Normal1.Length];
            for (int i = 0; i < _arrTglSubCategory_Normal1.Length; i++)
            {
                _arrTmSubCategory_Normal1Badge[i] = _arrTglSubCategory_Normal1[i].transform.Find("Image_New");
            }

            count = 0;

            tglGroupTransform = Find("ToggleGroup_Normal2");
            tglGroupTransform.gameObject.Show();
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Normal2, tglGroupTransform);
            for (int i = (int)eRecordSkillSubCategory.Normal2_All; i <= (int)eRecordSkillSubCategory.Normal2_EnergyGauntlet; i++)
            {
                int saveIdx = i;

                _arrTglSubCategory_Normal2[count].AddEvent(isResult_ => OnValueChanged_TglSubCategory(saveIdx));
                count += 1;
            }
            tglGroupTransform.gameObject.Hide();
            _arrTmSubCategory_Normal2Badge = new Transform[_arrTglSubCategory_Normal2.Length];
            for (int i = 0; i < _arrTglSubCategory_Normal2.Length; i++)
            {
                _arrTmSubCategory_Normal2Badge[i] = _arrTglSubCategory_Normal2[i].transform.Find("Image_New");
            }

            count = 0;

            tglGroupTransform = Find("ToggleGroup_Normal3");
            tglGroupTransform.gameObject.Show();
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Normal3, tglGroupTransform);
            for (int i = (int)eRecordSkillSubCategory.Normal3_All; i <= (int)eRecordSkillSubCategory.Normal3_MakingMaterial; i++)
            {
                int saveIdx = i;

                _arrTglSubCategory_Normal3[count].AddEvent(isResult_ => OnValueChanged_TglSubCategory(saveIdx));
                count += 1;
            }
            tglGroupTransform.gameObject.Hide();
            _arrTmSubCategory_Normal3Badge = new Transform[_arrTglSubCategory_Normal3.Length];
            for (int i = 0; i < _arrTglSubCategory_Normal3.Length; i++)
            {
                _arrTmSubCategory_Normal3Badge[i] = _arrTglSubCategory_Normal3[i].transform.Find("Image_New");
            }

            // 스킬 리스트
            _reuseScroll = this.Find<ReuseScroll>("Panel_SkillList/Mask_SkillList");

            // 장비도감, 기록보상받기 버튼
            _txtAchieve = this.Find<Text>("Panel_Achievement/Text_AchievementValue");
            _txtAchieveAll = this.Find<Text>("Panel_Achievement/Text_MaxAchievementValue");

            this.Find<Button>("Button_EquipBook").AddEvent(OnClick_BtnRecordItem);
            this.Find<Button>("Button_Reward").AddEvent(OnClick_BtnRecordReward);

            _tmEquipBookBadge = Find("Button_EquipBook/Image_New");
            _tmGroupRewardBadge = Find("Button_Reward/Image_New");

            this.Find<Button>("Button_Help").AddEvent(OnClick_BtnHelpMain);

            // Default selection is Special1 on its All tab, and each other category starts on the
            // first value of its range; Normal1 has no All tab, so it starts on ArcaneSword.
            _curCategory = eRecordSkillCategory.Special1;
            _curSubCategory_Special1 = eRecordSkillSubCategory.Special1_All;
            _curSubCategory_Special2 = eRecordSkillSubCategory.Special2_All;
            _curSubCategory_Normal1 = eRecordSkillSubCategory.Normal1_ArcaneSword;
            _curSubCategory_Normal2 = eRecordSkillSubCategory.Normal2_All;
            _curSubCategory_Normal3 = eRecordSkillSubCategory.Normal3_All;

            _targetSkillData = null;
            _targetSkillView = null;
            _listSkillView = new List<UIEntry_SkillEntity>();

            // Marks the panel dirty so the first Show does a full list rebuild instead of only
            // refreshing the counts.
            SetDirty();

            InitData();
        }

        /// <summary>
        /// Coroutine that waits for the entry prefab to load asynchronously before handing it to
        /// the scroll, so the scroll is set up only after this finishes.
        /// </summary>
        public override IEnumerator Load(params object[] args_)
        {
            UIEntry_SkillEntity prfb = null;
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_SkillEntity>(asset_ => prfb = asset_));
            // Starts with 0 entries; UpdateSkillView later supplies the real count through Apply.
            _reuseScroll.Setup
                (
                prfb.gameObject,
                0,
                null,
                (rtmEntry_, entryIndex_) =>
                {
                    // Binding callback run per entry. It looks up the record data for the current
                    // category and sub-category at bind time, so a rebuild after a tab change
                    // binds entries from the newly selected list.
                    var view = rtmEntry_.GetComponent<UIEntry_SkillEntity>();
                    cRecordData recordData = MonoSingleton<DataManager, DontDestroyable>.inst.DictRecordSkillData[_curCategory][CurSubCategory];

                    view.Setup(recordData.ListData[entryIndex_] as cSkillData);
                    // Skills not yet opened in the record are drawn shadowed.
                    view.SetShadow(!recordData.ListOpened[entryIndex_]);
                    view.SetLevel(false);
                    view.SetUseType(false);
                    view.SetButtonEvent(() => 
                    {
                        view.BtnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound();
                    });

                    view.BtnSkill.AddEvent(() => OnClick_BtnSkillEntity(view));

                    // The category check's result is returned to the scroll for this entry; a
                    // skill with no record table row yields false.
                    if (CheckCategory(view))
                        return true;
                    else
                        return false;
                },
                null
                );

            _reuseScroll.Content.gameObject.AttachCanvas(false);
        }

        public override void Show()
        {
            base.Show();

            this.SetSizeDeltaToOne();

            // On a dirty panel the list is rebuilt through Apply and the flag is cleared;
            // otherwise only the achievement texts are refreshed and existing entries stay as they
            // were bound.
            InitView();
            if (IsDirty == true)
            {
                UpdateSkillView();
                UpdateSkillAchieveView();
                IsDirty = false;
            }
            else
                UpdateSkillAchieveView();

            // Tabs and badges refresh on every Show, after the list, so the toggles reflect the
            // remembered selection.
            UpdateCategoryTab();
            SetNewMark();

            // The scroll content's canvas is shown here and hidden again in Hide.
            _reuseScroll.Content.gameObject.ShowCanvas();
            // From now on Hide will clear new flags.
            _isRecordSkillCreate = true;
        }

        public override void Hide()
        {
            // Flags are cleared before the equipment record panel refreshes its badges, so that
            // refresh reads the cleared state.
            HideNewMark();

            if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.RecordItem) == true)
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelRecordItem.UpdateNewMark();

            _reuseScroll.Content.gameObject.HideCanvas();
            base.Hide();
        }

        /// <summary>
        /// The equipment book badge is shown when any item sub-category from 0 up to Max has a new
        /// mark, and the loop stops at the first hit. The reward badge follows the data manager's
        /// reward flag.
        /// </summary>
        public void UpdateNewMark()
        {
            // 장비도감
            _tmEquipBookBadge.gameObject.Hide();

            for(int i = 0; i < (int)eRecordItemSubCategory.Max; i++)
            {                
                if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordItem((eRecordItemSubCategory)i) == true)
                {
                    _tmEquipBookBadge.gameObject.Show();
                    break;
                }
            }

            // 기록보상받기
            if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordReward() == true)
            {
                _tmGroupRewardBadge.Show();
            }
            else
            {
                _tmGroupRewardBadge.Hide();
            }
        }

        void InitView()
        {
        }

        void InitData()
        {

        }

        void UpdateSkillView()
        {
            // Passes the number of entries in the selected list; the binding callback set up in
            // Load fills each one.
            _reuseScroll.Apply(MonoSingleton<DataManager, DontDestroyable>.inst.DictRecordSkillData[_curCategory][CurSubCategory].ListData.Count);
        }

        void UpdateSkillAchieveView()
        {
            // The first text shows the selected sub-category's progress, for example "3 / 10"; the
            // second shows totals over all record skills.
            cRecordData recordData = MonoSingleton<DataManager, DontDestroyable>.inst.DictRecordSkillData[_curCategory][CurSubCategory];

            _txtAchieve.text = recordData.CurCount + " / " + recordData.MaxCount;
            _txtAchieveAll.text = MonoSingleton<DataManager, DontDestroyable>.inst.RecordSkill_CurAchieveCount + " / " + MonoSingleton<DataManager, DontDestroyable>.inst.RecordSkill_TotalAchieveCount;
        }

        void UpdateCategoryTab()
        {
            // Setting isOn can fire the toggle listeners, but both handlers return early when the
            // value equals the current selection, so no extra refresh happens.
            _arrTglCategory[(int)_curCategory].isOn = true;

            switch (_curCategory)
            {
                case eRecordSkillCategory.Special1:
                    // Special1 indexes its toggles with the raw enum value; the other categories
                    // subtract a constant to turn the enum value into a toggle index, so a stored
                    // Special2 value of 9 selects index 2.
                    _arrTglSubCategory_Special1[(int)_curSubCategory_Special1].isOn = true;
                    break;
                case eRecordSkillCategory.Special2:
                    _arrTglSubCategory_Special2[(int)_curSubCategory_Special2 - 7].isOn = true;
                    break;
                case eRecordSkillCategory.Normal1:
                    _arrTglSubCategory_Normal1[(int)_curSubCategory_Normal1 - 14].isOn = true;
                    break;
                case eRecordSkillCategory.Normal2:
                    _arrTglSubCategory_Normal2[(int)_curSubCategory_Normal2 - 20].isOn = true;
                    break;
                case eRecordSkillCategory.Normal3:
                    _arrTglSubCategory_Normal3[(int)_curSubCategory_Normal3 - 27].isOn = true;
                    break;
            }
        }

        /// <summary>
        /// Decides whether the bound skill belongs to the current selection, using its record table
        /// row looked up by skill index. No row or a different category gives false; an All
        /// sub-category accepts every skill of its category, and otherwise the row's sub-category
        /// must equal the selected one.
        /// </summary>
        bool CheckCategory(UIEntry_SkillEntity view_)
        {
            RecordInfo_SkillData recordData = MonoSingleton<TableManager, DontDestroyable>.inst.RECORD_INFO_SKILL.GetDataBySkillIndex(view_.SkillData.SkillIndex, 0);
            if (recordData != null)
            {
                if (recordData.Category != _curCategory)
                    return false;

                switch (_curCategory)
                {
                    case eRecordSkillCategory.Special1:
                        {
                            if (_curSubCategory_Special1 == eRecordSkillSubCategory.Special1_All)
                                return true;

                            if (recordData.SubCategory == _curSubCategory_Special1)
                                return true;
                        }
                        break;
                    case eRecordSkillCategory.Special2:
                        {
                            if (_curSubCategory_Special2 == eRecordSkillSubCategory.Special2_All)
                                return true;

                            if (recordData.SubCategory == _curSubCategory_Special2)
                                return true;                            
                        }
                        break;
                    case eRecordSkillCategory.Normal1:
                        {
                            // Normal1 has no All tab, so only an exact sub-category match is
                            // accepted.
                            if (recordData.SubCategory == _curSubCategory_Normal1)
                                return true;

                        }
                        break;
                    case eRecordSkillCategory.Normal2:
                        {
                            if (_curSubCategory_Normal2 == eRecordSkillSubCategory.Normal2_All)
                                return true;

                            if (recordData.SubCategory == _curSubCategory_Normal2)
                                return true;

                        }
                        break;
                    case eRecordSkillCategory.Normal3:
                        {
                            if (_curSubCategory_Normal3 == eRecordSkillSubCategory.Normal3_All)
                                return true;

                            if (recordData.SubCategory == _curSubCategory_Normal3)
                                return true;
                        }
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// For each category, walks its sub-category range and shows or hides each sub-tab badge
        /// from the data manager's per-sub-category flag. The category badge is shown when at least
        /// one of them is set, and the equipment book and reward badges are refreshed last.
        /// </summary>
        void SetNewMark()
        {
            // Special1
            bool isNewMark_Special1 = false;
            for (int i = (int)eRecordSkillSubCategory.Special1_All; i <= (int)eRecordSkillSubCategory.Special1_EnergyGauntlet; i++)
            {
                if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordSkill((eRecordSkillSubCategory)i))
                {
                    isNewMark_Special1 = true;
                    // Special1 badges are indexed by the enum value itself; the later groups
                    // subtract an offset, as UpdateCategoryTab does.
                    _arrTmSubCategory_Special1Badge[i].gameObject.Show();
                }
                else
                {
                    _arrTmSubCategory_Special1Badge[i].gameObject.Hide();
                }
            }
            if (isNewMark_Special1)
                _arrTmCategoryBadge[0].gameObject.Show();
            else
                _arrTmCategoryBadge[0].gameObject.Hide();

            // Special2
            bool isNewMark_Special2 = false;
            for (int i = (int)eRecordSkillSubCategory.Special2_All; i <= (int)eRecordSkillSubCategory.Special2_EnergyGauntlet; i++)
            {
                if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordSkill((eRecordSkillSubCategory)i))
                {
                    isNewMark_Special2 = true;
                    _arrTmSubCategory_Special2Badge[i - 7].gameObject.Show();
                }
                else
                {
                    _arrTmSubCategory_Special2Badge[i - 7].gameObject.Hide();
                }
            }
            if (isNewMark_Special2)
                _arrTmCategoryBadge[1].gameObject.Show();
            else
                _arrTmCategoryBadge[1].gameObject.Hide();

            // Normal1
            bool isNewMark_Normal1 = false;
            for (int i = (int)eRecordSkillSubCategory.Normal1_ArcaneSword; i <= (int)eRecordSkillSubCategory.Normal1_EnergyGauntlet; i++)
            {
                if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordSkill((eRecordSkillSubCategory)i))
                {
                    isNewMark_Normal1 = true;
                    _arrTmSubCategory_Normal1Badge[i - 14].gameObject.Show();
                }
                else
                {
                    _arrTmSubCategory_Normal1Badge[i - 14].gameObject.Hide();
                }
            }
            if (isNewMark_Normal1)
                _arrTmCategoryBadge[2].gameObject.Show();
            else
                _arrTmCategoryBadge[2].gameObject.Hide();

            // Normal2
            bool isNewMark_Normal2 = false;
            for (int i = (int)eRecordSkillSubCategory.Normal2_All; i <= (int)eRecordSkillSubCategory.Normal2_EnergyGauntlet; i++)
            {
                if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordSkill((eRecordSkillSubCategory)i))
                {
                    isNewMark_Normal2 = true;
                    _arrTmSubCategory_Normal2Badge[i - 20].gameObject.Show();
                }
                else
                {
                    _arrTmSubCategory_Normal2Badge[i - 20].gameObject.Hide();
                }
            }
            if (isNewMark_Normal2)
                _arrTmCategoryBadge[3].gameObject.Show();
            else
                _arrTmCategoryBadge[3].gameObject.Hide();

            // Normal3
            bool isNewMark_Normal3 = false;
            for (int i = (int)eRecordSkillSubCategory.Normal3_All; i <= (int)eRecordSkillSubCategory.Normal3_MakingMaterial; i++)
            {
                if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordSkill((eRecordSkillSubCategory)i))
                {
                    isNewMark_Normal3 = true;
                    _arrTmSubCategory_Normal3Badge[i - 27].gameObject.Show();
                }
                else
                {
                    _arrTmSubCategory_Normal3Badge[i - 27].gameObject.Hide();
                }
            }
            if (isNewMark_Normal3)
                _arrTmCategoryBadge[4].gameObject.Show();
            else
                _arrTmCategoryBadge[4].gameObject.Hide();

            UpdateNewMark();
        }

        /// <summary>
        /// Clears every sub-category flag in the full range from Special1_All to
        /// Normal3_MakingMaterial, then every skill's IsNew. If any skill was still new, SetDirty
        /// forces the next Show to rebuild the list so entries are bound again with the cleared
        /// state.
        /// </summary>
        void HideNewMark()
        {
            if (_isRecordSkillCreate == false)
                return;

            for(int i = (int)eRecordSkillSubCategory.Special1_All; i <= (int)eRecordSkillSubCategory.Normal3_MakingMaterial; i++)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_RecordSkill((eRecordSkillSubCategory)i, false);
            }

            foreach (var item in MonoSingleton<DataManager, DontDestroyable>.inst.DictRecordSkillData)
            {
                var eachCategoryDict = item.Value;

                foreach (var eachSubCategoryDict in eachCategoryDict)
                {
                    var data = eachSubCategoryDict.Value;

                    // Sub-categories without a list are skipped, and entries that are not
                    // cSkillData are left unchanged.
                    if (data.ListData == null)
                        continue;

                    for(int i = 0; i < data.ListData.Count; i++)
                    {                        
                        cSkillData skillData = data.ListData[i] as cSkillData;
                        if (skillData != null)
                        {
                            // Checked before the flag is cleared; clearing first would hide
                            // whether anything changed.
                            if (skillData.IsNew == true)
                                SetDirty();

                            skillData.IsNew = false;
                        }
                    }
                }
            }
        }

        #region 이벤트
        void OnValueChanged_TglCategory(int categoryIndex_)
        {
            // The toggle index maps straight to the category enum, following the order of
            // _arrTglCategory.
            eRecordSkillCategory category = (eRecordSkillCategory)categoryIndex_;
            if (category == _curCategory)
                return;

            // Each category's stored sub-category is left untouched, so CurSubCategory now returns
            // the sub-tab last chosen in the new category.
            _curCategory = category;

            InitView();
            UpdateSkillView();
            UpdateSkillAchieveView();
        }

        void OnValueChanged_TglSubCategory(int subCategoryIndex_)
        {
            var subCategory = (eRecordSkillSubCategory)subCategoryIndex_;
            // Skips the rebuild when the toggle reports the value already selected, including when
            // UpdateCategoryTab sets isOn.
            if (subCategory == CurSubCategory)
                return;

            // The setter stores the value only in the field of the current category.
            CurSubCategory = subCategory;

            InitView();
            UpdateSkillView();
            UpdateSkillAchieveView();
        }

        void OnClick_BtnRecordItem()
        {
            // Pops this panel before opening the equipment record panel, so the two replace each
            // other rather than stack.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopPanel();            
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.RecordItem);
        }

        void OnClick_BtnRecordReward()
        {
            // When the reward panel already exists, it is marked dirty and reset before being
            // reopened, so it opens refreshed instead of in its previous state.
            if(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.RecordReward) == true)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelRecordReward.SetDirty();
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelRecordReward.OnClick_BtnReset();
            }

            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.RecordReward);
        }

        void OnClick_BtnSkillEntity(UIEntry_SkillEntity skillEntity_)
        {
            // Clicks are ignored while a packet is in flight, and entries without skill data are
            // ignored.
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == true)
                return;

            if (skillEntity_.SkillData == null)
                return;

            // The clicked skill and its entry are kept on the panel before the spec panel opens
            // with that skill.
            _targetSkillData = skillEntity_.SkillData;
            _targetSkillView = skillEntity_;

            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, skillEntity_.SkillData, false);
        }

        void OnClick_BtnHelpMain()
        {
            // Opens the help panel on its record-skill content page.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, (int)UIPanel_HelpMain.ePopupContentType.RECORD_SKILL, true);
        }
        #endregion
    }
}
