using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex;
using OnlineServices = TelbeNix.Core.Online.ServiceLocator;

namespace RenvaVex
{
    /// <summary>
    /// Automatisierung des Servers: die Aufgaben der Instanz (AutomationHelper.SaveTasks in der Datei
    /// AutomationTasks[_Instanz].xml neben den Servereinstellungen), ihr Zeitplan (alle CheckInterval fällige Aufgaben über den
    /// AutomationManager) und die Befehle der Aufgaben-Masken (AUTOMATION_*: lesen, speichern, löschen, starten, abbrechen).
    /// </summary>
    public class TzAutomationService : IDisposable
    {
        #region Fields

        private readonly TzServer _server;
        private readonly object _sync = new object();
        private readonly Dictionary<Guid, CancellationTokenSource> _running = new Dictionary<Guid, CancellationTokenSource>();
        private Timer _timer;
        private bool _loaded;

        #endregion

        #region Initialization

        public TzAutomationService(TzServer server)
        {
            _server = server;
            Manager = new AutomationManager(CreateNetClient) { AllClients = GetAllClientNames };
        }

        #endregion

        #region Properties

        public AutomationManager Manager { get; }

        /// <summary>Abstand der Prüfung auf fällige Aufgaben</summary>
        public static TimeSpan CheckInterval { get; set; } = TimeSpan.FromSeconds(20);

        /// <summary>Datei der Aufgaben der laufenden Instanz</summary>
        public static string TasksFilePath
        {
            get
            {
                string instance = TzServer.Settings.Current.Name;
                string name = string.IsNullOrEmpty(instance) ? "AutomationTasks.xml" : $"AutomationTasks_{instance}.xml";
                return Path.Combine(Path.GetDirectoryName(TzTypesSettings.FenvaVikSettingsXML), name);
            }
        }

        #endregion

        #region Schedule

        /// <summary>
        /// Lädt die gespeicherten Aufgaben und prüft von nun an alle CheckInterval, ob eine fällig ist
        /// </summary>
        public void Start()
        {
            InitOnlineServices();
            lock (_sync)
            {
                Load();
                if (_timer == null)
                {
                    _timer = new Timer(_ => RunDueTasks(DateTime.Now), null, TimeSpan.Zero, CheckInterval);
                }
            }
            TzServer.LogMessage("Automation", $"{Manager.Tasks.Count} task(s) from {TasksFilePath}");
        }

        /// <summary>
        /// Online-Dienste (Kurs- und Bankdienst der Cloud) für die Aktionen, die sie brauchen, mit den Adressen der Instanz
        /// und der Lizenz des Servers, wenn die Instanz sie erlaubt
        /// </summary>
        private static void InitOnlineServices()
        {
            ObbenixInstance instance = TzServer.Settings.Current;
            if (OnlineServices.Initialized || !instance.AllowMelroVikServices)
            {
                return;
            }

            try
            {
                OnlineServices.InitializeMelroVik(instance.SysLogin, new Uri(instance.ApiGatewayUrl), new Uri(instance.IdentityUrl), TzLicenseManager.LicenseInstance);
            }
            catch (Exception ex)
            {
                TzServer.LogException("Automation", ex, false);
            }
        }

        public void Stop()
        {
            lock (_sync)
            {
                _timer?.Dispose();
                _timer = null;
                foreach (var cts in _running.Values)
                {
                    cts.Cancel();
                }
            }
        }

        /// <summary>
        /// Führt die bis 'now' fälligen Aufgaben aus und speichert ihr Ergebnis; Ergebnis: Anzahl der erfolgreichen
        /// </summary>
        public int RunDueTasks(DateTime now)
        {
            int done = 0;
            List<AutomationTask> due;
            lock (_sync)
            {
                due = Manager.GetDueTasks(now).ToList();
            }

            foreach (var task in due)
            {
                if (Run(task))
                {
                    done++;
                }
            }

            return done;
        }

        /// <summary>
        /// Führt eine Aufgabe aus (abbrechbar über Abort), danach sind Zeitpunkt und Ergebnis gespeichert
        /// </summary>
        private bool Run(AutomationTask task)
        {
            var cts = new CancellationTokenSource();
            lock (_sync)
            {
                if (_running.ContainsKey(task.ID))
                {
                    return false;
                }

                _running[task.ID] = cts;
            }

            try
            {
                return Manager.ExecuteTask(task, cts.Token).GetAwaiter().GetResult();
            }
            finally
            {
                lock (_sync)
                {
                    _running.Remove(task.ID);
                    Save();
                }
                cts.Dispose();
            }
        }

        #endregion

        #region Tasks

        /// <summary>Alle Aufgaben als XML (AutomationHelper.SaveTasks)</summary>
        public string GetTasks()
        {
            lock (_sync)
            {
                Load();
                return AutomationHelper.SaveTasks(Manager.Tasks);
            }
        }

        /// <summary>Speichert eine neue oder geänderte Aufgabe (gleiche ID); Ausführungsstand der alten bleibt</summary>
        public void SaveTask(AutomationTask task)
        {
            if (task?.Settings == null)
            {
                throw new ArgumentException("Task without action");
            }

            lock (_sync)
            {
                Load();
                if (task.ID == Guid.Empty)
                {
                    task.ID = Guid.NewGuid();
                }

                int index = Manager.Tasks.FindIndex(t => t.ID == task.ID);
                if (index < 0)
                {
                    Manager.Tasks.Add(task);
                }
                else
                {
                    var old = Manager.Tasks[index];
                    task.IsExecuting = old.IsExecuting;
                    Manager.Tasks[index] = task;
                }

                Save();
            }
        }

        /// <summary>Löscht die Aufgaben mit den IDs der gegebenen; Ergebnis: Anzahl der gelöschten</summary>
        public int DeleteTasks(IEnumerable<AutomationTask> tasks)
        {
            var ids = new HashSet<Guid>(tasks.Select(t => t.ID));
            lock (_sync)
            {
                Load();
                int count = Manager.Tasks.RemoveAll(t => ids.Contains(t.ID));
                Save();
                return count;
            }
        }

        /// <summary>Startet eine gespeicherte Aufgabe sofort im Hintergrund; false, wenn es sie nicht gibt oder sie schon läuft</summary>
        public bool StartTask(Guid id)
        {
            AutomationTask task;
            lock (_sync)
            {
                Load();
                task = Manager.Tasks.FirstOrDefault(t => t.ID == id);
                if (task == null || _running.ContainsKey(id))
                {
                    return false;
                }
            }

            Task.Run(() => Run(task));
            return true;
        }

        /// <summary>Bricht eine laufende Aufgabe ab; false, wenn sie nicht läuft</summary>
        public bool AbortTask(Guid id)
        {
            lock (_sync)
            {
                if (!_running.TryGetValue(id, out CancellationTokenSource cts))
                {
                    return false;
                }

                cts.Cancel();
                return true;
            }
        }

        private void Load()
        {
            if (_loaded)
            {
                return;
            }

            _loaded = true;
            string path = TasksFilePath;
            if (File.Exists(path))
            {
                Manager.Tasks.Clear();
                foreach (var task in AutomationHelper.LoadTasks(File.ReadAllText(path)))
                {
                    task.IsExecuting = false;
                    Manager.Tasks.Add(task);
                }
            }
        }

        private void Save()
        {
            string path = TasksFilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string tasks = AutomationHelper.SaveTasks(Manager.Tasks);
            File.WriteAllText(path, tasks);
            // angemeldete Aufgaben-Listen (AUTOMATION_GET_TASKS mit ihrer id) bekommen die geänderten Aufgaben; nebenher, denn die
            // Verbindung, deren Befehl hier speichert, sendet erst nach ihrer Antwort wieder
            if (_server != null)
                System.Threading.Tasks.Task.Run(() => _server.SendAutomationTasks(tasks));
        }

        #endregion

        #region NetClient

        /// <summary>
        /// Interner NetClient als Systembenutzer; bei einem Mandanten (Name) ist er dessen Mandant gesetzt
        /// </summary>
        private TzNetClient CreateNetClient(AutomationTask task, string clientName)
        {
            var netClient = (TzNetClient)_server.CreateNetClient();
            try
            {
                netClient.AllowKick = false;
                netClient.LoginAsSystem();
                if (clientName != null)
                {
                    // nur für diese Sitzung, ohne Zuordnung des Benutzers (der Systembenutzer hat keine)
                    TzCommandError err = netClient.SetClient(Guid.Empty, clientName, checkRegistration: false, temporaryClient: true);
                    if (err != TzCommandError.OK)
                    {
                        throw new Exception($"Client '{clientName}': {TzLocalization.GetEnumText(err)}");
                    }
                }

                return netClient;
            }
            catch
            {
                netClient.Dispose();
                throw;
            }
        }

        private IEnumerable<string> GetAllClientNames()
        {
            using (var netClient = (TzNetClient)_server.CreateNetClient())
            {
                netClient.LoginAsSystem();
                return netClient.sqlHelper.ClientCache.Clients.Select(c => c[TzClientFilter.name].StringTrimValue).ToList();
            }
        }

        #endregion

        public void Dispose()
        {
            Stop();
        }
    }
}
