/*
 * Cache key built from an ordered array of values. Equality compares the arrays element by
 * element, and the hash folds each element in with the factors 17 and 23. KeyCompatible instead
 * checks only that two keys have the same length and the same runtime type at each position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelneZa.DataCache
{
    internal class BaseKey : IKey, IEqualityComparer<IKey>
    {
        private const int hash17 = 17;
        private const int hash23 = 23;

        protected object[] KeyValues { get; private set; }

        public BaseKey(params object[] keyValues)
        {
            this.KeyValues = keyValues;
        }

        #region EqualityComparer

        public bool Equals(IKey x, IKey y) // For IEqualityComparer
        {
            var keyValuesX = x as BaseKey;
            var keyValuesY = y as BaseKey;

            // SequenceEqual uses each element's Equals. Keys of different subclasses with equal
            // values count as equal.
            return (keyValuesX != null && keyValuesY != null && keyValuesX.KeyValues.SequenceEqual(keyValuesY.KeyValues));
        }
        public override bool Equals(object obj) // For key for dictionary comparer
        {
            var key = obj as BaseKey;
            if (key == null) return false;

            return this.Equals(this, key);
        }

        public override int GetHashCode()
        {
            return GetHashCode(this);
        }

        public int GetHashCode(IKey obj)
        {
            // Example: values (1, 2) give 17*23+1 = 392, then 392*23+2 = 9018.
            int result = hash17;
            foreach (var kv in this.KeyValues)
            {
                result = result * hash23 + kv.GetHashCode();
            }

            return result;
        }

        #endregion

        #region get KeyCompatible

        public bool KeyCompatible(IKey key)
        {
            return this.OnGetKeyCompatible(key);
        }

        /// <summary>
        /// Values are ignored: (date1, date2) is compatible with (date3, date4), but not with
        /// (date1) or (date1, 5).
        /// </summary>
        protected virtual bool OnGetKeyCompatible(IKey key)
        {
            var keyValue = key as BaseKey;
            if (keyValue == null || this.KeyValues.Length != keyValue.KeyValues.Length)
            {
                return false;
            }
            for (int i = 0; i < this.KeyValues.Length; i++)
            {
                if (!keyValue.KeyValues[i].GetType().Equals(this.KeyValues[i].GetType()))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        public override string ToString()
        {
            return "BaseKey: " + String.Join(",", this.KeyValues.Select(k => k.ToString()));
        }
    }
}
