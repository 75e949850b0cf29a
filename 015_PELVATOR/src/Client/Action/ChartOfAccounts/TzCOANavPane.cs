/*
 * Defines three navigation panes for the client's modes: chart of accounts, cost centers and
 * projects. Each derives from TzNavPane and passes its own mode, license, access and help
 * identifiers to the base constructor. In each pane, InitControl builds the designer layout,
 * InitMode creates the data controls and registers them with the UI when the mode is entered,
 * DoneMode removes them again, and OnClientChanged reloads data only while the pane is Selected.
 * The project pane loads its grid rows through a GetProjects query and hides inactive rows unless
 * a context menu item is checked. It writes created or edited rows back with InsertUpdateProject.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor.Action.ChartOfAccounts
{
	#region COA Navigation pane

	/// <summary>
	/// Hosts the chart of accounts tree inside `panel`, with three link labels beneath it that
	/// start creation actions on that tree. The link handlers dereference coaTreeView, which is
	/// only assigned between InitMode and DoneMode.
	/// </summary>
	public class TzCOANavPane : TzNavPane
	{
		// the control which will be placed on the navigation panel
		private System.Windows.Forms.Panel panel;
		/// <summary>
		/// Created in InitMode and set back to null in DoneMode. The null checks in BeforeDoneMode,
		/// DoneMode and OnImport rely on that null state to tell whether the mode is active.
		/// </summary>
		private TzCOATreeView coaTreeView;
		private TzLinkLabel link_NewCOA;
		private TzLinkLabel link_NewAccountArea;
		private TzLinkLabel link_NewCOAView;

		/// <summary>
		/// Default constructor. It is used by the designer to create a navigation panel.
		/// </summary>
		protected TzCOANavPane()
		{
			// This call is required by the Windows.Forms Designer.
			//
			// InitializeComponent() is called in this class from InitControl(), so not
			// calling InitializeComponent() here.
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public TzCOANavPane(UI ui)
			: base(ui, ModeActionEnum.COAMode, TzLicenseItemType.COAMode, TzAccessArea.COAMode, TzHelpTopic.COAMode)
		{ }

		/// <summary>
		/// Initializes the window (see base class).
		/// </summary>
		protected override void InitControl()
		{
			// InitializeComponent runs after the base initialization and adds the links and
			// `panel` to m_Panel, a member inherited from TzNavPane.
			base.InitControl();

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Localization
		/// </summary>
		protected override void Localization()
		{
			// The designer leaves every TextID at 0. Here each link gets its text identifier after
			// the base class has localized its own parts.
			base.Localization();

			// localize controls
			link_NewCOA.TextID = 12001;
			link_NewCOAView.TextID = 12002;
			link_NewAccountArea.TextID = 12005;
		}

		/// <summary>
		/// Handles the switching to the COA mode
		/// </summary>
		protected override void InitMode()
		{
			base.InitMode();

			// The manager is created first so it can be handed to the tree. Only the tree's
			// COATree goes into `panel`, while the tree itself is registered as the UI's data
			// control and its ToolBar is added as a bar.
			this.dataViewManager = new TzCOATreeViewDVManager();
			this.coaTreeView = new TzCOATreeView();
			this.coaTreeView.Location = new Point(0, 0);
			this.coaTreeView.Size = this.ui.DataPaneSize;
			this.coaTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.coaTreeView.UI = this.ui;
			this.coaTreeView.DataViewManager = this.dataViewManager;
			this.panel.Controls.Add(this.coaTreeView.COATree);

			// Saved user settings are applied before GetData and Focus. DoneMode saves them back
			// through the same settings object while the tree still exists.
			TzClient.UserConfig.COAModeSettings.COATreeViewSettings.Load(this.coaTreeView);
			this.ui.DataControlAdd(this.coaTreeView);
			this.ui.AddBar(this.coaTreeView.ToolBar);
			this.coaTreeView.GetData();
			this.coaTreeView.Focus();
		}

		/// <summary>
		/// DoneMode
		/// </summary>
		protected override void BeforeDoneMode()
		{		
			// StateProcessing runs here, before DoneMode detaches and disposes the tree.
			base.BeforeDoneMode();

			if(this.coaTreeView != null)
			{
				this.coaTreeView.StateProcessing();
			}
		}

		/// <summary>
		/// Handles leaving the COA mode
		/// </summary>
		protected override void DoneMode()
		{
			// Teardown reverses InitMode. Settings are saved while the tree is alive, then the
			// tree is detached from the panel, the UI and the toolbar. Its UI and DataViewManager
			// references are cleared before it is disposed, and the manager is disposed last.
			base.DoneMode();

			if(this.coaTreeView != null)
			{
				TzClient.UserConfig.COAModeSettings.COATreeViewSettings.Save(this.coaTreeView);
				this.panel.Controls.Remove(this.coaTreeView.COATree);
				this.ui.DataControlRemove(this.coaTreeView, false);
				this.ui.RemoveBar(this.coaTreeView.ToolBar);
				this.coaTreeView.UI = null;
				this.coaTreeView.DataViewManager = null;
				this.coaTreeView.Dispose();
				this.coaTreeView = null;
			}

			if(dataViewManager != null)
			{
				dataViewManager.Dispose();
				dataViewManager = null;
			}
    	}

		/// <summary>
		/// (see base class)
		/// </summary>
		protected override void OnClientChanged()
		{
			base.OnClientChanged();

			// Reloads only when this pane is selected and the tree exists. Otherwise the next
			// InitMode fetches fresh data anyway.
			if(Selected && this.coaTreeView != null)
				this.coaTreeView.GetData();
		}

		/// <summary>
		/// Extends the base links with three sub-mode items. GoToMode dispatches on their action
		/// values.
		/// </summary>
		protected override List<ISpeedLink> GetLinks()
		{
            List<ISpeedLink> links = base.GetLinks();
            links.Add(new UIPaneItemSubMode(this, ModeActionEnum.COACreateNewCOA));
            links.Add(new UIPaneItemSubMode(this, ModeActionEnum.COACreateNewCOAView));
			links.Add(new UIPaneItemSubMode(this, ModeActionEnum.COACreateNewAccArea));

			return links;
		}

        /// <summary>
        /// Returns false when the base refuses the sub-mode. Otherwise it routes each known action
        /// to the matching link handler with null event args, which those handlers never read.
        /// Unknown action values still return true.
        /// </summary>
        public override bool GoToMode(UIPaneItemSubMode subMode)
		{
			if(base.GoToMode(subMode) == false)
				return false;

			switch((ModeActionEnum)subMode.ActionEnum)
			{
                case ModeActionEnum.COACreateNewCOA:
					this.link_NewCOA_LinkClicked(this, null);
					break;
                case ModeActionEnum.COACreateNewCOAView:
					this.link_NewCOAView_LinkClicked(this, null);
					break;
                case ModeActionEnum.COACreateNewAccArea:
					this.link_NewAccountArea_LinkClicked(this, null);
					break;

			}

			return true;
		}

		/// <summary>
		/// (see base class)
		/// </summary>
		protected override void OnImport()
		{
			// COA Mode might be active. must update list also
			if (this.coaTreeView != null)
				this.coaTreeView.GetData();
		}

		/// <summary>
		/// handles the LinkClicked event of the link_NewCOA
		/// </summary>
		/// <param name="sender">the object which issued the event</param>
		/// <param name="e">the LinkLabelLinkClickedEventArgs</param>
		private void link_NewCOA_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.coaTreeView.COATree.NewCOA();
		}

		/// <summary>
		/// handles the LinkClicked event of the link_NewCOAView
		/// </summary>
		/// <param name="sender">the object which issued the event</param>
		/// <param name="e">the LinkLabelLinkClickedEventArgs</param>
		private void link_NewCOAView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.coaTreeView.COATree.NewCOAView();
		}

		/// <summary>
		/// handles the LinkClicked event of the link_NewAccountArea
		/// </summary>
		/// <param name="sender">the object which issued the event</param>
		/// <param name="e">the LinkLabelLinkClickedEventArgs</param>
		private void link_NewAccountArea_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Unlike the other two links, this one calls the tree view itself rather than its
			// COATree.
			this.coaTreeView.AccountAreaWizard(true);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel = new System.Windows.Forms.Panel();
			this.link_NewCOA = new PelriDor.TzLinkLabel();
			this.link_NewCOAView = new PelriDor.TzLinkLabel();
			this.link_NewAccountArea = new PelriDor.TzLinkLabel();
			this.m_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_Panel
			// 
			this.m_Panel.Controls.Add(this.link_NewAccountArea);
			this.m_Panel.Controls.Add(this.link_NewCOAView);
			this.m_Panel.Controls.Add(this.link_NewCOA);
			this.m_Panel.Controls.Add(this.panel);
			this.m_Panel.Size = new System.Drawing.Size(220, 346);
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel.Location = new System.Drawing.Point(3, 3);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(214, 280);
			this.panel.TabIndex = 0;
			// 
			// link_NewCOA
			// 
			this.link_NewCOA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.link_NewCOA.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.link_NewCOA.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.link_NewCOA.Location = new System.Drawing.Point(3, 284);
			this.link_NewCOA.Name = "link_NewCOA";
			this.link_NewCOA.Size = new System.Drawing.Size(171, 18);
			this.link_NewCOA.TabIndex = 1;
			this.link_NewCOA.TabStop = true;
			this.link_NewCOA.Text = "Create New Chart of Account";
			this.link_NewCOA.TextID = 0;
			this.link_NewCOA.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_NewCOA_LinkClicked);
			// 
			// link_NewCOAView
			// 
			this.link_NewCOAView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
			this.link_NewCOAView.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.link_NewCOAView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.link_NewCOAView.Location = new System.Drawing.Point(3, 304);
			this.link_NewCOAView.Name = "link_NewCOAView";
			this.link_NewCOAView.Size = new System.Drawing.Size(171, 18);
			this.link_NewCOAView.TabIndex = 2;
			this.link_NewCOAView.TabStop = true;
			this.link_NewCOAView.Text = "Create New COA View";
			this.link_NewCOAView.TextID = 0;
			this.link_NewCOAView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_NewCOAView_LinkClicked);
			// 
			// link_NewAccountArea
			// 
			this.link_NewAccountArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
			this.link_NewAccountArea.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.link_NewAccountArea.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.link_NewAccountArea.Location = new System.Drawing.Point(3, 324);
			this.link_NewAccountArea.Name = "link_NewAccountArea";
			this.link_NewAccountArea.Size = new System.Drawing.Size(171, 20);
			this.link_NewAccountArea.TabIndex = 3;
			this.link_NewAccountArea.TabStop = true;
			this.link_NewAccountArea.Text = "Create New Account Area";
			this.link_NewAccountArea.TextID = 0;
			this.link_NewAccountArea.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_NewAccountArea_LinkClicked);
			// 
			// TzCOANavPane
			// 
			this.Name = "TzCOANavPane";
			this.Size = new System.Drawing.Size(224, 368);
			this.Controls.SetChildIndex(this.m_Panel, 0);
			this.m_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion

	#region Cost Center Navigation pane

	/// <summary>
	/// Cost center pane: a hidden search control docked at the top and a cost center tree filling
	/// the data area. The tree receives the search control in its constructor.
	/// </summary>
	public class TzCostCenterNavPane : TzNavPane
	{
		/// <summary>
		/// Built in InitMode to carry the search control's button, and removed in DoneMode.
		/// </summary>
		private TzToolStrip toolbar;

        private PelvaTor.Controls.SearchControl<CCTreeItem> searchControl;

        private CCTreeView tree;

		public TzCostCenterNavPane(UI ui)
			: base(ui, ModeActionEnum.CostCenterMode, TzLicenseItemType.CostCenterMode, TzAccessArea.CostCenterMode, TzHelpTopic.CostCenterMode)
		{ }

		protected override void InitControl()
		{
			base.InitControl();

			InitializeComponent();
		}

		protected override void InitMode()
		{
			base.InitMode();

			// Starts hidden. Its width follows the data pane, and its height stays at the
			// control's own default.
			this.searchControl = new PelvaTor.Controls.SearchControl<CCTreeItem>();
			this.searchControl.Visible = false;
			this.searchControl.Location = Point.Empty;
			this.searchControl.Size = new Size(this.ui.DataPaneSize.Width, this.searchControl.Height);
			this.searchControl.Dock = System.Windows.Forms.DockStyle.Top;

			// `client` comes from the base class. Cost centers are loaded before the controls are
			// added to the data area.
			this.tree = new CCTreeView(client, this.searchControl);
			this.tree.Location = Point.Empty;
			this.tree.Size = new Size(this.ui.DataPaneSize.Width, this.ui.DataPaneSize.Height);
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.GetCostCenters();


			// The data controls are added through Parent, while the toolbar goes through `ui`.
			Parent.DataControlAdd(this.tree);
			Parent.DataControlAdd(this.searchControl);


			// A new toolbar is created on every InitMode. Its only item is the search control's
			// own button, so DoneMode takes the button out of the toolbar before disposing the
			// search control.
			toolbar = new TzToolStrip("CostCenter");
			toolbar.Name = "Toolbar_CostCenter";
			toolbar.TextID = 12003;
			toolbar.Items.Add(this.searchControl.btn_Search);
			ui.AddBar(this.toolbar);
		}

		protected override void DoneMode()
		{
			// The toolbar is removed inside this check because it is created together with the
			// search control.
			if (this.searchControl != null)
			{
				this.toolbar.Items.Remove(this.searchControl.btn_Search);
				ui.RemoveBar(this.toolbar);
				Parent.DataControlRemove(this.searchControl, false);
				this.searchControl.Dispose();
				this.searchControl = null;
			}

			if (tree != null)
			{
				Parent.DataControlRemove(this.tree, false);
				this.tree.Dispose();
				this.tree = null;
			}

			// Here the base DoneMode runs after the local teardown, whereas the chart of accounts
			// pane calls it first.
			base.DoneMode();
		}

		protected override void OnClientChanged()
		{
			base.OnClientChanged();

			// Unlike the chart of accounts pane, `tree` is not null-checked here, so Selected is
			// the only guard.
			if (Selected)
			{
				this.tree.GetCostCenters();
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TzCostCenterNavPane
			// 
			this.Name = "TzCostCenterNavPane";
			this.Size = new System.Drawing.Size(216, 336);
			this.ResumeLayout(false);

		}

		#endregion
	}
	#endregion

    #region Project Navigation pane

    /// <summary>
    /// Project pane: a grid of projects that reads and writes the CostCenter table through
    /// TzCostCenterFilter fields. Rows are saved to the server as they are created, edited or
    /// deleted.
    /// </summary>
    public class TzProjectNavPane : TzNavPane
    {
        #region fields
        TzGrid dg_Project;
        TzClient netClient;
        TzMenuItem mi_ShowInactive;
        #endregion

        #region properties
        /// <summary>
        /// Mirrors the check state of the context menu item. GetProjects reads it to filter rows,
        /// so it is only usable after InitMode has created mi_ShowInactive.
        /// </summary>
        public bool ShowInactiveProjects
        {
            get { return mi_ShowInactive.Checked; }
        }
        #endregion
        
        /// <summary>
        /// The license item and access area are the cost center ones, while the help topic is the
        /// project one.
        /// </summary>
        public TzProjectNavPane(UI ui)
            : base(ui, ModeActionEnum.ProjectMode, TzLicenseItemType.CostCenterMode, TzAccessArea.CostCenterMode, TzHelpTopic.ProjectMode)
        { }

        protected override void InitControl()
        {
            base.InitControl();

            InitializeComponent();
            // Kept so InitMode can read the user's ShowInactiveProjects setting.
            netClient = TzClient.Instance;
        }

        protected override void InitMode()
        {
            base.InitMode();

            dg_Project = new TzGrid();
            dg_Project.Name = "dgProject";
            dg_Project.Size = this.Parent.DataPaneSize;
            dg_Project.Dock = DockStyle.Fill;
            dg_Project.Location = new Point(0, 0);
            // The first argument is the column key used by the row indexers in GetProjects and in
            // both row handlers. Renaming a key here means changing it there too.
            TzColumn col = new TzColumn("Code", "Code");
            col.Width = 80;
			col.CaptionID = 21600;
            dg_Project.Columns.Add(col);
            col = new TzColumn("Name", "Name");
            col.Width = 80;
			col.CaptionID = 21601;
            dg_Project.Columns.Add(col);
            col = new TzColumn("isInactive", "Inactive");
            col.Width = 80;
			col.CaptionID = 21606;
            col.EditControl = new TzGridCheckBox();
            dg_Project.Columns.Add(col);
            col = new TzColumn("Comment", "Comment");
            col.Width = 100;
			col.CaptionID = 21602;
            dg_Project.Columns.Add(col);
            col = new TzColumn("startDate", "Start Date");
            col.Width = 100;
			col.EditControl = new TzGridDatePicker();
			col.CaptionID = 21603;
            dg_Project.Columns.Add(col);
            col = new TzColumn("endDate", "End Date");
            col.Width = 100;
			col.EditControl = new TzGridDatePicker();
			col.CaptionID = 21604;
            dg_Project.Columns.Add(col);

            // context menu
            mi_ShowInactive = new TzMenuItem("Show inactive Projects", new EventHandler(mi_ShowInactive_Click));
            mi_ShowInactive.TextID = 21610;
            mi_ShowInactive.CheckOnClick = true;
            // The initial check state comes from user config. Clicking toggles it, and the click
            // handler reloads the grid.
            mi_ShowInactive.Checked = this.netClient.UserCfg.ShowInactiveProjects;
            // New rows go through BeforeRowCreated, which saves them on the server before the grid
            // keeps them.
            dg_Project.CanAddNewRow = true;
            dg_Project.AddMenuItem(mi_ShowInactive, TzContextMenuItemEnabled.OneSelected);

            dg_Project.KeyPress += new KeyPressEventHandler(dg_Project_KeyPress);
            // Despite the CostCenter in their names, these handlers serve the project grid.
            dg_Project.BeforeRowCreated += new RowBeforeEventHandler(dg_CostCenter_BeforeRowCreated);
            dg_Project.BeforeRowEdited += new RowBeforeEditedEventHandler(dg_CostCenter_BeforeRowEdited);
            dg_Project.BeforeRowsDeleted += new RowsBeforeEventHandler(dg_CostCenter_BeforeRowDeleted);
            Parent.DataControlAdd(dg_Project);
            GetProjects();
        }

        

        protected override void DoneMode()
        {
            // Unhooks the handlers that InitMode attached and removes the grid from the data area.
            // The dg_Project and mi_ShowInactive fields stay assigned.
            base.DoneMode();

            dg_Project.KeyPress -= new KeyPressEventHandler(dg_Project_KeyPress);
            dg_Project.BeforeRowCreated -= new RowBeforeEventHandler(dg_CostCenter_BeforeRowCreated);
            dg_Project.BeforeRowEdited -= new RowBeforeEditedEventHandler(dg_CostCenter_BeforeRowEdited);
            dg_Project.BeforeRowsDeleted -= new RowsBeforeEventHandler(dg_CostCenter_BeforeRowDeleted);
            Parent.DataControlRemove(dg_Project);
        }

        protected override void OnClientChanged()
        {
            base.OnClientChanged();

            if (Selected)
                this.GetProjects();
        }

        /// <summary>
        /// Runs the GetProjects command. Only on TzCommandError.None is the grid cleared and
        /// refilled. On any other result the grid is left untouched and the error is returned.
        /// </summary>
        private TzCommandError GetProjects()
        {
            TzCommandError err = TzCommandError.None;

			using (TzQuery query = new TzQuery(this, TzCommand.GetProjects))
			{
				using (TzQuery resultQuery = TzClient.Manager.ProcessQuery(query))
				{
					err = resultQuery.Result;
					if (err == TzCommandError.None)
					{
						DataSet ds = resultQuery.DS;

						this.dg_Project.BeginUpdate();
						this.dg_Project.ClearRows();

						// Project rows arrive in a table named "CostCenter".
						DataTable dt = ds.Tables["CostCenter"];
						TzRow row;
						// The capacity covers every row, even though inactive rows may be filtered
						// out below.
						List<TzRow> rows = new List<TzRow>(dt.Rows.Count);
						foreach (DataRow dr in dt.Rows)
						{
							TzDataRow dataRow = new TzDataRow(dr);
							row = this.dg_Project.NewRow();
							row.Tag = dataRow;

							row["Code"].Value = dataRow[TzCostCenterFilter.Code].StringTrimValue;
							row["Name"].Value = dataRow[TzCostCenterFilter.Name].StringTrimValue;
							row["isInactive"].Value = dataRow[TzCostCenterFilter.IsInactive].BooleanValue;
							row["Comment"].Value = dataRow[TzCostCenterFilter.Comment].StringTrimValue;
							row["startDate"].Value = dataRow[TzCostCenterFilter.StartDate].DateValue;
							row["endDate"].Value = dataRow[TzCostCenterFilter.EndDate].DateValue;

							// This reduces to "show inactive, or the row is active". For example,
							// with the menu unchecked, a row whose IsInactive is true is built but
							// not added.
							if (this.ShowInactiveProjects || (this.ShowInactiveProjects == false && !dataRow[TzCostCenterFilter.IsInactive].BooleanValue))
								rows.Add(row);
						}

						this.dg_Project.Rows.AddRange(rows);

						this.dg_Project.EndUpdate();
                        // The status bar receives the count of rows actually shown, after
                        // filtering.
                        UpdateStatusBar();
					}
				}
			}

            return err;
        }

        /// <summary>
        /// Skips the update when the client has no UI.
        /// </summary>
        private void UpdateStatusBar()
        {
            if (TzClient.Instance.UI != null)
                TzClient.Instance.UI.SetRowsCount(this.dg_Project.Rows.Count);
        }

        /// <summary>
        /// Builds a fresh data row from the new grid row's cells and sends it with
        /// InsertUpdateProject. On error the creation is cancelled. On success the first returned
        /// row replaces the local one and becomes row.Tag, which BeforeRowEdited later reads.
        /// </summary>
        private void dg_CostCenter_BeforeRowCreated(GridEventArgs args, TzRow row)
        {
            TzDataRow dataRow = new TzDataRow(TzTable.CostCenter);

            dataRow[TzCostCenterFilter.Code].Value = row["Code"].StringValue;
            dataRow[TzCostCenterFilter.Name].Value = row["Name"].StringValue;
            dataRow[TzCostCenterFilter.IsInactive].Value = row["isInactive"].BoolValue;
            dataRow[TzCostCenterFilter.Comment].Value = row["Comment"].StringValue;
            dataRow[TzCostCenterFilter.StartDate].Value = row["startDate"].DateValue;
            dataRow[TzCostCenterFilter.EndDate].Value = row["endDate"].DateValue;

			using (TzQuery query = new TzQuery(this, TzCommand.InsertUpdateProject))
			{
				query.DS.Tables.Add(dataRow.ExportToDataTable());

				using (TzQuery resultQuery = TzClient.Manager.ProcessQuery(query))
				{
					if (resultQuery.Result != TzCommandError.None)
					{
						args.Cancel = true;
						return;
					}
					// Stores the server's copy, so later edits are sent with whatever values the
					// server returned.
					dataRow = new TzDataRow(resultQuery.DS.Tables["CostCenter"].Rows[0]);
					row.Tag = dataRow;
				}
			}
        }

        /// <summary>
        /// Copies all six cells back into the row's Tag data row, whatever columnName was edited,
        /// and resends it with InsertUpdateProject. The Tag comes from GetProjects or from
        /// BeforeRowCreated. A failed save cancels the edit.
        /// </summary>
        private void dg_CostCenter_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
        {
            TzDataRow dataRow = row.Tag as TzDataRow;

            dataRow[TzCostCenterFilter.Code].Value = row["Code"].StringValue;
            dataRow[TzCostCenterFilter.Name].Value = row["Name"].StringValue;
            dataRow[TzCostCenterFilter.Comment].Value = row["Comment"].StringValue;
            dataRow[TzCostCenterFilter.StartDate].Value = row["startDate"].DateValue;
            dataRow[TzCostCenterFilter.EndDate].Value = row["endDate"].DateValue;
            dataRow[TzCostCenterFilter.IsInactive].Value = row["isInactive"].BoolValue;


			using (TzQuery query = new TzQuery(this, TzCommand.InsertUpdateProject))
			{
				query.DS.Tables.Add(dataRow.ExportToDataTable());

				using (TzQuery resultQuery = TzClient.Manager.ProcessQuery(query))
				{
					if (resultQuery.Result != TzCommandError.None)
						args.Cancel = true;
				}
			}
        }

        private void dg_CostCenter_BeforeRowDeleted(GridRowsEventArgs args, TzRow[] rows)
        {
            // The return value of RemoveRows with DeleteProject is used directly as the cancel
            // flag for the deletion.
            args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.DeleteProject);
        }

        /// <summary>
        /// Reloads so the filter in GetProjects picks up the new check state.
        /// </summary>
        public void mi_ShowInactive_Click(object sender, EventArgs args)
        {
            GetProjects();
        }

        private void dg_Project_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing lowercase 't' in the grid reloads the projects from the server.
            if (e.KeyChar == 't')
            {
                GetProjects();
              
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // TzProjectNavPane
            //
            this.Name = "TzProjectNavPane";
            this.Size = new System.Drawing.Size(216, 336);
            this.ResumeLayout(false);

        } 
        #endregion
    }
    #endregion
}
