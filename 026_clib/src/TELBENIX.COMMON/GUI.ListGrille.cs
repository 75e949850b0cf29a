/*
 * Defines event data for a drop onto a tree node, carrying an id, the target node and two position
 * flags.
 */
using System;
using System.Windows.Forms;
using IxtaVik;

namespace ZenveRa
{
 public class DropWithCtrlEventArgs : EventArgs
 {
  public bool handled;
  public TreeNode nodeAt;
  public bool at;
  public bool after;
  /// <summary>
  /// The only constructor overwrites this, so the Empty default never survives construction.
  /// </summary>
  public Guid id = Guid.Empty;
  public DropWithCtrlEventArgs(Guid id,TreeNode nodeAt,bool at,bool after)
  {
   this.id = id;
   this.nodeAt = nodeAt;
   this.at = at;
   this.after = after;
  }
 }
}
