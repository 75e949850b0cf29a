/*
 * Lets the user pick clients listed in a DataSet, give each a target database, and send one
 * migration command per client through the manager. ShowDialog must be called first: it stores the
 * manager, reads the database list and client table, and fills gridFrom with each client's current
 * placement, pre-checking clients whose GUIDs were passed. AddClients and btn_From_Click move
 * clients between gridFrom and gridTo, and each Client and the row showing it point at each other
 * through their Tag fields. A shared dbManagementControl, hosted in a separate settings dialog,
 * supplies the target instance and database for every move and reconfiguration. btn_Migrate_Click
 * runs the queued clients one at a time and returns each success to gridFrom with its new database
 * and GUID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using PelvaTor;
using PelriDor;
using TelbeNix.Controls;
using IxtaVik;

//---------------------------------------------------------------------------
namespace AlmeDex
{
public partial class TzFormDBClientMigration : TzForm
{
    public override TzHelpTopic HelpTopic
    {
        get { return TzHelpTopic.ClientDataBaseMigration; }
    }

    /// <summary>
    /// Assigned in ShowDialog; OnShowed, OnClosing and the migration loop call it, so the form must
    /// be opened through that overload.
    /// </summary>
    TzBaseClientManager manager;
    /// <summary>
    /// Set by OnClosing when the user cancels a running migration; btn_Migrate_Click checks it
    /// before each client and stops the loop.
    /// </summary>
    bool isExit;

    /// <summary>
    /// Log and progress panel created on each ShowDialog call in the lower split panel; it receives
    /// the migration begin and end messages and is disposed in DoneForm.
    /// </summary>
    TzImportProtocol importControl;

    //---------------------------------------------------------------------------
    TzFormDBClientMigrate form;
    /// <summary>
    /// Taken from the settings dialog in InitForm; its current settings become the target of every
    /// client moved or reconfigured, so several handlers reload it from a client's database before
    /// the dialog opens.
    /// </summary>
    DBManagementControl dbManagementControl;
    /// <summary>
    /// Clients preselected by GUID in ShowDialog; OnShowed moves them straight into gridTo.
    /// </summary>
    List<Client> migrateClients = new List<Client>();

    /// <summary>
    /// Locked while ShowDialog fills gridFrom and released before the dialog opens.
    /// </summary>
    TzEventLocker lockControl = new TzEventLocker(true, null);

    //---------------------------------------------------------------------------
    internal class Client
    {
        /// <summary>
        /// Replaced after a successful migration by the GUID returned in the ImportInfo table.
        /// </summary>
        public Guid clientGUID;
        public string name;
        public string code;
        /// <summary>
        /// Current database, resolved from the DB settings by the row's dbID; after a migration it
        /// takes the former dbNew.
        /// </summary>
        public DradeRen db;
        /// <summary>
        /// Target while the client sits in gridTo; it is null whenever the client is in gridFrom,
        /// whether never queued, moved back or already migrated.
        /// </summary>
        public DradeRen dbNew;
        /// <summary>
        /// Sent with the migration request; true when the target name was generated or is not found
        /// on the target instance.
        /// </summary>
        public bool isNew;
        /// <summary>
        /// Row that currently shows this client, in whichever grid; every move replaces it, and
        /// that row's own Tag points back here.
        /// </summary>
        public Object Tag;

        //---------------------------------------------------------------------------
        public Client(DataRow dr)
        {
            // The direct casts throw if a column holds DBNull, so every client row needs a GUID, a
            // name and a code value.
            clientGUID = (Guid)dr["clientGUID"];
            name = (string)dr["name"];
            code = (string)dr["code"];
            isNew = false;
        }
          //---------------------------------------------------------------------------
        public override string ToString()
        {
            // A code of "A7" and a name of "Shop" give "A7 - Shop"; a null or empty code gives
            // only the name. This text fills the client column of both grids.
            if (!string.IsNullOrEmpty(code))
                return code + " - " +  name;
            return name;
        }
    }

    //---------------------------------------------------------------------------
    public TzFormDBClientMigration() : base()
    {
    }
    //---------------------------------------------------------------------------
    protected override void InitForm()
    {
        base.InitForm();

        InitializeComponent();

        TzColumn column;

        // The checkbox column also serves as the grid's select-all column.
        column = new TzColumn("checked", "");
        column.Width = 20;
        column.AllowResize = true;
        column.EditControl = new TzGridCheckBox();
        gridFrom.Columns.Add(column);

        gridFrom.SelectAllColumn = column;
        // For each row, while the control still has no SQL instance, loads that client's database
        // settings and selects the new-database entry.
        gridFrom.SelectAllClicked += (checkedAll) =>
        {
            foreach (TzRow row in gridFrom.Rows)
            {
                if (string.IsNullOrEmpty(dbManagementControl.SqlInstance))
                {
                    Client client = (Client)row.Tag;

                    dbManagementControl.Settings = client.db;
                    dbManagementControl.DataBase = (new NewDatabaseItem()).ToString();
                }
            }
        };

        column = new TzColumn("client", "Client");
        column.Width = 160;
        column.AllowEdit = true;
        gridFrom.Columns.Add(column);

        // Instance and database combos get the distinct sorted names found among the clients in
        // ShowDialog, while each row's own cells are set read-only there.
        column = new TzColumn("instance", "Instance");
        column.Width = 160;
        column.AllowEdit = true;
        column.EditControl = new TzGridComboBox();
        gridFrom.Columns.Add(column);

        column = new TzColumn("db", "Database");
        column.Width = 160;
        column.AllowEdit = true;
        column.EditControl = new TzGridComboBox();
        gridFrom.Columns.Add(column);

        gridFrom.Name = "MigrationGridFrom";
        gridFrom.CanAddNewRow = false;
        gridFrom.CanSearch = true;
        gridFrom.AllowFiltering = true;
        gridFrom.AfterRowEdited += GridFrom_AfterRowEdited;

        //---------------------------------------------------------------------------
        column = new TzColumn("checked", "");
        column.Width = 20;
        column.AllowResize = true;
        column.EditControl = new TzGridCheckBox();
        gridTo.Columns.Add(column);

        gridTo.SelectAllColumn = column;

        column = new TzColumn("client", "Client");
        column.Width = 160;
        column.AllowEdit = true;
        gridTo.Columns.Add(column);

        TzGridComboBox cb;

        // DropDownList limits the choice to listed instances and databases;
        // GridTo_BeforeRowEditing refills both lists before each edit.
        cb = new TzGridComboBox();
        cb.DropDownStyle = ComboBoxStyle.DropDownList;

        column = new TzColumn("instance", "Instance");
        column.Width = 160;
        column.AllowEdit = true;
        column.EditControl = cb;

        gridTo.Columns.Add(column);

        cb = new TzGridComboBox();
        cb.DropDownStyle = ComboBoxStyle.DropDownList;

        column = new TzColumn("db", "Database");
        column.Width = 160;
        column.AllowEdit = true;
        column.EditControl = cb;

        gridTo.Columns.Add(column);

        // The "..." column opens the settings dialog for the selected row through
        // Gtbtn_ButtonClicked.
        TzGridButton gtbtn = new TzGridButton();
        gtbtn.Text = "...";
        gtbtn.Click += Gtbtn_ButtonClicked;

        column = new TzColumn("dbSettings", "...");
        column.Width = 26;
        column.AllowEdit = true;
        column.AllowResize = false;
        column.EditControl = gtbtn;
        column.TextAlign = HorizontalAlignment.Center;

        gridTo.Columns.Add(column);

        gridTo.Name = "MigrationGridTo";
        gridTo.CanAddNewRow = false;
        gridTo.CanSearch = true;
        gridTo.AllowFiltering = true;
        gridTo.BeforeRowEditing += GridTo_BeforeRowEditing;
        gridTo.AfterRowEdited += GridTo_AfterRowEdited;


        //---------------------------------------------------------------------------
        form = new TzFormDBClientMigrate();
        form.Name = "FormDBClientMigrate";

        //---------------------------------------------------------------------------
        dbManagementControl = form.DBManagementControl;
        // The target choice hides system databases and allows creating a database but not deleting
        // or restoring one.
        dbManagementControl.HideSysDatabases = true;
        dbManagementControl.CanCreateDB = true;
        dbManagementControl.CanDeleteDB = false;
        dbManagementControl.CanRestoreBackupDB = false;
     }
    //---------------------------------------------------------------------------
    protected override void DoneForm()
    {
        base.DoneForm();

        if (importControl != null)
        {
            importControl.Dispose();
            importControl = null;
        }

        if (form != null)
        {
            form.Dispose();
            form = null;
        }
    }
    //---------------------------------------------------------------------------
    protected override void OnShowed(EventArgs e)
    {
        base.OnShowed(e);

        manager.AllowHandle(btn_Close);
        manager.AllowHandle(splitContainerMain);

        // Preselected clients go straight to gridTo: the control is loaded from the first one's
        // database with the new-database entry chosen, then AddClients shows the settings dialog
        // for all of them.
        if (migrateClients.Count > 0)
        {
            dbManagementControl.Settings = migrateClients[0].db;
            dbManagementControl.DataBase = (new NewDatabaseItem()).ToString();

            AddClients(migrateClients);
        }
    }
    //---------------------------------------------------------------------------
    protected override void Localization()
    {
        base.Localization();

        TextID = 284316;
        btn_Migrate.TextID = 284317;
    }

    //---------------------------------------------------------------------------
    protected override void OnClosing(CancelEventArgs e)
    {
        // Closing during a migration needs two confirmations: one to abort, then, once processing
        // has stopped, one to close.
        if (manager.IsProcessing)
        {
            if (MessageBox.Show(this,
                    TzLocalization.CreateText(284318, "Cancel migration?"),
                    TzLocalization.CreateToolTipText(284318, "Cancel migration"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }

            importControl.Log.AppendText("Cancel migration...");

            // isExit stops btn_Migrate_Click before its next client, while AbortNow is sent to the
            // manager for the request in progress.
            isExit = true;
            manager.AbortNow();

            // Polls every 100 ms until processing stops, calling DoEvents so the form keeps
            // handling messages meanwhile.
            while (manager.IsProcessing)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }

            importControl.Log.AppendText("Migration cancelled");

            if (MessageBox.Show(this,
                    TzLocalization.CreateText(284319, "Close form?"),
                    TzLocalization.CreateToolTipText(284319, "DB migration"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }

        }

        base.OnClosing(e);
    }
    //---------------------------------------------------------------------------
    public DialogResult ShowDialog(IWin32Window owner, TzBaseClientManager manager, DataSet ds, DradeRen db, 
        List<Guid> clientGUIDs = null, DradeRen migrateDB = null)
    {
        // The control runs its queries through the same manager, so the manager must implement
        // IDBQueryManager or this cast throws.
        dbManagementControl.manager = (IDBQueryManager)manager;

        lockControl.Lock();
        this.manager = manager;

        importControl = new TzImportProtocol(manager);
        importControl.Dock = DockStyle.Fill;

        splitContainerMain.Panel2.Controls.Add(importControl);
        importControl.BringToFront();

        // dbSet and instSet collect distinct names for the gridFrom combo lists; guidSet stays
        // null when no GUIDs are passed, so nothing is pre-checked.
        HashSet<string> dbSet = new HashSet<string>();
        HashSet<string> instSet = new HashSet<string>();
        HashSet<Guid> guidSet = null;

        migrateClients.Clear();

        if (clientGUIDs != null)
        {
            guidSet = new HashSet<Guid>(clientGUIDs);
        }

        // The DB table's first cell holds the settings as XML; databases are keyed by ID, so a
        // duplicate ID makes Add throw, and a client whose dbID is not listed makes the lookup
        // below throw.
        TzDBSettings dbSettings = TzSettings.FromXML<TzDBSettings>(ds.Tables["DB"].Rows[0][0].ToString());
        Dictionary<string, DradeRen> dbList = new Dictionary<string, DradeRen>();

        foreach (DradeRen dbItem in dbSettings.Databases)
            dbList.Add(dbItem.ID, dbItem);

        DataTable dtClients = ds.Tables["Client"];
        List<TzRow> rows = new List<TzRow>();

        foreach (DataRow dr in dtClients.Rows)
        {
            Client client = new Client(dr);

            client.db = dbList[dr["dbID"].ToString()];

            TzRow row = gridFrom.NewRow();

           // Row and client reference each other; every later move uses client.Tag to find the row
           // to remove.
           row.Tag = client;
            client.Tag = row;

            row["checked"].Editable = true;
            row["client"].Editable = false;
            row["client"].Value = client.ToString();

            row["db"].Editable = false;
            row["db"].Value = client.db.Database;

            row["instance"].Editable = false;
            row["instance"].Value = client.db.Instance;

            rows.Add(row);

            if (!dbSet.Contains(client.db.Database))
                dbSet.Add(client.db.Database);

            if (!instSet.Contains(client.db.Instance))
                instSet.Add(client.db.Instance);

            // Preselected clients are checked and queued, and the first one reached also seeds the
            // control's SQL instance when none is set yet.
            if (guidSet != null && guidSet.Contains(client.clientGUID))
            {
                row["checked"].Value = true;
                migrateClients.Add(client);
                if (string.IsNullOrEmpty(dbManagementControl.SqlInstance))
                    dbManagementControl.SqlInstance = row["instance"].StringTrimValue;
            }
        }

        List<string> dbs = dbSet.ToList();
        dbs.Sort();

        TzGridComboBox cb;

        cb = gridFrom.Columns["db"].EditControl as TzGridComboBox;

        foreach (string dbName in dbs)
            cb.Items.Add(dbName);


        List<string> instances = instSet.ToList();
        instances.Sort();

        cb = gridFrom.Columns["instance"].EditControl as TzGridComboBox;

        foreach (string inst in instances)
            cb.Items.Add(inst);


        // Rows are added in one batch after the combo lists are filled.
        gridFrom.Rows.AddRange(rows);

        lockControl.Unlock();

        // A passed migrateDB becomes the control's settings, though OnShowed replaces them with
        // the first preselected client's database when there is one.
        if (migrateDB != null)
            dbManagementControl.Settings = migrateDB;

        return base.ShowDialog(owner);
    }
    //---------------------------------------------------------------------------
    void AddClients(List<Client> clients)
    {
        // Moves clients from gridFrom to gridTo after one trip through the settings dialog; an
        // empty list only shows a warning, and cancelling the dialog leaves both grids unchanged.
        if (clients.Count == 0)
        {
            MessageBox.Show(this,
                TzLocalization.CreateText(284320, "Select client(s) to migration first"),
                TzLocalization.CreateToolTipText(284320, "Client Database Migration"),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        // The dialog is shown once for the whole batch, so every client's dbNew is built from the
        // same chosen settings.
        form.ShowDialog(this);

        if (form.Cancelled)
            return;


        gridFrom.BeginUpdate();
        gridTo.BeginUpdate();

        try
        {
            List<TzRow> rows = new List<TzRow>();

            foreach (Client client in clients)
            {
                client.dbNew = new DradeRen(dbManagementControl.DB, false, false);

                // When the control asks for generated names, each client gets its own name from
                // its name and code and is marked new; otherwise all share the chosen database
                // name and isNew is false.
                if (dbManagementControl.IsGenerateNameNeeded)
                {
                    client.isNew = true;
                    client.dbNew.Database = dbManagementControl.GenerateDBName(client.name, client.code);
                }
                else
                    client.isNew = false;

                TzRow rowTo = gridTo.NewRow();
                // client.Tag still points at the gridFrom row here; it is switched to the new
                // gridTo row, and the checked state and client text carry over.
                TzRow rowFrom = (TzRow)client.Tag;

                client.Tag = rowTo;
                rowTo.Tag = client;

                rowTo["checked"].Editable = true;
                rowTo["checked"].Value = rowFrom["checked"].Value;
                rowTo["client"].Editable = false;
                rowTo["client"].Value = rowFrom["client"].Value;

                rowTo["db"].Value = client.dbNew.Database;
                rowTo["instance"].Value = client.dbNew.Instance;

                rows.Add(rowTo);

                gridFrom.Rows.Remove(rowFrom);
            }

            gridTo.Rows.AddRange(rows);
        }
        finally
        {
            gridFrom.EndUpdate();
            gridTo.EndUpdate();
        }
    }
    //---------------------------------------------------------------------------
    bool Configure(TzRow row)
    {
        // Re-targets one gridTo row: on confirm it rebuilds the client's dbNew from the control
        // and refreshes the db and instance cells; on cancel it returns false with nothing
        // changed. Generated names here come from TzTypesSettings.CreateDbName.
        form.ShowDialog(this);

        if (form.Cancelled)
        {
            return false;
        }

        Client client = (Client)row.Tag;

        client.dbNew = new DradeRen(dbManagementControl.DB, false, false);

        client.isNew = dbManagementControl.IsGenerateNameNeeded;

        if (dbManagementControl.IsGenerateNameNeeded)
            client.dbNew.Database = TzTypesSettings.CreateDbName(client.name, client.code);

        gridTo.BeginUpdate();

        row["db"].Value = client.dbNew.Database;
        row["instance"].Value = client.dbNew.Instance;

        gridTo.EndUpdate();

        return true;

    }
    //---------------------------------------------------------------------------
    void btn_To_Click(object sender, EventArgs e)
    {
        // Collects the checked gridFrom clients; an empty selection gets its warning inside
        // AddClients.
        List<Client> clients = new List<Client>();

        foreach (TzRow row in gridFrom.Rows)
        {
            if (row["checked"].BoolValue)
            {
                var client = (Client)row.Tag;

                clients.Add(client);
            }
        }

        AddClients(clients);
    }
    //---------------------------------------------------------------------------
    void btn_From_Click(object sender, EventArgs e)
    {
        // Moves checked gridTo clients back to gridFrom, dropping their target and showing their
        // original database again.
        List<Client> clients = new List<Client>();

        foreach (TzRow row in gridTo.Rows)
        {
            if (row["checked"].BoolValue)
            {
                var client = (Client)row.Tag;

                clients.Add(client);
            }
        }

        if (clients.Count == 0)
        {
            MessageBox.Show(this,
                TzLocalization.CreateText(284321, "Select client(s) first"),
                TzLocalization.CreateToolTipText(284321, "Client Database Migration"),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        gridFrom.BeginUpdate();
        gridTo.BeginUpdate();

        try
        {
            var rows = new List<TzRow>();

            foreach (Client client in clients)
            {
                client.dbNew = null;

                TzRow rowFrom = gridFrom.NewRow();
                TzRow rowTo = (TzRow)client.Tag;

                client.Tag = rowFrom;
                rowFrom.Tag = client;

                rowFrom["checked"].Value = rowTo["checked"].Value;
                rowFrom["client"].Value = rowTo["client"].Value;
                rowFrom["db"].Value = client.db.Database;
                rowFrom["instance"].Value = client.db.Instance;

                rows.Add(rowFrom);

                gridTo.Rows.Remove(rowTo);
            }

            gridFrom.Rows.AddRange(rows);
        }
        finally
        {
            gridFrom.EndUpdate();
            gridTo.EndUpdate();
        }
    }
    //---------------------------------------------------------------------------
    void btn_Migrate_Click(object sender, EventArgs e)
    {
        // Only checked gridTo rows are migrated; unchecked ones stay queued.
        List<Client> clients = new List<Client>();

        foreach (TzRow row in gridTo.Rows)
        {
            if (row["checked"].BoolValue)
            {
                var client = (Client)row.Tag;

                clients.Add(client);
            }
        }

        if (clients.Count == 0)
        {
            MessageBox.Show(this,
                TzLocalization.CreateText(284320, "Select client(s) to migration first"),
                TzLocalization.CreateToolTipText(284320, "Client Database Migration"),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        // The move and migrate controls stay disabled until the loop ends, and the finally block
        // enables them again even after an early return or exception.
        tableLayoutPanelCenter.Enabled = btn_From.Enabled = btn_To.Enabled = btn_Migrate.Enabled = false;

        try
        {
            isExit = false;

            // i advances only on failure, because a success removes the client from the list. With
            // A, B and C where B fails: A succeeds at i=0 leaving [B, C], B fails and i becomes 1,
            // C succeeds leaving [B], and the loop ends with each client tried once.
            for (int i = 0; i < clients.Count;)
            {
                // Stops when OnClosing has cancelled the migration or the form is no longer shown.
                if (isExit || !Visible || IsDisposed)
                    return;

                Client client = clients[i];
                TzRow rowTo = (TzRow)client.Tag;

                gridTo.SelectedRow = rowTo;

                importControl.MigrateBegin(client.name, client.dbNew.ID);

                using (TzQuery query = new TzQuery())
                {
                    query.Cmd = TzCommand.ClientMigrateDBBegin;

                    // The request carries one Settings row: the client GUID, the target settings
                    // as XML, and whether the database is to be created.
                    DataTable table = query.DS.Tables.Add("Settings");

                    table.Columns.Add("clientGUID", typeof(Guid));
                    table.Columns.Add("dbSettings", typeof(string));
                    table.Columns.Add("isNew", typeof(bool));

                    table.Rows.Add(new object[] { client.clientGUID, DradeRen.ToXML(client.dbNew), client.isNew });

                    importControl.Clear();

                    // ImportProcess is passed to ProcessQuery and is also called once after it
                    // returns, before the result is read and logged.
                    using (TzQuery q = manager.ProcessQuery(query, false, importControl.ImportProcess))
                    {
                        importControl.ImportProcess();

                        var result = q.Result;

                        importControl.MigrateBeginEnd(client.name, client.dbNew.ID, result, q.GetErrorMessage(true));

                        if (result == TzCommandError.NoError)
                        {
                            // On success the ImportInfo table supplies the client's new GUID; the
                            // client returns to gridFrom with the target as its db and dbNew
                            // cleared.
                            DataTable importInfo = q.DS.Tables["ImportInfo"];

                            var rowFrom = gridFrom.NewRow();

                            client.Tag = rowFrom;
                            client.clientGUID = (Guid)importInfo.Rows[0]["clientGUID"];
                            client.db = client.dbNew;
                            client.dbNew = null;

                            rowFrom.Tag = client;

                            // The check is inverted, so a client that was checked for migration
                            // shows unchecked in gridFrom.
                            rowFrom["checked"].Value = !rowTo["checked"].BoolValue;
                            rowFrom["client"].Value = rowTo["client"].Value;
                            rowFrom["db"].Value = client.db.Database;
                            rowFrom["instance"].Value = client.db.Instance;

                            gridTo.Rows.Remove(rowTo);

                            gridFrom.Rows.Add(rowFrom);

                            clients.RemoveAt(i);
                        }
                        else
                            i++;
                    }
                }

            }
        }
        finally
        {
            tableLayoutPanelCenter.Enabled = btn_From.Enabled = btn_To.Enabled = btn_Migrate.Enabled = true;
        }
    }
    //---------------------------------------------------------------------------
    private void GridFrom_AfterRowEdited(TzRow row, string columnName)
    {
        // Checking a row while the control has no SQL instance loads that client's database into
        // the control, so the settings dialog starts from the client's current settings.
        if (columnName == "checked" &&
            row["checked"].BoolValue &&
            string.IsNullOrEmpty(dbManagementControl.SqlInstance))
        {
            Client client = (Client)row.Tag;

            dbManagementControl.Settings = client.db;
            dbManagementControl.DataBase = (new NewDatabaseItem()).ToString();
        }

    }
    //---------------------------------------------------------------------------
    void GridTo_BeforeRowEditing(GridEventArgs args, TzRow row, string columnName)
    {
        TzGridComboBox instances, databases;
        string inst, db;
        HashSet<string> dbSet;

        // Both lists are rebuilt before every edit, from the control's instances and from the
        // databases on the row's current instance.
        instances = (gridTo.Columns["instance"].EditControl as TzGridComboBox);
        inst = row["instance"].StringTrimValue;

        instances.Items.Clear();

        foreach (string instName in dbManagementControl.Instances)
        {
            instances.Items.Add(instName);
        }

        databases = (gridTo.Columns["db"].EditControl as TzGridComboBox);
        db = row["db"].StringTrimValue;

        databases.Items.Clear();

        dbSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (string dbName in dbManagementControl.DatabasesFrom(inst))
        {
            databases.Items.Add(dbName);
            dbSet.Add(dbName);
        }

        // The row's current database is appended when not found case-insensitively, so a name that
        // does not exist yet, such as a generated one, stays selectable.
        if (!dbSet.Contains(db))
            databases.Items.Add(db);
    }
    //---------------------------------------------------------------------------
    void GridTo_AfterRowEdited(TzRow row, string columnName)
    {
        if (columnName == "db")
        {
            var client = (Client)row.Tag;

            // Picking the new-database entry replaces it with a name generated from the client's
            // name and code.
            if (row["db"].StringTrimValue == new NewDatabaseItem().ToString())
            {
                gridTo.BeginUpdate();
                row["db"].Value = TzTypesSettings.CreateDbName(client.name, client.code);
                gridTo.EndUpdate();
            }

            client.dbNew.Database = row["db"].StringTrimValue;
            // isNew follows whether the name exists on the row's instance, ignoring case: picking
            // "Sales" where "SALES" is listed gives false, a generated name not yet present gives
            // true.
            client.isNew = !dbManagementControl.DatabasesFrom(row["instance"].StringTrimValue).Contains(client.dbNew.Database, StringComparer.OrdinalIgnoreCase);
        }
        else if (columnName == "instance")
        {
            // A changed instance also becomes the control's SQL instance; if that instance lists
            // no databases, Configure opens the settings dialog for the row.
            string inst = row["instance"].StringTrimValue;

            dbManagementControl.SqlInstance = inst;

            ((Client)row.Tag).dbNew.Instance = inst;

            if (dbManagementControl.DatabasesFrom(inst).Count == 0)
                Configure(row);
        }
    }
    //---------------------------------------------------------------------------
    void btn_Close_Click(object sender, EventArgs e)
    {
        Close();
    }
    //---------------------------------------------------------------------------
    void Gtbtn_ButtonClicked(object sender, EventArgs e)
    {
        // Loads the selected row's dbNew into the control first, so the dialog opens on this row's
        // current target and not on the last settings used.
        Client client = (Client)gridTo.SelectedRow.Tag;

        dbManagementControl.Settings = client.dbNew;

        Configure(gridTo.SelectedRow);
    }
}
}
