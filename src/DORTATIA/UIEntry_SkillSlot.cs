/*
 * Drives one skill slot widget in the lobby UI. Awake finds the child widgets by path under the
 * slot's transform, Setup or Apply paint them from a skill data record, and a click goes to
 * whichever lobby panel is current. The record's state picks one of three layouts: locked (lock
 * cover, button disabled), empty (empty cover, button live) or filled (icon, weapon, stars, level,
 * reinforce tag and exp bar). UpdateLevel and UpdateExp seed _curSkillLevel and _curSkillExp, and
 * the SkillLevelUpDirection coroutine then reads and advances them, so a slot should be painted
 * before that animation runs.
 */
using System.Collections;
using Packet;
using Packet.Data;
using Packet.DataType;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIEntry_SkillSlot : UIControl
    {
        [SerializeField] Image _imgPicture;
        [SerializeField] Image _imgWeapon;
        [SerializeField] Image[] _imgStar;
        [SerializeField] Text _txtLevel;
        [SerializeField] Text _txtReinforceLevel;
        [SerializeField] Text _txtReinforceRate;            //강화 확률
        [SerializeField] Image _imgHighlight;
        [SerializeField] Button _btnSkill;
        [SerializeField] Slider _sldExp;
        [SerializeField] Text _txtExp;
        [SerializeField] Image _imgLockOpen;
        /// <summary>
        /// The record the slot renders. Setup or the setter replace it whole, and every Update
        /// method reads it, so Apply repaints whatever it currently holds.
        /// </summary>
        [SerializeField] cSkillData _skillData;
        [SerializeField] ParticleSystem _fxLevelUpEffect;
        /// <summary>
        /// Level currently shown in the level text. UpdateLevel floors it at 1, and
        /// SkillLevelUpDirection raises it each time the bar wraps.
        /// </summary>
        [SerializeField] private int _curSkillLevel;
        /// <summary>
        /// Raw exp stored by the last successful UpdateExp; the level-up animation starts its bar
        /// from this value.
        /// </summary>
        [SerializeField] private int _curSkillExp;
		public Image ImgPicture { get { return _imgPicture; } }
        public Image ImgWeapon { get { return _imgWeapon; }}
        public Image[] ImgStar { get { return _imgStar; } }
        public Button BtnSkill { get { return _btnSkill; } }
        public cSkillData SkillData
        {
            get { return _skillData; }
            set { _skillData = value; } 
        }
        
        protected override void Awake()
        {
            base.Awake();

            Transform traTemp = null;

            // These two images and the six stars are looked up with no null check, so the prefab
            // must contain these children for Awake to finish.
            _imgPicture = _transform.Find("Image_SkillIllust").GetComponent<Image>();
            _imgWeapon = _transform.Find("Image_Weapon").GetComponent<Image>();
            // Exactly six stars, named Image_Star_01 to Image_Star_06 through the "00" format;
            // UpdateGrade and the clamp there assume this count.
            _imgStar = new Image[6];

            for (int i = 0; i < _imgStar.Length; i++)
            {
                _imgStar[i] = _transform.Find(string.Format("Panel_StarGroup/Image_Star_{0}", (i + 1).ToString("00")))
                    .GetComponent<Image>();
            }

            // From here on the children are optional. A missing one leaves its field at the
            // serialized value, and most painters skip a null field.
            traTemp = _transform.Find("Text_Level");
            if (null != traTemp) _txtLevel = traTemp.GetComponent<Text>();

            traTemp = _transform.Find("Text_ReinforceLevel");
            if (null != traTemp) _txtReinforceLevel = traTemp.GetComponent<Text>();

            traTemp = _transform.Find("Image_Highlight");
            if (null != traTemp)
            {
                _imgHighlight = traTemp.GetComponent<Image>();
                // The highlight starts hidden; only SetHighlight turns it on.
                _imgHighlight.gameObject.Hide();
            }

            traTemp = _transform.Find("Button");
            if (null != traTemp)
                _btnSkill = traTemp.GetComponent<Button>();

            traTemp = _transform.Find("Slider_Progress");
            if (null != traTemp) _sldExp = traTemp.GetComponent<Slider>();

            traTemp = _transform.Find("Slider_Progress/Text_Progress");
            if (null != traTemp) _txtExp = traTemp.GetComponent<Text>();
            
            traTemp = _transform.Find("Text_ReinforceRate");
            if (null != traTemp) _txtReinforceRate = traTemp.GetComponent<Text>();
            
            traTemp = _transform.Find("FX_LevelUp_01");
            if (null != traTemp)
            {
                _fxLevelUpEffect = traTemp.GetComponent<ParticleSystem>();
                // The effect is stopped here so that it only plays when the level-up animation
                // reaches the target level.
                _fxLevelUpEffect.Stop();
            }

            traTemp = _transform.Find("Image_LockOpen");
            if (null != traTemp) _imgLockOpen = traTemp.GetComponent<Image>();

            traTemp = _transform.Find("Panel_StarGroup");
            if (null != traTemp) traTemp.gameObject.Show();

            // Replaces any inspector value with a fresh record until Setup or the SkillData setter
            // supplies the real one.
            _skillData = new cSkillData();
        }

        /// <summary>
        /// Stores the record and repaints it. Lock wins over Empty when both flags hold, and either
        /// state returns before the filled-slot painters run and before the click handler is
        /// rebound; LockSlot disables the button, and EmptySlot binds it itself.
        /// </summary>
        public void Setup(cSkillData skillData_)
        {
            _skillData = skillData_;
            if (skillData_.IsSlotState_Lock)
            {
                LockSlot();
                return;
            }
            if (skillData_.IsSlotState_Empty)
            {
                EmptySlot();
                return;
            }
            UpdatePicture();
            UpdateWeapon();
            UpdateGrade();
            UpdateLevel();
            UpdateReinforceLevel();
            UpdateExp();
            UpdateLockOpen();
            SetButtonEvent(OnClick_BtnSelf);
        }

        /// <summary>
        /// Does the same painting as Setup, but from the record already stored, for use after the
        /// SkillData setter ran or the record's fields changed.
        /// </summary>
        public void Apply()
        {
            if (_skillData.IsSlotState_Lock)
            {
                LockSlot();
                return;
            }
            if (_skillData.IsSlotState_Empty)
            {
                EmptySlot(); return;
            }
            UpdatePicture();
            UpdateWeapon();
            UpdateGrade();
            UpdateLevel();
            UpdateReinforceLevel();
            UpdateExp();
            UpdateLockOpen();
            SetButtonEvent(OnClick_BtnSelf);
        }
        public void ActiveSkillLevel(bool isActive_)
        {
            _txtLevel.SetActive(isActive_);
        }
        public void SetHighlight(bool isOn_)
        {
            _imgHighlight.gameObject.SetActive(isOn_);
        }
		/// <summary>
		/// targetSkillData_는 내가 강화시키려는 스킬데이터입니다. 이 스킬슬롯에 강화 확률 부과하는 함수
		/// </summary>
		public void SetReinforceRate(cSkillData targetSkillData_)
        {
            if (null == _txtReinforceRate) return;

            // The rate row is chosen by this slot's own grade, and the column by the target's
            // grade minus one. Example: this slot at grade 3 and a target at grade 2 read row 3,
            // element 1.
            int rateIndex = targetSkillData_.Grade - 1;

            SkillReinforce_RateData rateData =
                TableManager.inst.SKILL_REINFORCE_RATE.GetData(_skillData.Grade);
            // The table value is divided by 100 before the percent sign is added, so a stored 2500
            // shows as 25%.
            _txtReinforceRate.text = rateData.TargetSkill_Grade[rateIndex] / 100 + "%";

            if (!_txtReinforceRate.gameObject.activeSelf)
                _txtReinforceRate.gameObject.Show();
        }

        /// <summary>
        /// Turns the button and its image back on, since DisableButton turns both off, and clears
        /// all listeners first so that repeated Setup calls never stack handlers.
        /// </summary>
        public void SetButtonEvent(UnityEngine.Events.UnityAction action_)
        {
            if (null != _btnSkill)
            {
                _btnSkill.enabled = true;
                _btnSkill.image.enabled = true;
                _btnSkill.onClick.RemoveAllListeners();
                _btnSkill.onClick.AddListener(action_);
            }
        }
        /// <summary>
        /// Leaves the listeners in place; only SetButtonEvent turns the button back on.
        /// </summary>
        public void DisableButton()
        {
            if (null != _btnSkill)
            {
                _btnSkill.enabled = false;
                _btnSkill.image.enabled = false;
            }
        }
        /// <summary>
        /// A coroutine that animates the exp bar and level text from the shown state to
        /// NextSkillData_. Progress is counted as level times 100 plus percent into that level, so
        /// the gap becomes one number to spread over time. Example: level 3 at 40% is 340 and level
        /// 5 at 10% is 510, a gap of 170. SkillType_ is not read.
        /// </summary>
        public IEnumerator SkillLevelUpDirection(eSkillUseType	SkillType_,SkillData NextSkillData_,float LevelUpDelayTime_)
        {
            // Need_XP for a level comes from the table row for level + 1. If either row is
            // missing, the whole animation is skipped.
            var CurSkillExpInfoData	= TableManager.inst.GetSkillExpInfoData(_curSkillLevel + 1);
            var NextSkillExpInfoData = TableManager.inst.GetSkillExpInfoData(NextSkillData_.Level + 1);

            if (CurSkillExpInfoData != null && NextSkillExpInfoData != null)
            {
                var CurExp = (float)_curSkillExp / (float)CurSkillExpInfoData.Need_XP * 100.0f;
                var NextExp = (float)NextSkillData_.Exp / (float)NextSkillExpInfoData.Need_XP * 100.0f;
                var CurTotalExp = (_curSkillLevel * 100.0f) + CurExp;
                var NextTotalExp = (NextSkillData_.Level * 100.0f) + NextExp;
                var TotalExp = NextTotalExp - CurTotalExp;

                // A zero gap is replaced by 1, so the bar still moves by one percent over the
                // animation.
                TotalExp = TotalExp == 0.0f ? 1.0f : TotalExp;
				
                if (DataManager.inst.CurStageInfoData != null)
                {
                    // In these three tower stage types, an unchanged total ends the coroutine with
                    // nothing animated; elsewhere the 1-point fallback above runs.
                    if (DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.ExamTower ||
                        DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.OrdealTower ||
                        DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.HonorTower)
                    {
                        if( CurTotalExp == NextTotalExp )
                        {
                            yield break;
                        }
                    }
                }

                // This is true when no level is crossed, so the effect counts as already played
                // and never fires. Otherwise it fires once, when the target level is reached.
                var IsParticle = _curSkillLevel == NextSkillData_.Level ? true : false;
                // Each second of LevelUpDelayTime_ is split into 27 steps of 0.03 s, about 0.81 s
                // of real time per second. Example: TotalExp 150 over 3 seconds gives 50 per
                // second and about 1.85 per step, 81 steps in all. A fractional delay is rounded
                // up to whole outer passes, so 2.5 runs 3 passes and the increment is sized for 3.
                var time = 27.0f;
                var passCount = Mathf.CeilToInt(LevelUpDelayTime_);
                var AddExp = TotalExp / passCount;
                AddExp = AddExp == 0.0f ? 1.0f : AddExp;
                var Exp = AddExp / time;

                for(var i = 0; i < passCount; ++i)
                {
                    for(var j = 0; j < time; ++j)
                    {
                        yield return new WaitForSeconds(0.03f);

                        CurExp += Exp;
                        _txtExp.text = CurExp.ToStringFloor() + "%";
                        _sldExp.value = CurExp / 100.0f;

                        // Rounding lets 99.6 count as a full level, so float drift cannot leave
                        // the bar stuck just short. The excess over 100 carries into the next
                        // level: 98.9 + 1.85 = 100.75 gives one more level and a bar at 0.75. Once
                        // the target level is reached, the bar stops wrapping and the remaining
                        // steps fill it toward the target percent.
                        if(Mathf.Round(CurExp) >= 100.0f && _curSkillLevel < NextSkillData_.Level)
                        {
                            _curSkillLevel += 1;
                            _txtLevel.text = _curSkillLevel.ToStringLevel();
                            CurExp -= 100.0f;
                            _txtExp.text = CurExp.ToStringFloor() + "%";
                            _sldExp.value = CurExp / 100.0f;
                        }

                        if(!IsParticle && _curSkillLevel == NextSkillData_.Level)
                        {
                            IsParticle = true;
                            if (null != _fxLevelUpEffect)
                                _fxLevelUpEffect.Play();
                        }

                        // At the record's total max level, the bar is pinned full with the max
                        // label, which overwrites the percent written above on every later step.
                        if (_curSkillLevel == _skillData.TotalMaxLevel)
                        {
                            _txtExp.text = Const.MAX_SKILL_LEVEL;
                            _sldExp.value = 1.0f;
                        }
                    }
                }
            }
        }

        private void UpdatePicture()
        {
            // The filled-slot painters each show their widget again if it is inactive, because the
            // lock and empty layouts may have hidden it.
            _imgPicture.SetSource(AssetManager.inst.FindImage_SkillIcon(_skillData));
            if (!_imgPicture.gameObject.activeSelf)
                _imgPicture.gameObject.Show();
        }
        private void UpdateWeapon()
        {
            if (_skillData.SkillInfoData != null)
            {
                WEAPON_TYPE type = _skillData.SkillInfoData.UsingWeapon;
                // When no sprite is found, the previous weapon icon and its visibility stay as
                // they were.
                Sprite spr = AssetManager.inst.LoadSprite_WeaponIcon(type);
                if (null == spr)
                    return;
                _imgWeapon.sprite = spr;
                if (!_imgWeapon.gameObject.activeSelf)
                    _imgWeapon.gameObject.Show();
            }
        }

        private void UpdateGrade()
        {
			// The grade is clamped to the 1 to 6 star range. Stars up to the skill's MaxGrade are
			// shown: filled up to the grade, empty after it. Stars past MaxGrade are hidden, and
			// all six are hidden when SkillInfoData is null. Example: grade 2 with MaxGrade 4
			// gives two filled, two empty and two hidden stars.
			int curGrand = Mathf.Clamp(_skillData.Grade, 1, 6);
			for (int i = 0; i < 6; ++i)
			{
                if (_skillData.SkillInfoData != null &&
                    _skillData.SkillInfoData.MaxGrade >= i + 1)
				{
                    if (curGrand >= i + 1)
                    {
                        _imgStar[i].sprite = AssetManager.inst.GetSprite<Sprite>(Const.PATH_IMG_STAR, eUIAtlasType.Max);
                        _imgStar[i].gameObject.Show();
                    }
                    else
                    {
                        _imgStar[i].sprite = AssetManager.inst.GetSprite<Sprite>(Const.PATH_IMG_STAR_EMPTY, eUIAtlasType.Max);
                        _imgStar[i].gameObject.Show();
                    }
				}
				else
				{
					_imgStar[i].gameObject.Hide();
				}
			}
        }

        private void UpdateLevel()
        {
            if (null == _txtLevel)
                return;

            // The shown level is at least 1, so a TotalLevel of 0 displays as level 1. This value
            // also seeds the level-up animation.
            _curSkillLevel = Mathf.Max(1, _skillData.TotalLevel);
            _txtLevel.text = _curSkillLevel.ToStringLevel();
            if (!_txtLevel.gameObject.activeSelf)
                _txtLevel.gameObject.Show();
        }

        private void UpdateReinforceLevel()
        {
            if (null == _txtReinforceLevel)
                return;
            // A reinforcement of zero or less shows blank text, and otherwise something like +3
            // appears; the label is made visible either way.
            if (_skillData.ReinforcementLevel <= 0)
                _txtReinforceLevel.text = string.Empty;
            else
                _txtReinforceLevel.text = "+" + _skillData.ReinforcementLevel;

            if (!_txtReinforceLevel.gameObject.activeSelf)
                _txtReinforceLevel.gameObject.Show();
        }

        private void UpdateExp()
        {
            if (null == _txtExp || null == _sldExp)
                return;

            if (_skillData.IsMaxLevel)
            {
                _txtExp.text = Const.MAX_SKILL_LEVEL;
                _sldExp.value = 1f;
            }
            else
            {
                // This reads Level, while UpdateLevel shows TotalLevel. Exp is shown as a percent
                // of the next row's Need_XP, so 30 of 120 shows 25%. Without that row, the text,
                // the bar and _curSkillExp keep their old values, and the slider is not shown.
                var SkillInfoExp = TableManager.inst.GetSkillExpInfoData(_skillData.Level + 1);

                if (SkillInfoExp == null)
                {
                    return;
                }
                _curSkillExp = _skillData.Exp;
                var Value = (float) _skillData.Exp / (float) SkillInfoExp.Need_XP * 100.0f;
                _txtExp.text = Value.ToStringFloor() + "%";
                _sldExp.value = Value / 100.0f;
            }
            if (!_sldExp.gameObject.activeSelf)
                _sldExp.gameObject.Show();
        }

        private void UpdateLockOpen()
        {
            // The lock overlay belongs to LockSlot only, so filled slots hide it.
            if (null != _imgLockOpen)
                _imgLockOpen.gameObject.Hide();
        }

        /// <summary>
        /// In the lock layout the picture gets the lock cover and everything else is hidden except
        /// the lock image. The button is disabled, so a locked slot takes no clicks.
        /// </summary>
        private void LockSlot()
        {
            foreach (Image img in _imgStar)
            {
                img.gameObject.Hide();
            }

            _imgPicture.sprite = AssetManager.inst.GetSprite<Sprite>(Const.PATH_IMG_LOCKSLOT, eUIAtlasType.Frame_Cover);
            _imgWeapon.gameObject.Hide();
            _txtLevel.gameObject.Hide();

            if (null != _txtReinforceLevel)
            {
                _txtReinforceLevel.gameObject.Hide();
            }
            if (null != _sldExp)
            {
                _sldExp.gameObject.Hide();
            }
            if (null != _imgLockOpen)
            {
                _imgLockOpen.gameObject.Show();
            }

            DisableButton();
        }

        /// <summary>
        /// This matches the lock layout, but uses the empty-slot cover, keeps the lock image hidden
        /// and leaves the button bound, so an empty slot stays clickable. It is public, so callers
        /// can clear the display without changing the record.
        /// </summary>
        public void EmptySlot()
        {
            foreach (Image img in _imgStar)
            {
                img.gameObject.Hide();
            }

            _imgPicture.sprite = AssetManager.inst.GetSprite<Sprite>(Const.PATH_IMG_EMPTYSLOT, eUIAtlasType.Frame_Cover);
            _imgWeapon.gameObject.Hide();
            _txtLevel.gameObject.Hide();

            if (null != _txtReinforceLevel)
            {
                _txtReinforceLevel.gameObject.Hide();
            }
            if (null != _sldExp)
            {
                _sldExp.gameObject.Hide();
            }
            if (null != _imgLockOpen)
            {
                _imgLockOpen.gameObject.Hide();
            }

            SetButtonEvent(OnClick_BtnSelf);
        }

        /// <summary>
        /// Routes a click. While the skill panel is in reinforce mode, every click goes to the
        /// upgrade panel as a material pick, whatever the slot state or use type. Otherwise the use
        /// type picks the Active or Passive handler, and the current lobby panel type picks which
        /// panel gets it, falling back to the skill main panel. A panel that is not open gets
        /// nothing, and other use types are ignored.
        /// </summary>
        private void OnClick_BtnSelf()
        {
            if (_skillData == null || null == UIManager.inst.CanvasLobby)
            {
                return;
            }

            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.SkillMain) && 
                UIManager.inst.CanvasLobby.PanelSkillMain.SkillTaskState == eSkillTaskState.Reinforce)
            {
                _btnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
                UIManager.inst.CanvasLobby.PanelSkillUpgrade.OnClick_BtnMaterialSkillSlot_Reinforce(this);
				return;
            }

            // Outside reinforce mode, the click sound plays only for equipped slots.
            if(_skillData.IsSlotState_Equip)
                _btnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);

            switch (_skillData.UseType)
            {
                case eSkillUseType.Active:
                    switch (UIManager.inst.CanvasLobby.CurPanelType)
                    {
                        case eUIPanelType.VisitMain:
                            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.VisitMain))
                            {
                                UIManager.inst.CanvasLobby.PanelVisitMain.OnClick_BtnActiveSkillSlot(this);
                            }
                            break;
                        case eUIPanelType.GuildMatchUpStart:
                            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.GuildMatchUpStart))
                            {
                                UIManager.inst.CanvasLobby.PanelGuildMatchUpStart.OnClick_BtnActiveSkillSlot(this);
                            }
                            break;
                        case eUIPanelType.ExamTower:
                            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.ExamTower))
                            {
                                UIManager.inst.CanvasLobby.PanelExamTower.OnClick_BtnActiveSkillSlot(this);
                            }
                            break;
                        default:
                            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.SkillMain))
                            {
                                UIManager.inst.CanvasLobby.PanelSkillMain.OnClick_BtnActiveSkillSlot(this);
                            }
                            break;
                    }
                    break;
                case eSkillUseType.Passive:
                    switch (UIManager.inst.CanvasLobby.CurPanelType)
                    {
                        case eUIPanelType.VisitMain:
                            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.VisitMain))
                            {
                                UIManager.inst.CanvasLobby.PanelVisitMain.OnClick_BtnPassiveSkillSlot(this);
                            }
                            break;
                        case eUIPanelType.GuildMatchUpStart:
                            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.GuildMatchUpStart))
                            {
                                UIManager.inst.CanvasLobby.PanelGuildMatchUpStart.OnClick_BtnPassiveSkillSlot(this);
                            }
                            break;
                        case eUIPanelType.ExamTower:
                            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.ExamTower))
                            {
                                UIManager.inst.CanvasLobby.PanelExamTower.OnClick_BtnPassiveSkillSlot(this);
                            }
                            break;
                        default:
                            if (UIManager.inst.CanvasLobby.IsExistPanel(eUIPanelType.SkillMain))
                            {
                                UIManager.inst.CanvasLobby.PanelSkillMain.OnClick_BtnPassiveSkillSlot(this);
                            }
                            break;
                    }
                    break;
            }
        }
    }
}
