/*
 * Runs the item reinforce panel: the player picks up to six material items from storage to feed
 * into one target item. Init takes the task state and the target item, picks the list category
 * from the target's type and builds the candidate material list. Show, when the panel is dirty,
 * sorts and filters that list and hands only the count to the reuse scroll, whose bind callback
 * reads the filtered list by index. Each material pick or removal recomputes the expected level,
 * the progress gauge, the gold cost and the six material slots. Confirm checks gold and opens a
 * popup; the send and receive methods exchange the reinforce packet. Awake must run before Load,
 * and Init before Show, because each relies on fields the earlier one sets.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using DORTATIA;
using Packet;
using Packet.DataType;

namespace DORTATIA
{
	/// <summary>
	/// 아이템 강화 눌렀을때 나오는 패널이다.
	/// </summary>
	public class UIPanel_ItemUpgrade : UIPanel
	{
		#region [[ 강화 ]]
		/// <summary>
		/// Gold cost of the current selection, written only by UpdateReinforcePrice and checked
		/// against the player's gold in OnClick_BtnStartReinforce.
		/// </summary>
		private int			   _reinforceNeedGold	 = 0;
		/// <summary>
		/// Any inspector values on these view fields are replaced in Awake by path lookups under
		/// Panel_ItemReinforceSet.
		/// </summary>
		[SerializeField] Transform		 _tmReinforceRoot		   = null;
		[SerializeField] UIEntry_ItemEntity _reinforceTargetView		 = null;
		/// <summary>
		/// Six slots that match _listMaterialStorageIdx_Reinforce by index: slot i shows the i-th
		/// selected material.
		/// </summary>
		[SerializeField] UIEntry_ItemSlot[] _reinforceMaterialsView	 = null;
		[SerializeField] Text			   _txtReinforceExpectedLevel = null;
		[SerializeField] Text			   _txtReinforceExp		   = null;
		[SerializeField] Slider			 _sldReinforceExp		   = null;
		[SerializeField] Text			   _txtReinforceGold		  = null;
		#endregion

		#region [[ 리소스 ]]
		[SerializeField]
		Toggle[]	   _arrTglCategory		  = null;
		[SerializeField]
		Toggle[]	   _arrTglSubCategory_All   = null;
		[SerializeField]
		Toggle[]       _arrTglSubCategory_Weapon   = null;
		[SerializeField]
		Toggle[]       _arrTglSubCategory_Armor = null;
		[SerializeField]
		Toggle[]       _arrTglSubCategory_Accessory = null;
		[SerializeField]
		Toggle[]       _arrTglSubCategory_Material = null;
		[SerializeField]
		ReuseScroll    _reuseScroll = null;
		[SerializeField]
		Button[]       _arrBtnSort	  = null;
		[SerializeField]
		Text		   _txtSelectMaterial = null;
		#endregion

		#region [[ 좌석 정보 ]]
		#region - [[ 강화 ]]
		/// <summary>
		/// Storage slot ids of the chosen materials, in pick order, capped at six by
		/// OnClick_BtnItemEntity_Reinforce.
		/// </summary>
		[SerializeField]
		List<int>      _listMaterialStorageIdx_Reinforce = null;
		/// <summary>
		/// Set to false once the expected level reaches the cap of 5; while false,
		/// UpdateReinforceExp(true) refuses further additions.
		/// </summary>
		[SerializeField] bool		   _isPossibleAddMaterialItem_Reinforce = false;
		#endregion

		[SerializeField]
		cItemData       _targetItemData;
		[SerializeField]
		eItemCategory   _category;
		[SerializeField]
		eItemSubCategory_Weapon _subCategoryWeapon;
		[SerializeField]
		eItemSubCategory_Armor _subCategoryArmor;
		[SerializeField]
		eItemSubCategory_Accessory _subCategoryAccessory;
		[SerializeField]
		eItemSubCategory_Material _subCategoryMaterial;
		[SerializeField]
		eSortOrderType  _sortOrderType;
		/// <summary>
		/// Candidates built by InitMaterialList_Reinforce and re-sorted in place; the _CurCategory
		/// list is the filtered subset the scroll binds against.
		/// </summary>
		[SerializeField]
		List<cItemData> _listMaterialStorageData = null;
		[SerializeField]
		List<cItemData> _listMaterialStorageData_CurCategory = null;
		[SerializeField]
		eItemTaskState _curItemTaskState;
		/// <summary>
		/// Static, so one lock object is shared by every instance of this panel; it guards the
		/// material toggle in OnClick_BtnItemEntity_Reinforce.
		/// </summary>
		private static System.Object _lock = new System.Object();
        #endregion

        #region [[ UIPanel 필수 구현 함수 ]]
        protected override void Awake()
		{
			base.Awake();

			Transform tmCommon = null;

			// 리소스 초기화
			_tmReinforceRoot		   = Find("Panel_ItemReinforceSet");
			_reinforceTargetView		 = _tmReinforceRoot.Find("Item_Target").GetComponent<UIEntry_ItemEntity>();

			// Slots are found by two-digit names, so i = 0 looks up "Item_Source_01" and i = 5
			// looks up "Item_Source_06".
			_reinforceMaterialsView	 = new UIEntry_ItemSlot[6];
			for (int i = 0; i < 6; i++)
			{
				_reinforceMaterialsView[i] = _tmReinforceRoot.Find("Item_Source_" + (i + 1).ToString("00")).GetComponent<UIEntry_ItemSlot>();
			}
			_txtReinforceExpectedLevel = _tmReinforceRoot.Find("Panel_ItemInformation/Text_ExpectedLevelValue").GetComponent<Text>();
			_txtReinforceExp		   = _tmReinforceRoot.Find("Panel_ItemInformation/Text_PersentValue").GetComponent<Text>();
			_sldReinforceExp		   = _tmReinforceRoot.Find("Panel_ItemInformation/Slider_Progress").GetComponent<Slider>();
			_txtReinforceGold		  = _tmReinforceRoot.Find("Button_Confirm/Text_GoldValue").GetComponent<Text>();
			_tmReinforceRoot.Find("Button_Confirm").GetComponent<Button>().onClick.AddListener(OnClick_BtnStartReinforce);
			_tmReinforceRoot.Find<Button>("Panel_ItemInformation/Button_PopupInfo").AddEvent(OnClick_BtnHelpMain);

			tmCommon = _transform.Find("Panel_ItemList");
			
			Transform parentTM = tmCommon.Find("ToggleGroup_Category");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglCategory, parentTM, OnValueChanged_TglCategory, false);
			parentTM = tmCommon.Find("ToggleGroup_SubCategory_Weapon");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Weapon, parentTM, OnValueChanged_TglSubCategory_Weapon, true);
			parentTM = tmCommon.Find("ToggleGroup_SubCategory_Armor");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Armor, parentTM, OnValueChanged_TglSubCategory_Armor, true);
			parentTM = tmCommon.Find("ToggleGroup_SubCategory_Accessory");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Accessory, parentTM, OnValueChanged_TglSubCategory_Accessory, true);
			parentTM = tmCommon.Find("ToggleGroup_SubCategory_Material");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Material, parentTM, OnValueChanged_TglSubCategory_Material, true);

			_reuseScroll = tmCommon.Find<ReuseScroll>("Mask_ItemList");
			_txtSelectMaterial = tmCommon.Find("Text_Label").GetComponent<Text>();

			// 정렬 버튼 관련
			Transform tmOrderType = tmCommon.Find("Group_SortButton");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitButtonGroup(ref _arrBtnSort, tmOrderType, null, true);
			// Each sort button registers the opposite order: the button at the Asc index sends
			// Desc and every other index sends Asc. UpdateSubCategoryTab shows only the button for
			// the current order, so a click flips the order.
			for (eSortOrderType sortOrder = eSortOrderType.Desc; sortOrder < eSortOrderType.Max; ++sortOrder)
			{
				// saveEnum is declared inside the loop, so each lambda captures its own value and
				// not the final loop variable.
				eSortOrderType saveEnum = (sortOrder == eSortOrderType.Asc) ? eSortOrderType.Desc : eSortOrderType.Asc;
				_arrBtnSort[(int)sortOrder].AddEvent(() => { OnClick_BtnSortOrderType(saveEnum); });
			}

			// 좌석 정보 초기화
			_listMaterialStorageIdx_Reinforce  = new List<int>(6);
			_targetItemData				   = null;
			// Capacity only; InitMaterialList_Reinforce later replaces this list with a new one.
			_listMaterialStorageData		   = new List<cItemData>(MonoSingleton<DataManager, DontDestroyable>.inst.ListItemStorageData.Count);
			// Marks the panel dirty so the first Show runs the full list and tab refresh.
			base.SetDirty();
		}

		public override IEnumerator Load(params object[] args_)
		{
			// 리소스 로딩
			yield return null;

			// 기본 템플릿 엔트리를 미리 로딩해두어야 한다
			UIEntry_ItemEntity prfb = null;
			// Waits for the async template load; prfb is assigned in the callback and used by
			// Setup below.
			yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_ItemEntity>((asset_) =>
			{
				prfb = asset_;
			}));

			// 장비한 아이템 리스트 초기화
			_reuseScroll.Setup(prfb.gameObject, 0, null,
			(RectTransform rtmEntry_, int entryIndex_)=>
			{
				UIEntry_ItemEntity entityEntry = rtmEntry_.GetComponent<UIEntry_ItemEntity>();

				// Indexes the filtered list, so UpdateItemEntityView must set
				// _listMaterialStorageData_CurCategory before Apply hands the scroll a count.
				cItemData itemData = _listMaterialStorageData_CurCategory[entryIndex_];
				entityEntry.Setup(itemData);

				return true;
			}, null);
			((GameObject)_reuseScroll.Content.gameObject).AttachCanvas(false); // 이 스크롤 컨텐츠의 하위 오브젝트 정렬 순서를 어지럽힐 여지가 없으므로 정렬 순서를 유지시켜준다
		}

		/// <summary>
		/// 처음 한번만 초기화 역할을 담당한다.
		/// </summary>
		public override void Init(params object[] args_)
		{
			base.Init(args_);

			// 초기화 타입
			eItemTaskState taskType = (eItemTaskState)(int)args_[0];

			//강화해야할 타겟 아이템 데이터
			_curItemTaskState = taskType;
			_targetItemData = (cItemData)args_[1];
			// If the target matches none of the four types, _category keeps its value from the
			// previous Init.
			if(_targetItemData.IsItemType_Weapon)
			{
				_category = eItemCategory.Weapon;
			}
			else if(_targetItemData.IsItemType_Armor)
			{
				_category = eItemCategory.Armor;
			}
			else if(_targetItemData.IsItemType_Accessories)
			{
				_category = eItemCategory.Accessories;
			}
			else if(_targetItemData.IsItemType_Material)
			{
				_category = eItemCategory.Material;
			}

			// Every Init resets the sub-category filters to All and the sort order to Asc.
			_subCategoryWeapon = eItemSubCategory_Weapon.All;
			_subCategoryArmor = eItemSubCategory_Armor.All;
			_subCategoryAccessory = eItemSubCategory_Accessory.All;
			_subCategoryMaterial = eItemSubCategory_Material.All;

			_sortOrderType = eSortOrderType.Asc;
			
			// Only the Reinforce case rebuilds the candidates, so any other task state leaves the
			// list empty.
			_listMaterialStorageData.Clear();

			switch(taskType)
			{
				case eItemTaskState.Reinforce:
				{
					InitReinforce(_targetItemData);
					InitMaterialList_Reinforce();
				}
				break;
			}
		}

		/// <summary>
		/// 활성화하는데 필요한 UI 캔버스 연출 함수 (OnEnable, Set 류 연출 함수들의 기본 모음)
		/// </summary>
		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();

			// Refreshes only when dirty. Hide clears the flag when leaving for the shop, mail,
			// chat or help panels, so returning from them keeps the list and selection as they
			// were.
			if (IsDirty)
			{
				//상점 창을 혼자 넘어와서 보여 줄 때는 그릴 필요 없이 무조건 Hide 상태이기 때문에 그리지 말자..
				//Show 함수에서 그리면 넘어 올때 구지 출력해도 되는 UI 까지 다 켰다껏다 해줘야함...낭비!!..
				//그래서 드로우 대신 한번 꺼줌...
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.Hide();

				//아이템 장착 필드 업데이트.
				//아이템 장착 목록 업데이트.
				UpdateItemEntityView();
				UpdateCategoryTab();
				UpdateSubCategoryTab();

				IsDirty = false;
			}

			//패널 조건 밖에서 초기화
			_reuseScroll.Content.gameObject.ShowCanvas();
		}

		/// <summary>
		/// 비활성화하는데 필요한 UI 캔버스 연출 함수 (OnDisable, Reset 류 연출 함수들의 기본 모음)
		/// </summary>
		public override void Hide()
		{
			// Leaving for one of these four panels keeps the current material selection and
			// highlights intact.
			if(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.ShopMain ||
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.MailMain ||
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.ChatMain ||
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.HelpMain)
			{
				IsDirty = false;
			}
			else
			{
				// This reads the task state from PanelItemMain, not _curItemTaskState.
				eItemTaskState taskType = MonoSingleton<UIManager,DontDestroyable>.inst.CanvasLobby.PanelItemMain.ItemTaskState;
				switch(taskType)
				{
					case eItemTaskState.Reinforce: //강화
						{
							// Highlights are cleared before the id list, because
							// FindItemEntityData needs the ids to find the items.
							for(int i = 0; i < _listMaterialStorageIdx_Reinforce.Count; ++i)
							{
								cItemData itemData = FindItemEntityData(_listMaterialStorageIdx_Reinforce[i]);
								if(itemData != null)
									itemData.IsHighlight = false;
							}
							_listMaterialStorageIdx_Reinforce.Clear();
						}break;
				}
				
				base.SetDirty();
				// After this reset GetPanelName returns an empty string until the task state is
				// set again.
				MonoSingleton<UIManager,DontDestroyable>.inst.CanvasLobby.PanelItemMain.ItemTaskState = eItemTaskState.None;
 			}

			_reuseScroll.Content.gameObject.HideCanvas();

			//Show 가 없는 상황는 Hide() 결과를 직접 실행하자...
			base.Hide();
			return;
		}

		/// <summary>
		/// 패널 이름을 언어에 맞게 리턴해준다.
		/// </summary>
		public override string GetPanelName()
		{
			string name = string.Empty;

			// The title follows PanelItemMain's task state; for any state other than Reinforce or
			// Evolution an empty string is returned.
			switch(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.ItemTaskState)
			{
				case eItemTaskState.Reinforce: //강화
					name = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20128);
					break;

				case eItemTaskState.Evolution: //진화
					name = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20189);
					break;
			}

			return name;
		}
		#endregion

		#region [[ 장비 보유 리스트 관련 ]]
		/// <summary>
		/// Searches only the candidate list, so it returns the first item whose slot id matches, or
		/// null if that item is not a candidate.
		/// </summary>
		public cItemData FindItemEntityData(int storageId_)
		{
			return _listMaterialStorageData.Find((cItemData myItem) => { return myItem.StorageSlotId == storageId_; });
		}

		/// <summary>
		/// Applies the sub-category filter that belongs to the current category; an unknown
		/// category rejects every item.
		/// </summary>
		private bool CheckItemCategory(cItemData data_)
		{
			switch(_category)
			{
				case eItemCategory.Weapon: return data_.CheckSubCategory(_subCategoryWeapon);
				case eItemCategory.Armor: return data_.CheckSubCategory(_subCategoryArmor);
				case eItemCategory.Accessories: return data_.CheckSubCategory(_subCategoryAccessory);
				case eItemCategory.Material: return data_.CheckSubCategory(_subCategoryMaterial);
				default: return false;
			}
		}

		/// <summary>
		/// Sorts with the current order, filters by category and sub category, then passes only the
		/// count to the scroll. The bind callback then reads items from the filtered list.
		/// </summary>
		private void UpdateItemEntityView()
		{
			//정렬.
			_listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.SortItemStorageData(_sortOrderType, _listMaterialStorageData);

			//필터.
			_listMaterialStorageData_CurCategory = _listMaterialStorageData.FindAll((cItemData data_) => { return CheckItemCategory(data_); });

			//출력.
			_reuseScroll.Apply(_listMaterialStorageData_CurCategory.Count);
		}

		private void UpdateCategoryTab()
		{
			// The category enum value is used directly as the toggle index.
			_arrTglCategory[(int)_category].TurnOn();
		}

		private void UpdateSubCategoryTab()
		{
			switch(_category)
			{
				// Turns on the remembered sub-category of the newly shown category, so each
				// category keeps its own filter.
				case eItemCategory.Weapon: _arrTglSubCategory_Weapon[(int)_subCategoryWeapon].TurnOn(); break;
				case eItemCategory.Armor: _arrTglSubCategory_Armor[(int)_subCategoryArmor].TurnOn(); break;
				case eItemCategory.Accessories: _arrTglSubCategory_Accessory[(int)_subCategoryAccessory].TurnOn(); break;
				case eItemCategory.Material: _arrTglSubCategory_Material[(int)_subCategoryMaterial].TurnOn(); break;
			}

			// Hides all sort buttons, then shows only the one at the current order's index.
			for(int i = 0; i < _arrBtnSort.Length; ++i) { _arrBtnSort[i].gameObject.Hide(); }
			_arrBtnSort[(int)_sortOrderType].gameObject.Show();
		}
		#endregion

		#region [[ 버튼 이벤트 ]]
		#region - [[ 탭 이벤트 ]]
		public void OnValueChanged_TglCategory(int idx_)
		{
			eItemCategory category = (eItemCategory)idx_;
			// Returns early on an unchanged value, which skips a needless re-sort and redraw.
			if(_category == category) { return; }
			_category = category;

			//리스트 필터링 및 리스트 출력.
			UpdateItemEntityView();
			// A category change also updates the sub tabs, because a different sub-category toggle
			// group applies.
			UpdateSubCategoryTab();
		}
		public void OnValueChanged_TglSubCategory_Weapon(int idx_)
		{
			eItemSubCategory_Weapon subCategory = (eItemSubCategory_Weapon)idx_;
			if(_subCategoryWeapon == subCategory) { return; }
			_subCategoryWeapon = subCategory;

			//리스트 필터링 및 리스트 출력.
			UpdateItemEntityView();
		}
		public void OnValueChanged_TglSubCategory_Armor(int idx_)
		{
			eItemSubCategory_Armor subCategory = (eItemSubCategory_Armor)idx_;
			if(_subCategoryArmor == subCategory) { return; }
			_subCategoryArmor = subCategory;

			//리스트 필터링 및 리스트 출력.
			UpdateItemEntityView();
		}
		public void OnValueChanged_TglSubCategory_Accessory(int idx_)
		{
			eItemSubCategory_Accessory subCategory = (eItemSubCategory_Accessory)idx_;
			if(_subCategoryAccessory == subCategory) { return; }
			_subCategoryAccessory = subCategory;

			//리스트 필터링 및 리스트 출력.
			UpdateItemEntityView();
		}
		public void OnValueChanged_TglSubCategory_Material(int idx_)
		{
			eItemSubCategory_Material subCategory = (eItemSubCategory_Material)idx_;
			if(_subCategoryMaterial == subCategory) { return; }
			_subCategoryMaterial = subCategory;

			//리스트 필터링 및 리스트 출력.
			UpdateItemEntityView();
		}
		#endregion

		#region - [[ 정렬 버튼 이벤트 ]]
		public void OnClick_BtnSortOrderType(eSortOrderType sortOrderType_)
		{
			//저장되있는 Enum으로 한번 불러주자..
			_arrBtnSort[(int)sortOrderType_].GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);

			if(_sortOrderType == sortOrderType_) { return; }
			_sortOrderType = sortOrderType_;

			//리스트 정렬 및 리스트 출력.
			_listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.SortItemStorageData(sortOrderType_, _listMaterialStorageData);
			UpdateItemEntityView();
		}
		#endregion
		#endregion

		#region [[ 강화 관련 ]]
		#region - [[ 초기화 ]]
		private void InitReinforce(cItemData itemData_)
		{
			_tmReinforceRoot.gameObject.Show();

			_reinforceTargetView.Setup(itemData_);
			// The target view is display only and cannot be clicked.
			_reinforceTargetView.DisableButton();

			for(int i = 0; i < _reinforceMaterialsView.Length; ++i)
			{
				_reinforceMaterialsView[i].Hide();
			}

			// Run with isCheck_ false so the gauge and level are always redrawn for the current
			// selection.
			UpdateReinforceExp(false);
			_txtReinforceGold.text = "0";
			_txtSelectMaterial.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20132);
			// Re-opens material selection for the new target.
			_isPossibleAddMaterialItem_Reinforce = true;
		}

		private void InitMaterialList_Reinforce()
		{
            
            // Rebuilds the candidate list from all storage items; equipped, locked and the target
            // itself are excluded.
            _listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.ListItemStorageData.FindAll
			(
				(cItemData data_) =>
				{
					//장착중이거나.
					if(data_.IsSlotState_Equip || data_.IsLock) { return false; }
					//강화하려는 본인이면
					if(_targetItemData.StorageSlotId == data_.StorageSlotId && _targetItemData.ItemIndex == data_.ItemIndex ) { return false; }

					//재료로 사용할 수 있는 함급의 아이템만 추린다.
					ItemInfoData itemInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemInfoData(data_.ItemIndex);
					eItemMaterialType material	= itemInfoData.Material_Type;
					eItemType itemType		= itemInfoData.eItem_Type;

					// 둘다 검사야,,,, ㅡㅡ
					if ((material == eItemMaterialType.Max && _targetItemData.ItemType == data_.ItemType)
						|| (material == eItemMaterialType.Reinforce && itemType == eItemType.Material)) return true;

                    return false;
				}
			);
		}
		#endregion

		#region - [[ 강화 '재료 보유 목록' 갱신 ]]
		private void UpdateReinforceMaterialItemSlot()
		{
			// Fills slots in selection order. Removing a middle pick shifts later picks one slot
			// left, because the id list is compacted.
			for(int i = 0; i < _listMaterialStorageIdx_Reinforce.Count; ++i)
			{
				int		storageId = _listMaterialStorageIdx_Reinforce[i];
				cItemData	itemData   = FindItemEntityData(storageId);

				_reinforceMaterialsView[i].ItemData.Assign(itemData);
				_reinforceMaterialsView[i].Apply();
				_reinforceMaterialsView[i].Show();
			}

			// Hides the slots beyond the current selection count.
			for(int o = _listMaterialStorageIdx_Reinforce.Count; o < _reinforceMaterialsView.Length; ++o)
			{
				_reinforceMaterialsView[o].Hide();
			}
		}
		#endregion

		#region - [[ 강화 재료 선택 + 게이지, 예상 레벨, 가격 ]]
		/// <summary>
		/// 재료에 따른 게이지, 레벨, 가격을 다시 계산하고 출력하는 함수 
		/// </summary>
		private bool UpdateReinforceExp(bool isCheck_)
		{
			// isCheck_ is true only when adding. It is called after the new id is appended but
			// tests the flag from the previous computation, so the material that first reaches
			// level 5 is accepted and later ones are refused with the UI left as it was.
			if(_isPossibleAddMaterialItem_Reinforce == false && isCheck_)
			{
				return false;
			}

			ItemContentsInfoData itemContentsInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemContentsInfoData(_reinforceTargetView.ItemData.Grade);
			int summationReinforceExp = 0;

			for(int i = 0; i < _listMaterialStorageIdx_Reinforce.Count; ++i)
			{
				cItemData itemData = FindItemEntityData(_listMaterialStorageIdx_Reinforce[i]);

				ItemReinforce_EXPData expData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemReinforce_EXPData(itemData.Grade);
				// Each material's exp is the table value for the target's grade, scaled by the
				// material's ratio percent and truncated per material. For example, a value of 200
				// at a 50 ratio gives 100.
				summationReinforceExp += (int)((float)expData.TargetItem_Grade[_targetItemData.Grade - 1] * (itemData.ItemInfoData.Reinforce_Exp_Ratio / 100.0f));
			}

			// 이전경험치 + 재료경험치 (완료된 레벨의 경험치도 포함)
			float curReinforceExp = (float)summationReinforceExp + _reinforceTargetView.ItemData.ReinforcementExp + ((float)itemContentsInfo.Target_Need_Exp * _reinforceTargetView.ItemData.ReinforcementLevel);
			// For that example, 280 / 100 = 2.8, so the text shows "+2" and 80%, and the slider is
			// set to 0.8.
			float expectedReinforceLevel = curReinforceExp / (float)itemContentsInfo.Target_Need_Exp;
			int intExpectedReinforceLevel = (int)expectedReinforceLevel;
			expectedReinforceLevel -= (int)expectedReinforceLevel;
			
			// At level 5 or above the level is clamped to 5, the gauge is shown full, and further
			// additions are blocked.
			if(intExpectedReinforceLevel >= 5)
			{
				intExpectedReinforceLevel = 5;
				_isPossibleAddMaterialItem_Reinforce = false;

				expectedReinforceLevel = 1.0f;
			}
			else
			{
				_isPossibleAddMaterialItem_Reinforce = true;
			}

			_txtReinforceExpectedLevel.text = "+" + intExpectedReinforceLevel.ToString("N0");
			_txtReinforceExp.text			 = (expectedReinforceLevel * 100.0f).ToString("N0") + "%";
			_sldReinforceExp.value			 = expectedReinforceLevel;

			return true;
		}

		/// <summary>
		/// 가격 갱신
		/// </summary>
		private void UpdateReinforcePrice()
		{
			int priceValue = MonoSingleton<DataManager, DontDestroyable>.inst.GetReinforcePrice(_reinforceTargetView.ItemData);
			
			int targetPrice = 0;
			// The cost is the per-material price times the number of picks; for example, three
			// picks at 500 each cost 1500.
			for(int i = 0; i < _listMaterialStorageIdx_Reinforce.Count; ++i)
			{
				targetPrice += priceValue;
			}

			_txtReinforceGold.text = targetPrice.ToStringMoney();
			_reinforceNeedGold = targetPrice;
		}
		#endregion

		#region - [[ 버튼 이벤트 ]]
		#region -- [[ 강화 ]]
		/// <summary>
		/// 보유 아이템 버튼.
		/// </summary>
		public void OnClick_BtnItemEntity_Reinforce(UIEntry_ItemEntity itemEntry_)
		{
			// Selecting an item toggles it: a selected item is removed, and an unselected one is
			// added if there is room.
			lock (_lock) { 

				if(itemEntry_.ItemData == null) { return; }

				if(_listMaterialStorageIdx_Reinforce.IndexOf(itemEntry_.ItemData.StorageSlotId) != -1)
				{
					_listMaterialStorageIdx_Reinforce.Remove(itemEntry_.ItemData.StorageSlotId);
					itemEntry_.ItemData.IsHighlight = false;
					itemEntry_.SetHighlight(false);

					// Removal passes isCheck_ false, so the recalculation always runs and can
					// reopen material selection.
					UpdateReinforceExp(false);
				}
				else //재료로 사용하는 장비가 아닌 경우
				{
					//초과가 되면 리턴
					if(_listMaterialStorageIdx_Reinforce.Count >= 6) { return; }

					_listMaterialStorageIdx_Reinforce.Add(itemEntry_.ItemData.StorageSlotId);

					//ExpectedReinforceLevel 에 보낼 값이 없으면 리턴 false, 하이라이트는 켜지 않고 끄게끔 설정을해놓음
					if(UpdateReinforceExp(true) == false)
					{
						// The rejected pick is undone and a popup is shown; the return skips the
						// price and slot updates, which therefore stay unchanged.
						_listMaterialStorageIdx_Reinforce.Remove(itemEntry_.ItemData.StorageSlotId);
						string strTitle = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20133);
						string strBody = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20134);
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(strBody, strTitle);
						return;
					}

					// Sets both the data flag and the visible entry. The flag is what
					// OnClick_BtnMaterialItemSlot_Reinforce matches on and what Hide clears.
					itemEntry_.ItemData.IsHighlight = true;
					itemEntry_.SetHighlight(true);
				}
				UpdateReinforcePrice();
				UpdateReinforceMaterialItemSlot();
			}
		}

		/// <summary>
		/// 선택된 재료 아이템들이 출력되는 버튼.
		/// </summary>
		public void OnClick_BtnMaterialItemSlot_Reinforce(UIEntry_ItemSlot mtrlItemSlot_)
		{
			if(mtrlItemSlot_.ItemData == null) { return; }

			cItemData targetData = _listMaterialStorageData.Find
			(
				(cItemData myItem) =>
				{
					// Only a candidate that is still highlighted is treated as selected; otherwise
					// the click does nothing.
					return myItem.StorageSlotId == mtrlItemSlot_.ItemData.StorageSlotId && myItem.IsHighlight;
				}
			);

			if(targetData == null) { return; }

			_listMaterialStorageIdx_Reinforce.Remove(mtrlItemSlot_.ItemData.StorageSlotId);
			targetData.IsHighlight = false;

			// Clears the highlight on every scroll entry in ListEntryRectTM that shows the removed
			// item.
			for(int i = 0; i < _reuseScroll.ListEntryRectTM.Count; ++i)
			{
				UIEntry_ItemEntity itemEntry = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_ItemEntity>();
				if(itemEntry.ItemData.StorageSlotId == mtrlItemSlot_.ItemData.StorageSlotId)
				{
					itemEntry.SetHighlight(false);
				}
			}

			UpdateReinforceExp(false);
			UpdateReinforcePrice();
			UpdateReinforceMaterialItemSlot();
		}

		private void OnClick_BtnStartReinforce()
		{
			// Ignored while another packet is being sent or when no material is selected.
			if(MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket || _listMaterialStorageIdx_Reinforce.IsNullOrEmpty())
			{
                return;
			}
			if(MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Gold, _reinforceNeedGold))
			{
				// Passes the selection list itself along with the target to the confirm popup.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ItemReinforce, eItemConfirmPopup.Reinforce, _targetItemData, _listMaterialStorageIdx_Reinforce);
			}
		}
		
		/// <summary>
		/// 강화 도움말
		/// </summary>
		private void OnClick_BtnHelpMain()
		{
			if(_curItemTaskState == eItemTaskState.Reinforce)
			{
				// Opens the help panel only in reinforce mode; Hide keeps the selection when the
				// current panel is HelpMain.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 3100, true);
			}
		}

		public void SendPkt_ItemReinforce(UIEntry_ItemSlot[] arrItemSlot_)
		{
			PKTItemReinforce pktItemReinforce = new PKTItemReinforce();
			pktItemReinforce.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktItemReinforce.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pktItemReinforce.SourceItemStorageSlotId = _targetItemData.StorageSlotId;

			List<int> listMaterialSlotId = new List<int>();

			for(int i = 0; i < arrItemSlot_.Length; ++i)
			{
				// Takes only slots that are shown and that hold a valid storage id (not -1), in
				// slot order.
				if(arrItemSlot_[i].ItemData != null && arrItemSlot_[i].ItemData.StorageSlotId != -1 && arrItemSlot_[i].IsShow)
				{
					listMaterialSlotId.Add(arrItemSlot_[i].ItemData.StorageSlotId);
				}
			}

			pktItemReinforce.MaterialItemStorageSlotIdList = listMaterialSlotId;
			// The server's reply arrives in RecvPkt_ItemReinforce.
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktItemReinforce, RecvPkt_ItemReinforce);
		}

		private void RecvPkt_ItemReinforce(Packet.Base.IPacket pkt_)
		{
			//다른 성공 창을 띄울 수 있으니 창 이동 여부로 처리-
			PKTItemReinforceResult resultPKT = (PKTItemReinforceResult)pkt_;
			PKTItemReinforceResult.eResultCode eResult = resultPKT.ResultCode;
			switch(eResult)
			{
			// On success the reinforce popup handles the result, mission data is updated from the
			// packet, and the reinforce achievement is reported.
			case PKTItemReinforceResult.eResultCode.SUCCEED:
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupItemReinforce.ProcessItemReinforce(resultPKT);

				// 리스트 갱신
				MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(resultPKT.MissionDataList);

				// 아이템 강화 업적
				MonoSingleton<NativeManager, DontDestroyable>.inst.SuccessAchievement(NativeManager.AchievementID.Item_Reinforce);
			}
			break;

			default:
			{
				// Any other result code shows a popup that closes the current popup when
				// dismissed.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(resultPKT, resultPKT.ResultCode, null, null,
					() => { MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup(); }
				);
			}
			break;
			}
		}
		#endregion
		#endregion
		#endregion
	}
}
