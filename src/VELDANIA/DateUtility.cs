using System;

namespace VELDANIA {
    public static class DateUtility {
        public enum eDatePart {
            Day,
            Hour,
            Minute,
            Second,
        }

        public static bool IsSameDay( this DateTime lhs, DateTime rhs ) {
            return lhs.Date == rhs.Date;
        }

        /// <summary>
        /// A date that XML serialization writes and reads back unchanged: kept as given (local),
        /// or as UTC when isUtc is set.
        /// </summary>
        public static DateTime XMLSafeConvertToDateTime( DateTime dateTime, bool isUtc ) {
            return DateTime.SpecifyKind( dateTime, isUtc ? DateTimeKind.Utc : DateTimeKind.Unspecified );
        }

        /// <summary>
        /// As SQL's DATEDIFF: the number of datePart boundaries crossed from start to end
        /// (negative when end is earlier); 23:59 to 00:01 the next day is one day.
        /// </summary>
        public static int DateDiff( eDatePart datePart, DateTime start, DateTime end ) {
            var unit = TimeSpan.TicksPerSecond;
            switch( datePart ) {
                case eDatePart.Day:
                    unit = TimeSpan.TicksPerDay;
                    break;
                case eDatePart.Hour:
                    unit = TimeSpan.TicksPerHour;
                    break;
                case eDatePart.Minute:
                    unit = TimeSpan.TicksPerMinute;
                    break;
            }
            return (int)( end.Ticks / unit - start.Ticks / unit );
        }
    }
}
