/*
 * Drives the in-stage battle HUD: the player's portrait, HP and EXP bars, the guild buff badges,
 * the boss target panel, the stage timer and gold, six skill buttons, the friend button, the guild
 * race score, the auto-adventure stop button, a short chat line and the buff icon rows. Awake
 * binds every widget by hierarchy path into private structs, Start clears the timer and skill
 * buttons and then fills everything from the DataManager and TableManager singletons, and
 * MainUpdate polls the guild buff auto-hide, the boss target, the timer and the buff countdowns
 * each time it runs. Other game code pushes changes in through the public setters. Much of the
 * state lives in value-type structs kept as fields, so every change goes through the field itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Packet;
using Packet.DataType;

namespace DORTATIA
{
	public class UIPanel_StageHUD : UIPanel
	{
	    /// <summary>
	    /// Number of whole real-time seconds the expanded guild buff badges stay open before
	    /// UpdateGuildBuff collapses them; the count must go above 5, so the collapse happens on
	    /// the sixth counted second.
	    /// </summary>
	    static readonly float CHECK_GUILD_BUFF_SHOW_TIME = 5f;
		/// <summary>
		/// Only stored here in _charUI; this class never reads it.
		/// </summary>
		public int CharRevivalCount
		{
			get { return _charUI._revivalCount; }
			set { _charUI._revivalCount = value; }
		}

		/// <summary>
		/// Elapsed seconds on the stage clock; in countdown mode UpdateAdvancedTime overwrites it
		/// on every call with the seconds spent since the countdown began.
		/// </summary>
		public float AdvancedPlayTime
		{
			get { return _stageUI._advancedTime; }
			set { _stageUI._advancedTime = value; }
		}

		/// <summary>
		/// True pauses the stage clock and the guild buff auto-hide, and ClearStage sets it at
		/// Start, so the clock stays still until another caller sets this to false.
		/// </summary>
		public bool IsAdvancedTime
		{
			get { return _stageUI._isAdvancedTime; }
			set { _stageUI._isAdvancedTime = value; }
		}

		/// <summary>
		/// Stored in _guildRaceUI and never read by this class.
		/// </summary>
		public bool IsGuildRaceStop
		{
			get { return _guildRaceUI._isGuildRaceStop; }
			set { _guildRaceUI._isGuildRaceStop = value; }
		}

		/// <summary>
		/// Each UI group is a struct kept as a field and changed through that field, such as
		/// this._charUI._x, so the writes land on the stored instance; copying one into a local and
		/// changing the local would leave the HUD as it was.
		/// </summary>
		private sCharUI					_charUI;
		private sMonsterUI				_monsterUI;
		private sStageUI				_stageUI;
		private sSkillUI				_skillUI;
		private sFriendUI				_friendUI;
		private sSystemUI				_systemUI;
		private sGuildRaceUI			_guildRaceUI;
		private sAutoStartUI			_autoStartUI;
		private sChatToolTipUI			_curChatToolTip;

		/// <summary>
		/// The player's BaseObject, which only SetSkillWeaponIcon assigns; until SetSkill has run,
		/// UpdateMonsterInfo returns at once and the boss panel stays hidden.
		/// </summary>
		private BaseObject				_myCharObject;
		/// <summary>
		/// The three guild buff badge slots, keyed by eGuildBuff values 0 to 2; the struct values
		/// hold only references, so copies read back out of the dictionary still reach the same
		/// scene objects.
		/// </summary>
		private Dictionary<eGuildBuff, sGuildBuffUI>		_dicGuildBuffInfo;
		/// <summary>
		/// Buff icon slots for the Player row and the Opponent (boss) row, each holding
		/// Const.ADVENTURE_BUFF_ICON_COUNT entries created in Awake.
		/// </summary>
		private Dictionary<eTargetType, List<cSpellInfo>>	_dictSpellInfo;

		protected override void Awake()
		{
			base.Awake();

			// The guild buff group starts hidden, and SetGuildBuff shows it only when DataManager
			// holds at least one buff entry.
			this._charUI._tmGuildBuff = this.Find("Panel_Player/Group_GuildBuff");
			this._charUI._tmGuildBuff.gameObject.Hide();
			this._charUI._imgCharIcon		= this.Find<Image>("Panel_Player/Image_CharacterCostume");
			this._charUI._imgExpHighlight	= this.Find<Image>("Panel_Player/Slider_CharacterExp/Fill Area/Fill_Highlight");
			this._charUI._imgGrade			= this.Find<Image>("Panel_Player/Image_Rank");
			this._charUI._txtLevel			= this.Find<Text>("Panel_Player/Text_AccountLevel");
			this._charUI._txtName			= this.Find<Text>("Panel_Player/Text_AccountName");
			this._charUI._txtHP				= this.Find<Text>("Panel_Player/Slider_CharacterHP/Text_CharacterHPValue");
			this._charUI._txtExp			= this.Find<Text>("Panel_Player/Text_EXPIndicate");
			this._charUI._sldHP				= this.Find<Slider>("Panel_Player/Slider_CharacterHP");
			this._charUI._sldExp			= this.Find<Slider>("Panel_Player/Slider_CharacterExp");
			// The highlight's authored color is saved here, so DirectionCharExp can restart from
			// it and restore it after every flash.
			this._charUI._colorExpHighlight = this._charUI._imgExpHighlight.color;

			this._dicGuildBuffInfo = new Dictionary<eGuildBuff, sGuildBuffUI>();
			// Slot_01 to Slot_03 map to eGuildBuff 0, 1 and 2 in order; the ContainsKey check
			// keeps Add from throwing if two indices ever cast to the same key.
			for (int i = 0; i < 3; ++i)
			{
				string guildBuffPath = "Panel_Player/Group_GuildBuff/Slot_0" + (i+1);
				sGuildBuffUI noticeText = new sGuildBuffUI();
				noticeText._tmGroup = this.Find(guildBuffPath);
				noticeText._tmGroup.gameObject.Hide();
				noticeText._txtValue = noticeText._tmGroup.Find<Text>("Text_Buff");

				eGuildBuff eType = (eGuildBuff)i;
				if (false == this._dicGuildBuffInfo.ContainsKey(eType))
					this._dicGuildBuffInfo.Add(eType, noticeText);
			}
			this._charUI._txtGuildBuff	= this.Find<Text>("Panel_Player/Group_GuildBuff/Button_Buff/Text");
			this.Find<Button>("Panel_Player/Group_GuildBuff/Button_Buff").AddEvent(this.OnClick_BtnGuildBuff);

			this._monsterUI._tmInfo		= this.Find<Transform>("Panel_Top/Panel_BossMonsterInfo");
			this._monsterUI._tmSpell	= this.Find<Transform>("Panel_Top/Group_BossMonsterBuff");
			this._monsterUI._txtName	= this.Find<Text>("Panel_Top/Panel_BossMonsterInfo/Text_MonsterName");
			this._monsterUI._txtHP		= this.Find<Text>("Panel_Top/Panel_BossMonsterInfo/Slider_Level/Text_MonsterHP");
			this._monsterUI._sldHP		= this.Find<Slider>("Panel_Top/Panel_BossMonsterInfo/Slider_Level");

			this._monsterUI._tmInfo.Hide();
			this._monsterUI._tmSpell.Hide();

			this._stageUI._txtName			= this.Find<Text>("Panel_RT/Panel_Stage/Text_StageValue");
			this._stageUI._txtTime			= this.Find<Text>("Panel_RT/Panel_Time/Text_Value");
			this._stageUI._txtGold			= this.Find<Text>("Panel_RT/Panel_Gold/Text_Value");
			// Gold starts at "0" and the text's authored color is saved, so DirectionStageGold can
			// fade it and then restore it.
			this._stageUI._txtGold.text		= "0";
			this._stageUI._colorGold		= this._stageUI._txtGold.color;

			// Six skill buttons, Button_0 to Button_5; every skill method below indexes these
			// arrays directly, so a slot outside 0 to 5 throws.
			this._skillUI._arrBackIcon		= new Image[6];
			this._skillUI._arrIcon			= new Image[6];
			this._skillUI._arrClass			= new Image[6];
			this._skillUI._arrCoolTime		= new CoolTime[6];
			for(int i=0; i<6; ++i)
			{
				string path = "Panel_SkillBtn/Button_" + i;
				this._skillUI._arrBackIcon[i]	= this.Find<Image>(path+"/Icon_Back");
				this._skillUI._arrIcon[i]		= this.Find<Image>(path+"/Icon");
				this._skillUI._arrClass[i]		= this.Find<Image>(path+"/Icon_Class");
				this._skillUI._arrCoolTime[i]	= this.Find<CoolTime>(path);
			}

			this._friendUI._tmFriend		= this.Find("Panel_SkillBtn/Button_Friend");
			this._friendUI._tmFriend.gameObject.Hide();
			// The friend button starts hidden; SetFriendActive turns it on, and its cooldown
			// component is handed out through GetFriendCoolTime.
			this._friendUI._coolTime        = this._friendUI._tmFriend.GetComponent<FriendBtnCoolTime>(); 

            this._systemUI._camera			= this.Find<tempCameraValue>("Panel_RT/Toggle_CameraPos");

			// The score array is indexed by eGuildRaceScore: DamageScore and TimeBonusScore add up
			// across calls, and MyScore is overwritten.
			this._guildRaceUI._arrCurScore		= new int[3];
			this._guildRaceUI._tmPanel			= this.Find("Panel_RT/Panel_Siege");
			this._guildRaceUI._txtMyScore		= this.Find<Text>("Panel_RT/Panel_Siege/Text_SiegeScore");
			this._guildRaceUI._txtMyScore.text	= "0";
			string panelPath = "Panel_RT/Panel_Siege/Text_Stage";
			// Only the static title of the siege panel is set here; the panel's visibility comes
			// from SetGuildRace at setup.
			this.Find<Text>(panelPath).text		= MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTextMessage.E_TXT_SYSTEM_GUILD_RACE_TITLE);

			this._autoStartUI._txtPlayCount		= this.Find<Text>("Panel_AutoStart/Group_Messege/Text_AutoCount");
			this._autoStartUI._btnStop			= this.Find<Button>("Panel_AutoStart/Group_Messege");
			this._autoStartUI._btnStop.AddEvent(OnClick_BtnAutoStop);
			// The stop button stays hidden until SetAutoStart finds that auto adventure is
			// playing.
			this._autoStartUI._btnStop.Hide();

			// Arrays sized 6 and indexed by eChatMsg; SetChatToolTipData later replaces the
			// message, width and position arrays with the caller's arrays, so only the Text array
			// allocated here stays.
			this._curChatToolTip._arrTxtChatMsg	= new Text[6];
			this._curChatToolTip._arrMessage	= new string[6];
			this._curChatToolTip._arrWidth		= new float[6];
			this._curChatToolTip._arrPosX		= new float[6];
			this._curChatToolTip._tmContent		= this.Find("Panel_RT/Panel_ChatLine");
			// Clicking the chat line hides it at once through OnClick_BtnChatToolTip, ahead of the
			// timed hide.
			this._curChatToolTip._tmContent.GetComponent<Button>().AddEvent(this.OnClick_BtnChatToolTip);
			this._curChatToolTip._tmContent.gameObject.Hide();
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName]		= this._curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_NickName");
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst]	= this._curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_MessageFirst");
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst]		= this._curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_LinkFirst");
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast]		= this._curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_LinkLast");
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast]		= this._curChatToolTip._tmContent.Find<Text>("Content/UI_Entry_Chat/Text_MessageLast");
			this._curChatToolTip._imgGrade					= this._curChatToolTip._tmContent.Find<Image>("Content/UI_Entry_Chat/Image_Grade");

			this._dictSpellInfo = new Dictionary<eTargetType, List<cSpellInfo>>();
			this._dictSpellInfo.Add(eTargetType.Player, new List<cSpellInfo>());
			this._dictSpellInfo.Add(eTargetType.Opponent, new List<cSpellInfo>());
			// Each icon slot starts hidden and inactive, with _index set to its position; SetSpell
			// and SetMonsterSpell later reuse _index to hold a spell index.
			for (int i = 0; i < Const.ADVENTURE_BUFF_ICON_COUNT; ++i)
			{
				cSpellInfo _MySpellInfo = new cSpellInfo();
				string playerPath = "Panel_Player/Panel_PlayerBuff/Icon_Buff" + i;
				_MySpellInfo._imgIcon = this.Find<Image>(playerPath);
				_MySpellInfo._imgIcon.Hide();
				_MySpellInfo._index = i;
				this._dictSpellInfo[eTargetType.Player].Add(_MySpellInfo);
				cSpellInfo _OpponentSpellInfo = new cSpellInfo();
				string bossPath  = "Panel_Top/Group_BossMonsterBuff/Icon_Buff" + i;
				_OpponentSpellInfo._imgIcon = this.Find<Image>(bossPath);
				_OpponentSpellInfo._imgIcon.Hide();
				_OpponentSpellInfo._index = i;
				this._dictSpellInfo[eTargetType.Opponent].Add(_OpponentSpellInfo);
			}

			this.Find<Button>("Panel_RT/Button_Setting").AddEvent(this.OnClick_BtnPause);         
			this.Find<Button>("Panel_RT/Button_Chat").AddEvent(this.OnClick_BtnChat);
		}

		protected override void Start()
		{
			base.Start();

			// Clear must come before SetUp: it pauses the stage clock and resets the skill buttons
			// before the character data is filled in.
			this.Clear();
			this.SetUp();
		}

		public override void Show()
		{
			base.Show();
			//애니메이션이 끝나면 일부 UI들의 Scale값들이 변경되므로 다시 1로 초기화하도록 한다.
			SetSizeDeltaToOne();

			// 배틀 텍스트 상단 애니메이션이 Start에 있다 보니
			// Update 사이의 애니메이션 상태 덮어쓰가 가능하기 때문에
			// 쇼될 때마다 다시 보이게 해준다.
			Extension.Show( MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.TmPanelBattleText );

			// When the stage chat flag is set in DataManager, the chat panel reopens each time the
			// HUD is shown.
			if( MonoSingleton<DataManager, DontDestroyable>.inst.IsStageChat == true )
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.OpenPanelEx(eUIPanelType.ChatMain);
			}
		}

		public override void MainUpdate()
		{
			base.MainUpdate();

			// Runs in a fixed order: the guild buff auto-hide, the boss target panel, the stage
			// clock, and then the player buff countdowns.
			this.UpdateGuildBuff();
			this.UpdateMonsterInfo();
			this.UpdateAdvancedTime();
			this.UpdateCheckSpellTime();
		}

		public void SetCharIcon(int costumeIdx_)
		{
			Sprite icon = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(costumeIdx_);
			this._charUI._imgCharIcon.sprite = icon;
		}

		public void SetCharGrade(eCharacterGrade gradeType_)
		{
			Sprite grade = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(gradeType_);
			this._charUI._imgGrade.sprite = grade;
		}

		public void SetCharInfo(string nickName_, int level_)
		{
			this._charUI._txtName.text	= nickName_;
			// Level is padded to two digits, so 7 shows as "07".
			this._charUI._txtLevel.text	= level_.ToString("00");
		}

		public void SetCharHP(int curHP_, int maxHP_) 
		{
			// Example: 300 of 1200 HP gives a rate of 25, a slider value of 0.25 and the text "300
			// / 1200".
			float hpRate			= ((float)curHP_ / (float)maxHP_) * 100f;
			this._charUI._sldHP.value = hpRate / 100f;
			this._charUI._txtHP.text  = curHP_ + " / " + maxHP_;
		}

		public void SetCharExp()
		{
			// Reads the experience table row for the level after the current one; with no such
			// row, nothing is updated and the highlight does not flash.
			int charLevel = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel + 1;
			CharExpInfoData charData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCharExpInfoData(charLevel);
			if(null != charData)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.IsMaxLevel)
				{
					this._charUI._sldExp.value	= 1;
					this._charUI._txtExp.text	= Const.MAX_CHAR_LEVEL;
				}
				else
				{
					// Example: 450 experience against a Need_XP of 1000 gives a rate of 45, a
					// slider value of 0.45 and a label built from 45 followed by "%".
					float expRate = ((float)MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp / (float)charData.Need_XP) * 100f;
					this._charUI._sldExp.value	= expRate / 100f;
					this._charUI._txtExp.text	= expRate.ToStringFloor() + "%";
				}

				// Flashes the EXP highlight each time the bar is refreshed, on both the max-level
				// path and the normal path.
				this.StartCoroutine(this.DirectionCharExp());
			}
		}

		public void ShowCharExp(bool isActive_)
		{
			this._charUI._sldExp.gameObject.SetActive(isActive_);
			this._charUI._txtExp.gameObject.SetActive(isActive_);
		}
		
		public void SetStageGold()
		{
			this._stageUI._txtGold.text = MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_GOLD.ToStringMoney();
			// Each gold update restarts a fade of the gold text, which ends on the saved color.
			this.StartCoroutine(this.DirectionStageGold());
		}

		public void SetAdvancedReverseTime()
		{
			// Switches the clock to a 300 second countdown measured with Time.time from this
			// moment; it shows only while _isAdvancedTime is false.
			this._stageUI._isAdvancedReverseTime = true;
			this._stageUI._advancedReverseStartTime = Time.time;
            this._stageUI._advancedReverseMaxTime = 300;
        }

		//코스튬 스킬 8개가 생김으로써 추가된 기능
		public void ClearSkill()
		{
			// Resets all six cooldown buttons to their start state; Start calls it through Clear
			// before any skill is set.
			for(int i=0; i<6; ++i)
			{
				this._skillUI._arrCoolTime[i].Init_Btn_UI();
			}
		}

		public void SetSkill(int slot_, int skillIdx_, GameObject baseObj_=null)
		{
			// The skill icon must be set first; SetSkillWeaponIcon also fills _myCharObject, which
			// the boss panel needs.
			this.SetSkillIcon(slot_, skillIdx_);
			this.SetSkillWeaponIcon(slot_, skillIdx_, baseObj_);
		}

        //코스튬 스킬 8개가 생김으로써 추가된 기능
        public void RefreshSkillReserveUI()
        {
            // Every reservation marker is cleared first, so slots no longer reserved lose their
            // number before the current ones are drawn again.
            for (int i = 0; i < 6; ++i)
            {
                this._skillUI._arrCoolTime[i].Reset_Reserve_UI();
            }

            GameObject character = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
            if (null != character)
            {
                CharacterObject characterObj = character.GetComponent<CharacterObject>();
                if (null != characterObj && null != characterObj.SKILL_RESERVE_INFO)
                {
                    for (int i = 0; i < characterObj.SKILL_RESERVECOUNT; ++i)
                    {
                        SkillReserveInfo resInfo = characterObj.SKILL_RESERVE_INFO[i];
                        if (null != resInfo)
                        {
                            if (resInfo.Slot == SKILL_SLOT.NONE)
                                continue;
                            // OrderSequence starts at 0, so it is shown starting at 1: a
                            // reservation with sequence 0 shows "1" on its slot.
                            int viewOrder = resInfo.OrderSequence;
                            viewOrder++;
                            this._skillUI._arrCoolTime[(int)resInfo.Slot].Set_Reserve_UI(viewOrder.ToString());
                        }
                    }
                }
            }
        }

        //코스튬 스킬 8개가 생김으로써 추가된 기능
        public void ResetSkillCoolTime(int slot_)
        {
            // The slot is passed to the button as well as used for indexing; it must be 0 to 5.
            this._skillUI._arrCoolTime[slot_].ResetCoolTime(slot_);
        }

        //코스튬 스킬 8개가 생김으로써 추가된 기능
        public void SetSkillCoolTime(int slot_)
		{
            this._skillUI._arrCoolTime[slot_].SetCoolTime(slot_);
        }

        public void AddSkillCoolTime(SKILL_SLOT slot_)
        {
            // The enum value is cast straight to an index into the six buttons.
            this._skillUI._arrCoolTime[(int)slot_].Set_CoolTimeUI_By_AddTime(slot_);
        }

        //코스튬 스킬 8개가 생김으로써 추가된 기능
        public CoolTimeBtnInfo GetSkillCoolTimeBtnInfo(int slot_)
        {
            return this._skillUI._arrCoolTime[slot_].GetCoolTimeBtnInfo();
        }

		public void Correction_Remain_CoolTime(int Slot, float CalTime)
		{
			// Passes the corrected remaining time to that slot's button without other checks.
			this._skillUI._arrCoolTime[Slot].Correction_Remain_CoolTime(CalTime);
		}

		//*-- Friend Skill
		public void SetFriendActive(bool isActive_)
		{
			this._friendUI._tmFriend.gameObject.SetActive(isActive_);
		}

		public FriendBtnCoolTime GetFriendCoolTime()
		{
			return this._friendUI._coolTime;
		}

		public void SetUseFriend(bool isUseFriend_)
		{
			// Only stored here; GetUseFriend returns it for other callers.
			this._friendUI._isUseFriend = isUseFriend_;
		}

		public bool GetUseFriend()
		{
			return this._friendUI._isUseFriend;
		}
		
		public void FirstSetCameraNearFar()
		{
			// Sends the camera toggle's start-up distance setup to the tempCameraValue component.
			this._systemUI._camera.FirstSetCameraNearFar();
		}

		public void SetCameraNearFar(bool isInput_)
		{
			this._systemUI._camera.SetCameraNearFar(isInput_);
		}

		public void SetGuildRaceScore(int addDamageScore_, int addTimeBonusScore_, int myScore_)
		{
			// Example: calls adding 100 and then 50 damage leave DamageScore at 150, while MyScore
			// holds only the last value passed.
			this._guildRaceUI._arrCurScore[(int)eGuildRaceScore.DamageScore] += addDamageScore_;
			this._guildRaceUI._arrCurScore[(int)eGuildRaceScore.TimeBonusScore] += addTimeBonusScore_;
			this._guildRaceUI._arrCurScore[(int)eGuildRaceScore.MyScore] = myScore_;
		}

		public int GetGuildRaceScore(eGuildRaceScore scoreType_)
		{
			return this._guildRaceUI._arrCurScore[(int)scoreType_];
		}

		public void SetGuildRaceMyScore(int score_, bool IsEnd_, int TimeScore = 0 )
		{
			// The siege panel is forced visible on a score update even if SetGuildRace hid it at
			// setup.
			if (false == this._guildRaceUI._tmPanel.gameObject.activeSelf)
				this._guildRaceUI._tmPanel.gameObject.Show();

			//Title
			string strTitle = string.Empty;
            // The bracket shows the time bonus added up by SetGuildRaceScore: a bonus of 300 gives
            // "(+300)", and a bonus of zero or less gives "(+0)".
            if (0 < this._guildRaceUI._arrCurScore[(int)eGuildRaceScore.TimeBonusScore])
			{
				strTitle = score_.ToStringMoney() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTextMessage.E_TXT_SYSTEM_GUILD_RACE_TITLE_1);
                strTitle += "(+" + this._guildRaceUI._arrCurScore[(int)eGuildRaceScore.TimeBonusScore].ToStringMoney() + ")";
			}
			else
			{
				strTitle = score_.ToStringMoney() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTextMessage.E_TXT_SYSTEM_GUILD_RACE_TITLE_1);
				strTitle += "(+0)";
			}
			this._guildRaceUI._txtMyScore.text			= strTitle;

			// Once the new score is shown, the stage controller's add-score flag is released if it
			// is set.
			StageController stageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if (null != stageContrl && stageContrl.Get_AddGameScore())
				stageContrl.Release_AddGameScore();
		}

        public IEnumerator ShowAutoStart()
        {
            // Waits for the length of the clip on this.animation before showing the auto-start
            // state, so it appears after the panel's entry animation.
            yield return new WaitForSeconds(this.animation.clip.length);
            this.SetAutoStart();
        }

        public void SetAutoStart()
		{
			// SetActive is called only when the button's state differs from IsPlay.
			bool isPlay = MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.IsPlay;
			if(isPlay != this._autoStartUI._btnStop.gameObject.activeSelf)
				this._autoStartUI._btnStop.gameObject.SetActive(isPlay);

			int playCount						= MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.PlayCount;
			this._autoStartUI._txtPlayCount.text = playCount.ToStringMoney() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTextMessage.E_TXT_SYSTEM_ADVENTURE_START_BUTTON);

			// While auto adventure plays, auto combat and auto skill use are saved as on for the
			// Adventure stage type.
			if(isPlay)
			{
				MonoSingleton<GameOptions, DontDestroyable>.inst.SaveCombatAuto(STAGE_TYPE.Adventure, true);
				MonoSingleton<GameOptions, DontDestroyable>.inst.SaveCombatAutoWithSkill(STAGE_TYPE.Adventure, true);
			}
		}

		public void SetChatToolTip(eChatMessageType type_, Color[] arrColor_, string[] arrMessage_, float[] arrWidth_, float[] arrPosX_, float gradeX_)
		{
			// The caller's arrays are stored by reference and read when the coroutine starts.
			this.SetChatToolTipData(type_, arrColor_, arrMessage_, arrWidth_, arrPosX_, gradeX_);

			// Both calls use the method name, so a new message stops the running coroutine and
			// restarts the full display time instead of letting the old hide timer run out early.
			this.StopCoroutine("ChatToolTipDirection");
			this.StartCoroutine("ChatToolTipDirection");
		}

		public void SetSpell(eTargetType type_, int spellIndex_, float spellTime_, int buffkey)
		{
			// Opponent icons are not set here, because SetMonsterSpell copies them from the
			// targeted monster on each update.
			if(eTargetType.Opponent == type_)
				return;

			// A spell index of zero or less, or a spell with no icon sprite, changes nothing.
			if(0 < spellIndex_)
			{
				Sprite icon = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Spell(spellIndex_);
				if(null != icon)
				{
					List<cSpellInfo> listSpellInfo = this._dictSpellInfo[type_];
					for (int i = 0; i < listSpellInfo.Count; ++i)
					{
						// A buff already shown with the same spell index and buff key only gets
						// its timer reset, with no second icon.
						if (listSpellInfo[i]._isActive && spellIndex_ == listSpellInfo[i]._index && buffkey == listSpellInfo[i]._buffkey)
						{
							listSpellInfo[i]._time = spellTime_;
							return;
						}
					}
					// If every slot is active, the new buff is dropped without being shown.
					for (int i = 0; i < listSpellInfo.Count; ++i)
					{
						if (listSpellInfo[i]._isActive)
						{
							if (spellIndex_ == listSpellInfo[i]._index && buffkey == listSpellInfo[i]._buffkey)
							{
								listSpellInfo[i]._isActive	= true;
								listSpellInfo[i]._time		= spellTime_;
								
								break;
							}
							// An active slot that does not match is skipped; matching slots were
							// already refreshed above, so only an empty slot is filled here.
							continue;
						}
						else if (false == listSpellInfo[i]._isActive)
						{
							// Moving the icon to the last sibling places the newest buff at the
							// end of the row.
							listSpellInfo[i]._imgIcon.transform.SetAsLastSibling();
							listSpellInfo[i]._imgIcon.Show();
							listSpellInfo[i]._imgIcon.sprite = icon;
							listSpellInfo[i]._index			= spellIndex_;
							listSpellInfo[i]._time			= spellTime_;
							listSpellInfo[i]._isActive      = true;
							listSpellInfo[i]._buffkey       = buffkey;
							break;
						}
					}
				}
			}
		}

		public void UnSetSpell(eTargetType type_, int spellIndex_, int buffkey)
		{
			if (eTargetType.Opponent == type_)
				return;

			if (0 < spellIndex_)
			{
				List<cSpellInfo> listSpellInfo = this._dictSpellInfo[type_];
				for (int i = 0; i < listSpellInfo.Count; ++i)
				{
					if (listSpellInfo[i]._isActive && spellIndex_ == listSpellInfo[i]._index && buffkey == listSpellInfo[i]._buffkey)
					{
						// The slot keeps _isActive, so UpdateCheckSpellTime sees the zero time on
						// its next pass and frees the slot then.
						listSpellInfo[i]._imgIcon.Hide();
						listSpellInfo[i]._time = 0f;
					}
				}
			}
		}

		/// <summary>
		/// Unlike SetSpell, this matches only on spell index and ignores the buff key: the first
		/// active slot with that index gets the new time, and nothing happens if none is active.
		/// </summary>
		public void UpdateSpell(eTargetType type_, int spellIndex_, float spellTime_, int buffkey)
        {
			if( eTargetType.Opponent == type_ )
				return;

			if(0 < spellIndex_)
			{
				Sprite icon = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Spell(spellIndex_);
				if(null != icon)
				{
					List<cSpellInfo> listSpellInfo = this._dictSpellInfo[type_];
					for (int i = 0; i < listSpellInfo.Count; ++i)
					{
						if (listSpellInfo[i]._isActive)
						{
							if (spellIndex_ == listSpellInfo[i]._index)
							{
								listSpellInfo[i]._isActive	= true;
								listSpellInfo[i]._time		= spellTime_;
								
								break;
							}
							continue;
						}
					}
				}
			}
        }

        public void AllUnSetSpell(eTargetType type_)
        {
            // Hides every icon of the row and zeroes its timers; Player slots are freed on the
            // next UpdateCheckSpellTime, and the Opponent row is rewritten by SetMonsterSpell
            // while a target exists.
            if (this._dictSpellInfo.ContainsKey(type_))
            {
                List<cSpellInfo> listSpellInfo = this._dictSpellInfo[type_];
                for (int i = 0; i < listSpellInfo.Count; ++i)
                {
                    listSpellInfo[i]._imgIcon.Hide();
                    listSpellInfo[i]._time = 0f;
                }
            }
        }

        private void SetUp()
		{
			// With no current character data, the HUD keeps the defaults from Awake and auto-start
			// is never scheduled.
			if(null != MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData)
			{
				this.SetCharGrade(MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade);
				this.SetCharInfo(MonoSingleton<DataManager, DontDestroyable>.inst.NickName, MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel);
				this.SetCharExp();
				this.SetGuildBuff();
				this.SetStageName();
				this.SetGuildRace();
				this.StartCoroutine(this.ShowAutoStart());
			}
		}

		private void Clear()
		{
			this.ClearStage();
			this.ClearSkill();
		}

		private IEnumerator DirectionCharExp()
		{
			// The fade starts from the saved color, so a new call cuts short a running flash and
			// does not start from a half-faded alpha.
			this._charUI._imgExpHighlight.color = this._charUI._colorExpHighlight;
			Color tempColor						= this._charUI._colorExpHighlight;
			
			yield return null;
			// Raises alpha by 0.05 each frame until it reaches 1 and then puts the saved color
			// back; from an alpha of 0.5 that takes about ten frames, and an alpha already at 1
			// skips the loop.
			while (this._charUI._imgExpHighlight.color.a < 1.0f)
			{
				tempColor.a					+= 0.05f;
				this._charUI._imgExpHighlight.color = tempColor;
				yield return null;
			}
			this._charUI._imgExpHighlight.color = this._charUI._colorExpHighlight;
		}

	    private void UpdateGuildBuff()
	    {
            // Counts only while this stage allows guild buffs, the clock runs and the badges are
            // expanded.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.IsPossibleGuildBuff_CurStage &&
                false == this._stageUI._isAdvancedTime &&
                MonoSingleton<DataManager, DontDestroyable>.inst.IsShowStageGuildBuff == false)
            {
                int curSecond = (int)Time.realtimeSinceStartup; //실시간 초단위;
                // A change in the whole-second value counts as one second, however many frames
                // come in between.
                if (curSecond != this._charUI._nextguildBuffShowSecond)
                {
                    // 유닛 전투중에만 Time.deltaTime은 업데이트 되므로
                    // 유닛 전투 사이 틈새 시간이 계산되지 않아서 누적되지 않는다.
                    // 그래서 길드 버프는 시간 체크를 다르게 한다.
                    this._charUI._guildBuffShowTime += 1;
                    if(this._charUI._guildBuffShowTime > UIPanel_StageHUD.CHECK_GUILD_BUFF_SHOW_TIME)
                    {
                        // The toggle collapses the badges, resets both counters and sets the
                        // shared flag, so this branch stops running until the player opens the
                        // badges again.
                        this.OnClick_BtnGuildBuff();
                    }
                }
                this._charUI._nextguildBuffShowSecond = curSecond;
                
            }
	    }

		private void SetGuildBuff()
		{
            // Key lookup turns the enum into its number as text, so eGuildBuff value 1 is looked
            // up as "1".
            if (MonoSingleton<DataManager, DontDestroyable>.inst.IsPossibleGuildBuff_CurStage == false) return;

			Dictionary<eGuildBuff, sGuildBuffUI>.Enumerator enumerator = this._dicGuildBuffInfo.GetEnumerator();
			while(enumerator.MoveNext())
			{
				eGuildBuff keyType	= enumerator.Current.Key;
				sGuildBuffUI uiValue = enumerator.Current.Value;
				
				string buffKey		= ((int)keyType).ToString();
				if(MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.ContainsKey(buffKey))
				{
					Packet.Data.GuildBuffData buffValue = MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA[buffKey];
					if(null == buffValue)
					{
						uiValue._tmGroup.gameObject.Hide();
						continue;
					}
				
					// Example: a BuffValue of 10 shows "10%"; the slot is shown only while the
					// badges are expanded, and a key mapped to null hides that slot.
					uiValue._txtValue.text = buffValue.BuffValue + "%";
                    if (MonoSingleton<DataManager, DontDestroyable>.inst.IsShowStageGuildBuff == false)
                    {
                        uiValue._tmGroup.gameObject.Show();
                    }
				}
				else
				{
					uiValue._tmGroup.gameObject.Hide();
				}
			}

			// The badge group and its toggle label appear when DataManager holds at least one buff
			// entry, and the label follows the expanded or collapsed state.
			if(0 < MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.Count)
			{
                if (MonoSingleton<DataManager, DontDestroyable>.inst.IsShowStageGuildBuff == false)
                {
                    this._charUI._txtGuildBuff.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTextMessage.E_TXT_SYSTEM_GUILD_SKILL_2);
                }
                else
                {
                    this._charUI._txtGuildBuff.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTextMessage.E_TXT_SYSTEM_GUILD_SKILL_3);
                }
				this._charUI._tmGuildBuff.gameObject.Show();
			}
			else
			{
				this._charUI._tmGuildBuff.gameObject.Hide();
			}
		}

		private void UpdateMonsterInfo()
		{
			if(null == this._myCharObject)
				return;

			bool isActive = false;
			// The panel is shown only when the player's target carries a BaseObject; a target
			// without one returns early and leaves the panel as it was.
			if(null != this._myCharObject.TARGET)
			{
				BaseObject monsterObj = this._myCharObject.TARGET.GetComponent<BaseObject>();
				if(null == monsterObj)
					return;
				
				isActive = true;

				this.SetMonsterHP(monsterObj.HP, monsterObj.MAXHP);
				this.SetMonsterInfo(monsterObj.Name, monsterObj.Level);
				this.SetMonsterSpell(monsterObj);
			}

			// The info and buff groups are switched together, and only when their state must
			// change.
			if(isActive != this._monsterUI._tmInfo.gameObject.activeSelf)
			{
				this._monsterUI._tmInfo.gameObject.SetActive(isActive);
				this._monsterUI._tmSpell.gameObject.SetActive(isActive);
			}
		}

        //UI 몬스터 정보
		private void SetMonsterInfo(string name_, int level_)
        {
            // Shows the level, formatted by ToStringLevel, then a space, then the monster's name.
            this._monsterUI._txtName.text = level_.ToStringLevel() + " " + name_;
        }

        private void SetMonsterHP(int curHP_, int maxHP_)
        {
            // Example: 5000 of 20000 HP gives a slider value of 0.25 and the text "5000 / 20000".
            float hpRate				= ((float)curHP_ / (float)maxHP_) * 100f;
            this._monsterUI._sldHP.value = hpRate / 100f;
            this._monsterUI._txtHP.text  = curHP_ + " / " + maxHP_;
        }

        //스테이지 정보
        private void ClearStage()
        {
			// Pauses the clock; it runs again only when IsAdvancedTime is set to false.
			this._stageUI._isAdvancedTime = true;
        }

        private void SetStageName()
        {
			int stageIdx = MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX;
            // Keeps the previous stage title when no table row exists for the stage index.
            Txt_StageInfoData stageData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(stageIdx);
            if(null != stageData)
            {
                this._stageUI._txtName.text = stageData.Stage_TitleName;
            }
        }

        private void UpdateAdvancedTime()
        {
            if(false == this._stageUI._isAdvancedTime)
            {
                if (false == this._stageUI._isAdvancedReverseTime)
                {
                    // Count-up mode adds one to the clock each time the whole real-time second
                    // changes, so it keeps counting while game time is scaled.
                    int curSecond = (int)Time.realtimeSinceStartup; //실시간 초단위
                    if (curSecond != this._stageUI._nextAdvancedSecond)
                    {
                        this._stageUI._advancedTime++;

                        int hour = 0;
                        int minite = 0;
                        int second = (int)this._stageUI._advancedTime;
                        // The hour, minute and second values from GameUtil.GetCurrentTime are
                        // formatted with two digits each, and the hour is not shown.
                        GameUtil.GetCurrentTime(ref hour, ref minite, ref second);
                        this._stageUI._txtTime.text = minite.ToString("00") + ":" + second.ToString("00"); // 가비지 생성 방지
                    }
                    this._stageUI._nextAdvancedSecond = curSecond;

                }
                else
                {
                    // Countdown mode uses scaled Time.time: 120 seconds used of 300 leaves 180 to
                    // show, and the value is held at 0 once time runs out.
                    float usedTime = Time.time - this._stageUI._advancedReverseStartTime;
                    float remainTime = this._stageUI._advancedReverseMaxTime - usedTime;

                    this._stageUI._advancedTime = usedTime;
                    int remainTimeInt = (int)remainTime;
                    if (remainTimeInt <= 0)
                    {
                        remainTimeInt = 0;
                    }

                    int hour = 0;
                    int minite = 0;
                    int second = remainTimeInt;
                    GameUtil.GetCurrentTime(ref hour, ref minite, ref second);
                    this._stageUI._txtTime.text = minite.ToString("00") + ":" + second.ToString("00"); // 가비지 생성 방지
                }
            }
        }

        private IEnumerator DirectionStageGold()
        {
            this._stageUI._txtGold.color	= this._stageUI._colorGold;
            Color tempColor					= this._stageUI._colorGold;

            yield return null;
            // Lowers alpha by 0.05 each frame until it is 0.1 or less and then restores the saved
            // color; from full alpha that is about eighteen frames.
            while (this._stageUI._txtGold.color.a > 0.1f)
            {
                tempColor.a					-= 0.05f;
                this._stageUI._txtGold.color = tempColor;
                yield return null;
            }
            this._stageUI._txtGold.color = this._stageUI._colorGold;
        }

        //스킬슬롯
        private void SetSkillIcon(int slot_, int skillIdx_)
		{
            Sprite icon = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_SkillIcon(skillIdx_, slot_);
			// The back icon and the front icon get the same sprite.
			this._skillUI._arrBackIcon[slot_].sprite = this._skillUI._arrIcon[slot_].sprite = icon;
		}

	    private void SetSkillWeaponIcon(int slot_, int skillIdx_, GameObject baseObj_=null)
	    {
			// The first call always takes the player from GameObjectManager and ignores baseObj_;
			// later calls replace the player with baseObj_ when one is given.
			if(null == this._myCharObject)
			{
				GameObject myCharacter	= MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
				this._myCharObject			= myCharacter.GetComponent<BaseObject>();
			}
            else if (null != baseObj_)
                this._myCharObject = baseObj_.GetComponent<BaseObject>();


            if (null != this._myCharObject)
			{
				// Skill index 0 hides the weapon class badge; a WEAPON_TYPE.None or a missing
				// sprite leaves the badge as it was.
				if(0 == skillIdx_)
					this._skillUI._arrClass[slot_].gameObject.Hide();
				else
				{
					WEAPON_TYPE weaponType = this._myCharObject.GetSkillClassforSkillSlot((SKILL_SLOT)slot_);
					if (WEAPON_TYPE.None != weaponType)
					{
						Sprite weaponItcon = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_WeaponIcon(weaponType);
						if (null != weaponItcon)
						{
							this._skillUI._arrClass[slot_].sprite = weaponItcon;
							this._skillUI._arrClass[slot_].gameObject.Show();
						}
					}
				}
			}
	    }

        private void SetGuildRace()
        {
            // The siege score panel shows only when the scene about to load is a guild race.
            if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextStageType == STAGE_TYPE.GuildRace)
            {
                this._guildRaceUI._tmPanel.gameObject.Show();
            }
            else
            {
                this._guildRaceUI._tmPanel.gameObject.Hide();
            }
        }

		private void SetChatToolTipData(eChatMessageType type_, Color[] arrColor_, string[] arrMessage_, float[] arrWidth_, float[] arrPosX_, float gradeX_)
		{
			// Stores references, not copies, so the caller must not change these arrays before
			// ChatToolTipDirection reads them.
			this._curChatToolTip._chatType		= type_;
			this._curChatToolTip._arrColor		= arrColor_;
			this._curChatToolTip._arrMessage	= arrMessage_;
			this._curChatToolTip._arrWidth		= arrWidth_;
			this._curChatToolTip._arrPosX		= arrPosX_;
			this._curChatToolTip._gradeX		= gradeX_;
		}

		private IEnumerator ChatToolTipDirection()
		{
			//Show
			this._curChatToolTip._tmContent.gameObject.Show();

			//Check Set Color
			this.SetChatToolTipColor(this._curChatToolTip._arrColor);

			//Check Set Text
			this.SetChatToolTipText(this._curChatToolTip._arrMessage);

			//Check Width
			this.SetChatToolTipWidth(this._curChatToolTip._arrWidth);

			//Check Pos
			this.SetChatToolTipPos(this._curChatToolTip._arrPosX);

			//Check Grade Pos
			this.SetChatToolTipGrade(this._curChatToolTip._gradeX);

			//Check Toggle
			this.SetChatToolTipEnable(this._curChatToolTip._chatType);

			// Until this wait ends the line stays visible, unless a click or a newer message
			// restarts or hides it first.
			yield return new WaitForSeconds(Const.CHAT_TOOLTIP_DIRECTION_TIME);

			//Hide
			this._curChatToolTip._tmContent.gameObject.Hide();
		}

		/// <summary>
		/// Each array must be indexed by eChatMsg and hold at least as many entries as
		/// the largest component used.
		/// </summary>
		private void SetChatToolTipColor(Color[] arrColor_)
		{
			// Each part's color comes from the same eChatMsg position in the caller's array.
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].color		= arrColor_[(int)eChatMsg.NickName];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].color	= arrColor_[(int)eChatMsg.MessageFirst];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].color		= arrColor_[(int)eChatMsg.LinkFirst];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].color		= arrColor_[(int)eChatMsg.LinkLast];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].color	= arrColor_[(int)eChatMsg.MessageLast];
		}

		private void SetChatToolTipText(string[] arrMessage_)
		{
			// Must run before SetChatToolTipWidth, which shortens the MessageFirst text set here.
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].text		= arrMessage_[(int)eChatMsg.NickName];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].text	= arrMessage_[(int)eChatMsg.MessageFirst];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].text		= arrMessage_[(int)eChatMsg.LinkFirst];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].text		= arrMessage_[(int)eChatMsg.LinkLast];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].text	= arrMessage_[(int)eChatMsg.MessageLast];
		}

		private void SetChatToolTipWidth(float[] arrWidth_)
		{
			// Every part keeps the nickname's current height and takes its width from the caller.
			float height = this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].rectTransform.rect.height;
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].rectTransform.sizeDelta	= new Vector2(arrWidth_[(int)eChatMsg.NickName], height);
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].rectTransform.sizeDelta	= new Vector2(arrWidth_[(int)eChatMsg.MessageFirst], height);
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].rectTransform.sizeDelta	= new Vector2(arrWidth_[(int)eChatMsg.LinkFirst], height);
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].rectTransform.sizeDelta		= new Vector2(arrWidth_[(int)eChatMsg.LinkLast], height);
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].rectTransform.sizeDelta	= new Vector2(arrWidth_[(int)eChatMsg.MessageLast], height);
            Text txt = this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst];
            
            // Rebuilds the first message one character at a time; once preferredWidth reaches
            // Const.MAX_CHAT_TOOLBAR_WIDTH it adds "..." and stops, so a limit reached at the 20th
            // character leaves those 20 characters followed by "...".
            string orgin = txt.text;
            txt.text = string.Empty;
            for (int i = 0; i < orgin.Length; i++)
            {
                txt.text = txt.text + orgin[i];
                if (txt.preferredWidth >= Const.MAX_CHAT_TOOLBAR_WIDTH)
                {
                    txt.text = txt.text + "...";
                    break;
                }
            }
        }

		private void SetChatToolTipPos(float[] arrPosX_)
		{
			// Only x is replaced for each part; y and z keep their current anchored values.
			Vector3 tempPos = this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].rectTransform.anchoredPosition3D;
			tempPos.x		= arrPosX_[(int)eChatMsg.NickName];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.NickName].rectTransform.anchoredPosition3D	= tempPos;

			tempPos			= this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].rectTransform.anchoredPosition3D;
			tempPos.x		= arrPosX_[(int)eChatMsg.MessageFirst];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].rectTransform.anchoredPosition3D = tempPos;

			tempPos			= this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].rectTransform.anchoredPosition3D;
			tempPos.x		= arrPosX_[(int)eChatMsg.LinkFirst];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].rectTransform.anchoredPosition3D = tempPos;

			tempPos			= this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].rectTransform.anchoredPosition3D;
			tempPos.x		= arrPosX_[(int)eChatMsg.LinkLast];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].rectTransform.anchoredPosition3D = tempPos;

			tempPos			= this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].rectTransform.anchoredPosition3D;
			tempPos.x		= arrPosX_[(int)eChatMsg.MessageLast];
			this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].rectTransform.anchoredPosition3D = tempPos;
		}

		private void SetChatToolTipGrade(float GradeX_)
		{
			// Moves the grade icon along x only, to the position the caller worked out.
			Vector3 tempPos									= this._curChatToolTip._imgGrade.rectTransform.anchoredPosition3D;
			tempPos.x										= GradeX_;
			this._curChatToolTip._imgGrade.rectTransform.anchoredPosition3D = tempPos;
		}

		private void SetChatToolTipEnable(eChatMessageType type_)
		{
			// Link messages show every part and the grade icon, Notice messages show only the
			// nickname text, and any other type shows the nickname and the first message part.
			if (eChatMessageType.Link == type_)
			{
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].gameObject.Show();
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].gameObject.Show();
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].gameObject.Show();
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].gameObject.Show();
				this._curChatToolTip._imgGrade.gameObject.Show();
			}
			else if (eChatMessageType.Notice == type_)
			{
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].gameObject.Hide();
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].gameObject.Hide();
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].gameObject.Hide();
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].gameObject.Hide();
				this._curChatToolTip._imgGrade.gameObject.Hide();
			}
			else
			{
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageFirst].gameObject.Show();
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkFirst].gameObject.Hide();
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.LinkLast].gameObject.Hide();
				this._curChatToolTip._arrTxtChatMsg[(int)eChatMsg.MessageLast].gameObject.Hide();
				this._curChatToolTip._imgGrade.gameObject.Hide();
			}
		}

		/// <summary>
		/// True when an active slot holds the spell index, whatever its buff key.
		/// </summary>
		private bool CheckSpellOverlap(List<cSpellInfo> listSpellInfo_, int spellIndex_)
		{
			for (int i = 0; i < listSpellInfo_.Count; i++)
			{
				if(spellIndex_ == listSpellInfo_[i]._index && listSpellInfo_[i]._isActive)
					return true;
			}
			return false;
		}

		private void UpdateCheckSpellTime()
		{
			Dictionary<eTargetType, List<cSpellInfo>>.Enumerator enumerator = this._dictSpellInfo.GetEnumerator();
			while (enumerator.MoveNext())
			{
				eTargetType type = enumerator.Current.Key;
				// Only player buffs count down here; opponent timers are copied from the monster
				// by SetMonsterSpell.
				if(eTargetType.Opponent == type)
					continue;

				List<cSpellInfo> listSpellInfo = enumerator.Current.Value;
				for (int i = 0; i < listSpellInfo.Count; i++)
				{
					if (listSpellInfo[i]._isActive)
					{
						// Uses scaled Time.deltaTime, so buff timers pause when game time is
						// paused; on expiry the slot is hidden, freed and its index reset to 0.
						listSpellInfo[i]._time -= Time.deltaTime;
						if (0f >= listSpellInfo[i]._time)
						{
							listSpellInfo[i]._imgIcon.Hide();
							listSpellInfo[i]._isActive	= false;
							listSpellInfo[i]._index		= 0;
						}
					}
				}
			}
		}

		private void SetMonsterSpell(BaseObject monsterBaseObj_)
		{
			// Only MonsterObject targets have icons copied; each slot copies the monster's own
			// icon state, sprite, index and time, up to the smallest of the three counts.
			MonsterObject monsterObj = monsterBaseObj_ as MonsterObject;
			if(null != monsterObj && this._dictSpellInfo.ContainsKey(eTargetType.Opponent))
			{
				cSimpleSpellInfo[] arrSimpleSpell	= monsterObj.Monster.gUIRoot_SpellIconList_Icons;
				List<cSpellInfo> listSpell			= this._dictSpellInfo[eTargetType.Opponent];
				for(int i=0; i<Const.ADVENTURE_BUFF_ICON_COUNT; ++i)
				{
					if(i < arrSimpleSpell.Length && i < listSpell.Count)
					{
						cSimpleSpellInfo simpleSpell	= arrSimpleSpell[i];
						cSpellInfo spell				= listSpell[i];

						bool isActive = simpleSpell._IconImage.gameObject.activeSelf;
						if(isActive != spell._imgIcon.gameObject.activeSelf)
							spell._imgIcon.gameObject.SetActive(isActive);

						spell._imgIcon.sprite	= simpleSpell._IconImage.sprite;
						spell._index			= simpleSpell.spellindex;
						spell._time				= simpleSpell.time;
						spell._isActive			= isActive;
					}
				}
			}
		}


		private void OnClick_BtnPause()
		{
			// Pause is ignored once the battle has ended.
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsEndBattle)
				return;

            //신규 몬스터 등장 시에는
            //몬스터 등장 연출부터 보여준 후 팔우을 시작하므로 
            //팔우을 시작 처리함에 따라 두번 뜨게 되는 문제가 발생.
            StageController stageCtlr = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
            if (stageCtlr != null && stageCtlr.Is_Incomming_Boss_Status())
            {
                return;
            }

			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StartPopup(eUIPopupType.StagePause);
		}

		private void OnClick_BtnGuildBuff()
		{
            // Flips the shared flag in DataManager, so the collapsed or expanded choice also sets
            // what SetGuildBuff shows on the next stage setup.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.IsPossibleGuildBuff_CurStage == false) return;

			MonoSingleton<DataManager, DontDestroyable>.inst.IsShowStageGuildBuff = !MonoSingleton<DataManager, DontDestroyable>.inst.IsShowStageGuildBuff;
            if (MonoSingleton<DataManager, DontDestroyable>.inst.IsShowStageGuildBuff == false)
            {
                this._charUI._txtGuildBuff.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTextMessage.E_TXT_SYSTEM_GUILD_SKILL_2);

                //보유하고 있는 길드 버프만 보여준다.
                Dictionary<eGuildBuff, sGuildBuffUI>.Enumerator enumerator = this._dicGuildBuffInfo.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    eGuildBuff keyType = enumerator.Current.Key;
                    sGuildBuffUI uiValue = enumerator.Current.Value;

                    string buffKey = ((int)keyType).ToString();
                    if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.ContainsKey(buffKey))
                    {
                        Packet.Data.GuildBuffData buffValue = MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA[buffKey];
                        if (buffValue == null)
                        {
                            uiValue._tmGroup.gameObject.Hide();
                        }
                        else
                        {
                            uiValue._tmGroup.gameObject.Show();
                        }
                    }
                    else
                    {
                        uiValue._tmGroup.gameObject.Hide();
                    }
                }
            }
            else 
            {
                this._charUI._txtGuildBuff.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTextMessage.E_TXT_SYSTEM_GUILD_SKILL_3);
                Dictionary<eGuildBuff, sGuildBuffUI>.Enumerator enumerator = this._dicGuildBuffInfo.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    sGuildBuffUI uiValue = enumerator.Current.Value;
                    uiValue._tmGroup.gameObject.Hide();
                }

                //다시 시작할때를 위한 초기화
                this._charUI._guildBuffShowTime = 0f;
                this._charUI._nextguildBuffShowSecond = 0f;
            }
		}

		private void OnClick_BtnAutoStop()
		{
			// Turns auto adventure off in DataManager, then refreshes so the stop button follows
			// whatever IsPlay now reports.
			MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false);
			this.SetAutoStart();
		}

		private void OnClick_BtnChat()
		{
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsEndBattle)
				return;

			// Also ignored once the battle has ended; this opens the chat panel through UIManager
			// itself, not through the battle canvas.
			MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.ChatMain);
		}

		private void OnClick_BtnChatToolTip()
		{
			// Hides the line at once; the coroutine still runs until its wait ends and then hides
			// it again.
			this._curChatToolTip._tmContent.gameObject.Hide();
		}

		/// <summary>
		/// Auto-adventure widgets: the play-count label and the stop button, which SetAutoStart
		/// shows or hides.
		/// </summary>
		private struct sAutoStartUI
		{
			public Text			_txtPlayCount;
			public Button		_btnStop;
		}

		/// <summary>
		/// Player widgets plus the guild buff auto-hide counters; _nextguildBuffShowSecond holds
		/// the last whole real-time second seen, not a future one.
		/// </summary>
		private struct sCharUI
		{
			public Transform	_tmGuildBuff;
			public Image		_imgCharIcon;
			public Image		_imgExpHighlight;
			public Image		_imgGrade;
			public Text			_txtGuildBuff;
			public Text			_txtLevel;
			public Text			_txtName;
			public Text			_txtHP;
			public Text			_txtExp;
			public Slider		_sldHP;
			public Slider		_sldExp;
			public Color		_colorExpHighlight;
			public int			_revivalCount;
			public float		_guildBuffShowTime;
			public float		_nextguildBuffShowSecond;
		}

		/// <summary>
		/// The chat line's Text parts indexed by eChatMsg, plus the caller data saved for the next
		/// display.
		/// </summary>
		private struct sChatToolTipUI
		{
			public Transform			_tmContent;
			public Image				_imgGrade;
			public Text[]				_arrTxtChatMsg;
			public Color[]				_arrColor;
			public string[]				_arrMessage;
			public float[]				_arrWidth;
			public float[]				_arrPosX;
			public float				_gradeX;
			public eChatMessageType		_chatType;
		}

		/// <summary>
		/// The friend button, its cooldown component and a use flag that is only stored.
		/// </summary>
		private struct sFriendUI
		{
			public Transform			_tmFriend;
			public FriendBtnCoolTime	_coolTime;
			public bool					_isUseFriend;
		}

		/// <summary>
		/// One guild buff badge: the slot root that is shown or hidden, and its value label.
		/// </summary>
		private struct sGuildBuffUI
		{
			public Transform	_tmGroup;
			public Text			_txtValue;
		}

		/// <summary>
		/// Siege panel widgets, the score totals indexed by eGuildRaceScore, and a stop flag that
		/// is only stored.
		/// </summary>
		private struct sGuildRaceUI
		{
			public Transform	_tmPanel;
			public Text			_txtMyScore;
			public int[]		_arrCurScore;
			public bool			_isGuildRaceStop;
		}

		/// <summary>
		/// Boss target widgets; _tmInfo and _tmSpell are always switched together.
		/// </summary>
		private struct sMonsterUI
		{
			public Transform	_tmInfo;
			public Transform	_tmSpell;
			public Text			_txtName;
			public Text			_txtHP;
			public Slider		_sldHP;
		}

		/// <summary>
		/// Parallel arrays of six, one entry per skill button, all using the same slot index.
		/// </summary>
		private struct sSkillUI
		{
			public Image[]		_arrBackIcon;
			public Image[]		_arrIcon;
			public Image[]		_arrClass;
			public CoolTime[]	_arrCoolTime;
		}

		/// <summary>
		/// Stage clock state: count-up mode uses _advancedTime and _nextAdvancedSecond, and
		/// countdown mode uses the start time and the 300 second maximum.
		/// </summary>
		private struct sStageUI
		{
			public Text			_txtName;
			public Text			_txtTime;
			public Text			_txtGold;
			public Color		_colorGold;
			public bool			_isAdvancedReverseTime;
			public float		_advancedReverseStartTime;
			public float		_advancedReverseMaxTime;
			public bool			_isAdvancedTime;
			public float		_advancedTime;
			public float		_nextAdvancedSecond;
		}

		/// <summary>
		/// Holds the camera distance toggle reached through FirstSetCameraNearFar and
		/// SetCameraNearFar.
		/// </summary>
		private struct sSystemUI
		{
			public tempCameraValue	_camera;
		}
	}
}
