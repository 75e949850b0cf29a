/*
 * Extends the WinForms TreeView to list report nodes: nodes with a null Tag, TzReportGroup nodes,
 * TzReportInfo reports and TzDataRow filter rows. Users can rename, delete and rearrange these
 * nodes by drag and drop. A single left click arms a drag in OnMouseDown and OnItemDrag starts it.
 * OnDragOver checks each mouse position and draws a green marker for In, Up or Down. OnDragDrop
 * applies the placement rules again, moves the TreeNode and passes the move to
 * ConfigManager.DragAndDrop. lockSelect is locked from OnDragEnter until the drop or leave, so
 * OnBeforeSelect cancels selection changes in that span. Nodes from another tree, Delete presses,
 * Ctrl drops and dropped files are handed out through events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using IxtaVik;

namespace ZenveRa
{
    public class TzReportTreeBase : TreeView
    {
        /// <summary>
        /// Raised from OnDragDrop with the dragged node when that node belongs to a different
        /// TreeView; this tree does not move it.
        /// </summary>
        public event NodeFromOtherTreeDroppedEventHandler NodeFromOtherTreeDropped;
        /// <summary>
        /// Raised from ProcessCmdKey with the selected node when Delete is pressed and that node is
        /// not in label edit.
        /// </summary>
        public event NodeFromOtherTreeDroppedEventHandler DeletePressed;
        /// <summary>
        /// Receives only the dropped paths that exist as files; only raised when reportGroup is
        /// ALL.
        /// </summary>
        public event FileDroppedEventHandler FileDropped;
        /// <summary>
        /// Raised when a report is dropped with Ctrl held; setting handled on the arguments stops
        /// the normal move.
        /// </summary>
        public event DropWithCtrlEventHandler DroppedWithCtrl;
        /// <summary>
        /// While locked, OnBeforeSelect cancels every selection change, including assignments to
        /// SelectedNode.
        /// </summary>
        public TzEventLocker lockSelect = new TzEventLocker();
        /// <summary>
        /// When ALL, file drops are accepted and each node's group is looked up through
        /// GetReportGroup; any other value is used as the group of every node.
        /// </summary>
        public TzReportGroup reportGroup;
        /// <summary>
        /// Persists renames (SaveNode), moves (DragAndDrop) and deletions (DeleteNode); it must be
        /// assigned before any of those paths run.
        /// </summary>
        public TzTreeConfigManager ConfigManager;
        /// <summary>
        /// When true, OnBeforeLabelEdit allows editing a node even if it was not already selected
        /// before the click.
        /// </summary>
        public bool afterCreateNewFolder = false;
        /// <summary>
        /// Selection as it was before the latest mouse down; OnBeforeLabelEdit compares it with the
        /// current selection to allow editing only on a second click.
        /// </summary>
        private TreeNode oldSelectedNode;
        private Point pointDrag = Point.Empty;
        /// <summary>
        /// Set by a single left click and cleared after DoDragDrop returns, so only drags started
        /// by such a click are begun in OnItemDrag.
        /// </summary>
        private bool canDrag = false;
        /// <summary>
        /// When true, OnQueryContinueDrag does not restart the drag and OnDragDrop skips
        /// ConfigManager.DragAndDrop. OnDragOver also accepts targets regardless of report group.
        /// </summary>
        public bool FlagNotReDragDrop = false;
        /// <summary>
        /// Effects offered by the drag this tree started; OnDragEnter and OnDragOver copy it into
        /// the event, using Move in OnDragOver when it is still None.
        /// </summary>
        private DragDropEffects dropEffects;
        /// <summary>
        /// The node passed to DoDragDrop, kept so OnQueryContinueDrag can start the drag again with
        /// the same data.
        /// </summary>
        private object dropObject;
        /// <summary>
        /// Time of the last key combination containing Ctrl seen by ProcessCmdKey.
        /// </summary>
        private DateTime dateCtrlLast = DateTime.MinValue;
        private TimeSpan spanSecond = new TimeSpan(0, 0, 1);

        public TzReportTreeBase()
        {
            // Without AllowDrop the control never raises DragEnter, DragOver or DragDrop, so every
            // drop path below depends on it.
            this.AllowDrop = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The node under the cursor, possibly null. It is selected at once so both right-click
            // and drag act on it, unless lockSelect cancels the change.
            TreeNode node = this.GetNodeAt(e.X, e.Y);
            // Captured before the selection change so OnBeforeLabelEdit can tell a click on the
            // already selected node from the first click on a new one.
            this.oldSelectedNode = this.SelectedNode;
            if (node != this.SelectedNode)
                this.SelectedNode = node;

            // Only a single left click arms a drag; double clicks do not.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                this.canDrag = true;
                this.pointDrag = new Point(e.X, e.Y);
            }
            base.OnMouseDown(e);
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            // Because && binds tighter than ||, editing is cancelled in three cases. The first is
            // a first click on a node while no new folder has just been made. The second is a null
            // node. The third is a Tag that is neither TzReportInfo nor TzDataRow, such as a
            // TzReportGroup. Nodes with a null Tag can therefore be renamed.
            if (this.afterCreateNewFolder == false && this.oldSelectedNode != this.SelectedNode
                || e.Node == null || (e.Node.Tag != null && !(e.Node.Tag is TzReportInfo)
                && !(e.Node.Tag is TzDataRow)))
                e.CancelEdit = true;
            base.OnBeforeLabelEdit(e);
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            // A null Label means the edit was cancelled. Renames of nodes with a null Tag are
            // saved through ConfigManager and do not reach the base AfterLabelEdit event; other
            // renames go to the base event.
            if (e.Node.Tag == null && e.Label != null)
                this.ConfigManager.SaveNode(e.Node, e.Label);
            else
                base.OnAfterLabelEdit(e);
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            e.Cancel = this.lockSelect.Locked;
            base.OnBeforeSelect(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The IsEditing check leaves Delete to the label edit box while a node is being
            // renamed. The key is still passed on to the base below.
            if (keyData == Keys.Delete && this.DeletePressed != null && this.SelectedNode != null && !this.SelectedNode.IsEditing)
                this.DeletePressed(this.SelectedNode);

            // Any combination with the Ctrl modifier updates the timestamp, not only Ctrl alone.
            if ((keyData & Keys.Control) != 0)
                dateCtrlLast = DateTime.Now;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnItemDrag(ItemDragEventArgs drgevent)
        {
            // canDrag makes sure the drag began with a single left click recorded in OnMouseDown.
            if (drgevent.Button == MouseButtons.Left && this.canDrag)
            {
                TreeNode objNode = (TreeNode)drgevent.Item;

                this.dropEffects = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link;
                this.dropObject = objNode;
                // DoDragDrop does not return until the drop or cancel has finished, so canDrag is
                // cleared only after the whole operation.
                this.DoDragDrop(this.dropObject, this.dropEffects);
                this.canDrag = false;
            }
            base.OnItemDrag(drgevent);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // A node drag locks selection so hovering over nodes cannot change SelectedNode until
            // OnDragDrop or OnDragLeave unlocks it.
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                this.lockSelect.Lock();
                drgevent.Effect = this.dropEffects;
            }
            else if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && this.reportGroup == TzReportGroup.ALL)
            {
                string[] arr = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                // Link is offered only if every path exists as a file and there is at least one.
                // For example, one file plus one folder gives None, because File.Exists is false
                // for the folder.
                bool allFile = true;
                foreach (string pathFile in arr)
                {
                    if (!File.Exists(pathFile))
                    {
                        allFile = false;
                        break;
                    }
                }
                if (allFile && arr.Length > 0)
                    drgevent.Effect = DragDropEffects.Link;
                else
                    drgevent.Effect = DragDropEffects.None;
            }
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragLeave(EventArgs drgevent)
        {
            // Releases the selection lock taken in OnDragEnter and erases any marker left by
            // OnDragOver.
            if (this.lockSelect.Locked)
                this.lockSelect.Unlock();
            this.HideArray();
            base.OnDragLeave(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // DragEventArgs.KeyState has bit 8 for Ctrl, 4 for Shift and 32 for Alt. These four
            // values are Ctrl with or without Shift and Alt, and with no mouse button bit set.
            bool ctrl = drgevent.KeyState == 8 || drgevent.KeyState == 12
                || drgevent.KeyState == 40 || drgevent.KeyState == 44;
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode nodeData = (TreeNode)drgevent.Data.GetData(typeof(TreeNode));
                // A null or TzReportGroup tag counts as Group, TzDataRow as Filter and
                // TzReportInfo as Item.
                TzConfigNodeType typeData = nodeData.Tag == null || nodeData.Tag is TzReportGroup ?
                    TzConfigNodeType.Group : nodeData.Tag is TzDataRow ?
                    TzConfigNodeType.Filter : nodeData.Tag is TzReportInfo ?
                    TzConfigNodeType.Item : TzConfigNodeType.Unknown;
                // A node from another tree is not moved here. It is reported through the event,
                // and the method returns before the code below runs.
                if (nodeData.TreeView != this)
                {
                    if (this.NodeFromOtherTreeDropped != null)
                        this.NodeFromOtherTreeDropped(nodeData);
                    if (this.lockSelect.Locked)
                        this.lockSelect.Unlock();
                    return;
                }
                Point pt = new Point(drgevent.X, drgevent.Y);
                Point pointRelTree = this.PointToClient(pt);
                TreeNode node = this.GetNodeAt(pointRelTree);
                this.BeginUpdate();
                if (node == null)
                {
                    // A drop below all nodes is treated as a drop on the last root node. For
                    // example, if that node's Bounds.Bottom is 120, a drop at Y 150 targets it,
                    // and afterNode then places the dragged node after it.
                    Rectangle rectLast = this.Nodes[this.Nodes.Count - 1].Bounds;
                    if (rectLast.Bottom <= pointRelTree.Y)
                    {
                        node = this.Nodes[this.Nodes.Count - 1];
                    }
                }
                if (node != null)
                {
                    TzConfigNodeType nodeType = node.Tag == null
                        || node.Tag is TzReportGroup ? TzConfigNodeType.Group :
                        node.Tag is TzDataRow ? TzConfigNodeType.Filter :
                        node.Tag is TzReportInfo ? TzConfigNodeType.Item :
                        TzConfigNodeType.Unknown;
                    // A filter row may only land on the report it belongs to, or beside a filter
                    // under that report. Its reportFID must equal the report's ID, or the drop is
                    // abandoned without moving anything.
                    if (typeData == TzConfigNodeType.Filter)
                    {
                        bool filterOk = true;
                        if (nodeType == TzConfigNodeType.Item)
                        {
                            TzReportInfo reportInfo = (TzReportInfo)node.Tag;
                            TzDataRow row = (TzDataRow)nodeData.Tag;
                            filterOk = row[TzReportFilterFilter.reportFID].GuidValue
                                == reportInfo.ID.GuidValue;
                        }
                        else if (nodeType == TzConfigNodeType.Filter && node.Parent != null
                            && node.Parent.Tag != null && node.Parent.Tag is TzReportInfo)
                        {
                            TzReportInfo reportInfo = (TzReportInfo)node.Parent.Tag;
                            TzDataRow row = (TzDataRow)nodeData.Tag;
                            filterOk = row[TzReportFilterFilter.reportFID].GuidValue
                                == reportInfo.ID.GuidValue;
                        }
                        else
                            filterOk = false;

                        if (!filterOk)
                        {
                            if (this.lockSelect.Locked)
                                this.lockSelect.Unlock();
                            this.HideArray();
                            this.EndUpdate();
                            return;
                        }
                    }
                    // Appending needs the point inside the node with a 2 pixel margin. With Top 40
                    // and Bottom 56, Y from 43 to 53 qualifies, while 42 or 54 counts as a drop
                    // above or below.
                    bool appendTree = pointRelTree.Y > node.Bounds.Top + 2
                        && pointRelTree.Y < node.Bounds.Bottom - 2;//allow appending to the node
                    
                    if (appendTree)
                        appendTree = typeData == TzConfigNodeType.Filter && nodeType == TzConfigNodeType.Item
                                || (typeData != TzConfigNodeType.Filter && node.Tag == null);//except appending to filter or item
                    
                    // The lower half means after. With Top 40 and Height 16 the middle is 48, so Y
                    // 49 places the node after the target and Y 48 before it.
                    bool afterNode = pointRelTree.Y > node.Bounds.Top + (node.Bounds.Height / 2);//where to locate into tree
                    if (typeData != TzConfigNodeType.Filter)
                    {
                        // A folder or report dropped outside the inner band of a node whose Tag is
                        // a TzReportGroup (or another non report, non filter type) still goes
                        // inside it.
                        if (!appendTree && node.Tag != null && !(node.Tag is TzReportInfo) && !(node.Tag is TzDataRow))
                        {
                            if (nodeData.Tag == null || nodeData.Tag is TzReportInfo)
                                appendTree = true;//appending to group if folder or report
                        }//list versions moving only into original folder

                        else if (!appendTree && node.Tag != null
                            && node.Tag is TzReportInfo && nodeData.Tag != null
                            && nodeData.Tag is TzReportInfo)
                        {
                            TzReportInfo repInfo1 = (TzReportInfo)node.Tag;
                            TzReportType repType1 = (TzReportType)repInfo1["reportType"].IntValue;
                            TzReportInfo repInfo2 = (TzReportInfo)nodeData.Tag;
                            TzReportType repType2 = (TzReportType)repInfo2["reportType"].IntValue;
                            // The only report-on-report append allowed is a GL_VAT_OFFICIAL_SAVED
                            // report into a GL_VAT_OFFICIAL report.
                            if (repType2 == TzReportType.GL_VAT_OFFICIAL_SAVED 
                                && repType1 == TzReportType.GL_VAT_OFFICIAL)
                                appendTree = true;//can move version into form
                        }
                        // When a handler is attached, a Ctrl drop of a report is offered to it
                        // first. If it sets handled, nothing is moved or persisted here. Otherwise
                        // the normal move follows.
                        if (ctrl && nodeData.Tag is TzReportInfo && this.DroppedWithCtrl != null)
                        {
                            TzReportInfo repInfo = (TzReportInfo)nodeData.Tag;
                            TzReportType repType = (TzReportType)repInfo["reportType"].IntValue;
                            // A GL_VAT_OFFICIAL report dropped with Ctrl is ignored completely:
                            // nothing is moved and no event is raised.
                            if (repType == TzReportType.GL_VAT_OFFICIAL)
                            {
                                if (this.lockSelect.Locked)
                                    this.lockSelect.Unlock();
                                this.EndUpdate();
                                return;//cannot drop an form with ctrl
                            }
                            DropWithCtrlEventArgs args = new DropWithCtrlEventArgs(repInfo.ID.GuidValue,
                                node, appendTree, afterNode);
                            this.DroppedWithCtrl(args);
                            if (args.handled)
                            {
                                if (this.lockSelect.Locked)
                                    this.lockSelect.Unlock();
                                this.EndUpdate();
                                return;
                            }
                        }
                    }
                    if (nodeData.Parent != null)
                    {
                        // The node is removed before node.Index is read, so the index reflects the
                        // list without it. With siblings A, B, C and A dropped after C, removal
                        // leaves B at 0 and C at 1, so toIndex is 2 and the order becomes B, C, A.
                        nodeData.Parent.Nodes.Remove(nodeData);
                        if (appendTree)
                            node.Nodes.Add(nodeData);
                        else
                        {
                            int toIndex = node.Index;
                            if (afterNode)
                                ++toIndex;
                            if (node.Parent != null)
                                node.Parent.Nodes.Insert(toIndex, nodeData);
                            else
                                this.Nodes.Insert(toIndex, nodeData);
                        }
                    }
                    else
                    {
                        // A root node is removed from the tree's own collection; the insertion
                        // that follows works as in the branch above.
                        this.Nodes.Remove(nodeData);
                        if (appendTree)
                            node.Nodes.Add(nodeData);
                        else
                        {
                            int toIndex = node.Index;
                            if (afterNode)
                                ++toIndex;
                            if (node.Parent != null)
                                node.Parent.Nodes.Insert(toIndex, nodeData);
                            else
                                this.Nodes.Insert(toIndex, nodeData);
                        }
                    }
                    // The tree change comes first, and ConfigManager then receives the same node,
                    // target and placement flags so it can persist the move.
                    if (this.FlagNotReDragDrop == false)
                    {
                        this.ConfigManager.DragAndDrop(nodeData, node, appendTree, afterNode);
                    }
                    // Unlocking must come before the assignment, or OnBeforeSelect would cancel
                    // selecting the moved node.
                    this.lockSelect.Unlock();
                    this.SelectedNode = nodeData;
                }
                this.EndUpdate();
            }
            else if (drgevent.Data.GetDataPresent(DataFormats.FileDrop)
                && this.reportGroup == TzReportGroup.ALL)
            {
                string[] arr = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                // Unlike OnDragEnter, which needs every path to be a file, the drop passes on
                // whichever paths are files and skips folders. The event is raised only if at
                // least one is left.
                List<string> fileOnly = new List<string>();
                foreach (string pathFile in arr)
                {
                    if (File.Exists(pathFile))
                        fileOnly.Add(pathFile);
                }
                if (this.FileDropped != null && fileOnly.Count > 0)
                    this.FileDropped(fileOnly);
            }
            // Shared clean-up for node and file drops: releases the selection lock and erases the
            // marker.
            if (this.lockSelect.Locked)
                this.lockSelect.Unlock();
            this.HideArray();
            base.OnDragDrop(drgevent);
        }

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            // Compares the stored effects with the full set offered by OnItemDrag. If they differ
            // and FlagNotReDragDrop is false, the current drag is cancelled and started again with
            // the full set and the same dropObject.
            DragDropEffects newDropEffects = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link;
            if (newDropEffects != this.dropEffects && this.FlagNotReDragDrop == false)
            {
                qcdevent.Action = DragAction.Cancel;
                this.dropEffects = newDropEffects;
                this.DoDragDrop(this.dropObject, this.dropEffects);
            }
            base.OnQueryContinueDrag(qcdevent);
        }

        protected virtual void OnDropWithCtrl()
        {
        }

        private TzReportGroup GetReportGroup(TreeNode node)
        {
            // Walks up from the node until it meets a TzReportGroup tag or a report, whose group
            // comes from its reportType. Filter rows and nodes with a null Tag defer to their
            // parent. Every such chain must reach a group or report before the root; otherwise the
            // next call receives a null node and reading its Tag throws.
            if (node.Tag != null && node.Tag is TzReportGroup)
                return (TzReportGroup)node.Tag;
            else if (node.Tag != null && node.Tag is TzReportInfo)
            {
                TzReportType repType = (TzReportType)
                    ((TzReportInfo)node.Tag)["reportType"].IntValue;
                return TzReportUtils.GetReportGroup(repType);
            }
            else
                return this.GetReportGroup(node.Parent);
        }

        private bool CheckForParent(TreeNode node, TreeNode nodeAt)
        {
            // Returns false when node is an ancestor of nodeAt, true otherwise. This stops a node
            // from being dropped into its own subtree. For example, with nodeAt G under C under F,
            // dragging F gives false on the second step. nodeAt equal to node itself is not
            // checked here.
            if (nodeAt.Parent == null)
                return true;
            if (nodeAt.Parent == node)
                return false;
            return this.CheckForParent(node, nodeAt.Parent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {            
            TzTreeSelectedType wType = TzTreeSelectedType.None;
            TreeNode nodeDrag = null;
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode nodeData = (TreeNode)drgevent.Data.GetData(typeof(TreeNode));

                Point pt = new Point(drgevent.X, drgevent.Y);
                Point pointRelTree = this.PointToClient(pt);

                nodeDrag = this.GetNodeAt(pointRelTree);
                // On an empty tree any node drag is accepted without further checks, and the
                // method returns before the base DragOver.
                if (this.Nodes.Count == 0)//list tree is empty
                {
                    drgevent.Effect = this.dropEffects == 0 ? DragDropEffects.Move : this.dropEffects;
                    return;
                }
                if (nodeDrag == null)
                {
                    Rectangle rectLast = this.Nodes[this.Nodes.Count - 1].Bounds;
                    if (rectLast.Bottom <= pointRelTree.Y)
                    {
                        nodeDrag = this.Nodes[this.Nodes.Count - 1];
                    }
                }
                if (nodeDrag == null)
                {
                    drgevent.Effect = DragDropEffects.None;
                    return;
                }
                bool appendTree = pointRelTree.Y > nodeDrag.Bounds.Top + 2
                    && pointRelTree.Y < nodeDrag.Bounds.Bottom - 2;//allow appending only to group
                // While hovering, an In placement is only shown for nodes with a null Tag.
                appendTree = appendTree && nodeDrag.Tag == null;

                if (nodeDrag != null && nodeDrag != nodeData
                    && this.CheckForParent(nodeData, nodeDrag))
                {
                    // A TzReportGroup tag falls through to Unknown here. Only the Filter value of
                    // typeData and the Item and Filter values of typePosition are tested below.
                    TzConfigNodeType typeData = nodeData.Tag == null ? TzConfigNodeType.Group :
                        nodeData.Tag is TzDataRow ? TzConfigNodeType.Filter :
                        nodeData.Tag is TzReportInfo ? TzConfigNodeType.Item :
                        TzConfigNodeType.Unknown;
                    TzConfigNodeType typePosition = nodeDrag.Tag == null ? TzConfigNodeType.Group :
                        nodeDrag.Tag is TzDataRow ? TzConfigNodeType.Filter :
                        nodeDrag.Tag is TzReportInfo ? TzConfigNodeType.Item :
                        TzConfigNodeType.Unknown;
                    if (typeData == TzConfigNodeType.Filter)
                    {
                        bool filterOk = true;
                        if (typePosition == TzConfigNodeType.Item)
                        {
                            TzReportInfo reportInfo = (TzReportInfo)nodeDrag.Tag;
                            TzDataRow row = (TzDataRow)nodeData.Tag;
                            filterOk = row[TzReportFilterFilter.reportFID].GuidValue
                                == reportInfo.ID.GuidValue;
                        }
                        else if (typePosition == TzConfigNodeType.Filter && nodeDrag.Parent != null
                            && nodeDrag.Parent.Tag != null && nodeDrag.Parent.Tag is TzReportInfo)
                        {
                            TzReportInfo reportInfo = (TzReportInfo)nodeDrag.Parent.Tag;
                            TzDataRow row = (TzDataRow)nodeData.Tag;
                            filterOk = row[TzReportFilterFilter.reportFID].GuidValue
                                == reportInfo.ID.GuidValue;
                        }
                        else
                            filterOk = false;

                        if (!filterOk)
                        {
                            drgevent.Effect = DragDropEffects.None;
                            return;
                        }
                    }
                    // With the ALL tree both groups are looked up per node. Otherwise they are the
                    // same fixed group, so the group test always passes.
                    TzReportGroup reportGroupData = this.reportGroup == TzReportGroup.ALL
                            ? this.GetReportGroup(nodeData) : this.reportGroup;
                    TzReportGroup reportGroupDrag = this.reportGroup == TzReportGroup.ALL
                            ? this.GetReportGroup(nodeDrag) : this.reportGroup;

                    bool typeOk = true, isList = false, ignoreGroup = false;
                    if (nodeData.Tag != null && nodeData.Tag is TzReportInfo)
                    {//if moving list version or formulare, accept moving only into tree list folder
                        TzReportType repType = (TzReportType)
                            ((TzReportInfo)nodeData.Tag)["reportType"].IntValue;
                        // A saved version may only be moved onto a GL_VAT_OFFICIAL report, which
                        // sets typeOk back to true. Other reports keep typeOk true.
                        if (repType == TzReportType.GL_VAT_OFFICIAL_SAVED)
                        {
                            typeOk = false;
                        }
                        if (nodeDrag != null && nodeDrag.Tag is TzReportInfo)
                        {
                            repType = (TzReportType)
                                ((TzReportInfo)nodeDrag.Tag)["reportType"].IntValue;
                            if (repType == TzReportType.GL_VAT_OFFICIAL)
                            {
                                typeOk = true;
                            }
                        }
                    }
                    else if (nodeData.Tag != null)
                    {
                        // Any dragged node with a non-report Tag (filter row, group or other) is
                        // treated as a list entry. Such entries are accepted only when hovering
                        // over a node whose Tag is set and is not a report, or when
                        // FlagNotReDragDrop is set.
                        isList = true;
                        ignoreGroup = nodeDrag.Tag != null && !(nodeDrag.Tag is TzReportInfo);
                    }
                    // The drop is allowed if the type is acceptable and either both nodes are in
                    // the same report group and not a list entry, or FlagNotReDragDrop is set, or
                    // ignoreGroup applies.
                    if (typeOk && (reportGroupData == reportGroupDrag && isList == false || this.FlagNotReDragDrop == true || ignoreGroup == true))//allow dragging and droping within
                    {
                        bool afterNode = pointRelTree.Y > nodeDrag.Bounds.Top + (nodeDrag.Bounds.Height / 2);

                        // Marking below the node just above the dragged one, or above the node
                        // just below it, would not change the order, so no marker is shown there.
                        // Targets with a null Tag are always accepted. The upper half of a
                        // TzReportGroup node needs appendTree or ignoreGroup. When this test
                        // fails, this method leaves both the effect and the marker unchanged.
                        if (afterNode && nodeDrag.NextNode != nodeData || (afterNode == false && nodeDrag.PrevNode != nodeData && (appendTree || ignoreGroup 
                            || nodeDrag.Tag == null || !(nodeDrag.Tag is TzReportGroup)) || nodeDrag.Tag == null))//condition to corrrect array direction up/down
                        {
                            drgevent.Effect = this.dropEffects == 0 ? DragDropEffects.Move : this.dropEffects;
                            wType = appendTree ? TzTreeSelectedType.In : afterNode
                                ? TzTreeSelectedType.Down : TzTreeSelectedType.Up;
                            this.ShowArray(nodeDrag, wType);
                        }
                    }
                    else//not permited dragging
                        drgevent.Effect = DragDropEffects.None;
                }
                else if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && this.reportGroup == TzReportGroup.ALL)
                {
                    string[] arr = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                    bool allFile = true;
                    foreach (string pathFile in arr)
                    {
                        if (!File.Exists(pathFile))
                        {
                            allFile = false;
                            break;
                        }
                    }
                    if (allFile && arr.Length > 0)
                        drgevent.Effect = DragDropEffects.Link;
                    else
                        drgevent.Effect = DragDropEffects.None;
                }
                else
                    drgevent.Effect = DragDropEffects.None;
            }
            base.OnDragOver(drgevent);
        }

        public void DeleteNode(TreeNode node, bool toRemove)
        {
            // With toRemove false the caller has already detached the node or keeps it shown;
            // ConfigManager.DeleteNode is called in both cases.
            if (toRemove)
                node.Remove();
            this.ConfigManager.DeleteNode(node);
        }

        #region Arrow
        /// <summary>
        /// Half the height of the arrow head: the triangle spans 6 pixels above and below its tip.
        /// markerLength / 3 gives 2 in integer math, so the shaft is 2 above and 3 below.
        /// </summary>
        private const int markerLength = 6;

        /// <summary>
        /// How far left of the node's left edge the Up and Down lines start; the line then runs 10
        /// pixels plus the node width.
        /// </summary>
        private const int markerLineLength = 10;

        /// <summary>
        /// Total arrow width. The head uses the first half (6 pixels) and the shaft the second
        /// half.
        /// </summary>
        private const int markerArrowLength = 12;

        /// <summary>
        /// Gap between the rightmost node edge and the arrow tip.
        /// </summary>
        private const int markerOffset = 8;

        /// <summary>
        /// Node the marker is currently drawn for. DrawArray needs it to repaint the same spot in
        /// BackColor when erasing.
        /// </summary>
        private TreeNode m_DragNode;

        private TzTreeSelectedType m_WorkType;

        /// <summary>
        /// The marker is drawn straight onto the control with CreateGraphics rather than in
        /// OnPaint. The old marker must be erased by redrawing it in BackColor before m_DragNode
        /// and m_WorkType change, because afterwards its position is lost. A null node only erases.
        /// </summary>
        private void ShowArray(TreeNode node, TzTreeSelectedType type)
        {
            if (node != null)
            {
                if (this.m_DragNode != null)
                {
                    this.DrawArray(false);
                    this.m_DragNode = node;
                    this.m_WorkType = type;
                    this.DrawArray(true);
                }
                else
                {
                    this.m_DragNode = node;
                    this.m_WorkType = type;
                    this.DrawArray(true);
                }
            }
            else
            {
                if (this.m_DragNode != null)
                {
                    this.DrawArray(false);
                    this.m_DragNode = node;
                    this.m_WorkType = type;
                }
            }
        }

        private void HideArray()
        {
            // Erases but keeps m_DragNode. The next ShowArray therefore paints BackColor over the
            // same spot once more before drawing the new marker.
            if (this.m_DragNode != null)
            {
                this.DrawArray(false);
            }
        }

        /// <summary>
        /// Draws the marker in LimeGreen when state is true and in BackColor when it is false,
        /// which erases it. Each case sets pt, the point where the arrow tip is placed.
        /// </summary>
        private void DrawArray(bool state)
        {
            Graphics g = this.CreateGraphics();
            Color stateColor = state ? Color.LimeGreen : this.BackColor;
            SolidBrush brush = new SolidBrush(stateColor);
            Pen pen = new Pen(stateColor, 1);
            Point pt = Point.Empty;
            switch (this.m_WorkType)
            {
                case TzTreeSelectedType.Up:
                    {
                        TreeNode neighbor = this.m_DragNode;
                        TreeNode prevNeigbor = this.m_DragNode.PrevVisibleNode;
                        // The arrow sits right of the wider of this node and the row above it. For
                        // example, with right edges 80 and 95 the tip goes at 103.
                        int right = neighbor.Bounds.Right;

                        if (prevNeigbor != null)
                        {
                            int r1 = neighbor.Bounds.Right;
                            int r2 = prevNeigbor.Bounds.Right;
                            right = r1 < r2 ? r2 : r1;
                        }

                        // The line starts 11 pixels left of the node and ends at Right - 1. For
                        // example, with Left 30 and Width 50 it runs from X 19 to 69 along the
                        // node's top edge.
                        int width = this.m_DragNode.Bounds.Width + markerLineLength;
                        Point p1 = new Point(neighbor.Bounds.Left - markerLineLength - 1, neighbor.Bounds.Top);
                        Point p2 = new Point(p1.X + width, p1.Y);
                        pt = new Point(right + markerOffset, p2.Y);
                        g.DrawLine(pen, p1, p2);
                        break;
                    }
                case TzTreeSelectedType.In:
                    {
                        // No line for In: only the arrow, vertically centred 8 pixels right of the
                        // node.
                        Point p1 = new Point(this.m_DragNode.Bounds.Right, this.m_DragNode.Bounds.Top);
                        Point p2 = new Point(this.m_DragNode.Bounds.Right, this.m_DragNode.Bounds.Bottom);
                        pt = new Point(p1.X + markerOffset, (p1.Y + p2.Y) / 2);
                        break;
                    }
                case TzTreeSelectedType.Down:
                    {
                        // A collapsed node is marked on its own bottom edge, and the arrow clears
                        // the wider of it and the next visible row.
                        if (!this.m_DragNode.IsExpanded)
                        {
                            TreeNode neighbor = this.m_DragNode;
                            TreeNode nextNeigbor = this.m_DragNode.NextVisibleNode;
                            int right = neighbor.Bounds.Right;
                            if (nextNeigbor != null)
                            {
                                int r1 = neighbor.Bounds.Right;
                                int r2 = nextNeigbor.Bounds.Right;
                                right = r1 < r2 ? r2 : r1;
                            }

                            int width = this.m_DragNode.Bounds.Width + markerLineLength;
                            Point p1 = new Point(neighbor.Bounds.Left - markerLineLength - 1, neighbor.Bounds.Bottom);
                            Point p2 = new Point(p1.X + width, p1.Y);
                            pt = new Point(right + markerOffset, p2.Y);
                            g.DrawLine(pen, p1, p2);
                        }
                        else
                        {
                            // An expanded node's children sit below it, so the line goes under its
                            // last direct child row and ends at the wider right edge instead of at
                            // the node width.
                            int lastCount = this.m_DragNode.Nodes.Count;
                            TreeNode neighbor = this.m_DragNode;
                            TreeNode lastNeigbor = lastCount > 0 ? this.m_DragNode.Nodes[lastCount - 1] : null;
                            int right = neighbor.Bounds.Right;
                            int bottom = neighbor.Bounds.Bottom;
                            if (lastNeigbor != null)
                            {
                                int r1 = neighbor.Bounds.Right;
                                int r2 = lastNeigbor.Bounds.Right;
                                right = r1 < r2 ? r2 : r1;
                                bottom = lastNeigbor.Bounds.Bottom;
                            }

                            Point p1 = new Point(this.m_DragNode.Bounds.Left - markerLineLength - 1, bottom);
                            Point p2 = new Point(right, p1.Y);
                            pt = new Point(right + markerOffset, p2.Y);
                            g.DrawLine(pen, p1, p2);
                        }
                        break;
                    }
            }

            GraphicsPath gp = new GraphicsPath();
            // The shaft is a rectangle from pt.X + 6 to pt.X + 12, reaching 2 pixels above pt.Y
            // and 3 below. For a tip at (100, 50) that gives X 106 to 112 and Y 48 to 53.
            gp.AddPolygon(new Point[] { new Point(pt.X + markerArrowLength / 2, pt.Y - markerLength / 3), new Point(pt.X + markerArrowLength, pt.Y - markerLength / 3), new Point(pt.X + markerArrowLength, pt.Y + markerLength / 3 + 1), new Point(pt.X + markerArrowLength / 2, pt.Y + markerLength / 3 + 1), new Point(pt.X + markerArrowLength / 2, pt.Y - markerLength / 3) });

            // The head is a triangle with its tip at pt and its base at pt.X + 6 spanning pt.Y - 6
            // to pt.Y + 6, so the arrow points left toward the node or line.
            gp.AddPolygon(new Point[] { new Point(pt.X, pt.Y), new Point(pt.X + markerArrowLength / 2, pt.Y - markerLength), new Point(pt.X + markerArrowLength / 2, pt.Y + markerLength), new Point(pt.X, pt.Y) });

            g.FillRegion(brush, new Region(gp));

            brush.Dispose();

            pen.Dispose();

            g.Dispose();

        }
        #endregion
    }
}
