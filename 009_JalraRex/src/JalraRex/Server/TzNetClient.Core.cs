using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kern des Server-Clients: Sitzung (Anmeldung, Mandant, Geschäftsjahr), Ein- und Ausgabedaten eines Befehls,
    /// Verteilung der Befehle (TzCommand) auf die bll*-Handler und Versand der Antworten.
    /// Die Verbindung selbst (TCP/TLS) hält TcpNetClient; ein interner Client (ohne Netz) verarbeitet Anfragen
    /// direkt über ProcessQuery.
    /// </summary>
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        #region Befehlstabelle

        /// <summary>
        /// Die Befehle und ihre Handler; ein Befehl ohne Eintrag wird mit UnknownCommand beantwortet
        /// </summary>
        static readonly Dictionary<TzCommand, Func<TzNetClient, TzCommandError>> commandTable = new Dictionary<TzCommand, Func<TzNetClient, TzCommandError>>
        {
            // Benutzer (slib/TzNetClient.2.cs)
            { TzCommand.CMD_USER_ACCOUNT_DELETE, c => c.bllDeleteUserAccount() },
            { TzCommand.CMD_USER_GROUP_DELETE, c => c.bllDeleteUserGroup() },
            { TzCommand.CMD_GLOBAL_USER_CONFIG_SAVE, c => c.bllSaveUserConfig() },
            { TzCommand.CMD_USER_SET_CERTIFICATE, c => c.bllSetUserCertificate() },
            { TzCommand.CMD_USER_GET_CERTIFICATE, c => c.bllGetUserCertificate() },
        };

        /// <summary>
        /// Befehle, die ohne Anmeldung erlaubt sind
        /// </summary>
        static readonly HashSet<TzCommand> loginFreeCommands = new HashSet<TzCommand>
        {
            TzCommand.CMD_ERROR, TzCommand.CMD_GLOBAL_LOGIN, TzCommand.CMD_GLOBAL_LOGOUT, TzCommand.CMD_GLOBAL_RECONNECT, TzCommand.CMD_SYSTEM_SSL_INIT, TzCommand.CMD_SYSTEM_SSL_DONE, TzCommand.CMD_SYSTEM_LOGIN_STATUS
        };

        #endregion

        #region Felder

        protected volatile bool m_running;
        protected volatile bool m_isAlive;
        protected TzQuery m_query;
        protected string m_certThumbprint;
        protected string m_serverCertThumbprint;
        protected TzVersion m_loginVersion = new TzVersion();
        protected bool m_hideUserClients;
        protected bool m_noUserClients;
        protected string m_installationCode;
        protected volatile bool m_isAborted;
        protected internal CmdInfo commandInfo = new CmdInfo();

        /// <summary>
        /// Ergebnis des laufenden Handlers
        /// </summary>
        internal TzCommandError err;

        /// <summary>
        /// Datenzugriff dieses Clients
        /// </summary>
        internal TzSQLHelper sqlHelper;

        readonly object syncRoot = new object();
        readonly List<TzSQLHelper> sqlHelpers = new List<TzSQLHelper>();
        readonly Queue<QueueMethodItem> queuedMethods = new Queue<QueueMethodItem>();
        readonly List<TzErrorItem> errorItems = new List<TzErrorItem>();
        DataSet m_ds_in;
        DataSet m_ds_out;
        TzCommand m_cmd;
        TzCommand m_prevCmd;
        volatile bool m_isProcessing;

        #endregion

        #region Konstruktor, Init, Done

        /// <summary>
        /// Neuer Client des Servers
        /// </summary>
        /// <param name="server">der Server</param>
        /// <param name="isInternal">interner Client ohne Netzverbindung (Dienste, Einstellungen, Automation)</param>
        public TzNetClient(TzServer server, bool isInternal)
        {
            Server = server;
            IsInternal = isInternal;
            ID = Guid.NewGuid();
            if (isInternal)
                Init();
        }

        /// <summary>
        /// Initialisiert den Client (einmal, vom Konstruktor der Verbindung)
        /// </summary>
        public void Init()
        {
            m_running = true;
            OnInit();
            if (TzTypesSettings.LogLevel > 0)
                TzServer.LogMessage(null, GetInitLogMessage());
        }

        protected virtual void OnInit()
        {
            LoginTime = DateTime.Now;
        }

        /// <summary>
        /// Beendet den Client: Sitzung abmelden, Datenzugriff schliessen, beim Server austragen
        /// </summary>
        public void Done()
        {
            if (!m_running)
                return;
            m_running = false;
            try
            {
                OnDone();
            }
            finally
            {
                Server?.UninitClient(this);
            }
        }

        protected virtual void OnDone()
        {
            if (IsLogined && !IsSysLogin)
                Server.RemoveLoginUser(this);
            IsLogined = false;
            List<TzSQLHelper> helpers;
            lock (syncRoot)
                helpers = sqlHelpers.ToList();
            foreach (var h in helpers)
                h.Dispose();
        }

        protected virtual string GetInitLogMessage()
        {
            return $"{IDString} internal login";
        }

        /// <summary>
        /// Legt den Datenzugriff an (für interne Clients ohne Anmeldung)
        /// </summary>
        public void CreateSqlHelper()
        {
            if (sqlHelper == null)
                sqlHelper = new TzSQLHelper(this);
        }

        /// <summary>
        /// Führt eine Aktion unter der Sperre des Clients aus
        /// </summary>
        internal void ExecuteThreadSafety(Action<TzNetClient> action)
        {
            lock (syncRoot)
                action(this);
        }

        internal T ExecuteThreadSafety<T>(Func<TzNetClient, T> func)
        {
            lock (syncRoot)
                return func(this);
        }

        /// <summary>
        /// Datenzugriffe dieses Clients (einer je Datenbankverbindung)
        /// </summary>
        internal List<TzSQLHelper> SqlHelpers
        {
            get { return sqlHelpers; }
        }

        public void Dispose()
        {
            Done();
        }

        #endregion

        #region Sitzung

        public IServer Server { get; }
        public TzServer TzServer { get { return Server as TzServer; } }
        public Guid ID { get; protected set; }
        public Guid PID { get; set; }
        public bool IsInternal { get; set; }
        public bool IsLogined { get; set; }
        public bool IsSysLogin { get; protected set; }
        public bool IsApiLogin { get; protected set; }
        public bool IsLoginedFromAPI { get { return IsApiLogin; } }
        public bool IsDebug { get; protected set; }
        public bool IsUUL { get; protected set; }
        public bool IsChild { get { return Parent != null; } }
        public bool IsAlive { get { return m_isAlive; } }
        public bool IsRunning { get { return m_running; } }
        public bool IsProcessing { get { return m_isProcessing; } }
        public bool IsAborted { get { return m_isAborted; } }
        public bool AllowKick { get; set; } = true;
        public bool AllowMultipleConnections { get; protected set; }
        public bool IsAutoSetContraAccount { get; set; }
        public bool CanSaveConfigs { get; set; }
        public DateTime LoginTime { get; protected set; }
        public DateTime LastTimeStamp { get; set; }
        public string Login { get; protected set; }
        public string UserName { get; protected set; }
        public string AppID { get; protected set; }
        public string LoginFromCertificate { get; protected set; }
        public string CertThumbprint { get { return m_certThumbprint; } }
        public SaR SAR { get; protected set; } = new SaR();
        public INetClient Parent { get; protected set; }
        public List<INetClient> ChildNetClients { get; } = new List<INetClient>();

        public int UserID { get; internal set; } = -1;
        public Guid ClientGUID { get; protected set; }
        public int ClientID { get; internal set; }
        public string ClientName { get; protected set; }
        public TzDataRow ClientRow { get; protected set; }
        public int FiscalYearID { get; protected set; }
        public TzDataRow FiscalYearRow { get; protected set; }
        public int PreviousFiscalYearID { get; protected set; }
        public int PrePreviousFiscalYearID { get; protected set; }
        public int NextFiscalYearID { get; protected set; }
        public bool IsPrevFYExists { get { return PreviousFiscalYearID > 0; } }
        public bool IsFirstFiscalYear { get { return PreviousFiscalYearID <= 0; } }
        public int VatPeriodID { get; protected set; }
        public int RepLanguageID { get; set; }
        public int LocLanguageID { get; set; } = TzTypesSettings.ProductLanguageFID;

        /// <summary>
        /// Die Instanz, zu der dieser Server gehört
        /// </summary>
        public ObbenixInstance InstanceSettings
        {
            get { return Server.Settings.Current; }
        }

        public string IDString
        {
            get { return $"[{ID.ToString().Substring(0, 8)}{(string.IsNullOrEmpty(Login) ? "" : " " + Login)}]"; }
        }

        public virtual bool IsConnected { get { return m_running; } }
        public virtual string NetInfo { get { return "internal"; } }
        protected virtual string LoginInfo { get { return NetInfo; } }

        /// <summary>
        /// Setzt Mandant, Geschäftsjahr und MWST-Periode zurück
        /// </summary>
        protected void ResetIDs()
        {
            ClientGUID = Guid.Empty;
            ClientID = 0;
            ClientName = null;
            ClientRow = null;
            FiscalYearID = PreviousFiscalYearID = PrePreviousFiscalYearID = NextFiscalYearID = 0;
            FiscalYearRow = null;
            VatPeriodID = 0;
        }

        #endregion

        #region Befehl: Ein- und Ausgabe

        public DataSet ds_in { get { return m_ds_in; } }
        public DataSet ds_out { get { return m_ds_out; } }
        public TzCommand Cmd { get { return m_cmd; } }
        public TzCommand PrevCmd { get { return m_prevCmd; } }
        public CmdInfo CmdInfo { get { return commandInfo; } }

        /// <summary>
        /// Tabellen der Anfrage nach Namen
        /// </summary>
        public DataTableCollection InTables { get { return m_ds_in.Tables; } }

        /// <summary>
        /// Eingabetabelle einer Tabelle der Datenbank (nach ihrem Setup-Namen)
        /// </summary>
        public DataTable GetDataTableIn(TzTable table)
        {
            return GetDataTableIn(table.ToString());
        }

        public DataTable GetDataTableIn(string tableName)
        {
            return m_ds_in != null && m_ds_in.Tables.Contains(tableName) ? m_ds_in.Tables[tableName] : null;
        }

        /// <summary>
        /// Hängt eine Tabelle an die Antwort (eine gleichnamige wird ersetzt)
        /// </summary>
        public void AddOutTable(DataTable table)
        {
            if (table == null)
                return;
            if (table.DataSet != null && table.DataSet != m_ds_out)
                table = table.Copy();
            if (table.DataSet == m_ds_out)
                return;
            if (m_ds_out.Tables.Contains(table.TableName))
                m_ds_out.Tables.Remove(table.TableName);
            m_ds_out.Tables.Add(table);
        }

        /// <summary>
        /// Hängt eine Tabelle der Datenbank (TzDataTable) als DataTable an die Antwort
        /// </summary>
        public void AddOutTable(TzDataTable table)
        {
            if (table != null)
                AddOutTable(table.Export());
        }

        /// <summary>
        /// Hängt ein Objekt als JSON-Tabelle "Object" an die Antwort
        /// </summary>
        public void AddOutObject(object value)
        {
            var table = new DataTable("Object");
            table.Columns.Add("json", typeof(string));
            table.Rows.Add(Newtonsoft.Json.JsonConvert.SerializeObject(value));
            AddOutTable(table);
        }

        /// <summary>
        /// Fehlermeldung (Tabelle ErrorMessage) in die Antwort; gibt ERROR_MESSAGE zurück
        /// </summary>
        public TzCommandError AddErrorMessage(string msg, string description = null, DataSet ds = null)
        {
            ds = ds ?? m_ds_out;
            DataTable t = ds.Tables["ErrorMessage"];
            if (t == null)
            {
                t = ds.Tables.Add("ErrorMessage");
                t.Columns.Add("message", typeof(string));
                t.Columns.Add("description", typeof(string));
            }
            t.Rows.Add(msg, description ?? msg);
            return TzCommandError.ERROR_MESSAGE;
        }

        public void AddErrorItem(TzErrorItem errorItem)
        {
            lock (errorItems)
                errorItems.Add(errorItem);
        }

        public IErrorManager ErrorManager { get { return this; } }

        /// <summary>
        /// Prüft, ob die Anfrage die Tabelle mit mindestens minRows Zeilen und den Spalten (Name, Typname, Länge)* enthält
        /// </summary>
        public TzCommandError CheckOnInputValues(DataSet ds, string tableName, int minRows, params object[] columns)
        {
            return JalraRex.SQLTransaction.CheckOnInputValues(ds, tableName, minRows, columns);
        }

        public string LocalizeString(int textID, string defaultText = null)
        {
            return TzLocalization.CreateText(textID, defaultText ?? string.Empty);
        }

        public string LocalizeEnum(Enum value)
        {
            return TzLocalization.GetEnumText(value);
        }

        #endregion

        #region Rechte

        public bool Access()
        {
            return SAR != null && (IsSysLogin || SAR.HasAccess);
        }

        public bool Access(TzAccessMethod method)
        {
            return Access(commandInfo.area, method);
        }

        public bool Access(TzAccessArea area)
        {
            return Access(area, TzAccessMethod.SELECT);
        }

        public bool Access(TzAccessArea area, TzAccessMethod method)
        {
            if (IsInternal || IsSysLogin)
                return true;
            return SAR != null && SAR.Access(area, method);
        }

        protected void SetSAR(SaR sar)
        {
            SAR = sar ?? new SaR();
        }

        #endregion

        #region Verarbeitung

        /// <summary>
        /// Verarbeitet eine gelesene Anfrage und sendet die Antwort; callback erhält das Element einer
        /// asynchronen Verarbeitung (oder null, wenn die Antwort schon gesendet ist)
        /// </summary>
        public TzCommandError Query(TzQuery readQuery, out TzQuery sendQuery, Action<TzQueryItem> callback)
        {
            TzQueryItem item = null;
            sendQuery = null;
            try
            {
                item = OnQuery(readQuery, out sendQuery);
            }
            catch (Exception e)
            {
                TzServer.LogException("TzNetClient.Query", e);
                sendQuery = CreateQuery(readQuery.Cmd);
                sendQuery.Copy(readQuery, true, false);
                sendQuery.Empty = false;
                sendQuery.Result = AddErrorMessage(e.Message, e.ToString(), sendQuery.DS);
                SendQuery(sendQuery);
            }
            callback?.Invoke(item);
            return sendQuery == null ? TzCommandError.OK : sendQuery.Result;
        }

        /// <summary>
        /// Beantwortet eine Anfrage: Abbruch, Systemanfrage oder Befehl
        /// </summary>
        protected virtual TzQueryItem OnQuery(TzQuery readQuery, out TzQuery sendQuery)
        {
            sendQuery = CreateQuery(readQuery.Cmd);
            sendQuery.Copy(readQuery, true, false);
            if (readQuery.QueryType == TzQueryType.Abort)
            {
                m_isAborted = true;
                sendQuery.Result = TzCommandError.ABORT;
                sendQuery.Empty = true;
                SendQuery(sendQuery);
                return null;
            }
            sendQuery.Result = Execute(readQuery, sendQuery.DS);
            SendQuery(sendQuery);
            RunQueuedMethods(sendQuery.Result);
            return null;
        }

        /// <summary>
        /// Führt einen Befehl aus: ds_in ist das DataSet der Anfrage, ds_out das der Antwort
        /// </summary>
        protected TzCommandError Execute(TzQuery readQuery, DataSet dsOut)
        {
            lock (syncRoot)
            {
                m_isProcessing = true;
                m_isAborted = false;
                m_prevCmd = m_cmd;
                m_cmd = readQuery.Cmd;
                m_ds_in = readQuery.DS ?? new DataSet("DS");
                m_ds_out = dsOut;
                err = TzCommandError.OK;
                commandInfo = new CmdInfo { state = CmdState.Processing, clientID = ID, cmdID = readQuery.CmdGUID, cmd = readQuery.Cmd };
                Server.ShowCommandInfo(this, commandInfo);
                try
                {
                    // ein Befehl ohne Handler ist unbekannt, angemeldet oder nicht
                    Func<TzNetClient, TzCommandError> handler;
                    if (!commandTable.TryGetValue(m_cmd, out handler))
                        err = TzCommandError.UNKNOWN_COMMAND;
                    else
                    {
                        err = CheckCommand();
                        if (err == TzCommandError.OK)
                            err = handler(this);
                    }
                }
                catch (ThreadAbortException)
                {
                    err = TzCommandError.ABORT;
                    Thread.ResetAbort();
                }
                catch (Exception e)
                {
                    TzServer.LogException("TzNetClient.Execute " + m_cmd, e);
                    commandInfo.exception = e;
                    err = AddErrorMessage(e.Message, e.ToString());
                }
                finally
                {
                    commandInfo.cmdResult = err;
                    commandInfo.state = CmdState.Done;
                    Server.ShowCommandResult(this, commandInfo);
                    m_isProcessing = false;
                }
                if (err != TzCommandError.OK)
                    TzServer.LogCommandError("TzNetClient." + m_cmd, err);
                return err;
            }
        }

        /// <summary>
        /// Prüft, ob der Befehl jetzt ausgeführt werden darf (Anmeldung)
        /// </summary>
        protected virtual TzCommandError CheckCommand()
        {
            if (!IsLogined && !IsInternal && !loginFreeCommands.Contains(m_cmd))
                return TzCommandError.USER_NOT_LOGINED;
            // Zugriffsbereich und -art des Befehls aus seinem [TzCommand]-Attribut
            var attr = m_cmd.GetAttribute<TzCommandAttribute>();
            if (attr != null)
            {
                commandInfo.area = attr.AccessArea;
                commandInfo.method = attr.AccessMethod;
                commandInfo.isModify = attr.IsModify;
                if (IsLogined && !Access(attr.AccessArea, attr.AccessMethod))
                    return TzCommandError.SECURITY_OPERATION_NOT_ALLOWED;
            }
            return TzCommandError.OK;
        }

        protected virtual TzCommandError OnbllLoginProcessing()
        {
            return TzCommandError.OK;
        }

        protected virtual TzCommandError OnSysLoginProcessing()
        {
            return TzCommandError.OK;
        }

        protected virtual TzCommandError OnRedirectProcessing(string instanceName, DataSet ds)
        {
            return TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_EXIST;
        }

        /// <summary>
        /// Methode, die nach dem Senden der Antwort des laufenden Befehls ausgeführt wird
        /// </summary>
        internal void QueueMethod(Action<TzCommandError, object> method, object state)
        {
            lock (queuedMethods)
                queuedMethods.Enqueue(new QueueMethodItem(method, state));
        }

        void RunQueuedMethods(TzCommandError result)
        {
            while (true)
            {
                QueueMethodItem item;
                lock (queuedMethods)
                {
                    if (queuedMethods.Count == 0)
                        return;
                    item = queuedMethods.Dequeue();
                }
                try
                {
                    item.method(result, item.state);
                }
                catch (Exception e)
                {
                    TzServer.LogException("TzNetClient.QueueMethod", e);
                }
            }
        }

        #endregion

        #region Anfragen (INetClient, IQueryManager)

        public event QueryEventHandler QueryProcessed;
        public event QueryEventHandler SystemQueryProcessed;

        public TzQuery CreateQuery(TzCommand cmd = TzCommand.CMD_ERROR)
        {
            var query = new TzQuery(this, cmd);
            PrepareQuery(query);
            return query;
        }

        public void PrepareQuery(TzQuery query)
        {
            query.UseCompression = TzQuery.WithCompression;
        }

        /// <summary>
        /// Sendet eine Anfrage an den Client; ein interner Client meldet sie als verarbeitete Anfrage
        /// </summary>
        public virtual bool SendQuery(TzQuery query)
        {
            if (query.QueryType == TzQueryType.System)
                SystemQueryProcessed?.Invoke(query);
            else
                QueryProcessed?.Invoke(query);
            return true;
        }

        /// <summary>
        /// Verarbeitet eine Anfrage im Server selbst und gibt die Antwort zurück
        /// </summary>
        public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents = true, NullEventHandler handler = null)
        {
            var answer = new TzQuery(sendQuery.Sender, sendQuery.Cmd);
            answer.Copy(sendQuery, true, false);
            answer.Empty = false;
            answer.Result = Execute(sendQuery, answer.DS);
            RunQueuedMethods(answer.Result);
            if (withEvents)
                QueryProcessed?.Invoke(answer);
            handler?.Invoke();
            return answer;
        }

        public TzCommandError Query(TzQuery sendQuery)
        {
            using (var answer = ProcessQuery(sendQuery, false))
            {
                sendQuery.Copy(answer, false, true);
                return answer.Result;
            }
        }

        public void QueryWithCallback(ISynchronizeInvoke context, TzQuery sendQuery, Action<TzQuery> callback, TzQueryExecuteOptions options = null)
        {
            var answer = ProcessQuery(sendQuery, false);
            if (context != null && context.InvokeRequired)
                context.Invoke(callback, new object[] { answer });
            else
                callback(answer);
        }

        public Task<TzQuery> TaskQuery(TzQuery sendQuery, TzQueryExecuteOptions options = null)
        {
            return Task.Run(() => ProcessQuery(sendQuery, false));
        }

        public bool Abort(TzCommand cmd, Guid cmdGuid)
        {
            if (m_isProcessing && m_cmd == cmd && commandInfo.cmdID == cmdGuid)
                return Abort();
            return false;
        }

        public bool Abort()
        {
            m_isAborted = true;
            return m_isProcessing;
        }

        /// <summary>
        /// Meldung an den Client (Systemanfrage CMD_MESSAGE)
        /// </summary>
        public bool SendMessage(string message, TzCommandError err = TzCommandError.OK)
        {
            var query = CreateQuery(TzCommand.CMD_SYSTEM_MESSAGE);
            query.QueryType = TzQueryType.System;
            query.Result = err;
            var t = query.DS.Tables.Add("Message");
            t.Columns.Add("message", typeof(string));
            t.Rows.Add(message);
            return SendQuery(query);
        }

        public bool SendLoginStatus()
        {
            var query = CreateQuery(TzCommand.CMD_SYSTEM_LOGIN_STATUS);
            query.QueryType = TzQueryType.System;
            var t = query.DS.Tables.Add("Info");
            t.Columns.Add("login", typeof(string));
            t.Columns.Add("isLogined", typeof(bool));
            t.Rows.Add(Login, IsLogined);
            return SendQuery(query);
        }

        public bool SendSar()
        {
            var query = CreateQuery(TzCommand.CMD_GLOBAL_SAR_GET);
            query.QueryType = TzQueryType.System;
            var t = query.DS.Tables.Add("SaR");
            t.Columns.Add("sar", typeof(string));
            t.Rows.Add(SAR.SarToString());
            return SendQuery(query);
        }

        public void SendGlobalClients(INetClient TZ_CI)
        {
        }

        /// <summary>
        /// Trennt den Benutzer (Meldung, dann Verbindung schliessen)
        /// </summary>
        public void DropUser(string message, bool force = false)
        {
            if (!AllowKick && !force)
                return;
            SendMessage(message, TzCommandError.KICKED);
            Close();
        }

        /// <summary>
        /// Startet die Verarbeitung (die Verbindung beginnt zu lesen)
        /// </summary>
        public void Start()
        {
            if (IsInternal)
                return;
            ThreadPool.QueueUserWorkItem(x => OnStart());
        }

        /// <summary>
        /// Arbeitsteil beim Start (Verbindung: Lesen beginnen)
        /// </summary>
        public virtual void OnStart()
        {
        }

        public void Close()
        {
            Done();
        }

        #endregion

        #region IDBInfo

        public string DatabaseID { get { return sqlHelper?.DBID; } }
        public SqlConnection SQLConnection { get { return sqlHelper?.ObbenixSqlConnection?.SqlConnection; } }
        public SqlTransaction SQLTransaction { get { return sqlHelper?.ObbenixSqlConnection?.SqlTransaction; } }
        public IObbenixSqlConnection ObbenixSQLConnection { get { return sqlHelper?.ObbenixSqlConnection; } }
        public List<TzDataRow> UserClients { get; protected set; } = new List<TzDataRow>();
        public List<TzDataRow> Users { get; protected set; } = new List<TzDataRow>();
        public bool IsTestMode { get; set; }

        public TzCommandError CheckSqlCommandState(SqlCommand cmd, SqlException ex)
        {
            if (ex == null)
                return TzCommandError.OK;
            TzServer.LogMessage("TzNetClient.CheckSqlCommandState", $"{ex.Number}: {ex.Message}");
            return AddErrorMessage(ex.Message, cmd?.CommandText);
        }

        public IDBInfo DBInfo { get { return this; } }

        #endregion

        #region IDBInfoProvider

        public TzCommandError GetDBMByClientGuid(Guid clientGuid, out IDBManager dbm)
        {
            dbm = null;
            int clientID;
            if (sqlHelper == null || sqlHelper.FindDB(clientGuid, out clientID) == null)
                return TzCommandError.SAR_USER_CLIENT_NOT_EXIST;
            dbm = new TzDBManager(this, false);
            return TzCommandError.OK;
        }

        public int GetClientIDByGuid(Guid clientGuid)
        {
            int clientID = 0;
            sqlHelper?.FindDB(clientGuid, out clientID);
            return clientID;
        }

        #endregion
    }
}
