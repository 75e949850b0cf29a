/*
 * Ordered list of chooser buttons with a side table that maps each caption to its list position,
 * so buttons are reached by index or by caption. Add creates the button, attaches it to the
 * chooser and records its index; Clear resets both the list and the table.
 */
using System;
using System.Collections;

namespace MivaVan
{
    public class TreeItemChooserButtons : CollectionBase
    {
        #region class members

        private TreeItemChooser m_Parent;
        private Hashtable m_Table;

        #endregion

        #region constructors

        public TreeItemChooserButtons(TreeItemChooser parent)
        {
            m_Parent = parent;
            this.Init();
        }

        #endregion

        #region class methods

        public TreeItemChooserButton this[int index]
        {
            get
            {
                return List[index] as TreeItemChooserButton;
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// An unknown caption unboxes a null and throws. The setter replaces the list entry but
        /// leaves the caption key unchanged.
        /// </summary>
        public TreeItemChooserButton this[string index]
        {
            get
            {
                return List[this.FindItem(index)] as TreeItemChooserButton;
            }
            set
            {
                List[this.FindItem(index)] = value;
            }
        }

        /// <summary>
        /// new hides CollectionBase.Clear, so this runs only through a TreeItemChooserButtons
        /// reference; it also rebuilds the caption table.
        /// </summary>
        public new void Clear()
        {
            this.Init();
        }

        public void Add(string caption, TreeItemType type)
        {
            TreeItemChooserButton Button = new TreeItemChooserButton(caption, type);
            Button.Parent = m_Parent;

            int Index = this.Count;
            List.Add(Button);
            // Hashtable.Add throws on a repeated caption, after the button has already joined the
            // list.
            m_Table.Add(caption, Index);
        }

        private void Init()
        {
            List.Clear();
            m_Table = new Hashtable(20);
        }

        private int FindItem(string text)
        {
            int Index = (int)m_Table[text];

            return Index;
        }

        #endregion
    }
}
