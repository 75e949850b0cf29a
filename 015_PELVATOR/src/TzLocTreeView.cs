/*
 * Shows a hierarchy of groups and items in a Windows Forms tree, loads it from a server through
 * queries, and lets the user create, edit, delete and reorder entries through a context menu, keys
 * and drag and drop. Each node carries a TreeItem in its Tag, and an id-keyed hashtable maps
 * server ids to those items, so parent and predecessor ids can be turned back into nodes. During a
 * drag, the pointer position over the target node is classed as Up, In or Down, a marker is
 * painted for it, and MoveNodes turns the class into a parent id and a previous-sibling id for
 * InvokeNodeDragged. InvokeNodeDragged runs a server wizard, a dialog and an insert query. Most
 * server calls run only when ServerMode is set.
 */
namespace MivaVan
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;

	using IxtaVik;
	using PelvaTor;
	using PelriDor;

	
	/// <summary>
	/// Tree control whose nodes map one-to-one to TreeItem objects through Tag; every handler below
	/// casts Tag to TreeItem, so each node added here must carry one.
	/// </summary>
	public class TzLocTreeView : TreeView
	{
		// Menu-Items ***********************************************************

		TzMenuItem mi_ItemChooser;	
		TzMenuItem mi_New;					// Neu >
		TzMenuItem mi_NewGroup;				// Neu > Gruppe
		TzMenuItem mi_NewItem;				// Neu > Element
		TzMenuItem mi_Properties;			// Eigenschaften
		TzMenuItem mi_Delete;				// Löschen
		TzMenuItem mi_Fixed;				// Elemente festlegen

		// Variables ************************************************************

		UI m_Parent;

		/// <summary>
		/// Maps TreeItem.ID to its TreeItem; filled only by CreateTreeItem and replaced whole by
		/// BuildTree, and read through FindTreeItem to resolve parent and predecessor ids.
		/// </summary>
		Hashtable m_HashElements;

		/// <summary>
		/// Locks for separate event paths: m_LockNode is held while building the tree and during a
		/// drag, m_LockKeyDown mutes Delete and Enter during a drag, m_LockDrag stops a drag from
		/// starting, and m_LockExpand cancels expand and collapse.
		/// </summary>
		TzEventLocker m_LockPage;
		TzEventLocker m_LockNode;
		TzEventLocker m_LockKeyDown;
		TzEventLocker m_LockDrag;
		TzEventLocker m_LockExpand;
		TzEventLocker m_LockUpdate;

		/// <summary>
		/// Floating chooser window, shown and hidden from the Item Chooser menu entry.
		/// </summary>
		TreeItemChooser m_ItemChooser;

		/// <summary>
		/// Drag image that follows the pointer, offset 16 pixels right and down from it.
		/// </summary>
		TreeDragItem m_DragItem;

		/// <summary>
		/// Current drop target and the drop position relative to it; ShowArray sets both during
		/// drag-over, OnDragDrop sets them directly, and DrawArray and MoveNodes read them.
		/// </summary>
		TreeNode m_DragNode;
		SelectedType m_WorkType;

		/// <summary>
		/// readOnly blocks only DeleteTreeItem; serverMode gates the server queries in GetTreeView,
		/// FindItem, ShowProperties and DeleteTreeItem.
		/// </summary>
		bool readOnly=false;
		bool serverMode=false;

		// Constructors *********************************************************
				
		public TzLocTreeView()
		{
			// InitializeComponent sets Name to "Tree", so the assignment after it is what leaves
			// the control named "TzLocTreeView".
			InitControl();
			InitializeComponent();
			Name = "TzLocTreeView";
		}

		public TzLocTreeView(UI parent)
		{
			// Must be set before InitControl, which adds the context menu entries only when
			// m_Parent is not null; the parameterless constructor therefore gets an empty menu.
			m_Parent = parent;
			InitControl();
			InitializeComponent();
			Name = "TzLocTreeView";
		}
		
		// Properties ***********************************************************
		
		public bool ReadOnly
		{
			get
			{
				return this.readOnly;
			}
			set
			{
				this.readOnly=value;
			}
		}


		public bool ServerMode
		{
			get
			{
				return this.serverMode;
			}
			set
			{
				this.serverMode=value;
			}
		}

		// Methods **************************************************************

		void InitControl()
		{
			// Needed for the drop events below; OnItemDrag also checks this flag before starting a
			// drag.
			AllowDrop = true;

			// Keeps the selected node highlighted while focus is in one of the property dialogs.
			HideSelection = false;
			BorderStyle = BorderStyle.None;
			Dock = DockStyle.Fill;

			ContextMenuStrip = new ContextMenuStrip();
			ContextMenuStrip.Name = "ContextMenuStrip";
			ContextMenuStrip.Items.Add(new TzMenuItem("New Account Area"));
			ContextMenuStrip.Items.Add(new TzMenuItem("Properties"));
			ContextMenuStrip.Items.Add(new TzMenuItem("Delete Account Area"));

			m_HashElements = new Hashtable();

			// All six lockers are created the same way; only Lock, Unlock, Locked and Unlocked are
			// used on them here.
			m_LockPage	= new TzEventLocker(true);
			m_LockNode	= new TzEventLocker(true);
			m_LockKeyDown = new TzEventLocker(true);
			m_LockDrag		= new TzEventLocker(true);
			m_LockExpand	= new TzEventLocker(true);
			m_LockUpdate	= new TzEventLocker(true);

			m_DragItem = new TreeDragItem(this);

			// Paired with ResumeLayout and EndUpdate at the end of this method, so the image list
			// and menu are set up without repainting in between.
			BeginUpdate();
			SuspendLayout();

			// An icon's position in this list is its image index: blank first, open folder second,
			// closed folder third.
			ImageList = new ImageList();
			ImageList.ImageSize = new Size(16, 16);
			ImageList.Images.Add(System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Blank.ico")));
			ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.FolderOpen.ico")));
			ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.FolderClose.ico")));
			
			m_ItemChooser = new TreeItemChooser(this);
			
			// Menu-Items *********************************************************
			mi_ItemChooser = new TzMenuItem("Item Chooser" , new EventHandler(mi_ItemChooser_Click));
			// With CheckOnClick the Checked state flips before Click is raised, so
			// mi_ItemChooser_Click reads the new state.
			mi_ItemChooser.CheckOnClick = true;
			mi_ItemChooser.Checked = false;

			mi_NewGroup = new TzMenuItem("Group", new EventHandler(mi_NewGroup_Click));
			mi_NewItem = new TzMenuItem("Item", new EventHandler(mi_NewItem_Click));			
			mi_New = new TzMenuItem("New");
			mi_New.DropDownItems.Add(mi_NewGroup);
			mi_New.DropDownItems.Add(mi_NewItem);
			mi_Properties = new TzMenuItem("Properties", new EventHandler(mi_Properties_Click));
			// Stays disabled until a right click in OnMouseDown finds a selected node.
			mi_Properties.Enabled = false;
			mi_Delete = new TzMenuItem("Delete", new EventHandler(mi_Delete_Click));
			mi_Fixed = new TzMenuItem("Fixed Treeitem", new EventHandler(mi_Fixed_Click));

			// Popupmenu ausführen ************************************************
			ContextMenuStrip = new TzContextMenuStrip();
			ContextMenuStrip.Name = "this.ContextMenuStrip";
			// Without an owning UI the menu is left empty, so the menu handlers cannot be reached.
			if (m_Parent != null)
			{
				ContextMenuStrip.Items.Add(mi_ItemChooser);
				ContextMenuStrip.Items.Add(new ToolStripSeparator());
				ContextMenuStrip.Items.Add(mi_New);
				ContextMenuStrip.Items.Add(mi_Properties);
				ContextMenuStrip.Items.Add(mi_Delete);
				ContextMenuStrip.Items.Add(new ToolStripSeparator());
				ContextMenuStrip.Items.Add(mi_Fixed);
			}

			ResumeLayout(false);
			EndUpdate();
		}

		private void InitializeComponent()
		{
			this.Name = "Tree";
			this.Size = new System.Drawing.Size(800, 600);
		}

		void DoneControl()
		{
			
		}

		// Zuweisungen **********************************************************

		public void GetTreeView()
		{
			// Anforderung *********************
			if(!serverMode)
				return;
			
			// Requests the whole tree; on any error result the method returns and the current
			// nodes stay as they are.
			using (TzQuery query = new TzQuery(this, TzCommand.LOC_TREE_SELECT_ALL))
			{
				using (TzQuery res = TzClient.Manager.ProcessQuery(query))
				{
					if (res.Result != TzCommandError.NONE)
						return;

					TzDataTable dt = new TzDataTable(TzTable.LOC_TREE_ITEM, res.DS);
					BuildTree(dt);
				}
			}
		}

		/// <summary>
		/// Clears the view and the id map, creates one TreeItem per row, and hands id, parent id,
		/// previous id, name and item to TreeBuilder, which fills Nodes; EndUpdate runs in finally
		/// even if a row fails.
		/// </summary>
		public void BuildTree(TzDataTable dt)
		{
			BeginUpdate();
			Nodes.Clear();
			try
			{
				// A fresh map is needed because Hashtable.Add in CreateTreeItem throws on a key
				// that is already present, and the reload brings back the same ids.
				m_HashElements = new Hashtable();
				m_LockNode.Lock();
				TreeBuilder builder = new TreeBuilder();
				foreach (TzDataRow dr in dt.Rows)
				{
					TreeItem item = CreateTreeItem(dr);
					builder.AddLeaf(item.ID, item.ParentFID, item.PrevFID, item.Name, item);
				}
				builder.Build(Nodes);
				m_LockNode.Unlock();
			}
			finally
			{
				EndUpdate();
			}
		}

		// Konsistenzprüfungen **************************************************

		public bool IsBoundsNode(TreeNode node, Point p)
		{
			// Widens the hit area 20 pixels to the left of the label to take in the icon: bounds
			// Left 40, Width 60 give x from 20 up to, but not including, 100.
			Rectangle bounds = new Rectangle(node.Bounds.Left - 20, node.Bounds.Top, node.Bounds.Width + 20, node.Bounds.Height);
			return bounds.Contains(p);
		}
	
		/// <summary>
		/// Collapses the tree, asks the server which tree item holds the given string id, then
		/// selects that node and opens its properties; the node must already be loaded, because the
		/// lookup goes through the local id map.
		/// </summary>
		public void FindItem(int stringID)
		{
			// Anforderung *********************
			if(!serverMode)
				return;

			CollapseAll();
			using (TzQuery query = new TzQuery(TzCommand.LOC_TREE_SELECT_BY_STRINGID))
			{
				// The query parameter is a table named "Find" with one int column and one row
				// holding the searched id.
				DataTable param = query.DS.Tables.Add("Find");
				param.Columns.Add("stringID", typeof(int));
				DataRow row = param.NewRow();
				row["stringID"] = stringID;
				param.Rows.Add(row);
				using (TzQuery res = TzClient.Manager.ProcessQuery(query))
				{
					if (res.Result != TzCommandError.NONE)
						return;
					DataTable dt = res.DS.Tables["LocTreeItem"];
					// Only the first returned row is used.
					int fid = (int)dt.Rows[0]["treeItemFID"];
					bool isItem = (bool)dt.Rows[0]["isItem"];

					TreeItem item = FindTreeItem(fid);
					if (item != null)
					{
						SelectedNode = item.Node;
						ShowProperties();
					}
					else
					{
						MessageBox.Show("Item not found");
					}

				}
			}
		}


		// Items erstellen, ausblenden, anzeigen, löschen, bearbeiten ***********

		void AddTreeItem(TreeItem item)
		{
			// Inserts the node under its parent, or at root level when the parent id is not in the
			// map (0 for root), directly after its predecessor; with no known predecessor it goes
			// first. Example: predecessor at NodeIndex 2 puts the new node at index 3.
			TreeItem parent = FindTreeItem(item.ParentFID);
			TreeNodeCollection nodes = (parent == null ? Nodes : parent.Nodes);

			TreeItem prev = FindTreeItem(item.PrevFID);
			if (prev == null)
			{
				nodes.Insert(0, item.Node);
			}
			else
			{
				nodes.Insert(prev.NodeIndex + 1, item.Node);
			}

			// Groups take their expanded state from the stored IsOpen flag.
			if (item.IsGroup)
			{
				if (item.IsOpen)
					item.Node.Expand();
				else item.Node.Collapse();
			}
			// Expands the parent so the new node is visible.
			if (parent != null)
				parent.Node.Expand();
		}

		/// <summary>
		/// Every TreeItem must pass through here to be found by id later; a duplicate ID makes
		/// Hashtable.Add throw.
		/// </summary>
		TreeItem CreateTreeItem(TzDataRow dr)
		{
			TreeItem item = new TreeItem(dr);
			m_HashElements.Add(item.ID, item);
			return item;
		}

		/// <summary>
		/// Chooses where a new entry goes: no selection means root level, a selected group means
		/// inside it, a selected item means beside it in its parent's list. The new entry is placed
		/// after the last node of that list, or first when the list is empty (prevFID 0).
		/// </summary>
		private void NewTreeItem(bool isGroup)
		{
			TreeItem item = new TreeItem();
			item.IsGroup = isGroup;

			int parentFID = 0;
			int prevFID = 0;

			TreeNodeCollection nodes = null;
			if (SelectedNode == null)
			{
				parentFID = 0;
				nodes = Nodes;
			}
			else
			{
				TreeItem ni = (TreeItem) SelectedNode.Tag;
				if (ni.IsGroup)
				{
					nodes = SelectedNode.Nodes;
					parentFID = ni.ID;
				}
				else
				{
					if (SelectedNode.Parent == null)
					{
						parentFID = 0;
						nodes = Nodes;
					}
					else
					{
						ni = (TreeItem) SelectedNode.Parent.Tag;
						nodes = SelectedNode.Parent.Nodes;
						parentFID = ni.ID;
					}
				}
			}

			if (nodes.Count > 0)
			{
				prevFID = ((TreeItem)nodes[nodes.Count-1].Tag).ID;
			}

			InvokeNodeDragged(item, parentFID, prevFID);
		}

		/// <summary>
		/// Returns null for ids that were never registered, including 0, which callers treat as
		/// root or first position.
		/// </summary>
		TreeItem FindTreeItem(int id)
		{
			if (m_HashElements.ContainsKey(id))
				return (TreeItem) m_HashElements[id];
			return null;
		}

		/// <summary>
		/// Sets nodes to the list a new child would join: the group's own children, the selected
		/// item's sibling list, or root when nothing is selected. Returns false, and leaves node
		/// untouched, only when there is no selection.
		/// </summary>
		bool FindNodes(ref TreeNodeCollection nodes, ref TreeNode node)
		{
			if (SelectedNode == null)
			{
				nodes = Nodes;
				return false;
			}
			node = SelectedNode;
			if (((TreeItem) SelectedNode.Tag).IsGroup)
				nodes = SelectedNode.Nodes;
			else nodes = (SelectedNode.Parent == null ? Nodes : SelectedNode.Parent.Nodes);
			return true;
		}

		public void FixedItems()
		{
			MessageBox.Show("In Progress");
		}

		private void FixedItem(TreeNode node)
		{
			MessageBox.Show("In Progress");
		}

		private TzCommandError FixedNextItem(TreeNode treeNode, int startNum, ref int fixedItems)
		{
			MessageBox.Show("In Progress");
			return TzCommandError.NONE;
		}

		private void ShowItemChooser()
		{
			// Computes the position from this control's Right and Top, converts it with
			// PointToScreen and shows the chooser owned by the containing form.
			Point p = new Point(this.Right - m_ItemChooser.Width, this.Top);
			p = PointToScreen(p);
			m_ItemChooser.Location = p;
			m_ItemChooser.Show(FindForm());
		}

		private void HideItemChooser()
		{
			m_ItemChooser.Hide();
			// Unchecks the menu entry so it matches the hidden window when hiding is not triggered
			// from the menu.
			mi_ItemChooser.Checked = false;
		}

		/// <summary>
		/// Groups and items take different paths, each being select by id, dialog and update. For
		/// groups only the tree row is updated; for items the localization text and tooltip are
		/// loaded and saved with it. A cancelled dialog or an error result leaves everything
		/// unchanged.
		/// </summary>
		private void ShowProperties()
		{
			// Anforderung *********************
			if(!serverMode || SelectedNode == null)
				return;
			
			TreeItem item = (TreeItem) SelectedNode.Tag;
			if (item.IsGroup)
			{
				using (TzQuery query = new TzQuery(this, TzCommand.LOC_TREE_SELECT_BY_ID))
				{
					// The item's own row is sent as the key for the select.
					query.DS.Tables.Add(item.DataRow.ExportToDataTable());
					using (TzQuery res = TzClient.Manager.ProcessQuery(query))
					{
						if (res.Result != TzCommandError.NONE)
							return;

						TzDataTable dt = new TzDataTable(TzTable.LOC_TREE_ITEM, res.DS);
						
						using (FormGroup dlg = new FormGroup())
						{
							
							dlg.IsNew = false;
							dlg.DataRowGroup = dt.Rows[0];
							if (dlg.ShowDialog() != DialogResult.OK)
								return;

							TzDataRow drgroup = dlg.DataRowGroup;

							using (TzQuery updateQuery = new TzQuery(this, TzCommand.LOC_TREE_UPDATE))
							{
								updateQuery.DS.Tables.Add(drgroup.ExportToDataTable());
								using (TzQuery resUpdate = TzClient.Manager.ProcessQuery(updateQuery))
								{
									if (resUpdate.Result != TzCommandError.NONE)
										return;

									dt = new TzDataTable(TzTable.LOC_TREE_ITEM, resUpdate.DS);
									// The row returned by the update replaces the item's row, so
									// later edits start from the server's version.
									item.DataRow = dt.Rows[0];
								}
							}
							// Ends the group path so the item path below does not run for groups.
							return;
						}
					}
				}
			}

			using (TzQuery query = new TzQuery(this, TzCommand.LOC_TREE_SELECT_BY_ID))
			{
				query.DS.Tables.Add(item.DataRow.ExportToDataTable());
				using (TzQuery res = TzClient.Manager.ProcessQuery(query))
				{
					if (res.Result != TzCommandError.NONE)
						return;

					// The same response carries both the tree row and the localization row.
					TzDataTable locItemTable = new TzDataTable(TzTable.LOC_ITEM, res.DS);

					using (FormItem dlg = new FormItem())
					{
						TzDataTable dt = new TzDataTable(TzTable.LOC_TREE_ITEM, res.DS);
						dlg.IsNew = false;
						dlg.DataRowItem		= dt.Rows[0];
						dlg.LocText			= (string) locItemTable.Rows[0][TzLocalizationFilter.TEXT].StringTrimValue;
						dlg.LocTooltip		= (string) locItemTable.Rows[0][TzLocalizationFilter.TOOLTIP].StringTrimValue;
						if(dlg.ShowDialog()!=DialogResult.OK)
							return;

						
						TzDataRow drItem = dlg.DataRowItem;

						// A new localization row is built from the dialog values instead of
						// reusing the loaded one.
						TzDataRow drLocItem = new TzDataRow(TzTable.LOC_ITEM);
						drLocItem[TzLocalizationFilter.TEXT].Value		= dlg.LocText;
						drLocItem[TzLocalizationFilter.TOOLTIP].Value	= dlg.LocTooltip;
						drLocItem[TzLocalizationFilter.STRING_FID].Value= dlg.StringFID;

						using (TzQuery updateQuery = new TzQuery(this, TzCommand.LOC_TREE_UPDATE))
						{
							updateQuery.DS.Tables.Add(drItem.ExportToDataTable());
							// Tree row and localization row go in one update query, as two tables.
							updateQuery.DS.Tables.Add(drLocItem.ExportToDataTable());
							using (TzQuery resUpdate = TzClient.Manager.ProcessQuery(updateQuery))
							{
								if (resUpdate.Result != TzCommandError.NONE)
									return;
								dt = new TzDataTable(TzTable.LOC_TREE_ITEM, resUpdate.DS);
								item.DataRow = dt.Rows[0];

								// Refreshes the local localization entry with the string id, text
								// and tooltip that were just saved.
								TzLocalization.SetLocalization(new TzLocalizationInfo(drLocItem["stringID"].IntValue, drLocItem["text"].StringTrimValue, drLocItem["tooltip"].StringTrimValue));
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing without a selection or when read-only, and asks first, with Cancel as the
		/// default button.
		/// </summary>
		private void DeleteTreeItem()
		{
			TreeNode node = SelectedNode;
			if (node == null || this.readOnly)
				return;

			TreeItem item = (TreeItem) node.Tag;
			if (MessageBox.Show(this.FindForm(), "Delete Tree" + (item.IsElement ? "Item" : "Group") + " \"" + node.Text + "\" ?", "Deleting...", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
				return;
			
			if(serverMode)
			{
				using (TzQuery query = new TzQuery(TzCommand.LOC_TREE_DELETE_BY_ID))
				{
					TzLocTreeItemDataRow dr=new TzLocTreeItemDataRow();
					dr.ID = item.ID;
					query.DS.Tables.Add(dr.ExportToDataTable());

					using (TzQuery res = TzClient.Manager.ProcessQuery(query))
					{
						if (res.Result != TzCommandError.NONE)
							return;

						// A table named "isRemoved" in the response means the server removed the
						// entry; otherwise the node stays as a "<FREE>" placeholder with its
						// children cleared from view.
						if (res.DS.Tables.Contains("isRemoved"))
						{
							// Moves the selection to the previous sibling first, so the selection
							// does not vanish with the node.
							if (node.PrevNode != null)
								SelectedNode = node.PrevNode;
							node.Remove();
						}
						else
						{
							node.Text = "<FREE>";
							item.DataRow[TzLocTreeItemFilter.NAME].Value = "<FREE>";
							node.Nodes.Clear();
						}
						return;
					}
				}
			}
			// Without a server, only the last node of its list is removed; others become "<FREE>"
			// placeholders with OPEN false and today's edit date. With 3 siblings, index 1 gives
			// 2, not 3, so it becomes a placeholder; index 2 gives 3, so it is removed.
			int nummer = node.Index + 1;
			if ((node.Parent == null ? Nodes : node.Parent.Nodes).Count != nummer)
			{
				node.Nodes.Clear();
				TreeItem it = (TreeItem) node.Tag;
				it.DataRow[TzLocTreeItemFilter.NAME].Value	= "<FREE>";
				it.DataRow[TzLocTreeItemFilter.OPEN].Value	= false;
				it.DataRow[TzLocTreeItemFilter.EDIT_DATE].Value = DateTime.Today;
				node.Text = it.Name;
			}
			else
			{
				node.Remove();
			}
		}

		/// <summary>
		/// Collects ids depth first, each node before its children: group 5 with children 6 and 7,
		/// where 7 has child 8, yields 5, 6, 7, 8.
		/// </summary>
		private void CreateListToDelete(TreeNode node, ArrayList listTreeItemIDs)
		{
			TreeItem item = (TreeItem) node.Tag;
			listTreeItemIDs.Add(item.ID);

			foreach(TreeNode tNode in node.Nodes)
			{
				CreateListToDelete(tNode, listTreeItemIDs);
			}	
		}

		// Drag'n'Drop **********************************************************

		void BeforeDrag()
		{
			Focus();
			// Node and key handling stay locked until AfterDrag, so Delete and Enter cannot act on
			// the tree mid-drag.
			m_LockNode.Lock();
			m_LockKeyDown.Lock();

			// Clears the marker state so the first ShowArray does not try to erase a marker that
			// was never drawn.
			m_DragNode = null;
			m_WorkType = SelectedType.None;
		}

		void AfterDrag()
		{
			// Runs both on drop and on leave, so the locks taken in BeforeDrag are released either
			// way.
			HideArray();
			m_DragItem.Hide();

			m_LockNode.Unlock();
			m_LockKeyDown.Unlock();

			Focus();
		}

		/// <summary>
		/// Because the marker is erased by redrawing it in the background colour, the old one is
		/// erased while m_DragNode and m_WorkType still describe it, and only then are they
		/// replaced. A null node erases the marker and clears the target.
		/// </summary>
		void ShowArray(TreeNode node, SelectedType type)
		{
			if (node != null)
			{
				if (m_DragNode != null)
				{
					DrawArray(false);
					m_DragNode = node;
					m_WorkType = type;
					DrawArray(true);
				}
				else
				{
					m_DragNode = node;
					m_WorkType = type;
					DrawArray(true);
				}
			}
			else if (m_DragNode != null)
			{
				DrawArray(false);
				m_DragNode = node;
				m_WorkType = type;
			}
		}

		void HideArray()
		{
			if (m_DragNode != null)
				DrawArray(false);
		}

		/// <summary>
		/// Paints straight onto the control with CreateGraphics, outside of OnPaint; state false
		/// repaints the same shape in BackColor to erase it, so the target and type must be
		/// unchanged between drawing and erasing.
		/// </summary>
		void DrawArray(bool state)
		{
			Graphics g = CreateGraphics();

			Color color = (state ? Color.LimeGreen : BackColor);
  			
			SolidBrush brush = new SolidBrush(color);
			Pen pen = new Pen(color, 1.0f);

			Point point = Point.Empty;
			int arrowWidth = 12;
			int arrowHeight = 6;

			int space = 8;
			// Lines start left of the icon: bounds Left 40 with 16-pixel icons gives a line start
			// at 23.
			int spaceX = ImageList.ImageSize.Width;

			switch (m_WorkType)
			{
				case SelectedType.Up:
				{
					TreeNode node1 = m_DragNode;
					TreeNode node2 = m_DragNode.PrevVisibleNode;

					int nodeWidth = node1.Bounds.Right;
					if (node2 != null)
						nodeWidth = (node1.Bounds.Right < node2.Bounds.Right ? node2.Bounds.Right : node1.Bounds.Right);

					int width = m_DragNode.Bounds.Width + spaceX;
					int height = m_DragNode.Bounds.Height;
                  
					// Up draws a line along the top edge of the target, and the arrow sits right
					// of the wider of the target and the node shown above it.
					Point p0 = new Point(node1.Bounds.Left - spaceX - 1, node1.Bounds.Top);
					Point p1 = new Point(p0.X + width, p0.Y);
					point = new Point(nodeWidth + space, p1.Y);
					g.DrawLine(pen, p0, p1);

					break;
				}

				case SelectedType.In:
				{
					int nodeWidth = m_DragNode.Bounds.Width;
					int nodeHeight = m_DragNode.Bounds.Height;
                  
					Point p0 = new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Top);
					Point p1 = new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Bottom);
					// In draws no line; the arrow sits 8 pixels right of the node, halfway down
					// its height.
					point = new Point(p0.X + space, (p0.Y + p1.Y)/2);

					break;
				}

				case SelectedType.Down:
				{
					// Down on an expanded group draws the line under its last child, since the
					// drop lands after the whole visible block; otherwise the line goes along the
					// target's bottom edge.
					if ((m_DragNode.Tag as TreeItem).IsGroup && m_DragNode.IsExpanded)
					{
						int count = m_DragNode.Nodes.Count;

						TreeNode node0 = m_DragNode;
						TreeNode node1 = (count > 0 ? m_DragNode.Nodes[count-1] : null);

						int nodeWidth = node0.Bounds.Right;
						int nodeHeight = node0.Bounds.Bottom;
                  
						if (node1 != null)
						{
							nodeWidth = (node0.Bounds.Right < node1.Bounds.Right ? node1.Bounds.Right : node0.Bounds.Right);
							nodeHeight = node1.Bounds.Bottom;
						}

						int nodeX = node0.Bounds.Width;
						int nodeY = node0.Bounds.Height;
                  
						Point p0 = new Point(node0.Bounds.Left - spaceX - 1, nodeHeight);
						Point p1 = new Point(nodeWidth, p0.Y);
						point = new Point(nodeWidth + space, p1.Y);
						g.DrawLine(pen, p0, p1);

					}
					else
					{
						TreeNode node1 = m_DragNode;
						TreeNode node2 = m_DragNode.NextVisibleNode;

						int nodeWidth = node1.Bounds.Right;
						if (node2 != null)
							nodeWidth = (node1.Bounds.Right < node2.Bounds.Right ? node2.Bounds.Right : node1.Bounds.Right);

						int width = m_DragNode.Bounds.Width + spaceX;
						int height = m_DragNode.Bounds.Height;
                  
						Point p0 = new Point(node1.Bounds.Left - spaceX - 1, node1.Bounds.Bottom);
						Point p1 = new Point(p0.X + width, p0.Y);
						point = new Point(nodeWidth + space, p1.Y);
						g.DrawLine(pen, p0, p1);
					}
					break;
				}
		
			}

			// Builds a left-pointing arrow at point: with width 12 and height 6 the shaft spans
			// X+6 to X+12 and Y-2 to Y+3 (6/3 is 2 in integer division), and the head runs from
			// the tip at X,Y to X+6 at Y-6 and Y+6.
			GraphicsPath gp = new GraphicsPath();
			gp.AddPolygon(new Point[] {new Point(point.X + arrowWidth/2, point.Y - arrowHeight/3),
										  new Point(point.X + arrowWidth,	 point.Y - arrowHeight/3),
										  new Point(point.X + arrowWidth,	 point.Y + (arrowHeight/3 + 1)),
										  new Point(point.X + arrowWidth/2, point.Y + (arrowHeight/3 + 1)),
										  new Point(point.X + arrowWidth/2, point.Y - arrowHeight/3)});
			gp.AddPolygon(new Point[] {new Point(point.X, point.Y),
										  new Point(point.X + arrowWidth/2, point.Y - arrowHeight),
										  new Point(point.X + arrowWidth/2, point.Y + arrowHeight),
										  new Point(point.X, point.Y)});
			g.FillRegion(brush, new Region(gp));
			brush.Dispose();
			pen.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// True when dstNode is srcNode or lies anywhere in its subtree, which is how a node is
		/// kept from being dropped into itself; a null dstNode never matches.
		/// </summary>
		bool CheckRoot(TreeNode srcNode, TreeNode dstNode)
		{
			if (srcNode == dstNode)
				return true;
			foreach (TreeNode node in srcNode.Nodes)
			{
				if (CheckRoot(node, dstNode))
					return true;
			}
			return false;
		}

		/// <summary>
		/// With send false it only reports whether the drop would be accepted, for the drag-over
		/// effect; with send true it also calls InvokeNodeDragged. Up puts src after the target's
		/// previous sibling, or first in the target's parent; Down puts it after the target; In
		/// puts it first inside the target; no target means first at root level.
		/// </summary>
		bool MoveNodes(TreeNode src, TreeNode dst, bool send)
		{
			if (CheckRoot(src, dst))
				return false;

			// Empty tree: root parent and no predecessor.
			if (dst == null)
			{
				if (send)
					InvokeNodeDragged(src.Tag as TreeItem, 0, 0);
				return true;
			}
			TreeNode parentNode = null;

			switch (m_WorkType)
			{
				case SelectedType.Up:
				{
					// Uses m_DragNode, which ShowArray and OnDragDrop set to dst, so this is the
					// sibling just above the target.
					TreeNode tempNode = m_DragNode.PrevNode;
					parentNode = dst.Parent;
					if (tempNode == null)
					{
						if (src != parentNode)
						{
							if (parentNode == null)
							{
								if (send)
									InvokeNodeDragged(src.Tag as TreeItem, 0, 0);
							}
							else
							{
								if (send)
									InvokeNodeDragged(src.Tag as TreeItem, (parentNode.Tag as TreeItem).ID, 0);
							}
							return true;
						}
					}
					else if (src != tempNode)
					{							
						if (parentNode == null)
						{
							if (send)
								InvokeNodeDragged(src.Tag as TreeItem, 0, (tempNode.Tag as TreeItem).ID);
						}
						else
						{
							if (send)
								InvokeNodeDragged(src.Tag as TreeItem, (parentNode.Tag as TreeItem).ID, (tempNode.Tag as TreeItem).ID);
						}
						return true;
					}
					break;
				}

				case SelectedType.In:
				{
					// The new parent id is the target group's id, and prevFID 0 places src first
					// inside it.
					if (src != dst)
					{
						if (send)
						{
							InvokeNodeDragged(src.Tag as TreeItem, (dst.Tag as TreeItem).ID, 0);
						}
						return true;
					}
					break;
				}

				case SelectedType.Down:
				{
					// The target itself becomes the predecessor, under the target's parent or at
					// root level.
					parentNode = dst.Parent;
					if (src != dst)
					{
						if (parentNode == null)
						{
							if (send)
								InvokeNodeDragged(src.Tag as TreeItem, 0, (dst.Tag as TreeItem).ID);
						}
						else
						{
							if (send)
								InvokeNodeDragged(src.Tag as TreeItem, (parentNode.Tag as TreeItem).ID, (dst.Tag as TreeItem).ID);
						}
						return true;
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Each pass sends the id, group flag, parent and predecessor to the wizard query and reads
		/// the returned settings back into config before opening a dialog. After an item is
		/// inserted the loop repeats with the new item's id as predecessor, so items are added one
		/// after another; it ends on a cancelled dialog, after a group insert, or on any error
		/// result.
		/// </summary>
		void InvokeNodeDragged(TreeItem item, int parentFID, int prevFID)			// draggender Knoten, Neuer Parent-Node, Neuer Prev-Node
		{
			bool repeat = true;
			int id = -1;
			do
			{
				repeat = false;

				TreeItem newItem = null;
				IxtaVik.TzLocalizationTreeItemWizardConfig config=new IxtaVik.TzLocalizationTreeItemWizardConfig();
				config.id=item.ID;
				config.isGroup=item.IsGroup;
				config.parentFID=parentFID;
				// The first pass uses the given predecessor; later passes use the id of the item
				// inserted last.
				config.prevFID = (id == -1 ? prevFID : id);
				using (TzQuery query = new TzQuery(this, TzCommand.LOC_TREE_WIZARD_START))
				{
					DataTable p = TzConfigManager.Serialize(config, "Settings");
					query.DS.Tables.Add(p);

					using (TzQuery res = TzClient.Manager.ProcessQuery(query))
					{
						if (res.Result != TzCommandError.NONE)
							return;
						// The server's reply overwrites config, so the group flag, parent,
						// predecessor and number range used below come from the wizard.
						TzConfigManager.Deserialize(config, res.DS.Tables["Settings"]);
					}					
				}
			
				if(config.isGroup)
				{
					using (FormGroup dlg = new FormGroup())
					{
						dlg.IsNew = true;
						TzDataRow group = new TzDataRow(TzTable.LOC_TREE_ITEM);
						group[TzLocTreeItemFilter.PREV_FID].Value		= config.prevFID;
						group[TzLocTreeItemFilter.PARENT_FID].Value		= config.parentFID;
						// Groups get START_NUM -1 and carry their range in the group start and
						// stop fields.
						group[TzLocTreeItemFilter.START_NUM].Value		= -1;
						group[TzLocTreeItemFilter.GROUP_START_NUM].Value= config.startNum;
						group[TzLocTreeItemFilter.GROUP_STOP_NUM].Value	= config.stopNum;
						group[TzLocTreeItemFilter.IS_GROUP].Value		= true;
						group[TzLocTreeItemFilter.OPEN].Value			= true;
						group[TzLocTreeItemFilter.EDIT_DATE].Value		= DateTime.Today;
						dlg.DataRowGroup = group;
						if (dlg.ShowDialog() == DialogResult.OK)
						{
							TzDataRow drgroup = dlg.DataRowGroup;

							using (TzQuery query = new TzQuery(this, TzCommand.LOC_TREE_INSERT))
							{
								query.DS.Tables.Add(drgroup.ExportToDataTable());
								using (TzQuery res = TzClient.Manager.ProcessQuery(query))
								{
									if (res.Result != TzCommandError.NONE)
										return;

									TzDataTable dt = new TzDataTable(TzTable.LOC_TREE_ITEM, res.DS);
									newItem = CreateTreeItem(dt.Rows[0]);
									AddTreeItem(newItem);
								}
							}
						}
					}
				}
				else
				{
					using (FormItem dlg = new FormItem())
					{
						dlg.IsNew = true;
						TzDataRow item1 = new TzDataRow(TzTable.LOC_TREE_ITEM);
						item1[TzLocTreeItemFilter.PREV_FID].Value		= config.prevFID;
						item1[TzLocTreeItemFilter.PARENT_FID].Value		= config.parentFID;
						item1[TzLocTreeItemFilter.START_NUM].Value		= config.startNum;
						item1[TzLocTreeItemFilter.GROUP_START_NUM].Value= config.startNum;
						item1[TzLocTreeItemFilter.GROUP_STOP_NUM].Value	= config.stopNum;
						item1[TzLocTreeItemFilter.IS_GROUP].Value		= false;
						item1[TzLocTreeItemFilter.OPEN].Value			= true;
						item1[TzLocTreeItemFilter.EDIT_DATE].Value		= DateTime.Today;
						dlg.DataRowItem = item1;
						if (dlg.ShowDialog() == DialogResult.OK)
						{
							TzDataRow drItem = dlg.DataRowItem;

							using (TzQuery query = new TzQuery(this, TzCommand.LOC_TREE_INSERT))
							{
								TzDataRow drLocItem = new TzDataRow(TzTable.LOC_ITEM);
								drLocItem[TzLocalizationFilter.TEXT].Value		= dlg.LocText;
								drLocItem[TzLocalizationFilter.TOOLTIP].Value	= dlg.LocTooltip;
								drLocItem[TzLocalizationFilter.STRING_FID].Value= dlg.StringFID;

								query.DS.Tables.Add(drItem.ExportToDataTable());
								query.DS.Tables.Add(drLocItem.ExportToDataTable());

								using (TzQuery res = TzClient.Manager.ProcessQuery(query))
								{
									if (res.Result != TzCommandError.NONE)
										return;
									
									// Only a successful item insert asks for another pass; group
									// inserts end the loop.
									repeat = true;

									TzDataTable dt = new TzDataTable(TzTable.LOC_TREE_ITEM, res.DS);
									newItem = CreateTreeItem(dt.Rows[0]);
									AddTreeItem(newItem);
									id = newItem.ID;
								}
							}
						}
					}
				}
			}
			while (repeat);
			return;
		}

		// Draganfänge und -ende festlegen **************************************

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag (e);
			if (m_LockDrag.Locked)
				return;
			// Only left-button drags start; the node itself is the drag data, and the handlers
			// below react only to data of type TreeNode.
			if (this.AllowDrop && e.Button == MouseButtons.Left) 
			{
				TreeNode node = e.Item as TreeNode; 
            
				// The node is being dragged to a new position.
				// The node needs to be dragged while retaining it's children as well.
				DoDragDrop(node, DragDropEffects.Copy); 
			}
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter (e);
			if (m_LockDrag.Locked)
				return;
			if (e.Data.GetDataPresent(typeof(TreeNode))) 
			{
				BeforeDrag();

				e.Effect = DragDropEffects.Copy;
				Point p = new Point(e.X, e.Y);
				PointToClient(p);

				TreeNode node = (TreeNode) e.Data.GetData(typeof(TreeNode));
				m_DragItem.TreeItem = node.Tag as TreeItem;

				// e.X and e.Y are screen coordinates, matching the screen position used for
				// m_DragItem in OnDragOver.
				m_DragItem.Show(new Point(p.X + 16, p.Y + 16));
			}
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver (e);
			if (e.Data.GetDataPresent(typeof(TreeNode))) 
			{
				Point p = new Point(e.X, e.Y);
				Point cp = PointToClient(p);

				TreeNode src = e.Data.GetData(typeof(TreeNode)) as TreeNode;
				TreeNode dst = GetNodeAt(cp);

				m_DragItem.Location = new Point(p.X + 16, p.Y + 16);

				// A pointer below every node targets the last root node, so dropping into empty
				// space lands at the end of the list.
				if (dst == null)
				{
					int indx = Nodes.Count;
					if (indx > 0)
						dst = Nodes[indx - 1];
				}
				// Group rows split into thirds: with bounds Top 100 and Height 18, b3 is 106 and
				// b4 is 112, so y 104 gives Up, 109 In and 115 Down. Item rows split in half at
				// 109: y up to 109 is Up, above it Down. An empty tree shows In with no target,
				// which only erases the marker.
				if (dst != null)
				{
					TreeItem item = (TreeItem) dst.Tag;

					int bh = dst.Bounds.Height;
					int bw = dst.Bounds.Width;

					if (item.IsGroup)
					{
						Point b1 = dst.Bounds.Location;
						Point b2 = new Point(b1.X, b1.Y + bh);
						Point b3 = new Point(b1.X, b1.Y + bh / 3);
						Point b4 = new Point(b1.X, b2.Y - bh / 3);

						Point mp = cp;

						if (mp.Y < b3.Y)
						{
							ShowArray(dst, SelectedType.Up);
						}
						else if (mp.Y >= b3.Y && mp.Y <= b4.Y)
						{
							ShowArray(dst, SelectedType.In);
						}
						else if (mp.Y > b4.Y)
						{
							ShowArray(dst, SelectedType.Down);
						}
					}
					else
					{
						Point b1 = dst.Bounds.Location;
						Point b2 = new Point(b1.X, b1.Y + bh);
						Point b3 = new Point(b1.X, b1.Y + bh / 2);

						Point mp = cp;

						if (mp.Y <= b3.Y)
						{
							ShowArray(dst, SelectedType.Up);
						}
						else if (mp.Y > b3.Y)
						{
							ShowArray(dst, SelectedType.Down);
						}
					}
				}
				else
					ShowArray(dst, SelectedType.In);

				// The cursor shows Copy only where the drop would be accepted.
				bool dropEffect = MoveNodes(src, dst, false);
				e.Effect = (dropEffect ? DragDropEffects.Copy : DragDropEffects.None);
			}
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop (e);
			if (e.Data.GetDataPresent(typeof(TreeNode)))
			{
				Point p = new Point(e.X, e.Y);
				Point cp = PointToClient(p);

				TreeNode src = e.Data.GetData(typeof(TreeNode)) as TreeNode;
				TreeNode dst = GetNodeAt(cp);

				// Repeats the target and position rules of OnDragOver without drawing, so the drop
				// acts on the position the user last saw.
				if (dst == null)
				{
					int indx = Nodes.Count;
					if (indx > 0)
						dst = Nodes[indx - 1];
				}
				if (dst != null)
				{
					TreeItem item = dst.Tag as TreeItem;

					int bh = dst.Bounds.Height;
					int bw = dst.Bounds.Width;

					if (item.IsGroup)
					{
						Point b1 = dst.Bounds.Location;
						Point b2 = new Point(b1.X, b1.Y + bh);
						Point b3 = new Point(b1.X, b1.Y + bh / 3);
						Point b4 = new Point(b1.X, b2.Y - bh / 3);

						Point mp = cp;
						if (mp.Y < b3.Y)
						{
							m_DragNode = dst;
							m_WorkType = SelectedType.Up;
						}
						else if (mp.Y >= b3.Y && mp.Y <= b4.Y)
						{
							m_DragNode = dst;
							m_WorkType = SelectedType.In;
						}
						else if (mp.Y > b4.Y)
						{
							m_DragNode = dst;
							m_WorkType = SelectedType.Down;
						}
					}
					else
					{
						Point b1 = dst.Bounds.Location;
						Point b2 = new Point(b1.X, b1.Y + bh);
						Point b3 = new Point(b1.X, b1.Y + bh / 2);

						Point mp = cp;
						if (mp.Y <= b3.Y)
						{
							m_DragNode = dst;
							m_WorkType = SelectedType.Up;
						}
						else if (mp.Y > b3.Y)
						{
							m_DragNode = dst;
							m_WorkType = SelectedType.Down;
						}
					}
				}
				else
				{
					m_DragNode = dst;
					m_WorkType = SelectedType.In;
				}

				// Marker and locks are cleared before MoveNodes, which can open dialogs and run
				// queries.
				AfterDrag();
				MoveNodes(src, dst, true);
			}
		}

		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave (e);
			// Without this the node and key locks would stay held after a drag leaves the control.
			AfterDrag();
		}

		protected override void OnMouseDown(MouseEventArgs args)
		{
			base.OnMouseDown (args);
			Point p = new Point(args.X, args.Y);
			TreeNode node = GetNodeAt(p);

			switch (args.Button)
			{
				case MouseButtons.Left:
				{
					break;
				}

				case MouseButtons.Right:
				{
					// Right click selects the node under the pointer so the context menu acts on
					// it.
					if (node != null && node != SelectedNode)
						SelectedNode = node;
					mi_Properties.Enabled = (SelectedNode == null ?  false : true);
					break;
				}
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs args)
		{
			base.OnMouseDoubleClick (args);
			if (SelectedNode != null && SelectedNode.Tag != null)
			{
				// Expand and collapse are cancelled while the properties dialog runs, so the
				// double click does not also toggle the node.
				m_LockExpand.Lock();
				ShowProperties();
				m_LockExpand.Unlock();
			}
		}

		protected override void OnBeforeExpand(TreeViewCancelEventArgs args)
		{
			base.OnBeforeExpand (args);
			if (m_LockExpand.Locked)
				args.Cancel = true;
		}

		protected override void OnBeforeCollapse(TreeViewCancelEventArgs args)
		{
			base.OnBeforeCollapse (args);

			if (m_LockExpand.Locked)
				args.Cancel = true;
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch (keyData)
			{
				// Copies the number range of the selection: a group with start 100 and stop 199
				// gives "100-199", an item gives its start number.
				case Keys.C | Keys.Control:
				{
					if (SelectedNode != null)
					{
						TreeItem item = (SelectedNode.Tag as TreeItem);
						TzUtils.SetClipboardText(item.IsGroup ? item.DataRow[TzLocTreeItemFilter.GROUP_START_NUM].StringValue + "-" + item.DataRow[TzLocTreeItemFilter.GROUP_STOP_NUM].StringValue : item.DataRow[TzLocTreeItemFilter.START_NUM].StringValue);
					}
					break;
				}

				case Keys.F5:
				{
					GetTreeView();
					break;
				}

				case Keys.Delete:
				{
					// Ignored while a drag holds m_LockKeyDown.
					if (m_LockKeyDown.Unlocked)
						DeleteTreeItem();
					break;
				}

				case Keys.Enter:
				{
					if (m_LockKeyDown.Unlocked)
						ShowProperties();
					break;
				}
				case Keys.Apps:
				{
					if (SelectedNode != null)
					{
						// Opens the menu just below the selected node: bounds at 40,50 with height
						// 18 show it at the screen point of 40,68.
						Point p = PointToScreen(SelectedNode.Bounds.Location);
						p.Offset(0, SelectedNode.Bounds.Height);
						ContextMenuStrip.Show(p);
					}

					break;
				}
			}

			// Every key still goes to the base handler after the cases above.
			return base.ProcessDialogKey (keyData);
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing ) 
				DoneControl();

			base.Dispose( disposing );
		}

		// Eventhandler Menü-Ereignisse *****************************************

		void mi_ItemChooser_Click(object sender, EventArgs args)
		{
			// Checked has already been flipped by CheckOnClick, so it holds the state the user
			// just chose.
			if (mi_ItemChooser.Checked)
			{
				ShowItemChooser();
			}
			else
			{
				HideItemChooser();
			}
		}

		void mi_NewGroup_Click(object sender, EventArgs args)
		{
			NewTreeItem(true);
		}

		void mi_NewItem_Click(object sender, EventArgs args)
		{
			NewTreeItem(false);
		}

		void mi_Properties_Click(object sender, EventArgs args)
		{
			ShowProperties();
		}

		void mi_Delete_Click(object sender, EventArgs args)
		{			
			DeleteTreeItem();
		}

		void mi_Fixed_Click(object sender, EventArgs args)
		{
			FixedItem(SelectedNode);
		}
	}
}
