/*
 * Client model of one costume: its costume table row, text row and costume shop row, plus whether
 * the player owns it. It is filled either from a table row or from a server costume record. Both
 * paths load the same text and shop rows and copy the shop index and price. The static comparers
 * put unowned costumes first, ordered by sell type (Season, New, Normal, EndOfSell) and then by
 * higher index. Owned costumes follow, with the equipped one first and the rest by higher index.
 * SortAsc is the exact reverse.
 */
using System;
using Packet.DataType;
using Packet.Define;
using Packet.Data;
using UnityEngine;

namespace DORTATIA
{
	[System.Serializable]
	public class cCostumeData : cBaseData
	{
		[SerializeField] private int _costumeIndex;	// Costume Index

		[SerializeField] private eCharacterTarget _charTarget;	// Character
		[SerializeField] private int _charIndex;	// Character Index

		[SerializeField] private int _shopIndex;	// Shop Index
		[SerializeField] private int _price;		// Purchase Price (Main Cash)

		[SerializeField] private bool _isHaving;

		[SerializeField] private CostumeInfoData _costumeInfoData; // Costume Info STR

		[SerializeField] private Txt_CostumeInfoData _costumeTxtInfoData; // Text

		[SerializeField] private ShopInfo_CostumeData _costumeShopIndoData; // Shop Info STR

		public cCostumeData()
		{
			Init();
		}
		public int CostumeIndex
		{
			get { return _costumeIndex; }
			set { _costumeIndex = value; }
		}

		public eCharacterTarget CharTarget
		{
			get { return _charTarget; }
		}

		public int CharIndex
		{
			get { return _charIndex; }
		}
		
		public int Price
		{
			get { return _price; }
			set { _price = value; }
		}

		public bool IsHaving
		{
			get { return _isHaving; }
			set { _isHaving = value; }
		}

		public CostumeInfoData CostumeInfoData
		{
			get { return _costumeInfoData; }
			set { _costumeInfoData = value; }
		}

		public Txt_CostumeInfoData CostumeTxtInfoData
		{
			get { return _costumeTxtInfoData; }
			set { _costumeTxtInfoData = value; }
		}

		public ShopInfo_CostumeData CostumeShopIndoData
		{
			get { return _costumeShopIndoData; }
			set { _costumeShopIndoData = value; }
		}

		/// <summary>
		/// These sell-type checks dereference the shop row, so they need a Setup call that found
		/// shop data.
		/// </summary>
		public bool IsSellType_Normal
		{
			get { return _costumeShopIndoData.SellType == eCostumeSellType.Normal; }
		}

		public bool IsSellType_New
		{
			get { return _costumeShopIndoData.SellType == eCostumeSellType.New; }
		}

		public bool IsSellType_Season
		{
			get { return _costumeShopIndoData.SellType == eCostumeSellType.Season; }
		}

		public bool IsSellType_EndOfSell
		{
			get { return _costumeShopIndoData.SellType == eCostumeSellType.EndOfSell; }
		}
		
		public bool IsEquip
		{
			get
			{
				// When DataManager.IsUnvisited is false, the check uses VisitData's costume index;
				// otherwise it uses DataManager's own CostumeIndex.
				if (!MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
				{
					return MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.CostumeIndex == _costumeIndex;
				}
				else
				{
					return MonoSingleton<DataManager, DontDestroyable>.inst.CostumeIndex == _costumeIndex;
				} 
			}
		}

#region Sort
		/// <summary>
		/// Comparison for List.Sort, where a negative result puts a_ first; ownership is decided
		/// first and equip state second.
		/// </summary>
		public static int SortDesc(cCostumeData a_, cCostumeData b_)
		{
			if (!a_.IsHaving && !b_.IsHaving)
			{
				return SortDesc_NotHaving(a_, b_);
			}
			else if (!b_.IsHaving)
			{
				// a_ owned and b_ not returns 1, placing the unowned b_ ahead.
				return 1;
			}
			else if (!a_.IsHaving)
			{
				return -1;
			}
			else if (!a_.IsEquip && !b_.IsEquip)
			{
				return SortDesc_Having(a_, b_);
			}
			else if (b_.IsEquip && !a_.IsEquip)
			{
				return 1;
			}
			else if (a_.IsEquip && !b_.IsEquip)
			{
				return -1;
			}

			return 0;
		}

		public static int SortAsc(cCostumeData a_, cCostumeData b_)
		{
			// Swapping the arguments inverts every decision SortDesc makes.
			return SortDesc(b_, a_);
		}

		public static int SortDesc_NotHaving(cCostumeData a_, cCostumeData b_)
		{
			int sortDesc = SortDesc_SellType(a_, b_);
			if (0 != sortDesc) return sortDesc;
			sortDesc = SortDesc_CostumeIndex(a_, b_);
			if (0 != sortDesc) return sortDesc;

			return 0;
		}

		public static int SortDesc_Having(cCostumeData a_, cCostumeData b_)
		{
			// SortDesc reaches this only when neither costume is equipped, so this step yields 0
			// there and the index decides.
			int sortDesc = SortDesc_Equip(a_, b_);
			if (0 != sortDesc) return sortDesc;
			sortDesc = SortDesc_CostumeIndex(a_, b_);
			if (0 != sortDesc) return sortDesc;

			return 0;
		}

		private static int SortDesc_SellType(cCostumeData a_, cCostumeData b_)
		{
			// Types are tested in priority order, and the first type held by exactly one of the
			// two costumes puts that costume first; for example, Season a_ against Normal b_
			// returns -1 at the first step.
			int sortDesc = SortDesc_SellType(a_, b_, eCostumeSellType.Season);
			if (0 != sortDesc) return sortDesc;
			sortDesc = SortDesc_SellType(a_, b_, eCostumeSellType.New);
			if (0 != sortDesc) return sortDesc;
			sortDesc = SortDesc_SellType(a_, b_, eCostumeSellType.Normal);
			if (0 != sortDesc) return sortDesc;
			sortDesc = SortDesc_SellType(a_, b_, eCostumeSellType.EndOfSell);
			if (0 != sortDesc) return sortDesc;
			return 0;
		}

		private static int SortDesc_SellType(cCostumeData a_, cCostumeData b_, eCostumeSellType type_)
		{
			if (a_.CostumeShopIndoData.SellType == type_ && b_.CostumeShopIndoData.SellType == type_)			return 0;
			else if (b_.CostumeShopIndoData.SellType == type_)													return 1;
			else if (a_.CostumeShopIndoData.SellType == type_)													return -1;
			return 0;
		}

		private static int SortDesc_CostumeIndex(cCostumeData a_, cCostumeData b_)
		{
			// Higher index sorts first: 5 against 3 returns -1, so 5 leads.
			if (a_.CostumeIndex < b_.CostumeIndex)			return 1;
			else if (a_.CostumeIndex > b_.CostumeIndex)		return -1;

			return 0;
		}

		private static int SortDesc_Equip(cCostumeData a_, cCostumeData b_)
		{
			// b_ is tested first, so two equipped costumes return 1 here.
			if (b_.IsEquip) return 1;
			else if (a_.IsEquip) return -1;

			return 0;
		}
#endregion

		/// <summary>
		/// Defaults are target Max, character index -1, not owned and no table rows; ownership is
		/// changed only through IsHaving or Assign.
		/// </summary>
		public void Init()
		{
			_costumeIndex	= 0;			
			_charTarget		= eCharacterTarget.Max;
			_charIndex		= -1;
			_shopIndex		= 0;
			_price			= 0;
			_isHaving		= false;
			_costumeInfoData = null;
			_costumeTxtInfoData = null;
			_costumeShopIndoData = null;
		}

		/// <summary>
		/// Builds from a costume table row and gets the character index from DataManager for that
		/// row's target. The shop row is used without a null check, so the costume needs shop table
		/// data.
		/// </summary>
		public void Setup(CostumeInfoData infoData_)
		{
			if (null == infoData_)
			{
				return;
			}

			_costumeIndex		= infoData_.CostumeIndex;

			_charTarget			= infoData_.CharacterTarget;
			_charIndex			= MonoSingleton<DataManager, DontDestroyable>.inst.GetCharacterIndex(_charTarget);

			_costumeInfoData	= infoData_;

			_costumeTxtInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtCostumeInfoData(_costumeIndex);

			_costumeShopIndoData = MonoSingleton<TableManager, DontDestroyable>.inst.SHOP_INFO_COSTUME.GetData(_costumeIndex);

			_shopIndex			= _costumeShopIndoData.ShopIndex;
			_price				= _costumeShopIndoData.Price;
		}

		/// <summary>
		/// Gives the same result as the table-row overload, but first looks up the costume row by
		/// the server record's index; that row is dereferenced without a check.
		/// </summary>
		public void Setup(CostumeData rawData_)
		{
			if (null == rawData_)
			{
				return;
			}

			_costumeIndex = rawData_.CostumeIndex;

			_costumeInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(_costumeIndex);

			_charTarget = _costumeInfoData.CharacterTarget;

			_charIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GetCharacterIndex(_charTarget);

			_costumeTxtInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtCostumeInfoData(_costumeIndex);

			_costumeShopIndoData = MonoSingleton<TableManager, DontDestroyable>.inst.SHOP_INFO_COSTUME.GetData(_costumeIndex);

			_shopIndex = _costumeShopIndoData.ShopIndex;

			_price = _costumeShopIndoData.Price;
		}

		/// <summary>
		/// Copies every field, including ownership, and shares the same table row objects rather
		/// than cloning them.
		/// </summary>
		public void Assign(cCostumeData other_)
		{
			_costumeIndex = other_._costumeIndex;
			_charTarget = other_._charTarget;
			_charIndex = other_._charIndex;
			_shopIndex = other_._shopIndex;
			_price = other_._price;

			_isHaving = other_._isHaving;
			_costumeInfoData = other_._costumeInfoData;
			_costumeTxtInfoData = other_._costumeTxtInfoData;
			_costumeShopIndoData = other_._costumeShopIndoData;
		}

		/// <summary>
		/// All matches every costume, each character category matches only that character's
		/// costumes, and any other value matches none.
		/// </summary>
		public bool CheckSubCategory(eItemSubCategory_Costume subCategory_)
		{
			switch (subCategory_)
			{
			case eItemSubCategory_Costume.All:
				return true;

			case eItemSubCategory_Costume.Ed:
				return (_charTarget == eCharacterTarget.Ed);

			case eItemSubCategory_Costume.Siren:
				return (_charTarget == eCharacterTarget.Siren);

			case eItemSubCategory_Costume.Cain:
				return (_charTarget == eCharacterTarget.Cain);

			case eItemSubCategory_Costume.Rena:
				return (_charTarget == eCharacterTarget.Rena);

			default:
				return false;
			}
		}
	}
}
