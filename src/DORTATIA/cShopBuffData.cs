/*
 * Holds one shop buff reported by the server: a daily mail, an experience or gold bonus, or a
 * gacha discount. SetUp converts a GoodsFuncData packet and turns its goods function into a shop
 * buff type. Apply copies every field from another instance. Clear ends the buff only by moving
 * its expiry to DateTime.MinValue.
 */
using System;

using Packet.Define;
using Packet.Data;

namespace DORTATIA
{
    [Serializable]
    public class cShopBuffData
    {
		public long SN
		{
			get{ return this._sn; }
			private set{}
		}
		public eShopBuff BuffType
		{
			get{ return this._buffType; }
			private set{}
		}
		public int PresentMailIdx
		{
			get{ return this._presentMailIdx; }
			private set{}
		}
		public DateTime ExpireDateTime
		{
			get{ return this._expireDateTime; }
			private set{}
		}
		public DateTime MailSendDateTime
		{
			get{ return this._mailSendDateTime; }
			private set{}
		}

		private long _sn;
		private eShopBuff _buffType;
		private int _presentMailIdx;
		private DateTime _expireDateTime;
		private DateTime _mailSendDateTime;

		public cShopBuffData()
        {
			
        }

		public void SetUp(GoodsFuncData data_)
        {
			if( data_ == null )
				return;

			this._sn = data_.GoodsFuncSN;
			// The goods-function value goes through GetShopBuffType, so a value with no mapping
			// arrives here as AOS_DailyMail.
			this._buffType = GetShopBuffType( data_.GoodsFunc );
			this._presentMailIdx = data_.PresentMailIndex;
			this._expireDateTime = data_.ExpireDateTme;
			this._mailSendDateTime = data_.MailSendDateTime;
        }

		public void Apply( cShopBuffData data_ )
		{
			if( data_ == null )
				return;
			
			this._sn 				= data_._sn;
			this._buffType			= data_._buffType;
			this._presentMailIdx	= data_._presentMailIdx;
			this._expireDateTime 	= data_._expireDateTime;
			this._mailSendDateTime	= data_._mailSendDateTime;
		}

        /// <summary>
        /// 버프 타입을 강제로 설정 합니다.
        /// </summary>
		public void SetBuffType( eShopBuff shopBuffType_ )
		{
			this._buffType = shopBuffType_;
		}

		public void Clear()
		{
			// Only the expiry changes, so serial number, type and mail fields stay while the buff
			// reads as long expired to anything that checks ExpireDateTime.
			this._expireDateTime = DateTime.MinValue;
		}

		private eShopBuff GetShopBuffType( eGoodsFunc goodsFuncType_ )
		{
			switch( goodsFuncType_ )
			{
			case eGoodsFunc.DailyMail: 		return eShopBuff.AOS_DailyMail;

			case eGoodsFunc.AddExp_50: 		return eShopBuff.AddExp_50;
			case eGoodsFunc.AddExp_100: 	return eShopBuff.AddExp_100;

			case eGoodsFunc.AddGold_50: 	return eShopBuff.AddGold_50;
			case eGoodsFunc.AddGold_100: 	return eShopBuff.AddGold_100;
			case eGoodsFunc.GachaDiscount:	return eShopBuff.GachaDiscount;
			// Any goods function not listed above falls back to the same daily-mail buff type as
			// DailyMail.
			default:						return eShopBuff.AOS_DailyMail;
			}
		}
    }
}
