/*
 * Fills a character summary widget with a picture, grade icon, level, name, experience bar, and
 * health, attack and defence totals. Awake binds each child widget by name. Start calls UpdateAll
 * once, and the public Update methods can be called again later to refresh single parts. Each
 * Update method reads DataManager.inst, using the player's own values while IsUnvisited is true
 * and DataManager.inst.VisitData otherwise. Experience is always read from the player's own data,
 * and UpdateStat hides the experience widgets whenever VisitData is the source.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIEntry_CharacterInfo : UIControl
    {
        /// <summary>
        /// These are inspector references. Awake replaces each one whenever its named child is
        /// found, so a value set in the inspector survives only when that lookup returns null.
        /// </summary>
        [SerializeField]
        private Image _imgPicture;
        [SerializeField]
        private Image _imgGrade;
        [SerializeField]
        private Text _txtLevel;
        [SerializeField]
        private Text _txtName;
        [SerializeField]
        private Slider _sldExp;
        [SerializeField]
        private Text _txtExp;
        [SerializeField]
        private Text _txtHealth;
        [SerializeField]
        private Text _txtAttack;
        [SerializeField]
        private Text _txtDefence;

        //-------------------------------------------------------------------------------------------------------------
        protected override void Awake() {
            base.Awake();

            // findTrans is reused for every lookup and reassigned before each null test, so a
            // missing child leaves only its own field untouched.
            Transform findTrans = null;
            
            // Picture, grade and the three stat texts are looked up through _transform.Find, while
            // level, name and experience use the inherited Find. Both take a child path string
            // built from the PreDef name enum.
            findTrans = _transform.Find(PreDef.GameObjectName.Image_KakaotalkPhoto.ToString());
            if (null != findTrans) {
                _imgPicture = findTrans.GetComponent<Image>();
            }
            
            findTrans = _transform.Find(PreDef.GameObjectName.Image_Rank.ToString());
            if (null != findTrans) {
                _imgGrade = findTrans.GetComponent<Image>();
            }

            findTrans = Find(PreDef.GameObjectName.Text_CharacterLevel.ToString());
            if(null != findTrans) {
                _txtLevel = findTrans.GetComponent<Text>();
            }

            findTrans = Find(PreDef.GameObjectName.Text_CharacterName.ToString());
            if (null != findTrans) {
                _txtName = findTrans.GetComponent<Text>();
            }

            findTrans = Find(PreDef.GameObjectName.Slider_Exp.ToString());
            if (null != findTrans) {
                _sldExp = findTrans.GetComponent<Slider>();
            }

            // The experience text sits under the slider, so its path joins the two enum names with
            // a slash, in the form Slider_Exp/Slider_ExpStringValue.
            findTrans = Find(PreDef.GameObjectName.Slider_Exp.ToString() + "/" + PreDef.GameObjectName.Slider_ExpStringValue.ToString());
            if (null != findTrans) {
                _txtExp = findTrans.GetComponent<Text>();
            }

            findTrans = _transform.Find(PreDef.GameObjectName.Text_LifeValue.ToString());
            if (null != findTrans) {
                _txtHealth = findTrans.GetComponent<Text>();
                // The three stat texts are filled here with the player's own totals. N0 groups
                // thousands, so 12345 shows as 12,345 under a comma-grouping culture. Start later
                // rewrites these texts through UpdateStat, which may switch them to VisitData.
                _txtHealth.text = DataManager.inst.TotalHealth.ToString("N0");
            }

            findTrans = _transform.Find(PreDef.GameObjectName.Text_AttValue.ToString());
            if (null != findTrans) {
                _txtAttack = findTrans.GetComponent<Text>();
                _txtAttack.text = DataManager.inst.TotalAttack.ToString("N0");
            }

            findTrans = _transform.Find(PreDef.GameObjectName.Text_DefValue.ToString());
            if (null != findTrans) {
                _txtDefence = findTrans.GetComponent<Text>();
                _txtDefence.text = DataManager.inst.TotalDefence.ToString("N0");
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        protected override void Start() {
            // This runs one full refresh after Awake has bound the widgets.
            UpdateAll();
        }

        //-------------------------------------------------------------------------------------------------------------
        public void UpdateAll() {
            // UpdateExp runs before UpdateStat, so the show or hide that UpdateStat applies to the
            // experience widgets is their final state.
            UpdatePicture();
            UpdateLevel();
            UpdateName();
            UpdateExp();
            UpdateStat();
            UpdateGrade();
        }

        //-------------------------------------------------------------------------------------------------------------
        public void UpdatePicture() {
            // Each Update method returns early when its widget is missing, so a layout without
            // that child simply skips it.
            if (null == _imgPicture)
                return;


            // When IsUnvisited is true, the icon uses the player's own costume index; otherwise it
            // uses VisitData's costume index.
            if (DataManager.inst.IsUnvisited) {
                _imgPicture.sprite = AssetManager.inst.LoadIcon_Costume(DataManager.inst.CostumeIndex);
            } else {
                _imgPicture.sprite = AssetManager.inst.LoadIcon_Costume(DataManager.inst.VisitData.CostumeIndex);
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        public void UpdateLevel() {
            if (null == _txtLevel)
                return;


            if (DataManager.inst.IsUnvisited) {
                // The level is interpolated as a plain number with no grouping, unlike the N0 stat
                // texts.
                _txtLevel.text = $"{DataManager.inst.CharacterLevel}";
            } else {
                _txtLevel.text = $"{DataManager.inst.VisitData.CharacterLevel}";
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        public void UpdateName() {
            if (null == _txtName)
                return;

            if (DataManager.inst.IsUnvisited) {
                _txtName.text = DataManager.inst.NickName;
            } else {
                _txtName.text = DataManager.inst.VisitData.NickName;
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        public void UpdateExp() {
            // Slider
            float percent = 0.0f;

            // The slider block must run before the text block, because the text reuses the percent
            // computed here.
            if (null != _sldExp) {
                // The needed experience is read from the next level's table row, so at the last
                // level this lookup may return null.
                CharExpInfoData expInfoData = TableManager.inst.GetCharExpInfoData(DataManager.inst.CharacterLevel + 1);
                // At max level the bar is set full no matter what the table returns. Otherwise the
                // fill is experience divided by the next level's Need_XP: 250 of 1000 gives
                // percent 25 and slider 0.25. If the row is missing and the level is not max, the
                // slider keeps its previous value and percent stays 0.
                if (DataManager.inst.CurCharacterData.IsMaxLevel) {
                    _sldExp.value = 1;
                } else if (null != expInfoData) {
                    percent = ((float)DataManager.inst.CharacterExp / (float)expInfoData.Need_XP) * 100.0f;
                    _sldExp.value = percent / 100;
                }
            }

            // Text
            if(null != _txtExp) {
                // percent is only computed above when a slider exists, so without one it is
                // recomputed here from the same table row.
                if (null == _sldExp) {
                    CharExpInfoData expInfoData = TableManager.inst.GetCharExpInfoData(DataManager.inst.CharacterLevel + 1);
                    if (null != expInfoData) {
                        percent = ((float)DataManager.inst.CharacterExp / (float)expInfoData.Need_XP) * 100.0f;
                    }
                }

                // At max level the text reads MAX. Otherwise percent goes through ToStringFloor
                // with a % suffix, so the 25 above shows as 25%, and a missing row shows 0%.
                if (DataManager.inst.CurCharacterData.IsMaxLevel) {
                    _txtExp.text = "MAX";
                }
                else {
                    _txtExp.text = $"{percent.ToStringFloor()}%";
                }
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        public void UpdateStat() {
            // Besides the stat texts, this method also switches the experience widgets: shown for
            // the player's own data and hidden for VisitData, which matches UpdateExp reading
            // experience only from the player.
            if (DataManager.inst.IsUnvisited) {
                if (null != _txtHealth) {
                    _txtHealth.text = DataManager.inst.TotalHealth.ToString("N0");
                }

                if (null != _txtAttack) {
                    _txtAttack.text = DataManager.inst.TotalAttack.ToString("N0");
                }

                if (null != _txtDefence) {
                    _txtDefence.text = DataManager.inst.TotalDefence.ToString("N0");
                }

                if (null != _sldExp) {
                    _sldExp.gameObject.Show();
                }

                if(null != _txtExp) {
                    _txtExp.gameObject.Show();
                }
            } else {
                if (null != _txtHealth) {
                    _txtHealth.text = DataManager.inst.VisitData.TotalHealth.ToString("N0");
                }

                if (null != _txtAttack) {
                    _txtAttack.text = DataManager.inst.VisitData.TotalAttack.ToString("N0");
                }

                if (null != _txtDefence) {
                    _txtDefence.text = DataManager.inst.VisitData.TotalDefence.ToString("N0");
                }

                if(null != _sldExp) {
                    _sldExp.gameObject.Hide();
                }

                if(null != _txtExp) {
                    _txtExp.gameObject.Hide();
                }
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        public void UpdateGrade() {
            if (null == _imgGrade)
                return;

            if (DataManager.inst.IsUnvisited) {
                // The grade comes from CurCharacterData for the player and from VisitData
                // otherwise, through the same icon loader.
                _imgGrade.sprite = AssetManager.inst.LoadIcon_CharacterGrade(DataManager.inst.CurCharacterData.CharacterGrade);
            } else {
                _imgGrade.sprite = AssetManager.inst.LoadIcon_CharacterGrade(DataManager.inst.VisitData.CharacterGrade);
            }
        }
    }
}
