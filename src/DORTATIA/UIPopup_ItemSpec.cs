/*
 * Fills an item detail popup from one cItemData: its name, slot view, main stat range, type,
 * sub-option ranges and set options. Awake finds the child widgets and empties the sub-option
 * grid, and Load loads the sub-option text entry asset. Init stores the item, builds the
 * sub-option strings in _listSubOptText, and then writes everything to the widgets. The sub-option
 * entries are made from that asset inside UpdateItemView, so Load must finish before Init. Every
 * serialized field is assigned again in Awake, so any values set in the inspector are replaced.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Packet.DataType;

namespace DORTATIA
{
	/// <summary>
	/// UIPopup item spec class.
	/// </summary>
	public class UIPopup_ItemSpec : UIControl
	{
		//////////////////////////////////////////////////
		// Variables.
		//////////////////////////////////////////////////
		[SerializeField]
		private Text _txtItemName;
		[SerializeField]
		private UIEntry_ItemSlot _curItemView;
		[SerializeField]
		private Text _txtStatName;
		[SerializeField]
		private Text _txtStatValue;
		[SerializeField]
		private Text _txtItemTypeName;

		[SerializeField]
		private Text _txtSubOptionCount;
		[SerializeField]
		private Transform _tmSubOptionDescRoot;
		/// <summary>
		/// Entries created for the sub-option strings; they are passed to UpdateEntryList so later
		/// calls can reuse them.
		/// </summary>
		[SerializeField]
		private List<UIEntry_ItemSubOptionText> _listSubOptionDesc;

		[SerializeField]
		private Text _txtSetOptionName;
		[SerializeField]
		private Text[] _txtSetOptionDesc;

		[SerializeField]
		private cItemData _curItemData;
		/// <summary>
		/// One display line per possible sub-option, rebuilt by UpdateItemData on each Init.
		/// </summary>
		[SerializeField]
		private List<string> _listSubOptText;
		
		//////////////////////////////////////////////////
		// UIControl override methods.
		//////////////////////////////////////////////////
		protected override void Awake()
		{
			base.Awake();

			Transform tmInfo = this.Find("Group_Info");

			// Item name.
			this._txtItemName = tmInfo.Find<Text>("Text_EquipName");
			
			// Item entry.
			this._curItemView = tmInfo.Find<UIEntry_ItemSlot>("UI_Entry_ItemSlot");
			// The slot is display-only here, so its button is disabled.
			this._curItemView.DisableButton();

			// Stat name.
			this._txtStatName = tmInfo.Find<Text>("Text_EquipDamage");

			// Stat value.
			this._txtStatValue = tmInfo.Find<Text>("Text_EquipDamageValue");

			// Item type name.
			this._txtItemTypeName = tmInfo.Find<Text>("Text_WeaponValue");

			// SubOption Count.
			this._txtSubOptionCount = tmInfo.Find<Text>("Text_OptionValue");
			
			// SubOption list.
			this._tmSubOptionDescRoot = tmInfo.Find("Mask_OptionList/Grid");
			// Any children already under the grid are destroyed, so the list starts empty and
			// holds only entries made through UpdateEntryList.
			this._tmSubOptionDescRoot.DestroyChildren();
			this._listSubOptionDesc = new List<UIEntry_ItemSubOptionText>();

			// Item set option name.
			this._txtSetOptionName = tmInfo.Find<Text>("Text_SetName");
			
			// Item set option desc.
			this._txtSetOptionDesc = new Text[Const.ITEM_SET_OPTION_MAX_COUNT];
			for (int i=0; i<this._txtSetOptionDesc.Length; ++i) {
				this._txtSetOptionDesc[i] = tmInfo.Find<Text>("Group_SetOption/Text_SetOption_" + (i+1).ToString("00"));
			}

			// Event close.
			Button btnClose = tmInfo.Find<Button>("Button_Close");
			btnClose.AddEvent(this.OnClick_BtnClose);

			////////////////////////////////////////////////////////////
			// Values.
			this._curItemData = null;
			this._listSubOptText = new List<string>();
		}
		
		public override IEnumerator Load(params object[] args_)
		{
			// Only the sub-option text entry is loaded here; UpdateItemView later fetches it with
			// GetEntry.
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_ItemSubOptionText>());
		}
		
		public override void Init(params object[] args_)
		{
			base.Init(args_);
			
			// Param 1. Item data.
			this._curItemData = (cItemData)args_[0];

			// The strings must be built before the view, since UpdateItemView binds
			// _listSubOptText to the grid.
			this.UpdateItemData();
			this.UpdateItemView();
		}
		
		public override void Show()
		{
			base.Show();
			this.SetSizeDeltaToOne();
		}
		
		/// <summary>
		/// Lists the range of each sub-option the item's type can roll, taken from the option
		/// tables for its grade. Nothing is added when the table's Sub_Option_Count is 0 or when
		/// the item is not a weapon, armor or accessory. The type checks run in that order, so the
		/// first match wins. Each line reads name : min ~ max, so an accuracy range of 3 to 8
		/// becomes the accuracy name followed by : 3 ~ 8.
		/// </summary>
		private void UpdateItemData()
		{
			// Item data.
			this._listSubOptText.Clear();
			// The list was cleared just above, so with no sub-options it stays empty.
			if (0 < this._curItemData.ItemInfoData.Sub_Option_Count) {
				// Weapon.
				if (this._curItemData.IsItemType_Weapon == true) {
					// Weapons show four ranges from a table keyed by grade only.
					ItemWeaponOptionData itemOptionData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemWeaponOptionData(this._curItemData.Grade);

					// Weapon accuracy.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.WeaponAccuracy) + " : " +
						itemOptionData.Weapon_Accuracy_Min + " ~ " + itemOptionData.Weapon_Accuracy_Max);
					// Weapon critical.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.WeaponCritical) + " : " +
						itemOptionData.Weapon_Critical_Min + " ~ " + itemOptionData.Weapon_Critical_Max);
					// Weapon critical damage.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.WeaponCriticalDamage) + " : " +
						itemOptionData.Weapon_Critical_Damage_Min + " ~ " + itemOptionData.Weapon_Critical_Damage_Max);
					// Item effect accuracy.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.WeaponEffectAccuracy) + " : " +
						itemOptionData.Weapon_Effect_Accuracy_Min + " ~ " + itemOptionData.Weapon_Effect_Accuracy_Max);

				}
				// Armor.
				else if (this._curItemData.IsItemType_Armor == true) {
					// Armor shows seven ranges, also keyed by grade only.
					ItemArmorOptionData itemOptionData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemArmorOptionData(this._curItemData.Grade);

					// Item accuracy.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.Accuracy) + " : " +
						itemOptionData.Accuracy_Min + " ~ " + itemOptionData.Accuracy_Max);
					// Item critical.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.Critical) + " : " +
						itemOptionData.Critical_Min + " ~ " + itemOptionData.Critical_Max);
					// Item critical damage.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.CriticalDamage) + " : " +
						itemOptionData.Critical_Damage_Min + " ~ " + itemOptionData.Critical_Damage_Max);
					// Item effect accuracy.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.EffectAccuracy) + " : " +
						itemOptionData.Effect_Accuracy_Min + " ~ " + itemOptionData.Effect_Accuracy_Max);
					// Item evasion.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.Evasion) + " : " +
						itemOptionData.Evasion_Min + " ~ " + itemOptionData.Evasion_Max);
					// Item block.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.Block) + " : " +
						itemOptionData.Block_Min + " ~ " + itemOptionData.Block_Max);
					// Item effect resist.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.EffectResist) + " : " +
						itemOptionData.Effect_Resist_Min + " ~ " + itemOptionData.Effect_Resist_Max);

				}
				// Accessories.
				else if (this._curItemData.IsItemType_Accessories == true) {
					// Accessory ranges are keyed by slot type as well as grade. They add four
					// resist lines after the seven lines shared with armor, then effect lines.
					ItemAccessoriesOptionData itemOptionData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemAccessoriesOptionData(this._curItemData.ItemSlotType, this._curItemData.Grade);
					// Item accuracy.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.Accuracy) + " : " +
						itemOptionData.Accuracy_Min + " ~ " + itemOptionData.Accuracy_Max);
					// Item critical.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.Critical) + " : " +
						itemOptionData.Critical_Min + " ~ " + itemOptionData.Critical_Max);
					// Item critical damage.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.CriticalDamage) + " : " +
						itemOptionData.Critical_Damage_Min + " ~ " + itemOptionData.Critical_Damage_Max);
					// Item effect accuracy.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.EffectAccuracy) + " : " +
						itemOptionData.Effect_Accuracy_Min + " ~ " + itemOptionData.Effect_Accuracy_Max);
					// Item evasion.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.Evasion) + " : " +
						itemOptionData.Evasion_Min + " ~ " + itemOptionData.Evasion_Max);
					// Item block.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.Block) + " : " +
						itemOptionData.Block_Min + " ~ " + itemOptionData.Block_Max);
					// Item effect resist.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.EffectResist) + " : " +
						itemOptionData.Effect_Resist_Min + " ~ " + itemOptionData.Effect_Resist_Max);
					// Item justice resist.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.JusticeResist) + " : " +
						itemOptionData.Justice_Resist_Min + " ~ " + itemOptionData.Justice_Resist_Max);
					// Item proprieties resist.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.ProprietiesResist) + " : " +
						itemOptionData.Proprieties_Resist_Min + " ~ " + itemOptionData.Proprieties_Resist_Max);
					// Item benevolence resist.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.BenevolenceResist) + " : " +
						itemOptionData.Benevolence_Resist_Min + " ~ " + itemOptionData.Benevolence_Resist_Max);
					// Item wisdom resist.
					this._listSubOptText.Add(MonoSingleton<UIManager, DontDestroyable>.inst.GetItemSubOptionType(eItemSubOptionType.WisdomResist) + " : " +
						itemOptionData.Wisdom_Resist_Min + " ~ " + itemOptionData.Wisdom_Resist_Max);

					// Item effect.
					for (int i = itemOptionData.ItemEffect_Min; i <= itemOptionData.ItemEffect_Max; ++i) {
						// Every effect id from ItemEffect_Min to ItemEffect_Max inclusive is
						// looked up, and ids with no text row are skipped. For example, a range of
						// 2 to 4 tries ids 2, 3 and 4, and a minimum above the maximum adds
						// nothing.
						Txt_ItemEffectOptionInfoData itemEffectOptTxt = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_ItemEffectOptionInfoData(i);
						if (itemEffectOptTxt != null) {
							this._listSubOptText.Add(itemEffectOptTxt.ItemEffect_Name + " : " + itemEffectOptTxt.ItemEffect_Des);
						}
					}

				}
			}
		}

		/// <summary>
		/// Writes the item's fields to the widgets and binds the sub-option strings to the grid
		/// entries.
		/// </summary>
		private void UpdateItemView()
		{
			this._txtItemName.text = this._curItemData.ItemTxtInfoData.Item_Name;
			this._curItemView.Setup(this._curItemData);
			this._txtStatName.text = this._curItemData.StatName;
			// N0 formats with group separators and no decimals in the current culture, so 12345.6
			// becomes 12,346.
			this._txtStatValue.text = this._curItemData.StatMinValue.ToString("N0") + " ~ " + this._curItemData.StatMaxValue.ToString("N0");
			this._txtItemTypeName.text = this._curItemData.ItemTypeName;

			// The count text comes from the table's Sub_Option_Count, not from the number of
			// listed ranges, so the two can differ: a weapon always lists four ranges whatever its
			// count is.
			this._txtSubOptionCount.text = this._curItemData.ItemInfoData.Sub_Option_Count.ToString();
			// The loaded entry is the template that UpdateEntryList builds the grid entries from.
			UIEntry_ItemSubOptionText tmpEntry = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_ItemSubOptionText>();
			MonoSingleton<UIManager, DontDestroyable>.inst.UpdateEntryList<UIEntry_ItemSubOptionText, string>(
				tmpEntry,
				this._tmSubOptionDescRoot,
				this._listSubOptionDesc,
				this._listSubOptText,
				(entry_, data_, idx_) => {
					// Entries are named with the prefix and a three-digit, one-based index, so
					// index 0 ends in 001. Reused entries that are hidden are shown again.
					entry_.name = Const.NAME_ENTRY_ITEM_ENTITY + (idx_ + 1).ToString("000");
					entry_.Setup(data_);
					if (entry_.IsHide) {
						entry_.Show();
					}
				}
			);

			// The set option name and lines are filled by UIManager from the item.
			MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSetOptionView(this._curItemData, this._txtSetOptionName, this._txtSetOptionDesc);
		}
		
		//////////////////////////////////////////////////
		//
		//////////////////////////////////////////////////
		public void OnClick_BtnClose()
		{
			// Closing goes through UIManager's ClosePopup rather than through this control.
			MonoSingleton<UIManager, DontDestroyable>.inst.ClosePopup();
		}
	}
}
