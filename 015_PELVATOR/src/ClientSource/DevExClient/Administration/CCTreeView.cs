/*
 * Shows cost centers as a WinForms tree whose content comes from server queries through TzClient.
 * GetCostCenters loads the whole tree through a callback, while properties, delete, move and save
 * run as blocking queries whose result tables are merged back into existing nodes via the
 * builder's ID dictionary. Drag and drop is handled in the control itself: drag-over works out a
 * drop zone (above, center, below) on the node under the pointer, paints a green marker, and asks
 * MoveNodes whether the drop would change anything; the drop then sends the new group and
 * predecessor IDs to the server. Editing happens in one CCBaseForm at a time, held in a shared
 * field and saved back through OnTreeItemSaved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

using TelneZa;
using TelbeNix;
using IxtaVik;
using PelvaTor;
using PelriDor;
using System.Linq;
using PelvaTor.Controls;
using TzCommand = IxtaVik.TzCommand;
using TzCommandError = IxtaVik.TzCommandError;
using TzDataRow = IxtaVik.TzDataRow;

namespace PelvaTor
{
    public class CCTreeView : TreeView
    {
        TzClient                netClient;
        TzLabel                 lbl_Loading;
        /// <summary>
        /// While Locked, OnItemDrag starts no drag and OnDragEnter ignores incoming drags.
        /// </summary>
        TzEventLocker			m_LockDrag = new TzEventLocker(true);
        /// <summary>
        /// Locked by a double-click on a node with children; the next expand or collapse is
        /// cancelled and unlocks it, so the double-click opens properties without toggling the
        /// node.
        /// </summary>
        TzEventLocker           m_LockExpand = new TzEventLocker(true);
        CCTreeItemChooser		m_ItemChooser;
        CCTreeDragItem			m_DragItem;
        /// <summary>
        /// Builds nodes from the CostCenter table and keeps DictTreeElements, the ID to CCTreeItem
        /// map that every lookup, update and delete in this class goes through.
        /// </summary>
        CCTreeBuilder           builder = new CCTreeBuilder();
        /// <summary>
        /// Node the drop marker belongs to; together with m_WorkType it is set during drag-over and
        /// read by DrawArray and MoveNodes, so both must describe the same target.
        /// </summary>
        System.Windows.Forms.TreeNode m_DragNode;
        TreeItemPosition		m_WorkType;
        /// <summary>
        /// The single open editor form; GetCCForm closes any previous one and CCform_Disposed
        /// clears this field.
        /// </summary>
        CCBaseForm      form;

        TzMenuItem              mi_ItemChooser;
        TzMenuItem              mi_New;
        TzMenuItem              mi_NewCC;
        TzMenuItem              mi_NewCCGroup;
        TzMenuItem              mi_NewCCMethod;
        TzMenuItem              mi_Properties;
        TzMenuItem              mi_Delete;
        TzMenuItem              mi_ShowInactive;

        TzHelpProvider          helpProvider;

        /// <summary>
        /// Search UI that gets its item list and its focus and select behaviour from delegates
        /// assigned in InitControl.
        /// </summary>
        private ISearchControl<CCTreeItem> searchControl;

        public TzClient NetClient
        {
            get { return netClient; }
        }
        /// <summary>
        /// Read from the menu check state, so a reload after toggling the item picks up the new
        /// value.
        /// </summary>
        public bool ShowInactiveCostCenters
        {
            get { return mi_ShowInactive.Checked; }
        }

        /// <summary>
        /// Only the field initializers run here, so InitControl is skipped and the menus, label and
        /// search wiring are never created.
        /// </summary>
        protected CCTreeView()
        {
        }

        public CCTreeView(TzClient netClient, ISearchControl<CCTreeItem> searchControl)
        {
            this.netClient = netClient;
            this.searchControl = searchControl;

            // InitControl reads netClient.UserCfg and assigns searchControl delegates, so both
            // fields must be set before it runs.
            InitControl();
        }

        private void InitControl()
        {
            this.AllowDrop = true;
            this.HideSelection = false;

            // create WaitLabel
            lbl_Loading = new TzLabel();
            // Computed from the size at construction; with Anchor None the label keeps its
            // relative position as the tree resizes.
            lbl_Loading.Location = new Point(Width / 2, (Height - lbl_Loading.Height) / 2);
            lbl_Loading.AutoSize = true;
            lbl_Loading.TextAlign = ContentAlignment.MiddleCenter;
            lbl_Loading.Visible = false;
            lbl_Loading.Anchor = AnchorStyles.None;
            lbl_Loading.Text = "Loading...";

            // create TreeView ImageList
            this.ImageList = TelbeNix.ImageListExtentions.Create();
            this.ImageList.ImageSize = new Size(16, 16);
            // Images are used by position below: 0 to 2 for the three item kinds in both the
            // chooser and the New submenu, 3 for New, 4 for Properties, 5 for Delete, so the add
            // order must stay as it is.
            this.ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccount.ico")));
            this.ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccountGroupClosed.ico")));
            this.ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COACounter.ico")));
            this.ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.New.bmp")));
            this.ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Help.ico")));
            this.ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Delete.bmp")));

            // create pop up for items
            m_ItemChooser = new CCTreeItemChooser(this);
            m_ItemChooser.Owner = TzClient.MainForm;
            m_ItemChooser.Items[0].Image = ImageList.Images[0];
            m_ItemChooser.Items[1].Image = ImageList.Images[1];
            m_ItemChooser.Items[2].Image = ImageList.Images[2];

            // add wai label to constols
            this.Controls.Add(lbl_Loading);

            // create drag pop up
            m_DragItem = new CCTreeDragItem(this);

            // create menu item
            this.mi_ItemChooser = new TzMenuItem("Item Chooser", new EventHandler(mi_ItemChooser_Click));
            this.mi_ItemChooser.TextID = 23000;
            this.mi_ItemChooser.CheckOnClick = true;
            // Initial check state comes from user configuration and is written back in
            // DoneControl.
            this.mi_ItemChooser.Checked = netClient.UserCfg.CCItemChooserVisible;

            // create submenu item
            this.mi_New = new TzMenuItem("New CC item");
            this.mi_New.TextID = 24500;
            this.mi_New.Image = ImageList.Images[3];
            // create submenu item
            this.mi_NewCC = new TzMenuItem("Cost Center", new EventHandler(mi_NewCC_Click));
            this.mi_NewCC.TextID = 24501;
            this.mi_NewCC.Image = ImageList.Images[0];
            // create submenu item
            this.mi_NewCCGroup = new TzMenuItem("Cost Cener Group", new EventHandler(mi_NewCCGroup_Click));
            this.mi_NewCCGroup.TextID = 24502;
            this.mi_NewCCGroup.Image = ImageList.Images[1];
            // create submenu item
            this.mi_NewCCMethod = new TzMenuItem("Cost Center Method", new EventHandler(mi_NewCCMethod_Click));
            this.mi_NewCCMethod.TextID = 24503;
            this.mi_NewCCMethod.Image = ImageList.Images[2];
            // add submenu item to menu item
            this.mi_New.DropDownItems.Add(this.mi_NewCC);
            this.mi_New.DropDownItems.Add(this.mi_NewCCGroup);
            this.mi_New.DropDownItems.Add(this.mi_NewCCMethod);

            // create menu item
            this.mi_Properties = new TzMenuItem("Properties", new EventHandler(mi_Properties_Click));
            this.mi_Properties.TextID = 23003;
            this.mi_Properties.Image = ImageList.Images[4];
            // Enabled by OnMouseDown once a node is selected.
            this.mi_Properties.Enabled = false;
            // create menu item
            this.mi_Delete = new TzMenuItem("Delete", new EventHandler(mi_Delete_Click));
            this.mi_Delete.TextID = 23004;
            this.mi_Delete.Image = ImageList.Images[5];
            // create menu item
            this.mi_ShowInactive = new TzMenuItem("Show inactive CC", new EventHandler(mi_ShowInactive_Click));
            this.mi_ShowInactive.TextID = 24515;
            this.mi_ShowInactive.CheckOnClick = true;
            // Also read through ShowInactiveCostCenters each time the tree is loaded.
            this.mi_ShowInactive.Checked = netClient.UserCfg.CCShowInactive;

            // create pop up menu strip
            this.ContextMenuStrip = new ContextMenuStrip();
            // add items to pop up menu strip
            this.ContextMenuStrip.Items.Add(mi_ItemChooser);
            this.ContextMenuStrip.Items.Add("-");
            this.ContextMenuStrip.Items.Add(mi_New);
            this.ContextMenuStrip.Items.Add(mi_Properties);
            this.ContextMenuStrip.Items.Add(mi_Delete);
            this.ContextMenuStrip.Items.Add("-");
            this.ContextMenuStrip.Items.Add(this.mi_ShowInactive);

            // create help provider
            helpProvider = new TzHelpProvider();
            helpProvider.SetHelpKeyword(this, TzHelpTopic.OBBENIX10_CC_OVERVIEW);

            // set search control events
            searchControl.FocusItemAction = (item) => Focus();
            searchControl.SelectItemAction =  (item) => SelectedNode = item.Node;
            searchControl.GetTextItemFunc = (item) => item.Node.Text;
            searchControl.GetElementsFunc = () => builder.DictTreeElements.Values.ToList();
        }
        
        /// <summary>
        /// Releases what InitControl set up and writes both menu check states back to user
        /// configuration; each part is nulled after release, so a second call skips it.
        /// </summary>
        private void DoneControl()
        {
            if (helpProvider != null)
            {
                helpProvider.SetShowHelp(this, false);
                helpProvider.Dispose();
                helpProvider = null;
            }

            if (netClient != null)
            {
                netClient.UserCfg.CCItemChooserVisible = mi_ItemChooser.Checked;
                netClient.UserCfg.CCShowInactive = mi_ShowInactive.Checked;
                netClient.UnregisterCallbacks(this);
                netClient = null;
            }
            if (m_ItemChooser != null)
            {    
                m_ItemChooser.Dispose();
                m_ItemChooser = null;
            }
        }

        /// <summary>
        /// Callback for the GetCCs query started by GetCostCenters. It rebuilds all nodes between
        /// BeginUpdate and EndUpdate, applies the inactive filter and selects the first root node
        /// if nothing is selected. The finally block ends the update on both paths; the error
        /// message is shown only when the result is not None, because the success path returns
        /// before it.
        /// </summary>
        private void OnGetCostCenters(TzQuery query)
		{
            // The reply can arrive after the control has been disposed, and its nodes must not be
            // touched then.
            if (IsDisposed) return;

            this.BeginUpdate();
            this.Nodes.Clear();
            lbl_Loading.Visible = false;
            try
            {
                if (query.Result == TzCommandError.None)
                {
                    TzDataTable table_CC = new TzDataTable(TzTable.CostCenter, query.DS);
					builder.Build(table_CC, this);

                    // With the menu item unchecked, every node whose IsActiv column reads true is
                    // detached from the tree; the items stay in DictTreeElements, so FindTreeItem
                    // and the search control still see them.
                    if (!ShowInactiveCostCenters)
                    {
                        List<TreeNode> nodesForDelete = new List<TreeNode>();
                        foreach (var element in builder.DictTreeElements.Values)
                        {
                            if (element.Row[TzCostCenterFilter.IsActiv].BooleanValue)
                            {
                                nodesForDelete.Add(element.Node);
                                element.Node.Remove();
                            }
                        }
                    }

                    if(this.Nodes.Count > 0 && this.SelectedNode == null)
                    {
                        this.SelectedNode = this.Nodes[0];
                    }
                    this.Focus();
                    return;
                }
            }
            finally
            {
                this.EndUpdate();
            }
            query.ShowMessage();
		}

        /// <summary>
        /// Carries out a placement. groupID is the containing group (0 for root) and parentID the
        /// sibling the item should follow (0 for first place), the same meaning InsertTreeItem
        /// gives them. Items with ID -1 are not on the server yet, so instead of moving they open
        /// an editor prepared with GetCCOptions; other items are sent with MoveCC and the reply is
        /// merged by OnMoveTreeItem.
        /// </summary>
        private void OnNodeDragged(TreeNode source, int groupID, int parentID)
        {
            CCTreeItem item = source.Tag as CCTreeItem;
            // Written before export so the server receives the requested position inside the row.
            item.GroupID = groupID;
            item.ParentID = parentID;

            if (item.ID == -1)
            {
                // GetCCOptions is sent the placeholder row and answers with the CostCenters table
                // the editor needs.
                using (TzQuery query = new TzQuery(this, TzCommand.GetCCOptions))
                {
                    query.DS.Tables.Add(item.Row.ExportToDataTable());
                	using (TzQuery queryResult = netClient.ProcessQuery(query))
					{
						// On error the method returns without opening a form or showing a message.
						if (queryResult.Result != TzCommandError.None) return;
						DataTable _table_CostCenters = queryResult.DS.Tables["CostCenters"].Copy();
						// Renamed to CostCenter before wrapping, the same renaming done for the
						// other CostCenters result tables in this class.
						_table_CostCenters.TableName = "CostCenter";

                        form = GetCCForm(item);
                        form.table_CostCenters = new TzDataTable(_table_CostCenters);
                        form.OnSave = OnTreeItemSaved;

                        form.RefreshData();
                        form.Show();

                        _table_CostCenters.Dispose();
                        return;
                    }
                }
            }

            using (TzQuery query = new TzQuery(this, TzCommand.MoveCC))
            {
                DataTable table_cc = item.Row.ExportToDataTable();
                query.DS.Tables.Add(table_cc);

				using (TzQuery queryResult = netClient.ProcessQuery(query))
				{
					// A failed move leaves the tree unchanged and shows no message.
					if (queryResult.Result == TzCommandError.None)
					{
						OnMoveTreeItem(queryResult);
					}
                    return;
                }
            }
        }
        /// <summary>
        /// Save handler installed on every editor form. Sends UpdateCC with the item row, plus the
        /// method table for elements, and refreshes the form's tables from the reply. The first
        /// CostCenter row in the reply is the saved item; a new item becomes a fresh CCTreeItem
        /// added to the dictionary and inserted at its GroupID/ParentID position. isSavePress picks
        /// the follow-up: keep editing the saved item, switch the form to a blank item placed right
        /// after it, or, for an existing item outside new mode, close the form.
        /// </summary>
        private void OnTreeItemSaved(CCBaseForm form, bool isSavePress)
        {
            using (TzQuery query = new TzQuery(this, TzCommand.UpdateCC))
            {
                CCTreeItem item = form.Item;

                query.DS.Tables.Add(item.Row.ExportToDataTable());
                if (item.IsElement)
                {
                    query.DS.Tables.Add(form.table_CostCenterMethods.Export());
                }

                using (TzQuery queryResult = netClient.ProcessQuery(query))
                {
                    // Errors return silently and the form stays as it was.
                    if (queryResult.Result != TzCommandError.None) return;

                    TzDataTable _table_CostCenter = new TzDataTable(TzTable.CostCenter, queryResult.DS);
                    DataTable _table_CostCenters = queryResult.DS.Tables["CostCenters"].Copy();
                    _table_CostCenters.TableName = "CostCenter";

                    form.table_CostCenters = new TzDataTable(_table_CostCenters);
                    form.table_CostCenterMethods = new TzDataTable(TzTable.CostCenterMethods, queryResult.DS);

                    if (item.IsNew)
                    {
                        try
                        {
                            this.BeginUpdate();

                            TzDataRow row = _table_CostCenter.Rows[0];
                            // Taken out of the table so UpdateTreeItems below refreshes only the
                            // other rows the server sent back.
                            _table_CostCenter.Rows.RemoveAt(0);

                            item = new CCTreeItem();
                            item.Row.Import(row);
                            item.Update();

                            // Registered under its server ID so FindTreeItem and later merges can
                            // reach it.
                            builder.DictTreeElements.Add(item.ID, item);

                            this.UpdateTreeItems(_table_CostCenter);
                            this.InsertTreeItem(item);
                        }
                        finally
                        {
                            this.EndUpdate();
                        }

                        if (isSavePress)
                        {
                            // The placeholder has ID -1 and ParentID set to the item just saved,
                            // so saving it takes the new-item path and lands directly after that
                            // item, in the same group and with the same type. Example: after
                            // saving item 57 in group 7, the next one is sent with GroupID 7 and
                            // ParentID 57.
                            CCTreeItem tmpItem = new CCTreeItem();
                            tmpItem.ID = -1;
                            tmpItem.ParentID = item.ID;
                            tmpItem.GroupID = item.GroupID;
                            tmpItem.Row.Type = item.Row.Type;
                            
                            form.Item = tmpItem;
                            // Cleared so the saved item's methods are not carried over to the
                            // placeholder.
                            form.table_CostCenterMethods = null;
                            this.form.RefreshData();
                        }
                        else
                        {
                            form.Item = item;
                            this.form.RefreshData();
                        }
                    }
                    else
                    {
                        // On this path only the first row is applied; it updates the existing
                        // item's row and node color in place without moving the node.
                        TzDataRow row = _table_CostCenter.Rows[0];
                        item = UpdateTreeItem(row);

                        if (isSavePress)
                        {
                            // OnGetTreeItem sets isNewMode to false when it opens a form for an
                            // existing item.
                            if (form.isNewMode == true)
                            {
                                CCTreeItem tmpItem = new CCTreeItem();
                                tmpItem.ID = -1;
                                tmpItem.ParentID = item.ID;
                                tmpItem.GroupID = item.GroupID;
                                tmpItem.Row.Type = item.Row.Type;

                                form.Item = tmpItem;
                                form.table_CostCenterMethods = null;
                                this.form.RefreshData();
                            }
                            else
                            {
                                form.Close();
                            }
                        }
                        else
                        {
                            form.Item = item;
                            this.form.RefreshData();
                        }
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Merges a MoveCC reply. The first CostCenter row is the moved item: its row is imported,
        /// its node detached and then reinserted by InsertTreeItem at the new GroupID and ParentID;
        /// the remaining rows are refreshed in place. The node is removed first because a WinForms
        /// TreeNode cannot sit in two collections at once.
        /// </summary>
        private void OnMoveTreeItem(TzQuery query)
		{
			this.BeginUpdate();
            try
            {
                TzDataTable table_CC = new TzDataTable(TzTable.CostCenter, query.DS);

                TzDataRow row = table_CC.Rows[0];
                table_CC.Rows.RemoveAt(0);

                // FindTreeItem returns null for an unknown ID, so the moved item must already be
                // in the dictionary.
                CCTreeItem item = FindTreeItem(row.ID);
                item.Row.Import(row);
                item.Update();

                item.Node.Remove();

                this.UpdateTreeItems(table_CC);
                this.InsertTreeItem(item);
            }
            finally
            {
                this.EndUpdate();
            }
        }
        /// <summary>
        /// Merges a DeleteCC reply: rows in CostCenter are refreshed in place, then each ID listed
        /// in CostCenterRemoved loses its node and its dictionary entry. IDs not in the dictionary
        /// are skipped, so listing an item that is already gone causes no error.
        /// </summary>
        private void OnDeleteTreeItem(TzQuery query)
		{
			this.BeginUpdate();
			try
			{
				TzDataTable table_CC = new TzDataTable(TzTable.CostCenter, query.DS);
				{
					// Renamed to CostCenter before wrapping, as with the CostCenters tables
					// elsewhere.
					DataTable tmpTable_CC = query.DS.Tables["CostCenterRemoved"].Copy();
					tmpTable_CC.TableName = "CostCenter";

					TzDataTable table_CostCenterRemoved = new TzDataTable(tmpTable_CC);

					UpdateTreeItems(table_CC);
					foreach (TzDataRow row in table_CostCenterRemoved.Rows)
					{
						if (builder.DictTreeElements.ContainsKey(row.ID))
						{
							builder.DictTreeElements[row.ID].Node.Remove();
							builder.DictTreeElements.Remove(row.ID);
						}
					}
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
        /// <summary>
        /// Opens the editor for an existing item from a GetCC reply. The item row is refreshed
        /// first so tree and form show the same data, then the form receives the methods and the
        /// CostCenters table and is wired to OnTreeItemSaved.
        /// </summary>
        private void OnGetTreeItem(TzQuery query)
		{
			TzDataTable table_CC = new TzDataTable(TzTable.CostCenter, query.DS);
			TzDataTable table_CostCenterMethods = new TzDataTable(TzTable.CostCenterMethods, query.DS);

			TzDataRow row = table_CC.Rows[0];

			DataTable tmpTable_CC = query.DS.Tables["CostCenters"].Copy();
            tmpTable_CC.TableName = "CostCenter";

            CCTreeItem item = FindTreeItem(row.ID);
            item.Row.Import(row);
            item.Update();

            form = GetCCForm(item);
            form.isNewMode = false;
			form.table_CostCenterMethods = table_CostCenterMethods;
            form.table_CostCenters = new TzDataTable(tmpTable_CC);
            form.OnSave = OnTreeItemSaved;

            form.RefreshData();
            form.Show();

            tmpTable_CC.Dispose();
        }
        
        //---------------------------------------------------------------------
        private bool CheckRoot(TreeNode srcNode, TreeNode dstNode)
        {
            // Returns true when dstNode is srcNode or any node below it, found by depth-first
            // recursion; this refuses drops onto a node itself or into its own subtree. A null
            // dstNode never matches.
            if (srcNode == dstNode) return true;

            foreach (TreeNode item in srcNode.Nodes)
            {
                if (CheckRoot(item, dstNode))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Checks, and when isDragDroped is true also performs, placing src relative to dst using
        /// the zone in m_WorkType. Returns false when the drop is refused or would leave src where
        /// it already is; drag-over uses that result to set the cursor effect. Positions go to
        /// OnNodeDragged as group ID and predecessor ID, with 0 meaning root or first place.
        /// </summary>
        private bool MoveNodes(TreeNode src, TreeNode dst, bool isDragDroped)
        {
            if (CheckRoot(src, dst)) return false;

            // dst is null only when the tree has no nodes, since the drag handlers fall back to
            // the last root node; the item then goes to root at first place.
            if (dst == null)
            {
                if (isDragDroped) OnNodeDragged(src, 0, 0);
                return true;
            }

            TreeNode parent, prev;

            switch (m_WorkType)
            {
                case TreeItemPosition.Above:
                    // Reads m_DragNode rather than dst; the drag handlers set both to the same
                    // node before calling.
                    prev = m_DragNode.PrevNode;
                    parent = dst.Parent;

                    // Without a previous sibling the item becomes the first child of dst's parent,
                    // or the first root node. Example: dropping above the first child of group 7
                    // sends (7, 0).
                    if (prev == null)
                    {
                        if (src != parent)
                        {
                            if (isDragDroped) 
                            {
                                if (parent == null) OnNodeDragged(src, 0, 0);
                                else OnNodeDragged(src, (parent.Tag as CCTreeItem).ID, 0);
                            }
                            return true;
                        }
                    }
                    else
                    {
                        // When prev is src, dst is the node right after src, so placing src after
                        // prev would not move it; that case is refused.
                        if (src != prev)
                        {
                            if (isDragDroped) 
                            {
                                if (parent == null) OnNodeDragged(src, 0, (prev.Tag as CCTreeItem).ID);
                                else OnNodeDragged(src, (parent.Tag as CCTreeItem).ID, (prev.Tag as CCTreeItem).ID);
                            }
                            return true;
                        }
                    }
                    break;
                case TreeItemPosition.Center:
                    // The Center zone puts src into group dst at first place; the drag handlers
                    // assign this zone only to groups.
                    if (src != dst)
                    {
                        if (isDragDroped) OnNodeDragged(src, (dst.Tag as CCTreeItem).ID, 0);
                        return true;
                    }
                    break;
                case TreeItemPosition.Below:
                    // Below: src follows dst inside dst's parent, for example (7, 12) when dst is
                    // item 12 in group 7.
                    parent = dst.Parent;
                    prev = dst;

                    if (src != dst)
                    {
                        if (isDragDroped) 
                        {
                            if (parent == null) OnNodeDragged(src, 0, (prev.Tag as CCTreeItem).ID);
                            else OnNodeDragged(src, (parent.Tag as CCTreeItem).ID, (prev.Tag as CCTreeItem).ID);
                        }
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Moves the drop marker: the old marker is painted over in the background color while
        /// m_DragNode and m_WorkType still describe it, then the fields are updated and the new
        /// marker drawn. With a null node it only erases the old marker and clears m_DragNode.
        /// </summary>
        private void ShowArray(TreeNode node, TreeItemPosition type)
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
        /// Erases the marker but leaves m_DragNode and m_WorkType set, which OnDragDrop relies on.
        /// </summary>
        private void HideArray()
        {
            if (m_DragNode != null)
            {
                DrawArray(false);
            }
        }
        /// <summary>
        /// Draws (state true, lime green) or erases (false, background color) the drop marker
        /// directly on the control surface, so it is not kept across repaints. Above and Below draw
        /// a horizontal line at the node's top or bottom edge, starting left of the node image;
        /// Center draws no line. Each zone adds a left-pointing arrow placed 8 pixels to the right
        /// of the wider of the node and its neighbour.
        /// </summary>
        private void DrawArray(bool state)
        {
            Graphics g = this.CreateGraphics();
            Color color = state ? Color.LimeGreen : this.BackColor;
            SolidBrush brush = new SolidBrush(color);
            Pen pen = new Pen(color, 1);
            Point start = Point.Empty;

            int width  = 12;
            int height = 6;
            int delta  = 8;
            // Node Bounds cover only the label, so the image width is subtracted to start the line
            // under the icon.
            int withImage = this.ImageList.ImageSize.Width;

            switch (m_WorkType)
            {
                case TreeItemPosition.Above:
                    {
                        TreeNode yourNode = m_DragNode;
                        // The arrow is placed past whichever is wider, this node or the visible
                        // node above it, so it overlaps neither label.
                        TreeNode yourPrevNode = m_DragNode.PrevVisibleNode;
                        int rightPrev = yourNode.Bounds.Right;
                        if (yourPrevNode != null)
                        {
                            int right1 = yourNode.Bounds.Right;
                            int right2 = yourPrevNode.Bounds.Right;

                            rightPrev = right1 < right2 ? right2 : right1;
                        }
                        int width1  = yourNode.Bounds.Width + withImage;
                        int height1 = yourNode.Bounds.Height;

                        Point leftBottom = new Point(yourNode.Bounds.Left - withImage - 1, yourNode.Bounds.Top);
                        Point rightBottom = new Point(leftBottom.X + width1, leftBottom.Y);

                        start    = new Point(rightPrev + delta, rightBottom.Y);

                        g.DrawLine(pen, leftBottom, rightBottom);
                        break;
                    }
                case TreeItemPosition.Center:
                    {
                        int width1  = m_DragNode.Bounds.Width;
                        int height1 = m_DragNode.Bounds.Height;

                        Point leftTop = new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Top);
                        Point leftBottom = new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Bottom);

                        start = new Point(leftTop.X + delta, (leftTop.Y + leftBottom.Y)/2);
                        break;
                    }

                case TreeItemPosition.Below:

                    // Elements and collapsed groups get a line under the node itself; an expanded
                    // group gets the line under its last direct child, showing the item landing
                    // after the whole group.
                    if ((m_DragNode.Tag as CCTreeItem).IsElement || !m_DragNode.IsExpanded)
                    {
                        TreeNode yourNode = m_DragNode;
                        TreeNode yourNextNode = m_DragNode.NextVisibleNode;
                        int rightPrev = yourNode.Bounds.Right;
                        if(yourNextNode!=null)
                        {
                            int right1 = yourNode.Bounds.Right;
                            int right2 = yourNextNode.Bounds.Right;
                            rightPrev = right1 < right2 ? right2 : right1;
                        }
                        int width1 = yourNode.Bounds.Width + withImage;
                        int height1 = yourNode.Bounds.Height;

                        Point leftTop = new Point(yourNode.Bounds.Left - withImage - 1, yourNode.Bounds.Bottom);
                        Point rightTop = new Point(leftTop.X + width1, leftTop.Y);

                        start = new Point(rightPrev + delta, rightTop.Y);

                        g.DrawLine(pen, leftTop, rightTop);
                    }
                    else
                    {
                        int count = m_DragNode.Nodes.Count;
                        TreeNode yourNode = m_DragNode;
                        // Only the last direct child is used; if that child is itself expanded,
                        // the line is drawn under that child's own row.
                        TreeNode yourChildNode = count > 0 ? m_DragNode.Nodes[count - 1] : null;

                        int rightPrev = yourNode.Bounds.Right;
                        int bottomPrev = yourNode.Bounds.Bottom;
                        if (yourChildNode != null)
                        {
                            int right1 = yourNode.Bounds.Right;
                            int right2 = yourChildNode.Bounds.Right;
                            rightPrev = right1 < right2 ? right2 : right1;
                            bottomPrev = yourChildNode.Bounds.Bottom;
                        }
                        
                        int width1  = yourNode.Bounds.Width;
                        int height1 = yourNode.Bounds.Height;

                        Point leftTop = new Point(yourNode.Bounds.Left - withImage - 1, bottomPrev);
                        Point rightTop = new Point(rightPrev, leftTop.Y);

                        start = new Point(rightPrev + delta, rightTop.Y);

                        g.DrawLine(pen, leftTop, rightTop);
                    }
                    break;
            }

            // triangle
            GraphicsPath arrows = new GraphicsPath();

            // Arrow geometry with width 12 and height 6: a triangle with its tip at start and a
            // 12-pixel tall base 6 pixels to the right, plus a shaft 6 wide and 5 tall. Example:
            // start (100, 50) gives the triangle (100,50), (106,44), (106,56) and the shaft x 106
            // to 112, y 48 to 53.
            arrows.AddPolygon(new Point[]
                {
                    new Point(start.X + width / 2, start.Y - height / 3),
                    new Point(start.X + width, start.Y - height / 3),
                    new Point(start.X + width, start.Y + height / 3 + 1),
                    new Point(start.X + width / 2, start.Y + height / 3 + 1),
                    new Point(start.X + width / 2, start.Y - height / 3)
                });

            arrows.AddPolygon(new Point[]
                {
                    new Point(start.X, start.Y),
                    new Point(start.X + width / 2, start.Y - height),
                    new Point(start.X + width / 2, start.Y + height),
                    new Point(start.X, start.Y)
                });

            g.FillRegion(brush, new Region(arrows));
            brush.Dispose();
            pen.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Clears marker state at drag entry so the first ShowArray draws without painting over a
        /// stale marker.
        /// </summary>
        private void BeforeDrag()
        {
            Focus();
            m_DragNode = null;
            m_WorkType = TreeItemPosition.None;
        }
        /// <summary>
        /// Used on leave and before a drop is applied, so the marker is erased while node bounds
        /// still match where it was drawn.
        /// </summary>
        private void AfterDrag()
        {
            HideArray();
            m_DragItem.Hide();
            Focus();
        }

        /// <summary>
        /// Inserts item.Node under group GroupID (root when 0) just after sibling ParentID (index 0
        /// when 0). Example: ParentID 12 at index 2 in group 7 puts the node at index 3 of group
        /// 7's children. Both IDs must be in the dictionary, since FindTreeItem returns null
        /// otherwise. The parent is expanded and the node selected so the result is visible.
        /// </summary>
        private void InsertTreeItem(CCTreeItem item)
        {
            int index = 0;

            TreeNodeCollection nodes = this.Nodes;
            if (item.GroupID != 0)
            {
                nodes = FindTreeItem(item.GroupID).Node.Nodes;
            }
            if (item.ParentID != 0)
            {
                index = FindTreeItem(item.ParentID).Node.Index + 1;
            }
            nodes.Insert(index, item.Node);

            if (item.Node.Parent != null)
                item.Node.Parent.Expand();

            this.SelectedNode = item.Node;
        }
        /// <summary>
        /// Imports a server row into the existing item with the same ID and sets the node color
        /// from the IsActiv column: red when it reads true, black otherwise. The item must already
        /// exist, because FindTreeItem returns null for unknown IDs.
        /// </summary>
        private CCTreeItem UpdateTreeItem(TzDataRow row)
        {
            CCTreeItem item = FindTreeItem(row.ID);
            item.Row.Import(row);
            if (item.Row[TzCostCenterFilter.IsActiv].BooleanValue)
            {
                item.Node.ForeColor = Color.Red;
            }
            else
            {
                item.Node.ForeColor = Color.Black;
            }
            item.Update();
            return item;
        }
        /// <summary>
        /// Applies UpdateTreeItem to every row; an empty table changes nothing. WinForms counts
        /// nested BeginUpdate calls, so drawing resumes only at the caller's final EndUpdate.
        /// </summary>
        private void UpdateTreeItems(TzDataTable table_CC)
        {
            this.BeginUpdate();
            try
            {
                for (int i = 0; i < table_CC.Rows.Count; i++)
                {
                    TzDataRow row = table_CC.Rows[i];
                    UpdateTreeItem(row);
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Keeps one editor at a time: closes the current form, creates one for item and subscribes
        /// CCform_Disposed so the field is cleared when the form goes away.
        /// </summary>
        private CCBaseForm GetCCForm(CCTreeItem item)
        {
            if (form != null) form.Close();
            form = CCBaseForm.CreateForm(this, item);
            form.Disposed += new EventHandler(CCform_Disposed);
            return form;
        }

        /// <summary>
        /// Returns null for an ID not in the builder dictionary; callers that use the result
        /// directly depend on the ID being present.
        /// </summary>
        public CCTreeItem FindTreeItem(int id)
        {
            if (builder.DictTreeElements.ContainsKey(id))
            {
                return builder.DictTreeElements[id];
            }
            return null;
        }
        /// <summary>
        /// On first display the chooser is placed at the tree's top right edge, converted to screen
        /// coordinates; once it has a location, that location is reused.
        /// </summary>
        public void ShowItemChooser()
        {
            Point location;
            if (m_ItemChooser.Location == Point.Empty)
            {
                location = new Point(this.Right - m_ItemChooser.Width, this.Top);
                location = PointToScreen(location);
            }
            else location = m_ItemChooser.Location;

            m_ItemChooser.Show(location);
        }
        public void HideItemChooser()
        {
            m_ItemChooser.Hide();
        }
        /// <summary>
        /// Starts a full reload: nodes are cleared and the loading label shown at once, and
        /// OnGetCostCenters rebuilds the tree and hides the label when the reply arrives.
        /// </summary>
        public void GetCostCenters()
        {
            Nodes.Clear();
            lbl_Loading.Visible = true;
            using (TzQuery query = new TzQuery(this, TzCommand.GetCCs))
            {
                netClient.QueryWithCallback(this, query, OnGetCostCenters);
            }
        }

        /// <summary>
        /// Fetches the selected item with GetCC and opens its editor through OnGetTreeItem; does
        /// nothing without a selection and returns silently on a query error.
        /// </summary>
        public void ShowProperties()
        {
            if (SelectedNode == null) return;

            CCTreeItem item = SelectedNode.Tag as CCTreeItem;

            using (TzQuery query = new TzQuery(this, TzCommand.GetCC))
            {
                query.DS.Tables.Add(item.Row.ExportToDataTable(TzFilter.EmptyFilter | TzCostCenterFilter.CC_HasMethods));
				using (TzQuery queryResult = netClient.ProcessQuery(query))
				{
					if (queryResult.Result != TzCommandError.None) return;
					OnGetTreeItem(queryResult);
                }
            }
        }
        /// <summary>
        /// Sends DeleteCC for the selected item and merges the reply through OnDeleteTreeItem; no
        /// selection or a query error leaves the tree unchanged, and this method asks no
        /// confirmation.
        /// </summary>
        public void DeleteTreeItem()
        {
            if (SelectedNode == null) return;

            CCTreeItem item = SelectedNode.Tag as CCTreeItem;

            using (TzQuery query = new TzQuery(this, TzCommand.DeleteCC))
            {
                query.DS.Tables.Add(item.Row.ExportToDataTable(TzFilter.EmptyFilter | TzCostCenterFilter.CC_HasMethods));
				using (TzQuery queryResult = netClient.ProcessQuery(query))
				{
					if (queryResult.Result != TzCommandError.None) return;
					OnDeleteTreeItem(queryResult);
                }
            }
        }

        /// <summary>
        /// Creates an item of the given type and routes it through OnNodeDragged on a detached
        /// node. It is placed after the selected node inside that node's own parent, or first at
        /// root without a selection; a selected group therefore gets the new item as its next
        /// sibling, not as a child. Example: selected item 12 inside group 7 gives (7, 12).
        /// </summary>
        public void CreateElement(TzCostCenterType type)
        {
            CCTreeItem item = new CCTreeItem(type);
            TreeNode targetNode = new TreeNode();
            targetNode.Tag = item;
            
            TreeNode parentNode = this.SelectedNode;
            if (parentNode == null)
            {
                OnNodeDragged(targetNode, 0, 0);
            }
            else
            {
                TreeNode parent = parentNode.Parent;
                if (parent == null)
                {
                    OnNodeDragged(targetNode, 0, (parentNode.Tag as CCTreeItem).ID);
                }
                else
                {
                    OnNodeDragged(targetNode, (parent.Tag as CCTreeItem).ID, (parentNode.Tag as CCTreeItem).ID);
                }
            }   
        }

        //---------------------------------------------------------------------
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // Shows the chooser once the control has a parent and the user configuration asks for
            // it; netClient is null after disposal, which this check covers.
            if (this.Parent != null && netClient != null && netClient.UserCfg.CCItemChooserVisible)
            {
                ShowItemChooser();
            }
        }

        // drop & drag related
		protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            // Handles only TreeNode payloads, as started by OnItemDrag. The drop zone is worked
            // out again from the drop point exactly as in OnDragOver and stored in m_DragNode and
            // m_WorkType, then the marker is removed and MoveNodes applies the placement.
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                // DragEventArgs X and Y are screen coordinates, so they are converted before hit
                // testing.
                Point screenPoint = new Point(drgevent.X, drgevent.Y);
                Point point = this.PointToClient(screenPoint);
                TreeNode sourceNode = (drgevent.Data.GetData(typeof(TreeNode))) as TreeNode;
                TreeNode targetNode = GetNodeAt(point);

                // Below the last node there is no hit, so the last root node is used; the pointer
                // then lies under its bounds and the zone becomes Below.
                if (targetNode == null)
                {
                    int count = this.Nodes.Count;
                    if (count > 0)
                    {
                        targetNode = this.Nodes[count - 1];
                    }
                }
                if (targetNode != null)
                {
                    CCTreeItem item = targetNode.Tag as CCTreeItem;

                    int height = targetNode.Bounds.Height;
                    int width = targetNode.Bounds.Width;
                    // Groups split their row into thirds: top third Above, middle Center, bottom
                    // third Below. Example: bounds top 40 and height 18 give Above for y below 46,
                    // Center for 46 to 52, Below above 52. Elements split into halves, so they
                    // never get Center.
                    if (item.IsGroup)
                    {
                        Point point1 = targetNode.Bounds.Location;
                        Point point2 = new Point(point1.X, point1.Y + height);
                        Point point3 = new Point(point1.X, point1.Y + height / 3);
                        Point point4 = new Point(point1.X, point2.Y - height / 3);

                        Point p = point;
                        if (p.Y < point3.Y)
                        {
                            m_DragNode = targetNode;
                            m_WorkType = TreeItemPosition.Above;
                        }
                        else if (p.Y >= point3.Y && p.Y <= point4.Y)
                        {
                            m_DragNode = targetNode;
                            m_WorkType = TreeItemPosition.Center;
                        }
                        else if (p.Y > point4.Y)
                        {
                            m_DragNode = targetNode;
                            m_WorkType = TreeItemPosition.Below;
                        }
                    }
                    else
                    {
                        Point point1 = targetNode.Bounds.Location;
                        Point point2 = new Point(point1.X, point1.Y + height);
                        Point point3 = new Point(point1.X, point1.Y + height / 2);

                        Point p = point;
                        if (p.Y <= point3.Y)
                        {
                            m_DragNode = targetNode;
                            m_WorkType = TreeItemPosition.Above;
                        }
                        else if (p.Y > point3.Y)
                        {
                            m_DragNode = targetNode;
                            m_WorkType = TreeItemPosition.Below;
                        }
                    }
                }
                else
                {
                    // Reached only when the tree has no nodes.
                    m_DragNode = targetNode;
                    m_WorkType = TreeItemPosition.Center;
                }

                // The marker is erased before MoveNodes, which may rebuild nodes and shift their
                // bounds.
                AfterDrag();
                MoveNodes(sourceNode, targetNode, true);
            }
        }
		/// <summary>
		/// Starts drag feedback: resets marker state, allows a Copy effect and shows the drag
		/// preview 16 pixels below and right of the pointer.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);

			if (m_LockDrag.Locked) return;

            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                BeforeDrag();
                drgevent.Effect = DragDropEffects.Copy;

                Point screenPoint = new Point(drgevent.X, drgevent.Y);
                Point point = this.PointToClient(screenPoint);
                TreeNode sourceNode = (drgevent.Data.GetData(typeof(TreeNode))) as TreeNode;

                m_DragItem.TreeItem = sourceNode.Tag as CCTreeItem;
                m_DragItem.Show(new Point(screenPoint.X + 16, screenPoint.Y + 16));
            }
        }
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            // Leaving the control removes the marker and the preview.
            AfterDrag();
        }
        /// <summary>
        /// Runs on every pointer move: moves the preview with the pointer, redraws the marker for
        /// the zone under it and asks MoveNodes, without applying, whether a drop here is accepted;
        /// refused drops get DragDropEffects.None.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                Point screenPoint = new Point(drgevent.X, drgevent.Y);
                Point point = this.PointToClient(screenPoint);
                TreeNode sourceNode = (drgevent.Data.GetData(typeof(TreeNode))) as TreeNode;
                TreeNode targetNode = GetNodeAt(point);

                m_DragItem.Location = new Point(screenPoint.X + 16, screenPoint.Y + 16);

                if (targetNode == null)
                {
                    int count = this.Nodes.Count;
                    if (count > 0)
                    {
                        targetNode = this.Nodes[count - 1];
                    }
                }
                if (targetNode != null)
                {
                    CCTreeItem item = targetNode.Tag as CCTreeItem;

                    int height = targetNode.Bounds.Height;
                    int width  = targetNode.Bounds.Width;
                    // Same thirds and halves as in OnDragDrop; both must stay in step so the drop
                    // lands where the marker showed.
                    if (item.IsGroup)
                    {
                        Point point1 = targetNode.Bounds.Location;
                        Point point2 = new Point(point1.X, point1.Y + height);
                        Point point3 = new Point(point1.X, point1.Y + height / 3);
                        Point point4 = new Point(point1.X, point2.Y - height / 3);

                        Point p = point;
                        if (p.Y < point3.Y)
                        {
                            ShowArray(targetNode, TreeItemPosition.Above);
                        }
                        else if (p.Y >= point3.Y && p.Y <= point4.Y)
                        {
                            ShowArray(targetNode, TreeItemPosition.Center);
                        }
                        else if (p.Y > point4.Y)
                        {
                            ShowArray(targetNode, TreeItemPosition.Below);
                        }
                    }
                    else
                    {
                        Point point1 = targetNode.Bounds.Location;
                        Point point2 = new Point(point1.X, point1.Y + height);
                        Point point3 = new Point(point1.X, point1.Y + height / 2);

                        Point p = point;
                        if (p.Y <= point3.Y)
                        {
                            ShowArray(targetNode, TreeItemPosition.Above);
                        }
                        else if (p.Y > point3.Y)
                        {
                            ShowArray(targetNode, TreeItemPosition.Below);
                        }
                    }
                }
                else
                {
                    ShowArray(targetNode, TreeItemPosition.Center);
                }

                bool result = MoveNodes(sourceNode, targetNode, false);
                drgevent.Effect = result ? DragDropEffects.Copy : DragDropEffects.None;
            }
        }
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);

            if (m_LockDrag.Locked) return;

            // Only left-button drags start, with the TreeNode itself as payload; the drag handlers
            // accept only that type.
            if (this.AllowDrop && e.Button == MouseButtons.Left)
            {
                TreeNode yourNode = e.Item as TreeNode;
                this.DoDragDrop(yourNode, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Prepares state for the click: a double-click on a node with children locks away the next
        /// expand or collapse, a right click selects the node so the context menu acts on it, and
        /// the chooser check and Properties item are synced.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            
            Point point = new Point(e.X, e.Y);
            TreeNode node = GetNodeAt(point);

            if (e.Button == MouseButtons.Left)
            {
                if (node != null && node.Nodes.Count > 0 && e.Clicks > 1) m_LockExpand.Lock();
            }
            else if (e.Button == MouseButtons.Right && node !=null)
            {
                SelectedNode = node;
            }

            // The chooser can be hidden outside the menu, so its check mark is refreshed from its
            // actual visibility.
            mi_ItemChooser.Checked = m_ItemChooser.Visible;

            mi_Properties.Enabled = SelectedNode!=null;
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Opens properties for the selected node; the expand lock set in OnMouseDown keeps
            // this double-click from toggling it.
            ShowProperties();
        }

		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			// Cancels only once, then unlocks so later expands work normally.
			if (m_LockExpand.Locked)
			{
				e.Cancel = true;
				m_LockExpand.Unlock();
			}
			base.OnBeforeExpand(e);
		}
		protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
		{
			// Same one-shot cancel as for expanding.
			if (m_LockExpand.Locked)
			{
				e.Cancel = true;
				m_LockExpand.Unlock();
			}
			base.OnBeforeCollapse(e);
		}

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData includes modifiers, so only the plain keys match; handled keys return true
            // so the base tree does not process them as well.
            switch (keyData)
            {
                case Keys.F5:
                    GetCostCenters();
                    return true;
                case Keys.Delete:
                    DeleteTreeItem();
                    return true;
                case Keys.Return: 
                case Keys.F2:
                    ShowProperties();
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        protected override void Dispose(bool disposing)
        {
            // The base is disposed first; DoneControl then saves settings and releases what
            // InitControl created.
            base.Dispose(disposing);
            if (disposing)
            {
                DoneControl();
            }
        }

        // events
        private void CCform_Disposed(object sender, EventArgs e)
        {
            // Clears the shared field so GetCCForm does not close a form that is already disposed.
            form = null;
        }

        public void mi_ItemChooser_Click(object sender, EventArgs args)
        {
            // Checked is read as the state after the click, set by CheckOnClick.
            if (mi_ItemChooser.Checked)
            {
                ShowItemChooser();
            }
            else HideItemChooser();
        }
        public void mi_NewCC_Click(object sender, EventArgs args)
        {
            // New cost center creates a CC_Counter item; the group and method entries below create
            // CC_Group and CC_Element.
            CreateElement(TzCostCenterType.CC_Counter);
        }
        public void mi_NewCCGroup_Click(object sender, EventArgs args)
        {
            CreateElement(TzCostCenterType.CC_Group);
        }
        public void mi_NewCCMethod_Click(object sender, EventArgs args)
        {
            CreateElement(TzCostCenterType.CC_Element);
        }
        public void mi_Properties_Click(object sender, EventArgs args)
        {
            ShowProperties();
        }
        public void mi_Delete_Click(object sender, EventArgs args)
        {
            DeleteTreeItem();
        }
        public void mi_ShowInactive_Click(object sender, EventArgs args)
        {
            // Reloads the whole tree so OnGetCostCenters applies the new inactive filter.
            GetCostCenters();
        }
    }
}
