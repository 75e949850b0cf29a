/*
 * Holds the buttons of one bar and keeps each one tied to it. Add, AddRange, Insert and Remove go
 * through the CollectionBase list, whose completion hooks set or clear the button's Parent and ask
 * the owning bar to ResizeItems.
 */
using System;
using System.Collections.Generic;

namespace PelriDor
{
    [Serializable]
    public class UIBarBaseItemCollection : System.Collections.CollectionBase
    {
        private UIBarBase m_parentBar;
        public UIBarBaseItemCollection(UIBarBase parentBar)
        {
            m_parentBar = parentBar;
        }
        public int Add(UIButtonBase newItem)
        {
            return List.Add(newItem);
        }
        public void AddRange(UIButtonBase[] items)
        {
            for (int i = 0; i < items.Length; i++)
                this.Add(items[i]);
        }
        public void Insert(int index, UIButtonBase newItem)
        {
            List.Insert(index, newItem);
        }
        public int IndexOf(UIButtonBase item)
        {
            return List.IndexOf(item);
        }
        public void Remove(UIButtonBase item)
        {
            List.Remove(item);
        }
        /// <summary>
        /// Runs after CollectionBase has stored the item, so the bar lays out again with the new
        /// button already counted.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            (value as UIButtonBase).Parent = m_parentBar;
            base.OnInsertComplete(index, value);
            m_parentBar.ResizeItems();
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            (value as UIButtonBase).Parent = null;
            base.OnRemoveComplete(index, value);
            m_parentBar.ResizeItems();
        }
        /// <summary>
        /// CollectionBase raises no per-item removal hook on Clear, so only the bar's re-layout
        /// runs here.
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            m_parentBar.ResizeItems();
        }
        public UIButtonBase this[int index]
        {
            get { return List[index] as UIButtonBase; }
        }
    }
}
