/*
 * Gives a TreeViewPanel design-time support: a cached action list, automatic resize handles, and a
 * hit test that lets the panel decide which mouse points it handles itself in the designer.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace TelbeNix
{
  public class TreeViewPanelDesigner : ControlDesigner
  {
    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // Built on first access and cached, so every later call returns the same collection.
        if (this._actionLists == null)
        {
          this._actionLists = new DesignerActionListCollection();

          this._actionLists.Add(new TreeViewActionList(this));
        }

        return this._actionLists;
      }
    }

    private DesignerActionListCollection _actionLists;

    private TreeViewPanel control;

    public TreeViewPanelDesigner()
      : base()
    {
      this.AutoResizeHandles = true;
    }

    public override void Initialize(IComponent component)
    {
      base.Initialize(component);

      // The cast yields null when the component is not a TreeViewPanel, and GetHitTest then always
      // returns false.
      this.control = this.Control as TreeViewPanel;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.control != null))
      {
        this.control = null;
      }

      base.Dispose(disposing);
    }

    protected override bool GetHitTest(Point point)
    {
      // The designer passes screen coordinates; they are converted to client coordinates before
      // the panel checks them.
      point = this.Control.PointToClient(point);

      if (this.control != null && this.control.GetHitTest(point))
      {
        return true;
      }
      return false;
    }
  }
}
