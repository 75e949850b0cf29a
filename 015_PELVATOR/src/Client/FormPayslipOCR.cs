using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelvaTor.Properties;
using TelbeNix;
using PelriDor;
using DradaVel;
using IxtaVik;
using TordaVo;
using TordaVo.Extractors;
using TordaVo.Converters;

namespace PelvaTor
{
    public partial class FormPayslipOCR : TzFormModify
    {
        /// <summary>
        /// Built in InitForm and placed in the top panel of toolStripContainer; EnableToolstrip
        /// checks it for null because it can be called before InitForm has created it.
        /// </summary>
        private TzToolStrip toolstrip;
        private TzToolStripButton tsb_CreateInvoices;
        private TzToolStripButton btn_Refresh;
        private TzToolStripButton btn_Start;
        private TzToolStripButton btn_Stop;
        private TzToolStripButton btn_AddFiles;
        /// <summary>
        /// Checked by default; while checked, _scanService_ScanCompleted cancels any payslip result
        /// that RedESPostFinder finds.
        /// </summary>
        private TzMenuItem mi_IgnoreRedESPost;
        /// <summary>
        /// One editor instance serves the party cell of every row, so PreparePartyValues has to
        /// reset its values, filter and update flag for the row being handled before each use; its
        /// selection always reflects the row last prepared.
        /// </summary>
        private PartyButtonEdit be_Parties;

        /// <summary>
        /// Column names used in more than one place; the other columns are addressed by their
        /// literal names.
        /// </summary>
        private const string COL_PARTY = "party";
        private const string COL_METADATA = "metadata";

        /// <summary>
        /// Status and info icons are created once in the constructor and shared by all rows.
        /// </summary>
        private readonly Bitmap bm_Warning;
        private readonly Bitmap bm_Error;
        private readonly Bitmap bm_Info;
        /// <summary>
        /// Created lazily by ToCreateInvoice and released by DoneTransactionForm; it stays alive
        /// between invoices only while automatic creation keeps running.
        /// </summary>
        private TzTransactionForm _form;
        private TzClient _client;

        /// <summary>
        /// Cancelled in DoneForm, which stops queued AddMainAction continuations that have not
        /// started yet and the PDF preview continuation.
        /// </summary>
        private readonly CancellationToken _cancellationToken;
        private readonly CancellationTokenSource _cts;
        /// <summary>
        /// Row whose invoice is open in the transaction form; SaveTransactionCallback clears it
        /// after the row has been removed and its file renamed.
        /// </summary>
        private TzRow _currCreatingRow;
        /// <summary>
        /// Tail of a chain of continuations on the UI scheduler; each AddMainAction call appends
        /// one, so queued actions start one after another in the order they were added.
        /// </summary>
        private Task _mainTask;
        private ScanServiceClient _scanService;
        /// <summary>
        /// Captured from the UI synchronization context in OnShowed, so every task started with it
        /// runs on the UI thread.
        /// </summary>
        private TaskScheduler _scheduler;
        /// <summary>
        /// Keyed by the full path returned by Directory.GetFiles; an arg removed here is ignored
        /// when its late scan result is dequeued in ProcessScanArgs.
        /// </summary>
        private readonly ConcurrentDictionary<string, OCREventArg> _ocrDictArgs = new ConcurrentDictionary<string, OCREventArg>();
        /// <summary>
        /// Position of the next row examined in automatic mode; set to 0 when the mode is switched
        /// on and advanced only past rows that are neither Recognized nor None.
        /// </summary>
        private int _index;
        /// <summary>
        /// True until Start begins a batch and set back by _scanService_ScanFilesCompleted; it
        /// decides which of Start and Stop is visible, whether Ctrl+F5 may reset rows, and whether
        /// result processing waits briefly to batch updates.
        /// </summary>
        private bool _isScanPaused = true;
        /// <summary>
        /// Serializes appends to _mainTask because AddMainAction is called both from the UI and
        /// from thread pool threads.
        /// </summary>
        private readonly object _syncObj = new object();
        /// <summary>
        /// Held while a drain of _argsQueue is being scheduled or running, so a burst of scan
        /// results queues only one drain action at a time.
        /// </summary>
        private readonly object _syncArgs = new object();

        /// <summary>
        /// Results handed over from scan callbacks to the UI thread; drained only by
        /// ProcessScanArgs.
        /// </summary>
        private ConcurrentQueue<OCREventArg> _argsQueue = new ConcurrentQueue<OCREventArg>();
        /// <summary>
        /// Maps a payslip code to the InvoiceData whose party and pay method PrepareParty settled,
        /// so CheckDocPayslip can copy that choice to other files with the same code.
        /// </summary>
        private Dictionary<string, InvoiceData> _dictInvoiceData = new Dictionary<string, InvoiceData>();

        /// <summary>
        /// The mode flag lives in the toolbar button's Checked state; before InitForm creates the
        /// button it reads as false and writes are ignored.
        /// </summary>
        public bool IsInvoiceCreation
        {
            get
            {
                if (tsb_CreateInvoices == null)
                {
                    return false;
                }

                return tsb_CreateInvoices.Checked;
            }
            set
            {
                if (tsb_CreateInvoices == null)
                {
                    return;
                }

                tsb_CreateInvoices.Checked = value;
                // The icon shows the action a click would take: stop while the mode is on, run
                // while it is off.
                tsb_CreateInvoices.Image = value ? Resources.automationStop : Resources.automationRun;
            }
        }

        public override TzHelpTopic HelpTopic => TzHelpTopic.obbenixOCR;

        /// <summary>
        /// Only icons and the cancellation source are prepared here; controls and the scan service
        /// are created in InitForm.
        /// </summary>
        public FormPayslipOCR()
        {
            bm_Warning = Resources.warning.ToBitmap();
            bm_Info = Resources.smallInfo;
            bm_Error = Resources.error1;
            _cts = new CancellationTokenSource();
            _cancellationToken = _cts.Token;
        }

        /// <summary>
        /// base.InitForm runs before InitializeComponent because the designer code lays out
        /// toolStripContainer and panel_Editor, which it does not create itself.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            SuspendLayout();

            InitializeComponent();

            Name = "FormPayslipOCR_v1";

            // Fills the lower three quarters of the primary screen's working area; for a working
            // area 1080 high the form starts at y 270 and is 810 high.
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(0, workingArea.Height / 4);
            Size = new Size(workingArea.Width, workingArea.Height - workingArea.Height / 4);

            ResumeLayout();

            // Instantiates the toolbar und its toolstrip items
            mi_IgnoreRedESPost = new TzMenuItem();
            TzLocalization.Localize(mi_IgnoreRedESPost, "ID_IGNORE_RED_ES_POST");
            mi_IgnoreRedESPost.CheckOnClick = true;
            mi_IgnoreRedESPost.Checked = true;

            var tsb_Options = new TzToolStripDropDownButton("Options") { TextID = 305005 };
            tsb_Options.DropDownItems.Add(mi_IgnoreRedESPost);

            // With _isScanPaused initially true, Start is visible and Stop hidden; EnableToolstrip
            // keeps the two in step afterwards.
            btn_Start = new TzToolStripButton("Start")
            {
                TextID = 305023,
                Visible = _isScanPaused
            };
            btn_Start.Click += btn_Start_Click;

            btn_Stop = new TzToolStripButton("Stop")
            {
                TextID = 305024,
                Visible = !_isScanPaused
            };
            btn_Stop.Click += btn_Stop_Click;

            btn_Refresh = new TzToolStripButton("Refresh");
            btn_Refresh.Click += btn_Refresh_Click;
            btn_Refresh.TextID = 305021;

            btn_AddFiles = new TzToolStripButton("Add Files");
            btn_AddFiles.Click += btn_AddFiles_Click;
            btn_AddFiles.TextID = 305000;

            tsb_CreateInvoices = new TzToolStripButton("Create Invoices");
            tsb_CreateInvoices.Image = Resources.automationRun;
            tsb_CreateInvoices.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tsb_CreateInvoices.Click += tsb_CreateInvoices_Click;
            tsb_CreateInvoices.TextID = 305022;

            // Always vertical here; SetOrientation also writes the choice to the user
            // configuration and puts the splitter in the middle.
            SetOrientation(Orientation.Vertical);

            toolstrip = new TzToolStrip();
            toolstrip.Items.Add(btn_Start);
            toolstrip.Items.Add(btn_Stop);
            toolstrip.Items.Add(new ToolStripSeparator());
            toolstrip.Items.Add(btn_Refresh);
            toolstrip.Items.Add(new ToolStripSeparator());
            toolstrip.Items.Add(tsb_Options);
            toolstrip.Items.Add(new ToolStripSeparator());
            toolstrip.Items.Add(btn_AddFiles);
            toolstrip.Items.Add(new ToolStripSeparator());
            toolstrip.Items.Add(tsb_CreateInvoices);

            lbl_ModifyInfo.Visible = false;
            
            toolStripContainer.TopToolStripPanel.Controls.Add(toolstrip);

            filesGrid.Name = "filesGrid_v6";
            // Column creation is wrapped in BeginUpdate and EndUpdate so the grid is not redrawn
            // for each added column.
            filesGrid.BeginUpdate();

            TzColumn column;
            
#region creating column
            // The cell value of this button column is an icon that tracks the row: automationRun
            // when idle, automationExecuting while a scan runs and automationStop while its
            // invoice is open.
            var btn_CreateInvoice = new TzGridPictureButton();
            btn_CreateInvoice.Click += btn_CreateInvoice_Click;
            btn_CreateInvoice.Text = "Create Invoice";
            column = new TzColumn("createInvoice", "")
            {
                EditControl = btn_CreateInvoice,
                Width = 20,
                TextAlign = HorizontalAlignment.Center,
                AllowResize = false,
                AllowEdit = true,
                CaptionID = 305018
            };

            filesGrid.Columns.Add(column);
#endregion //creating column

#region file name column
            column = new TzColumn("fileName", "File Name")
            {
                Width = 160,
                AllowEdit = false,
                TextAlign = HorizontalAlignment.Left,
                CaptionID = 305010
            };
            
            filesGrid.Columns.Add(column);
#endregion //file name column

#region query parties column
            // Party picker restricted to creditors; its Values, Filter and selection are changed
            // per row by PreparePartyValues and PrepareParty.
            be_Parties = new PartyButtonEdit
            {
                Name = "OCRPartyButtonEdit",
                WithSelectLastValue = false,
                FixedButton = true,
                ShowUpDown = false,
                ButtonWidth = 40,
                ButtonTextID = 0,
                ButtonText = "...",
                Caption = "Please select party or create new",
                CaptionID = 107454,
                DefaultDrawingText = new TableButtonEditPartyValue(null, false).ToString(),
                EditStyle = TableButtonEditStyle.DropDownList,
                DefaultColumn = "name",
                IDColumn = "name",
                PersonRole = TzPersonRole.Creditor,
                WithAddonTables = true
            };

            // The party cell may hold a plain name string, a TableButtonEditPartyValue for a name
            // not yet linked to a party, or a TableButtonEditValues list of party numbers the user
            // must choose from.
            column = new TzColumn(COL_PARTY, TzLocalization.Localize("ID_SCANGRID_COLUMN_PARTY"))
            {
                Width = 160,
                
                EditControl = be_Parties
            };

            filesGrid.Columns.Add(column);
#endregion //query parties column

#region amount column
            // Amount, currency and date cells are hidden per row by ResetRow and made visible by
            // ProcessScanArgs only when a result supplies a value.
            column = new TzColumn("amount", TzLocalization.Localize("ID_SCANGRID_COLUMN_AMOUNT"))
            {
                Width = 80,
                TextAlign = HorizontalAlignment.Right,
                AllowEdit = false,
                EditControl = new TzGridNumberEdit
                {
                    InputType = TzInputType.money
                }
            };

            filesGrid.Columns.Add(column);
#endregion //amount column

#region currency column
            column = new TzColumn("currency", TzLocalization.Localize("ID_SCANGRID_COLUMN_CURRENCY"))
            {
                Width = 60,
                TextAlign = HorizontalAlignment.Center,
                AllowEdit = false
            };

            filesGrid.Columns.Add(column);
#endregion //currency column

#region invoice datecolumn
            column = new TzColumn("invoiceDate", TzLocalization.Localize("ID_SCANGRID_COLUMN_INVDATE"))
            {
                Width = 100,
                TextAlign = HorizontalAlignment.Center,
                AllowEdit = false,
                EditControl = new TzGridDatePicker()
            };

            filesGrid.Columns.Add(column);
#endregion //invoice datecolumn

#region metadata info column
            // The info button opens the recognized metadata, or falls back to the error message or
            // the file name.
            var btn_Info = new TzGridPictureButton();
            btn_Info.Click += btn_Info_Click;
            column = new TzColumn("info", "")
            {
                EditControl = btn_Info,
                Width = 18,
                TextAlign = HorizontalAlignment.Center,
                AllowResize = false,
                AllowEdit = true
            };

            filesGrid.Columns.Add(column);
#endregion //metadata info column

#region info column
            // Hidden column that ProcessRow fills with the error message, or the warning when
            // there is no error.
            column = new TzColumn("message", TzLocalization.Localize("ID_SCANGRID_COLUMN_INFO"))
            {
                Width = 200,
                TextAlign = HorizontalAlignment.Left,
                AllowResize = true,
                AllowEdit = false,
                Visible = false
            };

            filesGrid.Columns.Add(column);
#endregion //column

#region column metadata
            // Editable only for payslip results; filesGrid_AfterRowEdited reparses whatever code
            // the user types here.
            column = new TzColumn(COL_METADATA, TzLocalization.Localize("ID_SCANGRID_COLUMN_META"))
            {
                EditControl = new TzGridEdit
                {
                    ReadOnly = false,
                },
                Width = 328,
                AllowEdit = true,
                TextAlign = HorizontalAlignment.Left,
                Visible = false
            };

            filesGrid.Columns.Add(column);
#endregion //column

#region status column
            // Shows the icon chosen by UpdateStatus; clicking it reports the most severe message
            // of the row.
            var btn_Status = new TzGridPictureButton();
            btn_Status.Click += btn_Status_Click;
            column = new TzColumn("status", "Status")
            {
                Width = 20,
                CaptionID = 305028,
                EditControl = btn_Status,
                AllowEdit = true,
                AllowResize = false
            };

            filesGrid.Columns.Add(column);
#endregion //status column

            // Loaded after every column exists so saved widths and order apply to all of them.
            filesGrid.LoadConfig(useDefault: false);
            filesGrid.EndUpdate();

            // The grid's delete command renames files instead of deleting them;
            // filesGrid_AfterRowsDeleted performs the rename.
            filesGrid.MenuItemDelete = "Rename file(s) with *.bak extension";
            filesGrid.DeleteCaption = "Rename file(s)";
            filesGrid.DeleteMessage = "Do you really want to rename file(s) with *.bak extension?";
            filesGrid.MenuItemDeleteID = 305025;
            filesGrid.DeleteCaptionID = 305026;
            filesGrid.DeleteMessageID = 305027;

            filesGrid.AfterRowEdited += filesGrid_AfterRowEdited;
            filesGrid.AfterRowsDeleted += filesGrid_AfterRowsDeleted;
            filesGrid.SelectedIndexChanged += filesGrid_SelectedIndexChanged;
            filesGrid.CellActivated += filesGrid_CellActivated;
            filesGrid.CellOver += filesGrid_CellOver;

            _client = TzClient.Instance;

            // Completion events can arrive off the UI thread, so both handlers only queue work for
            // the UI chain.
            _scanService = new ScanServiceClient();
            _scanService.ScanCompleted += _scanService_ScanCompleted;
            _scanService.ScanFilesCompleted += _scanService_ScanFilesCompleted;
        }

        /// <summary>
        /// The transaction form is released first, then the scan service is unsubscribed before
        /// disposal so no result reaches a closing form, then pending UI actions are cancelled and
        /// the grid layout is saved.
        /// </summary>
        protected override void DoneForm()
        {
            DoneTransactionForm();

            if (imageViewer != null)
            {
                imageViewer.Dispose();
                imageViewer = null;
            }

            if (_scanService != null)
            {
                _scanService.ScanCompleted -= _scanService_ScanCompleted;
                _scanService.ScanFilesCompleted -= _scanService_ScanFilesCompleted;
                _scanService.Dispose();
                _scanService = null;
            }

            if (_cts != null)
            {
                // Continuations registered with this token that have not started are cancelled
                // rather than run.
                _cts.Cancel();
                _cts.Dispose();
            }

            if (filesGrid != null)
            {
                filesGrid.AfterRowEdited -= filesGrid_AfterRowEdited;
                filesGrid.AfterRowsDeleted -= filesGrid_AfterRowsDeleted;
                filesGrid.SelectedIndexChanged -= filesGrid_SelectedIndexChanged;
                filesGrid.CellActivated -= filesGrid_CellActivated;
                filesGrid.CellOver -= filesGrid_CellOver;
                filesGrid.SaveConfig(false);
            }

            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();

            TextID = 305002;
        }

        /// <summary>
        /// The chain is seeded with an empty task on the UI scheduler so AddMainAction always has a
        /// task to continue from.
        /// </summary>
        protected override void OnShowed(EventArgs e)
        {
            base.OnShowed(e);

           _scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            _mainTask = Task.Factory.StartNew(() => { }, _cancellationToken, TaskCreationOptions.None, _scheduler);

            // Without the party table the form cannot resolve parties, so it closes instead of
            // loading the inbox.
            if (!be_Parties.RefreshDataTable())
            {
                Close();
            }
            else
            {
                ProcessFiles();
            }
        }

        /// <summary>
        /// Escape closes the form; Ctrl+F5 resets every row, but only while no scan batch is
        /// running.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            if (keyData == (Keys.F5 | Keys.Control) && _isScanPaused)
            {
                ResetScan();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region private methods

        /// <summary>
        /// Without the lock two callers could continue the same task, forking the chain so that
        /// their actions would no longer run in call order.
        /// </summary>
        private void AddMainAction(System.Action action)
        {
            lock (_syncObj)
            {
                _mainTask = _mainTask.ContinueWith(t => action(), _cancellationToken, TaskContinuationOptions.None, _scheduler);
            }
        }

        /// <summary>
        /// With full false only rows still Recognizing are reset; every call shown here uses the
        /// default and resets all rows.
        /// </summary>
        private void ResetScan(bool full = true)
        {
            filesGrid.BeginUpdate();
            try
            {
                foreach (TzRow gridRow in filesGrid.Rows)
                {
                    if (full || (gridRow.Tag as OCREventArg).State == OCRState.Recognizing)
                    {
                        ResetRow(gridRow);
                        UpdateStatus(gridRow);
                    }
                }
            }
            finally
            {
                filesGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Returns without doing anything when the inbox path is null; cancelling the dialog also
        /// leaves the grid untouched.
        /// </summary>
        private void AddFiles()
        {
            string path = _client.GetScanInboxPath(this);
            if (path == null)
            {
                return;
            }

            using (var dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.InitialDirectory = path;
                // The first filter entry lists the same nine extensions that ProcessFiles accepts.
                dialog.Filter = "(*.jpg;*.tif;*.bmp;*.gif;*.jpeg;*.jfif;*.tiff;*.png;*.pdf)|*.jpg;*.tif;*.bmp;*.gif;*.jpeg;*.jfif;*.tiff;*.png;*.pdf|(*.pdf)|*.pdf|(*.*)|*.*";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                if (dialog.FileNames.Length > 0)
                {
                    // Only the folder of the first selected file is compared; files picked from
                    // another folder are copied into the inbox, and a file whose name already
                    // exists there is skipped, not overwritten.
                    if (!path.EqualNoCase(Path.GetDirectoryName(dialog.FileNames[0])))
                    {
                        foreach (string fileName in dialog.FileNames)
                        {
                            string copyFile = Path.Combine(path, Path.GetFileName(fileName));
                            if (!File.Exists(copyFile))
                            {
                                File.Copy(fileName, copyFile);
                            }
                        }
                    }

                    // The grid is rebuilt from the inbox, so copied files appear through the
                    // normal refresh path.
                    ProcessFiles();
                }
            }
        }

        /// <summary>
        /// Synchronizes the grid with the inbox folder: rows whose files vanished are removed,
        /// files without an arg get a new row in state None, and rows already present keep their
        /// args and results.
        /// </summary>
        private void ProcessFiles()
        {
            EnableToolstrip(enabled: false);
            try
            {
                string inbox = _client.GetScanInboxPath(this);
                if (inbox == null)
                {
                    return;
                }

                // Matching is by file ending and ignores case, so "a.PDF" is listed while a
                // renamed "a.pdf.bak" is not, which is how invoiced or deleted files stay out of
                // the list.
                var files = new List<string>(Directory.GetFiles(inbox).Where(s => s.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".tif", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".gif", StringComparison.OrdinalIgnoreCase) ||
                    s.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".tiff", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".jfif", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)));

                var addedArgs = new List<OCREventArg>();
                var removedGridRows = new List<TzRow>();

                // Rows are collected first and removed after the loop so the row collection is not
                // changed while it is being enumerated.
                foreach (TzRow gridRow in filesGrid.Rows)
                {
                    var arg = gridRow.Tag as OCREventArg;
                    if (!File.Exists(arg.FileName))
                    {
                        _ocrDictArgs.TryRemove(arg.FileName, out arg);
                        removedGridRows.Add(gridRow);
                    }
                }

                foreach (string file in files)
                {
                    // A path already known keeps its existing arg, so recognition results survive
                    // a refresh.
                    if (!_ocrDictArgs.ContainsKey(file))
                    {
                        var arg = new OCREventArg(file);
                        addedArgs.Add(arg);
                        _ocrDictArgs.TryAdd(file, arg);
                    }
                }

                filesGrid.BeginUpdate();
                try
                {
                    if (removedGridRows.Count > 0)
                    {
                        filesGrid.Rows.Remove(removedGridRows); //removed old and not existed rows
                    }

                    if (addedArgs.Count > 0)
                    {
                        var gridRows = new List<TzRow>();
                        foreach (OCREventArg arg in addedArgs)
                        {
                            // Tag and GridRow link the row and its arg both ways; ProcessScanArgs
                            // reaches the row through arg.GridRow.
                            TzRow gridRow = filesGrid.NewRow();
                            gridRow.Tag = arg;
                            arg.GridRow = gridRow;
                            gridRows.Add(gridRow);

                            //start processing added file
                            ResetRow(gridRow);
                            ProcessRow(gridRow);
                        }

                        filesGrid.Rows.AddRange(gridRows);
                    }

                    // Selecting the first row triggers filesGrid_SelectedIndexChanged, which loads
                    // its preview.
                    if (filesGrid.SelectedRow == null && filesGrid.RowsCount > 0)
                    {
                        filesGrid.SelectedRow = filesGrid.Rows[0];
                    }
                }
                finally
                {
                    filesGrid.EndUpdate();
                    filesGrid.Focus();
                }
            }
            finally
            {
                EnableToolstrip(enabled: true);
            }
        }

        /// <summary>
        /// Every call also shows Start or Stop according to _isScanPaused, so callers only need to
        /// pass whether the strip is enabled.
        /// </summary>
        private void EnableToolstrip(bool enabled)
        {
            if (toolstrip != null)
            {
                toolstrip.SuspendLayout();
                btn_Start.Visible = _isScanPaused;
                btn_Stop.Visible = !_isScanPaused;
                toolstrip.Enabled = enabled;
                toolstrip.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Opens the selected file with the program associated with its type.
        /// </summary>
        private void OpenFile()
        {
            if (filesGrid.SelectedRow != null)
            {
                System.Diagnostics.Process.Start((filesGrid.SelectedRow.Tag as OCREventArg).FileName);
            }
        }

        /// <summary>
        /// The user configuration is written only when the value changes; the splitter goes to the
        /// middle, e.g. 457 for a width of 915.
        /// </summary>
        private void SetOrientation(Orientation orientation)
        {
            splitContainer.Orientation = orientation;
            if (TzClient.UserConfig.OCRScanPreviewOrientation != orientation)
            {
                TzClient.UserConfig.OCRScanPreviewOrientation = orientation;
            }

            if (orientation == Orientation.Vertical)
            {
                splitContainer.SplitterDistance = splitContainer.Width / 2;
            }
            else
            {
                splitContainer.SplitterDistance = splitContainer.Height / 2;
            }
        }

        /// <summary>
        /// One step of automatic creation; the next step is triggered by SaveTransactionCallback
        /// after a save, or by ProcessScanArgs after a requested scan. Example: rows at _index 0
        /// and 1 are Cancelled and Recognized, so _index moves to 1 and that row's invoice is
        /// opened; after its save the row is removed, so index 1 already points at the following
        /// row. Rows still Recognizing are skipped.
        /// </summary>
        private void ToCreateInvoices()
        {
            if (IsInvoiceCreation)
            {
                while (_index < filesGrid.RowsCount)
                {
                    var gridRow = filesGrid.Rows[_index];
                    OCREventArg arg = gridRow.Tag as OCREventArg;
                    if (arg.State == OCRState.Recognized)
                    {
                        CreateInvoiceFromRow(gridRow, false);
                        return;
                    }

                    if (arg.State == OCRState.None)
                    {
                        ScanInvoiceFromRow(gridRow);
                        return;
                    }

                    _index++;
                }
            }

            // Reached when the mode is off or no row is left, which also switches the mode off and
            // disposes the transaction form.
            DoneTransactionForm();
        }

        /// <summary>
        /// Runs on the UI thread, possibly after the row was removed meanwhile, so it returns
        /// quietly for a row that is no longer in the grid.
        /// </summary>
        private void ToCreateInvoice()
        {
            try
            {
                if (_client == null || _currCreatingRow == null || !filesGrid.Rows.Contains(_currCreatingRow))
                {
                    return;
                }

                _currCreatingRow["createInvoice"].Value = Resources.automationStop;
                filesGrid.SelectedRow = _currCreatingRow;

                // The transaction form is created once and reused until DoneTransactionForm
                // disposes it.
                if (_form == null)
                {
                    _form = TzClient.TransactionForm;
                    _form.SetOwner(this);
                    _form.Closed += form_Closed;
                }

                var arg = _currCreatingRow.Tag as OCREventArg;

                var payslip = arg.InvoiceData.PayslipCode;
                // A code that is neither a valid reference number nor a payslip number with an OK
                // check is taken out before the form opens; the callback clears itself, puts the
                // code back and fills it into the invoice editor. This branch skips PrepareParty.
                if (!RefNumberHelper.IsValidReferenceNum(payslip, out _) && new PayslipNumber(payslip).CheckResult != ESRCheckResult.OK)
                {
                    arg.InvoiceData.PayslipCode = null;
                    _form.GetTransactionCallback = x =>
                    {
                        _form.GetTransactionCallback = null;

                        var editor = _form.TransactionEditor as TzInvoiceTransactionEditor;

                        arg.InvoiceData.PayslipCode = payslip;

                        if (editor != null)
                        {
                            editor.FillPayslip(payslip, false);
                        }
                    };
                }
                else if (!PrepareParty(_currCreatingRow, false))
                {
                    _currCreatingRow["createInvoice"].Value = Resources.automationRun;
                    if (IsInvoiceCreation)
                    {
                        IsInvoiceCreation = false;
                    }

                    return;
                }

                string findFile = arg.FileName;
                _form.SaveTransactionCallback = SaveTransactionCallback;
                // The recognized data and file path prefill a new creditor invoice; the result
                // comes back through SaveTransactionCallback.
                _form.NewInvoiceAsync(findFile, null, arg.InvoiceData, TzPersonRole.Creditor, null, FillAction.None);
                _form.Closed += (s, e) => _currCreatingRow["createInvoice"].Value = Resources.automationRun;
            }
            catch (Exception ex)
            {
                TzClient.ShowException(ex);
            }
        }

        /// <summary>
        /// runTask true posts the work as a separate UI task so it runs after the current handler;
        /// ToCreateInvoices passes false because it already runs on the UI thread. The previous
        /// row's icon is set back to idle first.
        /// </summary>
        private void CreateInvoiceFromRow(TzRow row, bool runTask = true)
        {
            if (_currCreatingRow != null)
            {
                _currCreatingRow["createInvoice"].Value = Resources.automationRun;
            }

            _currCreatingRow = row;
            if (runTask)
            {
                Task.Factory.StartNew(ToCreateInvoice, CancellationToken.None, TaskCreationOptions.None, _scheduler);
            }
            else
            {
                ToCreateInvoice();
            }
        }

        /// <summary>
        /// Also switches automatic mode off, so closing the transaction form or running out of rows
        /// stops the run.
        /// </summary>
        private void DoneTransactionForm()
        {
            IsInvoiceCreation = false;

            if (_form != null)
            {
                _form.Closed -= form_Closed;
                _form.SaveTransactionCallback = null;
                _form.Dispose();
                _form = null;
            }
        }

        /// <summary>
        /// Scans one file on a thread pool thread; the flag tells ProcessScanArgs to continue with
        /// invoice creation once the result arrives. Exceptions are shown through the UI chain.
        /// </summary>
        private void ScanInvoiceFromRow(TzRow row)
        {
            OCREventArg arg = (OCREventArg)row.Tag;
            arg.CreateInvoiceAfterRecognizing = true;
            row["createInvoice"].Value = Resources.automationExecuting;

            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    _scanService.ScanFiles(new[] { arg });
                }
                catch (Exception ex)
                {
                    AddMainAction(() => TzClient.ShowException(ex));
                }
            });
        }

        /// <summary>
        /// Clears the arg and returns the row to its initial look: party, amount, currency and date
        /// hidden, metadata read-only and empty, idle icon.
        /// </summary>
        private void ResetRow(TzRow gridRow)
        {
            OCREventArg arg = gridRow.Tag as OCREventArg;

            arg.Reset();
            gridRow["fileName"].Value = Path.GetFileName(arg.FileName);
            gridRow[COL_PARTY].Value = null;
            gridRow[COL_PARTY].Visible = false;
            gridRow["createInvoice"].Value = Resources.automationRun;
            gridRow["currency"].Visible = false;
            gridRow["amount"].Visible = false;
            gridRow["invoiceDate"].Visible = false;
            gridRow[COL_METADATA].Value = null;
            gridRow[COL_METADATA].Editable = false;
            gridRow["info"].Value = bm_Info;
            gridRow["message"].Value = null;
        }

        /// <summary>
        /// Applies queued scan results on the UI thread. The outer loop checks the queue again
        /// after EndUpdate, so results that arrive during a batch are handled too. An exception is
        /// logged, ends only the current batch, and the loop carries on with whatever is still
        /// queued.
        /// </summary>
        private void ProcessScanArgs()
        {
            while (_argsQueue.Count > 0)
            {
                filesGrid.BeginUpdate();
                try
                {
                    while (_argsQueue.Count > 0)
                    {
                        OCREventArg arg;
                        // Args whose file was deleted or invoiced since the scan started are no
                        // longer in the dictionary and are dropped.
                        if (!_argsQueue.TryDequeue(out arg) || !_ocrDictArgs.ContainsKey(arg.FileName))
                        {
                            continue;
                        }

                        TzRow gridRow = arg.GridRow;
                        gridRow["createInvoice"].Value = Resources.automationRun;
                        gridRow[COL_PARTY].Visible = true;

                        // Failed or cancelled scans show their error in the metadata cell.
                        if (arg.State == OCRState.None || arg.State == OCRState.Cancelled)
                        {
                            gridRow[COL_METADATA].Value = arg.ErrorMessage;
                        }
                        else
                        {
                            // Currency is always shown for a recognized file; amount and date are
                            // shown only when the result carries them.
                            gridRow["amount"].Visible = false;
                            gridRow["currency"].Visible = true;
                            gridRow["invoiceDate"].Visible = false;

                            if (arg.Invoice == null)
                            {
                                gridRow[COL_METADATA].Value = arg.ErrorMessage;
                                gridRow[COL_PARTY].Value = null;
                                gridRow[COL_PARTY].ForeColor = Color.Red;
                            }
                            else
                            {
                                // Only payslip results may be corrected by typing a new code into
                                // the metadata cell.
                                gridRow[COL_METADATA].Editable = arg.Invoice.InvoiceType == TordaVo.DTO.InvoiceType.Payslip;
                                gridRow[COL_METADATA].Value = arg.Invoice.MetaDataSource;
                                if (arg.Invoice.Amount != null)
                                {
                                    gridRow["amount"].Visible = true;
                                    gridRow["amount"].Value = arg.Invoice.Amount;
                                }

                                gridRow["currency"].Value = arg.Invoice.CurrencyCode;
                                if (arg.Invoice.InvoiceDate != null)
                                {
                                    gridRow["invoiceDate"].Visible = true;
                                    gridRow["invoiceDate"].Value = arg.Invoice.InvoiceDate;
                                }
                            }
                        }

                        // Derives party, pay method, messages and status from the values just
                        // written.
                        ProcessRow(gridRow);

                        // In automatic mode the run continues from _index; otherwise the invoice
                        // for this one row is opened in a separate UI task.
                        if (arg.CreateInvoiceAfterRecognizing)
                        {
                            if (IsInvoiceCreation)
                            {
                                Task.Factory.StartNew(ToCreateInvoices, CancellationToken.None, TaskCreationOptions.None, _scheduler);
                            }
                            else
                            {
                                CreateInvoiceFromRow(arg.GridRow);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    TzClient.LogException("FormPayslipOCR.ProcessOcrArg", ex);
                }
                finally
                {
                    filesGrid.EndUpdate();
                }
            }
        }

        /// <summary>
        /// A settled pay method shows the party in black, otherwise goldenrod. Status icons: done
        /// for a recognized invoice with a pay method, warning when the pay method is missing,
        /// error for a recognized file without invoice or a cancelled scan, nothing for None or
        /// Recognizing.
        /// </summary>
        private void UpdateStatus(TzRow row)
        {
            OCREventArg arg = row.Tag as OCREventArg;

            if (arg.InvoiceData.payMethodFID != -1)
            {
                row[COL_PARTY].ForeColor = Color.Black;
            }
            else
            {
                row[COL_PARTY].ForeColor = Color.Goldenrod;
            }

            if (arg.State == OCRState.Recognized)
            {
                if (arg.Invoice != null)
                {
                    if (arg.InvoiceData.payMethodFID != -1)
                    {
                        row["status"].Value = Resources.automationDone;
                    }
                    else
                    {
                        row["status"].Value = Resources.automationWarning;
                    }
                }
                else
                {
                    row["status"].Value = bm_Error;
                }
            }
            else if (arg.State == OCRState.Cancelled)
            {
                row["status"].Value = bm_Error;
            }
            else
            {
                row["status"].Value = null;
            }
        }

        /// <summary>
        /// Copies a party and pay method settled on another file with the same payslip code;
        /// nothing happens when the stored data is this file's own or has no pay method. ProcessRow
        /// then sees payMethodFID set and skips the lookup.
        /// </summary>
        private void CheckDocPayslip(OCREventArg doc, string payslipCode)
        {
            if (!_dictInvoiceData.ContainsKey(payslipCode))
            {
                return;
            }
            
            InvoiceData innerData = _dictInvoiceData[payslipCode];
            if (innerData == doc.InvoiceData || innerData.payMethodFID == -1)
            {
                return;
            }

            doc.InvoiceData.partyFID = innerData.partyFID;
            doc.InvoiceData.partyName = innerData.partyName;
            doc.InvoiceData.partyNum = innerData.partyNum;
            doc.InvoiceData.payMethodFID = innerData.payMethodFID;
            doc.GridRow[COL_PARTY].Value = innerData.partyName;
            ProcessRow(doc.GridRow);
        }

        /// <summary>
        /// Resets the shared party editor and seeds its search values from the payslip code or the
        /// QR bill metadata of this file; WithUpdateParty stays false on the early return for a
        /// file without invoice.
        /// </summary>
        private void PreparePartyValues(OCREventArg doc)
        {
            be_Parties.WithUpdateParty = false;
            be_Parties.Values.Clear();
            be_Parties.Filter = null;

            if (doc.Invoice == null)
            {
                return;
            }

            if (doc.Invoice.InvoiceType == TordaVo.DTO.InvoiceType.Payslip)
            {
                var payslip = ((ScanPayslipInvoice)doc.Invoice).Payslip;
                if (!string.IsNullOrEmpty(payslip))
                {
                    be_Parties.AddValue(PartyValue.payslipCode, payslip);
                    CheckDocPayslip(doc, payslip);
                }
            }
            else if (doc.Invoice.InvoiceType == TordaVo.DTO.InvoiceType.QRBill)
            {
                var invoice = doc.Invoice as ScanQrBillInvoice;
                if (invoice.Metadata.QrBill != null)
                {
                    be_Parties.AddValue(PartyValue.qrBill, invoice.Metadata.QrBill);
                }
            }

            be_Parties.WithUpdateParty = true;
        }

        /// <summary>
        /// Recomputes messages and, when no pay method is settled yet, searches for one. None and
        /// Recognizing only set an info message, Cancelled keeps its own error or gets the default
        /// one, and a recognized file without invoice gets an error. The finally block always
        /// refreshes status and the message cell.
        /// </summary>
        private void ProcessRow(TzRow gridRow)
        {
            OCREventArg arg = gridRow.Tag as OCREventArg;
            try
            {
                arg.InfoMessage = null;
                arg.WarningMessage = null;
                switch (arg.State)
                {
                    case OCRState.None:
                        arg.InfoMessage = TzLocalization.Localize("ID_FILE_WAS_ADDED_SCAN");
                        arg.ErrorMessage = null;
                        return;
                    case OCRState.Cancelled:
                        if (arg.ErrorMessage == null)
                        {
                            arg.ErrorMessage = TzLocalization.Localize("ID_SCAN_FILE_CANCELLED");
                        }

                        return;
                    case OCRState.Recognizing:
                        arg.InfoMessage = TzLocalization.Localize("ID_FILE_SCANNING_IN_PROGRESS");
                        arg.ErrorMessage = null;
                        return;
                }

                arg.ErrorMessage = null;
                if (arg.Invoice == null)
                {
                    arg.ErrorMessage = TzLocalization.Localize("ID_FILE_CANT_BE_RECOGNIZED_NOT_FOUND");
                    return;
                }

                // payMethodFID -1 marks an unsettled pay method; an already settled row keeps its
                // party and only has its status refreshed.
                if (arg.InvoiceData.payMethodFID == -1)
                {
                    PreparePartyValues(arg);
                    DataRow[] paymethods = be_Parties.GetPaymethods(arg.InvoiceData.partyFID);

                    string creditorName = arg.Invoice.CreditorName;
                    // Several pay methods: if they all share one partyNum, e.g. [12, 12], that
                    // party is taken but the user still has to pick the pay method; numbers such
                    // as [12, 15] put a choice list of both parties in the cell.
                    if (paymethods != null && paymethods.Length > 1)
                    {
                        int[] partyNums = paymethods.Select(i => (int)i["partyNum"]).Distinct().ToArray();
                        if (partyNums.Length == 1)
                        {
                            creditorName = paymethods[0]["partyName"].ToString();
                            gridRow[COL_PARTY].Value = new TableButtonEditPartyValue(creditorName, true);
                            arg.InvoiceData.partyFID = (int)paymethods[0]["partyFID"];
                            arg.WarningMessage = TzLocalization.Localize("ID_THERE_MORE_ONE_COMPATIBLE_PAYMETHODS");
                        }
                        else
                        {
                            gridRow[COL_PARTY].Value = new TableButtonEditValues(partyNums);
                            arg.InvoiceData.partyFID = -1;
                            arg.WarningMessage = TzLocalization.Localize("ID_SELECT_ONLY_ONE_PARTY");
                        }

                        arg.InvoiceData.payMethodFID = -1;
                        return;
                    }

                    // Exactly one pay method settles both party and pay method, so the row is
                    // ready for invoice creation.
                    if (paymethods != null && paymethods.Length == 1)
                    {
                        gridRow[COL_PARTY].Value = (string)paymethods[0]["partyName"];
                        arg.InvoiceData.partyFID = (int)paymethods[0]["partyFID"];
                        arg.InvoiceData.payMethodFID = (int)paymethods[0]["payMethodID"];
                        arg.InfoMessage = TzLocalization.Localize("ID_READY_TO_INVOICE_CREATION");
                        return;
                    }

                    //try to find party and pay mediums by crieditor name
                    if (!string.IsNullOrEmpty(creditorName))
                    {
                        DataRow[] parties = be_Parties.TableParties.AsEnumerable().Where(p => StringComparer.OrdinalIgnoreCase.Compare(p["name"].ToString(), creditorName) == 0).ToArray();

                        if (parties.Length > 1)
                        {
                            int[] partyNums = parties.Select(i => (int)i["partyNum"]).Distinct().ToArray();
                            gridRow[COL_PARTY].Value = new TableButtonEditValues(partyNums);
                            arg.InvoiceData.partyFID = -1;
                            arg.WarningMessage = TzLocalization.Localize("ID_SELECT_ONLY_ONE_PARTY");
                        }
                        else if (parties.Length == 1)
                        {
                            gridRow[COL_PARTY].Value = parties[0]["name"].ToString();
                            arg.InvoiceData.partyFID = (int)parties[0]["partyID"];
                            arg.WarningMessage = string.Format(TzLocalization.Localize("ID_CREDITOR_0_FOUND_BUT_NO_PAYMETHODS"), creditorName);
                        }
                        else
                        {
                            gridRow[COL_PARTY].Value = new TableButtonEditPartyValue(creditorName, false);
                            arg.InvoiceData.partyFID = -1;
                            arg.WarningMessage = string.Format(TzLocalization.Localize("ID_CREDITOR_0_NOT_FOUND_NOT_EXIST"), creditorName);
                        }
                    }
                    else
                    {
                        arg.InvoiceData.partyFID = -1;
                        arg.ErrorMessage = TzLocalization.Localize("ID_THERE_NO_PAYMETHODS");
                    }

                    arg.InvoiceData.payMethodFID = -1;
                }
            }
            finally
            {
                UpdateStatus(gridRow);
                // The message cell takes the party cell's colour, so black means settled and
                // goldenrod or red means work is left.
                gridRow["message"].Value = arg.ErrorMessage ?? arg.WarningMessage;
                gridRow["message"].ForeColor = gridRow[COL_PARTY].ForeColor;
            }
        }
        #endregion

        /// <summary>
        /// Returns true once the row has a party and pay method. fromCell is true when called from
        /// the party cell editor, which suppresses dialogs except for a choice list. The old cell
        /// value, colour and ids are saved so the outer finally can restore them when preparation
        /// fails.
        /// </summary>
        private bool PrepareParty(TzRow row, bool fromCell = false)
        {
            OCREventArg arg = row.Tag as OCREventArg;

            bool prepared = false;
            object oldPartyColumnValue = row[COL_PARTY].Value;
            Color oldForeColor = row[COL_PARTY].ForeColor;
            int oldPartyFID = arg.InvoiceData.partyFID;
            int oldPayMethodFID = arg.InvoiceData.payMethodFID;
            try
            {
                PreparePartyValues(arg);
                // Fast path: an already settled pay method whose party still exists in the editor
                // needs no selection.
                if (arg.InvoiceData.payMethodFID != -1)
                {
                    be_Parties.SelectedDataID = arg.InvoiceData.partyFID;
                    if (be_Parties.SelectedItem != null)
                    {
                        ProcessRow(row);
                        prepared = true;
                        return true;
                    }
                }

                // The recognized creditor name is preferred over a name stored earlier in
                // InvoiceData.
                string partyName = arg.Invoice?.CreditorName;
                if (string.IsNullOrEmpty(partyName))
                {
                    partyName = arg.InvoiceData.partyName;
                }
                
                // The party is located by id, then by name, then by restricting the editor to the
                // party numbers of a choice list; a dialog follows when nothing was found outside
                // the cell editor, and always for a choice list.
                bool showDialog = !fromCell;
                if (arg.InvoiceData.partyFID != -1)
                {
                    be_Parties.SelectedDataID = arg.InvoiceData.partyFID;
                    showDialog = be_Parties.SelectedIndex == -1 && !fromCell;
                }
                else if (!string.IsNullOrEmpty(partyName))
                {
                    be_Parties.SelectedIndex = be_Parties.FindIndex("name", partyName);
                    showDialog = be_Parties.SelectedIndex == -1 && !fromCell;
                }
                else if (oldPartyColumnValue is TableButtonEditValues)
                {
                    be_Parties.Filter = "partyNum IN (" + (oldPartyColumnValue as TableButtonEditValues).Values + ")";
                    showDialog = true;
                }

                if (showDialog)
                {
                    if (be_Parties.SelectedItem == null &&
                            !string.IsNullOrEmpty(partyName))
                    {
                        be_Parties.SelectedIndex = be_Parties.FindIndex("name", partyName);
                    }

                    if (be_Parties.ShowPartyEditForm(null, be_Parties.WithUpdateParty) != DialogResult.OK)
                    {
                        return false;
                    }
                }
                else
                {
                    // Without a dialog, a missing selection or a failed party update ends
                    // preparation as a failure.
                    if (be_Parties.SelectedItem == null)
                    {
                        //nothing selected, go out
                        return false;
                    }

                    if (be_Parties.WithUpdateParty && !be_Parties.UpdatePartyValues(true))
                    {
                        return false;
                    }
                }

                arg.InvoiceData.partyFID = be_Parties.SelectedDataID;
                if (be_Parties.SelectedItem != null)
                {
                    partyName = be_Parties.SelectedItem["name"].StringTrimValue;
                }

                filesGrid.BeginUpdate();
                try
                {
                    DataRow[] paymethods = be_Parties.GetPaymethods(arg.InvoiceData.partyFID);
                    // A party without pay methods cannot be invoiced; the warning names the IBAN
                    // and currency for QR bills or the payslip code for payslips.
                    if (TzIxtaVikHelper.EmptyOrNull(paymethods))
                    {
                        arg.WarningMessage = TzLocalization.Localize("ID_THERE_NO_PAYMETHODS");
                        if (arg.Invoice != null)
                        {
                            if (arg.Invoice.InvoiceType == TordaVo.DTO.InvoiceType.QRBill)
                            {
                                arg.WarningMessage = string.Format(TzLocalization.Localize("ID_CANT_FIND_IBAN_PAYMETHOD_0_IN_1_FOR_PARTY_2"), arg.Invoice.IBAN, arg.Invoice.CurrencyCode, partyName);
                            }
                            else if (arg.Invoice.InvoiceType == TordaVo.DTO.InvoiceType.Payslip)
                            {
                                arg.WarningMessage = string.Format(TzLocalization.Localize("ID_CANT_FIND_PAYSLIP_PAYMETHOD_0_FOR_PARTY_1"), ((ScanPayslipInvoice)arg.Invoice).Payslip, partyName);
                            }
                        }

                        MessageBox.Show(filesGrid, arg.WarningMessage, TzLocalization.Localize("ID_INFORMATION"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // With several pay methods the first is the default and GetPayMethods lets the
                    // user confirm or change it; returning false cancels. A file without invoice
                    // silently takes the first one.
                    if (paymethods.Length > 1)
                    {
                        int payMethodFID = (int)paymethods[0]["payMethodID"];
                        int[] arrPayMethodFIDs = paymethods.Select(p => (int)p["payMethodID"]).ToArray();
                        int partyFID = (int)paymethods[0]["partyFID"];
                        DataTable table;

                        if (arg.Invoice != null && !_client.GetPayMethods(DateTime.Today, partyFID, TzPersonRole.Creditor, partyName, out table, ref payMethodFID))
                        {
                            return false;
                        }

                        arg.InvoiceData.payMethodFID = payMethodFID;
                        arg.InvoiceData.partyFID = partyFID;
                    }
                    else
                    {
                        arg.InvoiceData.payMethodFID = (int)paymethods[0]["payMethodID"];
                        arg.InvoiceData.partyFID = (int)paymethods[0]["partyFID"];
                    }

                    // Every row is recomputed because the party table may have changed; this row
                    // already has a settled pay method, so ProcessRow does not search again for
                    // it.
                    foreach (TzRow otherRow in filesGrid.Rows)
                    {
                        ProcessRow(otherRow);
                    }

                    if (!fromCell)
                    {
                        filesGrid.ControlLostFocus(withUpdate: true, leaveEditor: true);
                    }


                    arg.InvoiceData.partyName = partyName;
                    row[COL_PARTY].Value = partyName;
                    row[COL_PARTY].ForeColor = Color.Black;

                    // The settled party is remembered under the payslip code and copied to every
                    // other row whose result carries the same code.
                    var scanPayslipInvoice = arg.Invoice as ScanPayslipInvoice;
                    if (!string.IsNullOrEmpty(scanPayslipInvoice?.Payslip))
                    {
                        if (!string.IsNullOrEmpty(scanPayslipInvoice.Payslip))
                        {
                            _dictInvoiceData[scanPayslipInvoice.Payslip] = arg.InvoiceData;
                        }

                        foreach (TzRow row2 in filesGrid.Rows)
                        {
                            var ocrArg = row2.Tag as OCREventArg;
                            var scanPayslipInvoice2 = ocrArg?.Invoice as ScanPayslipInvoice;
                            if (row2 == row || scanPayslipInvoice2?.Payslip != scanPayslipInvoice.Payslip)
                            {
                                continue;
                            }

                            CheckDocPayslip(ocrArg, scanPayslipInvoice.Payslip);
                        }
                    }

                    prepared = true;
                    return true;
                }
                finally
                {
                    filesGrid.EndUpdate();
                }
            }
            catch (Exception ex)
            {
                TzClient.ShowException(ex);
                return false;
            }
            finally
            {
                // On failure outside the cell editor the pending edit is committed and the
                // previous party value, colour and ids are put back.
                if (!prepared && !filesGrid.IsDisposed && !fromCell)
                {
                    filesGrid.ControlLostFocus(withUpdate: true, leaveEditor: true);

                    row[COL_PARTY].Value = oldPartyColumnValue;
                    row[COL_PARTY].ForeColor = oldForeColor;
                    arg.InvoiceData.partyFID = oldPartyFID;
                    arg.InvoiceData.payMethodFID = oldPayMethodFID;
                    UpdateStatus(row);
                }
            }
        }

        #region grid events
        /// <summary>
        /// Tooltips: the party column lists the selected party's name, short name and address
        /// lines, other columns show metadata or the most severe message. Rows that are not file
        /// rows are ignored.
        /// </summary>
        private void filesGrid_CellOver(TzGrid sender, CellOverEventArgs args)
        {
            string columnName = args.Column?.Name;
            OCREventArg arg = args.Cell?.ParentRow?.Tag as OCREventArg;

            if (arg == null)
            {
                //did not move cursor to cell
                return;
            }

            if (columnName == COL_PARTY)
            {
                if (arg.InvoiceData.partyFID != -1)
                {
                    var row = be_Parties.FindRow("partyID", arg.InvoiceData.partyFID);
                    if (row != null)
                    {
                        var party = new Party();
                        party.Import(row);

                        var builder = new System.Text.StringBuilder();
                        // "zip|city" joins both fields on one line with a space, e.g. 1234 and
                        // Town give "1234 Town"; empty fields add no space and empty lines are
                        // left out.
                        foreach (string pattern in new[] { "name", "shortName", "address1", "address2", "zip|city" })
                        {
                            var columnNames = pattern.Contains("|") ? pattern.Split('|') : new[] { pattern };
                            string text = string.Empty;
                            foreach (string column in columnNames)
                            {
                                text += (text.Length == 0 ? "" : " ") + party[column].StringTrimValue;
                            }

                            if (!string.IsNullOrEmpty(text))
                            {
                                builder.Append(text);
                                builder.Append("\n");
                            }
                        }

                        args.TooltipText = builder.ToString();
                    }
                }
            }
            else
            {
                if (columnName == "info")
                {
                    args.TooltipText = arg.Invoice?.MetaDataSource;
                }
                else if (columnName == "status")
                {
                    args.TooltipText = arg.ErrorMessage ?? arg.WarningMessage ?? arg.InfoMessage;
                }
            }
        }
        #endregion

        #region event handlers
        /// <summary>
        /// Closing the transaction form disposes it and stops automatic mode.
        /// </summary>
        private void form_Closed(object sender, EventArgs e)
        {
            DoneTransactionForm();
        }
        /// <summary>
        /// Clears itself, so ToCreateInvoice has to set it again for the next invoice. Returns true
        /// when this form is gone or hidden, and false without changes when the saved document is
        /// not the current row's file. Otherwise the row and its dictionary entry are removed, the
        /// file is renamed to .bak, the transaction form is hidden for reuse and the next step of
        /// ToCreateInvoices is scheduled.
        /// </summary>
        private bool SaveTransactionCallback(TzTransactionForm form, TzQuery query)
        {
            form.SaveTransactionCallback = null;
            if (_form == null || !Visible)
            {
                return true;
            }

            if (_currCreatingRow != null)
            {
                _currCreatingRow["createInvoice"].Value = Resources.automationRun;

                string fileName = (_currCreatingRow.Tag as OCREventArg).FileName;
                if (form.linkedDocument != fileName)
                {
                    return false;
                }

                if (_ocrDictArgs.ContainsKey(fileName))
                {
                    _ocrDictArgs.TryRemove(fileName, out OCREventArg arg);
                }

                if (filesGrid.Rows.Contains(_currCreatingRow))
                {
                    filesGrid.Rows.Remove(_currCreatingRow);
                }

                try
                {
                    // The .bak ending keeps ProcessFiles from listing the file again; a failed
                    // rename is only reported.
                    TzUtils.MoveFile(fileName, fileName+".bak");
                }
                catch (Exception ex)
                {
                    TzClient.ShowException(ex);
                }
                _currCreatingRow = null;
            }

            if (form.Visible)
            {
                form.Hide();
            }

            // In manual mode this call finds the mode off and disposes the transaction form.
            Task.Factory.StartNew(ToCreateInvoices, CancellationToken.None, TaskCreationOptions.None, _scheduler);
            return false;
        }
        /// <summary>
        /// The toolstrip stays disabled while the dialog is open and files are copied, and is
        /// re-enabled even when copying throws.
        /// </summary>
        private void btn_AddFiles_Click(object sender, EventArgs e)
        {
            EnableToolstrip(enabled: false);
            try
            {
                AddFiles();
            }
            finally
            {
                EnableToolstrip(enabled: true);
            }
        }

        /// <summary>
        /// Commits any open cell edit first; a file not scanned yet is scanned and its invoice
        /// created afterwards, any other file goes straight to invoice creation.
        /// </summary>
        private void btn_CreateInvoice_Click(object sender, EventArgs e)
        {
            filesGrid.ControlLostFocus(withUpdate: true, leaveEditor: true);
            var gridRow = filesGrid.SelectedRow;
            if (gridRow == null)
            {
                return;
            }

            if ((gridRow.Tag as OCREventArg).State == OCRState.None)
            {
                ScanInvoiceFromRow(gridRow);
            }
            else
            {
                CreateInvoiceFromRow(gridRow);
            }
        }

        /// <summary>
        /// Refuses to start on an empty grid; starting resets the walk to the first row. A stop
        /// also queues ToCreateInvoices, which then just releases the transaction form.
        /// </summary>
        private void tsb_CreateInvoices_Click(object sender, EventArgs e)
        {
            if (!IsInvoiceCreation && filesGrid.Rows.Count == 0)
            {
                MessageBox.Show(this as IWin32Window, TzLocalization.CreateToolTipText(306083, "There is no files for invoice creation"), TzLocalization.CreateText(306083, "Create Invoices"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            IsInvoiceCreation = !IsInvoiceCreation;
            if (IsInvoiceCreation)
            {
                _index = 0;
            }

            AddMainAction(ToCreateInvoices);
        }

        /// <summary>
        /// Non-PDF files are shown directly. A PDF is converted to an image once and the path is
        /// cached in arg.ImagePath; the viewer is cleared meanwhile, and the image is loaded only
        /// after a successful conversion, through the UI chain.
        /// </summary>
        private void filesGrid_SelectedIndexChanged(TzRow row)
        { 
            if (row == null)
            {
                imageViewer.LoadImage(null, null);
                return;
            }

            var arg = row.Tag as OCREventArg;

            if (StringComparer.OrdinalIgnoreCase.Compare(Path.GetExtension(arg.FileName), ".pdf") != 0)
            {
                imageViewer.LoadImage(arg.FileName, null);
                return;
            }

            if (arg.ImagePath != null)
            {
                imageViewer.LoadImage(arg.ImagePath, null);
                return;
            }

            imageViewer.LoadImage(null, null);
            new PdfToImageFileConverter()
                .Convert(TordaVo.Core.Services.LoggerFactory.CreateLogger(arg.FileName), arg.FileName, new TordaVo.Core.ScanContext(150, false, TordaVo.Core.ScanTarget.ALL), _cancellationToken)
                .ContinueWith(
                    (t) => AddMainAction(()=>
                    {
                        try
                        {
                            arg.ImagePath = t.Result;
                            imageViewer.LoadImage(arg.ImagePath, null);
                        }
                        catch (Exception ex)
                        {
                            TzClient.LogException("FormPayslipOCR.filesGrid_SelectedIndexChanged", ex);
                        }
                    }),
                    _cancellationToken,
                    TaskContinuationOptions.OnlyOnRanToCompletion,
                    TaskScheduler.Current);

        }

        /// <summary>
        /// Ignored in automatic mode. For the party column the work is deferred through
        /// AddMainAction so the editor is already shown when it runs.
        /// </summary>
        private void filesGrid_CellActivated(TzCell cell, TzColumn column)
        {
            if (IsInvoiceCreation)
            {
                return;
            }

            TzRow row = filesGrid.SelectedRow;
            var arg = row?.Tag as OCREventArg;
            if (arg == null)
            {
                return;
            }

            if (column.Name == COL_PARTY)
            {
                object partyValue = row[COL_PARTY].Value;
                var editor = column.EditControl;

                EventHandler editorHandler = null;
                // One-shot handler: it detaches itself, ignores an unchanged value, takes the
                // selected party or an empty party row, resets the pay method when the party
                // changed, and then tries PrepareParty without dialogs, marking the row goldenrod
                // on failure.
                editorHandler = (s, e) =>
                {
                    editor.LostFocus -= editorHandler;
                    if (row[COL_PARTY].Value == partyValue)
                    {
                        return;
                    }

                    DataRow rowParty = be_Parties.SelectedRow;
                    if (rowParty == null)
                    {
                        rowParty = new TzPartyDataRow().ExportToDataRow();
                    }
                    else
                    {
                        row[COL_PARTY].ForeColor = Color.Black;
                    }

                    int partyFID = (int)rowParty["partyID"];
                    if (arg.InvoiceData.partyFID != partyFID)
                    {
                        arg.InvoiceData.partyName = (string)rowParty["name"];
                        arg.InvoiceData.partyNum = (int)rowParty["partyNum"];
                        arg.InvoiceData.partyFID = partyFID;
                        arg.InvoiceData.payMethodFID = -1;
                    }

                    UpdateStatus(row);

                    if (row[COL_PARTY].Value == null)
                    {
                        return;
                    }

                    if (!PrepareParty(row, true))
                    {
                        filesGrid.ControlLostFocus(withUpdate: true, leaveEditor: true);
                        row[COL_PARTY].ForeColor = Color.Goldenrod;
                        UpdateStatus(row);
                    }
                };

                AddMainAction(() =>
                {
                    if (!editor.Visible)
                    {
                        return;
                    }

                    // A choice list cannot be edited in place, so the dialog opens at once;
                    // otherwise the editor gets this row's search values and the handler waits for
                    // focus to leave.
                    if (partyValue is TableButtonEditValues)
                    {
                        PrepareParty(row);
                    }
                    else
                    {
                        editor.LostFocus += editorHandler;
                        PreparePartyValues(arg);
                    }
                });
            }
        }

        /// <summary>
        /// Deleted rows are forgotten and their files renamed to .bak, so a refresh does not bring
        /// them back.
        /// </summary>
        private void filesGrid_AfterRowsDeleted(TzRow[] rows)
        {
            foreach (TzRow gridRow in rows)
            {
                var arg = gridRow.Tag as OCREventArg;

                if (_ocrDictArgs.ContainsKey(arg.FileName))
                {
                    _ocrDictArgs.TryRemove(arg.FileName, out OCREventArg arg2);
                }

                if (File.Exists(arg.FileName))
                {
                    TzUtils.MoveFile(arg.FileName, arg.FileName + ".bak");
                }
            }
        }

        private void filesGrid_AfterRowEdited(TzRow row, string columnName)
        {
            // A typed payslip code replaces the recognized invoice. An empty code only clears the
            // invoice; otherwise the row is marked Recognized and the parsed code becomes a new
            // ScanPayslipInvoice through a serialize round trip.
            if (columnName == COL_METADATA)
            {
                var arg = row.Tag as OCREventArg;
                string payslip = arg.InvoiceData.PayslipCode = row[columnName].StringTrimValue;

                if (string.IsNullOrEmpty(arg.InvoiceData.PayslipCode))
                {
                    arg.Invoice = null;
                    return;
                }

                arg.State = OCRState.Recognized;
                try
                {
                    var parser = new TordaVo.Parsers.PayslipParser();
                    var metadata = parser.Parse(payslip);
                    var invoice = new TordaVo.DTO.PayslipInvoice(new TordaVo.DTO.PayslipMetadata(metadata, payslip));
                    arg.Invoice = InvoiceHelper.CreateScanInvoice<ScanPayslipInvoice>(new ObbenixObjectSerializer().Serialize(invoice));
                }
                catch (Exception)
                {
                    //parser can throw exceptions, so Invoice should be equeal null
                    arg.Invoice = null;
                }
            }
        }

        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            ProcessFiles();
        }

        private void btn_OpenCurrentFile_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        /// <summary>
        /// Refreshes the inbox, then scans every known file that has no invoice, including failed
        /// and cancelled ones. With nothing to scan it returns and stays paused. The flag is
        /// cleared so results only fill the grid and open no invoices.
        /// </summary>
        private void btn_Start_Click(object sender, EventArgs e)
        {
            //works with only new invoice args
            btn_Stop.Checked = true;
            ProcessFiles();
            OCREventArg[] args = _ocrDictArgs.Values.Where(i => i.Invoice == null).ToArray();
            if (args.Length == 0)
            {
                return;
            }

            _isScanPaused = false;
            EnableToolstrip(true);
            filesGrid.BeginUpdate();
            try
            {
                foreach (var arg in args)
                {
                    arg.CreateInvoiceAfterRecognizing = false;
                    arg.GridRow["createInvoice"].Value = Resources.automationExecuting;
                }
            }
            finally
            {
                filesGrid.EndUpdate();
            }

            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    _scanService.ScanFiles(args);
                }
                catch (Exception ex)
                {
                    AddMainAction(() => TzClient.ShowException(ex));
                }
            });
        }

        /// <summary>
        /// Cancellation runs on a thread pool thread; the paused state and toolbar are restored
        /// when the service raises ScanFilesCompleted.
        /// </summary>
        private void btn_Stop_Click(object sender, EventArgs e)
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    _scanService.Cancel();
                }
                catch (Exception ex)
                {
                    AddMainAction(() => TzClient.ShowException(ex));
                }
            });
        }

        /// <summary>
        /// Shows metadata for recognized files: the fully serialized invoice in debug mode,
        /// otherwise the raw metadata source. Without metadata the error message or, failing that,
        /// the file name is shown.
        /// </summary>
        private void btn_Info_Click(object sender, EventArgs e)
        {
            filesGrid.ControlLostFocus(withUpdate: true, leaveEditor: true);
            var arg = filesGrid.SelectedRow.Tag as OCREventArg;

            string metadata = null;
            if (arg.State == OCRState.Recognized && arg.Invoice != null)
            {
                if (TzTypesSettings.isDebugMode)
                {
                    if (arg.Invoice.InvoiceType == TordaVo.DTO.InvoiceType.Payslip)
                    {
                        var payslipInvoice = arg.Invoice as ScanPayslipInvoice;
                        var serializer = new ObbenixObjectSerializer();
                        metadata = serializer.Serialize(payslipInvoice);
                    }
                    else if (arg.Invoice.InvoiceType == TordaVo.DTO.InvoiceType.QRBill)
                    {
                        var qrBillInvoice = arg.Invoice as ScanQrBillInvoice;
                        var serializer = new ObbenixObjectSerializer();
                        metadata = serializer.Serialize(qrBillInvoice);
                    }
                }
                else
                {
                    metadata = arg.Invoice.MetaDataSource;
                }
            }

            if (metadata != null)
            {
                var formMetadata = new FormMetadata() { Text = TzLocalization.Localize("ID_RECOGNIZED_METADATA") };
                formMetadata.SetMetadata(metadata);
                formMetadata.Show(this);
                return;
            }

            if (arg.ErrorMessage != null)
            {
                MessageBox.Show(this, arg.ErrorMessage, TzLocalization.Localize("ID_INFORMATION"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show(this, arg.FileName, TzLocalization.Localize("ID_INFORMATION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reports only the most severe message: error, then warning, then info.
        /// </summary>
        private void btn_Status_Click(object sender, EventArgs e)
        {
            filesGrid.ControlLostFocus(withUpdate: true, leaveEditor: true);
            var arg = filesGrid.SelectedRow.Tag as OCREventArg;
            if (arg.ErrorMessage != null)
            {
                MessageBox.Show(this, arg.ErrorMessage, "Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (arg.WarningMessage != null)
            {
                MessageBox.Show(this, arg.WarningMessage, "Status", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (arg.InfoMessage != null)
            {
                MessageBox.Show(this, arg.InfoMessage, "Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region ScanService

        /// <summary>
        /// Raised by the scan service for each finished file and may run off the UI thread, so it
        /// only adjusts the arg, queues it and makes sure one drain is scheduled.
        /// </summary>
        private void _scanService_ScanCompleted(OCREventArg arg)
        {
            var payslipInvoice = arg.Invoice as ScanPayslipInvoice;
            if (mi_IgnoreRedESPost.Checked)
            {
                if (!string.IsNullOrEmpty(payslipInvoice?.Payslip))
                {
                    var foundPayslip = new RedESPostFinder().FindPayslip(payslipInvoice.Payslip);
                    if (foundPayslip != null && foundPayslip.Length > 0)
                    {
                        arg.Invoice = null;
                        arg.ErrorMessage = string.Format(TzLocalization.Localize("ID_PAYSLIP_IGNORED_OPTION_ENABLED"), payslipInvoice.Payslip);
                        arg.State = OCRState.Cancelled;
                    }
                }
            }

            // Called after the ignore check so the copied invoice data reflects a cancelled
            // result.
            arg.FillInvoiceData();

            _argsQueue.Enqueue(arg);

            // A zero timeout returns at once when another caller is scheduling a drain or the UI
            // thread is inside one; that drain picks up the arg just queued.
            if (!Monitor.TryEnter(_syncArgs, 0))
            {
                return;
            }

            try
            {
                // The async lambda runs as a plain Action, so its continuation in the chain ends
                // at the first await and later actions may start before the drain finishes. The
                // await resumes on the UI thread through the captured synchronization context, so
                // Monitor.Exit runs on the thread that entered. While a batch scan runs, the 100
                // ms delay lets more results collect into one grid update.
                AddMainAction(async () =>
                {
                    Monitor.Enter(_syncArgs);
                    try
                    {
                        if (!_isScanPaused)
                        {
                            await Task.Delay(100);
                        }

                        ProcessScanArgs();
                    }
                    finally
                    {
                        Monitor.Exit(_syncArgs);
                    }

                    // A second pass outside the lock handles results queued by callbacks whose
                    // TryEnter failed while the lock was held.
                    ProcessScanArgs();
                });
            }
            finally
            {
                Monitor.Exit(_syncArgs);
            }
        }

        /// <summary>
        /// Fires when a whole batch has finished or been cancelled; the UI returns to the paused
        /// state with Start visible again.
        /// </summary>
        private void _scanService_ScanFilesCompleted()
        {
            AddMainAction(() =>
            {
                _isScanPaused = true;
                EnableToolstrip(enabled: true);
                btn_Stop.Checked = false;
            });
        }

        #endregion
    }
}
