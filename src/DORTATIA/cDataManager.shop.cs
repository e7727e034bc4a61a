/*
 * Shop data model built from server packets. cShopData copies one CustomGoods packet, normalizes
 * product id, gamble play type and description markup, and wraps each content entry in a
 * cContentsData. cGroupShopData holds a goods group that refers to goods by SN list. The private
 * setters have empty bodies, so values change only through SetUp, Apply and CheckSalesComplete.
 * CheckSalesComplete recomputes IsSalesComplete from the current clock and the buy-limit records
 * in DataManager.inst, so it needs calling before that flag is read.
 */
using System;
using System.Collections.Generic;

namespace DORTATIA
{
	#region Class

	/// <summary> 현 EventType에서 사용하는 Mail 내용 </summary>
	[Serializable]
	public class cContentsData
	{
		#region member Field

		#region serialized
		private Packet.DataType.eRewardType _rewardType;
		private int _value;
		/// <summary>
		/// Stored as a byte, so a count runs from 0 to 255; the Count property widens it to int.
		/// </summary>
		private byte _count;
		#endregion serialized

		#endregion member Field

		#region Properity/Controller
		public Packet.DataType.eRewardType RewardType
		{
			get{ return _rewardType; }
			private set{}
		}

		public int Value
		{
			get{ return _value; }
			private set{}
		}

		public int Count
		{
			get{ return _count; }
			private set{}
		}
		#endregion Properity/Controller

		#region Splitter
		public void SetUp( Packet.Data.CustomContents data_ )
		{
			// A null packet leaves the previous values, which are the type defaults for a new
			// instance.
			if( data_ == null ) {
				// 세팅하려는 Shop Goods 내용 Data가 없습니다. Shop Content Data 초기화 실패
				return;
			}

			_rewardType = data_.RewardType;
			_value = data_.Value;
			_count = data_.Count;
		}
		#endregion Splitter
	}

	[Serializable]
	public class cShopData
	{
		#region member Field
		#region serialized
			private System.Guid _uniqueId;						//! Unique Guid
			private int _sn;											//! 상품(개별상품) Serial Number
			private int _updateSequence;								//! 업데이트 회차
			private string _productId;									//! 모바일 상품코드
			private Packet.Define.eShopCategory _categoryType;			//! 상품분류타입
			private Packet.Define.eShopTagType _tagType;				//! tag type
			private string _name;										//! 상품명
			private Packet.Define.eImageType _resourceLoadType;			//! 리소스 로드타입
			private string _resource;									//! 리소스 이름 또는 어셋번들 경로
			private string _shopDes;									//! 상점 설명
			private string _bonusDes;									//! 보너스 설명
			private decimal _price;										//! 가격
			private Packet.Define.eShopMoneyType _moneyType;			//! 결제금액 타입
			private eGamblePlayType _gamblePlayType;					//! 게임플레이 형태
			private byte _sortIdx;										//! 정렬 순서
			private Packet.Define.eGoodsFunc _goodsFuncType;			//! 상품기능 타입
			private short _goodsFuncTime;								//! 상품기능 유효시간
			private int _goodsFuncMailIdx;								//! 상품기능 메일 Index
			private DateTime _salesStartDateTime;						//! 판매 시작일시
			private DateTime _salesEndDateTime;							//! 판매 종료일시
			private Packet.Define.eBuyLimitType _buyLimitType;			//! 구매제한 조건
			private short _buyLimit;									//! 구매제한 수량
		
			//* 서버에서는 아에 보상 데이터를 내려주는 것이 아닌 포장자체를 MailMessage에서 가져가게 함으로 특별히 필요한 내용은 아니나, 일단은 보상정보로 가져가도록 함
			private bool _isSalesComplete;								//! 구매제한 조건에 의해 더이상 구매할 수 없는 상태가 되었는지?
			private List<cContentsData> _listContentsData;				//! 포장 상품의 내용물 정보

		#endregion serialized
		#endregion member Field


		#region Unity & Other Event
		public cShopData()
		{
			// -1 marks an instance that SetUp has not filled; a null packet in SetUp leaves it at
			// -1.
			_sn = -1;
		}
		#endregion Unity & Other Event


		#region Properity/Controller
		public System.Guid UniqueId
		{
			get { return _uniqueId; }
			private set { }
		}

		public int SN
		{
			get { return _sn; }
			private set { }
		}
		public int UpdateSequence
		{
			get { return _updateSequence; }
			private set { }
		}

		public string ProductId
		{
			get { return _productId;}
			private set { }
		}

		public Packet.Define.eShopCategory Category
		{
			get {return _categoryType;}
			private set { }
		}

		public Packet.Define.eShopTagType Tag
		{
			get { return _tagType; }
			private set { }
		}

		public string Name
		{
			get {return _name;}
			private set { }
		}

		public Packet.Define.eImageType ResourceLoadType
		{
			get {return _resourceLoadType;}
			private set { }
		}

		public string Resource
		{
			get {return _resource;}
			private set { }
		}

		public string ShopDes
		{
			get {return _shopDes;}
			private set { }
		}

		public string BonusDes
		{
			get { return _bonusDes; }
			private set { }
		}

		public decimal Price
		{
			get {return _price;}
			private set { }
		}

		public Packet.Define.eShopMoneyType MoneyType
		{
			get {return _moneyType;}
			private set { }
		}

		public eGamblePlayType GamblePlayType
		{
			get {return _gamblePlayType;}
			private set { }
		}

		public int SortIdx
		{
			get {return _sortIdx;}
			private set { }
		}

		public Packet.Define.eGoodsFunc GoodsFuncType
		{
			get {return _goodsFuncType;}
			private set { }
		}

		public short GoodsFuncTime
		{
			get {return _goodsFuncTime;}
			private set { }
		}

		public int GoodSFuncMailIdx
		{
			get { return _goodsFuncMailIdx; }
			private set { }
		}

		public DateTime SalesStartDateTime
		{
			get {return _salesStartDateTime;}
			private set { }
		}

		public DateTime SalesEndDateTime
		{
			get {return _salesEndDateTime;}
			private set { }
		}

		public Packet.Define.eBuyLimitType BuyLimitType
		{
			get {return _buyLimitType;}
			private set { }
		}

		public short BuyLimit
		{
			get {return _buyLimit;}
			private set { }
		}

		public bool IsSalesComplete
		{
			get {return _isSalesComplete;}
			private set { }
		}

		public List<cContentsData> ListContentsData
		{
			get {return _listContentsData;}
			private set { }
		}
		#endregion Properity/Controller


		#region Splitter
		public void SetUp( Packet.Data.CustomGoods data_ )
		{
			if( data_ == null ) {
				// 세팅하려는 Shop Goods Data가 없습니다. Shop Goods Data 초기화 실패
				return;
			}

			_uniqueId = data_.UniqueId;
			_sn = data_.SN;
			_updateSequence = data_.UpdateSequence;
			// A null or empty product id is stored as the string "0".
			_productId = GetProductId( data_.ProductId );
			_categoryType = data_.ShopCategory;
			_tagType = data_.ShopTagType;
			_name = data_.Name;
			_resourceLoadType = data_.ImageType;
			_resource = data_.Image;
			// Description text arrives with tag tokens that ParseString turns into newlines and
			// commas.
			_shopDes = ParseString( data_.Description );
			_bonusDes = ParseString( data_.BonusDescription );
			_price = data_.Price;
            
			_moneyType = data_.PaymentMethods;

			// An empty type becomes eGamblePlayType.Max; anything else is parsed through
			// Util.ParseEnum.
			_gamblePlayType = GetGamblePlayType( data_.GamblePlayType );
			_sortIdx = data_.SortedIndex;
			_goodsFuncType = data_.GoodsFunc;
			_goodsFuncTime = data_.GoodsFuncTime;
			_goodsFuncMailIdx = data_.GoodsFuncMailIndex;
			_salesStartDateTime = data_.SalesStartDateTime;
			_salesEndDateTime = data_.SalesEndDateTime;
			_buyLimitType = data_.BuyLimitType;
			_buyLimit = data_.BuyLimit;


			// Rebuilt on every SetUp, so repeated calls replace the contents instead of appending,
			// and entries keep the packet's order.
			_listContentsData = new List<cContentsData>();

			for( int i = 0; i < data_.ContentsList.Count; i++ ) {
			
				cContentsData contentsData = new cContentsData();
				contentsData.SetUp( data_.ContentsList[i] );
				
				_listContentsData.Add( contentsData );
            }
		}

		/// <summary>
		/// The sale counts as finished when the end time is earlier than DateTime.Now or the
		/// monthly buy limit is reached. Otherwise the flag is cleared again, so a later call can
		/// reopen an item whose limit count has dropped.
		/// </summary>
		public void CheckSalesComplete()
		{
			if( _salesEndDateTime < DateTime.Now ) { // 판매 기한 지남
            
				_isSalesComplete = true;
			} else if( CheckBuyLimit() ) {
            
				_isSalesComplete = true;
            } else {

				_isSalesComplete = false;
            }
		}

		private string GetProductId(string productId_)
		{
            if( productId_.IsNullOrEmptyString() ) {
            
                return "0";
            }

			return productId_;
        }

		private eGamblePlayType GetGamblePlayType( string type_ )
		{
			if( type_.IsNullOrEmptyString() )
				return eGamblePlayType.Max;

			return Util.ParseEnum<eGamblePlayType>( type_, false, true );
		}

		private bool CheckBuyLimit()
		{
			// Only monthly limits with a positive quantity are checked, and only when
			// DataManager.inst already holds a single-constraint record for this goods id. That
			// existence check comes first so the dictionary lookup below finds its key.
			if( _buyLimitType == Packet.Define.eBuyLimitType.Months && 
				_buyLimit > 0 &&
				DataManager.inst.IsExistBuyLimit( Packet.Define.eConstraintType.Single, _uniqueId ) )
			{
				// 구매한적이 있으며, 구매 제한에 걸리는지 체크
				cBuyLimitData buyLimitData = DataManager.inst.DicBuyLimitList[_uniqueId];

				if( buyLimitData == null )
					return false;

				// For example, a limit of 3 with 3 purchases recorded blocks the item, while 2
				// recorded still allows one more.
				if( buyLimitData.Count >= _buyLimit )
					return true;	// 구매 제한에 걸림
            }

			return false;			// 구매 가능
        }

		private string ParseString( string src_ )
		{
			// Only these four spellings are replaced. For example, "A<BR>B<Comma>C" becomes "A", a
			// newline, then "B,C".
			string fixStr = src_.Replace( "<BR>" , "\n" );
			fixStr = fixStr.Replace( "<br>" , "\n" );
			fixStr = fixStr.Replace( "<COMMA>" , "," );
			fixStr = fixStr.Replace( "<Comma>" , "," );

			return fixStr;
		}
		#endregion Splitter
	}

	[Serializable]
	public class cGroupShopData
	{
		#region member Field
		#region serialized
		private System.Guid _uniqueId;					//! Unique ID
		private int _sn;								//! group Serial Number
		private int _buyLimit;							//! 구매제한 수량
		private string _name;							//! 상품군 명칭
		private bool _targetSale;
		private DateTime _startDateTime;				//! 판매시작 일시
		private DateTime _endDateTime;					//! 판매종료 일시
		private List<int> _listShopSN;					//! 상품 리스트
		private Packet.Define.ePopupType _popupType;
		#endregion serialized
		#endregion member Field


		#region Properity/Controller
		public System.Guid UniqueId
		{
			get { return _uniqueId; }
			private set { }
		}

		public int SN
		{
			get { return _sn; }
			private set { }
		}

		public int BuyLimit
		{
			get { return _buyLimit; }
			private set { }
		}

		public string Name
		{
			get { return _name; }
			private set { }
		}

		public bool TargetSale
		{
			get { return _targetSale; }
			private set { }
		}
		 
		public DateTime StartDateTime
		{
			get { return _startDateTime; }
			private set { }
		}

		public DateTime EndDateTime
		{
			get { return _endDateTime; }
			private set { }
		}

		public List<int> ListShopSN
		{
			get { return _listShopSN; }
			private set { }
		}

		public Packet.Define.ePopupType PopupType
		{
			get { return _popupType; }
			private set { }
		}
		#endregion Properity/Controller


		#region Splitter
		/// <summary>
		/// Copies a goods group packet. The goods SN list is kept as the packet's own list
		/// reference, not a copy.
		/// </summary>
		public void SetUp( Packet.Data.CustomGoodsGroup data_ )
		{
			if( data_ == null ) {
				// 세팅하려는 Shop Goods Group Data가 없습니다. Shop Goods Group Data 초기화 실패
				return;
			}

			_uniqueId = data_.GroupUniqueId;
			_sn = data_.GroupSN;
			_buyLimit = data_.BuyLimit;
			_name = data_.Name;
			_targetSale = data_.TargetSale;
			_startDateTime = data_.StartDateTime;
			_endDateTime = data_.EndDateTime;
			_listShopSN = data_.GoodsSNList;
			_popupType = data_.PopupType;
		}

		/// <summary>
		/// Copies every field from another group. The SN list is shared with the source, so a
		/// change through one group shows in both.
		/// </summary>
		public void Apply( cGroupShopData data_ )
		{
			if( data_ == null ) {
			
				return;
			}

			_uniqueId = data_._uniqueId;
			_sn = data_._sn;
			_buyLimit = data_._buyLimit;
			_name = data_._name;
			_targetSale = data_.TargetSale;
			_startDateTime = data_._startDateTime;
			_endDateTime = data_._endDateTime;
			_listShopSN = data_._listShopSN;
			_popupType = data_._popupType;
		}
		#endregion Splitter
	}

	#endregion Class
	
}
