/*
 * Shows a tower dungeon panel and hands its behaviour to one of two iExamTower objects, picked by
 * eDungeonMain from a dictionary. Awake finds every child widget once and wires the buttons. Init
 * reads the dungeon type from its first argument and checks that the type has a handler and that
 * all text, image and skill-slot widgets were found. It then passes the whole sUIView to that
 * handler's SetUp. Button handlers forward to the same handler, and floor moves re-run
 * UpdateStageMoveButton so the arrows match the new floor.
 */
using System;
using System.Collections.Generic;
using Packet;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPanel_ExamTower : UIPanel
	{
		/// <summary>
		/// Widget references gathered in Awake; the struct only holds references, so the copy
		/// passed to SetUp points at the same components.
		/// </summary>
		private UIPanel_ExamTower.sUIView _uiView = default(UIPanel_ExamTower.sUIView);
		/// <summary>
		/// Set by Init and left at its default until Init gets a non-empty argument list; every
		/// handler indexes _dicTowerInfo with it, and the indexer throws if the type has no entry.
		/// </summary>
		private eDungeonMain _curDungeonMainType;
		/// <summary>
		/// One handler per tower type, built in Awake, so the same layout serves both towers.
		/// </summary>
		private Dictionary<eDungeonMain, iExamTower> _dicTowerInfo = new Dictionary<eDungeonMain, iExamTower>();

		/// <summary>
		/// ButtonEx prev/next buttons are switched with Enable and Disable by
		/// UpdateStageMoveButton.
		/// </summary>
		public struct sUIBtnView
		{
			public Button btnReady;

			public ButtonEx btnPrev;

			public ButtonEx btnNext;
		}

		/// <summary>
		/// The enemy character's level, name, three stats and equipped skills; Awake fills six
		/// active and three passive slots.
		/// </summary>
		public struct sUICharView
		{
			public Text txtLevel;

			public Text txtName;

			public Text txtHealth;

			public Text txtAttack;

			public Text txtDefence;

			public UIEntry_SkillSlot[] arrEquipActiveSkill;

			public UIEntry_SkillSlot[] arrEquipPassiveSkill;
		}

		public struct sUIRewardView
		{
			public Image imgIcon;

			public Text txtName;
		}

		public struct sUIStageView
		{
			public Text txtName;

			public Text txtDes;
		}

		/// <summary>
		/// Bundles every widget the tower handlers write into, so SetUp receives the whole panel as
		/// one argument.
		/// </summary>
		public struct sUIView
		{
			public Image imgBackground;

			public UIPanel_ExamTower.sUICharView uiCharView;

			public UIPanel_ExamTower.sUIStageView uiStageView;

			public UIPanel_ExamTower.sUIRewardView uiRewardView;

			public UIPanel_ExamTower.sUIBtnView uiBtnView;
		}

		/// <summary>
		/// Registers the two tower handlers, then finds child widgets by path and hooks button
		/// clicks; Unity runs it once per instance, before Init is called.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			this._dicTowerInfo.Add(eDungeonMain.ExamTower, new UIPanel_ExamTowerData());
			this._dicTowerInfo.Add(eDungeonMain.OrdealTower, new UIPanel_OrdealTowerData());
			this._uiView.imgBackground = base.Find<Image>("Image_Background");
			this._uiView.uiCharView.txtLevel = base.Find<Text>("Panel_Info/Group_CharacterInfo/Group_EnemyText/Text_CharacterLevel");
			this._uiView.uiCharView.txtName = base.Find<Text>("Panel_Info/Group_CharacterInfo/Group_EnemyText/Text_CharacterName");
			this._uiView.uiCharView.txtHealth = base.Find<Text>("Panel_Info/Group_CharacterInfo/Text_LifeValue");
			this._uiView.uiCharView.txtAttack = base.Find<Text>("Panel_Info/Group_CharacterInfo/Text_AttValue");
			this._uiView.uiCharView.txtDefence = base.Find<Text>("Panel_Info/Group_CharacterInfo/Text_DefValue");
			// The path suffix is "_0" plus i + 1, so i = 0 gives UI_Entry_SkillSlot_01 and i = 5
			// gives UI_Entry_SkillSlot_06.
			this._uiView.uiCharView.arrEquipActiveSkill = new UIEntry_SkillSlot[6];
			for (int i = 0; i < this._uiView.uiCharView.arrEquipActiveSkill.Length; i++)
			{
				string path = "Panel_Info/Group_SkillInformation/Panel_AttackSkill/Mask_AttackSkill/Scroll_AttackSkill/UI_Entry_SkillSlot_0" + (i + 1).ToString();
				this._uiView.uiCharView.arrEquipActiveSkill[i] = base.Find<UIEntry_SkillSlot>(path);
				this._uiView.uiCharView.arrEquipActiveSkill[i].DisableButton();
			}
			// Three passive slots, found as _01 to _03 by the same rule.
			this._uiView.uiCharView.arrEquipPassiveSkill = new UIEntry_SkillSlot[3];
			for (int j = 0; j < this._uiView.uiCharView.arrEquipPassiveSkill.Length; j++)
			{
				string path2 = "Panel_Info/Group_SkillInformation/Panel_PassiveSkill/Mask_PassiveSkill/Scroll_PassiveSkill/UI_Entry_SkillSlot_0" + (j + 1).ToString();
				this._uiView.uiCharView.arrEquipPassiveSkill[j] = base.Find<UIEntry_SkillSlot>(path2);
				this._uiView.uiCharView.arrEquipPassiveSkill[j].DisableButton();
			}
			this._uiView.uiStageView.txtName = base.Find<Text>("Panel_Info/Text_StageName");
			this._uiView.uiStageView.txtDes = base.Find<Text>("Panel_Info/Group_Notice/Text_Notice");
			this._uiView.uiRewardView.imgIcon = base.Find<Image>("Panel_Info/Group_RewardInfo/Image_Goods_01");
			this._uiView.uiRewardView.txtName = base.Find<Text>("Panel_Info/Group_RewardInfo/Text_Goods_01");
			this._uiView.uiBtnView.btnReady = base.Find<Button>("Panel_Info/Button_Start");
			this._uiView.uiBtnView.btnReady.AddEvent(new Action(this.OnClick_BtnStart));
			// These three buttons are not stored in the view; only their click handlers are
			// needed.
			base.Find<Button>("Panel_Info/Button_Help").AddEvent(new Action(this.OnClick_BtnHelpMain));
			base.Find<Button>("Panel_Info/Button_PopupInfo").AddEvent(new Action(this.OnClick_BtnDetailInfo));
			base.Find<Button>("Panel_Info/Button_SkillRank").AddEvent(new Action(this.OnClick_BtnSkillRank));
			this._uiView.uiBtnView.btnPrev = base.Find<ButtonEx>("Panel_Info/Button_Left");
			this._uiView.uiBtnView.btnPrev.AddEvent(new Action(this.OnClick_BtnPrevFloor));
			this._uiView.uiBtnView.btnNext = base.Find<ButtonEx>("Panel_Info/Button_Right");
			this._uiView.uiBtnView.btnNext.AddEvent(new Action(this.OnClick_BtnNextFloor));
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);
			// A missing or empty argument list returns before the type is read, so the panel keeps
			// whatever it showed before.
			if (args_.IsNullOrEmpty<object>())
			{
				return;
			}
			// The first argument is unboxed as int and then cast to the enum; an argument that is
			// not a boxed int or int-backed enum throws InvalidCastException.
			this._curDungeonMainType = (eDungeonMain)((int)args_[0]);
			// Process runs only if the type has a handler and every checked widget exists, so
			// SetUp can write to them without null checks.
			if (this.CheckException())
			{
				this.Process();
			}
		}

		public override void Show()
		{
			base.Show();
			// Arrow states come from the handler's current floor, which SetUp set during Init.
			this.SetSizeDeltaToOne();
			this.UpdateStageMoveButton();
			MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Dungeon(this._curDungeonMainType, false);
		}

		public override string GetPanelName()
		{
			string result = string.Empty;
			// Any type other than the two towers gives an empty name.
			switch (this._curDungeonMainType)
			{
			case eDungeonMain.ExamTower:
				result = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21016);
				break;
			case eDungeonMain.OrdealTower:
				result = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21017);
				break;
			}
			return result;
		}

		private bool CheckException()
		{
			if (!this._dicTowerInfo.ContainsKey(this._curDungeonMainType))
			{
				return false;
			}
			// Button fields are left out because Awake already dereferenced them when adding click
			// events.
			if (null == this._uiView.uiCharView.txtLevel || null == this._uiView.uiCharView.txtName || null == this._uiView.uiCharView.txtHealth || null == this._uiView.uiCharView.txtAttack || null == this._uiView.uiCharView.txtDefence || null == this._uiView.uiStageView.txtName || null == this._uiView.uiStageView.txtDes || null == this._uiView.uiRewardView.imgIcon || null == this._uiView.uiRewardView.txtName)
			{
				return false;
			}
			for (int i = 0; i < this._uiView.uiCharView.arrEquipActiveSkill.Length; i++)
			{
				if (null == this._uiView.uiCharView.arrEquipActiveSkill[i])
				{
					return false;
				}
			}
			for (int j = 0; j < this._uiView.uiCharView.arrEquipPassiveSkill.Length; j++)
			{
				if (null == this._uiView.uiCharView.arrEquipPassiveSkill[j])
				{
					return false;
				}
			}
			return true;
		}

		private void Process()
		{
			this._dicTowerInfo[this._curDungeonMainType].SetUp(this._uiView);
		}

		/// <summary>
		/// Each arrow is enabled exactly when the handler reports a floor in that direction.
		/// </summary>
		private void UpdateStageMoveButton()
		{
			if (!this._dicTowerInfo[this._curDungeonMainType].CheckPrevFloor())
			{
				this._uiView.uiBtnView.btnPrev.Disable();
			}
			else
			{
				this._uiView.uiBtnView.btnPrev.Enable();
			}
			if (!this._dicTowerInfo[this._curDungeonMainType].CheckNextFloor())
			{
				this._uiView.uiBtnView.btnNext.Disable();
			}
			else
			{
				this._uiView.uiBtnView.btnNext.Enable();
			}
		}

		private void OnClick_BtnHelpMain()
		{
			this._dicTowerInfo[this._curDungeonMainType].OnClick_BtnHelpMain();
		}

		private void OnClick_BtnDetailInfo()
		{
			this._dicTowerInfo[this._curDungeonMainType].OnClick_BtnDetailInfo();
		}

		private void OnClick_BtnSkillRank()
		{
			this._dicTowerInfo[this._curDungeonMainType].OnClick_BtnSkillRank();
		}

		private void OnClick_BtnPrevFloor()
		{
			this._dicTowerInfo[this._curDungeonMainType].OnClick_BtnPrevFloor();
			// Re-evaluated after the move so an arrow turns off once the first or last floor is
			// reached.
			this.UpdateStageMoveButton();
		}

		private void OnClick_BtnNextFloor()
		{
			this._dicTowerInfo[this._curDungeonMainType].OnClick_BtnNextFloor();
			this.UpdateStageMoveButton();
		}

		private void OnClick_BtnStart()
		{
			this._dicTowerInfo[this._curDungeonMainType].OnClick_BtnStart();
		}

		/// <summary>
		/// Both slot handlers open the same SkillSpec panel with the slot's skill data and differ
		/// only in name.
		/// </summary>
		public void OnClick_BtnActiveSkillSlot(UIEntry_SkillSlot activeSkillSlot_)
		{
			// Pressing a slot that has no skill data does nothing.
			if (activeSkillSlot_.SkillData == null)
			{
				return;
			}
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, new object[]
			{
				activeSkillSlot_.SkillData,
				false
			});
		}

		public void OnClick_BtnPassiveSkillSlot(UIEntry_SkillSlot passiveSkillSlot_)
		{
			if (passiveSkillSlot_.SkillData == null)
			{
				return;
			}
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, new object[]
			{
				passiveSkillSlot_.SkillData,
				false
			});
		}
	}
}
