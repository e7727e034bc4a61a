/*
 * Keeps the client's copy of one purchase-limit record. SetUp fills it from a BuyLimitData packet,
 * and CheckBuyLimitClear zeroes the count once the stored update time falls in an earlier calendar
 * month.
 */
using UnityEngine;
using System;

using Packet.Define;
using Packet.Data;

namespace DORTATIA
{
    [Serializable]
    public class cBuyLimitData
    {
        public Guid UniqueId
        {
            get { return this._uniqueId;}
            private set { }
        }
        public int Count
        {
            get { return this._count; }
            private set { }
        }
        public DateTime UpdateDateTime
        {
            get { return this._updateDateTime; }
            private set { }
        }
        public eConstraintType ConstraintType
        {
            get { return this._constraintType; }
            private set { }
        }

        Guid _uniqueId;
        int _count;
        DateTime _updateDateTime;
        eConstraintType _constraintType;

        static readonly int EMPTY_BUY_LIMIT_COUNT = 0;

        public cBuyLimitData()
        {
            
        }

        public void SetUp(BuyLimitData data_)
        {
            // A null packet leaves the earlier values, or the defaults of a new instance, as they
            // are.
            if( data_ == null )
                return;

            this._uniqueId = data_.UniqueId;
            this._count = data_.Count;
            this._updateDateTime = data_.UpdateDateTime;
            this._constraintType = data_.ConstraintType;
        }

        /// <summary>
        /// 구입 제한 월 단위 초기화
        /// </summary>
        public void CheckBuyLimitClear()
        {
            DateTime _now = DateTime.Now;

            // Only year and month are compared, against local time. A stored December against a
            // current January resets through the year test, and March against April of the same
            // year resets through the month test. Any day of the current month keeps the count.
            if( this._updateDateTime.Year < _now.Year ||
                ( this._updateDateTime.Year == _now.Year && this._updateDateTime.Month < _now.Month ) )
            {
                this._count = EMPTY_BUY_LIMIT_COUNT;
                this._updateDateTime = VELDANIA.DateUtility.XMLSafeConvertToDateTime(DateTime.Now, false);
            }
        }

    }
}
