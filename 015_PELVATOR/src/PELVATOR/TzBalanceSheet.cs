/*
 * Displays a chart of accounts as an expandable tree inside a grid, with one tab per account area
 * and a configurable set of amount columns of type balance, budget or formula. GetData rebuilds
 * the tabs when asked to, then GetBalanceSheet queries the server and FillGrid rebuilds the
 * columns and rows. FillGrid links each TzTreeNodeInfo to its grid row in ht_nodeRow, and AddNode,
 * ExpandRow, ExpandMode and treeNodeControl_MouseDown use that map to insert and remove child rows
 * without a reload. Adding, editing, removing, reordering or copying columns sends a command and
 * then reloads through GetData(false). Node expand and collapse clicks are recorded in
 * dt_COATreeView and sent by StateProcessing at the start of the next load. StateProcessing
 * creates that table, so a load has to run before any node is clicked.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;

namespace PelvaTor
{
    #region TzBalanceSheet

    /// <summary>
    /// InitControl and DoneControl pass this control to TzConfigManager LoadItem and SaveItem. The
    /// two properties marked TzConfigItem below keep their values in the check state of the filter
    /// menu items.
    /// </summary>
    [TzCustomConfigClass()]
    public class TzBalanceSheet : UserControl
    {
        #region Nested types

        /// <summary>
        /// Holds the metadata of one amount column and is stored in that column's Tag. Only columns
        /// built from the schema have it; the fixed code and name columns keep a null Tag.
        /// columnOrder is the 1-based position among the amount columns, and formulas refer to
        /// other columns by that number in the form "[n]".
        /// </summary>
        private class TzFormulaInfo
        {
            #region Public methods

            public TzFormulaInfo(int columnID, TzAmountReportColumnType columnType, string value, int columnOrder)
            {
                this.columnID = columnID;
                this.columnOrder = columnOrder;
                this.columnType = columnType;
                this.value = value;
            }

            #endregion

            #region Public override methods

            public override string ToString()
            {
                // Gives text such as "12 Difference" from the ID and the type; the order and the
                // formula text are left out.
                return columnID + " " + columnType;
            }

            #endregion

            #region Public fields

            /// <summary>
            /// The defaults apply only until the constructor overwrites all four fields. value
            /// holds the column's formula text, trimmed, from the schema's "value" field.
            /// </summary>
            public int columnID = -1;
            public int columnOrder = -1;
            public TzAmountReportColumnType columnType = TzAmountReportColumnType.Difference;
            public string value = "";

            #endregion

        }

        /// <summary>
        /// Records one typed character and the moment it was typed. ProcessDialogChar keeps these
        /// in listCharTimes to build a type-ahead search string from recent keystrokes.
        /// </summary>
        public struct Chartime
        {
            public DateTime dt;
            public char ch;
        }

        #endregion

        #region Private fields

        private ToolTip tooltip;
        private TzCOATree coaTree;
        /// <summary>
        /// coaID and coaViewID are read again from FormCOAElement.COASettings on each
        /// GetBalanceSheet. coaViewID is also written into every recorded node state row and into
        /// the save query.
        /// </summary>
        private int coaID = -1;
        private int coaViewID = -1;
        /// <summary>
        /// Holds the ID of the account area on the selected tab, or -1 when no tab is selected.
        /// </summary>
        private int accAreaID = -1;
        /// <summary>
        /// Is true only while Ctrl+Enter in the search box runs the Find click, so that a
        /// successful search also opens the account statement.
        /// </summary>
        private bool isSpecSearch = false;
        /// <summary>
        /// Is set by ExpandMode and cleared when a node is clicked. Search expands every group
        /// first whenever this is false.
        /// </summary>
        private bool isExpandMode = false;
        private TzToolStrip toolbar;
        private TzToolStripButton btn_Search;
        private TzToolStripButton btn_Refresh;
        private TzGrid Grid;
        private ImageList m_ImageList;
        private TzGridTreeViewControl treeNodeControl;
        /// <summary>
        /// Maps every node to its grid row, including rows that are not in the grid at the moment
        /// because a parent is collapsed or a filter hides them. AddNode looks rows up here to
        /// insert them later.
        /// </summary>
        private System.Collections.Generic.Dictionary<TzTreeNodeInfo, TzRow> ht_nodeRow = new System.Collections.Generic.Dictionary<TzTreeNodeInfo, TzRow>();
        /// <summary>
        /// Holds copies of the AllBudgets and AllFiscalYears tables from the last load; the column
        /// editor dialog receives a further copy.
        /// </summary>
        private System.Data.DataSet ds_columnsSource;
        private TzContextMenuStrip contextMenu = new TzContextMenuStrip();
        private ToolStripMenuItem tl_Element;
        private ToolStripSeparator ts_Element;
        private TzMenuItem mi_AccStatement;
        private TzMenuItem mi_ExportExcel;
        private TzMenuItem mi_InactivAccounts;
        private TzMenuItem mi_ZeroBalanceAccounts;
        private TzMenuItem mi_Columns_Remove;
        private TzMenuItem mi_Columns_Edit;
        private TzMenuItem mi_Columns_Add;
        private TzMenuItem mi_Columns_Add_Balance;
        private TzMenuItem mi_Columns_Add_Budget;
        private TzMenuItem mi_Columns_Add_Formula;
        private TzMenuItem mi_Columns_CopyFrom;
        /// <summary>
        /// Holds the column under the mouse at the last right-click in the column area. Only
        /// Grid_MouseDown sets it, and the Edit and Remove column handlers act on it.
        /// </summary>
        private TzColumn column_CurrentContextMenu;
        private Panel searchPanel;
        private TzButton btn_Find;
        private TextBox tb_SearchItem;
        private TzLabel lbl_Input;
        private TzFormCOAElement coaForm;
        /// <summary>
        /// Holds rows already reached by a focused search, keyed by row ID, so that pressing Find
        /// again moves on to the next match. It is cleared when the search text changes, on reload,
        /// and when the search wraps around.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, TzRow> searchList = new System.Collections.Generic.Dictionary<int, TzRow>();
        /// <summary>
        /// Is locked while btn_Search_Click runs, so that SearchMode does not write back the
        /// Checked state the button has just toggled itself.
        /// </summary>
        private TzEventLocker searchLocker = new TzEventLocker(true, null);
        private string searchText = string.Empty;
        /// <summary>
        /// For each mirror row, maps the row's ID to the ID of the account row it mirrors. FillGrid
        /// first stores the config ID here and then converts it to a row ID once all rows are read.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, int> dictMirrors = new System.Collections.Generic.Dictionary<int, int>();
        private TzTabControl tabControl;
        private TzClient manager;
        /// <summary>
        /// These fixed columns carry no TzFormulaInfo, so column edit, removal and reorder handling
        /// all skip them.
        /// </summary>
        private System.Collections.Generic.List<string> list_columnsUnRemovable = new System.Collections.Generic.List<string>(new string[] { "code", "name" });
        /// <summary>
        /// Collects pending node states (view, tree view item, expanded flag) recorded by
        /// treeNodeControl_MouseDown. StateProcessing sends them and then replaces the table with a
        /// fresh empty one.
        /// </summary>
        private DataTable dt_COATreeView;
        private TableLayoutPanel tableLayoutPanel;
        private TzButton btn_Cancel;
        private TzGridNumberEdit numberEdit = new TzGridNumberEdit();
        /// <summary>
        /// Is locked while GetData rebuilds the tab pages, so that tabControl_SelectedIndexChanged
        /// does not start a reload in the middle of the rebuild.
        /// </summary>
        private TzEventLocker m_LockPage = new TzEventLocker(true, null);

        /// <summary>
        /// Holds the characters typed within the last second that feed the type-ahead search.
        /// </summary>
        private System.Collections.Generic.List<Chartime> listCharTimes = new System.Collections.Generic.List<Chartime>();

        /// <summary>
        /// Lists the names of the schema amount columns in schema order. FillGrid fills the cells
        /// from it, and IsZeroAmount tests only these columns.
        /// </summary>
        private System.Collections.Generic.List<string> list_namesNewColumn = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Maps a tree view item ID to its row in dt_COATreeView, so that toggling the same node
        /// several times updates one row instead of adding another.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, DataRow> hashItemStates = new System.Collections.Generic.Dictionary<int, DataRow>();
        /// <summary>
        /// Becomes true after the first FillGrid. From then on GetBalanceSheet saves the grid
        /// layout under the old grid name before it renames the grid.
        /// </summary>
        private bool _isGridLoaded = false;

        /// <summary>
        /// Is true when every row of the last load has a balance of 0. In that case the
        /// zero-balance filter is bypassed, so the tree is shown in full rather than as an empty
        /// grid.
        /// </summary>
        private bool isAllAccountsZero = false;

        #endregion

        #region Public fields

        public TzToolStrip ToolBar
        {
            get { return toolbar; }
        }

        public TzCOATree CoaTree
        {
            get { return coaTree; }
        }

        public TzFormCOAElement CoaForm
        {
            get { return coaForm; }
        }

        /// <summary>
        /// Setting this only changes the menu check mark. The rows are filtered again only when the
        /// menu item's click handler reloads the data.
        /// </summary>
        [TzConfigItem()]
        public bool ShowInactivAccounts
        {
            get { return mi_InactivAccounts.Checked; }
            set { mi_InactivAccounts.Checked = value; }
        }

        [TzConfigItem()]
        public bool ShowZeroBalanceAccounts
        {
            get { return mi_ZeroBalanceAccounts.Checked; }
            set { mi_ZeroBalanceAccounts.Checked = value; }
        }
        #endregion

        #region Public Constructors

        public TzBalanceSheet()
        {
            InitControl();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the grid, the icon list, the context menu and the toolbar, then runs the designer
        /// layout, then loads the saved configuration and subscribes to processed queries. The grid
        /// is added before the top-docked tab control and search panel, so it is docked last and
        /// fills the space they leave. LoadItem(this) has to come after the menu items exist,
        /// because the configuration properties read and write their check state.
        /// </summary>
        private void InitControl()
        {
            this.coaTree = new TzCOATree();
            this.coaTree.TabIndex = 0;
            this.coaTree.Dock = DockStyle.Fill;

            this.Grid = new TzGrid();
            this.Grid.Name = "grid_gl_balanceSheet";
            this.Grid.AllowFiltering = false;
            this.Grid.AllowDelete = false;
            this.Grid.CanAddNewRow = false;
            this.Grid.CanSearch = false;
            this.Grid.Location = new Point(0, 0);
            this.Grid.Size = this.Size;
            this.Grid.Dock = DockStyle.Fill;
            this.numberEdit.InputType = TzInputType.Double;
            this.numberEdit.TextAlign = HorizontalAlignment.Right;
            // Double click, and Enter through Grid_KeyDown, both end in ShowStatements.
            // ColumnChanged drives the renumbering of columns after a drag.
            this.Grid.MouseDoubleClick += new MouseEventHandler(Grid_MouseDoubleClick);
            this.Grid.MouseDown += new MouseEventHandler(Grid_MouseDown);
            this.Grid.KeyDown += new KeyEventHandler(Grid_KeyDown);
            this.Grid.ColumnChanged += new ColumnChangedEventHandler(Grid_ColumnChanged);

            // The order of the images added here fixes the indices 0 to 6 that GetImageByCOAType
            // returns for each item type.
            this.m_ImageList = ImageListExtentions.Create();
            this.m_ImageList.ImageSize = new Size(16, 16);
            this.m_ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccount.ico")));
            this.m_ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccountCopy.ico")));
            this.m_ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccountGroupClosed.ico")));
            this.m_ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAComment.ico")));
            this.m_ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COACounter.ico")));
            this.m_ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAMirrorAccountMinus.ico")));
            this.m_ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAResult.ico")));

            // The element item and the separator always stay at the top of the menu.
            // Grid_MouseDown shows them only when a row is selected.
            this.tl_Element = new ToolStripMenuItem();
            this.tl_Element.Click += new EventHandler(tl_Element_Click);
            this.tl_Element.Visible = false;
            this.ts_Element = new ToolStripSeparator();
            this.ts_Element.Visible = false;

            this.contextMenu.Items.Add(this.tl_Element);
            this.contextMenu.Items.Add(this.ts_Element);

            // The statement item stays in the menu permanently; Grid_MouseDown only switches its
            // visibility.
            this.mi_AccStatement = new TzMenuItem("Acc. Statement", new EventHandler(mi_AccStatement_Click));
            this.mi_AccStatement.Visible = false;
            this.mi_AccStatement.TextID = 36205;
            this.contextMenu.Items.Add(this.mi_AccStatement);

            // These two filter items and the Excel item are not added to the menu here.
            // Grid_MouseDown attaches them on each right-click.
            this.mi_InactivAccounts = new TzMenuItem("Show Inactiv Accounts", new EventHandler(this.cmTree_InactivAccounts));
            this.mi_InactivAccounts.TextID = 23014;
            this.mi_InactivAccounts.CheckOnClick = true;
            this.mi_InactivAccounts.Checked = false;
            this.mi_ZeroBalanceAccounts = new TzMenuItem("Show Zero Balance Groups and Accounts", new EventHandler(this.cmTree_ZeroBalanceAccounts));
            this.mi_ZeroBalanceAccounts.TextID = 23015;
            this.mi_ZeroBalanceAccounts.CheckOnClick = true;
            this.mi_ZeroBalanceAccounts.Checked = false;

            this.mi_ExportExcel = new TzMenuItem("Export to Excel", new EventHandler(this.itemExportExcel_OnItemClick));
            this.mi_ExportExcel.TextID = 36208;

            this.mi_ExportExcel.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("PelvaTor.Resources.Icons.Xls.ico"));

            this.mi_Columns_Add_Balance = new TzMenuItem("Balance", new EventHandler(this.mi_AddColumn_Click));
            this.mi_Columns_Add_Balance.TextID = 24250;
            this.mi_Columns_Add_Budget = new TzMenuItem("Budget", new EventHandler(this.mi_AddColumn_Click));
            this.mi_Columns_Add_Budget.TextID = 24251;
            this.mi_Columns_Add_Formula = new TzMenuItem("Formula", new EventHandler(this.mi_AddColumn_Click));
            this.mi_Columns_Add_Formula.TextID = 24252;
            // This item has no handler of its own. Its three sub-items share mi_AddColumn_Click,
            // which tells them apart by sender.
            this.mi_Columns_Add = new TzMenuItem("Add column");
            this.mi_Columns_Add.TextID = 24253;
            this.mi_Columns_Add.DropDownItems.AddRange(new ToolStripItem[] {
                this.mi_Columns_Add_Balance,
                this.mi_Columns_Add_Budget,
                this.mi_Columns_Add_Formula
            });

            this.contextMenu.Items.Add(this.mi_Columns_Add);

            this.mi_Columns_Edit = new TzMenuItem("Edit column", new EventHandler(this.mi_EditColumn_Click));
            this.mi_Columns_Edit.TextID = 24254;

            this.contextMenu.Items.Add(this.mi_Columns_Edit);

            this.mi_Columns_Remove = new TzMenuItem("Remove column", new EventHandler(this.mi_RemoveColumn_Click));
            this.mi_Columns_Remove.TextID = 24255;

            this.contextMenu.Items.Add(this.mi_Columns_Remove);

            // Its drop-down is refilled with one item per report on each GetBalanceSheet.
            this.mi_Columns_CopyFrom = new TzMenuItem("Copy from");
            this.mi_Columns_CopyFrom.TextID = 24256;

            this.contextMenu.Items.Add(this.mi_Columns_CopyFrom);

            // ToolBar
            // ========
            this.tooltip = new ToolTip();
            this.toolbar = new TzToolStrip("Balance Sheet");
            this.toolbar.Name = "ToolBarBalanceSheet";
            this.btn_Search = new TzToolStripButton("Search");
            this.btn_Search.CheckOnClick = true;
            this.btn_Search.CheckState = CheckState.Unchecked;
            this.btn_Search.Click += new EventHandler(btn_Search_Click);
            this.btn_Search.TextID = 21005;
            this.btn_Refresh = new TzToolStripButton("Refresh");
            this.btn_Refresh.TextID = 36207;
            this.btn_Refresh.Click += new EventHandler(btn_Refresh_Click);

            this.toolbar.Items.Add(this.btn_Search);
            this.toolbar.Items.Add("-");
            this.toolbar.Items.Add(this.btn_Refresh);
            // -----

            this.coaForm = this.coaTree.FormCOAElement;
            this.coaForm.FormClosed += new FormClosedEventHandler(FormCOAElement_FormClosed);

            this.Controls.Add(this.Grid);
            this.InitializeComponent();

            this.lbl_Input.TextID = 12107;
            this.btn_Find.TextID = 12108;
            this.btn_Cancel.TextID = 520001;
            TzConfigManager.Instance.LoadItem(this);
            this.manager = TzClient.Manager;
            // Manager_QueryProcessed reloads the grid after a tree view update succeeds.
            // DoneControl removes this subscription again.
            this.manager.QueryProcessed += new QueryEventHandler(Manager_QueryProcessed);
        }

        /// <summary>
        /// Undoes InitControl when Dispose runs with disposing true. It saves the configuration of
        /// the control and of the grid, detaches handlers and disposes the child controls.
        /// </summary>
        private void DoneControl()
        {
            this.manager.QueryProcessed -= new QueryEventHandler(Manager_QueryProcessed);
            TzConfigManager.Instance.SaveItem(this);
            if (this.coaTree != null)
            {
                this.coaForm.FormClosed -= new FormClosedEventHandler(FormCOAElement_FormClosed);
                this.coaForm = null;
                this.coaTree.COASelected = null;
                this.coaTree.Dispose();
                this.coaTree = null;
            }

            if (this.Grid != null)
            {
                TzConfigManager.Instance.SaveItem(this.Grid);
                this.Controls.Remove(this.Grid);
                this.Grid.Dispose();
                this.Grid = null;
            }

            if (this.toolbar != null)
            {
                this.toolbar.Dispose();
                this.toolbar = null;
            }

            if (this.btn_Search != null)
            {
                this.btn_Search.Dispose();
                this.btn_Search = null;
            }

            if (this.btn_Refresh != null)
            {
                this.btn_Refresh.Dispose();
                this.btn_Refresh = null;
            }

            this.DoneTreeNode();
        }

        /// <summary>
        /// Detaches and disposes the current tree edit control. FillGrid calls this before it
        /// creates a new control for each load.
        /// </summary>
        private void DoneTreeNode()
        {
            if (this.treeNodeControl != null)
            {
                this.treeNodeControl.MouseDown -= new MouseEventHandler(treeNodeControl_MouseDown);
                this.treeNodeControl.KeyDown -= new KeyEventHandler(Grid_KeyDown);
                this.treeNodeControl.Dispose();
                this.treeNodeControl = null;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The search panel starts hidden and the Find button disabled. tb_SearchItem_TextChanged
        /// enables Find once non-blank text is typed.
        /// </summary>
        private void InitializeComponent()
        {
            this.searchPanel = new Panel();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.btn_Cancel = new TzButton();
            this.lbl_Input = new TzLabel();
            this.btn_Find = new TzButton();
            this.tb_SearchItem = new TextBox();

            this.tabControl = new TzTabControl();


            this.searchPanel.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // searchPanel
            // 
            this.searchPanel.BorderStyle = BorderStyle.Fixed3D;
            this.searchPanel.Controls.Add(this.tableLayoutPanel);
            this.searchPanel.Dock = DockStyle.Top;
            this.searchPanel.Location = new Point(0, 0);
            this.searchPanel.Margin = new Padding(0);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Padding = new Padding(0, 4, 0, 2);
            this.searchPanel.Size = new Size(800, 31);
            this.searchPanel.TabIndex = 1;
            this.searchPanel.Visible = false;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 5;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 400F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel.Controls.Add(this.btn_Cancel, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.lbl_Input, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.btn_Find, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.tb_SearchItem, 1, 0);
            this.tableLayoutPanel.Location = new Point(3, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new Padding(0, 2, 0, 0);
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new Size(790, 24);
            this.tableLayoutPanel.TabIndex = 3;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = SystemColors.Control;
            this.btn_Cancel.Dock = DockStyle.Fill;
            this.btn_Cancel.Location = new Point(692, 2);
            this.btn_Cancel.Margin = new Padding(0);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(92, 22);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new EventHandler(btn_Cancel_Click);
            // 
            // lbl_Input
            // 
            this.lbl_Input.AutoEllipsis = true;
            this.lbl_Input.AutoSize = true;
            this.lbl_Input.Dock = DockStyle.Fill;
            this.lbl_Input.Location = new Point(0, 2);
            this.lbl_Input.Margin = new Padding(0);
            this.lbl_Input.Name = "lbl_Input";
            this.lbl_Input.Size = new Size(200, 22);
            this.lbl_Input.TabIndex = 0;
            this.lbl_Input.Text = "Enter code or name";
            this.lbl_Input.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_Input.TextID = 0;
            this.lbl_Input.TooltipText = "";
            // 
            // btn_Find
            // 
            this.btn_Find.BackColor = SystemColors.Control;
            this.btn_Find.Dock = DockStyle.Fill;
            this.btn_Find.Enabled = false;
            this.btn_Find.Location = new Point(600, 2);
            this.btn_Find.Margin = new Padding(0);
            this.btn_Find.Name = "btn_Find";
            this.btn_Find.Size = new Size(92, 22);
            this.btn_Find.TabIndex = 2;
            this.btn_Find.Text = "Find";
            this.btn_Find.TextID = 0;
            this.btn_Find.TooltipText = "";
            this.btn_Find.UseVisualStyleBackColor = true;
            this.btn_Find.Click += new EventHandler(btn_Find_Click);
            // 
            // tb_SearchItem
            // 
            this.tb_SearchItem.Dock = DockStyle.Fill;
            this.tb_SearchItem.Location = new Point(204, 2);
            this.tb_SearchItem.Margin = new Padding(4, 0, 4, 0);
            this.tb_SearchItem.Name = "tb_SearchItem";
            this.tb_SearchItem.Size = new Size(392, 20);
            this.tb_SearchItem.TabIndex = 1;
            this.tb_SearchItem.TextChanged += new EventHandler(tb_SearchItem_TextChanged);
            this.tb_SearchItem.PreviewKeyDown += new PreviewKeyDownEventHandler(tb_SearchItem_PreviewKeyDown);

            //
            // tabControl
            //
            this.tabControl.Dock = DockStyle.Top;
            this.tabControl.ItemSize = new Size(20, 20);
            this.tabControl.Location = new Point(0, 31);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(800, 24);
            this.tabControl.TabIndex = 2;
            this.tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);

            // 
            // TzBalanceSheet
            //
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.searchPanel);

            this.Name = "TzBalanceSheet";
            this.Size = new Size(800, 800);
            this.searchPanel.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        
        #region COA account balance sheet

        /// <summary>
        /// Reads the account area row that GetData stored in the selected tab's Tag. Returns -1
        /// when no tab is selected, for example when there are no account areas.
        /// </summary>
        private int GetAccAreaFID()
        {
            if (this.tabControl.SelectedIndex == -1) return -1;
            return ((TzAccountAreaDataRow)tabControl.SelectedTab.Tag).ID;
        }
                
        /// <summary>
        /// Builds the token a formula uses to refer to a column; for example 3 gives "[3]".
        /// </summary>
        private string GetSearchString(int index)
        {
            return "[" + index.ToString() + "]";
        }

        /// <summary>
        /// Returns the position in list, not in the text, of the token that occurs earliest at or
        /// after startIndex, or -1 if none occurs. For list {2,3} and "[3]-[2]" the text positions
        /// are {4,0}, so the result is 1. The brackets keep "[1]" from matching inside "[12]".
        /// </summary>
        private int IndexOfItemInString(int startIndex, System.Collections.Generic.List<int> list, string value)
        {
            System.Collections.Generic.List<int> listIndexes = new System.Collections.Generic.List<int>();
            foreach (int item in list)
                listIndexes.Add(value.IndexOf(GetSearchString(item), startIndex));
            int resultIndex = -1;
            int minValue = -1;
            for (int i = 0; i < listIndexes.Count; i++)
            {
                int itemValue = listIndexes[i];
                if (itemValue > -1)
                {
                    if (itemValue < minValue || minValue == -1)
                    {
                        minValue = itemValue;
                        resultIndex = i;
                    }
                }
            }
            return resultIndex;
        }

        /// <summary>
        /// For each formula column, rewrites the references given in list_indexesChanged into the
        /// matching entries of list_indexesChangedTo. When removedIndex is not -1, it first warns
        /// if the formula refers to the column being removed. A No answer sets cancelledDelete and
        /// suppresses further warnings, but the loop still runs to the end. Returns rows only for
        /// formulas whose text changed, carrying the column ID, the current order and the new text.
        /// </summary>
        private System.Collections.Generic.List<TzCOAGridColumnTableDataRow> CheckFormulas(
            System.Collections.Generic.List<int> list_indexesChanged,
            System.Collections.Generic.List<int> list_indexesChangedTo, int removedIndex, ref bool cancelledDelete)
        {
            cancelledDelete = false;
            bool cancelCheckRemove = false;
            System.Collections.Generic.List<TzCOAGridColumnTableDataRow> list_changedFormulas = new System.Collections.Generic.List<TzCOAGridColumnTableDataRow>();
            for (int i = 0; i < this.Grid.Columns.Count; i++)
            {
                TzColumn col = this.Grid.Columns[i];
                if (col.Tag == null) continue;
                TzFormulaInfo formInfo = (TzFormulaInfo)col.Tag;
                if (formInfo.columnType != TzAmountReportColumnType.Difference) continue;
                String value_old = formInfo.value;
                // The warning is asked at most once; cancelCheckRemove stops it after the first
                // refusal.
                if (removedIndex != -1 && !cancelCheckRemove)
                {
                    String search = GetSearchString(removedIndex);
                    if (formInfo.value.IndexOf(search, 0) != -1)
                    {
                        if (MessageBox.Show(TzLocalization.CreateText(36211, "Removing of this column will cause incorrect formula. To continue?"),
                           TzLocalization.CreateText(520040, "Warning"),
                           MessageBoxButtons.YesNo,
                           MessageBoxIcon.Warning,
                           MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        {
                            cancelledDelete = true;
                            cancelCheckRemove = true;
                        }
                    }
                }

                String value_new = formInfo.value;
                int startIndex = 0;
                // Replaces references in a single left-to-right pass. For example, with {4,3}
                // mapped to {3,2}, "[4]-[3]" first becomes "[3]-[3]" and continues after the
                // inserted token, then becomes "[3]-[2]".
                int resultIndex = IndexOfItemInString(startIndex, list_indexesChanged, value_new);
                while (resultIndex > -1)
                {
                    String search1_code = GetSearchString(list_indexesChanged[resultIndex]);
                    String toReplace_code = GetSearchString(list_indexesChangedTo[resultIndex]);
                    int index_found = value_new.IndexOf(search1_code, startIndex);
                    value_new = value_new.Remove(index_found, search1_code.Length);
                    value_new = value_new.Insert(index_found, toReplace_code);
                    // Continuing after the inserted token keeps a new reference from being renamed
                    // again. Without this, the "[3]" just written in the example would itself turn
                    // into "[2]".
                    startIndex = index_found + toReplace_code.Length;
                    resultIndex = IndexOfItemInString(startIndex, list_indexesChanged, value_new);
                }
                // Unchanged formulas produce no row, so callers send only the columns that were
                // actually altered.
                if (value_new != value_old)
                {
                    TzCOAGridColumnTableDataRow dataRowColumn_changed = new TzCOAGridColumnTableDataRow();
                    dataRowColumn_changed.COAGridColumnID.Value = formInfo.columnID;
                    dataRowColumn_changed.ColumnOrder.Value = formInfo.columnOrder;
                    dataRowColumn_changed.KeyValue.Value = value_new;
                    list_changedFormulas.Add(dataRowColumn_changed);
                }
            }
            return list_changedFormulas;
        }

        /// <summary>
        /// Hides search panel for grid
        /// </summary>
        private void HideSearch()
        {
            // When the panel is already hidden, nothing happens, so the tree layout and the focus
            // stay as they are.
            if (!this.searchPanel.Visible) return;
            this.SearchMode(false);
        }

        private bool IsAllAccountsZero
        {
            get
            {
                return isAllAccountsZero;
            }
        }
        /// <summary>
        /// A row counts as zero when it is null, or when every amount column is DBNull or 0. For
        /// example, amounts of (DBNull, 0) count as zero, while (0, 5) does not. With no amount
        /// columns, every row counts as zero.
        /// </summary>
        private bool IsZeroAmount(DataRow dataRow)
        {
            if (dataRow == null)
            {
                return true;
            }
            foreach (string columnName in list_namesNewColumn)
            {
                if (!Convert.IsDBNull(dataRow[columnName]) && Convert.ToDecimal(dataRow[columnName]) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the grid from a server result. It remembers the selected and top rows by ID,
        /// creates the fixed code and name columns plus one column per schema row, and marks rows
        /// that are zero throughout their subtree. It then builds a node and a grid row for every
        /// data row, but adds to the grid only rows whose ancestors are expanded and that pass the
        /// filters. The data must list each parent before its children, otherwise it throws.
        /// </summary>
        private void FillGrid(DataTable dt, DataTable dt_COAGridSchema)
        {
            TzRow selectedRow = null, firstVisibleRow = null;
            int firstRowTag = -1, selectedRowTag = -1;
            // IDs are used because every row object is recreated. The top row is not remembered
            // when it is the first row of the grid.
            if (this.Grid.Rows.Count > 0)
            {
                TzRow row = this.Grid.FirstVisibleRow;
                if (row != null && row != this.Grid.Rows[0])
                {
                    firstRowTag = ((TzDataRow)row.Tag)[TzCOATreeViewFilter.ID].IntValue;
                }
                row = this.Grid.SelectedRow;
                if (row != null)
                {
                    selectedRowTag = ((TzDataRow)row.Tag)[TzCOATreeViewFilter.ID].IntValue;
                }
            }
            System.Collections.Generic.List<TzRow> rows = new System.Collections.Generic.List<TzRow>();
            System.Collections.Generic.List<int> itemsMirrorIndex = new System.Collections.Generic.List<int>();
            System.Collections.Generic.Dictionary<int, int> listAccMirrorIDs = new System.Collections.Generic.Dictionary<int, int>();
            System.Collections.Generic.Dictionary<int, TzTreeNodeInfo> ht_coaTree = new System.Collections.Generic.Dictionary<int, TzTreeNodeInfo>();
            this.ht_nodeRow.Clear();
            this.Grid.BeginUpdate();
            this.Grid.BeginRefresh();
            try
            {
                this.Grid.Rows.Clear();
                this.Grid.Columns.Clear();
                this.dictMirrors.Clear();
                // Each load gets a new tree edit control with its handlers attached. DoneTreeNode
                // disposes the previous one.
                this.DoneTreeNode();
                this.treeNodeControl = new TzGridTreeViewControl();
                this.treeNodeControl.MouseDown += new MouseEventHandler(treeNodeControl_MouseDown);
                this.treeNodeControl.KeyDown += new KeyEventHandler(Grid_KeyDown);
                // The code cell holds the TzTreeNodeInfo itself and is edited through the tree
                // control, so clicks on it reach treeNodeControl_MouseDown.
                TzColumn column = new TzColumn("code", "Code");
                column.Width = 150;
                column.CaptionID = 36201;
                column.AllowSort = false;
                column.EditControl = this.treeNodeControl;
                this.Grid.Columns.Add(column);
                column = new TzColumn("name", "Name");
                column.Width = 200;
                column.CaptionID = 36202;
                column.AllowEdit = false;
                column.AllowSort = false;
                this.Grid.Columns.Add(column);

                this.list_namesNewColumn.Clear();
                // Numbering starts at 1 in schema row order. This is the n in the "[n]" references
                // inside formulas.
                int columnOrder = 1;
                foreach (DataRow row1 in dt_COAGridSchema.Rows)
                {
                    String columnName = Convert.ToString(row1["columnName"]).Trim();
                    String columnText = Convert.ToString(row1["columnText"]).Trim();
                    int columnID = Convert.ToInt32(row1["columnID"]);
                    TzAmountReportColumnType columnType = (TzAmountReportColumnType)Convert.ToInt32(row1["columnType"]);
                    String formula = Convert.ToString(row1["value"]).Trim();
                    TzFormulaInfo formulaInfo = new TzFormulaInfo(columnID, columnType, formula, columnOrder);
                    column = new TzColumn(columnName, columnText);
                    column.Width = 100;
                    column.AllowEdit = false;
                    column.AllowSort = false;
                    column.EditControl = this.numberEdit;
                    column.TextAlign = HorizontalAlignment.Right;
                    column.Tag = formulaInfo;
                    this.Grid.Columns.Add(column);
                    this.list_namesNewColumn.Add(columnName);
                    columnOrder++;
                }

                // Only the "balance" field is tested here, not the amount columns.
                isAllAccountsZero = true;
                foreach (DataRow dataRow in dt.Rows)
                {
                    if (Convert.ToDecimal(dataRow["balance"]) != 0)
                    {
                        isAllAccountsZero = false;
                        break;
                    }
                }

                // FillDatatableIsZeroEmpty expects the rows grouped depth-first, each group
                // followed directly by its members, with 0 as the top-level group.
                int row1Index = 0;
                dt.Columns.Add("isZeroEmpty", typeof(bool));
                FillDatatableIsZeroEmpty(dt, ref row1Index, 0);
                foreach (DataRow _row in dt.Rows)
                {
                    TzDataRow tzRow = new TzDataRow(_row);
                    tzRow.Tag = _row;
                    string code = Convert.ToString(_row["code"]);
                    string name = Convert.ToString(_row["name"]);
                    TzTreeItemType level = (TzTreeItemType)tzRow[TzCOATreeViewFilter.Type].IntValue;
                    bool state = Convert.ToBoolean(_row["state"]);

                    // Rows flagged noAccBalance show blank (DBNull) amount cells instead of
                    // numbers.
                    bool isTreeNode = Convert.ToBoolean(_row["noAccBalance"]);

                    bool showIfZero = true;

                    TzRow newRow = this.Grid.NewRow();

                    // Closed or inactive items are drawn in red whether or not they are shown.
                    if (tzRow[TzCOATreeViewFrnFilter.ClosedInactive].BooleanValue)
                    {
                        newRow["code"].ForeColor = Color.Red;
                        newRow["name"].ForeColor = Color.Red;
                    }

                    TzTreeNodeInfo tni = new TzTreeNodeInfo();
                    tni.Text = code;
                    tni.Image = this.GetImageByCOAType(level);
                    tni.Expanded = state;
                    tni.ExpandedStore = state;


                    // Accounts pass both the inactive and the zero filter. Groups get a grey
                    // background and pass only the zero filter. Mirrors are recorded for target
                    // resolution. Every other type is always shown, as long as its parents are
                    // expanded.
                    switch (level)
                    {
                        case TzTreeItemType.Account:
                            // Maps an account's config ID to its row ID, so mirrors pointing at
                            // that config ID can be resolved after all rows are read.
                            listAccMirrorIDs.Add(tzRow[TzCOATreeViewFilter.Configid].IntValue, tzRow.ID);

                            showIfZero = this.ShowInactivAccounts || !tzRow[TzCOATreeViewFrnFilter.ClosedInactive].BooleanValue;
                            if (showIfZero)
                            {
                                // For example, with both menu options off and some nonzero
                                // balance, an account whose isZeroEmpty is true is hidden.
                                showIfZero = this.ShowZeroBalanceAccounts || isAllAccountsZero || !(bool)_row["isZeroEmpty"];
                            }
                            break;

                        case TzTreeItemType.TreeNode:
                            newRow.BackColor = Color.FromArgb(235, 235, 235); 
                            showIfZero = this.ShowZeroBalanceAccounts || isAllAccountsZero || !(bool)_row["isZeroEmpty"];
                            break;

                        case TzTreeItemType.Mirror:
                            itemsMirrorIndex.Add(tzRow.ID);
                            this.dictMirrors.Add(tzRow.ID, tzRow[TzCOATreeViewFilter.Configid].IntValue);
                            break;
                    }

                    int key = tzRow.ID;
                    int parentID = tzRow[TzCOATreeViewFilter.ParentID].IntValue;

                    // Registers every node by ID, so that later rows can find their parent.
                    ht_coaTree.Add(key, tni);

                    bool toRow = true;
                    // A parent must appear earlier in the data and must already have a grid row;
                    // otherwise the load fails with an exception naming the row and the parent.
                    if (parentID > 0)
                    {
                        if (!ht_coaTree.ContainsKey(parentID))
                            throw new Exception("CoaTreeView element id=" + key.ToString() + " code="
                                + code + Environment.NewLine + " contains link to parent groupID="
                                + parentID.ToString() + " which is wrong" + Environment.NewLine
                                + " (!ht_coaTree.ContainsKey(parentID))");
                        TzTreeNodeInfo parentInfo = ht_coaTree[parentID] as TzTreeNodeInfo;
                        parentInfo.Nodes.Add(tni);
                        tni.Level = parentInfo.Level + 1;
                        if (!ht_nodeRow.ContainsKey(parentInfo))
                            throw new Exception("CoaTreeView element id=" + key.ToString() + " code="
                                + code + Environment.NewLine + " contains link to parent groupID="
                                + parentID.ToString() + " which is wrong" + Environment.NewLine
                                + " (ht_coaTree.ContainsKey(parentID) && !ht_nodeRow.ContainsKey(parentInfo))");
                        // A row becomes visible only if its parent is expanded and the parent
                        // itself reached the visible list. A collapsed or filtered ancestor
                        // therefore hides the whole subtree below it.
                        toRow = parentInfo.Expanded &&
                            rows.Contains((TzRow)ht_nodeRow[parentInfo]);
                    }

                    newRow["code"].Value = tni;
                    newRow["name"].Value = name;
                    if (isTreeNode)
                    {
                        foreach (string columnName in list_namesNewColumn)
                        {
                            newRow[columnName].Value = DBNull.Value;
                        }
                    }
                    else
                    {
                        foreach (string columnName in list_namesNewColumn)
                        {
                            // A null amount on a non-group row is shown as 0.
                            newRow[columnName].Value = _row.IsNull(columnName) ? 0m : Convert.ToDecimal(_row[columnName]);
                        }
                    }

                    newRow.Tag = tzRow;
                    // The restore targets are matched only among visible rows, because a hidden
                    // row cannot be selected.
                    if (toRow && showIfZero)
                    {
                        if (key == firstRowTag)
                        {
                            firstVisibleRow = newRow;
                        }
                        if (key == selectedRowTag)
                        {
                            selectedRow = newRow;
                        }

                        rows.Add(newRow);
                    }
 
                    // Every row is registered, visible or not, so that expanding a node later can
                    // insert it.
                    ht_nodeRow.Add(tni, newRow);
                }
                this.Grid.Rows.AddRange(rows);
                // Converts each mirror's stored config ID into the row ID of the account with that
                // config ID. Every mirrored config ID therefore has to belong to an account in the
                // same data.
                foreach (int rowIndex in itemsMirrorIndex)
                {
                    int val = this.dictMirrors[rowIndex];
                    this.dictMirrors[rowIndex] = (int)listAccMirrorIDs[val];
                }
                this.SearchReset();
                // While the search panel is open, every group is expanded, so that searches can
                // reach every row.
                if (this.searchPanel.Visible)
                {
                    this.ExpandMode(true);
                }

                // The saved grid layout is applied only now, after all columns exist, under the
                // name GetBalanceSheet has just given the grid.
                TzConfigManager.Instance.LoadItem(Grid);
                _isGridLoaded = true;
            }
            finally
            {
                this.Grid.EndRefresh();
                this.Grid.EndUpdate();
            }
            // The scroll position is restored after the update ends; the saved selection is
            // applied last, so it wins over the top-row selection.
            this.Grid.BeginRefresh();
            if (firstVisibleRow != null)
            {
                this.Grid.SelectedRow = firstVisibleRow;
                this.Grid.ScrollToRow(firstVisibleRow);
            }
            this.Grid.EndRefresh();
            if (selectedRow != null)
            {
                this.Grid.SelectedRow = selectedRow;
            }
            // When there are no amount columns, offers to reset them. After a successful reset,
            // GetData(false) runs this method again, which prompts again if there are still no
            // columns.
            if (list_namesNewColumn.Count == 0)
            {
                if (MessageBox.Show(TzLocalization.CreateText(36209, "There is no columns.") + Environment.NewLine +
                   TzLocalization.CreateText(36210, "Do you want to create new columns?"),
                    TzLocalization.CreateText(520040, "Warning"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    using (TzQuery query = new TzQuery(this, TzCommand.COA_GL_BALANCE_SHEET_RESET_COLUMN))
                    {
                        using (TzQuery res_query = TzClient.Instance.ProcessQuery(query, false))
                        {
                            if (res_query.Result == TzCommandError.NoError)
                            {
                                GetData(false);
                            }
                        }
                    }
                }
            }
            this.Grid.Focus();
        }

        /// <summary>
        /// Walks rows from currentRow for as long as their groupID equals currentGroup, and sets
        /// isZeroEmpty on each one. A group node recurses into its own members, so its flag is true
        /// only if every member is. Returns whether the whole group is zero, and true for an empty
        /// group. The casts need "type" stored as byte and "groupID" and "coaTreeViewID" stored as
        /// int.
        /// </summary>
        private bool FillDatatableIsZeroEmpty(DataTable dt, ref int currentRow, int currentGroup)
        {
            bool groupIsZeroEmpty = true;

            while (currentRow < dt.Rows.Count)
            {
                DataRow currentDataRow = dt.Rows[currentRow];
                string code = (string)currentDataRow["code"];
                TzTreeItemType type = (TzTreeItemType)(byte)currentDataRow["type"];
                int currentRowGroup = (int)currentDataRow["groupID"];
                int currentRowCoaTreeViewIDs = (int)currentDataRow["coaTreeViewID"];

                // Steps back one row because the caller's loop advances after the recursion
                // returns. For example, with G(group 0), A(group G), B(group 0): the inner call
                // reaches B, steps back to A and returns, and the outer loop then moves on to B.
                if (currentRowGroup != currentGroup)
                {
                    currentRow--;
                    return groupIsZeroEmpty;
                }

                // A group's own amounts are not tested; its flag depends only on its members.
                if (type == TzTreeItemType.TreeNode)
                {
                    currentRow++;
                    currentDataRow["isZeroEmpty"] = FillDatatableIsZeroEmpty(dt, ref currentRow, currentRowCoaTreeViewIDs);
                }
                else
                {
                    currentDataRow["isZeroEmpty"] = IsZeroAmount(currentDataRow);
                }
                groupIsZeroEmpty = groupIsZeroEmpty && (bool)currentDataRow["isZeroEmpty"];

                currentRow++;
            }

            return groupIsZeroEmpty;
        }

        /// <summary>
        /// Shows the column editor and, on OK, copies the edited values into dataRow and sends a
        /// column update, then reloads. Cancel leaves everything unchanged. mi_AddColumn_Click
        /// passes a new empty row and mi_EditColumn_Click passes the row loaded from the server;
        /// both go through the same update command.
        /// </summary>
        private void ShowAndSaveMultiAmountValue(TzMultiAmountValue value, TzCOAGridColumnTableDataRow dataRow)
        {
            bool ok = true;
            using (TzFormReportMultiAmountEdit frm = new TzFormReportMultiAmountEdit())
            {
                // The dialog gets its own copy of the budgets and fiscal years.
                frm.Fill(value, ds_columnsSource.Copy(), TzReportType.MakingBalanceSheet, true);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    value = frm.Value;
                }
                else ok = false;
            }
            if (!ok)
                return;
            using (TzQuery query = new TzQuery(this, TzCommand.COA_BALANCESHEET_COLUMN_UPDATE))
            {
                dataRow.ColumnType.Value = (int)value.ColumnType;
                dataRow.DateFrom.Value = value.DateFromJoker;
                dataRow.DateTo.Value = value.DateToJoker;
                dataRow.FiscalYearFID.Value = value.FiscalYearFID;
                dataRow.NumberOfPreviousFiscalYear.Value = value.IsPreviousFiscalYear;
                dataRow.BalanceTitle.Value = value.BalanceTitle;
                dataRow.PLTitle.Value = value.PLTitle;
                // The cast has to match ColumnType. The value classes created in the add and edit
                // handlers follow the same mapping.
                switch (value.ColumnType)
                {
                    case TzAmountReportColumnType.Budget:
                        dataRow.BudgetFID.Value = ((TzMultiAmountBudgetValue)value).BudgetFID;
                        break;
                    case TzAmountReportColumnType.Balance:
                        dataRow.BalanceCF.Value = ((TzMultiAmountBalanceValue)value).BalanceCF;
                        break;
                    case TzAmountReportColumnType.Difference:
                        dataRow.Formula.Value = ((TzMultiAmountDifferenceValue)value).Formula;
                        dataRow.AmountPercentage.Value = ((TzMultiAmountDifferenceValue)value).Percentage;
                        break;
                }
                // The stored title joins the two titles with a space; for example "Actual" and
                // "Year" give "Actual Year".
                dataRow.ColumnTitle.Value = value.BalanceTitle + " " + value.PLTitle;
                query.DS.Tables.Add(dataRow.ExportToDataTable());
                using (TzQuery result = TzClient.Manager.ProcessQuery(query))
                {
                    if (result.Result == TzCommandError.NoError)
                    {
                        GetData(false);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the statement for the selected row. Rows whose config ID is -1 are skipped, and a
        /// mirror opens the account it points to.
        /// </summary>
        private void ShowStatements()
        {
            if (this.Grid.SelectedRow == null) return;
            TzDataRow dataRow = (TzDataRow)this.Grid.SelectedRow.Tag;
            if (dataRow[TzCOATreeViewFilter.Configid].IntValue == -1) return;
            // For example, a mirror row with ID 57 whose dictMirrors entry is 12 opens item 12;
            // any other type uses its own ID.
            int accID = (dataRow[TzCOATreeViewFilter.Type].IntValue == (int)TzTreeItemType.Mirror) ? this.dictMirrors[dataRow.ID] : dataRow.ID;


            coaForm.GetTreeItem(true, true, accID);
        }

        /// <summary>
        /// Get image for COA tree item type
        /// </summary>
        /// <returns></returns>
        private Image GetImageByCOAType(TzTreeItemType itemType)
        {
            // The indices follow the order in which InitControl adds the icons. Types not listed
            // get no image.
            switch (itemType)
            {
                case TzTreeItemType.Account: //"ACCT":
                    return this.m_ImageList.Images[0];

                case TzTreeItemType.Alias: //"ALIA":
                    return this.m_ImageList.Images[1];

                case TzTreeItemType.TreeNode: //"GRPA":
                    return this.m_ImageList.Images[2];

                case TzTreeItemType.Comment: //"COMM":
                    return this.m_ImageList.Images[3];

                case TzTreeItemType.Counter: //"COUN":
                    return this.m_ImageList.Images[4];

                case TzTreeItemType.Mirror: //"DRAU":
                    return this.m_ImageList.Images[5];

                case TzTreeItemType.Result: //"RSUM":
                    return this.m_ImageList.Images[6];
            }
            return null;
        }

        /// <summary>
        /// Adds the grid row of a tree node and, if expanded, of its children to the list
        /// </summary>
        /// <param name="info"></param>
        /// <param name="list"></param>
        /// <param name="toLookStore"></param>
        private void AddNode(TzTreeNodeInfo info, System.Collections.Generic.List<TzRow> list, bool toLookStore)
        {
            // The row is looked up in ht_nodeRow, so the node must come from the current load.
            TzRow gridRow = (TzRow)ht_nodeRow[info];

            TzDataRow tzRow = gridRow.Tag as TzDataRow;
            DataRow dataRow = tzRow.Tag == null ? null : (DataRow)tzRow.Tag;

            // A row skipped here also skips all of its descendants. Unlike FillGrid, the zero test
            // uses IsZeroAmount on the row's own amount columns rather than the precomputed
            // isZeroEmpty flag.
            if (!this.ShowInactivAccounts && tzRow[TzCOATreeViewFrnFilter.ClosedInactive].BooleanValue)
            {
                return;
            }
            if (!this.ShowZeroBalanceAccounts && !isAllAccountsZero && IsZeroAmount(dataRow))
            {
                return;
            }

            list.Add(gridRow);
            // With toLookStore, the stored expansion state decides whether to descend, and it is
            // copied back into Expanded along the way. ExpandMode(false) uses this to restore the
            // tree as it was before searching.
            if ((!toLookStore && info.Expanded) || (toLookStore && info.ExpandedStore))
            {
                if (toLookStore)
                {
                    info.Expanded = info.ExpandedStore;
                }
                foreach (TzTreeNodeInfo child in info.Nodes)
                {
                    AddNode(child, list, toLookStore);
                }
            }
        }

        /// <summary>
        /// Expands a collapsed group by inserting the rows of its children, and of their expanded
        /// descendants, directly after it. Rows of other types are left alone. ExpandedStore is not
        /// touched, so ExpandMode(false) can restore the earlier state.
        /// </summary>
        private void ExpandRow(TzRow gridRow)
        {
            int treeState = ((TzDataRow)gridRow.Tag)[TzCOATreeViewFilter.Type].IntValue;

            TzTreeNodeInfo info = (TzTreeNodeInfo)gridRow["code"].Value;
            if (treeState != (int)TzTreeItemType.TreeNode) return;
            System.Collections.Generic.List<TzRow> list = new System.Collections.Generic.List<TzRow>();
            int index = Grid.Rows.IndexOf(gridRow) + 1;
            if (!info.Expanded)
            {
                foreach (TzTreeNodeInfo child in info.Nodes)
                {
                    AddNode(child, list, false);
                }
                Grid.Rows.InsertAt(index, list);
                info.Expanded = true;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns ObjectWasDisposed once the tree has been released. With reloadCOA, it reloads
        /// the COA list and rebuilds one tab per account area; GetBalanceSheet is reattached to COA
        /// selection only after the tabs exist. The balance sheet is loaded in both cases.
        /// </summary>
        public TzCommandError GetData(bool reloadCOA)
        {
            TzCommandError err = TzCommandError.NoError;
            if (this.coaTree == null) return TzCommandError.ObjectWasDisposed;
            if (reloadCOA)
            {
                this.coaTree.COASelected = null;
                err = this.coaTree.GetCOAList();
                if (err != TzCommandError.NoError) return err;
                // The lock keeps the tab selection changes caused by Clear and Add from triggering
                // a reload for each page.
                m_LockPage.Lock();
                this.tabControl.SuspendLayout();
                this.tabControl.SelectedTab = null;
                this.tabControl.TabPages.Clear();
                foreach (TzAccountAreaDataRow accAreaRow in coaTree.AccAreas)
                {
                    TabPage page = new TabPage(accAreaRow[TzAccountAreaFilter.Name].StringTrimValue);
                    page.Name = this.Name + "_Page_" + page.Text;
                    // GetAccAreaFID reads this Tag back to find the selected area's ID.
                    page.Tag = accAreaRow;
                    this.tabControl.TabPages.Add(page);
                }
                this.tabControl.ResumeLayout();
                m_LockPage.Unlock();

                this.coaTree.COASelected = new ResultEventHandler(GetBalanceSheet);
            }
            err = this.GetBalanceSheet();
            return err;
        }

        /// <summary>
        /// Saves the current grid layout under the old name, renames the grid with the client's
        /// GUID, then queries the balance sheet for the selected account area and refills the grid,
        /// the column source tables and the Copy from menu.
        /// </summary>
        public TzCommandError GetBalanceSheet()
        {
            if (_isGridLoaded)
            {
                TzConfigManager.Instance.SaveItem(Grid);
            }

            Grid.Name = string.Format("BalanceSheetGrid_{0:N}",
                TzClient.Instance.Client.GUID); ;

            this.accAreaID = GetAccAreaFID();
            coaTree.FormCOAElement.COASettings["accAreaID"].Value = this.accAreaID;
            // Without a selected area, the grid is only cleared. No query is sent and pending node
            // states are not flushed.
            if (accAreaID == -1)
            {
                this.Grid.Rows.Clear();
                return TzCommandError.NoError;
            }
            // This runs after accAreaID has been updated but before coaID and coaViewID are read
            // again from the settings.
            this.StateProcessing();
            this.coaID = coaTree.FormCOAElement.COASettings["coaID"].IntValue;
            this.coaViewID = coaTree.FormCOAElement.COASettings["coaViewID"].IntValue;
            TzCommandError result = TzCommandError.NoError;
            using (TzQuery query = new TzQuery(this, TzCommand.COA_GL_BALANCE_SHEET_SELECT))
            {
                DataTable dt_rq = query.DS.Tables.Add("COATreeView");
                dt_rq.Columns.Add("coaFID", typeof(int));
                dt_rq.Columns.Add("coaViewFID", typeof(int));
                dt_rq.Columns.Add("accAreaFID", typeof(int));
                DataRow row = dt_rq.NewRow();
                row["coaFID"] = coaID;
                row["coaViewFID"] = coaViewID;
                row["accAreaFID"] = accAreaID;
                dt_rq.Rows.Add(row);
                using (TzQuery res_query = TzClient.Manager.ProcessQuery(query))
                {
                    result = res_query.Result;
                        // Stops early on an error, or if the control was disposed while the query
                        // ran.
                        if (result != TzCommandError.NoError || this.IsDisposed)
                            return result;
                        DataSet ds = res_query.DS;

                        //COATreeView
                        dt_rq = ds.Tables["COATreeView"];
                        DataTable dt_COAGridSchema = ds.Tables["COAGridSchema"];
                        FillGrid(dt_rq, dt_COAGridSchema);
                        ds_columnsSource = new DataSet();
                        dt_rq = ds.Tables["AllBudgets"];
                        ds_columnsSource.Tables.Add(dt_rq.Copy());
                        dt_rq = ds.Tables["AllFiscalYears"];
                        ds_columnsSource.Tables.Add(dt_rq.Copy());

                        //Reports
                        this.mi_Columns_CopyFrom.DropDownItems.Clear();
                        dt_rq = res_query.DS.Tables["Report"];
                        foreach (DataRow row1 in dt_rq.Rows)
                        {
                            TzReportDataRow rep = new TzReportDataRow();
                            rep.Import(row1);
                            TzMenuItem mi = new TzMenuItem(rep.ReportTitle.StringTrimValue, mi_CopyFromReport_Click);
                            mi.Tag = rep;
                            this.mi_Columns_CopyFrom.DropDownItems.Add(mi);
                        }

                        return result;
                }
            }
        }

        #endregion

        #region COA tree
        /// <summary>
        /// Save "state" for tree
        /// </summary>
        public void StateProcessing()
        {
            // When states are pending, sends the state table together with one-row tables that
            // identify the view and the account area, then forgets the pending rows. A new empty
            // state table is always created afterwards, ready for the next node clicks.
            if (this.hashItemStates.Count > 0)
            {
                using (TzQuery query = new TzQuery(this, TzCommand.COA_GL_BALANCE_SHEET_SAVE))
                {
                    query.DS.Tables.Add(this.dt_COATreeView);
                    TzDataTable tbl = new TzDataTable(TzTable.COAView);
                    TzDataRow data_row = tbl.NewRow();
                    data_row.ID = coaViewID;
                    tbl.Rows.Add(data_row);
                    query.DS.Tables.Add(tbl.Export(TzFilter.EmptyFilter | TzCOAViewFilter.ID));
                    tbl = new TzDataTable(TzTable.AccArea);
                    data_row = tbl.NewRow();
                    data_row.ID = accAreaID;
                    tbl.Rows.Add(data_row);
                    query.DS.Tables.Add(tbl.Export(TzFilter.EmptyFilter | TzAccountAreaFilter.ID));
                    this.manager.ProcessQuery(query);
                }
                this.hashItemStates.Clear();
            }

            if (this.dt_COATreeView != null)
            {
                this.dt_COATreeView.Dispose();
                this.dt_COATreeView = null;
            }
            this.dt_COATreeView = new DataTable("COATreeViewState");
            this.dt_COATreeView.Columns.Add("coaViewFID", typeof(int));
            this.dt_COATreeView.Columns.Add("coaTreeViewFID", typeof(int));
            this.dt_COATreeView.Columns.Add("state", typeof(bool));
        }

        /// <summary>
        /// With enabled, expands every group; the loop runs forward, so it also reaches child rows
        /// inserted along the way and nested groups open too. Without enabled, it sets each group
        /// back to its stored state, removing or reinserting that group's child rows. The mode flag
        /// is recorded at the end.
        /// </summary>
        public void ExpandMode(bool enabled)
        {
            if (enabled)
            {
                this.Grid.BeginUpdate();
                try
                {
                    for (int index = 0; index < this.Grid.Rows.Count; index++)
                    {
                        TzRow _row = this.Grid.Rows[index];
                        this.ExpandRow(_row);
                    }
                }
                finally
                {
                    this.Grid.EndUpdate();
                }
            }
            else
            {
                this.Grid.BeginUpdate();
                try
                {
                    for (int index = 0; index < this.Grid.Rows.Count; index++)
                    {
                        TzRow _row = this.Grid.Rows[index];
                        if (((TzDataRow)_row.Tag)[TzCOATreeViewFilter.Type].IntValue != (int)TzTreeItemType.TreeNode)
                            continue;
                        TzTreeNodeInfo info = (TzTreeNodeInfo)_row["code"].Value;
                        if (info.Expanded != info.ExpandedStore)
                        {
                            bool state = info.Expanded = info.ExpandedStore;
                            System.Collections.Generic.List<TzRow> list = new System.Collections.Generic.List<TzRow>();
                            int gridIndex = this.Grid.Rows.IndexOf(_row) + 1;
                            if (!state)
                            {
                                int infoLevel = info.Level;
                                // The rows after a group that have a deeper level form its visible
                                // subtree; the first row at the same or a shallower level ends it.
                                while (gridIndex < this.Grid.Rows.Count)
                                {
                                    TzRow cRow = this.Grid.Rows[gridIndex];
                                    if (((TzTreeNodeInfo)cRow["code"].Value).Level <= infoLevel)
                                        break;
                                    list.Add(cRow);
                                    gridIndex++;
                                }
                                this.Grid.Rows.Remove(list);
                            }
                            else
                            {
                                foreach (TzTreeNodeInfo child in info.Nodes)
                                {
                                    this.AddNode(child, list, true);
                                }
                                this.Grid.Rows.InsertAt(gridIndex, list);
                                // Skips the rows just inserted, because AddNode has already
                                // restored their states from the store.
                                index += list.Count;
                            }
                        }
                    }
                }
                finally
                {
                    this.Grid.EndUpdate();
                }
            }
            this.isExpandMode = enabled;
        }
        #endregion

        /// <summary>
        /// Resets the search list, so that all items will be able to find again
        /// </summary>
        public void SearchReset()
        {
            // Clearing the visited rows lets a focused search start again from the first match.
            this.searchList.Clear();
        }

        /// <summary>
        /// Shows or hides search panel for COA tree
        /// </summary>
        /// <param name="search"></param>
        public void SearchMode(bool search)
        {
            // Opening the panel expands every group, clears visited rows, focuses the box and
            // reruns the current text without marking a hit. Closing it restores the stored tree
            // and focuses the grid. The button's Checked is not written when the call comes from
            // the button's own click.
            if (this.searchLocker.Unlocked)
            {
                this.btn_Search.Checked = search;
            }

            if (search)
            {
                if (!this.searchPanel.Visible)
                {
                    this.Grid.BeginUpdate();
                    this.searchPanel.Visible = true;
                    this.ExpandMode(true);
                    this.Grid.EndUpdate();
                    SearchReset();
                }
                this.tb_SearchItem.SelectAll();
                this.tb_SearchItem.Focus();
                if (this.btn_Find.Enabled)
                {
                    string find = this.tb_SearchItem.Text.Trim();
                    this.Search(find, false, false);
                }
            }
            else
            {
                if (this.searchPanel.Visible)
                {
                    this.Grid.BeginUpdate();
                    this.searchPanel.Visible = false;
                    this.ExpandMode(false);
                    this.Grid.EndUpdate();
                }
                this.Grid.Focus();
            }
        }

        /// <summary>
        /// Searchs grid with main coa for specified value
        /// </summary>
        public TzRow Search(string text, bool withFocus, bool onlyAccounts)
        {
            // Expands every group first, so that hidden rows can match. Comparison ignores case,
            // and new text forgets visited rows. The code column matches on config code prefix,
            // the name column on config name substring, and other columns on node text substring.
            // Columns are scanned in grid order and rows in grid order, and the first unvisited
            // match is returned. With onlyAccounts, only the code column is scanned.
            if (!this.isExpandMode)
            {
                this.ExpandMode(true);
            }
            text = text.ToLower();
            if (text != this.searchText)
            {
                SearchReset();
                this.searchText = text;
            }
            if (string.IsNullOrEmpty(text)) return null;
            #region Find By COA.Code
            for (int cIndex = 0; cIndex < Grid.Columns.Count; cIndex++)
            {
                TzColumn _column = Grid.Columns[cIndex];
                if (onlyAccounts && _column.Name != "code") continue;

                foreach (TzRow gridRow in Grid.Rows)
                {
                    TzDataRow dataRow = (TzDataRow)gridRow.Tag;
                    TzTreeNodeInfo info = (TzTreeNodeInfo)gridRow["code"].Value;
                    //Matching got.
                    bool matched = false;
                    string str = info.Text.ToLower();
                    if (_column.Name == "code")
                    {
                        str = dataRow[TzCOATreeViewFilter.Configcode].StringTrimValue.ToLower();
                        if (onlyAccounts)
                        {
                            matched = str.StartsWith(text);
                        }
                        else
                        {
                            matched = str.StartsWith(text);
                        }

                    }
                    else if (_column.Name == "name")
                    {
                        str = dataRow[TzCOATreeViewFilter.Configname].StringTrimValue.ToLower();
                        matched = str.Contains(text);
                    }
                    else
                    {
                        matched = str.Contains(text);
                    }
                    // Rows are marked visited only by SearchCore with focus, so searches without
                    // focus keep returning the first match.
                    if (matched && !searchList.ContainsKey(dataRow.ID))
                    {
                        return this.SearchCore(gridRow, withFocus);
                    }
                }
            }
            #endregion
            #region Restart search
            // When every match has been visited, the search wraps: visited rows are cleared and
            // the first entry the enumerator yields is selected again. For example, with codes 100
            // and 105 and text "10", Find selects 100, then 105, then 100 again.
            if (searchList.Count > 0)
            {
                System.Collections.Generic.Dictionary<int, TzRow>.Enumerator enumerator =
                    searchList.GetEnumerator();
                enumerator.MoveNext();
                TzRow tRow = enumerator.Current.Value;
                SearchReset();
                return SearchCore(tRow, withFocus);
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Selects the row. Only a focused search records the row as visited and moves focus to the
        /// grid.
        /// </summary>
        private TzRow SearchCore(TzRow gridRow, bool withFocus)
        {
            this.Grid.SelectedRow = gridRow;
            if (withFocus)
            {
                TzDataRow dataRow = (TzDataRow)gridRow.Tag;
                searchList.Add(dataRow.ID, gridRow);
                this.Grid.Focus();
            }
            return gridRow;
        }
        #endregion


        #region Private Methods Overrides
        /// <summary>
        /// Enter in the search box clicks Find, and Ctrl+Enter does the same and also opens the
        /// statement for the hit. Enter or Ctrl+Enter on the Find button returns false here. On the
        /// grid, both open statements and then fall through to the base handling. Ctrl+F opens the
        /// search, F3 finds the next match or opens the search, and F5 reloads.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return:
                    if (this.tb_SearchItem.Focused)
                    {
                        this.btn_Find.PerformClick();
                        return true;
                    }
                    else if (this.btn_Find.Focused)
                    {
                        return false;
                    }
                    else if (this.Grid.Focused)
                    {
                        ShowStatements();
                    }
                    break;

                case (Keys.Control | Keys.Return):
                    if (this.tb_SearchItem.Focused)
                    {
                        // The click handler reads the flag while PerformClick runs, so it has to
                        // be set before the call and cleared after it.
                        this.isSpecSearch = true;
                        this.btn_Find.PerformClick();
                        this.isSpecSearch = false;
                        return true;
                    }
                    else if (this.btn_Find.Focused)
                    {
                        return false;
                    }
                    else if (this.Grid.Focused)
                    {
                        ShowStatements();
                    }
                    break;

                case Keys.Escape:
                    // Escape closes the search here only when the layout panel itself has focus;
                    // in the text box, tb_SearchItem_PreviewKeyDown handles it.
                    if (this.tableLayoutPanel.Focused)
                    {
                        this.HideSearch();
                    }
                    break;

                case (Keys.Control | Keys.F):
                    this.SearchMode(true);
                    return true;

                case Keys.F3:
                    if (this.searchPanel.Visible)
                    {
                        this.btn_Find.PerformClick();
                    }
                    else
                    {
                        this.SearchMode(true);
                    }
                    return true;

                case Keys.F5:
                    this.GetData(false);
                    return false;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDialogChar(char charCode)
        {
            // Type-ahead while the search panel is closed: letters and digits typed within one
            // second build a code prefix. The oldest characters are dropped one at a time until an
            // account code matches. For example, quickly typing "4" then "0" tries "40" and,
            // failing that, "0".
            if (!searchPanel.Visible && char.IsLetterOrDigit(charCode))
            {
                DateTime dt = DateTime.Now;

                while (listCharTimes.Count > 0)
                {
                    // Characters are dropped from the front as long as they are more than 1000 ms
                    // older than the current keystroke.
                    if ((dt.Subtract(listCharTimes[0].dt).TotalMilliseconds) > 1000) listCharTimes.RemoveAt(0);
                    else break;
                }
                Chartime chartime;
                chartime.dt = dt;
                chartime.ch = charCode;
                listCharTimes.Add(chartime);
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                foreach (Chartime ch in listCharTimes)
                {
                    builder.Append(ch.ch);
                }
                string findStr = builder.ToString();
                while (findStr.Length > 0)
                {
                    // The search is focused, so repeating the same prefix moves on to the next
                    // account whose code starts with it.
                    TzRow founded = Search(findStr, true, true);
                    if (founded != null) break;
                    findStr = findStr.Substring(1, findStr.Length - 1);
                }
            }

            return base.ProcessDialogChar(charCode);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // DoneControl runs only when disposing is true.
                DoneControl();
            }
            base.Dispose(disposing);
        }
        #endregion


        /// <summary>
        /// Writes the trimmed text back into the box, then runs a focused search. No hit shows a
        /// message quoting the text. A hit during Ctrl+Enter opens the statement.
        /// </summary>
        private void btn_Find_Click(object sender, EventArgs e)
        {
            string textSearch = this.tb_SearchItem.Text.Trim();
            this.tb_SearchItem.Text = textSearch;
            if (this.Search(textSearch, true, false) == null)
            {
                MessageBox.Show(this.FindForm(),
                    TzLocalization.CreateToolTipText(12109, "The following specified text was not found{x}{x}\"{0}\"", textSearch),
                    TzLocalization.CreateText(12109, "Search"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (isSpecSearch)
            {
                this.ShowStatements();
            }
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.HideSearch();
        }

        /// <summary>
        /// Typing re-searches at once without marking the row, so the selection follows the first
        /// match for the current text. Blank text disables Find and clears the visited rows.
        /// </summary>
        private void tb_SearchItem_TextChanged(object sender, System.EventArgs e)
        {
            string textSearch = this.tb_SearchItem.Text.Trim();
            bool hasText = !string.IsNullOrEmpty(textSearch);
            this.btn_Find.Enabled = hasText;
            if (hasText)
            {
                this.Search(textSearch, false, false);
            }
            else
            {
                this.SearchReset();
            }
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked when Click runs; the lock stops SearchMode from
        /// writing the same state back.
        /// </summary>
        private void btn_Search_Click(object sender, System.EventArgs e)
        {
            this.searchLocker.Lock();
            this.SearchMode(this.btn_Search.Checked);
            this.searchLocker.Unlock();
        }

        private void tb_SearchItem_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.SearchMode(false);
            }
        }

        private void btn_Refresh_Click(object sender, System.EventArgs e)
        {
            GetData(false);
        }

        private void itemExportExcel_OnItemClick(object sender, System.EventArgs e)
        {
            this.Grid.ExportToExcel(false, false);
        }

        /// <summary>
        /// Opens the tree element for the selected row's own ID; mirrors are not resolved to their
        /// target here.
        /// </summary>
        private void tl_Element_Click(object sender, EventArgs e)
        {
            TzRow gridRow = this.Grid.SelectedRow;
            if (gridRow == null) return;
            TzDataRow tzRow = gridRow.Tag as TzDataRow;
            if (tzRow == null) return;
            coaForm.GetTreeItem(true, false, tzRow.ID);
        }

        private void mi_AccStatement_Click(object sender, EventArgs args)
        {
            ShowStatements();
        }
        /// <summary>
        /// Anything other than the Balance or Budget item counts as a formula column. The data row
        /// is new and empty.
        /// </summary>
        private void mi_AddColumn_Click(object sender, EventArgs args)
        {
            TzMenuItem mi = (TzMenuItem)sender;
            TzAmountReportColumnType columnType = (mi == mi_Columns_Add_Balance) ?
                TzAmountReportColumnType.Balance : ((mi == mi_Columns_Add_Budget) ?
                TzAmountReportColumnType.Budget : TzAmountReportColumnType.Difference);
            TzMultiAmountValue value = null;
            switch (columnType)
            {
                case TzAmountReportColumnType.Balance:
                    value = new TzMultiAmountBalanceValue();
                    break;
                case TzAmountReportColumnType.Budget:
                    value = new TzMultiAmountBudgetValue();
                    break;
                case TzAmountReportColumnType.Difference:
                    value = new TzMultiAmountDifferenceValue();
                    break;
            }
            ShowAndSaveMultiAmountValue(value, new TzCOAGridColumnTableDataRow());
        }

        /// <summary>
        /// Fixed columns cannot be edited. Loads the column's stored definition by ID and order,
        /// rebuilds a value object of the matching type from the first returned row, and opens the
        /// editor on it.
        /// </summary>
        private void mi_EditColumn_Click(object sender, EventArgs args)
        {
            if (column_CurrentContextMenu == null ||
                list_columnsUnRemovable.Contains(column_CurrentContextMenu.Name))
                return;
            
            TzCOAGridColumnTableDataRow dataRow = new TzCOAGridColumnTableDataRow();
            TzFormulaInfo finfo = (TzFormulaInfo)column_CurrentContextMenu.Tag;
            dataRow.COAGridColumnID.Value = finfo.columnID;
            dataRow.ColumnOrder.Value = finfo.columnOrder;
            using (TzQuery query = new TzQuery(this, TzCommand.COA_BALANCESHEET_COLUMN_SELECT))
            {
                query.DS.Tables.Add(dataRow.ExportToDataTable());
                using (TzQuery res_query = TzClient.Manager.ProcessQuery(query))
                {
                    if (res_query.Result == TzCommandError.NoError)
                    {
                        DataTable dt_res = res_query.DS.Tables["COAGridColumn"];
                        dataRow = new TzCOAGridColumnTableDataRow();
                        dataRow.Import(dt_res.Rows[0]);
                        TzAmountReportColumnType columnType = (TzAmountReportColumnType)dataRow.ColumnType.IntValue;
                        TzMultiAmountValue value = null;
                        switch (columnType)
                        {
                            case TzAmountReportColumnType.Balance:
                                value = new TzMultiAmountBalanceValue();
                                ((TzMultiAmountBalanceValue)value).BalanceCF = dataRow.BalanceCF.BooleanValue;
                                break;
                            case TzAmountReportColumnType.Budget:
                                value = new TzMultiAmountBudgetValue();
                                ((TzMultiAmountBudgetValue)value).BudgetFID = dataRow.BudgetFID.IntValue;
                                break;
                            case TzAmountReportColumnType.Difference:
                                value = new TzMultiAmountDifferenceValue();
                                ((TzMultiAmountDifferenceValue)value).Formula = dataRow.Formula.StringTrimValue;
                                ((TzMultiAmountDifferenceValue)value).Percentage = dataRow.AmountPercentage.BooleanValue;
                                break;
                        }

                        value.DateFromJoker = dataRow.DateFrom.StringTrimValue;
                        value.DateToJoker = dataRow.DateTo.StringTrimValue;
                        value.FiscalYearFID = dataRow.FiscalYearFID.IntValue;
                        value.IsPreviousFiscalYear = dataRow.NumberOfPreviousFiscalYear.BooleanValue;
                        value.BalanceTitle = dataRow.BalanceTitle.StringTrimValue;
                        value.PLTitle = dataRow.PLTitle.StringTrimValue;
                        ShowAndSaveMultiAmountValue(value, dataRow);
                    }
                }
            }                
        }

        /// <summary>
        /// Removes the column and renumbers the columns after it down by one, rewriting formula
        /// references to match. For example, with orders 1, 2 and 3, removing 2 turns column 3 into
        /// 2 and "[1]-[3]" into "[1]-[2]", while a formula that uses "[2]" first prompts for
        /// confirmation. The delete is sent first; the renumbering is sent only if the delete
        /// succeeds, and then the data is reloaded.
        /// </summary>
        private void mi_RemoveColumn_Click(object sender, EventArgs args)
        {
            if (column_CurrentContextMenu == null ||
                list_columnsUnRemovable.Contains(column_CurrentContextMenu.Name))
                return;

            TzFormulaInfo fInfo = (TzFormulaInfo)column_CurrentContextMenu.Tag;
            int columnID = fInfo.columnID;
            int columnOrder=fInfo.columnOrder;
            var dataRow_main = new TzCOAGridColumnTableDataRow();
            dataRow_main.COAGridColumnID.Value = columnID;
            System.Collections.Generic.Dictionary<int, TzCOAGridColumnTableDataRow> dict_changedFormulas = new System.Collections.Generic.Dictionary<int, TzCOAGridColumnTableDataRow>();

            System.Collections.Generic.List<int> list_indexes_changed = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> list_indexes_changedTo = new System.Collections.Generic.List<int>();
            for (int i = 0; i < this.Grid.Columns.Count; i++)
            {
                TzColumn col = this.Grid.Columns[i];
                if (list_columnsUnRemovable.Contains(col.Name) ||
                    col == column_CurrentContextMenu) continue;
                fInfo = (TzFormulaInfo)col.Tag;
                // Only columns after the removed one change number.
                if (fInfo.columnOrder <= columnOrder) continue;
                list_indexes_changed.Add(fInfo.columnOrder);
                list_indexes_changedTo.Add(fInfo.columnOrder - 1);
                var dataRowColumn_changed = new TzCOAGridColumnTableDataRow();
                dataRowColumn_changed.COAGridColumnID.Value = fInfo.columnID;
                dataRowColumn_changed.ColumnOrder.Value = fInfo.columnOrder - 1;
                dataRowColumn_changed.KeyValue.Value = fInfo.value;
                dict_changedFormulas.Add(fInfo.columnID, dataRowColumn_changed);
            }

            bool cancelledDelete = false;
            var formulasChanged = CheckFormulas(list_indexes_changed, list_indexes_changedTo, columnOrder, ref cancelledDelete);
            if (cancelledDelete)
            {
                return;
            }
            // Merging by column ID keeps one row per column that carries both its new order and
            // its new formula. Formula columns that do not move keep the unchanged order
            // CheckFormulas reported.
            foreach (TzCOAGridColumnTableDataRow dataRow in formulasChanged)
            {
                int changedID = dataRow.COAGridColumnID.IntValue;
                if (dict_changedFormulas.ContainsKey(changedID))
                    dict_changedFormulas[changedID].KeyValue.Value = dataRow.KeyValue.Value;
                else dict_changedFormulas.Add(changedID, dataRow);
            }

            bool ok = false;
            using (TzQuery query = new TzQuery(this, TzCommand.COA_BALANCESHEET_COLUMN_DELETE))
            {
                query.DS.Tables.Add(dataRow_main.ExportToDataTable());
                using (TzQuery result = TzClient.Manager.ProcessQuery(query))
                {
                    if (result.Result == TzCommandError.NoError)
                        ok = true; ;
                }
            }
            if (ok)
            {
                if (dict_changedFormulas.Count > 0)
                {
                    using (TzQuery query = new TzQuery(this, TzCommand.COA_BALANCESHEET_COLUMN_FILL))
                    {
                        DataTable _dt = query.DS.Tables.Add("COAGridColumn");
                        _dt.Columns.Add("coaGridColumnID", typeof(int));
                        _dt.Columns.Add("columnOrder", typeof(int));
                        _dt.Columns.Add("value", typeof(string));
                        foreach (TzCOAGridColumnTableDataRow dataRow in dict_changedFormulas.Values)
                        {
                            dataRow.ExportToDataRow(_dt);
                        }
                        TzClient.Manager.ProcessQuery(query);
                    }
                }
                this.GetData(false);
            }
        }

        /// <summary>
        /// After an amount column is dragged, numbers the amount columns 1 to n by their new
        /// display positions and records every column whose stored order differs. Formula
        /// references are then rewritten to match and everything is saved and reloaded. For
        /// example, dragging to the display order 3, 1, 2 maps 3 to 1, 1 to 2 and 2 to 3, so
        /// "[1]+[2]" becomes "[2]+[3]".
        /// </summary>
        private void Grid_ColumnChanged(TzColumn column, TzColumnEventType eventType)
        {
            if (list_columnsUnRemovable.Contains(column.Name)) return;
            // Only order changes of amount columns are handled; other column events and the fixed
            // columns are ignored.
            if (eventType != TzColumnEventType.OrderChanged) return;
            int columnOrderIndex = 0;
            int gridColumnIndex = 0;
            System.Collections.Generic.Dictionary<int, TzCOAGridColumnTableDataRow> dict_changedFormulas = new System.Collections.Generic.Dictionary<int, TzCOAGridColumnTableDataRow>();
            System.Collections.Generic.List<int> list_indexes_changed = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> list_indexes_changedTo = new System.Collections.Generic.List<int>();
            for (; gridColumnIndex < this.Grid.Columns.Count; gridColumnIndex++)
            {
                TzColumn col = this.Grid.Columns[gridColumnIndex];
                if (list_columnsUnRemovable.Contains(col.Name))
                    continue;

                columnOrderIndex++;

                TzFormulaInfo fInfo = (TzFormulaInfo)col.Tag;
                if (fInfo.columnOrder == columnOrderIndex)
                    continue;

                list_indexes_changed.Add(fInfo.columnOrder);
                list_indexes_changedTo.Add(columnOrderIndex);
                var dataRowColumn_changed = new TzCOAGridColumnTableDataRow();
                dataRowColumn_changed.COAGridColumnID.Value = fInfo.columnID;
                dataRowColumn_changed.ColumnOrder.Value = columnOrderIndex;
                dataRowColumn_changed.KeyValue.Value = fInfo.value;
                dict_changedFormulas.Add(fInfo.columnID, dataRowColumn_changed);
            }
            bool cancelledDelete = false;
            // Passing -1 skips the removal warning, so cancelledDelete stays false here.
            var formulasChanged = CheckFormulas(list_indexes_changed, list_indexes_changedTo, -1, ref cancelledDelete);
            foreach (TzCOAGridColumnTableDataRow dataRow in formulasChanged)
            {
                int changedID = dataRow.COAGridColumnID.IntValue;
                if (dict_changedFormulas.ContainsKey(changedID))
                    dict_changedFormulas[changedID].KeyValue.Value = dataRow.KeyValue.Value;
                else dict_changedFormulas.Add(changedID, dataRow);
            }
            if (dict_changedFormulas.Count > 0)
            {
                using (TzQuery query = new TzQuery(this, TzCommand.COA_BALANCESHEET_COLUMN_FILL))
                {
                    DataTable _dt = query.DS.Tables.Add("COAGridColumn");
                    _dt.Columns.Add("coaGridColumnID", typeof(int));
                    _dt.Columns.Add("columnOrder", typeof(int));
                    _dt.Columns.Add("value", typeof(string));
                    foreach (TzCOAGridColumnTableDataRow dataRow in dict_changedFormulas.Values)
                    {
                        dataRow.ExportToDataRow(_dt);
                    }
                    using (TzQuery res_query = TzClient.Manager.ProcessQuery(query))
                    {
                        if (res_query.Result == TzCommandError.NoError)
                        {
                            this.GetData(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the report row carried by the clicked item to copy its columns, and reloads on
        /// success.
        /// </summary>
        private void mi_CopyFromReport_Click(object sender, EventArgs args)
        {
            TzReportDataRow report = (TzReportDataRow)((TzMenuItem)sender).Tag;
            using (TzQuery query = new TzQuery(this, TzCommand.COA_BALANCE_SHEET_COPY_COLUMN))
            {
                query.DS.Tables.Add(report.ExportToDataTable());
                using (TzQuery result = TzClient.Instance.ProcessQuery(query, false))
                {
                    if (result.Result == TzCommandError.NoError)
                    {
                        this.GetData(false);
                    }
                }
            }
        }

        private void Grid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowStatements();
        }

        private void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            #region Plays MiddleClick
            // A single middle click selects the row at the cursor and shows its code and name for
            // 1000 ms, 20 pixels above the cursor. A right click rebuilds the context menu and
            // shows it.
            if (e.Clicks == 1)
            {
                if (e.Button == MouseButtons.Middle)
                {
                    Point loc = Grid.PointToClient(
                       new Point(Cursor.Position.X, Cursor.Position.Y));
                    TzRow gridRow = Grid.GetRowAt(loc.Y);
                    if (gridRow != null)
                    {
                        Grid.SelectedRow = gridRow;
                        string str = gridRow["code"].StringValue + " - " + gridRow["name"].StringValue;
                        loc.Offset(0, -20);
                        tooltip.Show(str, Grid, loc, 1000);
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    this.tl_Element.Visible = false;
                    this.ts_Element.Visible = false;
                    this.mi_AccStatement.Visible = false;

                    //detach main items
                    if (this.contextMenu.Items.Contains(this.mi_ExportExcel))
                    {
                        this.contextMenu.Items.Remove(this.mi_ExportExcel);
                    }
                    if (this.contextMenu.Items.Contains(this.mi_InactivAccounts))
                    {
                        this.contextMenu.Items.Remove(this.mi_InactivAccounts);
                    }
                    if (this.contextMenu.Items.Contains(this.mi_ZeroBalanceAccounts))
                    {
                        this.contextMenu.Items.Remove(this.mi_ZeroBalanceAccounts);
                    }
                    if (this.contextMenu.Items.Contains(this.mi_Columns_Add))
                    {
                        this.contextMenu.Items.Remove(this.mi_Columns_Add);
                    }
                    if (this.contextMenu.Items.Contains(this.mi_Columns_Edit))
                    {
                        this.contextMenu.Items.Remove(this.mi_Columns_Edit);
                    }
                    if (this.contextMenu.Items.Contains(this.mi_Columns_Remove))
                    {
                        this.contextMenu.Items.Remove(this.mi_Columns_Remove);
                    }
                    if (this.contextMenu.Items.Contains(this.mi_Columns_CopyFrom))
                    {
                        this.contextMenu.Items.Remove(this.mi_Columns_CopyFrom);
                    }

                    // The element entry describes the selected row, not the row under the mouse.
                    // The Excel item is added only when the right-click lands on that same row and
                    // it is an account.
                    TzRow gridRow = this.Grid.SelectedRow;
                    if (gridRow != null)
                    {
                        TzDataRow tzRow = (TzDataRow)gridRow.Tag;
                        TzTreeItemType levelTypeItem = (TzTreeItemType)tzRow[TzCOATreeViewFilter.Type].IntValue;
                        this.mi_AccStatement.Visible = (tzRow[TzCOATreeViewFilter.Configid].IntValue != -1);
                        this.tl_Element.Text = gridRow["code"].StringValue + " - " + gridRow["name"].StringValue;
                        this.tl_Element.Image = GetImageByCOAType(levelTypeItem);
                        this.tl_Element.Visible = true;
                        this.ts_Element.Visible = true;
                        TzRow rowUnderMouse = this.Grid.GetRowAt(e.Y);
                        if (rowUnderMouse != null && rowUnderMouse == gridRow && levelTypeItem == TzTreeItemType.Account)
                        {
                            this.contextMenu.Items.Add(this.mi_ExportExcel);
                        }
                    }
                    this.contextMenu.Items.Add(this.mi_InactivAccounts);
                    this.contextMenu.Items.Add(this.mi_ZeroBalanceAccounts);

                    if (this.Grid.OnColumns)
                    {
                        this.contextMenu.Items.Add(this.mi_Columns_Add);
                        // Edit and Remove are offered only for amount columns; Add and Copy from
                        // are offered anywhere in the column area.
                        column_CurrentContextMenu = Grid.ColumnCurrentActive;
                        if (column_CurrentContextMenu != null &&
                            !list_columnsUnRemovable.Contains(column_CurrentContextMenu.Name))
                        {
                            this.contextMenu.Items.Add(this.mi_Columns_Edit);
                            this.contextMenu.Items.Add(this.mi_Columns_Remove);
                        }
                        this.contextMenu.Items.Add(this.mi_Columns_CopyFrom);
                    }
                    if (this.contextMenu.Items.Count > 0)
                    {
                        this.contextMenu.Show(Grid, e.X, e.Y);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// CheckOnClick has already toggled the check mark; reloading lets FillGrid apply the new
        /// filter.
        /// </summary>
        private void cmTree_InactivAccounts(object sender, EventArgs args)
        {
            GetData(false);
        }
        private void cmTree_ZeroBalanceAccounts(object sender, EventArgs args)
        {
            GetData(false);
        }

        /// <summary>
        /// Enter behaves like a double click and opens the statement. The tree edit control is
        /// wired to this handler as well.
        /// </summary>
        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                Grid_MouseDoubleClick(sender, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            }
        }

        /// <summary>
        /// A left click on a selected group toggles it, records the new state for StateProcessing
        /// and inserts or removes the child rows directly. ExpandedStore is not updated. Expand
        /// mode is cleared, so the next Search expands everything again. A double click on a
        /// non-group row opens its statement.
        /// </summary>
        private void treeNodeControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.Grid.SelectedRow != null && e.Button == MouseButtons.Left)
            {
                TzDataRow tzRow = (TzDataRow)this.Grid.SelectedRow.Tag;
                int treeState = tzRow[TzCOATreeViewFilter.Type].IntValue;

                TzTreeNodeInfo info = (TzTreeNodeInfo)this.Grid.SelectedRow["code"].Value;
                if (treeState == (int)TzTreeItemType.TreeNode)
                {
                    isExpandMode = false;
                    bool toAdd = !info.Expanded;
                    DataRow dataRow;
                    int item_coaTreeViewID = tzRow[TzCOATreeViewFilter.ID].IntValue;
                    // One state row per node: a repeated toggle overwrites the earlier row instead
                    // of adding a duplicate.
                    if (this.hashItemStates.ContainsKey(item_coaTreeViewID)) dataRow = this.hashItemStates[item_coaTreeViewID];
                    else
                    {
                        dataRow = this.dt_COATreeView.NewRow();
                        this.dt_COATreeView.Rows.Add(dataRow);
                        this.hashItemStates.Add(item_coaTreeViewID, dataRow);
                    }
                    dataRow["coaViewFID"] = coaViewID;
                    dataRow["coaTreeViewFID"] = tzRow[TzCOATreeViewFilter.ID].IntValue;
                    dataRow["state"] = toAdd;

                    this.Grid.BeginUpdate();
                    {
                        System.Collections.Generic.List<TzRow> list = new System.Collections.Generic.List<TzRow>();
                        int index = this.Grid.Rows.IndexOf(this.Grid.SelectedRow) + 1;
                        if (toAdd)
                        {
                            foreach (TzTreeNodeInfo child in info.Nodes)
                            {
                                AddNode(child, list, false);
                            }
                            this.Grid.Rows.InsertAt(index, list);
                        }
                        else
                        {
                            // The contiguous run of deeper-level rows after the group is its
                            // visible subtree, and it is removed in one call.
                            int infoLevel = info.Level;
                            while (index < this.Grid.Rows.Count)
                            {
                                TzRow cRow = this.Grid.Rows[index];
                                if (((TzTreeNodeInfo)cRow["code"].Value).Level <= infoLevel) break;
                                else list.Add(cRow);
                                index++;
                            }
                            this.Grid.Rows.Remove(list);
                        }
                    }
                    info.Expanded = !info.Expanded;
                    this.Grid.EndUpdate();
                }
                else if (e.Clicks == 2)
                {
                    Grid_MouseDoubleClick((object)this.Grid, e);
                }
            }
            else if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                Grid_MouseDoubleClick((object)this.Grid, e);
            }
            this.Grid.ControlLostFocus(false, true);
        }

        private void FormCOAElement_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Grid.Focus();
        }

        /// <summary>
        /// Switching tabs loads the new account area, except while GetData is rebuilding the tabs.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_LockPage.Locked) return;
            GetData(false);
        }

        /// <summary>
        /// Any successful tree view update processed by the manager triggers a reload, including
        /// updates sent from outside this control.
        /// </summary>
        private void Manager_QueryProcessed(TzQuery query)
        {
            if (query.Cmd == TzCommand.COA_TREE_VIEW_UPDATE &&
               query.Result == TzCommandError.NoError)
            {
                GetData(false);
            }
        }
    }
    #endregion

}
