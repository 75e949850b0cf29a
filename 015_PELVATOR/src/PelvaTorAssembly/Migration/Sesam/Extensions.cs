using System;
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Sesam
{
    public static class Extensions
    {
        /// <summary>
        /// Will try to get the existing value, given the key or will add a new default value
        /// for the given key and create a new dictionary-value that gets returned.
        /// </summary>
        /// <typeparam name="TKey"> The key-type of the dictionary. </typeparam>
        /// <typeparam name="TValue"> The value-type of the dictionary. </typeparam>
        /// <param name="dictionary"> The dictionary. </param>
        /// <param name="key"> The key to find the corresponding value. </param>
        /// <param name="valueCreator"> The delegate that will create a new value if no value could be found. </param>
        /// <returns> The found value or the newly created one. </returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> valueCreator)
        {
            if (!dictionary.TryGetValue(key, out TValue foundValue))
            {
                foundValue = valueCreator();
                dictionary.Add(key, foundValue);
            }

            return foundValue;
        }
    }
}
