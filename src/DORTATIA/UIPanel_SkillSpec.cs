/*
 * Shows one skill's card and its level and reinforcement values, and lets the player step those
 * values up or down to preview them. Awake caches the child widgets and wires the buttons, Load
 * creates the card entry, and Init then takes the skill data and the starting values. Init relies
 * on Load having finished, because it starts loading that card entry. Each step handler changes
 * _curLevel or _curReinforce, copies the values into _curSkillData through UpdateSkillData, and
 * then redraws the card and the texts. Show and Hide turn the lobby's skill illustration camera on
 * and off.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DORTATIA
{
	/// <summary>
	/// UIPanel skill spec class.
	/// </summary>
	public class UIPanel_SkillSpec : UIPanel
	{
		//////////////////////////////////////////////////
		// Variables.
		//////////////////////////////////////////////////
		[NonSerialized]
		private Transform _tmSkillCardRoot;
		[NonSerialized]
		private UIEntry_SkillCard _entrySkillCard;

		[NonSerialized]
		private Transform _tmLevelGroupRoot;
		[NonSerialized]
		private Text _txtLevel;
		[NonSerialized]
		private Text _txtMaxLevel;
		[NonSerialized]
		private Button _btnLevelUp;
		[NonSerialized]
		private Button _btnLevelDown;

		[NonSerialized]
		private Transform _tmReinforceGroupRoot;
		[NonSerialized]
		private Text _txtReinforce;
		[NonSerialized]
		private Button _btnReinforceUp;
		[NonSerialized]
		private Button _btnReinforceDown;

		[NonSerialized]
		private Button _btnEvolveSkill;
		[NonSerialized]
		private Button _btnSkillGain;
		[NonSerialized]
		private Button _btnSkillForum;

		[NonSerialized]
		private cSkillData _curSkillData; // Current skill data.
		/// <summary>
		/// Working values shown and edited by the panel; UpdateSkillData copies them, with
		/// _curTranscend, into _curSkillData.
		/// </summary>
		[NonSerialized]
		private int _curLevel;
		[NonSerialized]
		private int _curReinforce;
		[NonSerialized]
		private int _curTranscend;
		/// <summary>
		/// When true, Init takes the values from the skill data itself and Show hides the level and
		/// reinforcement controls.
		/// </summary>
		[NonSerialized]
		private bool _isOnlyShow;

		//////////////////////////////////////////////////
		// UIPanel override methods.
		//////////////////////////////////////////////////
		protected override void Awake()
		{
			base.Awake();

			Transform tmPanel = null;

			// Skill Card Root.
			this._tmSkillCardRoot = Find("Panel_SkillCardIllust");

			// Panel Skill Card Info.
			tmPanel = Find("Panel_SkillCardInfo");

			// Level.
			this._tmLevelGroupRoot = tmPanel.Find("Group_Level_Top");
			// These paths are resolved under Panel_SkillCardInfo, not under the panel root.
			this._txtLevel = tmPanel.Find<Text>("Group_Level_Top/Text_LevelValue");
			this._txtMaxLevel = tmPanel.Find<Text>("Group_Level_Top/Text_LevelMaxValue");

			this._btnLevelDown = tmPanel.Find<Button>("Group_Level_Top/Button_Down");
			this._btnLevelDown.AddEvent(this.OnClick_BtnLevelDown);

			this._btnLevelUp = tmPanel.Find<Button>("Group_Level_Top/Button_Up");
			this._btnLevelUp.AddEvent(this.OnClick_BtnLevelUp);

			// Reinforce.
			this._tmReinforceGroupRoot = tmPanel.Find("Group_Reinforce");
			this._txtReinforce = tmPanel.Find<Text>("Group_Reinforce/Text_ReinforceValue");

			this._btnReinforceDown= tmPanel.Find<Button>("Group_Reinforce/Button_Down");
			this._btnReinforceDown.AddEvent(this.OnClick_BtnReinforceDown);

			this._btnReinforceUp = tmPanel.Find<Button>("Group_Reinforce/Button_Up");
			this._btnReinforceUp.AddEvent(this.OnClick_BtnReinforceUp);

			// Evolve.
			this._btnEvolveSkill = tmPanel.Find<Button>("Button_Evolve");
			// The evolve button is hidden and gets no listener here.
			this._btnEvolveSkill.Hide();

			// Obtain ways.
			this._btnSkillGain = tmPanel.Find<Button>("Button_Get");
			this._btnSkillGain.AddEvent(this.OnClick_BtnSkillGain);

			this._btnSkillForum = tmPanel.Find<Button>("Button_SkillForum");
			this._btnSkillForum.AddEvent(this.OnClick_BtnSkillForum);

			// Close.
			Button btn = tmPanel.Find<Button>("Button_Close");
			btn.AddEvent(this.OnClick_BtnClose);

			////////////////////////////////////////////////////////////////////////////////
			this._curSkillData = null;
		}

		public override IEnumerator Load(params object[] args_)
		{
			// The entry asset must finish loading before InstantEntry can create an instance of
			// it.
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_SkillCard>());

			// Entry.
			this._entrySkillCard = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_SkillCard>();
			this._entrySkillCard.ResetTM(this._tmSkillCardRoot);
			// Placed first among the root's children, so under Unity UI ordering it draws behind
			// the other children.
			this._entrySkillCard.SetAsFirstSibling();
			this._entrySkillCard.Show();
		}
		
		public override void Init(params object[] args_)
		{
			base.Init(args_);
			
			// Param 1. skill data.
			this._curSkillData = (cSkillData)args_[0];

			// With only one argument, _isOnlyShow keeps the value it already had; a second
			// argument that is not a bool sets it to false.
			if (2 <= args_.Length) {
				this._isOnlyShow = (args_[1] as bool?) ?? false;		
			}

			if(_isOnlyShow == true) {
				_curLevel 		= this._curSkillData.Level;
				_curReinforce 	= this._curSkillData.ReinforcementLevel;
				_curTranscend 	= this._curSkillData.TranscendenceStep;
			}
			else {
				// Outside show-only mode the preview starts at level 30 and reinforcement 0.
				// Grades below 6 start at transcendence 0, and grade 6 or above starts at 5, so a
				// grade 6 skill starts as level 30, +0, step 5.
				_curLevel 		= 30;
				_curReinforce 	= 0;
				if(this._curSkillData.Grade < 6) {
					_curTranscend = 0;
				}
				else {
					_curTranscend = 5;
				}
			}

			// The values go into the skill data before the card loads, so the card and the texts
			// show them. LoadSkillCardView runs as a coroutine, so UpdateSkillInfoView can run
			// before the card has finished loading.
			this.UpdateSkillData();

			StartCoroutine(this.LoadSkillCardView());
			this.UpdateSkillInfoView();
		}
		
		public override void Show()
		{
			base.Show();
			this.SetSizeDeltaToOne();
			
			// Show skill illust camera.
			MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.ShowSkillIllustCamera();

			if (_isOnlyShow) {
				this._tmReinforceGroupRoot.Hide();
				this._tmLevelGroupRoot.Hide();
			} else {
				this._tmReinforceGroupRoot.Show();
				this._tmLevelGroupRoot.Show();
			}
		}
		
		public override void Hide()
		{
			MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.HideSkillIllustCamera();
			
			base.Hide();
		}
		
		public override void Back()
		{
			// The skill main panel's task is reset only when the lobby scene is loaded, the
			// SkillMain panel exists there, and its task state is None. In every case the panel
			// then hides rather than closes.
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Lobby) == true &&
			    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.SkillMain) == true &&
			    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState == eSkillTaskState.None) {

				// Reset skill task.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ResetSkillTask();
			}

			this.Hide();
		}

		//////////////////////////////////////////////////
		//
		//////////////////////////////////////////////////
		public void UpdateSkillData()
		{
			// Copies level, reinforcement and transcendence into _curSkillData, then reloads its
			// table data for the current skill index and reinforcement level. If the table has no
			// row for that pair, the three values are still written but Setup is skipped, so data
			// that comes from the table stays as it was.
			this._curSkillData.Level = this._curLevel;
			this._curSkillData.ReinforcementLevel = this._curReinforce;
			this._curSkillData.TranscendenceStep = this._curTranscend;
			SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(this._curSkillData.SkillIndex, this._curReinforce);
			if (skillInfoData == null) {
				return;
			}
			this._curSkillData.Setup(skillInfoData);
		}

		public IEnumerator LoadSkillCardView()
		{
			// Waits for the entry to load with the current data before applying that data with
			// Setup.
			yield return StartCoroutine(this._entrySkillCard.Load(this._curSkillData));
			this.UpdateSkillCardView();
		}

		public void UpdateSkillCardView()
		{
			this._entrySkillCard.Setup(this._curSkillData);
		}

		public void UpdateSkillInfoView()
		{
			// Clamps the level when the skill's TotalMaxLevel is below it and pushes the data
			// again. For example, with TotalMaxLevel 20 and the starting level 30, the level
			// becomes 20 and the text reads 20 / 20.
			if (this._curSkillData.TotalMaxLevel < this._curLevel) {
				this._curLevel = this._curSkillData.TotalMaxLevel;
				this.UpdateSkillData();
			}

			this._txtLevel.text = this._curLevel.ToString();
			this._txtMaxLevel.text = " / " + this._curSkillData.TotalMaxLevel.ToString();
			
			this._txtReinforce.text = "+" + this._curSkillData.ReinforcementLevel.ToString();
		}
		
		//////////////////////////////////////////////////
		// Event listeners.
		//////////////////////////////////////////////////
		public void OnClick_BtnClose()
		{
			this.Close();
		}

		public void OnClick_BtnLevelUp()
		{
			// Stepping past the maximum undoes the step and writes only the level back, with no
			// table reload or redraw; otherwise the full update runs. For example, at level 20 of
			// 20 the click gives 21, which is clamped back to 20.
			this._curLevel++;
			if (this._curSkillData.TotalMaxLevel < this._curLevel) {
				this._curLevel = this._curSkillData.TotalMaxLevel;
				this._curSkillData.Level = this._curLevel;
			}
			else {
				this.UpdateSkillData();
				this.UpdateSkillCardView();
				this.UpdateSkillInfoView();
			}
		}

		public void OnClick_BtnLevelDown()
		{
			// Levels stop at 1: from level 1 a click gives 0, which is set back to 1 without a
			// redraw.
			this._curLevel--;
			if (1 > this._curLevel) {
				this._curLevel = 1;
				this._curSkillData.Level = this._curLevel;
			}
			else {
				this.UpdateSkillData();
				this.UpdateSkillCardView();
				this.UpdateSkillInfoView();
			}
		}
		
		public void OnClick_BtnReinforceUp()
		{
			this._curReinforce++;
			// Unless the ultimate reinforcement content is open, the cap is at most 5 even when
			// MaxReinforce is higher. For example, with MaxReinforce 7 and the flag off, a click
			// at +5 gives 6, which is above the cap of 5 and is set back to 5.
			int maxReinoforceCount = this._curSkillData.MaxReinforce;
			if(!GameConfig.OpenContents_SkillUltimateReinforce && maxReinoforceCount > 5) {
				maxReinoforceCount = 5;
			}
			if (maxReinoforceCount < this._curReinforce) {
				this._curReinforce = maxReinoforceCount;
				this._curSkillData.ReinforcementLevel = this._curReinforce;
			}
			else {
				this.UpdateSkillData();
				this.UpdateSkillCardView();
				this.UpdateSkillInfoView();
			}
		}

		public void OnClick_BtnReinforceDown()
		{
			this._curReinforce--;
			// Reinforcement stops at 0, with the same no-redraw clamp as the level floor.
			if (0 > _curReinforce) {
				this._curReinforce = 0;
				this._curSkillData.ReinforcementLevel = this._curReinforce;
			}
			else {
				this.UpdateSkillData();
				this.UpdateSkillCardView();
				this.UpdateSkillInfoView();
			}
		}

		public void OnClick_BtnSkillGain()
		{
			// Looks up the text row for the current skill and reinforcement level, then shows its
			// DropPoint in a one-button popup together with table message 20965.
			Txt_SkillInfoData skillInfoTxtData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_SkillInfoData(this._curSkillData.SkillIndex, this._curSkillData.ReinforcementLevel);
			MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton(
				skillInfoTxtData.DropPoint,
				MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20965));
		}

		public void OnClick_BtnSkillForum()
		{
			// Passes the skill's table data to the platform manager's forum call.
			MonoSingleton<PlatformManager, DontDestroyable>.inst.Open_SkillForum(this._curSkillData.SkillInfoData);
		}
	}
}
