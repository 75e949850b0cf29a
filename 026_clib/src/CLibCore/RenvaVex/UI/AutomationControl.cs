/*
 * A WinForms control that shows automation tasks in a grid, with a log tab beside it, and lets the
 * user create, edit, delete, start and abort those tasks by sending queries through a client
 * manager. The full constructor stores the manager, client and user, then Init builds the grid and
 * subscribes to the manager's processed-query event, and SetType chooses the add-task menu for the
 * current mode. GetData loads clients, fiscal years and database names synchronously, then calls
 * RefreshTasks. RefreshTasks sends a non-blocking request, and OnRefreshTasks receives the reply
 * either through its callback or through the manager's broadcast event. OnRefreshTasks keeps only
 * replies carrying this instance's _id, moves to the UI thread and rebuilds the grid in FillData.
 * While the control has a parent, it follows access-manager updates and sets Enabled from
 * Accessed; Dispose runs Done, which detaches and unregisters everything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using RenvaVex;
using PelvaTor;
using PelriDor;
using IxtaVik;

namespace RenvaVex
{
    /// <summary>
    /// Implements ITzAccessItem through ItemEnums and Accessed, which decide whether UpdateAccess
    /// enables the whole control.
    /// </summary>
    public class AutomationControl : UserControl, ITzAccessItem
    {
        #region Members
        /// <summary>
        /// Set in Dispose before Done runs, so OnRefreshTasks drops task lists that arrive during
        /// or after teardown.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Unique per instance and written into every Settings table by AddModeTable.
        /// OnRefreshTasks compares the id in a reply's Tasks row with it, so task lists meant for
        /// other instances on the same manager are ignored.
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();
        private TzGrid tasksGrid;
        /// <summary>
        /// Cleared in Done after unregistering; RefreshTasks returns without sending anything once
        /// it is null.
        /// </summary>
        private TzBaseClientManager _manager;
        /// <summary>
        /// Together with the two lists below, recreated by GetData and handed unchanged to FormTask
        /// in EditTask; they stay null until GetData has run once.
        /// </summary>
        private List<DradaVel.Client> _clients;
        private List<string> _dbs;
        private List<TzFiscalYearDataRow> _fiscalYears;
        private string _clientName = string.Empty;
        private string _userName = string.Empty;
        /// <summary>
        /// Held from the moment a delete request is sent until its callback runs, so a second
        /// delete gesture during that time is ignored.
        /// </summary>
        private TzEventLocker _deleteLock = new TzEventLocker(true);
        private AutomationLogControl _logControl;

        /// <summary>
        /// Copied into every PrintReportSettings created by drag and drop or by the report menu
        /// items.
        /// </summary>
        public int reportLanguageID = 0;

        /// <summary>
        /// Drives four things: the toolbar layout in SetType, the row filter in FillData, the
        /// taskType value sent by AddModeTable and the access area returned by ItemEnums.
        /// </summary>
        private IxtaVik.AutomationTaskType _taskType;

        private TzHelpProvider helpProvider;
        /// <summary>
        /// Built in Init rather than by the designer; SetType puts it straight on the toolbar, in
        /// place of the add-task dropdown, in Report mode only.
        /// </summary>
        private TzMenuItem mi_AddReport;

        private IContainer components;
        private TzToolStrip toolBar;
        private TzToolStripButton btn_Refresh;
        private TzToolStripDropDownButton btn_addTask;
        private Panel panel;
        private TzMenuItem mi_Report;
        private TzTabControl tabControl;
        private TzTabPage pageTasks;
        private TzTabPage pageLog;
        private TzMenuItem mi_MaintainsTask;
        private TzMenuItem rebuildDBIndexesToolStripMenuItem;
        private TzMenuItem backupDBToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private TzMenuItem backupDBSettingsToolStripMenuItem;
        private TzMenuItem mi_SynchronizationTasks;
        private TzMenuItem mi_synchronizeBanks;
        private TzMenuItem mi_synchronizeRates;
        private TzMenuItem mi_AccountSynchronization;
        private TzMenuItem mi_DMSTransactionSynchronization;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds only the designer layout. Init is not run on this path, so no grid, log control
        /// or manager subscription exists until the full constructor chains through here.
        /// </summary>
        public AutomationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Aufgaben-Liste ohne Daten (Server-Agent 013): die Art und die Daten setzt SetType(type, true)
        /// </summary>
        public AutomationControl(TzBaseClientManager manager, string clientName, string userName)
            : this(manager, clientName, userName, IxtaVik.AutomationTaskType.All)
        {
        }

        /// <summary>
        /// The fields must be set before Init, which reads _manager.IsSysLogin to name the grid and
        /// decide on the client-name column. SetType runs after Init, and with getData left false
        /// no query is sent during construction.
        /// </summary>
        public AutomationControl(TzBaseClientManager manager, string clientName, string userName, IxtaVik.AutomationTaskType taskType, bool getData = false)
            : this()
            
        {
            _manager = manager;
            _clientName = clientName;
            _userName = userName;

            Init();
            SetType(taskType, getData);
        }


        #endregion

        #region Private help methods

        /// <summary>
        /// Done runs only for an explicit dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Set before Done so that a pending OnRefreshTasks, which checks this flag first,
                // stops before touching the grid.
                isDisposed = true;

                Done();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the task grid in code, sets localization ids on the designer items, adds the log
        /// control and help provider, and hooks the manager's broadcast event. Init must run after
        /// InitializeComponent because it uses panel, pageLog and the menu items created there.
        /// </summary>
        private void Init()
        {
            mi_AddReport = new TzMenuItem();
            mi_AddReport.Text = "Add Report";
            mi_AddReport.TextID = 307053;
            mi_AddReport.Click += new EventHandler(reportToolStripMenuItem_Click);

            // Table
            tasksGrid = new TzGrid();
            tasksGrid.CanSearch = true;
            tasksGrid.AllowFiltering = true;
            tasksGrid.CanAddNewRow = false;
            // The grid name depends on the login kind, just as the column set does, since the
            // clientName column is added for system login only.
            tasksGrid.Name = _manager.IsSysLogin ? "SysTasksGrid" : "TasksGrid";
            tasksGrid.DragEnter += new DragEventHandler(tasksGrid_DragEnter);
            tasksGrid.DragOver += new DragEventHandler(tasksGrid_DragOver);
            tasksGrid.DragDrop += new DragEventHandler(tasksGrid_DragDrop);
            pageTasks.TextID = 307035;
            pageLog.TextID = 307036;
            btn_Refresh.TextID = 307037;
            btn_addTask.TextID = 307038;
            mi_Report.TextID = 307039;
            mi_synchronizeRates.TextID = 307040;
            mi_synchronizeBanks.TextID = 307041;
            mi_DMSTransactionSynchronization.Localize();
            mi_MaintainsTask.TextID = 307065;
            rebuildDBIndexesToolStripMenuItem.TextID = 284336;
            backupDBToolStripMenuItem.TextID = 307068;
            backupDBSettingsToolStripMenuItem.TextID = 307077;

            // Batches the column additions between BeginUpdate and EndUpdate instead of updating
            // after each one.
            tasksGrid.BeginUpdate();

            TzColumn column;
            // Picture-button column. Clicking it runs btn_Execute_Click on the selected row, and
            // FillData fills it with a run or stop image. It is the one column here with AllowEdit
            // set to true, which lets the button take clicks.
            TzGridPictureButton executeColumn = new TzGridPictureButton();
            executeColumn.Click += new EventHandler(btn_Execute_Click);
            executeColumn.Text = "Run";
            column = new TzColumn("execute", "");
            column.EditControl = executeColumn;
            column.Width = 20;
            column.TextAlign = HorizontalAlignment.Center;
            column.AllowResize = false;
            column.AllowEdit = true;
            column.CaptionID = 0;
            tasksGrid.Columns.Add(column);

            column = new TzColumn("name", "Name");
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Left;
            column.CaptionID = 307043;
            tasksGrid.Columns.Add(column);

            // System login tasks
            if (_manager.IsSysLogin)
            {
                // FillData writes this column under the same IsSysLogin test; the two tests have
                // to agree, or a row would address a column that is missing.
                column = new TzColumn("clientName", "Client Name");
                column.Width = 80;
                column.AllowEdit = false;
                column.TextAlign = HorizontalAlignment.Left;
                column.CaptionID = 307044;
                tasksGrid.Columns.Add(column);
            }

            column = new TzColumn("details", "Details");
            column.Width = 120;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Left;
            column.CaptionID = 307045;
            tasksGrid.Columns.Add(column);

            column = new TzColumn("frequency", "Frequency");
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Left;
            column.CaptionID = 307046;
            tasksGrid.Columns.Add(column);

            // One date picker instance serves all three date columns, showing two-digit day, month
            // and year, then hours and minutes in 24-hour form.
            TzGridDatePicker datetimeColumn = new TzGridDatePicker();
            datetimeColumn.DateFormat = "dd.MM.yy HH:mm";

            column = new TzColumn("nextExecution", "Next Execution");
            column.Width = 100;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Left;
            column.EditControl = datetimeColumn;
            column.CaptionID = 307047;
            tasksGrid.Columns.Add(column);

            column = new TzColumn("lastExecution", "Last Executed");
            column.Width = 100;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Left;
            column.EditControl = datetimeColumn;
            column.CaptionID = 307048;
            tasksGrid.Columns.Add(column);

            column = new TzColumn("created", "Created");
            column.Width = 100;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Left;
            column.EditControl = datetimeColumn;
            column.CaptionID = 307049;
            tasksGrid.Columns.Add(column);

            column = new TzColumn("userName", "User Name");
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Left;
            column.CaptionID = 307050;
            tasksGrid.Columns.Add(column);

            // FillData fills this column with a status image; clicking it shows the last error
            // through btn_Result_Click.
            TzGridPictureButton resultColumn = new TzGridPictureButton();
            resultColumn.Click += new EventHandler(btn_Result_Click);
            resultColumn.Text = "result";
            column = new TzColumn("result", "result");
            column.EditControl = resultColumn;
            column.Width = 20;
            column.TextAlign = HorizontalAlignment.Center;
            column.AllowResize = false;
            column.CaptionID = 307051;
            tasksGrid.Columns.Add(column);

            tasksGrid.EndUpdate();
            tasksGrid.MouseDoubleClicked += new EventHandler(tasksGrid_MouseDoubleClicked);
            tasksGrid.AfterRowsDeleted += new RowsEventHandler(tasksGrid_AfterRowsDeleted);
            // The delete handler cancels the grid's own removal and removes the rows only after
            // the server confirms (see tasksGrid_BeforeRowsDeleted).
            tasksGrid.BeforeRowsDeleted += new RowsBeforeEventHandler(tasksGrid_BeforeRowsDeleted);
            tasksGrid.Dock = DockStyle.Fill;
            panel.Controls.Add(tasksGrid);

            // Logs
            _logControl = new AutomationLogControl(_manager);
            this.pageLog.Controls.Add(_logControl);
            _logControl.Dock = DockStyle.Fill;


            // DesignMode is a Component property and is checked so that no help provider is
            // created inside the designer.
            if (!DesignMode)
            {
                helpProvider = new TzHelpProvider();
                helpProvider.SetHelpKeyword(this, TzHelpTopic.Automation);
            }

            if (_manager != null)
            {
                // Receives every processed system query from the manager.
                // _manager_SystemQueryProcessed passes on only AUTOMATION_GET_TASKS results, so
                // task lists requested elsewhere can also reach OnRefreshTasks, which then applies
                // the id check. Done removes this handler.
                _manager.SystemQueryProcessed += new QueryEventHandler(_manager_SystemQueryProcessed);
            }

        }

        /// <summary>
        /// Reverses what Init and OnParentChanged set up. Each step is guarded by a flag or a null
        /// check and clears that field, so a second call does nothing.
        /// </summary>
        private void Done()
        {
            if (signed)
            {
                TzAccessManager.Instance.AccessUpdated -= AccessManager_AccessUpdated;
                signed = false;
            }
            if (_manager != null)
            {
                // Removing a newly created delegate works because delegate equality compares the
                // target and the method, not the instance.
                _manager.SystemQueryProcessed -= new QueryEventHandler(_manager_SystemQueryProcessed);
                // Must come before _manager is cleared, because Unregister sends through the
                // manager.
                Unregister();
                _manager = null;
            }
            if (helpProvider != null)
            {
                helpProvider.Dispose();
                helpProvider = null;
            }

            if (_logControl != null)
            {
                _logControl.Dispose();
                _logControl = null;
            }
        }

        /// <summary>
        /// Sends AUTOMATION_UNREGISTER without waiting and with an empty callback, then removes
        /// every callback registered for this control. Unlike the task requests, this query carries
        /// no Settings table.
        /// </summary>
        private void Unregister()
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.AUTOMATION_UNREGISTER))
            {
                sendQuery.QueryType = TzQueryType.ManagerNonBlocking;
                _manager.QueryWithCallback(this, sendQuery, (readQuery) => { });
            }

            _manager.UnregisterCallbacks(this);
        }

        /// <summary>
        /// Adds a one-row Settings table holding this instance's _id and current _taskType. The
        /// get, save and delete requests carry it; start, abort and unregister do not.
        /// </summary>
        private void AddModeTable(TzQuery sendQuery)
        {
            DataTable table = sendQuery.DS.Tables.Add("Settings");
            table.Columns.Add("id", typeof(Guid));
            table.Columns.Add("taskType", typeof(int));

            DataRow row = table.NewRow();
            row["taskType"] = _taskType;
            row["id"] = _id;

            table.Rows.Add(row);
        }


        #endregion

        #region Public access methods

        /// <summary>
        /// Rebuilds the add-task dropdown and the toolbar for the given mode. All offers
        /// synchronization, maintenance, report, account and DMS items. None offers
        /// synchronization, account and DMS. System offers maintenance only. Report drops the
        /// dropdown and shows the Add Report item directly. For example, None outside debug mode
        /// leaves Synchronization Tasks and DMS transaction synchronization.
        /// </summary>
        public void SetType(IxtaVik.AutomationTaskType taskType, bool getData = false)
        {
            var addTaskItemsAll = new List<ToolStripItem>()
            {
                mi_SynchronizationTasks, mi_AccountSynchronization, mi_DMSTransactionSynchronization
            };
            var addTaskItemsAutomaiton = new List<ToolStripItem>()
            {
                mi_SynchronizationTasks, mi_MaintainsTask, mi_Report, mi_AccountSynchronization, mi_DMSTransactionSynchronization
            };
            // Outside debug mode the account-synchronization item is removed from both candidate
            // lists before either is used.
            if (!TzTypesSettings.isDebugMode)
            {
                addTaskItemsAll.Remove(mi_AccountSynchronization);
                addTaskItemsAutomaiton.Remove(mi_AccountSynchronization);
            }

            // A mode with no case below still changes _taskType, and therefore the row filter and
            // the access area, but leaves the toolbar as it was.
            _taskType = taskType;
            switch (_taskType)
            {
                case AutomationTaskType.All:
                    btn_addTask.DropDownItems.Clear();
                    btn_addTask.DropDownItems.AddRange(addTaskItemsAutomaiton.ToArray());
                    toolBar.Items.Clear();
                    // A new separator is created on each call, because Items.Clear has just
                    // removed the previous one.
                    toolBar.Items.AddRange(new ToolStripItem[] { btn_Refresh, new ToolStripSeparator(), btn_addTask });
                    break;
                case AutomationTaskType.System:
                    btn_addTask.DropDownItems.Clear();
                    btn_addTask.DropDownItems.AddRange(new ToolStripItem[] { mi_MaintainsTask });
                    toolBar.Items.Clear();
                    toolBar.Items.AddRange(new ToolStripItem[] { btn_Refresh, new ToolStripSeparator(), btn_addTask });
                    break;
                case AutomationTaskType.Report:
                    btn_addTask.DropDownItems.Clear();
                    toolBar.Items.Clear();
                    toolBar.Items.AddRange(new ToolStripItem[] { btn_Refresh, new ToolStripSeparator(), mi_AddReport });
                    break;
                case AutomationTaskType.None:
                    btn_addTask.DropDownItems.Clear();
                    btn_addTask.DropDownItems.AddRange(addTaskItemsAll.ToArray());
                    toolBar.Items.Clear();
                    toolBar.Items.AddRange(new ToolStripItem[] { btn_Refresh, new ToolStripSeparator(), btn_addTask });
                    break;
            }


            if (getData)
                GetData();
        }

        /// <summary>
        /// Refresh task list.
        /// </summary>
        public void RefreshTasks()
        {
            // Does nothing once Done has cleared the manager, so late refresh requests after
            // disposal are not sent.
            if (_manager == null)
                return;

            using (TzQuery sendQuery = new TzQuery(TzCommand.AUTOMATION_GET_TASKS))
            {
                sendQuery.QueryType = TzQueryType.ManagerNonBlocking;
                // The _id in this table is what OnRefreshTasks compares with the id in the reply's
                // Tasks row.
                AddModeTable(sendQuery);                

                // The reply reaches OnRefreshTasks on the manager's thread, and OnRefreshTasks
                // marshals it to the UI thread itself.
                _manager.QueryWithCallback(this, sendQuery, (readQuery) => { OnRefreshTasks(readQuery); });
            }
        }

        /// <summary>
        /// Get clients, FYs and tasks.
        /// </summary>
        public void GetData()
        {
            // The three lists are recreated before the blocking ProcessQuery, so on a failed reply
            // they end up empty rather than keeping older data. The Client and FiscalYear tables
            // are read without a null check, while the DataBase table is optional. RefreshTasks
            // follows whether or not the reply succeeded.
            _clients = new List<DradaVel.Client>();
            _dbs = new List<string>();
            _fiscalYears = new List<TzFiscalYearDataRow>();
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.GET_CLIENTS_AND_OTHER_DATA))
            {
                using (TzQuery readQuery = _manager.ProcessQuery(sendQuery))
                {
                    if (readQuery.Result == TzCommandError.NoError)
                    {
                        foreach (DataRow row in readQuery.DS.Tables["Client"].Rows)
                        {
                            var client = new DradaVel.Client();
                            client.Import(row);
                            _clients.Add(client);
                        }

                        foreach (DataRow row in readQuery.DS.Tables["FiscalYear"].Rows)
                            _fiscalYears.Add(new TzFiscalYearDataRow(row));

                        DataTable dbs = readQuery.DS.Tables["DataBase"];
                        if (dbs != null)
                        {
                            foreach (DataRow row in dbs.Rows)
                                _dbs.Add(row[0].ToString());
                        }
                    }
                }
            }

            RefreshTasks();
        }

        /// <summary>
        /// Fills tasks grid.
        /// </summary>
        /// <param name="tasks"></param>
        private void FillData(List<AutomationTask> tasks)
        {
            // Remembers the ID of the selected task, clears the grid and rebuilds it from the
            // given list, then selects the row whose task has the same ID. The selection therefore
            // survives a refresh as long as that task is still listed.
            Guid selectedId = Guid.Empty;
            if (tasksGrid.SelectedRow != null)
            {
                selectedId = (tasksGrid.SelectedRow.Tag as AutomationTask).ID;
            }

            tasksGrid.BeginUpdate();
            tasksGrid.ClearRows();

            TzRow selectedRow = null;
            List<TzRow> allRows = new List<TzRow>();

            foreach (var task in tasks)
            {
                // Only tasks matching the current mode are shown. Outside debug mode, bank and
                // current-client rate synchronization tasks are skipped as well.
                if (task.Settings.IsType(_taskType))
                {
                    if (!TzTypesSettings.isDebugMode && (
                        task.Settings.ActionType == ActionType.SyncBanks ||
                        task.Settings.ActionType == ActionType.SyncRatesForCurrentClient))
                    {
                        continue;
                    }

                    TzRow row = tasksGrid.NewRow();
                    if (task.ID == selectedId)
                        selectedRow = row;

                    row["name"].Value = task.Name;
                    if (_manager.IsSysLogin)
                        row["clientName"].Value = task.IsAllClients ? TzLocalization.Localize("ID_ALL_CLIENTS2") : string.Join(", ", task.GetClientNames().ToArray());
                    row["details"].Value = task.Details;
                    row["frequency"].Value = AutomationHelper.GetFrequencyAttribute(task.Frequency).Name;
                    row["lastExecution"].Value = task.LastExecution;
                    row["nextExecution"].Value = task.ExecutionDate;
                    row["created"].Value = task.CreationDate;
                    row["userName"].Value = task.UserName;

                    // Execute column
                    if (task.IsExecuting)
                        row["execute"].Value = TelbeNix.Properties.Resources.automationStop;
                    else
                        row["execute"].Value = TelbeNix.Properties.Resources.automationRun;

                    // Result column
                    if (task.IsExecuting)
                        row["result"].Value = TelbeNix.Properties.Resources.automationExecuting;
                    else if (task.LastExecution == DateTime.MinValue)
                        row["result"].Value = null;
                    else if (!task.IsLastSuccessfull)
                        row["result"].Value = TelbeNix.Properties.Resources.automationError;
                    else if (task.LastExecution != DateTime.MinValue)
                        row["result"].Value = TelbeNix.Properties.Resources.automationDone;

                    // MinValue marks a task that has never run, and MinValue or MaxValue marks a
                    // missing next date; in those cases the cell is hidden rather than showing
                    // such a sentinel date.
                    row["lastExecution"].Visible = task.LastExecution != DateTime.MinValue;
                    row["nextExecution"].Visible = task.ExecutionDate != DateTime.MaxValue &&
                        task.ExecutionDate != DateTime.MinValue;

                    // The Tag holds the task object, and every other handler reads the task back
                    // from the selected row's Tag.
                    row.Tag = task;
                    allRows.Add(row);
                }
            }
            // Rows are added in a single AddRange while updates are suspended, and the selection
            // is restored before EndUpdate.
            tasksGrid.Rows.AddRange(allRows);

            if (selectedRow != null)
                tasksGrid.SelectedRow = selectedRow;

            tasksGrid.EndUpdate();
        }

        /// <summary>
        /// Creates new tasks.
        /// </summary>
        /// <param name="settings"></param>
        public void CreateTask(IActionSettings settings)
        {
            // Builds a default name from the localized "Task" text, the action type name and the
            // grid row count plus one. With three rows shown and a SyncBanks action, the result is
            // "Task_SyncBanks_4" when the text stays "Task". The count covers only rows shown in
            // the grid. Nothing is saved unless the user confirms the dialog in EditTask.
            var task = new AutomationTask(settings)
            {
                Name = TzLocalization.CreateText(307052, "Task") + "_" + settings.ActionType.ToString() + "_" + (tasksGrid.Rows.Count + 1),
                ClientName = _manager.ClientName,
                UserName = _userName
            };

            EditTask(task);
        }

        /// <summary>
        /// Open tasks edit form. If "OK" save tasks to DB.
        /// </summary>
        /// <param name="task"></param>
        public void EditTask(AutomationTask task)
        {
            // The task is saved only when the dialog returns OK. It is then serialized into a
            // one-column Tasks table next to the Settings table and sent without waiting.
            using (FormTask taskForm = new FormTask())
            {
                taskForm.Init(task, _manager, _clientName, _userName, _clients, _fiscalYears, _dbs);
                if (taskForm.ShowDialog() != DialogResult.OK)
                    return;

                // Save tasks to DB.
                using (TzQuery sendQuery = new TzQuery(TzCommand.AUTOMATION_SAVE_TASK))
                {
                    AddModeTable(sendQuery);

                    sendQuery.QueryType = TzQueryType.ManagerNonBlocking;

                    DataTable tasksTable = sendQuery.DS.Tables.Add("Tasks");
                    tasksTable.Columns.Add("task", typeof(string));
                    tasksTable.Rows.Add(task.Serialize());

                    // The callback shows any error message and then refreshes in every case, so
                    // the grid shows the server's state after a save attempt.
                    _manager.QueryWithCallback(this, sendQuery, (readQuery) =>
                    {
                        if (readQuery.Result != TzCommandError.NoError)
                        {
                            readQuery.ShowMessage();
                        }
                        RefreshTasks();
                    });
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Drag and drop.
        /// </summary>
        private void tasksGrid_DragDrop(object sender, DragEventArgs e)
        {

            // Accepts only dragged ListViewItem objects. Their Tag is read as a TzDataRow, and its
            // report collection id and reportLanguageID seed a new report task, which still opens
            // the edit dialog.
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                var listViewItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                var settings = new PrintReportSettings();
                settings.ReportCollectionID = (listViewItem.Tag as TzDataRow)[TzReportCollectionFilter.ID].IntValue;
                settings.ReportLanguage = reportLanguageID;

                CreateTask(settings);
            }
        }

        /// <summary>
        /// Drag and drop.
        /// </summary>
        private void tasksGrid_DragOver(object sender, DragEventArgs e)
        {
            // Signals Move only for ListViewItem data, matching what tasksGrid_DragDrop accepts.
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Drag and drop.
        /// </summary>
        private void tasksGrid_DragEnter(object sender, DragEventArgs e)
        {
            // Same data test as DragOver, so the cursor already shows the drop is allowed on
            // entry.
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Nothing happens here; rows are removed in the callback set up by
        /// tasksGrid_BeforeRowsDeleted once the server confirms.
        /// </summary>
        private void tasksGrid_AfterRowsDeleted(TzRow[] rows)
        {

        }

        /// <summary>
        /// Delete selected rows.
        /// </summary>
        private void tasksGrid_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
        {
            if (_deleteLock.Locked)
                return;

            // The lock is taken before the request and released in the callback on success or
            // failure, after Rows.Remove. The rows stay visible until the server confirms, and on
            // failure they stay and the message is shown.
            _deleteLock.Lock();
            args.Cancel = true; // Cancel "Delete" operation so that selected rows are not deleted immediately.

            // Create tasks list.
            List<AutomationTask> tasks = new List<AutomationTask>();
            foreach (TzRow r in rows)
            {
                tasks.Add(r.Tag as AutomationTask);
            }

            using (TzQuery sendQuery = new TzQuery(TzCommand.AUTOMATION_DELETE_TASKS))
            {
                AddModeTable(sendQuery);

                sendQuery.QueryType = TzQueryType.ManagerNonBlocking;

                DataTable tasksTable = sendQuery.DS.Tables.Add("Tasks");
                tasksTable.Columns.Add("tasks", typeof(string));
                // All selected tasks go into one string produced by AutomationHelper.SaveTasks,
                // under a column named "tasks"; the save, start and abort requests use a single
                // "task" column instead.
                tasksTable.Rows.Add(AutomationHelper.SaveTasks(tasks));

                _manager.QueryWithCallback(this, sendQuery, (readQuery) =>
                {
                    if (readQuery.Result == TzCommandError.NoError)
                    {
                        tasksGrid.Rows.Remove(rows);
                    }
                    else
                    {
                        readQuery.ShowMessage();
                    }
                    _deleteLock.Unlock();
                });
            }
        }

        /// <summary>
        /// Edit task.
        /// </summary>
        private void tasksGrid_MouseDoubleClicked(object sender, EventArgs e)
        {
            // Passes a copy made by a serialize and deserialize round trip, so the form never
            // edits the object held in the row's Tag. The grid changes only after the save reply
            // triggers RefreshTasks.
            if (tasksGrid.SelectedRow != null)
            {
                AutomationTask task = AutomationTask.Deserialize((tasksGrid.SelectedRow.Tag as AutomationTask).Serialize());
                EditTask(task);
            }
        }

        /// <summary>
        /// Refresh.
        /// </summary>
        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            // Reloads clients, fiscal years and databases as well as tasks, not just the task
            // list.
            GetData();
        }

        /// <summary>
        /// Execute task.
        /// </summary>
        private void btn_Execute_Click(object sender, EventArgs e)
        {
            // A running task is aborted after a Yes answer, and any other task is started. Neither
            // request has a callback or a Settings table, so the grid shows the new state only
            // when a later task list reaches OnRefreshTasks.
            tasksGrid.ControlLostFocus(false, true);
            if (tasksGrid.SelectedRow == null || tasksGrid.SelectedRow.Tag == null)
                return;

            AutomationTask task = tasksGrid.SelectedRow.Tag as AutomationTask;
            if (task.IsExecuting)
            {
                if (MessageBox.Show(this.FindForm(), TzLocalization.CreateToolTipText(307000, "Do you really want to interrupt task?"), TzLocalization.CreateText(307000, "Abort Task"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    return;

                using (TzQuery sendQuery = new TzQuery(TzCommand.AUTOMATION_ABORT_TASK))
                {
                    sendQuery.QueryType = TzQueryType.ManagerNonBlocking;

                    DataTable tasksTable = sendQuery.DS.Tables.Add("Tasks");
                    tasksTable.Columns.Add("task", typeof(string));
                    tasksTable.Rows.Add(task.Serialize());

                    _manager.QueryWithCallback(this, sendQuery, null);
                }
            }
            else
            {
                using (TzQuery sendQuery = new TzQuery(TzCommand.AUTOMATION_START_TASK))
                {
                    sendQuery.QueryType = TzQueryType.ManagerNonBlocking;

                    DataTable tasksTable = sendQuery.DS.Tables.Add("Tasks");
                    tasksTable.Columns.Add("task", typeof(string));
                    tasksTable.Rows.Add(task.Serialize());

                    _manager.QueryWithCallback(this, sendQuery, null);
                }
            }
        }

        /// <summary>
        /// Display error message.
        /// </summary>
        private void btn_Result_Click(object sender, EventArgs e)
        {
            // Returns for the cases where FillData shows no error image: successful, still
            // executing or never run. A null LastError is shown as the localized unknown-error
            // text.
            if (tasksGrid.SelectedRow == null || tasksGrid.SelectedRow.Tag == null)
                return;

            tasksGrid.ControlLostFocus(false, true);

            AutomationTask task = tasksGrid.SelectedRow.Tag as AutomationTask;
            if (task.IsLastSuccessfull || task.IsExecuting || task.LastExecution == DateTime.MinValue)
                return;

            string errorMessage = task.LastError == null ? TzLocalization.CreateText(510162, "Unknown Error") : task.LastError;
            MessageBox.Show(this.FindForm(), TzLocalization.CreateToolTipText(307001, "There was an error during task execution:{x}{0}", errorMessage), TzLocalization.CreateText(307001, "Task Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Both the designer's mi_Report and the Init-built mi_AddReport use this handler. The
        /// settings get only the report language, and the report collection is left for the edit
        /// dialog.
        /// </summary>
        private void reportToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            CreateTask(new PrintReportSettings() { ReportLanguage = reportLanguageID });
        }

        /// <summary>
        /// Synchronize currency rates.
        /// </summary>
        private void mi_synchronizeRates_Click(object sender, EventArgs e)
        {
            // Like the other menu handlers below, this only opens the edit dialog for a new task
            // of one settings type; saving happens in EditTask.
            CreateTask(new SyncCurrencySettings());
        }

        /// <summary>
        /// Synchronize banks.
        /// </summary>
        private void mi_synchronizeBanks_Click(object sender, EventArgs e)
        {
            CreateTask(new SyncBankSettings());
        }

        /// <summary>
        /// Synchronize accounts.
        /// </summary>
        private void mi_AccountSynchronization_Click(object sender, EventArgs e)
        {
            CreateTask(new AccountSynchronizationSettings());
        }

        /// <summary>
        /// Synchronize DMS transactions.
        /// </summary>
        private void mi_DMSTransactionSynchronization_Click(object sender, EventArgs e)
        {
            CreateTask(new RenvaVex.DmsTransactionSynchronizationSettings());
        }

        /// <summary>
        /// Rebuild DB indexes.
        /// </summary>
        private void rebuildDBIndexesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateTask(new DBRebuildIndexesSettings());
        }

        /// <summary>
        /// Backup DB.
        /// </summary>
        private void backupDBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateTask(new DBBackupSettings());
        }
        #endregion

        #region EventHandling
        /// <summary>
        /// Filters the manager's broadcast by command only; OnRefreshTasks then checks the instance
        /// id.
        /// </summary>
        private void _manager_SystemQueryProcessed(TzQuery query)
        {
            if (TzCommand.AUTOMATION_GET_TASKS != (TzCommand)query.Cmd)
                return;

            OnRefreshTasks(query);
        }

        /// <summary>
        /// May be called on the manager's thread, from the query callback or the broadcast event.
        /// It returns after disposal, re-enters itself on the UI thread through a blocking Invoke,
        /// and ignores failed replies. It reads the first Tasks row for both the instance id and
        /// the serialized task list.
        /// </summary>
        private void OnRefreshTasks(TzQuery readQuery)
        {
            if (isDisposed)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new QueryEventHandler(OnRefreshTasks),
                    new object[] { readQuery });
                return;
            }

            if (readQuery.Result == TzCommandError.NoError)
            {
                Guid id = (Guid)readQuery.DS.Tables["Tasks"].Rows[0]["id"];
                if (id != _id)
                    return;
                string tasks = readQuery.DS.Tables["Tasks"].Rows[0]["tasks"].ToString();

                FillData(AutomationHelper.LoadTasks(tasks));
                CheckRefreshLogs();
            }
        }

        /// <summary>
        /// Log refresh follows a task refresh only while the log tab is visible; otherwise
        /// tabControl_SelectedIndexChanged loads the logs on the next switch.
        /// </summary>
        private void CheckRefreshLogs()
        {
            if (tabControl.SelectedTab == pageLog)
                _logControl.RefreshLogs();
        }

        /// <summary>
        /// Loads the logs each time the log tab becomes selected, so logs are fetched only when
        /// they are looked at.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl.SelectedTab == pageLog)
                _logControl.RefreshLogs();
        }

        private void backupDBSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateTask(new BackupDBSettingsSettings());
        }

        #endregion ** EventHandling
        #region

        /// <summary>
        /// Subscribes to access updates while the control has a parent and unsubscribes when it is
        /// removed. The signed flag keeps the handler from being attached twice. Enabled is
        /// recomputed on every parent change.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (this.Parent == null)
            {
                if (signed)
                {
                    TzAccessManager.Instance.AccessUpdated -= AccessManager_AccessUpdated;
                    signed = false;
                }
            }
            else if (!signed)
            {
                TzAccessManager.Instance.AccessUpdated += AccessManager_AccessUpdated;
                signed = true;
            }
            UpdateAccess();
            base.OnParentChanged(e);
        }

        private void UpdateAccess()
        {
            // The whole control, toolbar and grid included, is enabled or disabled from the access
            // check.
            this.Enabled = Accessed;
        }

        private void AccessManager_AccessUpdated()
        {
            // Access updates can arrive on a non-UI thread; without a parent, or on the UI thread
            // already, UpdateAccess runs directly.
            if (this.Parent != null && this.Parent.InvokeRequired)
            {
                this.Parent.BeginInvoke(new NullEventHandler(UpdateAccess)); // ohne zu warten (siehe TzToolStripButton)
                return;
            }
            else
            {
                UpdateAccess();
            }
        }

        /// <summary>
        /// True while AccessManager_AccessUpdated is attached to TzAccessManager.AccessUpdated;
        /// OnParentChanged and Done keep it in step with the subscription.
        /// </summary>
        private bool signed = false;

        /// <summary>
        /// Report mode checks the report-task access area and every other mode checks the general
        /// task area. It is evaluated on each call, so it follows SetType.
        /// </summary>
        public Enum[] ItemEnums => 
            new Enum[] {_taskType == IxtaVik.AutomationTaskType.Report ? TzAccessArea.ReportTasks : TzAccessArea.Tasks };

        /// <summary>
        /// Delegates the check to TzAccessManager, passing this item so that ItemEnums supplies the
        /// areas.
        /// </summary>
        public bool Accessed => TzAccessManager.Accessed(this);

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. The toolbar and dropdown contents set here remain only for the
        /// parameterless constructor; the full constructor replaces them through SetType.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutomationControl));
            this.toolBar = new TzToolStrip();
            this.btn_Refresh = new TzToolStripButton();
            this.btn_addTask = new TzToolStripDropDownButton();
            this.mi_SynchronizationTasks = new TzMenuItem();
            this.mi_synchronizeBanks = new TzMenuItem();
            this.mi_synchronizeRates = new TzMenuItem();
            this.mi_Report = new TzMenuItem();
            this.mi_MaintainsTask = new TzMenuItem();
            this.rebuildDBIndexesToolStripMenuItem = new TzMenuItem();
            this.backupDBToolStripMenuItem = new TzMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.backupDBSettingsToolStripMenuItem = new TzMenuItem();
            this.mi_AccountSynchronization = new TzMenuItem();
            this.mi_DMSTransactionSynchronization = new TzMenuItem();
            this.panel = new Panel();
            this.tabControl = new TzTabControl();
            this.pageTasks = new TzTabPage();
            this.pageLog = new TzTabPage();
            this.toolBar.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.pageTasks.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.ConfigActive = true;
            this.toolBar.Items.AddRange(new ToolStripItem[] { this.btn_Refresh, this.btn_addTask });
            this.toolBar.Location = new Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new Size(781, 25);
            this.toolBar.TabIndex = 0;
            this.toolBar.Text = "tzToolStrip1";
            this.toolBar.TextID = -1;
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btn_Refresh.Image = (Image)resources.GetObject("btn_Refresh.Image");
            this.btn_Refresh.ImageTransparentColor = Color.Magenta;
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new Size(50, 22);
            this.btn_Refresh.Text = "Refresh";
            this.btn_Refresh.TextID = -1;
            this.btn_Refresh.UseSelfToolTip = false;
            this.btn_Refresh.Click += new EventHandler(this.btn_Refresh_Click);
            // 
            // btn_addTask
            // 
            this.btn_addTask.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btn_addTask.DropDownItems.AddRange(new ToolStripItem[] { this.mi_SynchronizationTasks, this.mi_MaintainsTask, this.mi_Report, this.mi_AccountSynchronization, this.mi_DMSTransactionSynchronization });
            this.btn_addTask.Image = (Image)resources.GetObject("btn_addTask.Image");
            this.btn_addTask.ImageTransparentColor = Color.Magenta;
            this.btn_addTask.Name = "btn_addTask";
            this.btn_addTask.Size = new Size(68, 22);
            this.btn_addTask.Text = "Add Task";
            this.btn_addTask.TextID = -1;
            // 
            // mi_SynchronizationTasks
            // 
            this.mi_SynchronizationTasks.DropDownItems.AddRange(new ToolStripItem[] { this.mi_synchronizeBanks, this.mi_synchronizeRates });
            this.mi_SynchronizationTasks.Name = "mi_SynchronizationTasks";
            this.mi_SynchronizationTasks.Size = new Size(203, 22);
            this.mi_SynchronizationTasks.Text = "Synchronization Tasks";
            this.mi_SynchronizationTasks.TextID = -1;
            // 
            // mi_synchronizeBanks
            // 
            this.mi_synchronizeBanks.Name = "mi_synchronizeBanks";
            this.mi_synchronizeBanks.Size = new Size(172, 22);
            this.mi_synchronizeBanks.Text = "Synchronize Banks";
            this.mi_synchronizeBanks.TextID = -1;
            this.mi_synchronizeBanks.Click += new EventHandler(this.mi_synchronizeBanks_Click);
            // 
            // mi_synchronizeRates
            // 
            this.mi_synchronizeRates.Name = "mi_synchronizeRates";
            this.mi_synchronizeRates.Size = new Size(172, 22);
            this.mi_synchronizeRates.Text = "Synchronize Rates";
            this.mi_synchronizeRates.TextID = -1;
            this.mi_synchronizeRates.Click += new EventHandler(this.mi_synchronizeRates_Click);
            // 
            // mi_Report
            // 
            this.mi_Report.Name = "reportToolStripMenuItem";
            this.mi_Report.Size = new Size(203, 22);
            this.mi_Report.Text = "Report";
            this.mi_Report.TextID = -1;
            this.mi_Report.Click += new EventHandler(this.reportToolStripMenuItem_Click);
            // 
            // mi_MaintainsTask
            // 
            this.mi_MaintainsTask.DropDownItems.AddRange(new ToolStripItem[] { this.rebuildDBIndexesToolStripMenuItem, this.backupDBToolStripMenuItem, this.toolStripMenuItem1, this.backupDBSettingsToolStripMenuItem });
            this.mi_MaintainsTask.Name = "databaseMaintainsTaskToolStripMenuItem";
            this.mi_MaintainsTask.Size = new Size(203, 22);
            this.mi_MaintainsTask.Text = "Database Maintains Task";
            this.mi_MaintainsTask.TextID = -1;
            // 
            // rebuildDBIndexesToolStripMenuItem
            // 
            this.rebuildDBIndexesToolStripMenuItem.Name = "rebuildDBIndexesToolStripMenuItem";
            this.rebuildDBIndexesToolStripMenuItem.Size = new Size(180, 22);
            this.rebuildDBIndexesToolStripMenuItem.Text = "Rebuild DB Indexes";
            this.rebuildDBIndexesToolStripMenuItem.TextID = -1;
            this.rebuildDBIndexesToolStripMenuItem.Click += new EventHandler(this.rebuildDBIndexesToolStripMenuItem_Click);
            // 
            // backupDBToolStripMenuItem
            // 
            this.backupDBToolStripMenuItem.Name = "backupDBToolStripMenuItem";
            this.backupDBToolStripMenuItem.Size = new Size(180, 22);
            this.backupDBToolStripMenuItem.Text = "Backup DB";
            this.backupDBToolStripMenuItem.TextID = -1;
            this.backupDBToolStripMenuItem.Click += new EventHandler(this.backupDBToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(177, 6);
            // 
            // backupDBSettingsToolStripMenuItem
            // 
            this.backupDBSettingsToolStripMenuItem.Name = "backupDBSettingsToolStripMenuItem";
            this.backupDBSettingsToolStripMenuItem.Size = new Size(180, 22);
            this.backupDBSettingsToolStripMenuItem.Text = "Backup DB Settings";
            this.backupDBSettingsToolStripMenuItem.TextID = -1;
            this.backupDBSettingsToolStripMenuItem.Click += new EventHandler(this.backupDBSettingsToolStripMenuItem_Click);
            // 
            // mi_AccountSynchronization
            // 
            this.mi_AccountSynchronization.Name = "mi_AccountSynchronization";
            this.mi_AccountSynchronization.Size = new Size(203, 22);
            this.mi_AccountSynchronization.Text = "Account synchronization";
            this.mi_AccountSynchronization.TextID = -1;
            this.mi_AccountSynchronization.Click += new EventHandler(this.mi_AccountSynchronization_Click);
            // 
            // mi_DMSTransactionSynchronization
            // 
            this.mi_DMSTransactionSynchronization.Name = "mi_DMSTransactionSynchronization";
            this.mi_DMSTransactionSynchronization.Size = new Size(203, 22);
            this.mi_DMSTransactionSynchronization.Text = "DMS transaction synchronization";
            this.mi_DMSTransactionSynchronization.TextID = -1;
            this.mi_DMSTransactionSynchronization.Click += new EventHandler(this.mi_DMSTransactionSynchronization_Click);
            // 
            // panel
            // 
            this.panel.Dock = DockStyle.Fill;
            this.panel.Location = new Point(3, 3);
            this.panel.Name = "panel";
            this.panel.Size = new Size(767, 341);
            this.panel.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pageTasks);
            this.tabControl.Controls.Add(this.pageLog);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.ItemSize = new Size(20, 20);
            this.tabControl.Location = new Point(0, 25);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(781, 375);
            this.tabControl.TabIndex = 1;
            this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // pageTasks
            // 
            this.pageTasks.AccessArea = TzAccessArea.None;
            this.pageTasks.BackColor = Color.Transparent;
            this.pageTasks.Controls.Add(this.panel);
            this.pageTasks.Location = new Point(4, 24);
            this.pageTasks.Name = "pageTasks";
            this.pageTasks.Padding = new Padding(3);
            this.pageTasks.Size = new Size(773, 347);
            this.pageTasks.TabIndex = 0;
            this.pageTasks.Text = "Tasks";
            this.pageTasks.TooltipText = "";
            this.pageTasks.UseVisualStyleBackColor = true;
            // 
            // pageLog
            // 
            this.pageLog.AccessArea = TzAccessArea.None;
            this.pageLog.BackColor = Color.Transparent;
            this.pageLog.Location = new Point(4, 24);
            this.pageLog.Name = "pageLog";
            this.pageLog.Padding = new Padding(3);
            this.pageLog.Size = new Size(773, 347);
            this.pageLog.TabIndex = 1;
            this.pageLog.Text = "Log";
            this.pageLog.TooltipText = "";
            this.pageLog.UseVisualStyleBackColor = true;
            // 
            // AutomationControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.toolBar);
            this.Name = "AutomationControl";
            this.Size = new Size(781, 400);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.pageTasks.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
