/*
 * A small floating window that previews a tree item while it is dragged. It hosts a one-node
 * TreeView sharing the parent tree's image list, showing the item's name and image. Assigning
 * TreeItem refreshes that node, Show places the window at a point and reveals the tree, and Hide
 * hides both. CreateParams sets the window's class, style and extended style directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using IxtaVik;
using PelriDor;


namespace MivaVan
{
    public class TreeDragItem : Form
    {
        public const int WS_CHILDWINDOW = 0x40000000;		// CHILD window
        public const int WS_VISIBLE = 0x10000000;
        public const int WS_CLIPSIBLINGS = 0x04000000;
        public const int WS_CLIPCHILDREN = 0x02000000;
        public const int WS_EX_TOOLWINDOW = 0x00000080;
        public const int WS_EX_TOPMOST = 0x00000008;

        public const int CS_DBLCLKS = 0x0008;
        public const int WS_EX_CONTROLPARENT = 0x00010000;

        private TzLocTreeView m_Parent;
        private TreeItem m_Item;
        private int m_Width = 160;
        private int m_Height = 20;
        private TreeView m_Tree;
        private TreeNode m_Node;

        public TreeDragItem(TzLocTreeView parent)
        {
            this.m_Parent = parent;
            this.BackColor = Color.Red;
            this.Size = new Size(m_Width, m_Height);

            // Double-buffered user painting; the region clips the window to exactly its 160 by 20
            // rectangle.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddRectangle(new Rectangle(0, 0, m_Width, m_Height));
            this.Region = new Region(gp);

            // The tree stays hidden until Show, so the window can exist before any item is
            // assigned.
            m_Tree = new TreeView();
            m_Tree.Location = new Point(0, 0);
            m_Tree.Size = new Size(m_Width, m_Height);
            m_Tree.Visible = false;

            m_Tree.ImageList = m_Parent.ImageList;
            m_Tree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            m_Tree.Scrollable = false;

            m_Node = new TreeNode("");
            m_Tree.Nodes.Add(m_Node);

            this.Controls.Add(m_Tree);
        }

        public TreeItem TreeItem
        {
            set
            {
                m_Item = value;

                m_Node.Text = m_Item.Name;
                m_Node.ImageIndex = m_Item.ImageIndex;
                m_Node.SelectedImageIndex = m_Item.ImageIndex;
            }

            get
            {
                return m_Item;
            }
        }

        /// <summary>
        /// new hides Form.Show rather than overriding it, so this version runs only through a
        /// TreeDragItem reference.
        /// </summary>
        new public void Show(Point Location)
        {
            base.Show();

            this.Location = Location;
            m_Tree.Visible = true;
        }

        new public void Hide()
        {
            base.Hide();
            m_Tree.Visible = false;
        }

        protected override CreateParams CreateParams //cp is your CreatePArams object
        {
            get
            {
                // ClassStyle, Style and ExStyle replace the base values instead of being combined
                // with them, and no parent window is set.
                CreateParams cp = base.CreateParams;
                cp.ClassStyle = CS_DBLCLKS;
                cp.Style = (int)(WS_CHILDWINDOW | WS_CLIPSIBLINGS | WS_CLIPCHILDREN | WS_VISIBLE);
                cp.ExStyle = WS_EX_CONTROLPARENT | WS_EX_TOOLWINDOW | WS_EX_TOPMOST;
                cp.Parent = (System.IntPtr)0;

                return cp;
            }
        }
    }
}
