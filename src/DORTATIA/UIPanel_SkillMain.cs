/*
 * Drives a lobby skill screen: six active and three passive deck slots above a recycled list of
 * stored skills, filtered by category tabs and sorted by order buttons. Clicking a row or a filled
 * slot records the selection through SetupCurSelectSkill and opens a detail panel. That panel's
 * choice comes back through ProcessSkillDetailBtnState and sets _skillTaskState. A later slot
 * click then sends an equip, change, move or swap request. Each Recv handler applies a success to
 * the shared DataManager data and the views, and then ResetSkillTask clears the selection. When
 * DataManager.IsUnvisited is false, the screen shows VisitData read-only instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Packet.DataType;

namespace DORTATIA
{
    /// <summary>
    /// 스킬 뷰 메인<br/>
    /// : 장착, 리스트
    /// </summary>
    public class UIPanel_SkillMain : UIPanel
	{
		/// <summary>
		/// Label shown in place of the deck tabs when they are hidden: for the guild match-up deck,
		/// or while visiting another player.
		/// </summary>
		[SerializeField] private Image _imgVisitDeckTab;
		[SerializeField] private Text _txtVisitDeckTab;

		/// <summary>
		/// Awake fills this array in the order skill, item, talent. SetNewMark reads index i as the
		/// badge for (eNewMark_Hero)i, so that enum's order must match this array.
		/// </summary>
		[SerializeField] private Transform[] _arrTmMainBtnBadge;
		[SerializeField] private Transform _tmCategoryMaterialBadge;

		/// <summary>
		/// One toggle per child of ToggleGroup_MySkillSet. A toggle's child position is the deck
		/// index passed to OnValueChanged_TglSkillDeckSetTab.
		/// </summary>
		[SerializeField] private Toggle[] _arrTglDeck;

		[SerializeField] private UIEntry_CharacterInfo _charInfoView;

		/// <summary>
		/// Six active and three passive slot views, built in Awake and indexed by slot position in
		/// the current deck.
		/// </summary>
		[SerializeField] private UIEntry_SkillSlot[] _arrActiveSlotView;
		[SerializeField] private UIEntry_SkillSlot[] _arrPassiveSlotView;

		/// <summary>
		/// Selection arrows, one per slot in the same order as the slot views. ShowArrow turns them
		/// on to show where a pending equip or move may land, and HideArrow turns them all off.
		/// </summary>
		[SerializeField] private Transform[] _tmActiveSlot_SelectArrow;
		[SerializeField] private Transform[] _tmPassiveSlot_SelectArrow;

		/// <summary>
		/// The index of each toggle in its group is cast straight to eSkillCategory or to the
		/// matching sub-category enum, so the scene's toggle order must follow those enums.
		/// </summary>
		[SerializeField] private Toggle[] _arrTglCategory;
		[SerializeField] private Toggle[] _arrTglSubCategory_All;
		[SerializeField] private Toggle[] _arrTglSubCategory_Active;
		[SerializeField] private Toggle[] _arrTglSubCategory_Passive;
		[SerializeField] private Toggle[] _arrTglSubCategory_Material;

		/// <summary>
		/// Recycled list view. Its row callback, set in Load, reads
		/// _listSkillStorageData_CurCategory, so that list must be rebuilt before each Apply call.
		/// </summary>
		[SerializeField] private ReuseScroll _reuseScroll;
		[SerializeField] private Text _txtEntityCount;

		[SerializeField, Tooltip("스킬 슬롯 확장 버튼")]
		private Button _btnStorageExtend;

		[SerializeField, Tooltip("정렬 순서 토글")]
		private Button[] _arrBtnSort;
		
		/// <summary>
		/// Pending action from the detail panel. While it is Equip or Change, the next slot click
		/// goes to ProcessEquipSkill or ProcessChangeSkill instead of opening a detail panel.
		/// InitData resets it to None.
		/// </summary>
		[SerializeField]
		private eSkillTaskState _skillTaskState = eSkillTaskState.None;
		/// <summary>
		/// Records what opened the current selection: a list row or an active or passive slot.
		/// SetHighlight_CurSelect uses it to pick which view to highlight.
		/// </summary>
		[SerializeField]
		private eSkillEntrySelect _curSkillEntrySelect;


		// 장착 슬롯 데이터
		[SerializeField]
		private int _curSkillSlotIdx;
		/// <summary>
		/// The current deck's slot that holds the selected skill, with its view and its index (-1)
		/// just above, or null when the skill isn't equipped in the current deck.
		/// SetupCurSelectSkill fills these.
		/// </summary>
		[SerializeField]
		private cSkillData _curSkillSlotData = null;
		[SerializeField]
		private UIEntry_SkillSlot _curSkillSlotView = null;

		// 인벤토리 데이터
		[NonSerialized]
		private cSkillData _curSkillEntityData = null;
		// 인벤토리 슬롯
		private UIEntry_SkillEntity CurSkillEntityView
		{
			// Finds the list row that shows the selected skill by matching StorageSlotId. Only the
			// entries now held in ListEntryRectTM are searched, so a skill without a held row
			// gives null, and each caller checks for that.
			get
			{
				if (_curSkillEntityData == null)
					return null;

				for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
				{
					UIEntry_SkillEntity content = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_SkillEntity>();
					if (content.SkillData.StorageSlotId == _curSkillEntityData.StorageSlotId)
						return content;
				}
				return null;
			}
		}

		
		/// <summary>
		/// The slot the user clicked while an Equip or Change task was pending. SendPkt_SkillEquip
		/// and SendPkt_SkillChange send _targetSkillSlotIdx as the deck slot id.
		/// </summary>
		[SerializeField]
		private eSkillUseType _targetSkillType;
		[SerializeField]
		private int _targetSkillSlotIdx;
		[SerializeField]
		private cSkillData _targetSkillSlotData = null;
		[SerializeField]
		private UIEntry_SkillSlot _targetSkillSlotView = null;

		/// <summary>
		/// Skills that pass DataManager.CheckSkillCategory, taken from the owner's list or the
		/// visit list. The scroll's row callback indexes this list directly.
		/// </summary>
		[SerializeField]
		private List<cSkillData> _listSkillStorageData_CurCategory = null;

		/// <summary>
		/// Stays false until the end of the first Show. SetNewMark_SkillEntity skips its badge pass
		/// while it is false.
		/// </summary>
		[SerializeField]
		private bool _isSkillMainCreate = false;

        /// <summary>
        /// Lets other code clear or read the first-show flag that gates SetNewMark_SkillEntity.
        /// </summary>
        public bool IsSkillMainCreate
        {
            get { return this._isSkillMainCreate; }
			set { this._isSkillMainCreate = value; }
        }

		/// <summary>
		/// Lets other panels read or reset the pending task. Show and Hide also look at it when
		/// deciding what to keep.
		/// </summary>
		public eSkillTaskState SkillTaskState
        {
            get { return this._skillTaskState; }
			set { this._skillTaskState = value; }
        }

		protected override void Awake()
		{
			// The base Awake runs first, because Find and the other lookups below rely on this
			// panel's own setup.
			base.Awake();

			Button btn;
			Transform trm;
			
			btn = Find<Button>("Button_Item");
			btn.AddEvent(OnClick_BtnGotoItemMain);
			btn = Find<Button>("Button_Talent");
			btn.AddEvent(OnClick_BtnGotoCharacterTalent);

			btn = Find<Button>("Button_PopupInfo");
			btn.AddEvent(OnClick_BtnCharacterStatus);

			// The index order here (0 skill, 1 item, 2 talent) is the order SetNewMark walks
			// eNewMark_Hero in.
			_arrTmMainBtnBadge = new Transform[3];
			_arrTmMainBtnBadge[0] = Find("Button_Skill/Image_New");
			_arrTmMainBtnBadge[1] = Find("Button_Item/Image_New");
			_arrTmMainBtnBadge[2] = Find("Button_Talent/Image_New");

			_tmCategoryMaterialBadge = Find("Panel_MySkillList/ToggleGroup_Category/Toggle_Category_04/Image_New");
			_tmCategoryMaterialBadge.Hide();

			#region .. Panel_MySkillSet
			trm = Find("Panel_MySkillSet");

			_imgVisitDeckTab = trm.Find("Image_Friend").GetComponent<Image>();
			_txtVisitDeckTab = trm.Find("Image_Friend/Text").GetComponent<Text>();

			Transform trmToggleGroupMySkillSet = trm.Find("ToggleGroup_MySkillSet");
			_arrTglDeck = new Toggle[trmToggleGroupMySkillSet.childCount];
			for (int i = 0; i < _arrTglDeck.Length; i++)
			{
				_arrTglDeck[i] = trmToggleGroupMySkillSet.GetChild(i).GetComponent<Toggle>();
				// The loop variable is copied so that each listener keeps its own deck index. The
				// listener drops the bool, so turning a tab off also calls the handler.
				int saveIdx = i;
				_arrTglDeck[i].onValueChanged.AddListener((bool isResult_) => { OnValueChanged_TglSkillDeckSetTab(saveIdx); });
			}

			_charInfoView = trm.Find<UIEntry_CharacterInfo>("Group_CharacterInfo");

			// Slot objects are looked up by number with a two-digit suffix: i = 0 gives
			// "UI_Entry_SkillSlot_01" and i = 5 gives "_06". The arrow lookups below use the same
			// pattern.
			_arrActiveSlotView = new UIEntry_SkillSlot[6];
			for (int i = 0; i < _arrActiveSlotView.Length; i++)
				_arrActiveSlotView[i] = trm.Find("Panel_SkillInformation/Panel_AttackSkill/Mask_AttackSkill/Scroll_AttackSkill/UI_Entry_SkillSlot_" + (i + 1).ToString("00")).GetComponent<UIEntry_SkillSlot>();

			_arrPassiveSlotView = new UIEntry_SkillSlot[3];
			for (int i = 0; i < _arrPassiveSlotView.Length; i++)
				_arrPassiveSlotView[i] = trm.Find("Panel_SkillInformation/Panel_PassiveSkill/Mask_PassiveSkill/Scroll_PassiveSkill/UI_Entry_SkillSlot_" + (i + 1).ToString("00")).GetComponent<UIEntry_SkillSlot>();

			// The arrow parent panels are turned on here, so each arrow's visibility depends only
			// on its own object, which ShowArrow and HideArrow switch.
			trm.Find("Panel_SkillInformation/Panel_AttackSkill/Panel_AttackSkillArrow").gameObject.Show();
			_tmActiveSlot_SelectArrow = new Transform[6];
			for (int i = 0; i < _tmActiveSlot_SelectArrow.Length; i++)
				_tmActiveSlot_SelectArrow[i] = trm.Find("Panel_SkillInformation/Panel_AttackSkill/Panel_AttackSkillArrow/Panel_SelectArrow" + (i + 1).ToString("00"));

			trm.Find("Panel_SkillInformation/Panel_PassiveSkill/Panel_PassiveSkillArrow").gameObject.Show();
			_tmPassiveSlot_SelectArrow = new Transform[3];
			for (int i = 0; i < _tmPassiveSlot_SelectArrow.Length; i++)
				_tmPassiveSlot_SelectArrow[i] = trm.Find("Panel_SkillInformation/Panel_PassiveSkill/Panel_PassiveSkillArrow/Panel_SelectArrow" + (i + 1).ToString("00"));
			#endregion

			#region .. Panel_MySkillList
			trm = Find("Panel_MySkillList");

			Transform trmToggleGroupCategory = trm.Find("ToggleGroup_Category");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroupEx(ref _arrTglCategory, trmToggleGroupCategory, OnValueChanged_TglCategory, false);
			
			Transform trmToggleGroupSubCategoryAll = trm.Find("ToggleGroup_SubCategory_All");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroupEx(ref _arrTglSubCategory_All, trmToggleGroupSubCategoryAll, OnValueChanged_TglSubCategory_All);

			Transform trmToggleGroupSubCategoryActive = trm.Find("ToggleGroup_SubCategory_Active");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroupEx(ref _arrTglSubCategory_Active, trmToggleGroupSubCategoryActive, OnValueChanged_TglSubCategory_Active);

			Transform trmToggleGroupSubCategoryPassive = trm.Find("ToggleGroup_SubCategory_Passive");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroupEx(ref _arrTglSubCategory_Passive, trmToggleGroupSubCategoryPassive, OnValueChanged_TglSubCategory_Passive);

			Transform trmToggleGroupSubCategoryMaterial = trm.Find("ToggleGroup_SubCategory_Material");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroupEx(ref _arrTglSubCategory_Material, trmToggleGroupSubCategoryMaterial, OnValueChanged_TglSubCategory_Material);

			_reuseScroll = trm.Find<ReuseScroll>("Mask_MySkillList");

			_txtEntityCount = trm.Find("Group_SkillCount/Text_SkillCount").GetComponent<Text>();

			_btnStorageExtend = trm.Find("Button_Plus").GetComponent<Button>();
			_btnStorageExtend.onClick.AddListener(OnClick_BtnSkillStorageExtend);

			Transform group = trm.Find("Group_SortButton");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitButtonGroup(ref _arrBtnSort, group);
			// Each sort button is wired to the opposite order: the button at index Desc requests
			// Asc, and every other index requests Desc. UpdateSubCategoryTab shows only the button
			// for the current order, so clicking it flips the order.
			for (eSortOrderType i = eSortOrderType.Desc; i < eSortOrderType.Max; i++)
			{
				eSortOrderType saveEnum = (i == eSortOrderType.Desc) ? eSortOrderType.Asc : eSortOrderType.Desc;
				_arrBtnSort[(int)i].AddEvent(() => OnClick_BtnSortOrderType(saveEnum));
				_arrBtnSort[(int)i].GetComponent<PlaySound>().InitSound();
			}
			#endregion

			trm.Find<Button>("Button_Help").AddEvent(OnClick_BtnHelpMain);
			// SetDirty marks the list as stale, so the first Show in the owner's view builds the
			// rows. InitData starts with no selection and no pending task.
			SetDirty();
			InitData();
		}

		public override IEnumerator Load(params object[] args_)
		{
			UIEntry_SkillEntity prfb = null;
			// Waits for the row prefab to load asynchronously. The scroll can't be set up until
			// the callback has stored the prefab.
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync(
				(UIEntry_SkillEntity asset_) =>
				{
					prfb = asset_;
				}
			));
			// The scroll starts with zero rows. UpdateSkillEntityView later calls Apply with the
			// filtered count, and each row then binds the cSkillData at the same index of
			// _listSkillStorageData_CurCategory.
			_reuseScroll.Setup(
				prfb.gameObject, 0,
				null,
				(RectTransform rtmEntry_, int entryIndex_) =>
				{
					UIEntry_SkillEntity content = rtmEntry_.GetComponent<UIEntry_SkillEntity>();
					cSkillData data = _listSkillStorageData_CurCategory[entryIndex_];
					content.Setup(data);
					return true;
				},
				null
			);

			_reuseScroll.Content.gameObject.AttachCanvas(false);
		}

		public override void Show()
		{
			// After base.Show, the view is reset and the stats are recomputed before any slot or
			// list refresh.
			base.Show();

			// Panel_SkillMain는 Mask인데 캔버스가 UI Camera로 잡혀있음. UI Canvas 설정 변경 후 emit 되는 파티클이 짤리면서 노출되는 이슈로 일단 원인 파악하고 Rect Transform의 Scale을 1로 하는 이슈 부터 처리
			this.SetSizeDeltaToOne();
			
			// 이벤트 팝업 제거
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopPanelType == eUIPanelType.ItemMain ||
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopPanelType == eUIPanelType.CharacterTalent ||
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopPanelType == eUIPanelType.CharacterCostume)
				Stop();

			// InitView runs while the previous selection fields are still set, so it can clear
			// their highlights.
			InitView();
			UpdateCharacterInfoView();
			// In the owner's view the slots are always refreshed, but the list is rebuilt only
			// when the panel was marked dirty.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				UpdateSkillSlotView();
				if (IsDirty)
				{
					UpdateSkillEntityView();
					IsDirty = false;
				}
			}
			else if(MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.IsDirty_VisitSkill)
			{
				UpdateSkillSlotView();
				UpdateSkillEntityView();
				MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.IsDirty_VisitSkill = false;
				SetDirty();
			}
			
			// 버튼 new 뱃지
			SetNewMark();
			// 카테고리 탭 material new 뱃지
			ActiveCategoryMaterialBadge();
			// 스킬 개수
			UpdateSkillEntityCountView();
			// 스킬 세트 탭
			UpdateDeckSetTab();
			// 카테고리 탭
			UpdateCategoryTab();
			// 서브 카테고리 탭
			UpdateSubCategoryTab();

			_reuseScroll.Content.gameObject.ShowCanvas();

			// From here on, Hide and sort changes run the new-mark pass in SetNewMark_SkillEntity.
			_isSkillMainCreate = true;
		}

		public override void Hide()
		{
			// Equip, Unequip and AllUnequip stay set across Hide, while Change is dropped back to
			// None together with None itself.
			if (_skillTaskState == eSkillTaskState.None ||
				_skillTaskState == eSkillTaskState.Change)
			{
				_skillTaskState = eSkillTaskState.None;
			}

			// 이전 new 마크 초기화
			SetNewMark_SkillEntity();

			_reuseScroll.Content.gameObject.HideCanvas();

			base.Hide();
		}

		public override void Final(params object[] args_)
		{
			// A non-empty ConditionPopupUniqueId queues a popup. The coroutine starts here but
			// shows the popup a frame later, after base.Final has run.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId != Guid.Empty)
				StartCoroutine(ShowConditionPopup());

			base.Final(args_);
		}

		public override string GetPanelName()
		{
			// The title stays empty for any visit type that no case below names.
			string strPanelName = string.Empty;

			if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				// Owner view: the guild match-up deck has its own title, and all other deck types
				// share one.
				if (MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType == Packet.DataType.eDeckType.GuildMatchUpDeck)
					strPanelName = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25171);
				else
					strPanelName = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20029);
			}
			else
			{
				switch (MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.VisitType)
				{
					case eVisitType.Friend:
					case eVisitType.GuildMember:
						strPanelName = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20232);
						break;

					case eVisitType.ArenaOpponent:
					case eVisitType.GuildMatchUpOpponent:
					case eVisitType.Somebody:
						strPanelName = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25187);
						break;
				}
			}
			
			return strPanelName;
		}

		// 스킬 개수 갱신
		public void UpdateSkillEntityCountView()
		{
			if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				// Owner view shows "used/max", for example 37/50. The extend button is enabled
				// only when the table has a row for the current max count. No row means the
				// storage can't grow further.
				int curSlotCount = MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillStorageCount;
				int maxSlotCount = MonoSingleton<DataManager, DontDestroyable>.inst.MaxSkillStorageCount;

				_txtEntityCount.text = curSlotCount.ToString() + "/" + maxSlotCount.ToString();

				// 현재 칸수가 테이블 데이터에 있는지 여부 체크 (없으면 더이상 확장 불가)
				SkillStorageCountData skillStorageCountData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillStorageCountData(maxSlotCount);
				if (skillStorageCountData == null)
				{
					_btnStorageExtend.DisableEx();
				}
				else
				{
					_btnStorageExtend.EnableEx();
				}
			}
			else
			{
				// A visit shows only the number of the visited player's stored skills, with no
				// max.
				_txtEntityCount.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.ListVisitSkillStorageData.Count.ToString();
			}
		}


		// 스킬 슬롯 이미지 적용 (모든 스킬 슬롯 데이터를 갱신해준다)
		public void ApplySkillEntry(cSkillData skillData_)
		{
			// Writes the new data into every copy of this skill, all matched by StorageSlotId: the
			// owner's storage entry, the slot view showing it, and each deck slot of every deck
			// type and deck index.
			cSkillData storageData = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.Find((data) => data.StorageSlotId == skillData_.StorageSlotId);
			storageData.Assign(skillData_);
			
			// Active and passive skills live in separate slot arrays and deck maps, so each branch
			// walks only its own type. Any other UseType updates only the storage entry.
			if (skillData_.UseType == eSkillUseType.Active)
			{
				UIEntry_SkillSlot skillSlot = Extension.Find(_arrActiveSlotView, (UIEntry_SkillSlot entry) => entry.SkillData.StorageSlotId == skillData_.StorageSlotId);
				if (null != skillSlot)
				{
					skillSlot.SkillData.Assign(skillData_);
					skillSlot.Apply();
				}

				var dictSkillDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.DictSkillDeckData;
				for (var type = Packet.DataType.eDeckType.NormalDeck; type < Packet.DataType.eDeckType.Max; type++)
				{
					// Every deck of every type is checked, not just the current one. The same
					// stored skill may sit in slots of several decks.
					for (int deckIdx = 0; deckIdx < dictSkillDeckData[type].Length; ++deckIdx)
					{
						for (int slotIdx = 0; slotIdx < dictSkillDeckData[type][deckIdx][eSkillSlotType.Active].Length; ++slotIdx)
						{
							var slot = dictSkillDeckData[type][deckIdx][eSkillSlotType.Active][slotIdx];
							if (skillData_.StorageSlotId != slot.StorageSlotId)
								continue;

							slot.Assign(skillData_);
						}
					}
				}
			}
			else if (skillData_.UseType == eSkillUseType.Passive)
			{
				UIEntry_SkillSlot skillSlot = Extension.Find(_arrPassiveSlotView, (UIEntry_SkillSlot entry) => entry.SkillData.StorageSlotId == skillData_.StorageSlotId);
				if (null != skillSlot)
				{
					skillSlot.SkillData.Assign(skillData_);
					skillSlot.Apply();
				}
				
				var dictSkillDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.DictSkillDeckData;
				for (var type = Packet.DataType.eDeckType.NormalDeck; type < Packet.DataType.eDeckType.Max; type++)
				{
					for (int deckIdx = 0; deckIdx < dictSkillDeckData[type].Length; ++deckIdx)
					{
						for (int slotIdx = 0; slotIdx < dictSkillDeckData[type][deckIdx][eSkillSlotType.Passive].Length; ++slotIdx)
						{
							var slot = dictSkillDeckData[type][deckIdx][eSkillSlotType.Passive][slotIdx];
							if (skillData_.StorageSlotId != slot.StorageSlotId)
								continue;

							slot.Assign(skillData_);
						}
					}
				}
			}
		}

		// 인벤토리 스킬 리스트 갱신
		void UpdateSkillEntityView()
		{
			// The filter reads the category and sub-categories that DataManager holds. Tab
			// handlers set those before calling here.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				_listSkillStorageData_CurCategory = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.FindAll(data_ => MonoSingleton<DataManager, DontDestroyable>.inst.CheckSkillCategory(data_));
			}
			else
			{
				_listSkillStorageData_CurCategory = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.ListVisitSkillStorageData.FindAll(data_ => MonoSingleton<DataManager, DontDestroyable>.inst.CheckSkillCategory(data_));
			}

			// The row count is set only after the list is replaced, because the row callback
			// indexes this list.
			_reuseScroll.Apply(_listSkillStorageData_CurCategory.Count);
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		// 상태 처리

		// 스킬 상세 버튼 상태 처리
		public void ProcessSkillDetailBtnState(eSkillDetailBtnState skillDetailBtnStata_)
		{
			// Equip and Move only enter a waiting state with arrows and a highlight, and the next
			// slot click finishes them. Unequip and AllUnequip send their packets at once. Lock
			// flips the lock state locally. Close only cancels.
			switch (skillDetailBtnStata_)
			{
				case eSkillDetailBtnState.Equip:
					this._skillTaskState = eSkillTaskState.Equip;
					ShowArrow();
					SetHighlight_CurSelect(true);
					break;
				case eSkillDetailBtnState.Unequip:
					this._skillTaskState = eSkillTaskState.Unequip;
					ProcessUnequipSkill();
					break;
				case eSkillDetailBtnState.AllUnequip:
					this._skillTaskState = eSkillTaskState.AllUnequip;
					ProcessAllUnequipSkill();
					break;
				case eSkillDetailBtnState.Move:
					this._skillTaskState = eSkillTaskState.Change;
					ShowArrow();
					SetHighlight_CurSelect(true);
					break;
				case eSkillDetailBtnState.Lock:
					this._skillTaskState = eSkillTaskState.None;
					ApplyLockSkill();
					break;
				case eSkillDetailBtnState.Close:
					this._skillTaskState = eSkillTaskState.None;
					break;
			}
		}

		// 스킬 변경 과정 초기화
		public void ResetSkillTask()
		{
			// The order matters: InitView clears the highlights of the current selection, and
			// InitData then drops the selection fields. Reversing the two would leave highlights
			// on. The stats are recomputed last because a change may have altered the equipped
			// set.
			InitView();
			InitData();
			UpdateCharacterInfoView();		// 효과 스탯 갱신
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		// 선택된 스킬

		// 현재 선택된 스킬 등록 (인벤토리 & 슬롯)
		public void SetupCurSelectSkill(cSkillData skillData_)
		{
			// 장착 슬롯 체크
			int curSlotIdx = -1;
			UIEntry_SkillSlot curSlotView = null;
			cSkillData curSlotData = null;
			bool isFindCurSlot = false;

			if (skillData_.UseType == eSkillUseType.Active)
			{
				// Only the current deck counts. The continue skips every other deck index, so a
				// skill equipped in another deck leaves index -1 and null slot data and view.
				// Example: the skill sits in slot 2 of deck 0 while deck 1 is current, so nothing
				// is found.
				for (int slotIdx = 0; slotIdx < _arrActiveSlotView.Length; slotIdx++)
				{
 					for (int deckIdx = 0; deckIdx < MonoSingleton<DataManager, DontDestroyable>.inst.DictSkillDeckData[MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType].Length; deckIdx++)
					{
						cSkillData deckSlotData = MonoSingleton<DataManager, DontDestroyable>.inst.DictSkillDeckData[MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType][deckIdx][eSkillSlotType.Active][slotIdx];
						if (skillData_.StorageSlotId != deckSlotData.StorageSlotId || MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex != deckIdx)
							continue;

						if (MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex == deckIdx)
						{
							curSlotIdx = slotIdx;
							curSlotView = _arrActiveSlotView[slotIdx];
						}
						curSlotData = deckSlotData;
						isFindCurSlot = true;
						break;
					}

					if (isFindCurSlot)
						break;
				}
			}
			else if(skillData_.UseType == eSkillUseType.Passive)
			{
				for (int slotIdx = 0; slotIdx < _arrPassiveSlotView.Length; slotIdx++)
				{
					for (int deckIdx = 0; deckIdx < MonoSingleton<DataManager, DontDestroyable>.inst.DictSkillDeckData[MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType].Length; deckIdx++)
					{
						cSkillData deckSlotData = MonoSingleton<DataManager, DontDestroyable>.inst.DictSkillDeckData[MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType][deckIdx][eSkillSlotType.Passive][slotIdx];
						if (skillData_.StorageSlotId != deckSlotData.StorageSlotId || MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex != deckIdx)
							continue;

						if (MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex == deckIdx)
						{
							curSlotIdx = slotIdx;
							curSlotView = _arrPassiveSlotView[slotIdx];
						}
						curSlotData = deckSlotData;
						isFindCurSlot = true;
						break;
					}

					if (isFindCurSlot)
						break;
				}
			}

			// These are always overwritten, so a selection that isn't equipped clears any earlier
			// slot data.
			_curSkillSlotIdx = curSlotIdx;
			_curSkillSlotData = curSlotData;
			_curSkillSlotView = curSlotView;

			// The entry comes from the list this mode shows, matched by StorageSlotId. It is null
			// if the id isn't present there.
			if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				// 인벤토리 스킬 체크
				_curSkillEntityData = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.Find((data) => data.StorageSlotId == skillData_.StorageSlotId);
			}
			else
			{
				// 방문시 인벤토리 스킬 체크
				_curSkillEntityData = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.ListVisitSkillStorageData.Find((data) => data.StorageSlotId == skillData_.StorageSlotId);
			}
		}
		//////////////////////////////////////////////////////////////////////////////////////////////

		#region .. New Mark
		// 버튼 새상태 new 표시
		public void SetNewMark()
		{
			// Owner view: the skill mark is recomputed first, then each of the three main-button
			// badges is switched only when its stored flag differs from what is on screen.
			if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				SetNewMarkSkillSlot();

				for (int entry_i = 0; entry_i < (int)eNewMark_Hero.Max; entry_i++)
				{
					eNewMark_Hero mark = (eNewMark_Hero)entry_i;
					bool isNewMark = MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_Hero(mark);
                    // 경기 대진표로 설정에 사용되는건 매치업 포인트임
                    if (mark == eNewMark_Hero.Talent && MonoSingleton<DataManager, DontDestroyable>.inst.CurTalentType == Packet.DataType.eTalentType.MatchUpTalent)
                    {
                        int curMatchUpPoint = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.GuildMatchUp_TalentPoint;
                        isNewMark = (curMatchUpPoint > 0 ? true : false);
                    }
					
					if (isNewMark != _arrTmMainBtnBadge[entry_i].gameObject.activeSelf)
					{
						_arrTmMainBtnBadge[entry_i].gameObject.SetActive(isNewMark);
					}
				}
			}
			else
			{
				// A visit hides all the main-button badges.
				for (int entry_i = 0; entry_i < (int)eNewMark_Hero.Max; entry_i++)
				{
					_arrTmMainBtnBadge[entry_i].gameObject.Hide();
				}
			}
		}
		// 스킬 엔트리 new 뱃지 off
		public void SetNewMark_SkillEntity()
		{
			// 최초 생성 시점에서는 체크 안함
			if (_isSkillMainCreate && MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillCraftBadgeCount = 0;

				bool	isNewMark = false;
				var list = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData;
				for (int i = 0; i < list.Count; i++)
				{
					cSkillData data = list[i];
					if (true == data.IsNew)
					{
						// A new skill keeps its new flag only when CheckSkillMaxStack is true.
						// Such a skill adds to the craft badge count and shows the material tab
						// badge. Every other new skill loses its flag.
						if( data.CheckSkillMaxStack() )
						{
							MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillCraftBadgeCount++;
							_tmCategoryMaterialBadge.Show();
							isNewMark = true;
							data.IsNew = true;
						}
						else
						{
							data.IsNew = false;
						}

						// All held rows are refreshed once for each new skill found, so they
						// reflect the flags changed so far.
						for(int k = 0; k < _reuseScroll.ListEntryRectTM.Count; k++)
						{
							UIEntry_SkillEntity content = _reuseScroll.ListEntryRectTM[k].GetComponent<UIEntry_SkillEntity>();
							content.UpdateNew();
						}
					}
				}

				// Reports whether any skill kept its new flag, which sets the skill mark and may
				// refresh other badges.
				SetNewMarkSlot(isNewMark);
			}
		}

		public void ActiveCategoryMaterialBadge()
		{
			// The material tab badge depends only on the count that SetNewMark_SkillEntity last
			// computed.
			_tmCategoryMaterialBadge.SetActive((MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillCraftBadgeCount > 0));
		}
		#endregion

		//////////////////////////////////////////////////////////////////////////////////////////////
		// UI 처리

		// 화면 처리 초기화
		void InitView()
		{
			// 인벤토리 스킬 하일라이트 끄기
			if (_curSkillEntityData != null)
			{
				// The highlight is cleared on the data too, not only on the row. A row rebuilt
				// later from that data then comes up unhighlighted.
				_curSkillEntityData.IsHighlight = false;

				UIEntry_SkillEntity skillView = CurSkillEntityView;
				if (null != skillView)
				{
					skillView.SetHighlight(false);
				}
			}

			// 스킬 슬롯 하일라이트 끄기
			if(null != _curSkillSlotView)
			{
				_curSkillSlotView.SetHighlight(false);
			}
			
			// 장착 슬롯 표시 처리
			if (_skillTaskState != eSkillTaskState.Change && _skillTaskState != eSkillTaskState.None)
			{
				HideArrow();
			}

			if (MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				// The guild match-up deck hides the numbered deck tabs and shows a single label
				// instead.
				bool isVisibleAll = (MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType == Packet.DataType.eDeckType.GuildMatchUpDeck) ? false : true;

				for (int i = 0; i < _arrTglDeck.Length; i++)
				{
					if (isVisibleAll)
						_arrTglDeck[i].Show();
					else
						_arrTglDeck[i].Hide();
				}

				if (isVisibleAll)
				{
					_imgVisitDeckTab.Hide();
					_txtVisitDeckTab.text = string.Empty;
				}
				else
				{
					_imgVisitDeckTab.Show();
					_txtVisitDeckTab.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25172);
				}
				
				_btnStorageExtend.Show();
			}
			else
			{
				// A visit has no deck switching and no storage extension, only a label whose text
				// depends on whether the visited player is a guild match-up opponent.
				for (int i = 0; i < _arrTglDeck.Length; i++)
					_arrTglDeck[i].Hide();
				
				_imgVisitDeckTab.Show();
				_btnStorageExtend.Hide();
				
				if(MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.VisitType == eVisitType.GuildMatchUpOpponent)
				{
					_txtVisitDeckTab.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25172);
				}
				else
				{
					_txtVisitDeckTab.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20233);
				}
			}
		}

		// 데이터 처리 초기화
		void InitData()
		{
			// 스킬 선택 상태
			_skillTaskState = eSkillTaskState.None;
			// 현재 선택된 스킬
			_curSkillEntrySelect = eSkillEntrySelect.None;

			// 장착 슬롯 데이터
			_curSkillSlotIdx = -1;
			_curSkillSlotData = null;
			_curSkillSlotView = null;

			// 인벤토리 데이터
			_curSkillEntityData = null;

			// 타겟 장착 슬롯 데이터
			_targetSkillType = eSkillUseType.Max;
			_targetSkillSlotIdx = -1;
			_targetSkillSlotData = null;
			_targetSkillSlotView = null;
		}

		// 캐릭터 전투력 뷰 갱신
		void UpdateCharacterInfoView()
		{
			// Only the owner's stats are recomputed. Skill, item and talent stats are all
			// recomputed, and the character view then redraws from the results in both modes.
			if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				// 스킬, 아이템, 탤런트 3개 적용 대상 모두를 갱신
				MonoSingleton<DataManager, DontDestroyable>.inst.UpdateStatForSkill();
				MonoSingleton<DataManager, DontDestroyable>.inst.UpdateStatForItem();
				MonoSingleton<DataManager, DontDestroyable>.inst.UpdateStatForTalent();
			}
			
			_charInfoView.UpdateAll();
		}

		// 스킬 슬롯 갱신
		void UpdateSkillSlotView()
		{
			// Owner slots come from UIManager's current-deck data. Visit slots need both the
			// active and the passive deck data, and if either is missing, the slot views are left
			// as they were.
			if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSkillSlot(eSkillUseType.Active, _arrActiveSlotView, true);
				MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSkillSlot(eSkillUseType.Passive, _arrPassiveSlotView, true);
			}
			else
			{
				Packet.Data.SkillDeckData skillDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.SkillDeckData;
				if(null != skillDeckData)
				{
					Packet.Data.SkillDeckSlotData activedSkillDeckSlotData = skillDeckData.ActiveSkillSlotData;
					Packet.Data.SkillDeckSlotData passiveSkillDeckSlotData = skillDeckData.PassiveSkillSlotData;
				
					if (null != activedSkillDeckSlotData &&
						null != passiveSkillDeckSlotData)
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSkillSlot_Visit(eSkillUseType.Active, _arrActiveSlotView, activedSkillDeckSlotData);
						MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSkillSlot_Visit(eSkillUseType.Passive, _arrPassiveSlotView, passiveSkillDeckSlotData);
					}
				}
			}
		}

		void ProcessEquipSkill(UIEntry_SkillSlot skillSlot_)
		{
			// Leaves the waiting state's visuals before deciding, so a refusal or a request leaves
			// no arrows.
			HideArrow();
			SetHighlight_CurSelect(false);

			_targetSkillType = skillSlot_.SkillData.UseType;
			// The slot id sent to the server is read from the clicked slot's ArrSlotId, indexed by
			// the current deck type and then the current deck index.
			_targetSkillSlotIdx = skillSlot_.SkillData.ArrSlotId[(int)MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType][MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex];			// skillDetail에서 누른 slot의 ID값.
			_targetSkillSlotData = skillSlot_.SkillData;
			_targetSkillSlotView = skillSlot_;

			// 장착 시도하는 스킬이 일치하는지 체크
			if (CheckEquipSkill(_curSkillEntityData))
			{
				// An empty target sends an equip request, and an occupied one sends a change
				// request. A slot that is neither sends nothing.
				if (_targetSkillSlotData.IsSlotState_Empty)
				{
					SendPkt_SkillEquip();
				}
				else if (_targetSkillSlotData.IsSlotState_Equip)
				{
					SendPkt_SkillChange();
				}
			}
			else
			{
				ResetSkillTask();
			}
		}

		// 스킬 장착 체크
		bool CheckEquipSkill(cSkillData skillEntityData_)
		{
			// 같은 스킬인지 체크
			if(skillEntityData_.SkillInfoData != null && _targetSkillSlotData.SkillInfoData != null)
			{
				if (skillEntityData_.SkillInfoData.Index_Group == _targetSkillSlotData.SkillInfoData.Index_Group)
					return true;
			}

			// 같은 스킬 중복 장착 체크
			if (_targetSkillType == eSkillUseType.Active)
			{
				// Otherwise no current-deck slot of this type may hold the same skill. Same means
				// an equal non-zero SkillIndex or the same Index_Group. One match shows a popup
				// and refuses.
				for (int i = 0; i < (int)eActiveSkillSlot.Max; i++)
				{
					cSkillData equipSlotSkillData = MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Active[i];
					if (null == equipSlotSkillData)
						continue;

					if ((equipSlotSkillData.SkillIndex != 0 && equipSlotSkillData.SkillIndex == skillEntityData_.SkillIndex)
						|| (equipSlotSkillData.SkillInfoData != null && skillEntityData_.SkillInfoData != null && equipSlotSkillData.SkillInfoData.Index_Group == skillEntityData_.SkillInfoData.Index_Group))
					{
						((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("해당 스킬은 장착되어 있습니다.");
						return false;
					}
				}
			}
			else if (_targetSkillType == eSkillUseType.Passive)
			{
				for (int i = 0; i < (int)PASSIVE_SKILL_SLOT.Max; i++)
				{
					cSkillData equipSlotSkillData = MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Passive[i];
					if (null == equipSlotSkillData)
						continue;

					if ((equipSlotSkillData.SkillIndex != 0 && equipSlotSkillData.SkillIndex == skillEntityData_.SkillIndex)
						|| (equipSlotSkillData.SkillInfoData != null && skillEntityData_.SkillInfoData != null && equipSlotSkillData.SkillInfoData.Index_Group == skillEntityData_.SkillInfoData.Index_Group))
					{
						((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("해당 스킬은 장착되어 있습니다.");
						return false;
					}
				}
			}

			return true;
		}

		void ApplyEquipSkill()
		{
			// 대상 슬롯의 스킬이 장착되어 있었을 경우 해제
			if (_targetSkillSlotData.IsSlotState_Equip)
			{
				var idx = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.FindIndex(data => data.StorageSlotId == _targetSkillSlotData.StorageSlotId);
				if (idx != -1)
					MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData[idx].UnequipEntity();

				for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
				{
					UIEntry_SkillEntity content = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_SkillEntity>();
					if (content.SkillData.StorageSlotId == _targetSkillSlotData.StorageSlotId)
						content.UpdateTag();
				}
			}

			// 인벤토리 스킬 데이터 장착 처리
			_curSkillEntityData.SlotState = eSkillSlotState.Equip;
			_curSkillEntityData.IsNew = false;
			_curSkillEntityData.SetCurSlotId(_targetSkillSlotData.ArrSlotId);		// 이것도 skill slot num을 받는다.

			// 인벤토리 뷰 갱신
			UIEntry_SkillEntity skillView = CurSkillEntityView;
			if (null != skillView)
			{
				skillView.UpdateTag();
				skillView.SetNew(false);
			}

			// 장착 스킬 슬롯 데이터 Assign 장착 처리
			_targetSkillSlotData.SlotState = eSkillSlotState.Equip;
			_targetSkillSlotData.Assign(_curSkillEntityData);
			_targetSkillSlotView.Apply();
		}

		
		void ProcessUnequipSkill()
		{
			// No local change happens here. Only the Recv handler changes data, and only after the
			// server confirms.
			SendPkt_SkillUnequip();
		}

		void ApplyUnequipSkill()
		{
			// 슬롯 데이터 장착해제로 갱신
			_curSkillSlotData.UnequipSlot();
			if (null != _curSkillSlotView)
			{
				_curSkillSlotView.Apply();
			}

			// 리시트 스킬 엔트리 장착 해제 처리
			_curSkillEntityData.UnequipEntity();

			// 장착 슬롯 뷰 태그 변경 처리
			UIEntry_SkillEntity skillView = CurSkillEntityView;
			if (null != skillView)
			{
				skillView.UpdateTag();
			}
		}

		void ProcessAllUnequipSkill()
		{
			SendPkt_SkillAllUnequip();
		}
		
		void ApplyAllUnequipSkill()
		{
			// Type and storage id are read before AllUnequipEntity, and the deck loop below
			// matches on them.
			eSkillSlotType restoreType	= _curSkillEntityData.SkillSlotType;
			int	curStorageId			= _curSkillEntityData.StorageSlotId;

			// 슬롯 데이터 장착해제로 갱신
			if (_curSkillSlotData != null)
			{
				_curSkillSlotData.UnequipSlot();
			}

			if (null != _curSkillSlotView)
			{
				_curSkillSlotView.Apply();
			}

			// The skill is removed from every deck of every type, not just the current one,
			// matched by StorageSlotId in the slot array of its own type.
			var dictSkillDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.DictSkillDeckData;
			for (var type = Packet.DataType.eDeckType.NormalDeck; type < Packet.DataType.eDeckType.Max; type++)
			{
				for (int deckIdx = 0; deckIdx < dictSkillDeckData[type].Length; ++deckIdx)
				{
					var slot = Extension.Find(dictSkillDeckData[type][deckIdx][restoreType],
						data => data.StorageSlotId == curStorageId);

					if (slot != null)
					{
						slot.UnequipSlot();
					}
				}
			}
			
			// 리시트 스킬 엔트리 장착 해제 처리
			_curSkillEntityData.AllUnequipEntity();

			// 장착 슬롯 뷰 태그 변경 처리
			UIEntry_SkillEntity skillView = CurSkillEntityView;
			if (null != skillView)
			{
				skillView.UpdateTag();
			}
		}
		
		// 스킬 변경
		void ProcessChangeSkill(UIEntry_SkillSlot skillSlot_)
		{
			HideArrow();
			SetHighlight_CurSelect(false);

			_targetSkillType = skillSlot_.SkillData.UseType;
			// A change targets the slot's CurSlotId. An equip uses ArrSlotId for the current deck
			// instead.
			_targetSkillSlotIdx = skillSlot_.SkillData.CurSlotId;
			_targetSkillSlotData = skillSlot_.SkillData;
			_targetSkillSlotView = skillSlot_;

			// An empty target moves the selected skill. An occupied one swaps, unless it is the
			// selected skill's own slot, in which case a popup appears and closing it runs
			// ResetSkillTask.
			if (_targetSkillSlotData.IsSlotState_Empty)
			{
				SendPkt_SkillDeckSlotMove();
			}
			else if (_targetSkillSlotData.IsSlotState_Equip)
			{
				if(_curSkillEntityData.CurSlotId == _targetSkillSlotData.CurSlotId
					&& _curSkillEntityData.StorageSlotId == _targetSkillSlotData.StorageSlotId)
				{
					// 같은 스킬 슬롯이 선택되었습니다.
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup("같은 위치의 스킬 슬롯이 선택되었습니다.", null, null, ResetSkillTask);
				}
				else
				{
					SendPkt_SkillDeckSlotChange();
				}
			}
		}

		void ApplyChangeSkill()
		{
			// 장착 슬롯과 타겟 슬롯 스킬 데이터 교체
			cSkillData tempData = new cSkillData();		// 대상 슬롯의 skillslot number 상태와 관계없이 그대로 가져옴.
			tempData.Assign(_curSkillSlotData);

			// 변경 스킬의 슬롯번호 타겟 슬롯 변경
			cSkillData storageData = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.Find((data) => data.StorageSlotId == _targetSkillSlotData.StorageSlotId);
			if (storageData != null)
			{
				storageData.SetCurSlotId(_curSkillEntityData.ArrSlotId);
			}
			// 인벤토리 슬롯의 변경 스킬 ID 값으로 갱신
			_curSkillEntityData.SetCurSlotId(_targetSkillSlotData.ArrSlotId);

			// 장착 슬롯 갱신
			_curSkillSlotData.Assign(_targetSkillSlotData);
			_curSkillSlotView.Apply();

			// 타겟 슬롯 갱신
			_targetSkillSlotData.Assign(tempData);
			_targetSkillSlotView.Apply();
		}
		
		void ApplyMoveSkill()
		{
			// 장착 슬롯에는 Empty된 스킬 데이터 대입 & 빈슬롯 rollback에 대한 백업 slotData
			cSkillData tempData = new cSkillData();
			tempData.Assign(_curSkillSlotData);
			
			// 인벤토리 슬롯의 변경 스킬 ID 값으로 갱신 - 바뀌는 곳으로 옮겨가도록 처리
			_curSkillEntityData.SetCurSlotId(_targetSkillSlotData.ArrSlotId);
			// Move 성공시 기존 슬롯에 대한 롤백은 처리하지 않음. 
			_curSkillSlotData.SlotState = eSkillSlotState.Empty;
			_curSkillSlotData.Assign(_targetSkillSlotData);
			_curSkillSlotView.Apply();

			_targetSkillSlotData.SlotState = eSkillSlotState.Equip;
			_targetSkillSlotData.Assign(tempData);
			_targetSkillSlotView.Apply();
		}
		
		void ApplyLockSkill()
		{
			// The new lock value is the opposite of the selected skill's, and every copy is set to
			// it. The current deck's copy is set through _curSkillSlotData, so the loop skips that
			// deck.
			bool bLock = !_curSkillEntityData.IsLock;
			if (null != _curSkillSlotData)
			{
				_curSkillSlotData.IsLock = bLock;
			}

			var dictSkillDeckData = MonoSingleton<DataManager, DontDestroyable>.inst.DictSkillDeckData;
			var restoreType = _curSkillEntityData.SkillSlotType;

			for (var type = Packet.DataType.eDeckType.NormalDeck; type < Packet.DataType.eDeckType.Max; type++)
			{
				for (int deckIdx = 0; deckIdx < dictSkillDeckData[type].Length; ++deckIdx)
				{
					if (type == MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType
					    && deckIdx == MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex)
					{
						// 현재 덱슬롯 락은 이미 처리했어요.
						continue;
					}

					// Only slots of the skill's own type are checked, matched by StorageSlotId.
					// Null slots are skipped.
					for (int slotIdx = 0; slotIdx < dictSkillDeckData[type][deckIdx][restoreType].Length; ++slotIdx)
					{
						var slot = dictSkillDeckData[type][deckIdx][restoreType][slotIdx];
						if (null == slot)
							continue;
						if (slot.StorageSlotId != _curSkillEntityData.StorageSlotId)
							continue;

						slot.IsLock = bLock;
					}
				}
			}
			
			_curSkillEntityData.IsLock = bLock;
			UIEntry_SkillEntity skillView = CurSkillEntityView;
			if (null != skillView)
			{
				skillView.UpdateLock();
			}
		}

		#region .. UI 표시
		// 장착 슬롯 선택 표시기 처리
		void HideArrow()
		{
			for (int i = 0; i < _tmActiveSlot_SelectArrow.Length; i++)
				_tmActiveSlot_SelectArrow[i].gameObject.Hide();

			for (int i = 0; i < _tmPassiveSlot_SelectArrow.Length; i++)
				_tmPassiveSlot_SelectArrow[i].gameObject.Hide();
		}

		// 해당 스킬이 이펙트(스탯) 적용되는 장착 슬롯 선택 표시기 처리
		void ShowArrow()
		{
			// 슬롯 등록 맵프로토콜에 Enum Max값이 없어서 고정값(지점)을 쓸 수 밖에 없음.
			if (_curSkillEntityData.UseType == eSkillUseType.Active)
			{
				// sameGroupSlotIdx is the current-deck slot that already holds a skill of the
				// selected skill's group, or -1 if none does.
				int sameGroupSlotIdx = Extension.FindIndex(MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Active, data => data.SkillInfoData != null && data.SkillInfoData.Index_Group == _curSkillEntityData.SkillInfoData.Index_Group);
				for (int i = 0; i < (int)eActiveSkillSlot.Max; i++)
				{
					// Locked slots never get an arrow. During Equip, if the group is already
					// equipped, only that slot shows one. Example: the group sits in slot 2, so
					// only slot 2 is offered. During Change, every unlocked slot shows an arrow.
					if (MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Active[i].IsSlotState_Lock ||
						(sameGroupSlotIdx != -1 && sameGroupSlotIdx != i && _skillTaskState != eSkillTaskState.Change) )
					{
						_tmActiveSlot_SelectArrow[i].gameObject.Hide();
					}
					else
					{
						_tmActiveSlot_SelectArrow[i].gameObject.Show();
					}
				}
			}
			else if (_curSkillEntityData.UseType == eSkillUseType.Passive)
			{
				int sameGroupSlotIdx = Extension.FindIndex(MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Passive, data => data.SkillInfoData != null && data.SkillInfoData.Index_Group == _curSkillEntityData.SkillInfoData.Index_Group);
				for (int i = 0; i < (int)PASSIVE_SKILL_SLOT.Max; i++)
				{
					if (MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillSlotData_Passive[i].IsSlotState_Lock ||
						(sameGroupSlotIdx != -1 && sameGroupSlotIdx != i && _skillTaskState != eSkillTaskState.Change))
					{
						_tmPassiveSlot_SelectArrow[i].gameObject.Hide();
					}
					else
					{
						_tmPassiveSlot_SelectArrow[i].gameObject.Show();
					}
				}
			}
		}

		// 현재 선택 스킬 하일라이트 on/off
		void SetHighlight_CurSelect(bool isOn_)
		{
			// A list selection highlights its data and its row when that row is held. A slot
			// selection highlights only the slot view.
			if (_curSkillEntrySelect == eSkillEntrySelect.Entity)
			{
				_curSkillEntityData.IsHighlight = isOn_;
				UIEntry_SkillEntity skillView = CurSkillEntityView;
				if (null != skillView)
				{
					skillView.SetHighlight(isOn_);
				}
			}
			else if (_curSkillEntrySelect == eSkillEntrySelect.SlotActive || _curSkillEntrySelect == eSkillEntrySelect.SlotPassive)
			{
				_curSkillSlotView.SetHighlight(isOn_);	// 여기서 data의 setter 과정을 포함하여 호출한다.
			}
		}
		#endregion
		#region .. Tab
		// 스킬 세트 탭
		void UpdateDeckSetTab()
		{
			// The guild match-up deck has no numbered tabs, because InitView hides them.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType == Packet.DataType.eDeckType.GuildMatchUpDeck)
			{
				return;
			}

			MonoSingleton<UIManager, DontDestroyable>.inst.UpdateDeckTab(_arrTglDeck);
		}
		// 카테고리 탭
		void UpdateCategoryTab()
		{
			// The toggle at the index of the stored category is turned on, so the tab matches the
			// filter after Show.
			Extension.TurnOn(_arrTglCategory[(int)MonoSingleton<DataManager, DontDestroyable>.inst.SkillCategory]);
		}
		// 서브 카테고리 탭
		void UpdateSubCategoryTab()
		{
			// Only the sub-category group of the current category is synced, using the value
			// stored for that group.
			switch (MonoSingleton<DataManager, DontDestroyable>.inst.SkillCategory)
			{
				case eSkillCategory.All:
					{
						Extension.TurnOn(_arrTglSubCategory_All[(int)MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_All]);
					}
					break;
				case eSkillCategory.Active:
					{
						Extension.TurnOn(_arrTglSubCategory_Active[(int)MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Active]);
					}
					break;
				case eSkillCategory.Passive:
					{
						Extension.TurnOn(_arrTglSubCategory_Passive[(int)MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Passive]);
					}
					break;
				case eSkillCategory.Material:
					{
						Extension.TurnOn(_arrTglSubCategory_Material[(int)MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Material]);
					}
					break;
			}

			// 정렬 순서 토글
			foreach (var button in _arrBtnSort)
			{
				button.gameObject.Hide();
			}
			_arrBtnSort[(int)MonoSingleton<DataManager, DontDestroyable>.inst.SkillSortOrderType].gameObject.Show();
		}
		#endregion

		// 버튼 새상태 new 표시
		void SetNewMarkSkillSlot()
		{
			// The skill mark is on when at least one stored skill is new.
			bool isNewMark = false;
			var list = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData;
			for (int i = 0; i < list.Count; i++)
			{
				cSkillData data = list[i];
				if (true == data.IsNew)
				{
					isNewMark = true;
					break;
				}
			}

			MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Hero(eNewMark_Hero.Skill, isNewMark);
		}

		// 슬롯 new 표시 off
		void SetNewMarkSlot(bool isNewMark_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Hero(eNewMark_Hero.Skill, isNewMark_);

			// When no skill remains new, the main badges are recomputed here. The item or talent
			// panel also refreshes its badges when it is the current panel and exists.
			if (!isNewMark_)
			{
				SetNewMark();
				if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.ItemMain && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.ItemMain))
				{
					// 아이템 new 뱃지 갱신
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.SetNewMark();
				}
				else if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.CharacterTalent && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.CharacterTalent))
				{
					// 탤런트 new 뱃지 갱신
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelCharTalent.SetNewMark();
				}
			}
		}

		IEnumerator ShowConditionPopup()
		{
			// 즉시 실행하지 않고 한프레임 뒤에 실행 처리
			yield return null;

			MonoSingleton<GameManager, DontDestroyable>.inst.ShowConditionPopup(MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId);
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		// UI 이벤트
		public void OnClick_BtnHelpMain()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 1300, true);
		}

		public void OnClick_BtnGotoItemMain()
		{
			// A visit with changed item data asks the visit panel for that player's items. A
			// friend's account comes from ListGameFriend at FriendIndex, and any other visit type
			// uses VisitData.AccountSN.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited == false && MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.IsDirty_VisitItem == true)
			{
				switch (MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.VisitType)
				{
					case eVisitType.Friend:
						{
							int friendIndex = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.FriendIndex;
							cFriendData friendData = MonoSingleton<DataManager, DontDestroyable>.inst.ListGameFriend[friendIndex];
							long friendAccountSN = friendData.FRIEND_SUMMARY_DATA.AccountSN;
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendItemList(friendAccountSN);
						}
						break;
					default:
						{
							long friendAccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.AccountSN;
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendItemList(friendAccountSN);
						}
						break;
				}
			}
			else
			{
				// Any other case, the owner or a visit with unchanged item data, loads item
				// storage first. The callback then pops this panel and opens the item panel.
				MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad(
						ePacketDataLoad.ItemStorage,
						() =>
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopPanel();
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ItemMain);
						}
				);
			}
		}

		public void OnClick_BtnGotoCharacterTalent()
		{
			// This panel is popped first, so the talent panel replaces it.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopPanel();
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.CharacterTalent);
		}

		public void OnClick_BtnCharacterStatus()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterStatus);
		}

		#region .. Skill Set Tab
		public void OnValueChanged_TglSkillDeckSetTab(int deckIndex_)
		{
			// A call for the deck that is already current returns here. This also filters out
			// calls from tabs turning off.
			if (deckIndex_ == MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex)
				return;

			// The old selection is cleared before the deck index changes, while the fields still
			// refer to the old deck.
			ResetSkillTask();
			MonoSingleton<DataManager, DontDestroyable>.inst.SetCurDeckIndex(deckIndex_);

			InitView();
			UpdateCharacterInfoView();
			UpdateSkillSlotView();

			// Row tags depend on the current deck's equipped set, so every held row is refreshed
			// after the switch.
			for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
			{
				UIEntry_SkillEntity skill = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_SkillEntity>();
				skill.UpdateTag();
			}
		}
		#endregion

		#region .. Skill Entity
		// 스킬 엔트리 버튼
		public void OnClick_BtnSkillEntity(UIEntry_SkillEntity skillEntity_)
		{
			// Clicks are ignored while a request is in flight, so a second request can't start
			// before its reply.
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
				return;

			if (skillEntity_.SkillData == null)
				return;

			switch (_skillTaskState)
			{
				// With nothing pending, a click selects the skill and opens the detail panel, or
				// the read-only spec panel on a visit. During Equip or Change, it cancels the task
				// instead. Other states ignore the click.
				case eSkillTaskState.None:
					_curSkillEntrySelect = eSkillEntrySelect.Entity;
					SetupCurSelectSkill(skillEntity_.SkillData);
					if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillDetail, eSkillEntrySelect.Entity, skillEntity_);
					}
					else
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, skillEntity_.SkillData, true);
					}
					break;
				case eSkillTaskState.Equip:
				case eSkillTaskState.Change:
					// 대입, 변경 대상 설정 취소
					ResetSkillTask();
					HideArrow();
					break;
			}
		}
		#endregion

		// 액티브 스킬 슬롯 버튼
		public void OnClick_BtnActiveSkillSlot(UIEntry_SkillSlot activeSkillSlot_)
		{
			// Ignored while a request is in flight or when the selected skill is passive. After a
			// reset the selection is null, so that type check doesn't block.
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket
				|| (_curSkillEntityData != null && _curSkillEntityData.UseType != eSkillUseType.Active)
				)
				return;

			switch (_skillTaskState)
			{
				case eSkillTaskState.None:	// 스킬 슬롯 상세 팝업 오픈
					{
						// With nothing pending, an empty slot does nothing. A filled one selects
						// its skill and opens the detail or spec panel.
						if (activeSkillSlot_.SkillData.IsSlotState_Empty == true)
							return;

						_curSkillEntrySelect = eSkillEntrySelect.SlotActive;
						SetupCurSelectSkill(activeSkillSlot_.SkillData);
						if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillDetail, eSkillEntrySelect.SlotActive, activeSkillSlot_);
						}
						else
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, activeSkillSlot_.SkillData, true);
						}
					}
					break;
				case eSkillTaskState.Equip:
					ProcessEquipSkill(activeSkillSlot_);
					break;
				case eSkillTaskState.Change:
					ProcessChangeSkill(activeSkillSlot_);
					break;
			}
		}
		// 패시브 스킬 슬롯 버튼
		public void OnClick_BtnPassiveSkillSlot(UIEntry_SkillSlot passiveSkillSlot_)
		{
			// Mirrors the active slot handler for passive skills, blocking clicks while an active
			// skill is selected.
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket
				|| (_curSkillEntityData != null && _curSkillEntityData.UseType != eSkillUseType.Passive)
				)
				return;

			switch (_skillTaskState)
			{
				case eSkillTaskState.None:  // 스킬 슬롯 상세 팝업 오픈
					{
						if (passiveSkillSlot_.SkillData.IsSlotState_Empty == true)
							return;

						_curSkillEntrySelect = eSkillEntrySelect.SlotPassive;
						SetupCurSelectSkill(passiveSkillSlot_.SkillData);

						if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillDetail, eSkillEntrySelect.SlotPassive, passiveSkillSlot_);
						}
						else
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, passiveSkillSlot_.SkillData, true);
						}
					}
					break;
				case eSkillTaskState.Equip:
					ProcessEquipSkill(passiveSkillSlot_);
					break;
				case eSkillTaskState.Change:
					ProcessChangeSkill(passiveSkillSlot_);
					break;
			}
		}

		#region .. Extend
		// 스크롤 확장 버튼
		public void OnClick_BtnSkillStorageExtend()
		{
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
				return;

			// Uses the same check as UpdateSkillEntityCountView: with no table row for the current
			// max count, a popup says the limit is reached and no extension popup opens.
			SkillStorageCountData skillStorageCountData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillStorageCountData(MonoSingleton<DataManager, DontDestroyable>.inst.MaxSkillStorageCount);
			if(skillStorageCountData == null)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 보유 확장 개수는 최대입니다.");
				return;
			}

			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.SkillStorageExtend);
		}
		#endregion

		#region .. Tab Scroll
		// 스킬 카테고리 변경시
		public void OnValueChanged_TglCategory(bool isOn_, int idx_)
		{
			// Toggle groups also report toggles turning off, so only the toggle turning on changes
			// the filter.
			if (!isOn_)
				return;


			eSkillCategory category = (eSkillCategory)idx_;
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillCategory = category;
			UpdateSkillEntityView();
			// 서브 탭 갱신
			UpdateSubCategoryTab();
		}
		
		// All 스킬 서브 카테고리 변경시 (스킬 분류_")
		public void OnValueChanged_TglSubCategory_All(bool isOn_, int idx_)
		{
			if (!isOn_)
				return;

			// All, Active and Passive sub-categories share one stored index, so switching category
			// keeps the chosen sub-filter. Material keeps its own.
			eSkillSubCategory_All subCategoryAll = (eSkillSubCategory_All)idx_;
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_All = subCategoryAll;
			// 데이터는 공유되게끔 처리
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Active = (eSkillSubCategory_Active)idx_;
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Passive = (eSkillSubCategory_Passive)idx_;
			UpdateSkillEntityView();
		}
		// Active 스킬 서브 카테고리 변경시 (스킬 분류_")
		public void OnValueChanged_TglSubCategory_Active(bool isOn_, int idx_)
		{
			if (!isOn_)
				return;

			eSkillSubCategory_Active subCategoryActive = (eSkillSubCategory_Active)idx_;
			// 데이터는 공유되게끔 처리
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_All = (eSkillSubCategory_All)idx_;
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Active = subCategoryActive;
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Passive = (eSkillSubCategory_Passive)idx_;
			UpdateSkillEntityView();
		}
		// Passive 스킬 서브 카테고리 변경시 (스킬 분류_")
		public void OnValueChanged_TglSubCategory_Passive(bool isOn_, int idx_)
		{
			if (!isOn_)
				return;

			eSkillSubCategory_Passive subCategoryPassive = (eSkillSubCategory_Passive)idx_;
			// 데이터는 공유되게끔 처리
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_All = (eSkillSubCategory_All)idx_;
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Active = (eSkillSubCategory_Active)idx_;
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Passive = subCategoryPassive;
			UpdateSkillEntityView();
		}
		// Material 스킬 서브 카테고리 변경시 (스킬 분류_")
		public void OnValueChanged_TglSubCategory_Material(bool isOn_, int idx_)
		{
			if (!isOn_)
				return;

			eSkillSubCategory_Material subCategoryMaterial = (eSkillSubCategory_Material)idx_;
			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSubCategory_Material = subCategoryMaterial;
			UpdateSkillEntityView();
		}

		// 소팅 오름차순/내림차순
		public void OnClick_BtnSortOrderType(eSortOrderType sortOrderType_)
		{
			// The button's sound plays even when the order doesn't change.
			var playSound = _arrBtnSort[(int)sortOrderType_].GetComponent<PlaySound>();
			playSound.SimpleSound.PlaySound("");

			if (MonoSingleton<DataManager, DontDestroyable>.inst.SkillSortOrderType == sortOrderType_)
				return;

			MonoSingleton<DataManager, DontDestroyable>.inst.SkillSortOrderType = sortOrderType_;

			
			if(MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				// The stored list is sorted in place, so the filtered list rebuilt below follows
				// the new order.
				MonoSingleton<DataManager, DontDestroyable>.inst.SortSkillStorageData(sortOrderType_);
			}
			else
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.SortSkillStorageData_Visit(sortOrderType_);
			}

			// The new-mark pass runs before the rebuild. The rows then bind the flags it left.
			SetNewMark_SkillEntity();

			UpdateSkillEntityView();
			UpdateSubCategoryTab();
		}
		#endregion


		//////////////////////////////////////////////////////////////////////////////////////////////
		// Packet
		// 스킬 장착
		void SendPkt_SkillEquip()
		{
			Packet.PKTSkillEquip pkt = new Packet.PKTSkillEquip();
			pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
			// The target slot comes from _targetSkillSlotIdx, set by ProcessEquipSkill. The deck
			// id and deck type come from the current deck.
			pkt.SelectDeckId = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex;
			pkt.DeckSlotId = _targetSkillSlotIdx;
			pkt.SkillUseType = _curSkillEntityData.UseType;
			pkt.SkillStorageSlotId = _curSkillEntityData.StorageSlotId;
			pkt.CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade;
			pkt.DeckType = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillEquip);
		}
		void RecvPkt_SkillEquip(Packet.Base.IPacket pkt_)
		{
			Packet.PKTSkillEquipResult recvPkt = (Packet.PKTSkillEquipResult)pkt_;
			Packet.PKTSkillEquipResult.eResultCode result = recvPkt.ResultCode;
			switch (result)
			{
				// On success the local equip is applied and the character grade is taken from the
				// server. The tutorial and guild chat member info are then updated.
				case Packet.PKTSkillEquipResult.eResultCode.SUCCEED:
					ApplyEquipSkill();

					// 스킬 이펙트 갱신
					MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade = recvPkt.CharacterGrade;
					MonoSingleton<DataManager, DontDestroyable>.inst.EquipTutorialSkillData(_curSkillEntityData);
					MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
					// 길드 멤버 정보 변경 전송(PKTREQ_CHAT_MEMBER_INFOMATION_CHANGE)
					MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
					break;
			}
			// 상태 초기화
			ResetSkillTask();
		}

		// 스킬 장착 해제
		void SendPkt_SkillUnequip()
		{
			Packet.PKTSkillUnequip pkt = new Packet.PKTSkillUnequip();
			pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
			pkt.SelectDeckId = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex;
			// The slot to clear is the selected skill's CurSlotId in the current deck.
			pkt.DeckSlotId = _curSkillEntityData.CurSlotId;
			pkt.SkillUseType = _curSkillEntityData.UseType;
			pkt.CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade;
			pkt.DeckType = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillUnequip);
		}
		void RecvPkt_SkillUnequip(Packet.Base.IPacket pkt_)
		{
			Packet.PKTSkillUnequipResult recvPkt = (Packet.PKTSkillUnequipResult)pkt_;
			Packet.PKTSkillUnequipResult.eResultCode result = recvPkt.ResultCode;
			switch (result)
			{
				case Packet.PKTSkillUnequipResult.eResultCode.SUCCEED:
					{
						ApplyUnequipSkill();
						// 스킬 이펙트 갱신
						MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade = recvPkt.CharacterGrade;
						// 스킬 해제 성공해야 뒤이어 장착 패킷 보냄
						if (_skillTaskState == eSkillTaskState.Change)
						{
							SendPkt_SkillEquip();
							return;
						}
						else
						{
							// 길드 멤버 정보 변경 전송(PKTREQ_CHAT_MEMBER_INFOMATION_CHANGE)
							MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
						}
					}
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
					break;
			}
			// 상태 초기화
			ResetSkillTask();
		}
		// 스킬 장착 해제 전체
		void SendPkt_SkillAllUnequip()
		{
			Packet.PKTSkillAllUnequip pkt = new Packet.PKTSkillAllUnequip();
			pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
			// Identifies the skill only by use type and storage id, with no deck, so the server
			// clears it wherever it is equipped. ApplyAllUnequipSkill mirrors this for every deck.
			pkt.SkillUseType = _curSkillEntityData.UseType;
			pkt.UnequipSkillStorageSlotId = _curSkillEntityData.StorageSlotId;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillAllUnequip);
		}
		void RecvPkt_SkillAllUnequip(Packet.Base.IPacket pkt_)
		{
			Packet.PKTSkillAllUnequipResult recvPkt = (Packet.PKTSkillAllUnequipResult)pkt_;
			Packet.PKTSkillAllUnequipResult.eResultCode result = recvPkt.ResultCode;
			switch (result)
			{
				case Packet.PKTSkillAllUnequipResult.eResultCode.SUCCEED:
					ApplyAllUnequipSkill();
					// 길드 멤버 정보 변경 전송(PKTREQ_CHAT_MEMBER_INFOMATION_CHANGE)
					MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton(recvPkt, recvPkt.ResultCode);
					break;
			}
			// 상태 초기화
			ResetSkillTask();
		}
		// 스킬 교체
		void SendPkt_SkillChange()
		{
			Packet.PKTSkillChange pkt = new Packet.PKTSkillChange();
			pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
			pkt.SelectDeckId = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex;
			pkt.SkillUseType = _curSkillEntityData.UseType;
			// Sent when the target slot is occupied. On success the reply is applied with
			// ApplyEquipSkill, the same as a plain equip, and that also unequips the skill that
			// held the slot.
			pkt.DeckSlotId = _targetSkillSlotIdx;
			pkt.SkillStorageSlotId = _curSkillEntityData.StorageSlotId;
			pkt.CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade;
			pkt.DeckType = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillChange);
		}
		void RecvPkt_SkillChange(Packet.Base.IPacket pkt_)
		{
			Packet.PKTSkillChangeResult recvPkt = (Packet.PKTSkillChangeResult)pkt_;
			Packet.PKTSkillChangeResult.eResultCode result = recvPkt.ResultCode;
			switch (result)
			{
				case Packet.PKTSkillChangeResult.eResultCode.SUCCEED:
					ApplyEquipSkill();
					// 스킬 이펙트 갱신
					MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade = recvPkt.CharacterGrade;
					MonoSingleton<DataManager, DontDestroyable>.inst.EquipTutorialSkillData(_curSkillEntityData);
					MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
					// 길드 멤버 정보 변경 전송(PKTREQ_CHAT_MEMBER_INFOMATION_CHANGE)
					MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
					break;
			}
			// 상태 초기화
			ResetSkillTask();
		}

		// 스킬 슬롯 위치 변경
		void SendPkt_SkillDeckSlotMove()
		{
			Packet.PKTSkillDeckSlotMove pkt = new Packet.PKTSkillDeckSlotMove();
			pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
			pkt.SelectDeckId = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex;
			pkt.SkillUseType = _curSkillEntityData.UseType;
			// Source and destination are the CurSlotId of the selected skill and of the empty
			// target slot.
			pkt.SourceDeckSlotId = _curSkillEntityData.CurSlotId;
			pkt.MoveDeckSlotId = _targetSkillSlotData.CurSlotId;
			pkt.MoveSkillStorageSlotId = _curSkillEntityData.StorageSlotId;
			pkt.DeckType = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillDeckSlotMove);
		}
		void RecvPkt_SkillDeckSlotMove(Packet.Base.IPacket pkt_)
		{
			Packet.PKTSkillDeckSlotMoveResult recvPkt = (Packet.PKTSkillDeckSlotMoveResult)pkt_;
			Packet.PKTSkillDeckSlotMoveResult.eResultCode result = recvPkt.ResultCode;
			switch (result)
			{
				case Packet.PKTSkillDeckSlotMoveResult.eResultCode.SUCCEED:
					ApplyMoveSkill();
					// 스킬 이펙트 갱신
					MonoSingleton<DataManager, DontDestroyable>.inst.EquipTutorialSkillData(_targetSkillSlotData);
					MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
					break;
			}
			// 상태 초기화
			ResetSkillTask();
		}

		// 스킬 슬롯 위치 교환
		void SendPkt_SkillDeckSlotChange()
		{
			Packet.PKTSkillDeckSlotChange pkt = new Packet.PKTSkillDeckSlotChange();
			pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
			pkt.SelectDeckId = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex;
			pkt.SkillUseType = _curSkillEntityData.UseType;
			// Both sides are sent with slot id and storage id, so the server can swap the two
			// equipped skills.
			pkt.SourceDeckSlotId = _curSkillEntityData.CurSlotId;
			pkt.SourceSkillStorageSlotId = _curSkillEntityData.StorageSlotId;
			pkt.TargetDeckSlotId = _targetSkillSlotData.CurSlotId;
			pkt.TargetSkillStorageSlotId = _targetSkillSlotData.StorageSlotId;
			pkt.DeckType = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckType;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillDeckSlotChange);
		}
		void RecvPkt_SkillDeckSlotChange(Packet.Base.IPacket pkt_)
		{
			Packet.PKTSkillDeckSlotChangeResult recvPkt = (Packet.PKTSkillDeckSlotChangeResult)pkt_;
			Packet.PKTSkillDeckSlotChangeResult.eResultCode result = recvPkt.ResultCode;
			switch (result)
			{
				case Packet.PKTSkillDeckSlotChangeResult.eResultCode.SUCCEED:
					ApplyChangeSkill();
					// 스킬 이펙트 갱신
					MonoSingleton<DataManager, DontDestroyable>.inst.EquipTutorialSkillData(_targetSkillSlotData);
					MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
					break;
			}
			// 상태 초기화
			ResetSkillTask();
		}

		// 스킬 잠금
		void SendPkt_SkillChangeLock()
		{
			Packet.PKTSkillChangeLock pkt = new Packet.PKTSkillChangeLock();
			pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.SourceStorageSlotId = _curSkillEntityData.StorageSlotId;
			// Requests the opposite of the current lock state. The local flag flips only when the
			// server reports success.
			pkt.IsLock = !_curSkillEntityData.IsLock;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillChangeLock);
		}
		void RecvPkt_SkillChangeLock(Packet.Base.IPacket pkt_)
		{
			Packet.PKTSkillChangeLockResult recvPkt = (Packet.PKTSkillChangeLockResult)pkt_;
			Packet.PKTSkillChangeLockResult.eResultCode result = recvPkt.ResultCode;
			switch (result)
			{
				case Packet.PKTSkillChangeLockResult.eResultCode.SUCCEED:
					// 잠금 상태 갱신
					_curSkillEntityData.IsLock = !_curSkillEntityData.IsLock;
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
					break;
			}
		}


	}
}
