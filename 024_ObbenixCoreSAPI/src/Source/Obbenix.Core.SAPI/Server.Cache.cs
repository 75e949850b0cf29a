/*
 * Cache keys are built from an ordered list of values. Two keys are equal when both are BaseKey
 * instances whose value arrays match element by element. Hashes combine each value's own hash in
 * order. Compatibility only asks whether two keys have the same number of values with the same
 * runtime type in each position.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradaVel.DataCache
{
    internal class BaseKey : IKey, IEqualityComparer<IKey>
    {
        private const int hash17 = 17;
        private const int hash23 = 23;

        /// <summary>
        /// Array a key values as objects
        /// </summary>
        protected object[] KeyValues { get; private set; }

        /// <summary>
        /// Initalizes a new <see cref="BaseKey"/> with values <paramref name="keyValues"/>
        /// </summary>
        /// <param name="keyValues">key values</param>
        public BaseKey(params object[] keyValues)
        {
            KeyValues = keyValues;
        }

        public bool Equals(IKey x, IKey y)
        {
            BaseKey bx = x as BaseKey;
            BaseKey by = y as BaseKey;

            // SequenceEqual compares position by position using each element's Equals, so the
            // arrays must also have equal length.
            return bx != null && by != null && bx.KeyValues.SequenceEqual(by.KeyValues);
        }

        public override bool Equals(object obj)
        {
            BaseKey key = obj as BaseKey;
            if (key == null)
                return false;

            return Equals(this, key);
        }

        public override int GetHashCode()
        {
            return GetHashCode(this);
        }

        public int GetHashCode(IKey obj)
        {
            int hash = hash17;
            foreach (var value in KeyValues)
            {
                // With values (1, 2) the hash goes 17*23+1 = 392, then 392*23+2 = 9018, so order
                // matters; a null value would throw here.
                hash = hash * hash23 + value.GetHashCode();
            }
            return hash;
        }

        public bool KeyCompatible(IKey key)
        {
            return OnGetKeyCompatible(key);
        }

        protected virtual bool OnGetKeyCompatible(IKey key)
        {
            BaseKey baseKey = key as BaseKey;
            if (baseKey == null || KeyValues.Length != baseKey.KeyValues.Length)
                return false;

            for (int i = 0; i < KeyValues.Length; i++)
            {
                // Only runtime types are compared, so (1, "a") and (5, "b") are compatible, but 1
                // and 1L are not.
                if (!baseKey.KeyValues[i].GetType().Equals(KeyValues[i].GetType()))
                    return false;
            }

            return true;
        }

        public override string ToString()
        {
            return "BaseKey: " + string.Join(",", KeyValues.Select(k => k.ToString()));
        }
    }
}
