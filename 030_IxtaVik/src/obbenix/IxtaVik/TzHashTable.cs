/*
 * Pairs a Hashtable for lookup by key with an ArrayList of keys in insertion order, so entries can
 * be reached by key or by position. Inserts, removals and Clear update both collections, and
 * enumeration hands the ordered key list to TzEnumerator, while Keys and Values come from the
 * Hashtable in its own order.
 */
using System;
using System.Collections;

namespace IxtaVik
{
    [Serializable]
    public class TzHashTable : IEnumerable
    {
        #region Fields

        private Hashtable hash;
        private ArrayList list;

        #endregion

        #region Constructors/Destructor

        public TzHashTable()
        {
            hash = new Hashtable();
            list = new ArrayList();
        }

        public TzHashTable(int count)
        {
            hash = new Hashtable(count);
            list = new ArrayList(count);
        }

        #endregion

        #region Properties

        public object this[object key]
        {
            get
            {
                return hash[key];
            }
            set
            {
                // Only a new key is appended to the order list, so overwriting a value keeps its
                // position.
                if (!hash.ContainsKey(key))
                {
                    list.Add(key);
                }
                hash[key] = value;
            }
        }

        public ICollection Keys
        {
            get
            {
                return hash.Keys;
            }
        }

        public ICollection Values
        {
            get
            {
                return hash.Values;
            }
        }

        public int Count
        {
            get
            {
                return hash.Count;
            }
        }

        #endregion

        #region Methods

        public int GetIndex(object key)
        {
            return list.IndexOf(key);
        }

        public object GetValueByIndex(int index)
        {
            // index follows insertion order; out of range, the ArrayList throws
            // ArgumentOutOfRangeException.
            return hash[list[index]];
        }

        public void Clear()
        {
            hash.Clear();
            list.Clear();
        }

        public bool Add(object key, object value)
        {
            // A duplicate key throws in Hashtable.Add before the list changes, so both collections
            // stay in step.
            hash.Add(key, value);
            list.Add(key);
            return true;
        }

        public bool Remove(object key)
        {
            // Removing a key that is absent changes neither collection.
            hash.Remove(key);
            list.Remove(key);
            return true;
        }

        public bool ContainsKey(object key)
        {
            return hash.ContainsKey(key);
        }

        public bool ContainsValue(object value)
        {
            return hash.ContainsValue(value);
        }

        #endregion

        #region IEnumerable

        public IEnumerator GetEnumerator()
        {
            return new TzEnumerator(list);
        }
        #endregion
    }
}
