/*
 * Presents a chart of accounts as an editable tree: one tab per account area, each holding its own
 * TreeView, with a search bar, a toolbar, context menus, a floating item chooser and a bottom
 * reading pane for the selected element. GetData builds the tabs, and GetCoaTreeView rebuilds the
 * selected tab's nodes from a COAView reply, registering each TreeItem by ID in m_HashElements.
 * Drags and New commands stage a TzCOADragInfo on the element form through InvokeNodeDragged and
 * send add or move queries; manager events later move, insert, restate or describe nodes.
 * TzEventLocker fields guard reentrancy, and expand/collapse changes are buffered, then flushed by
 * StateProcessing before each reload.
 */
namespace PelvaTor
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Data;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using System.Linq;
	using PelriDor;
	using TelbeNix;
	using IxtaVik;
	using DradaVel;

	/// <summary>
	/// Pairs with the TzConfigItemAttribute properties ReadingPaneVisible and IsShowInactivAccounts
	/// and with the TzConfigManager LoadItem/SaveItem calls in OnParentChanged, which run while
	/// ConfigActive is true.
	/// </summary>
	[TzCustomConfigClassAttribute]
	public class TzCOATreeView : System.Windows.Forms.UserControl
	{
		#region Members

		/// <summary>
		/// Pixel height of the header label; InitControl also subtracts it when sizing the tab
		/// control.
		/// </summary>
		private int											m_HeaderHeight			= 20;
		/// <summary>
		/// Initial reading-pane height in pixels. The tab control's starting height is the control
		/// height minus header, pane and splitter, that is 20 + 320 + 3 = 343 pixels less; docking
		/// resizes it afterwards.
		/// </summary>
		private int											m_ReadingPaneHeight		= 320;
		/// <summary>
		/// Height of the splitter between the tab control and the reading pane.
		/// </summary>
		private int											m_SplitterHeight		= 3;

		/// <summary>
		/// While true, OnParentChanged loads configuration when the control gets a parent and saves
		/// it when the parent is removed.
		/// </summary>
		private bool										m_configActive			= true;

		// Components

		private TzFormCOAElement							coaElementForm;
		
		/// <summary>
		/// Supplies the COA list, the account areas used for the tabs and the element form;
		/// DoneControl clears its COASelected callback before disposing it, so it can no longer
		/// call GetCoaTreeView on a torn-down control.
		/// </summary>
		private TzCOATree									coaTree;

		// Components: GUI

		private TzToolStrip									toolbar;
		/// <summary>
		/// A CheckOnClick toggle; btn_Search_Click hands its new Checked value to SearchMode while
		/// searchLocker is held.
		/// </summary>
		private TzToolStripButton							btn_Search;
		/// <summary>
		/// Starts disabled; the AllowCounterMode setter enables it when the selected node is a
		/// counter, and the CounterMode setter swaps its text and check state.
		/// </summary>
		private TzToolStripButton							btn_CounterMode;
		/// <summary>
		/// Its Visible flag is set together with the separator at separatorIndex by
		/// StartBalanceProcessing, and its text depends on the selected account area.
		/// </summary>
		private TzToolStripButton							btn_EditStartBalance;

		/// <summary>
		/// Hidden until SearchMode(true). Its Visible flag serves as the "search is active" test in
		/// GetCoaTreeView, SearchMode, HideSearch, the F3 key and OnParentChanged.
		/// </summary>
		private Panel										searchPanel;
		/// <summary>
		/// Lays out the search row in five fixed columns: label, text box, Find, Cancel and a
		/// 20-pixel spacer.
		/// </summary>
		private TableLayoutPanel							tableLayoutPanel;
		private TzButton									btn_Cancel;
		private TzLabel										lbl_Input;
		/// <summary>
		/// Starts disabled; tb_SearchItem_TextChanged enables it once the trimmed text is not
		/// empty, and SearchMode reruns the search while it is enabled.
		/// </summary>
		private TzButton									btn_Find;
		/// <summary>
		/// Typing here searches as you type without recording visits; Return presses Find,
		/// Ctrl+Return presses Find and opens the match's properties, and Escape leaves search
		/// mode.
		/// </summary>
		private TextBox										tb_SearchItem;

		/// <summary>
		/// Created hidden with a placeholder text; a left mouse press on it opens the item chooser.
		/// </summary>
		private TzLabel										m_Header;
		/// <summary>
		/// Holds one TabPage per account area; each page's first control is the TreeView created
		/// for it, and the page Tag holds its TzAccountAreaDataRow.
		/// </summary>
		private TzTabControl								m_TabControl;

		/// <summary>
		/// Context menu shared by every TreeView that CreateTreeView builds; the control's own
		/// ContextMenuStrip, holding the account-area commands, is attached to the tab control
		/// instead.
		/// </summary>
		private TzContextMenuStrip							m_TreeMenu;
		/// <summary>
		/// Floating window whose Items[0] to Items[6] get the same images, in the same order, as
		/// the entries of the New submenu.
		/// </summary>
		private TzTreeItemChooser							m_ItemChooser;

		private ImageList									m_ImageList;
		/// <summary>
		/// Docked to the bottom between the tab control and the reading pane, so dragging it
		/// resizes the pane.
		/// </summary>
		private Splitter									m_Splitter;
		/// <summary>
		/// Shows the selected element's details; its layout is rebuilt by the Set*Mode methods and
		/// its values are filled by the Update*Data methods.
		/// </summary>
		private TzReadingPane								m_ReadingPane;

		/// <summary>
		/// Check state mirrors m_ItemChooser.Visible; SelectTreeNode and treeView_MouseDown resync
		/// it because the chooser can be closed by other means.
		/// </summary>
		private TzMenuItem								mi_ItemChooser;
		/// <summary>
		/// Its Checked value is the stored value of ReadingPaneVisible and decides whether
		/// selection changes request element data for the pane.
		/// </summary>
		private TzMenuItem								mi_Preview;
		/// <summary>
		/// Its Checked value is the stored value of IsShowInactivAccounts, which GetCoaTreeView
		/// sends with each view request.
		/// </summary>
		private TzMenuItem								mi_InactivAccounts;
		private TzMenuItem								mi_New;
		private TzMenuItem								mi_NewAccount;
		private TzMenuItem								mi_NewAccountGroup;
		private TzMenuItem								mi_NewAccountCopy;
		private TzMenuItem								mi_NewAccountMirror;
		private TzMenuItem								mi_NewCounter;
		private TzMenuItem								mi_NewComment;
		private TzMenuItem								mi_NewResult;
		/// <summary>
		/// Starts disabled; SelectTreeNode enables it and Delete when a node is selected and
		/// disables both when the selection is cleared.
		/// </summary>
		private TzMenuItem								mi_Properties;
		private TzMenuItem								mi_Delete;
		private TzMenuItem								mi_Export;
		/// <summary>
		/// Enabled by SelectTreeNode only while the selected node is a counter; its text and check
		/// are switched by the CounterMode setter.
		/// </summary>
		private TzMenuItem								mi_CounterMode;
		/// <summary>
		/// This item and the next two go into the control's own ContextMenuStrip, which the tab
		/// control uses, not into the tree menu.
		/// </summary>
		private TzMenuItem								mi_NewAccArea;
		private TzMenuItem								mi_AccProperties;
		private TzMenuItem								mi_DeleteAccArea;

		// Logic

		private TzHashTable									m_HashElements;
		/// <summary>
		/// Type whose layout is currently installed in the reading pane;
		/// Manager_OnCOAGetCOATreeItem rebuilds the layout when a reply has a different type, and
		/// SelectTreeNode resets it to No when the selection clears.
		/// </summary>
		private TzTreeItemType								m_CurrentType;

		/// <summary>
		/// Drop position relative to m_DragNode: Before, Middle (into a group) or Behind. Set from
		/// the cursor height by DragOver through ShowArray and by DragDrop, read by MoveNodes and
		/// DrawArray.
		/// </summary>
		private TreeItemPosition							m_WorkType;
		/// <summary>
		/// Floating preview of the dragged item, shown on DragEnter and moved on each DragOver 16
		/// pixels right of and below the cursor.
		/// </summary>
		private TzTreeDragItem								m_DragItem;
		/// <summary>
		/// Node the drop marker is drawn against; BeforeDrag clears it at the start of each drag.
		/// </summary>
		private TreeNode									m_DragNode;

		/// <summary>
		/// Locked between BeforeChangeClient and AfterChangeClient; ShowProperties does nothing
		/// while it is locked, so no element data is requested mid-switch.
		/// </summary>
		private TzEventLocker								m_LockClient			= new TzEventLocker(true);
		/// <summary>
		/// Held by GetData while it rebuilds the tabs so TabControl_Selecting does not reload a
		/// tree for the programmatic page selection; GetData loads the tree once at the end.
		/// </summary>
		private TzEventLocker								m_LockPage;
		/// <summary>
		/// While locked, SelectTreeNode returns at once (so SelectedNode assignments are ignored),
		/// and AfterExpand/AfterCollapse do not record expand states.
		/// </summary>
		private TzEventLocker								m_LockNode;
		/// <summary>
		/// While locked, the Delete and Return keys in ProcessDialogKey do not act on the selected
		/// node.
		/// </summary>
		private TzEventLocker								m_LockKeyDown;
		/// <summary>
		/// Locked for the duration of counter mode; ItemDrag and DragEnter then return immediately.
		/// </summary>
		private TzEventLocker								m_LockDrag;
		/// <summary>
		/// Set by a multi-click mouse press on a node with children; the next BeforeExpand or
		/// BeforeCollapse is cancelled and unlocks it, so a double click opens properties without
		/// toggling the node.
		/// </summary>
		private TzEventLocker								m_LockExpand;
		/// <summary>
		/// BeginUpdate calls TreeView.BeginUpdate only while this is unlocked, and EndUpdate calls
		/// TreeView.EndUpdate only when it is unlocked after its own Unlock, so calls made while
		/// already locked do not reach the TreeView again.
		/// </summary>
		private TzEventLocker								m_LockUpdate;

		/// <summary>
		/// Items already visited by a recording Find for the current search text. Search skips them
		/// to move to the next match, and when none is left it clears the list and starts over from
		/// a visited item.
		/// </summary>
		private Dictionary<int, TreeItem>					searchList				= new Dictionary<int, TreeItem>();
		/// <summary>
		/// Held while the toolbar button drives SearchMode, so SearchMode does not write the
		/// button's Checked value back.
		/// </summary>
		private TzEventLocker								searchLocker			= new TzEventLocker(true);
		/// <summary>
		/// Last search text, lowercased; a different text clears searchList so visiting starts
		/// again.
		/// </summary>
		private string										searchText				= string.Empty;

		private bool										m_CounterMode			= false;
		private bool										m_AllowCounterMode		= false;
		/// <summary>
		/// Reading-pane visibility saved when search starts and restored when it ends or when the
		/// parent changes during search.
		/// </summary>
		private bool										m_readingPaneVisible	= false;
		/// <summary>
		/// Toolbar index of the separator added right after btn_Search, that is 1;
		/// StartBalanceProcessing shows or hides it together with btn_EditStartBalance.
		/// </summary>
		private int											separatorIndex			= -1;

		/// <summary>
		/// Used by mi_Export_Click, which returns without exporting while it is null.
		/// </summary>
		public TzDataViewManager							dvManager				= null;


		/// <summary>
		/// When set, counter mode writes its caption to it and ExitFromCounterMode restores the
		/// localized caption.
		/// </summary>
		private UI ui;

		/// <summary>
		/// True only while Ctrl+Return presses Find, so btn_Find_Click opens the found item's
		/// properties.
		/// </summary>
		private bool isSpecSearch						= false;
		/// <summary>
		/// While true, AfterExpand and AfterCollapse do not record expand states, so the expand-all
		/// of search mode is not saved.
		/// </summary>
		private bool isExpandMode						= false;

		/// <summary>
		/// Taken from TzClient.Manager at construction; the manager event handlers are attached
		/// only when it was not null.
		/// </summary>
		TzClient manager;
		/// <summary>
		/// Maps a tree item ID to its pending row in dt_COATreeView, so expanding and then
		/// collapsing the same node leaves one row with the last state instead of two.
		/// </summary>
		private Dictionary<int, DataRow> hashItemStates	= new Dictionary<int, DataRow>();
		/// <summary>
		/// Pending expand/collapse changes named "COATreeViewState" with columns coaViewFID,
		/// coaTreeViewFID and state; StateProcessing sends it and replaces it with a new empty
		/// table.
		/// </summary>
		private DataTable dt_COATreeView;

		/// <summary>
		/// Set when a COAView reply contains a COATreeViewErrors table; errNode is the first node
		/// flagged with error value 1 or 2.
		/// </summary>
		private bool isExistErrors 						= false;
		private TreeNode errNode 						= null;
		
		/// <summary>
		/// These four values are read at the start of each GetCoaTreeView, after StateProcessing
		/// runs, so the next flush addresses the view and area that were on screen when the changes
		/// were recorded.
		/// </summary>
		private int coaID								= -1;
		private int coaViewID							= -1;
		private int accAreaID							= -1;
		private Guid clientGuid							= Guid.Empty;

		/// <summary>
		/// Indicates `show inactiv accounts`, autoreverting
		/// </summary>
		private bool _tempInactiveElements				= false;

		/// <summary>
		/// Points the control at the accounting help topic; DoneControl turns it off and disposes
		/// it.
		/// </summary>
		private TzHelpProvider helpProvider;
		#endregion

		#region Initialization

		public TzCOATreeView()
		{
			// All construction happens in InitControl, which also calls InitializeComponent.
			InitControl();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Supplies the COA list and account areas that GetData turns into tabs.
		/// </summary>
		public  TzCOATree COATree
		{
			get
			{
				return coaTree;
			}
		}

		public TzToolStrip ToolBar
		{
			get 
			{ 
				return toolbar; 
			}
		}

		public TzDataViewManager DataViewManager
		{
			get { return dvManager; }
			set { dvManager = value; }
		}

		public ImageList ImageList
		{
			get
			{
				return m_ImageList;
			}
		}

		/// <summary>
		/// Reads the current page's tree selection. The setter goes through SelectTreeNode so menus
		/// and the reading pane follow, which also means assignments are ignored while m_LockNode
		/// is locked.
		/// </summary>
		public TreeNode SelectedNode
		{
			get
			{
				if (Tree != null)
				{
					return Tree.SelectedNode;
				}
				return null;
			}
			set
			{
				SelectTreeNode(value);
			}
		}

		/// <summary>
		/// Null when no tab is selected.
		/// </summary>
		public TreeNodeCollection Nodes
		{
			get
			{
				if (Tree != null)
				{
					return Tree.Nodes;
				}
				return null;
			}
		}

		public TzTreeItemChooserButtons Items
		{
			get
			{
				return m_ItemChooser.Items;
			}
			set
			{
				m_ItemChooser.Items = value;
			}
		}

		/// <summary>
		/// Builds a new list on every call, so it is a snapshot that does not follow later changes
		/// to the tab control.
		/// </summary>
		public IReadOnlyList<TabPage> Pages
		{
			get
			{
				var ret = new List<TabPage>();
				foreach (TabPage page in m_TabControl.TabPages)
				{
					ret.Add(page);
				}
				return ret;
			}
		}

		/// <summary>
		/// Relies on each page's first control being its TreeView, which AddPage ensures by adding
		/// nothing else; null when no page is selected.
		/// </summary>
		public TreeView Tree
		{
			get
			{
				if (SelectedPage != null)
				{
					return (TreeView) SelectedPage.Controls[0];
				}
				return null;
			}
		}

		public TabPage SelectedPage
		{
			get
			{
				return m_TabControl.SelectedTab;
			}
			set
			{
				m_TabControl.SelectedTab = value;
			}
		}

		public TzReadingPane ReadingPane
		{
			get
			{
				return m_ReadingPane;
			}
		}

		/// <summary>
		/// Positions and shows the chooser before setting Visible, and keeps the menu check in
		/// step.
		/// </summary>
		public bool ItemChooserVisible
		{
			get
			{
				return m_ItemChooser.Visible;
			}
			set
			{
				if (value)
				{
					ShowItemChooser();
				}
				m_ItemChooser.Visible = value;
				mi_ItemChooser.Checked = value;
			}
		}

		/// <summary>
		/// Applies to the current page's tree only; other pages keep their own setting, which
		/// CreateTreeView starts at true.
		/// </summary>
		public override bool AllowDrop
		{
			get
			{
				if (Tree != null)
				{
					return Tree.AllowDrop;
				}
				return false;
			}
			set
			{
				if (Tree != null)
				{
					Tree.AllowDrop = value;
				}
			}
		}

		/// <summary>
		/// The getter reads the menu check rather than the pane, so the stored value and the pane's
		/// visibility are set together here.
		/// </summary>
		[TzConfigItemAttribute]
		public bool ReadingPaneVisible
		{
			get
			{
				return mi_Preview.Checked;
			}
			set
			{
				m_ReadingPane.Visible		= value;
				mi_Preview.Checked			= value;
			}
		}

		/// <summary>
		/// Stored only in the menu check; changing it has no effect on the tree until the next
		/// GetCoaTreeView.
		/// </summary>
		[TzConfigItemAttribute]
		public bool IsShowInactivAccounts
		{
			get
			{
				return mi_InactivAccounts.Checked;
			}
			set
			{
				mi_InactivAccounts.Checked	= value;
			}
		}

		/// <summary>
		/// The setter only switches button and menu text and check state; the locks, node states
		/// and reloads of counter mode are handled by EnterToCounterMode and ExitFromCounterMode.
		/// </summary>
		public bool CounterMode
		{
			get
			{
				return m_CounterMode;
			}
			set
			{
				// Skips the work when the value is unchanged.
				if (m_CounterMode != value)
				{
					m_CounterMode = value;
					if (value)
					{
						btn_CounterMode.TextID						= 21003;
						mi_CounterMode.TextID						= 23013;

                        mi_CounterMode.Checked						= true;
                        btn_CounterMode.Checked						= true;
                    }
					else
					{
                        btn_CounterMode.TextID                      = 21002;
                        mi_CounterMode.TextID                       = 23012;

                        mi_CounterMode.Checked						= false;
                        btn_CounterMode.Checked                     = false;
                    }
				}
			}
		}

		/// <summary>
		/// The setter enables or disables the toolbar button; the menu item is handled separately
		/// in SelectTreeNode.
		/// </summary>
		public bool AllowCounterMode
		{
			get
			{
				return m_AllowCounterMode;
			}
			set
			{
				if (m_AllowCounterMode != value)
				{
					m_AllowCounterMode				= value;
					btn_CounterMode.Enabled			= value;
				}
			}
		}

		public bool ConfigActive
		{
			get 
			{
				return m_configActive; 
			}
			set 
			{ 
				m_configActive = value;
			}
		}

		public UI UI
		{
			get
			{
				return ui;
			}
			set
			{
				ui = value;
			}
		}

		#endregion

		#region Initialization

		/// <summary>
		/// Builds the whole control. The order matters: m_ImageList must be filled before menu
		/// items and the item chooser read Images[n], m_TreeMenu must exist before CreateTreeView
		/// runs for a page, and InitializeComponent must run before the search controls get their
		/// TextID values.
		/// </summary>
		private void InitControl()
		{
			coaTree							= new TzCOATree();
			coaTree.TabIndex				= 0;
			coaTree.Dock					= DockStyle.Fill;
			// The element form comes from coaTree and gets a back reference here; drag settings,
			// COA settings and item loading all go through it.
			coaElementForm					= coaTree.FormCOAElement;
			coaElementForm.COATreeView		= this;

			// The numeric TextID values here and below are localization text IDs.
			toolbar = new TzToolStrip("COA")
            {
                Name                        = "Toolbar_COA",
                TextID                      = 21000,
            };

            btn_Search = new TzToolStripButton("Search")
			{
				CheckOnClick					= true,
				CheckState						= CheckState.Unchecked,
                TextID                          = 21005
			};
			// Toggling the button turns search mode on or off through SearchMode.
			btn_Search.Click				+= new EventHandler(btn_Search_Click);

			// Counter Mode Button

			btn_CounterMode = new TzToolStripButton("Enter To Counter Mode")
			{
				CheckOnClick					= true,
				CheckState						= CheckState.Unchecked,
                Enabled                         = false,
                Visible                         = true,
                TextID                          = 21002
			};
			// Clicking toggles counter mode through EnterToCounterMode or ExitFromCounterMode.
			btn_CounterMode.Click			+= new EventHandler(btn_CounterMode_OnClick);

            // Edit Start Balance button
            btn_EditStartBalance = new TzToolStripButton("");
            // Opens the starting-balance form for the current account area.
            btn_EditStartBalance.Click		+= new EventHandler(btn_EditStartBalance_Click);

			// Toolbar items

			toolbar.Items.Add(btn_Search);
			// Records the index the separator gets next, 1, since btn_Search is at index 0.
			separatorIndex = toolbar.Items.Count;
			toolbar.Items.Add("-");
			toolbar.Items.Add(btn_EditStartBalance);
			toolbar.Items.Add("-");
			toolbar.Items.Add(btn_CounterMode);

			// Context menu for add AccountArea on tabControl and tree

			mi_NewAccArea					= new TzMenuItem("New Account Area", new EventHandler(mi_NewAccArea_Click))
            {
                TextID                      = 22900
            };
			// Opens the account-area wizard filled with the current page's area.
			mi_AccProperties				= new TzMenuItem("Properties", new EventHandler(mi_RenameAccArea_Click))
            {
                TextID                      = 22901
            };
			mi_DeleteAccArea				= new TzMenuItem("Delete Account Area", new EventHandler(mi_DeleteAccArea_Click))
            {
                TextID                      = 22902
            };

			// This menu holds the account-area commands and is attached to the tab control below;
			// the tree uses m_TreeMenu instead.
			ContextMenuStrip				= new ContextMenuStrip();
			ContextMenuStrip.Name			= "ContextMenuStrip";

			ContextMenuStrip.Items.Add(mi_NewAccArea);
			ContextMenuStrip.Items.Add(mi_AccProperties);
			ContextMenuStrip.Items.Add(mi_DeleteAccArea);

			// DragItem

			m_DragItem						= new TzTreeDragItem(this);

			// Hashtable with all COATree items implements (IDragItem)

			m_HashElements					= new TzHashTable();

			// Locker

			m_LockPage						= new TzEventLocker(true);
			// Every locker starts with the same constructor argument as m_LockClient and
			// searchLocker.
			m_LockNode						= new TzEventLocker(true);
			m_LockKeyDown					= new TzEventLocker(true);
			m_LockDrag						= new TzEventLocker(true);
			m_LockExpand					= new TzEventLocker(true);
			m_LockUpdate					= new TzEventLocker(true);

			// Initializing controls

			SuspendLayout();

			// Icons for the tree, menus and item chooser; the index noted on each line below is
			// referenced by number elsewhere, so inserting an entry shifts all of them.
			this.m_ImageList				= TelbeNix.ImageListExtentions.Create();
			this.m_ImageList.ImageSize		= new Size(16, 16);

			// GetManifestResourceStream returns null for a name that is not embedded, so each name
			// must match an embedded resource exactly.
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccount.ico")));					//  0
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.AccountAdd.ico")));						//  1
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.AccountSub.ico")));						//  2
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccountCopy.ico")));					//  3
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.AccountCopyAdd.ico")));					//  4
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.AccountCopySub.ico")));					//  5
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAMirrorAccountMinus.ico")));			//  6
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.AccountMirrorAdd.ico")));				//  7
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.AccountMirrorSub.ico")));				//  8
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccountGroupClosed.ico")));			//  9
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.AccountGroupAdd.ico")));				// 10
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.AccountGroupSub.ico")));				// 11
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COACounter.ico")));					// 12
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.CounterAdd.ico")));						// 13
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.CounterSub.ico")));						// 14
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAResult.ico")));						// 15
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.ResultAdd.ico")));						// 16
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.ResultSub.ico")));						// 17
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAComment.ico")));						// 18
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.New.bmp")));								// 19
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Help.ico")));								// 20
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Delete.bmp")));								// 21
			this.m_ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAMirrorAccountPlus.ico")));		// 22

			// Context Menu

			mi_ItemChooser						= new TzMenuItem("Item Chooser", new EventHandler(cmTree_ItemChooser))
            {
                TextID                          = 23000
            };
			// With CheckOnClick the item toggles itself before cmTree_ItemChooser runs, so the
			// handler reads the new state.
			mi_ItemChooser.CheckOnClick			= true;
			mi_ItemChooser.Checked				= false;

			mi_Preview							= new TzMenuItem("Preview Pane", new EventHandler(cmTree_PreviewPane))
            {
				TextID                          = 23001
            };
			mi_Preview.CheckOnClick				= true;
			mi_Preview.Checked					= false;

            mi_InactivAccounts                  = new TzMenuItem("Show Inactiv Accounts", new EventHandler(cmTree_InactivAccounts))
            {
                TextID                          = 23014
            };
			mi_InactivAccounts.CheckOnClick		= true;
			mi_InactivAccounts.Checked			= false;

            // Parent of the New submenu; it has no handler of its own.
            mi_New                              = new TzMenuItem("New")
            {
                TextID                          = 23002,
                Image                           = m_ImageList.Images[19]
            };

            mi_NewAccount                       = new TzMenuItem("Account", new EventHandler(cmTree_NewAccount_Click))
            {
                TextID                          = 23005,
                Image                           = m_ImageList.Images[0]
            };

            mi_NewAccountCopy                   = new TzMenuItem("Account Copy", new EventHandler(cmTree_NewAccountCopy_Click))
            {
                TextID                          = 23007,
                Image                           = m_ImageList.Images[3]
            };
            mi_NewAccountGroup                  = new TzMenuItem("Account Group", new EventHandler(cmTree_NewAccountGroup_Click))
            {
                TextID                          = 23006,
                Image                           = m_ImageList.Images[9]
            };
            mi_NewComment                       = new TzMenuItem("Commentary Line", new EventHandler(cmTree_NewComment_Click))
            {
                TextID                          = 23008,
                Image                           = m_ImageList.Images[18]
            };
            mi_NewCounter                       = new TzMenuItem("Counter", new EventHandler(cmTree_NewCounter_Click))
            {
                TextID                          = 23009,
                Image                           = m_ImageList.Images[12]
            };
            mi_NewAccountMirror                 = new TzMenuItem("Mirror Account", new EventHandler(cmTree_NewAccountMirror_Click))
            {
                TextID                          = 23010,
                Image                           = m_ImageList.Images[6]
            };
            mi_NewResult                        = new TzMenuItem("Result", new EventHandler(cmTree_NewResult_Click))
            {
                TextID                          = 23011,
                Image                           = m_ImageList.Images[15]
            };
            // This order matches the order of the item chooser buttons, whose images are assigned
            // below.
            mi_New.DropDownItems.Add(mi_NewAccount);
			mi_New.DropDownItems.Add(mi_NewAccountCopy);
			mi_New.DropDownItems.Add(mi_NewAccountGroup);
			mi_New.DropDownItems.Add(mi_NewComment);
			mi_New.DropDownItems.Add(mi_NewCounter);
			mi_New.DropDownItems.Add(mi_NewAccountMirror);
			mi_New.DropDownItems.Add(mi_NewResult);

            // Starts disabled until a node is selected.
            mi_Properties                       = new TzMenuItem("Properties", new EventHandler(cmTree_Properties))
            {
                TextID                          = 23003,
                Image                           = m_ImageList.Images[20],
                Enabled                         = false
            };

            mi_Delete                           = new TzMenuItem("Delete", new EventHandler(cmTree_Delete))
            {
                TextID                          = 23004,
                Image                           = m_ImageList.Images[21]
            };

            // Starts disabled until a counter node is selected; CheckOnClick flips it before
            // cmTree_CounterMode decides which way to switch.
            mi_CounterMode                      = new TzMenuItem("Enter To Counter Mode", new EventHandler(cmTree_CounterMode))
            {
                CheckOnClick                    = true,
                Checked                         = false,
                TextID                          = 23012,
                Enabled                         = false
            };

            mi_Export                           = new TzMenuItem("Export", new EventHandler(mi_Export_Click))
            {
                TextID                          = 23250
            };

            // Attached to each page's TreeView by CreateTreeView.
            m_TreeMenu						= new TzContextMenuStrip();
			m_TreeMenu.Name					= "this.ContextMenuStrip";

			m_TreeMenu.Items.Add(mi_ItemChooser);
			m_TreeMenu.Items.Add(mi_Preview);
			m_TreeMenu.Items.Add(mi_InactivAccounts);
			m_TreeMenu.Items.Add("-");
			m_TreeMenu.Items.Add(mi_New);
			m_TreeMenu.Items.Add(mi_Properties);
			m_TreeMenu.Items.Add(mi_Delete);
			m_TreeMenu.Items.Add("-");
			m_TreeMenu.Items.Add(mi_CounterMode);
			m_TreeMenu.Items.Add("-");
			m_TreeMenu.Items.Add(mi_Export);

			// Item Chooser

			m_ItemChooser			= new TzTreeItemChooser(this);
			// Owned by the main form at first; OnParentChanged later makes the parent form its
			// owner.
			m_ItemChooser.Owner		= TzClient.MainForm;

			// Indexes 0 to 6 here use the same icons as the New submenu items, in the same order.
			m_ItemChooser.Items[0].Image = m_ImageList.Images[0];
			m_ItemChooser.Items[1].Image = m_ImageList.Images[3];
			m_ItemChooser.Items[2].Image = m_ImageList.Images[9];
			m_ItemChooser.Items[3].Image = m_ImageList.Images[18];
			m_ItemChooser.Items[4].Image = m_ImageList.Images[12];
			m_ItemChooser.Items[5].Image = m_ImageList.Images[6];
			m_ItemChooser.Items[6].Image = m_ImageList.Images[15];

			// Header

			m_Header				= new TzLabel();
			// The header stays hidden; its mouse handler opens the item chooser.
			m_Header.Name			= "m_Header";
			m_Header.Dock			= DockStyle.Top;
			m_Header.Location		= new System.Drawing.Point(0, 0);
			m_Header.Size			= new System.Drawing.Size(this.Width, m_HeaderHeight);
			m_Header.Text			= "Open Item Chooser...";
			m_Header.TextAlign		= ContentAlignment.MiddleLeft;
			m_Header.Visible		= false;

			// TabControl

			m_TabControl			= new TzTabControl();
			m_TabControl.Name		= "m_TabControl";
			m_TabControl.Dock		= DockStyle.Fill;
			m_TabControl.Location	= new System.Drawing.Point(0, m_Header.Bottom);
			// Starting size only; with DockStyle.Fill the layout engine sizes it from the
			// remaining space.
			m_TabControl.Size		= new System.Drawing.Size(this.Width, this.Height - m_HeaderHeight - m_ReadingPaneHeight - m_SplitterHeight);
			// Right-clicking a tab shows the account-area menu.
			m_TabControl.ContextMenuStrip	= ContextMenuStrip;

			// Splitter

			m_Splitter				= new Splitter();
			// Zero-width-in-tab-order splitter docked to the bottom above the reading pane.
			m_Splitter.Name			= "m_Splitter";
			m_Splitter.Dock			= DockStyle.Bottom;
			m_Splitter.Location		= new System.Drawing.Point(0, m_TabControl.Bottom);
			m_Splitter.Size			= new System.Drawing.Size(this.Width, m_SplitterHeight);
			m_Splitter.TabStop		= false;

			// ReadingPane

			m_ReadingPane						= new TzReadingPane();
			// The pane does not handle configuration itself; this control's configuration covers
			// its visibility.
			m_ReadingPane.ConfigActive			= false;
			m_ReadingPane.Name					= "COAReadingPane";
			m_ReadingPane.Dock					= DockStyle.Bottom;
			m_ReadingPane.Location				= new System.Drawing.Point(0, m_Splitter.Bottom);
			m_ReadingPane.Size					= new System.Drawing.Size(this.Width, m_ReadingPaneHeight);
			m_ReadingPane.IsButtonVisible		= false;
			m_ReadingPane.Visible				= true;

			// Adding Controls

			this.Controls.Add(m_Splitter);
			this.Controls.Add(m_ReadingPane);
			this.Controls.Add(m_TabControl);
			this.Controls.Add(m_Header);

			// Sorting Controls

			m_ReadingPane.SendToBack();

			// Resume layout control

			this.ResumeLayout(true);

			// Initializing linked handlers

			m_Header.MouseDown				+= new MouseEventHandler(m_Header_MouseDown);
			// Selecting a tab reloads its tree through TabControl_Selecting unless m_LockPage is
			// held.
			m_TabControl.Selecting			+= new TabControlCancelEventHandler(TabControl_Selecting);
			m_TabControl.SelectedIndexChanged += new EventHandler(TabControl_SelectedIndexChanged);
			m_ReadingPane.SettingsChanged	+= new EventHandler(ReadingPane_SettingsChanged);
			m_ReadingPane.OpenButtonClicked	+= new EventHandler(ReadingPane_OpenButtonClicked);

			// Initializing linked handlers with manager

			manager							= TzClient.Manager;

			// Server replies arrive as these manager events; DoneControl removes the same
			// handlers.
			if (manager != null)
			{
				manager.OnCOAMoveCOATreeView	+= new DataSetEventHandler(Manager_OnCOAMoveCOATreeView);
				manager.OnCOAStateCOATreeView	+= new DataSetEventHandler(Manager_OnCOAStateCOATreeView);
				manager.OnCOAGetCOATreeItem		+= new DataSetEventHandler(Manager_OnCOAGetCOATreeItem);
				manager.OnCOASetCOACounterDetails += new DataSetEventHandler(Manager_OnCOASetCOACounterDetails);
				manager.OnCOASaveAccountArea	+= new DataSetEventHandler(Manager_OnCOASaveAccountArea);
				manager.OnCOANewCOATreeItem		+= new DataSetEventHandler(Manager_OnCOANewCOATreeItem);
			}

			// These are static events on TzClient and keep a reference to this control until
			// DoneControl removes the handlers.
			TzClient.FiscalYearChanged	+= new EventHandler(TzClient_FiscalYearChanged);
			TzClient.BeforeChangeClient		+= new EventHandler(TzClient_BeforeChangeClient);
			TzClient.AfterChangeClient		+= new EventHandler(TzClient_AfterChangeClient);

			// Initializing component

			InitializeComponent();

			// Localize all controls

            Name = nameof(TzCOATreeView);

            // Set here because InitializeComponent has just created these controls.
            lbl_Input.TextID = 12107;
            btn_Find.TextID = 12108;
            btn_Cancel.TextID = 520001;

			helpProvider	= new TzHelpProvider();
			helpProvider.SetHelpKeyword(this, TzHelpTopic.ModuleAccounting);
		}

		/// <summary>
		/// Builds the search panel docked at the top and hidden: a label, the search text box, Find
		/// and Cancel buttons. Find starts disabled; the text box wires live search on TextChanged
		/// and Escape handling on PreviewKeyDown.
		/// </summary>
		private void InitializeComponent()
		{
			this.searchPanel						= new Panel();
			this.tableLayoutPanel					= new TableLayoutPanel();
			this.btn_Cancel							= new TzButton();
			this.lbl_Input							= new TzLabel();
			this.btn_Find							= new TzButton();
			this.tb_SearchItem						= new TextBox();
			this.searchPanel.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();

			// searchPanel

			this.searchPanel.BorderStyle			= BorderStyle.Fixed3D;
			this.searchPanel.Controls.Add(this.tableLayoutPanel);
			this.searchPanel.Dock					= DockStyle.Top;
			this.searchPanel.Location				= new System.Drawing.Point(0, 0);
			this.searchPanel.Name					= "searchPanel";
			this.searchPanel.Size					= new System.Drawing.Size(800, 33);
			this.searchPanel.TabIndex				= 0;
			this.searchPanel.Visible				= false;

			// tableLayoutPanel

			this.tableLayoutPanel.ColumnCount		= 5;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 400F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel.Controls.Add(this.btn_Cancel, 3, 0);
			this.tableLayoutPanel.Controls.Add(this.lbl_Input, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.btn_Find, 2, 0);
			this.tableLayoutPanel.Controls.Add(this.tb_SearchItem, 1, 0);
			this.tableLayoutPanel.Location			= new System.Drawing.Point(3, 3);
			this.tableLayoutPanel.Name				= "tableLayoutPanel";
			this.tableLayoutPanel.Padding			= new Padding(0, 2, 0, 0);
			this.tableLayoutPanel.RowCount			= 1;
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.Size				= new System.Drawing.Size(790, 24);
			this.tableLayoutPanel.TabIndex			= 4;

			// btn_Cancel

			this.btn_Cancel.BackColor				= SystemColors.Control;
			this.btn_Cancel.Dock					= DockStyle.Fill;
			this.btn_Cancel.Location				= new System.Drawing.Point(692, 2);
			this.btn_Cancel.Margin					= new Padding(0);
			this.btn_Cancel.Name					= "btn_Cancel";
			this.btn_Cancel.Size					= new System.Drawing.Size(92, 22);
			this.btn_Cancel.TabIndex				= 3;
			this.btn_Cancel.Text					= "Cancel";
			this.btn_Cancel.TextID					= 0;
			this.btn_Cancel.TooltipText				= "";
			this.btn_Cancel.UseVisualStyleBackColor	= true;
			this.btn_Cancel.Click					+= new EventHandler(this.btn_Cancel_Click);

			// lbl_Input

			this.lbl_Input.AutoEllipsis				= true;
			this.lbl_Input.AutoSize					= true;
			this.lbl_Input.Dock						= DockStyle.Fill;
			this.lbl_Input.Location					= new System.Drawing.Point(0, 2);
			this.lbl_Input.Margin					= new Padding(0);
			this.lbl_Input.Name						= "lbl_Input";
			this.lbl_Input.Size						= new System.Drawing.Size(200, 22);
			this.lbl_Input.TabIndex					= 0;
			this.lbl_Input.Text						= "Enter code or name";
			this.lbl_Input.TextAlign				= ContentAlignment.MiddleLeft;
			this.lbl_Input.TextID					= 0;
			this.lbl_Input.TooltipText				= "";

			// btn_Find

			this.btn_Find.BackColor					= SystemColors.Control;
			this.btn_Find.Dock						= DockStyle.Fill;
			this.btn_Find.Enabled					= false;
			this.btn_Find.Location					= new System.Drawing.Point(600, 2);
			this.btn_Find.Margin					= new Padding(0);
			this.btn_Find.Name						= "btn_Find";
			this.btn_Find.Size						= new System.Drawing.Size(92, 22);
			this.btn_Find.TabIndex					= 2;
			this.btn_Find.Text						= "Find";
			this.btn_Find.TextID					= 0;
			this.btn_Find.TooltipText				= "";
			this.btn_Find.UseVisualStyleBackColor	= true;
			this.btn_Find.Click						+= new EventHandler(this.btn_Find_Click);

			// tb_SearchItem

			this.tb_SearchItem.Dock					= DockStyle.Fill;
			this.tb_SearchItem.Location				= new System.Drawing.Point(204, 2);
			this.tb_SearchItem.Margin				= new Padding(4, 0, 4, 0);
			this.tb_SearchItem.Name					= "tb_SearchItem";
			this.tb_SearchItem.Size					= new System.Drawing.Size(392, 20);
			this.tb_SearchItem.TabIndex				= 1;
			this.tb_SearchItem.TextChanged			+= new EventHandler(this.tb_SearchItem_TextChanged);
			this.tb_SearchItem.PreviewKeyDown		+= new PreviewKeyDownEventHandler(this.tb_SearchItem_PreviewKeyDown);

			// TzCOATreeView

			this.Controls.Add(this.searchPanel);
			this.Name								= "TzCOATreeView";
			this.Size								= new System.Drawing.Size(800, 600);
			this.searchPanel.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Tear-down called from Dispose(true): removes client, control and manager event handlers,
		/// disposes the help provider, menus, item chooser, tab control, toolbar, tree and element
		/// form, and nulls most fields. Removing with new delegate instances works because
		/// delegates compare equal by target and method.
		/// </summary>
		private void DoneControl()
		{
			// Uninitializing linked handlers with Client

			TzClient.BeforeChangeClient	-= new EventHandler(TzClient_BeforeChangeClient);
			// These handlers were attached to static events, so removing them lets the control be
			// collected.
			TzClient.AfterChangeClient		-= new EventHandler(TzClient_AfterChangeClient);

			// Uninitializing linked handlers

			m_Header.MouseDown				-= new MouseEventHandler(m_Header_MouseDown);
			m_TabControl.Selecting			-= new TabControlCancelEventHandler(TabControl_Selecting);
			m_TabControl.SelectedIndexChanged -= new EventHandler(TabControl_SelectedIndexChanged);
			m_ReadingPane.SettingsChanged	-= new EventHandler(ReadingPane_SettingsChanged);
			m_ReadingPane.OpenButtonClicked	-= new EventHandler(ReadingPane_OpenButtonClicked);

			// Uninitializing linked handlers with manager

			if (manager != null)
			{
				manager.OnCOAMoveCOATreeView	-= new DataSetEventHandler(Manager_OnCOAMoveCOATreeView);
				manager.OnCOAStateCOATreeView	-= new DataSetEventHandler(Manager_OnCOAStateCOATreeView);
				manager.OnCOAGetCOATreeItem		-= new DataSetEventHandler(Manager_OnCOAGetCOATreeItem);
				manager.OnCOASetCOACounterDetails -= new DataSetEventHandler(Manager_OnCOASetCOACounterDetails);
				manager.OnCOASaveAccountArea	-= new DataSetEventHandler(Manager_OnCOASaveAccountArea);
				manager.OnCOANewCOATreeItem		-= new DataSetEventHandler(Manager_OnCOANewCOATreeItem);

				// Nulling the manager makes later null checks in this method skip the manager.
				manager							= null;
			}

			TzClient.FiscalYearChanged -= new EventHandler(TzClient_FiscalYearChanged);

			// Destroy help provider

			if (helpProvider != null)
			{
				// Turns off help for the control before the provider is disposed.
				helpProvider.SetShowHelp(this, false);
				helpProvider.Dispose();
				helpProvider	= null;
			}

			// Remove and destroy properties pane

			HideProperties();

			// Remove and destroy context menu

			if (this.ContextMenuStrip != null)
			{
				// Items are cleared before disposal; the item objects are disposed one by one
				// below.
				this.ContextMenuStrip.Items.Clear();
				this.ContextMenuStrip.Dispose();
				this.ContextMenuStrip	= null;
			}

			if (m_TreeMenu != null)
			{
				m_TreeMenu.Items.Clear();
				m_TreeMenu.Dispose();
				m_TreeMenu				= null;
			}

			if (mi_ItemChooser != null)
			{
				mi_ItemChooser.Dispose();
				mi_ItemChooser			= null;
			}

			if (mi_Preview != null)
			{
				mi_Preview.Dispose();
				mi_Preview				= null;
			}

			if (mi_InactivAccounts != null)
			{
				mi_InactivAccounts.Dispose();
				mi_InactivAccounts		= null;
			}
			
			if (mi_New != null)
			{
				mi_New.Dispose();
				mi_New					= null;
			}

			if (mi_NewAccount != null)
			{
				mi_NewAccount.Dispose();
				mi_NewAccount			= null;
			}

			if (mi_NewAccountGroup != null)
			{
				mi_NewAccountGroup.Dispose();
				mi_NewAccountGroup		= null;
			}

			if (mi_NewAccountCopy != null)
			{
				mi_NewAccountCopy.Dispose();
				mi_NewAccountCopy		= null;
			}

			if (mi_NewAccountMirror != null)
			{
				mi_NewAccountMirror.Dispose();
				mi_NewAccountMirror		= null;
			}

			if (mi_NewCounter != null)
			{
				mi_NewCounter.Dispose();
				mi_NewCounter			= null;
			}

			if (mi_NewComment != null)
			{
				mi_NewComment.Dispose();
				mi_NewComment			= null;
			}

			if (mi_NewResult != null)
			{
				mi_NewResult.Dispose();
				mi_NewResult			= null;
			}

			if (mi_Properties != null)
			{
				mi_Properties.Dispose();
				mi_Properties			= null;
			}

			if (mi_Delete != null)
			{
				mi_Delete.Dispose();
				mi_Delete				= null;
			}

			if (mi_CounterMode != null)
			{
				mi_CounterMode.Dispose();
				mi_CounterMode			= null;
			}

			if (mi_NewAccArea != null)
			{
				mi_NewAccArea.Dispose();
				mi_NewAccArea			= null;
			}

			if (mi_AccProperties != null)
			{
				mi_AccProperties.Dispose();
				mi_AccProperties		= null;
			}

			if (mi_DeleteAccArea != null)
			{
				mi_DeleteAccArea.Dispose();
				mi_DeleteAccArea		= null;
			}

			// Remove and destroy item chooser

			if (m_ItemChooser != null)
			{
				// Closed before disposal so the floating window leaves the screen.
				m_ItemChooser.Close();
				m_ItemChooser.Dispose();
			}

			if (m_TabControl != null)
			{
				// Disposing the tab control also disposes its pages and their trees.
				m_TabControl.Dispose();
				m_TabControl			= null;
			}

			// Destroy tool bar

			if (toolbar != null)
			{
				// The toolbar's items are cleared first; the buttons are disposed separately
				// below.
				toolbar.Items.Clear();
				toolbar.Dispose();
				toolbar					= null;
			}

			if (btn_Search != null)
			{
				btn_Search.Dispose();
				btn_Search				= null;
			}

			if (btn_CounterMode != null)
			{
				btn_CounterMode.Dispose();
				btn_CounterMode			= null;
			}

			if (btn_EditStartBalance != null)
			{
				btn_EditStartBalance.Dispose();
				btn_EditStartBalance	= null;
			}


			// Destroy main view
			if (coaTree != null)
			{
				// Clearing the callback stops coaTree from calling GetCoaTreeView on this control.
				coaTree.COASelected		= null;
				coaTree.Dispose();
				coaTree					= null;
			}

			// Destroy properties form

			if (coaElementForm != null)
			{
				// Breaks the back reference set in InitControl before the form is disposed.
				coaElementForm.COATreeView	= null;
				coaElementForm.Dispose();
				coaElementForm			= null;
			}
        }

        #endregion

        #region Local functions

		/// <summary>
		/// Returns true when dstNode is srcNode itself or any node in its subtree, searching depth
		/// first. Example: dragging group A onto its grandchild C finds C under A's child and
		/// returns true, so the move is rejected. A null dstNode matches nothing and returns false.
		/// </summary>
		private bool CheckRoot(TreeNode srcNode, TreeNode dstNode)
		{
			if (srcNode == dstNode)
			{
				return true;
			}
			foreach (TreeNode node in srcNode.Nodes)
			{
				if (CheckRoot(node, dstNode))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Turns a drop target and m_WorkType into InvokeNodeDragged arguments and returns whether
		/// the drop is accepted. DragOver calls it with send false to set the drag effect and stage
		/// the settings; DragDrop calls it with send true so OnItemDragged also sends the query.
		/// </summary>
		private bool MoveNodes(TreeNode src, TreeNode dst, bool send)
		{
			if (CheckRoot(src, dst))		// Prevent move node into child if node is a group
			{
				return false;
			}

			// An empty drop target means the end of the root level: parent -1 with action true.
			if (dst == null)
			{
				InvokeNodeDragged((src.Tag as TreeItem).ID, -1, src, null, Nodes, true, send);
				return true;
			}
	
			// In the calls below, action is true when the second ID names the group to insert into
			// (or -1 for the root) and false when it names the sibling the item should follow.
			TreeNode parentNode;
			TreeNode previousNode;

			switch (m_WorkType)
			{
				case TreeItemPosition.Before:
				{
					// The sibling before the target decides the placement: with none, the item
					// becomes the first child of the target's parent; otherwise it follows that
					// sibling. Example: dropping before the first child of group G passes G's ID
					// with action true.
					previousNode = m_DragNode.PrevNode;
					parentNode = dst.Parent;
					if (previousNode == null)
					{
						// Equality with the parent group leaves the item where it is, so the case
						// falls through to false.
						if (src != parentNode)
						{
							if (parentNode == null)
							{
								InvokeNodeDragged((src.Tag as TreeItem).ID, -1, src, null, Nodes, true, send);
								return true;
							}
							InvokeNodeDragged((src.Tag as TreeItem).ID, (parentNode.Tag as TreeItem).ID, src, null, parentNode.Nodes, true, send);
							return true;
						}
					}
					else
					{
						// When the dragged node already is the sibling just before the target, the
						// drop would not change anything and is rejected.
						if (src != previousNode)
						{
							if (parentNode == null)
							{
								InvokeNodeDragged((src.Tag as TreeItem).ID, (previousNode.Tag as TreeItem).ID, src, previousNode, Nodes, false, send);
								return true;
							}
							InvokeNodeDragged((src.Tag as TreeItem).ID, (previousNode.Tag as TreeItem).ID, src, previousNode, parentNode.Nodes, false, send);
							return true;
						}
					}
					break;
				}
				// Middle is only chosen for groups and places the item as the first child of the
				// target.
				case TreeItemPosition.Middle:
				{
					if (src != dst)
					{
						InvokeNodeDragged((src.Tag as TreeItem).ID, (dst.Tag as TreeItem).ID, src, null, dst.Nodes, true, send);
						return true;
					}
					break;
				}
				// Behind places the item right after the target among the target's siblings.
				case TreeItemPosition.Behind:
				{
					parentNode = dst.Parent;
					// The target itself is passed as the reference node for the placement.
					TreeNode nextNode = dst;
	
					if (src != dst)
					{
						if (parentNode == null)
						{
							InvokeNodeDragged((src.Tag as TreeItem).ID, (dst.Tag as TreeItem).ID, src, nextNode, Nodes, false, send);
							return true;
						}
						InvokeNodeDragged((src.Tag as TreeItem).ID, (dst.Tag as TreeItem).ID, src, nextNode, parentNode.Nodes, false, send);
						return true;
					}
					break;
				}
			}
			// Reached when the drop would not move the item or when m_WorkType is No.
			return false;
		}

		/// <summary>
		/// Writes the new parent ID into the item's Info and stores a copy of a TzCOADragInfo on
		/// the element form, where OnItemDragged reads it. This runs on every DragOver too, so Info
		/// changes even when the drag is later abandoned.
		/// </summary>
		private void InvokeNodeDragged(int ID, int ParentID, TreeNode source, TreeNode parentNode, TreeNodeCollection destination, bool action, bool send)
		{
			TreeItem treeItem										= source.Tag as TreeItem;

			(treeItem.Info)["parentID"].Value						= ParentID;

			// A copy is stored, so later changes to dragInfo do not affect the form's settings.
			TzCOADragInfo dragInfo									= new TzCOADragInfo(source, destination, ID, ParentID, parentNode, treeItem.Info, action);
			coaElementForm.COADragSettings							= dragInfo.Copy();

			// Without send, only the staged settings change; nothing is sent.
			if (send)
			{
				OnItemDragged();
			}
		}

		/// <summary>
		/// Creates a detached TreeItem and node of the given type and stages it as if dropped: at
		/// the root when nothing is selected, otherwise right after the selected node in the
		/// selected node's own collection.
		/// </summary>
		private void CreateElement(TzTreeItemType type, bool send)
		{
			TreeItem treeItem										= new TreeItem(type);

			TreeNode node											= new TreeNode();
			node.Tag												= treeItem;

			TreeNode selnode										= SelectedNode;
			// No selection: the new item goes to the root with parent -1 and action true.
			if (selnode == null)
			{
				InvokeNodeDragged((node.Tag as TreeItem).ID, -1, node, null, Nodes, true, send);
				return;
			}

			TreeNode parentNode										= selnode.Parent;
			// A root-level selection uses the root collection, since the selected node has no
			// parent.
			if (parentNode == null)
			{
				InvokeNodeDragged((node.Tag as TreeItem).ID, (selnode.Tag as TreeItem).ID, node, selnode, Nodes, false, send);
				return;
			}

			InvokeNodeDragged((node.Tag as TreeItem).ID, (selnode.Tag as TreeItem).ID, node, selnode, parentNode.Nodes, false, send);
		}

		/// <summary>
		/// Builds a one-row COATreeView table from the staged drag settings. A coaTreeViewID of -1
		/// sends COAAdd with the COA, account area, type and placement ID; any other value sends
		/// COAMove with source, destination and action. No reply is read here; the tree changes
		/// through the manager's events.
		/// </summary>
		private void OnItemDragged()
		{
			if (coaElementForm.COADragSettings.coaTreeViewID == -1)
			{
				TzQuery query										= new TzQuery(this, TzCommand.COAAdd);

				DataTable table										= query.DS.Tables.Add("COATreeView");
				table.Columns.Add("coaFID",							typeof(int));
				table.Columns.Add("accAreaFID",						typeof(int));
				table.Columns.Add("coaTreeViewID",					typeof(int));
				table.Columns.Add("type",							typeof(byte));

				DataRow row											= table.NewRow();
				row["coaFID"]										= (coaElementForm.COASettings)["coaID"].IntValue;
				row["accAreaFID"]									= (coaElementForm.COASettings)["accAreaID"].IntValue;
				row["type"]											= coaElementForm.COADragSettings.COATreeItemInfo.Type;
				// For an add, the placement ID staged by CreateElement (a group or a preceding
				// sibling) goes into the coaTreeViewID column.
				row["coaTreeViewID"]								= coaElementForm.COADragSettings.parentID;
				table.Rows.Add(row);

				manager.Query(query);
				query.Dispose();
			}
			else
			{

				TzQuery query										= new TzQuery(this, TzCommand.COAMove);

				DataTable table										= query.DS.Tables.Add("COATreeView");
				table.Columns.Add("coaFID",							typeof(int));
				table.Columns.Add("coaTreeViewID_Src",				typeof(int));
				table.Columns.Add("coaTreeViewID_Dst",				typeof(int));
				table.Columns.Add("action",							typeof(bool));

				DataRow row											= table.NewRow();
				row["coaFID"]										= (coaElementForm.COASettings)["coaID"].IntValue;
				row["coaTreeViewID_Src"]							= coaElementForm.COADragSettings.coaTreeViewID;
				row["coaTreeViewID_Dst"]							= coaElementForm.COADragSettings.parentID;
				// The action flag tells the move whether the destination ID is a group to insert
				// into or a sibling to follow.
				row["action"]										= coaElementForm.COADragSettings.action;
				table.Rows.Add(row);

				manager.Query(query);
				query.Dispose();
			}
		}

		/// <summary>
		/// Moves the drop marker: the old marker is erased while m_DragNode and m_WorkType still
		/// describe it, then the fields change and the new marker is drawn. A null node only
		/// erases.
		/// </summary>
		private void ShowArray(TreeNode node, TreeItemPosition type)
		{
			if (node != null)
			{
				if (m_DragNode != null)
				{
					DrawArray(false);
					m_DragNode											= node;
					m_WorkType											= type;
					DrawArray(true);
				}
				else
				{
					m_DragNode											= node;
					m_WorkType											= type;
					DrawArray(true);
				}
			}
			else
			{
				if (m_DragNode != null)
				{
					DrawArray(false);
					m_DragNode											= node;
					m_WorkType											= type;
				}
			}
		}

		/// <summary>
		/// Erases the marker but keeps m_DragNode and m_WorkType, which DragDrop sets again anyway.
		/// </summary>
		private void HideArray()
		{
			if (m_DragNode != null)
			{
				DrawArray(false);
			}
		}

		/// <summary>
		/// Paints the drop marker directly on the tree through CreateGraphics, so any repaint of
		/// the tree wipes it; state false paints the same shapes in the tree's BackColor to erase
		/// them. A line marks the insertion edge and an arrow pointing left sits d pixels right of
		/// the widest relevant node.
		/// </summary>
		private void DrawArray(bool state)
		{
			Graphics graphics											= Tree.CreateGraphics();

			Color color													= state ? Color.LimeGreen : Tree.BackColor;

			SolidBrush brush											= new SolidBrush(color);
			Pen pen														= new Pen(color, 1);

			Point point													= Point.Empty;
			// The arrow is 12 pixels wide and 6 pixels high on each side of its tip; d keeps it 8
			// pixels clear of the node text.
			int w														= 12;				// Width of arrow
			int h														= 6;				// Height of arrow
			int d														= 8;				// Margin for arrow
			int m_ImageWidth											= m_ImageList.ImageSize.Width;
			GraphicsPath path;

			switch (m_WorkType)
			{
				// Line along the top edge of the target, started one icon width left of the label
				// so it covers the icon. Example: Bounds.Left 40 with 16-pixel icons starts the
				// line at x 23 and makes it Bounds.Width + 16 long.
				case TreeItemPosition.Before:
				{
					TreeNode node										= m_DragNode;
					TreeNode prevNode									= m_DragNode.PrevVisibleNode;

					int right											= node.Bounds.Right;
					if (prevNode != null)
					{
						// The arrow goes after the wider of the target and the node shown above
						// it, so it does not cover either label.
						int v1											= node.Bounds.Right;
						int v2											= prevNode.Bounds.Right;
						right											= v1 < v2 ? v2 : v1;
					}

					int width											= m_DragNode.Bounds.Width + m_ImageWidth;
					int height											= m_DragNode.Bounds.Height;

					Point p1											= new Point(node.Bounds.Left - m_ImageWidth - 1, node.Bounds.Top);
					Point p2											= new Point(p1.X + width, p1.Y);
					point												= new Point(right + d, p2.Y);

					graphics.DrawLine(pen, p1, p2);

					break;
				}
				// Middle draws no line; the arrow points at the middle of the target's right edge.
				case TreeItemPosition.Middle:
				{
					int width											= m_DragNode.Bounds.Width;
					int height											= m_DragNode.Bounds.Height;

					Point p1											= new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Top);
					Point p2											= new Point(m_DragNode.Bounds.Right, m_DragNode.Bounds.Bottom);
					point												= new Point(p1.X + d, (p1.Y + p2.Y) / 2);
					break;
				}
				case TreeItemPosition.Behind:
				{
					// A leaf or collapsed group gets a line on its bottom edge; an expanded group
					// gets the line under its last direct child, so the marker sits after the
					// visible group.
					if ((m_DragNode.Tag as TreeItem).IsElement || !m_DragNode.IsExpanded)
					{
						TreeNode node									= m_DragNode;
						TreeNode nextNode								= m_DragNode.NextVisibleNode;

						int right										= node.Bounds.Right;
						if (nextNode != null)
						{
							int v1										= node.Bounds.Right;
							int v2										= nextNode.Bounds.Right;
							right										= v1 < v2 ? v2 : v1;
						}

						int width										= m_DragNode.Bounds.Width + m_ImageWidth;
						int height										= m_DragNode.Bounds.Height;

						Point p1										= new Point(node.Bounds.Left - m_ImageWidth - 1, node.Bounds.Bottom);
						Point p2										= new Point(p1.X + width, p1.Y);
						point											= new Point(right + d, p2.Y);

						graphics.DrawLine(pen, p1, p2);
					}
					else
					{
						int count										= m_DragNode.Nodes.Count;
						TreeNode node									= m_DragNode;
						// Uses the last direct child's own row; that child's descendants are not
						// considered.
						TreeNode lastSubNode							= (count > 0) ? m_DragNode.Nodes[count - 1] : null;

						int right										= node.Bounds.Right;
						int bottom										= node.Bounds.Bottom;

						if (lastSubNode != null)
						{
							int v1										= node.Bounds.Right;
							int v2										= lastSubNode.Bounds.Right;
							right										= v1 < v2 ? v2 : v1;

							bottom										= lastSubNode.Bounds.Bottom;
						}

						int width										= m_DragNode.Bounds.Width;
						int height										= m_DragNode.Bounds.Height;

						Point p1										= new Point(node.Bounds.Left - m_ImageWidth - 1, bottom);
						Point p2										= new Point(right, p1.Y);
						point											= new Point(right + d, p2.Y);

						graphics.DrawLine(pen, p1, p2);
					}
					break;
				}
			}

			// Example with point (100, 50): the square spans x 106 to 112 and y 48 to 53, and the
			// triangle runs from its tip at (100, 50) to a base at x 106 from y 44 to 56.
			path														= new GraphicsPath();
			path.AddPolygon(new Point[]																	// Path of square
			{
				new Point(point.X + w / 2,	point.Y - h / 3),
				new Point(point.X + w,		point.Y - h / 3),
				new Point(point.X + w,		point.Y + h / 3 + 1),
				new Point(point.X + w / 2,	point.Y + h / 3 + 1),
				new Point(point.X + w / 2,	point.Y - h / 3)
			});
			path.AddPolygon(new Point[]																	// Path of triangle
			{
				new Point(point.X,			point.Y),
				new Point(point.X + w / 2,	point.Y - h),
				new Point(point.X + w / 2,	point.Y + h),
				new Point(point.X,			point.Y)
			});
			// Both polygons are filled as one region.
			graphics.FillRegion(brush, new Region(path));

			brush.Dispose();
			pen.Dispose();
			graphics.Dispose();
		}

		/// <summary>
		/// A counter-mode click cycles the clicked node's state from UserIgnored to UserRequired to
		/// UserNotAllowed and back; comment nodes keep their state. The COASetCOACounter request
		/// carries the counter (the selected node) and the clicked node; the node itself is changed
		/// by Manager_OnCOASetCOACounterDetails.
		/// </summary>
		private void ProcessCounterMode(TreeNode node)
		{
			// In counter mode BeforeSelect cancels selection changes, so the selected node is the
			// counter whose details are being edited.
			TreeItem treeItem										= SelectedNode.Tag as TreeItem;
			TreeItem counterItem									= node.Tag as TreeItem;

			TzTreeItemState newState								= counterItem.State;
			
			if (counterItem.Info.Type != TzTreeItemType.Comment)
			{
				switch (counterItem.State)
				{
					case TzTreeItemState.UserIgnored:		newState = TzTreeItemState.UserRequired; break;
					case TzTreeItemState.UserRequired:		newState = TzTreeItemState.UserNotAllowed; break;
					case TzTreeItemState.UserNotAllowed:	newState = TzTreeItemState.UserIgnored; break;
				}
			}

			TzQuery query											= new TzQuery(this, TzCommand.COASetCOACounter);

			DataTable table											= query.DS.Tables.Add("CounterDetail");
			table.Columns.Add("coaTreeViewFID",						typeof(int));
			table.Columns.Add("counterFID",							typeof(int));
			table.Columns.Add("state",								typeof(int));

			DataRow row												= table.NewRow();
			row["counterFID"]										= treeItem.ID;
			row["coaTreeViewFID"]									= counterItem.ID;
			row["state"]											= newState;
			table.Rows.Add(row);

			manager.Query(query);
			query.Dispose();
		}

		/// <summary>
		/// Central selection routine: sets the tree selection, updates menu and toolbar enablement,
		/// and refreshes the reading pane when the preview is on. Returns at once while m_LockNode
		/// is held.
		/// </summary>
		private void SelectTreeNode(TreeNode node)
		{
			if (m_LockNode.Locked)
			{
				return;
			}
			// Locking here makes the AfterSelect raised by the assignment below return immediately
			// instead of running this method twice.
			m_LockNode.Lock();
			m_LockKeyDown.Lock();

			if (SelectedNode != node)
			{
				Tree.SelectedNode		= node;
			}

			if (node != null)
			{
				// Counter mode can be entered only while a counter node is selected.
				if ((node.Tag as TreeItem).IsCounter)
				{
					mi_CounterMode.Enabled			= true;
					AllowCounterMode				= true;
				}
				else
				{
					mi_CounterMode.Enabled			= false;
					AllowCounterMode				= false;
				}
				mi_Properties.Enabled					= true;
				mi_Delete.Enabled						= true;
				mi_ItemChooser.Checked					= m_ItemChooser.Visible;

				if (mi_Preview.Checked)
				{
					// Passes whether the element form is currently visible as showForm; the item
					// data for the reading pane is requested through ShowProperties.
					ShowProperties(node, coaElementForm.Visible);
				}
			}
			else
			{
				mi_CounterMode.Enabled			= false;
				mi_Properties.Enabled			= false;
				mi_Delete.Enabled				= false;

				AllowCounterMode				= false;

				// Resetting the type makes the next element reply rebuild the pane layout, and
				// SetDefaultMode empties the pane.
				m_CurrentType					= TzTreeItemType.No;
				SetDefaultMode();
			}
			m_LockNode.Unlock();
			m_LockKeyDown.Unlock();
		}

		/// <summary>
		/// Sets the item's state, reapplies its saved IsOpen by expanding or collapsing, and
		/// rereads item.ImageIndex after the change so the icon reflects it.
		/// </summary>
		private void SetTreeItemState(TreeNode node, TzTreeItemState state)
		{
			TreeItem item = node.Tag as TreeItem;
			item.State = state;
			if (item.IsOpen)
			{
				node.Expand();
			}
			else
			{
				node.Collapse();
			}
			node.ImageIndex = item.ImageIndex;
			node.SelectedImageIndex = item.ImageIndex;
		}

		/// <summary>
		/// Depth first: the node is set to UserIgnored, then each child subtree.
		/// </summary>
		private void ResetTreeItemState(TreeNode currNode)
		{
			SetTreeItemState(currNode, TzTreeItemState.UserIgnored);

			foreach (TreeNode node in currNode.Nodes)
			{
				ResetTreeItemState(node);
			}
		}

		/// <summary>
		/// Resets every node of the current page inside one BeginUpdate/EndUpdate pair.
		/// </summary>
		private void ResetTreeItemState()
		{
			BeginUpdate();
			foreach (TreeNode node in Nodes)
			{
				ResetTreeItemState(node);
			}
			EndUpdate();
			
		}

		/// <summary>
		/// Records a node's new expanded state for the next StateProcessing flush. hashItemStates
		/// keeps one row per item, so the last change wins: expanding and then collapsing item 42
		/// leaves a single row with state false.
		/// </summary>
		private void ExpandOrCollapseTreeNode(TreeNode node, bool state)
		{
			if (node != null)
			{
				TreeItem item = node.Tag as TreeItem;
				DataRow row;
				if (hashItemStates.ContainsKey(item.ID))
				{
					row = hashItemStates[item.ID];
				}
				else
				{
					row = dt_COATreeView.NewRow();
					dt_COATreeView.Rows.Add(row);
					hashItemStates.Add(item.ID, row);
				}
				row["coaViewFID"]		= coaViewID;
				row["coaTreeViewFID"]	= item.ID;
				row["state"]			= state;
			}
		}

		/// <summary>
		/// Deletes an element after confirmation. Groups with children get a stronger warning, and
		/// an item whose Type is 1 with a non-zero BalancePY or Balance needs a second
		/// confirmation. COARemove runs synchronously, and on success each returned ID is removed
		/// from m_HashElements, searchList and the tree.
		/// </summary>
		private void DeleteTreeItem(TreeNode node)
		{
			if (node != null)
			{
				DialogResult result		= DialogResult.OK;
				TreeItem item			= node.Tag as TreeItem;
				if (item.IsGroup && node.Nodes.Count > 0)
				{
					result			= MessageBox.Show(this, 
						TzLocalization.CreateToolTipText(12106, "The group you want to delete contains other elements.{x}Do you really want to delete the group and all items in it?"), 
						TzLocalization.CreateText(12106, "Deleting Account Group ..."), 
						MessageBoxButtons.OKCancel, 
						MessageBoxIcon.Exclamation);
				}
				else
				{
					result				= MessageBox.Show(this, 
						TzLocalization.CreateText(12100, "Delete COA Element?"), 
						TzLocalization.CreateText(12101, "Deleting COA Element ..."), 
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Question);
				}
				
				// Runs only after the first confirmation; the second dialog can still cancel.
				if (result == DialogResult.OK && item.Info[TzCOATreeViewFilter.Type].IntValue == 1) {
					if ((item.Info[TzCOATreeViewFrnFilter.BalancePY].DecimalValue != 0) || 
						(item.Info[TzCOATreeViewFrnFilter.Balance].DecimalValue != 0)) {
						result			= MessageBox.Show(this, 
							TzLocalization.CreateToolTipText(12113, "Balance of previous year is not empty. {x}Do you really want to remove account?"), 
							TzLocalization.CreateText(12113, "Deleting Account..."), 
							MessageBoxButtons.OKCancel, 
							MessageBoxIcon.Exclamation);
					}
				}

				if (result == DialogResult.OK)
				{
					using (TzQuery query = new TzQuery(this, TzCommand.COARemove))
					{
						DataTable coaTreeViewTable					= query.DS.Tables.Add("COATreeView");
						coaTreeViewTable.Columns.Add("coaTreeViewID", typeof(int));

						DataRow coaTreeViewRow						= coaTreeViewTable.NewRow();		
						// The server is addressed by the coaTreeViewID stored in the item's Info.
						coaTreeViewRow["coaTreeViewID"]				= item.Info["coaTreeViewID"].IntValue;
						coaTreeViewTable.Rows.Add(coaTreeViewRow);

						// Synchronous call; the reply is read below.
						using (TzQuery zQuery = manager.ProcessQuery(query, false))
						{
							if (TzCommandError.Ok == zQuery.Result)
							{
								BeginUpdate();
								m_LockNode.Lock();
								m_LockKeyDown.Lock();
								try
								{
									DataTable dt = zQuery.DS.Tables["COATreeView"];
									var listRemovedItem = new List<TreeItem>();
									// The reply lists the removed rows, which can include a
									// group's descendants; rows whose ID is not on the current
									// page are skipped for removal from the hash.
									foreach (DataRow dr in dt.Rows)
									{
										var removedRow = new TzCOATreeViewDataRow(dr);
										if (m_HashElements.ContainsKey(removedRow.ID))
										{
											item = (TreeItem)m_HashElements[removedRow.ID];
											listRemovedItem.Add(item);
											m_HashElements.Remove(removedRow.ID);
										}
										if (searchList.ContainsKey(removedRow.ID))
										{
											searchList.Remove(removedRow.ID);
										}
									}


									// Sorts by subtree size, smallest first, so leaves are removed
									// before the groups that hold them. Example: group G with
									// child A counts 2 and A counts 1, so A's node goes first.
									listRemovedItem.Sort(new TreeItemComparer());
									while (listRemovedItem.Count > 0)
									{
										listRemovedItem[0].Node.Remove(); 
										listRemovedItem.RemoveAt(0);
									}
									// Remembers the selection left after the removals; the
									// assignment to null runs while m_LockNode is held, and the
									// finally block reselects after unlocking so SelectTreeNode
									// runs for it.
									node = SelectedNode;
									SelectedNode							= null;
								}
								finally
								{
									m_LockNode.Unlock();
									m_LockKeyDown.Unlock();
									SelectedNode = node;
									EndUpdate();
									TreeFocus();
								}
							}
							
							// The reply is handed to the manager whether or not the removal
							// succeeded.
							manager.GenerateEvents(zQuery);
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts a drag session: closes the element form, focuses the tree, locks selection and
		/// key handling, and resets the marker state. AfterDrag releases the locks on DragLeave or
		/// DragDrop.
		/// </summary>
		private void BeforeDrag()
		{
			if (coaElementForm != null && coaElementForm.Visible)
			{
				coaElementForm.Close();
			}
			TreeFocus();
			m_LockNode.Lock();
			m_LockKeyDown.Lock();
			m_DragNode					= null;
			m_WorkType					= TreeItemPosition.No;
		}

		/// <summary>
		/// Ends a drag session: erases the marker, hides the preview, releases the locks taken by
		/// BeforeDrag and refocuses the tree.
		/// </summary>
		private void AfterDrag()
		{
			HideArray();
			m_DragItem.Hide();
			m_LockNode.Unlock();
			m_LockKeyDown.Unlock();
			TreeFocus();
		}

		/// <summary>
		/// Builds the TreeView for one tab; they all share the image list and m_TreeMenu. Every
		/// handler attached here must be removed again in RemoveTreeView.
		/// </summary>
		private TreeView CreateTreeView()
		{
			TreeView treeView										= new TreeView();

			treeView.AllowDrop										= true;
			treeView.HideSelection									= false;
			treeView.BorderStyle									= BorderStyle.None;
			treeView.Dock											= DockStyle.Fill;
			treeView.ImageList										= this.m_ImageList;
			treeView.ContextMenuStrip								= m_TreeMenu;

			treeView.ItemDrag										+= new ItemDragEventHandler(treeView_ItemDrag);
			treeView.DragEnter										+= new DragEventHandler(treeView_DragEnter);
			treeView.DragOver										+= new DragEventHandler(treeView_DragOver);
			treeView.DragLeave										+= new EventHandler(treeView_DragLeave);
			treeView.DragDrop										+= new DragEventHandler(treeView_DragDrop);

			treeView.MouseDown										+= new MouseEventHandler(treeView_MouseDown);
			treeView.MouseDoubleClick								+= new MouseEventHandler(treeView_MouseDoubleClick);

			treeView.BeforeSelect									+= new TreeViewCancelEventHandler(treeView_BeforeSelect);
			treeView.AfterSelect									+= new TreeViewEventHandler(treeView_AfterSelect);
			treeView.BeforeExpand									+= new TreeViewCancelEventHandler(treeView_BeforeExpand);
			treeView.AfterExpand									+= new TreeViewEventHandler(treeView_AfterExpand);
			treeView.BeforeCollapse									+= new TreeViewCancelEventHandler(treeView_BeforeCollapse);
			treeView.AfterCollapse									+= new TreeViewEventHandler(treeView_AfterCollapse);

			return treeView;
		}

		/// <summary>
		/// Detaches exactly the handlers that CreateTreeView attached.
		/// </summary>
		private void RemoveTreeView(TreeView treeView)
		{
			treeView.ItemDrag										-= new ItemDragEventHandler(treeView_ItemDrag);
			treeView.DragEnter										-= new DragEventHandler(treeView_DragEnter);
			treeView.DragOver										-= new DragEventHandler(treeView_DragOver);
			treeView.DragLeave										-= new EventHandler(treeView_DragLeave);
			treeView.DragDrop										-= new DragEventHandler(treeView_DragDrop);

			treeView.MouseDown										-= new MouseEventHandler(treeView_MouseDown);
			treeView.MouseDoubleClick								-= new MouseEventHandler(treeView_MouseDoubleClick);

			treeView.BeforeSelect									-= new TreeViewCancelEventHandler(treeView_BeforeSelect);
			treeView.AfterSelect									-= new TreeViewEventHandler(treeView_AfterSelect);
			treeView.BeforeExpand									-= new TreeViewCancelEventHandler(treeView_BeforeExpand);
			treeView.AfterExpand									-= new TreeViewEventHandler(treeView_AfterExpand);
			treeView.BeforeCollapse									-= new TreeViewCancelEventHandler(treeView_BeforeCollapse);
			treeView.AfterCollapse									-= new TreeViewEventHandler(treeView_AfterCollapse);
		}

		/// <summary>
		/// Shows the edit-start-balance button and its separator only in the first fiscal year, and
		/// picks the button text from the selected area's balanceOrNominal flag. Requires a
		/// selected page whose Tag is a TzAccountAreaDataRow.
		/// </summary>
		private void StartBalanceProcessing()
		{
			// (1) Visible
			btn_EditStartBalance.Visible = toolbar.Items[separatorIndex].Visible
                = TzClient.IsFirstFiscalYear;

			// (2) TextID
            btn_EditStartBalance.TextID = (SelectedPage.Tag as TzAccountAreaDataRow)["balanceOrNominal"].BooleanValue
                ? 21006
                : 21004;
        }
		#endregion

		#region Functions
			
		/// <summary>
		/// Loads the COA list, rebuilds one tab per account area, selects the first tab and writes
		/// its accAreaID into COASettings, then loads that tab's tree. Returns Unknown without
		/// coaTree, or the GetCOAList error as is.
		/// </summary>
		public TzCommandError GetData()
		{
			if (coaTree == null)
			{
				return TzCommandError.Unknown;
			}

			TzCommandError result = coaTree.GetCOAList();
			if (result != TzCommandError.Ok)
			{
				return result;
			}

			// From now on, selecting a COA in coaTree reloads the tree view.
			coaTree.COASelected = new ResultEventHandler(GetCoaTreeView);
			// Clear search list
			SearchReset();
			//
			m_HashElements.Clear();
			// Held while pages are cleared, added and selected, so TabControl_Selecting does not
			// reload the tree for the first page; the tree is loaded once by the return call.
			m_LockPage.Lock();
			ClearPages();
			foreach (TzAccountAreaDataRow item in coaTree.AccAreas)
			{
				AddPage(item);
			}

			if (Pages.Count > 0)
			{
				SelectedPage = Pages[0];	// -> TzTabControl_Selecting
				TzAccountAreaDataRow info = SelectedPage.Tag as TzAccountAreaDataRow;
				coaElementForm.COASettings["accAreaID"].Value = info["accAreaID"].IntValue;
			}
			m_LockPage.Unlock();

			return GetCoaTreeView();
		}

		public TzCommandError GetCoaTreeView()
		{
			return GetCoaTreeView(true);
		}

		/// <summary>
		/// Flushes pending expand states, requests COAView for the current COA, view and area, and
		/// rebuilds the current page from the reply. Rows are linked by cols, which maps a group or
		/// comment ID to its child collection, so a row must come after its parent: rows G(10) then
		/// A(11, group 10) put A under G.
		/// </summary>
		public TzCommandError GetCoaTreeView(bool isCoaTreeViewRequired)
		{
			// Runs before the IDs below are refreshed, so the flush uses the view and area that
			// were shown when the changes were recorded.
			StateProcessing();

			clientGuid						= manager.Client[TzClientFilter.GUID].GuidValue;

			coaID							= coaElementForm.COASettings["coaID"].IntValue;
			coaViewID						= coaElementForm.COASettings["coaViewID"].IntValue;
			accAreaID						= coaElementForm.COASettings["accAreaID"].IntValue;
			TzCommandError result							= TzCommandError.Ok;

			isExistErrors					= false;
			errNode							= null;

			using (TzQuery query = new TzQuery(this, TzCommand.COAView))
			{
				DataTable coaTreeViewTable	= query.DS.Tables.Add("COATreeView");
				coaTreeViewTable.Columns.Add("coaFID",						typeof(int));
				coaTreeViewTable.Columns.Add("coaViewFID",					typeof(int));
				coaTreeViewTable.Columns.Add("accAreaFID",					typeof(int));
				coaTreeViewTable.Columns.Add("isCoaTreeViewRequired",		typeof(bool));
				coaTreeViewTable.Columns.Add("IsShowInactivAccounts",		typeof(bool));

				DataRow coaTreeViewRow		= coaTreeViewTable.NewRow();
				coaTreeViewRow["coaFID"]	= coaID;
				coaTreeViewRow["coaViewFID"]= coaViewID;
				// The existing note states the area ID is expected to be non-zero here.
				coaTreeViewRow["accAreaFID"]= accAreaID;	// accAreaFID != 0
				coaTreeViewRow["isCoaTreeViewRequired"]	= isCoaTreeViewRequired;
				coaTreeViewRow["IsShowInactivAccounts"]	= IsShowInactivAccounts;
				coaTreeViewTable.Rows.Add(coaTreeViewRow);

				using (TzQuery zQuery = manager.ProcessQuery(query))
				{
					result					= zQuery.Result;
					isExistErrors			= false;

					// Without a selected page there is no tree to fill, so the reply is returned
					// as is.
					if (Tree == null)
					{
						return result;
					}

					if (result != TzCommandError.Ok)
					{
						// On an error the current page is emptied.
						Tree.Nodes.Clear();
						return result;
					}

					SearchReset();

					// Leaving counter mode first releases its locks and resets node states before
					// the rebuild.
					if (CounterMode)
					{
						ExitFromCounterMode();
					}
					
					HideProperties();

					// Held through the rebuild so expand and collapse calls are not recorded and
					// selection changes are ignored.
					m_LockNode.Lock();
					m_LockKeyDown.Lock();
					errNode					= null;

					DataTable coaTreeViewDT			= zQuery.DS.Tables["COATreeView"];
					DataTable coaTreeViewStateDT	= zQuery.DS.Tables["COATreeViewState"];
					isExistErrors			= zQuery.DS.Tables.Contains("COATreeViewErrors");

					var wrongTypeNodes					= new List<TreeNode>();

					BeginUpdate();
					try
					{
						if (coaTreeViewDT != null)
						{
							// The page's nodes and the ID map are rebuilt from scratch.
							Nodes.Clear();
							m_HashElements.Clear();

							int groupID					= 0;

							TreeNodeCollection col		= Nodes;
							Dictionary<int, TreeNodeCollection>	cols		= new Dictionary<int, TreeNodeCollection>();
							cols.Add(groupID, col);

							foreach (DataRow row in coaTreeViewDT.Rows)
							{
								var treeColor			= Color.Black;

								TreeItem treeItem		= new TreeItem();
								treeItem.Info.Import(row, false);
								treeItem.Update();

								m_HashElements.Add(treeItem.ID, treeItem);

								// When the row's GroupID is not a known collection, col keeps the
								// collection used by the previous row; in debug mode such nodes
								// are painted green.
								if (cols.ContainsKey(treeItem.GroupID))
								{
									col					= cols[treeItem.GroupID];
								}
								else
								{
									if (TzTypesSettings.isDebugMode)
									{
										treeItem.Node.BackColor = Color.Green;
									}
								}

								// An account is flagged when its sign is false and its type is a
								// balance sheet type, or its sign is true and its type is a profit
								// and loss type; flagged nodes turn red and are listed for the
								// warning below.
								var accType				= (TzAccountTypeEnum)treeItem.Info[TzCOATreeViewFrnFilter.AccountType].IntValue;
								var acSign				= treeItem.Info[TzCOATreeViewFrnFilter.Sign].BooleanValue;

								if (((!acSign) && ((accType == TzAccountTypeEnum.BalanceSheetActive) || (accType == TzAccountTypeEnum.BalanceSheetPassive))) ||
									(( acSign) && ((accType == TzAccountTypeEnum.ProfitAndLossStatementNegativ) || (accType == TzAccountTypeEnum.ProfitAndLossStatementPositiv))))
								{
									wrongTypeNodes.Add(treeItem.Node);
									treeColor			= Color.Red;
								}

								// Inactive items are also drawn red.
								if (treeItem.Info[TzCOATreeViewFrnFilter.IsInactiv].BooleanValue)
								{
									treeColor			= Color.Red;
								}

								col.Add(treeItem.Node);

								// Groups and comments get their own child collection so later rows
								// can be attached to them.
								if (treeItem.IsGroup || treeItem.IsComment)
								{
									if (!cols.ContainsKey(treeItem.ID))
									{
										cols.Add(treeItem.ID, treeItem.Node.Nodes);
									}

									if (treeItem.IsOpen)
									{
										treeItem.Node.Expand();
									}
									else
									{
										treeItem.Node.Collapse();
									}
								}

								// Error value 1 paints the node yellow and 2 paints it red; the
								// first flagged node becomes errNode.
								if (isExistErrors)
								{
									if (treeItem.Info[TzCOATreeViewFrnFilter.Errors].IntValue == 1)
									{
										treeItem.Node.BackColor = Color.Yellow;
										if (errNode == null)
										{
											errNode = treeItem.Node;
										}
									}

									if (treeItem.Info[TzCOATreeViewFrnFilter.Errors].IntValue == 2)
									{
										treeItem.Node.BackColor	= Color.Red;
										if (errNode == null)
										{
											errNode			= treeItem.Node;
										}
									}
								}

								treeItem.Node.ForeColor = treeColor;
							}
						}

						// Every item is first marked open, then the states in the reply override
						// that; items absent from the state table stay open. ResetTreeItemState
						// then sets each node to UserIgnored and applies IsOpen.
						if (coaTreeViewStateDT != null)
						{
							foreach (TreeItem treeItem in m_HashElements.Values)
							{
								treeItem.IsOpen = true;
							}
							foreach (DataRow row in coaTreeViewStateDT.Rows)
							{
								int id						= (int) row["coaTreeViewFID"];
								bool state					= (bool) row["state"];
								TreeNode node				= FindTreeNode(id);
								if (node != null)
								{
									(node.Tag as TreeItem).IsOpen = state;
								}
							}
							ResetTreeItemState();
						}

						// In search mode the new tree is expanded completely and its first node
						// selected.
						if (searchPanel.Visible)
						{
							ExpandMode(true);
						}
					}
					finally
					{
						EndUpdate();
					}
					SelectedNode				= null;

					m_LockNode.Unlock();
					m_LockKeyDown.Unlock();

					// For a master COA, creating account copies is disabled in both the item
					// chooser and the New menu.
					bool isMaster					= coaElementForm.COASettings["isMaster"].BooleanValue;
					m_ItemChooser.Items[1].Enabled	= !isMaster;
					mi_NewAccountCopy.Enabled		= !isMaster;

					// Selecting after the locks are released lets SelectTreeNode update menus and
					// the pane.
					if (Nodes.Count > 0)
					{
						SelectedNode				= Nodes[0];
					}
					TreeFocus();
					
					// Edit Start Balance
					StartBalanceProcessing();

					// With error rows the first flagged node is selected and shown; the wrong-type
					// check below is skipped by the early return.
					if (isExistErrors)
					{
						if (errNode != null)
						{
							SelectedNode	= errNode;
							SelectedNode.EnsureVisible();
						}

						// The prompt is deferred to Application.Idle so it appears after current
						// message processing; the handler removes itself first so it runs once.
						// Confirming verifies the client and reloads the tree.
						EventHandler handler = null;
						handler = (sender, e) =>
						{
							Application.Idle -= handler;

							if (MessageBox.Show(this, TzLocalization.CreateText(12112, "TreeView contains elements with wrong positions. It is stronlgy recommended to verify client.{x}Do you want verify client now?"), TzLocalization.CreateText(12111, "COA TreeView"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
							{
								manager.VerifyClient(true);
								GetCoaTreeView(true);
							}
						};

						Application.Idle += handler;

						return result;
					}

					// Selects the first wrongly typed account and defers a warning that lists the
					// codes, then opens that account's properties.
					if (wrongTypeNodes.Count > 0)
					{
						SelectedNode = wrongTypeNodes[0];
						SelectedNode.EnsureVisible();

						var wrongCodes					= new StringBuilder();
						// Joins the codes with ", ", so codes 1000 and 2000 become "1000, 2000".
						wrongTypeNodes.ForEach(x => 
							wrongCodes.Append((wrongCodes.Length == 0 ? "" : ", ") + (x.Tag as TreeItem).Code)
						);

						EventHandler handler = null;
						handler = (sender, e) =>
						{
							Application.Idle -= handler;

							MessageBox.Show(this, TzLocalization.CreateText(12116, "Following account(s) have wrong account type:{x}'{0}'{x}Please change account type manually", wrongCodes), TzLocalization.CreateText(12111, "COA TreeView"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							ShowProperties(wrongTypeNodes[0], true);
						};

						Application.Idle += handler;

						return result;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Sends recorded expand states, if any, as a COATreeViewStateProcessing request together
		/// with the client GUID and one-row COAView and AccountArea tables carrying the cached IDs.
		/// Afterwards the old table is disposed and a new empty one is created, so later changes
		/// start a new batch.
		/// </summary>
		public void StateProcessing()
		{
			if (this.hashItemStates.Count > 0)
			{
				using (TzQuery query		= new TzQuery(this, TzCommand.COATreeViewStateProcessing))
				{
					// The pending table itself is added to the request.
					query.DS.Tables.Add(dt_COATreeView);

					DataTable clientTable	= query.DS.Tables.Add("Client");
					clientTable.Columns.Add("GUID", typeof(System.Guid));
					clientTable.Rows.Add(new object[] { clientGuid });

					TzDataTable dataTable	= new TzDataTable(TzTable.COAView);
					TzDataRow dataRow 		= dataTable.NewRow();
					dataRow.ID				= coaViewID;
					dataTable.Rows.Add(dataRow);
					query.DS.Tables.Add(dataTable.Export(TzFilter.EmptyFilter | TzCOAViewFilter.ID));

					dataTable				= new TzDataTable(TzTable.AccountArea);
					dataRow					= dataTable.NewRow();
					dataRow.ID				= accAreaID;
					dataTable.Rows.Add(dataRow);
					query.DS.Tables.Add(dataTable.Export(TzFilter.EmptyFilter | TzAccountAreaFilter.ID));

					manager.ProcessQuery(query);
				}
				// Cleared because its rows belong to the table being replaced below.
				this.hashItemStates.Clear();
			}

			if (dt_COATreeView != null)
			{
				dt_COATreeView.Dispose();
				dt_COATreeView = null;
			}
			// Also creates the first table, since it is null before the first call.
			dt_COATreeView					= new DataTable("COATreeViewState");
			dt_COATreeView.Columns.Add("coaViewFID",				typeof(int));
			dt_COATreeView.Columns.Add("coaTreeViewFID",			typeof(int));
			dt_COATreeView.Columns.Add("state",						typeof(bool));
        }

        /// <summary>
        /// Sends the area row without reading a reply; the tab's title and tag are updated by
        /// Manager_OnCOASaveAccountArea.
        /// </summary>
        public void SaveCOAAccountArea(TzAccountAreaDataRow accAreaInfo)
        {
			using (TzQuery query						= new TzQuery(this, TzCommand.COAEditAccountArea))
            {
                query.DS.Tables.Add(accAreaInfo.ExportToDataTable());
                manager.Query(query);
            }
        }

        /// <summary>
        /// Asks for confirmation, removes the area synchronously, then finds the tab whose
        /// accAreaID matches the reply, selects another tab and removes the matching one. Nothing
        /// happens to the tabs when the reply is not Ok or the control was disposed during the
        /// call; a missing tab raises an exception.
        /// </summary>
        public void DeleteCOAAccountArea(TzAccountAreaDataRow accAreaInfo)
		{
			DialogResult result							= MessageBox.Show(this, 
				TzLocalization.CreateToolTipText(12110, "Delete Account Area?"), 
				TzLocalization.CreateText(12110, "Deleting Account Area ..."), 
				MessageBoxButtons.OKCancel, 
				MessageBoxIcon.Question);

			if (result != DialogResult.OK)
			{
				return;
			}

			using (TzQuery query						= new TzQuery(this, TzCommand.COARemoveAccountArea))
			{
				query.DS.Tables.Add(accAreaInfo.ExportToDataTable());

				using (TzQuery zQuery = manager.ProcessQuery(query))
				{
					if (zQuery.Result != TzCommandError.Ok || IsDisposed)
					{
						return;
					}
					
					DataRow accAreaRow			= zQuery.DS.Tables["AccountArea"].Rows[0];
					int accAreaID				= (int)accAreaRow["accAreaID"];

					TabPage page				= Pages.Where(p => (p.Tag as TzAccountAreaDataRow)["accAreaID"].IntValue == accAreaID).FirstOrDefault();

					if (page == null)
						throw new Exception("Account Area not found");

					// Picks the first other tab, or null when the deleted area has the only tab.
					TabPage lastPage			= Pages.Where(p => p != page).FirstOrDefault();

					// Selecting the other tab first loads its tree through TabControl_Selecting
					// before the old page goes.
					SelectedPage				= lastPage;

					RemovePage(page);
				}
			}
		}

        /// <summary>
        /// Stages a new element after the selection and sends the add request.
        /// </summary>
        public void CreateElement(TzTreeItemType type)
		{
			CreateElement(type, true);
		}

		/// <summary>
		/// Stages the same settings as CreateElement without sending anything.
		/// </summary>
		public void UpdateDragSettings(TzTreeItemType type)
		{
			CreateElement(type, false);
		}

		public void BeginUpdate()
		{
			if (m_LockUpdate.Unlocked && Tree != null)
			{
				Tree.BeginUpdate();
			}
			m_LockUpdate.Lock();
		}

		public void EndUpdate()
		{
			m_LockUpdate.Unlock();
			if (m_LockUpdate.Unlocked && Tree != null)
			{
				Tree.EndUpdate();
			}
		}

		public void TreeFocus()
		{
			if (Tree != null)
			{
				Tree.Focus();
			}
		}

		/// <summary>
		/// Expects a point in the current tree's client coordinates.
		/// </summary>
		public TreeNode GetNodeAt(Point mp)
		{
			return Tree.GetNodeAt(mp);
		}

		public bool IsBoundsNode(TreeNode node, Point p)
		{
			// The bounds are widened 20 pixels to the left to include the icon. Example: bounds
			// (40, 10, 60, 16) become (20, 10, 80, 16), so a click at (25, 15) on the icon counts.
			return new Rectangle(node.Bounds.Left - 20, node.Bounds.Top, node.Bounds.Width + 20, node.Bounds.Height).Contains(p);
		}

		public Image GetImage(int index)
		{
			// Returns null for an index past the end of the list.
			if (m_ImageList.Images.Count > index)
			{
				return m_ImageList.Images[index];
			}
			return null;
		}

		public TreeNode FindTreeNode(int id)
		{
			// Searches the current page's items only.
			if (m_HashElements.ContainsKey(id))
			{
				return (m_HashElements[id] as TreeItem).Node;
			}
			return null;
		}

		/// <summary>
		/// Opens the area wizard modally with a new empty area row, or a copy of the current page's
		/// area when isNew is false; the tabs are not changed here.
		/// </summary>
		public void AccountAreaWizard(bool isNew)
		{
			TzAccAreaWizard dialog							= new TzAccAreaWizard();
			TzAccountAreaDataRow info						= new TzAccountAreaDataRow();
			if (!isNew)
			{
				if (SelectedPage != null && SelectedPage.Tag != null)
				{
					(SelectedPage.Tag as TzAccountAreaDataRow).CopyTo(info);
				}
			}

			dialog.AccountAreaInfo							= info;
			dialog.ShowDialog(TzClient.MainForm);
			dialog.Dispose();
		}

		/// <summary>
		/// Requests the selected counter's details, switches inactive accounts on if needed
		/// (reloading and reselecting the counter by ID), locks selection, keys and dragging, marks
		/// each listed node UserRequired or UserNotAllowed, and sets CounterMode.
		/// </summary>
		public void EnterToCounterMode()
		{
			if (SelectedNode == null)
			{
				return;
			}

			TreeItem treeItem								= SelectedNode.Tag as TreeItem;
			// The counter is identified by the coaTreeViewID stored in its Info, which survives
			// the reload below.
			int treeItemID									= (treeItem.Info)["coaTreeViewID"].IntValue;

			using (TzQuery query							= new TzQuery(this, TzCommand.COAViewCounterInfo))
			{
				DataTable table = query.DS.Tables.Add("CounterDetail");
				table.Columns.Add("counterFID",				typeof(int));

				DataRow row									= table.NewRow();
				row["counterFID"]							= treeItemID;
				table.Rows.Add(row);

				using (TzQuery zQuery = manager.ProcessQuery(query))
				{
					if (zQuery.Result != TzCommandError.Ok) 
					{ 
						return; 
					}

					if (!IsShowInactivAccounts)
					{
						// Inactive accounts are switched on so all nodes the counter refers to can
						// be shown; _tempInactiveElements remembers to switch them off again.
						IsShowInactivAccounts					= true;
						this._tempInactiveElements		= true;
						SelectedNode							= null;

						GetCoaTreeView(true);

						if (m_HashElements.ContainsKey(treeItemID))
						{
							SelectedNode						= (m_HashElements[treeItemID] as TreeItem).Node;	
						}
					}

					m_LockNode.Lock();
					m_LockKeyDown.Lock();
					m_LockDrag.Lock();

					// Hides the selection highlight so the per-node state icons stand out while
					// the counter stays selected.
					Tree.FullRowSelect = false;
					Tree.HideSelection = true;

					// Load Counter Data
					DataTable counterDT							= zQuery.DS.Tables["CounterDetail"];

					BeginUpdate();
					foreach (DataRow counterRow in counterDT.Rows)
					{
						int id									= (int)counterRow["coaTreeViewFID"];
						TreeNode counterNode					= FindTreeNode(id);
						// A true state maps to UserRequired and false to UserNotAllowed; unlisted
						// nodes keep UserIgnored from the last reset.
						TzTreeItemState state					= (bool)counterRow["state"] ? TzTreeItemState.UserRequired : TzTreeItemState.UserNotAllowed;

						SetTreeItemState(counterNode, state);
					}
					EndUpdate();

					CounterMode								= true;
					if (this.ui != null)
						this.ui.DataCaption					= "Counter Mode ( " + treeItem.Node.Text + " )";
				}
			}
		}

		/// <summary>
		/// Leaves counter mode: resets node states, restores selection display, caption and locks,
		/// and reselects the counter. If inactive accounts were switched on only for counter mode,
		/// they are switched off and the tree reloaded, reselecting by coaTreeViewID.
		/// </summary>
		public void ExitFromCounterMode()
		{
			TreeNode node									= SelectedNode;

			// States are reset while the locks are still held.
			ResetTreeItemState();
			Tree.FullRowSelect								= true;
			Tree.HideSelection								= false;
			CounterMode										= false;

			if (this.ui != null)
				this.ui.DataCaption							= TzLocalization.GetLocalization(this.ui.DataCaptionID).Text;

			m_LockNode.Unlock();
			m_LockKeyDown.Unlock();
			m_LockDrag.Unlock();

			// Reselecting after unlocking lets SelectTreeNode run; the next line expects a
			// selected node.
			SelectedNode									= node;
			int treeItemID									= (SelectedNode.Tag as TreeItem).Info["coaTreeViewID"].IntValue;

			if (_tempInactiveElements)
			{
				_tempInactiveElements						= false;
				IsShowInactivAccounts						= false;

				GetCoaTreeView(true);

				if (m_HashElements.ContainsKey(treeItemID))
				{
					SelectedNode							= (m_HashElements[treeItemID] as TreeItem).Node;
				}
			}
		}

		public void ShowItemChooser()
		{
			Point point;
			// The first showing places the chooser at the tab control's top right, converted to
			// screen coordinates; later showings reuse its last location. Example: tab control
			// Right 800, Top 20 and chooser width 150 give client point (650, 20).
			if (m_ItemChooser.Location == Point.Empty)
			{
				point								= new Point(m_TabControl.Right - m_ItemChooser.Width, m_TabControl.Top);
				point								= this.PointToScreen(point);
			}
			else
			{
				point								= m_ItemChooser.Location;
			}
			m_ItemChooser.Show(point);
		}

		public void HideItemChooser()
		{
			m_ItemChooser.Hide();
			mi_ItemChooser.Checked					= false;
		}

		public void ShowProperties(TreeNode node, bool showForm)
		{
			// Requests item data only with a node, an element form, no client change in progress
			// and a parent; the form loads the item by ID and its reply updates the pane through
			// Manager_OnCOAGetCOATreeItem.
			if (node != null && coaElementForm != null && m_LockClient.Unlocked)
			{
				if (this.Parent != null)
				{
					TreeItem item						= (TreeItem)node.Tag;
					int selectedIndex					= m_TabControl.SelectedIndex;

					coaElementForm.GetTreeItem(showForm, false, item.ID);
				}
			}
		}

		public void HideProperties()
		{
			if (coaElementForm != null)
			{
				coaElementForm.Hide();
			}
		}

		/// <summary>
		/// true expands the whole tree and selects its first node; false re-applies each group's
		/// saved IsOpen. isExpandMode stays true from expanding until a restore finishes, so these
		/// programmatic changes are not recorded as user states.
		/// </summary>
		public void ExpandMode(bool enabled)
		{
			if (Tree == null)
			{
				return;
			}
			if (enabled)
			{
				if (!isExpandMode)
				{
					isExpandMode				= true;
				}
				BeginUpdate();

				Tree.ExpandAll();

				if (Nodes.Count > 0)
				{
					SelectedNode				= Nodes[0];
				}
				Tree.Focus();

				EndUpdate();
			}
			else
			{
				if (!isExpandMode)
				{
					isExpandMode= true;
				}

				BeginUpdate();
				
				// Each value produced by enumerating m_HashElements is used as a key into it.
				foreach (int itemView in m_HashElements)
				{
					TreeItem treeItem			= m_HashElements[itemView] as TreeItem;
					// Only items with IsGroup are restored here.
					if (treeItem.IsGroup)
					{
						if (treeItem.IsOpen)
						{
							treeItem.Node.Expand();
						}
						else
						{
							treeItem.Node.Collapse();
						}
					}
				}

				EndUpdate();

				isExpandMode = false;
			}
		}

		public void SearchReset()
		{
			searchList.Clear();
		}

		public void SearchMode(bool search)
		{
			// When the toolbar button started this call, searchLocker is held and its Checked
			// state is left alone.
			if (searchLocker.Unlocked)
			{
				btn_Search.Checked			= search;
			}
			if (search == true)
			{
				// Starting search clears visited matches, saves and hides the reading pane,
				// expands everything and shows the search bar.
				if (!searchPanel.Visible)
				{
					// Reset ...
					SearchReset();

					// Preserve visible of reading pane
					m_readingPaneVisible	= ReadingPaneVisible;
					ReadingPaneVisible		= false;

					ExpandMode(true);
					searchPanel.Visible		= true;
				}
				// Each call with true, including repeats, selects the box text and reruns a
				// non-recording search while Find is enabled.
				tb_SearchItem.SelectAll();
				tb_SearchItem.Focus();

				if (btn_Find.Enabled == true)
				{
					string text				= tb_SearchItem.Text.Trim();
					Search(text, false);
				}
			}
			else if (search == false)
			{
				// Leaving search restores the groups' saved expand states before hiding the bar.
				if (searchPanel.Visible)
				{
					ExpandMode(false);
					searchPanel.Visible		= false;
				}

				// visibility of reading pane restore
				ReadingPaneVisible			= m_readingPaneVisible;
				// With the pane back on, it is refreshed for the selection or emptied when there
				// is none.
				if (ReadingPaneVisible)
				{
					if (SelectedNode == null)
					{
						SetDefaultMode();
					}
					else
					{
						TreeItem item		= SelectedNode.Tag as TreeItem;
						coaElementForm.GetTreeItem(item.ID);
					}
				}
			}
			if (SelectedNode != null)
			{
				SelectedNode.EnsureVisible();
			}
		}

		/// <summary>
		/// Case-insensitive search in three passes: code starts with the text, then name contains
		/// it, then node text contains it. The first item not yet in searchList is selected and
		/// returned; withFocus records it, so repeating a search steps through matches, and once
		/// all are visited the list restarts from the first entry its enumerator yields.
		/// </summary>
		public TreeItem Search(string text, bool withFocus)
		{
			// Search hides the reading pane while it runs.
			ReadingPaneVisible	= false;

			text = text.ToLower();
			// A new text forgets visited matches.
			if(text != searchText)
			{
				SearchReset();
				searchText = text;
			}

			// An empty text returns null after any reset above.
			if(string.IsNullOrEmpty(text))
				return null;
			for (var type = 0; type <= 2; type++)
			{
				foreach (int itemView in m_HashElements)
				{
					var founded	= false;

					TreeItem item		= m_HashElements[itemView] as TreeItem;
					// The node text is the default and is used by the third pass.
					var found = item.Node.Text.ToLower();
					if (type == 0)
					{
						found = item.Info[TzCOATreeViewFilter.Code].StringTrimValue.ToLower();
						founded = found.StartsWith(text);
					}
					else if (type == 1)
					{
						found = item.Info[TzCOATreeViewFilter.Name].StringTrimValue.ToLower();
						founded = found.Contains(text);
					}
					else
						founded = found.Contains(text);

					// Returning on the first unvisited match keeps the pass priority: a code match
					// wins over a name match.
					if(founded && !searchList.ContainsKey(item.ID))
						return SearchCore(item, withFocus);
				}

			}

			// Reached when every match is already visited: the list is cleared and the first entry
			// reselected, so a further Find moves to the next match again.
			if(searchList.Count > 0)
			{
				var enumer = searchList.GetEnumerator();
				enumer.MoveNext();
				TreeItem item = enumer.Current.Value;
				SearchReset();
				return SearchCore(item, withFocus);
			}
			return null;
		}

		/// <summary>
		/// Selects the item; only a recording search adds it to searchList and moves focus to the
		/// tree.
		/// </summary>
		private TreeItem SearchCore(TreeItem item, bool withFocus)
		{
			SelectTreeNode(item.Node);
			if(withFocus)
			{
				searchList.Add(item.ID, item);
				TreeFocus();
			}
			return item;
		}

		public void HideSearch()
		{
			if (!searchPanel.Visible)
			{
				return;
			}
			SearchMode(false);
		}

		/// <summary>
		/// Merges saved rows into the tree. Unknown IDs become new nodes placed in their GroupID
		/// collection right after their PreviousID sibling, or at index 0; known IDs copy the new
		/// Info into the existing item and refresh text and icon. The first row's node is selected
		/// afterwards.
		/// </summary>
		public void OnCOASaveCOATreeItem(DataSet ds)
		{
			BeginUpdate();
			m_LockNode.Lock();
			m_LockKeyDown.Lock();
			
			DataTable coaTreeTable			= ds.Tables["COATreeView"];

			TreeNode firstNode				= null;
			TreeNode currNode				= null;

			foreach (DataRow row in coaTreeTable.Rows)
			{
				TreeItem savedTreeItem		= new TreeItem();
				savedTreeItem.Info.Import(row, false);

				if (!m_HashElements.ContainsKey((int) savedTreeItem.ID))
				{
					currNode							= savedTreeItem.Node;
					currNode.Text						= savedTreeItem.Name;
					currNode.Tag						= savedTreeItem;
					currNode.ImageIndex					= savedTreeItem.ImageIndex;
					currNode.SelectedImageIndex			= savedTreeItem.ImageIndex;

					int parentID						= (savedTreeItem.Info)[TzCOATreeViewFilter.GroupID].IntValue;
					int previousID						= (savedTreeItem.Info)[TzCOATreeViewFilter.PreviousID].IntValue;
				
					int index							= 0;
					TreeNodeCollection nodeCollection	= Nodes;

					// A GroupID of 0 means the root collection.
					if (parentID != 0)
					{
						nodeCollection					= (FindTreeNode(parentID)).Nodes;
					}

					// Example: a previous sibling at index 3 puts the new node at index 4.
					if (previousID != 0)
					{
						index							= (FindTreeNode(previousID)).Index + 1;
					}
					nodeCollection.Insert(index, currNode);

					m_HashElements.Add(savedTreeItem.ID, savedTreeItem);
				}
				else
				{
					TreeItem curTreeItem				= m_HashElements[savedTreeItem.ID] as TreeItem;
					(savedTreeItem.Info).CopyTo(curTreeItem.Info);
					currNode							= curTreeItem.Node;
					currNode.Text						= curTreeItem.Name;
					currNode.ImageIndex					= curTreeItem.ImageIndex;
					currNode.SelectedImageIndex			= curTreeItem.ImageIndex;
				}

				// Inactive items are drawn red and others black, as in GetCoaTreeView.
				if ((savedTreeItem.Info)[TzCOATreeViewFrnFilter.IsInactiv].BooleanValue)
				{
					currNode.ForeColor					= Color.Red;
				}
				else
				{
					currNode.ForeColor					= Color.Black;
				}

				if (firstNode == null)
				{
					firstNode							= currNode;
				}
			}
			// Unlocked before the selection so SelectTreeNode runs for it.
			m_LockNode.Unlock();
			m_LockKeyDown.Unlock();

			SelectedNode								= firstNode;
			EndUpdate();
			TreeFocus();
		}

		/// <summary>
		/// Empties the reading pane and hides its open button.
		/// </summary>
		private void SetDefaultMode()
		{
			m_ReadingPane.Name					= "COADefaultReadingPane";
			m_ReadingPane.Caption				= "";
			m_ReadingPane.Items.Clear();
			m_ReadingPane.IsButtonVisible		= false;
        }

        /// <summary>
        /// Each Set*Mode method builds a pane layout of named items ("general", "balance",
        /// "settings") with sub-items keyed by name and numeric text IDs; the matching Update*Data
        /// method writes values by those keys, so names must agree between each pair.
        /// </summary>
        private void SetAccountMode()
        {
            m_ReadingPane.BeginUpdate();
            m_ReadingPane.Name = "COAAccountReadingPane";
            m_ReadingPane.Caption = "";
            m_ReadingPane.Items.Clear();
            m_ReadingPane.ButtonOpenID = 22100;	// "Zeigt die Account Properties an"
			m_ReadingPane.IsButtonVisible = true;

			ReadingItem item1					= new ReadingItem();
			ReadingItem item2					= new ReadingItem();
			ReadingItem item3					= new ReadingItem();

			item1.CaptionID						= 22101;
			item1.Name							= "general";
			item1.SubItems.Add(new ReadingSubItem("code",			22102));
			item1.SubItems.Add(new ReadingSubItem("name",			22103));
			item1.SubItems.Add(new ReadingSubItem("name2",			22127));
			item1.SubItems.Add(new ReadingSubItem("accountType",	22104));
			item1.SubItems.Add(new ReadingSubItem("vatCode",		22105));
			item1.SubItems.Add(new ReadingSubItem("costcenterCode", 22106));
			item1.SubItems.Add(new ReadingSubItem("compareCode",	22107));
			item1.SubItems.Add(new ReadingSubItem("name2usage",		22128));
			item1.SubItems.Add(new ReadingSubItem("isMoneyAcc",		22129));
			item1.SubItems.Add(new ReadingSubItem("isInactiv",		22130));
			item1.SubItems.Add(new ReadingSubItem("isCcRequired",	22126));
			item1.Width							= 200;
			item1.WidthCaption					= 50;

			item2.CaptionID						= 22108;
			item2.Name							= "balance";
			item2.SubItems.Add(new ReadingSubItem("balancePY",		22109));
			item2.SubItems.Add(new ReadingSubItem("balanceCF",		22110));
			item2.SubItems.Add(new ReadingSubItem("amountDebit",	22111));
			item2.SubItems.Add(new ReadingSubItem("amountCredit",	22112));
			item2.SubItems.Add(new ReadingSubItem("balance",		22113));
			item2.SubItems.Add(new ReadingSubItem("budget",			22114));
			item2.SubItems.Add(new ReadingSubItem("currency",		22115));
			item2.SubItems.Add(new ReadingSubItem("balanceCFFC",	22116));
			item2.SubItems.Add(new ReadingSubItem("balanceFC",		22117));
			item2.Width							= 300;
			item2.WidthCaption					= 60;

			item3.CaptionID						= 22118;
			item3.Name							= "settings";
			item3.SubItems.Add(new ReadingSubItem("isInvisible",	22120));
			item3.SubItems.Add(new ReadingSubItem("pageBefore",		22121));
			item3.SubItems.Add(new ReadingSubItem("linesBefore",	22122));
			item3.SubItems.Add(new ReadingSubItem("noAccBalance",	22123));
			item3.SubItems.Add(new ReadingSubItem("noAccDetails",	22124));
			item3.SubItems.Add(new ReadingSubItem("noDirectPosting",22125));
			item3.SubItems.Add(new ReadingSubItem("Balance in Reporting", 13936, false));
			item3.SubItems.Add(new ReadingSubItem("Debit",			13938));
			item3.SubItems.Add(new ReadingSubItem("Credit",			13937));
			item3.Width							= 300;
			item3.WidthCaption					= 60;

			m_ReadingPane.Items.Add(item1);
			m_ReadingPane.Items.Add(item2);
			m_ReadingPane.Items.Add(item3);

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Account-copy layout: a link code to the master account and three balances.
		/// </summary>
		private void SetAccountCopyMode()
		{
			m_ReadingPane.BeginUpdate();
			m_ReadingPane.Name				= "COAAccountCopyReadingPane";
			m_ReadingPane.Caption			= "";
			m_ReadingPane.Items.Clear();
			m_ReadingPane.ButtonOpenID		= 22200;	// "Zeigt die Account Copy Properties an";
			m_ReadingPane.IsButtonVisible	= true;

			ReadingItem item1				= new ReadingItem();
			ReadingItem item2				= new ReadingItem();
			ReadingItem item3				= new ReadingItem();

			item1.CaptionID					= 22201;
			item1.Name						= "general";
			item1.SubItems.Add(new ReadingSubItem("linkCode",		22202));
			item1.SubItems.Add(new ReadingSubItem("code",			22203));
			item1.SubItems.Add(new ReadingSubItem("name",			22204));
			item1.SubItems.Add(new ReadingSubItem("name2",			22414));
			item1.SubItems.Add(new ReadingSubItem("name2usage",		22128));
			item1.SubItems.Add(new ReadingSubItem("compareCode",	22205));
			item1.Width						= 260;
			item1.WidthCaption				= 50;

			item2.CaptionID					= 22206;
			item2.Name						= "balance";
			item2.SubItems.Add(new ReadingSubItem("balancePY",		22207));
			item2.SubItems.Add(new ReadingSubItem("balance",		22208));
			item2.SubItems.Add(new ReadingSubItem("balanceCF",		22209));
			item2.Width						= 300;
			item2.WidthCaption				= 60;

			item3.CaptionID					= 22210;
			item3.Name						= "settings";
			item3.SubItems.Add(new ReadingSubItem("isInvisible",	22212));
			item3.SubItems.Add(new ReadingSubItem("pageBefore",		22213));
			item3.SubItems.Add(new ReadingSubItem("linesBefore",	22214));
			item3.SubItems.Add(new ReadingSubItem("noAccBalance",	22215));
			item3.SubItems.Add(new ReadingSubItem("Sign in Reporting", 13936, false));
			item3.SubItems.Add(new ReadingSubItem("Debit",			13938));
			item3.SubItems.Add(new ReadingSubItem("Credit",			13937));
			item3.Width						= 300;
			item3.WidthCaption				= 60;

			m_ReadingPane.Items.Add(item1);
			m_ReadingPane.Items.Add(item2);
			m_ReadingPane.Items.Add(item3);

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Mirror-account layout; same keys as the copy layout with narrower columns.
		/// </summary>
		private void SetAccountMirrorMode()
		{
			m_ReadingPane.BeginUpdate();
			m_ReadingPane.Name				= "COAAccountMirrorReadingPane";
			m_ReadingPane.Caption			= "";
			m_ReadingPane.Items.Clear();
			m_ReadingPane.ButtonOpenID		= 22300;	// "Zeigt die Account Mirror Properties an"
			m_ReadingPane.IsButtonVisible	= true;

			ReadingItem item1				= new ReadingItem();
			ReadingItem item2				= new ReadingItem();
			ReadingItem item3				= new ReadingItem();

			item1.CaptionID					= 22301;
			item1.Name						= "general";
			item1.SubItems.Add(new ReadingSubItem("linkCode",		22302));
			item1.SubItems.Add(new ReadingSubItem("code",			22303));
			item1.SubItems.Add(new ReadingSubItem("name",			22304));
			item1.SubItems.Add(new ReadingSubItem("name2",			22414));
			item1.SubItems.Add(new ReadingSubItem("name2usage",		22128));
			item1.SubItems.Add(new ReadingSubItem("compareCode",	22305));
			item1.Width						= 260;
			item1.WidthCaption				= 50;

			item2.CaptionID					= 22306;
			item2.Name						= "balance";
			item2.SubItems.Add(new ReadingSubItem("balancePY",		22307));
			item2.SubItems.Add(new ReadingSubItem("balance",		22308));
			item2.SubItems.Add(new ReadingSubItem("balanceCF",		22309));
			item2.Width						= 260;
			item2.WidthCaption				= 60;

			item3.CaptionID					= 22310;
			item3.Name						= "settings";
			item3.SubItems.Add(new ReadingSubItem("isInvisible",	22312));
			item3.SubItems.Add(new ReadingSubItem("pageBefore",		22313));
			item3.SubItems.Add(new ReadingSubItem("linesBefore",	22314));
			item3.SubItems.Add(new ReadingSubItem("noAccBalance",	22315));
			item3.SubItems.Add(new ReadingSubItem("Sign in Reporting", 13936, false));
			item3.SubItems.Add(new ReadingSubItem("Debit",			13938));
			item3.SubItems.Add(new ReadingSubItem("Credit",			13937));
			item3.Width						= 260;
			item3.WidthCaption				= 60;

			m_ReadingPane.Items.Add(item1);
			m_ReadingPane.Items.Add(item2);
			m_ReadingPane.Items.Add(item3);

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Group layout with current and previous-year balance only.
		/// </summary>
		private void SetAccountGroupMode()
		{
			m_ReadingPane.BeginUpdate();
			m_ReadingPane.Name				= "COAAccountGroupReadingPane";
			m_ReadingPane.Caption			= "";
			m_ReadingPane.Items.Clear();
			m_ReadingPane.ButtonOpenID		= 22400;	// "Zeigt die Account Group Properties an"
			m_ReadingPane.IsButtonVisible	= true;

			ReadingItem item1				= new ReadingItem();
			ReadingItem item2				= new ReadingItem();
			ReadingItem item3				= new ReadingItem();

			item1.CaptionID					= 22401;
			item1.Name						= "general";
			item1.SubItems.Add(new ReadingSubItem("code",			22402));
			item1.SubItems.Add(new ReadingSubItem("name",			22403));
			item1.SubItems.Add(new ReadingSubItem("name2",			22414));
			item1.SubItems.Add(new ReadingSubItem("name2usage",		22128));
			item1.SubItems.Add(new ReadingSubItem("compareCode",	22404));
			item1.Width						= 250;
			item1.WidthCaption				= 60;

			item2.CaptionID					= 22405;
			item2.Name						= "balance";
			item2.SubItems.Add(new ReadingSubItem("balancePY",		22406));
			item2.SubItems.Add(new ReadingSubItem("balance",		22407));
			item2.Width						= 200;
			item2.WidthCaption				= 50;

			item3.CaptionID					= 22408;
			item3.Name						= "settings";
			item3.SubItems.Add(new ReadingSubItem("isInvisible",	22410));
			item3.SubItems.Add(new ReadingSubItem("pageBefore",		22411));
			item3.SubItems.Add(new ReadingSubItem("linesBefore",	22412));
			item3.SubItems.Add(new ReadingSubItem("noAccBalance",	22413));
			item3.SubItems.Add(new ReadingSubItem("Sign in Reporting", 13936, false));
			item3.SubItems.Add(new ReadingSubItem("Debit",			13938));
			item3.SubItems.Add(new ReadingSubItem("Credit",			13937));
			item3.Width						= 260;
			item3.WidthCaption				= 70;

			m_ReadingPane.Items.Add(item1);
			m_ReadingPane.Items.Add(item2);
			m_ReadingPane.Items.Add(item3);

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Comment layout with two items and no balance section.
		/// </summary>
		private void SetCommentMode()
		{
			m_ReadingPane.BeginUpdate();
			m_ReadingPane.Name				= "COACommentReadingPane";
			m_ReadingPane.Caption			= "";
			m_ReadingPane.Items.Clear();
			m_ReadingPane.ButtonOpenID		= 22500;	// "Zeigt die Comment Properties an"
			m_ReadingPane.IsButtonVisible	= true;

			ReadingItem item1				= new ReadingItem();
			ReadingItem item2				= new ReadingItem();

			item1.CaptionID					= 22501;
			item1.Name						= "general";
			item1.SubItems.Add(new ReadingSubItem("name",			22502));
			item1.SubItems.Add(new ReadingSubItem("remarks",		22503));
			item1.Width						= 250;
			item1.WidthCaption				= 30;

			item2.CaptionID					= 22504;
			item2.Name						= "settings";
			item2.SubItems.Add(new ReadingSubItem("isInvisible",	22505));
			item2.SubItems.Add(new ReadingSubItem("pageBefore",		22506));
			item2.SubItems.Add(new ReadingSubItem("linesBefore",	22507));
			item2.Width						= 260;
			item2.WidthCaption				= 70;

			m_ReadingPane.Items.Add(item1);
			m_ReadingPane.Items.Add(item2);

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Counter layout with the current balance only.
		/// </summary>
		private void SetCounterMode()
		{
			m_ReadingPane.BeginUpdate();
			m_ReadingPane.Name				= "COACounterReadingPane";
			m_ReadingPane.Caption			= "";
			m_ReadingPane.Items.Clear();
			m_ReadingPane.ButtonOpenID		= 22600;	// "Zeigt die Counter Properties an";
			m_ReadingPane.IsButtonVisible	= true;

			ReadingItem item1				= new ReadingItem();
			ReadingItem item2				= new ReadingItem();
			ReadingItem item3				= new ReadingItem();

			item1.CaptionID					= 22601;
			item1.Name						= "general";
			item1.SubItems.Add(new ReadingSubItem("code",			22602));
			item1.SubItems.Add(new ReadingSubItem("name",			22603));
			item1.SubItems.Add(new ReadingSubItem("name2",			22414));
			item1.SubItems.Add(new ReadingSubItem("name2usage",		22128));
			item1.SubItems.Add(new ReadingSubItem("compareCode",	22604));
			item1.Width						= 200;
			item1.WidthCaption				= 50;

			item2.CaptionID					= 22605;
			item2.Name						= "balance";
			item2.SubItems.Add(new ReadingSubItem("balance",		22606));
			item2.Width						= 200;
			item2.WidthCaption				= 60;

			item3.CaptionID					= 22607;
			item3.Name						= "settings";
			item3.SubItems.Add(new ReadingSubItem("isInvisible",	22609));
			item3.SubItems.Add(new ReadingSubItem("pageBefore",		22610));
			item3.SubItems.Add(new ReadingSubItem("linesBefore",	22611));
			item3.SubItems.Add(new ReadingSubItem("noAccBalance",	22612));
			item3.SubItems.Add(new ReadingSubItem("Sign in Reporting", 13936, false));
			item3.SubItems.Add(new ReadingSubItem("Debit",			13938));
			item3.SubItems.Add(new ReadingSubItem("Credit",			13937));
			item3.Width						= 300;
			item3.WidthCaption				= 60;

			m_ReadingPane.Items.Add(item1);
			m_ReadingPane.Items.Add(item2);
			m_ReadingPane.Items.Add(item3);

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Result layout; no "code" sub-item, which UpdateResultData does not write.
		/// </summary>
		private void SetResultMode()
		{
			m_ReadingPane.BeginUpdate();
			m_ReadingPane.Name				= "COAResultReadingPane";
			m_ReadingPane.Caption			= "";
			m_ReadingPane.Items.Clear();
			m_ReadingPane.ButtonOpenID		= 22700;	// "Zeigt die Result Properties an";
			m_ReadingPane.IsButtonVisible	= true;

			ReadingItem item1				= new ReadingItem();
			ReadingItem item2				= new ReadingItem();
			ReadingItem item3				= new ReadingItem();

			item1.CaptionID					= 22701;
			item1.Name						= "general";
			item1.SubItems.Add(new ReadingSubItem("name",			22702));
			item1.SubItems.Add(new ReadingSubItem("name2",			22703));
			item1.SubItems.Add(new ReadingSubItem("compareCode",	22704));
			item1.Width						= 250;
			item1.WidthCaption				= 50;

			item2.CaptionID					= 22705;
			item2.Name						= "balance";
			item2.SubItems.Add(new ReadingSubItem("balancePY",		22706));
			item2.SubItems.Add(new ReadingSubItem("balance",		22707));
			item2.Width						= 200;
			item2.WidthCaption				= 50;

			item3.CaptionID					= 22708;
			item3.Name						= "settings";
			item3.SubItems.Add(new ReadingSubItem("isInvisible",	22709));
			item3.SubItems.Add(new ReadingSubItem("pageBefore",		22710));
			item3.SubItems.Add(new ReadingSubItem("linesBefore",	22711));
			item3.SubItems.Add(new ReadingSubItem("noAccBalance",	22712));
			item3.Width						= 260;
			item3.WidthCaption				= 70;

			m_ReadingPane.Items.Add(item1);
			m_ReadingPane.Items.Add(item2);
			m_ReadingPane.Items.Add(item3);

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Fills the account layout from the first rows of the COATreeView, Account and Balance
		/// tables; reference values such as account type, VAT code, cost centre, compare code and
		/// currency are found by a linear scan of their tables, stopping at the first ID match.
		/// </summary>
		private void UpdateAccountData(DataSet ds)
		{
			m_ReadingPane.BeginUpdate();

			DataTable coaTreeTable			= ds.Tables["COATreeView"];
			DataTable accountTable			= ds.Tables["Account"];
			DataTable currencyTable			= ds.Tables["Currency"];
			DataTable costcenterTable		= ds.Tables["Costcenter"];
			DataTable compareTable			= ds.Tables["Compare"];
			DataTable vatcodeTable			= ds.Tables["VATCode"];
			DataTable accountTypeTable		= ds.Tables["AccountType"];
			DataTable balanceTable			= ds.Tables["Balance"];

			#region Balance

            // The reply must hold at least one row in each of these tables.
            TzDataRow accountRow			= new TzDataRow(accountTable.Rows[0]);
			TzCOATreeViewDataRow coaTreeRow	= new TzCOATreeViewDataRow(coaTreeTable.Rows[0]);

            // Balance

            DataRow balanceRow				= balanceTable.Rows[0];
            decimal startBalance			= Convert.ToDecimal(balanceRow["startingBalance"]);
            decimal balance					= Convert.ToDecimal(balanceRow["balance"]);
			decimal balanceFC				= Convert.ToDecimal(balanceRow["balanceFC"]);
			decimal balanceCF				= Convert.ToDecimal(balanceRow["balanceCF"]);
			decimal balanceCFFC				= Convert.ToDecimal(balanceRow["balanceCFFC"]);
            decimal balancePY				= Convert.ToDecimal(balanceRow["balancePY"]);
            decimal amountDebit				= Convert.ToDecimal(balanceRow["amountDebit"]);
            decimal amountCredit			= Convert.ToDecimal(balanceRow["amountCredit"]);
            decimal budget					= Convert.ToDecimal(balanceRow["budget"]);
            int numDebit					= Convert.ToInt32(balanceRow["numDebit"]);
            int numCredit					= Convert.ToInt32(balanceRow["numCredit"]);

            // Change header

            m_ReadingPane.Caption						= coaTreeRow.ToString();
			// The caption is the row's ToString text; name and code are trimmed.
			m_ReadingPane.Items["general"].SubItems["name"].Value				= coaTreeRow[TzCOATreeViewFilter.Name].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["code"].Value				= coaTreeRow[TzCOATreeViewFilter.Code].StringTrimValue;

            m_ReadingPane.Items["general"].SubItems["name2"].Value				= coaTreeRow[TzCOATreeViewFilter.Name2].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2usage"].Value			= coaTreeRow[TzCOATreeViewFilter.Name2Usage].BooleanValue;
			m_ReadingPane.Items["general"].SubItems["isMoneyAcc"].Value			= accountRow[TzAccountFilter.IsMoneyAccount].BooleanValue;
			m_ReadingPane.Items["general"].SubItems["isInactiv"].Value			= accountRow[TzAccountFilter.Inactiv].BooleanValue;
			m_ReadingPane.Items["general"].SubItems["isCcRequired"].Value		= accountRow[TzAccountFilter.CcRequired].BooleanValue;

			foreach (DataRow row in accountTypeTable.Rows)
			{
				TzAccountTypeInfo info										= new TzAccountTypeInfo();
				info.Import(accountTypeTable, row);

				if (accountRow[TzAccountFilter.AccountType].IntValue == (info.ID).IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["accountType"].Value		= (info)["locName"].StringTrimValue;
					break;
				}
			}

			// VAT code, cost centre and compare code are blanked before their scans, so a missing
			// match shows an empty value instead of the previous item's.
			m_ReadingPane.Items["general"].SubItems["vatCode"].Value			= "";
			foreach (DataRow row in vatcodeTable.Rows)
			{
				TzVATTemplateInfo info										= new TzVATTemplateInfo();
				info.Import(vatcodeTable, row);

				if (accountRow[TzAccountFilter.VATID].IntValue == (info.ID).IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["vatCode"].Value		= (info)["code"].StringTrimValue;
					break;
				}
			}

			m_ReadingPane.Items["general"].SubItems["costcenterCode"].Value		= "";
			foreach (DataRow row in costcenterTable.Rows)
			{
				CostCenter info												= new CostCenter();
				info.Import(row, false);

				if (accountRow[TzAccountFilter.CostCenterFID].IntValue == (info.ID))
				{
					m_ReadingPane.Items["general"].SubItems["costcenterCode"].Value = info.Name;
					break;
				}
			}

			m_ReadingPane.Items["general"].SubItems["compareCode"].Value		= "";
			foreach (DataRow row in compareTable.Rows)
			{
				TzCOACompareInfo info										= new TzCOACompareInfo();
				info.Import(compareTable, row);

				if (coaTreeRow["compareFID"].IntValue == (info.ID).IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["compareCode"].Value	= info.ToString();
					break;
				}
			}

			// Balance

			foreach (DataRow row in currencyTable.Rows)
			{
				// The currency appears as its name followed by its sign in parentheses.
				TzCurrencyDataRow info										= new TzCurrencyDataRow();
				info.Import(row, false);

				if (accountRow[TzAccountFilter.CurrencyID].IntValue == info.ID)
				{
					m_ReadingPane.Items["balance"].SubItems["currency"].Value			= info[TzCurrencyFilter.Name].StringTrimValue + " (" + info[TzCurrencyFilter.Sign].StringTrimValue + ")";
					break;
				}
			}

			TzAccountTypeEnum type											= (TzAccountTypeEnum)accountRow[TzAccountFilter.AccountType].IntValue;

			// In the first fiscal year, balance-sheet accounts show the starting balance with a
			// "Start Balance" caption; other cases show the previous year's balance.
			if (TzClient.IsFirstFiscalYear &&
				(type == TzAccountTypeEnum.BalanceSheetPassive || type == TzAccountTypeEnum.BalanceSheetActive))
			{
				m_ReadingPane.Items["balance"].SubItems["balancePY"].Caption	= "Start Balance";
				m_ReadingPane.Items["balance"].SubItems["balancePY"].CaptionID	= 13916;
				m_ReadingPane.Items["balance"].SubItems["balancePY"].Value		= TzFormat.ConvertCurrencyToString(startBalance);
			}
			else
			{
				m_ReadingPane.Items["balance"].SubItems["balancePY"].Caption	= "Previous Year Balance";
				m_ReadingPane.Items["balance"].SubItems["balancePY"].CaptionID	= 13918;
				m_ReadingPane.Items["balance"].SubItems["balancePY"].Value		= TzFormat.ConvertCurrencyToString(balancePY);
			}
			m_ReadingPane.Items["balance"].SubItems["balanceCF"].Value			= TzFormat.ConvertCurrencyToString(balanceCF);
			m_ReadingPane.Items["balance"].SubItems["balance"].Value			= TzFormat.ConvertCurrencyToString(balance);
			m_ReadingPane.Items["balance"].SubItems["balanceFC"].Value			= TzFormat.ConvertCurrencyToString(balanceFC);
			m_ReadingPane.Items["balance"].SubItems["balanceCFFC"].Value		= TzFormat.ConvertCurrencyToString(balanceCFFC);
			// Debit and credit show the posting count before the amount, such as "3x: " followed
			// by the formatted amount.
			m_ReadingPane.Items["balance"].SubItems["amountDebit"].Value		= numDebit + "x: " + TzFormat.ConvertCurrencyToString(amountDebit);
			m_ReadingPane.Items["balance"].SubItems["amountCredit"].Value		= numCredit + "x: " + TzFormat.ConvertCurrencyToString(amountCredit);
			m_ReadingPane.Items["balance"].SubItems["budget"].Value				= TzFormat.ConvertCurrencyToString(budget);

			// Settings

			m_ReadingPane.Items["settings"].SubItems["isInvisible"].Value		= coaTreeRow["isInvisible"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["pageBefore"].Value			= coaTreeRow["pageBefore"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["linesBefore"].Value		= coaTreeRow["linesBefore"].StringTrimValue;
			m_ReadingPane.Items["settings"].SubItems["noAccBalance"].Value		= coaTreeRow["noAccBalance"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["noAccDetails"].Value		= accountRow[TzAccountFilter.NoAccDetails].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["noDirectPosting"].Value	= accountRow[TzAccountFilter.NoDirectPosting].BooleanValue;

			// Debit and Credit are always opposite values of isCredit.
			m_ReadingPane.Items["settings"].SubItems["Debit"].Value				= !coaTreeRow["isCredit"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["Credit"].Value			= coaTreeRow["isCredit"].BooleanValue;

			m_ReadingPane.EndUpdate();
			#endregion
		}

		/// <summary>
		/// Fills the account-copy layout; the link code is the code of the MasterAccount row whose
		/// ID equals accountFID, and previous-year and carried-forward balances are blanked.
		/// </summary>
		private void UpdateAccountCopyData(DataSet ds)
		{
			m_ReadingPane.BeginUpdate();

			DataTable coaTreeTable			= ds.Tables["COATreeView"];
			DataTable balanceTable			= ds.Tables["Balance"];
			DataTable masterAccountTable	= ds.Tables["MasterAccount"];
			DataTable compareTable			= ds.Tables["Compare"];

			TzCOATreeViewDataRow coaTreeRow	= new TzCOATreeViewDataRow(coaTreeTable.Rows[0]);
			decimal balance					= Convert.ToDecimal(balanceTable.Rows[0]["balance"]);

			foreach (DataRow row in masterAccountTable.Rows)
			{
				TzLinkAccountInfo info										= new TzLinkAccountInfo();
				info.Import(masterAccountTable, row);

				if (info.ID.IntValue == coaTreeRow["accountFID"].IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["linkCode"].Value			= info["code"].StringTrimValue;
					break;
				}
			}

			m_ReadingPane.Items["general"].SubItems["compareCode"].Value		= "";
			foreach (DataRow row in compareTable.Rows)
			{
				TzCOACompareInfo info										= new TzCOACompareInfo();
				info.Import(compareTable, row);

				if (coaTreeRow["compareFID"].IntValue == (info.ID).IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["compareCode"].Value	= info.ToString();
					break;
				}
			}

			m_ReadingPane.Caption			= coaTreeRow.ToString();
			m_ReadingPane.Items["general"].SubItems["code"].Value				= coaTreeRow[TzCOATreeViewFilter.Code].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name"].Value				= coaTreeRow[TzCOATreeViewFilter.Name].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2"].Value				= coaTreeRow[TzCOATreeViewFilter.Name2].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2usage"].Value			= coaTreeRow[TzCOATreeViewFilter.Name2Usage].BooleanValue;

			// Balance

			m_ReadingPane.Items["balance"].SubItems["balanceCF"].Value			= "";
			m_ReadingPane.Items["balance"].SubItems["balancePY"].Value			= "";
			m_ReadingPane.Items["balance"].SubItems["balance"].Value			= TzFormat.ConvertCurrencyToString(balance);

			// Settings

			m_ReadingPane.Items["settings"].SubItems["isInvisible"].Value		= coaTreeRow["isInvisible"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["pageBefore"].Value		= coaTreeRow["pageBefore"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["linesBefore"].Value		= coaTreeRow["linesBefore"].StringTrimValue;
			m_ReadingPane.Items["settings"].SubItems["noAccBalance"].Value		= coaTreeRow["noAccBalance"].BooleanValue;

			m_ReadingPane.Items["settings"].SubItems["Debit"].Value				= !coaTreeRow["isCredit"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["Credit"].Value			= coaTreeRow["isCredit"].BooleanValue;

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Same steps as UpdateAccountCopyData, for the mirror-account layout.
		/// </summary>
		private void UpdateAccountMirrorData(DataSet ds)
		{
			m_ReadingPane.BeginUpdate();

			DataTable coaTreeTable			= ds.Tables["COATreeView"];
			DataTable balanceTable			= ds.Tables["Balance"];
			DataTable masterAccountTable	= ds.Tables["MasterAccount"];
			DataTable compareTable			= ds.Tables["Compare"];

			TzCOATreeViewDataRow coaTreeRow	= new TzCOATreeViewDataRow(coaTreeTable.Rows[0]);
			decimal balance					= Convert.ToDecimal(balanceTable.Rows[0]["balance"]);

			foreach (DataRow row in masterAccountTable.Rows)
			{
				TzLinkAccountInfo info										= new TzLinkAccountInfo();
				info.Import(masterAccountTable, row);

				if (info.ID.IntValue == coaTreeRow["accountFID"].IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["linkCode"].Value = info["code"].StringTrimValue;
					break;
				}
			}

			m_ReadingPane.Items["general"].SubItems["compareCode"].Value		= "";
			foreach (DataRow row in compareTable.Rows)
			{
				TzCOACompareInfo info										= new TzCOACompareInfo();
				info.Import(compareTable, row);

				if (coaTreeRow["compareFID"].IntValue == (info.ID).IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["compareCode"].Value	= info.ToString();
					break;
				}
			}

			m_ReadingPane.Caption			= coaTreeRow.ToString();
			m_ReadingPane.Items["general"].SubItems["code"].Value				= coaTreeRow[TzCOATreeViewFilter.Code].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name"].Value				= coaTreeRow[TzCOATreeViewFilter.Name].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2"].Value				= coaTreeRow[TzCOATreeViewFilter.Name2].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2usage"].Value			= coaTreeRow[TzCOATreeViewFilter.Name2Usage].BooleanValue;

			// Balance

			m_ReadingPane.Items["balance"].SubItems["balanceCF"].Value			= "";
			m_ReadingPane.Items["balance"].SubItems["balancePY"].Value			= "";
			m_ReadingPane.Items["balance"].SubItems["balance"].Value			= TzFormat.ConvertCurrencyToString(balance);

			// Settings

			m_ReadingPane.Items["settings"].SubItems["isInvisible"].Value		= coaTreeRow["isInvisible"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["pageBefore"].Value		= coaTreeRow["pageBefore"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["linesBefore"].Value		= coaTreeRow["linesBefore"].StringTrimValue;
			m_ReadingPane.Items["settings"].SubItems["noAccBalance"].Value		= coaTreeRow["noAccBalance"].BooleanValue;

			m_ReadingPane.Items["settings"].SubItems["Debit"].Value				= !coaTreeRow["isCredit"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["Credit"].Value			= coaTreeRow["isCredit"].BooleanValue;

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Fills the group layout with compare code, names, current and previous-year balance and
		/// settings.
		/// </summary>
		private void UpdateAccountGroupData(DataSet ds)
		{
			m_ReadingPane.BeginUpdate();

			DataTable coaTreeTable			= ds.Tables["COATreeView"];
			DataTable balanceTable			= ds.Tables["Balance"];
			DataTable compareTable			= ds.Tables["Compare"];
			
			TzCOATreeViewDataRow coaTreeRow	= new TzCOATreeViewDataRow(coaTreeTable.Rows[0]);

			m_ReadingPane.Items["general"].SubItems["compareCode"].Value		= "";
			foreach (DataRow row in compareTable.Rows)
			{
				TzCOACompareInfo info										= new TzCOACompareInfo();
				info.Import(compareTable, row);

				if (coaTreeRow["compareFID"].IntValue == (info.ID).IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["compareCode"].Value		= info.ToString();
					break;
				}
			}

			decimal balance					= Convert.ToDecimal(balanceTable.Rows[0]["balance"]);
			decimal balancePY				= Convert.ToDecimal(balanceTable.Rows[0]["balancePY"]);

			m_ReadingPane.Caption			= coaTreeRow.ToString();
			m_ReadingPane.Items["general"].SubItems["code"].Value				= coaTreeRow[TzCOATreeViewFilter.Code].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name"].Value				= coaTreeRow[TzCOATreeViewFilter.Name].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2"].Value				= coaTreeRow[TzCOATreeViewFilter.Name2].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2usage"].Value			= coaTreeRow[TzCOATreeViewFilter.Name2Usage].BooleanValue;

			// Balance

			m_ReadingPane.Items["balance"].SubItems["balance"].Value			= TzFormat.ConvertCurrencyToString(balance);
			m_ReadingPane.Items["balance"].SubItems["balancePY"].Value			= TzFormat.ConvertCurrencyToString(balancePY);

			// Settings

			m_ReadingPane.Items["settings"].SubItems["isInvisible"].Value		= coaTreeRow["isInvisible"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["pageBefore"].Value		= coaTreeRow["pageBefore"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["linesBefore"].Value		= coaTreeRow["linesBefore"].StringTrimValue;
			m_ReadingPane.Items["settings"].SubItems["noAccBalance"].Value		= coaTreeRow["noAccBalance"].BooleanValue;

			m_ReadingPane.Items["settings"].SubItems["Debit"].Value				= !coaTreeRow["isCredit"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["Credit"].Value			= coaTreeRow["isCredit"].BooleanValue;

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Fills name, remarks and settings only; the pane caption is left as it was.
		/// </summary>
		private void UpdateCommentData(DataSet ds)
		{
			DataTable coaTreeTable			= ds.Tables["COATreeView"];

			TzCOATreeViewDataRow coaTreeRow	= new TzCOATreeViewDataRow(coaTreeTable.Rows[0]);

			m_ReadingPane.BeginUpdate();
			m_ReadingPane.Items["general"].SubItems["name"].Value				= coaTreeRow["name"].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["remarks"].Value			= coaTreeRow["remarks"].StringTrimValue;

			m_ReadingPane.Items["settings"].SubItems["isInvisible"].Value		= coaTreeRow["isInvisible"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["pageBefore"].Value		= coaTreeRow["pageBefore"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["linesBefore"].Value		= coaTreeRow["linesBefore"].StringTrimValue;
			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Fills the counter layout with compare code, names, current balance and settings.
		/// </summary>
		private void UpdateCounterData(DataSet ds)
		{
			m_ReadingPane.BeginUpdate();

			DataTable coaTreeTable			= ds.Tables["COATreeView"];
			DataTable compareTable			= ds.Tables["Compare"];
			DataTable balanceTable			= ds.Tables["Balance"];

			TzCOATreeViewDataRow coaTreeRow	= new TzCOATreeViewDataRow(coaTreeTable.Rows[0]);

			m_ReadingPane.Items["general"].SubItems["compareCode"].Value		= "";
			foreach (DataRow row in compareTable.Rows)
			{
				TzCOACompareInfo info										= new TzCOACompareInfo();
				info.Import(compareTable, row);

				if (coaTreeRow["compareFID"].IntValue == (info.ID).IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["compareCode"].Value	= info.ToString();
					break;
				}
			}

			decimal balance					= Convert.ToDecimal(balanceTable.Rows[0]["balance"]);

			m_ReadingPane.Caption			= coaTreeRow.ToString();
			m_ReadingPane.Items["general"].SubItems["code"].Value				= coaTreeRow[TzCOATreeViewFilter.Code].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name"].Value				= coaTreeRow[TzCOATreeViewFilter.Name].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2"].Value				= coaTreeRow[TzCOATreeViewFilter.Name2].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2usage"].Value			= coaTreeRow[TzCOATreeViewFilter.Name2Usage].BooleanValue;

			// Balance

			m_ReadingPane.Items["balance"].SubItems["balance"].Value			= TzFormat.ConvertCurrencyToString(balance);

			// Settings

			m_ReadingPane.Items["settings"].SubItems["isInvisible"].Value		= coaTreeRow["isInvisible"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["pageBefore"].Value		= coaTreeRow["pageBefore"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["linesBefore"].Value		= coaTreeRow["linesBefore"].StringTrimValue;
			m_ReadingPane.Items["settings"].SubItems["noAccBalance"].Value		= coaTreeRow["noAccBalance"].BooleanValue;

			m_ReadingPane.Items["settings"].SubItems["Debit"].Value				= !coaTreeRow["isCredit"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["Credit"].Value			= coaTreeRow["isCredit"].BooleanValue;

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// The caption is the fixed text "Result", and previous-year balance is blanked.
		/// </summary>
		private void UpdateResultData(DataSet ds)
		{
			m_ReadingPane.BeginUpdate();

			DataTable coaTreeTable			= ds.Tables["COATreeView"];
			DataTable balanceTable			= ds.Tables["Balance"];
			DataTable compareTable			= ds.Tables["Compare"];

			TzCOATreeViewDataRow coaTreeRow	= new TzCOATreeViewDataRow(coaTreeTable.Rows[0]);

			decimal balance					= Convert.ToDecimal(balanceTable.Rows[0]["balance"]);

			m_ReadingPane.Caption			= "Result";

			m_ReadingPane.Items["general"].SubItems["compareCode"].Value		= "";
			foreach (DataRow row in compareTable.Rows)
			{
				TzCOACompareInfo info										= new TzCOACompareInfo();
				info.Import(compareTable, row);

				if (coaTreeRow["compareFID"].IntValue == (info.ID).IntValue)
				{
					m_ReadingPane.Items["general"].SubItems["compareCode"].Value	= info.ToString();
					break;
				}
			}

			m_ReadingPane.Items["general"].SubItems["name"].Value				= coaTreeRow["name"].StringTrimValue;
			m_ReadingPane.Items["general"].SubItems["name2"].Value				= coaTreeRow["name2"].StringTrimValue;

			// Balance

			m_ReadingPane.Items["balance"].SubItems["balancePY"].Value			= "";
			m_ReadingPane.Items["balance"].SubItems["balance"].Value			= TzFormat.ConvertCurrencyToString(balance);

			// Settings

			m_ReadingPane.Items["settings"].SubItems["isInvisible"].Value		= coaTreeRow["isInvisible"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["pageBefore"].Value		= coaTreeRow["pageBefore"].BooleanValue;
			m_ReadingPane.Items["settings"].SubItems["linesBefore"].Value		= coaTreeRow["linesBefore"].StringTrimValue;
			m_ReadingPane.Items["settings"].SubItems["noAccBalance"].Value		= coaTreeRow["noAccBalance"].BooleanValue;

			m_ReadingPane.EndUpdate();
		}

		/// <summary>
		/// Removes pages through RemovePageAt so their tree handlers are detached, then clears the
		/// tab control of whatever remains.
		/// </summary>
		private void ClearPages()
		{
			for (int index = 0; index < m_TabControl.TabPages.Count; index++)
			{
				RemovePageAt(index);
			}
			m_TabControl.TabPages.Clear();
		}

		/// <summary>
		/// The tab text is value.ToString(), and the value is kept in Tag, where other methods cast
		/// it back to TzAccountAreaDataRow. The page name is the control name plus "_Page_" plus
		/// that text.
		/// </summary>
		private void AddPage(object value)
		{
			string text							= value.ToString();
			TabPage page						= new TabPage(text);
			page.Controls.Add(CreateTreeView());

			page.Name							= this.Name + "_Page_" + text;
			page.Tag							= value;
			m_TabControl.TabPages.Add(page);
		}

		/// <summary>
		/// Detaches the tree's handlers before the page leaves the tab control.
		/// </summary>
		private void RemovePage(TabPage page)
		{
			if (page != null)
			{
				RemoveTreeView(page.Controls[0] as TreeView);
				m_TabControl.TabPages.Remove(page);
			}
		}

		/// <summary>
		/// Accepts indexes from 0 up to Count - 2 only: with three pages, indexes 0 and 1 are
		/// removed and 2 is ignored.
		/// </summary>
		public void RemovePageAt(int index)
		{
			int lastIndex						= m_TabControl.TabPages.Count - 1;
			if (index >= 0 && index < lastIndex)
			{
				TabPage page					= m_TabControl.TabPages[index];
				RemovePage(page);
			}
		}

		public int CountPages()
		{
			return m_TabControl.TabPages.Count;
		}

		/// <summary>
		/// Matches Tag by reference, not by value.
		/// </summary>
		public TabPage GetPage(object value)
		{
			foreach (TabPage page in m_TabControl.TabPages)
			{
				if (page.Tag == value)
				{
					return page;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null for an index outside 0 to Count - 1.
		/// </summary>
		public TabPage GetPage(int index)
		{
			int lastIndex						= m_TabControl.TabPages.Count - 1;
			if (index >= 0 && index <= lastIndex)
			{
				return m_TabControl.TabPages[index];
			}
			return null;
		}

		public IEnumerator GetPageEnumerator()
		{
			return m_TabControl.TabPages.GetEnumerator();
		}

        /// <summary>
        /// Restores the reading pane if search is active, loads configuration when a parent is set
        /// and saves it when removed (while ConfigActive), then makes the parent form the chooser's
        /// owner.
        /// </summary>
        protected override void OnParentChanged(EventArgs args)
		{
			if (searchPanel.Visible)
			{
				ReadingPaneVisible				= m_readingPaneVisible;
			}
			if (ConfigActive)
			{
				if (Parent != null)
				{
					TzConfigManager.Instance.LoadItem(this);
				}
				else
				{
					TzConfigManager.Instance.SaveItem(this);
				}
			}
			// ParentForm is read after the base call has processed the parent change.
			base.OnParentChanged(args);
			if (ParentForm != null)
			{
				m_ItemChooser.Owner				= ParentForm;
			}
			else
			{
				m_ItemChooser.Owner				= null;
			}
		}

        protected override void OnLoad(EventArgs args)
        {
            base.OnLoad(args);

            // Workaround For #53463
            int height = this.Height;
            // Growing and shrinking by the same amount leaves the height unchanged but runs two
            // resize passes after loading.
            this.Height += height; 
            this.Height -= height; 
        }


        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposing of managed parts and detaching static event handlers happens only for
				// an explicit Dispose.
				DoneControl();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Keyboard shortcuts: Delete deletes the selection unless typing in the search box; Return
		/// presses Find in the search box or opens properties; F2 and Apps act on the tree; Ctrl+F
		/// and F3 drive search; F5 reloads. Keys not handled fall through to the base class.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Delete:
				{
					// Delete typed in the search box edits text instead of deleting a tree
					// element.
					if (m_LockKeyDown.Unlocked && !tb_SearchItem.Focused)
					{
						DeleteTreeItem(SelectedNode);
					}
					break;
				}
				case Keys.Return:
				{
					if (tb_SearchItem.Focused)
					{
						// Returning true marks the key as handled so it is not processed further.
						btn_Find.PerformClick();
						return true;
					}
					else if (btn_Find.Focused)
					{
						// Returning false leaves Return to the focused Find button.
						return false;
					}
					else if (m_LockKeyDown.Unlocked)
					{
						ShowProperties(SelectedNode, true);
					}
					break;
				}
				case Keys.F2:
				{
					if (Tree.Focused)
					{
						ShowProperties(SelectedNode, true);
						return true;
					}
					break;
				}
				// Ctrl+Return runs Find with isSpecSearch set, so a found item's properties open
				// too.
				case Keys.Return | Keys.Control:
				{
					if (tb_SearchItem.Focused)
					{
						isSpecSearch = true;
						btn_Find.PerformClick();
						isSpecSearch = false;
						return true;
					}
					else if (btn_Find.Focused)
					{
						return false;
					}
					else if (m_LockKeyDown.Unlocked)
					{
						ShowProperties(SelectedNode, true);
					}
					break;
				}
				// The context-menu key shows the tree menu just below the selected node, converted
				// to screen coordinates.
				case Keys.Apps:	// ContextMenu
				{
					if (Tree.Focused && SelectedNode != null)
					{
						Point point		= Tree.PointToScreen(SelectedNode.Bounds.Location);
						point.Offset(0, SelectedNode.Bounds.Height);
						m_TreeMenu.Show(point);
						return true;
					}
					break;
				}
				case Keys.Escape:
				{
					// Escape hides the search bar here only when the table layout has focus; the
					// text box handles its own Escape in PreviewKeyDown.
					if (tableLayoutPanel.Focused)
					{
						HideSearch();
					}
					break;
				}
				case Keys.F | Keys.Control:
				{
					SearchMode(true);
					return true;
				}
				// F3 moves to the next match when the search bar is open, otherwise opens it.
				case Keys.F3:
				{
					if (searchPanel.Visible)
					{
						btn_Find.PerformClick();
					}
					else
					{
						SearchMode(true);
					}
					return true;
				}
				case Keys.F5:
				{
					GetCoaTreeView(true);
					// The reload runs, and the key is reported as not handled.
					return false;
				}
			}

			return base.ProcessDialogKey(keyData);
		}

		#endregion

		#region Events

		private void m_Header_MouseDown(object sender, MouseEventArgs args)
		{
			if (args.Button == MouseButtons.Left)
			{
				ShowItemChooser();
			}
		}
			
		/// <summary>
		/// A left-button drag starts DoDragDrop with the TreeNode itself as the data; counter mode
		/// blocks it through m_LockDrag.
		/// </summary>
		private void treeView_ItemDrag(object sender, ItemDragEventArgs drgevent)
		{
			if (m_LockDrag.Locked)
			{
				return;
			}

			if (AllowDrop && drgevent.Button == MouseButtons.Left)
			{
				TreeNode node										= drgevent.Item as TreeNode;
				DoDragDrop(node, DragDropEffects.Copy);
			}
		}

		private void treeView_DragEnter(object sender, DragEventArgs drgevent)
		{
			if (m_LockDrag.Locked)
			{
				return;
			}

			// Only TreeNode data starts a drag session here; other data is ignored.
			if (drgevent.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
			{
				BeforeDrag();
				drgevent.Effect										= DragDropEffects.Copy;

				Point point											= new Point(drgevent.X, drgevent.Y);
				Tree.PointToClient(point);

				TreeNode node										= (TreeNode) (drgevent.Data.GetData(typeof(System.Windows.Forms.TreeNode)));
				m_DragItem.TreeItem									= node.Tag as TreeItem;
				// The preview is placed 16 pixels right of and below the cursor.
				m_DragItem.Show(new Point(point.X +					16, point.Y + 16));
			}
		}

		/// <summary>
		/// Maps the cursor to a target node and position. Groups split their row into thirds: with
		/// top 100 and height 18, y below 106 is Before, 106 to 112 is Middle and above 112 is
		/// Behind. Leaves split in halves: y up to 109 is Before, below that Behind. MoveNodes then
		/// decides the drag effect.
		/// </summary>
		private void treeView_DragOver(object sender, DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
			{
				Point point											= new Point(drgevent.X, drgevent.Y);
				// DragEventArgs coordinates are screen coordinates, so they are converted for
				// GetNodeAt.
				Point clientPt										= Tree.PointToClient(point);

				TreeNode node										= (TreeNode) (drgevent.Data.GetData(typeof(System.Windows.Forms.TreeNode)));
				TreeNode dstnode									= Tree.GetNodeAt(clientPt);

				m_DragItem.Location									= new Point(point.X +  16, point.Y +  16);

				if (dstnode == null)
				{
					// Over empty space the last root node is used, so the drop goes behind it.
					int count										= Nodes.Count;
					if (count > 0) dstnode							= Nodes[count - 1];	// Append
				}

				if (dstnode != null)
				{
					TreeItem treeItem								= dstnode.Tag as TreeItem;
					int height										= dstnode.Bounds.Height;
					int width										= dstnode.Bounds.Width;

					if (treeItem.IsGroup)
					{
						Point p1									= dstnode.Bounds.Location;
						Point p2									= new Point(p1.X, p1.Y + height);
						Point p3									= new Point(p1.X, p1.Y + height / 3);
						Point p4									= new Point(p1.X, p2.Y - height / 3);
						Point m										= clientPt;

						if (m.Y < p3.Y)
						{
							ShowArray(dstnode, TreeItemPosition.Before);
						}
						else if (m.Y >= p3.Y && m.Y <= p4.Y)
						{
							ShowArray(dstnode, TreeItemPosition.Middle);
						}
						else if (m.Y > p4.Y)
						{
							ShowArray(dstnode, TreeItemPosition.Behind);
						}
					}
					else
					{
						Point p1									= dstnode.Bounds.Location;
						Point p2									= new Point(p1.X, p1.Y + height);
						Point p3									= new Point(p1.X, p1.Y + height / 2);
						Point m										= clientPt;

						if (m.Y <= p3.Y)
						{
							ShowArray(dstnode, TreeItemPosition.Before);
						}
						else if (m.Y > p3.Y)
						{
							ShowArray(dstnode, TreeItemPosition.Behind);
						}
					}
				}
				else
				{
					// With no nodes at all the marker is erased.
					ShowArray(dstnode, TreeItemPosition.Middle);
				}
				// Without send this only stages settings; the result sets Copy or None as the
				// effect.
				bool success										= MoveNodes(node, dstnode, false);
				drgevent.Effect										= success ? DragDropEffects.Copy : DragDropEffects.None;
			}
		}

		private void treeView_DragLeave(object sender, EventArgs drgevent)
		{
			AfterDrag();
		}

		/// <summary>
		/// Recomputes the target and position from the drop point the same way as DragOver, without
		/// drawing, then ends the session and sends the move.
		/// </summary>
		private void treeView_DragDrop(object sender, DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
			{
				Point point											= new Point(drgevent.X, drgevent.Y);
				Point clientPt										= Tree.PointToClient(point);

				TreeNode node										= (TreeNode) (drgevent.Data.GetData(typeof(System.Windows.Forms.TreeNode)));
				TreeNode dstnode									= Tree.GetNodeAt(clientPt);

				if (dstnode == null)
				{
					int count										= Nodes.Count;
					if (count > 0) dstnode							= Nodes[count - 1];
				}

				if (dstnode != null)
				{
					TreeItem treeItem								= dstnode.Tag as TreeItem;
					int height										= dstnode.Bounds.Height;
					int width										= dstnode.Bounds.Width;

					if (treeItem.IsGroup)
					{
						Point p1									= dstnode.Bounds.Location;
						Point p2									= new Point(p1.X, p1.Y + height);
						Point p3									= new Point(p1.X, p1.Y + height / 3);
						Point p4									= new Point(p1.X, p2.Y - height / 3);
						Point m										= clientPt;

						if (m.Y < p3.Y)
						{
							m_DragNode								= dstnode;
							m_WorkType								= TreeItemPosition.Before;
						}
						else if (m.Y >= p3.Y && m.Y <= p4.Y)
						{
							m_DragNode								= dstnode;
							m_WorkType								= TreeItemPosition.Middle;
						}
						else if (m.Y > p4.Y)
						{
							m_DragNode								= dstnode;
							m_WorkType								= TreeItemPosition.Behind;
						}
					}
					else
					{
						Point p1									= dstnode.Bounds.Location;
						Point p2									= new Point(p1.X, p1.Y + height);
						Point p3									= new Point(p1.X, p1.Y + height / 2);
						Point m										= clientPt;

						if (m.Y <= p3.Y)
						{
							m_DragNode								= dstnode;
							m_WorkType								= TreeItemPosition.Before;
						}
						else if (m.Y > p3.Y)
						{
							m_DragNode								= dstnode;
							m_WorkType								= TreeItemPosition.Behind;
						}
					}
				}
				else
				{
					m_DragNode										= dstnode;
					m_WorkType										= TreeItemPosition.Middle;
				}
				// The session ends and its locks are released before MoveNodes sends the request.
				AfterDrag();
				MoveNodes(node, dstnode, true);
			}
		}

		private void treeView_MouseDown(object sender, MouseEventArgs args)
		{
			Point point												= new Point(args.X, args.Y);
			TreeNode node											= GetNodeAt(point);

			if (args.Button == MouseButtons.Left)
			{
				// In counter mode a left click on a node or its icon cycles that node's state
				// instead of selecting it.
				if (CounterMode)
				{
					if (node != null && IsBoundsNode(node, point))
					{
						ProcessCounterMode(node);
					}
				}
				else 
				{
					// A second press on a node with children sets m_LockExpand, so the toggle that
					// would follow is cancelled and the double click opens properties.
					if (node != null && node.Nodes.Count > 0 && args.Clicks > 1)
					{
						m_LockExpand.Lock();
					}
				}
			}
			else if (args.Button == MouseButtons.Right)
			{
				// A right click selects the node under the cursor, so the context menu acts on it.
				if (node != null && node != SelectedNode)
				{
					SelectedNode							= node;
				}
			}
			mi_ItemChooser.Checked							= m_ItemChooser.Visible;
		}

		private void treeView_MouseDoubleClick(object sender, MouseEventArgs args)
		{
			Point point												= new Point(args.X, args.Y);
			TreeNode node											= GetNodeAt(point);

			if (args.Button == MouseButtons.Left)
			{
				// Outside counter mode, a double click on a node or its icon opens its properties.
				if (!CounterMode)
				{
					if (node != null && IsBoundsNode(node, point))
					{
						ShowProperties(node, true);
					}
				}
			}
		}

		private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs args)
		{
			// Keeps the counter selected while counter mode is on.
			if (CounterMode)
			{
				args.Cancel = true;
			}
		}

		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			SelectTreeNode(SelectedNode);
		}

		private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs args)
		{
			// Cancels one expand after a double-click press and clears the lock.
			if (m_LockExpand.Locked)
			{
				args.Cancel = true;
				m_LockExpand.Unlock();
			}
		}

		private void treeView_AfterExpand(object sender, TreeViewEventArgs args)
		{
			// Records a user expansion unless a rebuild or search expand-all is in progress.
			if (m_LockNode.Unlocked && !isExpandMode)
			{
				ExpandOrCollapseTreeNode(args.Node, true);
			}
		}

		private void treeView_BeforeCollapse(object sender, TreeViewCancelEventArgs args)
		{
			if (m_LockExpand.Locked)
			{
				args.Cancel = true;
				m_LockExpand.Unlock();
			}
		}

		private void treeView_AfterCollapse(object sender, TreeViewEventArgs args)
		{
			if (m_LockNode.Unlocked && !isExpandMode)
			{
				ExpandOrCollapseTreeNode(args.Node, false);
			}
		}

		private void TabControl_Selecting(object sender, TabControlCancelEventArgs e)
		{
			// Writes the tab's accAreaID into COASettings, then, unless GetData holds m_LockPage,
			// reloads the tree and cancels the switch when the reload fails.
			if (e.TabPage != null && e.Action == TabControlAction.Selecting)
			{
				var info					= e.TabPage.Tag as TzAccountAreaDataRow;
				coaElementForm.COASettings["accAreaID"].Value = info["accAreaID"].IntValue;

				if (m_LockPage.Unlocked && GetCoaTreeView(true) != TzCommandError.Ok)
				{
					e.Cancel				= true;
				}
			}
		}

		private void TabControl_SelectedIndexChanged(object sender, EventArgs e) { }

		private void ReadingPane_SettingsChanged(object sender, EventArgs e) { }

		/// <summary>
		/// The pane's open button shows the selected element's properties.
		/// </summary>
		private void ReadingPane_OpenButtonClicked(object sender, EventArgs args)
		{
			ShowProperties(SelectedNode, true);
		}
		
		public void cmTree_ItemChooser(object sender, EventArgs args)
		{
			// The check was already toggled by CheckOnClick.
			if (mi_ItemChooser.Checked)
			{
				ShowItemChooser();
			}
			else
			{
				HideItemChooser();
			}
		}

		public void cmTree_PreviewPane(object sender, EventArgs args)
		{
			// Switching the preview on requests data for the selected element, or empties the pane
			// when nothing is selected.
			if (mi_Preview.Checked)
			{
				if (SelectedNode == null)
				{
					SetDefaultMode();
				}
				else
				{
					TreeItem item						= SelectedNode.Tag as TreeItem;
					coaElementForm.GetTreeItem(item.ID);
				}
				m_ReadingPane.Visible					= true;
			}
			else
			{
				m_ReadingPane.Visible					= false;
			}
		}

		public void cmTree_InactivAccounts(object sender, EventArgs args)
		{
			// The menu check already holds the new value, which the reload sends to the server.
			GetCoaTreeView(true);
		}

		public void cmTree_NewAccount_Click(object sender, EventArgs args)
		{
			// Each New handler stages and sends an add for its item type after the selected node.
			CreateElement(TzTreeItemType.Account);
		}

		public void cmTree_NewAccountCopy_Click(object sender, EventArgs args)
		{
			CreateElement(TzTreeItemType.AccCopy);
		}

		public void cmTree_NewAccountGroup_Click(object sender, EventArgs args)
		{
			CreateElement(TzTreeItemType.Group);
		}

		public void cmTree_NewComment_Click(object sender, EventArgs args)
		{
			CreateElement(TzTreeItemType.Comment);
		}

		public void cmTree_NewCounter_Click(object sender, EventArgs args)
		{
			CreateElement(TzTreeItemType.Counter);
		}

		public void cmTree_NewAccountMirror_Click(object sender, EventArgs args)
		{
			CreateElement(TzTreeItemType.AccMirror);
		}

		public void cmTree_NewResult_Click(object sender, EventArgs args)
		{
			CreateElement(TzTreeItemType.Result);
		}

		public void cmTree_Properties(object sender, EventArgs args)
		{
			ShowProperties(SelectedNode, true);
		}

		public void cmTree_Delete(object sender, EventArgs args)
		{
			DeleteTreeItem(SelectedNode);
		}

		public void cmTree_CounterMode(object sender, EventArgs args)
		{
			// Toggles counter mode according to the current state, not the menu check.
			if (CounterMode)
			{
				ExitFromCounterMode();
			}
			else
			{
				EnterToCounterMode();
			}
		}

		public void mi_NewAccArea_Click(object sender, EventArgs args)
		{
			// Opens the area wizard with an empty area.
			AccountAreaWizard(true);
		}

		public void mi_RenameAccArea_Click(object sender, EventArgs args)
		{
			AccountAreaWizard(false);
		}

		public void mi_DeleteAccArea_Click(object sender, EventArgs args)
		{
			// Deletes the area of the selected tab after confirmation.
			if (SelectedPage != null && SelectedPage.Tag != null)
			{
				DeleteCOAAccountArea(SelectedPage.Tag as TzAccountAreaDataRow);
			}
		}

		private void mi_Export_Click(object sender, EventArgs e)
		{
			// Without a data-view manager nothing is exported.
			if (dvManager == null)
			{
				return;
			}

			DialogResult result									= MessageBox.Show(this, 
				TzLocalization.CreateToolTipText(12114, "Existing account names in the target client are overwritten and new accounts are inserted.{x}Do you really want to export the whole COA to the Client(s)?"), 
				TzLocalization.CreateText(12114, "Export COA"), 
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Question);

			if (result == DialogResult.Cancel) 
			{
				return;
			}

			// Sets the COA criterion to the current COA, then shows the export screen.
			dvManager.DataView[TzCOATreeViewDataView.COAID].CriteriaField.SingleValue = (coaElementForm.COASettings)["coaID"].IntValue;
			dvManager.DataView.Action	= TzDVActionEnum.Show;
			dvManager.DataView.State	= TzDataViewState.ExportScreen;
			dvManager.Export(false);
		}

		private void btn_Find_Click(object sender, EventArgs e)
		{
			var text								= tb_SearchItem.Text.Trim();
			// Writing the trimmed text back can raise TextChanged, whose search selects a match
			// without recording it; the recording search below then visits it.
			tb_SearchItem.Text						= text;
			if (Search(text, true) == null)
			{
				MessageBox.Show(this, 
					TzLocalization.CreateToolTipText(12109, "The following specified text was not found{x}{x}\"{0}\"", text), 
					TzLocalization.CreateText(12109, "Search"), 
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return;
			}
			// Ctrl+Return also opens the found item's properties.
			if (isSpecSearch)
			{
				ShowProperties(SelectedNode, true);
			}
		}

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			HideSearch();
		}

		private void tb_SearchItem_TextChanged(object sender, EventArgs e)
		{
			var text = tb_SearchItem.Text.Trim();
			// Blank text disables Find and forgets visited matches; other text searches as you
			// type without recording.
			bool enabled							= (!string.IsNullOrEmpty(text));
			btn_Find.Enabled						= enabled;
			if (enabled)
			{
				Search(text, false);
			}
			else
			{
				SearchReset();
			}
		}

		private void btn_Search_Click(object sender, EventArgs e)
		{
			// searchLocker stops SearchMode from writing the button's Checked state back while the
			// button drives it.
			searchLocker.Lock();
			SearchMode(btn_Search.Checked);
			searchLocker.Unlock();
		}

		private void tb_SearchItem_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// Escape in the search box leaves search mode.
				SearchMode(false);
			}
		}

		private void btn_CounterMode_OnClick(object sender, EventArgs e)
		{
			if (CounterMode)
			{
				ExitFromCounterMode();
			}
			else
			{
				EnterToCounterMode();
			}
		}

        /// <summary>
        /// Requests starting balances for the current account area and shows them in a modal form
        /// on success, using the area's balanceOrNominal flag.
        /// </summary>
        private void btn_EditStartBalance_Click(object sender, EventArgs e)
        {
            using (TzQuery query = new TzQuery(this, TzCommand.COAGetAccountStartBalance))
            {
                DataTable table = query.DS.Tables.Add("AccountArea");
                table.Columns.Add("accAreaID", typeof(int));

                DataRow row = table.NewRow();
                row["accAreaID"] = this.coaElementForm.COASettings["accAreaID"].IntValue;
                table.Rows.Add(row);

                using (TzQuery zQuery = this.manager.ProcessQuery(query))
                {
                    if (zQuery.Result == TzCommandError.Ok)
                    {
                        bool isBalance = (this.SelectedPage.Tag as TzAccountAreaDataRow)["balanceOrNominal"].BooleanValue;
                        var form = new TzFormAccountStartBalance();
                        form.FillData(zQuery.DS, isBalance);
                        form.ShowDialog();
                        form.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Applies a move reply: detaches the node, imports the new row, then reinserts it after
        /// its PreviousID sibling in its GroupID collection, expands the new parent and selects the
        /// node.
        /// </summary>
        private void Manager_OnCOAMoveCOATreeView(DataSet ds)
		{
			BeginUpdate();

			try
			{
				m_LockKeyDown.Lock();

				TzDataRow movedRow				=
					new TzDataRow(ds.Tables["COATreeView"].Rows[0]);
				
				// The moved node must be on the current page; its ID comes from the reply's first
				// row.
				TreeNode node					= FindTreeNode(movedRow.ID);
				node.Remove();

				TreeItem treeItem				= (TreeItem) node.Tag;
				treeItem.Info.Import(movedRow);
				treeItem.Update();

				int parentID					= (treeItem.Info)[TzCOATreeViewFilter.GroupID].IntValue;
				int previousID					= (treeItem.Info)[TzCOATreeViewFilter.PreviousID].IntValue;
				
				// Indexes are read after the removal, so they reflect the node's absence. Example:
				// siblings A, B, C with A moved after C: after removal C is at 1, so A is inserted
				// at 2.
				int index						= 0;
				TreeNodeCollection nodeCollection = Nodes;

				if (parentID != 0)
				{
					nodeCollection				= (FindTreeNode(parentID)).Nodes;
				}

				if (previousID != 0)
				{
					index						= (FindTreeNode(previousID)).Index + 1;
				}

				nodeCollection.Insert(index, node);

				if (node.Parent != null)
				{
					node.Parent.Expand();
				}
				SelectedNode					= node;
				m_LockKeyDown.Unlock();
			}
			finally
			{
				EndUpdate();
			}
		}

		private void Manager_OnCOAStateCOATreeView(DataSet ds)
		{
			TzDataTable table				= new TzDataTable(TzTable.COATreeViewState, ds);
			// Updates IsOpen on matching items without expanding or collapsing their nodes.
			if (table.Rows.Count > 0)
			{
				m_LockNode.Lock();
				m_LockKeyDown.Lock();
				
				foreach (TzDataRow row in table.Rows)
				{
					TreeNode node			= FindTreeNode(row[TzCOATreeViewStateFilter.CoaTreeViewFID].IntValue);
					if (node != null)
					{
						(node.Tag as TreeItem).IsOpen		= row[TzCOATreeViewStateFilter.State].BooleanValue;
					}
				}
				m_LockNode.Unlock();
				m_LockKeyDown.Unlock();
			}
		}

		private void Manager_OnCOAGetCOATreeItem(DataSet ds)
		{
			// Pane updates are skipped while the preview is off.
			if (mi_Preview.Checked)
			{
				TzTreeItemType newType		= (TzTreeItemType) (byte)ds.Tables["COATreeView"].Rows[0]["type"];
				// The layout is rebuilt only when the element type changes; values are filled on
				// every reply.
				if (m_CurrentType != newType)
				{
					m_CurrentType			= newType;
					switch (newType)
					{
						case TzTreeItemType.No:			{ SetDefaultMode(); break; }
						case TzTreeItemType.Account:	{ SetAccountMode(); break; }
						case TzTreeItemType.AccCopy:	{ SetAccountCopyMode(); break; }
						case TzTreeItemType.Group:		{ SetAccountGroupMode(); break; }
						case TzTreeItemType.AccMirror:	{ SetAccountMirrorMode(); break; }
						case TzTreeItemType.Comment:	{ SetCommentMode(); break; }
						case TzTreeItemType.Counter:	{ SetCounterMode(); break; }
						case TzTreeItemType.Result:		{ SetResultMode(); break; }
					}
				}

				switch (m_CurrentType)
				{
					case TzTreeItemType.Account:	{ UpdateAccountData(ds); break; }
					case TzTreeItemType.AccCopy:	{ UpdateAccountCopyData(ds); break; }
					case TzTreeItemType.Group:		{ UpdateAccountGroupData(ds); break; }
					case TzTreeItemType.AccMirror:	{ UpdateAccountMirrorData(ds); break; }
					case TzTreeItemType.Comment:	{ UpdateCommentData(ds); break; }
					case TzTreeItemType.Counter:	{ UpdateCounterData(ds); break; }
					case TzTreeItemType.Result:		{ UpdateResultData(ds); break; }
				}
			}
		}

		private void Manager_OnCOASetCOACounterDetails(DataSet ds)
		{
			// Applies the returned state to the node and, when the preview is on, shows the
			// returned balance in the pane.
			DataRow counterDetailRow		= ds.Tables["CounterDetail"].Rows[0];
			int counterDetailsID			= (int) counterDetailRow["coaTreeViewFID"];
			TzTreeItemState state			= (TzTreeItemState) (int) counterDetailRow["state"];
			decimal balance					= (decimal) counterDetailRow["balance"];

			TreeNode counterNode			= FindTreeNode(counterDetailsID);
			SetTreeItemState(counterNode, state);
			if (mi_Preview.Checked)
			{
				m_ReadingPane.Items["balance"].SubItems["balance"].Value = TzFormat.ConvertCurrencyToString(balance);
			}
		}

		// der Server hat den neuen Eintrag angelegt: Baum neu lesen und den Eintrag wählen
		private void Manager_OnCOANewCOATreeItem(DataSet ds)
		{
			// After the reload the node is looked up by the returned coaTreeViewID; an ID not on
			// the current page clears the selection.
			GetCoaTreeView();
			SelectedNode = FindTreeNode((int)ds.Tables["COATreeView"].Rows[0]["coaTreeViewID"]);
		}

		/// <summary>
		/// Updates the tab of a saved area (new Tag and title) or adds a tab for a new one; when it
		/// is the first tab, its accAreaID is written to COASettings and the tab is selected.
		/// </summary>
		private void Manager_OnCOASaveAccountArea(DataSet ds)
		{
			DataRow accAreaRow				= ds.Tables["AccountArea"].Rows[0];
			TzAccountAreaDataRow newRow		= new TzAccountAreaDataRow();

			newRow.Import(accAreaRow, false);

			bool isFound					= false;
			foreach (TabPage page in Pages)
			{
				if ((page.Tag as TzAccountAreaDataRow)["accAreaID"].IntValue == newRow["accAreaID"].IntValue)
				{
					page.Tag				= newRow;
					page.Text				= newRow["name"].StringTrimValue;
					isFound					= true;
					break;
				}
			}

			if (!isFound)
			{
				// A first tab is selected after adding, which loads its tree through
				// TabControl_Selecting.
				bool select					= Pages.Count == 0;
				if (select)
				{
					coaElementForm.COASettings["accAreaID"].Value = newRow["accAreaID"].IntValue;
				}

				AddPage(newRow);
				if (select)
				{
					SelectedPage			= Pages[0];
				}
			}
		}

        /// <summary>
        /// Refreshes the start-balance button and reruns SelectTreeNode for the current selection
        /// so the pane follows the new fiscal year.
        /// </summary>
        private void TzClient_FiscalYearChanged(object sender, EventArgs e)
        {
			StartBalanceProcessing();
			SelectTreeNode(SelectedNode);
		}

		private void TzClient_AfterChangeClient(object sender, EventArgs e)
		{
			// Allows properties again, then selects the first node of the current page.
			m_LockClient.Unlock();
			if (Nodes != null && Nodes.Count > 0)
			{
				SelectedNode				= Nodes[0];
			}
		}

		private void TzClient_BeforeChangeClient(object sender, EventArgs e)
		{
			// Blocks ShowProperties until AfterChangeClient.
			m_LockClient.Lock();
		}

		#endregion

		#region TreeItemComparer class

		/// <summary>
		/// Orders items by subtree size, smallest first; DeleteTreeItem uses it to remove leaves
		/// before their groups. Example: a leaf counts 1 and a group with two leaves counts 3.
		/// </summary>
		public class TreeItemComparer : IComparer<TreeItem>
		{
			public int Compare(TreeItem x, TreeItem y)
			{
				int xCount	= CountNodes(x.Node.Nodes);
				int yCount	= CountNodes(y.Node.Nodes);

				return xCount.CompareTo(yCount);
			}

			/// <summary>
			/// Returns 1 plus the counts of all child subtrees, so the count includes the owning
			/// node itself.
			/// </summary>
			private int CountNodes(TreeNodeCollection nodes)
			{
				int count		= 1;
				foreach (TreeNode node in nodes)
				{
					count		+= CountNodes(node.Nodes);
				}
				return count;
			}
		}

		#endregion
	}
}
