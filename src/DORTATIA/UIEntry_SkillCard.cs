/*
 * Drives a large detail card for a single skill, filling its frame, 3D illustration, weapon icon,
 * stars, level, experience bar, text, stats, cooldown and puzzle-piece count from one cSkillData.
 * Awake resolves every child widget by hierarchy path and hides the stat group and close button.
 * Load is a coroutine that fetches the illustration prefab through AssetManager and stores it in
 * _prfbSkillIllust. Setup then stores the data and runs each Update step, all of which read the
 * shared _skillData. Load must finish before Setup for the illustration to appear; otherwise
 * UpdatePicture clears the picture texture.
 */
using UnityEngine.UI;


namespace DORTATIA
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIEntry_SkillCard : UIControl
    {
        // sprite
        [SerializeField]
        private Image _imgFrame;

        [SerializeField]
        private RawImage _rimgPicture;

        [SerializeField]
        private Image _imgWeapon;

        /// <summary>
        /// Six star slots, filled in Awake from Image_Star_0 to Image_Star_5 and indexed 0 to 5 by
        /// UpdateGrade.
        /// </summary>
        [SerializeField]
        private Image[] _imgStar = null;

        [SerializeField]
        private Text _txtLevel;

        [SerializeField]
        private Text _txtReinforce;

        [SerializeField]
        private Text _txtHero;

        [SerializeField]
        private Text _txtName;

        [SerializeField]
        private Text _txtEffectType;

        [SerializeField]
        private Text _txtEffectDesc;

        [SerializeField]
        private Text _txtCoolTime;

        [SerializeField]
        private Text _txtExp;

        [SerializeField]
        private Slider _sldExpBar;

        // Puzzle
        [SerializeField]
        private Transform _tmPieceRoot;

        [SerializeField]
        private Text _txtCount;

        // status
        [SerializeField]
        private Transform _tmStatRoot;

        [SerializeField]
        private Text _txtHealth;

        [SerializeField]
        private Text _txtAttack;

        [SerializeField]
        private Text _txtDefence;

        // button
        [SerializeField]
        private Button _btnClose;

        /// <summary>
        /// Illustration prefab handed back by AssetManager in Load and instantiated under the
        /// illustration camera by UpdatePicture; null until Load's callback runs.
        /// </summary>
        [SerializeField]
        private GameObject _prfbSkillIllust;

        /// <summary>
        /// Skill being shown; every Update method reads it, so Setup assigns it before calling
        /// them.
        /// </summary>
        [SerializeField]
        private cSkillData _skillData;

        //============================================================================================================================

        protected override
        void Awake()
        {
            base.Awake();

            Transform tmpValue = null;

            // sprite
            _imgFrame = Find<Image>("Image_CardBG");

            // The card picture is a RawImage because it displays a render texture from a camera,
            // not a sprite; see UpdatePicture.
            _rimgPicture = Find<RawImage>("Mask_CardIllust/Image_CardIllust_FX");
            Extension.Show(_rimgPicture);

            _imgWeapon = Find<Image>("Image_SkillWeapon");

            _imgStar = new Image[6];
            for (int i = 0; i < _imgStar.Length; ++i)
            {
                _imgStar[i] = Find<Image>(string.Format("Panel_StarGroup/Image_Star_{0}", i));
            }

            // Level text is looked up by plain Find and kept only when found, so _txtLevel may
            // stay null and UpdateLevel checks for that.
            tmpValue = Find("Text_LevelValue");
            if (null != tmpValue)
            {
                // 텍스트
                _txtLevel = tmpValue.GetComponent<Text>();
            }

            _txtHero = this.Find<Text>("Text_SkillName_Hero");
            _txtName = this.Find<Text>("Text_SkillName");
            _txtEffectType = this.Find<Text>("Text_SkillEffect");
            _txtEffectDesc = this.Find<Text>("Text_SkillEffectText");
            _txtCoolTime = this.Find<Text>("Text_SkillCoolTame");
            _txtExp = this.Find<Text>("Slider_Exp/Slider_ExpStringValue");
            _sldExpBar = this.Find<Slider>("Slider_Exp");

            // puzzle
            _tmPieceRoot = Find("Group_Puzzle");

            // Puzzle count and stat texts are searched under their group roots, not from this
            // control's root.
            _txtCount = Extension.Find<Text>(_tmPieceRoot, "Text_PuzzleValue");

            // status
            _tmStatRoot = Find("Group_Stat");

            _txtHealth = Extension.Find<Text>(_tmStatRoot, "Text_LifeValue");
            _txtAttack = Extension.Find<Text>(_tmStatRoot, "Text_AttackValue");
            _txtDefence = Extension.Find<Text>(_tmStatRoot, "Text_DefValue");

            // The stat group starts hidden and becomes visible only when UpdateStat runs.
            Extension.Hide(_tmStatRoot);

            _txtReinforce = this.Find<Text>("Text_ReinforceLevel");

            _txtExp = this.Find<Text>("Slider_Exp/Slider_ExpStringValue");
            _sldExpBar = this.Find<Slider>("Slider_Exp");

            // button
            _btnClose = this.Find<Button>("Button_Close");
            Extension.Hide(_btnClose);

            // Gives the field a non-null placeholder until Load or Setup replaces it.
            _skillData = new cSkillData();
        }

        //============================================================================================================================

        //----------------------------------------------------------------------------------------------------------------------------
        public IEnumerator Load(cSkillData skillData_)
        {
            // Stores the data first so the card holds this skill even while the illustration is
            // still loading.
            _skillData = skillData_;

            // Yields until AssetManager's LoadSkillIllust coroutine ends; the callback receives a
            // Transform and only its GameObject is kept as the prefab to clone.
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSkillIllust(skillData_, tm_ =>
            {
                _prfbSkillIllust = tm_.gameObject;
            }));
        }

        //----------------------------------------------------------------------------------------------------------------------------
        public void Setup(cSkillData skillData_)
        {
            // Stored before the Update calls because each of them reads _skillData rather than
            // taking a parameter.
            _skillData = skillData_;

            UpdateFrame();

            UpdatePicture();

            UpdateWeapon();

            UpdateGrade();

            UpdateLevel();

            UpdateExp();

            UpdateReinforce();

            UpdateText();

            UpdateStat();

            UpdateCoolTime();

            UpdatePiece();
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateFrame()
        {
            // AssetManager picks the frame sprite from the whole skill data; SetSource applies it
            // to the frame image.
            var tmpSprite = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_SkillCardFrame(_skillData);
            _imgFrame.SetSource(tmpSprite);
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdatePicture()
        {
            // Without a loaded prefab the picture texture is set to null, so calling Setup without
            // yielding Load leaves the card picture empty.
            if (null != _prfbSkillIllust)
            {
                // The scene holds one illustration camera node; its children are destroyed first
                // so only the new illustration is left in front of it. GameObject.Destroy is
                // deferred to the end of the frame, so the loop over the children is not
                // disturbed.
                var tmpCameraTransform = GameObject.Find("World_Canvas_Lobby/Node_SkillIllust/Camera_SkillIllust").transform;
                foreach (Transform tmpTransform in tmpCameraTransform)
                {
                    GameObject.Destroy(tmpTransform.gameObject);
                }

                // Clones the prefab and puts it at the camera node's local origin with no
                // rotation, so it lands at the same spot every time.
                var tmpGameObject = GameObject.Instantiate(_prfbSkillIllust) as GameObject;
                tmpGameObject.transform.SetParent(tmpCameraTransform);
                tmpGameObject.transform.localPosition = Vector3.zero;
                tmpGameObject.transform.localRotation = Quaternion.identity;

                // The RawImage shows the lobby render texture that this camera draws into, not the
                // prefab itself.
                _rimgPicture.texture = MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.RTexSkillIllust;
            }
            else
            {
                _rimgPicture.texture = null;
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateWeapon()
        {
            var tmpWeaponType = _skillData.SkillInfoData.UsingWeapon;
            // A missing weapon icon returns early and leaves the image's sprite and visibility as
            // they were.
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
            // 별 갯수 
            int tmpGradeCount = Mathf.Clamp(_skillData.Grade, 1, 6);

            // 별 이미지
            for (int k = 0; k < 6; ++k)
            {
                // A star slot is used only up to the skill's MaxGrade. Below the clamped grade it
                // shows a filled big star, and up to MaxGrade an empty one. Example: MaxGrade 5,
                // Grade 3 gives slots 0 to 2 filled, 3 and 4 empty, 5 hidden. A grade of 0 is
                // clamped to 1 and shows one filled star.
                if (_skillData.SkillInfoData.MaxGrade >= k + 1)
                {
                    if (tmpGradeCount >= k + 1)
                    {
                        _imgStar[k].sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(Const.PATH_IMG_STARBIG, eUIAtlasType.Max);
                        _imgStar[k].gameObject.Show();
                        // <-- 별 생성
                    }
                    else
                    {
                        _imgStar[k].sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(Const.PATH_IMG_STARBIG_EMPTY, eUIAtlasType.Max);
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
        void UpdateLevel()
        {
            if (null == _txtLevel)
                return;

            // A TotalLevel of 0 or less is shown as 1.
            int tmpLevel = Mathf.Max(1, _skillData.TotalLevel);
            _txtLevel.text = tmpLevel.ToString();
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateExp()
        {
            // At max level the text reads MAX and the bar is full, so no experience table lookup
            // is needed.
            if (true == _skillData.IsMaxLevel)
            {
                _txtExp.text = "MAX";

                _sldExpBar.value = 1.0f;
            }
            else
            {
                // XP needed for the next level comes from the table row for Level + 1. Example:
                // Exp 30 with Need_XP 120 gives 25, which ToStringFloor formats for the "{0}%"
                // text, and a slider value of 0.25.
                SkillExpInfoData tmpSkillExpInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillExpInfoData(_skillData.Level + 1);
                float tmpPercentage = ((float)_skillData.Exp / (float)tmpSkillExpInfoData.Need_XP) * 100.0f;

                _txtExp.text = string.Format("{0}%", tmpPercentage.ToStringFloor());

                _sldExpBar.value = tmpPercentage / 100.0f;
            }
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateReinforce()
        {
            if (null == _txtReinforce)
                return;

            _txtReinforce.text = _skillData.ReinforcementLevel.ToString();
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateText()
        {
            _txtHero.text = _skillData.SkillTxtInfoData.TypeName;
            // When a hero type name is present the skill name is centred vertically; when it is
            // empty the name moves to the top.
            if (false == _txtHero.text.IsNullOrEmptyString())
            {
                _txtName.alignment = TextAnchor.MiddleCenter;
            }
            else
            {
                _txtName.alignment = TextAnchor.UpperCenter;
            }

            _txtName.text = _skillData.SkillTxtInfoData.Name;

            // The use-type label starts as message 12092, the same message used for active skills,
            // and is replaced by message 12093 for passive or 12094 for material skills.
            string tmpUseType = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12092);
            if (true == _skillData.IsUseType_Active)
            {
                tmpUseType = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12092);
            }
            else if (true == _skillData.IsUseType_Passive)
            {
                tmpUseType = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12093);
            }
            else if (true == _skillData.IsUseType_Material)
            {
                tmpUseType = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12094);
            }

            _txtEffectType.text = tmpUseType;

            _txtEffectDesc.text = _skillData.SkillTxtInfoData.Des;
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateStat()
        {
            // Group_Stat may not exist in this prefab; when it is missing the stat texts are
            // skipped.
            if (null == _tmStatRoot)
                return;

            _tmStatRoot.Show();
            // "N0" prints whole numbers with group separators, for example 12345 as 12,345 in an
            // English culture.
            _txtHealth.text = _skillData.CalcHealth.ToString("N0");
            _txtAttack.text = _skillData.CalcAttack.ToString("N0");
            _txtDefence.text = _skillData.CalcDefence.ToString("N0");
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdateCoolTime()
        {
            // CoolDown is divided by 1000 before formatting, so a value of 15000 is shown as 15.
            _txtCoolTime.text = (_skillData.SkillInfoData.CoolDown / 1000).ToString("N0");
        }

        //----------------------------------------------------------------------------------------------------------------------------
        private
        void UpdatePiece()
        {
            // The puzzle group shows only for a stackable material skill, as "Count /
            // Max_StackCount", for example 3 / 10. Every other skill hides it.
            if (true == _skillData.IsUseType_Material && true == _skillData.IsStackable)
            {
                _tmPieceRoot.Show();

                _txtCount.text = _skillData.Count + " / " + _skillData.SkillInfoData.Max_StackCount;
            }
            else
            {
                _tmPieceRoot.Hide();
            }
        }
    }
}
