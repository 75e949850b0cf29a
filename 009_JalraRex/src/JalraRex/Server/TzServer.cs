using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BizBus.MessagingApi;
using JalraRex.Configurations;
using JalraRex.Net;
using IxtaVik;

namespace JalraRex
{
    #region Delegates und Enums des Servers

    public delegate void CmdInfoListEventHandler(List<CmdInfo> listCommands);
    public delegate void ServerExceptionEventHandler(Exception exception);
    public delegate void ServerMessageEventHandler(string message);
    public delegate void ServerLockEventHandler(bool withServiceLock);

    /// <summary>
    /// Schweregrad einer Protokollmeldung des Servers
    /// </summary>
    public enum TzLoggerSeverity { Message = 0, Notification = 1, Error = 2 }

    /// <summary>
    /// Art einer Protokollmeldung der Serverlogik
    /// </summary>
    public enum TzLogicalErrors { Message = 0, Warning = 1, Error = 2 }

    /// <summary>
    /// Art einer Protokollmeldung (Debug, Information ...), wie bllInitServerInstance sie angibt
    /// </summary>
    public static class ObbenixLogger
    {
        public enum TzLogMsgType { Dbg = 0, Inf = 1, Wrn = 2, Err = 3 }
    }

    #endregion

    /// <summary>
    /// Der Anwendungsserver: wartet auf dem Port der Instanz (ObbenixInstance.ServerPort) auf Clients und übergibt
    /// jede Verbindung einem TcpNetClient. Als ApplicationContext läuft er im Dienst, im Tray (FenvaVik) oder
    /// im Einzelplatz-Client (TzSingleServer).
    /// </summary>
    public partial class TzServer : ApplicationContext, IServer
    {
        #region Statische Mitglieder

        /// <summary>
        /// Datenbankversion, die dieser Server erwartet: die neueste, die UpdateDatabase kennt (die Upgrade-Skripte
        /// führen ältere Datenbanken hierher; das Skript einer neuen Datenbank schreibt sie in DBInfo)
        /// </summary>
        public static TzVersion DBVersion = new TzVersion("10.1.5.1060");

        /// <summary>
        /// Der laufende Server
        /// </summary>
        public static TzServer Instance { get; private set; }

        /// <summary>
        /// Servereinstellungen (FenvaVik-Einstellungen mit den Instanzen)
        /// </summary>
        public static IServerSettings Settings
        {
            get
            {
                ServiceLocator.Init();
                return ServiceLocator.SettingsProvider.Settings;
            }
        }

        public static void LogMessage(string message)
        {
            LogMessage(null, message, 0);
        }

        public static void LogMessage(string message, TzLogicalErrors kind)
        {
            LogMessage(null, message, (int)kind);
        }

        public static void LogMessage(string source, string message, TzLogicalErrors kind)
        {
            LogMessage(source, message, (int)kind);
        }

        public static void LogMessage(string source, string message, TzLoggerSeverity severity)
        {
            LogMessage(source, message, (int)severity);
        }

        public static void LogMessage(string source, string message, ObbenixLogger.TzLogMsgType type)
        {
            LogMessage(source, message, (int)type);
        }

        /// <summary>
        /// Protokolliert eine Meldung; Stufe &gt; 0 wird auch im Normalbetrieb geschrieben, 0 immer
        /// </summary>
        public static void LogMessage(string source, string message, int level = 0)
        {
            TzTypesSettings.LogMessage(string.IsNullOrEmpty(source) ? "TzServer" : source, message);
        }

        public static void LogException(string source, Exception ex, bool isAssert = true)
        {
            TzTypesSettings.LogException(string.IsNullOrEmpty(source) ? "TzServer" : source, ex);
        }

        public static void LogCommandError(string source, TzCommandError error)
        {
            if (error != TzCommandError.OK)
                LogMessage(source, "Error: " + TzLocalization.GetEnumText(error) + " (" + (int)error + ")");
        }

        /// <summary>
        /// Ersetzt die Einstellungsquelle (z.B. Einstellungen im Speicher für Tests und den Einzelplatz)
        /// </summary>
        public static void SetSettings(ISettingsProvider settingsProvider)
        {
            ServiceLocator._isInited = false;
            ServiceLocator.Init(settingsProvider);
        }

        /// <summary>
        /// Dienste von Obbenix.Core (MediatR-Handler, EF-Repositories, die Sitzung über INetClientProvider): der Host
        /// baut sie mit Obbenix.Core.Server.Startup; jeder Befehl an den Mediator läuft in einem eigenen Scope davon
        /// (TzNetClient.GetServiceScope)
        /// </summary>
        public static IServiceProvider CoreServices { get; set; }

        /// <summary>
        /// Upgrade-Skripte (eingebettete Ressourcen JalraRex.Resources.SQLScripts.&lt;Version&gt;.sql), die neuer als die
        /// Version der Datenbank sind, aufsteigend
        /// </summary>
        public static List<TzScriptFile> GetScriptFiles(TzVersion dbVersion)
        {
            var list = new List<TzScriptFile>();
            foreach (string name in typeof(TzServer).Assembly.GetManifestResourceNames().Where(n => n.StartsWith("JalraRex.Resources.SQLScripts.")))
            {
                var file = new TzScriptFile(name);
                if ((dbVersion == null || file.Version.CompareTo(dbVersion) > 0) && file.Version.CompareTo(DBVersion) <= 0)
                    list.Add(file);
            }
            list.Sort(new TzScriptComparer<TzScriptFile>());
            return list;
        }

        #endregion

        #region Felder

        readonly bool isInternal;
        readonly object clientsLock = new object();
        readonly List<INetClient> clients = new List<INetClient>();
        readonly List<INetClient> loginedClients = new List<INetClient>();
        readonly List<CmdInfo> commands = new List<CmdInfo>();
        readonly ManualResetEvent startingEvent = new ManualResetEvent(false);
        readonly ManualResetEvent runningEvent = new ManualResetEvent(false);
        TcpListener listener;
        Thread listenThread;
        volatile bool isRunning;
        volatile bool cancelStart;
        readonly object bizBusLock = new object();

        /// <summary>
        /// Wiederholungen nach Speichermangel pro Client
        /// </summary>
        public readonly ConcurrentDictionary<Guid, TzQueryOutOfMemoryHandler> OutOfMemoryHandlers = new ConcurrentDictionary<Guid, TzQueryOutOfMemoryHandler>();

        #endregion

        #region Ereignisse

        public event NullEventHandler Started;
        public event NullEventHandler Stoped;
        public event NullEventHandler StartCanceled;
        public event NullEventHandler TryToStart;
        public event NullEventHandler Exited;
        public event CmdInfoListEventHandler CommandProcessing;
        public event ServerExceptionEventHandler ListenErrorHandled;
        public event ServerMessageEventHandler InitErrorHandled;
        public event ServerLockEventHandler BeforeStartCancel;
        public event ServerLockEventHandler AfterStartCancel;

        #endregion

        #region Konstruktoren

        public TzServer() : this(false)
        {
        }

        /// <param name="isInternal">interner Server (Einstellungen, Installation): lauscht nicht im Netz</param>
        public TzServer(bool isInternal)
        {
            this.isInternal = isInternal;
            Automation = new RenvaVex.TzAutomationService(this);
            if (!isInternal || Instance == null)
                Instance = this;
        }

        #endregion

        #region Eigenschaften

        IServerSettings IServer.Settings { get { return Settings; } }

        public bool IsRunning { get { return isRunning; } }

        /// <summary>Automatisierungs-Aufgaben der Instanz und ihr Zeitplan (läuft ab Start)</summary>
        public RenvaVex.TzAutomationService Automation { get; private set; }
        public bool IsInitServer { get; private set; }
        public bool IsRestStarted { get; private set; }
        public bool IsRestarting { get; private set; }
        public bool IsDemoMode { get; private set; }

        /// <summary>
        /// Port, auf dem der Server lauscht (0 bis zum Start)
        /// </summary>
        public int Port { get; private set; }

        public bool IsLoopbackAddress
        {
            get { return Settings.Current.IsLocal; }
        }

        public WaitHandle StartingEvent { get { return startingEvent; } }
        public WaitHandle RunningEvent { get { return runningEvent; } }

        #endregion

        #region Start und Stopp

        /// <summary>
        /// Startet den Server und fängt Fehler ab (Einzelplatz)
        /// </summary>
        public bool SafeStart()
        {
            try
            {
                Start();
                return isRunning;
            }
            catch (Exception e)
            {
                LogException("TzServer.SafeStart", e);
                return false;
            }
        }

        /// <summary>
        /// Startet das Netz: Listener auf dem Port der aktuellen Instanz
        /// </summary>
        public EventWaitHandle Start()
        {
            if (isRunning)
                return runningEvent;
            cancelStart = false;
            startingEvent.Set();
            TryToStart?.Invoke();
            var instance = Settings.Current;
            LogMessage("TzServer.Start", $"Instance '{instance.Name}' port {instance.ServerPort}");
            string message;
            TzCommandError err = InitServerData(out message);
            if (err != TzCommandError.OK)
            {
                LogMessage("TzServer.Start", $"Init failed: {err} {message}");
                startingEvent.Reset();
                InitErrorHandled?.Invoke(string.IsNullOrEmpty(message) ? TzLocalization.GetEnumText(err) : message);
                StartCanceled?.Invoke();
                return runningEvent;
            }
            // Obbenix.Core (CMD_SEND_MEDIATOR_COMMAND/QUERY): die Dienste aus Startup, wenn der Host keine gesetzt hat
            if (CoreServices == null)
                CoreServices = CreateCoreServices();
            if (cancelStart)
            {
                startingEvent.Reset();
                StartCanceled?.Invoke();
                return runningEvent;
            }
            StartNetwork();
            if (isRunning)
            {
                Automation.Start();
                StartBizBus();
            }
            return runningEvent;
        }

        /// <summary>
        /// Datenzugriff des Servers: bllInitServerInstance (CMD_SYSTEM_INIT_SERVER_INSTANCE) mit einem internen Client des Systems:
        /// Zwischenspeicher und Stammdatenbank (neu angelegt, wenn es sie noch nicht gibt) mit den Systemgruppen, die SQL-Instanzen
        /// und jede Datenbank der Instanz geprüft (CheckDatabase: Version mit Sicherung und Aktualisierung, Berichte, Mandanten,
        /// Geschäftsjahre und MWST-Perioden in den Cache, Gruppen und Benutzer); eine neue Stammdatenbank einer Instanz mit
        /// Datenbanken bekommt den Benutzer TopUser und seine Mandanten. Bis zur Prüfung gilt jede Datenbank als ungeprüft
        /// (InvalidDBSettings): diese prüft bllInitServerInstance.
        /// </summary>
        TzCommandError InitServerData(out string message)
        {
            foreach (var db in Settings.Current.GetDatabases())
                db.Error = TzCommandError.InvalidDBSettings;
            using (var netClient = new TzNetClient(this, true))
            {
                netClient.LoginAsSystem();
                using (TzQuery query = netClient.CreateQuery(TzCommand.CMD_SYSTEM_INIT_SERVER_INSTANCE))
                using (TzQuery answer = netClient.ProcessQuery(query, false))
                {
                    message = answer.Result == TzCommandError.OK ? null : answer.GetErrorMessage();
                    return answer.Result;
                }
            }
        }

        /// <summary>
        /// Startet nur den Listener ohne weitere Dienste
        /// </summary>
        public void StartNetwork()
        {
            var instance = Settings.Current;
            int port = instance.ServerPort == 0 ? TzTypesSettings.ServerPort : instance.ServerPort;
            try
            {
                IPAddress address = instance.AllowRemoteConnections ? IPAddress.Any : IPAddress.Loopback;
                listener = new TcpListener(address, port);
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            }
            catch (Exception e)
            {
                startingEvent.Reset();
                LogException("TzServer.StartNetwork", e);
                ListenErrorHandled?.Invoke(e);
                StartCanceled?.Invoke();
                return;
            }
            isRunning = true;
            listenThread = new Thread(Listen) { IsBackground = true, Name = "TzServer.Listen" };
            listenThread.Start();
            startingEvent.Reset();
            runningEvent.Set();
            LogMessage("TzServer.Start", $"Listening on {listener.LocalEndpoint}");
            Started?.Invoke();
        }

        void Listen()
        {
            while (isRunning)
            {
                TcpClient tcpClient;
                try
                {
                    tcpClient = listener.AcceptTcpClient();
                }
                catch (Exception e)
                {
                    if (isRunning)
                    {
                        LogException("TzServer.Listen", e);
                        ListenErrorHandled?.Invoke(e);
                    }
                    break;
                }
                try
                {
                    var netClient = new TcpNetClient(this, tcpClient);
                    lock (clientsLock)
                        clients.Add(netClient);
                    netClient.Start();
                }
                catch (Exception e)
                {
                    LogException("TzServer.Listen", e);
                    tcpClient.Close();
                }
            }
        }

        /// <summary>
        /// Bricht einen laufenden Start ab
        /// </summary>
        public void CancelStart(bool withServiceLock)
        {
            BeforeStartCancel?.Invoke(withServiceLock);
            cancelStart = true;
            if (startingEvent.WaitOne(0))
                Stop();
            AfterStartCancel?.Invoke(withServiceLock);
        }

        public void Stop()
        {
            if (!isRunning)
                return;
            isRunning = false;
            runningEvent.Reset();
            Automation.Stop();
            StopBizBus();
            try
            {
                listener?.Stop();
            }
            catch (Exception e)
            {
                LogException("TzServer.Stop", e);
            }
            foreach (var c in GetAllClients())
                c.Close();
            lock (clientsLock)
            {
                clients.Clear();
                loginedClients.Clear();
            }
            LogMessage("TzServer.Stop", "Server stopped");
            Stoped?.Invoke();
        }

        public void Restart()
        {
            IsRestarting = true;
            try
            {
                Stop();
                Start();
            }
            finally
            {
                IsRestarting = false;
            }
        }

        public void CancelRestart()
        {
            IsRestarting = false;
        }

        /// <summary>
        /// Initialisiert die Instanz (Datenzugriff, Stammdatenbank), für Dialoge und Installation; mit withNetwork
        /// startet danach das Netz. message: der Fehler, sonst der Text des Ergebnisses
        /// </summary>
        public TzCommandError InitServerInstance(bool withNetwork, out string message)
        {
            TzCommandError err = InitServerData(out message);
            IsInitServer = err == TzCommandError.OK;
            if (string.IsNullOrEmpty(message))
                message = TzLocalization.GetEnumText(err);
            if (IsInitServer && withNetwork)
                StartNetwork();
            return err;
        }

        protected override void ExitThreadCore()
        {
            Stop();
            Exited?.Invoke();
            base.ExitThreadCore();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
                if (Instance == this)
                    Instance = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Clients

        public INetClient CreateNetClient()
        {
            var netClient = new TzNetClient(this, true);
            lock (clientsLock)
                clients.Add(netClient);
            return netClient;
        }

        public void UninitClient(INetClient netClient)
        {
            lock (clientsLock)
            {
                clients.Remove(netClient);
                loginedClients.Remove(netClient);
            }
            OutOfMemoryHandlers.TryRemove(netClient.ID, out _);
        }

        public INetClient GetNetClient(Guid clientGUID)
        {
            lock (clientsLock)
                return clients.FirstOrDefault(c => c.ID == clientGUID);
        }

        public List<INetClient> GetAllClients()
        {
            lock (clientsLock)
                return clients.ToList();
        }

        public List<INetClient> GetLoginedClients(Func<INetClient, bool> filter = null)
        {
            lock (clientsLock)
                return loginedClients.Where(c => filter == null || filter(c)).ToList();
        }

        public List<INetClient> GetSysClients(bool withChilds = false)
        {
            // Systemanmeldungen (Agent) trägt bllLogin nicht in loginedClients ein: angemeldet sind sie über IsLogined
            lock (clientsLock)
                return clients.Where(c => c.IsSysLogin && c.IsLogined && (withChilds || !c.IsChild)).ToList();
        }

        public List<INetClient> FindAllClientsByUserID(string login)
        {
            return GetLoginedClients(c => string.Equals(c.Login, login, StringComparison.OrdinalIgnoreCase));
        }

        public List<INetClient> FindClientsByUserID(string login)
        {
            return GetLoginedClients(c => !c.IsSysLogin && !c.IsChild && string.Equals(c.Login, login, StringComparison.OrdinalIgnoreCase));
        }

        public List<INetClient> FindClientsByClientGUID(Guid clientGUID)
        {
            return GetLoginedClients(c => !c.IsSysLogin && c is TzNetClient n && n.ClientGUID == clientGUID);
        }

        public bool CheckIsLogined(string login)
        {
            return FindClientsByUserID(login).Count > 0;
        }

        public TzCommandError AddLoginUser(bool isDropUser, INetClient netClient)
        {
            return AddLoginUser(isDropUser, true, netClient);
        }

        /// <summary>
        /// Nimmt einen angemeldeten Benutzer auf; ist er schon angemeldet und sind mehrere Verbindungen nicht erlaubt,
        /// wird die alte Verbindung getrennt (isDropUser) oder die Anmeldung abgewiesen
        /// </summary>
        public TzCommandError AddLoginUser(bool isDropUser, bool keepId, INetClient netClient)
        {
            List<INetClient> others = FindClientsByUserID(netClient.Login).Where(c => c != netClient).ToList();
            if (!netClient.AllowMultipleConnections && !netClient.IsInternal && others.Any(c => !c.AllowMultipleConnections))
            {
                if (!isDropUser)
                    return TzCommandError.GLOBAL_LOGIN_ALREADY_USED;
                foreach (var other in others.Where(c => !c.AllowMultipleConnections))
                    other.DropUser(TzLocalization.CreateText(510153, "You have been logged in from another place."), true);
            }
            lock (clientsLock)
            {
                if (loginedClients.Count >= Settings.MaxUsers)
                    return TzCommandError.MaximumReached;
                if (!loginedClients.Contains(netClient))
                    loginedClients.Add(netClient);
            }
            // bllLogin setzt IsLogined nur bei der Systemanmeldung selbst, sonst gilt der Client ab hier als angemeldet
            netClient.IsLogined = true;
            return TzCommandError.OK;
        }

        public TzCommandError RemoveLoginUser(INetClient netClient)
        {
            lock (clientsLock)
                loginedClients.Remove(netClient);
            return TzCommandError.OK;
        }

        #endregion

        #region Nachrichten

        public void SendToSysClients(string message, TzCommandError err = TzCommandError.OK)
        {
            foreach (var c in GetSysClients())
                c.SendMessage(message, err);
        }

        public void SendToSysClients(TzQuery query)
        {
            foreach (var c in GetSysClients())
                c.SendQuery((TzQuery)query.Clone());
        }

        public void SendToPelvaTors(TzQuery query)
        {
            foreach (var c in GetLoginedClients(x => !x.IsSysLogin && !x.IsChild))
                c.SendQuery((TzQuery)query.Clone());
        }

        /// <summary>
        /// Meldung an alle angemeldeten Clients
        /// </summary>
        public void SendMessageAll(string message)
        {
            foreach (var c in GetLoginedClients())
                c.SendMessage(message);
        }

        /// <summary>
        /// Geänderte Aufgaben an die angemeldeten Aufgaben-Listen aller Verbindungen (TzAutomationService nach dem Speichern)
        /// </summary>
        public void SendAutomationTasks(string tasksXml)
        {
            // Benutzer und Systemanmeldungen (der Agent steht nicht in loginedClients)
            foreach (var c in GetLoginedClients().Concat(GetSysClients()).Distinct().OfType<TzNetClient>())
                c.SendAutomationTasks(tasksXml);
        }

        public void SendSystemInfo(ObbenixInstance instance)
        {
            LogMessage("TzServer.SendSystemInfo", $"Instance '{instance?.Name}': sendSystemInfo={instance?.SendSystemInfo}");
        }

        #endregion

        #region Befehlsanzeige

        /// <summary>
        /// Laufende Befehle (für die Anzeige und die Systemclients)
        /// </summary>
        public List<CmdInfo> GetCommands()
        {
            lock (commands)
                return commands.ToList();
        }

        public void ShowCommandInfo(INetClient netClient, CmdInfo cmdInfo)
        {
            lock (commands)
            {
                commands.Add(cmdInfo);
                while (commands.Count > Settings.MaxVisibleCommands)
                    commands.RemoveAt(0);
            }
            CommandProcessing?.Invoke(new List<CmdInfo> { cmdInfo });
        }

        public void ShowCommandResult(INetClient netClient, CmdInfo cmdInfo)
        {
            CommandProcessing?.Invoke(new List<CmdInfo> { cmdInfo });
        }

        #endregion

        #region REST, BizBus, Demo

        /// <summary>
        /// Startet den REST-Server (IxvaLia) der Instanz, wenn er eingerichtet ist
        /// </summary>
        public bool StartRestAPI()
        {
            string exe = Path.Combine(TzTypesSettings.AppPath, "IxvaLia.exe");
            if (!File.Exists(exe))
            {
                LogMessage("TzServer.StartRestAPI", "REST server not installed: " + exe);
                return false;
            }
            var instance = Settings.Current;
            System.Diagnostics.Process.Start(exe, $"INSTANCE={instance.Name} PID={System.Diagnostics.Process.GetCurrentProcess().Id} SERVERIP={instance.ServerIP} SERVERPORT={Port}");
            IsRestStarted = true;
            return true;
        }

        public bool StopRestAPI()
        {
            IsRestStarted = false;
            return true;
        }

        public bool SendSettingsToRest(ObbenixInstance setting)
        {
            return IsRestStarted;
        }

        /// <summary>
        /// Startet den BizBus-Empfänger (TopAccBizBusMessageProcessor) mit den BizBus-Einstellungen der Instanz, wenn sie
        /// bei BizBus registriert ist (bllBizBusRegister); seine Handler arbeiten über ServiceNetClient auf diesem Server.
        /// Die Verbindung zum Broker entsteht im Hintergrund: ein Broker, der nicht antwortet, hält weder Start noch Befehl auf.
        /// </summary>
        public void StartBizBus()
        {
            BizBusSettings bb = Settings.Current.BizBusSettings;
            if (bb == null || !bb.Enabled || string.IsNullOrEmpty(bb.rabbitMqHost))
                return;
            System.Threading.Tasks.Task.Run(() =>
            {
                lock (bizBusLock)
                {
                    // inzwischen angehalten oder abgemeldet
                    if (!isRunning || Settings.Current.BizBusSettings != bb)
                        return;
                    try
                    {
                        TopAccBizBusMessageProcessor.Start(s =>
                        {
                            s.Host = bb.rabbitMqHost;
                            if (bb.rabbitMqPort > 0)
                                s.Port = bb.rabbitMqPort;
                            if (!string.IsNullOrEmpty(bb.rabbitMqVhost))
                                s.VirtualHost = bb.rabbitMqVhost;
                            if (!string.IsNullOrEmpty(bb.rabbitMqUserName))
                            {
                                s.UserName = bb.rabbitMqUserName;
                                s.Password = bb.rabbitMqPassword;
                            }
                            s.PrefetchCount = (ushort)bb.rabbitMqPrefetchCount;
                            s.Timeout = (ushort)bb.rabbitMqTimeout;
                            s.RequestedHeartbeat = (ushort)bb.rabbitMqHeartBeat;
                            s.PublisherConfirms = bb.rabbitMqPublisherConfirms;
                            s.UseTls = bb.useTls;
                            s.ServerName = bb.serverName;
                            s.SslVersion = bb.sslVersion;
                        });
                        LogMessage("TzServer.StartBizBus", $"BizBus receiving from {bb.rabbitMqHost}:{bb.rabbitMqPort}");
                    }
                    catch (Exception e)
                    {
                        LogException("TzServer.StartBizBus", e);
                    }
                }
            });
        }

        public void StopBizBus()
        {
            lock (bizBusLock)
                TopAccBizBusMessageProcessor.Stop();
        }

        public void DemoMode(bool on)
        {
            IsDemoMode = on;
            LogMessage("TzServer.DemoMode", on ? "Demo mode on" : "Demo mode off");
        }

        #endregion
    }
}
