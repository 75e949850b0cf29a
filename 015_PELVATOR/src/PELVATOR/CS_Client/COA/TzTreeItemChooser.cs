/*
 * A floating tool window lists tree item types as buttons, and a left press on one starts a copy
 * drag-and-drop. The drag carries a new TreeNode whose Tag is that button's prototype TreeItem,
 * marked as new. TreeItem pairs a data row with a TreeNode and derives the node's text and image
 * from the item's type and state. While a TreeNode is dragged over the chooser, TzTreeDragItem, a
 * small window holding a one-node tree, follows the cursor. The chooser paints its buttons in its
 * background pass, and each button invalidates its own rectangle on the chooser, so a button's
 * Parent must be set before any geometry or state setter runs. Closing the chooser is cancelled
 * and the window is hidden instead.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelvaTor
{
	/// <summary>
	/// Describes one drag in the COA tree: the dragged node, the target collection and parent node,
	/// two ids, a flag, and a private copy of the item's data row.
	/// </summary>
	public class TzCOADragInfo
	{
		public TreeNode source;
		public TreeNode parentNode;
		public TreeNodeCollection destination;		
		public int coaTreeViewID;
		public int parentID;
		public bool action;
		public IxtaVik.TzCOATreeViewDataRow COATreeItemInfo;

		/// <summary>
		/// -1 marks both ids as unset, and an empty row keeps COATreeItemInfo from ever being null.
		/// </summary>
		public TzCOADragInfo()
		{
			source      = null;
			destination = null;
			coaTreeViewID = -1;
			parentID    = -1;
			parentNode  = null;
			action      = false;
			COATreeItemInfo = new IxtaVik.TzCOATreeViewDataRow();
		}

		public TzCOADragInfo(TreeNode source, TreeNodeCollection destination, int coaTreeViewID, int parentID, TreeNode parentNode, IxtaVik.TzCOATreeViewDataRow info, bool action)
		{
			this.source = source;
			this.destination = destination;
			this.coaTreeViewID = coaTreeViewID;
			this.parentID = parentID;
			this.parentNode = parentNode;
			this.action = action;

			// The caller's row is not stored; a new row is filled from it through CopyTo, so this
			// object holds its own row.
			COATreeItemInfo = new IxtaVik.TzCOATreeViewDataRow();
			((IxtaVik.TzDataRow)info).CopyTo((IxtaVik.TzDataRow)COATreeItemInfo);
		}

		/// <summary>
		/// The copy shares the node and collection references but gets its own row, because the
		/// constructor copies COATreeItemInfo again.
		/// </summary>
		public TzCOADragInfo Copy()
		{
			return new TzCOADragInfo(source, destination, coaTreeViewID, parentID, parentNode, COATreeItemInfo, action);
		}
	}

	#region class TreeDragEventArgs
	public class TreeDragEventArgs : System.EventArgs
	{
		public TreeItem item;
		public System.Drawing.Point point;

		public TreeDragEventArgs(TreeItem item, System.Drawing.Point point)
		{	
			this.item = item;
			this.point = point;
		}
	}
	#endregion
	#region class TzTreeItem
	/// <summary>
	/// Links a data row to a TreeNode whose Tag points back to this item, so any node built here
	/// leads back to its item.
	/// </summary>
	public class TreeItem
	{
		#region Members
		private IxtaVik.TzCOATreeViewDataRow m_info;
		private IxtaVik.TzTreeItemState m_State;
		private TreeNode m_node;
		private bool m_IsNew;
		private bool m_isOpen;
		#endregion

		public TreeItem()
		{			
			m_node = new TreeNode();
			Init();
		}

		public TreeItem(TreeNode node)
		{
			// The node is cloned so that the original stays in its tree. Init then replaces the
			// clone's Tag and starts an empty row, so no row data is taken from the original
			// node's item.
			m_node = node.Clone() as TreeNode;
			Init();
		}

		public TreeItem(IxtaVik.TzTreeItemType type)
		{			
			m_node = new TreeNode();
			Init();
			// The type is set after Init because Init replaces m_info with a fresh row.
			m_info.Type = type;
		}

		#region Properties
		public string Code 
		{
			get {return m_info[IxtaVik.TzCOATreeViewFilter.cCode].StringTrimValue;}
		}
		public string Name 
		{
			get {return m_info.ToStringDependentName2Usage();}
		}
		public TreeNode Node
		{
			get {return m_node;}
		}
		public IxtaVik.TzCOATreeViewDataRow Info
		{
			get {return m_info;}
		}
		/// <summary>
		/// This is the negation of IsGroup: every type except cGroup, comments and counters
		/// included, counts as an element.
		/// </summary>
		public bool IsElement
		{
			get 
			{
				if(m_info.Type == IxtaVik.TzTreeItemType.cGroup)
					return false;
				
				return true;
			}
		}
		public bool IsGroup
		{
			get 
			{
				if(m_info.Type == IxtaVik.TzTreeItemType.cGroup)
					return true;
				
				return false;
			}
		}
		public bool IsAccount
		{
			get {return (this.Info.Type == IxtaVik.TzTreeItemType.cAccount);}
		}
		public bool IsComment
		{
			get {return (this.Info.Type == IxtaVik.TzTreeItemType.cComment);} 
		}
		public bool IsCounter
		{
			get {return (this.Info.Type == IxtaVik.TzTreeItemType.cCounter);}
		}
		public int ID 
		{
			get {return m_info.ID;}
			set {m_info.ID = value;}
		}
		public int GroupID
		{
			get {return m_info["groupID"].IntValue;}
			set {m_info["groupID"].Value = value;}
		}
		public int ParentID 
		{
			get {return m_info["parentID"].IntValue;}
			set {m_info["parentID"].Value = value;}
		}
		/// <summary>
		/// Only the account image in the normal state depends on this flag.
		/// </summary>
		public bool HasMirror
		{
			get {return m_info["hasMirror"].BooleanValue;}
		}
		public bool IsNew 
		{
			get {return m_IsNew;}
			set {m_IsNew = value;}
		}
		public bool IsOpen 
		{
			get {return m_isOpen;}
			set {m_isOpen = value;}
		}
		public IxtaVik.TzTreeItemState State 
		{
			get {return m_State;}
			set {m_State = value;}
		}
		/// <summary>
		/// Maps type and state to a slot in the tree's image list. Most types use three consecutive
		/// slots for normal, open and selected: account 0–2, account copy 3–5, mirror 6–8, group
		/// 9–11, counter 12–14, result 15–17. A comment is 18 in any state. An unknown type or
		/// state gives -1. Example: a group in cOpen returns 10.
		/// </summary>
		public int ImageIndex
		{
			get 
			{
				switch(m_info.Type)
				{
					case IxtaVik.TzTreeItemType.cAccount:

						switch(m_State)
						{
							case IxtaVik.TzTreeItemState.cNormal:
								// A mirrored account in the normal state uses slot 22 instead of
								// 0; its open and selected images are the same as for an
								// unmirrored account.
								return HasMirror ? 22 : 0;

							case IxtaVik.TzTreeItemState.cOpen:
								return 1;

							case IxtaVik.TzTreeItemState.cSelected:
								return 2;

							default:
								return -1;
						}
					
					case IxtaVik.TzTreeItemType.cAccountCopy:

						switch(m_State)
						{
							case IxtaVik.TzTreeItemState.cNormal:
								return 3;

							case IxtaVik.TzTreeItemState.cOpen:
								return 4;

							case IxtaVik.TzTreeItemState.cSelected:
								return 5;

							default:
								return -1;
						}
				    
					case IxtaVik.TzTreeItemType.cMirrorAccount:

						switch(m_State)
						{
							case IxtaVik.TzTreeItemState.cNormal:
								return 6;

							case IxtaVik.TzTreeItemState.cOpen:
								return 7;

							case IxtaVik.TzTreeItemState.cSelected:
								return 8;

							default:
								return -1;
						}
				    
					case IxtaVik.TzTreeItemType.cGroup:

						switch(m_State)
						{
							case IxtaVik.TzTreeItemState.cNormal:
								return 9;

							case IxtaVik.TzTreeItemState.cOpen:
								return 10;
						   
							case IxtaVik.TzTreeItemState.cSelected:
								return 11;

							default:
								return -1;
						}
					    
					case IxtaVik.TzTreeItemType.cCounter:

						switch(m_State)
						{
							case IxtaVik.TzTreeItemState.cNormal:
								return 12;
						   
							case IxtaVik.TzTreeItemState.cOpen:
								return 13;
						   
							case IxtaVik.TzTreeItemState.cSelected:
								return 14;

							default:
								return -1;
						}
					    
					case IxtaVik.TzTreeItemType.cResult:

						switch(m_State)
						{
							case IxtaVik.TzTreeItemState.cNormal:
								return 15;

							case IxtaVik.TzTreeItemState.cOpen:
								return 16;
						   
							case IxtaVik.TzTreeItemState.cSelected:
								return 17;

							default:
								return -1;
						}

					case IxtaVik.TzTreeItemType.cComment:
						return 18;
						
					default:
						return -1;
				}				
			}
		}
		#endregion

		/// <summary>
		/// Resets the state to normal, clears both flags and starts a new empty row. Setting Tag
		/// here is what lets a node lead back to its item.
		/// </summary>
		private void Init()
		{
			m_State = IxtaVik.TzTreeItemState.cNormal;			
			m_IsNew = false;
			m_isOpen = false;
			m_info = new IxtaVik.TzCOATreeViewDataRow();
			
			m_node.Tag = this;
		}

		/// <summary>
		/// The node does not follow changes to type, state or row on its own; this pushes Name and
		/// ImageIndex into it. The same index is used as the selected image, so selection does not
		/// change the icon.
		/// </summary>
		public void Update()

		{
			m_node.Text = this.Name;
			m_node.ImageIndex = this.ImageIndex;
			m_node.SelectedImageIndex = this.ImageIndex;
		}
	}
	#endregion
	#region class TzTreeDragItem
	/// <summary>
	/// Borderless window holding a single-node tree that shows the dragged item's icon and name;
	/// the chooser moves it to follow the cursor.
	/// </summary>
	public class TzTreeDragItem : System.Windows.Forms.Form
	{
		// Constants for the window style of the drag item
		public const int WS_CHILDWINDOW    = 0x40000000;
		public const int WS_VISIBLE        = 0x10000000;
		public const int WS_CLIPSIBLINGS   = 0x04000000;
		public const int WS_CLIPCHILDREN   = 0x02000000;
		public const int WS_EX_TOOLWINDOW  = 0x00000080;
		public const int WS_EX_TOPMOST     = 0x00000008;
		public const int CS_DBLCLKS        = 0x08;
		public const int WS_EX_CONTROLPARENT = 0x00010000; 
 
		#region Members
		private TzCOATreeView m_Parent;		
		private TreeItem m_Item;
		private System.Windows.Forms.TreeView m_Tree;
		private System.Windows.Forms.TreeNode m_Node;
		/// <summary>
		/// Width and height fix the window, its region and the inner tree all to 160 by 20.
		/// </summary>
		private int m_Width = 160;
		private int m_Height = 20;
		#endregion    
		#region Construction / Destruction
		public TzTreeDragItem(TzCOATreeView parent)
		{
			m_Parent = parent;

			this.BackColor = System.Drawing.Color.Red;
			this.Size = new Size(m_Width, m_Height);		
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);

			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			path.AddRectangle(new Rectangle(0, 0, m_Width, m_Height));
			// The region clips the window to exactly its own rectangle.
			this.Region = new System.Drawing.Region(path);			
			
			m_Tree = new System.Windows.Forms.TreeView();
			m_Tree.Location = new Point(0,0);
			m_Tree.Size = new Size(m_Width, m_Height);
			// The tree stays hidden until Show. Turning scrolling off keeps scrollbars out of the
			// 20-pixel-high view.
			m_Tree.Visible = false;			
			// Sharing the parent's ImageList means a TreeItem's ImageIndex picks the same icon
			// here as in the COA tree.
			m_Tree.ImageList = m_Parent.ImageList;
			m_Tree.BorderStyle = BorderStyle.FixedSingle;
			m_Tree.Scrollable = false;

			m_Node = new TreeNode("");
			m_Tree.Nodes.Add(m_Node);
			this.Controls.Add(m_Tree);
		}
		#endregion
		#region Properties
		public TreeItem TreeItem
		{
			// Name and image are copied into the node once; later changes to the item are not
			// reflected until this is set again.
			set 
			{
				m_Item = value;
				m_Node.Text = m_Item.Name;
				m_Node.ImageIndex = m_Item.ImageIndex;
				m_Node.SelectedImageIndex = m_Item.ImageIndex;
			}
			get {return m_Item;}
		}
		#endregion
		#region Methods
		/// <summary>
		/// The inner tree becomes visible only here; Hide makes it invisible again.
		/// </summary>
		public void Show(Point Location)
		{
			base.Show();
			this.Location = Location;
			m_Tree.Visible = true;
		}

		public void Hide()
		{
			base.Hide();
			m_Tree.Visible = false;
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Builds a child-style window with no parent handle and with tool-window and topmost
		/// extended styles; the class style is replaced rather than combined with the base value.
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ClassStyle = CS_DBLCLKS;
				cp.Style = (int)(WS_CHILDWINDOW | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN);
				cp.ExStyle = (int)(WS_EX_CONTROLPARENT | WS_EX_TOOLWINDOW | WS_EX_TOPMOST);
				cp.Parent = System.IntPtr.Zero; 

				return cp;
			}
		}		
		#endregion
	}
	#endregion
	#region class TzTreeItemChooser
	/// <summary>
	/// Fixed-size tool window offering one button per creatable tree item type as a drag source.
	/// </summary>
	public class TzTreeItemChooser : PelriDor.TzForm
	{
		public const int WS_CHILDWINDOW    = 0x40000000;

		#region Members
		private IxtaVik.TzLocalizationString locAccount;
		private IxtaVik.TzLocalizationString locAccountCopy;
		private IxtaVik.TzLocalizationString locAccountGroup;		
		private IxtaVik.TzLocalizationString locCommentaryLine;
		private IxtaVik.TzLocalizationString locCounter;
		private IxtaVik.TzLocalizationString locMirrorAccount;
		private IxtaVik.TzLocalizationString locResult;

		private TzCOATreeView m_Parent;
		private TzTreeItemChooserButtons m_Items;
		private TzTreeDragItem m_DragItem;

		private System.Drawing.Rectangle m_ItemsRect;
		private System.Drawing.Font m_Font;
		private System.Drawing.StringFormat m_StrFormat;

		/// <summary>
		/// The client size comes from these values: seven buttons give 200 by 24×7 = 168, which
		/// matches the initial Size set in InitForm.
		/// </summary>
		private int m_TzButtonHeight = 24;
		private int m_ButtonWidth = 200;
		#endregion

		/// <summary>
		/// Needs a non-null parent, because the drag item reads the parent's ImageList. The buttons
		/// are built in InitForm, not here.
		/// </summary>
		public TzTreeItemChooser(TzCOATreeView parent)
		{
			m_Parent = parent;
			m_DragItem = new TzTreeDragItem(m_Parent);
		}
		
		#region Properties
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				return cp;
			}
		}
		public TzTreeItemChooserButtons Items
		{
			get {return m_Items;}
			// Replacing the collection does not lay it out again; layout happens only in
			// CalculateSize.
			set {m_Items = value;}
		}
		public override IxtaVik.TzHelpTopic HelpTopic
		{
			get { return IxtaVik.TzHelpTopic.cTreeItemChooserHT; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// Stacks the buttons from the top, each as wide as the form. For example, the third button
		/// lands at Top 48.
		/// </summary>
		private void CalculateSize()
		{
			this.ClientSize = new Size(m_ButtonWidth, m_TzButtonHeight * m_Items.Count);
			// Setting minimum and maximum to the resulting outer size stops the user from resizing
			// the window.
			this.MinimumSize = this.MaximumSize = this.Size;

			int Left = 0;
			int Top = 0;

			foreach(TzTreeItemChooserButton Button in m_Items)
			{
				Button.Location = new Point(Left, Top);
				Button.Size = new Size(m_ButtonWidth, m_TzButtonHeight);
				Top += m_TzButtonHeight;
			}
			
			m_ItemsRect = new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height);
		}
		public void Show(Point Location)
		{
			// The location is set before showing so the window appears at the requested point.
			// Invalidate repaints the buttons.
			this.Location = Location;
			base.Show();
			this.Invalidate();
		}
		#endregion
		#region Overrides
		/// <summary>
		/// The order matters: captions first, because each button subscribes to its caption; then
		/// the buttons; then CalculateSize, whose Location and Size setters invalidate through the
		/// Parent that Add assigns.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();

			this.Name = "TzTreeItemChooser";
			this.Text = "Item Chooser";
			this.Size = new Size(200, 168);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.AllowDrop = true;

			m_Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			m_StrFormat = new System.Drawing.StringFormat();
			m_StrFormat.Alignment = System.Drawing.StringAlignment.Near;
			m_StrFormat.LineAlignment = System.Drawing.StringAlignment.Center;
			m_StrFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
			m_StrFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);	

			// The captions pair a numeric id with default text. They are kept as fields so
			// DoneForm can dispose them.
			locAccount          = new IxtaVik.TzLocalizationString(22001, "Account");
			locAccountCopy      = new IxtaVik.TzLocalizationString(22002, "Account Copy");
			locAccountGroup     = new IxtaVik.TzLocalizationString(22003, "Account Group");		
			locCommentaryLine   = new IxtaVik.TzLocalizationString(22004, "Commentary Line");
			locCounter          = new IxtaVik.TzLocalizationString(22005, "Counter");
			locMirrorAccount    = new IxtaVik.TzLocalizationString(22006, "Mirror Account");
			locResult           = new IxtaVik.TzLocalizationString(22007, "Result");

			// The order of Add calls is both the on-screen order from top to bottom and each
			// button's index in the collection.
			m_Items = new TzTreeItemChooserButtons(this);
			m_Items.Add(locAccount,       IxtaVik.TzTreeItemType.cAccount);
			m_Items.Add(locAccountCopy,   IxtaVik.TzTreeItemType.cAccountCopy);
			m_Items.Add(locAccountGroup,  IxtaVik.TzTreeItemType.cGroup);			
			m_Items.Add(locCommentaryLine,IxtaVik.TzTreeItemType.cComment);
			m_Items.Add(locCounter,       IxtaVik.TzTreeItemType.cCounter);
			m_Items.Add(locMirrorAccount, IxtaVik.TzTreeItemType.cMirrorAccount);
			m_Items.Add(locResult,        IxtaVik.TzTreeItemType.cResult);
			CalculateSize();

			// Colours and fonts are read from SchemaManager.Current at draw time, so a schema
			// change only needs a repaint. Because this is a static event, the matching
			// unsubscribe in DoneForm is needed to release the form.
			PelriDor.SchemaManager.SchemaChanged +=new PelriDor.SchemaManager.SchemaChangedEventHandler(UISchema_SchemaChanged);
		}
		/// <summary>
		/// Releases the font, format and captions, then the button collection, which disposes each
		/// button, and finally drops references and detaches from the schema event.
		/// </summary>
		protected override void DoneForm()
		{
			if(m_Font != null)
			{
				m_Font.Dispose();
				m_Font = null;
			}

			if(m_StrFormat != null)
			{
				m_StrFormat.Dispose();
				m_StrFormat = null;
			}

			if(locAccount != null)
			{
				locAccount.Dispose();
				locAccount = null;
			}

			if(locAccountCopy != null)
			{
				locAccountCopy.Dispose();
				locAccountCopy = null;
			}

			if(locAccountGroup != null)
			{
				locAccountGroup.Dispose();
				locAccountGroup = null;
			}

			if(locCommentaryLine != null)
			{
				locCommentaryLine.Dispose();
				locCommentaryLine = null;
			}

			if(locCounter != null)
			{
				locCounter.Dispose();
				locCounter = null;
			}

			if(locMirrorAccount != null)
			{
				locMirrorAccount.Dispose();
				locMirrorAccount = null;
			}

			if(locResult != null)
			{
				locResult.Dispose();
				locResult = null;
			}

			if(m_Items != null)
			{
				m_Items.Dispose();
				m_Items = null;
			}

			m_Parent = null;
			m_DragItem = null;


			PelriDor.SchemaManager.SchemaChanged -=new PelriDor.SchemaManager.SchemaChangedEventHandler(UISchema_SchemaChanged);
			
			base.DoneForm();
		}
		protected override void Localization()
		{
			base.Localization();
			this.TextID = 22000;
		}
		/// <summary>
		/// The buttons are painted in the background pass. Each one draws itself inside its own
		/// Rect using the form's Graphics.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
			base.OnPaintBackground (pevent);
			
			System.Drawing.Graphics g = pevent.Graphics;
			foreach(TzTreeItemChooserButton Button in m_Items)
			{	
				Button.Draw(g);
			}
		}
		/// <summary>
		/// A left press on an enabled, visible button selects it, clears any other selection and
		/// starts a copy drag. The dragged node's Tag is the button's own prototype TreeItem, not a
		/// copy.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs args)
		{
			base.OnMouseDown (args);
			
			System.Drawing.Point Pos = new Point(args.X, args.Y);

			if(args.Button == MouseButtons.Left)
			{
				// The first button whose rectangle contains the point wins, and the loop stops
				// there.
				TzTreeItemChooserButton Selected = null;

				foreach(TzTreeItemChooserButton Button in m_Items)
				{
					if(Button.Enabled && Button.Visible)
					{
						System.Drawing.Rectangle ItemRect = Button.Rect;
						
						if(ItemRect.Contains(Pos))
						{
							Button.Selected = true;
							Selected = Button;							
							break;
						}
					}
				}

				if(Selected != null)
				{
					// A second pass unselects and unfocuses the others, touching only buttons that
					// are enabled, visible and currently selected.
					foreach(TzTreeItemChooserButton Button in m_Items)
					{
						if(Button.Enabled && Button.Visible && Button.Selected)
						{
							if(Button != Selected)
							{
								Button.Selected = false;
								Button.Focused = false;
							}
						}
					}

					// TreeItem has no ToString override here, so the node text is the class name;
					// receivers find the item in Tag.
					System.Windows.Forms.TreeNode node = new TreeNode(Selected.TreeItem.ToString());
					node.Tag = Selected.TreeItem;
					this.DoDragDrop(node, System.Windows.Forms.DragDropEffects.Copy);					
				}
			}			
		}
		/// <summary>
		/// Hover highlight: a button under the cursor gains Focused, and one away from it loses
		/// Focused. A selected button keeps its state either way.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs args)
		{
			base.OnMouseMove (args);
			
			System.Drawing.Point Pos = new Point(args.X, args.Y);

			foreach(TzTreeItemChooserButton Button in m_Items)
			{
				if(Button.Enabled && Button.Visible)
				{
					if(Button.Rect.Contains(Pos))
					{
						if(!Button.Focused && !Button.Selected)
							Button.Focused = true;
					}
					else
					{
						if(Button.Enabled && Button.Focused && !Button.Selected)
							Button.Focused = false;
					}
				}
				else
				{
					if(Button.Enabled && Button.Focused && !Button.Selected)
						Button.Focused = false;
				}
			}
		}
		/// <summary>
		/// Clears any hover highlight when the cursor leaves the form. Selection is left alone.
		/// </summary>
		protected override void OnMouseLeave(System.EventArgs args)
		{
			base.OnMouseLeave (args);
			
			foreach(TzTreeItemChooserButton Button in m_Items)
			{
				if(Button.Enabled && Button.Focused && !Button.Selected)
					Button.Focused = false;
			}
		}
		/// <summary>
		/// Any drag carrying a TreeNode, including the chooser's own, is accepted as a copy and
		/// shown as a preview. The event coordinates are screen coordinates. Example: a cursor at
		/// (300,200) places the preview at (316,216).
		/// </summary>
		protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
		{
			if(drgevent.Data.GetDataPresent(typeof(TreeNode)))
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.Copy;
				Point Pos = new Point(drgevent.X,drgevent.Y);
				
				TreeNode node = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;
				m_DragItem.TreeItem = node.Tag as TreeItem;
				m_DragItem.Show(new Point(Pos.X + 16, Pos.Y + 16));
			}
			else
				base.OnDragEnter(drgevent);
		}
		protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
		{
			if(drgevent.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.Copy;
				Point Pos = new Point(drgevent.X,drgevent.Y);
				// Moves the preview by the same 16-pixel offset as the cursor moves.
				m_DragItem.Location = new Point(Pos.X + 16, Pos.Y + 16);
			}
			else
				base.OnDragOver(drgevent);
		}
		/// <summary>
		/// A drop onto the chooser adds nothing; it only hides the preview and clears the
		/// selection.
		/// </summary>
		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs drgevent)
		{
			if(drgevent.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
			{
				m_DragItem.Hide();

				foreach(TzTreeItemChooserButton Button in m_Items)
				{
					if(Button.Enabled && Button.Selected)
						Button.Selected = false;
				}		
			}
			else
				base.OnDragDrop(drgevent);
		}
		/// <summary>
		/// Leaving the chooser mid-drag also hides the preview and clears the selection, so the
		/// pressed button does not stay highlighted after a drop elsewhere.
		/// </summary>
		protected override void OnDragLeave(System.EventArgs args)
		{
			base.OnDragLeave(args);
			m_DragItem.Hide();

			foreach(TzTreeItemChooserButton Button in m_Items)
			{
				if(Button.Enabled && Button.Selected)
					Button.Selected = false;
			}
		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs args)
		{
			// Cancelling the close and hiding instead keeps the form and its buttons alive for
			// reuse.
			args.Cancel = true;
			base.OnClosing (args);
			this.Hide();
		}
		private void UISchema_SchemaChanged()
		{
			this.Invalidate();
		}
		#endregion
	}
	#endregion
	#region class TzTreeItemChooserButton
	/// <summary>
	/// A windowless drawn button: its geometry and state live in fields, and it paints onto its
	/// parent form's Graphics.
	/// </summary>
	public class TzTreeItemChooserButton : System.IDisposable	
	{
		#region Members
		private TzTreeItemChooser m_Parent;
		private int m_Top;
		private int m_Left;
		private int m_Width = 50;
		/// <summary>
		/// These defaults are replaced by CalculateSize.
		/// </summary>
		private int m_Height = 20;
		private bool m_Visible = true;
		private bool m_Enabled = true;
		
		private IxtaVik.TzLocalizationString m_Caption;
		private System.Drawing.Image m_Image;
		private bool m_Selected;
		private bool m_Focused;
		private TreeItem m_Item;
		private bool disposed;
		#endregion
		#region Construction / Destruction
		/// <summary>
		/// Holds a prototype TreeItem of the given type marked as new. A change in the caption's
		/// localized text triggers a repaint.
		/// </summary>
		public TzTreeItemChooserButton(IxtaVik.TzLocalizationString caption, IxtaVik.TzTreeItemType type)
		{
			m_Caption = caption;
			
			if(m_Caption != null)
				m_Caption.LocalizeString += new IxtaVik.TzLocalizeStringEventHandler(Caption_LocalizeString);
	
			m_Item = new TreeItem(type);
			m_Item.IsNew = true;
		}
		~TzTreeItemChooserButton()
		{
			this.Dispose(false);
		}
		#endregion
		#region Properties
		public TzTreeItemChooser Parent
		{
			get {return m_Parent;}
			set {m_Parent = value;}
		}
		public bool Focused
		{
			get {return m_Focused;}
			set 
			{
				// The repaint is requested only when the value actually changes.
				if(m_Focused != value)
				{
					m_Focused = value;
					this.Invalidate();
				}
			}
		}
		public bool Selected
		{
			get {return m_Selected;}
			set 
			{
				if(m_Selected != value)
				{
					// Selecting clears the focus through the field, so one Invalidate covers both
					// changes. Unselecting does not restore the focus.
					m_Selected = value;

					if(value)
						m_Focused = false;

					this.Invalidate();
				}
			}
		}
		public bool Enabled
		{
			get {return m_Enabled;}
			set 
			{
				if(m_Enabled != value)
				{
					m_Enabled = value;
					this.Invalidate();
				}
			}
		}
		public bool Visible
		{
			get {return m_Visible;}
			// Unlike the other setters, this one does not repaint.
			set {m_Visible = value;}
		}
		public System.Drawing.Rectangle Rect
		{
			// The rectangle is in the parent's client coordinates and serves for both hit-testing
			// and the gradient bounds.
			get {return new Rectangle(m_Left, m_Top, m_Width, m_Height);}
		}
		public System.Drawing.Size Size
		{
			get {return new Size(m_Width, m_Height);}
			set 
			{
				m_Width = value.Width;
				m_Height = value.Height;
				this.Invalidate();
			}
		}
		public System.Drawing.Point Location
		{
			get {return new Point(m_Left, m_Top);}
			set 
			{
				m_Left = value.X;
				m_Top = value.Y;
				this.Invalidate();
			}
		}
		public int Width
		{
			get {return m_Width;}
			set {m_Width = value; this.Invalidate();}
		}
		public int Height
		{
			get {return m_Height;}
			set {m_Height = value; this.Invalidate();}
		}
		public System.Drawing.Image Image
		{
			get {return m_Image;}
			set {m_Image = value; this.Invalidate();}
		}
		public TreeItem TreeItem
		{
			get {return m_Item;}
		}
		#endregion
		#region Methods
		public void Invalidate()
		{
			// Dereferences m_Parent, so it fails on a button that has no Parent set or has been
			// disposed.
			m_Parent.Invalidate(new Rectangle(this.Location, this.Size));
		}
		public void Draw(System.Drawing.Graphics g)
		{
			this.DrawButton(g);
		}
		#endregion
		#region Methods must be overridden
		/// <summary>
		/// Three variants — selected, hovered and normal — differ only in their gradient colours
		/// from the current schema and, for a disabled normal button, in a ControlDark text colour.
		/// Fill and border are inset by 1 pixel: a 200×24 button at (0,48) fills (1,49,198,22).
		/// </summary>
		protected virtual void DrawButton(System.Drawing.Graphics g)
		{
			int Left = 0;
			int Top = 0;

			// A disabled button that is selected or focused falls through to the normal branch.
			if(Selected && Enabled)
			{
				System.Drawing.Rectangle rect = this.Rect;
				System.Drawing.Drawing2D.LinearGradientBrush brushButton = new System.Drawing.Drawing2D.LinearGradientBrush(rect, PelriDor.SchemaManager.Current.NavigationButtonSelectedColorOne, PelriDor.SchemaManager.Current.NavigationButtonSelectedColorTwo, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
				System.Drawing.SolidBrush brushText = new System.Drawing.SolidBrush(Color.Black);

				g.FillRectangle(brushButton, m_Left + 1, m_Top + 1, this.Width - 2, this.Height - 2);
				g.DrawRectangle(PelriDor.SchemaManager.Current.BorderColor.Pen, m_Left + 1, m_Top + 1, this.Width - 2, this.Height - 2);

				if(m_Image != null)
				{
					Left = m_Left + 4;
					Top = m_Top + this.Height/2 - m_Image.Height/2;
					g.DrawImage(m_Image, Left, Top);
				}

				// With an image, the text starts at m_Left + 2×Left + image height; for m_Left 0
				// and a 16-pixel image, Left is 4 and X is 24. Without an image, the text starts
				// at m_Left and spans Width − X.
				int X = m_Image != null ? m_Left + Left * 2 + m_Image.Height : m_Left;
				int W = this.Width - X;
				int Y = m_Top;
				int H = this.Height;

				RectangleF Rect = new RectangleF(X, Y, W, H);
				
				StringFormat fmt = new StringFormat();
				fmt.Alignment = StringAlignment.Near;
				fmt.LineAlignment = StringAlignment.Center;
				fmt.FormatFlags = StringFormatFlags.NoWrap;
				fmt.Trimming = StringTrimming.EllipsisCharacter;

				g.DrawString(m_Caption.Text, PelriDor.SchemaManager.Current.NavigationButtonTextFont, brushText, Rect, fmt);
				fmt.Dispose();
				brushText.Dispose();
				brushButton.Dispose();
			}
			else
			{
				if(Focused && Enabled)
				{
				    System.Drawing.Rectangle rect = this.Rect;
					System.Drawing.Drawing2D.LinearGradientBrush brushButton = new System.Drawing.Drawing2D.LinearGradientBrush(rect, PelriDor.SchemaManager.Current.NavigationButtonGotColorOne, PelriDor.SchemaManager.Current.NavigationButtonGotColorTwo, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
					System.Drawing.SolidBrush brushText = new System.Drawing.SolidBrush(Color.Black);
					
					// Button
					g.FillRectangle(brushButton, m_Left + 1, m_Top + 1, this.Width - 2,this.Height - 2);
					g.DrawRectangle(PelriDor.SchemaManager.Current.BorderColor.Pen, m_Left + 1, m_Top + 1, this.Width - 2, this.Height - 2);
										
					// Image
					if(m_Image != null)
					{
						Left = m_Left + 4;
						Top = m_Top + this.Height/2 - m_Image.Height/2;
						g.DrawImage(m_Image, Left, Top);
					}

					// Text
					int X = m_Image != null ? m_Left + Left * 2 + m_Image.Height : m_Left;
					int W = this.Width - X;
					int Y = m_Top;
					int H = this.Height;

					RectangleF Rect = new RectangleF(X, Y, W, H);
				
					StringFormat fmt = new StringFormat();
					fmt.Alignment = StringAlignment.Near;
					fmt.LineAlignment = StringAlignment.Center;
					fmt.FormatFlags = StringFormatFlags.NoWrap;
					fmt.Trimming = StringTrimming.EllipsisCharacter;

					g.DrawString(m_Caption.Text, PelriDor.SchemaManager.Current.NavigationButtonTextFont, brushText, Rect, fmt);
					fmt.Dispose();
					brushText.Dispose();
					brushButton.Dispose();
				}
				else
				{
					System.Drawing.Rectangle rect = this.Rect;
					System.Drawing.Drawing2D.LinearGradientBrush brushButton = new System.Drawing.Drawing2D.LinearGradientBrush(rect, PelriDor.SchemaManager.Current.NavigationButtonLostColorOne, PelriDor.SchemaManager.Current.NavigationButtonLostColorTwo, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
					System.Drawing.SolidBrush brushText;

					if(Enabled)
						brushText = new System.Drawing.SolidBrush(Color.Black);
					else
						brushText = new System.Drawing.SolidBrush(SystemColors.ControlDark);

					g.FillRectangle(brushButton, m_Left + 1, m_Top + 1, this.Width - 2, this.Height - 2);
				
					g.DrawRectangle(PelriDor.SchemaManager.Current.BorderColor.Pen, m_Left + 1, m_Top + 1, this.Width- 2, this.Height - 2);
				
					// Image
					if(m_Image != null)
					{
						Left = m_Left + 4;
						Top = m_Top + this.Height/2 - m_Image.Height/2;

						g.DrawImage(m_Image, Left, Top);
					}
				
					// Text
					
					int X = m_Image != null ? m_Left + Left * 2 + m_Image.Height : m_Left;
					int W = this.Width - X;
					int Y = m_Top;
					int H = this.Height;

					RectangleF Rect = new RectangleF(X, Y, W, H);
				
					StringFormat fmt = new StringFormat();
					fmt.Alignment = StringAlignment.Near;
					fmt.LineAlignment = StringAlignment.Center;
					fmt.FormatFlags = StringFormatFlags.NoWrap;
					fmt.Trimming = StringTrimming.EllipsisCharacter;

					g.DrawString(m_Caption.Text, PelriDor.SchemaManager.Current.NavigationButtonTextFont, brushText, Rect, fmt);
					fmt.Dispose();
					brushText.Dispose();
					brushButton.Dispose();
				}
			}
		}
		/// <summary>
		/// Managed cleanup runs only when disposing; the finalizer path just marks the object
		/// disposed. Detaching from the caption's event drops the caption's reference to this
		/// button. The caption itself is not disposed here; the chooser disposes it.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if ( !disposed )
			{
				if ( disposing )
				{
					if(m_Caption != null)
					{
						m_Caption.LocalizeString -= new IxtaVik.TzLocalizeStringEventHandler(Caption_LocalizeString);
						m_Caption = null;
					}

					if(m_Image != null)
					{
						m_Image.Dispose();
						m_Image = null;
					}

					m_Parent = null;
					m_Item = null;
				}
			}

			disposed = true;
		}
		#endregion
		#region Methods (Event-Handling)
		private void Caption_LocalizeString(object sender, IxtaVik.TzLocalizeEventArgs args)
		{
			this.Invalidate();
		}
		#endregion
		#region IDisposable Member
		public void Dispose()
		{			
			Dispose(true);
			// After an explicit dispose, the finalizer no longer needs to run.
			GC.SuppressFinalize(this);			
		}
		#endregion
	}
	#endregion
	#region class TzTreeItemChooserButtons
	/// <summary>
	/// Holds the buttons in order, plus a hashtable from each caption to its list index.
	/// </summary>
	public class TzTreeItemChooserButtons : System.Collections.CollectionBase, System.IDisposable
	{
		#region Members
		private TzTreeItemChooser m_Parent;
		private System.Collections.Hashtable m_Table;		
		#endregion

		public TzTreeItemChooserButtons(TzTreeItemChooser parent)
		{
			m_Parent = parent;
			Init();
		}
		
		public TzTreeItemChooserButton this[int index]
		{
			get {return List[index] as TzTreeItemChooserButton;}
			set {List[index] = value;}
		}
		public TzTreeItemChooserButton this[string index]
		{
			// Looks up the index through FindItem. A missing key returns null from the table, and
			// unboxing that to int throws.
			get {return List[FindItem(index)] as TzTreeItemChooserButton;}
			set {List[FindItem(index)] = value;}
		}
		/// <summary>
		/// Empties both the list and the table without disposing the buttons; Dispose is the method
		/// that does that.
		/// </summary>
		public void Clear()
		{
			Init();
		}
		public void Add(IxtaVik.TzLocalizationString caption, IxtaVik.TzTreeItemType type)
		{
			TzTreeItemChooserButton Button = new TzTreeItemChooserButton(caption, type);
			// Parent is set before anything can call Invalidate on the button.
			Button.Parent = m_Parent;
			// Read before List.Add, this count equals the new button's position.
			int index = this.Count;
			List.Add(Button);
			// A duplicate caption makes Hashtable.Add throw, but only after the button is already
			// in the list.
			m_Table.Add(caption, index);
		}
		private void Init()
		{
			List.Clear();
			m_Table = new Hashtable(20);
		}
		private void Done()
		{
			// Disposes every button before emptying the list, so each one detaches from its
			// caption.
			foreach(TzTreeItemChooserButton Button in List)
			{
				Button.Dispose();
			}

			List.Clear();

			if(m_Table != null)
			{
				m_Table.Clear();
				m_Table = null;
			}

			m_Parent = null;
		}
		private int FindItem(string text)
		{
			return (int)m_Table[text];
		}
		#region IDisposable Member
		public void Dispose()
		{
			Done();
		}
		#endregion
	}
	#endregion
}
