/*
 * Popup that shows a character's header (level, name, HP, attack, defence, experience) and a panel
 * of detailed combat stats, taken from one of three sources. Awake binds every text and the slider
 * by fixed child paths into two structs and wires the close button. Init picks the source. When
 * args are passed, it stores a dungeon enemy's table rows and three stat values. Otherwise it
 * falls back to DataManager.inst, which means the player's own data while IsUnvisited is true and
 * VisitData otherwise. InitStatus then fills the header through SetCharInfo and the stat panel
 * through SetCharStatus.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA {
    /// <summary>
    /// 캐릭터 상태 정보를 보여주는 팝업
    /// </summary>
    public class UIPopup_CharacterStatus : UIPopup {
        /// <summary>
        /// Widget references for the header block under CharacterInfo. Because _charInfo is a
        /// struct field, assigning its members in Awake writes into the field itself, not into a
        /// copy.
        /// </summary>
        private struct sCharInfo {
            public Text _txtLevel;
            public Text _txtName;
            public Text _txtHP;
            public Text _txtAtk;
            public Text _txtDef;
            public Text _txtExp;
            public Slider _sldExp;
        }

        /// <summary>
        /// Widget references for the detail panel under Panel_CharacterStatus. Each member is bound
        /// once in Awake and only its text is changed afterwards.
        /// </summary>
        private struct sCharStatus {
            public Text _txtCritical;                   // 크리율
            public Text _txtCriticalDamage;             // 크리뎀
            public Text _txtAccuracy;                   // 정확도
            public Text _txtBlock;                      // 블럭
            public Text _txtEvasion;                    // 회피
            public Text _txtSkillEffectAccuracy;        // 스킬효과적중
            public Text _txtEffectResist;               // 스킬효과저항
            public Text _txtBenevolenceResist;          // 인의신속[ 저항 ]
            public Text _txtJusticeResist;              // 예의인내[ 저항 ]
            public Text _txtProprietiesResist;          // 지혜용기[ 저항 ]
            public Text _txtWisdomResist;               // 신의정적[ 저항 ]
        }

        private sCharInfo _charInfo;
        private sCharStatus _charStatus;


        /// <summary>
        /// These are set only by Init from args. While both are non-null, SetCharLevel,
        /// SetCharName, SetCharStat and SetCharStatus show the enemy instead of DataManager data.
        /// </summary>
        private Dungeon_EnemyInfoData _dungeonEnemyInfoData;
        private Txt_Dungeon_EnemyInfoData _txtDungeonEnemyInfoData;
        /// <summary>
        /// Enemy HP, attack and defence sit at indexes 0, 1 and 2, copied from args 2 to 4. The
        /// values persist between Init calls and are only read while both enemy rows are set.
        /// </summary>
        private int[] _dungeonEnemyCharStat = new int[3] { 0, 0, 0 };

        // ------------------------------------------------------------------------
        protected override void Awake() {
            base.Awake();

            // All header lookups below are relative to this transform, so their paths are short
            // child paths.
            Transform charInfoPath = Find("Group_Status/Group_Character/CharacterInfo");
            // 레벨 ( Text_CharacterLevel )
            // 이름 ( Text_CharacterName )
            // HP ( Group_Status/Text_HP_Value )
            // ATK ( Group_Status/Text_ATK_Value )
            // DEF ( Group_Status/Text_DEF_Value )
            // Exp 슬라이더 ( Slider_Exp )
            // Exp 텍스트 ( Slider_Exp/Slider_ExpStringValue )            
            _charInfo._txtLevel = Extension.Find<Text>(charInfoPath, PreDef.GameObjectName.Text_CharacterLevel.ToString());
            _charInfo._txtName = Extension.Find<Text>(charInfoPath, PreDef.GameObjectName.Text_CharacterName.ToString());
            _charInfo._txtHP = Extension.Find<Text>(charInfoPath, $"Group_Status/Text_HP_Value");
            _charInfo._txtAtk = Extension.Find<Text>(charInfoPath, $"Group_Status/Text_ATK_Value");
            _charInfo._txtDef = Extension.Find<Text>(charInfoPath, $"Group_Status/Text_DEF_Value");
            // The experience text lives under the slider, so its path joins the two enum names
            // with a slash.
            _charInfo._txtExp = Extension.Find<Text>(charInfoPath, PreDef.GameObjectName.Slider_Exp.ToString() + "/" + PreDef.GameObjectName.Slider_ExpStringValue.ToString());
            _charInfo._sldExp = Extension.Find<Slider>(charInfoPath, PreDef.GameObjectName.Slider_Exp.ToString());

            // 상태값
            // - 크리    ( Panel_CharacterStatus/Image_CriticalChance/Text_CriticalChanceValue )
            // - 크리뎀  ( Panel_CharacterStatus/Image_CriticalDamage/Text_CriticalDamageValue )
            // - 정확도  ( Panel_CharacterStatus/Image_Accuracy/Text_AccuracyValue )
            // - 블록    ( Panel_CharacterStatus/Image_Blocking/Text_BlockingValue )
            // - 회피    ( Panel_CharacterStatus/Image_EvadeChance/Text_EvadeChanceValue )
            // - 스킬효율 ( Panel_CharacterStatus/Image_Effect/Text_EffectValue )
            // - 저항    ( Panel_CharacterStatus/Image_EffectResist/Text_EffectResistValue )
            // - 저항    ( Panel_CharacterStatus/Image_Resist_01/Text_Resist_01_Value )
            // - 저항    ( Panel_CharacterStatus/Image_Resist_02/Text_Resist_02_Value )
            // - 저항    ( Panel_CharacterStatus/Image_Resist_03/Text_Resist_03_Value )
            // - 저항    ( Panel_CharacterStatus/Image_Resist_04/Text_Resist_04_Value )
            Transform charStatusPath = Find("Group_Status/Group_Character/Panel_CharacterStatus");
            _charStatus._txtCritical = Extension.Find<Text>(charStatusPath, $"Image_CriticalChance/Text_CriticalChanceValue");
            _charStatus._txtCriticalDamage = Extension.Find<Text>(charStatusPath, $"Image_CriticalDamage/Text_CriticalDamageValue");
            _charStatus._txtAccuracy = Extension.Find<Text>(charStatusPath, $"Image_Accuracy/Text_AccuracyValue");
            _charStatus._txtBlock = Extension.Find<Text>(charStatusPath, $"Image_Blocking/Text_BlockingValue");
            _charStatus._txtEvasion = Extension.Find<Text>(charStatusPath, $"Image_EvadeChance/Text_EvadeChanceValue");
            _charStatus._txtSkillEffectAccuracy = Extension.Find<Text>(charStatusPath, $"Image_Effect/Text_EffectValue");
            _charStatus._txtEffectResist = Extension.Find<Text>(charStatusPath, $"Image_EffectResist/Text_EffectResistValue");
            // Resist slots are numbered by layout, not by name: slot 01 holds Benevolence, 02
            // Justice, 03 Proprieties and 04 Wisdom. SetCharStatus writes to these same fields.
            _charStatus._txtBenevolenceResist = Extension.Find<Text>(charStatusPath, $"Image_Resist_01/Text_Resist_01_Value");
            _charStatus._txtJusticeResist = Extension.Find<Text>(charStatusPath, $"Image_Resist_02/Text_Resist_02_Value");
            _charStatus._txtProprietiesResist = Extension.Find<Text>(charStatusPath, $"Image_Resist_03/Text_Resist_03_Value");
            _charStatus._txtWisdomResist = Extension.Find<Text>(charStatusPath, $"Image_Resist_04/Text_Resist_04_Value");

            // The listener is added in Awake, so it is registered once per instance rather than on
            // each Init.
            this.Find<Button>("Group_Status/Button_Close").AddEvent(OnClick_BtnClose);
        }

        // ------------------------------------------------------------------------
        public override void Show() {
            base.Show();
            SetSizeDeltaToOne();
        }

        // ------------------------------------------------------------------------
        public override void Init(params object[] args_) {
            base.Init(args_);

            // Both enemy references are cleared first, so a call without args falls back to
            // DataManager data instead of showing an enemy from an earlier call.
            _dungeonEnemyInfoData = null;
            _txtDungeonEnemyInfoData = null;
            // With args, callers must pass at least five entries: the enemy info row, its text
            // row, and three boxed int values for HP, attack and defence. A shorter array throws
            // on indexing, and a value that is not a boxed int throws on the unboxing cast.
            if (false == Extension.IsNullOrEmpty(args_)) {
                _dungeonEnemyInfoData = args_[0] as Dungeon_EnemyInfoData;
                _txtDungeonEnemyInfoData = args_[1] as Txt_Dungeon_EnemyInfoData;

                _dungeonEnemyCharStat[0] = (int)args_[2];
                _dungeonEnemyCharStat[1] = (int)args_[3];
                _dungeonEnemyCharStat[2] = (int)args_[4];

                // If either row fails its as-cast and becomes null, InitStatus is skipped and the
                // widgets keep whatever text they already held.
                if (null != _dungeonEnemyInfoData && null != _txtDungeonEnemyInfoData) {
                    InitStatus();
                }
            } else {
                // Without args, each Set method picks between the player's own data and VisitData
                // through IsUnvisited.
                InitStatus();
            }
        }

        // ------------------------------------------------------------------------
        private void InitStatus() {
            // The header is filled first, then the detail panel. The two share only the stored
            // enemy fields.
            SetCharInfo();
            SetCharStatus();
        }

        // ------------------------------------------------------------------------
        private void SetCharInfo() {
            SetCharLevel();
            SetCharName();
            SetCharStat();
            // SetCharStat runs before SetCharExp and decides whether the experience widgets are
            // visible. SetCharExp fills those widgets whatever the source.
            SetCharExp();
        }

        // ------------------------------------------------------------------------
        private void SetCharLevel() {
            // The priority is enemy rows first, then the player's own data, then VisitData. The
            // same check order is repeated in the other Set methods so the fields agree on one
            // source.
            if(null != _dungeonEnemyInfoData && null != _txtDungeonEnemyInfoData) {
                _charInfo._txtLevel.text = $"{_txtDungeonEnemyInfoData.Character_Level}";
            } else if (DataManager.inst.IsUnvisited) {
                _charInfo._txtLevel.text = $"{DataManager.inst.CharacterLevel}";
            } else {
                _charInfo._txtLevel.text = $"{DataManager.inst.VisitData.CharacterLevel}";
            }
        }

        // ------------------------------------------------------------------------
        private void SetCharName() {
            if (null != _dungeonEnemyInfoData && null != _txtDungeonEnemyInfoData) {
                _charInfo._txtName.text = _txtDungeonEnemyInfoData.Character_Name;
            } else if (DataManager.inst.IsUnvisited) {
                _charInfo._txtName.text = DataManager.inst.NickName;
            } else {
                _charInfo._txtName.text = DataManager.inst.VisitData.NickName;
            }
        }

        // ------------------------------------------------------------------------
        private void SetCharStat() {
            if (null != _dungeonEnemyInfoData && null != _txtDungeonEnemyInfoData) {
                // N0 groups thousands, so an HP of 12345 shows as 12,345 under a comma-grouping
                // culture.
                _charInfo._txtHP.text = _dungeonEnemyCharStat[0].ToString("N0");
                _charInfo._txtAtk.text = _dungeonEnemyCharStat[1].ToString("N0");
                _charInfo._txtDef.text = _dungeonEnemyCharStat[2].ToString("N0");
                // The experience widgets are hidden for enemy and visited characters; only
                // SetCharExp writes them, and it reads the player's own experience.
                _charInfo._sldExp.gameObject.Hide();
                _charInfo._txtExp.gameObject.Hide();
            } else if (DataManager.inst.IsUnvisited) {
                _charInfo._txtHP.text = DataManager.inst.TotalHealth.ToString("N0");
                _charInfo._txtAtk.text = DataManager.inst.TotalAttack.ToString("N0");
                _charInfo._txtDef.text = DataManager.inst.TotalDefence.ToString("N0");
                _charInfo._sldExp.gameObject.Show();
                _charInfo._txtExp.gameObject.Show();
            } else {
                _charInfo._txtHP.text = DataManager.inst.VisitData.TotalHealth.ToString("N0");
                _charInfo._txtAtk.text = DataManager.inst.VisitData.TotalAttack.ToString("N0");
                _charInfo._txtDef.text = DataManager.inst.VisitData.TotalDefence.ToString("N0");
                _charInfo._sldExp.gameObject.Hide();
                _charInfo._txtExp.gameObject.Hide();
            }
        }

        // ------------------------------------------------------------------------
        private void SetCharExp() {
            // Slider
            float percent = 0.0f;
            // The slider is set only when the next level's row exists, even at max level, so with
            // no such row it keeps its previous value. An experience of 300 against a Need_XP of
            // 1200 gives percent 25 and a slider value of 0.25.
            if (null != _charInfo._sldExp) {
                CharExpInfoData expInfoData = TableManager.inst.GetCharExpInfoData(DataManager.inst.CharacterLevel + 1);
                if (null != expInfoData) {
                    if (DataManager.inst.CurCharacterData.IsMaxLevel) {
                        _charInfo._sldExp.value = 1;
                    } else {
                        percent = ((float)DataManager.inst.CharacterExp / (float)expInfoData.Need_XP) * 100.0f;
                        _charInfo._sldExp.value = percent / 100;
                    }
                }
            }

            // Text
            if (null != _charInfo._txtExp) {
                // percent is only filled above when the slider exists, so without a slider it is
                // recomputed from the same row. A missing row leaves percent at 0, and the text
                // shows 0%.
                if (null == _charInfo._sldExp) {
                    CharExpInfoData expInfoData = TableManager.inst.GetCharExpInfoData(DataManager.inst.CharacterLevel + 1);
                    if (null != expInfoData) {
                        percent = ((float)DataManager.inst.CharacterExp / (float)expInfoData.Need_XP) * 100.0f;
                    }
                }

                // At max level the text shows Const.MAX_CHAR_LEVEL whatever the row lookup
                // returned. Otherwise percent goes through ToStringFloor with a % suffix, so 25
                // becomes 25%.
                if (DataManager.inst.CurCharacterData.IsMaxLevel) {
                    _charInfo._txtExp.text = Const.MAX_CHAR_LEVEL;
                }
                else {
                    _charInfo._txtExp.text = $"{percent.ToStringFloor()}%";
                }
            }
        }

        // ------------------------------------------------------------------------
        private void SetCharStatus() {

            // Enemy stats are raw table values, so each one goes through CalcTotalStat first.
            // Critical, critical damage and the four resists are then converted again by their _UI
            // helpers. The other two branches read totals that DataManager and VisitData already
            // expose.
            if (null != _dungeonEnemyInfoData && null != _txtDungeonEnemyInfoData) {
                int totalAccuracy = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Accuracy);                         // 정확도
                int totalCritical = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Critical);                         // 크리티컬( 정수 )
                int totalCriticalDamage = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Critical_Damage);            // 크리티컬 데미지
                int totalEffectAccuracy = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Effect_Accuracy);            // 스킬효율
                int totalEvasion = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Evasion);                           // 회피율
                int totalBlock = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Block);                               // 방어막
                int totalEffectResist = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Effect_Resist);                // 스킬효과저항
                int totalJusticeResist = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Justice_Resist);              // 저항 1
                int totalProprietiesResist = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Proprieties_Resist);      // 저항 2
                int totalBenevolenceResist = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Benevolence_Resist);      // 저항 3
                int totalWisdomResist = DataManager.inst.CalcTotalStat(_dungeonEnemyInfoData.Wisdom_Resist);                // 저항 4

                float totalCritical_UI = DataManager.inst.CalcCritical_UI(totalCritical);                       // 크리티컬( 퍼센트 )
                int totalCriticalDamage_UI = DataManager.inst.CalcCriticalDamage_UI(totalCriticalDamage);       // 크리티컬 데미지 퍼센트
                // Block is shown as the CalcTotalStat total with no further conversion, unlike
                // critical, critical damage and the resists.
                int totalBlock_UI = totalBlock;                                                                 // 방어막 퍼센트
                int totalJusticeResist_UI = DataManager.inst.CalcTotalStat_Resist_UI(totalJusticeResist);       // 저항 1 퍼센트
                int totalProprietiesResist_UI = DataManager.inst.CalcTotalStat_Resist_UI(totalProprietiesResist);       // 저항 2 퍼센트
                int totalBenevolenceResist_UI = DataManager.inst.CalcTotalStat_Resist_UI(totalBenevolenceResist);       // 저항 3 퍼센트
                int totalWisdomResist_UI = DataManager.inst.CalcTotalStat_Resist_UI(totalWisdomResist);       // 저항 4 퍼센트

                // 정확도
                // 크리티컬
                // 크리티컬데미지
                // 스킬효율
                // 회피
                // 방어
                // 스킬효과저항
                // 저항
                _charStatus._txtAccuracy.text               = totalAccuracy.ToString("N0");
                // Critical shows both forms: the integer total, then the _UI value with two
                // decimals in brackets. A total of 150 with a _UI value of 7.5 prints as 150
                // (7.50%).
                _charStatus._txtCritical.text               = $"{totalCritical} ({totalCritical_UI.ToString("0.00")}%)";
                // Critical damage is the int returned by CalcCriticalDamage_UI, printed with a %
                // sign and no decimals.
                _charStatus._txtCriticalDamage.text         = $"{totalCriticalDamage_UI}%";
                _charStatus._txtSkillEffectAccuracy.text    = totalEffectAccuracy.ToString("N0");
                _charStatus._txtEvasion.text                = totalEvasion.ToString("N0");
                _charStatus._txtBlock.text                  = totalBlock_UI.ToString("N0");
                _charStatus._txtEffectResist.text           = totalEffectResist.ToString("N0");
                // Each resist text gets the _UI value of the stat with the matching name, so the
                // slot order bound in Awake decides where each one appears.
                _charStatus._txtJusticeResist.text          = totalJusticeResist_UI.ToString("N0");
                _charStatus._txtProprietiesResist.text      = totalProprietiesResist_UI.ToString("N0");
                _charStatus._txtBenevolenceResist.text      = totalBenevolenceResist_UI.ToString("N0");
                _charStatus._txtWisdomResist.text           = totalWisdomResist_UI.ToString("N0");                
            }
            else if (DataManager.inst.IsUnvisited) {
                _charStatus._txtAccuracy.text = DataManager.inst.TotalAccuracy.ToString("N0");
                // Same layout and formats as the enemy branch, using totals DataManager holds for
                // the player. The visited branch below reads the same members from VisitData.
                _charStatus._txtCritical.text = $"{DataManager.inst.TotalCritical} ({DataManager.inst.TotalCritical_UI.ToString("0.00")}%)";
                _charStatus._txtCriticalDamage.text = $"{ DataManager.inst.TotalCriticalDamage_UI }%";
                _charStatus._txtSkillEffectAccuracy.text = DataManager.inst.TotalEffectAccuracy.ToString("N0");
                _charStatus._txtEvasion.text = DataManager.inst.TotalEvasion.ToString("N0");
                _charStatus._txtBlock.text = DataManager.inst.TotalBlock_UI.ToString("N0");
                _charStatus._txtEffectResist.text = DataManager.inst.TotalEffectResist.ToString("N0");
                _charStatus._txtJusticeResist.text = DataManager.inst.TotalJusticeResist_UI.ToString("N0");
                _charStatus._txtProprietiesResist.text = DataManager.inst.TotalProprietiesResist_UI.ToString("N0");
                _charStatus._txtBenevolenceResist.text = DataManager.inst.TotalBenevolenceResist_UI.ToString("N0");
                _charStatus._txtWisdomResist.text = DataManager.inst.TotalWisdomResist_UI.ToString("N0");
            } else {
                _charStatus._txtAccuracy.text = DataManager.inst.VisitData.TotalAccuracy.ToString("N0");
                _charStatus._txtCritical.text = $"{DataManager.inst.VisitData.TotalCritical} ({DataManager.inst.VisitData.TotalCritical_UI.ToString("0.00")}%)";
                _charStatus._txtCriticalDamage.text = $"{DataManager.inst.VisitData.TotalCriticalDamage_UI }%";
                _charStatus._txtSkillEffectAccuracy.text = DataManager.inst.VisitData.TotalEffectAccuracy.ToString("N0");
                _charStatus._txtEvasion.text = DataManager.inst.VisitData.TotalEvasion.ToString("N0");
                _charStatus._txtBlock.text = DataManager.inst.VisitData.TotalBlock_UI.ToString("N0");
                _charStatus._txtEffectResist.text = DataManager.inst.VisitData.TotalEffectResist.ToString("N0");
                _charStatus._txtJusticeResist.text = DataManager.inst.VisitData.TotalJusticeResist_UI.ToString("N0");
                _charStatus._txtProprietiesResist.text = DataManager.inst.VisitData.TotalProprietiesResist_UI.ToString("N0");
                _charStatus._txtBenevolenceResist.text = DataManager.inst.VisitData.TotalBenevolenceResist_UI.ToString("N0");
                _charStatus._txtWisdomResist.text = DataManager.inst.VisitData.TotalWisdomResist_UI.ToString("N0");
            }
        }

        // ------------------------------------------------------------------------
        private void OnClick_BtnClose() {
            // The popup is closed through the lobby canvas's ClosePopup.
            UIManager.inst.CanvasLobby.ClosePopup();
        }

	}

}
