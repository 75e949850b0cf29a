/*
 * Implements a report-configuration TreeView that lets users reorder nodes by dragging, accepts
 * existing files dropped from outside, and raises events for deletes, foreign nodes, file drops
 * and Ctrl drops. A single left click in OnMouseDown arms dragging, and OnItemDrag then starts
 * DoDragDrop with the node. OnDragOver judges each pointer position, sets the drop effect and
 * draws a LimeGreen marker through ShowArray. OnDragDrop moves the node within the tree and passes
 * the move to ConfigManager. The node kind comes from its Tag: null or TzReportGroup is a folder,
 * TzDataRow is a filter and TzReportInfo is a report. The shared lockSelect blocks selection
 * changes while a node hovers over the tree, and every exit path of a drop or leave unlocks it.
 */
namespace ZenveRa;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxtaVik;

/// <summary>
/// Owners must set ConfigManager before users rename folders, drop nodes or call DeleteNode,
/// because those paths call it without a null check.
/// </summary>
public class TzReportTreeBase : TreeView
{
    #region Events

    /// <summary>
    /// Raised from OnDragDrop with the dragged node when that node belongs to another TreeView;
    /// this tree then changes nothing itself.
    /// </summary>
    public event NodeFromOtherTreeDroppedEventHandler NodeFromOtherTreeDropped;

    /// <summary>
    /// Raised from ProcessCmdKey with the selected node; it reuses the node delegate type and only
    /// notifies, so removing the node is up to the handler.
    /// </summary>
    public event NodeFromOtherTreeDroppedEventHandler DeletePressed;

    /// <summary>
    /// Raised with the dropped paths that still exist, only when reportGroup is Group_2046 and at
    /// least one such path remains.
    /// </summary>
    public event FileDroppedEventHandler FileDropped;

    /// <summary>
    /// Raised for a report node dropped while Ctrl is held; if the handler sets handled, the tree
    /// skips its own move and the ConfigManager call.
    /// </summary>
    public event DropWithCtrlEventHandler DroppedWithCtrl;

    #endregion
    #region Member

    /// <summary>
    /// Decides whether file drops are accepted (only for Group_2046). In OnDragOver it also decides
    /// whether each node's group is looked up with GetReportGroup or this value is used for both
    /// sides.
    /// </summary>
    public TzReportGroup reportGroup;
    public TzTreeConfigManager ConfigManager;
    /// <summary>
    /// While Locked, OnBeforeSelect cancels every selection change. OnDragEnter locks it for
    /// tree-node data so hovering cannot move the selection, and the leave, drop and early-return
    /// paths unlock it.
    /// </summary>
    public TzEventLocker lockSelect = new TzEventLocker(true, null);

    /// <summary>
    /// When true, OnBeforeLabelEdit allows a rename even if the click has just changed the
    /// selection, so a freshly created folder can be edited at once.
    /// </summary>
    public bool afterCreateNewFolder;
    /// <summary>
    /// Holds the selection from before the latest mouse press. OnBeforeLabelEdit compares it with
    /// the current selection to tell a click on the already selected node from a first click.
    /// </summary>
    private TreeNode oldSelectedNode;

    private Point pointDrag = Point.Empty;
    /// <summary>
    /// Set only by a single left press and cleared after each drag, so every drag needs a fresh
    /// click; a double click never starts one.
    /// </summary>
    private bool canDrag = false;
    /// <summary>
    /// When true, OnDragDrop skips ConfigManager.DragAndDrop, OnQueryContinueDrag never restarts
    /// the drag, and OnDragOver accepts drops regardless of the report-group comparison.
    /// </summary>
    public bool FlagNotReDragDrop;

    /// <summary>
    /// Effects offered by the current drag. OnItemDrag sets Copy, Move and Link, and OnDragEnter
    /// and OnDragOver report them, falling back to Move while the value is None.
    /// </summary>
    private DragDropEffects dropEffects = DragDropEffects.None;
    /// <summary>
    /// Object passed to DoDragDrop, kept so that OnQueryContinueDrag can restart the drag with the
    /// same node.
    /// </summary>
    private object dropObject = null;
    /// <summary>
    /// Node and position (Up, In, Down) of the marker currently on screen. DrawArray reads both, so
    /// ShowArray must erase with the old pair before storing a new one.
    /// </summary>
    private TreeNode m_DragNode = null;
    private TzTreeSelectedType m_WorkType = TzTreeSelectedType.None;

    /// <summary>
    /// Time of the most recent command key that included the Control modifier, written by
    /// ProcessCmdKey.
    /// </summary>
    private DateTime dateCtrlLast = DateTime.MinValue;
    private TimeSpan spanSecond = new TimeSpan(0, 0, 1);

    #endregion

    public TzReportTreeBase()
    {
        // Required for the control to receive the DragEnter, DragOver and DragDrop events handled
        // below.
        this.AllowDrop = true;
    }

    #region Mouse-Control

    /// <summary>
    /// Selects the node under the pointer for any mouse button before the base handler runs.
    /// Clicking empty space gets null from GetNodeAt and clears the selection.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        TreeNode node = this.GetNodeAt(e.X, e.Y);
        this.oldSelectedNode = this.SelectedNode;
        if (node != this.SelectedNode)
        {
            this.SelectedNode = node;
        }

        // Only a single left click arms dragging; e.Clicks is 2 on a double click, so a double
        // click leaves canDrag unchanged.
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            this.canDrag = true;
            this.pointDrag = new Point(e.X, e.Y);
        }

        base.OnMouseDown(e);
    }

    #endregion

    #region EventHandlers

    protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
    {
        // Cancels the edit when the click has just changed the selection (unless
        // afterCreateNewFolder is set), when there is no node, or when the Tag is not null,
        // TzReportInfo or TzDataRow. For example, a node tagged TzReportGroup can never be
        // renamed.
        if ((!this.afterCreateNewFolder && this.oldSelectedNode != this.SelectedNode) ||
            e.Node == null ||
            e.Node.Tag != null && !(e.Node.Tag is TzReportInfo) && !(e.Node.Tag is IxtaVik.TzDataRow))
        {
            e.CancelEdit = true; // keine Änderung zulassen
        }

        base.OnBeforeLabelEdit(e);
    }

    protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
    {
        // Folder renames (null Tag) with a real label are saved through ConfigManager and bypass
        // the base call. AfterLabelEdit subscribers therefore only see report and filter edits and
        // cancelled folder edits, where Label is null.
        if (e.Node.Tag == null && e.Label != null)
        { // Folder
            this.ConfigManager.SaveNode(e.Node, e.Label);
        }
        else
        {
            base.OnAfterLabelEdit(e);
        }
    }

    protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
    {
        // Selection is refused outright while a drag hovers over the tree; the base still runs and
        // sees the cancelled flag.
        e.Cancel = this.lockSelect.Locked;
        base.OnBeforeSelect(e);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // The IsEditing check lets Delete erase text in an open label editor instead of raising
        // DeletePressed. The key is not consumed and still reaches the base handler.
        if (keyData == Keys.Delete && this.DeletePressed != null && this.SelectedNode != null && !this.SelectedNode.IsEditing)
        {
            this.DeletePressed(this.SelectedNode);
        }

        // Tests the Control modifier bit, so Ctrl combined with any other key or modifier also
        // updates the timestamp.
        if ((keyData & Keys.Control) != 0) // falls Flag enthalten ist
        {
            dateCtrlLast = DateTime.Now;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    #endregion

    #region Drag and Drop - Handling

    protected override void OnItemDrag(ItemDragEventArgs drgevent)
    {
        // DoDragDrop blocks until the drag finishes, so canDrag is only cleared after the whole
        // drag, including any drop on this tree.
        if (drgevent.Button == MouseButtons.Left && this.canDrag == true)
        {
            var node = (TreeNode)drgevent.Item;

            this.dropEffects = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link;

            this.dropObject = node;
            this.DoDragDrop(this.dropObject, this.dropEffects);
            this.canDrag = false;
        }

        base.OnItemDrag(drgevent);
    }

    protected override void OnDragEnter(DragEventArgs drgevent)
    {
        // Tree-node data locks selection and offers the stored effects. File data gets Link only
        // if the list is non-empty and every path exists. For example, two paths with one missing
        // give None. Any other data leaves Effect as it came.
        if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
        {
            this.lockSelect.Lock();
            drgevent.Effect = this.dropEffects;
        }
        else if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && this.reportGroup == TzReportGroup.Group_2046)
        {
            string[] files = (string[])drgevent.Data.GetData(DataFormats.FileDrop);

            bool allExists = true;
            foreach (var file in files)
            {
                if (!File.Exists(file))
                {
                    allExists = false;
                    break;
                }
            }

            if (allExists && files.Length != 0)
            {
                drgevent.Effect = DragDropEffects.Link;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }
        }

        base.OnDragEnter(drgevent);
    }

    protected override void OnDragLeave(EventArgs drgevent)
    {
        // Leaving the control ends the hover, so selection is released and the marker painted
        // over; without this the locked selection would persist.
        if (this.lockSelect.Locked) this.lockSelect.Unlock();

        this.HideArray();

        base.OnDragLeave(drgevent);
    }

    /// <summary>
    /// Handles tree-node drops by validating and moving the node, and file drops by raising
    /// FileDropped. Early returns inside the try still run the finally that hides the marker, but
    /// they skip base.OnDragDrop.
    /// </summary>
    protected override void OnDragDrop(DragEventArgs drgevent)
    {
        try
        {
            // KeyState: 4 = Shift, 8 = Ctrl, 32 = Alt
            int keyState = drgevent.KeyState;
            // Uses the bit values from the comment above: 12 is Ctrl+Shift (8+4), 40 is Ctrl+Alt
            // (8+32) and 44 is all three; any other combination counts as no Ctrl.
            bool anyCTRL = keyState == 8 || keyState == 12 || keyState == 40 || keyState == 44;
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                // 1. Node that should be dragended
                TreeNode nodeToMove = (TreeNode)drgevent.Data.GetData(typeof(TreeNode));

                // A TzReportGroup tag counts as a folder here, and a Tag of any unlisted type
                // gives None.
                TzConfigNodeType typeToMove = nodeToMove.Tag == null || nodeToMove.Tag is TzReportGroup ? TzConfigNodeType.Folder :
                    nodeToMove.Tag is TzDataRow ? TzConfigNodeType.Filter :
                    nodeToMove.Tag is TzReportInfo ? TzConfigNodeType.Report :
                    TzConfigNodeType.None;

                // A node from another tree is only reported and never inserted here, so the owner
                // decides what a cross-tree drop means.
                if (nodeToMove.TreeView != this)
                {
                    // not belonging to this tree
                    if (this.NodeFromOtherTreeDropped != null)
                    {
                        this.NodeFromOtherTreeDropped(nodeToMove);
                    }

                    if (this.lockSelect.Locked) this.lockSelect.Unlock();
                    return;
                }

                // 2. Screen-Point convert to client-point
                Point p = new Point(drgevent.X, drgevent.Y);
                // Drag coordinates arrive in screen space; GetNodeAt needs client coordinates.
                Point pc = this.PointToClient(p);

                // 3. Get TreeNode on that Point in the Client
                TreeNode nodeTarget = this.GetNodeAt(pc);

                // Suspends redraw during the remove and insert. Every path from here to the end of
                // the branch reaches an EndUpdate call.
                this.BeginUpdate();

                // special case: move node behind last node
                if (nodeTarget == null)
                {
                    // Below the last root node, the drop targets that root node. This is the last
                    // item of this.Nodes, not the last visible descendant.
                    if (this.Nodes[this.Nodes.Count - 1].Bounds.Bottom <= pc.Y)
                    {
                        nodeTarget = this.Nodes[this.Nodes.Count - 1];
                    }
                }

                if (nodeTarget != null)
                {
                    // 1. NodeType for target
                    TzConfigNodeType typeOfTarget = nodeTarget.Tag == null || nodeTarget.Tag is TzReportGroup ? TzConfigNodeType.Folder :
                        nodeTarget.Tag is TzDataRow ? TzConfigNodeType.Filter :
                        nodeTarget.Tag is TzReportInfo ? TzConfigNodeType.Report :
                        TzConfigNodeType.None;

                    // 2. flags to determine place where node will be dragged (based on target Node)
                    bool dragIn = pc.Y > nodeTarget.Bounds.Top + 2 && pc.Y < (nodeTarget.Bounds.Bottom - 2);
                    // dragIn starts true when the pointer lies more than 2 pixels inside the
                    // target's edges; for Top 100 and Bottom 116 that is Y from 103 to 113. It
                    // then stays true only for a filter dropped on a report, or a non-filter
                    // dropped on a node with a null Tag.
                    if (dragIn)
                    {
                        dragIn =
                            typeToMove == TzConfigNodeType.Filter && typeOfTarget == TzConfigNodeType.Report ||
                            (typeToMove != TzConfigNodeType.Filter && nodeTarget.Tag == null);
                    }

                    // The lower half means "insert after": for Top 100 and Height 16, Y above 108
                    // sets bNoSub.
                    bool bNoSub = pc.Y > nodeTarget.Bounds.Top + nodeTarget.Bounds.Height / 2;

                    // 3. check if relation Filter->Report is valid
                    if (typeToMove == TzConfigNodeType.Filter)
                    {
                        // A filter may only land on the report whose ID matches its parentID
                        // column, or beside a sibling filter under that report. Every other target
                        // rejects it.
                        bool allowed = true;
                        if (typeOfTarget == TzConfigNodeType.Report)
                        {
                            TzReportInfo info = (TzReportInfo)nodeTarget.Tag;

                            allowed = ((TzDataRow)nodeToMove.Tag)[TzReportFilterFilter.parentID].GuidValue == info.ID.GuidValue;
                        }
                        else if (typeOfTarget == TzConfigNodeType.Filter && nodeTarget.Parent != null && nodeTarget.Parent.Tag != null && nodeTarget.Parent.Tag is TzReportInfo)
                        {
                            TzReportInfo info = (TzReportInfo)nodeTarget.Parent.Tag;

                            allowed = ((TzDataRow)nodeToMove.Tag)[TzReportFilterFilter.parentID].GuidValue == info.ID.GuidValue;
                        }
                        else
                        {
                            allowed = false;
                        }

                        if (!allowed)
                        {
                            // A rejected filter drop leaves the tree unchanged, so only the lock,
                            // the update suspension and the marker are cleaned up.
                            if (this.lockSelect.Locked)
                            {
                                this.lockSelect.Unlock();
                            }
                            this.EndUpdate();
                            this.HideArray();
                            return;
                        }
                    }

                    if (typeToMove != TzConfigNodeType.Filter)
                    {
                        // drop onto a group node, or a filter report onto a list/label report, goes into the node
                        if (!dragIn && nodeTarget.Tag != null && !(nodeTarget.Tag is TzReportInfo) && !(nodeTarget.Tag is TzDataRow))
                        {
                            // A folder or report dropped on the edge of a node tagged with some
                            // other type, such as TzReportGroup, is still placed inside that node.
                            if (nodeToMove.Tag == null || nodeToMove.Tag is TzReportInfo)
                            {
                                dragIn = true;
                            }
                        }
                        else if (!dragIn && nodeTarget.Tag != null && nodeTarget.Tag is TzReportInfo && nodeToMove.Tag != null && nodeToMove.Tag is TzReportInfo)
                        {
                            // A ReportFilter report dropped on the edge of an UnknownListLabel
                            // report is likewise nested inside it.
                            TzReportType typeOfTargetReport = (TzReportType)((TzReportInfo)nodeTarget.Tag)["reportType"].IntValue;
                            if (((TzReportInfo)nodeToMove.Tag)["reportType"].IntValue == (int)TzReportType.ReportFilter && typeOfTargetReport == TzReportType.UnknownListLabel)
                            {
                                dragIn = true;
                            }
                        }

                        // Ctrl pressed: the owner may handle the drop itself
                        if (anyCTRL && nodeToMove.Tag is TzReportInfo && this.DroppedWithCtrl != null)
                        {
                            // Dropping an UnknownListLabel report with Ctrl does nothing at all.
                            // Any other report is offered to the owner first, and an unhandled
                            // event falls through to the ordinary move.
                            TzReportInfo info = (TzReportInfo)nodeToMove.Tag;
                            if (info["reportType"].IntValue == (int)TzReportType.UnknownListLabel)
                            {
                                if (this.lockSelect.Locked) this.lockSelect.Unlock();
                                this.EndUpdate();
                                return;
                            }

                            DropWithCtrlEventArgs args = new DropWithCtrlEventArgs(info.ID.GuidValue, nodeTarget, dragIn, bNoSub);
                            this.DroppedWithCtrl(args);
                            if (args.handled)
                            {
                                if (this.lockSelect.Locked) this.lockSelect.Unlock();
                                this.EndUpdate();
                                return;
                            }
                        }
                    }

                    // Check drop-type moving
                    if (nodeToMove.Parent != null)
                    {
                        // The node is removed before nodeTarget.Index is read, so indices already
                        // reflect the removal. With siblings A, B, C and A dropped on the lower
                        // half of C, C's index becomes 1, bNoSub makes it 2, and the result is B,
                        // C, A.
                        nodeToMove.Parent.Nodes.Remove(nodeToMove);

                        if (dragIn)
                        {
                            nodeTarget.Nodes.Add(nodeToMove);
                        }
                        else
                        {
                            int index = nodeTarget.Index;
                            if (bNoSub)
                            {
                                index++;
                            }

                            if (nodeTarget.Parent != null)
                            {
                                nodeTarget.Parent.Nodes.Insert(index, nodeToMove);
                            }
                            else
                            {
                                this.Nodes.Insert(index, nodeToMove);
                            }
                        }
                    }
                    else
                    {
                        // Same placement for a root-level node, which is removed from the tree's
                        // own collection.
                        this.Nodes.Remove(nodeToMove);

                        if (dragIn)
                        {
                            nodeTarget.Nodes.Add(nodeToMove);
                        }
                        else
                        {
                            int index = nodeTarget.Index;
                            if (bNoSub)
                            {
                                index++;
                            }

                            if (nodeTarget.Parent != null)
                            {
                                nodeTarget.Parent.Nodes.Insert(index, nodeToMove);
                            }
                            else
                            {
                                this.Nodes.Insert(index, nodeToMove);
                            }
                        }
                    }

                    // Also other trees may use DragAndDrop to store sets
                    if (!this.FlagNotReDragDrop)
                        this.ConfigManager.DragAndDrop(nodeToMove, nodeTarget, dragIn, bNoSub);

                    // Unlocking must come before the selection change; otherwise OnBeforeSelect
                    // would cancel it. ConfigManager has just received the same target, dragIn and
                    // bNoSub values the tree used.
                    this.lockSelect.Unlock();
                    this.SelectedNode = nodeToMove; // Update
                }

                this.EndUpdate();
            }
            else if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && this.reportGroup == TzReportGroup.Group_2046)
            {
                // Windows-Drag/Drop ignoriert Drag-Effekt und wertet immer den aktuellen KeyState aus - über ctrl wird also immer Copy/Einbetten und über Alt Verknüpfen/Link gemacht
                string[] filesDropped = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                // Unlike the hover check, which refuses the drop when any path is missing, this
                // keeps whichever paths exist at drop time and raises nothing if none remain.
                List<string> files = new List<string>();
                foreach (var file in filesDropped)
                {
                    if (File.Exists(file))
                    {
                        files.Add(file);
                    }
                }

                if (this.FileDropped != null && files.Count > 0)
                {
                    this.FileDropped(files);
                }
            }

            // Releases the lock for the file branch and for data of other kinds; the tree-node
            // branch may already have unlocked it.
            if (this.lockSelect.Locked) this.lockSelect.Unlock();
        }
        finally
        {
            // Runs on every exit path, including the early returns, so no marker is left painted
            // on the control.
            this.HideArray();
        }

        base.OnDragDrop(drgevent);
    }

    protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
    {
        int state = qcdevent.KeyState;
        bool anyCTRL = false;

        // Value 9 adds the left mouse button bit (1) to Ctrl (8); the other values match the sums
        // listed in OnDragDrop.
        anyCTRL = (state == 8 || state == 9 || state == 12 || state == 40 || state == 44);

        DragDropEffects effectKeyState = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link;

        // When dropEffects is anything other than all three effects and FlagNotReDragDrop is
        // false, the current drag is cancelled and restarted with the same object. dropEffects is
        // set before the restart, so the new drag does not trigger it again.
        if (effectKeyState != this.dropEffects && !this.FlagNotReDragDrop)
        {
            qcdevent.Action = DragAction.Cancel;
            this.dropEffects = effectKeyState;

            this.DoDragDrop(this.dropObject, this.dropEffects);
        }

        base.OnQueryContinueDrag(qcdevent);
    }

    protected virtual void OnDropWithCtrl()
    {
        // hook
    }

    #region Utils

    /// <summary>
    /// Resolves the report group by walking up the tree: a TzReportGroup tag gives it directly, and
    /// a report maps its reportType through TzReportUtils. Folders and filters defer to their
    /// parent.
    /// </summary>
    private TzReportGroup GetReportGroup(TreeNode node)
    {
        // get group
        if (node.Tag != null && node.Tag is TzReportGroup)
        {
            return (TzReportGroup)node.Tag;
        }
        else if (node.Tag != null && node.Tag is TzReportInfo)
        {
            TzReportInfo info = (TzReportInfo)node.Tag;
            return TzReportUtils.GetReportGroup((TzReportType)info["reportType"].IntValue);
        }
        else
        {
            return this.GetReportGroup(node.Parent); //is in 2 levels => get higher one
        }
    }

    /// <summary>
    /// Returns false when node is an ancestor of nodeAt, otherwise true. For R &gt; A &gt; B, (A,
    /// B) gives false because B.Parent is A, while (B, A) climbs to R and returns true. The caller
    /// checks nodeAt == node separately.
    /// </summary>
    private bool CheckForParent(TreeNode node, TreeNode nodeAt)
    {
        // Check for Parent
        if (nodeAt.Parent == null)
        {
            return true;
        }

        if (nodeAt.Parent == node)
        {
            return false;
        }

        return this.CheckForParent(node, nodeAt.Parent);
    }

    /// <summary>
    /// Decides, for each pointer move, whether the drop is allowed and where it would land, and
    /// updates the marker to match. It mirrors the filter rules of OnDragDrop but adds report-group
    /// and ordering checks.
    /// </summary>
    protected override void OnDragOver(DragEventArgs drgevent)
    {
        TzTreeSelectedType workType = TzTreeSelectedType.None;
        TreeNode node = null;

        if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
        {
            TreeNode nodeMove = (TreeNode)drgevent.Data.GetData(typeof(TreeNode));

            #region check if node is in position and then change position

            // Screen-Point convert to client-point
            Point p = new Point(drgevent.X, drgevent.Y);
            Point pc = this.PointToClient(p);

            // Get TreeNode on that Point (in Client - not in Screen - the point p is screen-coordinates)
            node = this.GetNodeAt(pc);

            // An empty tree accepts any node drag, using Move when no effects were stored.
            if (this.Nodes.Count == 0)
            {
                drgevent.Effect = this.dropEffects == DragDropEffects.None ? DragDropEffects.Move : this.dropEffects;
                return;
            }

            if (node == null)
            {
                // Special case: drag to end of list (after last node)
                if (this.Nodes[this.Nodes.Count - 1].Bounds.Bottom <= pc.Y)
                {
                    node = this.Nodes[this.Nodes.Count - 1];
                }
            }

            if (node == null)
            {
                // Neither a node nor the space below the last root is under the pointer, so the
                // drop is refused; the previous marker stays until the next ShowArray or
                // HideArray.
                drgevent.Effect = DragDropEffects.None;
                return;
            }

            // Check to see if it's in the middle
            bool dragIn = (pc.Y > node.Bounds.Top + 2) && (pc.Y < (node.Bounds.Bottom - 2));
            if (dragIn)
            {
                // Dropping inside is only previewed for folders with a null Tag, which is stricter
                // than OnDragDrop, where some edge drops are still nested.
                dragIn = (node.Tag == null);
            }

            // make sure the drop node isn't a child node of the node we are dragging
            // also tag must be the same (folder dont fit for report) 
            if (node != null && node != nodeMove && this.CheckForParent(nodeMove, node))
            {
                // Reached only when the target is neither the dragged node nor one of its
                // descendants; otherwise control falls to the else branches below. sourceDataType
                // is an int code compared with TzConfigNodeType.Filter cast to int.
                int sourceDataType = (nodeMove.Tag == null ? 1 :
                    nodeMove.Tag is TzDataRow ? 3 :
                    nodeMove.Tag is TzReportInfo ? 2 :
                    0);

                TzConfigNodeType targetDataType = (node.Tag == null ? TzConfigNodeType.Folder :
                            node.Tag is TzDataRow ? TzConfigNodeType.Filter :
                            node.Tag is TzReportInfo ? TzConfigNodeType.Report :
                            TzConfigNodeType.None);

                if (sourceDataType == (int)TzConfigNodeType.Filter)
                {
                    // Check for Parent can only drag to a report
                    bool allowed = true;
                    // Same parentID rule as in OnDragDrop: a filter may only hover over its own
                    // report or over a sibling filter under it.
                    if (targetDataType == TzConfigNodeType.Report)
                    {
                        TzReportInfo info = (TzReportInfo)node.Tag;

                        allowed = ((TzDataRow)nodeMove.Tag)[TzReportFilterFilter.parentID].GuidValue == info.ID.GuidValue;
                    }
                    else if (targetDataType == TzConfigNodeType.Filter && node.Parent != null && node.Parent.Tag != null && node.Parent.Tag is TzReportInfo)
                    {
                        // Check for Parent can only drag to a report
                        TzReportInfo info = (TzReportInfo)node.Parent.Tag;

                        allowed = ((TzDataRow)nodeMove.Tag)[TzReportFilterFilter.parentID].GuidValue == info.ID.GuidValue;
                    }
                    else
                    {
                        allowed = false;
                    }

                    if (!allowed)
                    {
                        drgevent.Effect = DragDropEffects.None;
                        return;
                    }
                }

                // get group
                // dann nochmal Check auf gleiche ReportGroup (wenn this.ReportGroup==(int)TzReportGroup.Group_2046 => von gezogenem Report holen, ansonsten Node holen)

                TzReportGroup groupNodeMove = ((int)this.reportGroup == (int)TzReportGroup.Group_2046 ? GetReportGroup(nodeMove) : this.reportGroup);
                // For Group_2046 both groups come from the nodes; for any other reportGroup both
                // sides receive the same value, so the group comparison always matches.
                TzReportGroup groupNodeTarget = ((int)this.reportGroup == (int)TzReportGroup.Group_2046 ? GetReportGroup(node) : this.reportGroup);

                // setAllowed1 blocks dragging a ReportFilter report except onto an
                // UnknownListLabel report. setAllowed2 marks a dragged node with a non-report Tag.
                // setAllowed3 lets such a node go onto a target whose Tag is set and is not a
                // report, such as a sibling filter.
                bool setAllowed1 = true;
                bool setAllowed2 = false;
                bool setAllowed3 = false;
                if (nodeMove.Tag != null && nodeMove.Tag is TzReportInfo)
                {
                    // Filter selber sind noch nicht unterstützt (könnte Loop geben beim Filter auf Filter)
                    // Also über Strukturdialog
                    if (((TzReportInfo)nodeMove.Tag)["reportType"].IntValue == (int)TzReportType.ReportFilter)
                    {
                        setAllowed1 = false;
                    }

                    if (node != null && node.Tag is TzReportInfo &&
                        ((TzReportInfo)node.Tag)["reportType"].IntValue == (int)TzReportType.UnknownListLabel)  // nur in Freiraum ist es erlaubt
                    {
                        setAllowed1 = true;
                    }
                }
                else if (nodeMove.Tag != null)
                {
                    // Die Filter haben das TAG = Filterset
                    setAllowed2 = true;
                    setAllowed3 = node.Tag != null && (node.Tag is TzReportInfo) == false;
                }

                // Folders and reports are accepted when their groups match, or always with
                // FlagNotReDragDrop set. Tagged non-report nodes are accepted only through
                // setAllowed3.
                if (setAllowed1 && (groupNodeMove == groupNodeTarget && setAllowed2 == false || this.FlagNotReDragDrop) ||
                    setAllowed3) // nur dann ermöglichen
                {
                    // determine up or down (check source drop pos (above or below center in target))
                    bool bNoSub = (pc.Y > node.Bounds.Top + node.Bounds.Height / 2);

                    // Skips positions that would not change the order. The lower half of a node
                    // directly above the dragged one is refused, as is the upper half of the node
                    // directly below it; the upper-half rule also refuses the edge of a
                    // TzReportGroup node. Null-Tag targets always pass. A refused position leaves
                    // Effect and the marker untouched.
                    if (bNoSub && node.NextNode != nodeMove ||
                        !bNoSub && node.PrevNode != nodeMove &&
                        (dragIn ||
                        setAllowed3 ||
                        node.Tag == null ||
                        !(node.Tag is TzReportGroup)) || node.Tag == null)
                    {
                        drgevent.Effect = this.dropEffects == DragDropEffects.None ? DragDropEffects.Move : this.dropEffects;

                        // Update Array so user feels the drag will happen above or below
                        workType = dragIn ? TzTreeSelectedType.In : bNoSub ? TzTreeSelectedType.Down : TzTreeSelectedType.Up;
                        // In, Down or Up mirrors how OnDragDrop will use dragIn and bNoSub for
                        // this position.
                        this.ShowArray(node, workType);
                    }
                }
                else
                {
                    // The group or report-type rules reject this target.
                    drgevent.Effect = DragDropEffects.None;
                }
            }
            else if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && this.reportGroup == TzReportGroup.Group_2046)
            {
                // Same all-paths-exist check as in OnDragEnter, giving Link or None.
                string[] files = (string[])drgevent.Data.GetData(DataFormats.FileDrop);

                bool allExists = true;
                foreach (var file in files)
                {
                    if (!File.Exists(file))
                    {
                        allExists = false;
                        break;
                    }
                }

                if (allExists && files.Length != 0)
                {
                    drgevent.Effect = DragDropEffects.Link;
                }
                else
                {
                    drgevent.Effect = DragDropEffects.None;
                }
            }
            else
            {
                // other data-type in drop
                drgevent.Effect = DragDropEffects.None;
            }

            #endregion check if node is in position and then change position
        }

        base.OnDragOver(drgevent);
    }
    #endregion
    /// <summary>
    /// Pass toRemove false when the caller has already taken the node out of the tree;
    /// ConfigManager is notified in both cases.
    /// </summary>
    public void DeleteNode(TreeNode node, bool toRemove)
    {
        if (toRemove)
            node.Remove();

        this.ConfigManager.DeleteNode(node);
    }
    #endregion
    #region TreeArray - easy green arrow to show correct drop position

    /// <summary>
    /// Erases the current marker before storing and drawing the new one, because erasing repaints
    /// at m_DragNode's old spot. A null node erases and clears the state without drawing.
    /// </summary>
    private void ShowArray(TreeNode node, TzTreeSelectedType type)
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
        else
        {
            if (m_DragNode != null)
            {
                DrawArray(false);
                m_DragNode = node;
                m_WorkType = type;
            }
        }
    }

    /// <summary>
    /// Paints over the marker but keeps m_DragNode and m_WorkType, so the next ShowArray erases at
    /// that spot once more before drawing.
    /// </summary>
    private void HideArray()
    {
        if (m_DragNode != null)
        {
            DrawArray(false);
        }
    }

    /// <summary>
    /// Draws straight onto the control through CreateGraphics rather than in OnPaint. Any repaint
    /// removes the shape, and erasing paints BackColor over whatever lies beneath it. The switch
    /// sets the line and the anchor point for the shape drawn after it.
    /// </summary>
    private void DrawArray(bool state)
    {
        // init vars
        Graphics g = this.CreateGraphics();
        Color col = state ? Color.LimeGreen : this.BackColor;
        SolidBrush b = new SolidBrush(col);
        Pen p = new Pen(col, 1F);
        Point point = Point.Empty;

        // Konstanten
        int ARRAY_WIDTH = 12;
        // Integer maths: ARRAY_HEIGHT2 is 6, and the ARRAY_HEIGHT2/3 used below is 2.
        int ARRAY_HEIGHT2 = ARRAY_WIDTH / 2;
        int MARGIN_TRIANGLE = 8;
        int MARGIN_NODE = 10;

        switch (m_WorkType)
        {
            case TzTreeSelectedType.Up:
                TreeNode node1 = m_DragNode;
                // The previous visible node only widens the anchor: the shape sits 8 pixels right
                // of whichever right edge is further out, while the line spans this node's width
                // plus 10 along its top.
                TreeNode node2 = m_DragNode.PrevVisibleNode;

                // Get Bounds-Values
                int longest;
                if (node2 != null)
                {
                    int r1 = node1.Bounds.Right;
                    int r2 = node2.Bounds.Right;

                    longest = r1 < r2 ? r2 : r1;
                }
                else
                {
                    longest = node1.Bounds.Right;
                }

                int w1 = m_DragNode.Bounds.Width + MARGIN_NODE;
                Point p1 = new Point((node1.Bounds.Left - MARGIN_NODE - 1), (node1.Bounds.Top));
                Point p2 = new Point((p1.X + w1), p1.Y);

                int longestR = longest + MARGIN_TRIANGLE;

                // draw array
                // horizontal linie
                point = new Point(longestR, p2.Y);
                g.DrawLine(p, p1, p2);

                break;

            case TzTreeSelectedType.In:
                Point p3 = new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Top);
                Point p4 = new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Bottom);

                // In has no line; the shape sits 8 pixels right of the node, level with its
                // vertical middle.
                point = new Point(p3.X + MARGIN_TRIANGLE, (p3.Y + p4.Y) / 2);
                break;

            case TzTreeSelectedType.Down:
                if (!m_DragNode.IsExpanded)
                {
                    TreeNode node3 = m_DragNode;
                    TreeNode node4 = m_DragNode.NextVisibleNode;

                    // Get Bounds-Values
                    int longest2;
                    if (node4 != null)
                    {
                        int r1 = node3.Bounds.Right;
                        int r2 = node4.Bounds.Right;

                        longest2 = r1 < r2 ? r2 : r1;
                    }
                    else
                    {
                        longest2 = node3.Bounds.Right;
                    }

                    int w2 = m_DragNode.Bounds.Width + MARGIN_NODE;
                    Point p5 = new Point((node3.Bounds.Left - MARGIN_NODE - 1), (node3.Bounds.Bottom));
                    Point p6 = new Point((p5.X + w2), p5.Y);

                    int longestL = longest2 + MARGIN_TRIANGLE;

                    // draw array
                    // horizontal linie
                    point = new Point(longestL, p6.Y);
                    g.DrawLine(p, p5, p6);
                }
                else
                {
                    // get last childnode
                    int count = m_DragNode.Nodes.Count;
                    // An expanded node gets its line below its last direct child, not below that
                    // child's own descendants. An expanded node without children falls back to its
                    // own bottom edge.
                    TreeNode nodeParent = m_DragNode;
                    TreeNode node = (count > 0 ? m_DragNode.Nodes[count - 1] : null);

                    // Get Bounds-Values
                    int longest3 = nodeParent.Bounds.Right;
                    int bottom = nodeParent.Bounds.Bottom;

                    if (node != null)
                    {
                        int r1 = nodeParent.Bounds.Right;
                        int r2 = node.Bounds.Right;

                        longest3 = r1 < r2 ? r2 : r1;

                        bottom = node.Bounds.Bottom;
                    }

                    Point p7 = new Point(nodeParent.Bounds.Left - MARGIN_NODE - 1, bottom);
                    Point p8 = new Point(longest3, p7.Y);

                    int longestL = longest3 + MARGIN_TRIANGLE;

                    // draw array
                    // horizontal linie
                    point = new Point(longestL, p8.Y);

                    g.DrawLine(p, p7, p8);
                }
                break;
        }

        // dreieck bauen
        System.Drawing.Drawing2D.GraphicsPath gpx = new System.Drawing.Drawing2D.GraphicsPath();
        // Rectangle from X+6 to X+12 and Y-2 to Y+3, forming the shaft to the right of the anchor.
        Point[] pointsx = new Point[]{new Point(point.X + ARRAY_WIDTH/2, point.Y - ARRAY_HEIGHT2/3),
            new Point(point.X + ARRAY_WIDTH  , point.Y - ARRAY_HEIGHT2/3),
            new Point(point.X + ARRAY_WIDTH  , point.Y + ARRAY_HEIGHT2/3+1),
            new Point(point.X + ARRAY_WIDTH/2, point.Y + ARRAY_HEIGHT2/3+1),
            new Point(point.X + ARRAY_WIDTH/2, point.Y - ARRAY_HEIGHT2/3)
                                };
        gpx.AddPolygon(pointsx);

        // Triangle with its tip at the anchor and its base at X+6 from Y-6 to Y+6, so the shape
        // points left toward the node.
        Point[] pointsy = new Point[]{new Point(point.X, point.Y),
            new Point(point.X + ARRAY_WIDTH/2, point.Y - ARRAY_HEIGHT2),
            new Point(point.X + ARRAY_WIDTH/2, point.Y + ARRAY_HEIGHT2),
            new Point(point.X, point.Y)
                            };
        gpx.AddPolygon(pointsy);

        // zeichne das Pfeil
        g.FillRegion(b, new Region(gpx));

        // dispose alles
        b.Dispose();
        // The brush, pen and Graphics are disposed after each draw, since one is created for every
        // DrawArray call.
        p.Dispose();
        g.Dispose();
    }

    #endregion

}
