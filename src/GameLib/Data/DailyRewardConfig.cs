/*
 * Keeps one daily reward setting as an object whose values are copied once from a
 * DailyRewardConfigStruct and never change afterward, since every setter is private and only the
 * constructor assigns them. It groups a date part, two integer intervals and three start/end pairs
 * labelled normal, return and new.
 */
using VELDANIA;
using System;

namespace GameLib.Data
{
    public class DailyRewardConfig
    {
        /// <summary>
        /// The argument is passed by reference, so the caller's variable is read in place instead
        /// of being copied into the parameter.
        /// </summary>
        public DailyRewardConfig(ref GameLib.Data.DailyRewardConfigStruct rhs)
        {
            this.ReturnDateDiffPart = rhs.ReturnDateDiffPart;
            this.ReturnIntervalValue = rhs.ReturnIntervalValue;
            this.InitializeInterval = rhs.InitializeInterval;
            this.NormalStartDateTime = rhs.NormalStartDateTime;
            this.NormalEndDateTime = rhs.NormalEndDateTime;
            this.ReturnStartDateTime = rhs.ReturnStartDateTime;
            this.ReturnEndDateTime = rhs.ReturnEndDateTime;
            this.NewStartDateTime = rhs.NewStartDateTime;
            this.NewEndDateTime = rhs.NewEndDateTime;
        }

        public DateUtility.eDatePart ReturnDateDiffPart { get; private set; }

        public int ReturnIntervalValue { get; private set; }

        public int InitializeInterval { get; private set; }

        public DateTime NormalStartDateTime { get; private set; }

        public DateTime NormalEndDateTime { get; private set; }

        public DateTime ReturnStartDateTime { get; private set; }

        public DateTime ReturnEndDateTime { get; private set; }

        public DateTime NewStartDateTime { get; private set; }

        public DateTime NewEndDateTime { get; private set; } 
    }
}
