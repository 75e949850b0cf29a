/*
 * A user control that fills its whole area with one TzReportTreeBase and exposes that tree's
 * settings through properties that forward to it and hold no state of their own. Its selection,
 * check, label-edit, drop and delete-key events are re-raised as this control's events. The
 * constructor builds the inner tree and hooks its events before anything else uses it. The mouse
 * and before-select hooks are empty virtual methods for subclasses to override.
 */
using System.Windows.Forms;
using System.Management;
using System.EnterpriseServices;
using System.Runtime.Serialization.Formatters;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.UI;
using IxtaVik;

namespace ZenveRa
{
  public class TzReportTree : System.Windows.Forms.UserControl
  {

    public static bool toSaveConfigBeforeGetList = true;

    /// <summary>
    /// Created once in the constructor, and every property dereferences it, so it must stay
    /// non-null for the life of the control.
    /// </summary>
    protected TzReportTreeBase tree;
    public event NodeFromOtherTreeDroppedEventHandler NodeFromOtherTreeDropped;
    public event TreeViewEventHandler AfterSelect;
    public event TreeViewEventHandler AfterCheck;
    public event TreeViewEventHandler DeletePressed;
    public event NodeLabelEditEventHandler AfterLabelEdit;

    public bool FlagNotReDragDrop
    {
      get
      {
        return tree.FlagNotReDragDrop;
      }
      set
      {
        tree.FlagNotReDragDrop = value;
      }
    }

    public bool ShowPlusMinus //скрыть +-
    {
      get
      {
        return tree.ShowPlusMinus;
      }
      set
      {
        tree.ShowPlusMinus = value;
      }
    }

    public bool Scrollable
    {
      get
      {
        return tree.Scrollable;
      }
      set
      {
        tree.Scrollable = value;
      }
    }
    public bool HideSelection
    {
      get
      {
        return tree.HideSelection;
      }
      set
      {
        tree.HideSelection = value;
      }
    }

    public TzReportGroup ReportGroup
    {
      get
      {
        return tree.reportGroup;
      }
      set
      {
        tree.reportGroup = value;
      }
    }
    private TzEventLocker lockSelect
    {
      get
      {
        return tree.lockSelect;
      }
    }

    public TzTreeConfigManager ConfigManager
    {
      set
      {
        tree.ConfigManager = value;
      }
      get
      {
        return tree.ConfigManager;
      }
    }
    public ImageList ImageList
    {
      set
      {
        tree.ImageList = value;
      }
      get
      {
        return tree.ImageList;
      }
    }
    public TreeNodeCollection Nodes { get { return tree.Nodes; } }
    public bool AfterCreateNewFolder
    {
      get
      {
        return tree.afterCreateNewFolder;
      }
      set
      {
        tree.afterCreateNewFolder = value;
      }
    }
    public bool CheckBoxes
    {
      get
      {
        return tree.CheckBoxes;
      }
      set
      {
        tree.CheckBoxes = value;
      }
    }

    public bool LabelEdit
    {
      get
      {
        return tree.LabelEdit;
      }
      set
      {
        tree.LabelEdit = value;
      }
    }
    public TreeNode SelectedNode
    {
      get
      {
        return tree.SelectedNode;
      }
      set
      {
        tree.SelectedNode = value;
      }
    }
    /// <summary>
    /// The inner tree must exist before the handlers are attached. ReportGroup is set last because
    /// its setter writes straight into tree.reportGroup.
    /// </summary>
    public TzReportTree()
    {
      tree = new TzReportTreeBase();
      tree.Dock = DockStyle.Fill;
      Controls.Add(tree);

      tree.NodeFromOtherTreeDropped += new NodeFromOtherTreeDroppedEventHandler(tree_NodeFromOtherTreeDropped);
      tree.BeforeSelect += new TreeViewCancelEventHandler(OnTreeBeforeSelect);
      tree.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
      tree.AfterCheck += new TreeViewEventHandler(tree_AfterCheck);
      tree.AfterLabelEdit += new NodeLabelEditEventHandler(OnAfterLabelEdit);
      tree.MouseDoubleClick += new MouseEventHandler(OnMouseDoubleClick);
      tree.MouseDown += new MouseEventHandler(OnMouseDown);
      // The inner tree signals the delete key through the single-node drop delegate type, so
      // tree_DeletePressed has to adapt it to a TreeViewEventArgs.
      tree.DeletePressed += new NodeFromOtherTreeDroppedEventHandler(tree_DeletePressed);
      ReportGroup = TzReportGroup.ALL;
    }

    protected virtual void OnMouseDown(object sender, MouseEventArgs e)
    { }
    protected virtual void OnMouseDoubleClick(object sender, MouseEventArgs e)
    { }

    protected virtual void OnTreeBeforeSelect(object sender, TreeViewCancelEventArgs e)
    { }

    protected virtual void OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      // The sender passed on is the inner tree, not this wrapper. With no subscribers the event is
      // dropped.
      if (AfterLabelEdit != null) AfterLabelEdit(sender, e);
    }

    void tree_AfterCheck(object sender, TreeViewEventArgs e)
    {
      if (AfterCheck != null) AfterCheck(sender, e);
    }

    /// <summary>
    /// Subclasses can override this; an override that does not call the base method keeps
    /// AfterSelect from reaching outside subscribers.
    /// </summary>
    protected virtual void OnAfterSelect(object sender, TreeViewEventArgs e)
    {
      if (AfterSelect != null) AfterSelect(sender, e);
    }



    void tree_NodeFromOtherTreeDropped(TreeNode node)
    {
      if (NodeFromOtherTreeDropped != null)
        NodeFromOtherTreeDropped(node);
    }

    void tree_DeletePressed(TreeNode node)
    {
      // Wrapping the node lets subscribers reuse a TreeViewEventHandler. Unlike the other
      // forwarded events, the sender here is this control rather than the inner tree.
      TreeViewEventArgs e = new TreeViewEventArgs(node);
      if (DeletePressed != null)
        DeletePressed(this, e);
    }
    /// <summary>
    /// Calls should be paired with EndUpdate so the inner tree resumes redrawing after a batch of
    /// node changes.
    /// </summary>
    public void BeginUpdate()
    {
      tree.BeginUpdate();
    }
    public void EndUpdate()
    {
      tree.EndUpdate();
    }

    /// <summary>
    /// Only subclasses can delete nodes. The toRemove flag is passed through unchanged, and how it
    /// is interpreted is left to the inner tree.
    /// </summary>
    protected void DeleteNode(TreeNode node, bool toRemove)
    {
      tree.DeleteNode(node, toRemove);
    }
  }
}
