/*
 * A WinForms tree control that shows a hierarchy of group and formula items, and lets the user
 * create, edit, delete, export and reorder them through a context menu, double-click, the Delete
 * key and drag-and-drop. Each change fills data rows, usually shows a modal dialog, sends a query
 * through TzClient.Manager.ProcessQuery, and on success rebuilds the whole tree from the returned
 * DataSet with FillTree(DataSet). Before most requests the affected item's parent ID and order are
 * stored in frTreeViewSelectedParentFID and frTreeViewSelectedIndex, so the rebuild can reselect
 * that item; the rebuild then resets both to -1. FillTree(int) sets the tree ID and creates the
 * data view manager that export depends on. During a drag, OnDragOver paints a line-and-arrow
 * marker at the drop position, tracked by m_DragNode and m_WorkType.
 */
#pragma warning disable CS1702
#pragma warning disable CS0108
#pragma warning disable CS0168
#pragma warning disable CS1570
#pragma warning disable CS1574
#pragma warning disable CS1710
#pragma warning disable CS1591
#pragma warning disable CS1712
#pragma warning disable CA1303

using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using TelbeNix;

using PelriDor;

using IxtaVik;



namespace PelvaTor
{
    /// <summary>
    /// Every TreeNode's Tag holds the TzFRTreeViewDataRow it was built from, and the handlers cast
    /// Tag back to that type to read the item's ID, parent, order and tree type.
    /// </summary>
    public class TzFCRFormulasTree : TreeView
    {

        /// <summary>
        /// Built in Init; OnMouseDown sets the Enabled flags of mi_Delete, mi_Properties and
        /// mi_NewSubStructure just before the menu is shown.
        /// </summary>
        private TzMenuItem mi_Delete;
        private TzMenuItem mi_Export;
        private TzMenuItem mi_Properties;
        private TzMenuItem mi_New;
        private TzMenuItem mi_NewStructure;
        private TzMenuItem mi_NewSubStructure;

        /// <summary>
        /// Not assigned to the control's ContextMenuStrip property; OnMouseDown shows it explicitly
        /// on a right click after updating the item states.
        /// </summary>
        private ContextMenuStrip contextMenu = new ContextMenuStrip();
        private Point pointDrag = Point.Empty;
        /// <summary>
        /// Set by a single left click in OnMouseDown and cleared once OnItemDrag has started a
        /// drag, so a drag starts only after such a click.
        /// </summary>
        private bool canDrag = false;
        /// <summary>
        /// Stays -1 until FillTree(int) runs; it is written into the FRTreeFID field of every new
        /// row and used as the export criterion.
        /// </summary>
        private int frTreeFID = -1;
        /// <summary>
        /// Rebuilt from the COATreeView table whenever FillTree(DataSet) receives one, and handed
        /// to each formula dialog; the previous provider is disposed before replacement.
        /// </summary>
        private MethodsProvider_FCR m_methodProvider;
        /// <summary>
        /// Chooses the behaviour branches: cash flow trees fetch and send extra group data and open
        /// the formula dialog with its flag set, and the value also decides which data view manager
        /// FillTree(int) creates.
        /// </summary>
        private TzFRTreeType frTreeType = TzFRTreeType.FinancialRatio;

        public TzFRTreeType FrTreeType
        {
            get { return frTreeType; }
            set { frTreeType = value; }
        }

        /// <summary>
        /// Set when a double click opens the properties dialog; OnBeforeCollapse cancels the next
        /// collapse and clears it, so that double click does not also collapse the node.
        /// </summary>
        private bool afterDoubleClick;

        // when doing a drag/drop, the node that we want to set
        private TreeNode m_DragNode;

        /// <summary>
        /// Pending selection for the next rebuild: the parent ID and the position among siblings of
        /// the item to reselect. -1 in the index means no pending selection.
        /// </summary>
        int frTreeViewSelectedParentFID = -1;
        int frTreeViewSelectedIndex = -1;

        /// <summary>
        /// Where a drop lands relative to the group under the cursor: above it, inside it as the
        /// last child, or below it.
        /// </summary>
        private enum SelectedType
        {
            None = 0,
            Up,
            In,
            Down
        }

        /// <summary>
        /// Together with m_DragNode records which marker is currently painted, so DrawArray(false)
        /// can erase it by painting the same shape in the background colour.
        /// </summary>
        private SelectedType m_WorkType = SelectedType.None;

        /// <summary>
        /// Owned by this control: it is disposed and replaced by FillTree(int) and disposed in
        /// Dispose.
        /// </summary>
        public TzDataViewManager dvManager;

        public TzFCRFormulasTree()
        {
            Init();
        }

        /// <summary>
        /// Builds the context menu and the image list. The group icon is added first and the
        /// formula icon second, so image index 0 means group and 1 means formula, which
        /// FillTree(TzDBTreeNodes, ...) relies on.
        /// </summary>
        private void Init()
        {
            mi_Export = new TzMenuItem("Export", new EventHandler(OnExport));
            mi_Export.TextID = 23250;

            mi_Properties = new TzMenuItem("Properties", new EventHandler(OnNodeProperties));
            mi_Properties.TextID = 283003;

            mi_NewStructure = new TzMenuItem("Group", new EventHandler(OnNodeNewStructure));
            mi_NewStructure.TextID = 283004;

            mi_NewSubStructure = new TzMenuItem("Formula", new EventHandler(OnNodeNewSubStructure));
            mi_NewSubStructure.TextID = 283005;

            // A container only, with no click handler; its two sub-items create a group or a
            // formula.
            mi_New = new TzMenuItem("New");
            mi_New.TextID = 283006;
            mi_New.DropDownItems.Add(mi_NewStructure);
            mi_New.DropDownItems.Add(mi_NewSubStructure);

            mi_Delete = new TzMenuItem("Delete", new EventHandler(OnNodeDelete));
            mi_Delete.TextID = 283007;

            contextMenu.Items.Add(mi_Properties);
            contextMenu.Items.Add(mi_New);
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(mi_Delete);
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(mi_Export);

            ImageList = ImageListExtentions.Create();
            ImageList.ImageSize = new Size(16, 16);
            ImageList.Images.Add(Image.FromStream(
                Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.ReportGroup.ico")));
            ImageList.Images.Add(Image.FromStream(
                Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Report.ico")));

            ShowPlusMinus = true;
            BorderStyle = BorderStyle.None;
            HideSelection = false;
            Scrollable = true;
            // Needed for the control to receive the drag events that OnDragEnter, OnDragOver and
            // OnDragDrop handle.
            AllowDrop = true;
        }

        /// <summary>
        /// Walks the loaded items depth-first and creates one TreeNode per item, with Tag set to
        /// the item's data row and the icon chosen by tree type. It then recurses with the item's
        /// ID as the children's parentID. It also selects the node whose parent ID equals the
        /// pending parent and whose position among its siblings equals the pending index. Example:
        /// after adding a formula under group 7, which had 3 children, the pending values are 7 and
        /// 3, so the fourth child of group 7 is selected.
        /// </summary>
        private void FillTree(TzDBTreeNodes nodes, TreeNodeCollection collection, int parentID)
        {
            int index = 0;
            foreach (var node in nodes)
            {
                TzFRFormulaItemTreeType type = (TzFRFormulaItemTreeType)node[TzFRTreeViewFilter.TreeType].IntValue;
                TreeNode treeNode = new TreeNode(node[TzFRTreeViewFilter.Name].StringTrimValue);
                treeNode.SelectedImageIndex = treeNode.ImageIndex = (type == TzFRFormulaItemTreeType.Group) ? 0 : 1;
                treeNode.Tag = node.DataRow;
                collection.Add(treeNode);
                // Children are added before the selection check, so nested matches are found
                // during the same pass.
                FillTree(node.Nodes, treeNode.Nodes, node.ItemID);

                // The top-level call passes -1 as parentID, which matches the -1 stored as the
                // parent of root-level items in NewStructure and OnDragDrop.
                if (frTreeViewSelectedIndex != -1 && parentID == frTreeViewSelectedParentFID && index == frTreeViewSelectedIndex)
                    SelectedNode = treeNode;

                index++;
            }
        }

        /// <summary>
        /// The single refresh path, called after every successful query. It reloads the FRTreeView
        /// table into a TzDBTree and rebuilds all nodes between BeginUpdate and EndUpdate. If no
        /// pending match was found it selects the first root node, then expands everything.
        /// </summary>
        public void FillTree(DataSet ds)
        {
            DataTable dtTreeView = ds.Tables["FRTreeView"];

            BeginUpdate();
            // Clearing discards the old TreeNode objects, so any node reference held before a
            // query no longer belongs to the tree after the rebuild.
            Nodes.Clear();
            TzDBTree nodes = new TzDBTree(new TzFRTreeViewDataRow());
            nodes.Load(dtTreeView);
            FillTree(nodes.Nodes, Nodes, -1);
            if (SelectedNode == null && Nodes.Count > 0)
                SelectedNode = Nodes[0];
            ExpandAll();
            EndUpdate();

            // Clears the pending selection so a later rebuild, such as the one after a delete,
            // does not reselect by stale values.
            frTreeViewSelectedParentFID = frTreeViewSelectedIndex = -1;

            // When the response has no COATreeView table, the existing method provider is kept.
            if (ds.Tables["COATreeView"] != null)
            {
                DataTable dataTable = ds.Tables["COATreeView"].Copy();

                if (m_methodProvider != null)
                    m_methodProvider.Dispose();

                // The provider receives a DataTable copy that is detached from the response
                // DataSet, so disposing the query afterwards does not affect it.
                m_methodProvider = new MethodsProvider_FCR(dataTable.Copy());
            }
        }

        /// <summary>
        /// Adds a formula under a group. The new row is appended after the group's existing
        /// children (order = child count) and is stored as the pending selection. After the dialog
        /// is accepted, one query carries two tables: the tree row and the formula item row.
        /// </summary>
        private void NewSubStructure(TreeNode parentNode)
        {
            if (parentNode == null)
                return;

            TzFRTreeViewDataRow row = (TzFRTreeViewDataRow)parentNode.Tag;
            // A non-group parent silently does nothing; the callers pass the parent of a selected
            // formula node.
            if (row[TzFRTreeViewFilter.TreeType].IntValue != (int)TzFRFormulaItemTreeType.Group)
                return;
            int parentFID = row[TzFRTreeViewFilter.ID].IntValue;

            using (TzFormFCRFormulas form = new TzFormFCRFormulas(FrTreeType == TzFRTreeType.CashFlowStatement, m_methodProvider))
            {
                form.StrName = TzLocalization.CreateText(283001, "New Formula");

                row = new TzFRTreeViewDataRow();
                row[TzFRTreeViewFilter.FRTreeFID].Value = this.frTreeFID;
                row[TzFRTreeViewFilter.TreeType].Value = (int)TzFRFormulaItemTreeType.Formula;
                // Edits send the same InsertUpdate command with the row's existing ID; a newly
                // created row gets -1 here.
                row[TzFRTreeViewFilter.ID].Value = -1;
                row[TzFRTreeViewFilter.Order].Value = parentNode.Nodes.Count;
                row[TzFRTreeViewFilter.ParentFID].Value = parentFID;

                frTreeViewSelectedParentFID = parentFID;
                frTreeViewSelectedIndex = row[TzFRTreeViewFilter.Order].IntValue;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    using (TzQuery querySet = new TzQuery(this, TzCommand.FRTreeView_InsertUpdate))
                    {
                        row[TzFRTreeViewFilter.Name].Value = form.StrName;
                        row[TzFRTreeViewFilter.Description].Value = form.StrDescription;
                        querySet.DS.Tables.Add(row.ExportToDataTable());

                        TzFRFormulaItemDataRow dataRow = new TzFRFormulaItemDataRow();
                        dataRow[TzFRFormulaItemFilter.Formula].Value = form.StrFormula;
                        dataRow[TzFRFormulaItemFilter.FormulaType].Value = (int)form.FormulaType;
                        dataRow[TzFRFormulaItemFilter.IsDebit].Value = form.IsDebit;

                        querySet.DS.Tables.Add(dataRow.ExportToDataTable());

                        using (TzQuery query = TzClient.Manager.ProcessQuery(querySet))
                        {
                            if (query.Result == TzCommandError.None)
                                FillTree(query.DS);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edits a group. For trees other than financial ratio, it first fetches the current tree
        /// row and group item with FRTreeViewItem_Get and imports their first rows; if that fetch
        /// fails it returns without showing the dialog. For financial ratio trees only the name and
        /// description are sent back, and the group item row stays empty and is never sent.
        /// </summary>
        private void EditPropertiesGroup(TzFRTreeViewDataRow treeRow, TreeNode node)
        {
            int level = node.Level;
            bool isFinancialRatioTree = (FrTreeType == TzFRTreeType.FinancialRatio) ? true : false;

            // Uses the node's existing parent and order as the pending selection, so the edited
            // group is selected again after the rebuild.
            this.frTreeViewSelectedParentFID = treeRow[TzFRTreeViewFilter.ParentFID].IntValue;
            this.frTreeViewSelectedIndex = treeRow[TzFRTreeViewFilter.Order].IntValue;

            TzFRGroupItemDataRow groupItemDataRow = new TzFRGroupItemDataRow();

            if (!isFinancialRatioTree)
            {
                using (TzQuery queryGet = new TzQuery(this, TzCommand.FRTreeViewItem_Get))
                {
                    queryGet.DS.Tables.Add(treeRow.ExportToDataTable());
                    using (TzQuery query = TzClient.Manager.ProcessQuery(queryGet))
                    {
                        if (query.Result != TzCommandError.None)
                            return;

                        DataTable dtGroupItem = (query.DS.Tables["FRGroupItem"]).Copy();
                        groupItemDataRow.Import(dtGroupItem.Rows[0], false);

                        DataTable dtTreeView = (query.DS.Tables["FRTreeView"]).Copy();
                        treeRow.Import(dtTreeView.Rows[0], false);
                    }
                }
            }

            // The node level is passed to the group dialog, the same level NewStructure computes
            // for a new group at that depth.
            using (TzFormFCRGroup form = new TzFormFCRGroup(this.frTreeType, treeRow, groupItemDataRow, level))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    using (TzQuery query = new TzQuery(this, TzCommand.FRTreeView_InsertUpdate))
                    {
                        treeRow[TzFRTreeViewFilter.Name].Value = form.StrName;
                        treeRow[TzFRTreeViewFilter.Description].Value = form.StrDescription;
                        query.DS.Tables.Add(treeRow.ExportToDataTable());

                        // The group item table is added only for non-financial-ratio trees, which
                        // are also the only trees whose group item was fetched above.
                        if (!isFinancialRatioTree)
                        {
                            groupItemDataRow[TzFRGroupItemFilter.IsFounds].Value = form.IsFounds;
                            groupItemDataRow[TzFRGroupItemFilter.Decrease].Value = form.StrDecrease;
                            groupItemDataRow[TzFRGroupItemFilter.Increase].Value = form.StrIncrease;
                            groupItemDataRow[TzFRGroupItemFilter.Total].Value = form.StrTotal;
                            query.DS.Tables.Add(groupItemDataRow.ExportToDataTable());
                        }
                        using (TzQuery queryResult = TzClient.Manager.ProcessQuery(query))
                        {
                            if (queryResult.Result == TzCommandError.None)
                                FillTree(queryResult.DS);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edits a formula. The name and description come from the node's row, and the formula
        /// text, formula type and debit flag come from an FRTreeViewItem_Get request. On OK both
        /// rows are sent back together. A failed fetch returns before the dialog opens.
        /// </summary>
        private void EditPropertiesFormula(TzFRTreeViewDataRow row)
        {
            string strName = row[TzFRTreeViewFilter.Name].StringTrimValue;
            string strDescription = row[TzFRTreeViewFilter.Description].StringTrimValue;

            this.frTreeViewSelectedParentFID = row[TzFRTreeViewFilter.ParentFID].IntValue;
            this.frTreeViewSelectedIndex = row[TzFRTreeViewFilter.Order].IntValue;

            using (TzFormFCRFormulas form = new TzFormFCRFormulas(this.frTreeType == TzFRTreeType.CashFlowStatement, m_methodProvider))
            {
                form.StrName = strName;
                form.StrDescription = strDescription;
                TzFRFormulaItemDataRow dataRow = null;

                using (TzQuery queryGet = new TzQuery(this, TzCommand.FRTreeViewItem_Get))
                {
                    queryGet.DS.Tables.Add(row.ExportToDataTable());
                    using (TzQuery query = TzClient.Manager.ProcessQuery(queryGet))
                    {
                        if (query.Result != TzCommandError.None)
                            return;

                        DataTable dtFormulaItem = (query.DS.Tables["FrFormulaItem"]);
                        dataRow = new TzFRFormulaItemDataRow();
                        dataRow.Import(dtFormulaItem.Rows[0], false);
                    }
                }

                // dataRow is always set at this point, because the only path that leaves it null
                // returns early.
                form.FormulaType = (TzFRFormulaType)dataRow[TzFRFormulaItemFilter.FormulaType].IntValue;
                form.StrFormula = dataRow[TzFRFormulaItemFilter.Formula].StringTrimValue;
                form.IsDebit = dataRow[TzFRFormulaItemFilter.IsDebit].BooleanValue;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    strName = form.StrName;
                    strDescription = form.StrDescription;

                    using (TzQuery query = new TzQuery(this, TzCommand.FRTreeView_InsertUpdate))
                    {
                        row[TzFRTreeViewFilter.Name].Value = strName;
                        row[TzFRTreeViewFilter.Description].Value = strDescription;
                        query.DS.Tables.Add(row.ExportToDataTable());

                        dataRow[TzFRFormulaItemFilter.Formula].Value = form.StrFormula;
                        dataRow[TzFRFormulaItemFilter.FormulaType].Value = (int)form.FormulaType;
                        dataRow[TzFRFormulaItemFilter.IsDebit].Value = form.IsDebit;

                        query.DS.Tables.Add(dataRow.ExportToDataTable());

                        using (TzQuery queryResult = TzClient.Manager.ProcessQuery(query))
                        {
                            if (queryResult.Result == TzCommandError.None)
                                FillTree(queryResult.DS);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the group or formula editor by the tree type stored in the node's row.
        /// </summary>
        private void EditProperties(TreeNode node)
        {
            TzFRTreeViewDataRow row = (TzFRTreeViewDataRow)node.Tag;
            int type = row[TzFRTreeViewFilter.TreeType].IntValue;

            if (type == (int)TzFRFormulaItemTreeType.Group)
                EditPropertiesGroup(row, node);
            else
                EditPropertiesFormula(row);
        }

        /// <summary>
        /// After a Yes confirmation, sends the selected node's row with FRTreeView_Delete and
        /// rebuilds the tree on success. No pending selection is set here, so the rebuild normally
        /// falls back to the first root node.
        /// </summary>
        private void DeleteNode()
        {
            if (SelectedNode == null)
                return;

            DialogResult result = MessageBox.Show(
                TzLocalization.CreateText(283019, "Do you want delete formula?"),
                TzLocalization.CreateText(520040, "Warning"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                TzFRTreeViewDataRow row = (TzFRTreeViewDataRow)SelectedNode.Tag;
                using (TzQuery querySet = new TzQuery(this, TzCommand.FRTreeView_Delete))
                {
                    querySet.DS.Tables.Add(row.ExportToDataTable());
                    using (TzQuery query = TzClient.Manager.ProcessQuery(querySet))
                    {
                        if (query.Result == TzCommandError.None)
                            FillTree(query.DS);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a group under parentNode, or at root level when it is null. Level is 0 at root
        /// and otherwise the parent's level plus one. Order is the current number of siblings, so
        /// the group is appended; for example, a root with 4 groups gives order 4 and level 0. The
        /// IsFounds default is inherited from the parent through GetIsFounds.
        /// </summary>
        private void NewStructure(TreeNode parentNode)
        {
            int level = ((parentNode == null) ? 0 : (parentNode.Level + 1));
            bool isFinancialRatioTree = (FrTreeType == TzFRTreeType.FinancialRatio) ? true : false;
            int parentFID = -1;
            // Root-level groups and parent nodes without a Tag keep -1 as the parent ID, which
            // FillTree matches against its top-level parentID.
            if (parentNode != null && parentNode.Tag != null)
                parentFID = ((TzFRTreeViewDataRow)parentNode.Tag).ID;

            TzFRTreeViewDataRow dataRowtreeView = new TzFRTreeViewDataRow();
            dataRowtreeView[TzFRTreeViewFilter.Name].Value = TzLocalization.CreateText(283002, "New Group");
            dataRowtreeView[TzFRTreeViewFilter.FRTreeFID].Value = this.frTreeFID;
            dataRowtreeView[TzFRTreeViewFilter.TreeType].Value = (int)TzFRFormulaItemTreeType.Group;

            dataRowtreeView[TzFRTreeViewFilter.ID].Value = -1;
            dataRowtreeView[TzFRTreeViewFilter.Order].Value = (parentNode == null ? Nodes.Count : parentNode.Nodes.Count);
            dataRowtreeView[TzFRTreeViewFilter.ParentFID].Value = parentFID;

            this.frTreeViewSelectedParentFID = parentFID;
            this.frTreeViewSelectedIndex = dataRowtreeView[TzFRTreeViewFilter.Order].IntValue;

            TzFRGroupItemDataRow dataRowGroupItem = new TzFRGroupItemDataRow();
            // The tree row has no stored ID yet, so the group item's reference to it is -1 here as
            // well.
            dataRowGroupItem[TzFRGroupItemFilter.FRTreeViewFID].Value = -1;
            dataRowGroupItem[TzFRGroupItemFilter.IsFounds].Value = this.GetIsFounds(parentNode);

            using (TzFormFCRGroup form = new TzFormFCRGroup(this.frTreeType, dataRowtreeView, dataRowGroupItem, level))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    using (TzQuery query = new TzQuery(this, TzCommand.FRTreeView_InsertUpdate))
                    {
                        dataRowtreeView[TzFRTreeViewFilter.Name].Value = form.StrName;
                        dataRowtreeView[TzFRTreeViewFilter.Description].Value = form.StrDescription;
                        query.DS.Tables.Add(dataRowtreeView.ExportToDataTable());

                        // As in EditPropertiesGroup, financial ratio trees send only the tree row.
                        if (!isFinancialRatioTree)
                        {
                            dataRowGroupItem[TzFRGroupItemFilter.IsFounds].Value = form.IsFounds;
                            dataRowGroupItem[TzFRGroupItemFilter.Decrease].Value = form.StrDecrease;
                            dataRowGroupItem[TzFRGroupItemFilter.Increase].Value = form.StrIncrease;
                            dataRowGroupItem[TzFRGroupItemFilter.Total].Value = form.StrTotal;
                            query.DS.Tables.Add(dataRowGroupItem.ExportToDataTable());
                        }
                        using (TzQuery queryResult = TzClient.Manager.ProcessQuery(query))
                        {
                            if (queryResult.Result == TzCommandError.None)
                                FillTree(queryResult.DS);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the drop marker. Any marker already drawn is erased first, then the new node and
        /// position are recorded and the marker is drawn there. A null node erases the current
        /// marker and clears m_DragNode.
        /// </summary>
        private void ShowArray(TreeNode node, SelectedType type)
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

        /// <summary>
        /// Erases the marker but leaves m_DragNode and m_WorkType set.
        /// </summary>
        private void HideArray()
        {
            if (m_DragNode != null)
                DrawArray(false);
        }

        /// <summary>
        /// Paints the marker directly on the control surface with CreateGraphics; state false
        /// repaints the same shape in BackColor to erase it. For Up and Down it draws a horizontal
        /// line starting al+1 pixels left of the node, and places the arrow ao pixels right of the
        /// wider of two neighbouring rows. For In there is no line, and the arrow sits at the
        /// node's right edge, vertically centred.
        /// </summary>
        private void DrawArray(bool state)
        {
            Graphics graph = CreateGraphics();
            Color color = (state) ? Color.LimeGreen : this.BackColor;

            SolidBrush brush = new SolidBrush(color);
            Pen pen = new Pen(color, 1f);

            Point ptArrow = Point.Empty;
            int aw = 12; // arrow width
            int ah = 6; // arrow half height
            int ao = 8; // arrow offset horizontal
            int al = 10; //  arrow line offset horizontal
            switch (m_WorkType)
            {
                case SelectedType.Up:
                    TreeNode dragNode = m_DragNode;
                    TreeNode prevVisibleNode = m_DragNode.PrevVisibleNode;
                    int right = dragNode.Bounds.Right;
                    if (prevVisibleNode != null)
                    {
                        int r1 = dragNode.Bounds.Right;
                        int r2 = prevVisibleNode.Bounds.Right;
                        right = (r1 > r2) ? r1 : r2;
                    }

                    // Example: bounds Left 40, Top 20, Width 60 give pt1 (29,20) and a length of
                    // 70, so pt2 is (99,20). If the previous row is narrower, right is 100 and the
                    // arrow starts at x 108.
                    int width = m_DragNode.Bounds.Width + al;
                    int height = m_DragNode.Bounds.Height;
                    Point pt1 = new Point(dragNode.Bounds.Left - al - 1, dragNode.Bounds.Top);
                    Point pt2 = new Point(pt1.X + width, pt1.Y);

                    ptArrow = new Point(right + ao, pt2.Y);
                    graph.DrawLine(pen, pt1, pt2);
                    break;
                case SelectedType.In:
                    width = m_DragNode.Bounds.Width;
                    height = m_DragNode.Bounds.Height;
                    Point pt3 = new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Top);
                    Point pt4 = new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Bottom);

                    ptArrow = new Point(pt3.X + ao, (pt3.Y + pt4.Y) / 2);
                    break;
                case SelectedType.Down:
                    // A collapsed group gets the line along its own bottom edge. An expanded group
                    // gets it below its last child, so the marker shows the position after the
                    // whole subtree.
                    if (!m_DragNode.IsExpanded)
                    {
                        TreeNode dragNodeParent = m_DragNode;
                        TreeNode nextVisibleNode = m_DragNode.NextVisibleNode;
                        right = dragNodeParent.Bounds.Right;
                        if (nextVisibleNode != null)
                        {
                            int r1 = dragNodeParent.Bounds.Right;
                            int r2 = nextVisibleNode.Bounds.Right;
                            right = (r1 > r2) ? r1 : r2;
                        }

                        width = m_DragNode.Bounds.Width + al;
                        height = m_DragNode.Bounds.Height;
                        Point pt11 = new Point(dragNodeParent.Bounds.Left - al - 1, dragNodeParent.Bounds.Bottom);
                        Point pt12 = new Point(pt11.X + width, pt11.Y);

                        ptArrow = new Point(right + ao, pt12.Y);
                        graph.DrawLine(pen, pt11, pt12);
                    }
                    else
                    {
                        int childs = m_DragNode.Nodes.Count;
                        TreeNode dragNodeParent = m_DragNode;
                        TreeNode childNode = (childs > 0) ? m_DragNode.Nodes[childs - 1] : null;
                        right = dragNodeParent.Bounds.Right;
                        int bottom = dragNodeParent.Bounds.Bottom;
                        if (childNode != null)
                        {
                            int r1 = dragNodeParent.Bounds.Right;
                            int r2 = childNode.Bounds.Right;
                            right = (r1 > r2) ? r1 : r2;

                            bottom = childNode.Bounds.Bottom;
                        }

                        width = m_DragNode.Bounds.Width + al;
                        height = m_DragNode.Bounds.Height;
                        Point pt11 = new Point(dragNodeParent.Bounds.Left - al - 1, bottom);
                        // In the expanded case the line runs to the rightmost edge of the group
                        // and its last child, not to the group's left edge plus its width.
                        Point pt12 = new Point(right, pt11.Y);

                        ptArrow = new Point(right + ao, pt12.Y);
                        graph.DrawLine(pen, pt11, pt12);
                    }
                    break;
            }

            // The arrow is a rectangle shaft plus a triangle whose tip is at ptArrow. With aw 12
            // and ah 6, the integer ah/3 is 2. For ptArrow (100,40), the triangle spans from the
            // tip (100,40) to a base at x 106 from y 34 to 46, and the shaft covers x 106 to 112
            // and y 38 to 43.
            GraphicsPath arrow = new GraphicsPath();
            arrow.AddPolygon(new Point[] { new Point(ptArrow.X + aw / 2, ptArrow.Y - ah / 3),
				new Point(ptArrow.X + aw, ptArrow.Y - ah / 3),
				new Point(ptArrow.X + aw, ptArrow.Y + ah / 3 + 1),
				new Point(ptArrow.X + aw / 2, ptArrow.Y + ah / 3 + 1),
				new Point(ptArrow.X + aw / 2, ptArrow.Y - ah / 3)});
            arrow.AddPolygon(new Point[] { new Point(ptArrow.X, ptArrow.Y),
				new Point(ptArrow.X + aw / 2, ptArrow.Y - ah),
				new Point(ptArrow.X + aw / 2, ptArrow.Y + ah),
				new Point(ptArrow.X, ptArrow.Y)});

            graph.FillRegion(brush, new Region(arrow));

            brush.Dispose();
            pen.Dispose();
            graph.Dispose();
        }

        /// <summary>
        /// The root level defaults to true; otherwise the flag is read from the node's row through
        /// TzFRTreeViewFrnFilter.
        /// </summary>
        private bool GetIsFounds(TreeNode node)
        {
            if (node == null)
                return true;

            return ((TzFRTreeViewDataRow)node.Tag)[TzFRTreeViewFrnFilter.IsFounds].BooleanValue;
        }

        /// <summary>
        /// A right click selects the node under the cursor, or clears the selection on empty space,
        /// then enables the menu items. The Formula item is enabled only when the selected row's
        /// tree type equals 0. A single left click arms dragging. A double click opens the
        /// properties dialog and sets afterDoubleClick.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Right)
            {
                TreeNode rightNode = GetNodeAt(e.X, e.Y);
                if (rightNode != SelectedNode)
                    SelectedNode = rightNode;

                bool enabledNewSubStructure = SelectedNode != null;
                if (enabledNewSubStructure)
                    enabledNewSubStructure = ((TzFRTreeViewDataRow)SelectedNode.Tag)[TzFRTreeViewFilter.TreeType].IntValue == 0;

                mi_NewSubStructure.Enabled = enabledNewSubStructure;
                mi_Delete.Enabled = SelectedNode != null;
                mi_Properties.Enabled = SelectedNode != null;

                contextMenu.Show(this, e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                canDrag = true;
                pointDrag = new Point(e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                afterDoubleClick = true;
                OnNodeProperties(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The Delete key starts the confirmed delete, but the key is still passed to the base
        /// handler because the method returns the base result.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete && SelectedNode != null)
                OnNodeDelete(this, EventArgs.Empty);

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// DoDragDrop does not return until the drag ends, so canDrag is cleared only after the
        /// whole drag-and-drop, including any drop, has completed.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs drgevent)
        {
            if (drgevent.Button == MouseButtons.Left && canDrag == true)
            {
                TreeNode item = (TreeNode)drgevent.Item;
                DoDragDrop(item, DragDropEffects.Move);
                canDrag = false;
            }
            base.OnItemDrag(drgevent);
        }

        /// <summary>
        /// Accepts the data when it contains a TreeNode; OnDragOver then sets the effect to Move or
        /// None for each position.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
                drgevent.Effect = DragDropEffects.Copy;
            base.OnDragEnter(drgevent);
        }

        /// <summary>
        /// Erases the marker when the cursor leaves the control during a drag.
        /// </summary>
        protected override void OnDragLeave(EventArgs drgevent)
        {
            HideArray();
            base.OnDragLeave(drgevent);
        }

        /// <summary>
        /// Returns false when node is a strict ancestor of parentNode, walking up from parentNode's
        /// parent, and true once the root is reached. Example: with A, then B under A, then C under
        /// B, checking A against C sees C.Parent B, then B.Parent A, and returns false; any
        /// root-level target returns true at once.
        /// </summary>
        private bool CheckForParent(TreeNode node, TreeNode parentNode)
        {
            if (parentNode.Parent == null)
                return true;

            if (parentNode.Parent == node)
                return false;

            return CheckForParent(node, parentNode.Parent);
        }

        /// <summary>
        /// Moves the dragged node, if it comes from this tree, relative to the group under the
        /// cursor. A point below the last row targets the last root node, and targets that are not
        /// groups are ignored. The new parent ID and order are written into the dragged node's row
        /// and sent with InsertUpdate. They also become the pending selection, so the moved node is
        /// selected after the rebuild.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)) == true)
            {
                TreeNode node = (TreeNode)drgevent.Data.GetData(typeof(TreeNode));

                if (node.TreeView != this)
                    return;

                Point formP = new Point(drgevent.X, drgevent.Y);
                Point treeP = PointToClient(formP);

                TreeNode selNode = GetNodeAt(treeP);

                if (selNode == null)
                {
                    if (Nodes[Nodes.Count - 1].Bounds.Bottom <= treeP.Y)
                        selNode = Nodes[Nodes.Count - 1];
                }

                if (selNode != null && selNode != node)
                {
                    TzFRTreeViewDataRow tagDataRow = (TzFRTreeViewDataRow)selNode.Tag;
                    int selType = tagDataRow[TzFRTreeViewFilter.TreeType].IntValue;

                    TzFRTreeViewDataRow tagDataRow2 = (TzFRTreeViewDataRow)node.Tag;
                    int type = tagDataRow2[TzFRTreeViewFilter.TreeType].IntValue;

                    if (selType == (int)TzFRFormulaItemTreeType.Group)
                    {
                        // Example: a row with Top 40 and Height 18 (Bottom 58). Y 50 is inside the
                        // band from 42 to 56, so the node becomes the last child. Y 41 is above
                        // the half-height mark at 49, so it is inserted before the group. Y 57 is
                        // past that mark, so it goes after the group. OnDragOver uses the same
                        // bands to choose In, Up and Down.
                        bool inNode = (treeP.Y > selNode.Bounds.Top + 2) && (treeP.Y < selNode.Bounds.Bottom - 2);
                        bool MidOfNode = (treeP.Y > selNode.Bounds.Top + selNode.Bounds.Height / 2);
                        int ParentFID = -1;
                        int newIndex = -1;
                        if (inNode)
                        {
                            newIndex = selNode.Nodes.Count;
                            ParentFID = tagDataRow[TzFRTreeViewFilter.ID].IntValue;
                        }
                        else
                        {
                            int index = selNode.Index;
                            if (MidOfNode)
                                index++;
                            // Dropping beside a root-level group keeps ParentFID at -1, which puts
                            // the node at root level.
                            if (selNode.Parent != null)
                            {
                                tagDataRow = (TzFRTreeViewDataRow)selNode.Parent.Tag;
                                ParentFID = tagDataRow[TzFRTreeViewFilter.ID].IntValue;
                            }

                            newIndex = index;
                        }

                        using (TzQuery query = new TzQuery(this, TzCommand.FRTreeView_InsertUpdate))
                        {
                            tagDataRow2[TzFRTreeViewFilter.Order].Value = newIndex;
                            tagDataRow2[TzFRTreeViewFilter.ParentFID].Value = ParentFID;

                            this.frTreeViewSelectedParentFID = ParentFID;
                            this.frTreeViewSelectedIndex = newIndex;

                            query.DS.Tables.Add(tagDataRow2.ExportToDataTable());

                            using (TzQuery queryResult = TzClient.Manager.ProcessQuery(query))
                            {
                                if (queryResult.Result == TzCommandError.None)
                                    FillTree(queryResult.DS);
                            }
                        }
                        HideArray();
                    }
                }
            }
            base.OnDragDrop(drgevent);
        }

        /// <summary>
        /// Decides whether a drop is allowed at the cursor and shows the marker. Drops onto the
        /// dragged node itself, onto its descendants (through CheckForParent), onto formula rows or
        /// onto empty space get None. Drops onto a group get Move, and the band test picks In, Down
        /// or Up.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode node = (TreeNode)drgevent.Data.GetData(typeof(TreeNode));
                Point formP = new Point(drgevent.X, drgevent.Y);
                Point treeP = PointToClient(formP);
                TreeNode selNode = GetNodeAt(treeP);

                if (selNode == null)
                {
                    if (Nodes[Nodes.Count - 1].Bounds.Bottom <= treeP.Y)
                        selNode = Nodes[Nodes.Count - 1];
                }

                if (selNode != null && selNode != node)
                {
                    if (!CheckForParent(node, selNode))
                    {
                        drgevent.Effect = DragDropEffects.None;
                    }
                    else
                    {
                        TzFRTreeViewDataRow tagDataRow = (TzFRTreeViewDataRow)selNode.Tag;
                        int type = tagDataRow[TzFRTreeViewFilter.TreeType].IntValue;
                        if (type == (int)TzFRFormulaItemTreeType.Group)
                        {
                            drgevent.Effect = DragDropEffects.Move;
                            bool inNode = (treeP.Y > selNode.Bounds.Top + 2) && (treeP.Y < selNode.Bounds.Bottom - 2);
                            bool MidOfNode = (treeP.Y > selNode.Bounds.Top + selNode.Bounds.Height / 2);
                            SelectedType selType = SelectedType.None;
                            if (inNode)
                            {
                                selType = SelectedType.In;
                            }
                            else if (MidOfNode)
                            {
                                selType = SelectedType.Down;
                            }
                            else
                            {
                                selType = SelectedType.Up;
                            }
                            ShowArray(selNode, selType);
                        }
                        else
                        {
                            drgevent.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                    drgevent.Effect = DragDropEffects.None;
            }
            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// Releases the data view manager before the base TreeView disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (dvManager != null)
            {
                dvManager.Dispose();
                dvManager = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Swallows exactly one collapse after a double click, then clears the flag.
        /// </summary>
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            if (afterDoubleClick)
            {
                e.Cancel = true;
                afterDoubleClick = false;
            }
            base.OnBeforeCollapse(e);
        }

        /// <summary>
        /// Switches the control to another tree. It stores the ID used by new rows and by export,
        /// and clears any pending selection. It then replaces the data view manager with one chosen
        /// by frTreeType, so FrTreeType must be set first, and requests its data view with this
        /// control passed to the manager.
        /// </summary>
        public void FillTree(int id)
        {
            this.frTreeViewSelectedParentFID = this.frTreeViewSelectedIndex = -1;
            this.frTreeFID = id;

            if (dvManager != null)
            {
                dvManager.Dispose();
                dvManager = null;
            }

            if (frTreeType == TzFRTreeType.FinancialRatio)
                dvManager = new TzFinancialRatioDVManager(id, this);
            else
                dvManager = new TzCashFlowDVManager(id, this);

            dvManager.GetDataView(false);
        }

        /// <summary>
        /// Public entry point that creates a root-level group.
        /// </summary>
        public void NewStructure()
        {
            NewStructure(null);
        }

        /// <summary>
        /// Filters the manager's data view to the current tree ID and runs its export. dvManager
        /// exists only after FillTree(int) has been called.
        /// </summary>
        private void OnExport(object sender, EventArgs e)
        {
            dvManager.DataView[TzFRTreeViewDataView.FRTreeFID].CriteriaField.SingleValue = frTreeFID;
            dvManager.DataView.Action = TzDVActionEnum.Export;
            dvManager.DataView.State = TzDataViewState.DataView;
            dvManager.Export(false);
        }

        private void OnNodeProperties(object sender, EventArgs e)
        {
            if (SelectedNode != null)
                EditProperties(SelectedNode);
        }

        /// <summary>
        /// When the selected row's tree type is not 0, the new group goes under that row's parent,
        /// which is null and therefore root level for a root item. Otherwise the group goes under
        /// the selected node. With nothing selected it is created at root level.
        /// </summary>
        private void OnNodeNewStructure(object sender, EventArgs e)
        {
            if (SelectedNode != null)
            {
                TreeNode parentNode;
                TzFRTreeViewDataRow row = (TzFRTreeViewDataRow)(SelectedNode.Tag);
                if (row[TzFRTreeViewFilter.TreeType].IntValue != 0)
                    parentNode = SelectedNode.Parent;
                else
                    parentNode = SelectedNode;

                NewStructure(parentNode);
            }
            else
                NewStructure(null);
        }

        /// <summary>
        /// Uses the same parent choice as OnNodeNewStructure, but does nothing when no node is
        /// selected; NewSubStructure then also rejects a parent that is not a group.
        /// </summary>
        private void OnNodeNewSubStructure(object sender, EventArgs e)
        {
            if (SelectedNode != null)
            {
                TreeNode parentNode;
                TzFRTreeViewDataRow row = (TzFRTreeViewDataRow)(SelectedNode.Tag);
                if (row[TzFRTreeViewFilter.TreeType].IntValue != 0)
                    parentNode = SelectedNode.Parent;
                else
                    parentNode = SelectedNode;

                NewSubStructure(parentNode);
            }
        }

        /// <summary>
        /// Guards the keyboard and menu paths alike; DeleteNode asks for confirmation before
        /// sending anything.
        /// </summary>
        private void OnNodeDelete(object sender, EventArgs e)
        {
            if (SelectedNode == null)
                return;

            DeleteNode();
        }
    }
}
