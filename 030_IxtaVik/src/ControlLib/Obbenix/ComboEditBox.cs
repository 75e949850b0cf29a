/*
 * A user control that shows either a read-only text box or a drop-down list in the same spot,
 * depending on how many items it holds. Items live in ComboEditBoxItems, a CollectionBase whose
 * completion hooks raise events. The control copies each insert, update, remove and clear into the
 * inner combo box and then chooses which child to show: the text box for zero or one item, the
 * combo box for two or more. A change of selection in the combo box copies its text into the text
 * box and is raised again as OnSelectedIndexChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace PelriDor
{
	/// <summary>
	/// Summary description for ComboEditBox.
	/// </summary>
	public class ComboEditBox : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
        /// <summary>
        /// Source of truth for the items; every change reaches m_ComboBox only through the four
        /// events wired in InitControl.
        /// </summary>
        private ComboEditBoxItems m_Items;
        /// <summary>
        /// Holds a copy of m_Items in the same order and owns the selection, even while it is
        /// hidden and the text box is shown.
        /// </summary>
        private TzComboBox m_ComboBox;
        private TzTextBox m_TextBox;
        /// <summary>
        /// Starts false while m_TextBox starts read-only, so assigning ReadOnly = false first
        /// leaves the text box as it is because of the equality guard.
        /// </summary>
        private bool m_ReadOnly;

		/// <summary>
		/// Raised after a combo selection change, after the items are cleared, and when the text
		/// box is double-clicked.
		/// </summary>
		public event EventHandler OnSelectedIndexChanged;

		public ComboEditBox()
		{
            // InitControl must come first because InitializeComponent assigns Name, and the hiding
            // Name setter dereferences m_ComboBox and m_TextBox.
            InitControl();
			InitializeComponent();
		}

        /// <summary>
        /// Content visibility makes the designer serialize the items in the collection rather than
        /// the property itself, which has no setter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ComboEditBoxItems Items
        {
            get { return m_Items; }
        }

        /// <summary>
        /// Works on the hidden combo box as well, so it still returns the selection when only the
        /// text box is shown.
        /// </summary>
        public int SelectedIndex
        {
            set { m_ComboBox.SelectedIndex = value; }
            get { return m_ComboBox.SelectedIndex; }
        }

        public object SelectedItem
        {
            set { m_ComboBox.SelectedItem = value; }
            get { return m_ComboBox.SelectedItem; }
        }

        /// <summary>
        /// True makes the text box read-only and disables the combo box, so no item can be picked
        /// from the list.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                if (m_ReadOnly != value)
                {
                    m_ReadOnly = value;
                    m_TextBox.ReadOnly = value;
                    m_ComboBox.Enabled = !value;
                }
            }
            get { return m_ReadOnly; }
        }

        /// <summary>
        /// Derives the child names from the given name, e.g. "Box1" gives "Box1_ComboBox" and
        /// "Box1_TextBox". Because this hides Control.Name, assigning through a Control-typed
        /// reference sets only the base name.
        /// </summary>
        public new string Name
        {
            set
            {
                base.Name = value;
                m_ComboBox.Name = value + "_ComboBox";
                m_TextBox.Name = value + "_TextBox";
            }
            get { return base.Name; }
        }

        /// <summary>
        /// Reports focus if either child has it, because the control itself never holds focus while
        /// a child does.
        /// </summary>
        public override bool Focused
        {
            get { return m_ComboBox.Focused || m_TextBox.Focused; }
        }

        private void InitControl()
        {
            // Items
            m_Items = new ComboEditBoxItems();
            m_Items.OnClearItems += m_Items_OnClearItems;
            m_Items.OnAddItem += m_Items_OnAddItem;
            m_Items.OnUpdateItem += m_Items_OnUpdateItem;
            m_Items.OnRemoveItem += m_Items_OnRemoveItem;

            // ComboBox
            m_ComboBox = new TzComboBox();
            m_ComboBox.Location = Point.Empty;
            // Hidden at start because the collection is empty, and ChoiceControl shows the text
            // box for zero items.
            m_ComboBox.Visible = false;
            m_ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ComboBox.SelectedIndexChanged += m_ComboBox_SelectedIndexChanged;
            m_ComboBox.Leave += m_ComboBox_Leave;

            // TextBox
            m_TextBox = new TzTextBox();
            // AutoSize is turned off so that OnResize can give the text box the full control
            // height, matching the combo box.
            m_TextBox.AutoSize = false;
            m_TextBox.Location = Point.Empty;
            m_TextBox.Visible = true;
            m_TextBox.ReadOnly = true;
            // Double-clicking runs the selection handler again, which copies the combo text and
            // raises OnSelectedIndexChanged.
            m_TextBox.DoubleClick += m_TextBox_DoubleClick;

            // Resize
            OnResize();

            // Controls
            Controls.Add(m_ComboBox);
            Controls.Add(m_TextBox);

            // Name
            Name = "ComboEditBox";
        }

        /// <summary>
        /// Picks the visible child from the item count and fixes the selection for the small cases.
        /// For zero items, the selection is cleared and the text box is emptied. For one item, it
        /// is selected and its text is shown. For two or more, the combo box is shown and its
        /// selection is left as it is.
        /// </summary>
        private void ChoiceControl()
        {
            int itemCount = m_Items.Count;

            bool choiceTextBox = (itemCount == 0) || (itemCount == 1);

            // TextBox Visible
            m_TextBox.Visible = choiceTextBox;

            // ComboBox Visible
            m_ComboBox.Visible = !choiceTextBox;

            if (itemCount == 0)  // Empty
            {
                m_ComboBox.SelectedIndex = -1;
                m_TextBox.Text = string.Empty;
            }
            else if (itemCount == 1)  // One Item
            {
                // If the index actually changes, this raises the combo's SelectedIndexChanged, so
                // subscribers hear about it before the text is copied below.
                m_ComboBox.SelectedIndex = 0;
                m_TextBox.Text = m_ComboBox.Text;
            }
        }

        private void m_ComboBox_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Takes no arguments, so it does not override Control.OnResize(EventArgs). It runs from
        /// the Resize handler and once in InitControl, where it uses the default size.
        /// </summary>
        private void OnResize()
        {
            m_ComboBox.Size = Size;
            m_TextBox.Size = Size;
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ComboEditBox
			// 
			Name = "ComboEditBox";
			Size = new Size(120, 21);
            Resize += ComboEditBox_Resize;
		}
		#endregion

        #region Items Events
        private void m_Items_OnClearItems()
        {
            m_ComboBox.Items.Clear();
            ChoiceControl();
            // Called directly so that the text box is refreshed and subscribers hear about the
            // cleared selection, whatever Clear raised on its own.
            m_ComboBox_SelectedIndexChanged(m_ComboBox, EventArgs.Empty);
        }

        private void m_Items_OnAddItem(int index, object value)
        {
            // The index from CollectionBase is the same position in the combo box, because both
            // lists change in the same order.
            m_ComboBox.Items.Insert(index, value);
            ChoiceControl();
        }

        private void m_Items_OnUpdateItem(int index, object value)
        {
            // The count does not change, so visibility is left alone; in the one-item case the
            // text box keeps its old text until the selection handler runs.
            m_ComboBox.Items[index] = value;
        }

        private void m_Items_OnRemoveItem(int index, object value)
        {
            m_ComboBox.Items.RemoveAt(index);
            ChoiceControl();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Ignores the sender, so the text box double-click can pass this.
        /// </summary>
        private void m_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_TextBox.Text = m_ComboBox.Text;

            // Event SelectedIndexChanged
            if (OnSelectedIndexChanged != null)
            {
                OnSelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        private void ComboEditBox_Resize(object sender, EventArgs e)
        {
            OnResize();
        }

        private void m_TextBox_DoubleClick(object sender, EventArgs e)
        {
            m_ComboBox_SelectedIndexChanged(this, EventArgs.Empty);
        }
        #endregion

    }

    /// <summary>
    /// Every change made through List or the CollectionBase methods reaches the completion hooks
    /// below. The indexer setter raises OnUpdateItem itself because OnSetComplete is not
    /// overridden.
    /// </summary>
    public class ComboEditBoxItems : CollectionBase
    {
        public event ComboEditBoxClearItemsHandler OnClearItems;
        public event ComboEditBoxAddItemHandler OnAddItem;
        public event ComboEditBoxAddItemHandler OnUpdateItem;
        public event ComboEditBoxRemoveItemHandler OnRemoveItem;

        public ComboEditBoxItems()
            : base()
        {
            // Empty
        }

        /// <summary>
        /// Goes through IList.Add, so OnInsertComplete fires with index Count - 1. Adding the
        /// second item switches the owner to the combo box.
        /// </summary>
        public int Add(object value)
        {
            return List.Add(value);
        }

        public int IndexOf(object value)
        {
            return (List.IndexOf(value));
        }

        public object this[int index]
        {
            set
            {
                List[index] = value;

                // OnUpdateItem shares the ComboEditBoxAddItemHandler signature (index, value).
                if (OnUpdateItem != null)
                {
                    OnUpdateItem(index, value);
                }
            }
            get { return List[index]; }
        }

        /// <summary>
        /// Runs after CollectionBase.Clear has emptied the inner list, so the owner sees Count 0
        /// when it rebuilds.
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();

            if (OnClearItems != null)
            {
                OnClearItems();
            }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            if (OnAddItem != null)
            {
                OnAddItem(index, value);
            }
        }

        /// <summary>
        /// Runs after removal, so Count already reflects the smaller list when ChoiceControl runs.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);

            if (OnRemoveItem != null)
            {
                OnRemoveItem(index, value);
            }
        }
    }

    public delegate void ComboEditBoxClearItemsHandler();
    public delegate void ComboEditBoxAddItemHandler(int index, object value);
    public delegate void ComboEditBoxRemoveItemHandler(int index, object value);
}
