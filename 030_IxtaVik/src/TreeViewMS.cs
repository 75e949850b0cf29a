using System;
using System.Windows.Forms;
namespace ZenveRa
{
    public class DropWithCtrlEventArgs : System.EventArgs
    {
        public bool handled = false;
        public TreeNode nodeAt=null;
        public bool at=false;
        public bool after=false;
        public Guid id = Guid.Empty;
        public DropWithCtrlEventArgs(Guid id, TreeNode nodeAt, bool at, bool after)
        {
            this.id = id;
            this.nodeAt = nodeAt;
            this.at = at;
            this.after = after;
        }
    }
}
