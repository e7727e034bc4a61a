/*
 * Holds a client-side model of one game item and a small mail-event record. An item is filled in
 * one of three ways: Setup copies a server item packet and looks up its table rows, Apply builds
 * an item from a table row alone, and Assign copies another instance. Init and UnequipSlot reset
 * it to an empty slot. Stats are derived on read from stored base values plus DataManager's
 * upgrade formula, and sub-option stats are found by type in a fixed array. Equip state lives in a
 * per-deck flag grid selected by DataManager's current deck, and static comparators order item
 * lists.
 */
namespace DORTATIA
{
	using System;
	using Packet;
	using Packet.DataType;
	using Packet.Data;
	using UnityEngine;
	using GameServerPacketData = Packet.Data;

	/// <summary>
	/// Serializable so that Unity serializes its [SerializeField] fields. The class keeps raw
	/// values and table references and computes most displayed values in its getters rather than
	/// caching them.
	/// </summary>
	[System.Serializable]
	public class cItemData : cBaseData
	{
		public int ItemIndex
		{
			get { return _itemIndex; }
			set { _itemIndex = value; }
		}
		public int Grade
		{
			get { return _grade; }
		}
		public int ReinforcementLevel
		{
			get { return _reinforcementLevel; }

			set { _reinforcementLevel = value; }
		}
		public int ReinforcementExp
		{
			get { return _reinforcementExp; }

			set { _reinforcementExp = value; }
		}
		public int Count
		{
			get { return _count; }
			set { _count = value; }
		}
		public int StorageSlotId
		{
			get { return _storageSlotId; }
			set { _storageSlotId = value; }
		}
		/// <summary>
		/// -1 is the no-slot marker that Init writes. Setup overwrites it with whatever slot id it
		/// is given, even when the packet is null.
		/// </summary>
		public bool IsEmptyStorage { get { return (_storageSlotId == -1); } }
		public int CalcHealth
		{
			// Total health is the stored base plus a bonus that DataManager computes from type,
			// reinforcement level and grade. Nothing is cached, so the result follows any change
			// to those fields.
			get { return _healthBase + DORTATIA.DataManager.inst.CalcItemStatUpgradeValue_Health(_itemType, _reinforcementLevel, _grade); }
		}
		public int CalcAttack
		{
			get { return _attackBase + DORTATIA.DataManager.inst.CalcItemStatUpgradeValue_Attack(_itemType, _reinforcementLevel, _grade); }
		}
		public int CalcDefence
		{
			get { return _defenceBase + DORTATIA.DataManager.inst.CalcItemStatUpgradeValue_Defence(_itemType, _reinforcementLevel, _grade); }
		}
		/// <summary>
		/// Each sub-option stat goes through FindSubOptionValue, which swaps some general types for
		/// weapon-specific ones on weapons. A type the item lacks reads as 0.
		/// </summary>
		public int Accuracy { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.Accuracy); } }
		public int Critical { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.Critical); } }
		public int CriticalDamage { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.CriticalDamage); } }
		public int EffectAccuracy { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.EffectAccuracy); } }
		public int Evasion { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.Evasion); } }
		public int Block { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.Block); } }
		public int EffectResist { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.EffectResist); } }
		public int JusticeResist { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.JusticeResist); } }
		public int ProprietiesResist { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.ProprietiesResist); } }
		public int BenevolenceResist { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.BenevolenceResist); } }
		public int WisdomResist { get { return FindSubOptionValue(Packet.DataType.eItemSubOptionType.WisdomResist); } }
		/// <summary>
		/// Returns the same number as Critical, including 0 when the item has no such option.
		/// </summary>
		public int Critical_UI
		{
			get
			{
				int criticalVal = Critical;
				return (criticalVal == 0) ? 0 : criticalVal;
			}
		}
		public int CriticalDamage_UI
		{
			get { return CriticalDamage; }
		}
		public int Block_UI
		{
			get
			{
				int BlockVal = Block;
				return (BlockVal == 0) ? 0 : BlockVal;
			}
		}
		public sItemSubOption[] SubOptionData
		{
			get { return _subOptionData; }
			set { _subOptionData = value; }
		}
		public sItemSetOption SetOptionData
		{
			get { return _setOptionData; }
			set { _setOptionData = value; }
		}
		public eItemType ItemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		public eItemSlotType ItemSlotType
		{
			// Slot type is not stored on the item: it reads and writes the table row held in
			// _itemInfoData. Setup, Apply or Assign must have set that row first.
			get { return _itemInfoData.eSlot_Position; }
			set { _itemInfoData.eSlot_Position = value; }
		}
		public bool[][] ArrSlotEquip
		{
			get { return _arrSlotEquip; }
		}
		/// <summary>
		/// True when this item is flagged for the deck that DataManager currently has selected. The
		/// deck type and index go straight into the grid, so they must fit the shape the
		/// constructor builds.
		/// </summary>
		public bool CurSlotEquip
		{
			get
			{
				var deckType = DataManager.inst.CurDeckType;
				var deckIndex = DataManager.inst.CurDeckIndex;

				return _arrSlotEquip[(int)deckType][deckIndex];
			}
		}
		public bool IsNew
		{
			get { return _isNew; }
			set { _isNew = value; }
		}
		public bool IsLock
		{
			get { return _isLock; }
			set { _isLock = value; }
		}
		public eItemSlotState SlotState
		{
			get { return _slotState; }
			set { _slotState = value; }
		}
		/// <summary>
		/// These checks read _slotState as last written by the constructor, UnequipSlot,
		/// UnequipEntity, AllUnequipEntity or the SlotState setter. The equip grid is not consulted
		/// on read.
		/// </summary>
		public bool IsSlotState_Lock { get { return (_slotState == eItemSlotState.Lock); } }
		public bool IsSlotState_Empty { get { return (_slotState == eItemSlotState.Empty); } }
		public bool IsSlotState_Equip { get { return (_slotState == eItemSlotState.Equip); } }
		public bool IsHighlight { get; set; }
		public ItemInfoData ItemInfoData { get { return _itemInfoData; } }
		public Txt_ItemInfoData ItemTxtInfoData { get { return _itemTxtInfoData; } }
		[Obsolete]
		public int CharacterIndex { get { return _characterIndex; } }
		// 강화 가능 여부
		public bool IsMaxReinforce { get { return (_reinforcementLevel >= _itemInfoData.Max_Reinforce); } }
		// 진화 가능 여부
		public bool IsMaxGrade { get { return (_grade >= 6); } }
		// 세트 옵션
		public bool IsSetItem { get { return (0 < _itemInfoData.Set_Index); } }
		// 아이템 타입별 판별
		public bool IsItemType_Weapon { get { return (_itemType == eItemType.Weapon); } }
		public bool IsItemType_Armor { get { return (_itemType == eItemType.Armor); } }
		public bool IsItemType_Accessories { get { return (_itemType == eItemType.Accessories); } }
		public bool IsItemType_Material { get { return (_itemType == eItemType.Material); } }
		// 아이템 재료 타입별 판별
		public bool IsMaterialType_Evolution { get { return (IsItemType_Material && _itemInfoData.Material_Type == eItemMaterialType.Evolution); } }
		public string ItemTypeName { get { return UIManager.inst.GetItemTypeName(_itemType, this.ItemSlotType); } }
		public string StatName { get { return UIManager.inst.GetItemStatName(_itemType); } }
		/// <summary>
		/// Picks the one headline stat for the item's type: attack for weapons, defence for armor
		/// and health for accessories. Materials, and the Max type that Init leaves, get 0.
		/// </summary>
		public int StatCalcValue
		{
			get
			{
				if(_itemType == eItemType.Weapon)
					return CalcAttack;
				if(_itemType == eItemType.Armor)
					return CalcDefence;
				if(_itemType == eItemType.Accessories)
					return CalcHealth;
				return 0;
			}
		}
		/// <summary>
		/// Min and max come from the item's table row, using the same type-to-stat pairing as
		/// StatCalcValue. Anything that is not equipment returns 0.
		/// </summary>
		public int StatMinValue
		{
			get
			{
				if(_itemType == eItemType.Weapon)
					return _itemInfoData.Min_WeaponAttackPoint;
				if(_itemType == eItemType.Armor)
					return _itemInfoData.Min_DefencePoint;
				if(_itemType == eItemType.Accessories)
					return _itemInfoData.Min_HealthPoint;
				return 0;
			}
		}
		public int StatMaxValue
		{
			get
			{
				if(_itemType == eItemType.Weapon)
					return _itemInfoData.Max_WeaponAttackPoint;
				if(_itemType == eItemType.Armor)
					return _itemInfoData.Max_DefencePoint;
				if(_itemType == eItemType.Accessories)
					return _itemInfoData.Max_HealthPoint;
				return 0;
			}
		}

		/// <summary>
		/// Comparison for sorting: a negative result puts a_ first. Items fall into tiers tested in
		/// order: new, then equipped, then non-material, then non-evolution material, then
		/// evolution material. If only one of the pair fits a tier, that one goes first; two items
		/// in the same tier go to that tier's tie-breaker. For example, a new grade 2 item sorts
		/// above an equipped grade 5 item, because the new check runs first.
		/// </summary>
		public static int SortDesc(cItemData a_, cItemData b_)
		{
			// Sort_New
			if(a_.IsNew && b_.IsNew)
				return SortDesc_New(a_, b_);
			// Only b_ is new here, so returning 1 places b_ ahead of a_. The same pattern repeats
			// for each tier below.
			if(b_.IsNew)
				return 1;
			if(a_.IsNew)
				return -1;

			// Sort_Equip
			if(a_.IsSlotState_Equip && b_.IsSlotState_Equip)
				return SortDesc_Equip(a_, b_);
			if(b_.IsSlotState_Equip)
				return 1;
			if(a_.IsSlotState_Equip)
				return -1;

			// Sort_Unequip
			if(!a_.IsItemType_Material && !b_.IsItemType_Material)
				return SortDesc_Unequip(a_, b_);
			// Reaching this point means neither item is new or equipped, so a non-material item
			// outranks a material.
			if(!b_.IsItemType_Material)
				return 1;
			if(!a_.IsItemType_Material)
				return -1;

			// Sort_Material
			if(!a_.IsMaterialType_Evolution && !b_.IsMaterialType_Evolution)
				return SortDesc_Material(a_, b_);
			// Both items are materials here, and non-evolution materials are placed before
			// evolution materials.
			if(!b_.IsMaterialType_Evolution)
				return 1;
			if(!a_.IsMaterialType_Evolution)
				return -1;

			// 진화 재료
			if(a_.IsMaterialType_Evolution && b_.IsMaterialType_Evolution)
				return SortDesc_EvolutionMaterial(a_, b_);

			return 0;
		}
		/// <summary>
		/// Swapping the arguments reverses every tier and every tie-breaker at once, so new items
		/// end up last.
		/// </summary>
		public static int SortAsc(cItemData a_, cItemData b_)
		{
			return SortDesc(b_, a_);
		}
		/// <summary>
		/// New items are ranked by grade, then by character rank from the table row, then by
		/// ascending item index. Reinforcement level is not consulted in this tier.
		/// </summary>
		public static int SortDesc_New(cItemData a_, cItemData b_)
		{
			int val = 0;

			val = SortDesc_Grade(a_, b_);
			if(val != 0)
				return val;

			val = SortDesc_CharacterRank(a_, b_);
			if(val != 0)
				return val;

			val = SortAsc_ItemIndex(a_, b_);
			if(val != 0)
				return val;

			return 0;
		}
		/// <summary>
		/// The equipped, unequipped and plain-material tiers share one chain: higher grade, then
		/// higher reinforcement level, then higher character rank, then lower item index. For
		/// example, two grade 4 items at reinforcement 3 and 7 put the level 7 one first.
		/// </summary>
		public static int SortDesc_Equip(cItemData a_, cItemData b_)
		{
			int val = 0;

			val = SortDesc_Grade(a_, b_);
			if(val != 0)
				return val;

			val = SortDesc_Reinforce(a_, b_);
			if(val != 0)
				return val;

			val = SortDesc_CharacterRank(a_, b_);
			if(val != 0)
				return val;

			val = SortAsc_ItemIndex(a_, b_);
			if(val != 0)
				return val;

			return 0;
		}
		public static int SortDesc_Unequip(cItemData a_, cItemData b_)
		{
			int val = 0;

			val = SortDesc_Grade(a_, b_);
			if(val != 0)
				return val;

			val = SortDesc_Reinforce(a_, b_);
			if(val != 0)
				return val;

			val = SortDesc_CharacterRank(a_, b_);
			if(val != 0)
				return val;

			val = SortAsc_ItemIndex(a_, b_);
			if(val != 0)
				return val;

			return 0;
		}
		public static int SortDesc_Material(cItemData a_, cItemData b_)
		{
			int val = 0;

			val = SortDesc_Grade(a_, b_);
			if(val != 0)
				return val;

			val = SortDesc_Reinforce(a_, b_);
			if(val != 0)
				return val;

			val = SortDesc_CharacterRank(a_, b_);
			if(val != 0)
				return val;

			val = SortAsc_ItemIndex(a_, b_);
			if(val != 0)
				return val;

			return 0;
		}
		/// <summary>
		/// Evolution materials use stack count in place of reinforcement, so the larger stack of
		/// two same-grade materials sorts first.
		/// </summary>
		public static int SortDesc_EvolutionMaterial(cItemData a_, cItemData b_)
		{
			int val = 0;

			val = SortDesc_Grade(a_, b_);
			if(val != 0)
				return val;

			val = SortDesc_Count(a_, b_);
			if(val != 0)
				return val;

			val = SortDesc_CharacterRank(a_, b_);
			if(val != 0)
				return val;

			val = SortAsc_ItemIndex(a_, b_);
			if(val != 0)
				return val;

			return 0;
		}
		/// <summary>
		/// Descending helper: a smaller grade on a_ returns 1, which pushes a_ after b_. Equal
		/// grades return 0, so the caller moves on to its next key.
		/// </summary>
		private static int SortDesc_Grade(cItemData a_, cItemData b_)
		{
			if(a_.Grade < b_.Grade)
				return 1;
			if(a_.Grade > b_.Grade)
				return -1;
			return 0;
		}
		private static int SortDesc_CharacterRank(cItemData a_, cItemData b_)
		{
			if(a_.ItemInfoData.CharacterRank < b_.ItemInfoData.CharacterRank)
				return 1;
			if(a_.ItemInfoData.CharacterRank > b_.ItemInfoData.CharacterRank)
				return -1;
			return 0;
		}
		/// <summary>
		/// This is the only ascending key and is applied last, so items equal on every other key
		/// settle by rising item index. Two copies with the same index still compare equal.
		/// </summary>
		private static int SortAsc_ItemIndex(cItemData a_, cItemData b_)
		{
			if(a_.ItemIndex > b_.ItemIndex)
				return 1;
			if(a_.ItemIndex < b_.ItemIndex)
				return -1;
			return 0;
		}
		private static int SortDesc_Reinforce(cItemData a_, cItemData b_)
		{
			if(a_.ReinforcementLevel < b_.ReinforcementLevel)
				return 1;
			if(a_.ReinforcementLevel > b_.ReinforcementLevel)
				return -1;
			return 0;
		}
		private static int SortDesc_Count(cItemData a_, cItemData b_)
		{
			if(a_.Count < b_.Count)
				return 1;
			if(a_.Count > b_.Count)
				return -1;
			return 0;
		}

		[SerializeField]
		private int _itemIndex;							//!< 아이템 인덱스
		[SerializeField]
		private int _grade;								// 아이템 등급
		[SerializeField]
		private int _reinforcementLevel;				// 아이템 강화 레벨
		[SerializeField]
		private int _reinforcementExp;					// 하나의 아이템 레벨업을 하면 강화되는 값
		[SerializeField]
		private int _count;								// 아이템 갯수 (스택 가능한 아이템일 경우 사용)
		/// <summary>
		/// Holds -1 when the item is in no storage slot, and IsEmptyStorage tests for that value.
		/// </summary>
		[SerializeField]
		private int _storageSlotId;						// Slot 번호 (0: slot 0번 , 1: slot 1번, 2: slot 2번) 총 3개
		[SerializeField]
		private int _healthBase;						//!< 체력
		[SerializeField]
		private int _attackBase;						// 공격력
		[SerializeField]
		private int _defenceBase;						// 방어력
		[SerializeField]
		private sItemSubOption[] _subOptionData;		// 아이템 보조옵션
		[SerializeField]
		private sItemSetOption _setOptionData;			// 아이템 세트옵션
		[SerializeField]
		private eItemType _itemType;					// 아이템 유형
		[SerializeField]
		private ItemInfoData _itemInfoData;
		[SerializeField]
		private Txt_ItemInfoData _itemTxtInfoData;
		/// <summary>
		/// Equip flags indexed first by deck type and then by deck index. UnequipEntity rebuilds
		/// _slotState from this grid, and Init leaves it untouched.
		/// </summary>
		[SerializeField]
		private bool[][] _arrSlotEquip;
		/// <summary>
		/// Only the constructor clears this flag; Init and Assign leave it as it was. SortDesc
		/// ranks flagged items first.
		/// </summary>
		[SerializeField]
		private bool _isNew;							//!< 장착 리스트에 들어갈때 true로 체크 , 해당 아이템을 보고있는 페이지에 있을 경우 true로 변컨후 UI 상단에 띄운후 하단 주색바를 true로 한후 False로 변경
		[SerializeField]
		private bool _isLock;
		[SerializeField]
		private eItemSlotState _slotState;

		#region Get
		/// <summary>
		/// Setup and Apply set this to DataManager's current character index when the slot state is
		/// Equip, and to 0 otherwise. Init resets it, and Assign does not copy it.
		/// </summary>
		[Obsolete]
		[SerializeField]
		private int _characterIndex;
		#endregion
		/// <summary>
		/// The sub-option array must exist before Init runs, because Init loops over it. The equip
		/// grid, _isNew and _slotState are set only here, since Init does not touch them.
		/// </summary>
		public cItemData()
		{
			_subOptionData = new sItemSubOption[2];

			_arrSlotEquip = new bool[2][];
			// The first index is the deck type and the second is the deck number: three normal
			// decks and one guild match-up deck. CurSlotEquip, UnequipEntity and SetSlotEquip all index this
			// shape.
			_arrSlotEquip[(int)eDeckType.NormalDeck] = new bool[3];
			_arrSlotEquip[(int)eDeckType.GuildMatchUpDeck] = new bool[1];

			Init();

			for(int deck = 0; deck < _arrSlotEquip.Length; deck++)
			{
				for(int idx = 0; idx < _arrSlotEquip[deck].Length; idx++)
				{
					_arrSlotEquip[deck][idx] = false;
				}
			}

			_isNew = false;
			_slotState = eItemSlotState.None;
		}

		/// <summary>
		/// Resets stored values to an empty item: grade 1, count 1, no storage slot, no table rows
		/// and the Max item type. With the Max type, every IsItemType check is false and the
		/// type-switched stat getters return 0. Equip flags, _isNew and _slotState survive, which
		/// is why UnequipSlot sets the state after calling this.
		/// </summary>
		public void Init()
		{
			_itemIndex = 0;
			_grade = 1;
			_reinforcementLevel = 0;
			_reinforcementExp = 0;
			_count = 1;
			_storageSlotId = -1;
			_attackBase = 0;
			_defenceBase = 0;
			_healthBase = 0;
			_isLock = false;

			for(int option = 0; option < _subOptionData.Length; option++)
			{
				_subOptionData[option].Init();
			}
			_setOptionData.Init();

			_itemType = eItemType.Max;
			_itemInfoData = null;
			_itemTxtInfoData = null;

			_characterIndex = 0;
		}
		/// <summary>
		/// Loads this item from a server packet and the tables it points to. The storage slot id is
		/// taken even when itemData_ is null; in that case every other item field keeps its earlier
		/// value.
		/// </summary>
		public void Setup(GameServerPacketData.ItemData itemData_, int storageSlotId_)
		{
			_storageSlotId = storageSlotId_;

			if(itemData_ != null)
			{
				_itemIndex = itemData_.ItemIndex;
				_reinforcementLevel = itemData_.ReinforcementLevel;
				_reinforcementExp = itemData_.ReinforcementExp;
				_count = itemData_.Count;
				_healthBase = itemData_.HealthPoint;
				_attackBase = itemData_.WeaponAttackPoint;
				_defenceBase = itemData_.DefencePoint;
				_isLock = itemData_.Locked;

				// Grade and type are not read from the packet but from the item's table row, so
				// this lookup has to come before them.
				_itemInfoData = TableManager.inst.GetItemInfoData(_itemIndex);
				if(_itemInfoData == null) { Debug.LogError("아이템 데이터가 null 입니다."); }
				_grade = _itemInfoData.Item_Grade;
				_itemType = _itemInfoData.eItem_Type;

				_itemTxtInfoData = TableManager.inst.GetTxt_ItemInfoData(_itemIndex);
				if(_itemTxtInfoData == null) { Debug.LogError("아이템 데이터가 null 입니다."); }

				// Each server sub-option fills the array entry at the same position. A Max type
				// marks that entry as unused and leaves its other fields as they were.
				for(int option = 0; option < itemData_.ItemSubOptionList.Count; option++)
				{
					if(itemData_.ItemSubOptionList[option].SubOptionType == eItemSubOptionType.Max)
					{
						_subOptionData[option].Type = eItemSubOptionType.Max;
					}
					else
					{
						int itemEffectIndex = -1;
						eItemSubOptionType type = itemData_.ItemSubOptionList[option].SubOptionType;
						int value = itemData_.ItemSubOptionList[option].SubOptionValue;
						string name = string.Empty;
						string desc = string.Empty;
						ItemEffectOptionInfoData itemEffectOptionInfoData = null;
						Txt_ItemEffectOptionInfoData txt_itemEffectOptionInfoData = null;

						// For an ItemEffect option, the server value is not a stat amount but the
						// effect's table index, which is kept in ItemEffectIndex. The name and
						// description come from the effect text table.
						if(type == eItemSubOptionType.ItemEffect)
						{
							itemEffectIndex = itemData_.ItemSubOptionList[option].SubOptionValue;

							txt_itemEffectOptionInfoData = TableManager.inst.GetTxt_ItemEffectOptionInfoData(itemEffectIndex);
							name = txt_itemEffectOptionInfoData.ItemEffect_Name;
							desc = txt_itemEffectOptionInfoData.ItemEffect_Des;

							itemEffectOptionInfoData = TableManager.inst.GetItemEffectOptionInfoData(itemEffectIndex);
							// 아이템에 붙는 랜덤효과에 대한 수치는 IE테이블에서 따로 관리함 => 서버로 부터 받은 itemData_.ItemSubOptionList[option].SubOptionValue 값이 아닌 IE 테이블에 있는 수치로 따로 세팅!
							value = itemEffectOptionInfoData.Value;
						}
						else
						{
							// Other option types get their display name from UIManager and show
							// the raw server value. For example, a Critical option of 15 is stored
							// with Value 15 and Desc "+15".
							name = UIManager.inst.GetItemSubOptionType(type);
							value = itemData_.ItemSubOptionList[option].SubOptionValue;
							switch(type)
							{
								default:
									desc = value.ToString();
									break;
							}
						}
						_subOptionData[option].Type = type;
						_subOptionData[option].Value = value;
						_subOptionData[option].Name = name;
						// The plus sign is prepended for every option kind, ItemEffect
						// descriptions included. The effect text-table reference is cleared rather
						// than kept.
						_subOptionData[option].Desc = "+" + desc;
						_subOptionData[option].ItemEffectIndex = itemEffectIndex;
						_subOptionData[option].ItemEffectOptionInfoData = itemEffectOptionInfoData;
						_subOptionData[option].Txt_ItemEffectOptionInfoData = null;
					}
				}
				// The set index is stored before the positive check, so an item with no set still
				// records its own index. Name and description lines are filled only when the index
				// is positive.
				_setOptionData.ItemSetOptionIndex = _itemInfoData.Set_Index;
				if(_itemInfoData != null && _itemInfoData.Set_Index > 0)
				{
					ItemSetOptionInfoData itemSetOptionInfoData = TableManager.inst.GetItemSetOptionInfoData(_itemInfoData.Set_Index);
					Txt_ItemSetOptionInfoData txt_ItemSetOptionInfoData = TableManager.inst.GetTxt_ItemSetOptionInfoData(_itemInfoData.Set_Index);

					_setOptionData.Name = txt_ItemSetOptionInfoData.Set_Op_Name;
					// The description array is sized to Const.ITEM_SET_OPTION_MAX_COUNT and filled
					// line by line from the text row, so that row needs at least that many lines.
					_setOptionData.Desc = new string[Const.ITEM_SET_OPTION_MAX_COUNT];
					for(int i = 0; i < _setOptionData.Desc.Length; i++)
					{
						_setOptionData.Desc[i] = txt_ItemSetOptionInfoData.Set_Op_StringLine[i];
					}

					_setOptionData.ItemSetOptionInfoData = itemSetOptionInfoData;
					_setOptionData.Txt_ItemSetOptionInfoData = txt_ItemSetOptionInfoData;
				}
				else
				{
					// 세트 옵션 없음
				}
			}
			else
			{
				//빈슬롯인 경우에는 데이터도 없음..
			}

			// Uses _slotState as it stood before this call; Setup itself never changes the state.
			if(IsSlotState_Equip)
			{
				_characterIndex = DataManager.inst.CurCharacterIndex;
			}
			else
			{
				_characterIndex = 0;
			}
		}
		/// <summary>
		/// Builds an item from a table row alone. Index and grade come from the given row, and the
		/// row is then fetched again by index from TableManager. Reinforcement, count, base stats
		/// and storage slot are left as they were.
		/// </summary>
		public void Apply(ItemInfoData itemInfoData_)
		{
			if(itemInfoData_ == null)
				return;

			_itemIndex = itemInfoData_.index;
			_grade = itemInfoData_.Item_Grade;

			_itemInfoData = TableManager.inst.GetItemInfoData(_itemIndex);
			if(_itemInfoData == null) { Debug.LogError("아이템 데이터가 null 입니다."); }
			_itemType = _itemInfoData.eItem_Type;

			_itemTxtInfoData = TableManager.inst.GetTxt_ItemInfoData(_itemIndex);
			if(_itemTxtInfoData == null) { Debug.LogError("아이템 데이터가 null 입니다."); }

			// Sub-options and the set option are cleared first, so an instance reused after a
			// Setup keeps none of its old options. The set option is refilled below only when the
			// set index is positive.
			for(int option = 0; option < _subOptionData.Length; option++)
				_subOptionData[option].Init();
			_setOptionData.Init();

			if(_itemInfoData != null && _itemInfoData.Set_Index > 0)
			{
				ItemSetOptionInfoData itemSetOptionInfoData = TableManager.inst.GetItemSetOptionInfoData(_itemInfoData.Set_Index);
				Txt_ItemSetOptionInfoData txt_ItemSetOptionInfoData = TableManager.inst.GetTxt_ItemSetOptionInfoData(_itemInfoData.Set_Index);

				_setOptionData.Name = txt_ItemSetOptionInfoData.Set_Op_Name;
				_setOptionData.Desc = new string[Const.ITEM_SET_OPTION_MAX_COUNT];
				for(int i = 0; i < _setOptionData.Desc.Length; i++)
				{
					_setOptionData.Desc[i] = txt_ItemSetOptionInfoData.Set_Op_StringLine[i];
				}

				_setOptionData.ItemSetOptionInfoData = itemSetOptionInfoData;
				_setOptionData.Txt_ItemSetOptionInfoData = txt_ItemSetOptionInfoData;
			}

			if(IsSlotState_Equip)
			{
				_characterIndex = DataManager.inst.CurCharacterIndex;
			}
			else
			{
				_characterIndex = 0;
			}
		}
		/// <summary>
		/// Copies another item's values field by field into this instance's own arrays. Equip
		/// flags, slot state, the new flag and the character index are not copied. The table rows
		/// are looked up again by index rather than taken from other_.
		/// </summary>
		public void Assign(cItemData other_)
		{
			_itemIndex = other_._itemIndex;
			_grade = other_._grade;
			_reinforcementLevel = other_._reinforcementLevel;
			_reinforcementExp = other_._reinforcementExp;
			_count = other_._count;
			_storageSlotId = other_._storageSlotId;
			_attackBase = other_._attackBase;
			_defenceBase = other_._defenceBase;
			_healthBase = other_._healthBase;
			_isLock = other_._isLock;

			// The loop runs over other_'s sub-option count while writing into this array, so both
			// rely on the fixed size the constructor gives. The effect table reference of each
			// option is not copied.
			for(int option = 0; option < other_._subOptionData.Length; option++)
			{
				_subOptionData[option].ItemEffectIndex = other_._subOptionData[option].ItemEffectIndex;
				_subOptionData[option].Type = other_._subOptionData[option].Type;
				_subOptionData[option].Value = other_._subOptionData[option].Value;
				_subOptionData[option].Name = other_._subOptionData[option].Name;
				_subOptionData[option].Desc = other_._subOptionData[option].Desc;
			}
			_setOptionData.ItemSetOptionIndex = other_._setOptionData.ItemSetOptionIndex;
			_setOptionData.Name = other_._setOptionData.Name;
			// The set description lines go into this item's existing array, which must already be
			// at least as long as other_'s.
			for(int option = 0; option < other_._setOptionData.Desc.Length; option++)
			{
				_setOptionData.Desc[option] = other_._setOptionData.Desc[option];
			}
			_setOptionData.ItemSetOptionInfoData = other_._setOptionData.ItemSetOptionInfoData;
			_setOptionData.Txt_ItemSetOptionInfoData = other_._setOptionData.Txt_ItemSetOptionInfoData;

			// The type is copied from other_ rather than read from the row fetched below.
			_itemType = other_.ItemType;

			_itemInfoData = TableManager.inst.GetItemInfoData(other_._itemIndex);
			if(_itemInfoData == null) { Debug.LogError("아이템 데이터가 null 입니다."); }

			_itemTxtInfoData = TableManager.inst.GetTxt_ItemInfoData(other_._itemIndex);
			if(_itemTxtInfoData == null) { Debug.LogError("아이템 데이터가 null 입니다."); }
		}
		/// <summary>
		/// Turns this entry into an empty slot: Init resets the values, then the state is set to
		/// Empty. Equip flags in the grid are not cleared.
		/// </summary>
		public void UnequipSlot()
		{
			Init();
			_slotState = eItemSlotState.Empty;
		}
		public void UnequipEntity()
		{
			UnequipEntity(DORTATIA.DataManager.inst.CurDeckType, DataManager.inst.CurDeckIndex);
		}
		/// <summary>
		/// Clears one deck's flag, then recomputes the slot state from the whole grid: Equip if any
		/// deck still flags the item, otherwise None. For example, an item flagged in normal decks
		/// 0 and 2 that is unequipped from deck 0 stays Equip because of deck 2.
		/// </summary>
		public void UnequipEntity(eDeckType deckType_, int deckIndex_)
		{
			_arrSlotEquip[(int)deckType_][deckIndex_] = false;

			_slotState = eItemSlotState.None;
			for(int deck = 0; deck < _arrSlotEquip.Length; deck++)
			{
				for(int idx = 0; idx < _arrSlotEquip[deck].Length; idx++)
				{
					if(_arrSlotEquip[deck][idx])
					{
						_slotState = eItemSlotState.Equip;
						// The break leaves only the inner loop. The outer loop keeps scanning, but
						// the result is the same because the state only ever moves to Equip.
						break;
					}
				}
			}
		}
		/// <summary>
		/// Clears every deck flag and sets the state to None. Unlike UnequipSlot, it keeps the
		/// item's values.
		/// </summary>
		public void AllUnequipEntity()
		{
			_slotState = eItemSlotState.None;
			for(int deck = 0; deck < _arrSlotEquip.Length; deck++)
			{
				for(int idx = 0; idx < _arrSlotEquip[deck].Length; idx++)
				{
					_arrSlotEquip[deck][idx] = false;
				}
			}
		}
		/// <summary>
		/// Copies only the current deck's flag from another grid, going through SetSlotEquip's
		/// check on the deck index.
		/// </summary>
		public void SetCurSlotEquip(bool[][] arrSlotEquip_)
		{
			var deckType = DataManager.inst.CurDeckType;
			var deckIndex = DataManager.inst.CurDeckIndex;
			SetSlotEquip(deckType, deckIndex, arrSlotEquip_[(int)deckType][deckIndex]);
		}
		public void SetSlotEquip(eDeckType deckType, int deckId_, bool slotEquip_)
		{
			// An out-of-range deck index, including any negative one, is ignored silently. The
			// deck type itself is not range checked.
			if((deckId_ <= -1) || (_arrSlotEquip[(int)deckType].Length <= deckId_))
				return;

			_arrSlotEquip[(int)deckType][deckId_] = slotEquip_;
		}
		/// <summary>
		/// Uses the same type-to-stat choice as StatCalcValue but a reinforcement level given by
		/// the caller, so a stat at another level is computed without changing the item. Passing
		/// the current level gives the same result as StatCalcValue.
		/// </summary>
		public int CalcItemStatValue(int reinforceLevel_)
		{
			if(_itemType == eItemType.Weapon)
				return _attackBase + DORTATIA.DataManager.inst.CalcItemStatUpgradeValue_Attack(_itemType, reinforceLevel_, _grade);
			if(_itemType == eItemType.Armor)
				return _defenceBase + DORTATIA.DataManager.inst.CalcItemStatUpgradeValue_Defence(_itemType, reinforceLevel_, _grade);
			if(_itemType == eItemType.Accessories)
				return _healthBase + DORTATIA.DataManager.inst.CalcItemStatUpgradeValue_Health(_itemType, reinforceLevel_, _grade);
			return 0;
		}
		/// <summary>
		/// Each overload first checks the item type, so a filter of one kind never matches items of
		/// another. All then matches every item of that kind, and the other cases compare the table
		/// row's slot position.
		/// </summary>
		public bool CheckSubCategory(eItemSubCategory_Weapon subCategory_)
		{
			if(IsItemType_Weapon == false)
				return false;

			switch(subCategory_)
			{
				case eItemSubCategory_Weapon.All:
					return true;

				case eItemSubCategory_Weapon.ArcaneSword:
					return (_itemInfoData.eSlot_Position == eItemSlotType.ArcaneSword);

				case eItemSubCategory_Weapon.PsychicBow:
					return (_itemInfoData.eSlot_Position == eItemSlotType.PsychicBow);

				case eItemSubCategory_Weapon.MentalStaff:
					return (_itemInfoData.eSlot_Position == eItemSlotType.MentalStaff);

				case eItemSubCategory_Weapon.BlazePistol:
					return (_itemInfoData.eSlot_Position == eItemSlotType.BlazePistol);

				case eItemSubCategory_Weapon.DualBlade:
					return (_itemInfoData.eSlot_Position == eItemSlotType.DualBlade);

				case eItemSubCategory_Weapon.EnergyGauntlet:
					return (_itemInfoData.eSlot_Position == eItemSlotType.EnergyGauntlet);
			}
			return false;
		}
		public bool CheckSubCategory(eItemSubCategory_Armor subCategory_)
		{
			if(IsItemType_Armor == false)
				return false;

			switch(subCategory_)
			{
				case eItemSubCategory_Armor.All:
					return true;

				case eItemSubCategory_Armor.Helmet:
					return (_itemInfoData.eSlot_Position == eItemSlotType.Helmet);

				case eItemSubCategory_Armor.Armor:
					return (_itemInfoData.eSlot_Position == eItemSlotType.Armor);

				case eItemSubCategory_Armor.Glove:
					return (_itemInfoData.eSlot_Position == eItemSlotType.Glove);
			}
			return false;
		}
		public bool CheckSubCategory(eItemSubCategory_Accessory subCategory_)
		{
			if(IsItemType_Accessories == false)
				return false;

			switch(subCategory_)
			{
				case eItemSubCategory_Accessory.All:
					return true;

				// Accessory sub-categories map to numbered slot positions: ring to the first,
				// earring the second, necklace the third and gem the fourth.
				case eItemSubCategory_Accessory.Ring:
					return (_itemInfoData.eSlot_Position == eItemSlotType.Accessories1);

				case eItemSubCategory_Accessory.Earring:
					return (_itemInfoData.eSlot_Position == eItemSlotType.Accessories2);

				case eItemSubCategory_Accessory.Necklace:
					return (_itemInfoData.eSlot_Position == eItemSlotType.Accessories3);

				case eItemSubCategory_Accessory.Gem:
					return (_itemInfoData.eSlot_Position == eItemSlotType.Accessories4);
			}
			return false;
		}
		public bool CheckSubCategory(eItemSubCategory_Material subCategory_)
		{
			if(IsItemType_Material == false)
				return false;

			// Material filters compare the table row's material type rather than a slot position.
			switch(subCategory_)
			{
				case eItemSubCategory_Material.All:
					return true;

				case eItemSubCategory_Material.Reinforce:
					return (_itemInfoData.Material_Type == eItemMaterialType.Reinforce);

				case eItemSubCategory_Material.Evolution:
					return (_itemInfoData.Material_Type == eItemMaterialType.Evolution);
			}
			return false;
		}

		#region Private
		/// <summary>
		/// Returns the value of the first entry whose type matches after weapon conversion. It
		/// returns 0 when the guard finds no sub-options or no entry matches.
		/// </summary>
		private int FindSubOptionValue(eItemSubOptionType type_)
		{
			type_ = ConvertItemTypeForSubOption(type_);
			if(_subOptionData.IsNullOrEmpty())
			{
				return 0;
			}

			int idx = Array.FindIndex(_subOptionData, (data) => { return data.Type == type_; });
			if(idx == -1)
			{
				return 0;
			}

			return _subOptionData[idx].Value;
		}
		// XML 데이터에는 eItemSubOptionType에 따라 구분 처리 되어 있으나, 서버에서는 eItemSubOptionType에 전체무기/방어구/악세사리 모두 Combind 형식으로 내려오는 데이터 불상용 때문에 강제 변환
		private eItemSubOptionType ConvertItemTypeForSubOption(eItemSubOptionType type_)
		{
			// Non-weapons keep the general type. Weapons convert four types and leave the rest, so
			// Evasion or a resist on a weapon still looks up the general type. For example, a
			// weapon carrying WeaponCritical 12 reports Critical 12, while an armor piece with the
			// same entry reports 0.
			if(_itemType != eItemType.Weapon)
				return type_;

			// 무기일 경우
			switch(type_)
			{
				case eItemSubOptionType.Accuracy: return eItemSubOptionType.WeaponAccuracy;
				case eItemSubOptionType.Critical: return eItemSubOptionType.WeaponCritical;
				case eItemSubOptionType.CriticalDamage: return eItemSubOptionType.WeaponCriticalDamage;
				case eItemSubOptionType.EffectAccuracy: return eItemSubOptionType.WeaponEffectAccuracy;
			}
			return type_;
		}
		#endregion
	}

	#region 우편 이벤트 관련
	/// <summary>
	/// Holds the title and message of an event mail. Both start unset, and only SetUp writes them.
	/// </summary>
	[System.Serializable]
	public class cMailEventData
	{
		private string _mailTitle;
		private string _mailMessage;

		// DataInfoController 에 사용시 꼭 보일러 플레이트를 따라주자
		public string MailTitle
		{
			get
			{
				return _mailTitle;
			}

			// The private setters do nothing, so assignments through these properties are
			// discarded and only SetUp changes the fields.
			private set
			{

			}
		}

		public string MailMessage
		{
			get
			{
				return _mailMessage;
			}

			private set
			{

			}
		}

		public cMailEventData()
		{
		}

		/// <summary>
		/// 인벤토리 슬롯 중량 정보가 없는 이벤트 메일의 경우(예: 특정 캐릭터 강제 삭제 시 아이템으로 보상 지급) 이쪽으로 데이터 받아옴
		/// </summary>
		public void SetUp( GameServerPacketData.MailMessageData mailMessageData_)
		{
			// A null packet leaves the current title and message in place.
			if(mailMessageData_ == null)
				return;

			_mailTitle =  mailMessageData_.MailTitle;
			_mailMessage =  mailMessageData_.MailMessage;
		}
	}
	#endregion
}
