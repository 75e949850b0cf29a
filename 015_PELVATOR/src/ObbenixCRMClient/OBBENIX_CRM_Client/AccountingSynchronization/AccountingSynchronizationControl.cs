/*
 * Hosts a two-page wizard that loads a file through a SyncManager, previews the resulting postings
 * in an accounting grid and then synchronizes them. OpenFile picks a path and calls LoadFile. A
 * successful load goes to the synchronization page and a preview. A failed load goes to the
 * mapping page, where the data control is filled, and pressing Next there saves the template and
 * loads the file again. While any step runs, Processing locks _eventLocker, which makes the wizard
 * and toolbar handlers ignore input. The handlers are wired once, on the first SetMode call that
 * finds TzClient.Manager set.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelvaTor;
using PelriDor;
using IxtaVik;

namespace AccountingSynchronization
{
    public class AccountingSynchronizationControl : UserControl, IAccountingSynchronizationControl
    {
        /// <summary>
        /// Holds the file path, account code, mode, template and ignore-errors flag that the public
        /// properties forward to, and is built over accountingGrid.
        /// </summary>
        private readonly SyncManager _syncManager;
        private System.ComponentModel.IContainer components;
        private Line gbFile;
        private DataControl dataControl;
        private TzWizard wizard;
        private TzWizardPage pageMapping;
        private TzWizardPage pageSynchronization;
        private Line gbSynchronization;
        private AccountingGrid accountingGrid;
        private ToolStrip toolStrip;
        private TzToolStripButton tsbOpenFile;
        private ToolStripSeparator toolStripSeparator;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel tsl_Info;
        private ToolStripProgressBar progressBar;
        private TzToolStripButton chbIgnoreErrors;
        private ErrorProvider infoProvider;
        public event Action Synchronized;
        public PelvaTor.Reconciliation.ICamtReportRepository CamtReportRepository { get; set; }
        public string AccountCode { get { return _syncManager.MoneyAccountCode; } set { _syncManager.MoneyAccountCode = value; } }
        public string FilePath { get { return _syncManager.FilePath; } set { _syncManager.FilePath = value; } }
        public bool HasChanges { get { return TzIxtaVikHelper.HasTrue(accountingGrid.HasChanges); } }
        /// <summary>
        /// Locked during busy states and during programmatic checkbox updates; handlers check
        /// Locked and drop events while it is set.
        /// </summary>
        private readonly TzEventLocker _eventLocker = new TzEventLocker(true, null);
        /// <summary>
        /// Keeps repeated SetMode calls from adding the same event handlers again.
        /// </summary>
        private bool _handlersSubscribed;

        public AccountingSynchronizationControl()
        {
            InitializeComponent();
            // The manager takes the grid instance, so it can only be built after
            // InitializeComponent has created accountingGrid.
            _syncManager = new SyncManager(TzClient.Manager, accountingGrid);

            SetMode(SyncManagerMode.AccSync);
        }

        public void SetMode(SyncManagerMode mode)
        {
            // Runs on every call, so the grid gets the new mode and whatever CamtReportRepository
            // holds at that moment.
            if (TzClient.Manager != null)
            {
                accountingGrid.InitPreviewControl(CamtReportRepository, mode);
            }
            // When Manager is null nothing is wired, and a later call made while a manager is
            // present wires everything.
            if (TzClient.Manager != null && !_handlersSubscribed)
            {
                _handlersSubscribed = true;
                accountingGrid.PreviewNeeded += () => { SyncPreview(true); };
                accountingGrid.SynchronizationNeeded += () => { wizard.SetFinishPage(pageSynchronization, false); };

                TzLocalization.Localize(tsbOpenFile);
                TzLocalization.Localize(chbIgnoreErrors, null, "ID_FormAccountingSynchronization_chb_IgnoreErrors");

                tsbOpenFile.Click += async (s, e) => { await OpenFile(); };
                chbIgnoreErrors.Click += (s, e) => { if (_eventLocker.Locked == false) { _syncManager.IgnoreErrors = chbIgnoreErrors.Checked; } };

                pageMapping.ShowFromBack += (s, e) => { Mapping(); };
                // Cancelling stops the wizard from moving on by itself; LoadFile or OpenFile then
                // chooses the page.
                pageMapping.BeforeCloseFromNext += async (s, e) =>
                {
                    e.Cancel = true;
                    if (_eventLocker.Locked != false) { return; }
                    await _syncManager.SaveTemplate();

                    // The await may finish after the control has closed, so it returns before
                    // touching any child controls.
                    if (IsDisposed) { return; }
                    wizard.SetNextCaption(0, TzLocalization.Localize("ID_SYNCHRONIZE"));
                    // Reloads the current file with the template just saved, and opens the file
                    // dialog only if no existing file is set.
                    if (!(string.IsNullOrEmpty(_syncManager.FilePath) || System.IO.File.Exists(_syncManager.FilePath) == false)) { await LoadFile(); }
                    else { await OpenFile(); }
                };

                pageSynchronization.BeforeCloseFromNext += async (s, e) =>
                {
                    e.Cancel = true;
                    if (_eventLocker.Locked != false) { return; }
                    // AccSync: with no existing file it opens the dialog, in preview mode it
                    // previews, and otherwise it synchronizes. CamtReports skips the file check
                    // because its postings come from SyncParsedPostings.
                    if (_syncManager.Mode == SyncManagerMode.AccSync)
                    {
                        if (!(string.IsNullOrEmpty(_syncManager.FilePath) == false && System.IO.File.Exists(_syncManager.FilePath))) { await OpenFile(); }
                        else if (accountingGrid.IsPreviewMode) { SyncPreview(false); }
                        else { Sync(); }
                    }
                    else if (_syncManager.Mode == SyncManagerMode.CamtReports)
                    {
                        if (accountingGrid.IsPreviewMode) { SyncPreview(false); }
                        else { Sync(); }
                    }
                };

                // Locking makes the Click handler ignore any event raised by this programmatic
                // update, so the value is not written back to the manager.
                _eventLocker.Lock();
                chbIgnoreErrors.Checked = _syncManager.IgnoreErrors;
                chbIgnoreErrors.Visible = TzTypesSettings.isDebugMode;
                _eventLocker.Unlock();

                infoProvider.Icon = PelvaTor.Properties.Resources.info1;
                // Shows an info icon asking the user to apply changes while the grid reports
                // changes, and clears it with an empty string otherwise.
                accountingGrid.HasChangesChanged += (hasChanges) =>
                {
                    if (IsDisposed) { return; }
                    string hasChangesString = TzIxtaVikHelper.HasTrue(hasChanges) ? TzLocalization.Localize("ID_PLEASE_APPLY_CHANGES") : string.Empty;
                    wizard.SetInfo(infoProvider, hasChangesString);
                };

                ControlsVisibility();
            }

            wizard.UseProcessKeys = false;
            wizard.SetButtonsWidth(120);

            _syncManager.Mode = mode;

            if (mode == SyncManagerMode.AccSync)
            {
                toolStrip.Visible = statusStrip.Visible =
                    gbFile.Visible = gbSynchronization.Visible = tsbOpenFile.Visible = toolStripSeparator.Visible = true;
                // AccSync mode clears any template left over from an earlier use.
                _syncManager.Template = null;
                wizard.SetPanelHeight(48);
                wizard.SetNextCaption(0, TzLocalization.Localize("ID_SYNCHRONIZE"));
                wizard.SetCancelCaption(520130, TzLocalization.Localize(520130.ToString()));
            }
            else if (mode == SyncManagerMode.CamtReports)
            {
                toolStrip.Visible = statusStrip.Visible =
                    gbFile.Visible = gbSynchronization.Visible = tsbOpenFile.Visible = toolStripSeparator.Visible = false;
                wizard.SetPanelHeight(30);
                wizard.BackVisible = wizard.CancelVisible = false;
                wizard.SetNextCaption(0, TzLocalization.Localize("ID_APPLY"));
                // CamtReports starts from an empty posting list, which SyncParsedPostings replaces
                // later.
                _syncManager.SetSyncPostings(new Obbenix.Core.Common.DTO.Accounting.Syncronization.SynchronizationPosting[0]);
            }

            // Both modes open on the synchronization page.
            wizard.ActivatePage(pageSynchronization);
        }

        public void RefreshVat()
        {
            _syncManager.RefreshVat();
        }

        /// <summary>
        /// Makes the same choice as the mapping page's Next: a dialog if the path is empty or the
        /// file is missing, otherwise a direct load.
        /// </summary>
        public async Task SyncFromFile()
        {
            if (string.IsNullOrEmpty(_syncManager.FilePath) || System.IO.File.Exists(_syncManager.FilePath) == false) { await OpenFile(); }
            else { await LoadFile(); }

            if (IsDisposed) { return; }
        }

        /// <summary>
        /// Skips file loading and hands the postings straight to the manager inside a busy state,
        /// which finally clears unless the control was disposed.
        /// </summary>
        public void SyncParsedPostings(System.Collections.Generic.IList<Obbenix.Core.Common.DTO.Accounting.Syncronization.SynchronizationPosting> postings)
        {
            Processing(TzLocalization.Localize("ID_FormAccSync_SyncPreview"));
            try
            {
                _syncManager.SetSyncPostings(postings);
                if (IsDisposed) { return; }
                if (wizard.Page != pageSynchronization) { wizard.ActivatePage(pageSynchronization); }
            }
            finally
            {
                if (!IsDisposed) { Processing(); }
            }
        }

        public void FocusNext()
        {
            wizard.FocusNext();
        }

        public void ControlsVisibility()
        {
            chbIgnoreErrors.Visible = TzTypesSettings.isDebugMode;
        }

        public void ApplyChanges()
        {
            Sync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) { components.Dispose(); }
                if (_syncManager != null) { _syncManager.Dispose(); }
                // The grid is disposed after the manager that was built over it, and the field is
                // nulled so it is not disposed twice.
                if (accountingGrid != null) { accountingGrid.Dispose(); accountingGrid = null; }
            }
            base.Dispose(disposing);
        }

        #region Processing
        /// <summary>
        /// Non-empty text enters the busy state: events are locked, the marquee shows, and Next and
        /// Back are disabled. Null or empty text leaves it, and Back comes back only off the
        /// mapping page and outside CamtReports mode. Each busy call needs a matching empty call,
        /// usually in finally, or the buttons stay disabled.
        /// </summary>
        private void Processing(string text = null)
        {
            tsl_Info.Text = text;

            if (string.IsNullOrEmpty(text))
            {
                progressBar.Visible = false;
                wizard.NextEnabled = true;
                wizard.BackEnabled = wizard.Page != pageMapping && _syncManager.Mode != SyncManagerMode.CamtReports;
                _eventLocker.Unlock();
            }
            else
            {
                _eventLocker.Lock();
                progressBar.Visible = true;
                wizard.NextEnabled = false;
                wizard.BackEnabled = false;
            }
        }
        #endregion Processing
        #region File
        /// <summary>
        /// The dialog starts at the current path's folder and name and does not require the file to
        /// exist. Cancelling leaves the path and headers unchanged.
        /// </summary>
        private async Task OpenFile()
        {
            string filePath = _syncManager.FilePath;
            string oldFilePath = _syncManager.FilePath;
            using (OpenFileDialog ofDialog = new OpenFileDialog())
            {
                ofDialog.Title = TzLocalization.Localize("ID_FORMACCSYNC_OPENDIALOGTITLE");
                ofDialog.DefaultExt = ".xlsx";
                ofDialog.Filter = TzLocalization.Localize("ID_FORMACCSYNC_OPENDIALOGFILTER");
                ofDialog.InitialDirectory = System.IO.Path.GetDirectoryName(oldFilePath);
                ofDialog.CheckFileExists = false;
                ofDialog.FileName = System.IO.Path.GetFileName(oldFilePath);
                if (ofDialog.ShowDialog(this) != DialogResult.OK) { return; }
                filePath = ofDialog.FileName;
            }

            _syncManager.FilePath = filePath;
            string fileName = System.IO.Path.GetFileName(filePath);
            string text_gbF = TzLocalization.Localize("ID_FormAccSync_gbFile");
            // Both section headers get the chosen file name appended after their localized
            // caption.
            gbFile.Text = text_gbF + " " + fileName;
            string text_gbS = TzLocalization.Localize("ID_FormAccSync_gbSynchronization");
            gbSynchronization.Text = text_gbS + " " + fileName;
            await LoadFile();

            if (IsDisposed) { return; }
        }
        private async Task LoadFile()
        {
            Processing(TzLocalization.LocalizeDef("ID_FormAccSync_LoadFile", "Load file"));
            // Records whether the busy state is still open, so finally does not clear it a second
            // time after the early Processing() below.
            bool processing = true;
            try
            {
                dataControl.Clear();
                bool loadResult = await _syncManager.LoadFile();
                if (IsDisposed) { return; }
                // The busy state is cleared before switching pages because SyncPreview and Mapping
                // each start their own.
                Processing();
                processing = false;
                // True means the file parsed with the current mapping. False sends the user to the
                // mapping page to fill in the data control.
                if (loadResult)
                {
                    wizard.ActivatePage(pageSynchronization);
                    SyncPreview(false);
                }
                else
                {
                    wizard.ActivatePage(pageMapping);
                    Mapping();
                }
            }
            finally
            {
                if (!IsDisposed && processing) { Processing(); }
            }
        }
        #endregion File
        #region Preview
        /// <summary>
        /// An async void method started from event handlers with no caller awaiting it. It sets the
        /// Next caption from numeric text ID 520029, makes sure the mapping page is active, and
        /// fills dataControl from the file.
        /// </summary>
        private async void Mapping()
        {
            wizard.SetNextCaption(520029, TzLocalization.Localize(520029.ToString()));

            Processing(TzLocalization.LocalizeDef("ID_FormAccSync_FillData", "Fill data"));
            try
            {
                if (wizard.Page != pageMapping) { wizard.ActivatePage(pageMapping); }

                await _syncManager.FillData(dataControl);

                if (IsDisposed) { return; }
            }
            finally
            {
                if (!IsDisposed) { Processing(); }
            }
        }
        /// <summary>
        /// force is true when the grid raises PreviewNeeded, so the preview is rebuilt even outside
        /// preview mode. Otherwise it is rebuilt only in preview mode, with the grid layout saved
        /// first. Either way it ends on the synchronization page.
        /// </summary>
        private async void SyncPreview(bool force)
        {
            Processing(TzLocalization.Localize("ID_FormAccSync_SyncPreview"));
            try
            {
                if (force || accountingGrid.IsPreviewMode)
                {
                    accountingGrid.SaveConfig(); await _syncManager.SyncPreview();
                    if (IsDisposed) { return; }
                }
                if (wizard.Page != pageSynchronization) { wizard.ActivatePage(pageSynchronization); }
            }
            finally
            {
                if (!IsDisposed) { Processing(); }
            }
        }
        #endregion Preview
        #region Sync
        /// <summary>
        /// Saves the grid layout, then runs the manager's sync. Synchronized is raised only when
        /// that returns true, and only after the busy state is cleared and the synchronization page
        /// is shown.
        /// </summary>
        private async void Sync()
        {
            Processing(TzLocalization.LocalizeDef("ID_FormAccSync_SyncPostings", "Synchronization postings..."));

            bool loadResult;
            try
            {
                accountingGrid.SaveConfig();
                loadResult = await _syncManager.Sync();
                // A return inside try still runs finally, but it skips the page switch and the
                // event below.
                if (IsDisposed) { return; }
            }
            finally
            {
                if (!IsDisposed) { Processing(); }
            }

            if (wizard.Page != pageSynchronization) { wizard.ActivatePage(pageSynchronization); }
            if (loadResult) { Synchronized?.Invoke(); }
        }
        #endregion Sync
        #region Component Designer generated code
        /// <summary>
        /// Builds the layout: the wizard holds the mapping page, with dataControl under the gbFile
        /// header, and the synchronization page, with accountingGrid under gbSynchronization. A
        /// toolbar sits on top and a status strip at the bottom, where the marquee progress bar
        /// stays hidden until Processing shows it. chbIgnoreErrors starts hidden and toggles its
        /// checked state on click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountingSynchronizationControl));
            this.gbFile = new PelriDor.Line();
            this.dataControl = new DataControl();
            this.wizard = new PelriDor.TzWizard();
            this.pageMapping = new PelriDor.TzWizardPage();
            this.pageSynchronization = new PelriDor.TzWizardPage();
            this.accountingGrid = new AccountingGrid();
            this.gbSynchronization = new PelriDor.Line();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbOpenFile = new PelriDor.TzToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.chbIgnoreErrors = new PelriDor.TzToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tsl_Info = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.infoProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.wizard.SuspendLayout();
            this.pageMapping.SuspendLayout();
            this.pageSynchronization.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountingGrid)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // gbFile
            // 
            this.gbFile.Caption = "File data";
            this.gbFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbFile.ForeColor = System.Drawing.Color.Blue;
            this.gbFile.LineColor = System.Drawing.Color.Black;
            this.gbFile.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.gbFile.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.gbFile.LineWidth = 1;
            this.gbFile.Location = new System.Drawing.Point(3, 3);
            this.gbFile.Name = "gbFile";
            this.gbFile.Size = new System.Drawing.Size(1229, 16);
            this.gbFile.Text = "File data";
            this.gbFile.TextID = 0;
            // 
            // dataControl
            // 
            this.dataControl.AllowDrop = true;
            this.dataControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataControl.Location = new System.Drawing.Point(3, 19);
            this.dataControl.Name = "dataControl";
            this.dataControl.SelectedIndex = 0;
            this.dataControl.Size = new System.Drawing.Size(1229, 606);
            this.dataControl.TabIndex = 0;
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.pageMapping);
            this.wizard.Controls.Add(this.pageSynchronization);
            this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard.Location = new System.Drawing.Point(0, 25);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new PelriDor.TzWizardPage[] {
            this.pageMapping,
            this.pageSynchronization});
            this.wizard.Size = new System.Drawing.Size(1235, 676);
            this.wizard.TabIndex = 7;
            this.wizard.UseProcessKeys = true;
            // 
            // pageMapping
            // 
            this.pageMapping.Controls.Add(this.dataControl);
            this.pageMapping.Controls.Add(this.gbFile);
            this.pageMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageMapping.IsFinishPage = false;
            this.pageMapping.Location = new System.Drawing.Point(0, 0);
            this.pageMapping.Name = "pageMapping";
            this.pageMapping.Padding = new System.Windows.Forms.Padding(3);
            this.pageMapping.Size = new System.Drawing.Size(1235, 628);
            this.pageMapping.TabIndex = 1;
            // 
            // pageSynchronization
            // 
            this.pageSynchronization.Controls.Add(this.accountingGrid);
            this.pageSynchronization.Controls.Add(this.gbSynchronization);
            this.pageSynchronization.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSynchronization.IsFinishPage = false;
            this.pageSynchronization.Location = new System.Drawing.Point(0, 0);
            this.pageSynchronization.Name = "pageSynchronization";
            this.pageSynchronization.Padding = new System.Windows.Forms.Padding(3);
            this.pageSynchronization.Size = new System.Drawing.Size(1235, 628);
            this.pageSynchronization.TabIndex = 2;
            // 
            // accountingGrid
            // 
            this.accountingGrid.Accounts = null;
            this.accountingGrid.ActivateFirstCellOnEnter = true;
            this.accountingGrid.AllowDelete = true;
            this.accountingGrid.AllowDrop = true;
            this.accountingGrid.AllowFiltering = true;
            this.accountingGrid.AllowMultiSelect = true;
            this.accountingGrid.BackColor = System.Drawing.Color.White;
            this.accountingGrid.BorderColor = System.Drawing.Color.Black;
            this.accountingGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.accountingGrid.CanAddNewRow = true;
            this.accountingGrid.CanSearch = true;
            this.accountingGrid.ColumnBackColor = System.Drawing.Color.LightGray;
            this.accountingGrid.ConfigActive = true;
            this.accountingGrid.ConfirmDelete = true;
            this.accountingGrid.CopyCellVisibleWhenCreateNewRow = false;
            this.accountingGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.accountingGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountingGrid.DoNotShowCaptionCreateNewRow = false;
            this.accountingGrid.FirstVisibleRowNumber = 0;
            this.accountingGrid.ForeColor = System.Drawing.Color.Black;
            this.accountingGrid.IsPreviewMode = true;
            this.accountingGrid.LineColor = System.Drawing.Color.LightGray;
            this.accountingGrid.Location = new System.Drawing.Point(3, 19);
            this.accountingGrid.Name = "accountingSyncGrid";
            this.accountingGrid.ReadOnly = false;
            this.accountingGrid.RowsCount = 0;
            this.accountingGrid.RowsCountToSendRequest = 5;
            this.accountingGrid.ShowExportExcel = true;
            this.accountingGrid.Size = new System.Drawing.Size(1229, 606);
            this.accountingGrid.Sortable = true;
            this.accountingGrid.TabIndex = 0;
            this.accountingGrid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.accountingGrid.VatCodes = null;
            this.accountingGrid.VirtualSorting = false;
            // 
            // gbSynchronization
            // 
            this.gbSynchronization.Caption = "Synchronization";
            this.gbSynchronization.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSynchronization.ForeColor = System.Drawing.Color.Blue;
            this.gbSynchronization.LineColor = System.Drawing.Color.Black;
            this.gbSynchronization.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.gbSynchronization.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.gbSynchronization.LineWidth = 1;
            this.gbSynchronization.Location = new System.Drawing.Point(3, 3);
            this.gbSynchronization.Name = "gbSynchronization";
            this.gbSynchronization.Size = new System.Drawing.Size(1229, 16);
            this.gbSynchronization.Text = "Synchronization";
            this.gbSynchronization.TextID = 0;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbOpenFile,
            this.toolStripSeparator,
            this.chbIgnoreErrors});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1235, 25);
            this.toolStrip.TabIndex = 8;
            this.toolStrip.Text = "toolStrip";
            // 
            // tsbOpenFile
            // 
            this.tsbOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("tsbOpenFile.Image")));
            this.tsbOpenFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOpenFile.Name = "tsbOpenFile";
            this.tsbOpenFile.Size = new System.Drawing.Size(59, 22);
            this.tsbOpenFile.Text = "Open file";
            this.tsbOpenFile.TextID = -1;
            this.tsbOpenFile.UseSelfToolTip = false;
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // chbIgnoreErrors
            // 
            this.chbIgnoreErrors.CheckOnClick = true;
            this.chbIgnoreErrors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.chbIgnoreErrors.Image = ((System.Drawing.Image)(resources.GetObject("chbIgnoreErrors.Image")));
            this.chbIgnoreErrors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chbIgnoreErrors.Name = "chbIgnoreErrors";
            this.chbIgnoreErrors.Size = new System.Drawing.Size(78, 22);
            this.chbIgnoreErrors.Text = "Ignore errors";
            this.chbIgnoreErrors.TextID = -1;
            this.chbIgnoreErrors.UseSelfToolTip = false;
            this.chbIgnoreErrors.Visible = false;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsl_Info,
            this.progressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 701);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1235, 22);
            this.statusStrip.TabIndex = 10;
            this.statusStrip.Text = "statusStrip1";
            // 
            // tsl_Info
            // 
            this.tsl_Info.Name = "tsl_Info";
            this.tsl_Info.Size = new System.Drawing.Size(0, 17);
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(120, 16);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.Visible = false;
            // 
            // infoProvider
            // 
            this.infoProvider.ContainerControl = this;
            // 
            // AccountingSynchronizationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Name = "AccountingSynchronizationControl";
            this.Size = new System.Drawing.Size(1235, 723);
            this.wizard.ResumeLayout(false);
            this.pageMapping.ResumeLayout(false);
            this.pageSynchronization.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accountingGrid)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Component Designer generated code
    }
}
