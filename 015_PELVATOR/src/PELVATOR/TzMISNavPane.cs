/*
 * Builds a navigation pane with a two-root tree: rows whose Type is 0 go under the first root and
 * all other rows under the second. The rows are loaded from the server by GetTrees, and a formulas
 * tree control sits beside the pane in the parent's data area. Selecting a child node sets the
 * formulas tree's type from the node's root and fills it using the row's ID. Renames, moves and
 * deletes send the node's data row to the server and change the tree only on a success result,
 * while new nodes appear first and are saved when their label edit ends. InitMode builds every
 * control and must run before any handler, and DoneMode removes them and sets them to null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using PelriDor;
using TelbeNix;
using IxtaVik;

namespace PelvaTor.Action.FCRFormulas {
	public class TzMISNavPane : TzNavPane {
		/// <summary>
		/// Index 0 holds the folder icon used by the root nodes, and index 1 holds the blank icon
		/// used by every child node.
		/// </summary>
		private ImageList m_ImageList;
		private TreeView tree;
		private TzFCRFormulasTree treeFCRFormulas;
		private TzLinkLabel link_FR;
		private TzLinkLabel link_CF;

		private TzMenuItem mi_NewFR, mi_NewCF, mi_Rename, mi_Delete;
		private TzContextMenuStrip contextMenu;

		/// <summary>
		/// Set whenever a label edit begins, then read by tree_AfterLabelEdit, SaveTree and the
		/// idle handler; DoneMode clears it.
		/// </summary>
		private TreeNode node_CurrentEdited = null;

		public TzMISNavPane(UI ui):base(ui, ModeActionEnum.MISMode, TzLicenseItemType.TL_BusinessPortal, TzAccessArea.taGUIMISMode, TzHelpTopic.misFormulas) {

		}

		/// <summary>
		/// Only a selected child node that already carries a data row is loaded; roots and untagged
		/// new nodes leave the formulas tree empty, as tree_AfterSelect cleared it.
		/// </summary>
		private void GetTreeByNode() {
			if(tree.SelectedNode == null || tree.SelectedNode.Level != 1 || tree.SelectedNode.Tag == null) return;
			TzFRTreeDataRow dataRow = (TzFRTreeDataRow)tree.SelectedNode.Tag;
			treeFCRFormulas.FillTree(dataRow.ID);
		}

		private void GetTrees() {
			// The result table is copied, so FillTree reads rows that do not belong to the result
			// query disposed at the end of this block.
			using(TzQuery sqlQuery = new TzQuery(this, TzCommand.MisFormulasGet)) {
				using(TzQuery sqlQueryResult = TzClient.Manager.ProcessQuery(sqlQuery)) {
					if(sqlQueryResult.Result == TzCommandError.ceNone) {
						System.Data.DataTable dtFRTree = sqlQueryResult.DS.Tables["FRTree"].Copy();
						FillTree(dtFRTree);
					}
				}
			}

			// These run even when the query fails, so enabled state and focus still follow the
			// unchanged tree.
			CheckTreeViewEnabled();
			tree.Focus();
		}

		/// <summary>
		/// On success, the first row the server returns replaces node_CurrentEdited's tag, so a
		/// node created without a tag now holds the server's row. Callers must set
		/// node_CurrentEdited first.
		/// </summary>
		private void SaveTree(TzFRTreeDataRow dataRow) {
			using(TzQuery sqlQuery = new TzQuery(this, TzCommand.MisFormulasSave)) {
				sqlQuery.DS.Tables.Add(dataRow.ExportToDataTable());
				using(TzQuery sqlQueryResult = TzClient.Manager.ProcessQuery(sqlQuery)) {
					if(sqlQueryResult.Result == TzCommandError.ceNone) {
						System.Data.DataTable dtFRTree = sqlQueryResult.DS.Tables["FRTree"].Copy();
						dataRow = new TzFRTreeDataRow();
						dataRow.Import(dtFRTree.Rows[0], false);
						node_CurrentEdited.Tag = dataRow;
					}
				}
			}
		}

		private void DeleteNode() {
			// Only tagged child nodes can be deleted, and only after the user answers Yes. The
			// node is removed only when the server reports no error.
			if(tree.SelectedNode == null || tree.SelectedNode.Level == 0 || tree.SelectedNode.Tag == null) return;

			if(MessageBox.Show(TzLocalization.CreateText(23257, "To delete tree?"),
				TzLocalization.CreateText(520014, "Deleting..."), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;

			TzFRTreeDataRow dataRow = (TzFRTreeDataRow)tree.SelectedNode.Tag;
			using(TzQuery sqlQuery = new TzQuery(this, TzCommand.MisFormulasDelete)) {
				sqlQuery.DS.Tables.Add(dataRow.ExportToDataTable());
				using(TzQuery sqlQueryResult = TzClient.Manager.ProcessQuery(sqlQuery)) {
					if(sqlQueryResult.Result == TzCommandError.ceNone) {
						tree.SelectedNode.Remove();
					}
				}
			}
		}

		/// <summary>
		/// Rows are added in table order, not by Position. For example, rows with Type 2 then 0 put
		/// the first under root 1 and the second under root 0. The update then selects root 0's
		/// first child because that root is not empty, and this fires tree_AfterSelect to load the
		/// formulas. If both roots are empty, the selection is left unchanged.
		/// </summary>
		private void FillTree(System.Data.DataTable dtFRTree) {
			tree.BeginUpdate();

			treeFCRFormulas.Nodes.Clear();
			tree.Nodes[0].Nodes.Clear();
			tree.Nodes[1].Nodes.Clear();
			TreeNode node = null;
			foreach(System.Data.DataRow row in dtFRTree.Rows) {
				TzFRTreeDataRow data = new TzFRTreeDataRow();
				data.Import(row, false);
				node = new TreeNode(data[TzFRTreeFilter.Name].StringTrimValue, 1, 1);
				int type = data[TzFRTreeFilter.Type].IntValue;
				node.Tag = data;
				if(type == 0) {
					tree.Nodes[0].Nodes.Add(node);
				}
				else {
					tree.Nodes[1].Nodes.Add(node);
				}
			}

			tree.ExpandAll();
			tree.EndUpdate();
			node = (tree.Nodes[0].Nodes.Count > 0) ? tree.Nodes[0] : (tree.Nodes[1].Nodes.Count > 0 ? tree.Nodes[1] : null);
			if(node != null) tree.SelectedNode = node.Nodes[0];
		}

		private void CheckTreeViewEnabled() {
			if(treeFCRFormulas != null) {
				// The formulas tree is enabled only while a child node is selected.
				treeFCRFormulas.Enabled = tree.SelectedNode != null && tree.SelectedNode.Level == 1;
			}
		}

		protected override void InitControl() {
			base.InitControl();

			InitializeComponent();
		}

		/// <summary>
		/// The tree with its two roots and the formulas tree must both exist before GetTrees,
		/// because FillTree indexes Nodes[0] and Nodes[1] and clears the formulas tree.
		/// </summary>
		protected override void InitMode() {
			base.InitMode();

			m_ImageList = ImageListExtentions.Create();
			m_ImageList.ImageSize = new Size(16, 16);
			m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.FolderOpen.ico")));
			m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Blank.ico")));

			tree = new TreeView();
			tree.Location = new Point(0, 0);
			// The 40 pixels left at the bottom hold the two link labels placed at Height-38 and
			// Height-16.
			tree.Size = new Size(m_Panel.Width, m_Panel.Height - 40);
			tree.AllowDrop = true;
			tree.LabelEdit = true;
			tree.ImageList = m_ImageList;
			tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
			tree.MouseDown += new MouseEventHandler(tree_MouseDown);
			tree.BeforeLabelEdit += new NodeLabelEditEventHandler(tree_BeforeLabelEdit);
			tree.AfterLabelEdit += new NodeLabelEditEventHandler(tree_AfterLabelEdit);
			tree.DragOver += new DragEventHandler(tree_DragOver);
			tree.DragDrop += new DragEventHandler(tree_DragDrop);
			tree.ItemDrag += new ItemDragEventHandler(tree_ItemDrag);
			tree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Root order matters: index 0 receives Type 0 rows and new FR nodes, and index 1
			// receives the rest.
			tree.Nodes.Add(new TreeNode(TzLocalization.CreateText(23253, "FR"), 0, 0));
			tree.Nodes.Add(new TreeNode(TzLocalization.CreateText(23254, "CF"), 0, 0));
			m_Panel.Controls.Add(tree);

			link_FR = new TzLinkLabel();
			link_FR.Click += new EventHandler(link_FR_Click);
			link_FR.Text = TzLocalization.CreateText(23251, "Create new FR");
			link_FR.Location = new Point(0, m_Panel.Height - 38);
			link_FR.AutoSize = false;
			link_FR.Width = m_Panel.Width;
			link_FR.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_Panel.Controls.Add(link_FR);

			link_CF = new TzLinkLabel();
			link_CF.Click += new EventHandler(link_CF_Click);
			link_CF.Text = TzLocalization.CreateText(23252, "Create new CF");
			link_CF.Location = new Point(0, m_Panel.Height - 16);
			link_CF.AutoSize = false;
			link_CF.Width = m_Panel.Width;
			link_CF.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_Panel.Controls.Add(link_CF);

			mi_NewFR = new TzMenuItem("New FR", new EventHandler(NewFR));
			mi_NewFR.TextID = 23255;
			mi_NewCF = new TzMenuItem("New CF", new EventHandler(NewCF));
			mi_NewCF.TextID = 23256;
			mi_Rename = new TzMenuItem("Rename", new EventHandler(RenameNode));
			mi_Rename.TextID = 520061;
			mi_Delete = new TzMenuItem("Delete", new EventHandler(DeleteNode));
			mi_Delete.TextID = 520062;

			contextMenu = new TzContextMenuStrip();
			contextMenu.Name = "menuMIS";
			contextMenu.Items.Add(mi_NewFR);
			contextMenu.Items.Add(mi_NewCF);
			contextMenu.Items.Add(mi_Rename);
			contextMenu.Items.Add(mi_Delete);

			treeFCRFormulas = new TzFCRFormulasTree();
			treeFCRFormulas.Location = new Point(0, 0);
			treeFCRFormulas.Size = base.Parent.DataPaneSize;
			treeFCRFormulas.Dock = DockStyle.Fill;
			base.Parent.DataControlAdd(treeFCRFormulas);

			GetTrees();
		}

		/// <summary>
		/// Handlers that check for a null formulas tree return early after this point. The tree's
		/// events are unhooked before it is disposed.
		/// </summary>
		protected override void DoneMode() {
			node_CurrentEdited = null;
			if(treeFCRFormulas != null) {
				base.Parent.DataControlRemove(treeFCRFormulas);
				treeFCRFormulas = null;
			}
			if(tree != null) {
				tree.AfterSelect -= new TreeViewEventHandler(tree_AfterSelect);
				tree.BeforeLabelEdit -= new NodeLabelEditEventHandler(tree_BeforeLabelEdit);
				tree.AfterLabelEdit -= new NodeLabelEditEventHandler(tree_AfterLabelEdit);
				tree.MouseDown -= new MouseEventHandler(tree_MouseDown);
				tree.DragOver -= new DragEventHandler(tree_DragOver);
				tree.DragDrop -= new DragEventHandler(tree_DragDrop);
				tree.ItemDrag -= new ItemDragEventHandler(tree_ItemDrag);
				tree.Dispose();
				tree = null;
			}

			base.DoneMode();
		}

		protected override void OnClientChanged() {
			base.OnClientChanged();

			// The data view manager is disposed and dropped before reloading, and only while the
			// mode is active.
			if(treeFCRFormulas != null) {
				if(treeFCRFormulas.dvManager != null) {
					treeFCRFormulas.dvManager.Dispose();
					treeFCRFormulas.dvManager = null;
				}
				GetTrees();
			}
		}

		protected override void OnFiscalYearChanged() {
			base.OnFiscalYearChanged();

			if(treeFCRFormulas != null) {
				GetTrees();
			}
		}

		void tree_AfterSelect(object sender, TreeViewEventArgs e) {
			if(treeFCRFormulas == null) return;

			treeFCRFormulas.Nodes.Clear();
			if(tree.SelectedNode != null) {
				// A root maps to itself and a child to its parent; root 0 gives frtFR and any
				// other root gives frtCF.
				TreeNode node = tree.SelectedNode.Level == 0 ? tree.SelectedNode : tree.SelectedNode.Parent;
				treeFCRFormulas.FrTreeType = node == tree.Nodes[0] ? TzFRTreeType.frtFR : TzFRTreeType.frtCF;
				GetTreeByNode();
			}

			CheckTreeViewEnabled();
		}

		/// <summary>
		/// A right click selects the node under the cursor, which fires AfterSelect, before the
		/// menu opens. Clicking empty space shows no menu.
		/// </summary>
		void tree_MouseDown(object sender, MouseEventArgs e) {
			if(e.Button == MouseButtons.Right) {
				TreeNode node = tree.GetNodeAt(e.X, e.Y);
				if(node != null) {
					if(node != tree.SelectedNode)
						tree.SelectedNode = node;
					// && binds before ||, so this reads: the root 0 node itself, or any child of
					// root 0. Rename and Delete stay enabled only on children.
					mi_NewFR.Visible = node.Level == 0 && node == tree.Nodes[0] || node.Parent == tree.Nodes[0];
					mi_NewCF.Visible = node.Level == 0 && node == tree.Nodes[1] || node.Parent == tree.Nodes[1];
					mi_Delete.Enabled = node.Level == 1;
					mi_Rename.Enabled = node.Level == 1;
					contextMenu.Show(tree, e.X, e.Y);
				}
			}
		}

		void tree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e) {
			// node_CurrentEdited is set even when the edit is cancelled; tree_AfterLabelEdit then
			// returns on CancelEdit.
			if(e.Node == null || e.Node.Level == 0 || e.Node.Text == string.Empty) {
				e.CancelEdit = true;
			}

			node_CurrentEdited = e.Node;
		}

		void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e) {
			if(e.CancelEdit || e.Node == null || node_CurrentEdited == null) return;
			// A null Label falls back to the current text, so an unchanged new node still saves
			// under its default name.
			string label = e.Label == null ? e.Node.Text : e.Label;
			if(label == string.Empty) return;
			TzFRTreeDataRow data = null;
			// An untagged node is new: its type comes from its root, and its Position is its index
			// as the last child, so a third child gets 2.
			if(e.Node.Tag == null) {
				TzFRTreeType type = e.Node.Parent == tree.Nodes[0] ? TzFRTreeType.frtFR : TzFRTreeType.frtCF;
				data = new TzFRTreeDataRow();
				data[TzFRTreeFilter.Type].Value = (int)type;
				data[TzFRTreeFilter.Position].Value = e.Node.Parent.Nodes.Count - 1;
			}
			else {
				data = (TzFRTreeDataRow)e.Node.Tag;
			}
			data[TzFRTreeFilter.Name].Value = label;

			SaveTree(data);
			// Reselecting or reloading waits until the edit has finished. The handler unsubscribes
			// itself, so it runs once.
			Application.Idle += new EventHandler(ApplicationIdle_AfterLabelEdit);
		}

		void ApplicationIdle_AfterLabelEdit(object sender, EventArgs e) {
			Application.Idle -= new EventHandler(ApplicationIdle_AfterLabelEdit);
			if(node_CurrentEdited != null) {
				// Selecting the node fires AfterSelect to reload it; if it is already selected, it
				// is reloaded directly so the formulas tree uses the saved row.
				if(tree.SelectedNode != node_CurrentEdited) {
					tree.SelectedNode = node_CurrentEdited;
				}
				else {
					GetTreeByNode();
				}
			}
		}

		private void tree_ItemDrag(object sender, ItemDragEventArgs e) {
			if(e.Button == MouseButtons.Left) {
				TreeNode node = (TreeNode)e.Item;
				// Only left-button drags start, and the node object itself is the drag data.
				tree.DoDragDrop(node, DragDropEffects.Move);
			}
		}

		private void tree_DragDrop(object sender, DragEventArgs e) {
			if(e.Data.GetDataPresent(typeof(TreeNode))) {
				TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(System.Windows.Forms.TreeNode));
				if(sourceNode.TreeView != tree || sourceNode.Level == 0) return;

				// True when the source sits under root 0; a drop is allowed only onto root 0 or
				// its children for such a source, and only elsewhere for any other source.
				bool isSourceCF = sourceNode.Parent == tree.Nodes[0];

				Point dragClick = new Point(e.X, e.Y);
				Point dragOverPoint = tree.PointToClient(dragClick);
				TreeNode overNode = tree.GetNodeAt(dragOverPoint);
				if(overNode == null) {
					// A root's bounds cover only its own row, so a point below all nodes maps to
					// the last root.
					if(tree.Nodes[tree.Nodes.Count - 1].Bounds.Bottom <= dragOverPoint.Y) {
						overNode = tree.Nodes[tree.Nodes.Count - 1];
					}
				}

				if(overNode != null && overNode != sourceNode) {
					bool isOverCF = overNode == tree.Nodes[0] || overNode.Parent == tree.Nodes[0];
					if(isSourceCF != isOverCF) return;
					// Inside means more than 2 pixels from the top and bottom edges. Children
					// never accept a drop inside, and roots always do, so dropping on a root
					// appends the node.
					bool isInsideNode = dragOverPoint.Y > overNode.Bounds.Top + 2 && dragOverPoint.Y < overNode.Bounds.Bottom - 2;
					if(isInsideNode && overNode.Level == 1) isInsideNode = false;
					if(!isInsideNode && overNode.Level == 0) isInsideNode = true;
					bool isOverLowerPart = dragOverPoint.Y > overNode.Bounds.Top + overNode.Bounds.Height / 2;
					int position = -1;
					TzFRTreeDataRow sourceData = (TzFRTreeDataRow)sourceNode.Tag;
					if(isInsideNode) {
						position = overNode.Nodes.Count;
					}
					else {
						// Example: source at index 0, target at index 3, pointer in the lower half
						// gives 3+1-1 = 3. After the source is removed, the target moves to index
						// 2, so inserting at 3 lands right after it.
						int pos = overNode.Index;
						if(isOverLowerPart) pos++;
						if(sourceNode.Index < overNode.Index) pos--;
						position = pos;
					}

					using(TzQuery sqlQuery = new TzQuery(this, TzCommand.MisFormulasSave)) {
						sourceData[TzFRTreeFilter.Position].Value = position;
						sqlQuery.DS.Tables.Add(sourceData.ExportToDataTable());
						using(TzQuery sqlQueryResult = TzClient.Manager.ProcessQuery(sqlQuery)) {
							if(sqlQueryResult.Result == TzCommandError.ceNone) {
								sourceNode.Remove();
								if(isInsideNode) {
									overNode.Nodes.Add(sourceNode);
								}
								else {
									overNode.Parent.Nodes.Insert(position, sourceNode);
								}
								// Every tagged sibling's Position is renumbered to its index, so
								// the local rows match the new order; untagged nodes still advance
								// n.
								int n = 0;
								foreach(TreeNode node in sourceNode.Parent.Nodes) {
									if(node.Tag != null) ((TzFRTreeDataRow)node.Tag)[TzFRTreeFilter.Position].Value = n;
									n++;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// These checks mirror tree_DragDrop but skip the inside and edge tests, so any same-group
		/// target shows Move.
		/// </summary>
		private void tree_DragOver(object sender, DragEventArgs e) {
			if(e.Data.GetDataPresent(typeof(TreeNode))) {
				TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(System.Windows.Forms.TreeNode));
				if(sourceNode.TreeView != tree || sourceNode.Level == 0) {
					e.Effect = DragDropEffects.None;
					return;
				}

				bool isSourceCF = sourceNode.Parent == tree.Nodes[0];

				Point dragClick = new Point(e.X, e.Y);
				Point dragOverPoint = tree.PointToClient(dragClick);
				TreeNode overNode = tree.GetNodeAt(dragOverPoint);
				if(overNode == null) {
					if(tree.Nodes[tree.Nodes.Count - 1].Bounds.Bottom <= dragOverPoint.Y) {
						overNode = tree.Nodes[tree.Nodes.Count - 1];
					}
				}

				if(overNode == null || overNode == sourceNode) {
					e.Effect = DragDropEffects.None;
					return;
				}

				bool isOverCF = overNode == tree.Nodes[0] || overNode.Parent == tree.Nodes[0];
				if(isSourceCF != isOverCF) {
					e.Effect = DragDropEffects.None;
					return;
				}
				e.Effect = DragDropEffects.Move;
			}
		}

		private void link_FR_Click(object sender, EventArgs e) {
			// The node is added without a tag and goes straight into edit; tree_AfterLabelEdit
			// saves it as a new row.
			TreeNode node = new TreeNode(TzLocalization.CreateText(23255, "New FR"), 1, 1);
			tree.Nodes[0].Nodes.Add(node);
			tree.Nodes[0].Expand();
			node.BeginEdit();
		}

		private void link_CF_Click(object sender, EventArgs e) {
			TreeNode node = new TreeNode(TzLocalization.CreateText(23256, "New CF"), 1, 1);
			tree.Nodes[1].Nodes.Add(node);
			tree.Nodes[1].Expand();
			node.BeginEdit();
		}

		private void NewFR(object sender, EventArgs e) {
			link_FR_Click(sender, e);
		}

		private void NewCF(object sender, EventArgs e) {
			link_CF_Click(sender, e);
		}

		/// <summary>
		/// Renaming reuses the label-edit handlers, which save the new name.
		/// </summary>
		private void RenameNode(object sender, EventArgs e) {
			if(tree.SelectedNode == null || tree.SelectedNode.Level == 0) return;
			tree.SelectedNode.BeginEdit();
		}

		private void DeleteNode(object sender, EventArgs e) {
			DeleteNode();
		}

		void InitializeComponent() {
			this.SuspendLayout();

			// 
			// TzFCRFormulasNavPane
			// 
			this.Name = "TzFCRFormulasNavPane";
			this.Size = new System.Drawing.Size(216, 336);

			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
	}
}
