/*
 * Keeps update items in an ordered list and in a Hashtable that maps each lowercased non-archived
 * file name to the items sharing it, so items can be found by position or by file name ignoring
 * case. Add and both remove methods update both structures. Sort reorders only the list, and
 * enumeration walks the list.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using IxtaVik;

namespace EvriFen
{
    public class TzUpdateItemAttributeCollection : IEnumerable<TzUpdateItemAttribute>
    {
        private List<TzUpdateItemAttribute> m_items;

        /// <summary>
        /// The value for each key is a List, since several items can share a name. Keys stay after
        /// their list empties.
        /// </summary>
        private Hashtable m_htNotArchNames = new Hashtable();

        public TzUpdateItemAttributeCollection()
        {
            m_items = new List<TzUpdateItemAttribute>();
        }

        public void Add(TzUpdateItemAttribute item)
        {
            AddToHash(item);

            m_items.Add(item);
        }

        public void AddRange(IEnumerable<TzUpdateItemAttribute> items)
        {
            foreach (TzUpdateItemAttribute item in items)
                Add (item);
        }

        public void Clear()
        {
            this.m_htNotArchNames.Clear();
            this.m_items.Clear();
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public TzUpdateItemAttribute this[int index]
        {
            get { return m_items[index]; }
        }

        public TzUpdateItemAttribute this[TzFileInfo fileInfo]
        {
            get 
            {
                // Returns the earliest-added item still present under that name; lowercasing both
                // sides makes Setup.EXE match setup.exe. The Count check covers keys whose lists
                // are empty.
                if (this.m_htNotArchNames.Contains (fileInfo.NonArchivedName.ToLower()) && (this.m_htNotArchNames [fileInfo.NonArchivedName.ToLower()] as List<TzUpdateItemAttribute>).Count > 0)
                    return (this.m_htNotArchNames [fileInfo.NonArchivedName.ToLower()] as List<TzUpdateItemAttribute>) [0];
                    
                return null; 
            }
        }

        public void RemoveAt(int index)
        {
            // The item is removed from the hash first, because this[index] needs it still in the
            // list.
            RemoveFromHash(this[index]);
            m_items.RemoveAt(index);
        }

        public void Remove(TzUpdateItemAttribute item)
        {
            RemoveFromHash(item);
            m_items.Remove(item);
        }

        /// <summary>
        /// Hash lists keep their insertion order; only the list is sorted.
        /// </summary>
        public void Sort()
        {
            m_items.Sort();
        }

        #region IEnumerable<TzUpdateItemAttribute> Members

        IEnumerator<TzUpdateItemAttribute> IEnumerable<TzUpdateItemAttribute>.GetEnumerator()
        {
            return this.m_items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.m_items.GetEnumerator();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Removes only this instance from its name's list and keeps the key.
        /// </summary>
        private void RemoveFromHash(TzUpdateItemAttribute updateItem)
        {
            (this.m_htNotArchNames [updateItem.FileInfo.NonArchivedName.ToLower()] as List<TzUpdateItemAttribute>).Remove (updateItem);
        }

        private void AddToHash(TzUpdateItemAttribute item)
        {
            // The first item with a given name creates that name's list.
            if (!m_htNotArchNames.ContainsKey(item.FileInfo.NonArchivedName.ToLower()))
                m_htNotArchNames.Add(item.FileInfo.NonArchivedName.ToLower(), new List<TzUpdateItemAttribute>());

            (m_htNotArchNames[item.FileInfo.NonArchivedName.ToLower()] as List<TzUpdateItemAttribute>).Add(item);
        }
        #endregion
    }
}
