/*
 * Edits a single cost center element and, when that element is a method, the cost centers it is
 * linked to with a percent for each. RefreshData fills two grids from table_CostCenters and
 * table_CostCenterMethods. gridCC1 holds the linked cost centers with their percentages, and
 * gridCC2 holds the remaining active ones. The arrow buttons move rows between the grids, and each
 * grid row carries its cost center data row in Tag. OnBeforeSave rebuilds table_CostCenterMethods
 * from gridCC1, and the statements tab fills its own grid only when that tab is selected.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{

    /// <summary>
    /// Form for displaying and editing cost center element data
    /// </summary>
    public class CCElementForm : CCBaseForm
    {
        #region fields
        /// <summary>
        /// Statement grid placed on tabStatements in InitForm, given the item's ID in
        /// tabControl_Selected, then disposed and cleared in DoneForm.
        /// </summary>
        private TzGridCCStatement grid;
        /// <summary>
        /// Set by the public constructor; it only chooses between the cost center and cost unit
        /// help topics.
        /// </summary>
        private bool cc;
        private TzTabPage tabStatements;
        private SplitContainer splitContainer;
        /// <summary>
        /// Cost centers linked to the method, with an editable percent column; OnBeforeSave turns
        /// its rows into table_CostCenterMethods.
        /// </summary>
        private TzGrid gridCC1;
        private TzLabel lbl_Grid1;
        /// <summary>
        /// Active cost centers not yet linked; the arrow buttons move rows between this grid and
        /// gridCC1.
        /// </summary>
        private TzGrid gridCC2;
        private TzLabel lbl_Grid2;
        private TzCheckBox chb_IsInactive;
        #endregion //fields
        #region properties

        public override CCTreeItem Item
        {
            // The checkbox state is written into the row on every read, so a caller always gets
            // the current inactive flag without a separate sync step.
            get
            {
                base.Item.Row[TzCostCenterFilter.IsInactive].Value = chb_IsInactive.Checked;
                return base.Item;
            }
            set
            {
                base.Item = value;
                chb_IsInactive.Checked = value.Row[TzCostCenterFilter.IsInactive].BooleanValue;
                // Only METHOD elements use the linked cost center grids, and Panel2Method is
                // called only when that differs from isPanel2Opened. For example, a non-method
                // item loaded right after InitForm, which sets isPanel2Opened to true, triggers
                // one call.
                bool IsMethod = value.Row.Type == TzCostCenterType.METHOD;

                if (IsMethod != isPanel2Opened) 
                    Panel2Method();

                // For non-method items the inner split container's second panel is collapsed and
                // btn_Panel2 is hidden.
                splitContainer.Panel2Collapsed = !IsMethod;
                btn_Panel2.Visible = IsMethod;
            }
        }

        public override TzHelpTopic HelpTopic
        {
            get
            {
                // The flag passed to the constructor decides the topic: false gives the cost unit
                // screen and true gives the cost center screen.
                if (!cc)
                    return TzHelpTopic.SCREEN_OBBENIX_COSTUNIT;
                return TzHelpTopic.SCREEN_OBBENIX_COSTCENTER;
            }
        }
        #endregion //properties
        #region Constructor

        /// <summary>
        /// Create empty instance - must not use
        /// This constructor is used by Interface
        /// </summary>
        protected CCElementForm()
            : base()
        { }

        /// <summary>
        /// Creates instance
        /// </summary>
        public CCElementForm(bool cc) : base(false, true)
        {
            this.cc = cc;
            // Grid columns and the statement grid are built here, not in the protected
            // constructor.
            InitForm();
        }
        #endregion //Constructor
        #region methods

        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();
            #region Create 
            // Each arrow button is the edit control of the first column in one grid, and clicking
            // it moves the selected row to the other grid.
            TzGridPictureButton buttonUp = new TzGridPictureButton();
            buttonUp.Click += new System.EventHandler(pb_Up_Click);
            buttonUp.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.upArrow.jpg"));

            TzGridPictureButton buttonDown = new TzGridPictureButton();
            buttonDown.Click += new System.EventHandler(pb_Down_Click);
            buttonDown.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.downArrow.jpg"));

            // Percent editor used only by gridCC1's percent column.
            TzGridNumberEdit cell = new TzGridNumberEdit();
            cell.InputType = TzInputType.Percent;

            #region gridCC1
            gridCC1.BeginUpdate();
            // The column keys "down", "code", "name" and "percent" are the names that RefreshData,
            // the click handlers and OnBeforeSave use to index rows.
            TzColumn column = new TzColumn("down", "");
            column.Width = 20;
            column.EditControl = buttonDown;
            column.AllowEdit = true;
            column.AllowResize = false;
            column.AllowSort = false;
            gridCC1.Columns.Add(column);

            column = new TzColumn("code", "Code");
            column.CaptionID = 21700;
            column.AllowEdit = false;
            column.Width = 100;
            gridCC1.Columns.Add(column);

            column = new TzColumn("name", "Name");
            column.CaptionID = 21701;
            column.AllowEdit = false;
            column.Width = 200;
            gridCC1.Columns.Add(column);

            column = new TzColumn("percent", "Percent");
            column.CaptionID = 21702;
            column.AllowEdit = true;
            column.Width = 100;
            column.EditControl = cell;  
            gridCC1.Columns.Add(column);
            gridCC1.Sort("code");
            gridCC1.EndUpdate();
            #endregion //gridCC1

            #region gridCC2
            gridCC2.BeginUpdate();
            column = new TzColumn("up", "");
            column.Width = 20;
            column.EditControl = buttonUp;
            column.AllowEdit = true;
            column.AllowResize = false;
            column.AllowSort = false;
            gridCC2.Columns.Add(column);

            column = new TzColumn("code", "Code");
            column.CaptionID = 21600;
            column.AllowEdit = false;
            column.Width = 100;
            gridCC2.Columns.Add(column);

            column = new TzColumn("name", "Name");
            column.CaptionID = 21601;
            column.AllowEdit = false;
            column.Width = 200;
            gridCC2.Columns.Add(column);
            gridCC2.Sort("code");
            gridCC2.EndUpdate();
            #endregion //gridCC2
            #endregion //Create

            // method open
            isPanel2Opened = true;

            #region statemnt
            // The statement grid stays empty until its tab is selected; see tabControl_Selected.
            grid = new TzGridCCStatement();
            grid.Dock = DockStyle.Fill;
            tabStatements.Controls.Add(grid);
            tabControl.Selected += tabControl_Selected;
            #endregion //statement
        }
        protected override void DoneForm()
        {
            base.DoneForm();
            // Clearing the field after disposing means a repeated call skips the dispose.
            if (grid != null)
            {
                grid.Dispose();
                grid = null;
            }

            // Stores the outer splitter position in the user configuration so OnShown can restore
            // it next time.
            if (tree.NetClient != null)
            {
                tree.NetClient.UserCfg.CCElementSplitterDistance = splitContainerMain.SplitterDistance;
            }

        }

        protected override void Localization()
        {
            base.Localization();
            chb_IsInactive.TextID = 24511;
            tabStatements.TextID = 24512;
            lbl_Grid1.TextID = 24513;
            lbl_Grid2.TextID = 24514;

        }

        protected override void OnBeforeSave()
        {
            base.OnBeforeSave();
            #region Create CostCenterMethods 
            // A fresh table is built from gridCC1 alone, so moved rows and edited percents are
            // picked up. Each row's Tag must be the cost center data row that RefreshData or
            // pb_Up_Click assigned.
            table_CostCenterMethods = new TzDataTable(TzTable.CostCenterMethods);
            foreach (TzRow gridRow in gridCC1.Rows)
            {
                TzDataRow dataRow = gridRow.Tag as TzDataRow;

                TzCostCenterMethodDataRow row = new TzCostCenterMethodDataRow();
                row[TzCostCenterMethodFilter.MethodID].Value = item.ID;
                row[TzCostCenterMethodFilter.CostCenterID].Value = dataRow.ID;
                row[TzCostCenterMethodFilter.Percent].Value = gridRow["percent"].DecimalValue;
                table_CostCenterMethods.Rows.Add(row);
            }
            // Any link makes the item a method. An empty grid leaves the type as it was, so
            // removing every link does not turn a method back.
            if(table_CostCenterMethods.Rows.Count > 0 && item.Row.Type != TzCostCenterType.METHOD)
                item.Row.Type = TzCostCenterType.METHOD;
            #endregion // Create CostCenterMethods 
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            // A stored value of zero means nothing was saved, so the designer distance of 279 is
            // kept.
            if (tree.NetClient.UserCfg.CCElementSplitterDistance > 0)
            {
                splitContainerMain.SplitterDistance = tree.NetClient.UserCfg.CCElementSplitterDistance;
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();
            #region methods
            // Both grids stay in update mode until the end, so they are repopulated in a single
            // pass.
            gridCC1.BeginUpdate();
            gridCC1.Rows.Clear();

            gridCC2.BeginUpdate();
            gridCC2.Rows.Clear();

            if(table_CostCenters != null && table_CostCenters.Rows.Count > 0)
            {
                // Maps each cost center ID to its grid row, inactive ones included, so links to
                // inactive centers still resolve; Add throws on a duplicate ID.
                Dictionary<int, TzRow> dictionaryCostCenter = new Dictionary<int, TzRow>();
                List<TzRow> listCC1 = new List<TzRow>();
                List<TzRow> listCC2 = new List<TzRow>();

                foreach(TzDataRow dataRow in table_CostCenters.Rows)
                {
                    TzRow gridRow = gridCC2.NewRow();
                    gridRow.Tag = dataRow;
                    gridRow["code"].Value = dataRow[TzCostCenterFilter.Code].StringValue;
                    gridRow["name"].Value = dataRow[TzCostCenterFilter.Name].StringValue;

                    // Inactive cost centers are never offered for linking in gridCC2.
                    if (dataRow[TzCostCenterFilter.IsInactive].BooleanValue == false)
                        listCC2.Add(gridRow);
                    dictionaryCostCenter.Add(dataRow.ID, gridRow);
                }
                if(table_CostCenterMethods != null && table_CostCenterMethods.Rows.Count > 0)
                {
                    foreach(TzDataRow dataRow in table_CostCenterMethods.Rows)
                    {
                        TzRow gridRow = gridCC1.NewRow();
                        // Every CostCenterID in the links must exist in table_CostCenters, or the
                        // indexer throws KeyNotFoundException. Tag is copied from the cost center
                        // row, not the link row, so OnBeforeSave reads the cost center's ID.
                        TzRow costCenerGridRow = dictionaryCostCenter[dataRow[TzCostCenterMethodFilter.CostCenterID].IntValue];
                        gridRow.Tag = costCenerGridRow.Tag;
                        gridRow["code"].Value = dataRow[TzCostCenterMethodFrnFilter.CostCenter_Code].StringValue;
                        gridRow["name"].Value = dataRow[TzCostCenterMethodFrnFilter.CostCenter_Name].StringValue;
                        gridRow["percent"].Value = dataRow[TzCostCenterMethodFilter.Percent].DecimalValue;
                        // Removing the linked row from listCC2 keeps a center out of both grids.
                        // For example, centers 1 (active), 2 (inactive) and 3 (active) with one
                        // link to 3 at 40 give gridCC1 = {3, 40} and gridCC2 = {1}, while 2
                        // appears in neither grid.
                        listCC1.Add(gridRow);
                        // remove from table2
                        listCC2.Remove(costCenerGridRow);
                    }
                    gridCC1.Rows.AddRange(listCC1.ToArray());
                }
                gridCC2.Rows.AddRange(listCC2.ToArray());
            }
            
            gridCC1.EndUpdate();
            gridCC2.EndUpdate();
            #endregion methods
        }

        private void pb_Down_Click(object sender, System.EventArgs e)
        {
            // With no selected row there is nothing to move.
            if (gridCC1.SelectedRow == null) return;

            // Get CostCenter from row
            TzDataRow dataRow = gridCC1.SelectedRow.Tag as TzDataRow;
            gridCC1.BeginUpdate();
            gridCC2.BeginUpdate();

            #region add to cc table
            // The cost center goes back to gridCC2 and its percent is discarded. It is re-added
            // even if it is inactive, until the next RefreshData.
            TzRow gridRow = gridCC2.NewRow();
            gridRow.Tag = dataRow;
            gridRow["code"].Value = dataRow[TzCostCenterFilter.Code].StringValue;
            gridRow["name"].Value = dataRow[TzCostCenterFilter.Name].StringValue;
            gridCC2.Rows.Add(gridRow);
            #endregion //add to cc table

            #region remove from method table
            gridCC1.Rows.Remove(gridCC1.SelectedRow);
            #endregion //remove from method table

            gridCC1.EndUpdate();
            gridCC2.EndUpdate();

        }

        private void pb_Up_Click(object sender, System.EventArgs e)
        {
            if (gridCC2.SelectedRow == null) return;

            // Get CostCenter from row
            TzDataRow dataRow = gridCC2.SelectedRow.Tag as TzDataRow;
            gridCC1.BeginUpdate();
            gridCC2.BeginUpdate();

            #region add to method table
            TzRow gridRow = gridCC1.NewRow();
            gridRow.Tag = dataRow;
            gridRow["code"].Value = dataRow[TzCostCenterFilter.Code].StringValue;
            gridRow["name"].Value = dataRow[TzCostCenterFilter.Name].StringValue;
            // A newly linked cost center always starts at 0 percent.
            gridRow["percent"].Value = 0M;
            gridCC1.Rows.Add(gridRow);
            #endregion //add to method

            #region remove from cc table
            gridCC2.Rows.Remove(gridCC2.SelectedRow);
            #endregion //add to method

            gridCC1.EndUpdate();
            gridCC2.EndUpdate();
        }

        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            // Runs only for the statements tab and only once the item is no longer new.
            // Reselecting the tab assigns the same ID again.
            if (tabControl.SelectedTab != tabStatements || item.IsNew)
                return;

            grid.CostCenterID = item.Row.ID;

        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabStatements = new PelriDor.TzTabPage();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.gridCC1 = new PelriDor.TzGrid();
            this.lbl_Grid1 = new PelriDor.TzLabel();
            this.gridCC2 = new PelriDor.TzGrid();
            this.lbl_Grid2 = new PelriDor.TzLabel();
            this.chb_IsInactive = new PelriDor.TzCheckBox();
            this.tabControl.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.panel.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panel_Editor.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Code
            // 
            this.lbl_Code.TextID = 24507;
            // 
            // lbl_Name
            // 
            this.lbl_Name.TextID = 24508;
            // 
            // lbl_Description
            // 
            this.lbl_Description.TextID = 24509;
            // 
            // tb_Name
            // 
            this.tb_Name.Size = new System.Drawing.Size(207, 20);
            // 
            // tb_Description
            // 
            this.tb_Description.Size = new System.Drawing.Size(207, 108);
            // 
            // btn_OK
            // 
            this.btn_OK.TextID = 520005;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.TextID = 520001;
            // 
            // btn_Apply
            // 
            this.btn_Apply.TextID = 520006;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabStatements);
            this.tabControl.Controls.SetChildIndex(this.tabStatements, 0);
            this.tabControl.Controls.SetChildIndex(this.tabProperties, 0);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.chb_IsInactive);
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainer);
            this.splitContainerMain.Panel2Collapsed = false;
            this.splitContainerMain.SplitterDistance = 279;
            // 
            // btn_Panel2
            // 
            this.btn_Panel2.Location = new System.Drawing.Point(246, 4);
            this.btn_Panel2.Visible = true;
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(584, 282);
            // 
            // tabStatements
            // 
            this.tabStatements.AccessArea = IxtaVik.TzAccessArea.None;
            this.tabStatements.BackColor = System.Drawing.Color.Transparent;
            this.tabStatements.Location = new System.Drawing.Point(4, 24);
            this.tabStatements.Name = "tabStatements";
            this.tabStatements.Size = new System.Drawing.Size(576, 225);
            this.tabStatements.TabIndex = 1;
            this.tabStatements.Text = "Statement";
            this.tabStatements.TooltipText = "";
            this.tabStatements.UseVisualStyleBackColor = true;
            // 
            // splitContainer
            // 
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.gridCC1);
            this.splitContainer.Panel1.Controls.Add(this.lbl_Grid1);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.gridCC2);
            this.splitContainer.Panel2.Controls.Add(this.lbl_Grid2);
            this.splitContainer.Size = new System.Drawing.Size(287, 219);
            this.splitContainer.SplitterDistance = 106;
            this.splitContainer.TabIndex = 2;
            // 
            // gridCC1
            // 
            this.gridCC1.ActivateFirstCellOnEnter = true;
            this.gridCC1.AllowDelete = true;
            this.gridCC1.AllowDrop = true;
            this.gridCC1.AllowFiltering = true;
            this.gridCC1.AllowMultiSelect = false;
            this.gridCC1.BackColor = System.Drawing.Color.White;
            this.gridCC1.CanAddNewRow = false;
            this.gridCC1.CanSearch = false;
            this.gridCC1.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridCC1.ConfigActive = true;
            this.gridCC1.ConfirmDelete = false;
            this.gridCC1.CopyCellVisibleWhenCreateNewRow = false;
            this.gridCC1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridCC1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCC1.DoNotShowCaptionCreateNewRow = false;
            this.gridCC1.FirstVisibleRowNumber = 0;
            this.gridCC1.LineColor = System.Drawing.Color.LightGray;
            this.gridCC1.Location = new System.Drawing.Point(0, 18);
            this.gridCC1.Name = "gridCC1";
            this.gridCC1.ReadOnly = false;
            this.gridCC1.RowsCount = 0;
            this.gridCC1.RowsCountToSendRequest = 5;
            this.gridCC1.ShowExportExcel = true;
            this.gridCC1.Size = new System.Drawing.Size(285, 86);
            this.gridCC1.Sortable = true;
            this.gridCC1.TabIndex = 0;
            this.gridCC1.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridCC1.VirtualSorting = false;
            // 
            // lbl_Grid1
            // 
            this.lbl_Grid1.AutoEllipsis = false;
            this.lbl_Grid1.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Grid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Grid1.Location = new System.Drawing.Point(0, 0);
            this.lbl_Grid1.Name = "lbl_Grid1";
            this.lbl_Grid1.Size = new System.Drawing.Size(285, 18);
            this.lbl_Grid1.TabIndex = 1;
            this.lbl_Grid1.Text = "Method Cost Centers";
            this.lbl_Grid1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Grid1.TextID = 0;
            this.lbl_Grid1.TooltipText = "";
            // 
            // gridCC2
            // 
            this.gridCC2.ActivateFirstCellOnEnter = true;
            this.gridCC2.AllowDelete = true;
            this.gridCC2.AllowDrop = true;
            this.gridCC2.AllowFiltering = true;
            this.gridCC2.AllowMultiSelect = false;
            this.gridCC2.BackColor = System.Drawing.Color.White;
            this.gridCC2.CanAddNewRow = false;
            this.gridCC2.CanSearch = false;
            this.gridCC2.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridCC2.ConfigActive = true;
            this.gridCC2.ConfirmDelete = false;
            this.gridCC2.CopyCellVisibleWhenCreateNewRow = false;
            this.gridCC2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridCC2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCC2.DoNotShowCaptionCreateNewRow = false;
            this.gridCC2.FirstVisibleRowNumber = 0;
            this.gridCC2.LineColor = System.Drawing.Color.LightGray;
            this.gridCC2.Location = new System.Drawing.Point(0, 18);
            this.gridCC2.Name = "gridCC2";
            this.gridCC2.ReadOnly = false;
            this.gridCC2.RowsCount = 0;
            this.gridCC2.RowsCountToSendRequest = 5;
            this.gridCC2.ShowExportExcel = true;
            this.gridCC2.Size = new System.Drawing.Size(285, 89);
            this.gridCC2.Sortable = true;
            this.gridCC2.TabIndex = 0;
            this.gridCC2.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridCC2.VirtualSorting = false;
            // 
            // lbl_Grid2
            // 
            this.lbl_Grid2.AutoEllipsis = false;
            this.lbl_Grid2.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Grid2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Grid2.Location = new System.Drawing.Point(0, 0);
            this.lbl_Grid2.Name = "lbl_Grid2";
            this.lbl_Grid2.Size = new System.Drawing.Size(285, 18);
            this.lbl_Grid2.TabIndex = 2;
            this.lbl_Grid2.Text = "All Cost Centers";
            this.lbl_Grid2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Grid2.TextID = 0;
            this.lbl_Grid2.TooltipText = "";
            // 
            // chb_IsInactive
            // 
            this.chb_IsInactive.AutoSize = true;
            this.chb_IsInactive.Location = new System.Drawing.Point(6, 174);
            this.chb_IsInactive.Name = "chb_IsInactive";
            this.chb_IsInactive.Size = new System.Drawing.Size(75, 17);
            this.chb_IsInactive.TabIndex = 8;
            this.chb_IsInactive.TabStop = false;
            this.chb_IsInactive.Text = "Is Inactive";
            this.chb_IsInactive.TextID = 0;
            this.chb_IsInactive.UseVisualStyleBackColor = true;
            // 
            // CCElementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(584, 282);
            this.Name = "CCElementForm";
            this.TextID = 24506;
            this.tabControl.ResumeLayout(false);
            this.tabProperties.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel1.PerformLayout();
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panel_Editor.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion //methods
    }
}
