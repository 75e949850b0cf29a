/*
 * Shows a small topmost tool window holding a hidden one-node TreeView, used as a drag preview of
 * a CCTreeItem. The chooser creates it with the CCTreeView whose ImageList supplies the icons. It
 * then assigns TreeItem, which copies the item's name and image index into the node. While
 * dragging it calls Show(Point), moves the window through Location, and calls Hide when the drag
 * ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

using System.Drawing.Drawing2D;

namespace PelvaTor {

  public class CCTreeDragItem : Form {
		public const int WS_CHILDWINDOW = 0x40000000;
		public const int WS_VISIBLE = 0x10000000;
		public const int WS_CLIPSIBLINGS = 0x4000000;
		public const int WS_CLIPCHILDREN = 0x2000000;
		public const int WS_EX_TOOLWINDOW = 0x80;
		public const int WS_EX_TOPMOST = 8;
		public const int CS_DBLCLKS = 8;
		public const int WS_EX_CONTROLPARENT = 0x10000;

		private	CCTreeView	m_Parent;
    private CCTreeItem m_Item;
		private TreeView	 m_Tree;
		private TreeNode	 m_Node;

		private int				 m_Width	= 160;
		private int				 m_Height	= 20;

		public CCTreeDragItem ( CCTreeView parent ) {
			m_Parent = parent;

			BackColor	= System.Drawing.Color.Red;
			Size				= new Size ( m_Width, m_Height );
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(new Rectangle(0, 0, m_Width, m_Height));
			// Clips the window to a rectangle the same size as the form, 160 by 20 pixels.
			Region = new Region(path);

			m_Tree = new TreeView();
			m_Tree.Location		= new Point ( 0, 0);
			m_Tree.Size				= new Size ( m_Width, m_Height);
			m_Tree.Visible		= false;
			m_Tree.ImageList	= m_Parent.ImageList;
			m_Tree.BorderStyle = BorderStyle.FixedSingle;
			m_Tree.Scrollable = false;
			m_Node						= new TreeNode ( "" );
			m_Tree.Nodes.Add ( m_Node );
			Controls.Add ( m_Tree );
		}

    public CCTreeItem TreeItem {
			get { return m_Item;	}
			set { 
        m_Item = value; 
				// The assigned item must not be null, since its Name and ImageIndex are read at
				// once.
				m_Node.Text = m_Item.Name;
				m_Node.ImageIndex = m_Item.ImageIndex;
				m_Node.SelectedImageIndex = m_Item.ImageIndex;
			}
		}

		public void Show ( Point Location ) {
			Show();
			this.Location =Location;
			m_Tree.Visible = true;
		}

		/// <summary>
		/// Declared with new rather than override, so only calls made through a CCTreeDragItem
		/// reference also hide the inner tree.
		/// </summary>
		public new void Hide ( ) {
			base.Hide();
			m_Tree.Visible = false;
		}

    protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				cp.ClassStyle	= CS_DBLCLKS;
				cp.Style			= (WS_VISIBLE | WS_CHILDWINDOW | WS_CLIPSIBLINGS | WS_CLIPCHILDREN);
				cp.ExStyle		= (WS_EX_TOOLWINDOW | WS_EX_TOPMOST) | WS_EX_CONTROLPARENT;

				cp.Parent			= IntPtr.Zero;
				return cp;
			}
		}
	}
}
