/*
 * Declares drop-event types for a tree view: an argument class holding an id, target node and two
 * position flags, handler delegates for three drop kinds, and an insertion-mark position enum.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace ZenveRa
{
    public class DropWithCtrlEventArgs : System.EventArgs
    {
        /// <summary>
        /// Starts false; handlers receiving these args can set it.
        /// </summary>
        public bool handled = false;
        public TreeNode nodeAt=null;
        public bool at=false;
        public bool after=false;
        public Guid id = Guid.Empty;
        /// <summary>
        /// Copies all four arguments; handled keeps its false default.
        /// </summary>
        public DropWithCtrlEventArgs(Guid id, TreeNode nodeAt, bool at, bool after)
        {
            this.id = id;
            this.nodeAt = nodeAt;
            this.at = at;
            this.after = after;
        }
    }

    // Ereignisse des Berichtsbaums (TzReportTreeBase, TzReportTree)
    public delegate void NodeFromOtherTreeDroppedEventHandler(TreeNode node);
    public delegate void FileDroppedEventHandler(List<string> files);
    public delegate void DropWithCtrlEventHandler(DropWithCtrlEventArgs args);

    // Lage der Einfügemarke beim Ziehen im Berichtsbaum
    public enum TzTreeSelectedType
    {
        None,
        Up,
        Down,
        In
    }
}
