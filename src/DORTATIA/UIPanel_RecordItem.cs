/*
 * Drives the item collection screen: a row of category toggles, one sub-category toggle group per
 * category, a recycled scroll list of item slots, achievement counters and "new" badges. Awake
 * finds and wires every toggle and badge by child path and sets the starting selection. Load
 * builds the scroll once the slot prefab has loaded, and Show rebuilds the list only when the
 * panel is marked dirty. Item data lives in DataManager.DictRecordItemData, keyed by category and
 * then by sub-category, and the scroll callback and the counters both read the entry for the
 * current pair. Each category remembers its own sub-category, and hiding the panel clears every
 * new flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPanel_RecordItem : UIPanel
	{
		#region Variables (SerializeField)

		/// <summary>
		/// Category toggles indexed by eRecordItemCategory value. UpdateCategoryTab indexes this
		/// array with (int)_curCategory, and SetNewMark pairs its badges 0 to 5 with these toggles.
		/// </summary>
		[SerializeField] private Toggle[] _arrTglCategory;

		/// <summary>
		/// One toggle array per category. The Special1 array is indexed by the raw enum value. Each
		/// of the others is indexed by the enum value minus the first value of its group.
		/// </summary>
		[SerializeField] private Toggle[] _arrTglSubCategory_Special1;
		[SerializeField] private Toggle[] _arrTglSubCategory_Special2;
		[SerializeField] private Toggle[] _arrTglSubCategory_Weapon;
		[SerializeField] private Toggle[] _arrTglSubCategory_Armor;
		[SerializeField] private Toggle[] _arrTglSubCategory_Accessory;
		[SerializeField] private Toggle[] _arrTglSubCategory_Material;

		/// <summary>
		/// These badge arrays are rebuilt in Awake as parallel arrays to the toggle arrays, so any
		/// Inspector values are replaced. Entry i is the child named Image_New under toggle i.
		/// </summary>
		[SerializeField] private Transform[] _arrTmCategoryBadge;
		[SerializeField] private Transform[] _arrTmSubCategory_Special1Badge;
		[SerializeField] private Transform[] _arrTmSubCategory_Special2Badge;
		[SerializeField] private Transform[] _arrTmSubCategory_WeaponBadge;
		[SerializeField] private Transform[] _arrTmSubCategory_ArmorBadge;
		[SerializeField] private Transform[] _arrTmSubCategory_AccessoryBadge;
		[SerializeField] private Transform[] _arrTmSubCategory_MaterialBadge;

		[SerializeField] private Transform _tmGroupRewardBadge;
		[SerializeField] private Transform _tmSkillBookBadge;

		[SerializeField] private ReuseScroll _reuseScroll;

		[SerializeField] private Text _txtAchieve;
		[SerializeField] private Text _txtAchieveAll;

		#endregion Variables (SerializeField)

		#region Variables

		// 카테고리
		[SerializeField] private eRecordItemCategory _curCategory;

		// 서브카테고리
		[SerializeField] private eRecordItemSubCategory _curSubCategory_Special1;
		[SerializeField] private eRecordItemSubCategory _curSubCategory_Special2;
		[SerializeField] private eRecordItemSubCategory _curSubCategory_Weapon;
		[SerializeField] private eRecordItemSubCategory _curSubCategory_Armor;
		[SerializeField] private eRecordItemSubCategory _curSubCategory_Accessory;
		[SerializeField] private eRecordItemSubCategory _curSubCategory_Material;
		/// <summary>
		/// Routes reads and writes to the field of the current category, so each category keeps its
		/// own selected tab. For example, with _curCategory = Weapon, the getter returns
		/// _curSubCategory_Weapon and the setter writes only that field.
		/// </summary>
		public eRecordItemSubCategory CurSubCategory
		{
			get
			{
				switch (_curCategory)
				{
					case eRecordItemCategory.Special1: return _curSubCategory_Special1;
					case eRecordItemCategory.Special2: return _curSubCategory_Special2;
					case eRecordItemCategory.Weapon: return _curSubCategory_Weapon;
					case eRecordItemCategory.Armor: return _curSubCategory_Armor;
					case eRecordItemCategory.Accessories: return _curSubCategory_Accessory;
					case eRecordItemCategory.Material: return _curSubCategory_Material;
				}
				// Max is returned when _curCategory matches none of the six cases.
				return eRecordItemSubCategory.Max;
			}

			// For a category outside the six cases, the setter stores nothing.
			set
			{
				switch (_curCategory)
				{
					case eRecordItemCategory.Special1: _curSubCategory_Special1 = value; break;
					case eRecordItemCategory.Special2: _curSubCategory_Special2 = value; break;
					case eRecordItemCategory.Weapon: _curSubCategory_Weapon = value; break;
					case eRecordItemCategory.Armor: _curSubCategory_Armor = value; break;
					case eRecordItemCategory.Accessories: _curSubCategory_Accessory = value; break;
					case eRecordItemCategory.Material: _curSubCategory_Material = value; break;
				}
			}
		}

		// 아이템들
		[SerializeField] private List<UIEntry_ItemSlot> _listItemView;

		// 선택한 아이템
		[SerializeField] private cItemData _targetItemData;
		[SerializeField] private UIEntry_ItemSlot _targetItemView;

		// 팝업 처리
		private bool _isRecordItemCreate = false;

		#endregion Variables

		#region Virtual

		/// <summary>
		/// Wires the toggles and badges, then sets the starting selection. The dirty flag set here
		/// makes the first Show fill the list.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			var goTglGroup = default(Transform);

			goTglGroup = Find("ToggleGroup_EquipClass");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglCategory, goTglGroup, OnValueChanged_TglCategory);

			// Transform.Find returns null for a toggle that has no Image_New child, and SetNewMark
			// dereferences these entries.
			_arrTmCategoryBadge = new Transform[_arrTglCategory.Length];
			for (int i = 0; i < _arrTglCategory.Length; i++)
			{
				_arrTmCategoryBadge[i] = _arrTglCategory[i].transform.Find("Image_New");
			}

			// This group stays shown after it is wired, while the other groups are hidden again.
			// Special1 is also the starting category set below.
			goTglGroup = Find("ToggleGroup_Special1");
			goTglGroup.gameObject.Show();
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Special1, goTglGroup);
			// The loop indexes toggles by the raw enum value, so it relies on Special1_All being
			// the first enum value, numbered zero. SetNewMark and UpdateCategoryTab index Special1
			// arrays the same way.
			for (int i = (int)eRecordItemSubCategory.Special1_All; i <= (int)eRecordItemSubCategory.Special1_Accessory; i++)
			{
				// A C# for loop shares one variable across its iterations, so the copy gives each
				// lambda its own index. Without the copy, every handler would see the value one
				// past the range. The handler ignores the bool, so it also runs when a toggle
				// turns off.
				var saveIdx = i;
				_arrTglSubCategory_Special1[(int)saveIdx].AddEvent((isResult_) => OnValueChanged_TglSubCategory(saveIdx));
			}
			_arrTmSubCategory_Special1Badge = new Transform[_arrTglSubCategory_Special1.Length];
			for (int i = 0; i < _arrTglSubCategory_Special1.Length; i++)
			{
				_arrTmSubCategory_Special1Badge[i] = _arrTglSubCategory_Special1[i].transform.Find("Image_New");
			}

			goTglGroup = Find("ToggleGroup_Special2");
			goTglGroup.gameObject.Show();
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Special2, goTglGroup);
			for (int i = (int)eRecordItemSubCategory.Special2_All; i <= (int)eRecordItemSubCategory.Special2_Accessory; i++)
			{
				var saveIdx = i;
				// The other groups subtract their first enum value, so toggle 0 in each group is
				// that group's first sub-category. For example, Weapon_PsychicBow maps to (Weapon_PsychicBow -
				// Weapon_ArcaneSword) in its group.
				_arrTglSubCategory_Special2[(int)saveIdx - (int)eRecordItemSubCategory.Special2_All].AddEvent((isResult_) => OnValueChanged_TglSubCategory(saveIdx));
			}
			// The group is shown only while its toggles are collected and wired.
			goTglGroup.gameObject.Hide();
			_arrTmSubCategory_Special2Badge = new Transform[_arrTglSubCategory_Special2.Length];
			for (int i = 0; i < _arrTglSubCategory_Special2.Length; i++)
			{
				_arrTmSubCategory_Special2Badge[i] = _arrTglSubCategory_Special2[i].transform.Find("Image_New");
			}

			goTglGroup = Find("ToggleGroup_Weapon");
			goTglGroup.gameObject.Show();
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Weapon, goTglGroup);
			for (int i = (int)eRecordItemSubCategory.Weapon_ArcaneSword; i <= (int)eRecordItemSubCategory.Weapon_EnergyGauntlet; i++)
			{
				var saveIdx = i;
				_arrTglSubCategory_Weapon[(int)saveIdx - (int)eRecordItemSubCategory.Weapon_ArcaneSword].AddEvent((isResult_) => OnValueChanged_TglSubCategory(saveIdx));
			}
			goTglGroup.gameObject.Hide();
			_arrTmSubCategory_WeaponBadge = new Transform[_arrTglSubCategory_Weapon.Length];
			for (int i = 0; i < _arrTglSubCategory_Weapon.Length; i++)
			{
				_arrTmSubCategory_WeaponBadge[i] = _arrTglSubCategory_Weapon[i].transform.Find("Image_New");
			}

			goTglGroup = Find("ToggleGroup_Armor");
			goTglGroup.gameObject.Show();
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Armor, goTglGroup);
			for (int i = (int)eRecordItemSubCategory.Armor_Helmet; i <= (int)eRecordItemSubCategory.Armor_Glove; i++)
			{
				var saveIdx = i;
				_arrTglSubCategory_Armor[(int)saveIdx - (int)eRecordItemSubCategory.Armor_Helmet].AddEvent((isResult_) => OnValueChanged_TglSubCategory(saveIdx));
			}
			goTglGroup.gameObject.Hide();
			_arrTmSubCategory_ArmorBadge = new Transform[_arrTglSubCategory_Armor.Length];
			for (int i = 0; i < _arrTglSubCategory_Armor.Length; i++)
			{
				_arrTmSubCategory_ArmorBadge[i] = _arrTglSubCategory_Armor[i].transform.Find("Image_New");
			}

			goTglGroup = Find("ToggleGroup_Accessory");
			goTglGroup.gameObject.Show();
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Accessory, goTglGroup);
			for (int i = (int)eRecordItemSubCategory.Accessories_Accessories1; i <= (int)eRecordItemSubCategory.Accessories_Accessories4; i++)
			{
				var saveIdx = i;
				_arrTglSubCategory_Accessory[(int)saveIdx - (int)eRecordItemSubCategory.Accessories_Accessories1].AddEvent((isResult_) => OnValueChanged_TglSubCategory(saveIdx));
			}
			goTglGroup.gameObject.Hide();
			_arrTmSubCategory_AccessoryBadge = new Transform[_arrTglSubCategory_Accessory.Length];
			for (int i = 0; i < _arrTglSubCategory_Accessory.Length; i++)
			{
				_arrTmSubCategory_AccessoryBadge[i] = _arrTglSubCategory_Accessory[i].transform.Find("Image_New");
			}

			goTglGroup = Find("ToggleGroup_Material");
			goTglGroup.gameObject.Show();
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Material, goTglGroup);
			for (int i = (int)eRecordItemSubCategory.Material_All; i <= (int)eRecordItemSubCategory.Material_Reinforce; i++)
			{
				var saveIdx = i;
				_arrTglSubCategory_Material[(int)saveIdx - (int)eRecordItemSubCategory.Material_All].AddEvent((isResult_) => OnValueChanged_TglSubCategory(saveIdx));
			}
			goTglGroup.gameObject.Hide();
			_arrTmSubCategory_MaterialBadge = new Transform[_arrTglSubCategory_Material.Length];
			for (int i = 0; i < _arrTglSubCategory_Material.Length; i++)
			{
				_arrTmSubCategory_MaterialBadge[i] = _arrTglSubCategory_Material[i].transform.Find("Image_New");
			}

			// These Find calls replace any references serialized in the Inspector.
			_reuseScroll = Find<ReuseScroll>("Panel_EquipList/Mask_EquipList");

			_txtAchieve = Find<Text>("Panel_Achievement/Text_AchievementValue");
			_txtAchieveAll = Find<Text>("Panel_Achievement/Text_MaxAchievementValue");

			Find<Button>("Button_SkillBook").AddEvent(OnClick_BtnRecordSkill);
			Find<Button>("Button_Reward").AddEvent(OnClick_BtnRecordReward);

			_tmSkillBookBadge = Find("Button_SkillBook/Image_New");
			_tmGroupRewardBadge = Find("Button_Reward/Image_New");

			Find<Button>("Button_Help").AddEvent(OnClick_BtnHelpMain);

			// Starting selection for each group. Each value must match the values that
			// UpdateCategoryTab turns into array indices, or that lookup lands on the wrong
			// toggle.
			_curCategory = eRecordItemCategory.Special1;
			_curSubCategory_Special1 = eRecordItemSubCategory.Special1_All;  // 탭 안 보임
			_curSubCategory_Special2 = eRecordItemSubCategory.Special2_All;  // 탭 안 보임
			_curSubCategory_Weapon = eRecordItemSubCategory.Weapon_ArcaneSword;
			_curSubCategory_Armor = eRecordItemSubCategory.Armor_Helmet;
			_curSubCategory_Accessory = eRecordItemSubCategory.Accessories_Accessories1;
			_curSubCategory_Material = eRecordItemSubCategory.Material_All;  // 탭 안 보임

			// 인벤토리 상세
			_targetItemData = null;
			_targetItemView = null;


			// 데이터들
			_listItemView = new List<UIEntry_ItemSlot>();

			// Show rebuilds the scroll only while the panel is dirty, so this flag makes the first
			// Show fill the list.
			SetDirty();

			// 데이터 초기화
			InitData();
		}

		/// <summary>
		/// The scroll starts with zero entries. Rows appear only when UpdateItemView later calls
		/// Apply with the count for the current category pair.
		/// </summary>
		public override IEnumerator Load(params object[] args_)
		{
			var prfb = default(UIEntry_ItemSlot);
			// Setup below uses prfb, so this line must finish before Setup runs.
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_ItemSlot>((asset_) => prfb = asset_));

			// 인벤토리 슬롯 스크롤로 생성
			_reuseScroll.Setup(prfb.gameObject, 0, null,
				(RectTransform rtmEntry_, int entryIndex_) =>
				{
					// Each entry re-reads the data for the current category pair when it is set
					// up, so a change of tab followed by Apply reuses the same callback.
					var view = rtmEntry_.GetComponent<UIEntry_ItemSlot>();
					var data = MonoSingleton<DataManager, DontDestroyable>.inst.DictRecordItemData[_curCategory][CurSubCategory];
					view.Setup(data.ListData[entryIndex_] as cItemData);
					// ListOpened is read at the same index as ListData, so the two lists must stay
					// the same length. Entries not yet opened are drawn shadowed.
					view.SetShadow(!data.ListOpened[entryIndex_]);

					view.SetButtonEvent(
						action_: () => view.BtnItem.GetComponent<PlaySound>().SimpleSound.PlaySound());

					view.BtnItem.AddEvent(() => OnClick_BtnItemSlot(view));

					// 카테고리에 맞는 아이템인지 체크
					return CheckCategory(view);
				});

			// 뷰 Hide에서 캔버스 꺼졌으나 스크롤 뷰가 생성되지 않아서 처리 안돼 있음
			_reuseScroll.Content.gameObject.AttachCanvas(isEnable: false);
		}

		/// <summary>
		/// Order matters here: the list and counters are refreshed first, then the tabs and badges
		/// are synced, and only then is the content canvas shown.
		/// </summary>
		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();

			InitView();

			// The dirty branch reloads the scroll count. The else branch refreshes only the
			// counters, whose values can change between visits.
			if (IsDirty)
			{
				UpdateItemView();
				UpdateItemAchieveView();
				IsDirty = false;
			}
			else
			{
				UpdateItemAchieveView();
			}

			UpdateCategoryTab();
			SetNewMark();

			_reuseScroll.Content.gameObject.ShowCanvas();

			// HideNewMark does nothing until this flag has been set by at least one Show.
			_isRecordItemCreate = true;
		}
		/// <summary>
		/// HideNewMark runs first, so the skill panel's badges are refreshed after this panel's
		/// flags are cleared.
		/// </summary>
		public override void Hide()
		{
			HideNewMark();

			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.RecordSkill))
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelRecordSkill.UpdateNewMark();
			}


			_reuseScroll.Content.gameObject.HideCanvas();

			base.Hide();
		}

		/// <summary>
		/// The skill book badge is hidden first and shown if any checked sub-category has a new
		/// mark. The loop stops at the first hit.
		/// </summary>
		public void UpdateNewMark()
		{
			_tmSkillBookBadge.gameObject.Hide();
			// The bound checks the first 30 values of eRecordSkillSubCategory.
			for (int i = 0; i < 30; ++i)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordSkill((eRecordSkillSubCategory)i))
				{
					_tmSkillBookBadge.gameObject.Show();
					break;
				}
			}

			if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordReward())
			{
				_tmGroupRewardBadge.Show();
			}
			else
			{
				_tmGroupRewardBadge.Hide();
			}
		}

		#endregion Virtual

		#region Functions

		private void InitView()
		{

		}
		private void InitData()
		{

		}

		// 아이템 도감 데이터 가공
		private void UpdateItemData()
		{
			// Builds one cRecordData for each row of the record table and stores it in the shared
			// dictionary.
			var dataAll = MonoSingleton<TableManager, DontDestroyable>.inst.RECORD_INFO_ITEM.GetDataAll();
			var allList = dataAll.Values.ToList();
			var dictRecordData = MonoSingleton<DataManager, DontDestroyable>.inst.DictRecordItemData;
			// OrderBy is a stable sort, so rows with an equal SubCategoryIndex keep their table
			// order.
			var sortedList = allList.OrderBy((item) => item.SubCategoryIndex);
			allList = sortedList.ToList();
			for (int i = 0; i < allList.Count; i++)
			{
				var recordData = allList[i];
				var itemInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemInfoData(recordData.ItemIndex);

				var item = new cRecordData();
				item.Setup(itemInfo);
				// This line assigns rather than appends, so when two rows share a category and
				// sub-category, the later row in sorted order is the one kept.
				dictRecordData[recordData.Category][recordData.SubCategory] = item;
			}


			// The total equals the number of record table rows.
			MonoSingleton<DataManager, DontDestroyable>.inst.RecordItem_TotalAchieveCount = allList.Count;
		}
		private void UpdateItemView()
		{
			// Sizes the scroll to the item count of the current category pair.
			_reuseScroll.Apply(MonoSingleton<DataManager, DontDestroyable>.inst.DictRecordItemData[_curCategory][CurSubCategory].ListData.Count);
		}
		private void UpdateItemAchieveView()
		{
			var data = MonoSingleton<DataManager, DontDestroyable>.inst.DictRecordItemData[_curCategory][CurSubCategory];
			// With CurCount 3 and MaxCount 10, the label shows "3 / 10" for the current tab. The
			// second label shows the totals across all categories.
			_txtAchieve.text = data.CurCount + " / " + data.MaxCount;
			_txtAchieveAll.text = MonoSingleton<DataManager, DontDestroyable>.inst.RecordItem_CurAchieveCount + " / " + MonoSingleton<DataManager, DontDestroyable>.inst.RecordItem_TotalAchieveCount;
		}

		private void UpdateCategoryTab()
		{
			// Setting isOn raises a toggle's change event only when its value flips. The
			// sub-category handler then finds the value equal to the stored selection and returns,
			// so syncing tabs does not reload the list.
			_arrTglCategory[(int)_curCategory].isOn = true;
			switch (_curCategory)
			{
				case eRecordItemCategory.Special1:
				{
					// Special1 uses the raw enum value as its index. The other cases subtract the
					// first value of their group.
					_arrTglSubCategory_Special1[(int)_curSubCategory_Special1].isOn = true;
					break;
				}
				case eRecordItemCategory.Special2:
				{
					_arrTglSubCategory_Special2[(int)_curSubCategory_Special2 - (int)eRecordItemSubCategory.Special2_All].isOn = true;
					break;
				}
				case eRecordItemCategory.Weapon:
				{
					_arrTglSubCategory_Weapon[(int)_curSubCategory_Weapon - (int)eRecordItemSubCategory.Weapon_ArcaneSword].isOn = true;
					break;
				}
				case eRecordItemCategory.Armor:
				{
					_arrTglSubCategory_Armor[(int)_curSubCategory_Armor - (int)eRecordItemSubCategory.Armor_Helmet].isOn = true;
					break;
				}
				case eRecordItemCategory.Accessories:
				{
					_arrTglSubCategory_Accessory[(int)_curSubCategory_Accessory - (int)eRecordItemSubCategory.Accessories_Accessories1].isOn = true;
					break;
				}
				case eRecordItemCategory.Material:
				{
					_arrTglSubCategory_Material[(int)_curSubCategory_Material - (int)eRecordItemSubCategory.Material_All].isOn = true;
					break;
				}
			}
		}

		private bool CheckCategory(UIEntry_ItemSlot view_)
		{
			// A null row means the item is in the item table but has no record entry, and it is
			// rejected below.
			var data = MonoSingleton<TableManager, DontDestroyable>.inst.RECORD_INFO_ITEM.GetDataByItemIndex(view_.ItemData.ItemIndex);
			// Item.tsv에는 있지만 RecordItemInfo.csv에는 없는 상태
			if (data != null)
			{
				// 카테고리
				if (data.Category != _curCategory)
				{
					return false;
				}

				// 서브 카테고리
				switch (_curCategory)
				{
					// Special1, Special2 and Material have an All value that accepts any
					// sub-category in the category. Weapon, Armor and Accessories need an exact
					// match. For example, with Material_All selected, an item with
					// Material_Reinforce passes, but a Weapon_EnergyGauntlet item fails while
					// Weapon_ArcaneSword is selected.
					case eRecordItemCategory.Special1: return _curSubCategory_Special1 == eRecordItemSubCategory.Special1_All || data.SubCategory == _curSubCategory_Special1;
					case eRecordItemCategory.Special2: return _curSubCategory_Special2 == eRecordItemSubCategory.Special2_All || data.SubCategory == _curSubCategory_Special2;
					case eRecordItemCategory.Weapon: return data.SubCategory == _curSubCategory_Weapon;
					case eRecordItemCategory.Armor: return data.SubCategory == _curSubCategory_Armor;
					case eRecordItemCategory.Accessories: return data.SubCategory == _curSubCategory_Accessory;
					case eRecordItemCategory.Material: return _curSubCategory_Material == eRecordItemSubCategory.Material_All || data.SubCategory == _curSubCategory_Material;
				}
			}

			return false;
		}

		private void SetNewMark()
		{
			var newExist = false;
			// Each group shows or hides one badge per sub-category. The group's category badge is
			// shown when any of them is new.
			for (int i = (int)eRecordItemSubCategory.Special1_All; i <= (int)eRecordItemSubCategory.Special1_Accessory; i++)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordItem((eRecordItemSubCategory)i))
				{
					newExist = true;
					_arrTmSubCategory_Special1Badge[i].gameObject.Show();
				}
				else
				{
					_arrTmSubCategory_Special1Badge[i].gameObject.Hide();
				}
			}
			// Category badges 0 to 5 are taken in the order Special1, Special2, Weapon, Armor,
			// Accessories, Material. This order matches the toggles only if the category enum uses
			// the same values, as UpdateCategoryTab assumes.
			if (newExist) _arrTmCategoryBadge[0].gameObject.Show();
			else _arrTmCategoryBadge[0].gameObject.Hide();

			newExist = false;
			for (int i = (int)eRecordItemSubCategory.Special2_All; i <= (int)eRecordItemSubCategory.Special2_Accessory; i++)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordItem((eRecordItemSubCategory)i))
				{
					newExist = true;
					_arrTmSubCategory_Special2Badge[i - (int)eRecordItemSubCategory.Special2_All].gameObject.Show();
				}
				else
				{
					_arrTmSubCategory_Special2Badge[i - (int)eRecordItemSubCategory.Special2_All].gameObject.Hide();
				}
			}
			if (newExist) _arrTmCategoryBadge[1].gameObject.Show();
			else _arrTmCategoryBadge[1].gameObject.Hide();

			newExist = false;
			for (int i = (int)eRecordItemSubCategory.Weapon_ArcaneSword; i <= (int)eRecordItemSubCategory.Weapon_EnergyGauntlet; i++)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordItem((eRecordItemSubCategory)i))
				{
					newExist = true;
					_arrTmSubCategory_WeaponBadge[i - (int)eRecordItemSubCategory.Weapon_ArcaneSword].gameObject.Show();
				}
				else
				{
					_arrTmSubCategory_WeaponBadge[i - (int)eRecordItemSubCategory.Weapon_ArcaneSword].gameObject.Hide();
				}
			}
			if (newExist) _arrTmCategoryBadge[2].gameObject.Show();
			else _arrTmCategoryBadge[2].gameObject.Hide();

			newExist = false;
			for (int i = (int)eRecordItemSubCategory.Armor_Helmet; i <= (int)eRecordItemSubCategory.Armor_Glove; i++)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordItem((eRecordItemSubCategory)i))
				{
					newExist = true;
					_arrTmSubCategory_ArmorBadge[i - (int)eRecordItemSubCategory.Armor_Helmet].gameObject.Show();
				}
				else
				{
					_arrTmSubCategory_ArmorBadge[i - (int)eRecordItemSubCategory.Armor_Helmet].gameObject.Hide();
				}
			}
			if (newExist) _arrTmCategoryBadge[3].gameObject.Show();
			else _arrTmCategoryBadge[3].gameObject.Hide();

			newExist = false;
			for (int i = (int)eRecordItemSubCategory.Accessories_Accessories1; i <= (int)eRecordItemSubCategory.Accessories_Accessories4; i++)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordItem((eRecordItemSubCategory)i))
				{
					newExist = true;
					_arrTmSubCategory_AccessoryBadge[i - (int)eRecordItemSubCategory.Accessories_Accessories1].gameObject.Show();
				}
				else
				{
					_arrTmSubCategory_AccessoryBadge[i - (int)eRecordItemSubCategory.Accessories_Accessories1].gameObject.Hide();
				}
			}
			if (newExist) _arrTmCategoryBadge[4].gameObject.Show();
			else _arrTmCategoryBadge[4].gameObject.Hide();

			newExist = false;
			for (int i = (int)eRecordItemSubCategory.Material_All; i <= (int)eRecordItemSubCategory.Material_Reinforce; i++)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_RecordItem((eRecordItemSubCategory)i))
				{
					newExist = true;
					_arrTmSubCategory_MaterialBadge[i - (int)eRecordItemSubCategory.Material_All].gameObject.Show();
				}
				else
				{
					_arrTmSubCategory_MaterialBadge[i - (int)eRecordItemSubCategory.Material_All].gameObject.Hide();
				}
			}
			if (newExist) _arrTmCategoryBadge[5].gameObject.Show();
			else _arrTmCategoryBadge[5].gameObject.Hide();

			// Also refreshes the skill book and reward button badges.
			UpdateNewMark();
		}
		private void HideNewMark()
		{
			// 팝업이 생성되지 않았으면 그냥 리턴
			if (!_isRecordItemCreate) return;

			// Clears the new flag of every sub-category value below Max.
			for (int i = 0; i < (int)eRecordItemSubCategory.Max; i++)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_RecordItem((eRecordItemSubCategory)i, false);
			}

			var dicItemListByCategory = MonoSingleton<DataManager, DontDestroyable>.inst.DictRecordItemData;
			foreach (var dicItemListBySubCategory in dicItemListByCategory)
			{
				foreach (var itemList in dicItemListBySubCategory.Value)
				{
					// Lists that are null are skipped, and entries that are not cItemData are
					// skipped by the as cast.
					if (itemList.Value.ListData == null) continue;

					for (int i = 0; i < itemList.Value.ListData.Count; i++)
					{
						var item = itemList.Value.ListData[i] as cItemData;

						if (item != null)
						{
							// An item that was still new marks the panel dirty, so the next Show
							// rebuilds the list without its new state.
							if (item.IsNew) SetDirty();

							item.IsNew = false;
						}
					}
				}
			}
		}
		#endregion Functions

		#region EventHandler
		/// <summary>
		/// Selecting the current category again does nothing. A change keeps each category's stored
		/// sub-category, so the list shows the pair that CurSubCategory returns for the new
		/// category.
		/// </summary>
		private void OnValueChanged_TglCategory(int categoryIndex_)
		{
			var newValue = (eRecordItemCategory)categoryIndex_;
			if (newValue == _curCategory)
				return;

			_curCategory = newValue;

			InitView();
			UpdateItemView();
			UpdateItemAchieveView();
		}
		private void OnValueChanged_TglSubCategory(int subCategoryIndex_)
		{
			var newValue = (eRecordItemSubCategory)subCategoryIndex_;
			if (newValue == CurSubCategory) return;    // 현재 선택 중인 서브 카테고리와 같은 것을 선택했을 경우

			// The argument is the enum value captured in Awake, not the toggle's position. The
			// setter stores it in the field of the current category.
			CurSubCategory = newValue;

			InitView();
			UpdateItemView();
			UpdateItemAchieveView();
		}

		private void OnClick_BtnRecordSkill()
		{
			// This panel is popped before the skill record panel opens. The reward button below
			// leaves this panel open.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopPanel();
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.RecordSkill);
		}

		private void OnClick_BtnRecordReward()
		{
			// A reward panel that already exists is marked dirty and reset before it is opened
			// again, so it rebuilds its data.
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.RecordReward))
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelRecordReward.SetDirty();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelRecordReward.OnClick_BtnReset();   // 데이터 갈아엎어야 함
			}
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.RecordReward);
		}

		private void OnClick_BtnItemSlot(UIEntry_ItemSlot skillSlot_)
		{
			// Clicks are ignored while a packet is being sent and when the slot holds no item.
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
				return;

			if (skillSlot_.ItemData == null)
				return;

			// The clicked slot and its data are kept, and the data is passed to the item spec
			// popup.
			_targetItemData = skillSlot_.ItemData;
			_targetItemView = skillSlot_;

			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ItemSpec, _targetItemData);
		}

		private void OnClick_BtnHelpMain()
		{
			// 도움말 보여주기(HelpMain은 가장 마지막에 검사)
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 3100, true);
		}
		#endregion EventHandler
	}
}
