/*
 * Shows a user's SQL Server list and their databases in two grids, servers on top and databases
 * below, and keeps each object's Checked flag in step with the check cells and two check-all
 * boxes. FillData stores the query manager and settings, then FillServers builds the server rows
 * and calls FillDatabases. FillDatabases lists only the databases whose server is checked. Edits
 * to a cell or a check-all box write the flag back to the server or database object, and the
 * locker keeps the programmatic box updates from re-entering their own handlers. Derived classes
 * plug in per-database row filling, settings collection and per-server processing through the
 * virtual hooks, which ProcessSettings calls in order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace AlmeDex
{
    /// <summary>
    /// Base control for database selection; the virtual hooks do nothing here, so it shows servers
    /// and databases but processes nothing until a derived class overrides them.
    /// </summary>
    public class TzSqlServerDBControl : UserControl
    {
        /// <summary>
        /// Held locked while code sets the check-all boxes, so their CheckedChanged handlers return
        /// at once instead of cascading.
        /// </summary>
        protected TzEventLocker locker = new TzEventLocker(true);
        protected IDBQueryManager _dbManager = null;
        /// <summary>
        /// Maps each server Name to its grid row, using the default case-sensitive comparer;
        /// FillDatabases looks up each database's Instance here.
        /// </summary>
        protected Dictionary<string, TzRow> dictGridServers = new Dictionary<string, TzRow>();
        /// <summary>
        /// Maps database ID to its row, including rows that FillDatabases built but did not add to
        /// the grid.
        /// </summary>
        protected Dictionary<string, TzRow> dictGridDatabases = new Dictionary<string, TzRow>();
        protected TzDBSettings _settings = null;
        /// <summary>
        /// Initial Checked state that FillServers gives every server and database on each fill.
        /// </summary>
        protected bool isAutoChecked = true;

        /// <summary>
        /// Dictionary containing all the server databases mapped by server name
        /// </summary>
        protected Dictionary<string, DradeRen> serverDatabases = new Dictionary<string, DradeRen>(StringComparer.OrdinalIgnoreCase);

        #region Properties
        /// <summary>
        /// Exposes the inner grid for code use only; hidden from the designer and never serialized.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TzGrid ServerGrid
        {
            get { return gridServers; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TzGrid DatabaseGrid
        {
            get { return gridDatabases; }
        }
        #endregion Properties

        public TzSqlServerDBControl()
        {
            InitControl();
        }

        /// <summary>
        /// Übernimmt den Server-Zugang und die Datenbankeinstellungen und füllt die Serverliste.
        /// </summary>
        public virtual void FillData(IDBQueryManager dbManager, TzDBSettings settings)
        {
            if (_dbManager != null)
                _dbManager.SystemQueryProcessed -= _dbManager_SystemQueryProcessed;
            _dbManager = dbManager;
            if (_dbManager != null)
                _dbManager.SystemQueryProcessed += _dbManager_SystemQueryProcessed;
            _settings = settings ?? new TzDBSettings();
            FillServers();
        }

        /// <summary>
        /// Rebuilds the server grid from the settings and then the database grid. The servers
        /// dictionary is case-insensitive, so two servers whose names differ only in case make Add
        /// throw.
        /// </summary>
        public void FillServers()
        {
            dictGridServers.Clear();

            Dictionary<string, ObbenixSQLServer> servers = new Dictionary<string, ObbenixSQLServer>(StringComparer.OrdinalIgnoreCase);
            // With no servers the check-all boxes start unchecked; otherwise they start as
            // isAutoChecked.
            bool chbAll = _settings.Servers.Count > 0;

            foreach (ObbenixSQLServer server in _settings.Servers)
            {
                server.Checked = isAutoChecked;
                if (!server.Checked)
                    chbAll = false;
                servers.Add(server.Name, server);
                foreach (var db in server.Databases)
                {
                    // Links each database back to its server object.
                    db.Server = server;
                    db.Checked = this.isAutoChecked;
                    db.Error = TzCommandError.Connection;
                }
            }
            var sortedServers =  servers.Values.ToList();
            // string.CompareTo is culture-sensitive, so "alpha" sorts before "Beta" even though
            // 'B' is lower than 'a' in ordinal order.
            sortedServers.Sort((x, y) => x.Name.CompareTo(y.Name));


            // BeginUpdate/EndUpdate in try/finally keeps the grid from repainting for each row,
            // and still resumes drawing if a row fails.
            gridServers.BeginUpdate();
            try
            {
                gridServers.Rows.Clear();
                List<TzRow> rows = new List<TzRow>();
                foreach (var server in sortedServers)
                {
                    TzRow row = gridServers.NewRow();
                    row.Tag = server;
                    row["checked"].Value = server.Checked;
                    row["server"].Value = server.Name;
                    row["isLocal"].Value = server.IsLocal;
                    row["backupPath"].Value = server.BackupPath;
                    row["backupPath"].ForeColor = Color.Blue;
                    row["btnPath"].Value = "...";
                    rows.Add(row);

                    // Map the server name to the row
                    dictGridServers.Add(server.Name, row);
                }

                if (rows.Count > 0)
                    gridServers.Rows.AddRange(rows);
            }
            finally
            {
                gridServers.EndUpdate();
            }

            // Both boxes are set under the lock so the server box handler does not re-mark every
            // server and rebuild the databases.
            locker.Lock();
            chbAllServers.Checked = chbAllDatabases.Checked = chbAll;
            locker.Unlock();

            FillDatabases();
        }

        /// <summary>
        /// Rebuilds the database grid from the databases of every server row. Each database's
        /// Instance must equal a server Name exactly, or the dictionary lookup throws
        /// KeyNotFoundException. The autoCheck argument is only passed on to FillDBRow.
        /// </summary>
        public void FillDatabases(bool autoCheck = true)
        {
            // Collect all server databases
            List<DradeRen> allDatabases = new List<DradeRen>();
            foreach (TzRow row in gridServers.Rows)
            {
                ObbenixSQLServer server = row.Tag as ObbenixSQLServer;
                allDatabases.AddRange(server.Databases);
            }

            gridDatabases.BeginUpdate();
            try
            {
                List<TzRow> rows = new List<TzRow>();
                dictGridDatabases.Clear();
                gridDatabases.Rows.Clear();

                foreach (var db in allDatabases)
                {
                    var row = gridDatabases.NewRow();
                    row.Tag = db;

                    // Map the database ID to the row
                    if (!dictGridDatabases.ContainsKey(db.ID))
                    {
                        dictGridDatabases.Add(db.ID, row);

                        row["database"].Value = db.Database;
                        row["database"].Editable = false;
                        row["server"].Value = db.Instance;
                        row["server"].Editable = false;
                        bool error = FillDBRow(row, db, autoCheck);
                        row["checked"].Value = db.Checked;
                        // A row is shown only if its server is checked and FillDBRow returns true.
                        // For example, with server A checked holding db1 and server B unchecked
                        // holding db2, only db1 appears.
                        if ((dictGridServers[db.Instance].Tag as ObbenixSQLServer).Checked && error)
                            rows.Add(row);
                    }
                }
                if (rows.Count > 0)
                    gridDatabases.Rows.AddRange(rows);
            }
            finally
            {
                gridDatabases.EndUpdate();
            }

            // Update the check-all control
            Evaluate_chbAll_Value();
        }

        /// <summary>
        /// Calls FillDBSettings once, then ProcessServer for each server row in the grid's current
        /// row order, passing the shared settings object.
        /// </summary>
        public void ProcessSettings()
        {
            this.FillDBSettings();
            foreach (TzRow row in gridServers.Rows)
            {
                ObbenixSQLServer s = row.Tag as ObbenixSQLServer;
                this.ProcessServer(_settings, s, row);
            }
        }

        #region Protected Methods
        /// <summary>
        /// A box ends up checked only if its grid has rows and every row's checked cell is true. An
        /// empty grid leaves its box unchecked.
        /// </summary>
        protected void Evaluate_chbAll_Value()
        {
            bool chbServerAll = gridServers.Rows.Count > 0;
            bool chbDatabaseAll = gridDatabases.Rows.Count > 0;

            foreach (TzRow row in gridServers.Rows)
            {
                if (!row["checked"].BoolValue)
                    chbServerAll = false;
            }

            foreach (TzRow row in gridDatabases.Rows)
            {
                if (!row["checked"].BoolValue)
                    chbDatabaseAll = false;
            }

            // Locked so that setting the boxes does not run their handlers and change every row.
            locker.Lock();
            chbAllServers.Checked = chbServerAll;
            chbAllDatabases.Checked = chbDatabaseAll;
            locker.Unlock();
        }

        /// <summary>
        /// This method allows a derived class to fill a new database grid row depending 
        /// on the database type (SQL Server, MySQL, etc)
        /// </summary>
        protected virtual bool FillDBRow(TzRow row, DradeRen db, bool autoCheck = true)
        {
            return true;
        }

        /// <summary>
        /// This method must be implemented on derived classes in order to fill the DBSettings 
        /// data structured depending on the database type (SQL, MySQL, ...) and the UI to support it.
        /// </summary>
        protected virtual void FillDBSettings()
        {
        }

        /// <summary>
        /// This method is called for every database server. It allows to start the FULL or INCREMENTAL
        /// task (depending on the database type) for every selected database in the server.
        /// </summary>
        protected virtual void ProcessServer(TzDBSettings dbSettings, ObbenixSQLServer server, TzRow row)
        {            
        }

        /// <summary>
        /// Initializes the database grids and sets all the column options
        /// </summary>
        protected virtual void InitControl()
        {
            // Must run first, because the column setup and event wiring below use the grids and
            // boxes it creates.
            InitializeComponent();

            // Init the Server grid
            TzColumn column = new TzColumn("checked", "");
            column.AllowResize = false;
            column.Width = 24;
            column.EditControl = new TzGridCheckBox();
            gridServers.Columns.Add(column, -1);

            column = new TzColumn("server", "Server");
            column.Width = 200;
            column.CaptionID = 284301;
            column.AllowEdit = false;
            gridServers.Columns.Add(column, -1);

            column = new TzColumn("isLocal", "Is Local");
            column.Width = 48;
            column.AllowEdit = false;
            column.CaptionID = 284312;
            column.EditControl = new TzGridCheckBox();
            gridServers.Columns.Add(column, -1);

            gridServers.SelectRowOnFocus = false;
            gridServers.BorderStyle = BorderStyle.FixedSingle;
            gridServers.AllowFiltering = true;
            gridServers.CanSearch = true;
            // The search row's check cell is made read-only; the edit handlers also skip the
            // search row.
            gridServers.RowSearch["checked"].Editable = false;

            this.gridServers.SelectedIndexChanged += new RowEventHandler(this.gridServers_SelectedIndexChanged);
            this.gridServers.AfterRowEdited += new RowAfterEditedEventHandler(this.gridServers_AfterRowEdited);
            this.gridServers.MouseClick += new MouseEventHandler(this.gridServers_MouseClick);

            // Init the Database grid
            column = new TzColumn("checked", "");
            column.AllowResize = false;
            column.Width = 24;
            column.EditControl = new TzGridCheckBox();
            gridDatabases.Columns.Add(column, -1);

            column = new TzColumn("database", "Database");
            column.Width = 200;
            column.AllowEdit = true;
            column.CaptionID = 284303;
            gridDatabases.Columns.Add(column, -1);

            column = new TzColumn("server", "Server"); 
            column.Width = 200;
            column.AllowEdit = true;
            column.CaptionID = 284301;
            gridDatabases.Columns.Add(column, -1);

            gridDatabases.BorderStyle = BorderStyle.FixedSingle;
            gridDatabases.AllowFiltering = true;
            gridDatabases.CanSearch = true;
            gridDatabases.RowSearch["checked"].Editable = false;

            this.gridDatabases.BeforeRowEdited += new RowBeforeEditedEventHandler(this.gridDatabases_BeforeRowEdited);
            this.gridDatabases.AfterRowEdited += new RowAfterEditedEventHandler(this.gridDatabases_AfterRowEdited);
            this.gridDatabases.SelectedIndexChanged += new RowEventHandler(this.gridDatabases_SelectedIndexChanged);

            this.chbAllServers.CheckedChanged += new EventHandler(this.chb_ServerAll_CheckedChanged);
            // Overrides the designer position with an offset from the grid origin; with the grid
            // at (0,28) the box goes to (7,48).
            this.chbAllServers.Location = new System.Drawing.Point(this.gridServers.Location.X + 7, this.gridServers.Location.Y + 20);
            this.chbAllDatabases.CheckedChanged += new EventHandler(this.chb_DatabaseAll_CheckedChanged);
            this.chbAllDatabases.Location = new System.Drawing.Point(this.gridDatabases.Location.X + 7, this.gridDatabases.Location.Y + 20);
        }

        /// <summary>
        /// Unsubscribes from the query manager so it no longer calls into this control; safe to
        /// call when no manager is set.
        /// </summary>
        protected virtual void DoneControl()
        {
            if (_dbManager != null)
            {
                _dbManager.SystemQueryProcessed -= _dbManager_SystemQueryProcessed;
                _dbManager = null;
            }
        }

        protected virtual void Localization()
        {
            this.lbl_SQLServers.TextID = 284310;
            this.lbl_Databases.TextID = 284311;
        }

        /// <summary>
        /// Stores the new path on the server before raising BackupPathChanged, so handlers see the
        /// updated value.
        /// </summary>
        protected void OnBackupPathChanged(ObbenixSQLServer server, string path)
        {
            server.BackupPath = path;
            BackupPathChanged?.Invoke(server);
        }
        
        #endregion Protected Methods

        #region Events

        public event Action<ObbenixSQLServer> BackupPathChanged;
        #endregion Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Text IDs are applied only at run time, not in the designer.
            if (!this.DesignMode)
                Localization();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Gives the server panel a quarter of the height, e.g. 480 gives 120, replacing the
            // designer's 240. The zero check avoids setting a zero distance while the control is
            // collapsed.
            if (Height > 0 && splitContainer != null)
                splitContainer.SplitterDistance = Height / 4;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Runs after the designer components are disposed, detaching from the query
                // manager.
                DoneControl();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the server box to every server and to each of its selectable databases, then
        /// rebuilds the database grid so rows appear or vanish with their servers.
        /// </summary>
        private void chb_ServerAll_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            // The database box is mirrored under the lock so its own handler does not loop over
            // the rows that FillDatabases is about to replace.
            locker.Lock();
            chbAllDatabases.Checked = chbAllServers.Checked;
            locker.Unlock();

            gridServers.BeginUpdate();
            gridServers.SelectedRow = null;

            foreach (TzRow row in gridServers.Rows)
            {
                ObbenixSQLServer server = row.Tag as ObbenixSQLServer;
                row["checked"].Value = server.Checked = chbAllServers.Checked;

                foreach (var db in server.Databases)
                {
                    if (db.Selectable)
                        db.Checked = server.Checked;
                }
            }

            gridServers.EndUpdate();

            FillDatabases();
        }

        /// <summary>
        /// Changes only the selectable databases now in the grid; databases of unchecked servers
        /// are not shown, so they keep their state.
        /// </summary>
        private void chb_DatabaseAll_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked)
                return;

            gridDatabases.BeginUpdate();

            foreach (TzRow row in gridDatabases.Rows)
            {
                DradeRen db = row.Tag as DradeRen;
                if (db.Selectable)
                    row["checked"].Value = db.Checked = chbAllDatabases.Checked;
            }

            gridDatabases.EndUpdate();
        }

        protected virtual void _dbManager_SystemQueryProcessed(TzQuery query)
        {
        }

        protected virtual void gridServers_SelectedIndexChanged(TzRow row)
        {
        }

        /// <summary>
        /// A check change updates the server and rebuilds the database list with autoCheck false. A
        /// backup path edit is trimmed and passed on through OnBackupPathChanged.
        /// </summary>
        protected virtual void gridServers_AfterRowEdited(TzRow row, string columnName)
        { 
            if (row == gridServers.RowSearch)
                return;

            ObbenixSQLServer server = row.Tag as ObbenixSQLServer;

            if (columnName == "checked")
            {
                server.Checked = row[columnName].BoolValue;
                FillDatabases(autoCheck: false);
            }
            else if (columnName == "backupPath")
            {
                OnBackupPathChanged(server, row["backupPath"].StringTrimValue);
            }
        }

        protected virtual void gridServers_MouseClick(object sender, MouseEventArgs e)
        {
        }

        protected virtual void gridDatabases_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName) 
        {
            if (row == gridDatabases.RowSearch)
                return;
        }

        /// <summary>
        /// Writes a database's check cell back to its object and updates both check-all boxes to
        /// match.
        /// </summary>
        protected virtual void gridDatabases_AfterRowEdited(TzRow row, string columnName) 
        {
            if (row == gridDatabases.RowSearch)
                return;

            if (columnName == "checked")
            {
                DradeRen db = row.Tag as DradeRen;
                db.Checked = row["checked"].BoolValue;
                Evaluate_chbAll_Value();
            }
        }

        protected virtual void gridDatabases_SelectedIndexChanged(TzRow row)
        {
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds a horizontal split with the server label, grid and box on top and the database
        /// ones below; panel_Options is docked at the bottom with zero height.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.chbAllServers = new PelriDor.TzCheckBox();
            this.gridServers = new PelriDor.TzGrid();
            this.lbl_SQLServers = new PelriDor.TzLabel();
            this.chbAllDatabases = new PelriDor.TzCheckBox();
            this.gridDatabases = new PelriDor.TzGrid();
            this.lbl_Databases = new PelriDor.TzLabel();
            this.panel_Options = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.chbAllServers);
            this.splitContainer.Panel1.Controls.Add(this.gridServers);
            this.splitContainer.Panel1.Controls.Add(this.lbl_SQLServers);
            this.splitContainer.Panel2.Controls.Add(this.chbAllDatabases);
            this.splitContainer.Panel2.Controls.Add(this.gridDatabases);
            this.splitContainer.Panel2.Controls.Add(this.lbl_Databases);
            this.splitContainer.Size = new System.Drawing.Size(640, 480);
            this.splitContainer.SplitterDistance = 240;
            this.splitContainer.TabIndex = 2;
            // 
            // chbAllServers
            // 
            this.chbAllServers.AutoSize = true;
            this.chbAllServers.Location = new System.Drawing.Point(4, 46);
            this.chbAllServers.Name = "chbAllServers";
            this.chbAllServers.Size = new System.Drawing.Size(15, 14);
            this.chbAllServers.TabIndex = 2;
            this.chbAllServers.TabStop = false;
            this.chbAllServers.TextID = 0;
            this.chbAllServers.UseVisualStyleBackColor = true;
            // 
            // gridServers
            // 
            this.gridServers.ActivateFirstCellOnEnter = true;
            this.gridServers.AllowDelete = false;
            this.gridServers.AllowDrop = true;
            this.gridServers.AllowFiltering = true;
            this.gridServers.AllowMultiSelect = false;
            this.gridServers.BackColor = System.Drawing.Color.White;
            this.gridServers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridServers.CanAddNewRow = false;
            this.gridServers.CanSearch = true;
            this.gridServers.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridServers.ConfigActive = true;
            this.gridServers.ConfirmDelete = true;
            this.gridServers.CopyCellVisibleWhenCreateNewRow = false;
            this.gridServers.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridServers.DoNotShowCaptionCreateNewRow = false;
            this.gridServers.FirstVisibleRowNumber = 0;
            this.gridServers.LineColor = System.Drawing.Color.LightGray;
            this.gridServers.Location = new System.Drawing.Point(0, 28);
            this.gridServers.Name = "gridServers";
            this.gridServers.ReadOnly = false;
            this.gridServers.RowsCount = 0;
            this.gridServers.RowsCountToSendRequest = 5;
            this.gridServers.ShowExportExcel = true;
            this.gridServers.Size = new System.Drawing.Size(640, 212);
            this.gridServers.Sortable = true;
            this.gridServers.TabIndex = 1;
            this.gridServers.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridServers.VirtualSorting = false;
            // 
            // lbl_SQLServers
            // 
            this.lbl_SQLServers.AutoEllipsis = true;
            this.lbl_SQLServers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_SQLServers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_SQLServers.Location = new System.Drawing.Point(0, 0);
            this.lbl_SQLServers.Name = "lbl_SQLServers";
            this.lbl_SQLServers.Size = new System.Drawing.Size(640, 28);
            this.lbl_SQLServers.TabIndex = 0;
            this.lbl_SQLServers.Text = "SQL Servers";
            this.lbl_SQLServers.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_SQLServers.TextID = 0;
            this.lbl_SQLServers.TooltipText = "";
            // 
            // chbAllDatabases
            // 
            this.chbAllDatabases.AutoSize = true;
            this.chbAllDatabases.Location = new System.Drawing.Point(4, 46);
            this.chbAllDatabases.Name = "chbAllDatabases";
            this.chbAllDatabases.Size = new System.Drawing.Size(15, 14);
            this.chbAllDatabases.TabIndex = 2;
            this.chbAllDatabases.TabStop = false;
            this.chbAllDatabases.TextID = 0;
            this.chbAllDatabases.UseVisualStyleBackColor = true;
            // 
            // gridDatabases
            // 
            this.gridDatabases.ActivateFirstCellOnEnter = true;
            this.gridDatabases.AllowDelete = false;
            this.gridDatabases.AllowDrop = true;
            this.gridDatabases.AllowFiltering = true;
            this.gridDatabases.AllowMultiSelect = false;
            this.gridDatabases.BackColor = System.Drawing.Color.White;
            this.gridDatabases.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridDatabases.CanAddNewRow = false;
            this.gridDatabases.CanSearch = true;
            this.gridDatabases.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridDatabases.ConfigActive = true;
            this.gridDatabases.ConfirmDelete = true;
            this.gridDatabases.CopyCellVisibleWhenCreateNewRow = false;
            this.gridDatabases.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridDatabases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDatabases.DoNotShowCaptionCreateNewRow = false;
            this.gridDatabases.FirstVisibleRowNumber = 0;
            this.gridDatabases.LineColor = System.Drawing.Color.LightGray;
            this.gridDatabases.Location = new System.Drawing.Point(0, 28);
            this.gridDatabases.Name = "gridDatabases";
            this.gridDatabases.ReadOnly = false;
            this.gridDatabases.RowsCount = 0;
            this.gridDatabases.RowsCountToSendRequest = 5;
            this.gridDatabases.ShowExportExcel = true;
            this.gridDatabases.Size = new System.Drawing.Size(640, 208);
            this.gridDatabases.Sortable = true;
            this.gridDatabases.TabIndex = 1;
            this.gridDatabases.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridDatabases.VirtualSorting = false;
            // 
            // lbl_Databases
            // 
            this.lbl_Databases.AutoEllipsis = true;
            this.lbl_Databases.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Databases.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Databases.Location = new System.Drawing.Point(0, 0);
            this.lbl_Databases.Name = "lbl_Databases";
            this.lbl_Databases.Size = new System.Drawing.Size(640, 28);
            this.lbl_Databases.TabIndex = 0;
            this.lbl_Databases.Text = "Databases";
            this.lbl_Databases.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_Databases.TextID = 0;
            this.lbl_Databases.TooltipText = "";
            // 
            // panel_Options
            // 
            this.panel_Options.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_Options.Location = new System.Drawing.Point(0, 480);
            this.panel_Options.Name = "panel_Options";
            this.panel_Options.Size = new System.Drawing.Size(640, 0);
            this.panel_Options.TabIndex = 3;
            // 
            // TzSqlServerDBControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panel_Options);
            this.Name = "TzSqlServerDBControl";
            this.Size = new System.Drawing.Size(640, 480);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Protected so derived classes can add columns and options to these controls.
        /// </summary>
        protected System.Windows.Forms.SplitContainer splitContainer;
        protected PelriDor.TzCheckBox chbAllServers;
        protected PelriDor.TzGrid gridServers;
        protected PelriDor.TzLabel lbl_SQLServers;
        protected PelriDor.TzCheckBox chbAllDatabases;
        protected PelriDor.TzGrid gridDatabases;
        protected PelriDor.TzLabel lbl_Databases;
        protected System.Windows.Forms.Panel panel_Options;
    }
}
