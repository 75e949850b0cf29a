/*
 * Stores objects in a tree of nested dictionaries keyed by IKey, where the tree depth (keyLength)
 * is taken from the key count of an AddData on an empty cache. AddData, FindFilterData, GetData
 * and ResetCache each lock syncObj and then walk the tree through GetLastDictionary, which returns
 * the dictionary that should hold the last key and rejects paths that are too long or contain keys
 * incompatible with the keys already at that level. A full path addresses one value, while a
 * shorter path lets FindFilterData list the values one level below it. For example, after
 * AddData(x, A, B) and AddData(y, A, C) the tree is {A: {B: x, C: y}}, GetData(A, B) returns x and
 * FindData(A) returns x and y.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelneZa.DataCache
{
    internal class Cache : ICache
    {
        #region Fields

        /// <summary>
        /// Guards _dictCache and keyLength; GetLastDictionary and CheckKeyCompatibility take no
        /// lock and rely on their callers holding it.
        /// </summary>
        private object syncObj = new object();
        /// <summary>
        /// Root level, null until the first add or after a full reset; inner levels are
        /// Dictionary&lt;IKey, object&gt; and leaves hold the stored data.
        /// </summary>
        private Dictionary<IKey, object> _dictCache;
        /// <summary>
        /// Number of keys in a full path; 0 makes GetLastDictionary return null.
        /// </summary>
        private int keyLength;

        #endregion

        #region add data to cache

        public void AddData(object data, params IKey[] keys)
        {
            lock (syncObj)
            {
                var dict = (System.Collections.Generic.IDictionary<IKey, object>)null;
                // On an empty cache the lookup is skipped, so InitCache can set keyLength from
                // this call; otherwise the key count must equal keyLength or
                // InvalidKeySequenceException is thrown.
                if (this._dictCache != null && this._dictCache.Keys.FirstOrDefault() != null)
                {
                    dict = this.GetLastDictionary(true, false, keys);
                }
                // Null means a level on the path is missing. Monitor locks are reentrant, so
                // InitCache locking syncObj again does not block.
                if (dict == null)
                {
                    dict = this.InitCache(keys);
                }
                // Overwrites any value already stored under the same path.
                dict[keys[keys.Length - 1]] = data;
            }
        }

        #endregion

        // Find data by the key
        #region get Data by key

        public object[] FindData(params IKey[] keys)
        {
            return this.FindFilterData<object>(null, keys);
        }

        public object[] FindFilterData(IDataFilter filter, params IKey[] keys)
        {
            return this.FindFilterData<object>(filter, keys);
        }

        public T[] FindData<T>(params IKey[] keys)
        {
            return this.FindFilterData<T>(null, keys);
        }

        /// <summary>
        /// A path shorter than keyLength is allowed: the entry at the last key must be a nested
        /// level, and its direct values are returned. A full path ends at a stored value, so the
        /// result is empty unless that value is itself a dictionary.
        /// </summary>
        public T[] FindFilterData<T>(IDataFilter filter, params IKey[] keys)
        {
            lock (syncObj)
            {
                var result = new List<T>();
                var dict = this.GetLastDictionary(false, false, keys);
                if (dict != null && dict.ContainsKey(keys[keys.Length - 1]) && dict[keys[keys.Length - 1]] is System.Collections.IDictionary)
                {
                    foreach (var data in (dict[keys[keys.Length - 1]] as System.Collections.IDictionary).Values)
                    {
                        // A null filter accepts every value; values not of type T are skipped
                        // rather than cast.
                        if ((filter == null || filter.IsEquals(data)) && data is T)
                        {
                            result.Add((T)data);
                        }
                    }
                }
                return result.ToArray();
            }
        }

        #endregion

        // Get the value of the data by cache key
        #region get data

        public object GetData(params IKey[] keys)
        {
            return this.GetData<object>(keys);
        }

        /// <summary>
        /// Get data from cache.
        /// </summary>
        /// <typeparam name="T">data type</typeparam>
        /// <param name="keys">the keys</param>
        /// <returns>cache object</returns>
        public T GetData<T>(params IKey[] keys)
        {
            lock (syncObj)
            {
                if (this._dictCache == null
                    || this._dictCache.Keys.FirstOrDefault() == null)
                {
                    return default(T);
                }

                var dict = this.GetLastDictionary(false, false, keys);

                if (dict == null)
                {
                    return default(T);
                }
                object data;

                // The stored object is cast to T, so the caller must ask for the type that was
                // stored.
                return dict.TryGetValue(keys[keys.Length - 1], out data) ? (T)data : default(T);
            }
        }

        #endregion

        #region init cache

        /// <summary>
        /// Walks all keys but the last, adding an empty Dictionary for each missing one, and
        /// returns the level where the last key belongs. It overwrites keyLength and checks no
        /// compatibility, so AddData validates the path through GetLastDictionary first.
        /// </summary>
        internal IDictionary<IKey, object> InitCache(params IKey[] keys)
        {
            lock (syncObj)
            {
                if (_dictCache == null)
                {
                    _dictCache = new Dictionary<IKey, object>();
                }

                keyLength = keys.Length;

                IDictionary<IKey, object> dictionary = _dictCache;

                for (int i = 0; i < keys.Length - 1; i++)
                {
                    Dictionary<IKey, object> dict = new Dictionary<IKey, object>();
                    object value;

                    if (dictionary.TryGetValue(keys[i], out value))
                    {
                        dictionary = value as Dictionary<IKey, object>;
                    }
                    else
                    {
                        dictionary.Add(keys[i], dict);
                        dictionary = dict;
                    }
                }
                return dictionary;
            }
        }

        #endregion

        #region GetLastDictionary

        /// <summary>
        /// With checkqualKeyLength the path must have exactly keyLength keys; without it a shorter
        /// prefix is allowed for lookups. Returns null when an intermediate key is missing and
        /// autoCreateDictionary is false.
        /// </summary>
        private IDictionary<IKey, object> GetLastDictionary(bool checkqualKeyLength, bool autoCreateDictionary, params IKey[] keys)
        {
            if (keyLength == 0)
            {
                return null;
            }

            if (keyLength < keys.Length || (checkqualKeyLength && keyLength != keys.Length))
            {
                throw new InvalidKeySequenceException();
            }

            IDictionary<IKey, object> dictionary = _dictCache;

            for (int i = 0; i < keys.Length - 1; i++)
            {
                if (!CheckKeyCompatibility(dictionary, keys[i]))
                {
                    throw new InvalidKeySequenceException();
                }

                if (!dictionary.ContainsKey(keys[i]))
                {
                    if (autoCreateDictionary)
                    {
                        dictionary[keys[i]] = new Dictionary<IKey, object>();
                    }
                    else
                    {
                        return null;
                    }
                }

                dictionary = dictionary[keys[i]] as IDictionary<IKey, object>;
            }

            // The last key is checked for compatibility but need not exist yet.
            if (!CheckKeyCompatibility(dictionary, keys[keys.Length - 1]))
            {
                throw new InvalidKeySequenceException();
            }

            return dictionary;
        }

        #endregion

        #region CheckKeyCompatibility

        /// <summary>
        /// An empty level accepts any key; otherwise the decision is left to KeyCompatible on
        /// whichever key the dictionary enumerates first.
        /// </summary>
        private bool CheckKeyCompatibility(IDictionary<IKey, object> dict, IKey key)
        {
            IKey k = dict.Keys.FirstOrDefault();

            if (k == null)
            {
                return true;
            }

            return k.KeyCompatible(key);
        }

        #endregion

        #region Clear cache

        void ICache.ResetCache(params IKey[] keys)
        {
            lock (syncObj)
            {
                if (_dictCache == null)
                {
                    return;
                }

                // Passing no keys drops the whole tree and resets keyLength, so the next AddData
                // may choose a new depth.
                if (keys.Length == 0)
                {
                    _dictCache = null;
                    keyLength = 0;
                    return;
                }

                IDictionary<IKey, object> dictionary = GetLastDictionary(false, false, keys);

                object data;
                if (dictionary != null && dictionary.TryGetValue(keys[keys.Length - 1], out data))
                {
                    // A nested level is emptied but its key stays in its parent; a stored value is
                    // removed together with its key.
                    var subDictionary = data as Dictionary<IKey, object>;
                    if (subDictionary != null)
                    {
                        subDictionary.Clear();
                    }
                    else
                    {
                        dictionary.Remove(keys[keys.Length - 1]);
                    }
                }
            }
        }

        #endregion
    }

    public class DataCacheException : Exception
    {
        public DataCacheException() : base() { }
        public DataCacheException(string message) : base(message) { }
        public DataCacheException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Thrown by GetLastDictionary when a path is longer than keyLength, has the wrong length where
    /// an exact one is required, or holds a key incompatible with its level.
    /// </summary>
    public class InvalidKeySequenceException : DataCacheException
    {
        public InvalidKeySequenceException() : base("Invalid key sequence") { }
    }
}
