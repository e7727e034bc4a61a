/*
 * Shows the results screen after a stage is cleared, then sends the player back to the lobby
 * scene. Awake caches widgets by hierarchy path and wires the buttons. Init takes a stop-result
 * packet, and the matching Setup overload stores the stage and skill data and hides buttons that
 * do not apply. Setup then starts the level-up coroutines, applies the rewards to storage and
 * fills in the play statistics. Init ends by deciding on the condition popup and the
 * auto-adventure countdown. A result button runs Clear and then the ProcessResult_* method for the
 * stage type, which sets FirstLobbyPanel and loads the lobby. For collecting dungeons it first
 * requests the dungeon list from the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Packet;
using DataType = Packet.DataType;
using Define = Packet.Define;
using Packet.Data;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	/// <summary>
	/// The panel reads _curStageInfoData, which SetData sets from DataManager. Most methods after
	/// SetData depend on that value, so every Setup overload calls SetData first.
	/// </summary>
	public class UIPanel_StageResultClear : UIPanel_StageResultBase
	{
		/// <summary>
		/// Three reward displays. After SetRewardInfo, one of them carries the reward and the
		/// others are hidden, as long as the table lookup in SetSkillReward or SetItemReward finds
		/// a row.
		/// </summary>
		private struct sRewardInfo
		{
			public UIEntry_SkillEntity _entrySkillEntity;

			public UIEntry_RewardItem _entryRewardItem;

			public UIPanel_StageResultClear.sRewardEtc _rewardEtc;
		}

		/// <summary>
		/// Widgets for gold and cash rewards. Awake hides the panel, and only SetRewardEtc shows it
		/// again.
		/// </summary>
		private struct sRewardEtc
		{
			public Transform _panel;

			public Image _imgPicture;

			public Text _txtName;
		}

		/// <summary>
		/// Filled by ProcessPlay. The grade array holds three star images, and SetStageGrade shows
		/// one to three of them.
		/// </summary>
		private struct sPlayInfo
		{
			public Text _txtPlayTime;

			public Text _txtAcquiredGold;

			public Text _txtAcquiredExp;

			public Image[] _arrImgStageGrade;
		}

		/// <summary>
		/// Character level widgets, animated by CharacterLevelUpDirection. The text and slider show
		/// the percentage of the next level's Need_XP, not raw experience.
		/// </summary>
		private struct sCharLevelInfo
		{
			public Transform _tmPanel;

			public Text _txtLevel;

			public Text _txtExp;

			public Slider _sldExp;

			public ParticleSystem _fxLevelUp;
		}

		/// <summary>
		/// Six active and three passive slots, plus the server's skill slot list stored by SetData.
		/// SkillLevelUpDirection and UpdateEquipSkillData both read that list.
		/// </summary>
		private struct sEquipSkillInfo
		{
			public Transform _tmPanel;

			public UIEntry_SkillSlot[] _arrActiveSkillSlot;

			public UIEntry_SkillSlot[] _arrPassiveSkillSlot;

			public SkillStorageSlotDataList _skillStorageSlotDataList;
		}

		/// <summary>
		/// Countdown banner for automatic replay. The whole message group acts as the stop button.
		/// </summary>
		private struct sAutoStartUI
		{
			public Transform _tmPanel;

			public Text _txtPlayCount;

			public Button _btnStop;
		}

		/// <summary>
		/// Seconds counted down before auto-adventure reloads the lobby. SetAutoStart also shows
		/// this value as the starting count.
		/// </summary>
		private static readonly float AUTO_ADVENTURE_WIAT_TIME = 5f;

		/// <summary>
		/// Used in two ways. CharacterLevelUpDirection divides the total gain by it and truncates
		/// it to 3 outer loop passes. It is also passed to each skill slot's level-up coroutine.
		/// </summary>
		private static readonly float LEVELUP_DELAY_TIME = 3f;

		/// <summary>
		/// The character animation waits this minus one second (1s) before counting. The skill
		/// animation waits the full 2s.
		/// </summary>
		private static readonly float LEVELUP_DIRECTION_TIME = 2f;

		/// <summary>
		/// Delay after Setup before the character level panel appears.
		/// </summary>
		private static readonly float CHARACTER_LEVELUP_PANEL_SHOW_TIME = 1.8f;

		/// <summary>
		/// Delay after Setup before the equipped skill panel appears.
		/// </summary>
		private static readonly float SKILL_LEVELUP_PANEL_SHOW_TIME = 0.4f;

		/// <summary>
		/// Timing for the first, second and third star sounds. Each entry pairs with the star index
		/// in SetStageGrade.
		/// </summary>
		private static readonly float[] STAGE_GRADE_SHOW_TIME = new float[]
		{
			1f,
			1.3f,
			1.6f
		};

		private UIPanel_StageResultClear.sRewardInfo _rewardInfo;

		private UIPanel_StageResultClear.sPlayInfo _playInfo;

		private UIPanel_StageResultClear.sCharLevelInfo _charLevelInfo;

		private UIPanel_StageResultClear.sEquipSkillInfo _equipSkillInfo;

		private UIPanel_StageResultClear.sAutoStartUI _autoStartUI;

		/// <summary>
		/// The order is fixed: 0 Lobby, 1 Stage, 2 QuickStart, 3 Restart, 4 NextStage.
		/// StageClearStageBtnActive hides buttons by these indices, so reordering them hides the
		/// wrong buttons.
		/// </summary>
		private Button[] _arrBtnStageClearStateBtn;

		/// <summary>
		/// Written by OnClick_BtnResultState just before a ProcessResult_* method reads it.
		/// </summary>
		private eStageResultClearStateBtn _curResultStateBtnType;

		/// <summary>
		/// Set by ShowConditionPopup and read by ContinuousAdventureProcess, so Init must call them
		/// in that order.
		/// </summary>
		private bool _isShowConditionPopup;

		/// <summary>
		/// Disabled here in Awake and enabled again in Show. ShowCameraUIFX toggles the GameObject
		/// instead of the component.
		/// </summary>
		private Camera _cameraUIFX;

        protected override void Awake()
		{
			base.Awake();
			// The effects camera stays off until Show, so it does not render while the panel is
			// being set up.
			this._cameraUIFX = this.Find<Camera>("Camera_UIFX");
			this._cameraUIFX.enabled = false;
			this._rewardInfo._entrySkillEntity = this.Find<UIEntry_SkillEntity>("Panel_Left/Ani_RewardGroup/Panel_RewardIconRoot/Group_RewardSkill");
			this._rewardInfo._entryRewardItem = this.Find<UIEntry_RewardItem>("Panel_Left/Ani_RewardGroup/Panel_RewardIconRoot/Group_RewardItem");
			this._rewardInfo._rewardEtc._imgPicture = this.Find<Image>("Panel_Left/Ani_RewardGroup/Panel_RewardIconRoot/Group_RewardEtc/Image_Reward");
			this._rewardInfo._rewardEtc._txtName = this.Find<Text>("Panel_Left/Ani_RewardGroup/Panel_RewardIconRoot/Group_RewardEtc/Text_Reward");
			this._rewardInfo._rewardEtc._panel = base.Find("Panel_Left/Ani_RewardGroup/Panel_RewardIconRoot/Group_RewardEtc");
			// The gold and cash panel starts hidden. SetRewardEtc shows it only for rewards that
			// are neither skills nor items.
			this._rewardInfo._rewardEtc._panel.gameObject.Hide();
			this._playInfo._txtPlayTime = this.Find<Text>("Panel_Left/Group_Time/Text_PlayTimeValue");
			this._playInfo._txtAcquiredGold = this.Find<Text>("Panel_Left/Group_Gold/Text_GoldValue");
			this._playInfo._txtAcquiredExp = this.Find<Text>("Panel_Left/Group_Exp/Text_ExpValue");
			this._playInfo._arrImgStageGrade = new Image[3];
			for (int i = 0; i < this._playInfo._arrImgStageGrade.Length; i++)
			{
				// Builds the paths Image_Star_00, Image_Star_01 and Image_Star_02 for i = 0, 1 and
				// 2.
				string path = "Panel_Top/Ani_StarGroup/Image_Star_0" + i.ToString();
				this._playInfo._arrImgStageGrade[i] = this.Find<Image>(path);
			}
			this._charLevelInfo._tmPanel = base.Find("Panel_Left/Group_Level");
			this._charLevelInfo._txtLevel = this.Find<Text>("Panel_Left/Group_Level/Text_LevelVelue");
			this._charLevelInfo._txtExp = this.Find<Text>("Panel_Left/Group_Level/Slider_Progress/Text_Exp");
			this._charLevelInfo._sldExp = this.Find<Slider>("Panel_Left/Group_Level/Slider_Progress");
			this._charLevelInfo._fxLevelUp = this.Find<ParticleSystem>("Panel_Left/Group_Level/FX_LevelUp_01");
			// Stopped at load so the level-up effect plays only when CharacterLevelUpDirection
			// reaches the new level.
			this._charLevelInfo._fxLevelUp.Stop();
			this._equipSkillInfo._tmPanel = base.Find("Panel_Right");
			this._equipSkillInfo._arrActiveSkillSlot = new UIEntry_SkillSlot[6];
			for (int j = 0; j < this._equipSkillInfo._arrActiveSkillSlot.Length; j++)
			{
				// The slot names are numbered from one and padded to two digits. For example, j =
				// 0 finds UI_Entry_SkillSlot_01 and j = 5 finds UI_Entry_SkillSlot_06.
				this._equipSkillInfo._arrActiveSkillSlot[j] = this.Find<UIEntry_SkillSlot>("Panel_Right/Panel_AttackSkill/Mask_AttackSkill/Scroll_AttackSkill/UI_Entry_SkillSlot_" + (j + 1).ToString("00"));
				// Buttons are disabled, so the slots here only display skills and cannot be
				// clicked.
				this._equipSkillInfo._arrActiveSkillSlot[j].DisableButton();
			}
			this._equipSkillInfo._arrPassiveSkillSlot = new UIEntry_SkillSlot[3];
			for (int k = 0; k < this._equipSkillInfo._arrPassiveSkillSlot.Length; k++)
			{
				this._equipSkillInfo._arrPassiveSkillSlot[k] = this.Find<UIEntry_SkillSlot>("Panel_Right/Panel_PassiveSkill/Mask_PassiveSkill/Scroll_PassiveSkill/UI_Entry_SkillSlot_" + (k + 1).ToString("00"));
				this._equipSkillInfo._arrPassiveSkillSlot[k].DisableButton();
			}
			this._autoStartUI._tmPanel = base.Find("Panel_AutoStart");
			this._autoStartUI._txtPlayCount = this.Find<Text>("Panel_AutoStart/Group_Messege/Text_AutoCount");
			// The message group is used as the button, so a tap anywhere on the banner stops
			// auto-adventure.
			this._autoStartUI._btnStop = this.Find<Button>("Panel_AutoStart/Group_Messege");
			this._autoStartUI._btnStop.AddEvent(delegate() {this.OnClick_BtnAutoStop(); });
			this._arrBtnStageClearStateBtn = new Button[5];
			this._arrBtnStageClearStateBtn[0] = this.Find<Button>("Panel_Middle/Button_Main");
			this._arrBtnStageClearStateBtn[1] = this.Find<Button>("Panel_Middle/Button_Stage");
			this._arrBtnStageClearStateBtn[2] = this.Find<Button>("Panel_Middle/Button_Quick");
			this._arrBtnStageClearStateBtn[3] = this.Find<Button>("Panel_Middle/Button_Restart");
			this._arrBtnStageClearStateBtn[4] = this.Find<Button>("Panel_Middle/Button_NextStage");
			// Each delegate passes a fixed enum value, so one handler serves all five buttons and
			// branches on the stage type.
			this._arrBtnStageClearStateBtn[0].AddEvent(delegate{this.OnClick_BtnResultState(eStageResultClearStateBtn.Lobby); });
			this._arrBtnStageClearStateBtn[1].AddEvent(delegate{ this.OnClick_BtnResultState(eStageResultClearStateBtn.Stage); });
			this._arrBtnStageClearStateBtn[2].AddEvent(delegate{ this.OnClick_BtnResultState(eStageResultClearStateBtn.QuickStart); });
			this._arrBtnStageClearStateBtn[3].AddEvent(delegate{ this.OnClick_BtnResultState(eStageResultClearStateBtn.Restart); });
			this._arrBtnStageClearStateBtn[4].AddEvent(delegate{ this.OnClick_BtnResultState(eStageResultClearStateBtn.NextStage); });
			// Sound setup is optional. Buttons without a PlaySound component are skipped.
			for (int l = 0; l < this._arrBtnStageClearStateBtn.Length; l++)
			{
				PlaySound component = this._arrBtnStageClearStateBtn[l].GetComponent<PlaySound>();
				if (null != component)
				{
					component.InitSound();
				}
			}
			PlaySound component2 = base.GetComponent<PlaySound>();
			if (null != component2)
			{
				component2.InitSound();
			}
			// The three static labels come from the text table, each followed by " : ". The value
			// texts cached above sit next to them.
			this.Find<Text>("Panel_Left/Group_Time/Text_PlayTime").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20144) + " : ";
			this.Find<Text>("Panel_Left/Group_Gold/Text_Gold").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20143) + " : ";
			this.Find<Text>("Panel_Left/Group_Exp/Text_Exp").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20142) + " : ";
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);
			// Opens the chat panel again over the results when stage chat is on.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.IsStageChat)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.ChatMain, new object[0]);
			}
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.HidePopupChatAll();
			// Marks the battle canvas as finished before any result data is applied.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsBattleSceneEnd = true;
			// This is the array held by the character data, so writing its elements updates that
			// data directly. Adventure uses slot 0, story dungeon slot 1 and collecting dungeon
			// slot 3. Other stage types leave it unchanged.
			int[] lastPlayStageIndex = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.LastPlayStageIndex;
			switch (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type)
			{
			case STAGE_TYPE.Adventure:
				lastPlayStageIndex[0] = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Index;
                break;
            case STAGE_TYPE.StoryDungeon:
				lastPlayStageIndex[1] = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Index;
                break;
            case STAGE_TYPE.CollectingDungeon:
				lastPlayStageIndex[3] = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Index;
                break;
			}
			MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
			MonoSingleton<PlatformManager, DontDestroyable>.inst.Open_ReviewPopup(MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData);
			// Needs at least a packet type and a packet. With fewer arguments, only the
			// bookkeeping above runs: there is no setup, no condition popup and no auto-adventure.
			if (args_.IsNullOrEmpty<object>() || args_.Length < 2)
			{
				return;
			}
			// Pre-fills the level label and bar for the current level before the animated version
			// runs.
			this.SetCurCharacterLevelUp(MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel);
			// args_[0] must hold a boxed int-compatible value, or this unboxing cast throws.
			eStageStopPacket stopPacketType = (eStageStopPacket)((int)args_[0]);
			switch (stopPacketType)
			{
			case eStageStopPacket.Adventure:
			{
				// `as` gives null when args_[1] is a different packet type. Returning here also
				// skips the condition popup and auto-adventure.
				PKTAdventureStopResult pKTAdventureStopResult = args_[1] as PKTAdventureStopResult;
				if (pKTAdventureStopResult == null)
				{
					return;
				}
				this.Setup(pKTAdventureStopResult);
				break;
			}
			case eStageStopPacket.StoryDungeon:
			{
				PKTStoryDungeonStopResult pKTStoryDungeonStopResult = args_[1] as PKTStoryDungeonStopResult;
				if (pKTStoryDungeonStopResult == null)
				{
					return;
				}
				this.Setup(pKTStoryDungeonStopResult);
				break;
			}
			case eStageStopPacket.TabooTower:
			{
				PKTTabooTowerStopResult pKTTabooTowerStopResult = args_[1] as PKTTabooTowerStopResult;
				if (pKTTabooTowerStopResult == null)
				{
					return;
				}
				this.Setup(pKTTabooTowerStopResult);
				break;
			}
			case eStageStopPacket.Collecting:
			{
				PKTCollectingDungeonStopResult pKTCollectingDungeonStopResult = args_[1] as PKTCollectingDungeonStopResult;
				if (pKTCollectingDungeonStopResult == null)
				{
					return;
				}
				this.Setup(pKTCollectingDungeonStopResult);
				break;
			}
			case eStageStopPacket.ExamTower:
			{
				PKTExamTowerStopResult pKTExamTowerStopResult = args_[1] as PKTExamTowerStopResult;
				if (pKTExamTowerStopResult == null)
				{
					return;
				}
				this.Setup(pKTExamTowerStopResult);
				break;
			}
			case eStageStopPacket.OrdealTower:
			{
				PKTOrdealTowerStopResult pKTOrdealTowerStopResult = args_[1] as PKTOrdealTowerStopResult;
				if (pKTOrdealTowerStopResult == null)
				{
					return;
				}
				this.Setup(pKTOrdealTowerStopResult);
				break;
			}
			}
			// A stop type with no case here still reaches these two calls, but no Setup has run.
			this.ShowConditionPopup();
			// Runs after ShowConditionPopup so a popup it opened can cancel the automatic replay.
			this.ContinuousAdventureProcess();
		}

		public override void Show()
		{
			base.Show();
			// Resets the panel's size through the base class before the effects camera is turned
			// on.
			base.SetSizeDeltaToOne();
			// Finds the camera again by path and turns it on. Awake had disabled it.
			this.Find<Camera>("Camera_UIFX").enabled = true;
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.TmPanelBattleText.Hide();
			PlaySound component = base.GetComponent<PlaySound>();
			if (null != component)
			{
				WM_SimpleSound sound = component.SimpleSound;
				if (null != sound)
				{
					// Plays the panel's own sound when both the PlaySound component and its
					// SimpleSound exist.
					sound.PlaySound(string.Empty);
				}
			}
		}

		/// <summary>
		/// For each slot the server marked Updated, looks up the skill's table row at its
		/// reinforcement level to get the use type, then passes the slot to DataManager. Returns
		/// without doing anything if SetData never stored a list. Clear calls this.
		/// </summary>
		public void UpdateEquipSkillData()
		{
			if (this._equipSkillInfo._skillStorageSlotDataList == null)
			{
				return;
			}
			for (int i = 0; i < this._equipSkillInfo._skillStorageSlotDataList.Count; i++)
			{
				if (this._equipSkillInfo._skillStorageSlotDataList[i].SlotUpdateType == DataType.eSlotUpdateType.Updated)
				{
					SkillStorageSlotData skillStorageSlotData = this._equipSkillInfo._skillStorageSlotDataList[i];
					SkillData skillData = skillStorageSlotData.SkillData;
					if (skillData != null)
					{
						SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(skillData.SkillIndex, skillData.ReinforcementLevel);
						if (skillInfoData != null)
						{
							MonoSingleton<DataManager, DontDestroyable>.inst.UpdateSkillEntryLevel(skillInfoData.UseType, skillStorageSlotData);
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows or hides the banner to match the auto-adventure flag, changing the GameObject only
		/// when its state differs. Also resets the count text to the full wait time.
		/// </summary>
		public void SetAutoStart()
		{
			bool isPlay = MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.IsPlay;
			if (isPlay != this._autoStartUI._tmPanel.gameObject.activeSelf)
			{
				this._autoStartUI._tmPanel.gameObject.SetActive(isPlay);
			}
			this._autoStartUI._txtPlayCount.text = UIPanel_StageResultClear.AUTO_ADVENTURE_WIAT_TIME.ToStringMoney() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20948);
		}

		/// <summary>
		/// Toggles the whole camera GameObject, unlike Show, which enables the Camera component.
		/// </summary>
		public void ShowCameraUIFX(bool isShow_)
		{
			this._cameraUIFX.gameObject.SetActive(isShow_);
		}

		/// <summary>
		/// Tries a condition popup only when no tutorial update packets are pending. GameManager
		/// decides from the id that SetData stored, and a shown popup also closes the battle chat
		/// popups.
		/// </summary>
		private void ShowConditionPopup()
		{
			if (MonoSingleton<DataManager, DontDestroyable>.inst.ListTutorialUpdateDataPkt.Count == 0)
			{
				this._isShowConditionPopup = MonoSingleton<GameManager, DontDestroyable>.inst.ShowConditionPopup(MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId);
				if (this._isShowConditionPopup)
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.HidePopupChatAll();
				}
			}
		}

		/// <summary>
		/// Pending tutorial updates or a shown condition popup switch auto-adventure off before
		/// SetAutoStart runs. The banner is then hidden and no countdown starts.
		/// </summary>
		private void ContinuousAdventureProcess()
		{
			int count = MonoSingleton<DataManager, DontDestroyable>.inst.ListTutorialUpdateDataPkt.Count;
			if (0 < count || this._isShowConditionPopup)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false, null);
			}
			this.SetAutoStart();
			if (MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.IsPlay)
			{
				base.StartCoroutine(this.ContinuousAdventureStart());
			}
		}

		/// <summary>
		/// Counts down one second per tick. Starting at 5, the label reads 4, 3, 2, 1 and 0, and
		/// the loop exits after the fifth tick, about five seconds after the start.
		/// </summary>
		private IEnumerator ContinuousAdventureStart()
		{
			float CurSecond = UIPanel_StageResultClear.AUTO_ADVENTURE_WIAT_TIME;
			for (;;)
			{
				yield return new WaitForSeconds(1f);
				CurSecond -= 1f;
				this._autoStartUI._txtPlayCount.text = CurSecond.ToStringMoney() + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20948);
				if (CurSecond <= 0f)
				{
					break;
				}
			}
			// The stop button does not stop this coroutine, so the flag is checked again after the
			// countdown. A cancelled run ends here without changing scene.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.IsPlay)
			{
				this.Clear();
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
			}
			yield break;
		}

		/// <summary>
		/// Each case sets FirstLobbyPanel before LoadScene to choose which lobby panel opens.
		/// </summary>
		private void ProcessResult_Adventure()
		{
			switch (this._curResultStateBtnType)
			{
			case eStageResultClearStateBtn.Lobby:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.Stage:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.AdventureMain;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				// A zero backup leaves CharacterExp unchanged. Any other value replaces
				// CharacterExp with the backup.
				if (MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp != 0)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp = MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp;
				}
				break;
			case eStageResultClearStateBtn.QuickStart:
				// The quick flag is set before the scene load, together with the StageStart panel.
				MonoSingleton<DataManager, DontDestroyable>.inst.IsStageClearQuick = true;
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.Restart:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.NextStage:
				// GameManager moves the current stage info forward before the lobby opens
				// StageStart.
				MonoSingleton<GameManager, DontDestroyable>.inst.SetNextStageInfoData();
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			}
		}

		/// <summary>
		/// Same routing as adventure, but the story dungeon's own panel opens for Stage. NextStage
		/// does nothing, and StageClearStageBtnActive hides that button for story dungeons.
		/// </summary>
		private void ProcessResult_StoryDungeon()
		{
			switch (this._curResultStateBtnType)
			{
			case eStageResultClearStateBtn.Lobby:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.Stage:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StoryDungeon;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				if (MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp != 0)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp = MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp;
				}
				break;
			case eStageResultClearStateBtn.QuickStart:
				MonoSingleton<DataManager, DontDestroyable>.inst.IsStageClearQuick = true;
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.Restart:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.NextStage:
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Tower routing. QuickStart and Restart still route here, although
		/// StageClearStageBtnActive hides those buttons for this stage type.
		/// </summary>
		private void ProcessResult_TabooTower()
		{
			switch (this._curResultStateBtnType)
			{
			case eStageResultClearStateBtn.Lobby:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.Stage:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.TabooTower;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				if (MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp != 0)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp = MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp;
				}
				break;
			case eStageResultClearStateBtn.QuickStart:
				MonoSingleton<DataManager, DontDestroyable>.inst.IsStageClearQuick = true;
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.Restart:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.NextStage:
				// An index of 0, or one with no table row, leaves the current stage unchanged.
				// StageStart then opens on the stage just cleared.
				if (this._curStageInfoData.Clear_Open_TabooTowerStage_Index != 0)
				{
					StageInfoData stageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(this._curStageInfoData.Clear_Open_TabooTowerStage_Index);
					if (stageInfoData != null)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = stageInfoData;
					}
				}
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// None of these cases loads the scene directly. They set FirstLobbyPanel and request the
		/// dungeon list, and RecvPkt_CollectingDungeonList loads the lobby when the reply arrives.
		/// </summary>
		private void ProcessResult_CollectingDungeon()
		{
			switch (this._curResultStateBtnType)
			{
			case eStageResultClearStateBtn.Lobby:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.Stage:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.CollectingDungeon;
				// FirstLobbyPanel is set before the request, and RecvPkt_CollectingDungeonList
				// checks it against StageStart in its season-zone branch.
				this.SendPkt_CollectingDungeonList();
				if (MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp != 0)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp = MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp;
				}
				break;
			case eStageResultClearStateBtn.QuickStart:
				MonoSingleton<DataManager, DontDestroyable>.inst.IsStageClearQuick = true;
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				this.SendPkt_CollectingDungeonList();
				break;
			case eStageResultClearStateBtn.Restart:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				this.SendPkt_CollectingDungeonList();
				break;
			case eStageResultClearStateBtn.NextStage:
				break;
			}
		}

		/// <summary>
		/// QuickStart and Restart do nothing, and StageClearStageBtnActive hides those buttons for
		/// this stage type. Only Lobby, Stage and NextStage change scene.
		/// </summary>
		private void ProcessResult_ExamTower()
		{
			switch (this._curResultStateBtnType)
			{
			case eStageResultClearStateBtn.Lobby:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.Stage:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.ExamTower;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				if (MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp != 0)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp = MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp;
				}
				break;
			case eStageResultClearStateBtn.QuickStart:
				break;
			case eStageResultClearStateBtn.Restart:
				break;
			case eStageResultClearStateBtn.NextStage:
				// The next floor is used only when its index is nonzero and has a table row.
				// Otherwise StageStart opens on the current stage.
				if (this._curStageInfoData.Clear_Open_ExamTowerStage_Index != 0)
				{
					StageInfoData stageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(this._curStageInfoData.Clear_Open_ExamTowerStage_Index);
					if (stageInfoData != null)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = stageInfoData;
					}
				}
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Like the exam tower routing. The Stage case restores experience before choosing the
		/// lobby panel, and QuickStart and Restart do nothing.
		/// </summary>
		private void ProcessResult_OrdealTower()
		{
			switch (this._curResultStateBtnType)
			{
			case eStageResultClearStateBtn.Lobby:
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.Stage:
				if (MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp != 0)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp = MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp;
				}
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.ExamTower;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			case eStageResultClearStateBtn.QuickStart:
				break;
			case eStageResultClearStateBtn.Restart:
				break;
			case eStageResultClearStateBtn.NextStage:
				// Same next-floor rule: a zero or unknown index keeps the current stage.
				if (this._curStageInfoData.Clear_Open_OrdealTowerStage_Index != 0)
				{
					StageInfoData stageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(this._curStageInfoData.Clear_Open_OrdealTowerStage_Index);
					if (stageInfoData != null)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = stageInfoData;
					}
				}
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.StageStart;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Resets the stage's collected experience and gold counters and releases the friend help
		/// data. Then puts back the stage captured by SetData and applies skill entry levels.
		/// </summary>
		private void Clear()
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP = 0;
			MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_GOLD = 0;
			MonoSingleton<DataManager, DontDestroyable>.inst.FRIEND_HELP_DATA.ReleaseFriendData();
			// Runs before the ProcessResult_* routing, so a NextStage case that later replaces
			// CurStageInfoData is not overwritten here. OnClick_BtnResultState also reads the
			// restored value to choose the branch.
			MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = this._curStageInfoData;
			this.UpdateEquipSkillData();
		}

		/// <summary>
		/// Shared order for every Setup overload. SetData must succeed first, because the button,
		/// animation and play-time steps read _curStageInfoData and the stored skill list.
		/// </summary>
		private void Setup(PKTAdventureStopResult pkt_)
		{
			if (!this.SetData(pkt_.SkillStorageSlotDataList, pkt_.ActiveConditionPopup))
			{
				return;
			}
			this.StageClearStageBtnActive();
			this.StartStageClearDirection();
			// Rewards are processed before ProcessPlay. For a gold reward, SetRewardEtc updates
			// gold first, and SetAcquiredGold then avoids adding it again.
			this.ProcessReward(pkt_.RewardData, pkt_.PropertyData, pkt_.SkillStorageSlotDataList, pkt_.ItemStorageSlotDataList);
			this.ProcessPlay(pkt_.RewardData.RewardType, pkt_.AcquiredTotalGold, pkt_.AcquiredTotalExp, pkt_.StageClearTimeGrade);
			MonoSingleton<NativeManager, DontDestroyable>.inst.CheckLevelAchievement();
			// The adventure clear score goes to the stage leaderboard. The other Setup overloads
			// use the dungeon leaderboard.
			MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Leaderboard_AddScore(NativeManager.LeaderboardID.Stage_Clear);
		}

		private void Setup(PKTStoryDungeonStopResult pkt_)
		{
			if (!this.SetData(pkt_.SkillStorageSlotDataList, pkt_.ActiveConditionPopup))
			{
				return;
			}
			this.StageClearStageBtnActive();
			this.StartStageClearDirection();
			this.ProcessReward(pkt_.RewardData, pkt_.PropertyData, pkt_.SkillStorageSlotDataList, pkt_.ItemStorageSlotDataList);
			this.ProcessPlay(pkt_.RewardData.RewardType, pkt_.AcquiredTotalGold, pkt_.AcquiredTotalExp, pkt_.StageClearTimeGrade);
			MonoSingleton<NativeManager, DontDestroyable>.inst.CheckLevelAchievement();
			MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Leaderboard_AddScore(NativeManager.LeaderboardID.Dungeon_Clear);
		}

		private void Setup(PKTTabooTowerStopResult pkt_)
		{
			if (!this.SetData(pkt_.SkillStorageSlotDataList, pkt_.ActiveConditionPopup))
			{
				return;
			}
			this.StageClearStageBtnActive();
			this.StartStageClearDirection();
			this.ProcessReward(pkt_.RewardData, pkt_.PropertyData, pkt_.SkillStorageSlotDataList, pkt_.ItemStorageSlotDataList);
			this.ProcessPlay(pkt_.RewardData.RewardType, pkt_.AcquiredTotalGold, pkt_.AcquiredTotalExp, pkt_.StageClearTimeGrade);
			MonoSingleton<NativeManager, DontDestroyable>.inst.CheckLevelAchievement();
			MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Leaderboard_AddScore(NativeManager.LeaderboardID.Dungeon_Clear);
		}

		private void Setup(PKTCollectingDungeonStopResult pkt_)
		{
			if (!this.SetData(pkt_.SkillStorageSlotDataList, pkt_.ActiveConditionPopup))
			{
				return;
			}
			this.StageClearStageBtnActive();
			this.StartStageClearDirection();
			this.ProcessReward(pkt_.RewardData, pkt_.PropertyData, pkt_.SkillStorageSlotDataList, pkt_.ItemStorageSlotDataList);
			this.ProcessPlay(pkt_.RewardData.RewardType, pkt_.AcquiredTotalGold, pkt_.AcquiredTotalExp, pkt_.StageClearTimeGrade);
			MonoSingleton<NativeManager, DontDestroyable>.inst.CheckLevelAchievement();
			MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Leaderboard_AddScore(NativeManager.LeaderboardID.Dungeon_Clear);
		}

		/// <summary>
		/// The exam tower packet has no acquired gold or experience fields used here. Zeros are
		/// passed, so both labels show 0 and no gold is added.
		/// </summary>
		private void Setup(PKTExamTowerStopResult pkt_)
		{
			if (!this.SetData(pkt_.SkillStorageSlotDataList, pkt_.ActiveConditionPopup))
			{
				return;
			}
			this.StageClearStageBtnActive();
			this.StartStageClearDirection();
			this.ProcessReward(pkt_.RewardData, pkt_.PropertyData, pkt_.SkillStorageSlotDataList, pkt_.ItemStorageSlotDataList);
			this.ProcessPlay(pkt_.RewardData.RewardType, 0, 0, pkt_.StageClearTimeGrade);
			MonoSingleton<NativeManager, DontDestroyable>.inst.CheckLevelAchievement();
			MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Leaderboard_AddScore(NativeManager.LeaderboardID.Dungeon_Clear);
		}

		/// <summary>
		/// Same as the exam tower overload: zero gold and experience, and a dungeon leaderboard
		/// entry.
		/// </summary>
		private void Setup(PKTOrdealTowerStopResult pkt_)
		{
			if (!this.SetData(pkt_.SkillStorageSlotDataList, pkt_.ActiveConditionPopup))
			{
				return;
			}
			this.StageClearStageBtnActive();
			this.StartStageClearDirection();
			this.ProcessReward(pkt_.RewardData, pkt_.PropertyData, pkt_.SkillStorageSlotDataList, pkt_.ItemStorageSlotDataList);
			this.ProcessPlay(pkt_.RewardData.RewardType, 0, 0, pkt_.StageClearTimeGrade);
			MonoSingleton<NativeManager, DontDestroyable>.inst.CheckLevelAchievement();
			MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Leaderboard_AddScore(NativeManager.LeaderboardID.Dungeon_Clear);
		}

		/// <summary>
		/// Fails, and skips all Setup work, when there is no current stage or the packet has no
		/// skill list. On success, stores the stage, the skill list and the condition popup id that
		/// ShowConditionPopup reads later.
		/// </summary>
		private bool SetData(SkillStorageSlotDataList skillStorageSlotDataList_, Guid activeConditionPopup_)
		{
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData == null)
			{
				return false;
			}
			if (skillStorageSlotDataList_ == null)
			{
				return false;
			}
			this._curStageInfoData = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
			this._equipSkillInfo._skillStorageSlotDataList = skillStorageSlotDataList_;
			MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId = activeConditionPopup_;
			return true;
		}

		/// <summary>
		/// Hides buttons by index: 2 QuickStart, 3 Restart, 4 NextStage. Buttons are only hidden
		/// here, never shown again.
		/// </summary>
		private void StageClearStageBtnActive()
		{
			switch (this._curStageInfoData.Stage_Type)
			{
			case STAGE_TYPE.Adventure:
				// NextStage is hidden once the current adventure stage equals the highest
				// adventure index DataManager reports.
				if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Index == MonoSingleton<DataManager, DontDestroyable>.inst.MaxAdventureStageIndex)
				{
					this._arrBtnStageClearStateBtn[4].gameObject.Hide();
				}
				return;
			case STAGE_TYPE.StoryDungeon:
				this._arrBtnStageClearStateBtn[4].gameObject.Hide();
				return;
			case STAGE_TYPE.TabooTower:
				this._arrBtnStageClearStateBtn[2].gameObject.Hide();
				this._arrBtnStageClearStateBtn[3].gameObject.Hide();
				// Hides NextStage when the cleared floor opens nothing (zone and stage both 0), or
				// when both the zone and stage indices it opens are above DataManager's maxima.
				// With zone 0 and stage 0, the first test hides it.
				if ((this._curStageInfoData.Clear_Open_TabooTowerZone_Index == 0 && this._curStageInfoData.Clear_Open_TabooTowerStage_Index == 0) || (this._curStageInfoData.Clear_Open_TabooTowerZone_Index > MonoSingleton<DataManager, DontDestroyable>.inst.MaxTabooTowerZoneIndex && this._curStageInfoData.Clear_Open_TabooTowerStage_Index > MonoSingleton<DataManager, DontDestroyable>.inst.MaxTabooTowerStageIndex))
				{
					this._arrBtnStageClearStateBtn[4].gameObject.Hide();
				}
				return;
			case STAGE_TYPE.CollectingDungeon:
				this._arrBtnStageClearStateBtn[4].gameObject.Hide();
				return;
			case STAGE_TYPE.ExamTower:
				this._arrBtnStageClearStateBtn[2].gameObject.Hide();
				this._arrBtnStageClearStateBtn[3].gameObject.Hide();
				// Same rule as the taboo tower, except that the zone test here is >= while the
				// stage test stays >.
				if ((this._curStageInfoData.Clear_Open_ExamTowerZone_Index == 0 && this._curStageInfoData.Clear_Open_ExamTowerStage_Index == 0) || (this._curStageInfoData.Clear_Open_ExamTowerZone_Index >= MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerZoneIndex && this._curStageInfoData.Clear_Open_ExamTowerStage_Index > MonoSingleton<DataManager, DontDestroyable>.inst.MaxExamTowerStageIndex))
				{
					this._arrBtnStageClearStateBtn[4].gameObject.Hide();
				}
				return;
			case STAGE_TYPE.OrdealTower:
				this._arrBtnStageClearStateBtn[2].gameObject.Hide();
				this._arrBtnStageClearStateBtn[3].gameObject.Hide();
				// GameManager decides from the zone and stage indices that the cleared floor
				// opens.
				if (MonoSingleton<GameManager, DontDestroyable>.inst.IsLastOrdealTowerFloor(this._curStageInfoData.Clear_Open_OrdealTowerZone_Index, this._curStageInfoData.Clear_Open_OrdealTowerStage_Index))
				{
					this._arrBtnStageClearStateBtn[4].gameObject.Hide();
				}
				return;
			// Honor tower stages keep all five buttons.
			case STAGE_TYPE.HonorTower:
				break;
			default:
				return;
			}
		}

		/// <summary>
		/// The two animations run as separate coroutines at the same time. The character one starts
		/// only if every cached level widget was found, and the skill one only if the right panel
		/// was found.
		/// </summary>
		private void StartStageClearDirection()
		{
			if (null != this._charLevelInfo._tmPanel && null != this._charLevelInfo._txtLevel && null != this._charLevelInfo._txtExp && null != this._charLevelInfo._sldExp && null != this._charLevelInfo._fxLevelUp)
			{
				base.StartCoroutine(this.CharacterLevelUpDirection());
			}
			if (null != this._equipSkillInfo._tmPanel)
			{
				base.StartCoroutine(this.SkillLevelUpDirection());
			}
		}

		/// <summary>
		/// Waits 1.8s, shows the level panel, then stops early at max level. Otherwise it animates
		/// from the previous level and experience to the current ones over 81 ticks of 0.03s.
		/// </summary>
		private IEnumerator CharacterLevelUpDirection()
		{
			yield return new WaitForSeconds(UIPanel_StageResultClear.CHARACTER_LEVELUP_PANEL_SHOW_TIME);
			this._charLevelInfo._tmPanel.gameObject.Show();
			if (!this.GetCharacterMaxLevelCheck())
			{
				// Percentages use the table row for the level above the current one. With no such
				// row, the panel stays as pre-filled.
				CharExpInfoData NextCharExpInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCharExpInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel + 1);
				if (NextCharExpInfoData != null)
				{
					int CurLevel = MonoSingleton<DataManager, DontDestroyable>.inst.PrevCharacterLevel;
					int NextLevel = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel;
					// Also redraws the label and bar at the previous level. CurExp becomes the
					// previous experience as a percentage of the next level's Need_XP.
					float CurExp = this.SetCurCharacterLevelUp(CurLevel);
					float NextExp = (float)MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp / (float)NextCharExpInfoData.Need_XP * 100f;
					yield return new WaitForSeconds(UIPanel_StageResultClear.LEVELUP_DIRECTION_TIME - 1f);
					// Totals count each level as 100 units. For example, previous level 4 at 50%
					// and current level 5 at 20% give 450 and 520, a gain of 70.
					float CurTotalExp = (float)(CurLevel * 100) + CurExp;
					float NextTotalExp = (float)(NextLevel * 100) + NextExp;
					float TotalExp = NextTotalExp - CurTotalExp;
					// A zero gain becomes 1. For non-tower stages the loop still runs and moves
					// the bar by one unit in total.
					TotalExp = ((TotalExp == 0f) ? 1f : TotalExp);
					if (this._curStageInfoData.Stage_Type == STAGE_TYPE.ExamTower || this._curStageInfoData.Stage_Type == STAGE_TYPE.OrdealTower || this._curStageInfoData.Stage_Type == STAGE_TYPE.HonorTower)
					{
						// Tower stages with no change end here and skip the counting loop.
						if (CurTotalExp == NextTotalExp)
						{
							yield break;
						}
					}
					// With no level change, the flag starts true so the effect never plays.
					bool IsParticle = (CurLevel == NextLevel) ? true : false;
					float time = 27f;
					// The per-tick step is TotalExp / 3 / 27, which is TotalExp / 81. A gain of 70
					// gives about 0.864 per tick, and the 81 ticks add up to 70.
					float AddExp = TotalExp / UIPanel_StageResultClear.LEVELUP_DELAY_TIME;
					AddExp = ((AddExp == 0f) ? 1f : AddExp);
					float Exp = AddExp / time;
					for (int i = 0; i < (int)UIPanel_StageResultClear.LEVELUP_DELAY_TIME; i++)
					{
						for (int j = 0; j < (int)time; j++)
						{
							yield return new WaitForSeconds(0.03f);
							CurExp += Exp;
							this._charLevelInfo._txtExp.text = CurExp.ToStringFloor() + "%";
							this._charLevelInfo._sldExp.value = CurExp / 100f;
							// Rolls over at most one level per tick and never past the target
							// level. In the 450 to 520 example, the bar reaches about 100 after 58
							// ticks, becomes level 5 near 0, and ends near 20.
							if (Mathf.Round(CurExp) >= 100f && CurLevel < NextLevel)
							{
								CurLevel++;
								this._charLevelInfo._txtLevel.text = CurLevel.ToString();
								CurExp -= 100f;
								this._charLevelInfo._txtExp.text = CurExp.ToStringFloor() + "%";
								this._charLevelInfo._sldExp.value = CurExp / 100f;
							}
							// Plays the level-up effect once, on the tick where the displayed
							// level reaches the current level.
							if (!IsParticle && CurLevel == NextLevel)
							{
								IsParticle = true;
								this._charLevelInfo._fxLevelUp.Play();
							}
							// At max level, every tick overwrites the display with the max text
							// and a full bar.
							if (MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.IsMaxLevel)
							{
								this._charLevelInfo._txtLevel.text = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.Level.ToString();
								this._charLevelInfo._txtExp.text = Const.MAX_CHAR_LEVEL;
								this._charLevelInfo._sldExp.value = 1f;
							}
						}
					}
				}
			}
			yield break;
		}

		/// <summary>
		/// Fills the level widgets with the max-level state and returns true so the animation skips
		/// its counting.
		/// </summary>
		private bool GetCharacterMaxLevelCheck()
		{
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.IsMaxLevel)
			{
				this._charLevelInfo._sldExp.value = 1f;
				this._charLevelInfo._txtExp.text = Const.MAX_CHAR_LEVEL;
				this._charLevelInfo._txtLevel.text = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.Level.ToString();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the level label to CurLevel_ and shows PrevCharacterExp as a percentage of Need_XP
		/// for level CurLevel_ + 1. For example, 300 of 600 gives "50%" and a bar of 0.5. If the
		/// table has no row, the experience widgets stay unchanged and 0 is returned.
		/// </summary>
		private float SetCurCharacterLevelUp(int CurLevel_)
		{
			this._charLevelInfo._txtLevel.text = CurLevel_.ToString();
			CharExpInfoData charExpInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCharExpInfoData(CurLevel_ + 1);
			if (charExpInfoData != null)
			{
				float num = (float)MonoSingleton<DataManager, DontDestroyable>.inst.PrevCharacterExp / (float)charExpInfoData.Need_XP * 100f;
				this._charLevelInfo._txtExp.text = num.ToStringFloor() + "%";
				this._charLevelInfo._sldExp.value = num / 100f;
				return num;
			}
			return 0f;
		}

		/// <summary>
		/// Shows the skill panel after 0.4s and refreshes both slot arrays, then waits 2s. Each
		/// Updated list entry then starts its matching slot's level-up animation.
		/// </summary>
		private IEnumerator SkillLevelUpDirection()
		{
			yield return new WaitForSeconds(UIPanel_StageResultClear.SKILL_LEVELUP_PANEL_SHOW_TIME);
			this._equipSkillInfo._tmPanel.gameObject.Show();
			MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSkillSlot(DataType.eSkillUseType.Active, this._equipSkillInfo._arrActiveSkillSlot, false);
			MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSkillSlot(DataType.eSkillUseType.Passive, this._equipSkillInfo._arrPassiveSkillSlot, false);
			yield return new WaitForSeconds(UIPanel_StageResultClear.LEVELUP_DIRECTION_TIME);
			for (int idx = 0; idx < this._equipSkillInfo._skillStorageSlotDataList.Count; idx++)
			{
				// Null list entries are skipped here. UpdateEquipSkillData does not skip them.
				if (this._equipSkillInfo._skillStorageSlotDataList[idx] == null)
				{
					continue;
				}
				if (this._equipSkillInfo._skillStorageSlotDataList[idx].SlotUpdateType == DataType.eSlotUpdateType.Updated)
				{
					SkillData skillData = this._equipSkillInfo._skillStorageSlotDataList[idx].SkillData;
					if (skillData != null)
					{
						SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(skillData.SkillIndex, skillData.ReinforcementLevel);
						if (skillInfoData != null)
						{
                            // Use types other than Active and Passive (for example, material
                            // skills) have no slot here and no animation.
                            switch (skillInfoData.UseType)
                            {
                                case DataType.eSkillUseType.Active:
                                    for (int i = 0; i < this._equipSkillInfo._arrActiveSkillSlot.Length; i++)
                                    {
                                        if (null == this._equipSkillInfo._arrActiveSkillSlot[i] || this._equipSkillInfo._arrActiveSkillSlot[i].SkillData == null)
                                        {
                                            continue;
                                        }
                                        // Matches on storage slot id, not skill index. Every slot
                                        // with that id starts an animation, on this panel's
                                        // coroutine runner.
                                        if (this._equipSkillInfo._arrActiveSkillSlot[i].SkillData.StorageSlotId == this._equipSkillInfo._skillStorageSlotDataList[idx].SkillStorageSlotId)
                                        {
                                            base.StartCoroutine(this._equipSkillInfo._arrActiveSkillSlot[i].SkillLevelUpDirection(DataType.eSkillUseType.Active, skillData, UIPanel_StageResultClear.LEVELUP_DELAY_TIME));
                                        }
                                    }
                                    break;
                                case DataType.eSkillUseType.Passive:
                                    for (int j = 0; j < this._equipSkillInfo._arrPassiveSkillSlot.Length; j++)
                                    {
                                        if (null == this._equipSkillInfo._arrPassiveSkillSlot[j] || this._equipSkillInfo._arrPassiveSkillSlot[j].SkillData == null)
                                        {
                                            continue;
                                        }
                                        if (this._equipSkillInfo._arrPassiveSkillSlot[j].SkillData.StorageSlotId == this._equipSkillInfo._skillStorageSlotDataList[idx].SkillStorageSlotId)
                                        {
                                            base.StartCoroutine(this._equipSkillInfo._arrPassiveSkillSlot[j].SkillLevelUpDirection(DataType.eSkillUseType.Passive, skillData, UIPanel_StageResultClear.LEVELUP_DELAY_TIME));
                                        }
                                    }
                                    break;
                            }
						}
					}
				}
			}
			yield break;
		}

		/// <summary>
		/// If any argument is null, nothing is shown and no storage is updated. Items are checked
		/// only when no skill slot matched the reward index.
		/// </summary>
		private void ProcessReward(RewardData rewardData_, PropertyData propertyData_, SkillStorageSlotDataList skillStorageSlotDataList_, ItemStorageSlotDataList itemStorageSlotDataList_)
		{
			if (rewardData_ == null || propertyData_ == null || skillStorageSlotDataList_ == null || itemStorageSlotDataList_ == null)
			{
				return;
			}
			// Storage slots whose skill index is not the reward are saved at once. Slots whose
			// index matches rewardData_.Value are held back for SetRewardInfo.
			List<SkillStorageSlotData> list = this.UpdateSkillData(skillStorageSlotDataList_, rewardData_.Value);
			List<ItemStorageSlotData> list2 = new List<ItemStorageSlotData>();
			if (list.Count == 0)
			{
				list2 = this.UpdateItemData(itemStorageSlotDataList_, rewardData_.Value);
			}
			this.SetRewardInfo(rewardData_, propertyData_, list, list2);
		}

		/// <summary>
		/// Chooses the display by reward type. Held-back skill or item slots are saved only in the
		/// matching branch, and only when their slot id is 0 or more.
		/// </summary>
		private void SetRewardInfo(RewardData rewardData_, PropertyData propertyData_, List<SkillStorageSlotData> addListSkillRewardData_, List<ItemStorageSlotData> addListItemRewardData_)
		{
			switch (rewardData_.RewardType)
			{
			case DataType.eRewardType.SkillSelectBox:
			case DataType.eRewardType.SkillRandomBox:
			case DataType.eRewardType.SkillFixed:
			{
				this.SetSkillReward(rewardData_.Value, rewardData_.Count);
				// Sends a stage chat link message only when the stage's text row exists. The
				// reward display does not depend on it.
				Txt_StageInfoData txt_StageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX);
				if (txt_StageInfoData != null)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SetLinkMsg(eChatSystemMsg.Stage, eChatInfo.Skill, rewardData_.Value, txt_StageInfoData.Stage_TitleName);
				}
				for (int i = 0; i < addListSkillRewardData_.Count; i++)
				{
					if (-1 < addListSkillRewardData_[i].SkillStorageSlotId)
					{
						MonoSingleton<GameManager, DontDestroyable>.inst.UpdateSkillStorage(addListSkillRewardData_[i]);
					}
				}
				break;
			}
			case DataType.eRewardType.ItemRandomBox:
			case DataType.eRewardType.ItemFixed:
			{
				this.SetItemReward(rewardData_.Value, rewardData_.Count);
				Txt_StageInfoData txt_StageInfoData2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX);
				if (txt_StageInfoData2 != null)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SetLinkMsg(eChatSystemMsg.Stage, eChatInfo.Item, rewardData_.Value, txt_StageInfoData2.Stage_TitleName);
				}
				for (int j = 0; j < addListItemRewardData_.Count; j++)
				{
					if (-1 < addListItemRewardData_[j].ItemStorageSlotId)
					{
						MonoSingleton<GameManager, DontDestroyable>.inst.UpdateItemStorage(addListItemRewardData_[j]);
					}
				}
				break;
			}
			default:
				// Gold, cash and any other reward type use the plain picture-and-text panel.
				this.SetRewardEtc(rewardData_, propertyData_);
				break;
			}
		}

		/// <summary>
		/// Shows the skill at reinforcement level 0. Only material skills show a stack count. An
		/// unknown index returns before the item entry is hidden.
		/// </summary>
		private void SetSkillReward(int skillIndex_, int stackCount_)
		{
			SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(skillIndex_, 0);
			if (skillInfoData == null)
			{
				return;
			}
			cSkillData cSkillData = new cSkillData();
			cSkillData.Setup(skillInfoData);
			if (skillInfoData.UseType == DataType.eSkillUseType.Material)
			{
				cSkillData.Count = stackCount_;
			}
			if (null != this._rewardInfo._entrySkillEntity)
			{
				this._rewardInfo._entrySkillEntity.Setup(cSkillData, null);
			}
			if (null != this._rewardInfo._entryRewardItem)
			{
				this._rewardInfo._entryRewardItem.gameObject.Hide();
			}
		}

		/// <summary>
		/// Builds item data from the table row. Only material items take the stack count, and the
		/// skill display is hidden.
		/// </summary>
		private void SetItemReward(int itemIndex_, int stackCount_)
		{
			ItemInfoData itemInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemInfoData(itemIndex_);
			if (itemInfoData == null)
			{
				return;
			}
			cItemData cItemData = new cItemData();
			cItemData.Apply(itemInfoData);
			if (cItemData.ItemInfoData.eItem_Type == DataType.eItemType.Material)
			{
				cItemData.Count = stackCount_;
			}
			if (null != this._rewardInfo._entryRewardItem)
			{
				this._rewardInfo._entryRewardItem.SetUp(cItemData);
			}
			if (null != this._rewardInfo._entrySkillEntity)
			{
				this._rewardInfo._entrySkillEntity.gameObject.Hide();
			}
		}

		/// <summary>
		/// Updates gold or cash from the property data, sets the matching picture and shows Value
		/// with the text below it. Other types keep an empty text and the current sprite.
		/// </summary>
		private void SetRewardEtc(RewardData rewardData_, PropertyData propertyData_)
		{
			string text = string.Empty;
			switch (rewardData_.RewardType)
			{
			case DataType.eRewardType.Gold:
				MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(propertyData_.Gold);
				text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20278);
				this._rewardInfo._rewardEtc._imgPicture.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_RewardGold(propertyData_);
				break;
			case DataType.eRewardType.Cash:
				MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(propertyData_.Cash);
				text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20276);
				this._rewardInfo._rewardEtc._imgPicture.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_RewardCash(propertyData_);
				break;
			}
			// The panel check relies on Unity's boolean conversion for objects, which treats a
			// destroyed or missing Transform as false.
			if (null != this._rewardInfo._rewardEtc._txtName && null != this._rewardInfo._rewardEtc._imgPicture && this._rewardInfo._rewardEtc._panel)
			{
				this._rewardInfo._rewardEtc._txtName.text = rewardData_.Value.ToStringMoney() + "\n" + text;
				this._rewardInfo._rewardEtc._panel.gameObject.Show();
			}
			if (null != this._rewardInfo._entrySkillEntity)
			{
				this._rewardInfo._entrySkillEntity.gameObject.Hide();
			}
			if (null != this._rewardInfo._entryRewardItem)
			{
				this._rewardInfo._entryRewardItem.gameObject.Hide();
			}
		}

		/// <summary>
		/// Entries with no SkillData are skipped entirely: they are neither saved nor returned.
		/// </summary>
		private List<SkillStorageSlotData> UpdateSkillData(SkillStorageSlotDataList skillStorageSlotDataList_, int findRewardIndex_)
		{
			List<SkillStorageSlotData> list = new List<SkillStorageSlotData>();
			for (int i = 0; i < skillStorageSlotDataList_.Count; i++)
			{
				if (skillStorageSlotDataList_[i].SkillData != null)
				{
					if (skillStorageSlotDataList_[i].SkillData.SkillIndex == findRewardIndex_)
					{
						list.Add(skillStorageSlotDataList_[i]);
					}
					else
					{
						MonoSingleton<GameManager, DontDestroyable>.inst.UpdateSkillStorage(skillStorageSlotDataList_[i]);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Item version of UpdateSkillData. Items that do not match are saved at once, and matches
		/// are returned to the caller.
		/// </summary>
		private List<ItemStorageSlotData> UpdateItemData(ItemStorageSlotDataList itemStorageSlotDataList_, int findRewardIndex_)
		{
			List<ItemStorageSlotData> list = new List<ItemStorageSlotData>();
			for (int i = 0; i < itemStorageSlotDataList_.Count; i++)
			{
				if (itemStorageSlotDataList_[i].ItemData != null)
				{
					if (itemStorageSlotDataList_[i].ItemData.ItemIndex == findRewardIndex_)
					{
						list.Add(itemStorageSlotDataList_[i]);
					}
					else
					{
						MonoSingleton<GameManager, DontDestroyable>.inst.UpdateItemStorage(itemStorageSlotDataList_[i]);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Fills the four statistics in a fixed order: time, gold, experience, stars.
		/// </summary>
		private void ProcessPlay(DataType.eRewardType rewardType_, int acquiredTotalGold_, int acquiredTotalExp_, int stageClearTimeGrade_)
		{
			this.SetPlayTime();
			this.SetAcquiredGold(rewardType_, acquiredTotalGold_);
			this.SetAcquiredExp(acquiredTotalExp_);
			this.SetStageGrade(stageClearTimeGrade_);
		}

		private void SetPlayTime()
		{
			int num = 0;
			if (this._curStageInfoData.Stage_Type == STAGE_TYPE.ExamTower || this._curStageInfoData.Stage_Type == STAGE_TYPE.OrdealTower || this._curStageInfoData.Stage_Type == STAGE_TYPE.HonorTower)
			{
				// Tower stages show Play_Time minus the truncated arena timer, and other stages
				// show the truncated stage timer. For example, Play_Time 180 with ArenaPlayTime
				// 45.7 gives 135.
				num = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Play_Time - (int)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelArenaHUD.ArenaPlayTime;
			}
			else
			{
				num = (int)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.AdvancedPlayTime;
			}
			int num2 = 0;
			int num3 = 0;
			int num4 = num;
			// The seconds go into the third reference. The label shows the second and third
			// outputs, each padded to two digits.
			GameUtil.GetCurrentTime(ref num2, ref num3, ref num4);
			this._playInfo._txtPlayTime.text = num3.ToString("00") + " : " + num4.ToString("00");
		}

		private void SetAcquiredGold(DataType.eRewardType rewardType_, int acquiredTotalGold_)
		{
			this._playInfo._txtAcquiredGold.text = acquiredTotalGold_.ToStringMoney();
			// A gold reward was already applied from the property data in SetRewardEtc, which runs
			// first, so it is not added twice here.
			if (rewardType_ == DataType.eRewardType.Gold)
			{
				return;
			}
			// Adds the run's gold to DataManager's current gold. For example, 1,000 held plus 250
			// acquired gives 1,250.
			int gold = MonoSingleton<DataManager, DontDestroyable>.inst.CurGold + acquiredTotalGold_;
			MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(gold);
		}

		private void SetAcquiredExp(int acquiredTotalExp_)
		{
			// Only shows the value. Experience is not changed here.
			this._playInfo._txtAcquiredExp.text = acquiredTotalExp_.ToStringMoney();
		}

		private void SetStageGrade(int stageClearTimeGrade_)
		{
			switch ((Define.eStageClearTimeGrade)stageClearTimeGrade_)
			{
			// Good shows all three stars. Each star's sound is started as a coroutine timed by its
			// STAGE_GRADE_SHOW_TIME entry.
			case Define.eStageClearTimeGrade.Good:
				for (int i = 0; i < this._playInfo._arrImgStageGrade.Length; i++)
				{
					this._playInfo._arrImgStageGrade[i].gameObject.Show();
				}
				base.StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1206, UIPanel_StageResultClear.STAGE_GRADE_SHOW_TIME[0]));
				base.StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1207, UIPanel_StageResultClear.STAGE_GRADE_SHOW_TIME[1]));
				base.StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1208, UIPanel_StageResultClear.STAGE_GRADE_SHOW_TIME[2]));
				break;
			case Define.eStageClearTimeGrade.Normal:
				for (int j = 0; j < this._playInfo._arrImgStageGrade.Length; j++)
				{
					// Normal shows stars 0 and 1 and hides star 2.
					if (j <= 1)
					{
						this._playInfo._arrImgStageGrade[j].gameObject.Show();
					}
					else
					{
						this._playInfo._arrImgStageGrade[j].gameObject.Hide();
					}
				}
				base.StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1206, UIPanel_StageResultClear.STAGE_GRADE_SHOW_TIME[0]));
				base.StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1207, UIPanel_StageResultClear.STAGE_GRADE_SHOW_TIME[1]));
				break;
			case Define.eStageClearTimeGrade.Bad:
				for (int k = 0; k < this._playInfo._arrImgStageGrade.Length; k++)
				{
					// Bad shows only star 0.
					if (k <= 0)
					{
						this._playInfo._arrImgStageGrade[k].gameObject.Show();
					}
					else
					{
						this._playInfo._arrImgStageGrade[k].gameObject.Hide();
					}
				}
				base.StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1206, UIPanel_StageResultClear.STAGE_GRADE_SHOW_TIME[0]));
				break;
			default:
				// Any other grade value leaves the stars as they were and plays no sound.
				return;
			}
		}

		/// <summary>
		/// Turns auto-adventure off and hides the banner. The countdown already running keeps
		/// ticking but finds the flag off and does not reload the lobby.
		/// </summary>
		private void OnClick_BtnAutoStop()
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false, null);
			this.SetAutoStart();
		}

		/// <summary>
		/// Public so the button delegates can call it. Clear runs first, then the branch is chosen
		/// from the stage Clear restored. Honor tower and unlisted types do nothing beyond Clear.
		/// </summary>
		public void OnClick_BtnResultState(eStageResultClearStateBtn type_)
		{
			this.Clear();
			this._curResultStateBtnType = type_;
			switch (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type)
			{
			case STAGE_TYPE.Adventure:
				this.ProcessResult_Adventure();
                break;
            case STAGE_TYPE.StoryDungeon:
				this.ProcessResult_StoryDungeon();
                break;
            case STAGE_TYPE.TabooTower:
				this.ProcessResult_TabooTower();
                break;
            case STAGE_TYPE.CollectingDungeon:
				this.ProcessResult_CollectingDungeon();
                break;
            case STAGE_TYPE.ExamTower:
				this.ProcessResult_ExamTower();
                break;
            case STAGE_TYPE.OrdealTower:
				this.ProcessResult_OrdealTower();
                break;
            default:
				break;
			}
		}

		/// <summary>
		/// Sends the account and auth key. The reply arrives through RecvPkt_CollectingDungeonList,
		/// which loads the scene.
		/// </summary>
		private void SendPkt_CollectingDungeonList()
		{
			Packet.PKTCollectingDungeonList pKTCollectingDungeonList = new Packet.PKTCollectingDungeonList();
			pKTCollectingDungeonList.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pKTCollectingDungeonList.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTCollectingDungeonList, new Action<Packet.Base.IPacket>(this.RecvPkt_CollectingDungeonList));
		}

		private void RecvPkt_CollectingDungeonList(Packet.Base.IPacket pkt_)
		{
			// Cast directly, so a reply of another type throws instead of being ignored.
			PKTCollectingDungeonListResult pKTCollectingDungeonListResult = (PKTCollectingDungeonListResult)pkt_;
			Packet.PKTCollectingDungeonListResult.eResultCode resultCode = pKTCollectingDungeonListResult.ResultCode;
			if (resultCode != PKTCollectingDungeonListResult.eResultCode.SUCCEED)
			{
				// On failure, a popup shows the result code and the panel stays open with no scene
				// change.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowOneButtonPopup<PKTCollectingDungeonListResult.eResultCode>(pKTCollectingDungeonListResult, pKTCollectingDungeonListResult.ResultCode, null, null, null);
			}
			else
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CollectingList = pKTCollectingDungeonListResult.CollectingDungeonDataList;
				ZoneInfo_CollectingDungeonInfoData zoneCollecting = MonoSingleton<TableManager, DontDestroyable>.inst.GetZoneCollecting(this._curStageInfoData.Zone_Index);
				if (zoneCollecting != null)
				{
					// Checks for a season zone only when going to StageStart. The current zone
					// must still be in the new dungeon list before the lobby opens on it.
					if (zoneCollecting.UseType == eUseType.Season && MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel == eUIPanelType.StageStart)
					{
						bool flag = false;
						int zone_Index = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Zone_Index;
						if (MonoSingleton<DataManager, DontDestroyable>.inst.CollectingList.DataList != null)
						{
							for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.CollectingList.DataList.Count; i++)
							{
								if (!(MonoSingleton<DataManager, DontDestroyable>.inst.CollectingList.DataList[i] == null))
								{
									int zoneIndex = MonoSingleton<DataManager, DontDestroyable>.inst.CollectingList.DataList[i].ZoneIndex;
									if (zoneIndex == zone_Index)
									{
										flag = true;
										break;
									}
								}
							}
						}
						// If the zone is gone, the player confirms a popup. The quick flag is then
						// cleared and the lobby opens the collecting dungeon panel instead.
						if (!flag)
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20829), null, null, delegate()
							{
								MonoSingleton<DataManager, DontDestroyable>.inst.IsStageClearQuick = false;
								MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.CollectingDungeon;
								MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
							});
						}
						else
						{
							MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
						}
					}
					else
					{
						MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby, null);
					}
				}
			}
		}
	}
}
