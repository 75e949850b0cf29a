/*
 * Displays the documents returned by a UIDocumentService in a grid, building one column per
 * metadata key, and previews the selected document in a viewer beside the grid. InitControl must
 * run first, on the UI thread: it makes this control the service's owner and queues the first
 * load. Refresh, F5, upload, delete and client or fiscal-year changes all reload, and each grid
 * fill is appended to one task chain that runs in order on the UI scheduler. Progress text from
 * the service flows through ProgressStatus to the status bar and the loading label. When the
 * handle is destroyed, the shared token is cancelled, the client events are dropped and the
 * service's previous owner is restored.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using TelbeNix;
using TelbeNix.Controls;
using PelvaTor.Classes.DMSDocuments.DocumentManagement;
using PelriDor;
using IxtaVik;
using SortOrder = System.Windows.Forms.SortOrder;

namespace PelvaTor.Controls.ClientDocumentsControl
{
    public class DocumentsControl<T, TI> : UserControl where T : DocumentInfo<TI>, new() where TI : IDMSFileSettings
    {
        #region Fields
        /// <summary>
        /// Guards the read-and-replace of _mainTask in AddMainAction, so two callers cannot both
        /// chain onto the same antecedent and lose one continuation.
        /// </summary>
        protected readonly object _syncObj = new object();
        /// <summary>
        /// Comes from _cts and is cancelled in OnHandleDestroyed; every grid update and progress
        /// write checks it so nothing touches the control once teardown starts.
        /// </summary>
        protected readonly CancellationToken _cancellationToken;
        protected CancellationToken _convertCancellationToken;
        /// <summary>
        /// Tail of the chain of UI work; starts as the first load queued in InitControl and is
        /// extended by AddMainAction.
        /// </summary>
        protected Task _mainTask;
        protected TaskScheduler _scheduler;
        protected readonly CancellationTokenSource _cts;
        protected UIDocumentService<T, TI> _uiDocumentService;
        protected TzLabel lbl_Loading;
        protected IWin32Window _owner;
        protected IContainer components;
        protected TzStatusStrip statusBar;
        protected TzMenuStrip menuBar;
        protected TzMenuItem mi_Upload;
        protected TzContextMenuStrip tzContextMenuStrip1;
        protected SplitContainer splitContainer;
        protected TzGrid gridDocuments;
        protected PdfImageViewer imageViewer;
        protected ToolStripProgressBar tsProgress;
        protected ToolStripStatusLabel tsl_Info;
        protected TzMenuItem mi_Refresh;
        protected ToolStripSeparator toolStripSeparator;
        /// <summary>
        /// Row to select after a delete, or -1 for none; AfterRowsDeleted clamps it to the current
        /// row count.
        /// </summary>
        protected int rowIndex = -1;
        /// <summary>
        /// Stays true until a load returns documents; only a failed first load closes the hosting
        /// form.
        /// </summary>
        protected bool _isFirstLoading = true;
        protected TordaVo.Core.Services.ILogger _logger = TordaVo.Core.Services.LoggerFactory.CreateLogger(string.Empty);
        #endregion Fields

        #region Constructor
        public DocumentsControl()
        {
            InitializeComponent();

            // The loading label is docked over the viewer panel and hidden; OnSelectedRowChanged
            // shows it while a document downloads.
            lbl_Loading = new TzLabel();
            lbl_Loading.Text = "Loading...";
            lbl_Loading.TextID = 520066;
            lbl_Loading.AutoSize = false;
            lbl_Loading.Dock = DockStyle.Fill;
            lbl_Loading.TextAlign = ContentAlignment.MiddleCenter;
            lbl_Loading.Font = new Font(lbl_Loading.Font.FontFamily, 24);
            lbl_Loading.Visible = false;
            lbl_Loading.ForeColor = Color.Gray;
            splitContainer.Panel2.Controls.Add(lbl_Loading);

            _cts = new CancellationTokenSource();
            _cancellationToken = _cts.Token;

            TzLocalization.Localize(mi_Upload, "ID_DOCSCONTROL_UPLOAD", null, false);
            TzLocalization.Localize(mi_Refresh, "ID_DOCSCONTROL_REFRESH", null, false);
            gridDocuments.Name = "grid" + typeof(T).Name;

            AddGridContextMenu();

            gridDocuments.MenuItemDeleteID = 0;
            gridDocuments.MenuItemDelete = TzLocalization.Localize("ID_DOCSGRID_DELETE");
            gridDocuments.ConfirmDelete = false;
            // The grid's own removal is always cancelled before the first await. The service
            // deletes the documents and, on success, the list is reloaded and the row above the
            // first deleted one is remembered. For example, deleting row 3 stores 2, and deleting
            // row 0 stores -1.
            gridDocuments.BeforeRowsDeleted += async (args, rows) =>
            {
                args.Cancel = true;
                int index = gridDocuments.Rows.IndexOf(rows[0]) - 1;
                if(await _uiDocumentService.DeleteDocuments(rows?.Select(row => row.Tag as T).ToArray(), true, null, text => ProgressStatus(text), _cancellationToken))
                {
                    rowIndex = index;
                    LoadDocuments();
                }
                else
                {
                    args.Cancel = true;
                }
            };
            // Turns the remembered index into a valid selection. If the index is -1 and rows
            // remain, it becomes 0; if the index is 5 but only 3 rows remain, it becomes 2; if the
            // grid is empty, nothing is selected.
            gridDocuments.AfterRowsDeleted += rows =>
            {
                if (rowIndex < 0)
                {
                    if (gridDocuments.Rows.Count > 0)
                        rowIndex = 0;
                }
                else
                {
                    if (rowIndex >= gridDocuments.Rows.Count)
                        rowIndex = gridDocuments.Rows.Count - 1;
                }
                gridDocuments.SelectedRow = rowIndex < 0 ? null : gridDocuments.Rows[rowIndex];
            };
            gridDocuments.SelectedIndexChanged += row => OnSelectedRowChanged(row);
            gridDocuments.ContextMenuOpening += (sender, e) => OnContextMenuOpening();
            // A double-click on an empty area or on a row without a document does nothing;
            // otherwise it opens that one document.
            gridDocuments.MouseDoubleClicked += async (sender, e) =>
            {
                if (gridDocuments.SelectedRow == null || gridDocuments.SelectedRow.Tag == null)
                    return;

                await _uiDocumentService.OpenDocuments(new[] { gridDocuments.SelectedRow?.Tag as T }, text => ProgressStatus(text), _cancellationToken);
            };
        }


        /// <summary>
        /// Virtual so derived controls can add or replace menu items; this version also wires the
        /// Refresh and Upload menu bar items.
        /// </summary>
        protected virtual void AddGridContextMenu()
        {
            TzMenuItem menuItemDownload = new TzMenuItem(TzLocalization.Localize("ID_DOCSGRID_DOWNLOAD"));
            menuItemDownload.Click += async (sender, e) =>
            {
                await _uiDocumentService.DownloadDocuments(gridDocuments.SelectedRows?.Select(row => row.Tag as T).ToArray(), text => ProgressStatus(text), _cancellationToken);
            };

            TzMenuItem menuItemOpen = new TzMenuItem(TzLocalization.Localize("ID_DOCSGRID_OPEN"));
            menuItemOpen.Click += async (sender, e) =>
            {
                await _uiDocumentService.OpenDocuments(gridDocuments.SelectedRows?.Select(row => row.Tag as T).ToArray(), text => ProgressStatus(text), _cancellationToken);
            };

            mi_Refresh.Click += (sender, e) => LoadDocuments();
            // The service calls back once per uploaded document, and each call appends a row
            // immediately. After a successful upload, the last added row is selected if a reload
            // has not removed it; otherwise the selection held before the upload is restored.
            mi_Upload.Click += async (sender, e) =>
            {
                var selectedRowSaved = gridDocuments.SelectedRow;
                TzRow selectedRow = null;
                if (await _uiDocumentService.UploadDocuments(true, text => ProgressStatus(text), null, doc =>
                {
                    if (_cancellationToken.IsCancellationRequested)
                        return;
                    gridDocuments.BeginUpdate();
                    try
                    {
                        TzRow row = gridDocuments.NewRow();
                        FillRow(row, doc);
                        gridDocuments.Rows.Add(row);
                        selectedRow = row;
                    }
                    finally
                    {
                        if (!_cancellationToken.IsCancellationRequested)
                            gridDocuments.EndUpdate();
                    }
                }, _cancellationToken))
                {
                    if (selectedRow != null && gridDocuments.Rows.IndexOf(selectedRow) >= 0)
                        gridDocuments.SelectedRow = selectedRow;
                    else 
                        gridDocuments.SelectedRow = selectedRowSaved;
                }
            };

            gridDocuments.AddMenuItem(menuItemOpen, TzContextMenuItemEnabled.EnableBoth, null);
            gridDocuments.AddMenuItem(menuItemDownload, TzContextMenuItemEnabled.EnableBoth, null);

            // Removes the grid's built-in Excel export, CSV export and copy-cell entries, leaving
            // Open, Download and Delete on the row menu.
            gridDocuments.RemoveMenuItemExcelExport();
            gridDocuments.RemoveMenuItemCSVExport();
            gridDocuments.RemoveMenuItemCopyCellValue();
        }

        /// <summary>
        /// Empty hook called each time the grid's context menu opens, for derived controls to
        /// adjust item states.
        /// </summary>
        protected virtual void OnContextMenuOpening()
        {

        }
        #endregion Constructor

        #region Public methodes
        /// <summary>
        /// Must be called before any user action, because every handler wired in the constructor
        /// uses _uiDocumentService. It must also run on a thread with a synchronization context,
        /// since FromCurrentSynchronizationContext throws without one. The service's current owner
        /// is saved and restored when the handle is destroyed.
        /// </summary>
        public void InitControl(UIDocumentService<T, TI> uiDocumentService)
        {
            _uiDocumentService = uiDocumentService ?? throw new ArgumentNullException(nameof(uiDocumentService));
            _owner = _uiDocumentService.Owner;
            _uiDocumentService.Owner = this;

            _scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            // The first load becomes the head of the task chain, so fills queued by AddMainAction
            // run after it on the same UI scheduler.
            _mainTask = Task.Factory.StartNew(() => LoadDocuments(), _cancellationToken,
                        TaskCreationOptions.None, _scheduler);

            TzClient.AfterChangeClient += OnAfterChangeClientOrFiscalYear;
            TzClient.AfterChangeFiscalYear += OnAfterChangeClientOrFiscalYear;
        }
        #endregion Methodes

        #region Overridden methods
        /// <summary>
        /// Undoes InitControl: the client-level events stop calling into this control, and
        /// cancelling the token stops queued continuations and later grid or status updates.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            TzClient.AfterChangeClient -= OnAfterChangeClientOrFiscalYear;
            TzClient.AfterChangeFiscalYear -= OnAfterChangeClientOrFiscalYear;

            _cts?.Cancel();
            _cts?.Dispose();
            _uiDocumentService.Owner = _owner;
        }


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F5 reloads the list and returns true so the key is not passed on.
            if(keyData == Keys.F5)
            {
                LoadDocuments();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Overridden methods

        #region Protected methods

        /// <summary>
        /// Appends the action as a continuation on the UI scheduler, so queued actions run one
        /// after another in call order. An exception from the action is shown to the user instead
        /// of faulting the chain. Once the token is cancelled, nothing is queued, and a scheduling
        /// exception is then swallowed rather than rethrown as its base exception.
        /// </summary>
        protected void AddMainAction(System.Action action)
        {
            if (_cancellationToken.IsCancellationRequested)
                return;
            try
            {
                lock (_syncObj)
                {
                    _mainTask = _mainTask.ContinueWith(t =>
                    {
                        try
                        {
                            action();
                        }
                        catch (Exception ex)
                        {
                            TzClient.ShowException(ex);
                        }
                    }, _cancellationToken, TaskContinuationOptions.None, _scheduler);
                }
            }
            catch (Exception ex)
            {
                if (_cancellationToken.IsCancellationRequested)
                    return;
                throw ex.GetBaseException();
            }
        }

        /// <summary>
        /// A null or empty text ends a progress phase: it clears the status text, hides the marquee
        /// bar and restores the default loading caption. Any other text shows the bar and puts the
        /// same text on both labels.
        /// </summary>
        protected void ProgressStatus(string text = null)
        {
            if (_cancellationToken.IsCancellationRequested)
                return;
            if (string.IsNullOrEmpty(text))
            {
                tsl_Info.Text = string.Empty;
                tsProgress.Visible = false;
                lbl_Loading.Text = "Loading...";
                lbl_Loading.TextID = 520066;
            }
            else
            {
                tsl_Info.Text = text;
                tsProgress.Visible = true;
                lbl_Loading.TextID = -1;
                lbl_Loading.Text = text;
            }
        }

        /// <summary>
        /// Async void, so callers do not wait for it; the grid is cleared at once and refilled
        /// later. A null result means loading failed; on the very first load the form is closed.
        /// Otherwise the fill is queued through AddMainAction.
        /// </summary>
        protected async void LoadDocuments()
        {
            gridDocuments.ClearRows();

            var docs = await _uiDocumentService.LoadDocuments(text => ProgressStatus(text), _cancellationToken);
            if (docs == null)
            {
                if (_isFirstLoading)
                {
                    FindForm()?.Close();
                }
                return;
            }

            _isFirstLoading = false;
            AddMainAction(() => FillDocuments(docs.ToArray()));
        }

        /// <summary>
        /// Columns are rebuilt from the first document's metadata keys, and FillRow adds any key a
        /// later document introduces. With no documents, the old columns stay and the grid is
        /// simply empty. The rows are added in one batch, then filtered to the fiscal year and the
        /// first row is selected.
        /// </summary>
        protected void FillDocuments(T[] docs)
        {
            gridDocuments.BeginUpdate();
            gridDocuments.ClearRows();

            if (docs.Length > 0)
                InitColumns(docs.First());

            try
            {
                List<TzRow> rows = new List<TzRow>();
                foreach (var doc in docs)
                {
                    TzRow row = gridDocuments.NewRow();
                    FillRow(row, doc);
                    rows.Add(row);
                }
                gridDocuments.Rows.AddRange(rows);
                if (rows.Count > 0)
                {
                    FilterRow(true);
                    gridDocuments.SelectFirstRow();
                }
            }
            catch (Exception ex)
            {
                if (_cancellationToken.IsCancellationRequested)
                    return;
                ex = ex.GetBaseException();
                TzClient.ShowException(ex);
            }
            finally
            {
                // EndUpdate is skipped after cancellation, because the control is being torn down.
                if (!_cancellationToken.IsCancellationRequested)
                    gridDocuments.EndUpdate();
            }
        }

        /// <summary>
        /// The document is kept in the row's Tag, which every menu, click and selection handler
        /// reads back. A document without metadata produces a row with no cell values.
        /// </summary>
        protected void FillRow(TzRow row, T doc)
        {
            row.Tag = doc;
            if (doc.Metadata != null)
            {
                foreach (var key in doc.Metadata.Keys)
                {
                    if (!gridDocuments.Columns.Contains(key))
                        AddColumn(key, new TzColumn());
                    string value = DocumentInfoHelper.GetMetadata(doc, key);
                    FillValue(row, key, value);
                }
            }
        }

        /// <summary>
        /// The extension cell shows the small file icon, and modifyDate is parsed with the current
        /// culture so the date filter can compare it. A value that cannot be parsed throws, which
        /// FillDocuments catches and shows.
        /// </summary>
        protected virtual void FillValue(TzRow row, string key, string value)
        {
            if (key == "extension")
                row[key].Value = IconReader.GetFileIcon(value, IconSize.Small, false);
            else if (key == "modifyDate")
                row[key].Value = DateTime.Parse(value);
            else
                row[key].Value = value;
        }

        /// <summary>
        /// Drops all existing columns before adding one per metadata key, so a reload with
        /// different keys does not keep stale columns.
        /// </summary>
        protected void InitColumns(T doc)
        {
            gridDocuments.Columns.Clear();
            foreach (var key in doc.Metadata.Keys)
            {
                if (!gridDocuments.Columns.Contains(key))
                    AddColumn(key, new TzColumn());
            }
        }

        /// <summary>
        /// Every column defaults to 100 pixels and read-only. fileName is 240 pixels wide and
        /// sorted ascending, and modifyDate gets a date-picker editor. Only the extension column is
        /// editable, so its icon acts as a button, and it is inserted at position 0; every other
        /// column is appended.
        /// </summary>
        protected virtual void AddColumn(string key, TzColumn column)
        {
            int columnIndex = -1;

            column.Caption = key;
            column.Name = key;
            column.Width = 100;
            column.AllowEdit = false;
            if (key == "fileName")
            {
                column.Caption = TzLocalization.Localize("ID_DOCSGRID_FILENAME");
                column.Width = 240;
                column.SortType = SortOrder.Ascending;
            }
            else if (key == "modifyDate")
            {
                column.Caption = TzLocalization.Localize("ID_DOCSGRID_MODIFYDATE");
                var pickerCell = new TzGridDatePicker();
                column.EditControl = pickerCell;
            }
            else if (key == "extension")
            {
                TzGridPictureButton button = new TzGridPictureButton();
                button.Click += async (sender, e) =>
                {
                    // Ends any cell edit before opening the selected row's document.
                    gridDocuments.ControlLostFocus(true, true);
                    await _uiDocumentService.OpenDocuments(new[] { gridDocuments.SelectedRow?.Tag as T }, text => ProgressStatus(text), _cancellationToken);
                };
                column.Caption = TzLocalization.Localize("ID_DOCSGRID_EXTENSION");
                column.Width = 26;
                column.AllowResize = false;
                column.AllowEdit = true;
                column.EditControl = button;
                columnIndex = 0;
            }
            if (columnIndex == -1)
            {
                gridDocuments.Columns.Add(column, -1);
            }
            else
            {
                gridDocuments.Columns.Add(column, columnIndex);
            }
        }

        /// <summary>
        /// The viewer is cleared and hidden first, so a row without a document leaves the preview
        /// empty. The document is downloaded, and a .zip file is unpacked so its extracted file is
        /// shown instead. The viewer becomes visible only when LoadFile reports success. If the
        /// download fails or the control has been disposed, the method returns before touching the
        /// viewer.
        /// </summary>
        protected virtual async void OnSelectedRowChanged(TzRow row)
        {
            T doc = row?.Tag as T;
            imageViewer.Visible = false;
            imageViewer.LoadFile(null);
            if (doc == null)
                return;
            
            lbl_Loading.Visible = true;

            if (! await _uiDocumentService.DownloadDocument(doc, text => ProgressStatus(text), _cancellationToken) 
                    || IsDisposed)
                return;

            string filePath = DocumentInfoHelper.GetLocalFilePath(doc, false);
            if (doc.Extention.EqualNoCase(".zip", false))
            {
                filePath = TzUtils.UnZipFile(filePath, null, false);
            }
            imageViewer.Visible = imageViewer.LoadFile(filePath);
            lbl_Loading.Visible = false;
        }

        /// <summary>
        /// Filters the modifyDate column to the current fiscal year's dates, without their time
        /// parts; grids without that column are left unfiltered.
        /// </summary>
        private void FilterRow(bool setFilter)
        {
            if (!gridDocuments.Columns.Contains("modifyDate"))
                return;

            if (setFilter)
            {
                var fy = TzClient.Instance.FiscalYear;
                gridDocuments.Filter(gridDocuments.Columns["modifyDate"], fy.DateFrom.Date, fy.DateUntil.Date, false, false, false);
            }
            else
            {
                gridDocuments.FilterDisable();
            }
        }

        /// <summary>
        /// A client or fiscal-year change reloads the list, which also applies the filter for the
        /// new fiscal year's dates.
        /// </summary>
        void OnAfterChangeClientOrFiscalYear(Object sender, EventArgs e)
        {
            LoadDocuments();
        }

        #endregion Protected methods

        #region Component Designer generated code
        /// <summary>
        /// Lays out the menu bar above and the status bar below a split container, with the grid on
        /// the left and the viewer on the right.
        /// </summary>
        private void InitializeComponent()
        {
            statusBar = new TzStatusStrip();
            tsl_Info = new ToolStripStatusLabel();
            tsProgress = new ToolStripProgressBar();
            menuBar = new TzMenuStrip();
            mi_Refresh = new TzMenuItem();
            toolStripSeparator = new ToolStripSeparator();
            mi_Upload = new TzMenuItem();
            tzContextMenuStrip1 = new TzContextMenuStrip();
            splitContainer = new SplitContainer();
            gridDocuments = new TzGrid();
            imageViewer = new PdfImageViewer();
            statusBar.SuspendLayout();
            menuBar.SuspendLayout();
            ((ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            SuspendLayout();
            // 
            // statusBar
            // 
            statusBar.Items.AddRange(new ToolStripItem[] { tsl_Info, tsProgress });
            statusBar.Location = new Point(0, 517);
            statusBar.Name = "statusBar";
            statusBar.Size = new Size(850, 22);
            statusBar.TabIndex = 0;
            statusBar.Text = "tzStatusStrip1";
            statusBar.TextID = -1;
            // 
            // tsl_Info
            // 
            tsl_Info.BackColor = Color.Transparent;
            tsl_Info.Name = "tsl_Info";
            tsl_Info.Size = new Size(0, 17);
            // 
            // tsProgress
            // 
            tsProgress.Name = "tsProgress";
            tsProgress.Size = new Size(100, 16);
            tsProgress.Style = ProgressBarStyle.Marquee;
            tsProgress.Visible = false;
            // 
            // menuBar
            // 
            menuBar.GripMargin = new Padding(2);
            menuBar.Items.AddRange(new ToolStripItem[] { mi_Refresh, toolStripSeparator, mi_Upload });
            menuBar.Location = new Point(0, 0);
            menuBar.Name = "menuBar";
            menuBar.Size = new Size(850, 27);
            menuBar.TabIndex = 1;
            menuBar.Text = "tzMenuStrip1";
            menuBar.TextID = -1;
            // 
            // mi_Refresh
            // 
            mi_Refresh.Name = "mi_Refresh";
            mi_Refresh.Size = new Size(58, 23);
            mi_Refresh.Text = "Refresh";
            mi_Refresh.TextID = -1;
            // 
            // toolStripSeparator
            // 
            toolStripSeparator.Name = "toolStripSeparator";
            toolStripSeparator.Size = new Size(6, 23);
            // 
            // mi_Upload
            // 
            mi_Upload.Name = "mi_Upload";
            mi_Upload.Size = new Size(57, 23);
            mi_Upload.Text = "Upload";
            mi_Upload.TextID = -1;
            // 
            // tzContextMenuStrip1
            // 
            tzContextMenuStrip1.Name = "tzContextMenuStrip1";
            tzContextMenuStrip1.Size = new Size(61, 4);
            // 
            // splitContainer
            // 
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Location = new Point(0, 27);
            splitContainer.Name = "splitContainer";
            splitContainer.Panel1.Controls.Add(gridDocuments);
            splitContainer.Panel1.Padding = new Padding(4, 4, 0, 4);
            splitContainer.Panel2.Controls.Add(imageViewer);
            splitContainer.Panel2.Padding = new Padding(0, 4, 4, 4);
            splitContainer.Size = new Size(850, 490);
            splitContainer.SplitterDistance = 425;
            splitContainer.TabIndex = 3;
            // 
            // gridDocuments
            // 
            gridDocuments.ActivateFirstCellOnEnter = true;
            gridDocuments.AllowDelete = true;
            gridDocuments.AllowDrop = true;
            gridDocuments.AllowFiltering = true;
            gridDocuments.AllowMultiSelect = true;
            gridDocuments.BackColor = Color.White;
            gridDocuments.BorderStyle = BorderStyle.FixedSingle;
            gridDocuments.CanAddNewRow = false;
            gridDocuments.CanSearch = true;
            gridDocuments.ColumnBackColor = Color.LightGray;
            gridDocuments.ConfigActive = true;
            gridDocuments.ConfirmDelete = true;
            gridDocuments.CopyCellVisibleWhenCreateNewRow = false;
            gridDocuments.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            gridDocuments.Dock = DockStyle.Fill;
            gridDocuments.DoNotShowCaptionCreateNewRow = false;
            gridDocuments.FirstVisibleRowNumber = 0;
            gridDocuments.LineColor = Color.LightGray;
            gridDocuments.Location = new Point(4, 4);
            gridDocuments.Name = "gridDocuments";
            gridDocuments.ReadOnly = false;
            gridDocuments.RowsCount = 0;
            gridDocuments.RowsCountToSendRequest = 5;
            gridDocuments.ShowExportExcel = true;
            gridDocuments.Size = new Size(421, 482);
            gridDocuments.Sortable = true;
            gridDocuments.TabIndex = 0;
            gridDocuments.UnFocusedSelectedColor = Color.Gray;
            gridDocuments.VirtualSorting = false;
            // 
            // imageViewer
            // 
            imageViewer.BorderStyle = BorderStyle.FixedSingle;
            imageViewer.Dock = DockStyle.Fill;
            imageViewer.Location = new Point(0, 4);
            imageViewer.Name = "imageViewer";
            imageViewer.Size = new Size(417, 482);
            imageViewer.TabIndex = 0;
            // 
            // DocumentsControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer);
            Controls.Add(statusBar);
            Controls.Add(menuBar);
            MinimumSize = new Size(480, 200);
            Name = "DocumentsControl";
            Size = new Size(850, 539);
            statusBar.ResumeLayout(false);
            statusBar.PerformLayout();
            menuBar.ResumeLayout(false);
            menuBar.PerformLayout();
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion Component Designer generated code
    }
}
