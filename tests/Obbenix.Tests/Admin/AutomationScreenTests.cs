using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using AlmeDex;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using RenvaVex;
using Xunit;
using TzServer = JalraRex.TzServer;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Aufgaben-Liste (026 RenvaVex.AutomationControl, im Agenten die Seiten "Automation") über den angemeldeten Agenten
    /// gegen einen im Test gestarteten TzServer: Daten der Masken (GET_CLIENTS_AND_OTHER_DATA), Aufgaben (AUTOMATION_GET_TASKS)
    /// und ihr Protokoll (CMD_AUTOMATION_GET_LOG).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AutomationScreenTests
    {
        readonly TzServerFixture fixture;

        public AutomationScreenTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        TzServerAgent Connect() => AgentServerTests.Connect(fixture);

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static List<TzRow> WaitForRows(TzGrid grid, Func<TzRow, bool> match)
        {
            var until = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < until)
            {
                List<TzRow> rows = grid.Rows.Cast<TzRow>().Where(match).ToList();
                if (rows.Count > 0)
                    return rows;
                Thread.Sleep(200);
            }
            return new List<TzRow>();
        }

        // Die Wartungsseite holt Mandanten und Datenbanken des Servers und zeigt seine Wartungsaufgaben, nicht die der Mandanten.
        [Fact]
        public void MaintenancePageListsTheServersDatabasesAndItsMaintenanceTasks()
        {
            var backup = new AutomationTask(new DBBackupSettings()) { Name = "Wartung Sicherung", UserName = "sys" };
            var banks = new AutomationTask(new DmsTransactionSynchronizationSettings()) { Name = "Mandant Belege", UserName = "sys" };
            fixture.Server.Automation.SaveTask(backup);
            fixture.Server.Automation.SaveTask(banks);
            try
            {
                using (TzServerAgent agent = Connect())
                using (var control = new AutomationControl(agent, null, "sys"))
                {
                    control.SetType(AutomationTaskType.MAINTENANCE, true);

                    // die Datenbanken der Instanz (ein anderer Test der Sammlung kann eine weitere angelegt haben)
                    Assert.Equal(TzServer.Settings.Current.GetDatabases(true).Select(db => db.ID), Field<List<string>>(control, "_dbs"));
                    Assert.Contains(Field<List<DradaVel.Client>>(control, "_clients"), c => c.Name.Trim() == TzServerFixture.ClientName);

                    TzGrid grid = Field<TzGrid>(control, "tasksGrid");
                    TzRow row = Assert.Single(WaitForRows(grid, r => (string)r["name"].Value == "Wartung Sicherung"));
                    Assert.Equal("Backup Databases", row["details"].Value);
                    Assert.DoesNotContain(grid.Rows.Cast<TzRow>(), r => (string)r["name"].Value == "Mandant Belege");
                    agent.LogoutServer(true);
                }
            }
            finally
            {
                fixture.Server.Automation.DeleteTasks(new[] { backup, banks });
            }
        }

        // Das Protokoll zeigt die letzte Ausführung jeder Aufgabe mit ihrem Fehler; eine nie ausgeführte fehlt.
        [Fact]
        public void LogPageShowsLastExecutionsWithTheirError()
        {
            var failed = new AutomationTask(new DBRebuildIndexesSettings()) { Name = "Indizes", LastExecution = DateTime.Now.AddHours(-1), IsLastSuccessfull = false, LastError = "Datenbank nicht erreichbar" };
            var never = new AutomationTask(new DBBackupSettings()) { Name = "Nie gelaufen" };
            fixture.Server.Automation.SaveTask(failed);
            fixture.Server.Automation.SaveTask(never);
            try
            {
                using (TzServerAgent agent = Connect())
                using (var log = new AutomationLogControl(agent))
                {
                    log.RefreshLogs();
                    TzGrid grid = Field<TzGrid>(log, "logGrid");
                    TzRow row = Assert.Single(WaitForRows(grid, r => (string)r["taskName"].Value == "Indizes"));
                    Assert.Equal("Datenbank nicht erreichbar", row["error"].Value);
                    Assert.DoesNotContain(grid.Rows.Cast<TzRow>(), r => (string)r["taskName"].Value == "Nie gelaufen");
                    agent.LogoutServer(true);
                }
            }
            finally
            {
                fixture.Server.Automation.DeleteTasks(new[] { failed, never });
            }
        }
    }
}
