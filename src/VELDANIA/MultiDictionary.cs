/*
 * Groups values by key in one list per key, made on a key's first Add and kept even when Remove
 * empties it; duplicates and insertion order are kept.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VELDANIA {
    /// <summary>
    /// A dictionary that keeps several values per key.
    /// </summary>
    public class MultiDictionary<TKey, TValue> {
        private Dictionary<TKey, List<TValue>> Map = new Dictionary<TKey, List<TValue>>();

        public void Add( TKey key, TValue value ) {
            List<TValue> values;
            if( !Map.TryGetValue( key, out values ) ) {
                values = new List<TValue>();
                Map.Add( key, values );
            }
            values.Add( value );
        }

        public bool Remove( TKey key, TValue value ) {
            List<TValue> values;
            // False if the key or value is missing; removes only the first equal value.
            return Map.TryGetValue( key, out values ) && values.Remove( value );
        }

        public void Clear() {
            Map.Clear();
        }

        public ReadOnlyCollection<TValue> EqualRange( TKey key ) {
            List<TValue> values;
            if( !Map.TryGetValue( key, out values ) ) {
                // An unknown key gives an empty collection and adds no map entry.
                values = new List<TValue>();
            }
            return values.AsReadOnly();
        }
    }
}
