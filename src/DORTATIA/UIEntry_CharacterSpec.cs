/*
 * Fills a character stat panel and six weapon rows with text and icons. Awake binds every label
 * and image by child path under two panels, so Setup relies on Awake having run first. Setup reads
 * either the DataManager's own totals and slot dictionary or the totals and item list inside its
 * VisitData, chosen by IsUnvisited. Each weapon row is matched to a slot type through
 * GetItemSlotType, which treats row index i as the eWeaponType with value i and maps it to the
 * slot type of the same name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace DORTATIA
{
	// 캐릭터의 능력치 표시 엔트리
	public class UIEntry_CharacterSpec : UIControl
	{
		/// <summary>
		/// Holds the widgets of one weapon row; Awake fills six of these, one per Item_Slot child,
		/// in row order.
		/// </summary>
		[Serializable]
		private struct sWeaponSlot
		{
			public Image							ImgPicture;
			public Text								TxtName;
			public Text								TxtAttack;
			public Text								TxtCritical;
			public Text								TxtCriticalDamage;
			public Text								TxtAccuracy;
			public Text								TxtEffectAccuracy;
		}

		#region SerializedField
		/// <summary>
		/// Awake reassigns every one of these from child paths, so values set in the inspector are
		/// replaced.
		/// </summary>
		[SerializeField]
		private Text								_txtChar_Accuracy = null;				// 명중(명중,효과적중)
		[SerializeField]
		private Text								_txtChar_Critical = null;				// 치명(치명, 치피)
		[SerializeField]
		private Text								_txtChar_CriticalDamage = null;
		[SerializeField]
		private Text								_txtChar_EffectAccuracy = null;
		[SerializeField]
		private Text								_txtChar_Evasion = null;				// 회피(회피, 무력화)
		[SerializeField]
		private Text								_txtChar_Block = null;
		[SerializeField]
		private Text								_txtChar_EffectResist = null;			// 저항(효과적중,정-의-예-지)
		[SerializeField]
		private Text								_txtChar_JusticeResist = null;
		[SerializeField]
		private Text								_txtChar_ProprietiesResist = null;
		[SerializeField]
		private Text								_txtChar_BenevolenceResist = null;
		[SerializeField]
		private Text								_txtChar_WisdomResist = null;

		/// <summary>
		/// Sized to six in Awake; row i shows the weapon whose eWeaponType value is i.
		/// </summary>
		[SerializeField]
		private sWeaponSlot[]						_arrWeaponSlot = null;
		#endregion SerializedField

		protected override void Awake()
		{
			base.Awake();

			Transform parentSpec = null;
			// The resist labels are matched by numbered child names: benevolence on 01, justice on
			// 02, proprieties on 03 and wisdom on 04.
			parentSpec = Find("Panel_CharacterStatus");
			_txtChar_Accuracy = parentSpec.Find<Text>("Text_AccuracyValue");
			_txtChar_Critical = parentSpec.Find<Text>("Text_CriticalChanceValue");
			_txtChar_CriticalDamage = parentSpec.Find<Text>("Text_CriticalDamageValue");
			_txtChar_EffectAccuracy = parentSpec.Find<Text>("Text_EffectValue");
			_txtChar_Evasion = parentSpec.Find<Text>("Text_EvadeChanceValue");
			_txtChar_Block = parentSpec.Find<Text>("Text_BlockingValue");
			_txtChar_EffectResist = parentSpec.Find<Text>("Text_EffectResistValue");
			_txtChar_JusticeResist = parentSpec.Find<Text>("Text_Resist_02_Value");
			_txtChar_ProprietiesResist = parentSpec.Find<Text>("Text_Resist_03_Value");
			_txtChar_BenevolenceResist = parentSpec.Find<Text>("Text_Resist_01_Value");
			_txtChar_WisdomResist = parentSpec.Find<Text>("Text_Resist_04_Value");

			// The block caption has no field; it is set once here from a table message id and
			// Setup never touches it.
			parentSpec.Find<Text>("Image_Blocking/Text_Blocking").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12135);

			parentSpec = Find("Panel_ItemStatus");
			// Rows are looked up as Item_Slot_01 through Item_Slot_06, since format "00" pads i +
			// 1 to two digits.
			_arrWeaponSlot = new sWeaponSlot[6];
			for (int i = 0; i < _arrWeaponSlot.Length; i++)
			{
				Transform slot = parentSpec.Find("Mask_ItemStatus/Grid_List/Item_Slot_" + (i + 1).ToString("00"));
				_arrWeaponSlot[i].ImgPicture = slot.Find<Image>("Image_Icon");
				_arrWeaponSlot[i].TxtName = slot.Find<Text>("Text_ItemName");
				_arrWeaponSlot[i].TxtAttack = slot.Find<Text>("Text_PowerValue");
				_arrWeaponSlot[i].TxtCritical = slot.Find<Text>("Text_CriticalChanceValue");
				_arrWeaponSlot[i].TxtCriticalDamage = slot.Find<Text>("Text_CriticalDamageValue");
				_arrWeaponSlot[i].TxtAccuracy = slot.Find<Text>("Text_AccuracyValue");
				_arrWeaponSlot[i].TxtEffectAccuracy = slot.Find<Text>("Text_EffectValue");
			}
		}

		public void Setup()
		{
			Dictionary<eItemSlotType, cItemData> dicItemSlot;
			if (MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				_txtChar_Accuracy.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalAccuracy.ToString();
				// Critical shows the raw total followed by the UI percentage to two decimals, e.g.
				// 150 and 12.5 give "150 (12.50%)".
				_txtChar_Critical.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalCritical.ToString() + " (" + MonoSingleton<DataManager, DontDestroyable>.inst.TotalCritical_UI.ToString("0.00") + "%)";
				_txtChar_CriticalDamage.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalCriticalDamage_UI.ToString() + "%";
				_txtChar_EffectAccuracy.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalEffectAccuracy.ToString();
				_txtChar_Evasion.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalEvasion.ToString();
				// Concat of a single string yields that string, so this is TotalBlock_UI in "N0":
				// grouped thousands and no decimals, e.g. 12345.6 shows as 12,346 under a culture
				// using commas.
				_txtChar_Block.text = string.Concat(new string[] { MonoSingleton<DataManager, DontDestroyable>.inst.TotalBlock_UI.ToString("N0") });
				_txtChar_EffectResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalEffectResist.ToString();
				_txtChar_JusticeResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalJusticeResist.ToString();
				_txtChar_ProprietiesResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalProprietiesResist.ToString();
				_txtChar_BenevolenceResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalBenevolenceResist.ToString();
				_txtChar_WisdomResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.TotalWisdomResist.ToString();

				// Every row's slot type must be a key here, since the dictionary indexer throws
				// KeyNotFoundException otherwise; the item found is used without a null check.
				dicItemSlot = MonoSingleton<DataManager, DontDestroyable>.inst.CurItemSlotData;
				for (int i = 0; i < _arrWeaponSlot.Length; i++)
				{
					// For a value outside the six weapon types GetItemSlotType returns Max, which
					// would then be the lookup key.
					eItemSlotType itemSlotType = GetItemSlotType((eWeaponType)i);
					cItemData item = dicItemSlot[itemSlotType];
					// The icon is re-enabled because the visit branch disables it for empty slots,
					// and the same rows are reused.
					_arrWeaponSlot[i].ImgPicture.enabled = true;
					_arrWeaponSlot[i].ImgPicture.SetSource(MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_ItemIcon(item));
					// Items with no text info keep the "  --" placeholder name but still show
					// their stats.
					_arrWeaponSlot[i].TxtName.text = (null == item.ItemTxtInfoData) ? "  --" : item.ItemTxtInfoData.Item_Name;
					_arrWeaponSlot[i].TxtAttack.text = item.CalcAttack.ToString();
					// In this branch critical uses default formatting with no percent sign.
					_arrWeaponSlot[i].TxtCritical.text = string.Concat(new string[] { item.Critical_UI.ToString() });
					_arrWeaponSlot[i].TxtCriticalDamage.text = item.CriticalDamage_UI.ToString() + "%";
					_arrWeaponSlot[i].TxtAccuracy.text = item.Accuracy.ToString();
					_arrWeaponSlot[i].TxtEffectAccuracy.text = item.EffectAccuracy.ToString();
				}
			}
			else
			{
				_txtChar_Accuracy.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalAccuracy.ToString();
				_txtChar_Critical.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalCritical.ToString() + " (" + MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalCritical_UI.ToString("0.00") + "%)";
				_txtChar_CriticalDamage.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalCriticalDamage_UI.ToString() + "%";
				_txtChar_EffectAccuracy.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalEffectAccuracy.ToString();
				_txtChar_Evasion.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalEvasion.ToString();
				_txtChar_Block.text = string.Concat(new string[] { MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalBlock_UI.ToString("N0") });
				_txtChar_EffectResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalEffectResist.ToString();
				_txtChar_JusticeResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalJusticeResist.ToString();
				_txtChar_ProprietiesResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalProprietiesResist.ToString();
				_txtChar_BenevolenceResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalBenevolenceResist.ToString();
				_txtChar_WisdomResist.text = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.TotalWisdomResist.ToString();

				for (int i = 0; i < _arrWeaponSlot.Length; i++)
				{
					eItemSlotType slotType = GetItemSlotType((eWeaponType)i);
					List<cItemData> listData = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.ListVisitItemStorageData;
					// List.Find returns the first weapon whose slot type matches, or null when
					// none does; items of other types with the same slot type are skipped.
					cItemData item = listData.Find(data => data.ItemType == Packet.DataType.eItemType.Weapon && data.ItemSlotType == slotType);
					// Slots with no match are shown empty.
					if (null == item)
					{
						_arrWeaponSlot[i].ImgPicture.enabled = false;
						_arrWeaponSlot[i].TxtName.text = "  --";
						_arrWeaponSlot[i].TxtAttack.text = string.Empty;
						_arrWeaponSlot[i].TxtCritical.text = string.Empty;
						_arrWeaponSlot[i].TxtCriticalDamage.text = string.Empty;
						_arrWeaponSlot[i].TxtAccuracy.text = string.Empty;
						_arrWeaponSlot[i].TxtEffectAccuracy.text = string.Empty;
						continue;
					}

					_arrWeaponSlot[i].ImgPicture.enabled = true;
					_arrWeaponSlot[i].ImgPicture.SetSource(MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_ItemIcon(item));
					_arrWeaponSlot[i].TxtName.text = (null == item.ItemTxtInfoData) ? "  --" : item.ItemTxtInfoData.Item_Name;
					_arrWeaponSlot[i].TxtAttack.text = item.CalcAttack.ToString();
					// Here critical is formatted to two decimals with a percent sign, e.g. 7.5
					// shows as 7.50%.
					_arrWeaponSlot[i].TxtCritical.text = item.Critical_UI.ToString("0.00") + "%";
					_arrWeaponSlot[i].TxtCriticalDamage.text = item.CriticalDamage_UI.ToString() + "%";
					_arrWeaponSlot[i].TxtAccuracy.text = item.Accuracy.ToString();
					_arrWeaponSlot[i].TxtEffectAccuracy.text = item.EffectAccuracy.ToString();
				}
			}
		}

		/// <summary>
		/// Maps each weapon type to the slot type of the same name; any other value falls through
		/// to Max.
		/// </summary>
		private eItemSlotType GetItemSlotType(eWeaponType type)
		{
			switch (type)
			{
				case eWeaponType.ArcaneSword: return eItemSlotType.ArcaneSword;
				case eWeaponType.PsychicBow: return eItemSlotType.PsychicBow;
				case eWeaponType.BlazePistol: return eItemSlotType.BlazePistol;
				case eWeaponType.MentalStaff: return eItemSlotType.MentalStaff;
				case eWeaponType.DualBlade: return eItemSlotType.DualBlade;
				case eWeaponType.EnergyGauntlet: return eItemSlotType.EnergyGauntlet;
			}

			return eItemSlotType.Max;
		}
	}
}
