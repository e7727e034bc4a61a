/*
 * Drives a small skill tile used in skill lists: icon, frame, weapon, stars, level or piece count,
 * reinforcement, name, use type and marker images (tag, lock, new, max level, highlight with
 * shadow). Awake finds each child by path and hides the optional markers, most of which may be
 * absent in a given prefab, which is why nearly every step null-checks its widget. Setup stores
 * the cSkillData, refreshes everything and wires the button. Apply refreshes only the data-driven
 * parts and leaves the markers and the button event as they are. With no custom action, a click
 * goes to OnClick_BtnSelf, which passes this tile to the lobby's skill-main or skill-upgrade panel
 * based on the current skill task state.
 */
namespace DORTATIA
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIEntry_SkillEntity : UIControl
    {
        [SerializeField]
        private Image _imgPicture;

        [SerializeField]
        private Image _imgFrame;

        [SerializeField]
        private Image _imgWeapon;

        /// <summary>
        /// Six star slots named Image_Star_01 to Image_Star_06 in the hierarchy, indexed 0 to 5
        /// here.
        /// </summary>
        [SerializeField]
        private Image[] _imgStar;

        [SerializeField]
        private Image _imgPiece;

        [SerializeField]
        private Text _txtLevel;

        [SerializeField]
        private Text _txtReinforce;

        [SerializeField]
        private Image _imgHighlight;

        [SerializeField]
        private Image _imgMaxLevel;

        [SerializeField]
        private Image _imgShadow;

        [SerializeField]
        private Button _btnSkill;

        [SerializeField]
        private Image _imgTag;

        [SerializeField]
        private Image _imgLock;

        [SerializeField]
        private Image _imgNew;

        [SerializeField]
        private Text _txtName;

        [SerializeField]
        private Text _txtUseType;

        [SerializeField]
        private Image _imgUseTypeBg;

        [SerializeField]
        private Text _txtCount;

        /// <summary>
        /// Skill shown by this tile; every Update method reads it, and click handlers read it
        /// through SkillData.
        /// </summary>
        [SerializeField]
        private cSkillData _skillData;

        //----------------------------------------------------------------------------------------------------------------------------
        public Image ImgPicture
        {
            get { return _imgPicture; }
        }

        public Image ImgFrame
        {
            get { return _imgFrame; }
        }

        public Image ImgWeapon
        {
            get { return _imgWeapon; }
        }

        public Image[] ImgStar
        {
            get { return _imgStar; }
        }

        public Text TxtLevel
        {
            get { return _txtLevel; }
        }

        public Text TxtReinforce
        {
            get { return _txtReinforce; }
        }

        public Image ImgHighlight
        {
            get { return _imgHighlight; }
        }

        public Button BtnSkill
        {
            get { return _btnSkill; }
        }

        public Image ImgTag
        {
            get { return _imgTag; }
        }

        public Text TxtName
        {
            get { return _txtName; }
        }

        /// <summary>
        /// Exposes the tile's data so panels receiving the tile in a click handler can read which
        /// skill was picked.
        /// </summary>
        public cSkillData SkillData
        {
            get { return _skillData; }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        protected override
        void Awake()
        {
            base.Awake();

            Transform tmpValue = null;

            _imgPicture = this.Find<Image>("Image_SkillIllust");
            _imgFrame = this.Find<Image>("Image_Board");

            _imgWeapon = this.Find<Image>("Image_Weapon");

            _imgStar = new Image[6];
            for (int k = 0; k < _imgStar.Length; ++k)
            {
                // Slot names are two-digit and start at 01, so index 0 looks up Image_Star_01.
                _imgStar[k] = this.Find<Image>(string.Format("Panel_StarGroup/Image_Star_{0}", (k + 1).ToString("00")));
            }

            _txtLevel = this.Find<Text>("Text_Level");
            _txtReinforce = this.Find<Text>("Text_ReinforceLevel");
            _imgHighlight = this.Find<Image>("Image_Highlight");
            if (null != _imgHighlight)
            {
                _imgHighlight.Hide();
            }

            _btnSkill = this.Find<Button>("Button");

            _imgTag = this.Find<Image>("Image_Tag");
            if (null != _imgTag)
            {
                // The tag label text is set once here from message 12138; later updates change
                // only the tag's sprite and visibility.
                var tmpTxtTag = _imgTag.transform.Find<Text>("Text");
                if (null != tmpTxtTag)
                {
                    tmpTxtTag.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12138);
                }
                _imgTag.Hide();
            }

            _imgLock = this.Find<Image>("Image_Tag_Lock");
            if (null != _imgLock)
            {
                _imgLock.Hide();
            }

            _imgNew = this.Find<Image>("Image_New");
            if (null != _imgNew)
            {
                _imgNew.Hide();
            }

            _txtName = this.Find<Text>("Text_SkillName");

            _txtCount = this.Find<Text>("Text_Puzzle");
            _imgPiece = this.Find<Image>("Image_Puzzle");

            _txtUseType = this.Find<Text>("Text_Active");
            // The use-type background is the child named just Image, toggled together with the
            // use-type text by SetUseType.
            _imgUseTypeBg = this.Find<Image>("Image");

            _imgMaxLevel = this.Find<Image>("Image_MaxIcon");
            if (null != _imgMaxLevel)
            {
                _imgMaxLevel.Hide();
            }

            _imgShadow = this.Find<Image>("Image_Shadow");
            if (null != _imgShadow)
            {
                _imgShadow.Hide();
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void Setup(cSkillData skillData_, Action action_ = null)
        {
            // Stored before the Update calls because each one reads _skillData instead of taking a
            // parameter.
            _skillData = skillData_;

            UpdatePicture();

            UpdateWeapon();

            UpdateGrade();

            UpdateLevelOrCount();

            UpdateReinforce();

            UpdateName();

            UpdateSkillType();

            // Tag, lock, new, max-level and highlight markers are refreshed here but not in Apply.
            UpdateTag();

            UpdateLock();

            UpdateNew();

            UpdateMaxLevel();

            UpdateHighlight();

            // A null action wires the tile's own OnClick_BtnSelf; any other action replaces it.
            // SetEvent is an extension whose handling of earlier listeners is not shown here.
            if (null != _btnSkill)
            {
                if (null == action_)
                {
                    _btnSkill.SetEvent(OnClick_BtnSelf);
                }
                else
                {
                    _btnSkill.SetEvent(action_);
                }
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void Apply()
        {
            // Refreshes only what depends on skill values, for example after ApplyReinforce
            // changes the reinforcement level; the button and marker images keep their current
            // state.
            UpdateLevelOrCount();

            UpdatePicture();

            UpdateWeapon();

            UpdateGrade();

            UpdateReinforce();

            UpdateName();

            UpdateSkillType();
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetLevel(bool isOn_)
        {
            if (null != _txtLevel)
            {
                _txtLevel.gameObject.SetActive(isOn_);
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetWeaponIcon(bool isOn_)
        {
            if (null != _imgWeapon)
            {
                _imgWeapon.gameObject.SetActive(isOn_);
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetUseType(bool isOn_)
        {
            if (null != _txtUseType)
            {
                _txtUseType.gameObject.SetActive(isOn_);
            }

            // The background follows the text, so hiding the use type hides both.
            SetUseTypeBg(isOn_);
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetUseTypeBg(bool isOn_)
        {
            if (null != _imgUseTypeBg)
            {
                _imgUseTypeBg.gameObject.SetActive(isOn_);
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetHighlight(bool isOn_)
        {
            if (null != _imgHighlight)
            {
                _imgHighlight.gameObject.SetActive(isOn_);
            }

            // The shadow always matches the highlight, so SetHighlight(false) also hides the
            // shadow.
            SetShadow(isOn_);
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetTag(bool isOn_)
        {
            if (null != _imgTag)
            {
                _imgTag.gameObject.SetActive(isOn_);
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetLock(bool isOn_)
        {
            if (null != _imgLock)
            {
                _imgLock.gameObject.SetActive(isOn_);
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetNew(bool isOn_)
        {
            if (null != _imgNew)
            {
                _imgNew.gameObject.SetActive(isOn_);
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetMaxLevel(bool isOn_)
        {
            if (null != _imgMaxLevel)
            {
                _imgMaxLevel.gameObject.SetActive(isOn_);
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetShadow(bool isOn_)
        {
            if (null != _imgShadow)
            {
                _imgShadow.gameObject.SetActive(isOn_);
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void EnableButton()
        {
            if (null == _btnSkill)
                return;

            // Turns the Button component and its target Image back on. It does not reset
            // interactable, so a tile passed through RemoveButtonEvent stays non-interactable
            // after this call.
            _btnSkill.enabled = true;
            _btnSkill.image.enabled = true;
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void DisableButton()
        {
            if (null == _btnSkill)
                return;

            // Disabling the button's Image removes both its visuals and its raycast target;
            // listeners stay attached.
            _btnSkill.enabled = false;
            _btnSkill.image.enabled = false;
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void RemoveButtonEvent()
        {
            if (null == _btnSkill)
                return;

            // Sets the button non-interactable and removes every onClick listener; a later
            // SetButtonEvent or Setup call adds a listener again.
            _btnSkill.interactable = false;
            _btnSkill.onClick.RemoveAllListeners();
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void SetButtonEvent(Action action_)
        {
            if (null == _btnSkill)
                return;

            _btnSkill.SetEvent(action_);
        }

        //============================================================================================================================
        private
        void UpdateLevelOrCount()
        {
            // A stackable material skill shows a piece count instead of a level. The maximum comes
            // from the table row for SkillIndex and ReinforcementLevel. If that row is missing the
            // method returns at once, leaving the piece image and level text in their previous
            // state.
            if (true == _skillData.IsUseType_Material && true == _skillData.IsStackable)
            {
                if (null != _txtCount)
                {
                    SkillInfoData tmpSkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(_skillData.SkillIndex, _skillData.ReinforcementLevel);
                    if (tmpSkillInfoData == null)
                        return;

                    _txtCount.text = _skillData.Count + " / " + tmpSkillInfoData.Max_StackCount;
                    _txtCount.gameObject.Show();
                }

                if (null != _imgPiece)
                {
                    _imgPiece.gameObject.Show();
                }

                if (null != _txtLevel)
                {
                    _txtLevel.gameObject.Hide();
                }
            }
            else
            {
                if (null != _txtLevel)
                {
                    // Non-stackable skills show TotalLevel with a floor of 1, formatted by
                    // ToStringLevel, and hide the piece image and count.
                    var tmpGoal = Mathf.Max(1, _skillData.TotalLevel);
                    _txtLevel.text = tmpGoal.ToStringLevel();
                    _txtLevel.gameObject.Show();
                }

                if (null != _imgPiece)
                {
                    _imgPiece.gameObject.Hide();
                }

                if (null != _txtCount)
                {
                    _txtCount.gameObject.Hide();
                }
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdatePicture()
        {
            // The icon and the entity frame are both chosen by AssetManager from the whole skill
            // data.
            var tmpImgSkillIllust = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_SkillIcon(_skillData);
            _imgPicture.SetSource(tmpImgSkillIllust);

            var tmpImgFrame = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_SkillEntityFrame(_skillData);
            _imgFrame.SetSource(tmpImgFrame);
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateWeapon()
        {
            var tmpWeaponType = _skillData.SkillInfoData.UsingWeapon;
            // If no weapon icon exists the method returns and leaves the image's previous sprite
            // and visibility unchanged.
            var tmpSprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_WeaponIcon(tmpWeaponType);
            if (null == tmpSprite)
                return;

            _imgWeapon.sprite = tmpSprite;

            _imgWeapon.gameObject.Show();
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateGrade()
        {
            // Same star rule as the skill card but with the small star sprites. Example: MaxGrade
            // 4 and Grade 2 give slots 0 and 1 filled, 2 and 3 empty, 4 and 5 hidden.
            int tmpGradeCount = Mathf.Clamp(_skillData.Grade, 1, 6);

            for (int k = 0; k < 6; ++k)
            {
                if (_skillData.SkillInfoData.MaxGrade >= k + 1)
                {
                    if (tmpGradeCount >= k + 1)
                    {
                        _imgStar[k].sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(Const.PATH_IMG_STAR, eUIAtlasType.Max);
                        _imgStar[k].gameObject.Show();
                        // <-- 별 생성
                    }
                    else
                    {
                        _imgStar[k].sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(Const.PATH_IMG_STAR_EMPTY, eUIAtlasType.Max);
                        _imgStar[k].gameObject.Show();
                        // <-- 하단 투명 별 생성
                    }
                }
                else
                {
                    _imgStar[k].gameObject.Hide();
                }
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateReinforce()
        {
            if (null == _txtReinforce)
                return;

            // On the RecordSkill panel the reinforcement text is always blank. Otherwise,
            // including when there is no lobby canvas, a positive level shows as "+N" (3 becomes
            // "+3") and zero or less shows nothing.
            if (null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby)
            {
                if (eUIPanelType.RecordSkill == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType)
                {
                    _txtReinforce.text = string.Empty;
                }
                else
                {
                    if (_skillData.ReinforcementLevel > 0)
                    {
                        _txtReinforce.text = "+" + _skillData.ReinforcementLevel.ToString();
                    }
                    else
                    {
                        _txtReinforce.text = string.Empty;
                    }
                }
            }
            else
            {
                if (_skillData.ReinforcementLevel > 0)
                {
                    _txtReinforce.text = "+" + _skillData.ReinforcementLevel.ToString();
                }
                else
                {
                    _txtReinforce.text = string.Empty;
                }
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateName()
        {
            // The name comes from the text table row for the skill index and reinforcement level;
            // with no row the current name text is kept.
            var tmpTxtSkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_SkillInfoData(_skillData.SkillIndex, _skillData.ReinforcementLevel);
            if (tmpTxtSkillInfoData == null)
                return;

            if (null != _txtName)
            {
                _txtName.text = tmpTxtSkillInfoData.Name;
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateSkillType()
        {
            if (null != _txtUseType)
            {
                // Shows the UseType value's string form in upper case.
                _txtUseType.text = _skillData.UseType.ToString().ToUpper();
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void UpdateTag()
        {
            if (null == _imgTag)
                return;

            // The tag is visible only for equipped skills; an unequipped skill just hides it and
            // keeps the old sprite.
            SetTag(_skillData.IsSlotState_Equip);

            if (_skillData.IsSlotState_Equip == true)
            {
                // The main equip sprite is used unless DataManager reports IsUnvisited and the
                // skill's CurSlotId is -1; only that combination picks the sub sprite.
                if (false == MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited || -1 != _skillData.CurSlotId)
                {
                    _imgTag.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Tag_Equip", eUIAtlasType.Frame_Cover);
                }
                else
                {
                    _imgTag.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Tag_Equip_Sub", eUIAtlasType.Frame_Cover);
                }
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void UpdateLock()
        {
            if (null == _imgLock)
                return;

            // Shows the lock image exactly when the skill is locked.
            SetLock(_skillData.IsLock);
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void UpdateNew()
        {
            // No null check is needed here because SetNew checks _imgNew itself.
            SetNew(_skillData.IsNew);
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void UpdateMaxLevel()
        {
            // The max-level icon can appear only in the Lobby scene while one of the four
            // skill-related panels is current; anywhere else it is hidden even for a skill at max
            // level.
            if (true == MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Lobby)
                && (true == MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel_CurPanelCheck(eUIPanelType.SkillMain)
                || true == MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel_CurPanelCheck(eUIPanelType.SkillUpgrade)
                || true == MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel_CurPanelCheck(eUIPanelType.RecordSkill)
                || true == MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel_CurPanelCheck(eUIPanelType.SkillDetail)))
            {
                SetMaxLevel(_skillData.IsAchieveMaxLevel);
            }
            else
            {
                SetMaxLevel(false);
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateHighlight()
        {
            // Goes through SetHighlight, so the shadow follows the highlight flag as well.
            SetHighlight(_skillData.IsHighlight);
        }

        //============================================================================================================================
        private
        void OnClick_BtnSelf()
        {
            if (null == _skillData)
                return;

            // The click sound plays only when the button carries a PlaySound component.
            if (null != _btnSkill.GetComponent<PlaySound>())
            {
                _btnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
            }

            // The skill-main panel's task state decides which handler gets the tile: each upgrade
            // mode calls the matching skill-upgrade handler, and any other state is a plain pick
            // on the skill-main panel. Both panels are reached through the lobby canvas.
            switch (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState)
            {
                case eSkillTaskState.Reinforce:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.OnClick_BtnSkillEntity_Reinforce(this);
                    break;
                case eSkillTaskState.Synthesis:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.OnClick_BtnSkillEntity_Synthesis(this);
                    break;
                case eSkillTaskState.Evolution:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.OnClick_BtnSkillEntity_Evolution(this);
                    break;
                case eSkillTaskState.Transcend:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.OnClick_BtnSkillEntity_Transcend(this);
                    break;
                case eSkillTaskState.UltimateReinforce:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.OnClick_BtnSkillEntity_UltimateReinforce(this);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.OnClick_BtnSkillEntity(this);
                    break;
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public
        void ApplyReinforce(int newReinforceLevel_, int newReinforceRate_)
        {
            // Changes only the data; the reinforcement text and anything tied to
            // ReinforcementLevel refresh only after Apply or Setup runs.
            _skillData.ReinforcementLevel = newReinforceLevel_;
            _skillData.ReinforcementRewardRate = newReinforceRate_;
        }
    }
}
