using System;

namespace VELDANIA {
    /// <summary>
    /// Enum conversions that fall back to a given value (usually Max) instead of throwing.
    /// </summary>
    public static class EnumUtility {
        public static T ParseEnum<T>( int value, T defaultValue ) where T : struct {
            if( Enum.IsDefined( typeof( T ), value ) ) {
                return (T)Enum.ToObject( typeof( T ), value );
            }
            return defaultValue;
        }

        public static T ParseEnum<T>( string value, T defaultValue ) where T : struct {
            T result;
            if( Enum.TryParse<T>( value, out result ) && Enum.IsDefined( typeof( T ), result ) ) {
                return result;
            }
            return defaultValue;
        }

        /// <summary>
        /// The number stored for the value; the max value is stored as invalidValue.
        /// </summary>
        public static int ConvertToDB<T>( T value, T maxValue, int invalidValue ) where T : struct {
            if( value.Equals( maxValue ) ) {
                return invalidValue;
            }
            return Convert.ToInt32( value );
        }
    }
}
