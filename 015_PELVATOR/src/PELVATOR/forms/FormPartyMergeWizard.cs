/*
 * Runs a two-page wizard that merges several parties into one. The first page hosts a party data
 * view whose grid gets an extra checkbox column. Parties handed in through InitFrom arrive
 * pre-checked and filtered like the caller's grid, and when more than one was handed in the wizard
 * may skip straight to the second page. The second page lists the chosen parties on the left and
 * copies the one picked there to the right as the target. Finish then sends a MERGE_PARTIES query
 * naming the target and every other listed party, and a successful merge is reported through
 * TargetPartyID and DialogResult OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DradeRia.Types.DTO;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Forms
{
    public class FormPartyMergeWizard : TzForm
    {
        /// <summary>
        /// Client manager taken from TzClient.Manager in InitForm; used to send the merge query and
        /// to abort it.
        /// </summary>
        private TzClientManager _manager;
        /// <summary>
        /// Data view on the first page, stored by the init callback in OnShown; GetSelectedParties
        /// reads its checkbox column, and DoneForm disposes it.
        /// </summary>
        private TzPartyDVManager _partyDVManager;
        /// <summary>
        /// Command GUID of the merge query while it is in flight, Guid.Empty otherwise; OnClosing
        /// uses it to abort the query instead of closing.
        /// </summary>
        private Guid _queryID = Guid.Empty;
        /// <summary>
        /// Set only at the end of OnShown, so the automatic jump to the target page happens only
        /// for a fill that runs before then.
        /// </summary>
        private bool _isShown;
        /// <summary>
        /// Column name to search text, copied by InitFrom from the caller's grid and reapplied to
        /// the data view grid on fill.
        /// </summary>
        private Dictionary<string, string> _columnFilter = new Dictionary<string, string>();
        /// <summary>
        /// Parties preselected by InitFrom; when it holds more than one, it replaces the checkboxes
        /// as the selection, and going back to the first page clears it.
        /// </summary>
        private List<TzPartyDataRow> _sourcePartyRows =new List<TzPartyDataRow >();

        private System.ComponentModel.IContainer components;
        private TzWizard wizard;
        private TzWizardPage pageSource;
        private TzWizardPage pageTarget;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.ErrorProvider infoProvider;
        private TzLabel lblTarget;
        private TzLabel lblSource;
        private TzGrid gridSource;
        private TzGrid gridTarget;
        private System.Windows.Forms.SplitContainer splitContainer;


        public FormPartyMergeWizard()
        {
        }

        /// <summary>
        /// Assigned before the merge query is sent, so it holds a value even when the merge fails;
        /// only DialogResult OK marks success.
        /// </summary>
        public int TargetPartyID { get; private set; }



        protected override void InitForm()
        {
            base.InitForm();
            // InitializeComponent must run first, because the settings below override its defaults
            // (designer sets multi-select, filtering and new rows on both grids).
            InitializeComponent();
            wizard.SetButtonsWidth(108);
            _manager = TzClient.Manager;

            pageSource.Padding = new Padding(4);
            pageTarget.Padding = new Padding(4);
            pageTarget.IsFinishPage = true;
            gridSource.BorderStyle = BorderStyle.FixedSingle;
            gridSource.CanAddNewRow = false;
            gridSource.CanSearch = false;
            gridSource.AllowFiltering = false;
            gridSource.AllowMultiSelect = false;
            gridSource.Dock = DockStyle.Fill;
            var column = new TzColumn { Name = "partyNum", Caption = "Party#", CaptionID = 26800, Width = 40 };
            gridSource.Columns.Add(column);
            column = new TzColumn { Name = "name", Caption = "Party Name", CaptionID = 26802, Width = 250 };
            gridSource.Columns.Add(column);
            // Whenever the picked source row changes, gridTarget is rebuilt to hold just that
            // party as one read-only row. Its Tag keeps the party row, which
            // pageTarget_BeforeCloseFromNext reads as the merge target; a null row leaves
            // gridTarget empty.
            gridSource.SelectedIndexChanged += row =>
            {
                gridTarget.BeginUpdate();
                try
                {
                    gridTarget.ClearRows();
                    if (row != null)
                    {
                        var newrow = gridSource.NewRow();
                        newrow.Editable = false;
                        newrow["partyNum"].Value = (row.Tag as TzPartyDataRow)[TzPartyFilter.partyNum].Value;
                        newrow["name"].Value = (row.Tag as TzPartyDataRow)[TzPartyFilter.Name].Value;
                        newrow.Tag = row.Tag;
                        gridTarget.Rows.Add(newrow);
                    }
                }
                finally
                {
                    gridTarget.EndUpdate();
                }
            };

            gridTarget.BorderStyle = BorderStyle.FixedSingle;
            gridTarget.CanAddNewRow = false;
            gridTarget.CanSearch = false;
            gridTarget.AllowFiltering = false;
            gridTarget.AllowMultiSelect = false;
            gridTarget.Dock = DockStyle.Fill;

            column = new TzColumn { Name = "partyNum", Caption = "Party#", CaptionID = 26800, Width = 40 };
            gridTarget.Columns.Add(column);
            column = new TzColumn { Name = "name", Caption = "Party Name", CaptionID = 26802, Width = 250 };
            gridTarget.Columns.Add(column);


            labelInfo.Click += (_, __) => HideInfo();

        }

        protected override void DoneForm()
        {
            base.DoneForm();
            if (_partyDVManager != null)
            {
                _partyDVManager.Dispose();
                _partyDVManager = null;
            }
        }

        protected override void Localization()
        {
            base.Localization();
            Text = TzLocalization.Localize("ID_PARTY_MERGE");
            lblSource.Localize("ID_PARTY_MERGE_SOURCE");
            lblTarget.Localize("ID_PARTY_MERGE_TARGET");
            
        }

        protected override void OnShown(EventArgs e)
        {
            ShowInfo(TzLocalization.Localize("ID_MSG_SELECT_PARTIES"));
            base.OnShown(e);
            // The init callback keeps the new manager and wires two handlers: one adds the
            // "checked" column when the grid is built, and one marks the preselected parties on
            // each fill. The grid is then placed on the first page.
            new TzPartyDVManager(TzDataViewMode.Editing, x =>
            {
                _partyDVManager = x as TzPartyDVManager;
                x.ConfigActive = false;
                x.OnInitGrid += dvManager =>
                {
                    dvManager.Grid.Name = "PartyMergeGrid";
                    dvManager.Grid.Dock = DockStyle.Fill;
                    dvManager.Grid.BorderStyle = BorderStyle.FixedSingle;
                    dvManager.Grid.BorderColor = SystemColors.ControlDark;
                    dvManager.Grid.AfterRowEdited += (row, columnName) =>
                    {
                        HideInfo();
                        // Checked rows are shaded grey so the selection stays visible, matching
                        // the colours set in OnFillData.
                        if (columnName == "checked")
                            row.BackColor = row[columnName].BoolValue ? Color.LightGray : Color.White;
                    };
                    var column = new TzColumn
                    {
                        EditControl = new TzGridCheckBox(),
                        AllowEdit = true,
                        Name = "checked"
                    };
                    dvManager.Grid.Columns.Add(column);
                };
                // Blocks a nested run of the fill handler while one is in progress; it is reset in
                // finally so a failure cannot leave it stuck.
                var isFillDataLocked = false;
                x.OnFillData += dvManager =>
                {
                    // Without preselected parties the handler leaves the grid alone, so after
                    // going back the user's own checks survive refills.
                    if (isFillDataLocked || _sourcePartyRows.Count==0) return;
                    isFillDataLocked = true;
                    dvManager.Grid.BeginUpdate();
                    try
                    {
                        foreach (var columnName in _columnFilter.Keys)
                        {
                            dvManager.Grid.FilterColumn(columnName, _columnFilter[columnName]);
                        }
                        dvManager.Grid.SelectedRow = null;
                        // Example: InitFrom passed parties with IDs 4 and 9; rows for 4 and 9 get
                        // checked and grey, the first of them becomes the selected row, and every
                        // other row is unchecked.
                        var ids = _sourcePartyRows.Select(p => p.ID).ToHashSet();
                        foreach (TzRow row in dvManager.Grid.Rows)
                        {
                            var partyRow = row.Tag as TzPartyDataRow;
                            if (ids.Contains(partyRow.ID))
                            {
                                if (dvManager.Grid.SelectedRow == null)
                                    dvManager.Grid.SelectedRow = row;
                                row.BackColor = Color.LightGray;
                                row["checked"].Value = true;
                            }
                            else
                            {
                                row.BackColor = Color.White;
                                row["checked"].Value = false;
                            }
                        }

                        var checkedColumn = dvManager.Grid.Columns["checked"];
                        var checkedColumnIndex = dvManager.Grid.Columns.IndexOf(checkedColumn);
                        // Moves the checkbox column to the first position if the grid placed it
                        // elsewhere.
                        if (checkedColumnIndex != 0)
                            dvManager.Grid.Columns.ChangePlace(checkedColumnIndex, 0);

                        // Two or more preselected parties already satisfy the first page's check,
                        // so the wizard goes straight to choosing the target.
                        if (!_isShown && ids.Count > 1)
                            wizard.NextTo(pageTarget);
                    }
                    finally
                    {
                        dvManager.Grid.EndUpdate();
                        isFillDataLocked = false;
                    }
                };
            }){WithMerge=false}.Grid.Parent = pageSource;
            _isShown = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // While the merge query runs, closing only aborts it and the form stays open.
            if (_queryID != Guid.Empty)
            {
                _manager.AbortQuery(_queryID);
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Call before the form is shown: it copies the caller's selected party rows (rows whose
        /// Tag is not TzPartyDataRow are skipped) and the search text of every filtered column.
        /// Dictionary.Add throws if two columns share a name.
        /// </summary>
        public void InitFrom(TzPartyDVManager partyDVManager)
        {
            _sourcePartyRows.Clear();
            _columnFilter.Clear();
            foreach (var row in partyDVManager.Grid.SelectedRows)
            {
                if (row.Tag is TzPartyDataRow)
                    _sourcePartyRows.Add(row.Tag as TzPartyDataRow);
            }
            foreach (TzColumn column in partyDVManager.Grid.Columns)
            {
                if (column.Filter != null)
                    _columnFilter.Add(column.Name, partyDVManager.Grid.RowSearch[column].StringTrimValue);
            }
        }

        private void ShowInfo(string msg = null)
        {
            // Clearing first means an empty or null message simply hides the info label.
            HideInfo();
            if (string.IsNullOrEmpty(msg)) return;
            infoProvider.SetError(labelInfo, msg);
            labelInfo.Text = msg;
            labelInfo.Visible = true;
            labelInfo.BringToFront();
        }

        private void HideInfo()
        {
            labelInfo.Visible = false;
            infoProvider.SetError(labelInfo, null);
        }

        private IEnumerable<TzPartyDataRow> GetSelectedParties()
        {
            // Example: three parties preselected gives those three, whatever is checked; with one
            // or none, only rows whose checkbox is ticked count.
            if (_sourcePartyRows.Count > 1)
            {
                foreach (var row in _sourcePartyRows)
                {
                    yield return row;
                }
            }
            else
            {
                foreach (TzRow gridRow in _partyDVManager.Grid.Rows)
                {
                    if (gridRow["checked"].BoolValue)
                        yield return gridRow.Tag as TzPartyDataRow;
                }
            }
        }


        private void pageSource_ShowFromBack(object sender, EventArgs e)
        {
            HideInfo();
            ShowInfo(TzLocalization.Localize("ID_MSG_SELECT_PARTIES"));
            // Dropping the preselection makes GetSelectedParties and the fill handler rely on the
            // checkboxes from here on.
            _sourcePartyRows.Clear();
            _partyDVManager.Focus();
        }

        private void pageSource_BeforeCloseFromNext(object sender, PageEventArgs e)
        {
            // A merge needs at least two parties, so the wizard stays on the first page until two
            // are checked.
            if (GetSelectedParties().Count() < 2)
            {
                ShowInfo(TzLocalization.Localize("ID_MSG_SELECT_PARTIES"));
                e.Cancel = true;
                return;
            }
        }

        private void pageTarget_ShowFromNext(object sender, EventArgs e)
        {
            wizard.SetFinishCaption(TzLocalization.Localize("ID_MERGE"));

            gridSource.BeginUpdate();
            gridTarget.BeginUpdate();
            try
            {
                // gridTarget is emptied here and refilled only by the gridSource selection handler
                // set up in InitForm.
                gridSource.ClearRows();
                gridTarget.ClearRows();


                foreach (var row in GetSelectedParties())
                {
                    var newrow = gridSource.NewRow();
                    newrow.Editable = false;
                    newrow["name"].Value = row[TzPartyFilter.Name].Value;
                    newrow["partyNum"].Value = row[TzPartyFilter.partyNum].Value;
                    newrow.Tag = row;
                    gridSource.Rows.Add(newrow);
                }
                gridSource.SelectFirstRow();
            }
            finally
            {
                gridSource.EndUpdate();
                gridTarget.EndUpdate();
            }

            gridSource.Focus();
            ShowInfo(TzLocalization.Localize("ID_MSG_WILL_BE"));
        }

        private async void pageTarget_BeforeCloseFromNext(object sender, PageEventArgs e)
        {
            // The handler is async void, so Cancel must be set before the first await; otherwise
            // the wizard would act on the page close before the query finished. The buttons stay
            // disabled until the finally block.
            e.Cancel = true;
            wizard.NextEnabled=false;
            wizard.BackEnabled=false;
            using var sendQuery = new TzQuery(TzCommand.MERGE_PARTIES);
            try
            {
                _queryID = sendQuery.CmdGUID;
                var queryOptions = new TzQueryExecuteOptions().NoEvents;

                var mergedIDs = new List<int>();
                // Example: gridSource holds parties 5, 8 and 12 and 8 is in gridTarget, so the DTO
                // carries merged IDs [5, 12] with target 8.
                TargetPartyID = (gridTarget.Rows[0].Tag as TzPartyDataRow).ID;
                foreach (TzRow row in gridSource.Rows)
                {
                    var partyID = (row.Tag as TzPartyDataRow).ID;
                    if (partyID != TargetPartyID)
                        mergedIDs.Add(partyID);
                }

                var mergedPartyDto = new MergePartyDto(mergedIDs.ToArray(), TargetPartyID);

                sendQuery.AddObject(mergedPartyDto);
                using (var resultQuery = await _manager.TaskQuery(sendQuery, queryOptions))
                {
                    _queryID = Guid.Empty;
                    // Returns without touching the form if it was disposed while the query ran.
                    if (this.isDisposed) return;
                    if (resultQuery.Result == TzCommandError.NO_ERROR)
                    {

                        DialogResult = DialogResult.OK;

                        Close();
                    }
                    else resultQuery.ShowMessage(this);

                }
            }
            finally
            {
                wizard.NextEnabled=true;
                wizard.BackEnabled=true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPartyMergeWizard));
            this.wizard = new PelriDor.TzWizard();
            this.pageTarget = new PelriDor.TzWizardPage();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.gridSource = new PelriDor.TzGrid();
            this.lblSource = new PelriDor.TzLabel();
            this.gridTarget = new PelriDor.TzGrid();
            this.lblTarget = new PelriDor.TzLabel();
            this.pageSource = new PelriDor.TzWizardPage();
            this.labelInfo = new System.Windows.Forms.Label();
            this.infoProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.wizard.SuspendLayout();
            this.pageTarget.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.pageSource);
            this.wizard.Controls.Add(this.pageTarget);
            this.wizard.Controls.Add(this.labelInfo);
            this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard.Location = new System.Drawing.Point(0, 0);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new PelriDor.TzWizardPage[] {
            this.pageSource,
            this.pageTarget});
            this.wizard.Size = new System.Drawing.Size(800, 450);
            this.wizard.TabIndex = 0;
            this.wizard.UseProcessKeys = true;
            // 
            // pageTarget
            // 
            this.pageTarget.Controls.Add(this.splitContainer);
            this.pageTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageTarget.IsFinishPage = false;
            this.pageTarget.Location = new System.Drawing.Point(0, 0);
            this.pageTarget.Name = "pageTarget";
            this.pageTarget.Size = new System.Drawing.Size(800, 402);
            this.pageTarget.TabIndex = 2;
            this.pageTarget.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageTarget_BeforeCloseFromNext);
            this.pageTarget.ShowFromNext += new System.EventHandler(this.pageTarget_ShowFromNext);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.gridSource);
            this.splitContainer.Panel1.Controls.Add(this.lblSource);
            this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(2);
            this.splitContainer.Panel1MinSize = 50;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.gridTarget);
            this.splitContainer.Panel2.Controls.Add(this.lblTarget);
            this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(2);
            this.splitContainer.Panel2MinSize = 50;
            this.splitContainer.Size = new System.Drawing.Size(800, 402);
            this.splitContainer.SplitterDistance = 400;
            this.splitContainer.TabIndex = 4;
            // 
            // gridSource
            // 
            this.gridSource.ActivateFirstCellOnEnter = true;
            this.gridSource.AllowDelete = true;
            this.gridSource.AllowDrop = true;
            this.gridSource.AllowFiltering = true;
            this.gridSource.AllowMultiSelect = true;
            this.gridSource.BackColor = System.Drawing.Color.White;
            this.gridSource.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.gridSource.CanAddNewRow = true;
            this.gridSource.CanSearch = false;
            this.gridSource.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridSource.ConfigActive = true;
            this.gridSource.ConfirmDelete = true;
            this.gridSource.CopyCellVisibleWhenCreateNewRow = false;
            this.gridSource.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSource.DoNotShowCaptionCreateNewRow = false;
            this.gridSource.FirstVisibleRowNumber = 0;
            this.gridSource.LineColor = System.Drawing.Color.LightGray;
            this.gridSource.Location = new System.Drawing.Point(2, 19);
            this.gridSource.Margin = new System.Windows.Forms.Padding(5);
            this.gridSource.Name = "gridSource";
            this.gridSource.ReadOnly = false;
            this.gridSource.RowsCount = 0;
            this.gridSource.RowsCountToSendRequest = 5;
            this.gridSource.ShowExportExcel = true;
            this.gridSource.Size = new System.Drawing.Size(396, 381);
            this.gridSource.Sortable = true;
            this.gridSource.TabIndex = 2;
            this.gridSource.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridSource.VirtualSorting = false;
            // 
            // lblSource
            // 
            this.lblSource.AutoEllipsis = true;
            this.lblSource.AutoSize = true;
            this.lblSource.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSource.Location = new System.Drawing.Point(2, 2);
            this.lblSource.Name = "lblSource";
            this.lblSource.Padding = new System.Windows.Forms.Padding(2);
            this.lblSource.Size = new System.Drawing.Size(44, 17);
            this.lblSource.TabIndex = 0;
            this.lblSource.Text = "Source";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSource.TextID = 0;
            this.lblSource.TooltipText = "";
            // 
            // gridTarget
            // 
            this.gridTarget.ActivateFirstCellOnEnter = true;
            this.gridTarget.AllowDelete = true;
            this.gridTarget.AllowDrop = true;
            this.gridTarget.AllowFiltering = true;
            this.gridTarget.AllowMultiSelect = true;
            this.gridTarget.BackColor = System.Drawing.Color.White;
            this.gridTarget.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.gridTarget.CanAddNewRow = true;
            this.gridTarget.CanSearch = false;
            this.gridTarget.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridTarget.ConfigActive = true;
            this.gridTarget.ConfirmDelete = true;
            this.gridTarget.CopyCellVisibleWhenCreateNewRow = false;
            this.gridTarget.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTarget.DoNotShowCaptionCreateNewRow = false;
            this.gridTarget.FirstVisibleRowNumber = 0;
            this.gridTarget.LineColor = System.Drawing.Color.LightGray;
            this.gridTarget.Location = new System.Drawing.Point(2, 19);
            this.gridTarget.Margin = new System.Windows.Forms.Padding(5);
            this.gridTarget.Name = "gridTarget";
            this.gridTarget.ReadOnly = false;
            this.gridTarget.RowsCount = 0;
            this.gridTarget.RowsCountToSendRequest = 5;
            this.gridTarget.ShowExportExcel = true;
            this.gridTarget.Size = new System.Drawing.Size(392, 381);
            this.gridTarget.Sortable = true;
            this.gridTarget.TabIndex = 3;
            this.gridTarget.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridTarget.VirtualSorting = false;
            // 
            // lblTarget
            // 
            this.lblTarget.AutoEllipsis = true;
            this.lblTarget.AutoSize = true;
            this.lblTarget.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTarget.Location = new System.Drawing.Point(2, 2);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Padding = new System.Windows.Forms.Padding(2);
            this.lblTarget.Size = new System.Drawing.Size(43, 17);
            this.lblTarget.TabIndex = 1;
            this.lblTarget.Text = "Target";
            this.lblTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTarget.TextID = 0;
            this.lblTarget.TooltipText = "";
            // 
            // pageSource
            // 
            this.pageSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSource.IsFinishPage = false;
            this.pageSource.Location = new System.Drawing.Point(0, 0);
            this.pageSource.Name = "pageSource";
            this.pageSource.Size = new System.Drawing.Size(800, 402);
            this.pageSource.TabIndex = 1;
            this.pageSource.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageSource_BeforeCloseFromNext);
            this.pageSource.ShowFromBack += new System.EventHandler(this.pageSource_ShowFromBack);
            // 
            // labelInfo
            // 
            this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(20, 420);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(25, 13);
            this.labelInfo.TabIndex = 3;
            this.labelInfo.Text = "info";
            // 
            // infoProvider
            // 
            this.infoProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.infoProvider.ContainerControl = this;
            this.infoProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("infoProvider.Icon")));
            this.infoProvider.RightToLeft = true;
            // 
            // FormPartyMergeWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.wizard);
            this.Name = "FormPartyMergeWizard";
            this.Text = "Merge parties";
            this.wizard.ResumeLayout(false);
            this.wizard.PerformLayout();
            this.pageTarget.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
