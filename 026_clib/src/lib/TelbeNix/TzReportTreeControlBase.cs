/*
 * A user control that fills its whole area with one TzReportTreeBase, re-raises some of that
 * tree's events as its own events and passes many tree properties straight through. The
 * constructor creates and docks the tree, subscribes its handlers, sets the default report group
 * and then gives the tree an image list of embedded icons. Most handlers are virtual, so derived
 * controls can change how a tree event is handled before it reaches outside subscribers. All state
 * lives in the wrapped tree, and no property here keeps its own copy.
 */
namespace ZenveRa;

using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;

public class TzReportTreeControlBase : UserControl
{
    protected TzReportTreeBase tree;

    /// <summary>
    /// ImageIndexFolder and ImageIndexFolderGroup have no initializer, so both are 0. The other
    /// three indices match the positions at which the constructor adds the Report, ReportFrames and
    /// ReportFilter icons.
    /// </summary>
    public readonly int ImageIndexFolder;
    public readonly int ImageIndexFolderGroup;
    public readonly int ImageIndexReport = 2;
    public readonly int ImageIndexReportFrames = 3;
    public readonly int ImageIndexReportFilter = 4;

    public TzReportTreeControlBase()
    {
        this.tree = new TzReportTreeBase();
        this.tree.Dock = DockStyle.Fill;
        this.Controls.Add(this.tree);

        this.tree.NodeFromOtherTreeDropped += new NodeFromOtherTreeDroppedEventHandler(this.tree_NodeFromOtherTreeDropped);
        this.tree.BeforeSelect += new TreeViewCancelEventHandler(this.OnTreeBeforeSelect);
        this.tree.AfterSelect += new TreeViewEventHandler(this.OnAfterSelect);
        this.tree.AfterCheck += new TreeViewEventHandler(this.tree_AfterCheck);
        this.tree.AfterLabelEdit += new NodeLabelEditEventHandler(this.OnAfterLabelEdit);
        this.tree.MouseDoubleClick += new MouseEventHandler(this.OnMouseDoubleClick);
        this.tree.MouseDown += new MouseEventHandler(this.OnMouseDown);
        this.tree.DeletePressed += new NodeFromOtherTreeDroppedEventHandler(this.tree_DeletePressed);

        #region Default-Werte

        // This goes through the ReportGroup property, which writes to tree.reportGroup, so it has
        // to run after the tree is created above.
        this.ReportGroup = TzReportGroup.Group_2046;

        #endregion Default-Werte

        ImageList imageList = TelbeNix.ImageListExtentions.Create();
        imageList.ImageSize = new System.Drawing.Size(16, 16);
        // Image indices follow the order of the Add calls. The first two entries load the same
        // ReportGroup icon, and positions 2 to 4 must stay in line with the ImageIndex fields.
        imageList.Images.Add(System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("TelbeNix.Resources.Icons.ReportGroup.ico")));
        imageList.Images.Add(System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("TelbeNix.Resources.Icons.ReportGroup.ico")));
        imageList.Images.Add(System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("TelbeNix.Resources.Icons.Report.ico")));
        imageList.Images.Add(System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("TelbeNix.Resources.Icons.ReportFrames.ico")));
        imageList.Images.Add(System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("TelbeNix.Resources.Icons.ReportFilter.ico")));
        this.tree.ImageList = imageList;
    }

    /// <summary>
    /// This handler is empty here and exists so derived controls can react to mouse presses on the
    /// inner tree.
    /// </summary>
    protected virtual void OnMouseDown(object sender, MouseEventArgs e)
    {
    }

    protected virtual void OnMouseDoubleClick(object sender, MouseEventArgs e)
    {
        // Passes the tree's event arguments to UserControl.OnMouseDoubleClick, so subscribers to
        // this control's own MouseDoubleClick event hear double clicks made on the tree.
        this.OnMouseDoubleClick(e); // weitergeben
    }

    protected virtual void OnTreeBeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
    }

    /// <summary>
    /// Passes the original sender through, so handlers receive the inner tree, not this control.
    /// </summary>
    protected virtual void OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
        if (this.AfterLabelEdit != null)
        {
            this.AfterLabelEdit(sender, e);
        }
    }

    private void tree_AfterCheck(object sender, TreeViewEventArgs e)
    {
        if (this.AfterCheck != null)
        {
            this.AfterCheck(sender, e);
        }
    }

    protected virtual void OnAfterSelect(object sender, TreeViewEventArgs e)
    {
        if (this.AfterSelect != null)
        {
            this.AfterSelect(sender, e);
        }
    }

    private void tree_NodeFromOtherTreeDropped(TreeNode node)
    {
        if (this.NodeFromOtherTreeDropped != null)
        {
            this.NodeFromOtherTreeDropped(node);
        }
    }

    private void tree_DeletePressed(TreeNode node)
    {
        // Unlike the other forwarders, this one wraps the bare node in TreeViewEventArgs and
        // raises the event with this control as the sender.
        TreeViewEventArgs e = new TreeViewEventArgs(node);
        if (this.DeletePressed != null)
            this.DeletePressed(this, e);
    }

    public event System.Windows.Forms.TreeViewEventHandler AfterSelect;
    public event System.Windows.Forms.TreeViewEventHandler AfterCheck;
    public event System.Windows.Forms.TreeViewEventHandler DeletePressed;
    public event NodeLabelEditEventHandler AfterLabelEdit;
    public event NodeFromOtherTreeDroppedEventHandler NodeFromOtherTreeDropped;

    public bool FlagNotReDragDrop
    {
        get { return this.tree.FlagNotReDragDrop; }
        set { this.tree.FlagNotReDragDrop = value; }
    }

    /// <summary>
    /// Pair each call with EndUpdate, which tells the tree to draw again.
    /// </summary>
    public void BeginUpdate()
    {
        this.tree.BeginUpdate();
    }

    public void EndUpdate()
    {
        this.tree.EndUpdate();
    }

    protected void DeleteNode(TreeNode node, bool toRemove)
    {
        this.tree.DeleteNode(node, toRemove);
    }

    #region Folding inhib

    public bool ShowPlusMinus
    {
        get { return this.tree.ShowPlusMinus; }
        set { this.tree.ShowPlusMinus = value; }
    }

    #endregion Folding inhib

    #region Scrollbars

    public bool Scrollable
    {
        get { return this.tree.Scrollable; }
        set { this.tree.Scrollable = value; }
    }

    #endregion Scrollbars

    #region Selection

    public bool HideSelection
    {
        get { return this.tree.HideSelection; }
        set { this.tree.HideSelection = value; }
    }

    #endregion Selection

    public TzReportGroup ReportGroup
    {
        get { return this.tree.reportGroup; }
        set { this.tree.reportGroup = value; }
    }

    /// <summary>
    /// This is a read-only view of the tree's own locker, so this control holds no separate copy.
    /// </summary>
    private TzEventLocker lockSelect
    {
        get { return this.tree.lockSelect; }
    }

    public TzTreeConfigManager ConfigManager
    {
        get { return this.tree.ConfigManager; }
        set { this.tree.ConfigManager = value; }
    }

    public ImageList ImageList
    {
        get { return this.tree.ImageList; }
    }

    /// <summary>
    /// The tree's live collection, so nodes added or removed here change the displayed tree
    /// directly.
    /// </summary>
    public TreeNodeCollection Nodes
    {
        get { return this.tree.Nodes; }
    }

    public bool AfterCreateNewFolder
    {
        get { return this.tree.afterCreateNewFolder; }
        set { this.tree.afterCreateNewFolder = value; }
    }

    public bool CheckBoxes
    {
        get { return this.tree.CheckBoxes; }
        set { this.tree.CheckBoxes = value; }
    }

    public bool LabelEdit
    {
        get { return this.tree.LabelEdit; }
        set { this.tree.LabelEdit = value; }
    }

    /// <summary>
    /// In WinForms, assigning a different node raises the tree's BeforeSelect and AfterSelect.
    /// Through the constructor's subscriptions, this reaches OnTreeBeforeSelect and then the
    /// AfterSelect event.
    /// </summary>
    public TreeNode SelectedNode
    {
        get { return this.tree.SelectedNode; }
        set { this.tree.SelectedNode = value; }
    }
}
