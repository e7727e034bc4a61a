/*
 * Help page sets for one main category. On Awake the base class goes through every help-info table
 * row of its main category. For each row it maps the row's sub category to the child transform
 * named by the row's resource, and the first row seen for a sub category wins. Init picks which of
 * those pages is current, and Show and Hide act on that page alone. Each subclass sets its main
 * category and default page before calling base.Awake, because the base loop filters on
 * _mainCategory. The Skill and Stage sets then switch a page between its normal and locked groups
 * according to a GameConfig content flag.
 */
namespace DORTATIA
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public abstract class UIEntry_HelpSub : UIControl
    {
        protected eHelp_Category _mainCategory;
        protected eHelp_SubCategory _subCategory;
        /// <summary>
        /// Filled once in Awake. Show, Hide and the subclasses index it directly, so a sub category
        /// with no table row for this main category throws KeyNotFoundException.
        /// </summary>
        protected Dictionary<eHelp_SubCategory, Transform> _dictSubCategoryTM = new Dictionary<eHelp_SubCategory, Transform>();

        protected override void Awake()
        {
            base.Awake();

            HelpInfoData data = null;
            foreach (var iter in MonoSingleton<TableManager, DontDestroyable>.inst.HELP_INFO.GetDataAll())
            {
                data = iter.Value;
                // Skips rows of other main categories, which is why subclasses must assign
                // _mainCategory before this runs.
                if (data.eCategoryType != _mainCategory)
                    continue;

                Transform tmHelpSub = Find(data.resource);
                // A duplicate sub category keeps the transform from the first row seen and ignores
                // later ones.
                if (_dictSubCategoryTM.ContainsKey(data.eSubCategoryType) == false)
                {
                    _dictSubCategoryTM.Add(data.eSubCategoryType, tmHelpSub);
                }
            }   
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // args_[0] must be a boxed eHelp_SubCategory. Show and Hide both act on whichever page
            // the latest Init chose, so a caller should Hide the old page before calling Init with
            // a new one.
            _subCategory = (eHelp_SubCategory)args_[0];
        }

        public override void Show()
        {
            _dictSubCategoryTM[_subCategory].Show();
        }

        public override void Hide()
        {
            _dictSubCategoryTM[_subCategory].Hide();
        }
    }

    public class UIEntry_HelpSubHero : UIEntry_HelpSub
    {
        protected override void Awake()
        {
            _mainCategory = eHelp_Category.Hero;
            _subCategory = eHelp_SubCategory.Hero_Help_01;

            // Both fields are assigned first because base.Awake builds the page map from
            // _mainCategory.
            base.Awake();      
        }
    }

    public class UIEntry_HelpSubSkill : UIEntry_HelpSub
    {
        protected override void Awake()
        {
            _mainCategory = eHelp_Category.Skill;
            _subCategory = eHelp_SubCategory.Skill_Help_01;

            base.Awake();
            
            // 궁 각성 Lock/Unlock
            var Obj_Unlock = _dictSubCategoryTM[eHelp_SubCategory.Skill_Help_07];
            // Skill_Help_07 must exist in the map built above. The flag decides whether the page's
            // Group_Normal or its Group_Lock child is visible, and exactly one of them is.
            if (GameConfig.OpenContents_SkillUltimateReinforce)
            {
                Obj_Unlock.Find("Group_Normal").Show();
                Obj_Unlock.Find("Group_Lock").Hide();
            }
            else
            {
                Obj_Unlock.Find("Group_Normal").Hide();
                Obj_Unlock.Find("Group_Lock").Show();
            }
        }
    }

    public class UIEntry_HelpSubItem : UIEntry_HelpSub
    {
        protected override void Awake()
        {
            _mainCategory = eHelp_Category.Item;
            _subCategory = eHelp_SubCategory.Item_Help_01;

            base.Awake();            
        }
    }

    public class UIEntry_HelpSubStage : UIEntry_HelpSub
    {
        protected override void Awake()
        {
            _mainCategory = eHelp_Category.Stage;
            _subCategory = eHelp_SubCategory.Stage_Help_01;

            base.Awake();

            // 길드 경쟁전 Lock/Unlock
            var Obj_Unlock = _dictSubCategoryTM[eHelp_SubCategory.Stage_Help_07];
            // Same rule for Stage_Help_07: with the flag on, Group_Normal is shown and Group_Lock
            // hidden, and the reverse with it off.
            if (GameConfig.OpenContents_GuildRace)
            {
                Obj_Unlock.Find("Group_Normal").Show();
                Obj_Unlock.Find("Group_Lock").Hide();
            }
            else
            {
                Obj_Unlock.Find("Group_Normal").Hide();
                Obj_Unlock.Find("Group_Lock").Show();
            }

            // 길드 대결전 Lock/Unlock
            Obj_Unlock = _dictSubCategoryTM[eHelp_SubCategory.Stage_Help_08];
            // Stage_Help_08 follows the same normal/lock switch, driven by its own flag.
            if (GameConfig.OpenContents_GuildMatchUp)
            {
                Obj_Unlock.Find("Group_Normal").Show();
                Obj_Unlock.Find("Group_Lock").Hide();
            }
            else
            {
                Obj_Unlock.Find("Group_Normal").Hide();
                Obj_Unlock.Find("Group_Lock").Show();
            }
        }
    }
    public class UIEntry_HelpSubCommunity : UIEntry_HelpSub
    {
        protected override void Awake()
        {
            _mainCategory = eHelp_Category.Community;
            _subCategory = eHelp_SubCategory.Community_Help_01;

            base.Awake();
        }
    }
}
