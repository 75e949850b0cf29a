/*
 * Caches objects in a tree of nested Dictionary<IKey, object> levels addressed by a sequence of
 * keys. Every key except the last selects a nested level, and the last key holds the data.
 * InitCache builds missing levels and records the depth in keyLength. GetLastDictionary walks an
 * existing path and rejects sequences that are too long or whose keys are incompatible with a
 * level's existing keys. The Find methods expect the value under the last key to be a dictionary
 * and return its values.
 */
namespace DradaVel.DataCache;

using System.Collections.Generic;
using System.Linq;

internal class Cache : ICache
{
    /// <summary>
    /// Root of the tree. It stays null until the first AddData, and ResetCache with no keys sets it
    /// back to null.
    /// </summary>
    private Dictionary<IKey, object> _dictCache;

    /// <summary>
    /// Depth set by the latest InitCache. A value of 0 means nothing has been added yet.
    /// </summary>
    private int keyLength = 0;

    public void AddData(object data, params IKey[] keys)
    {
        IDictionary<IKey, object> dict = null;
        // An existing tree is walked with an exact-length check, so adding with a different number
        // of keys than the stored depth throws.
        if (this._dictCache != null && this._dictCache.Keys.FirstOrDefault() != null)
        {
            dict = GetLastDictionary(true, false, keys);
        }

        if (dict == null)
        {
            // A null result means some intermediate level is missing, and InitCache creates it.
            // For example, keys (A,B) on an empty cache create root[A] and then store root[A][B] =
            // data.
            dict = InitCache(keys);
        }

        dict[keys[keys.Length - 1]] = data;
    }

    public object[] FindData(params IKey[] keys)
    {
        return FindFilterData<object>(null, keys);
    }

    public object[] FindFilterData(IDataFilter filter, params IKey[] keys)
    {
        return FindFilterData<object>(filter, keys);
    }

    public T[] FindData<T>(params IKey[] keys)
    {
        return FindFilterData<T>(null, keys);
    }

    /// <summary>
    /// Shorter sequences are allowed. With depth 3 stored, FindData(A,B) returns the values of
    /// root[A][B] that pass the filter and are of type T, and other values are skipped.
    /// </summary>
    public T[] FindFilterData<T>(IDataFilter filter, params IKey[] keys)
    {
        List<T> result = new List<T>();

        var dict = GetLastDictionary(false, false, keys);

        if (dict != null && dict.ContainsKey(keys[keys.Length - 1]))
        {
            foreach (object r in (dict[keys[keys.Length - 1]] as System.Collections.IDictionary).Values)
            {
                if ((filter == null || filter.IsEquals(r)) && r is T)
                {
                    result.Add((T)r);
                }
            }
        }

        return result.ToArray();
    }

    public object GetData(params IKey[] keys)
    {
        return GetData<object>(keys);
    }

    public T GetData<T>(params IKey[] keys)
    {
        // A cache that is null or empty returns default(T) without walking.
        if (_dictCache == null || this._dictCache.Keys.FirstOrDefault() == null)
        {
            return default(T);
        }

        var dict = GetLastDictionary(false, false, keys);
        if (dict == null)
        {
            return default(T);
        }

        if (dict.TryGetValue(keys[keys.Length - 1], out object value))
        {
            // The cast throws InvalidCastException when the stored object is not a T.
            return (T)value;
        }

        return default(T);
    }

    internal IDictionary<IKey, object> InitCache(params IKey[] keys)
    {
        if (_dictCache == null)
        {
            _dictCache = new Dictionary<IKey, object>();
        }

        this.keyLength = keys.Length;
        IDictionary<IKey, object> dict = _dictCache;
        // Reuses existing levels and creates only the missing ones. The loop stops before the last
        // key, whose level is returned.
        for (int i = 0; i < keys.Length - 1; i++)
        {
            var d = new Dictionary<IKey, object>();
            if (dict.TryGetValue(keys[i], out object value))
            {
                dict = value as Dictionary<IKey, object>;
            }
            else
            {
                dict.Add(keys[i], d);
                dict = d;
            }
        }

        return dict;
    }

    internal IDictionary<IKey, object> GetLastDictionary(bool checkqualKeyLength, bool autoCreateDictionary, params IKey[] keys)
    {
        // Returning null here tells callers that nothing has been initialised.
        if (this.keyLength == 0 || _dictCache == null) return null;

        // A sequence longer than the stored depth is always invalid. With checkqualKeyLength set,
        // the length must match exactly.
        if (this.keyLength < keys.Length || (checkqualKeyLength && this.keyLength != keys.Length))
        {
            throw new InvalidKeySequenceException();
        }

        IDictionary<IKey, object> dict = _dictCache;
        for (int i = 0; i < keys.Length - 1; i++)
        {
            // Each level is checked against one of its existing keys, so keys of incompatible
            // kinds cannot share a depth.
            if (!this.CheckKeyCompatibility(dict, keys[i]))
            {
                throw new InvalidKeySequenceException();
            }

            if (!dict.ContainsKey(keys[i]))
            {
                if (autoCreateDictionary)
                {
                    dict[keys[i]] = new Dictionary<IKey, object>();
                }
                else
                {
                    return null;
                }
            }

            dict = dict[keys[i]] as IDictionary<IKey, object>;
        }

        // The last key must also suit the level it would be stored in.
        if (!this.CheckKeyCompatibility(dict, keys[keys.Length - 1]))
        {
            throw new InvalidKeySequenceException();
        }

        return dict;
    }

    private bool CheckKeyCompatibility(IDictionary<IKey, object> dict, IKey key)
    {
        var k = dict.Keys.FirstOrDefault();
        // An empty level accepts any key.
        if (k == null) return true;
        return k.KeyCompatible(key);
    }

    void ICache.ResetCache(params IKey[] keys)
    {
        if (_dictCache == null)
            return;

        // No keys drops the whole tree. keyLength is left as it was.
        if (keys.Length == 0)
        {
            _dictCache = null;
            return;
        }

        var dict = GetLastDictionary(false, false, keys);
        if (dict != null && dict.TryGetValue(keys[keys.Length - 1], out object value))
        {
            // A nested level is emptied but keeps its entry, while a leaf value is removed.
            if (value is Dictionary<IKey, object> d)
            {
                d.Clear();
            }
            else
            {
                dict.Remove(keys[keys.Length - 1]);
            }
        }
    }
}
