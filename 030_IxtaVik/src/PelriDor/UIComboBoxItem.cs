/*
 * Represents one entry in a UIToolComboBox drop-down and wraps an arbitrary tag object whose
 * ToString supplies the displayed text. Only the location is stored here; width and height come
 * from the owner, so the owner positions the items. Hover handlers flip the Selected bit and ask
 * the owner to invalidate the item's rectangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using static PelriDor.TzUIDrawManager;

namespace PelriDor
{
	/// <summary>
	/// Summary description for UIComboBoxItem.
	/// </summary>
	public class UIComboBoxItem: System.ComponentModel.Component
	{
        #region Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null ;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

        /// <summary>
        /// Combo box that sizes, positions and repaints this item; Remove and Bounds read from it.
        /// </summary>
        private UIToolComboBox	    m_owner;
        private object              m_tag;
        private Point               m_location;
        private DrawItemState	    m_state;

        public UIComboBoxItem(UIToolComboBox owner, object tag)
        {
            m_owner = owner;
            m_tag = tag;

            InitializeComponent();

            Location = new Point(0, 0);
        }

        public string Text
        {
            // Calls ToString on the tag. The constructor stores whatever tag it is given, while
            // the Tag setter rejects null.
            get{ return m_tag.ToString(); }
        }

        public object Tag
        {
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentException("Tag can not be null");
                }
                m_tag = value;
            }
            get{ return m_tag; }
        }

        public UIToolComboBox Owner
        {
            get{ return m_owner; }
        }

        public Rectangle Bounds
        {
            // Width is the combo width minus a border on each side. Example: a ComboBoxWidth of
            // 120 with a BorderWidth of 1 gives 118, and the height is the owner's ItemsHeight.
            get{ return new Rectangle(m_location, new Size(Owner.ComboBoxWidth - 2*Owner.BorderWidth, Owner.ItemsHeight)); }
        }

        public Point Location
        {
            set{ m_location = value; }
            get{ return m_location; }
        }

        public DrawItemState State
        {
            set{ m_state = value; }
            get{ return m_state; }
        }

        public void DrawItem()
        {
            if (m_owner != null)
            {
                // Only invalidates the area; painting happens when the owner next redraws.
                m_owner.InvalidateForm(this.Bounds);
            }
        }

        public void Remove()
        {
            if (m_owner == null) return;
            
            // Removes by tag value, so the owner's Items collection is expected to hold tags
            // rather than item objects.
            m_owner.Items.Remove(this.Tag);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        public virtual void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
        }

        public virtual void OnMouseEnter(System.EventArgs e)
        {
            // Sets the Selected bit directly and repaints; OnMouseLeave clears the same bit.
            m_state |= DrawItemState.Selected;
            this.DrawItem();
        }

        public virtual void OnMouseLeave(System.EventArgs e)
        {
            m_state = State & ~DrawItemState.Selected;
            this.DrawItem();
        }

        public virtual void OnClick(System.EventArgs e)
        {
        }
    }
}
