/*
 * Help panel with one row of category tabs and, under it, sub tabs for each category. Turning a
 * category tab on shows only that category's sub tabs and reopens the page last focused in it.
 * Turning a sub tab on hides the current category's page set and shows the chosen page. A
 * category's page set is an entry prefab loaded by a coroutine the first time the category is
 * visited. Init either jumps to a help index, jumps to a tutorial's help row, or just selects the
 * current category. Tab colliders are on only while the panel is shown.
 */
namespace DORTATIA
{ 
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    using Packet;

    public class UIPanel_HelpMain : UIPanel
    {   
        /// <summary>
        /// Help index a panel opens this one with (UIPanel_RecordSkill); no literal in the other
        /// panels shows the record skill's index.
        /// </summary>
        public enum ePopupContentType
        {
            RECORD_SKILL,
        }

        /// <summary>
        /// Category whose entry is currently visible. OnValueChanged_TglSubCategory reads it to
        /// hide the old entry and then replaces it.
        /// </summary>
        eHelp_Category _curCategroy = eHelp_Category.Hero;

        Transform _tmSubCategoryEntryRoot   = null;
        Transform _tmMask                   = null;

        /// <summary>
        /// Indexed by (int)eHelp_Category. Awake assigns all five tabs, and the wiring loop below
        /// expects every index below Max to hold a toggle.
        /// </summary>
        Toggle[] _arrTglCategory                = new Toggle[(int)eHelp_Category.Max];
        /// <summary>
        /// Holds every sub toggle in caching order: Hero, Skill, Item, Stage, Community. SetUp
        /// indexes it by (int)eSubCategoryType, so position i must be the toggle for sub category
        /// value i. That holds while the enum runs contiguously from 0 in that order, as the ranges
        /// in GetHelpCategory assume.
        /// </summary>
        List<Toggle> _listTglSubCategory        = new List<Toggle>();   
        Dictionary<eHelp_Category, List<Toggle>> _dicTglSubCategory     = new Dictionary<eHelp_Category, List<Toggle>>();

        /// <summary>
        /// Has three states per category. A missing key means never requested, a null value means
        /// the load coroutine is running, and an instance means the entry is loaded.
        /// </summary>
        Dictionary<eHelp_Category, UIEntry_HelpSub> _dicHelpSubEntry    = new Dictionary<eHelp_Category, UIEntry_HelpSub>();
        /// <summary>
        /// Sub category to reopen when a category tab is turned on again; it is updated on every
        /// sub tab selection.
        /// </summary>
        Dictionary<eHelp_Category, eHelp_SubCategory> _dicFocusSubCategory = new Dictionary<eHelp_Category, eHelp_SubCategory>();

        #region init
        protected override void Awake()
        {
            base.Awake();
            
            /// Controls
            _tmMask = Find("Panel_Help/Group_List/Mask");
            // The tab list stays hidden until Show.
            _tmMask.Hide();

            _arrTglCategory[(int)eHelp_Category.Hero]       = Find<Toggle>("Panel_Help/Group_List/Mask/Grid/Tab_Master_Hero");
            _arrTglCategory[(int)eHelp_Category.Skill]      = Find<Toggle>("Panel_Help/Group_List/Mask/Grid/Tab_Master_Skill");
            _arrTglCategory[(int)eHelp_Category.Item]       = Find<Toggle>("Panel_Help/Group_List/Mask/Grid/Tab_Master_Equipment");
            _arrTglCategory[(int)eHelp_Category.Stage]      = Find<Toggle>("Panel_Help/Group_List/Mask/Grid/Tab_Master_Content");
            _arrTglCategory[(int)eHelp_Category.Community]  = Find<Toggle>("Panel_Help/Group_List/Mask/Grid/Tab_Master_Friend");
            for (int i = 0; i < (int)eHelp_Category.Max; ++i)
            {
                // Copied into a local so each lambda captures its own category rather than the
                // shared loop counter.
                eHelp_Category Type = (eHelp_Category)i;
                _arrTglCategory[i].AddEvent((_isSelect) => OnValueChanged_TglCategory(_isSelect, Type));
            }

            _tmSubCategoryEntryRoot = Find("Panel_Help/Group_Info");
            string strObjPath = string.Empty;
            for (int categoryType = 0; categoryType < (int)eHelp_Category.Max; ++categoryType)
            {
                var categoryType_ = (eHelp_Category)categoryType;
                switch (categoryType_)
                {
                    case eHelp_Category.Hero:
                        {
                            // CacheSubCategoryToggle appends a two-digit index to this prefix,
                            // giving names such as Tab_Sub_Hero_001.
                            strObjPath = "Panel_Help/Group_List/Mask/Grid/Tab_Sub_Hero_0";
                            CacheSubCategoryToggle(categoryType_, eHelp_SubCategory.Hero_Help_01, eHelp_SubCategory.Hero_Help_07, strObjPath);
                        }break;
                    case eHelp_Category.Skill:
                        {
                            strObjPath = "Panel_Help/Group_List/Mask/Grid/Tab_Sub_Skill_0";
                            CacheSubCategoryToggle(categoryType_, eHelp_SubCategory.Skill_Help_01, eHelp_SubCategory.Skill_Help_07, strObjPath);
                        }break;
                    case eHelp_Category.Item:
                        {
                            strObjPath = "Panel_Help/Group_List/Mask/Grid/Tab_Sub_Equipment_0";
                            CacheSubCategoryToggle(categoryType_, eHelp_SubCategory.Item_Help_01, eHelp_SubCategory.Item_Help_03, strObjPath);
                        }break;
                    case eHelp_Category.Stage:
                        {
                            strObjPath = "Panel_Help/Group_List/Mask/Grid/Tab_Sub_Content_0";
                            CacheSubCategoryToggle(categoryType_, eHelp_SubCategory.Stage_Help_01, eHelp_SubCategory.Stage_Help_10, strObjPath);
                        }break;
                    case eHelp_Category.Community:
                        {
                            strObjPath = "Panel_Help/Group_List/Mask/Grid/Tab_Sub_Friend_0";
                            CacheSubCategoryToggle(categoryType_, eHelp_SubCategory.Community_Help_01, eHelp_SubCategory.Community_Help_06, strObjPath);
                        }break;
                }
            }

            // By default each category first opens on its first page.
            _dicFocusSubCategory.Add(eHelp_Category.Hero, eHelp_SubCategory.Hero_Help_01);
            _dicFocusSubCategory.Add(eHelp_Category.Skill, eHelp_SubCategory.Skill_Help_01);
            _dicFocusSubCategory.Add(eHelp_Category.Item, eHelp_SubCategory.Item_Help_01);
            _dicFocusSubCategory.Add(eHelp_Category.Stage, eHelp_SubCategory.Stage_Help_01);
            _dicFocusSubCategory.Add(eHelp_Category.Community, eHelp_SubCategory.Community_Help_01);

            // Tabs can't be clicked until Show turns their colliders on.
            SetupColliderMasterTab(false);
            _curCategroy = eHelp_Category.Hero;
        }
        
        public override void Init(params object[] args_)
        {
            base.Init(args_);
            // args_[1] selects how args_[0] is read: as an int help index when true, or as a
            // cTutorialData otherwise.
            bool isGotoHelp = (bool)args_[1];
            if (isGotoHelp)
            {
                // 직접 이동
                int helpIndex_ = (int)args_[0];
                // A negative index asks for no specific page. Turning the current category tab on
                // runs its handler only if the toggle actually changes to on.
                if(0 <= helpIndex_)
                {
                    SetUp(helpIndex_);
                }
                else
                {
                    // 튜토리얼 클리어 했을 때, 
                    _arrTglCategory[(int)_curCategroy].isOn = true;
                }
            }
            else
            {
                // 튜토리얼에서 이동
                var tutorialData = args_[0] as cTutorialData;
                // The tutorial path shows the page named by the tutorial's help-info row.
                SetUp(tutorialData);
            }
        }


        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();      
            SetupColliderMasterTab(true);

            _tmMask.Show();
        }

        public override void Hide()
        {
            SetupColliderMasterTab(false);

            base.Hide();
        }
        #endregion

        private void SetUp(cTutorialData tutorialData_)
        {
            // Turns the category tab on first, which shows that category's sub tabs and sets
            // _curCategroy. Then it turns on the exact sub toggle so the requested page replaces
            // the focused default. A missing row leaves the panel unchanged.
            var helpData = MonoSingleton<TableManager, DontDestroyable>.inst.GetHelpInfoData(tutorialData_.HelpInfoData.index);
            if (helpData != null)
            {
                _arrTglCategory[(int)helpData.eCategoryType].isOn = true;
                _listTglSubCategory[(int)helpData.eSubCategoryType].isOn = true;
            }
        }

        private void SetUp(int helpIdx_)
        {
            var helpData = MonoSingleton<TableManager, DontDestroyable>.inst.GetHelpInfoData(helpIdx_);
            if (helpData != null)
            {
                _arrTglCategory[(int)helpData.eCategoryType].isOn = true;
                // Same two-step selection as the tutorial overload, but looked up by a plain help
                // index.
                _listTglSubCategory[(int)helpData.eSubCategoryType].isOn = true;
            }
        }

        private void CacheSubCategoryToggle(eHelp_Category categoryType_, eHelp_SubCategory firstSubCategoryType_, eHelp_SubCategory lastSubCategoryType_, string path_)
        {
            // The range is inclusive. Hero_Help_01 to Hero_Help_07 caches seven toggles, and Item
            // caches three.
            for (int subType = (int)firstSubCategoryType_; subType <= (int)lastSubCategoryType_; ++subType)
            {
                // 1-based position within the category. For Stage, if Stage_Help_01 is value 17,
                // then subType 17 gives 1 and subType 26 gives 10.
                int index_ = (subType + 1) - (int)firstSubCategoryType_;
                string path_title = path_;
                // Pads to two digits. Index 1 of Stage becomes Tab_Sub_Content_0 + 0 + 1 =
                // Tab_Sub_Content_001, while index 10 becomes Tab_Sub_Content_010.
                if (index_ < 10)
                {
                    path_title = path_ + "0";
                }
            
                string strPath = path_title + index_.ToString(); 
                var tgl = Find<UnityEngine.UI.Toggle>(strPath);

                // A local copy keeps each toggle's lambda bound to its own sub category.
                eHelp_SubCategory subType_ = (eHelp_SubCategory)subType;
                tgl.AddEvent((_isSelect) => OnValueChanged_TglSubCategory(_isSelect, categoryType_, subType_));

                if (_dicTglSubCategory.ContainsKey(categoryType_) == false)
                {
                    _dicTglSubCategory.Add(categoryType_, new List<Toggle>());
                }
                _dicTglSubCategory[categoryType_].Add(tgl);
                _listTglSubCategory.Add(tgl);
            }                    
        }


        /// <summary>
        /// Maps a sub category value to its category with fixed ranges that match the counts cached
        /// in Awake (7, 7, 3, 10, 6). For example, 20 gives Stage, and any value outside 0 to 32
        /// gives Max.
        /// </summary>
        private eHelp_Category GetHelpCategory(eHelp_SubCategory subCategoryType_)
        {
            var category  = eHelp_Category.Max;
            int subType = (int)subCategoryType_;
            if (0 <= subType && subType <= 6)
            {
                category = eHelp_Category.Hero;
            }
            else if (7 <= subType && subType <= 13)
            {
                category = eHelp_Category.Skill;
            }
            else if (14 <= subType && subType <= 16)
            {
                category = eHelp_Category.Item;
            }
            else if (17 <= subType && subType <= 26)
            {
                category = eHelp_Category.Stage;
            }
            else if (27 <= subType && subType <= 32)
            {
                category = eHelp_Category.Community;
            }

            return category;
        }


        /// <summary>
        /// Turns the colliders of every category and sub tab on or off together, skipping toggles
        /// that have no collider.
        /// </summary>
        private void SetupColliderMasterTab(bool isEnableCollider_)
        {
            for (int i = 0; i < _arrTglCategory.Length; ++i)
            {
                if (null != _arrTglCategory[i].collider)
                {
                    _arrTglCategory[i].collider.enabled = isEnableCollider_;
                }
            }

            for (int i = 0; i < _listTglSubCategory.Count; ++i)
            {
                if (null != _listTglSubCategory[i].collider)
                {
                    _listTglSubCategory[i].collider.enabled = isEnableCollider_;
                }
            }
        }

        private void OnValueChanged_TglCategory(bool IsSelect_, eHelp_Category categoryType_)
        {
            // Toggle groups also raise an off event for the tab being left, and that event is
            // ignored here.
            if (IsSelect_ == false) return;
            
            // Shows the sub toggles of the chosen category and hides those of every other
            // category.
            var iterDicSubCategory = _dicTglSubCategory.GetEnumerator();
            while (iterDicSubCategory.MoveNext())
            {
                var categoryType = iterDicSubCategory.Current.Key;
                var listTglSubCategory = iterDicSubCategory.Current.Value;
                for (int i = 0; i < listTglSubCategory.Count; ++i)
                {
                    if (categoryType == categoryType_)
                    {
                        listTglSubCategory[i].gameObject.Show();
                    }
                    else
                    {
                        listTglSubCategory[i].gameObject.Hide();
                    }
                }
            }
            
            // Reopens the category's remembered page through the same path as a sub tab click.
            OnValueChanged_TglSubCategory(true, categoryType_, _dicFocusSubCategory[categoryType_]);
        }

        private void OnValueChanged_TglSubCategory(bool isSelect_, eHelp_Category categoryType_, eHelp_SubCategory subCategoryType_)
        {
            if (isSelect_ == false) return;

            // Hides the entry of the category being left. The null check skips a category whose
            // entry is still loading.
            if (_dicHelpSubEntry.ContainsKey(_curCategroy) && null != _dicHelpSubEntry[_curCategroy])
            {
                _dicHelpSubEntry[_curCategroy].Hide();
            }

            _curCategroy = categoryType_;
            // Remembers this page so the category reopens on it later, and so a load already in
            // progress picks it up when it finishes.
            _dicFocusSubCategory[_curCategroy] = subCategoryType_;

            if (_dicHelpSubEntry.ContainsKey(_curCategroy))
            {
                if (null != _dicHelpSubEntry[_curCategroy])
                {
                    // Init must come before Show, because the entry's Show displays the page that
                    // Init selected.
                    _dicHelpSubEntry[_curCategroy].Init(subCategoryType_);
                    _dicHelpSubEntry[_curCategroy].Show();
                }
            }
            else
            {
                // The null placeholder marks a load in progress. Because the key now exists, a
                // repeated selection during the load won't start a second coroutine.
                _dicHelpSubEntry[_curCategroy] = null;
                StartCoroutine(ProcessHelpSubEntry());
            }
        }



        /// <summary>
        /// Loads and instantiates the category's page set the first time it is visited. It keeps
        /// the category that was current when the load started, and shows the entry only if that
        /// category is still current when the load ends.
        /// </summary>
        IEnumerator ProcessHelpSubEntry()
        {
            // The category is captured because _curCategroy may change while the load yields.
            var category = _curCategroy;
            // The waiting popup covers the load and stays up until the end of this coroutine.
            MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_Waiting();
            yield return new WaitForSeconds(0.1f);
            // load & instantiate
            switch (category)
            {
                case eHelp_Category.Hero:
                    yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_HelpSubHero>());
                    _dicHelpSubEntry[category] = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_HelpSubHero>();
                    
                    /// 스크롤 초기화
                    Find<ScrollRect>("Panel_Help/Group_List/Mask").normalizedPosition = new Vector2(0,1);
                    break;
                case eHelp_Category.Skill:
                    yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_HelpSubSkill>());
                    _dicHelpSubEntry[category] = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_HelpSubSkill>();
                    break;
                case eHelp_Category.Item:
                    yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_HelpSubItem>());
                    _dicHelpSubEntry[category] = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_HelpSubItem>();
                    break;
                case eHelp_Category.Stage:
                    yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_HelpSubStage>());
                    _dicHelpSubEntry[category] = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_HelpSubStage>();
                    break;
                case eHelp_Category.Community:
                    yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_HelpSubCommunity>());
                    _dicHelpSubEntry[category] = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_HelpSubCommunity>();
                    break;
            }

            // Uses the latest focus for this category, which may have changed during the load, and
            // passes the panel's Group_Info transform to ResetTM.
            _dicHelpSubEntry[category].Init(_dicFocusSubCategory[category]);
            _dicHelpSubEntry[category].ResetTM(_tmSubCategoryEntryRoot);
            // If the user moved to another category during the load, the new entry stays hidden
            // until that category is selected again.
            if (category == _curCategroy)
            {
                _dicHelpSubEntry[category].Show();
            }
            else
            {
                _dicHelpSubEntry[category].Hide();
            }
            MonoSingleton<UIManager, DontDestroyable>.inst.HidePopup_Waiting();
        }
    }
}
