/*
 * Lists a client's documents from a document management system in a grid, lets the user save or
 * delete them, and runs a per-row create action that derived classes supply. The constructor
 * resolves the client, the DMS manager and its settings, then Init captures the UI task scheduler.
 * A host then calls InitGrid and, after LoadCfgProperties, InitToolBar. GetDocumentsAsync sends
 * the serialized settings in a query and turns each returned row into a Document stored in the
 * grid row's Tag; the save, delete and create handlers all work from that Tag. UI work queued
 * through AddMainAction runs on the captured scheduler, and Dispose cancels whatever is still
 * queued.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using RenvaVex;
using PelvaTor.Controls;
using PelriDor;
using IxtaVik;
using PelvaTor.Properties;
using TelbeNix;
using PelvaTor.Classes.DMSDocuments;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PelvaTor
{
    /// <summary>
    /// Derived classes supply the query command, result table name, captions, link mode, DMS
    /// settings and the create action; the base class owns the grid, the toolbar items and the
    /// request plumbing.
    /// </summary>
    public abstract class DocumentRetreiver: IDisposable
    {
        /// <summary>
        /// OnHandleMessage forwards to this delegate; each operation sends its caption first and a
        /// null message from its finally block when it ends.
        /// </summary>
        public Action<string, bool> HandleMessage;
        /// <summary>
        /// Raised by GetDocumentsAsync with an empty list; whatever subscribers add becomes the
        /// complete FieldValues of the settings sent to the server, so with no subscribers the
        /// query carries no field values.
        /// </summary>
        public event Action<List<FieldValue> > OnBeforeGetDocuments;

        /// <summary>
        /// These keys both create the grid columns and index row cells, so InitGrid, OnFillGridRow
        /// and OnActionRow must use the same names.
        /// </summary>
        protected const string COL_EXTENSION = "extension";
        protected const string COL_STATUS = "status";
        protected const string COL_ACTION = "action";
        protected const string COL_FILENAME = "fileName";
        protected const string COL_MODIFYDATE = "modifyDate";

        public bool IsDisposed { get; private set; }

        public TzClient ClientManager { get; private set; }
        protected Form contextForm;
        protected DMSManager _dmsManager;

        /// <summary>
        /// A null client falls back to TzClient.Manager and a null config to that client's
        /// DMSManagerSettings. Both the abstract OnGetDMSSettings and the virtual Init run here, so
        /// overrides execute before any derived constructor body.
        /// </summary>
        public DocumentRetreiver(TzClient client=null,string config=null, Guid documentID=default(Guid))
        {
            ClientManager = client == null ? TzClient.Manager : client;

            _dmsManager = new DMSManager(config == null ? ClientManager.ClientCfg.DMSManagerSettings : config);

            _settings = OnGetDMSSettings(_dmsManager);

            // The provider item is set only when settings exist; while it stays null,
            // GetFilterFields returns an empty list.
            if (_settings != null)
                _dmsEditorProviderItem = DMSEditorProviderItem.GetByItem(_dmsManager.GetProvider(_settings),ClientManager);

            _docID = documentID;

            Init();
        }

        public abstract TzCommand DocumentsCommand { get; }
        public abstract bool ShowAdditionalText { get;}
        public abstract Type JokerType { get; }
        public abstract string TableName { get; }
        public abstract string FormCaption { get; }
        public abstract string ProcessCaption { get; }
        public abstract string CreateText { get; }
        public abstract string CreateItemsText { get; }
        public abstract bool IsLinkMode { get; }

        public abstract void OnFillFilter(DataRow dr,TzClientManager queryManager);

        public Form Owner { get; set; }

        public bool ShowAllDocuments { get; set; }

        public bool AutoClose { get; set; }

        public string AdditionalText { get; set; }

        public Document GetDocument()
        {
            // Null when nothing is selected or the selected row carries no Document.
            return _grid.SelectedRow?.Tag as Document;
        }

        /// <summary>
        /// Depends on _parentForm, which InitGrid sets, so this must not be read before InitGrid.
        /// </summary>
        public TzTransactionForm TransactionForm
        {
            get
            {
                TzTransactionForm rtc;
                // Reuses the transaction form that owns the grid's form; otherwise takes the
                // client's shared transaction form and makes the grid's form its owner.
                if (_parentForm.Owner is TzTransactionForm)
                    rtc = (TzTransactionForm)_parentForm.Owner;
                else
                {
                    rtc = ClientManager.FormTransaction;
                    rtc.SetOwner(_parentForm);
                }

                return rtc;
            }
        }

        protected virtual Document CreateDocumentItem()
        {
            return new Document();
        }

        protected virtual void OnGetDataSet(DataSet ds)
        {
            
        }

        /// <summary>
        /// Empty until LoadCfgProperties runs; the Cfg* properties read it with the indexer, which
        /// throws KeyNotFoundException for a missing key.
        /// </summary>
        public Dictionary<DMSConfigProperty, bool> CfgProperties { get; } = new Dictionary<DMSConfigProperty, bool>();

        protected Guid _docID = Guid.Empty;

        protected virtual void Init()
        {
            AutoClose = true;

            // FromCurrentSynchronizationContext throws InvalidOperationException when the thread
            // has no synchronization context, so the retriever must be constructed on the UI
            // thread; AddMainAction schedules onto this scheduler.
            _cts = new CancellationTokenSource();
                _cancellationToken = _cts.Token;
                _scheduler = TaskScheduler.FromCurrentSynchronizationContext();
        }

        protected virtual void Done()
        {
            // The delete handler checks this flag between its awaits so it stops touching the grid
            // once disposed.
            IsDisposed = true;

            // The null check makes a second call a no-op; cancelling the token stops AddMainAction
            // tasks that have not started yet.
            if (_cts != null)
            {
                _cts.Cancel();
                _cts.Dispose();
                _cts = null;
            }
        }

        /// <summary>
        /// Reads CfgShowAllDocuments, so LoadCfgProperties must have run first; the click handlers
        /// use _grid and therefore rely on InitGrid having run too.
        /// </summary>
        public virtual void InitToolBar(TzToolStrip toolStrip,TzToolStripDropDownButton btn_Options)
        {
            mi_ShowAllDocuments = new TzMenuItem("Show all client's documents");
            mi_ShowAllDocuments.TextID = 312073;
            mi_ShowAllDocuments.Checked = CfgShowAllDocuments;
            mi_ShowAllDocuments.CheckOnClick = true;
            mi_ShowAllDocuments.Click+=async delegate (object s, EventArgs e)
            {
                // Updates both the stored preference and the flag sent with the query, then
                // reloads; GetDocumentsAsync waits for any load already in progress.
                CfgShowAllDocuments = ShowAllDocuments = ((TzMenuItem)s).Checked;

                await GetDocumentsAsync();
            };

            btn_Options.DropDownItems.Add(mi_ShowAllDocuments);

            // The create button exists only outside link mode; tsb_CreateItems stays null
            // otherwise, which BatchAction checks.
            if (!IsLinkMode)
            {
                tsb_CreateItems = new TzToolStripButton(CreateItemsText);
                tsb_CreateItems.Image = Resources.automationRun;
                tsb_CreateItems.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                tsb_CreateItems.Checked = false;
                tsb_CreateItems.Click += async delegate (object sender, EventArgs e)
                {
                    if (_grid.Rows.Count == 0)
                        return;

                    // Checking the button starts BatchAction; unchecking does not interrupt a
                    // running row, it only makes the next BatchAction call return at once.
                    tsb_CreateItems.Checked = !tsb_CreateItems.Checked;

                    if (tsb_CreateItems.Checked)
                        await BatchAction();
                };

                toolStrip.Items.Insert(0, tsb_CreateItems);
                toolStrip.Items.Insert(1, new ToolStripSeparator());
            }
        }

        /// <summary>
        /// Stores the grid and its form; nearly every other member uses _grid, so this must run
        /// before GetDocumentsAsync or any handler.
        /// </summary>
        public virtual void InitGrid(TzGrid grid)
        {
            _grid = grid;
            _parentForm = grid.FindForm();

            _grid.AllowFiltering = true;
            _grid.CanSearch = true;
            _grid.CellOver += OnGridCellOver;

            var loc = TzLocalization.LocalizeWithTooltip("ID_DELETE_FILES");
            _grid.MenuItemDeleteID = -1;
            _grid.MenuItemDelete = loc.text;
            _grid.MenuItemDeleteTooltip = loc.tooltip;

            // Save-all is enabled only while the grid has rows.
            _grid.ContextMenuOpening += delegate (object sender, CancelEventArgs e)
            {
                if (mi_SaveAllFiles != null)
                {
                    mi_SaveAllFiles.Enabled = _grid.Rows.Count > 0;
                }
            };

            _grid.DeleteMessageShowed += delegate (GridDeleteMessageEventArgs args)
            {
                args.icon = MessageBoxIcon.Warning;
                args.message = TzLocalization.Localize("ID_DELETE_ROW_ASSOCIATED_FILE");
            };
            // Cancel is set first so the grid never removes rows itself. Documents are deleted one
            // at a time and only those reporting success lose their row; with three rows selected
            // and the second failing, rows one and three go and row two stays. If the retriever is
            // disposed between deletes, the handler returns without touching the grid.
            _grid.BeforeRowsDeleted += async delegate (GridRowsEventArgs args, TzRow[] rows)
            {
                args.Cancel = true;

                // Works from the current selection, not from the rows argument passed to the
                // event.
                var gridRows = _grid.SelectedRows.ToArray().Select(gridRow => gridRow.Tag as Document).ToArray();
                if (gridRows.Length == 0)
                    return;

                List<Document> removeDocs = new List<Document>();
                
                foreach (var doc in gridRows)
                {
                    if (await doc.DeleteDocumentsAsync(this))
                        removeDocs.Add(doc);

                    if (IsDisposed)
                        return;
                }
                _grid.BeginUpdate();
                try
                {
                    List<TzRow> dr = new List<TzRow>();
                    foreach (var doc in removeDocs)
                    {
                        // Each grid row gets its own Document in GetDocumentsAsync, so at most one
                        // row matches; a row no longer present yields null and is skipped.
                        var r = _grid.Rows.ToArray().Where(x => (Document)x.Tag == doc).SingleOrDefault();
                        if (r != null)
                            dr.Add(r);
                    }
                    _grid.Rows.Remove(dr);
                }
                finally
                {
                    _grid.EndUpdate();
                }
            };

            TzMenuItem mn_item = new TzMenuItem();
            mn_item.Localize("ID_SAVE_FILE_AS");
            // The selected document is captured at click time; the dialog, download and copy run
            // later through AddMainAction on the UI scheduler.
            mn_item.Click += delegate (Object sender, EventArgs e)
            {
                var doc = _grid.SelectedRow?.Tag as Document;
                if (doc == null)
                    return;

                AddMainAction(async delegate
                {
                    try
                    {
                        using (SaveFileDialog dialog = new SaveFileDialog())
                        {
                            // The extension comes from the stored file name, and the dialog starts
                            // in the folder last used, which is null before the first save.
                            dialog.DefaultExt = Path.GetExtension(doc.Settings.FileName);
                            dialog.Filter = $"*.{dialog.DefaultExt}|*.{dialog.DefaultExt}"; 
                            dialog.InitialDirectory = _saveFilesDir;
                            dialog.FileName = doc.Settings.FileName;

                            if (dialog.ShowDialog(_parentForm) != DialogResult.OK)
                                return;

                            // Downloads only after the user confirms, and stops silently if the
                            // download fails or the grid has been disposed meanwhile.
                            if (!await doc.GetDocumentAsync(this) || _grid.IsDisposed)
                                return;

                            _saveFilesDir = Path.GetDirectoryName(dialog.FileName);
                            // The target is rebuilt from the chosen folder and base name plus the
                            // dialog's default extension; an existing file is overwritten.
                            string fileName = Path.Combine(_saveFilesDir, Path.GetFileNameWithoutExtension(dialog.FileName) + "." + dialog.DefaultExt);
                            File.Copy(doc.FilePath, fileName, true);
                        }
                    }
                    catch (Exception error)
                    {
                        TzClient.ShowException(Owner, error);
                    }
                });
            };
            _grid.AddMenuItemToBottom(mn_item, TzContextMenuItemEnabled.CELL, false);

            mi_SaveAllFiles = new TzMenuItem("Save all files");
            mi_SaveAllFiles.Localize("ID_SAVE_ALL_FILES");
            mi_SaveAllFiles.Click += delegate (object sender, EventArgs e)
                {
                    // Snapshot of every row's Document at click time; rows without a Document are
                    // skipped.
                    List<Document> docs = new List<Document>();
                    foreach (TzRow row in _grid.Rows)
                    {
                        var doc = row.Tag as Document;
                        if (doc != null)
                            docs.Add(doc);
                    }

                    AddMainAction(async delegate
                    {
                        using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                        {
                            dialog.SelectedPath = _saveFilesDir;

                            if (dialog.ShowDialog(_parentForm) != DialogResult.OK)
                                return;
                            // The chosen folder is remembered for the next save before any
                            // download starts.
                            _saveFilesDir = dialog.SelectedPath;
                        }
                        try
                        {
                            foreach (Document doc in docs)
                            {
                                // The first failed download ends the loop; files already copied
                                // stay in the folder.
                                if (!await doc.GetDocumentAsync(this) || _grid.IsDisposed)
                                    return;

                                // Only the last segment of the stored name is kept, so every file
                                // lands directly in the chosen folder; two documents with the same
                                // name overwrite each other.
                                string fileName = Path.Combine(_saveFilesDir, Path.GetFileName(doc.Settings.FileName) ?? string.Empty);
                                File.Copy(doc.FilePath, fileName, true);
                            }
                        }
                        catch (Exception error)
                        {
                            TzClient.ShowException(Owner, error);
                        }
                    });
                };
            // Added disabled; the ContextMenuOpening handler enables it whenever rows exist.
            _grid.AddMenuItemToBottom(mi_SaveAllFiles, TzContextMenuItemEnabled.EMPTY, false);
            mi_SaveAllFiles.Enabled = false;

            TzColumn column;
            if (!IsLinkMode)
            {
                TzGridPictureButton btnCreate = new TzGridPictureButton();
                btnCreate.Text = CreateText;
                // ControlLostFocus is called first to end any open cell edit before the action
                // runs on the selected row.
                btnCreate.Click += async delegate (Object s, EventArgs e)
                {
                    _grid.ControlLostFocus(false, true);
                    await OnActionRow(_grid.SelectedRow);
                };

                column = new TzColumn(COL_ACTION, CreateText)
                {
                    EditControl = btnCreate,
                    Width = 20,
                    TextAlign = HorizontalAlignment.Center,
                    AllowResize = false,
                    AllowEdit = true
                };
                _grid.Columns.Add(column);

                // Holds the error image for rows whose document recorded an error, otherwise null.
                TzGridPictureButton cellStatus = new TzGridPictureButton();
                cellStatus.UseDefaultImage = false;
                column = new TzColumn(COL_STATUS, "Status")
                {
                    Width = 20,
                    CaptionID = 305028,
                    EditControl = cellStatus,
                    AllowEdit = false,
                    AllowResize = false
                };
                _grid.Columns.Add(column);
            }
            column = new TzColumn(COL_EXTENSION, TzLocalization.Localize("ID_DOCSGRID_EXTENSION"))
            {
                Width = 26,
                AllowResize = false,
                AllowEdit = true,
                EditControl = new TzGridPictureButton()
            };
            _grid.Columns.Add(column);
            column = new TzColumn(COL_FILENAME, TzLocalization.Localize("ID_DOC_RETREIVER_FILENAME_COLUMN"))
            {
                Width = 200,
                AllowEdit = false,
                TextAlign = HorizontalAlignment.Left,
                CaptionID=0

            };
            _grid.Columns.Add(column);
            column = new TzColumn(COL_MODIFYDATE, TzLocalization.Localize("ID_DOC_RETREIVER_MODIFYDATE_COLUMN"))
            {
                Width = 80,
                AllowEdit = false,
                TextAlign = HorizontalAlignment.Left,
                CaptionID=0,
                EditControl= new TzGridDatePicker()
            };
            _grid.Columns.Add(column);

            // The loaded configuration can reorder columns, so the action column is moved back to
            // index 0 each time it is applied.
            _grid.AfterLoadConfig += delegate ()
            {
                if (!IsLinkMode)
                {
                    int idxRun = _grid.Columns.IndexOf(_grid.Columns[COL_ACTION]);
                    _grid.Columns.ChangePlace(idxRun, 0);
                }
            };
        }

        /// <summary>
        /// Expects row.Tag to hold a Document, which GetDocumentsAsync sets before calling this;
        /// the data row is not used here but is passed on to overrides.
        /// </summary>
        public virtual void OnFillGridRow(TzRow row, TzDataRow dr)
        {
            var doc = row.Tag as Document;

            row[COL_FILENAME].Value = doc.Settings.FileName;
            row[COL_MODIFYDATE].Value = doc.Settings.ModifyDate;
            row[COL_EXTENSION].Value = Controls.ClientDocumentsControl.IconReader.GetFileIcon(doc.Settings.FileName, Controls.ClientDocumentsControl.IconSize.Small, false);
            if (!IsLinkMode)
            {
                row[COL_ACTION].Value = Resources.automationRun;
                // The error image appears only when ErrorMessage is non-empty, for example after a
                // failed import in GetDocumentsAsync.
                row[COL_STATUS].Value = string.IsNullOrEmpty(doc.ErrorMessage) ? null : Resources.error1;
            }
        }
        protected void OnHandleMessage(string msg = null, bool withProgress = true)
        {
            HandleMessage?.Invoke(msg, withProgress);
        }

        /// <summary>
        /// Shows the executing image and locks the cell while OnCreateDocument runs; on success
        /// both stay as they are. On false or an exception, the run image and editing come back and
        /// the batch button is unchecked, which ends a batch run because BatchAction then returns
        /// early.
        /// </summary>
        public async Task OnActionRow(TzRow row)
        {
            row[COL_ACTION].Value = Resources.automationExecuting;
            row[COL_ACTION].Editable = false;
            bool isOK = false;
            try
            {
                isOK = await OnCreateDocument(row.Tag as Document);
            }
            catch(Exception error)
            {
                TzClient.ShowException(Owner, error);
            }
            finally
            {
                // The grid may have been disposed during the await, so cells and the status
                // message are touched only while it is alive.
                if (!_grid.IsDisposed)
                {
                    if (!isOK)
                    {
                        row[COL_ACTION].Value = Resources.automationRun;
                        row[COL_ACTION].Editable = true;
                        tsb_CreateItems.Checked = false;
                    }

                    OnHandleMessage();
                }
            }
        }

        /// <summary>
        /// Returns true when the document was created; exceptions are caught and shown by
        /// OnActionRow.
        /// </summary>
        protected abstract Task<bool> OnCreateDocument(Document doc);

        public abstract IDMSFileSettings OnGetDMSSettings(DMSManager manager);
        public abstract string Name { get; }
        protected TzGrid _grid;
        protected TaskScheduler _scheduler;
        protected CancellationToken _cancellationToken;
        protected CancellationTokenSource _cts;
        protected Form _parentForm;
        protected string _saveFilesDir;

        protected TzMenuItem mi_ShowAllDocuments;
        protected TzToolStripButton tsb_CreateItems;

        protected bool _isTransactionSaved;
        protected TzMenuItem mi_SaveAllFiles;

        /// <summary>
        /// Returns an empty list when there is no provider or the login control is not a list
        /// control, null when the login still fails after Relogin(false), and the control's fields
        /// otherwise; the status message is cleared in every case.
        /// </summary>
        public System.Collections.Generic.List<FieldValue> GetFilterFields()
        {
            OnHandleMessage(TzLocalization.Localize("Get DMS filter fields"));
            try
            {
                List<FieldValue> result = new List<FieldValue>();

                if (_dmsEditorProviderItem == null)
                    return result;

                var ctrl = _dmsEditorProviderItem.GetGeneralLoginControl(_dmsManager.GetProfile(_settings)) as DMSBaseListLoginControl;
                if (ctrl == null)
                    return result;

                if (!ctrl.Logined)
                {
                    ctrl.Relogin(false);
                    if (!ctrl.Logined)
                        return null;
                }

                return ctrl.GetFields(_settings as BaseListDMSFileSettingsBase);
            }
            finally
            {
                OnHandleMessage();
            }
        }

        /// <summary>
        /// Documents from the latest load keyed by ID; cleared at the start of each load.
        /// </summary>
        protected ConcurrentDictionary<Guid, Document> _dict = new ConcurrentDictionary<Guid, Document>();
        /// <summary>
        /// Starts signaled and acts as a gate so only one GetDocumentsAsync call builds the grid at
        /// a time.
        /// </summary>
        protected ManualResetEvent _mreGetDocuments = new ManualResetEvent(true);

        /// <summary>
        /// Returns null when settings are missing, the query fails or the grid is disposed, and an
        /// empty array when the result table has no rows. The grid and dictionary are cleared
        /// before the query, so a failed load leaves the grid empty.
        /// </summary>
        public async Task<Document[]> GetDocumentsAsync()
        {
            // WaitOne(0) tests the gate without blocking; the loop tests again after waking
            // because another waiter may have reset it first, and it gives up with null if the
            // grid was disposed while waiting.
            while (!_mreGetDocuments.WaitOne(0))
            {
                await _mreGetDocuments.AsTask<object>();
                if (_grid.IsDisposed)
                    return null;
            }
            // Marks a load as running; the finally block sets the gate again, including on every
            // early return.
            _mreGetDocuments.Reset();

            
            
            OnHandleMessage(ProcessCaption);
            bool update = false;
            _grid.ClearRows();
            _dict.Clear();
            try
            {
                List<FieldValue> lstValues = new List<FieldValue>();

                OnBeforeGetDocuments?.Invoke(lstValues);

                //Get files for client
                using (TzQuery sendQuery = new TzQuery(this, this.DocumentsCommand))
                {
                    var settings = OnGetDMSSettings(_dmsManager);
                    if (settings == null)
                        return null;

                    //Default DMS settings replace by new settings
                    var lSettings = Settings.Deserialize<ISettings>(Settings.Serialize<ISettings>(settings)) as IDMSFileSettings;
                    if (lSettings == null)
                        return null;
                    lSettings.FieldValues.Clear();

                    foreach (var fV in lstValues)
                    {
                        lSettings.FieldValues.Add(fV);
                    }

                    // One Settings row carries the client name, the serialized settings and the
                    // show-all flag; OnFillFilter lets the derived class add its filter to that
                    // row before sending.
                    DataTable dtDoc = sendQuery.DS.Tables.Add("Settings");
                    dtDoc.Columns.Add("clientName", typeof(string));
                    dtDoc.Columns.Add("fileSettings", typeof(string));
                    dtDoc.Columns.Add("showAll", typeof(bool));

                    var drDoc = dtDoc.NewRow();
                    drDoc["clientName"] = ClientManager.ClientName;
                    drDoc["showAll"] = ShowAllDocuments;
                    drDoc["fileSettings"] = Settings.Serialize<ISettings>(lSettings);
                    dtDoc.Rows.Add(drDoc);
                    OnFillFilter(drDoc, ClientManager);

                    var sndQuery = await ClientManager.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents);
                    using (sndQuery)
                    {
                        // The await may outlast the window, so the grid is checked before anything
                        // touches it.
                        if (_grid.IsDisposed)
                            return null;

                        if (sndQuery.Result != TzCommandError.NoError)
                        {
                            // The server error is shown to the user and null returned, leaving the
                            // grid empty.
                            sndQuery.ShowMessage(Owner);
                            return null;
                        }

                        if (_grid.IsDisposed)
                            return null;

                        List<Document> lst = new List<Document>();
                        OnGetDataSet(sndQuery.DS);
                        DataTable table = sndQuery.DS.Tables[TableName];
                        // BeginUpdate is called only when rows exist; the update flag tells the
                        // finally block whether EndUpdate is owed.
                        if (table.Rows.Count > 0)
                        {
                            List<TzRow> rows = new List<TzRow>();
                            _grid.BeginUpdate();
                            update = true;

                            foreach (DataRow dataRow in table.Rows)
                            {
                                // Each data row yields a new grid row and a new Document linked
                                // both ways, with settings deserialized from the row's
                                // fileSettings column.
                                TzRow row = _grid.NewRow();
                                rows.Add(row);
                                TzDataRow dr = new TzDataRow(TableName);
                                Document doc = CreateDocumentItem();
                                doc.GridRow = row;
                                row.Tag = doc;
                                IDMSFileSettings drSettings = Settings.Deserialize<ISettings>(dataRow["fileSettings"].ToString()) as IDMSFileSettings;
                                doc.Init(dr, drSettings);

                                // A later row with an ID already seen replaces the earlier entry
                                // here, while both rows still reach the grid and the returned
                                // array.
                                _dict[doc.ID] = doc;
                                lst.Add(doc);
                                // Row data is imported only outside link mode; in link mode the
                                // data row holds only what Document.Init put in it.
                                if (!IsLinkMode)
                                {
                                    try
                                    {
                                        dr.Import(dataRow, false);
                                    }
                                    catch (TzDataRowCellException error)
                                    {
                                        // Don't throw an exception because throwing the exception aborts the entire process
                                        ClientManager.OnLogMessage("DmsDocumentRetreiver", $"Exception: {error.Message} Document: {drSettings.FileName}");
                                        // The error is stored on the document so OnFillGridRow
                                        // shows the status image; when the grid has the failing
                                        // column, its name in the message is replaced by the
                                        // column caption and that cell turns red.
                                        doc.ErrorMessage = error.Message;
                                        if (_grid.Columns.Contains(error.ColumnName))
                                        {
                                            doc.ErrorMessage = doc.ErrorMessage.Replace(error.ColumnName, _grid.Columns[error.ColumnName].Caption);
                                            row[error.ColumnName].ForeColor = Color.Red;
                                        }

                                        // Imports again with the second argument true so this row
                                        // still joins the list instead of ending the whole load.
                                        dr.Import(dataRow, true);
                                    }
                                }
                                OnFillGridRow(row, dr);
                            }
                            // All rows are added in one call while updates are suspended.
                            _grid.Rows.AddRange(rows);
                        }
                        return lst.ToArray();
                    }
                }
            }
            finally
            {
                if (update)
                {
                    _grid.EndUpdate();
                }
                OnHandleMessage();
                _mreGetDocuments.Set();
            }
        }

        public async Task<bool> GetDocumentAsync(Document doc)
        {
            // The status shows the localized download caption with the document's file name filled
            // in.
            OnHandleMessage(string.Format(TzLocalization.Localize("ID_DOCSGRID_DOWNLOAD_DOC"), doc.Settings.FileName));
            try
            {
                using (TzQuery sendQuery = new TzQuery(this, TzCommand.Documents_GII_get_file_2013))
                {
                    // The request carries the client name and the document's serialized settings
                    // in a single FileSettings row.
                    DataTable dtFileS = sendQuery.DS.Tables.Add("FileSettings");
                    dtFileS.Columns.Add("clientName", typeof(string));
                    dtFileS.Columns.Add("fileSettings", typeof(string));

                    var drFileS = dtFileS.NewRow();
                    drFileS["clientName"] = ClientManager.ClientName;
                    drFileS["fileSettings"] = Settings.Serialize<ISettings>(doc.Settings);
                    dtFileS.Rows.Add(drFileS);

                    var sndQuery = await ClientManager.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents);
                    using (sndQuery)
                    {
                        // Returns false without changing FilePath if the grid was disposed during
                        // the await; on a server error FilePath is cleared.
                        if (_grid.IsDisposed)
                            return false;

                        if (sndQuery.Result != TzCommandError.NoError)
                        {
                            sndQuery.ShowMessage(Owner);

                            doc.FilePath = null;
                            return false;
                        }
                        var attachment = sndQuery.Attachments["documentFile"];

                        // The attachment is a zip; its first root entry gives the extension. For
                        // an entry named report.pdf, the temp file is the document ID as 32 hex
                        // digits without hyphens plus .pdf.
                        string name = TzUtils.GetRootEntryNames(attachment.filePath)[0];
                        string filePath = TzTypesSettings.GetTempFileFullPath(doc.ID.ToString("N") + Path.GetExtension(name));

                        doc.FilePath = TzUtils.UnZipFile(attachment.filePath, filePath, true);

                        // The downloaded zip attachment is removed once its content has been
                        // extracted to the temp path.
                        attachment.Remove();

                        return true;
                    }
                }
            }
            finally
            {
                OnHandleMessage();
            }
        }
        /// <summary>
        /// Same request shape as GetDocumentAsync with the delete command; it never touches the
        /// grid, so callers remove the row themselves.
        /// </summary>
        public async Task<bool> DeleteDocumentAsync(Document doc)
        {
            OnHandleMessage(string.Format(TzLocalization.Localize("ID_DOCSGRID_DELETE_DOC"), doc.Settings.FileName));
            try
            {
                using (TzQuery sendQuery = new TzQuery(this, TzCommand.Documents_ddi_delete_file_2013))
                {
                    DataTable dtFileS = sendQuery.DS.Tables.Add("FileSettings");
                    dtFileS.Columns.Add("clientName", typeof(string));
                    dtFileS.Columns.Add("fileSettings", typeof(string));

                    var drFileS = dtFileS.NewRow();
                    drFileS["clientName"] = ClientManager.ClientName;
                    drFileS["fileSettings"] = Settings.Serialize<ISettings>(doc.Settings);
                    dtFileS.Rows.Add(drFileS);

                    var sndQuery = await ClientManager.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents);
                    using (sndQuery)
                    {
                        if (_grid.IsDisposed)
                            return false;

                        if (sndQuery.Result != TzCommandError.NoError)
                        {
                            // A server error is shown to the user, FilePath is cleared and false
                            // returned.
                            sndQuery.ShowMessage(Owner);
                            doc.FilePath = null;
                            return false;
                        }
                        return true;
                    }
                }
            }
            finally
            {
                OnHandleMessage();
            }
        }
        /// <summary>
        /// Lets derived classes drop a row once its document is created; it does nothing if the
        /// grid is disposed or the row is already gone.
        /// </summary>
        protected void OnDocumentCreated(TzRow row)
        {
            if (_grid.IsDisposed)
                return;

            if (_grid.Rows.Contains(row))
            {
                _grid.BeginUpdate();
                _grid.Rows.Remove(row);
                _grid.EndUpdate();
            }
        }

        /// <summary>
        /// Handles only the first row per call; with the button still checked, each later call
        /// takes whatever row is then first. An empty grid unchecks the button and stops.
        /// </summary>
        protected async Task BatchAction()
        {
            if (tsb_CreateItems == null || !tsb_CreateItems.Checked)
                return;

            if (_grid.Rows.Count == 0)
            {
                tsb_CreateItems.Checked = false;
                return;
            }

            _grid.SelectFirstRow();

            await OnActionRow(_grid.SelectedRow);
        }

        public void Dispose()
        {
            Done();
        }
        /// <summary>
        /// Returns null when the grid is disposed; otherwise queues the action on the UI scheduler,
        /// where it is skipped if the grid is disposed before it starts. The async lambdas passed
        /// in become Action, so the returned task finishes at their first await and the callers'
        /// own try/catch blocks handle later failures.
        /// </summary>
        public Task AddMainAction(System.Action action)
        {
            if (_grid.IsDisposed)
                return null;

            return Task.Factory.StartNew(delegate
            {
                try
                {
                    if (_grid.IsDisposed)
                        return;

                    action?.Invoke();
                }
                catch (Exception error)
                {
                    TzClient.ShowException(Owner, error);
                }
            }, _cancellationToken, TaskCreationOptions.None, _scheduler);
        }

        /// <summary>
        /// Sets the tooltip only over the action column of rows that carry a Document.
        /// </summary>
        protected virtual void OnGridCellOver(TzGrid grid, CellOverEventArgs arg)
        {
            string column = arg.Column?.Name;

            if (!(arg.Cell?.ParentRow?.Tag is Document item))
                return;

            if (column == COL_ACTION)
                arg.TooltipText = CreateText;
        }

        /// <summary>
        /// Fills all five keys from the user's client config; this must run before any Cfg*
        /// property or SaveCfgProperties reads the dictionary.
        /// </summary>
        public virtual void LoadCfgProperties()
        {
            CfgProperties[DMSConfigProperty.ShowAllDocuments] = ClientManager.UserClientCfg.DMSShowAllDocuments;
            CfgProperties[DMSConfigProperty.LinkShowAllDocuments] = ClientManager.UserClientCfg.DMSLinkShowAllDocuments;
            CfgProperties[DMSConfigProperty.ShowFilter] = ClientManager.UserClientCfg.DMSShowFilter;
            CfgProperties[DMSConfigProperty.LinkShowFilter] = ClientManager.UserClientCfg.DMSLinkShowFilter;
            CfgProperties[DMSConfigProperty.ShowAdditionalText] = ClientManager.UserClientCfg.DMSShowAdditionalText;
        }
        /// <summary>
        /// Writes the five flags back and throws KeyNotFoundException if any key was never loaded
        /// or set.
        /// </summary>
        public virtual void SaveCfgProperties()
        {
            ClientManager.UserClientCfg.DMSShowAllDocuments = CfgProperties[DMSConfigProperty.ShowAllDocuments];
            ClientManager.UserClientCfg.DMSLinkShowAllDocuments = CfgProperties[DMSConfigProperty.LinkShowAllDocuments];

            ClientManager.UserClientCfg.DMSShowFilter = CfgProperties[DMSConfigProperty.ShowFilter];
            ClientManager.UserClientCfg.DMSLinkShowFilter = CfgProperties[DMSConfigProperty.LinkShowFilter];

            ClientManager.UserClientCfg.DMSShowAdditionalText = CfgProperties[DMSConfigProperty.ShowAdditionalText];
        }

        /// <summary>
        /// Link mode uses its own key; with IsLinkMode true this reads and writes LinkShowFilter,
        /// otherwise ShowFilter.
        /// </summary>
        public bool CfgShowFilter
        {
            get => CfgProperties[IsLinkMode ? DMSConfigProperty.LinkShowFilter : DMSConfigProperty.ShowFilter];
            set => CfgProperties[IsLinkMode ? DMSConfigProperty.LinkShowFilter : DMSConfigProperty.ShowFilter] = value; 
        }

        public bool CfgShowAllDocuments
        {
            get => CfgProperties[IsLinkMode ? DMSConfigProperty.LinkShowAllDocuments : DMSConfigProperty.ShowAllDocuments];
            set => CfgProperties[IsLinkMode ? DMSConfigProperty.LinkShowAllDocuments : DMSConfigProperty.ShowAllDocuments] = value;
        }

        /// <summary>
        /// Shared by both modes, unlike the filter and show-all flags.
        /// </summary>
        public bool CfgShowAdditionalText
        {
            get => CfgProperties[DMSConfigProperty.ShowAdditionalText];
            set => CfgProperties[DMSConfigProperty.ShowAdditionalText] = value;
        }


        private DMSEditorProviderItem _dmsEditorProviderItem;
        /// <summary>
        /// Set once in the constructor and used by GetFilterFields; GetDocumentsAsync calls
        /// OnGetDMSSettings again instead of reading this field.
        /// </summary>
        private IDMSFileSettings _settings;
    }
}
