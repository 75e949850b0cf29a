/*
 * Status bar on UIBarBase that sits at the bottom by default, paints through the draw manager's
 * status bar routine and stretches to its parent's width, or height when vertical. Items live in
 * the base collection and are shown as UIStatusBarItem through UIStatusBarItemsCollection, which
 * calls the AddItem, GetItem and related wrappers here. ResizeItems replaces the base layout:
 * items are packed edge to edge from the corner with no grip margin, and the bar's length follows
 * its container, not its content.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelriDor
{
    [ TypeConverter( typeof( UIStatusBarConverter ) ), Serializable ]
    public class UIStatusBar : UIBarBase
    {
        // Container for components
        private System.ComponentModel.Container components = null;

        // Collection of items
        private UIStatusBarItemsCollection m_itemsCollection;

        // Constructor
        public UIStatusBar()
        {
            // Setting Position runs ResizeItems, which returns at once because the collection is
            // not created yet.
            this.Position = UIBarPosition.Bottom;
            this.m_itemsCollection = new UIStatusBarItemsCollection( this );
            this.Height = 22;
        }
        #region novo 1 (Properties)

        /// <summary>
        /// Index accessor
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public UIStatusBarItemsCollection Items
        {
            get
            {
                return m_itemsCollection;
            }
        }

        #endregion
        #region novo 2 (methods that map to collection methods)

        public int AddItem( UIButtonBase item )
        {
            return base.Items.Add( item );
        }

        public void RemoveAtItem( int index )
        {
            base.Items.RemoveAt( index );
        }

        public int CountItems()
        {
            return base.Items.Count;
        }

        public void ClearItems()
        {
            base.Items.Clear();
        }

        public IEnumerator GetEnumeratorItems()
        {
            return base.Items.GetEnumerator();
        }

        public UIStatusBarItem GetItem( int index )
        {
            return base.Items[ index ] as UIStatusBarItem;
        }

        #endregion
        #region novo 3 (Items positioning)

        // Positions items
        public override void ResizeItems()
        {
            // The base constructor sets Height and Width, which runs this override before the
            // UIStatusBar constructor has created m_itemsCollection.
            if( m_itemsCollection == null )
                return;

            Size size = new Size( 0, 0 );
            UIStatusBarItem item = null;

            // Horizontal trace: Height 22 and visible widths 100 and 50 place items at x 0 and
            // 100, each 22 high; the total of 150 is not applied to the bar.
            for( int i = 0; i < Items.Count; i++ )
            {
                item = ( Items[ i ] as UIStatusBarItem );
                
                if( item.Visible )
                {
                    item.MeasureItem();
                    if( IsVertical )
                    {
                        item.Location = new Point( 0, size.Height);
                        item.Width = this.Width;
                        size.Height += item.Height;
                    }
                    else
                    {
                        item.Location = new Point( size.Width, 0);
                        item.Height = this.Height;
                        size.Width += item.Width;
                    }
                }
            }
            // Exact type match; in a container the bar takes its full width, or height when
            // vertical.
            if (Parent != null && Parent.GetType().Equals(typeof(UIBarContainer)))
            {
                if (IsVertical)
                    Height = Parent.Height;
                else
                    Width = Parent.Width;
            }
        }		
        #endregion
        #region novo 4 (Custom Dispose )

        /// <summary>
        /// Disposes the control.
        /// </summary>
        /// <param name="disposing">is true if the control should be disposed</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion 
        #region Parent_SizeChanged
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (Parent == null) 
                return;

            // Subscribes to any kind of parent, once per parent change; the handler ignores
            // senders that are no longer the parent.
            Parent.SizeChanged += new System.EventHandler(this.Parent_SizeChanged);
            if (IsVertical)
                Height = Parent.Height;
            else
                Width = Parent.Width;
        }
        #endregion
        #region novo 5 (Control re-paint)
        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws the statusbar
            TzUIDrawManager.DrawManager.DrawStatusBar(this, e);
            // Every item is drawn, whether or not it is Visible.
            for(int i = 0; i < Items.Count; i++)
            {
                Items[i].Draw(e.Graphics);
            }
        }
        #endregion
        #region novo 6 (Overriden events)
        protected override void OnMouseMove( MouseEventArgs e )
        {
            base.OnMouseMove (e);
            // The base only starts a drag when Cursor is SizeAll, so resetting it after the base
            // handler keeps the status bar from being dragged by its edge.
            Cursor = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region UIStatusBar initializer
        private void InitializeComponent()
        {
            this.Name = "UIStatusBar";
            this.Size = new System.Drawing.Size(688, 24);

        }
        #endregion


        private void Parent_SizeChanged(object sender, System.EventArgs e)
        {
		
            // Only the current parent's size changes are followed.
            if (sender.Equals(this.Parent))
            {
                if (IsVertical == true)
                    Height = Parent.Height;
                else
                    Width = Parent.Width;
            }
		
        }
    }
}
