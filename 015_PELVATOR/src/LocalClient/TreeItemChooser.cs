/*
 * Tool window with two self-painted buttons, Group and Item, that the user drags out to create
 * entries of that type. Mouse events track hover (Focused) and press (Selected) on the buttons. A
 * left press starts a copy drag carrying a TreeNode whose Tag is the button's TreeItem. While such
 * a drag is over this form, a TreeDragItem preview follows the cursor; a drop or a leave hides it
 * and clears selection. Closing only hides the form, and it repaints whenever the UI schema
 * changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using IxtaVik;


namespace MivaVan
{
    public class TreeItemChooser : PelriDor.TzForm
    {
        #region class members

        private TzLocTreeView mParent;
        private TreeItemChooserButtons m_Items;
        private TreeDragItem m_DragItem;

        private Rectangle m_ItemsRect;
        private int m_ButtonHeight = 24;
        private int m_ButtonWidth = 200;

        private Font m_Font;
        private StringFormat m_StrFormat;

        public const int WS_CHILDWINDOW = 0x40000000; // CHILD window

        #endregion

        #region constructors

        public TreeItemChooser(TzLocTreeView parent)
        {
            this.mParent = parent;
            this.m_DragItem = new TreeDragItem(this.mParent);
        }

        #endregion

        #region class methods

        /// <summary>
        /// Adds the child-window style to whatever the base form requests.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams Params = base.CreateParams;
                Params.Style |= WS_CHILDWINDOW;

                return Params;
            }
        }

        public TreeItemChooserButtons Items
        {
            get
            {
                return m_Items;
            }

            set
            {
                m_Items = value;
            }
        }

        /// <summary>
        /// Stacks every button vertically and sizes the client area to fit; for example, 2 buttons
        /// give 200 by 48. It then pins minimum and maximum size to the resulting outer size so the
        /// window cannot be resized. m_Items must already be filled.
        /// </summary>
        private void CalculateSize()
        {
            // client size
            base.ClientSize = new Size(m_ButtonWidth, m_ButtonHeight * m_Items.Count);

            // size
            this.MaximumSize = this.MinimumSize = base.Size;

            // buttons
            int X = 0;
            int Y = 0;
            foreach (TreeItemChooserButton Button in m_Items)
            {
                Button.Location = new Point(X, Y);
                Button.Size = new Size(m_ButtonWidth, m_ButtonHeight);

                Y += m_ButtonHeight;
            }

            // items
            m_ItemsRect = new Rectangle(0, 0, base.ClientSize.Width, base.ClientSize.Height);
        }

        protected override void InitForm()
        {
            base.InitForm();

            // TreeItemChooser
            this.Name = "TreeItemChooser";

            this.Text = "Item Chooser";
            base.Size = new System.Drawing.Size(200, 168);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.Manual;
            this.AllowDrop = true;

            // Items
            m_Font = new Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(204)));
            m_StrFormat = new StringFormat();
            m_StrFormat.Alignment = StringAlignment.Near;
            m_StrFormat.LineAlignment = StringAlignment.Center;
            m_StrFormat.FormatFlags = StringFormatFlags.NoWrap;
            m_StrFormat.Trimming = StringTrimming.EllipsisCharacter;

            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            // Add order sets top-to-bottom order, and captions must differ because the collection
            // indexes buttons by caption.
            m_Items = new TreeItemChooserButtons(this);
            m_Items.Add("Group", TreeItemType.Group);
            m_Items.Add("Item", TreeItemType.Item);

            this.CalculateSize();

            // SchemaChanged is static, so the form must unsubscribe in DoneForm or the event keeps
            // a reference to it.
            PelriDor.UISchema.SchemaChanged += new PelriDor.UISchema.SchemaChangedEventHandler(this.UISchema_SchemaChanged);
        }

        protected override void DoneForm()
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // one added in InitForm.
            PelriDor.UISchema.SchemaChanged -= new PelriDor.UISchema.SchemaChangedEventHandler(this.UISchema_SchemaChanged);
            base.DoneForm();
        }

        /// <summary>
        /// Buttons are drawn during the background pass, which AllPaintingInWmPaint keeps within
        /// the same paint message.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);

            Graphics g = pevent.Graphics;
            foreach (TreeItemChooserButton Button in m_Items)
            {
                Button.Draw(g);
            }
        }

        protected override void OnMouseDown(MouseEventArgs args)
        {
            base.OnMouseDown(args);

            Point Location = new Point(args.X, args.Y);

            // Only the first enabled, visible button under the cursor is selected, and the others
            // lose selection and hover. DoDragDrop then blocks until the drag ends.
            if (args.Button == MouseButtons.Left)
            {
                // navigation
                TreeItemChooserButton DragButton = null;
                foreach (TreeItemChooserButton Button in m_Items)
                {
                    if (!Button.Enabled || !Button.Visible) continue;

                    if (Button.Rect.Contains(Location))
                    {
                        Button.Selected = true;
                        DragButton = Button;
                        break;
                    }
                }

                if (DragButton != null)
                {
                    foreach (TreeItemChooserButton Button in m_Items)
                    {
                        if (!Button.Enabled || !Button.Visible || !Button.Selected || (Button == DragButton)) continue;
                        Button.Selected = false;
                        Button.Focused = false;
                    }

                    // The TreeNode only carries the data; receivers read the TreeItem from Tag, as
                    // OnDragEnter does.
                    TreeNode Node = new TreeNode(DragButton.TreeItem.ToString());
                    Node.Tag = DragButton.TreeItem;
                    base.DoDragDrop(Node, DragDropEffects.Copy);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs args)
        {
            base.OnMouseMove(args);

            Point Location = new Point(args.X, args.Y);

            // navigation
            foreach (TreeItemChooserButton Button in m_Items)
            {
                // A button under the cursor gains hover unless already hovered or selected. Any
                // other enabled button loses hover unless it is selected.
                if (Button.Enabled && Button.Visible && Button.Rect.Contains(Location))
                {
                    if (Button.Focused || Button.Selected)
                    {
                        continue;
                    }
                    else
                    {
                        Button.Focused = true;
                    }
                }
                else
                {
                    if (Button.Enabled && Button.Focused && !Button.Selected)
                    {
                        Button.Focused = false;
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs args)
        {
            base.OnMouseLeave(args);

            foreach (TreeItemChooserButton Button in m_Items)
            {
                if (Button.Enabled && Button.Focused && !Button.Selected)
                {
                    Button.Focused = false;
                }
            }
        }

        /// <summary>
        /// Only TreeNode payloads are handled here. DragEventArgs reports screen coordinates, and
        /// the preview is placed 16 pixels right of and below that point.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                drgevent.Effect = DragDropEffects.Copy;

                Point Location = new Point(drgevent.X, drgevent.Y);

                TreeNode Node = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;
                m_DragItem.TreeItem = Node.Tag as TreeItem;
                m_DragItem.Show(new Point(Location.X + 16, Location.Y + 16));
            }
            else
            {
                base.OnDragEnter(drgevent);
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                drgevent.Effect = DragDropEffects.Copy;
                
                Point Location = new Point(drgevent.X, drgevent.Y);

                m_DragItem.Location = new Point(Location.X + 16, Location.Y + 16);
            }
            else
            {
                base.OnDragOver(drgevent);
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                // Hides the preview and clears selection so the next press starts fresh.
                m_DragItem.Hide();

                foreach (TreeItemChooserButton Button in m_Items)
                {
                    if (Button.Enabled && Button.Selected)
                    {
                        Button.Selected = false;
                    }
                }
            }
            else
            {
                base.OnDragDrop(drgevent);
            }
        }

        protected override void OnDragLeave(EventArgs args)
        {
            base.OnDragLeave(args);

            // Leaving mid-drag resets the same way a drop does.
            m_DragItem.Hide();

            foreach (TreeItemChooserButton Button in m_Items)
            {
                if (Button.Enabled && Button.Selected)
                {
                    Button.Selected = false;
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling keeps the form and its buttons alive; the form is only hidden.
            e.Cancel = true;
            base.Hide();

            base.OnClosing(e);
        }

        private void UISchema_SchemaChanged()
        {
            base.Invalidate();
        }

        #endregion
    }
}
