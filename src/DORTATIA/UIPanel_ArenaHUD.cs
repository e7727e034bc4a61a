/*
 * Runs the arena battle HUD: a player and an opponent panel with name, level, HP and timed buff
 * icons, a six-button skill bar whose cooldown and reserve labels are handed to CoolTime
 * components, a countdown timer, a camera toggle and a one-line chat tooltip. Awake looks up the
 * widgets by hierarchy path, so it must run before any setter. Start then resets the timer from
 * the current stage data and initializes the skill buttons. MainUpdate ticks the countdown and
 * expires buff icons on each call, while game code pushes state in through the public setters. A
 * chat tooltip is stored in _curChatToolTip, laid out by a coroutine, and hidden again after a
 * fixed delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Define = Packet.Define;
using Packet.DataType;

namespace DORTATIA
{
    public class UIPanel_ArenaHUD : UIPanel
    {
        /// <summary>
        /// Widgets of one character panel. It is held by value in _arrCharUI, so its fields must be
        /// written through the array element, as Awake does, because a local copy would change only
        /// the copy.
        /// </summary>
        struct sCharUI
        {
            public Image _imgCharIcon;
            public Image _imgGrade;
            public Text _txtName;
            public Text _txtLevel;
            public Text _txtHP;
            public Slider _sldHP;
            /// <summary>
            /// One entry per buff icon slot, ARENA_BUFF_ICON_COUNT long. Entries are only added in
            /// Awake and are reused after that.
            /// </summary>
            public List<cSpellInfo> _listSpellInfo;
        }

        /// <summary>
        /// The single chat line. The color, message, width and position arrays are indexed by
        /// eChatMsg, and each SetChatToolTip replaces them with the caller's arrays.
        /// </summary>
        struct sChatToolTipUI
        {
            public Transform _tmContent;
            public Image _imgGrade;
            public Text[] _arrTxtChatMsg;
            public Color[] _arrColor;
            public string[] _arrMessage;
            public float[] _arrWidth;
            public float[] _arrPosX;
            /// <summary>
            /// Anchored x position given to the grade image.
            /// </summary>
            public float _gradeX;
            /// <summary>
            /// Decides which text parts SetChatToolTipEnable shows.
            /// </summary>
            public eChatMessageType _chatType;
        }

        /// <summary>
        /// Parallel arrays of six, one entry per skill button. Slot numbers passed to the skill
        /// methods index them directly, so a slot outside 0 to 5 throws.
        /// </summary>
        struct sSkillUI
        {
            public Image[] _arrBackIcon;
            public Image[] _arrIcon;
            public Image[] _arrClass;
            public CoolTime[] _arrCoolTime;
        }

        struct sStageUI
        {
            public Text _txtTime;
            /// <summary>
            /// The countdown runs only while this is false. ClearStage sets it to true, so it has
            /// to be cleared through IsAdvancedTime before the timer moves.
            /// </summary>
            public bool _isAdvancedTime;
            /// <summary>
            /// Remaining seconds, taken down one whole second at a time.
            /// </summary>
            public float _advancedTime;
            /// <summary>
            /// Last whole-second value of Time.realtimeSinceStartup seen by UpdateAdvancedTime.
            /// When it changes, a new second has begun.
            /// </summary>
            public float _nextAdvancedSecond;
        }

        struct sSystemUI
        {
            public tempCameraValue _camera;
        }

        /// <summary>
        /// Two entries, indexed by eTargetType.
        /// </summary>
        sCharUI[] _arrCharUI = null;
        sStageUI _stageUI = new sStageUI();
        sSkillUI _skillUI = new sSkillUI();
        sSystemUI _systemUI = new sSystemUI();
        sChatToolTipUI _curChatToolTip = new sChatToolTipUI();

        /// <summary>
        /// Looked up once and cached by SetSkillWeaponIcon.
        /// </summary>
        BaseObject _myCharObject;


        //public

        public bool IsAdvancedTime
        {
            // Setting true stops the countdown in UpdateAdvancedTime, and setting false lets it
            // run.
            get { return _stageUI._isAdvancedTime; }
            set { _stageUI._isAdvancedTime = value; }
        }

        public float ArenaPlayTime
        {
            // Gives the remaining countdown seconds, not the elapsed time. Once the timer hits
            // zero it stays at 0.
            get { return _stageUI._advancedTime; }
            private set { }
        }

        //protected

        protected override void Awake()
        {
            base.Awake();

            // Only two slots, so the eTargetType casts below must give 0 and 1.
            _arrCharUI = new sCharUI[2];

            _arrCharUI[(int)eTargetType.Player]._imgCharIcon = Find<Image>("Panel_Player/Image_CharacterCostume");
            _arrCharUI[(int)eTargetType.Player]._imgGrade = Find<Image>("Panel_Player/Image_Rank");
            _arrCharUI[(int)eTargetType.Player]._txtName = Find<Text>("Panel_Player/Text_AccountName");
            _arrCharUI[(int)eTargetType.Player]._txtLevel = Find<Text>("Panel_Player/Text_AccountLevel");
            _arrCharUI[(int)eTargetType.Player]._txtHP = Find<Text>("Panel_Player/Slider_CharacterHP/Text_CharacterHPValue");
            _arrCharUI[(int)eTargetType.Player]._sldHP = Find<Slider>("Panel_Player/Slider_CharacterHP");
            _arrCharUI[(int)eTargetType.Player]._listSpellInfo = new List<cSpellInfo>();
            // Each buff icon starts hidden, with its slot number as its starting _index. After
            // that, SetSpell and UpdateCheckSpellTime manage both.
            for (int i = 0; i < Const.ARENA_BUFF_ICON_COUNT; i++)
            {
                cSpellInfo addSpellInfo = new cSpellInfo();
                string path = "Panel_Player/Panel_PlayerBuff/Icon_Buff" + i;
                addSpellInfo._imgIcon = Find<Image>(path);
                addSpellInfo._imgIcon.gameObject.Hide();
                addSpellInfo._index = i;
                _arrCharUI[(int)eTargetType.Player]._listSpellInfo.Add(addSpellInfo);
            }

            _arrCharUI[(int)eTargetType.Opponent]._imgCharIcon = Find<Image>("Panel_PlayerEnemy/Image_CharacterCostume");
            _arrCharUI[(int)eTargetType.Opponent]._imgGrade = Find<Image>("Panel_PlayerEnemy/Image_Rank");
            _arrCharUI[(int)eTargetType.Opponent]._txtName = Find<Text>("Panel_PlayerEnemy/Text_AccountName");
            _arrCharUI[(int)eTargetType.Opponent]._txtLevel = Find<Text>("Panel_PlayerEnemy/Text_AccountLevel");
            _arrCharUI[(int)eTargetType.Opponent]._txtHP = Find<Text>("Panel_PlayerEnemy/Slider_CharacterHP/Text_CharacterHPValue");
            _arrCharUI[(int)eTargetType.Opponent]._sldHP = Find<Slider>("Panel_PlayerEnemy/Slider_CharacterHP");
            _arrCharUI[(int)eTargetType.Opponent]._listSpellInfo = new List<cSpellInfo>();
            for (int i = 0; i < Const.ARENA_BUFF_ICON_COUNT; i++)
            {
                cSpellInfo addSpellInfo = new cSpellInfo();
                string path = "Panel_PlayerEnemy/Panel_PlayerBuff/Icon_Buff" + i;
                addSpellInfo._imgIcon = Find<Image>(path);
                addSpellInfo._imgIcon.gameObject.Hide();
                addSpellInfo._index = i;
                _arrCharUI[(int)eTargetType.Opponent]._listSpellInfo.Add(addSpellInfo);
            }

            _stageUI._txtTime = Find<Text>("Panel_Top/Panel_Time/Text_Time");

            // Buttons are named Button_0 to Button_5. Each needs Icon_Back, Icon and Icon_Class
            // children and a CoolTime on the button itself.
            _skillUI._arrBackIcon = new Image[6];
            _skillUI._arrIcon = new Image[6];
            _skillUI._arrClass = new Image[6];
            _skillUI._arrCoolTime = new CoolTime[6];

            for (int i = 0; i < 6; i++)
            {
                string path = "Panel_SkillBtn/Button_" + i;
                _skillUI._arrBackIcon[i] = Find<Image>(path + "/Icon_Back");
                _skillUI._arrIcon[i] = Find<Image>(path + "/Icon");
                _skillUI._arrClass[i] = Find<Image>(path + "/Icon_Class");
                _skillUI._arrCoolTime[i] = Find<CoolTime>(path);
            }

            _systemUI._camera = Find<tempCameraValue>("Panel_RT/Toggle_CameraPos");

            // SetChatToolTipData replaces these arrays of six with the caller's arrays. Only
            // _arrTxtChatMsg keeps its size, and five of its entries are filled below by eChatMsg.
            _curChatToolTip._arrTxtChatMsg = new Text[6];
            _curChatToolTip._arrMessage = new string[6];
            _curChatToolTip._arrWidth = new float[6];
            _curChatToolTip._arrPosX = new float[6];

            _curChatToolTip._tmContent = Find("Panel_RT/Panel_ChatLine");
            // Clicking the chat line hides it before its delay runs out.
            _curChatToolTip._tmContent.GetComponent<Button>().AddEvent(OnClick_BtnChatToolTip);

            // The line stays hidden until the first tooltip arrives.
            _curChatToolTip._tmContent.gameObject.Hide();
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName]
                = _curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_NickName");
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst]
                = _curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_MessageFirst");
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst]
                = _curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_LinkFirst");
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast]
                = _curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_LinkLast");
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast]
                = _curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_MessageLast");
            _curChatToolTip._imgGrade = _curChatToolTip._tmContent.Find<Image>("Content/UI_Entry_Chat/Image_Grade");

            Find<Button>("Panel_RT/Button_Setting").AddEvent(OnClick_BtnPause);
            Find<Button>("Panel_RT/Button_Chat").AddEvent(OnClick_BtnChat);
        }

        protected override void Start()
        {
            base.Start();

            // Clear needs the widgets found in Awake and the current stage data.
            Clear();
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            // When stage chat is on, the chat panel opens together with the HUD.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.IsStageChat)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.OpenPanelEx(eUIPanelType.ChatMain);
            }
        }

        public override void MainUpdate()
        {
            base.MainUpdate();

            // Both updates assume one call per frame. The timer watches real-time seconds, and the
            // buffs subtract Time.deltaTime.
            UpdateAdvancedTime();
            UpdateCheckSpellTime();
        }

        //public

        public void PanelActive(bool isActive_)
        {
            // Does nothing when the battle canvas has no arena HUD, so callers need not check
            // first.
            if (!MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsExistPanel_ArenaHUD) return;

            if (isActive_)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.OpenPanelEx(eUIPanelType.ArenaHUD);
            }
            else
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.BackwardPanel();
            }
        }

        public void SetCharIcon(eTargetType type_, int costumeIdx_)
        {
            Sprite sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(costumeIdx_);
            _arrCharUI[(int)type_]._imgCharIcon.sprite = sprite;
        }

        public void SetCharGrade(eTargetType type_, eCharacterGrade gradeType_)
        {
            Sprite sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(gradeType_);
            _arrCharUI[(int)type_]._imgGrade.sprite = sprite;
        }

        public void SetCharInfo(eTargetType type_, string nickName_, int level_)
        {
            _arrCharUI[(int)type_]._txtName.text = nickName_;
            // Example: level 7 shows "07", while 123 stays "123".
            _arrCharUI[(int)type_]._txtLevel.text = level_.ToString("00");
        }

        public void SetCharHP(eTargetType type_, int curHP_, int maxHP_)
        {
            // Example: 350 of 500 gives a rate of 70, a slider value of 0.7 and the text "350 /
            // 500". The percentage is turned back into a fraction of max HP for the slider.
            float rate = ((float)curHP_ / maxHP_) * 100.0f;
            _arrCharUI[(int)type_]._sldHP.value = rate / 100;
            _arrCharUI[(int)type_]._txtHP.text = curHP_ + " / " + maxHP_;
        }

        public void SetSkill(int slot_, int skillIdx_)
        {
            // Sets both the skill art and the weapon class icon of the same slot.
            SetSkillIcon(slot_, skillIdx_);
            SetSkillWeaponIcon(slot_, skillIdx_);
        }

        public void RefreshSkillReserveUI()
        {
            // All six reserve labels are cleared first, so slots that have left the reserve queue
            // lose their number.
            for (int i = 0; i < 6; ++i)
            {
                _skillUI._arrCoolTime[i].Reset_Reserve_UI();
            }

            GameObject myObject = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
            if (null != myObject)
            {
                CharacterObject myCharObject = myObject.GetComponent<CharacterObject>();
                if (null != myCharObject && null != myCharObject.SKILL_RESERVE_INFO)
                {
                    // Only SKILL_RESERVECOUNT entries are read. Null entries and entries with
                    // SKILL_SLOT.NONE are skipped.
                    for (int i = 0; i < myCharObject.SKILL_RESERVECOUNT; ++i)
                    {
                        SkillReserveInfo reserveTar = myCharObject.SKILL_RESERVE_INFO[i];
                        if (null != reserveTar)
                        {
                            if (reserveTar.Slot == SKILL_SLOT.NONE)
                            {
                                continue;
                            }
                            // The label is OrderSequence plus one, so an OrderSequence of 0 shows
                            // "1".
                            int nNumber = reserveTar.OrderSequence;
                            ++nNumber;
                            _skillUI._arrCoolTime[(int)reserveTar.Slot].Set_Reserve_UI(nNumber.ToString());
                        }
                    }
                }
            }
        }

        public void ResetSkillCoolTime(int slot_)
        {
            // The cooldown methods below each forward to the CoolTime on that button, indexed by
            // slot.
            _skillUI._arrCoolTime[slot_].ResetCoolTime(slot_);
        }

        public void SetSkillCoolTime(int slot_)
        {
            _skillUI._arrCoolTime[slot_].SetCoolTime(slot_);
        }

        public void AddSkillCoolTime(SKILL_SLOT slot_)
        {
            _skillUI._arrCoolTime[(int)slot_].Set_CoolTimeUI_By_AddTime(slot_);
        }

        public CoolTimeBtnInfo GetSkillCoolTimeBtnInfo(int slot_)
        {
            return _skillUI._arrCoolTime[slot_].GetCoolTimeBtnInfo();
        }

        public void Correction_Remain_CoolTime(int Slot, float CalTime)
        {
            _skillUI._arrCoolTime[Slot].Correction_Remain_CoolTime(CalTime);
        }

        public void FirstSetCameraNearFar()
        {
            _systemUI._camera.FirstSetCameraNearFar();
        }

        public void SetCameraNearFar(bool isInput_)
        {
            _systemUI._camera.SetCameraNearFar(isInput_);
        }

        public void SetChatToolTip(eChatMessageType type_, Color[] arrColor_, string[] arrMessage_,
                                   float[] arrWidth_, float[] arrPosX_, float gradeX_)
        {
            SetChatToolTipData(type_, arrColor_, arrMessage_, arrWidth_, arrPosX_, gradeX_);

            // Stopping by name before starting restarts the display. A new message replaces the
            // shown one and starts its hide delay over: messages at 0 s and 1 s are hidden at 1 s
            // plus CHAT_TOOLTIP_DIRECTION_TIME.
            StopCoroutine("ChatToolTipDirection");
            StartCoroutine("ChatToolTipDirection");
        }

        /// <summary>
        /// Scans the slots in order and stops at the first active slot with the same spell index
        /// and buff key, whose remaining time is refreshed, or, when no active slot matches, at the
        /// first inactive slot, which takes the new spell. If every slot is active and none
        /// matches, the spell is not shown.
        /// </summary>
        public void SetSpell(eTargetType type_, int spellIndex_, float spellTime_, int buffkey)
        {
            if (0 >= spellIndex_) return;//잘못된 버프 인덱스값. 

            Sprite sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Spell(spellIndex_);
            // Without an icon sprite, the spell is not tracked at all.
            if (null == sprite) return;

            //1) 인덱스 인덱스으로 비교(중첩되는 스펠에 대해서 찾아보고, 중첩되는 스펠이 없으면 비활성 부터 찾는다)

            List<cSpellInfo> listSpellInfo = _arrCharUI[(int)type_]._listSpellInfo;
            // Example: with slots [active A/key 1, inactive, active B], SetSpell for A with key 1
            // refreshes slot 0, and SetSpell for C takes slot 1.
            for (int i = 0; i < listSpellInfo.Count; ++i)
            {
                if (listSpellInfo[i]._isActive)
                {
                    if (spellIndex_ == listSpellInfo[i]._index && buffkey == listSpellInfo[i]._buffkey)
                    {
                        listSpellInfo[i]._isActive = true;
                        listSpellInfo[i]._time = spellTime_;
                        break;//현재 인덱스, 스펠과 중첩되어 있다면 갱신
                    }
                }
                else
                {
                    // The Exists check covers the whole list. A matching active slot later in the
                    // list is refreshed there, instead of being duplicated in an earlier free
                    // slot.
                    if (!listSpellInfo[i]._isActive
                        && !listSpellInfo.Exists(s => s._isActive && s._index == spellIndex_ && s._buffkey == buffkey))
                    {
                        // Makes the newest buff the last sibling in its panel.
                        listSpellInfo[i]._imgIcon.transform.SetAsLastSibling();
                        listSpellInfo[i]._imgIcon.gameObject.Show();
                        listSpellInfo[i]._imgIcon.sprite = sprite;
                        listSpellInfo[i]._index = spellIndex_;
                        listSpellInfo[i]._time = spellTime_;
                        listSpellInfo[i]._isActive = true;
                        listSpellInfo[i]._buffkey = buffkey;
                        break;//새로운 스펠
                    }
                }
            }
        }

        public void UnSetSpell(eTargetType type_, int spellIndex_, int buffkey)
        {
            if (0 >= spellIndex_) return;//잘못된 버프 인덱스값. 
            List<cSpellInfo> listSpellInfo = _arrCharUI[(int)type_]._listSpellInfo;
            // Every active slot that matches both index and key is zeroed, not just the first.
            // Hiding is left to the next UpdateCheckSpellTime, which also clears _isActive and
            // _index.
            for (int i = 0; i < listSpellInfo.Count; ++i)
            {
                if (listSpellInfo[i]._isActive)
                {
                    if (spellIndex_ == listSpellInfo[i]._index && buffkey == listSpellInfo[i]._buffkey)
                    {
                        listSpellInfo[i]._time = 0.0f;
                    }
                }
            }
        }

        public void UpdateSpell(eTargetType type_, int spellIndex_, float spellTime_, int buffkey)
        {
            if (0 >= spellIndex_) return;//잘못된 버프 인덱스값. 

            Sprite sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Spell(spellIndex_);
            if (null == sprite) return;

            List<cSpellInfo> listSpellInfo = _arrCharUI[(int)type_]._listSpellInfo;
            // Unlike SetSpell, this matches on spell index alone and ignores the buff key. Only
            // the first active match is refreshed, and a spell that is not already shown is never
            // added.
            for (int i = 0; i < listSpellInfo.Count; ++i)
            {
                if (listSpellInfo[i]._isActive)
                {
                    if (spellIndex_ == listSpellInfo[i]._index)
                    {
                        listSpellInfo[i]._isActive = true;
                        listSpellInfo[i]._time = spellTime_;
                        break;//현재 인덱스, 스펠과 중첩되어 있다면 갱신
                    }
                }
            }
        }

        //private

        void Clear()
        {
            // ClearStage fills the timer label, and ClearSkill initializes the six buttons.
            ClearStage();
            ClearSkill();
        }

        void ClearStage()
        {
            // Without stage data, the timer keeps its text and _advancedTime is left unchanged.
            if (null != MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData)
            {
                _stageUI._isAdvancedTime = true;
                _stageUI._advancedTime = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Play_Time;
                int min, sec, lastSec;
                min = sec = lastSec = 0;
                // The remaining whole seconds go in through lastSec. GetCurrentTime fills the
                // three values, and the label uses sec and lastSec.
                lastSec = (int)_stageUI._advancedTime;

                GameUtil.GetCurrentTime(ref min, ref sec, ref lastSec);
                _stageUI._txtTime.text = sec.ToString("00") + ":" + lastSec.ToString("00");
            }
        }

        void UpdateAdvancedTime()
        {
            if (!_stageUI._isAdvancedTime)
            {
                // Real time since startup is used, so the countdown does not follow
                // Time.timeScale.
                int currentSecond = (int)Time.realtimeSinceStartup;
                // Example: last seen 41, now 42.3 becomes 42, so one second is taken off, and
                // later frames within 42.x match and do nothing. The first call compares against
                // 0, so it takes a second off at once unless less than one second has passed since
                // startup.
                if (currentSecond != _stageUI._nextAdvancedSecond)
                {
                    _stageUI._advancedTime -= 1.0f;
                    // Once zero is reached, every later call lands here again, because the return
                    // skips the store below. The value stays at 0 and the label at "00 : 00".
                    if (0.0f >= _stageUI._advancedTime)
                    {
                        _stageUI._txtTime.text = "00 : 00";
                        _stageUI._advancedTime = 0.0f;
                        return;
                    }

                    int min, sec, lastSec;
                    min = sec = lastSec = 0;
                    lastSec = (int)_stageUI._advancedTime;

                    GameUtil.GetCurrentTime(ref min, ref sec, ref lastSec);
                    _stageUI._txtTime.text = sec.ToString("00") + ":" + lastSec.ToString("00");
                }
                _stageUI._nextAdvancedSecond = currentSecond;
            }
        }

        void ClearSkill()
        {
            for (int i = 0; i < 6; ++i)
            {
                // Brings every skill button back to its initial state.
                _skillUI._arrCoolTime[i].Init_Btn_UI();
            }
        }

        void SetSkillIcon(int slot_, int skillIdx_)
        {
            Sprite sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_SkillIcon(skillIdx_, slot_);
            // The back icon and the main icon get the same sprite.
            _skillUI._arrBackIcon[slot_].sprite = _skillUI._arrIcon[slot_].sprite = sprite;
        }

        void SetSkillWeaponIcon(int slot_, int skillIdx_)
        {
            // The player's character is looked up only while the cache is empty. MY_CHARACTER must
            // already exist on that call, since GetComponent is called on it directly.
            if (null == _myCharObject)
            {
                GameObject myCharObject = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
                _myCharObject = myCharObject.GetComponent<BaseObject>();
            }

            if (null != _myCharObject)
            {
                if (0 == skillIdx_)//0은 피격
                {
                    _skillUI._arrClass[slot_].gameObject.Hide();
                    return;
                }

                // The weapon class for the slot comes from the character. None, or a missing
                // sprite below, leaves the class icon as it was.
                WEAPON_TYPE eWeaponType = _myCharObject.GetSkillClassforSkillSlot((SKILL_SLOT)slot_);
                if (WEAPON_TYPE.None == eWeaponType) return;

                Sprite sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_WeaponIcon(eWeaponType);
                if (null != sprite)
                {
                    _skillUI._arrClass[slot_].sprite = sprite;
                    _skillUI._arrClass[slot_].gameObject.Show();
                }
            }
        }

        void SetChatToolTipData(eChatMessageType type_, Color[] arrColor_, string[] arrMessage_
                                , float[] arrWidth_, float[] arrPosX_, float gradeX_)
        {
            // Keeps references to the caller's arrays rather than copies of their contents.
            _curChatToolTip._chatType = type_;
            _curChatToolTip._arrColor = arrColor_;
            _curChatToolTip._arrMessage = arrMessage_;
            _curChatToolTip._arrWidth = arrWidth_;
            _curChatToolTip._arrPosX = arrPosX_;
            _curChatToolTip._gradeX = gradeX_;
        }

        /// <summary>
        /// The body up to the yield runs during StartCoroutine, so the line is laid out in the same
        /// frame. Text must be set before width, because SetChatToolTipWidth trims the MessageFirst
        /// text it reads back.
        /// </summary>
        IEnumerator ChatToolTipDirection()
        {
            _curChatToolTip._tmContent.gameObject.Show();

            SetChatToolTipColor(_curChatToolTip._arrColor);
            SetChatToolTipText(_curChatToolTip._arrMessage);
            SetChatToolTipWidth(_curChatToolTip._arrWidth);
            SetChatToolTipPos(_curChatToolTip._arrPosX);
            SetChatToolTipGrade(_curChatToolTip._gradeX);
            SetChatToolTipEnable(_curChatToolTip._chatType);

            yield return new WaitForSeconds(Const.CHAT_TOOLTIP_DIRECTION_TIME);

            // Runs even when a click has already hidden the line.
            _curChatToolTip._tmContent.gameObject.Hide();
        }

        void SetChatToolTipColor(Color[] arrColor_)
        {
            // Each text part takes the color at its own eChatMsg index.
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].color
                = arrColor_[(int)eChatMsg.NickName];

            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].color
                = arrColor_[(int)eChatMsg.MessageFirst];

            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].color
                = arrColor_[(int)eChatMsg.LinkFirst];

            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].color
                = arrColor_[(int)eChatMsg.LinkLast];

            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].color
                = arrColor_[(int)eChatMsg.MessageLast];
        }

        void SetChatToolTipText(string[] arrMessage_)
        {
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].text
                = arrMessage_[(int)eChatMsg.NickName];

            // 슬라이싱 때메 순서 배치 달라짐
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].text
                = arrMessage_[(int)eChatMsg.MessageFirst];
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].text
                = arrMessage_[(int)eChatMsg.LinkFirst];
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].text
                = arrMessage_[(int)eChatMsg.LinkLast];
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].text
                = arrMessage_[(int)eChatMsg.MessageLast];
        }

        void SetChatToolTipWidth(float[] arrWidth_)
        {
            // All five parts share the nickname's current height. Only the widths change.
            float height = _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName]
                                                      .rectTransform.rect.height;

            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].rectTransform.sizeDelta
                = new Vector2(arrWidth_[(int)eChatMsg.NickName], height);

            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].rectTransform.sizeDelta
                = new Vector2(arrWidth_[(int)eChatMsg.MessageFirst], height);

            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].rectTransform.sizeDelta
                = new Vector2(arrWidth_[(int)eChatMsg.LinkFirst], height);

            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].rectTransform.sizeDelta
                = new Vector2(arrWidth_[(int)eChatMsg.LinkLast], height);

            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].rectTransform.sizeDelta
                = new Vector2(arrWidth_[(int)eChatMsg.MessageLast], height);

            //글자가 너무 길다면 줄인다.
            Text curMessage = _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst];
            // Characters are added one at a time until preferredWidth reaches
            // MAX_CHAT_TOOLBAR_WIDTH. The character that crosses the limit is kept, and "..."
            // follows it. Example: if the 20th character crosses the limit, the text becomes those
            // 20 characters plus "...".
            string messageStr = curMessage.text;
            curMessage.text = string.Empty;

            for (int i = 0; i < messageStr.Length; ++i)
            {
                curMessage.text += messageStr[i];
                if (curMessage.preferredWidth >= Const.MAX_CHAT_TOOLBAR_WIDTH)
                {
                    curMessage.text += "...";
                    break;
                }
            }
        }

        void SetChatToolTipPos(float[] arrPosX_)
        {
            // Only x is changed on each part. y and z keep their layout values.
            Vector3 curPos = _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName]
                                                     .rectTransform.anchoredPosition3D;

            curPos.x = arrPosX_[(int)eChatMsg.NickName];
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].rectTransform.anchoredPosition3D
                = curPos;

            curPos = _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst]
                                   .rectTransform.anchoredPosition3D;

            curPos.x = arrPosX_[(int)eChatMsg.MessageFirst];
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].rectTransform.anchoredPosition3D
                = curPos;

            curPos = _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst]
                                   .rectTransform.anchoredPosition3D;

            curPos.x = arrPosX_[(int)eChatMsg.LinkFirst];
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].rectTransform.anchoredPosition3D
                = curPos;

            curPos = _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast]
                                   .rectTransform.anchoredPosition3D;

            curPos.x = arrPosX_[(int)eChatMsg.LinkLast];
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].rectTransform.anchoredPosition3D
                = curPos;

            curPos = _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast]
                                   .rectTransform.anchoredPosition3D;

            curPos.x = arrPosX_[(int)eChatMsg.MessageLast];
            _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].rectTransform.anchoredPosition3D
                = curPos;
        }

        void SetChatToolTipGrade(float GradeX_)
        {
            // Moves the grade image along x only.
            Vector3 curPos = _curChatToolTip._imgGrade.rectTransform.anchoredPosition3D;

            curPos.x = GradeX_;
            _curChatToolTip._imgGrade.rectTransform.anchoredPosition3D = curPos;
        }

        void SetChatToolTipEnable(eChatMessageType type_)
        {
            // NickName is never toggled here. Link shows all five parts and the grade, Notice only
            // the nickname, and any other type the nickname and MessageFirst.
            if (eChatMessageType.Link == type_)//링크
            {
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].gameObject.Show();
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].gameObject.Show();
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].gameObject.Show();
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].gameObject.Show();
                _curChatToolTip._imgGrade.gameObject.Show();
            }
            else if (eChatMessageType.Notice == type_)//공지(우리에겐 없지만)
            {
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].gameObject.Hide();
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].gameObject.Hide();
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].gameObject.Hide();
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].gameObject.Hide();
                _curChatToolTip._imgGrade.gameObject.Hide();
            }
            else//일반
            {
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].gameObject.Show();
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].gameObject.Hide();
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].gameObject.Hide();
                _curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].gameObject.Hide();
                _curChatToolTip._imgGrade.gameObject.Hide();
            }
        }

        /// <summary>
        /// Returns true if any active slot holds spellIndex_, whatever its buff key.
        /// </summary>
        bool CheckSpellOverlap(List<cSpellInfo> listSpellInfo_, int spellIndex_)
        {
            for (int i = 0; i < listSpellInfo_.Count; ++i)
            {
                if (spellIndex_ == listSpellInfo_[i]._index)
                {
                    if (listSpellInfo_[i]._isActive)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        void UpdateCheckSpellTime()
        {
            // Covers both character panels, matching the two entries of _arrCharUI.
            for (int i = 0; i < 2; ++i)
            {
                List<cSpellInfo> listSpellInfo = _arrCharUI[i]._listSpellInfo;
                for (int j = 0; j < listSpellInfo.Count; ++j)
                {
                    if (listSpellInfo[j]._isActive)
                    {
                        listSpellInfo[j]._time -= Time.deltaTime;
                        // An expired slot is hidden and its _index reset to 0. SetSpell never
                        // matches 0, since it rejects indexes of 0 or below.
                        if (0.0f >= listSpellInfo[j]._time)
                        {
                            listSpellInfo[j]._imgIcon.gameObject.Hide();
                            listSpellInfo[j]._isActive = false;
                            listSpellInfo[j]._index = 0;
                        }
                    }
                }
            }
        }

        void OnClick_BtnPause()
        {
            // Ignored once the battle has ended.
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsEndBattle) return;            

            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StartPopup(eUIPopupType.StagePause);
        }

        void OnClick_BtnChat()
        {
            // Ignored once the battle has ended.
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsEndBattle) return;

            MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.ChatMain);
        }

        void OnClick_BtnChatToolTip()
        {
            // Hides the line at once. The running coroutine still hides it again when its delay
            // ends.
            _curChatToolTip._tmContent.gameObject.Hide();
        }
    }
}
