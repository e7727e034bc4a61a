/*
 * Daily reward timing: three DateTime windows and integer intervals.
 */
using VELDANIA;
using System;

namespace GameLib.Data
{
    public struct DailyRewardConfigStruct
    {
        /// <summary>
        /// The unit DateUtility.DateDiff counts crossed boundaries in; any part other than Day,
        /// Hour or Minute counts seconds.
        /// </summary>
        public DateUtility.eDatePart ReturnDateDiffPart;
        public int ReturnIntervalValue;
        public int InitializeInterval;
        public DateTime NormalStartDateTime;
        public DateTime NormalEndDateTime;
        public DateTime ReturnStartDateTime;
        public DateTime ReturnEndDateTime;
        public DateTime NewStartDateTime;
        public DateTime NewEndDateTime;
    }
}
