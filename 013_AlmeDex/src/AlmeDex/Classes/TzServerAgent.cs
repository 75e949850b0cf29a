using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using PelvaTor;

namespace AlmeDex
{
    #region TzServerState
    /// <summary>
    /// Zustand des Servers, wie der Agent ihn anzeigt (zugleich Bildindex der Zustandsschaltfläche).
    /// </summary>
    public enum TzServerState
    {
        Unknown = 0,
        Init = 1,
        Running = 2,
        Stoped = 3
    }
    #endregion

    #region WindowAction
    /// <summary>
    /// Was das Hauptfenster beim Öffnen aus dem Infobereich tun soll (TzFormMain.ExecuteAction).
    /// </summary>
    public enum WindowAction
    {
        NONE,
        NEW_CONNECTION,
        SET_PASSWORD,
        SELECT_SETUP_FILE
    }
    #endregion

    #region TzAgentCommand
    /// <summary>
    /// Ein Befehl eines Clients, wie der Server ihn dem Agenten meldet (Tabelle "Commands", siehe CmdInfo).
    /// </summary>
    public class TzAgentCommand
    {
        public int index;
        public Guid cmdID;
        public Guid clientID;
        public TzCommand cmd;
        public CmdState state;
        public TzCommandError cmdResult = TzCommandError.PROCESSING;
        public string login = string.Empty;
        public string info = string.Empty;
        public DateTime startTime;
        public DateTime? endTime;
        public DateTime modify;

        public string CommandText
        {
            get { return TzLocalization.GetEnumText(cmd, false); }
        }
    }
    #endregion

    /// <summary>
    /// Der Server-Agent: Verbindung mit System-Anmeldung zum FenvaVik-Server (über den TzClientManager), Symbol im
    /// Infobereich und Hauptfenster (TzFormMain). Program.Main führt ihn mit Application.Run aus.
    /// </summary>
    public class TzServerAgent : TzClientManager, IObbenixInstanceQueryManager, IDBQueryManager
    {
        #region Felder
        private readonly ApplicationContext context = new ApplicationContext();
        private NotifyIcon notifyIcon;
        private TzContextMenuStrip menu;
        private TzFormMain formMain;
        private readonly List<Form> handledForms = new List<Form>();

        internal ServerSettings settings = new ServerSettings();
        public List<ObbenixInstance> obbenixInstances = new List<ObbenixInstance>();
        public List<LogInfo> obbenixLogs = new List<LogInfo>();
        public string lastServerInstance = string.Empty;

        private TzServerState state = TzServerState.Unknown;
        private readonly Dictionary<Guid, TzAgentCommand> commands = new Dictionary<Guid, TzAgentCommand>();
        private readonly Dictionary<string, SystemDBInfoQueryData> dbInfos = new Dictionary<string, SystemDBInfoQueryData>(StringComparer.OrdinalIgnoreCase);
        private int commandIndex;
        #endregion

        public TzServerAgent()
        {
        }

        /// <summary>Application.Run(agent) läuft im Kontext des Agenten.</summary>
        public static implicit operator ApplicationContext(TzServerAgent agent)
        {
            return agent.context;
        }

        #region Eigenschaften
        public TzServerAgentSettings AgentSettings
        {
            get { return Settings as TzServerAgentSettings; }
        }

        /// <summary>Die Instanz, mit der der Agent verbunden ist.</summary>
        public string Instance
        {
            get { return string.IsNullOrEmpty(settings.instance) ? Settings.ServerInstance : settings.instance; }
        }

        /// <summary>Die Instanz, die der Server selbst meldet.</summary>
        public string ServerInstance
        {
            get { return string.IsNullOrEmpty(settings.serverInstance) ? Settings.ServerInstance : settings.serverInstance; }
        }

        public TzServerState State
        {
            get { return state; }
        }

        public string ServerCertThumbprint
        {
            get { return settings.certThumbprint; }
        }

        public Icon StopIcon
        {
            get { return SystemIcons.Hand; }
        }

        public string SqlInstance
        {
            get { return FirstDB.Instance; }
        }

        public string SqlLogin
        {
            get { return FirstDB.Login; }
        }

        public string SqlPassword
        {
            get { return FirstDB.Password; }
        }

        public bool SqlSSPI
        {
            get { return FirstDB.SSPI; }
        }

        private DradeRen FirstDB
        {
            get { return settings.dbSettings.Databases.FirstOrDefault() ?? new DradeRen(); }
        }
        #endregion

        #region Start und Fenster
        protected override TzClientManagerSettings OnCreateSettings()
        {
            return TzSettings.LoadSettings<TzServerAgentSettings>(true);
        }

        /// <summary>
        /// Startet den Agenten: Symbol im Infobereich, Anmeldung am Server; ohne autoStart auch das Hauptfenster.
        /// </summary>
        public void Start(bool autoStart, string serverIp)
        {
            if (!string.IsNullOrEmpty(serverIp))
                Settings.ServerAddress = serverIp;
            if (!string.IsNullOrEmpty(TzTypesSettings.ServerInstance))
                Settings.ServerInstance = TzTypesSettings.ServerInstance;

            menu = new TzContextMenuStrip();
            menu.Items.Add(TzLocalization.CreateText(284183, "Open"), null, (s, e) => ShowMainForm());
            menu.Items.Add(TzLocalization.CreateText(284185, "New connection"), null, (s, e) => ShowMainForm(WindowAction.NEW_CONNECTION));
            menu.Items.Add(TzLocalization.CreateText(284186, "Set system password"), null, (s, e) => ShowMainForm(WindowAction.SET_PASSWORD));
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(TzLocalization.CreateText(284184, "Exit"), null, (s, e) => ExitAgent());

            notifyIcon = new NotifyIcon();
            notifyIcon.Icon = SystemIcons.Application;
            notifyIcon.Text = "AlmeDex";
            notifyIcon.ContextMenuStrip = menu;
            notifyIcon.DoubleClick += (s, e) => ShowMainForm();
            notifyIcon.Visible = true;

            string msg;
            if (!Connect(out msg) || !Login(out msg))
                OnLogMessage("TzServerAgent.Start", msg);
            else
                GetServerSettings(null, false);

            if (!autoStart)
                ShowMainForm();
        }

        /// <summary>Zeigt das Hauptfenster (legt es beim ersten Mal an) und führt action darin aus.</summary>
        public void ShowMainForm(WindowAction action = WindowAction.NONE)
        {
            if (formMain == null || formMain.IsDisposed)
            {
                formMain = new TzFormMain(this);
                formMain.FormClosed += (s, e) => formMain = null;
                // Baum der Instanzen und die Felder der Seiten (GetServerSettings hat beides beim Start gelesen); Speichern liest die Felder
                formMain.FillObbenixInstances();
                formMain.FillData();
            }
            formMain.Show();
            formMain.Activate();
            _ = formMain.ExecuteAction(action);
        }

        private void ExitAgent()
        {
            if (formMain != null && !formMain.IsDisposed)
                formMain.Close();
            if (notifyIcon != null)
                notifyIcon.Visible = false;
            Disconnect(false);
            context.ExitThread();
        }

        /// <summary>Das Formular darf Abfragen des Agenten anzeigen (Wartezustand, Fehler).</summary>
        public void AllowHandle(Form form)
        {
            if (!handledForms.Contains(form))
                handledForms.Add(form);
        }

        public void DeniedHandle(Form form)
        {
            handledForms.Remove(form);
        }

        /// <summary>Zeigt den Fehler einer Antwort des Servers.</summary>
        private static void ShowError(IWin32Window owner, TzQuery recQuery)
        {
            string caption, message, description;
            recQuery.GetErrorMessage(out caption, out message, out description);
            MessageBox.Show(owner, string.IsNullOrEmpty(description) || description == message ? message : message + Environment.NewLine + description,
                caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public bool Abort(IWin32Window owner, bool showDialog)
        {
            return base.Abort(showDialog);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (notifyIcon != null)
                {
                    notifyIcon.Visible = false;
                    notifyIcon.Dispose();
                    notifyIcon = null;
                }
                menu?.Dispose();
                context.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Anmeldung
        /// <summary>Verwendet die Adresse und die System-Anmeldung einer Instanz.</summary>
        public void UseInstanceSettings(ObbenixInstance instance)
        {
            if (instance == null)
                return;
            lastServerInstance = ServerInstance;
            Settings.ServerAddress = instance.serverAddress;
            Settings.ServerInstance = instance.Name;
            if (!string.IsNullOrEmpty(instance.SysLogin))
                Settings.LoginName = instance.SysLogin;
            settings.instance = instance.Name;
        }

        /// <summary>Meldet den Agenten (wieder) am Server an, wahlweise an einer anderen Instanz.</summary>
        public bool LoginServer(bool showError, ObbenixInstance instance)
        {
            if (instance != null)
                UseInstanceSettings(instance);
            if (IsLogined)
                Logout();
            string msg;
            bool ok = (IsConnected || Connect(out msg)) & Login(out msg);
            if (!ok)
            {
                if (showError && !string.IsNullOrEmpty(msg))
                    MessageBox.Show(ActiveForm, msg, "AlmeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            GetServerSettings(null, false);
            return true;
        }

        /// <summary>
        /// Nach der Anmeldung: der Agent meldet sich als Systembenutzer an, den der Server ohne Rechteprüfung arbeiten lässt;
        /// seine Seiten (z.B. RenvaVex.AutomationControl über TzAccessManager) sind darum mit allen Rechten zugänglich.
        /// </summary>
        protected override void OnLogined(TzQuery query)
        {
            base.OnLogined(query);
            TzAccessManager.Instance.UpdateAccess(new SaR().SetAdminRights().Items);
        }

        public void LogoutServer(bool withDisconnect)
        {
            if (IsLogined)
                Logout();
            if (withDisconnect)
                Disconnect(false);
            state = TzServerState.Unknown;
        }

        public void NewConnect()
        {
            LoginServer(true, null);
        }
        #endregion

        #region Einstellungen des Servers
        private static IEnumerable<FieldInfo> SettingFields()
        {
            return typeof(ServerSettings).GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>Liest die Einstellungen der Instanz (Tabelle "Settings") und die Instanzen des Servers.</summary>
        public bool GetServerSettings(IWin32Window owner, bool showError)
        {
            if (!IsLogined)
                return false;
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_GET_SERVER_SETTINGS))
            {
                if (!string.IsNullOrEmpty(settings.instance))
                {
                    DataTable t = sendQuery.DS.Tables.Add("Settings");
                    t.Columns.Add("instance", typeof(string));
                    t.Rows.Add(settings.instance);
                }
                using (TzQuery recQuery = ProcessQuery(sendQuery, false))
                {
                    if (recQuery.Result != TzCommandError.None)
                    {
                        if (showError)
                            ShowError(owner, recQuery);
                        return false;
                    }
                    ReadServerSettings(recQuery.DS);
                }
            }
            obbenixInstances = GetInstances();
            return true;
        }

        private void ReadServerSettings(DataSet ds)
        {
            DataTable table = ds.Tables["Settings"];
            if (table == null || table.Rows.Count == 0)
                return;
            DataRow row = table.Rows[0];
            foreach (FieldInfo f in SettingFields())
            {
                if (!table.Columns.Contains(f.Name) || row.IsNull(f.Name))
                    continue;
                object value = row[f.Name];
                if (f.FieldType == typeof(TzDBSettings))
                {
                    TzDBSettings db = new TzDBSettings();
                    db.FromXML((string)value);
                    f.SetValue(settings, db);
                }
                else if (f.FieldType == typeof(List<string>))
                    f.SetValue(settings, ((string)value).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList());
                else
                {
                    Type t = Nullable.GetUnderlyingType(f.FieldType) ?? f.FieldType;
                    f.SetValue(settings, Convert.ChangeType(value, t));
                }
            }
            if (string.IsNullOrEmpty(settings.instance))
                settings.instance = settings.serverInstance;
            if (ds.Tables.Contains("Info") && ds.Tables["Info"].Columns.Contains("logFile"))
                obbenixLogs = ds.Tables["Info"].Rows.Cast<DataRow>().Select(r => new LogInfo((string)r["logFile"])).ToList();
        }

        /// <summary>Speichert die Einstellungen beim Server (Tabelle "Settings", wie bllSetServerSettings sie liest).</summary>
        public bool SaveServerSettings(ObbenixInstance instance)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_SET_SERVER_SETTINGS))
            {
                DataTable table = sendQuery.DS.Tables.Add("Settings");
                DataRow row = table.NewRow();
                foreach (FieldInfo f in SettingFields())
                {
                    object value = f.GetValue(settings);
                    Type t = Nullable.GetUnderlyingType(f.FieldType) ?? f.FieldType;
                    if (value is TzDBSettings db)
                    {
                        table.Columns.Add(f.Name, typeof(string));
                        value = db.ToXML();
                    }
                    else if (value is List<string> list)
                    {
                        table.Columns.Add(f.Name, typeof(string));
                        value = string.Join(";", list);
                    }
                    else
                        table.Columns.Add(f.Name, t);
                    row[f.Name] = value ?? DBNull.Value;
                }
                table.Columns.Add("installCode", typeof(string));
                row["installCode"] = settings.installationCode ?? string.Empty;
                if (instance != null)
                    row["instance"] = instance.Name;
                table.Rows.Add(row);

                using (TzQuery recQuery = ProcessQuery(sendQuery, false))
                {
                    if (recQuery.Result != TzCommandError.None)
                    {
                        ShowError(ActiveForm, recQuery);
                        return false;
                    }
                    DataTable info = recQuery.DS.Tables["Info"];
                    if (info != null && info.Rows.Count > 0 && info.Columns.Contains("passkey"))
                        Settings.PassKey = (string)info.Rows[0]["passkey"];
                    ReadServerSettings(recQuery.DS);
                    return true;
                }
            }
        }

        /// <summary>Fragt, ob Systeminformationen gesendet werden dürfen, und speichert die Antwort.</summary>
        public DialogResult SendSystemInfo()
        {
            DialogResult res = MessageBox.Show(ActiveForm,
                TzLocalization.CreateToolTipText(284300, "Allow Obbenix to send anonymous system information?"),
                TzLocalization.CreateText(284300, "System information"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (res == DialogResult.Cancel)
                return res;
            settings.sendSystemInfo = res == DialogResult.Yes;
            SaveServerSettings(null);
            return res;
        }
        #endregion

        #region Zustand des Servers
        public async Task GetServerState(bool showError)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_SERVER_STATE_GET))
            using (TzQuery recQuery = await TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents))
            {
                if (recQuery.Result != TzCommandError.None)
                {
                    state = TzServerState.Unknown;
                    if (showError)
                        ShowError(ActiveForm, recQuery);
                    return;
                }
                ReadState(recQuery.DS);
            }
        }

        /// <summary>Startet (start) oder stoppt den Server (Tabelle "ServerState", wie bllSetState sie liest).</summary>
        public async Task SetServerState(bool showError, bool start)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_SERVER_STATE_SET))
            {
                DataTable t = sendQuery.DS.Tables.Add("ServerState");
                t.Columns.Add("state", typeof(bool));
                t.Rows.Add(start);
                using (TzQuery recQuery = await TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents))
                {
                    if (recQuery.Result != TzCommandError.None)
                    {
                        ShowError(ActiveForm, recQuery);
                        return;
                    }
                }
            }
            state = TzServerState.Init;
            await GetServerState(showError);
        }

        private void ReadState(DataSet ds)
        {
            DataTable t = ds.Tables["ServerState"];
            if (t == null || t.Rows.Count == 0)
                return;
            DataRow r = t.Rows[0];
            if (t.Columns.Contains("isInitServer") && !r.IsNull("isInitServer") && (bool)r["isInitServer"])
                state = TzServerState.Init;
            else
                state = (bool)r["state"] ? TzServerState.Running : TzServerState.Stoped;
        }

        public async Task CheckForUpdates(IWin32Window owner, bool showDialog)
        {
            await Task.Run(() => OnLogMessage("TzServerAgent.CheckForUpdates", settings.serverVersion));
            if (showDialog)
                MessageBox.Show(owner, TzLocalization.CreateText(284301, "Server version: {0}", settings.serverVersion), "AlmeDex",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Wählt die Setup-Datei einer portablen Instanz.</summary>
        public string SelectSetupFile()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Setup (*.exe)|*.exe";
                return dlg.ShowDialog(ActiveForm) == DialogResult.OK ? dlg.FileName : null;
            }
        }

        /// <summary>Wechselt auf die Instanz, mit der der Agent vorher verbunden war.</summary>
        public void SwtichVersion()
        {
            ObbenixInstance last = obbenixInstances.FirstOrDefault(i => i.NameIs(lastServerInstance));
            if (last != null)
                LoginServer(true, last);
        }
        #endregion

        #region Meldungen des Servers
        protected override void OnSystemQuery(TzQuery query)
        {
            base.OnSystemQuery(query);
            if (query.Cmd == TzCommand.CMD_SYSTEM_DB_INFO)
            {
                SystemDBInfoQueryData info = new SystemDBInfoQueryData();
                info.ClientRead(query);
                if (!string.IsNullOrEmpty(info.dbID))
                    lock (dbInfos)
                        dbInfos[info.dbID] = info;
                return;
            }
            if (query.DS == null)
                return;
            if (query.DS.Tables.Contains("ServerState"))
                ReadState(query.DS);
            if (query.DS.Tables.Contains("Commands"))
                ReadCommands(query.DS);
        }

        private void ReadCommands(DataSet ds)
        {
            lock (commands)
            {
                if (ds.Tables.Contains("Reset"))
                    commands.Clear();
                foreach (DataRow r in ds.Tables["Commands"].Rows)
                {
                    Guid id = (Guid)r["cmdID"];
                    TzAgentCommand c;
                    if (!commands.TryGetValue(id, out c))
                    {
                        c = new TzAgentCommand { cmdID = id, index = ++commandIndex };
                        commands.Add(id, c);
                    }
                    c.clientID = (Guid)r["clientID"];
                    c.login = c.clientID.ToString();
                    c.cmd = (TzCommand)(int)r["cmd"];
                    c.state = (CmdState)(int)r["state"];
                    c.startTime = (DateTime)r["startTime"];
                    c.cmdResult = c.state == CmdState.Done ? (TzCommandError)(int)r["result"] : TzCommandError.PROCESSING;
                    if (c.state == CmdState.Done && !c.endTime.HasValue)
                        c.endTime = DateTime.Now;
                    c.modify = DateTime.Now;
                }
            }
        }

        /// <summary>Die Befehle, die sich seit date geändert haben.</summary>
        public TzAgentCommand[] GetCommands(DateTime date)
        {
            lock (commands)
                return commands.Values.Where(c => c.modify > date).OrderBy(c => c.index).ToArray();
        }

        public SystemDBInfoQueryData FindDBInfo(string dbID)
        {
            SystemDBInfoQueryData info;
            lock (dbInfos)
                return dbInfos.TryGetValue(dbID ?? string.Empty, out info) ? info : null;
        }

        public void ClearDBInfo()
        {
            lock (dbInfos)
                dbInfos.Clear();
        }
        #endregion

        #region IObbenixInstanceQueryManager
        private static DataTable InstanceTable(TzQuery query, string name)
        {
            DataTable t = query.DS.Tables.Add("Instance");
            t.Columns.Add("name", typeof(string));
            t.Rows.Add(name);
            return t;
        }

        private bool RunQuery(TzQuery sendQuery, out string errorMessage, Action<TzQuery> onResult = null)
        {
            errorMessage = null;
            using (TzQuery recQuery = ProcessQuery(sendQuery, false))
            {
                if (recQuery.Result != TzCommandError.None)
                {
                    string caption, description;
                    recQuery.GetErrorMessage(out caption, out errorMessage, out description);
                    if (string.IsNullOrEmpty(errorMessage))
                        errorMessage = TzLocalization.GetEnumText(recQuery.Result);
                    return false;
                }
                onResult?.Invoke(recQuery);
                return true;
            }
        }

        public List<ObbenixInstance> GetInstances()
        {
            List<ObbenixInstance> list = new List<ObbenixInstance>();
            string msg;
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_GET_OBBENIX_INSTANCES))
                RunQuery(sendQuery, out msg, rec =>
                {
                    DataTable t = rec.DS.Tables["Instances"];
                    if (t == null)
                        return;
                    foreach (DataRow r in t.Rows)
                    {
                        ObbenixInstance i = new ObbenixInstance((string)r["name"], (bool)r["isInstance"]);
                        i.AliasName = r.IsNull("aliasName") ? i.Name : (string)r["aliasName"];
                        i.IsRunning = (bool)r["isRunning"];
                        i.AutoStart = (bool)r["autoStart"];
                        i.ServerIP = r.IsNull("serverIP") ? null : (string)r["serverIP"];
                        i.ServerPort = (ushort)r["serverPort"];
                        i.SysLogin = r.IsNull("sysLogin") ? null : (string)r["sysLogin"];
                        i.SysCertThumbprint = r.IsNull("sysCertThumbprint") ? string.Empty : (string)r["sysCertThumbprint"];
                        i.AllowRemoteConnections = (bool)r["allowRemoteConnections"];
                        i.CertThumbprint = r.IsNull("certThumbprint") ? string.Empty : (string)r["certThumbprint"];
                        i.OnlySSL = (bool)r["onlySSL"];
                        i.Portable = (bool)r["portable"];
                        i.Version = r.IsNull("version") ? string.Empty : (string)r["version"];
                        list.Add(i);
                    }
                });
            return list;
        }

        public string CheckInstanceName(string name, out string errorMessage)
        {
            string result = null;
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_CHECK_OBBENIX_INSTANCE_NAME))
            {
                InstanceTable(sendQuery, name);
                RunQuery(sendQuery, out errorMessage, rec =>
                {
                    DataTable t = rec.DS.Tables["Instance"];
                    if (t != null && t.Rows.Count > 0 && !t.Rows[0].IsNull("name"))
                        result = (string)t.Rows[0]["name"];
                });
            }
            return result;
        }

        public void NewInstance(ObbenixInstance instance, out string errorMessage)
        {
            DradeRen db = instance.DBSettings.Databases.FirstOrDefault() ?? new DradeRen();
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_NEW_OBBENIX_INSTANCE))
            {
                DataTable t = sendQuery.DS.Tables.Add("Instance");
                t.Columns.Add("name", typeof(string));
                t.Columns.Add("aliasName", typeof(string));
                t.Columns.Add("sqlInstance", typeof(string));
                t.Columns.Add("database", typeof(string));
                t.Columns.Add("sqlLogin", typeof(string));
                t.Columns.Add("sqlPassword", typeof(string));
                t.Columns.Add("sqlSSPI", typeof(bool));
                t.Columns.Add("autoStart", typeof(bool));
                t.Columns.Add("sysLogin", typeof(string));
                t.Columns.Add("sysPassword", typeof(string));
                t.Columns.Add("allowRemoteConnections", typeof(bool));
                t.Columns.Add("portable", typeof(bool));
                t.Rows.Add(instance.Name, instance.AliasName ?? instance.Name, db.Instance, db.Database, db.Login ?? string.Empty,
                    db.Password ?? string.Empty, db.SSPI, instance.AutoStart, instance.SysLogin ?? string.Empty, string.Empty,
                    instance.AllowRemoteConnections, instance.Portable);
                if (instance.Portable && File.Exists(instance.SetupPath))
                    sendQuery.Attachments.Add(new TzQueryAttachment("setup", instance.SetupPath, false));
                RunQuery(sendQuery, out errorMessage);
            }
        }

        public bool EditInstance(string name, ref string aliasName, bool autoStart, bool portable, string setupPath, out string errorMessage)
        {
            string newAlias = aliasName;
            bool ok;
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_EDIT_OBBENIX_INSTANCE))
            {
                DataTable t = sendQuery.DS.Tables.Add("Instance");
                t.Columns.Add("name", typeof(string));
                t.Columns.Add("aliasName", typeof(string));
                t.Columns.Add("autoStart", typeof(bool));
                t.Columns.Add("portable", typeof(bool));
                t.Rows.Add(name, aliasName ?? string.Empty, autoStart, portable);
                if (portable && File.Exists(setupPath))
                    sendQuery.Attachments.Add(new TzQueryAttachment("setup", setupPath, false));
                ok = RunQuery(sendQuery, out errorMessage, rec =>
                {
                    DataTable r = rec.DS.Tables["Instance"];
                    if (r != null && r.Rows.Count > 0)
                        newAlias = (string)r.Rows[0]["aliasName"];
                });
            }
            aliasName = newAlias;
            return ok;
        }

        public bool RemoveInstance(string name, bool deleteDB, bool deleteFiles, out string errorMessage)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_REMOVE_OBBENIX_INSTANCE))
            {
                DataTable t = InstanceTable(sendQuery, name);
                t.Columns.Add("removeDB", typeof(bool));
                t.Columns.Add("removeFiles", typeof(bool));
                t.Rows[0]["removeDB"] = deleteDB;
                t.Rows[0]["removeFiles"] = deleteFiles;
                return RunQuery(sendQuery, out errorMessage);
            }
        }

        public bool StartInstance(string name, out string errorMessage)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_START_OBBENIX_INSTANCE))
            {
                InstanceTable(sendQuery, name);
                return RunQuery(sendQuery, out errorMessage);
            }
        }

        public bool StopInstance(string name, out string errorMessage)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_STOP_OBBENIX_INSTANCE))
            {
                InstanceTable(sendQuery, name);
                return RunQuery(sendQuery, out errorMessage);
            }
        }
        #endregion

        #region IDBQueryManager
        // Anmeldung an den SQL Server (Tabelle "Settings", wie bllGetSqlDatabases und bllDBCreate sie lesen)
        private static DataTable AddSqlSettings(TzQuery query, DradeRen db)
        {
            DataTable t = query.DS.Tables.Add("Settings");
            t.Columns.Add("instance", typeof(string));
            t.Columns.Add("login", typeof(string));
            t.Columns.Add("password", typeof(string));
            t.Columns.Add("sspi", typeof(bool));
            t.Columns.Add("database", typeof(string));
            t.Rows.Add(db.Instance ?? string.Empty, db.Login ?? string.Empty, db.Password ?? string.Empty, db.SSPI, db.Database ?? string.Empty);
            return t;
        }

        public List<string> GetSQLInstances(bool useCache, out string msg)
        {
            List<string> list = new List<string>();
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_GET_SQL_INSTANCES))
            {
                DataTable s = sendQuery.DS.Tables.Add("Settings");
                s.Columns.Add("useCache", typeof(bool));
                s.Rows.Add(useCache);
                RunQuery(sendQuery, out msg, rec =>
                {
                    DataTable t = rec.DS.Tables["SqlServer"];
                    if (t != null)
                        list.AddRange(t.Rows.Cast<DataRow>().Select(r => (string)r["instance"]));
                });
            }
            return list;
        }

        public List<string> GetSQLDatabases(DradeRen db, out string dbPath, out string backupPath, out bool? isLocal, out string msg)
        {
            List<string> list = new List<string>();
            string path = null, backup = null;
            bool? local = null;
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_GET_SQL_DATABASES))
            {
                AddSqlSettings(sendQuery, db);
                RunQuery(sendQuery, out msg, rec =>
                {
                    DataTable t = rec.DS.Tables["Database"];
                    if (t != null)
                        list.AddRange(t.Rows.Cast<DataRow>().Select(r => (string)r["name"]));
                    DataTable info = rec.DS.Tables["Instance"];
                    if (info != null && info.Rows.Count > 0)
                    {
                        DataRow r = info.Rows[0];
                        path = r["dbPath"] as string;
                        backup = r["backupPath"] as string;
                        local = r.IsNull("isLocal") ? null : (bool?)(bool)r["isLocal"];
                    }
                });
            }
            dbPath = path;
            backupPath = backup;
            isLocal = local;
            return list;
        }

        public TzCommandError CheckDB(DradeRen db, out string msg)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_CHECK_DB))
            {
                DataTable t = sendQuery.DS.Tables.Add("ServerSettings");
                t.Columns.Add("dbSettings", typeof(string));
                t.Rows.Add(DradeRen.ToXML(db));
                using (TzQuery recQuery = ProcessQuery(sendQuery, false))
                {
                    string caption, description;
                    msg = null;
                    if (recQuery.Result != TzCommandError.None)
                        recQuery.GetErrorMessage(out caption, out msg, out description);
                    return recQuery.Result;
                }
            }
        }

        public bool CreateDB(DradeRen db, out string msg)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_DB_CREATE))
            {
                DataTable t = AddSqlSettings(sendQuery, db);
                t.Columns.Add("withData", typeof(bool));
                t.Columns.Add("useScript", typeof(bool));
                t.Columns.Add("isDefaultPath", typeof(bool));
                t.Columns.Add("dbDataPath", typeof(string));
                t.Columns.Add("dbLogPath", typeof(string));
                t.Columns.Add("includeTemplateClients", typeof(bool));
                DataRow r = t.Rows[0];
                r["withData"] = db.WithData;
                r["useScript"] = db.UseScript;
                r["isDefaultPath"] = db.IsDefaultPath;
                r["dbDataPath"] = db.DataPath ?? string.Empty;
                r["dbLogPath"] = db.LogPath ?? string.Empty;
                r["includeTemplateClients"] = db.IncludeTemplateClients;
                return RunQuery(sendQuery, out msg);
            }
        }

        /// <summary>Legt die Datenbank an und meldet einen Fehler im Fenster owner.</summary>
        public bool CreateDB(IWin32Window owner, DradeRen db)
        {
            string msg;
            if (CreateDB(db, out msg))
            {
                GetServerSettings(owner, false);
                return true;
            }
            MessageBox.Show(owner, msg, TzLocalization.GetEnumText(TzLocTextEnum.CreateDB), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        public bool DeleteDB(DradeRen db, out string msg)
        {
            DeleteDBQueryData data = new DeleteDBQueryData();
            using (TzQuery sendQuery = data.ClientSend(db))
            using (TzQuery recQuery = ProcessQuery(sendQuery, false))
            {
                bool ok = data.ClientRead(recQuery) == TzCommandError.None;
                msg = ok ? null : data.errMessage;
                return ok;
            }
        }

        public bool CheckConnectionToDB(DradeRen db, out string msg)
        {
            using (TzQuery sendQuery = new TzQuery(TzCommand.CMD_SYSTEM_GET_SQL_DATABASES))
            {
                AddSqlSettings(sendQuery, db);
                return RunQuery(sendQuery, out msg);
            }
        }
        #endregion
    }
}
