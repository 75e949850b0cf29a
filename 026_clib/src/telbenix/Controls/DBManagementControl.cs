using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace TelbeNix.Controls
{
    /// <summary>
    /// Eintrag "neue Datenbank" in der Datenbankliste.
    /// </summary>
    public class NewDatabaseItem
    {
        public override string ToString()
        {
            return TzLocalization.CreateText(520157, "<New Database>");
        }
    }

    /// <summary>Eine Datenbank (z.B. gelöscht) als Ereignis.</summary>
    public delegate void DradeRenEventHandler(DradeRen db);

    /// <summary>Fehlerzustand des Controls geändert.</summary>
    public delegate void ErrorStateChangedEventHandler(object sender, bool errorExist);

    /// <summary>
    /// Auswahl von SQL-Server-Instanz, Anmeldung und Datenbank; fragt Instanzen und Datenbanken über den
    /// Server ab (manager: ein IQueryManager, der auch IDBQueryManager ist, z.B. der Server-Client oder der Agent).
    /// </summary>
    public class DBManagementControl : UserControl
    {
        #region Felder
        public IQueryManager manager;
        public ToolStripStatusLabel label;
        public ToolStripProgressBar progressBar;

        public event NullEventHandler OnBeforeCheckDB;
        /// <summary>Gewählte Datenbank geändert: true, wenn es eine neue (noch nicht bestehende) ist.</summary>
        public event Bool2EventHandler OnDataBaseChanged;
        /// <summary>Das Control wartet auf den Server (true) oder ist wieder frei (false).</summary>
        public event Bool2EventHandler OnLockedChanged;
        /// <summary>Eine Datenbank wurde wiederhergestellt (die Liste ist neu zu lesen).</summary>
        public event Bool2EventHandler OnDataBaseRestored;
        /// <summary>Die Abfrage beim Server meldete einen Fehler (true) oder keinen mehr (false).</summary>
        public event ErrorStateChangedEventHandler OnErrorStateChanged;
        /// <summary>Eine Datenbank wurde über das Control gelöscht.</summary>
        public event DradeRenEventHandler OnDatabaseDeleted;

        /// <summary>Die Datenbankeinstellungen des Servers (TzFormCreateDB übergibt sie).</summary>
        public TzDBSettings dbSettings;

        private TzLabel lbl_Instance;
        private TzComboBox cb_Instance;
        private TzCheckBox chb_SSPI;
        private TzLabel lbl_Login;
        private TzTextBox tb_Login;
        private TzLabel lbl_Password;
        private TzTextBox tb_Password;
        private TzLabel lbl_Database;
        private TzComboBox cb_Database;
        private TzButton btn_Refresh;
        private TzButton btn_CreateDB;
        private TzButton btn_DeleteDB;

        private DradeRen settings = new DradeRen();
        private bool withNewDB = true;
        // Datenbanken je SQL-Instanz, wie der Server sie zuletzt gemeldet hat
        private readonly Dictionary<string, List<string>> databasesByInstance = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private List<string> instances;
        // zuletzt gemeldet: Datenordner der Instanz und ob der SQL-Server auf diesem Rechner läuft
        private string dataPath = string.Empty;
        private bool isLocal = true;
        private bool errorState;
        #endregion

        public DBManagementControl()
        {
            InitializeComponent();
        }

        #region Eigenschaften
        private IDBQueryManager DBManager
        {
            get { return manager as IDBQueryManager; }
        }

        public bool WithNewDB
        {
            get { return withNewDB; }
            set { withNewDB = value; FillDatabases(SqlInstance); }
        }

        public bool HideSysDatabases { get; set; }

        public bool CanCreateDB
        {
            get { return btn_CreateDB.Visible; }
            set { btn_CreateDB.Visible = value; }
        }

        public bool CanDeleteDB
        {
            get { return btn_DeleteDB.Visible; }
            set { btn_DeleteDB.Visible = value; }
        }

        public bool CanRestoreBackupDB { get; set; }

        /// <summary>Datenbankauswahl sichtbar (false: nur Instanz und Anmeldung, z.B. Verbindungsprüfung).</summary>
        public bool DatabasesVisible
        {
            get { return cb_Database.Visible; }
            set { lbl_Database.Visible = cb_Database.Visible = btn_Refresh.Visible = value; }
        }

        /// <summary>Datenordner des SQL-Servers, wie der Server ihn zur zuletzt abgefragten Instanz meldet.</summary>
        public string DataPath
        {
            get { return dataPath; }
        }

        /// <summary>Läuft der SQL-Server der zuletzt abgefragten Instanz auf diesem Rechner?</summary>
        public bool IsLocal
        {
            get { return isLocal; }
        }

        /// <summary>Ist eine Datenbank gewählt, die es auf der Instanz noch nicht gibt ("neue Datenbank" oder ein neuer Name)?</summary>
        public bool IsDatabaseNew
        {
            get
            {
                if (IsGenerateNameNeeded)
                    return true;
                List<string> list;
                return databasesByInstance.TryGetValue(SqlInstance, out list) && !list.Contains(DataBase, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>Sicherungsordner, den der Server zur zuletzt abgefragten Instanz meldet.</summary>
        public string BackupPath { get; private set; } = string.Empty;

        public string SqlInstance
        {
            get { return cb_Instance.Text.Trim(); }
            set { cb_Instance.Text = value ?? string.Empty; }
        }

        public string DataBase
        {
            get { return cb_Database.Text.Trim(); }
            set { cb_Database.Text = value ?? string.Empty; }
        }

        public string SqlLogin
        {
            get { return tb_Login.Text.Trim(); }
            set { tb_Login.Text = value ?? string.Empty; }
        }

        public string SqlPassword
        {
            get { return tb_Password.Text; }
            set { tb_Password.Text = value ?? string.Empty; }
        }

        public bool SqlSSPI
        {
            get { return chb_SSPI.Checked; }
            set { chb_SSPI.Checked = value; }
        }

        /// <summary>Die Einstellungen, aus denen die Felder gefüllt werden; beim Lesen mit den Feldwerten.</summary>
        public DradeRen Settings
        {
            get { return DB; }
            set
            {
                settings = value ?? new DradeRen();
                SqlInstance = settings.Instance;
                SqlSSPI = settings.SSPI;
                SqlLogin = settings.Login;
                SqlPassword = settings.Password;
                DataBase = string.IsNullOrEmpty(settings.Database) && withNewDB ? new NewDatabaseItem().ToString() : settings.Database;
            }
        }

        /// <summary>Die Datenbank, wie sie in den Feldern steht.</summary>
        public DradeRen DB
        {
            get
            {
                settings.Instance = SqlInstance;
                settings.SSPI = SqlSSPI;
                settings.Login = SqlLogin;
                settings.Password = SqlPassword;
                settings.Database = IsGenerateNameNeeded ? string.Empty : DataBase;
                return settings;
            }
        }

        /// <summary>Ist "neue Datenbank" gewählt, muss ein Name erzeugt werden.</summary>
        public bool IsGenerateNameNeeded
        {
            get { return string.IsNullOrEmpty(DataBase) || DataBase == new NewDatabaseItem().ToString(); }
        }

        /// <summary>Die SQL-Instanzen der letzten Abfrage.</summary>
        public List<string> Instances
        {
            get
            {
                if (instances == null)
                    RefreshInstances(true);
                return instances ?? new List<string>();
            }
        }
        #endregion

        #region Methoden
        public string GenerateDBName(string name, string code)
        {
            return TzTypesSettings.CreateDbName(name, code);
        }

        /// <summary>Setzt die SQL-Anmeldung aus db und schlägt für die Instanz instanceName eine neue Datenbank vor.</summary>
        public void SetSqlSettings(string instanceName, DradeRen db)
        {
            DradeRen newDB = new DradeRen(db ?? new DradeRen());
            newDB.Instance = db?.Instance ?? newDB.Instance;
            newDB.Login = db?.Login ?? newDB.Login;
            newDB.Password = db?.Password;
            newDB.SSPI = db?.SSPI ?? newDB.SSPI;
            newDB.IncludeTemplateClients = db != null && db.IncludeTemplateClients;
            newDB.Database = TzTypesSettings.CreateDbName(instanceName, null);
            Settings = newDB;
        }

        /// <summary>Fragt die SQL-Instanzen beim Server ab.</summary>
        public void RefreshInstances(bool useCache)
        {
            if (DBManager == null)
                return;
            string msg;
            List<string> list = DBManager.GetSQLInstances(useCache, out msg);
            instances = list ?? new List<string>();
            string current = SqlInstance;
            cb_Instance.Items.Clear();
            foreach (string inst in instances)
                cb_Instance.Items.Add(inst);
            SqlInstance = current;
            ShowState(msg);
        }

        /// <summary>Die Datenbanken einer Instanz (mit den aktuellen Anmeldedaten), über den Server.</summary>
        public List<string> DatabasesFrom(string instance)
        {
            List<string> list;
            if (string.IsNullOrEmpty(instance))
                return new List<string>();
            if (databasesByInstance.TryGetValue(instance, out list))
                return list;

            DradeRen db = new DradeRen(DB);
            db.Instance = instance;
            list = QueryDatabases(db);
            databasesByInstance[instance] = list;
            return list;
        }

        /// <summary>Die SQL-Server, die der Server kennt, mit den Anmeldedaten dieses Controls.</summary>
        public List<ObbenixSQLServer> GetInstances()
        {
            List<ObbenixSQLServer> servers = new List<ObbenixSQLServer>();
            if (DBManager == null)
                return servers;
            string msg;
            List<string> list = DBManager.GetSQLInstances(false, out msg);
            if (list == null)
                throw new Exception(msg);
            instances = list;
            foreach (string name in list)
            {
                ObbenixSQLServer server = new ObbenixSQLServer();
                server.Name = name;
                server.IsMsSQL = true;
                server.Login = SqlLogin;
                server.SSPI = SqlSSPI;
                server.Password = SqlPassword;
                servers.Add(server);
            }
            return servers;
        }

        /// <summary>Die Datenbanken eines SQL-Servers; setzt BackupPath auf den Sicherungsordner des Servers.</summary>
        public List<DradeRen> GetDatabases(ObbenixSQLServer server)
        {
            List<DradeRen> result = new List<DradeRen>();
            if (DBManager == null || server == null)
                return result;
            DradeRen query = new DradeRen();
            query.Instance = server.Name;
            query.GetCredentialsFrom(server);
            query.Password = server.Password;

            string dbPath, backupPath, msg;
            bool? isLocal;
            List<string> names = DBManager.GetSQLDatabases(query, out dbPath, out backupPath, out isLocal, out msg);
            if (names == null)
                throw new Exception(msg);
            BackupPath = backupPath ?? string.Empty;
            if (isLocal.HasValue)
                server.IsLocal = isLocal.Value;
            foreach (string name in Filter(names))
            {
                DradeRen db = new DradeRen(query);
                db.Instance = server.Name;
                db.Login = query.Login;
                db.SSPI = query.SSPI;
                db.Password = query.Password;
                db.Database = name;
                db.Server = server;
                result.Add(db);
            }
            return result;
        }

        /// <summary>Liest die Datenbanken der gewählten Instanz neu (useCache: eine schon gelesene Liste genügt).</summary>
        public bool RefreshDatabases(bool useCache)
        {
            string instance = SqlInstance;
            if (DBManager == null || string.IsNullOrEmpty(instance))
                return false;
            if (!useCache)
                databasesByInstance.Remove(instance);
            DatabasesFrom(instance);
            FillDatabases(instance);
            return !errorState;
        }

        /// <summary>Legt die gewählte Datenbank über den Server an (ohne Namen: ein erzeugter); false bei einem Fehler.</summary>
        public bool CreateDB()
        {
            if (DBManager == null)
                return false;
            DradeRen db = DB;
            if (string.IsNullOrEmpty(db.Database))
                db.Database = TzTypesSettings.CreateDbName(TzTypesSettings.ServerInstance, null);
            string msg;
            SetLocked(true);
            bool ok;
            try
            {
                ok = DBManager.CreateDB(db, out msg);
            }
            finally
            {
                SetLocked(false);
            }
            ShowState(msg);
            if (!ok)
            {
                ShowError(msg);
                return false;
            }
            databasesByInstance.Remove(db.Instance);
            DatabasesFrom(db.Instance);
            FillDatabases(db.Instance);
            DataBase = db.Database;
            OnDataBaseChanged?.Invoke(IsDatabaseNew);
            return true;
        }

        /// <summary>Prüft die gewählte Datenbank über den Server (Obbenix-Datenbank, Version); zeigt einen Fehler an.</summary>
        public TzCommandError CheckDB()
        {
            if (DBManager == null)
                return TzCommandError.NotChecked;
            OnBeforeCheckDB?.Invoke();
            string msg;
            TzCommandError err;
            SetLocked(true);
            try
            {
                err = DBManager.CheckDB(DB, out msg);
            }
            finally
            {
                SetLocked(false);
            }
            ShowState(msg);
            if (err != TzCommandError.OK && err != TzCommandError.WrongDBType && !string.IsNullOrEmpty(msg))
                ShowError(msg);
            return err;
        }

        /// <summary>Prüft die Verbindung zur gewählten Datenbank über den Server.</summary>
        public bool CheckConnectionToDB()
        {
            if (DBManager == null)
                return false;
            OnBeforeCheckDB?.Invoke();
            string msg;
            bool ok = DBManager.CheckConnectionToDB(DB, out msg);
            ShowState(msg);
            if (!ok && !string.IsNullOrEmpty(msg))
                ShowError(msg);
            return ok;
        }

        private List<string> QueryDatabases(DradeRen db)
        {
            if (DBManager == null)
                return new List<string>();
            string dbPath, backupPath, msg;
            bool? isLocal;
            SetBusy(true);
            try
            {
                List<string> names = DBManager.GetSQLDatabases(db, out dbPath, out backupPath, out isLocal, out msg);
                ShowState(msg);
                SetErrorState(names == null);
                if (names == null)
                    return new List<string>();
                BackupPath = backupPath ?? string.Empty;
                dataPath = dbPath ?? string.Empty;
                if (isLocal.HasValue)
                    this.isLocal = isLocal.Value;
                return Filter(names).ToList();
            }
            finally
            {
                SetBusy(false);
            }
        }

        // Systemdatenbanken des SQL-Servers ausblenden, wenn gewünscht
        private IEnumerable<string> Filter(IEnumerable<string> names)
        {
            string[] sys = { "master", "model", "msdb", "tempdb" };
            return HideSysDatabases ? names.Where(n => !sys.Contains(n, StringComparer.OrdinalIgnoreCase)) : names;
        }

        private void FillDatabases(string instance)
        {
            if (cb_Database == null)
                return;
            string current = DataBase;
            cb_Database.Items.Clear();
            if (withNewDB)
                cb_Database.Items.Add(new NewDatabaseItem().ToString());
            List<string> list;
            if (!string.IsNullOrEmpty(instance) && databasesByInstance.TryGetValue(instance, out list))
                foreach (string name in list)
                    cb_Database.Items.Add(name);
            DataBase = current;
        }

        private void ShowError(string msg)
        {
            MessageBox.Show(FindForm(), msg, TzLocalization.CreateText(4, "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void ShowState(string msg)
        {
            if (label != null)
                label.Text = msg ?? string.Empty;
        }

        private void SetBusy(bool busy)
        {
            if (progressBar != null)
                progressBar.Visible = busy;
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
            OnLockedChanged?.Invoke(busy);
        }

        private void SetLocked(bool locked)
        {
            SetBusy(locked);
        }

        private void SetErrorState(bool error)
        {
            if (errorState == error)
                return;
            errorState = error;
            OnErrorStateChanged?.Invoke(this, error);
        }
        #endregion

        #region Ereignisse
        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            string instance = SqlInstance;
            databasesByInstance.Remove(instance);
            DatabasesFrom(instance);
            FillDatabases(instance);
        }

        private void cb_Instance_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillDatabases(SqlInstance);
        }

        private void cb_Database_TextChanged(object sender, EventArgs e)
        {
            OnDataBaseChanged?.Invoke(IsDatabaseNew);
        }

        private void chb_SSPI_CheckedChanged(object sender, EventArgs e)
        {
            tb_Login.Enabled = tb_Password.Enabled = !chb_SSPI.Checked;
        }

        private void btn_CreateDB_Click(object sender, EventArgs e)
        {
            if (DBManager == null)
                return;
            DradeRen db = new DradeRen(DB);
            if (string.IsNullOrEmpty(db.Database))
                db.Database = TzTypesSettings.CreateDbName(TzTypesSettings.ServerInstance, null);
            string msg;
            if (DBManager.CreateDB(db, out msg))
            {
                databasesByInstance.Remove(db.Instance);
                DatabasesFrom(db.Instance);
                FillDatabases(db.Instance);
                DataBase = db.Database;
            }
            else
                ShowError(msg);
        }

        private void btn_DeleteDB_Click(object sender, EventArgs e)
        {
            if (DBManager == null || IsGenerateNameNeeded)
                return;
            if (MessageBox.Show(FindForm(), TzLocalization.CreateText(0, "Delete database '{0}'?", DataBase), Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            string msg;
            DradeRen db = DB;
            if (DBManager.DeleteDB(db, out msg))
            {
                databasesByInstance.Remove(db.Instance);
                DataBase = string.Empty;
                DatabasesFrom(db.Instance);
                FillDatabases(db.Instance);
                OnDatabaseDeleted?.Invoke(new DradeRen(db));
            }
            else
                ShowError(msg);
        }
        #endregion

        #region Aufbau
        private void InitializeComponent()
        {
            lbl_Instance = new TzLabel { Text = TzLocalization.CreateText(0, "SQL Server instance:"), Location = new Point(8, 12), AutoSize = true };
            cb_Instance = new TzComboBox { Location = new Point(160, 8), Width = 300, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            chb_SSPI = new TzCheckBox { Text = TzLocalization.CreateText(0, "Windows authentication"), Location = new Point(160, 38), AutoSize = true };
            lbl_Login = new TzLabel { Text = TzLocalization.CreateText(0, "Login:"), Location = new Point(8, 70), AutoSize = true };
            tb_Login = new TzTextBox { Location = new Point(160, 66), Width = 300, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            lbl_Password = new TzLabel { Text = TzLocalization.CreateText(0, "Password:"), Location = new Point(8, 98), AutoSize = true };
            tb_Password = new TzTextBox { Location = new Point(160, 94), Width = 300, UseSystemPasswordChar = true, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            lbl_Database = new TzLabel { Text = TzLocalization.CreateText(0, "Database:"), Location = new Point(8, 130), AutoSize = true };
            cb_Database = new TzComboBox { Location = new Point(160, 126), Width = 270, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            btn_Refresh = new TzButton { Text = "...", Location = new Point(436, 125), Width = 24, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btn_CreateDB = new TzButton { Text = TzLocalization.CreateText(0, "Create"), Location = new Point(160, 158), Width = 90 };
            btn_DeleteDB = new TzButton { Text = TzLocalization.CreateText(0, "Delete"), Location = new Point(256, 158), Width = 90, Visible = false };

            cb_Instance.SelectedIndexChanged += cb_Instance_SelectedIndexChanged;
            cb_Database.TextChanged += cb_Database_TextChanged;
            chb_SSPI.CheckedChanged += chb_SSPI_CheckedChanged;
            btn_Refresh.Click += btn_Refresh_Click;
            btn_CreateDB.Click += btn_CreateDB_Click;
            btn_DeleteDB.Click += btn_DeleteDB_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lbl_Instance, cb_Instance, chb_SSPI, lbl_Login, tb_Login, lbl_Password, tb_Password,
                lbl_Database, cb_Database, btn_Refresh, btn_CreateDB, btn_DeleteDB });
            Name = "DBManagementControl";
            Size = new Size(480, 200);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
