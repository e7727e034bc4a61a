/*
 * Drives the character talent screen. It lists six talent slots, shows the selected slot's current
 * and next effect, and upgrades the selected talent by one level or by up to five levels through a
 * server request. Awake caches every widget once, and Show refreshes everything from DataManager
 * and TableManager. A slot click sets the current selection, which fills the step texts and the
 * upgrade controls. An upgrade click resolves the target level into shared fields, sends the
 * packet, and on success plays a timed effect while updating the slot. Upgrade and reset controls
 * appear only for the player's own character, not while visiting someone else.
 */
using System.Collections; using System.Collections.Generic; using Packet; using Packet.Base; using Packet.DataType; using UnityEngine; using UnityEngine.UI; namespace DORTATIA {
public class UIPanel_CharacterTalent : UIPanel
{
    /// <summary>
    /// Display and table state for one talent slot. _table and _Txt_table hold the acquired level's
    /// rows, or the first level's rows when the talent is not yet acquired.
    /// </summary>
    class cTalentEntry
    {
        public Transform _tmAni;
        public Transform _tmCheck;

        public Image _imgPicture;
        public Text _txtName;
        public Text _txtPoint;
        public Text _txtEventPoint;

        /// <summary>
        /// Read by the selection, step and upgrade code. A five-level upgrade overwrites it with
        /// the target level before the server answers.
        /// </summary>
        public CharacterTalentData _table;
        public Txt_Character_TalentData _Txt_table;

        /// <summary>
        /// True when the character already holds this talent, so the next upgrade targets
        /// Next_Talent_Index. False means the next upgrade acquires the first level held in _table.
        /// </summary>
        public bool _isAcquisition;
    }

    /// <summary>
    /// Widgets and cached price for the reset group, filled by SetTalentReset and read when the
    /// reset button is clicked.
    /// </summary>
    struct sTalentReset
    {
        public Transform _tmPanel;

        public Image _imgPicture;
        public Text _txtMoney;

        public Button _btnReset;

        /// <summary>
        /// Price of the next reset, checked against the player's money in OnClick_BtnTalentReset
        /// together with _priceType.
        /// </summary>
        public int _needMoney;

        public ePriceType _priceType;

    }

    /// <summary>
    /// Upper notice group. The code always writes the same string into both of its texts.
    /// </summary>
    struct sTalentCurStep
    {
        public Transform _tmAni;

        public Text _txtCurInfo;
        public Text _txtNextInfo;
    }

    struct sTalentNextStep
    {
        public Transform _tmAni;

        public Text _txtCurInfo;
        public Text _txtNextInfo;
    }


    /// <summary>
    /// Pairs the upper (current level) and lower (next level) notice groups, which SetTalentStep
    /// and the upgrade effect fill.
    /// </summary>
    struct sTalentStep
    {
        public sTalentCurStep _talentCurStep;
        public sTalentNextStep _talentNextStep;
    }

    /// <summary>
    /// Cost display and the two upgrade buttons. Visible and enabled only for the player's own
    /// character when an upgrade is possible.
    /// </summary>
    struct sTalentPoint
    {
        public Transform _tmPanel;

        public Text _txtNeedPoint;
        public Text _txtPossessionPoint;

        public Button _btnTalentUpgrade;
        public Button _btnTalentUpgradeFivePoint;
    }

    /// <summary>
    /// Indexes TALENT_UPGRADE_DIRECTION_TIME, so the array needs one entry per value before Max.
    /// </summary>
    enum eTalentUpgradeDirection
    {
        CurrentLevel,
        NextLevel,


        Max,
    }

    readonly static float[] TALENT_UPGRADE_DIRECTION_TIME = { 0.3f, 0.3f }; // (index)0: 현재레벨, 1: 다음레벨
    /// <summary>
    /// Number of levels a mass upgrade may climb. The five-point button is active only when at
    /// least this many points are owned.
    /// </summary>
    readonly static int TALENT_UPGRADE_FIVE_POINT_COUNT = 5;
    /// <summary>
    /// Next_Talent_Index value that ends the mass-upgrade walk in SetTalentTableData.
    /// </summary>
    readonly static int MAX_TALENT_LEVEL_CHECK = 0;

    /// <summary>
    /// Keyed by eCharacterTalent values 0 to 5, one for each slot built in Awake.
    /// </summary>
    Dictionary<eCharacterTalent, cTalentEntry> _dictTalentEntry;
    sTalentReset _talentReset;
    sTalentStep _talentStep;
    sTalentPoint _talentPoint;

    /// <summary>
    /// Badges on the Skill, Item and Talent buttons. The index is cast to eNewMark_Hero in
    /// SetNewMark, so the order must match that enum.
    /// </summary>
    Transform[] _arrTmBadge;
    /// <summary>
    /// Both selection fields use eCharacterTalent.Max to mean nothing selected. ContainsKey guards
    /// skip any key that has no slot.
    /// </summary>
    eCharacterTalent _prevCharacterTalent;
    eCharacterTalent _curCharacterTalent;

    /// <summary>
    /// Target level of the pending upgrade. It is set by SetTalentTableData, sent by
    /// SendPkt_CharacterTalent and applied again in RecvPkt_CharacterTalent, so it must not change
    /// between click and response.
    /// </summary>
    CharacterTalentData _selectedTalentInfoData;
    Txt_Character_TalentData _selectedTalentTxtInfoData;

    /// <summary>
    /// True while the upgrade effect coroutine runs. Every click handler returns early while it is
    /// set.
    /// </summary>
    bool _isPlayTalentUpgradeDirection;



    Text charTalent_Title_Text;

    /// <summary>
    /// Looks up every widget by hierarchy path and wires the buttons. Both selections start at Max
    /// so nothing is marked.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _dictTalentEntry = new Dictionary<eCharacterTalent, cTalentEntry>();
        // Slot i is found under "UI_Entry_Talent" + i, so the scene must contain slots 0 to 5
        // named that way.
        for (int i = 0; i < 6; ++i)
        {
            eCharacterTalent type = (eCharacterTalent)i;
            cTalentEntry entry = new cTalentEntry();
            string path = "Panel_Info/Mask_List/Grid/UI_Entry_Talent" + i;
            entry._tmAni = Find(path + "/Panel_TalentEvent");
            entry._tmAni.gameObject.Hide();
            entry._tmCheck = Find(path + "/Cheak_Mark");
            entry._imgPicture = Find<Image>(path + "/Image_Frame");
            entry._txtName = Find<Text>(path + "/Text_Name");
            entry._txtPoint = Find<Text>(path + "/Text_CostVaule");
            entry._txtEventPoint = Find<Text>(path + "/Panel_TalentEvent/Text_Value");
            // type is declared inside the loop, so each lambda captures its own slot value rather
            // than the final loop value.
            Find<Button>(path + "/Button").AddEvent(() => OnClick_BtnTalentIcon(type));
            _dictTalentEntry.Add(type, entry);
        }
        _talentReset._tmPanel = Find("Panel_Info/Group_Reset");
        _talentReset._imgPicture = Find<Image>("Panel_Info/Group_Reset/Image_Icon");
        _talentReset._txtMoney = Find<Text>("Panel_Info/Group_Reset/Text_ResetCost");
        _talentReset._btnReset = Find<Button>("Panel_Info/Group_Reset/Button_Reset");
        _talentReset._btnReset.AddEvent(OnClick_BtnTalentReset);

        _talentStep._talentCurStep._tmAni = Find("Panel_Info/Group_Notice/Group_Current");
        _talentStep._talentCurStep._txtCurInfo = _talentStep._talentCurStep._tmAni.Find<Text>("Text_Notice_Pre");
        _talentStep._talentCurStep._txtNextInfo = _talentStep._talentCurStep._tmAni.Find<Text>("Text_Notice_Post");

        _talentStep._talentNextStep._tmAni = Find("Panel_Info/Group_Notice/Group_Next");
        _talentStep._talentNextStep._txtCurInfo = _talentStep._talentNextStep._tmAni.Find<Text>("Text_Notice_Pre");
        _talentStep._talentNextStep._txtNextInfo = _talentStep._talentNextStep._tmAni.Find<Text>("Text_Notice_Post");

        _talentPoint._tmPanel = Find("Panel_Info/Group_UpgradePoint");
        _talentPoint._txtNeedPoint = Find<Text>("Panel_Info/Group_UpgradePoint/Text_UpgradePointValue");
        _talentPoint._txtPossessionPoint = Find<Text>("Panel_Info/Group_Point/Text_PointValue");
        _talentPoint._btnTalentUpgrade = Find<Button>("Panel_Info/Button_SkillUP_1");
        _talentPoint._btnTalentUpgrade.AddEvent(OnClick_BtnTalentUpgrade);

        _talentPoint._btnTalentUpgradeFivePoint = Find<Button>("Panel_Info/Button_SkillUP_5");
        _talentPoint._btnTalentUpgradeFivePoint.AddEvent(OnClick_BtnTalentUpgradeFivePoint);

        // Badge order is Skill, Item, Talent, which matches the eNewMark_Hero cast in SetNewMark.
        _arrTmBadge = new Transform[3];
        _arrTmBadge[0] = Find("Button_Skill/Image_New");
        _arrTmBadge[1] = Find("Button_Item/Image_New");
        _arrTmBadge[2] = Find("Button_Talent/Image_New");

        Find<Button>("Panel_Info/Button_Help").AddEvent(OnClick_BtnHelpMain);

        Find<Button>("Button_Skill").AddEvent(OnClick_BtnSkillMain);
        Find<Button>("Button_Item").AddEvent(OnClick_BtnItemMain);
        Find<Button>("Button_PopupInfo").AddEvent(OnClick_BtnCharacterStatus);

        _prevCharacterTalent = eCharacterTalent.Max;
        _curCharacterTalent = eCharacterTalent.Max;

        charTalent_Title_Text = Find("Panel_Info/Group_Text/Text_Title").GetComponent<Text>();
    }

    /// <summary>
    /// Runs Stop when the lobby's popped panel type is SkillMain, ItemMain or CharacterCostume. It
    /// then rebuilds all slots and texts, and refreshes the reset button and badges.
    /// </summary>
    public override void Show()
    {
        base.Show();

        SetSizeDeltaToOne();

        if (MonoSingleton<UIManager>.inst.CanvasLobby.PopPanelType == eUIPanelType.SkillMain ||
            MonoSingleton<UIManager>.inst.CanvasLobby.PopPanelType == eUIPanelType.ItemMain ||
            MonoSingleton<UIManager>.inst.CanvasLobby.PopPanelType == eUIPanelType.CharacterCostume)
        {
            Stop();
        }

        // Init runs before SetTalentResetButton and SetNewMark, which read the same character data
        // but not the slots.
        Init();

        SetTalentResetButton();
        SetNewMark();
    }

    /// <summary>
    /// Clears the check mark, notice texts and cost panel so the next Show starts with no
    /// selection.
    /// </summary>
    public override void Hide()
    {
        // This must run before the selection is cleared below, because it hides the check mark of
        // the slot _curCharacterTalent names.
        InitEntryTalentCheck();
        InitTalentStep();
        InitTalentPoint();

        _curCharacterTalent = eCharacterTalent.Max;
        _prevCharacterTalent = eCharacterTalent.Max;

        base.Hide();
    }

    /// <summary>
    /// Picks a title message by mode. For the player's own character it depends on whether the
    /// current deck is the guild match-up deck. While visiting it depends on the visit type, and
    /// any visit type not listed leaves the string empty.
    /// </summary>
    public override string GetPanelName()
    {
        string _panelNameText = string.Empty;

        if (MonoSingleton<DataManager>.inst.IsUnvisited)
        {
            if (MonoSingleton<DataManager>.inst.CurDeckType == eDeckType.GuildMatchUpDeck)
            {
                //길드매치업
                _panelNameText = MonoSingleton<TableManager>.inst.GetTxtMessage(25171);               
            }
            else
            {
                _panelNameText = MonoSingleton<TableManager>.inst.GetTxtMessage(20180);
            }
        }
        else
        {
            // Friend and GuildMember share message 20664. ArenaOpponent, GuildMatchUpOpponent and
            // Somebody fall through to message 25189.
            switch (MonoSingleton<DataManager>.inst.VisitData.VisitType)
            {
                case eVisitType.Friend:
                case eVisitType.GuildMember:
                    _panelNameText = MonoSingleton<TableManager>.inst.GetTxtMessage(20664);
                    break;

                case eVisitType.ArenaOpponent:
                    //길드매치업
                case eVisitType.GuildMatchUpOpponent:
                    case eVisitType.Somebody:
                    _panelNameText = MonoSingleton<TableManager>.inst.GetTxtMessage(25189);
                    break;
            }
        }

        return _panelNameText;
    }

    /// <summary>
    /// 캐릭터 특성 초기화 시
    /// </summary>
    public void UpdateTalentReset()
    {
        // Rebuilds every slot from the new talent data and recomputes the next reset price before
        // the button and badges are refreshed.
        InitUserTalent();
        SetTalentResetButton();
        SetNewMark();

        // The selection is cleared after InitUserTalent, whose InitEntryTalentCheck still needs
        // the old key to hide its check mark.
        _curCharacterTalent = eCharacterTalent.Max;
        _prevCharacterTalent = eCharacterTalent.Max;
    }

    /// <summary>
    /// For the player's own character each badge follows DataManager's new-mark flag. While
    /// visiting, all three badges are hidden.
    /// </summary>
    public void SetNewMark()
    {
        if (MonoSingleton<DataManager>.inst.IsUnvisited)
        {
            for (int i = 0; i < _arrTmBadge.Length; ++i)
            {
                eNewMark_Hero eType = (eNewMark_Hero)i;

                bool isActive = MonoSingleton<DataManager>.inst.GetNewMark_Hero(eType);
                // In match-up talent mode the Talent badge ignores the stored flag and shows
                // whenever guild match-up points are above zero, for example 3 points shows it and
                // 0 hides it.
                if (eType == eNewMark_Hero.Talent)
                {
                    if (MonoSingleton<DataManager>.inst.CurTalentType == eTalentType.MatchUpTalent)
                    {
                        int talentPoint = MonoSingleton<DataManager>.inst.CurCharacterData.GuildMatchUp_TalentPoint;

                        isActive = talentPoint > 0 ? true : false;
                    }
                }

                // SetActive is called only when the state differs from the badge's current one.
                if (isActive != _arrTmBadge[i].gameObject.activeSelf)
                {
                    _arrTmBadge[i].gameObject.SetActive(isActive);
                }
            }
        }
        else
        {
            for (int i = 0; i < _arrTmBadge.Length; ++i)
            {
                _arrTmBadge[i].gameObject.Hide();
            }
        }
    }
    /// <summary>
    /// Sets mode-dependent visibility and the title first, then fills the slots and cost displays.
    /// </summary>
    void Init()
    {
        InitVisitDisplay();
        InitUserTalent();
    }
    /// <summary>
    /// Own character: shows the reset group, point count and upgrade buttons, and titles by talent
    /// mode (25174 for match-up, 20184 otherwise). Visiting: titles by visit type.
    /// </summary>
    void InitVisitDisplay()
    {

        if (MonoSingleton<DataManager>.inst.IsUnvisited == true)
        {
            _talentReset._tmPanel.Show();
            _talentPoint._txtPossessionPoint.transform.parent.Show();

            if (MonoSingleton<DataManager>.inst.CurTalentType == eTalentType.MatchUpTalent)
            {
                charTalent_Title_Text.text = MonoSingleton<TableManager>.inst.GetTxtMessage(25174);
            }
            else
            {
                charTalent_Title_Text.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20184);
            }
            _talentPoint._btnTalentUpgrade.Show();
            _talentPoint._btnTalentUpgradeFivePoint.Show();
        }
        else
        {
            // The hiding runs only while IsDirty_VisitTalent is set and then clears the flag.
            // Later Shows during the same visit rely on the controls staying hidden.
            if (MonoSingleton<DataManager>.inst.VisitData.IsDirty_VisitTalent)
            {
                _talentReset._tmPanel.Hide();
                _talentPoint._txtPossessionPoint.transform.parent.Hide();

                _talentPoint._btnTalentUpgrade.Hide();
                _talentPoint._btnTalentUpgradeFivePoint.Hide();

                MonoSingleton<DataManager>.inst.VisitData.IsDirty_VisitTalent = false;
            }
            // A GuildMatchUpOpponent visit uses the match-up title. Every other visit type uses
            // the normal talent title.
            switch (MonoSingleton<DataManager>.inst.VisitData.VisitType)
            {
                //길드매치업
                case eVisitType.GuildMatchUpOpponent:
                    charTalent_Title_Text.text = MonoSingleton<TableManager>.inst.GetTxtMessage(25174);
                    break;
                default:
                    charTalent_Title_Text.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20184);
                    break;
            }

        }

    }
    /// <summary>
    /// Full reset of the panel's talent state: slot contents, check mark, notice texts, cost panel
    /// and the reset price.
    /// </summary>
    void InitUserTalent()
    {
        InitEntryTalent();
        InitEntryTalentCheck();
        InitTalentStep();
        InitTalentPoint();

        SetTalentReset();
    }
    /// <summary>
    /// Fills each slot from DataManager's current talent data. Acquired talents show "level / max",
    /// for example level 3 of max 10 gives "3 / 10". Talents not yet acquired show their first
    /// level's icon and name with "0 / max".
    /// </summary>
    void InitEntryTalent()
    {
        Dictionary<eCharacterTalent, cTalentEntry>.Enumerator e = _dictTalentEntry.GetEnumerator();
        while (e.MoveNext())
        {
            eCharacterTalent type = e.Current.Key;


            cTalentEntry entry = e.Current.Value;

            // A null result means the character does not hold this talent, which leads to the
            // first-level display below.
            CharacterTalentData talentData = MonoSingleton<DataManager>.inst.GetCurTalentData(type);
            if (talentData != null)
            {
                if (talentData.Talent_Index == 0)
                {
                    return;
                }
                Txt_Character_TalentData txtTalentData =
                    MonoSingleton<TableManager>.inst.GetTxt_CharacterTalentData(talentData.Talent_Index);

                if (txtTalentData != null)
                {
                    // Storing the acquired level's rows makes later upgrades target
                    // Next_Talent_Index of this row.
                    entry._isAcquisition = true;
                    entry._table = talentData;
                    entry._Txt_table = txtTalentData;
                    entry._imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_CharacterTalent(talentData);
                    entry._txtName.text = txtTalentData.Name;
                    entry._txtPoint.text = talentData.Type_Level.ToString() + " / " +
                                           MonoSingleton<DataManager>.inst.GetMaxTalentLevel(type).ToString();
                }
            }
            else
            {
                //뛰워진 리스트는 초기값으로 보여주기
                int talentFirstIndex = MonoSingleton<DataManager>.inst.GetTalentFirstIndex(type);
                if (talentFirstIndex == 0)
                {
                    return;
                }
                CharacterTalentData firstTalentData = MonoSingleton<TableManager>.inst.GetCharacterTalentData(talentFirstIndex);
                Txt_Character_TalentData firstTxtTalentData =
                    MonoSingleton<TableManager>.inst.GetTxt_CharacterTalentData(talentFirstIndex);

                // Both the level row and its text row must exist, otherwise the slot keeps
                // whatever it showed before.
                if (firstTalentData != null && firstTxtTalentData != null)
                {
                    // With _isAcquisition false, the next upgrade targets this first level itself
                    // rather than its successor.
                    entry._isAcquisition = false;
                    entry._table = firstTalentData;
                    entry._Txt_table = firstTxtTalentData;
                    entry._imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_CharacterTalent(firstTalentData.Icon_Resource);
                    entry._txtName.text = firstTxtTalentData.Name;
                    entry._txtPoint.text = "0" + " / " +
                                           MonoSingleton<DataManager>.inst.GetMaxTalentLevel(type).ToString();
                }
            }
        }
    }

    /// <summary>
    /// Hides only the current selection's check mark. When the selection is Max, there is no slot
    /// to touch.
    /// </summary>
    void InitEntryTalentCheck()
    {
        if (_dictTalentEntry.ContainsKey(_curCharacterTalent))
            _dictTalentEntry[_curCharacterTalent]._tmCheck.gameObject.Hide();
    }
    /// <summary>
    /// Empties all four notice texts so no previous selection's descriptions remain.
    /// </summary>
    void InitTalentStep()
    {
        _talentStep._talentCurStep._txtCurInfo.text = string.Empty;
        _talentStep._talentCurStep._txtNextInfo.text = string.Empty;
        _talentStep._talentNextStep._txtCurInfo.text = string.Empty;
        _talentStep._talentNextStep._txtNextInfo.text = string.Empty;
    }
    /// <summary>
    /// Returns the cost panel and upgrade buttons to their hidden, disabled state until a slot is
    /// selected. It still shows the owned point count.
    /// </summary>
    void InitTalentPoint()
    {
        _talentPoint._tmPanel.gameObject.Hide();
        _talentPoint._btnTalentUpgrade.DisableEx();
        _talentPoint._btnTalentUpgradeFivePoint.DisableEx();
        _talentPoint._txtNeedPoint.text = string.Empty;

        // Match-up talent mode draws on GuildMatchUp_TalentPoint. The normal mode draws on
        // TalentPoint. The same split appears in SetTalentResetButton and SetTalentPoint.
        if (MonoSingleton<DataManager>.inst.CurTalentType == eTalentType.MatchUpTalent)
        {
            _talentPoint._txtPossessionPoint.text = MonoSingleton<DataManager>.inst.CurCharacterData.GuildMatchUp_TalentPoint.ToStringMoney();
        }
        else
        {
            _talentPoint._txtPossessionPoint.text = MonoSingleton<DataManager>.inst.CurCharacterData.TalentPoint.ToStringMoney();
        }
    }

    /// <summary>
    /// Called after a successful upgrade. It writes the new level's rows into the selected slot and
    /// marks it acquired, so the next upgrade starts from that level.
    /// </summary>
    void SetEntryTalent(CharacterTalentData table_, Txt_Character_TalentData Txt_table_)
    {
        if (_dictTalentEntry.ContainsKey(_curCharacterTalent))
        {
            cTalentEntry entry = _dictTalentEntry[_curCharacterTalent];

            entry._isAcquisition = true; // 현재 선택한 특성은 취득 했다
            entry._table = table_;
            entry._Txt_table = Txt_table_;
            entry._imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_CharacterTalent(table_);
            entry._txtName.text = Txt_table_.Name;
            entry._txtPoint.text = table_.Type_Level.ToString() + " / " +
                                   MonoSingleton<DataManager>.inst.GetMaxTalentLevel(_curCharacterTalent).ToString();
        }
    }

    /// <summary>
    /// Shows the selected slot's notice texts. It sets up the cost panel and upgrade buttons only
    /// for the player's own character, so visits never enable upgrades.
    /// </summary>
    void SetCurChoiceTalent()
    {
        if (_dictTalentEntry.ContainsKey(_curCharacterTalent))
        {
            CharacterTalentData sCtdTalentData = _dictTalentEntry[_curCharacterTalent]._table;
            Txt_Character_TalentData sTCTDTxtTalentData =
                _dictTalentEntry[_curCharacterTalent]._Txt_table;

            if (sCtdTalentData != null && sTCTDTxtTalentData != null)
            {
                SetTalentStep(sCtdTalentData, sTCTDTxtTalentData);

                if (MonoSingleton<DataManager>.inst.IsUnvisited)
                {
                    SetTalentPoint(sCtdTalentData);
                }

            }
        }
    }
    /// <summary>
    /// Computes the price of the next reset from the stored reset count. The row for count + 1 is
    /// fetched, so with 2 resets done, row 3's price and currency are shown and cached.
    /// </summary>
    void SetTalentReset()
    {
        int resetCount = MonoSingleton<DataManager>.inst.CharacterTalentResetCount;

        int maxResetCount = MonoSingleton<TableManager>.inst.CHAR_TALENT_RESET.GetMaxCount();
        // A count above the table maximum is written back as max − 1. For example, with max 5 and
        // count 7, the count becomes 4 and row 5 is looked up.
        if (resetCount > maxResetCount) // 맥스 카운트를 넘어갔다면...
        {
            MonoSingleton<DataManager>.inst.CharacterTalentResetCount = maxResetCount - 1;
        }

        // The count is re-read so the lookup uses the clamped value.
        resetCount = MonoSingleton<DataManager>.inst.CharacterTalentResetCount;
        CharTalentResetInfoData tCharTalentResetInfoData =
            MonoSingleton<TableManager>.inst.GetCharTalentResetInfoData(resetCount + 1);
        if (tCharTalentResetInfoData != null)
        {
            _talentReset._imgPicture.sprite =
                MonoSingleton<AssetManager>.inst.LoadIcon_PriceType(tCharTalentResetInfoData.PriceType);
            _talentReset._txtMoney.text = tCharTalentResetInfoData.PriceValue.ToStringMoney();

            _talentReset._needMoney = tCharTalentResetInfoData.PriceValue;
            _talentReset._priceType = tCharTalentResetInfoData.PriceType;
        }
    }
    /// <summary>
    /// Enables reset only when some points have been spent, which is computed as character level
    /// minus unspent points.
    /// </summary>
    void SetTalentResetButton()
    {
        int cLv = MonoSingleton<DataManager>.inst.CharacterLevel;

        int talentPoint = 0;
        if (MonoSingleton<DataManager>.inst.CurTalentType == eTalentType.MatchUpTalent)
        {
            talentPoint = MonoSingleton<DataManager>.inst.CurCharacterData.GuildMatchUp_TalentPoint;
        }
        else
        {
            talentPoint = MonoSingleton<DataManager>.inst.CurCharacterData.TalentPoint;
        }
        // Example: level 30 with 30 unspent points gives 0 and disables the button; 25 unspent
        // points gives 5 and enables it.
        int useTalentPoint = cLv - talentPoint;

        if (useTalentPoint == 0)
            _talentReset._btnReset.DisableEx();
        else
            _talentReset._btnReset.EnableEx();
    }

    /// <summary>
    /// Acquired: the upper group shows this level's description, and the lower group shows the next
    /// level's description, or message 20826 at max level. Not acquired: the upper group shows
    /// message 20183 and the lower group shows the first level's description.
    /// </summary>
    void SetTalentStep(CharacterTalentData table_, Txt_Character_TalentData Txt_table_)
    {
        if (_dictTalentEntry[_curCharacterTalent]._isAcquisition)
        {
            // 획득했다면
            _talentStep._talentCurStep._txtNextInfo.text =
                _talentStep._talentCurStep._txtCurInfo.text = Txt_table_.Description;

            // At max level there is no next row to describe, so a fixed message replaces the
            // next-level text.
            if (table_.Type_Level == MonoSingleton<DataManager>.inst.GetMaxTalentLevel(_curCharacterTalent))
            {
                _talentStep._talentNextStep._txtNextInfo.text =
                    _talentStep._talentNextStep._txtCurInfo.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20826);
            }
            else
            {
                Txt_Character_TalentData Next_Txt_table =
                    MonoSingleton<TableManager>.inst.GetTxt_CharacterTalentData(table_.Next_Talent_Index);
                if (Next_Txt_table != null)
                {
                    _talentStep._talentNextStep._txtNextInfo.text =
                        _talentStep._talentNextStep._txtCurInfo.text = Next_Txt_table.Description;
                }
            }
        }
        else
        {
            // 선택 했다면(획득과는 다른개념)
            _talentStep._talentCurStep._txtNextInfo.text =
                _talentStep._talentCurStep._txtCurInfo.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20183);

            // For an unacquired talent, table_ is the first level, which is what the next upgrade
            // would grant.
            _talentStep._talentNextStep._txtNextInfo.text =
                _talentStep._talentNextStep._txtCurInfo.text = Txt_table_.Description;
        }
    }

    /// <summary>
    /// Shows owned points and decides whether upgrading is possible. It is blocked at max level or
    /// with zero points, otherwise the cost panel and the single upgrade button are enabled.
    /// </summary>
    void SetTalentPoint(CharacterTalentData table_)
    {
        int _ownTalentPoint = 0;
        if (MonoSingleton<DataManager>.inst.CurTalentType == eTalentType.MatchUpTalent)
        {
            _talentPoint._txtPossessionPoint.text =
               MonoSingleton<DataManager>.inst.CurCharacterData.GuildMatchUp_TalentPoint.ToStringMoney();

            _ownTalentPoint =  MonoSingleton<DataManager>.inst.CurCharacterData.GuildMatchUp_TalentPoint;
        }
        else
        {
            _talentPoint._txtPossessionPoint.text =
                MonoSingleton<DataManager>.inst.CurCharacterData.TalentPoint.ToStringMoney();

            _ownTalentPoint = MonoSingleton<DataManager>.inst.CurCharacterData.TalentPoint;
        }

        // Example: level 4 of max 4 gives false regardless of points; level 2 with 0 points gives
        // false; level 2 with 3 points gives true.
        bool isUse = true;
        if (table_.Type_Level == MonoSingleton<DataManager>.inst.GetMaxTalentLevel(_curCharacterTalent))
        {
            isUse = false;
        }
        else if (_ownTalentPoint == 0)
        {
            isUse = false;
        }

        if (isUse == false)
        {
            _talentPoint._tmPanel.gameObject.Hide();
            _talentPoint._btnTalentUpgrade.DisableEx();
            _talentPoint._btnTalentUpgradeFivePoint.DisableEx();
        }
        else
        {
            _talentPoint._tmPanel.gameObject.Show();
            _talentPoint._btnTalentUpgrade.EnableEx();

            // With 3 points only the single upgrade is available; with 5 or more the five-level
            // button becomes active too.
            bool isUseFivePoint = _ownTalentPoint >= TALENT_UPGRADE_FIVE_POINT_COUNT;
            _talentPoint._btnTalentUpgradeFivePoint.Active(isUseFivePoint);

            // Cost shown is for the level the next upgrade grants: this row's Active_Point when
            // not acquired, the next row's otherwise. It is followed by "/" and
            // TALENT_UPGRADE_FIVE_POINT_COUNT, so a cost of 1 shows "1/5".
            if (_dictTalentEntry[_curCharacterTalent]._isAcquisition == false)
                _talentPoint._txtNeedPoint.text = table_.Active_Point.ToString() +
                    "/" + (TALENT_UPGRADE_FIVE_POINT_COUNT).ToString();
            else
            {
                // A missing next row leaves the cost text as it was.
                CharacterTalentData Next_table =
                    MonoSingleton<TableManager>.inst.GetCharacterTalentData(table_.Next_Talent_Index);
                if (Next_table != null)
                    _talentPoint._txtNeedPoint.text = Next_table.Active_Point.ToString() +
                    "/" + (TALENT_UPGRADE_FIVE_POINT_COUNT).ToString();
            }
        }
    }

    /// <summary>
    /// Resolves the upgrade target into _selectedTalentInfoData and _selectedTalentTxtInfoData for
    /// SendPkt_CharacterTalent and RecvPkt_CharacterTalent, and sets the slot's "+N" event text.
    /// </summary>
    void SetTalentTableData(bool isUseMasePoint_)
    {
        if (_dictTalentEntry.ContainsKey(_curCharacterTalent))
        {
            var origTable = _dictTalentEntry[_curCharacterTalent]._table;
            var origTxTable = _dictTalentEntry[_curCharacterTalent]._Txt_table;

            if (origTable != null && origTxTable != null)
            {
                // 만약 현재 표시 되어 있는 특성이 취득한 특성이 아니라면...
                if (_dictTalentEntry[_curCharacterTalent]._isAcquisition == false)
                {
                    // Not acquired: the slot's stored first level is the target.
                    _selectedTalentInfoData = origTable;
                    _selectedTalentTxtInfoData = origTxTable;
                }
                else
                {
                    // 가리키고 있는 인덱스에서 한단계 더 레벨 업 된다
                    _selectedTalentInfoData = MonoSingleton<TableManager>.inst
                                                .GetCharacterTalentData(origTable.Next_Talent_Index);
                    // Either lookup can return null, for example past the last level. The click
                    // handlers then send nothing.
                    _selectedTalentTxtInfoData = MonoSingleton<TableManager>.inst
                                                    .GetTxt_CharacterTalentData(origTable.Next_Talent_Index);
                }

                // The mass path climbs up to four more levels from the first target, stopping when
                // Next_Talent_Index equals MAX_TALENT_LEVEL_CHECK.
                if (isUseMasePoint_)
                {
                    if (_selectedTalentInfoData == null || _selectedTalentTxtInfoData == null)
                    {
                        return;
                    }

                    // Counts levels gained, starting with the first target.
                    int eventPoint = 1;

                    // Example: acquired at level 2 with max 6. The target starts at 3, the loop
                    // moves to 4, 5 and 6 (eventPoint 4), then stops because level 6's
                    // Next_Talent_Index is 0. The event text reads "+4".
                    for (int i = 1; i < TALENT_UPGRADE_FIVE_POINT_COUNT; ++i)
                    {
                        if (_selectedTalentInfoData.Next_Talent_Index == MAX_TALENT_LEVEL_CHECK)
                        {
                            break;
                        }

                        ++eventPoint;
                        _selectedTalentInfoData = MonoSingleton<TableManager>.inst
                                                .GetCharacterTalentData(_selectedTalentInfoData.Next_Talent_Index);
                    }
                    // The text row is looked up once, for the final level the walk reached.
                    _selectedTalentTxtInfoData = MonoSingleton<TableManager>.inst
                                             .GetTxt_CharacterTalentData(_selectedTalentInfoData.Talent_Index);

                    // The slot's rows are replaced here with the final target, before the server
                    // has answered.
                    _dictTalentEntry[_curCharacterTalent]._txtEventPoint.text = "+" + eventPoint.ToString();
                    _dictTalentEntry[_curCharacterTalent]._table = _selectedTalentInfoData;
                    _dictTalentEntry[_curCharacterTalent]._Txt_table = _selectedTalentTxtInfoData;
                }
                else
                {
                    // A single upgrade always gains one level, and the slot's rows stay unchanged
                    // until SetEntryTalent runs on success.
                    _dictTalentEntry[_curCharacterTalent]._txtEventPoint.text = "+1";
                }
            }
        }
    }

    /// <summary>
    /// Applies a successful upgrade to the UI. It starts the effect, stores the new level in the
    /// slot, and refreshes reset availability, the cost panel and badges.
    /// </summary>
    void UpdateTalentUpgrade(CharacterTalentData table_, Txt_Character_TalentData Txt_table_)
    {
        if (table_ == null || Txt_table_ == null)
        {
            return;
        }

        // The coroutine runs up to its first wait before the next line, so the upper notice text
        // is set before the slot is updated.
        StartCoroutine(PlayeTalentUpgradeDirection(table_, Txt_table_));

        // table_ becomes the slot's acquired level, so SetTalentPoint below reads the next cost
        // from it.
        SetEntryTalent(table_, Txt_table_);

        SetTalentResetButton();
        SetTalentPoint(table_);
        SetNewMark();
    }

    /// <summary>
    /// Two-phase upgrade effect. Phase one restarts the slot's event animation, plays a sound and
    /// shows the new level's description, then waits 0.3 seconds. Phase two shows the next level or
    /// max-level message, then waits 0.3 seconds. The back button is disabled and clicks are
    /// blocked for the duration.
    /// </summary>
    IEnumerator PlayeTalentUpgradeDirection(CharacterTalentData table_, Txt_Character_TalentData Txt_table_)
    {
        // The selected type is captured so the guards below can detect a change of selection
        // during the waits.
        eCharacterTalent type = _curCharacterTalent;
        if (_dictTalentEntry.ContainsKey(type))
        {
            MonoSingleton<UIManager>.inst.DisableBackButton();

            _isPlayTalentUpgradeDirection = true;
            // Hiding then showing restarts the event animation even if it was already visible from
            // an earlier upgrade.
            _dictTalentEntry[type]._tmAni.gameObject.Hide();
            _dictTalentEntry[type]._tmAni.gameObject.Show();

            StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX(1115, 0f));
            // Each guard ends the effect early, hiding the slot's event animation, when the
            // selection moved or the running flag was cleared.
            if (type != _curCharacterTalent || _isPlayTalentUpgradeDirection == false)
            {
                _dictTalentEntry[type]._tmAni.gameObject.Hide();
                yield break;
            }


            _talentStep._talentCurStep._tmAni.animation.Play();

            // Sets three of the four notice texts. The lower group's Pre text keeps its old value
            // until phase two.
            _talentStep._talentCurStep._txtNextInfo.text = _talentStep._talentNextStep._txtNextInfo.text =
            _talentStep._talentCurStep._txtCurInfo.text = Txt_table_.Description;
            yield return new WaitForSeconds(TALENT_UPGRADE_DIRECTION_TIME[(int)eTalentUpgradeDirection.CurrentLevel]);
            if (type != _curCharacterTalent || _isPlayTalentUpgradeDirection == false)
            {
                _dictTalentEntry[type]._tmAni.gameObject.Hide();
                yield break;
            }


            // Phase two mirrors SetTalentStep's next-level logic, using the captured type.
            _talentStep._talentNextStep._tmAni.animation.Play();

            if (table_.Type_Level == MonoSingleton<DataManager>.inst.GetMaxTalentLevel(type))
            {
                _talentStep._talentNextStep._txtNextInfo.text =
                    _talentStep._talentNextStep._txtCurInfo.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20826);
            }
            else
            {
                Txt_Character_TalentData Next_Txt_table =
                    MonoSingleton<TableManager>.inst.GetTxt_CharacterTalentData(table_.Next_Talent_Index);
                if (Next_Txt_table != null)
                {
                    _talentStep._talentNextStep._txtNextInfo.text =
                        _talentStep._talentNextStep._txtCurInfo.text = Next_Txt_table.Description;
                }
            }

            yield return new WaitForSeconds(TALENT_UPGRADE_DIRECTION_TIME[(int)eTalentUpgradeDirection.NextLevel]);
            // Clearing the flag re-enables every click handler.
            _isPlayTalentUpgradeDirection = false;

            MonoSingleton<UIManager>.inst.EnableBackButton();
        }
        yield break;
    }


    /// <summary>
    /// Opens help panel 1200 unless the upgrade effect is running.
    /// </summary>
    void OnClick_BtnHelpMain()
    {
        if(_isPlayTalentUpgradeDirection)
        {
            return;
        }

        MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 1200, true);
    }

    /// <summary>
    /// Visiting with a dirty skill flag requests the visited account's skill list. Any other case
    /// loads the skill storage data and then replaces this panel with SkillMain.
    /// </summary>
    void OnClick_BtnSkillMain()
    {
        if(_isPlayTalentUpgradeDirection)
        {
            return;
        }

        if (MonoSingleton<DataManager>.inst.IsUnvisited == false &&
            MonoSingleton<DataManager>.inst.VisitData.IsDirty_VisitSkill == true)
        {
            switch (MonoSingleton<DataManager>.inst.VisitData.VisitType)
            {
                case eVisitType.Friend:
                    // Friend visits read the account number from the friend list entry at
                    // FriendIndex. Other visit types use VisitData.AccountSN directly.
                    int FriendIndex = MonoSingleton<DataManager>.inst.VisitData.FriendIndex;
                    cFriendData friendData_ = MonoSingleton<DataManager>.inst.ListGameFriend[FriendIndex];
                    long FriendAccountSN = friendData_.FRIEND_SUMMARY_DATA.AccountSN;
                    MonoSingleton<UIManager>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendSkillList(FriendAccountSN);
                    break;
                default:
                    long AccountSN = MonoSingleton<DataManager>.inst.VisitData.AccountSN;
                    MonoSingleton<UIManager>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendSkillList(AccountSN);
                    break;
            }
        }
        else
        {
            // The panel switch runs in the load callback, so it happens only after the skill data
            // has arrived.
            MonoSingleton<DataManager>.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, () =>
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.PopPanel();
                MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillMain);
            });
        }
    }
    /// <summary>
    /// Same flow as the skill button, using the item list request and ItemStorage/ItemMain.
    /// </summary>
    void OnClick_BtnItemMain()
    {
        if(_isPlayTalentUpgradeDirection)
        {
            return;
        }
        if (MonoSingleton<DataManager>.inst.IsUnvisited == false &&
            MonoSingleton<DataManager>.inst.VisitData.IsDirty_VisitItem == true)
        {
            switch (MonoSingleton<DataManager>.inst.VisitData.VisitType)
            {
                case eVisitType.Friend:
                    int FriendIndex = MonoSingleton<DataManager>.inst.VisitData.FriendIndex;
                    cFriendData friendData_ = MonoSingleton<DataManager>.inst.ListGameFriend[FriendIndex];
                    long FriendAccountSN = friendData_.FRIEND_SUMMARY_DATA.AccountSN;
                    MonoSingleton<UIManager>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendItemList(FriendAccountSN);
                    break;
                default:
                    long AccountSN = MonoSingleton<DataManager>.inst.VisitData.AccountSN;
                    MonoSingleton<UIManager>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendItemList(AccountSN);
                    break;
            }
        }
        else
        {
            // PopPanel runs before OpenPanelEx, so the item panel replaces this one instead of
            // stacking on it.
            MonoSingleton<DataManager>.inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage, () =>
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.PopPanel();
                MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ItemMain);
            });
        }
    }


    void OnClick_BtnCharacterStatus()
    {
        if(_isPlayTalentUpgradeDirection)
        {
            return;
        }

        MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterStatus);
    }


    /// <summary>
    /// Opens the reset confirmation popup only if the player can pay the cached price. Gold and
    /// Cash are the only currencies handled; any other price type does nothing.
    /// </summary>
    void OnClick_BtnTalentReset()
    {
        if(_isPlayTalentUpgradeDirection)
        {
            return;
        }

        // 비용에 따른 팝업

        if (_talentReset._priceType == ePriceType.Gold)     //골드비용
        {
            // The popup opens only when CheckMoney returns true.
            if (MonoSingleton<UIManager>.inst.CheckMoney(eMoneyType.Gold, _talentReset._needMoney) == true)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterTalentReset);
            }
        }
        else if (_talentReset._priceType == ePriceType.Cash) // 캐쉬 비용
        {
            if (MonoSingleton<UIManager>.inst.CheckMoney(eMoneyType.Cash, _talentReset._needMoney) == true)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterTalentReset);
            }
        }
    }

    /// <summary>
    /// Single-level upgrade. It is ignored while a packet is in flight, during the effect, or with
    /// no slot selected.
    /// </summary>
    void OnClick_BtnTalentUpgrade()
    {
        if (MonoSingleton<NetworkManager>.inst.IsSendingPacket || _isPlayTalentUpgradeDirection ||
            _curCharacterTalent == eCharacterTalent.Max)
        {
            return;
        }

        // Must run first: it fills the shared target fields that the null check and the packet
        // read.
        SetTalentTableData(false);

        if (_selectedTalentInfoData != null && _selectedTalentTxtInfoData != null)
        {
            SendPkt_CharacterTalent(false);
        }
    }

    /// <summary>
    /// Same as the single upgrade, but SetTalentTableData walks up to five levels and the packet
    /// asks for a mass upgrade.
    /// </summary>
    void OnClick_BtnTalentUpgradeFivePoint()
    {
        if (MonoSingleton<NetworkManager>.inst.IsSendingPacket || _isPlayTalentUpgradeDirection ||
            _curCharacterTalent == eCharacterTalent.Max)
        {
            return;
        }

        SetTalentTableData(true);

        if (_selectedTalentInfoData != null && _selectedTalentTxtInfoData != null)
        {
            SendPkt_CharacterTalent(true);
        }
    }


    /// <summary>
    /// Selecting a slot moves the check mark and refreshes the notice and cost displays.
    /// Re-clicking the selected slot does nothing.
    /// </summary>
    void OnClick_BtnTalentIcon(eCharacterTalent type_)
    {
        if(_isPlayTalentUpgradeDirection)
        {
            return;
        }

        if (type_ == _curCharacterTalent)
        {
            return;
        }
        _isPlayTalentUpgradeDirection = false;
        // The selection is updated before SetCurChoiceTalent, which reads _curCharacterTalent.
        _curCharacterTalent = type_;
        if (_dictTalentEntry.ContainsKey(_curCharacterTalent))
            _dictTalentEntry[_curCharacterTalent]._tmCheck.gameObject.Show();

        SetCurChoiceTalent();

        // The previous mark is hidden after the new one is shown. The two always differ because
        // re-selection returns early.
        if (_dictTalentEntry.ContainsKey(_prevCharacterTalent))
            _dictTalentEntry[_prevCharacterTalent]._tmCheck.gameObject.Hide();

        _prevCharacterTalent = type_;
    }

    /// <summary>
    /// Sends the upgrade request. It identifies the talent by type, talent mode and mass flag
    /// rather than by target index.
    /// </summary>
    void SendPkt_CharacterTalent(bool isUseMasePoint_)
    {
        PKTCharacterTalent pktNewCharacterTalent = new PKTCharacterTalent();
        pktNewCharacterTalent.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
        pktNewCharacterTalent.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
        pktNewCharacterTalent.CharacterSN = MonoSingleton<DataManager>.inst.CharacterSN;
        // Purchase_Cash and Type come from the resolved target row, so SetTalentTableData must
        // have run first.
        pktNewCharacterTalent.PurchaseCash = _selectedTalentInfoData.Purchase_Cash;

        pktNewCharacterTalent.CharacterTalentType = _selectedTalentInfoData.Type;
        pktNewCharacterTalent.TalentType = MonoSingleton<DataManager>.inst.CurTalentType;
        pktNewCharacterTalent.IsUseMassPoint = isUseMasePoint_;
        MonoSingleton<NetworkManager>.inst.SendPacket(pktNewCharacterTalent, RecvPkt_CharacterTalent);
    }

    /// <summary>
    /// On success, the new cash and both point pools are stored, the target index is recorded in
    /// DataManager and the UI upgrade runs. Any other result code shows a one-button popup.
    /// </summary>
    void RecvPkt_CharacterTalent(IPacket pkt_)
    {
        PKTCharacterTalentResult pktRecvCharacterTalent = pkt_ as PKTCharacterTalentResult;
        switch (pktRecvCharacterTalent.ResultCode)
        {
            case PKTCharacterTalentResult.eResultCode.SUCCEED:
                // Both point pools are updated together because the server returns both counts.
                MonoSingleton<GameManager>.inst.UpdateCash(pktRecvCharacterTalent.Cash);
                MonoSingleton<GameManager>.inst.UpdateCharacterTalentPoint(pktRecvCharacterTalent.CharacterTalentPoint,pktRecvCharacterTalent.CharacterTalentPointMatchUp);

                if (_selectedTalentInfoData != null && _selectedTalentTxtInfoData != null)
                {
                    // DataManager's record is updated before UpdateTalentUpgrade, whose
                    // SetTalentPoint and max-level checks read DataManager.
                    MonoSingleton<DataManager>.inst.SetCurTalentIndex(_selectedTalentInfoData.Type,
                                                                      _selectedTalentInfoData.Talent_Index);
                    UpdateTalentUpgrade(_selectedTalentInfoData, _selectedTalentTxtInfoData);
                }
                // Sent on every success, even when the target fields were null and the UI was not
                // updated.
                MonoSingleton<DataManager>.inst.SendPkt_ChatMemberInfomationChange();
                break;

            default:
                // The result packet and code are passed on, and the panel state stays unchanged on
                // failure.
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(pktRecvCharacterTalent,
                                                                             pktRecvCharacterTalent.ResultCode);
                break;
        }
    }
}
}
