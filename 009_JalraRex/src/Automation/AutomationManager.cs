using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex;

namespace RenvaVex
{
    /// <summary>
    /// Führt die Automatisierungs-Aufgaben des Servers aus: fällige Aufgaben nach ihrem Zeitplan (AutomationTask.ExecutionDate)
    /// oder eine Aufgabe auf Verlangen; hält Ergebnis und Zeitpunkt der letzten Ausführung in der Aufgabe fest.
    /// </summary>
    public class AutomationManager
    {
        #region Fields

        private readonly Func<AutomationTask, string, TzNetClient> _createNetClient;
        private readonly object _sync = new object();

        #endregion

        #region Initialization

        /// <param name="createNetClient">liefert den internen NetClient, mit dem eine Aktion läuft</param>
        public AutomationManager(Func<TzNetClient> createNetClient)
            : this(createNetClient == null ? null : new Func<AutomationTask, string, TzNetClient>((task, clientName) => createNetClient()))
        {
        }

        /// <param name="createNetClient">liefert den internen NetClient für eine Aufgabe und einen ihrer Mandanten (Name; null bei
        /// Aktionen ohne Mandant)</param>
        public AutomationManager(Func<AutomationTask, string, TzNetClient> createNetClient)
        {
            _createNetClient = createNetClient ?? throw new ArgumentNullException(nameof(createNetClient));
        }

        #endregion

        #region Properties

        public List<AutomationTask> Tasks { get; } = new List<AutomationTask>();

        /// <summary>Namen aller Mandanten, für Aufgaben mit IsAllClients</summary>
        public Func<IEnumerable<string>> AllClients { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Aufgaben, deren nächste Ausführung bis 'now' fällig ist und die nicht schon laufen
        /// </summary>
        public List<AutomationTask> GetDueTasks(DateTime now)
        {
            lock (_sync)
            {
                return Tasks.Where(t => !t.IsExecuting && t.Settings != null && t.ExecutionDate <= now).ToList();
            }
        }

        /// <summary>
        /// Führt alle fälligen Aufgaben nacheinander aus; Ergebnis: Anzahl der erfolgreichen
        /// </summary>
        public async Task<int> RunDueTasks(DateTime now, CancellationToken cancellationToken)
        {
            int done = 0;
            foreach (var task in GetDueTasks(now))
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (await ExecuteTask(task, cancellationToken))
                {
                    done++;
                }
            }

            return done;
        }

        /// <summary>
        /// Führt eine Aufgabe aus: Aktion aus den Einstellungen (XxxSettings -> XxxAction), interner NetClient, Protokoll
        /// </summary>
        public async Task<bool> ExecuteTask(AutomationTask task, CancellationToken cancellationToken)
        {
            lock (_sync)
            {
                if (task.IsExecuting)
                {
                    return false;
                }

                task.IsExecuting = true;
            }

            var action = AutomationHelper.GetActionFromSettings(task) as IAutomationAction;
            bool success = false;
            string error = null;
            try
            {
                if (action == null)
                {
                    throw new Exception($"No action for '{task.Settings.GetType().Name}'");
                }

                (action as IResetableAutomationAction)?.Reset();
                TzServer.LogMessage("Automation", $"{task.Name}: {action.ActionName} started");
                foreach (string clientName in GetClients(task))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    using (var netClient = _createNetClient(task, clientName))
                    {
                        await action.Execute(this, task.Settings, netClient, cancellationToken);
                    }
                }

                success = true;
                TzServer.LogMessage("Automation", $"{task.Name}: {action.ActionName} done");
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TzServer.LogMessage("Automation", $"{task.Name}: {action?.ActionName} failed: {ex.Message}");
                TzServer.LogException("Automation", ex, false);
            }
            finally
            {
                lock (_sync)
                {
                    task.LastExecution = DateTime.Now;
                    task.IsLastSuccessfull = success;
                    task.LastError = error;
                    task.IsExecuting = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Mandanten, für die eine Aufgabe läuft: bei mandantenabhängigen Aktionen die gewählten (alle bei IsAllClients),
        /// sonst einmal ohne Mandant (null)
        /// </summary>
        private IEnumerable<string> GetClients(AutomationTask task)
        {
            if (task.Settings.ClientDependent)
            {
                List<string> clients = task.IsAllClients && AllClients != null ? AllClients().ToList() : task.Clients.Where(c => !string.IsNullOrEmpty(c)).ToList();
                if (clients.Count == 0 && !string.IsNullOrEmpty(task.ClientName))
                {
                    clients.Add(task.ClientName);
                }

                if (clients.Count > 0)
                {
                    return clients;
                }
            }

            return new string[] { null };
        }

        #endregion
    }
}
