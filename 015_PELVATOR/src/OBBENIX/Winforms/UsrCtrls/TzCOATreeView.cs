/*
 * Exposes the pages of a TzCOATreeView as a collection without storing any pages itself. Every
 * member forwards to a parent method, so counts, indexing, changes and enumeration always reflect
 * the parent's current state.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzTreePages : System.Collections.IEnumerable
    {
        /// <summary>
        /// This is the only state here; if it is null, every member throws NullReferenceException.
        /// </summary>
        private TzCOATreeView m_Parent;

        public TzTreePages(TzCOATreeView parent)
        {
            this.m_Parent = parent;
        }

        /// <summary>
        /// Read-only; pages are added or removed only through the methods below.
        /// </summary>
        public TabPage this[int index]
        {
            get
            {
                return this.m_Parent.GetPage(index);
            }
        }

        public int Count
        {
            get
            {
                return this.m_Parent.CountPages();
            }
        }

        public void Add(object value)
        {
            this.m_Parent.AddPage(value);
        }

        public void Remove(object value)
        {
            this.m_Parent.RemovePage(value);
        }

        public void RemoveAt(int index)
        {
            this.m_Parent.RemovePageAt(index);
        }

        public void Clear()
        {
            this.m_Parent.ClearPages();
        }

        /// <summary>
        /// Allows foreach over the pages, with items typed as object.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.m_Parent.GetPageEnumerator();
        }
    }
}
